/*
 * Shows one UC_SummerWinterTime page for viewing or changing summer and winter time parameters and
 * persists its contents. init builds the page, wires it to this wizard and the process monitor,
 * attaches a station point and an info panel, registers the point and makes the page current.
 * Start calls SummerWinter_read when WizStart is true; SaveData wraps the page output in a WIZZARD
 * element of type DaylightSavingTimes, and LoadData restores it and calls SendDummyDJ for this
 * page only.
 */
using System;
using System.Windows.Forms;
using CB = CommonData;
using System.IO;

using ProcessMonitor;


namespace MUCcontrol.Wizards
{
   public class Wizard_SummerWinterTime : Wizard
   {
      MUC_Device MUC_ref;

      UCtrlPage ucStart;

      StationPoint sPoint_Start;

      UsCtrlInfo ucStart_Info;

      bool WizStart = true;
      public Wizard_SummerWinterTime(MUC_Device muc)
      {
         MUC_ref = muc;
         init();
      }

      /// <summary>
      /// Passing false for start gives a wizard whose Start call reads nothing.
      /// </summary>
      public Wizard_SummerWinterTime(MUC_Device muc, bool start)
      {
         MUC_ref = muc;
         WizStart = start;
         init();
      }

      override public void Start()
      {
         if (WizStart)
         {
            ((UC_SummerWinterTime)ucStart).SummerWinter_read();
         }
      }

      void init()
      {
         functionItemId = "SUMMERWINTERTIME";


         ucStart = new UC_SummerWinterTime("uc_SummerWinterTime", MUC_ref);
         ucStart.Enabled = true;
         ucStart.setWizardRef(this);
         ucStart.setProcessMonitorRef(userCtrlProcessMonitor);
         AddPage(ucStart);

         // Station-Point
         sPoint_Start = new StationPoint();
         sPoint_Start.addStationPointInfo("DE", "Verwalten", "Sommer- Winterzeit verwalten", "Sommer- Winterzeit Parameter einsehen oder ändern");
         sPoint_Start.addStationPointInfo("EN", "Management", "Summer/winter time management", "Look or change summer/winter time parameters");
         this.ucStart.setStationPointRef(sPoint_Start);

         //****************************************
         // Info-User Control
         //****************************************
         ucStart_Info = new UsCtrlInfo();
         ucStart_Info.addInfo("DE", "NTP\n\n", "Sommer- Winterzeit Parameter können hier eingesehen oder geändert werden.", System.Drawing.Color.Black);
         ucStart_Info.addInfo("EN", "NTP\n\n", "Summer/winter time parameters can be looked or changed here.", System.Drawing.Color.Blue);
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
      /// Page content is written between the two element lines, so it nests inside the WIZZARD
      /// element.
      /// </summary>
      public override void SaveData(TextWriter tw)
      {
         tw.WriteLine("<WIZZARD Type=\"DaylightSavingTimes\">");
         ucStart.SaveData(tw);
         tw.WriteLine("</WIZZARD>");
      }

      /// <summary>
      /// Returns false and loads nothing when no tree node is set; otherwise the XML is loaded into
      /// the page before SendDummyDJ runs with fromThisPageOnly, and true is returned.
      /// </summary>
      public override bool LoadData(string xml)
      {
         if (treeNode == null) return false;

         ucStart.LoadData(xml);

         ucStart.SendDummyDJ(CB.eReadSource.fromThisPageOnly);

         return true;
      }

   }
}
