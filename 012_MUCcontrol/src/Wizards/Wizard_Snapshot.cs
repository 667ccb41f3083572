/*
 * Shows one UC_Snapshot page for reading out a service snapshot, whose info text gives a typical
 * size of 70 to 200 messages. init, called from both constructors, builds and wires the page,
 * attaches its station point and info panel, registers the single station point with the process
 * monitor and makes the page current. Start calls SendDummyDJ with fullDJ when WizStart is true.
 * The class overrides neither SaveData nor LoadData.
 */
using System.Windows.Forms;
using CB = CommonData;

using ProcessMonitor;


namespace MUCcontrol.Wizards
{
   public class Wizard_Snapshot : Wizard
   {
      MUC_Device MUC_ref;

      UCtrlPage ucStart;

      StationPoint sPoint_Start;

      UsCtrlInfo ucStart_Info;

      /// <summary>
      /// False only when the two-argument constructor passes it; Start then sends nothing.
      /// </summary>
      bool WizStart = true;
      public Wizard_Snapshot(MUC_Device muc)
      {
         MUC_ref = muc;
         init();
      }

      public Wizard_Snapshot(MUC_Device muc, bool start)
      {
         MUC_ref = muc;
         WizStart = start;
         init();
      }

      override public void Start()
      {
         if (WizStart)
         {
             ucStart.SendDummyDJ(CB.eReadSource.fullDJ);
         }
      }

      void init()
      {
         functionItemId = "SNAPSHOT"; // Service Snapshot


         ucStart = new UC_Snapshot("ucSnapshotRead", MUC_ref);
         ucStart.Enabled = true;
         ucStart.setWizardRef(this);
         ucStart.setProcessMonitorRef(userCtrlProcessMonitor);
         AddPage(ucStart);

         // Station-Point
         sPoint_Start = new StationPoint();
         sPoint_Start.addStationPointInfo("DE", "Lesen", "Service Snapshot auslesen", "");
         sPoint_Start.addStationPointInfo("EN", "Read", "Service snapshot readout", "");
         this.ucStart.setStationPointRef(sPoint_Start);

         //****************************************
         // Info-User Control
         //****************************************
         ucStart_Info = new UsCtrlInfo();
         ucStart_Info.addInfo("DE", "Service Snapshot auslesen\n\n", "Typische Anzahl Messages eines Snapshots: 70-200 Messages", System.Drawing.Color.Black);
         ucStart_Info.addInfo("EN", "Service snapshot readout\n\n", "Typical amount of messages of a snapshot: 70-200 messages", System.Drawing.Color.Blue);
         ucStart_Info.switchToLanguage();
         ucStart.setUCtrlInfoRef(ucStart_Info);
         //****************************************

         ProcessMonitor.StationPoint[] sPoints = { this.sPoint_Start };
         this.stationPoints = sPoints;
         this.userCtrlProcessMonitor.buildStationPoints(this.stationPoints);

         // The page is made current only after the monitor has its station points, and
         // focusStationPoint(false) is then called on it.
         CurrentPage = ucStart;
         ((UCtrlPage)CurrentPage).focusStationPoint(false);
      }

      override public void onStationPointClicked(StationPoint sp)
      {
         // Ignorieren
      }
   }
}
