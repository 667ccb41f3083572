/*
 * Wraps the UC_File_Transfer page in a one-step wizard for transferring an SML file to the MUC.
 * init builds the page and ties it to this wizard and the process monitor. It then gives the page
 * one station point and a bilingual info panel, registers the station point and makes the page
 * current. Start sends the page's dummy job marked as a file transfer, unless the two-argument
 * constructor passed false.
 */
using System.IO;
using System.Windows.Forms;
using CommonData;

using MUCcontrol.Wizards;				// Import UI_Wizard-Wrapper
using ProcessMonitor;

namespace MUCcontrol.Wizards
{
  /******************************************************************************/
  /// <summary>
  /// GUI-Wizard for file transfer.
  /// </summary>
  /******************************************************************************/
  public class Wizard_File_Transfer : Wizard
  {
    private MUC_Device MUC_ref;
    private UCtrlPage ucStart;
    private StationPoint sPoint_Start;
    private UsCtrlInfo ucStart_Info;
    /// <summary>
    /// True by default; only the two-argument constructor can set it false, which makes Start do
    /// nothing.
    /// </summary>
    private bool WizStart = true;
    /******************************************************************************/
    /// <summary>
    /// Constructor for lokal GUI-Wizard. No 'SendDummyMsg wird erzeugt'.
    /// </summary>
    /******************************************************************************/
    public Wizard_File_Transfer(MUC_Device muc)
    {
      MUC_ref = muc;
      init();

    }

    public Wizard_File_Transfer(MUC_Device muc, bool start)
    {
      MUC_ref = muc;
      // Stored before init, though only Start reads it.
      WizStart = start;
      init();

    }


    // Startfunktion vom UCtrlPage
    public override void Start()
    {
      // Start is the only place the page's dummy job is sent; with WizStart false the page stays
      // as init left it.
      if (WizStart)
      {
        (ucStart as UC_File_Transfer).SendDummyDJ(eReadSource.File_Transfer);
      }
    }

    private void init()
    {
      functionItemId = "FILETRANSFER";
      ucStart = new UC_File_Transfer("ucFile_Transfer", MUC_ref);
      ucStart.Enabled = true;
      ucStart.setWizardRef(this);
      ucStart.setProcessMonitorRef(userCtrlProcessMonitor);
      // The page is added before its station point and info panel are attached; all three are set
      // before the page becomes current.
      this.AddPage(ucStart);
        //------------------------------------
      sPoint_Start = new StationPoint();
      sPoint_Start.addStationPointInfo("DE", "Datei-Transport", "SML-Datei transportieren", "");
      sPoint_Start.addStationPointInfo("EN", "File transfer", "Transfer a SML file", "");
      ucStart.setStationPointRef(sPoint_Start);
      //------------------------------------
      ucStart_Info = new MUCcontrol.UsCtrlInfo();
      ucStart_Info.addInfo("DE", "Datei-Transport\n\n",
        "SML-Datei kann zum MUC transportiert werden.", System.Drawing.Color.Black);
      ucStart_Info.addInfo("EN", "File transfer\n\n",
        "Transfer a SML file to the MUC.", System.Drawing.Color.Blue);
      ucStart_Info.switchToLanguage();
      ucStart.setUCtrlInfoRef(ucStart_Info);
      //--------------------------------
      StationPoint[] sp = { sPoint_Start };
      stationPoints = sp;
      // One station point, so the process monitor shows a single step for this wizard.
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

  }
}
