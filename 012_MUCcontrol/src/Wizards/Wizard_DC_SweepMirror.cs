/*
 * Builds a single-page wizard whose page carries German and English texts about deleting inactive
 * data mirrors. init, called from both constructors, creates the UC_DC_SweepMirror page, wires it
 * to this wizard and the process monitor, attaches a station point and an info panel, registers
 * the one-element station point array with the monitor and makes the page current. Start then asks
 * the page to run Preparation_read, unless the wizard was built with start set to false.
 */
using System.Windows.Forms;
using CB = CommonData;

using ProcessMonitor;


namespace MUCcontrol.Wizards
{
   public class Wizard_DC_SweepMirror : Wizard
   {
      MUC_Device MUC_ref;

      UCtrlPage ucStart;

      StationPoint sPoint_Start;

      UsCtrlInfo ucStart_Info;

      /// <summary>
      /// Stays true unless the two-argument constructor passes false; Start checks it, so false
      /// yields a wizard that shows its page without reading.
      /// </summary>
      bool WizStart = true;
      public Wizard_DC_SweepMirror(MUC_Device muc)
      {
         MUC_ref = muc;
         init();
      }

      /// <summary>
      /// WizStart is assigned before init runs, though init itself does not read it.
      /// </summary>
      public Wizard_DC_SweepMirror(MUC_Device muc, bool start)
      {
         MUC_ref = muc;
         WizStart = start;
         init();
      }

      override public void Start()
      {
         if (WizStart)
         {
            ((UC_DC_SweepMirror)ucStart).Preparation_read();
         }
      }

      void init()
      {
         functionItemId = "SWEEPMIRROR";

         ucStart = new UC_DC_SweepMirror("ucDC_SweepMirror", MUC_ref);
         ucStart.Enabled = true;
         ucStart.setWizardRef(this);
         ucStart.setProcessMonitorRef(userCtrlProcessMonitor);
         AddPage(ucStart);

         // Station-Point
         sPoint_Start = new StationPoint();
         sPoint_Start.addStationPointInfo("DE", "Löschen", "Nicht aktive Datenspiegel löschen", "");
         sPoint_Start.addStationPointInfo("EN", "Delete", "Delete inactive data mirrors", "");
         this.ucStart.setStationPointRef(sPoint_Start);

         //****************************************
         // Info-User Control
         //****************************************
         ucStart_Info = new UsCtrlInfo();
         ucStart_Info.addInfo("DE", "Aufräum-Kommando\n\n", "Kommando zum löschen nicht aktiver Datenspiegel.", System.Drawing.Color.Black);
         ucStart_Info.addInfo("EN", "Cleanup command\n\n", "Command to delete inactive data mirrors.", System.Drawing.Color.Blue);
         ucStart_Info.switchToLanguage();
         ucStart.setUCtrlInfoRef(ucStart_Info);
         //****************************************

         ProcessMonitor.StationPoint[] sPoints = { this.sPoint_Start };
         this.stationPoints = sPoints;
         this.userCtrlProcessMonitor.buildStationPoints(this.stationPoints);


         // The page becomes current only after its info panel is set and the station points are
         // registered, and focusStationPoint(false) is then called on it through the UCtrlPage
         // type.
         CurrentPage = ucStart;
         ((UCtrlPage)CurrentPage).focusStationPoint(false);
      }

      override public void onStationPointClicked(StationPoint sp)
      {
         // Ignorieren
      }
   }
}
