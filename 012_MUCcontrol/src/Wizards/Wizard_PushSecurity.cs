/*
 * Provides a single-page wizard around UC_PushSecurity for viewing or changing a MUC's push
 * encryption parameters. init builds and wires the page, its station point and bilingual info
 * panel, registers the station point with the process monitor and makes the page current. Start
 * reads the current parameters from the device unless the two-argument constructor disabled it.
 * SaveData wraps the page's own output in a WIZZARD element of type PushSecurities. LoadData
 * passes the XML text to the page and marks it as read from file.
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
  /// GUI-Wizard for Push-Security.
  /// </summary>
  /******************************************************************************/
  public class Wizard_PushSecurity : Wizard
  {
    private MUC_Device MUC_ref;
    private UCtrlPage ucStart;
    private StationPoint sPoint_Start;
    private UsCtrlInfo ucStart_Info;
    /// <summary>
    /// Defaults to true; false from the second constructor makes Start skip the initial
    /// PushSecurity_read.
    /// </summary>
    private bool WizStart = true;
    /******************************************************************************/
    /// <summary>
    /// Constructor for lokal GUI-Wizard. No 'SendDummyMsg wird erzeugt'.
    /// </summary>
    /******************************************************************************/
    public Wizard_PushSecurity(MUC_Device muc)
    {
      MUC_ref = muc;
      init();

    }

    public Wizard_PushSecurity(MUC_Device muc, bool start)
    {
      MUC_ref = muc;
      // Set before init; only Start reads it.
      WizStart = start;
      init();

    }


    // Startfunktion vom UCtrlPage
    public override void Start()
    {
      // The device is read only here; saved data reaches the page through LoadData instead.
      if (WizStart)
      {
        (ucStart as UC_PushSecurity).PushSecurity_read();
      }
    }

    private void init()
    {
      functionItemId = "PUSHSECURITY";
      ucStart = new UC_PushSecurity("uc_PushSecurity", MUC_ref);
      ucStart.Enabled = true;
      ucStart.setWizardRef(this);
      ucStart.setProcessMonitorRef(userCtrlProcessMonitor);
      this.AddPage(ucStart);
      //------------------------------------
      sPoint_Start = new StationPoint();
      sPoint_Start.addStationPointInfo("DE", "Verwalten", "Push-Verschlüsselung verwalten", "Push-Verschlüsselungspaparemter einsehen oder ändern");
      sPoint_Start.addStationPointInfo("EN", "Management", "Push encryption management", "Look or change push encryption parameters");
      ucStart.setStationPointRef(sPoint_Start);
      //------------------------------------
      ucStart_Info = new MUCcontrol.UsCtrlInfo();
      ucStart_Info.addInfo("DE", "Push-Verschlüsselung\n\n",
        "Push-Verschlüsselungspaparemter können hier eingesehen oder geändert werden.", System.Drawing.Color.Black);
      ucStart_Info.addInfo("EN", "Push encryption\n\n",
        "Push encryption parameters can be looked or changed here.", System.Drawing.Color.Blue);
      ucStart_Info.switchToLanguage();
      ucStart.setUCtrlInfoRef(ucStart_Info);
      //--------------------------------
      StationPoint[] sp = { sPoint_Start };
      stationPoints = sp;
      // A single station point, so the monitor shows one step.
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
      // The Type value "PushSecurities" labels this wizard's block in the saved stream; the page
      // writes its own content between the opening and closing lines.
      tw.WriteLine("<WIZZARD Type=\"PushSecurities\">");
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
      // With no tree node the page is left untouched and false is returned.
      if (treeNode == null)
      {
        return false;
      }

      // The XML text is handed on whole, with no PANEL filtering here; SendDummyDJ with
      // eReadSource.File then marks the data as coming from a file.
      ucStart.LoadData(xml);
      ucStart.SendDummyDJ(eReadSource.File);

      // True whenever a tree node exists.
      return true;
    }

  }
}
