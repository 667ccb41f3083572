/*
 * Drives a two-page flow that reads the PLC firmware versions through a MUC: a trigger page, whose
 * Start asks for status, leads to a list page. The list page issues its first device read when the
 * user moves forward. NextPageEvent and PrevPageEvent flip the Back/Next states, hand the shared
 * UC_DC_PLCFwList.QueryStatus to the page being shown and report the buttons through
 * DoGUIChangeEvent. SaveData writes the chained pages inside a WIZZARD element. LoadData feeds a
 * saved list panel back into the list page and marks it as read from file.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using ProcessMonitor;
using CommonData;

namespace MUCcontrol.Wizards
{
  /// <summary>
  /// GUI-Wizard for reading out the MUC-PLC firmware versions.
  /// </summary>

  public class Wizard_DC_PLCFw : Wizard
  {
    private MUC_Device MUC_ref;
    private UCtrlPage ucDC_PLCFwTrigger;
    private UCtrlPage ucDC_PLCFwList;
    private StationPoint sPoint_DC_PLCFwTrigger;
    private StationPoint sPoint_DC_PLCFwList;
    private UsCtrlInfo DC_PLCFwTrigger_Info;
    private UsCtrlInfo DC_PLCFwList_Info;
    /// <summary>
    /// Set once the list page has issued its first DEVICE_read; nothing in this class clears it, so
    /// later forward moves do not read again.
    /// </summary>
    private bool sendFirstRequest;
    /// <summary>
    /// No constructor here changes it, so Start always asks the trigger page for its status.
    /// </summary>
    private bool WizStart = true;

    /// <summary>
    /// Standard constructor
    /// </summary>

    public Wizard_DC_PLCFw(MUC_Device muc)
    {
      MUC_ref = muc;
      init();
    }

    // Startfunktion vom UCtrlPage
    public override void Start()
    {
      if (WizStart)
      {
        (ucDC_PLCFwTrigger as UC_DC_PLCFwTrigger).Status_read();
      }
    }


    // PLuginViewer Methods ***********************************************************

    private void init()
    {
      functionItemId = "FWDCPLCFW";

      ucDC_PLCFwTrigger = new UC_DC_PLCFwTrigger("ucDC_PLCFwTrigger", MUC_ref);
      ucDC_PLCFwTrigger.Enabled = true;
      ucDC_PLCFwTrigger.setWizardRef(this);
      ucDC_PLCFwTrigger.setProcessMonitorRef(userCtrlProcessMonitor);
      this.AddPage(ucDC_PLCFwTrigger);

      //------------------------------------
      sPoint_DC_PLCFwTrigger = new StationPoint();
      sPoint_DC_PLCFwTrigger.addStationPointInfo("DE", "Auslesung veranlassen", "Auslesen der MUC-PLC Firmware-Versionen", "");
      sPoint_DC_PLCFwTrigger.addStationPointInfo("EN", "Induce Readout", "Readout of MUC-PLC firmware versions", "");
      ucDC_PLCFwTrigger.setStationPointRef(sPoint_DC_PLCFwTrigger);
      //------------------------------------
      DC_PLCFwTrigger_Info = new MUCcontrol.UsCtrlInfo();
      DC_PLCFwTrigger_Info.addInfo("DE", "Auslesung\n\n",
        "Hier können Sie den MUC-DC veranlassen Firmware-Versionen der angeschlossen MUC-PLC auszulesen.", System.Drawing.Color.Black);
      DC_PLCFwTrigger_Info.addInfo("EN", "Readout\n\n",
        "You can induce the MUC-DC readout the firmware versions of the connected MUC-PLC.", System.Drawing.Color.Blue);

      DC_PLCFwTrigger_Info.switchToLanguage();
      ucDC_PLCFwTrigger.setUCtrlInfoRef(DC_PLCFwTrigger_Info);

      //-------------------------------------
      ucDC_PLCFwList = new UC_DC_PLCFwList("ucDC_PLCFwList", MUC_ref, true);
      ucDC_PLCFwList.Enabled = true;
      ucDC_PLCFwList.setWizardRef(this);
      ucDC_PLCFwList.setProcessMonitorRef(userCtrlProcessMonitor);
      this.AddPage(ucDC_PLCFwList);

      //------------------------------------
      sPoint_DC_PLCFwList = new StationPoint();
      sPoint_DC_PLCFwList.addStationPointInfo("DE", "MUC-PLC Firmwareliste", "MUC-PLC Firmwareliste", "");
      sPoint_DC_PLCFwList.addStationPointInfo("EN", "MUC-PLC firmware list", "MUC-PLC firmware list", "");
      ucDC_PLCFwList.setStationPointRef(sPoint_DC_PLCFwList);
      //------------------------------------
      DC_PLCFwList_Info = new MUCcontrol.UsCtrlInfo();
      DC_PLCFwList_Info.addInfo("DE", "MUC-PLC Firmwareliste\n\n",
        "Hier können Sie die ausgelesene MUC-PLC Firmwareliste ansehen.", System.Drawing.Color.Black);
      DC_PLCFwList_Info.addInfo("EN", "MUC-PLC firmware list\n\n",
        "Here, you can look the MUC-PLC firmware list.", System.Drawing.Color.Blue);

      DC_PLCFwList_Info.switchToLanguage();
      ucDC_PLCFwList.setUCtrlInfoRef(DC_PLCFwList_Info);
      //--------------------------------

      ucDC_PLCFwTrigger.addNextPage(ucDC_PLCFwList);
      //------------------------------------
      StationPoint[] sp = { sPoint_DC_PLCFwTrigger, sPoint_DC_PLCFwList };
      // Two station points in page order: trigger first, list second.
      stationPoints = sp;
      userCtrlProcessMonitor.buildStationPoints(stationPoints);

      this.CurrentPage = ucDC_PLCFwTrigger;
      this.CurrentPage.focusStationPoint(false);

      // Initial state for the trigger page: Back disabled because there is no earlier page, Next
      // enabled to reach the list.
      PrevButtonEnable = false;
      PrevButtonVisible = true;
      NextButtonEnable = true;
      NextButtonVisible = true;

      // Sends the initial button state so the GUI matches the trigger page before any navigation.
      DoGUIChangeEvent();
    }

    /// <summary>
    /// Send a configuration report to the GUI
    /// </summary>
    public override void DoGUIChangeEvent()
    {
      // Field mapping read by the GUI: bData1, bData3 and sData1 are Back enabled, visible and
      // text; bData2, bData4 and sData2 are the same for Next.
      Msg report = new Msg(eCommandID.MSG_CMD_WIZARD_CONFIGURATION_REPORT);
      report.bData1 = PrevButtonEnable;
      report.bData3 = PrevButtonVisible;
      report.sData1 = PrevButtonText;
      report.bData2 = NextButtonEnable;
      report.bData4 = NextButtonVisible;
      report.sData2 = NextButtonText;

      SendMsgToGui(report);
    }

    /// <summary>
    /// Handles the switch to the next page.
    /// </summary>
    public override void NextPageEvent(UCtrlPage CurrentPage, UCtrlPage nextPage)
    {
      // Only leaving the trigger page is handled; on the list page, the last page, Back is enabled
      // and Next disabled.
      if (CurrentPage as UC_DC_PLCFwTrigger != null)
      {
        // The new button state is reported before the query status is set and before any device
        // read is sent.
        PrevButtonEnable = true;
        NextButtonEnable = false;
        DoGUIChangeEvent();
        (ucDC_PLCFwList as UC_DC_PLCFwList).SetQueryStatus(UC_DC_PLCFwList.QueryStatus);
        // After LoadData has imported a list from file, IsImported is true and no read is sent;
        // otherwise the first forward move sends one read and sets the flag.
        if (!sendFirstRequest && !ucDC_PLCFwList.IsImported)
        {
          (ucDC_PLCFwList as UC_DC_PLCFwList).DEVICE_read();
          sendFirstRequest = true;
        }
      }
    }

    /// <summary>
    /// Handles the switch to the previous page.
    /// </summary>
    public override void PrevPageEvent(UCtrlPage CurrentPage, UCtrlPage prevPage)
    {
      // Leaving the trigger page backwards needs no change, since it is the first page.
      if (CurrentPage as UC_DC_PLCFwTrigger != null)
      {
        // nothing to do
      }
      else if (CurrentPage as UC_DC_PLCFwList != null)
      {
        // Back on the trigger page: Back disabled, Next enabled, the same state init set; the
        // trigger page receives the same QueryStatus value as the list page.
        PrevButtonEnable = false;
        NextButtonEnable = true;
        DoGUIChangeEvent();
        (ucDC_PLCFwTrigger as UC_DC_PLCFwTrigger).SetQueryStatus(UC_DC_PLCFwList.QueryStatus);
      }
    }
    /// <summary>
    /// Serialize the session wizard to the xml stream
    /// </summary>
    /// <param name="tw"></param>
    public override void SaveData(TextWriter tw)
    {
      // Starts at the first page and follows getNextPage(true) until it returns null, so each
      // chained page writes its own data between the wrapper tags.
      UCtrlPage wizardUCTRLPage = ucDC_PLCFwTrigger;
      tw.WriteLine("<WIZZARD Type=\"DC_PLCFirmware\">");
      while (wizardUCTRLPage != null)
      {
        wizardUCTRLPage.SaveData(tw);
        wizardUCTRLPage = wizardUCTRLPage.getNextPage(true);
      }
      tw.WriteLine("</WIZZARD>");
    }

    /// <summary>
    /// Loads the wizard data from the xml text.
    /// </summary>
    /// <returns> True if successfull </returns>
    public override bool LoadData(string xml)
    {
      // Without a tree node nothing is parsed and false is returned.
      if (treeNode == null)
      {
        return false;
      }

      XmlDocument newDoc = new XmlDocument();
      // Malformed text makes LoadXml throw XmlException, which is not caught here.
      newDoc.LoadXml(xml);
      XmlNodeList nodeList = newDoc.GetElementsByTagName("PANEL");
      foreach (XmlNode PanelNode in nodeList)
      {
        // The first attribute of each PANEL element names the panel, so a PANEL needs at least one
        // attribute; only "DC_PLCFirmwareList" is loaded and other panels are passed over.
        string mode = PanelNode.Attributes[0].Value.ToString();
        string outerXml = PanelNode.OuterXml;
        switch (mode)
        {
          case "DC_PLCFirmwareList":
            // The whole PANEL element goes to the list page, then SendDummyDJ with
            // eReadSource.File marks the loaded data as coming from a file.
            ucDC_PLCFwList.LoadData(outerXml);
            ucDC_PLCFwList.SendDummyDJ(eReadSource.File);
            break;
        }
      }

      // Returns true whenever a tree node exists, even if no matching PANEL was found.
      return true;
    }


  }
}
