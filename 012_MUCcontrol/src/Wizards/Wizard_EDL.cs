/*
 * Presents one UC_EDL_IF page for viewing or changing EDL parameters and persists its contents.
 * init builds and wires the page, station point and info panel and makes the page current; Start
 * calls EDL_read on it when WizStart is true. SaveData wraps the page's own output in a WIZZARD
 * element with Type MeterIF, and LoadData feeds XML back into the page and then calls SendDummyDJ
 * restricted to this page.
 */
using System;
using System.Windows.Forms;
using CB = CommonData;
using System.IO;

using ProcessMonitor;


namespace MUCcontrol.Wizards
{
   public class Wizard_EDL : Wizard
   {
      MUC_Device MUC_ref;

      UCtrlPage ucStart;

      StationPoint sPoint_Start;

      UsCtrlInfo ucStart_Info;

      bool WizStart = true;
      public Wizard_EDL(MUC_Device muc)
      {
         MUC_ref = muc;
         init();
      }

      /// <summary>
      /// Passing false for start keeps the page from reading when Start is called.
      /// </summary>
      public Wizard_EDL(MUC_Device muc, bool start)
      {
         MUC_ref = muc;
         WizStart = start;
         init();
      }

      override public void Start()
      {
         if (WizStart)
         {
            ((UC_EDL_IF)ucStart).EDL_read();
         }
      }

      void init()
      {
         functionItemId = "EDL_Interface";


         ucStart = new UC_EDL_IF("ucEDLchange", MUC_ref);
         ucStart.Enabled = true;
         ucStart.setWizardRef(this);
         ucStart.setProcessMonitorRef(userCtrlProcessMonitor);
         AddPage(ucStart);

         // Station-Point
         sPoint_Start = new StationPoint();
         sPoint_Start.addStationPointInfo("DE", "Verwalten", "EDL verwalten", "EDL Parameter einsehen oder ändern");
         sPoint_Start.addStationPointInfo("EN", "Management", "EDL management", "Look or change EDL parameters");
         this.ucStart.setStationPointRef(sPoint_Start);

         //****************************************
         // Info-User Control
         //****************************************
         ucStart_Info = new UsCtrlInfo();
         ucStart_Info.addInfo("DE", "EDL\n\n", "EDL Parameter können hier eingesehen oder geändert werden.", System.Drawing.Color.Black);
         ucStart_Info.addInfo("EN", "EDL\n\n", "EDL parameters can be looked or changed here.", System.Drawing.Color.Blue);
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
      /// The opening and closing element lines bracket whatever ucStart.SaveData writes, so the
      /// page content always ends up nested inside the WIZZARD element.
      /// </summary>
      public override void SaveData(TextWriter tw)
      {
         tw.WriteLine("<WIZZARD Type=\"MeterIF\">");
         ucStart.SaveData(tw);
         tw.WriteLine("</WIZZARD>");
      }

      public override bool LoadData(string xml)
      {

         // Without a tree node the method returns false at once and neither loads the XML nor
         // calls SendDummyDJ.
         if (treeNode == null) return false;

         ucStart.LoadData(xml);

         // Runs only after LoadData has filled the page, passing fromThisPageOnly as the read
         // source.
         ucStart.SendDummyDJ(CB.eReadSource.fromThisPageOnly);

         return true;
      }

   }
}
