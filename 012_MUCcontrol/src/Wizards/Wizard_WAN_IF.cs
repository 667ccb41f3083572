/*
 * Shows one UC_WAN_IF page for viewing or changing WAN interface parameters, whose info text warns
 * that a switch reboots the device. init builds and wires the page, attaches a station point and
 * an info panel, registers the point with the process monitor and makes the page current. Start
 * calls WAN_IF_read when WizStart is true. SaveData nests the page output in a WIZZARD element of
 * type WanIF, and LoadData restores it and then calls SendDummyDJ limited to this page.
 */
using System;
using System.Windows.Forms;
using CB = CommonData;
using System.IO;

using ProcessMonitor;


namespace MUCcontrol.Wizards
{
   public class Wizard_WAN_IF : Wizard
   {
      MUC_Device MUC_ref;

      UCtrlPage ucStart;

      StationPoint sPoint_Start;

      UsCtrlInfo ucStart_Info;

      bool WizStart = true;
      public Wizard_WAN_IF(MUC_Device muc)
      {
         MUC_ref = muc;
         init();
      }

      /// <summary>
      /// Passing false keeps Start from reading the interface settings.
      /// </summary>
      public Wizard_WAN_IF(MUC_Device muc, bool start)
      {
         MUC_ref = muc;
         WizStart = start;
         init();
      }

      override public void Start()
      {
         if (WizStart)
         {
            ((UC_WAN_IF)ucStart).WAN_IF_read();
         }
      }

      void init()
      {
         functionItemId = "WANIF"; // MUC-Interfaces


         ucStart = new UC_WAN_IF("uc_WAN_IF", MUC_ref);
         ucStart.Enabled = true;
         ucStart.setWizardRef(this);
         ucStart.setProcessMonitorRef(userCtrlProcessMonitor);
         AddPage(ucStart);

         // Station-Point
         sPoint_Start = new StationPoint();
         sPoint_Start.addStationPointInfo("DE", "Verwalten", "WAN-Schnittstelle verwalten", "Schnittstelle Parameter einsehen oder ändern.");
         sPoint_Start.addStationPointInfo("EN", "Management", "WAN interface management", "Look or change userinterface parameters.");
         this.ucStart.setStationPointRef(sPoint_Start);

         //****************************************
         // Info-User Control
         //****************************************
         ucStart_Info = new UsCtrlInfo();
         // The reboot warning appears only in this info text; nothing in this class acts on it.
         ucStart_Info.addInfo("DE", "WAN-Schnittstelle\n\n", "Parameter der WAN-Schnittstelle können hier eingesehen oder geändert werden.\n\nEine Umstellung bewirkt das Reboot des DC-MUCs", System.Drawing.Color.Black);
         ucStart_Info.addInfo("EN", "WAN interface\n\n", "WAN interface parameters can be looked or changed here.\n\nA switch will cause a reboot of the DC-MUC", System.Drawing.Color.Blue);
         ucStart_Info.switchToLanguage();
         ucStart.setUCtrlInfoRef(ucStart_Info);
         //****************************************

         ProcessMonitor.StationPoint[] sPoints = { this.sPoint_Start };
         this.stationPoints = sPoints;
         this.userCtrlProcessMonitor.buildStationPoints(this.stationPoints);


         CurrentPage = ucStart;
         ((UCtrlPage)CurrentPage).focusStationPoint(false);
      }

      override public void onStationPointClicked(StationPoint sp)
      {
         // Ignorieren
      }


      /// <summary>
      /// The page's own SaveData output is written between the opening and closing element lines.
      /// </summary>
      public override void SaveData(TextWriter tw)
      {
         tw.WriteLine("<WIZZARD Type=\"WanIF\">");
         ucStart.SaveData(tw);
         tw.WriteLine("</WIZZARD>");
      }

      public override bool LoadData(string xml)
      {

         // A missing tree node makes the method return false before the page loads anything.
         if (treeNode == null) return false;

         ucStart.LoadData(xml);

         // Runs after the page has been filled from the XML, with fromThisPageOnly as the read
         // source.
         ucStart.SendDummyDJ(CB.eReadSource.fromThisPageOnly);

         return true;
      }

   }
}
