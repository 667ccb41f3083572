/*
 * Sets up a one-page wizard that identifies the connected MUC. init builds the UC_Connect page and
 * links it to this wizard and the process monitor. It gives the page one station point with German
 * and English captions and an info panel, registers that station point with the monitor, and makes
 * the page current. Clicks on the station point are ignored.
 */
using System.Windows.Forms;
using CommonData;

namespace MUCcontrol.Wizards
{
    /// <summary>
    /// Wizard that identifies the connected MUC.
    /// </summary>

  public class ConnectWizard : Wizard
  {
    private UCtrlPage ucConnect;
    private ProcessMonitor.StationPoint sPoint_Start;
    private UsCtrlInfo ucStart_Info;

    /// <summary>
    /// Standard constructor
    /// </summary>

    public ConnectWizard()
    {
      init();
    }

    // PLuginViewer Methods ***********************************************************

    private void init()
    {

      ucConnect = new UC_Connect("ucConnect");
      ucConnect.Enabled = true;
      ucConnect.setWizardRef(this);
      ucConnect.setProcessMonitorRef(userCtrlProcessMonitor);
      this.AddPage(ucConnect);
      //------------------------------------
      sPoint_Start = new ProcessMonitor.StationPoint();
      // The station point gets a DE and an EN entry, the same two languages later given to the
      // info panel.
      sPoint_Start.addStationPointInfo("DE", "MUC-Identifikation", "MUC-Identifikation", "MUC identifizieren.");
      sPoint_Start.addStationPointInfo("EN", "MUC identification", "MUC identification", "Identify the MUC.");
      ucConnect.setStationPointRef(sPoint_Start);
      //------------------------------------
      ucStart_Info = new MUCcontrol.UsCtrlInfo();
      ucStart_Info.addInfo("DE", "MUC-Identifikation\n\n",
        "Es wird eine Nachricht an den MUC geschickt, um dessen Identität festzustellen", System.Drawing.Color.Black);
      ucStart_Info.addInfo("EN", "MUC identification\n\n",
        "A message was sent to the MUC to determine it' s identity.", System.Drawing.Color.Blue);
      // switchToLanguage picks from the DE/EN texts just added, so it has to come after both
      // addInfo calls.
      ucStart_Info.switchToLanguage();
      ucConnect.setUCtrlInfoRef(ucStart_Info);
      //--------------------------------
      ProcessMonitor.StationPoint[] sp = { sPoint_Start };
      stationPoints = sp;
      // Here the monitor reference is null-checked: without a process monitor, buildStationPoints
      // is skipped and init still completes.
      if (userCtrlProcessMonitor != null)
      {
        userCtrlProcessMonitor.buildStationPoints(stationPoints);
      }
      // The page is made current and focused only after its station point and info panel are
      // wired.
      this.CurrentPage = ucConnect;
      this.CurrentPage.focusStationPoint(false);

    }

    /// <summary>
    /// Callback for the station-point press-event
    /// </summary>
    /// <param name="sp">Station-point that was pressed</param>

    public override void onStationPointClicked(ProcessMonitor.StationPoint sp)
    {
    }

  }
}
