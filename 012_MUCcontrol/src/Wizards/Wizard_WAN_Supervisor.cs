/*
 * Provides a single-page wizard around UC_WAN_Supervisor for viewing or changing WAN supervisor
 * parameters. init builds and wires the page, its station point and bilingual info panel,
 * registers the station point with the process monitor and makes the page current. Start reads the
 * parameters from the device unless the two-argument constructor passed false. SaveData writes the
 * page's data inside a WIZZARD element of type WAN_Supervisor. When a tree node exists, LoadData
 * hands XML text to the page and marks it as read from file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CommonData;

using MUCcontrol.Wizards;				// Import UI_Wizard-Wrapper
using ProcessMonitor;

namespace MUCcontrol.Wizards
{
  /******************************************************************************/
  /// <summary>
  /// GUI-Wizard for WAN-Supervisors.
  /// </summary>
  /******************************************************************************/
  public class Wizard_WAN_Supervisor : Wizard
  {
    private MUC_Device MUC_ref;
    private UCtrlPage ucStart;
    private StationPoint sPoint_Start;
    private UsCtrlInfo ucStart_Info;
    /// <summary>
    /// Defaults to true; false from the second constructor makes Start skip WAN_Supervisor_read.
    /// </summary>
    private bool WizStart = true;
    /******************************************************************************/
    /// <summary>
    /// Constructor for lokal GUI-Wizard. No 'SendDummyMsg wird erzeugt'.
    /// </summary>
    /******************************************************************************/
    public Wizard_WAN_Supervisor(MUC_Device muc)
    {
      MUC_ref = muc;
      init();

    }

    public Wizard_WAN_Supervisor(MUC_Device muc, bool start)
    {
      MUC_ref = muc;
      // Stored before init; init itself does not read it.
      WizStart = start;
      init();

    }


    // Startfunktion vom UCtrlPage
    public override void Start()
    {
      // The device is read only here; data from a saved file comes in through LoadData.
      if (WizStart)
      {
        (ucStart as UC_WAN_Supervisor).WAN_Supervisor_read();
      }
    }

    private void init()
    {
      functionItemId = "WANSUPERVISOR";
      ucStart = new UC_WAN_Supervisor("ucWAN_Supervisor", MUC_ref);
      ucStart.Enabled = true;
      ucStart.setWizardRef(this);
      ucStart.setProcessMonitorRef(userCtrlProcessMonitor);
      this.AddPage(ucStart);
        //------------------------------------
      sPoint_Start = new StationPoint();
      sPoint_Start.addStationPointInfo("DE", "Verwalten", "WAN-Überwachung verwalten", "WAN-Überwachung Parameter einsehen oder ändern");
      sPoint_Start.addStationPointInfo("EN", "Management", "WAN Supervisor management", "Look or change Supervisor parameters");
      ucStart.setStationPointRef(sPoint_Start);
      //------------------------------------
      ucStart_Info = new MUCcontrol.UsCtrlInfo();
      ucStart_Info.addInfo("DE", "WAN-Überwachung\n\n",
        "WAN-Überwachung Parameter können hier eingesehen oder geändert werden.", System.Drawing.Color.Black);
      ucStart_Info.addInfo("EN", "WAN Supervisor\n\n",
        "Supervisor parameters can be looked or changed here.", System.Drawing.Color.Blue);
      ucStart_Info.switchToLanguage();
      ucStart.setUCtrlInfoRef(ucStart_Info);
      //--------------------------------
      StationPoint[] sp = { sPoint_Start };
      stationPoints = sp;
      // One station point, so the monitor shows a single step.
      userCtrlProcessMonitor.buildStationPoints(stationPoints);

      this.CurrentPage = ucStart;
      this.CurrentPage.focusStationPoint(false);

    }


    /******************************************************************************/
    /// <summary>
    /// Overwrites the call-back function of the base class
    /// </summary>
    /// <param name="sp">Clicked Station Point</param>
    /******************************************************************************/
    public override void onStationPointClicked(StationPoint sp)
    {
    }

    /******************************************************************************/
    /// <summary>
    /// Saves the wizard data.
    /// </summary>
    /// <param name="tw">Writer the data is written to</param>
    /******************************************************************************/
    public override void SaveData(TextWriter tw)
    {
      // Type "WAN_Supervisor" labels this wizard's block; the page writes its own data between the
      // tags, so the opening and closing lines stay paired around it.
      tw.WriteLine("<WIZZARD Type=\"WAN_Supervisor\">");
      ucStart.SaveData(tw);
      tw.WriteLine("</WIZZARD>");
    }

    /******************************************************************************/
    /// <summary>
    /// Loads the wizard data.
    /// </summary>
    /// <param name="xml">Xml text holding the data</param>
    /// <returns>Gibt true wenn die Informationen geladen werden konnten.</returns>
    /******************************************************************************/
    public override bool LoadData(string xml)
    {
      // Without a tree node nothing is loaded and false is returned.
      if (treeNode == null)
      {
        return false;
      }

      // The XML text goes to the page as a whole; SendDummyDJ with eReadSource.File follows so the
      // load is marked as coming from a file.
      ucStart.LoadData(xml);
      ucStart.SendDummyDJ(eReadSource.File);

      // True once the page has been given the data.
      return true;
    }

  }
}
