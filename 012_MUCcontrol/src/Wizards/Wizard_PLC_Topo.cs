/*
 * Shows one UC_DC_PLC_Topo page whose info texts describe displaying the PLC topology. init builds
 * and wires the page, station point and info panel and makes the page current; Start, when
 * WizStart is true, calls SendDummyDJ with fullDJ instead of a page-specific read method. Saving
 * writes only an empty WIZZARD element, and loading reads nothing from the XML.
 */
using System;
using System.Windows.Forms;
using CB = CommonData;
using System.IO;

using ProcessMonitor;


namespace MUCcontrol.Wizards
{
   public class Wizard_PLC_Topo : Wizard
   {
      MUC_Device MUC_ref;

      UCtrlPage ucStart;

      StationPoint sPoint_Start;

      UsCtrlInfo ucStart_Info;

      bool WizStart = true;
      public Wizard_PLC_Topo(MUC_Device muc)
      {
         MUC_ref = muc;
         init();
      }

      /// <summary>
      /// With start false, Start sends nothing.
      /// </summary>
      public Wizard_PLC_Topo(MUC_Device muc, bool start)
      {
         MUC_ref = muc;
         WizStart = start;
         init();
      }

      override public void Start()
      {
         if (WizStart)
         {
             // Passes fullDJ, whereas the LoadData methods of the other wizards here pass
             // fromThisPageOnly.
             ucStart.SendDummyDJ(CB.eReadSource.fullDJ);
         }
      }

      void init()
      {
         functionItemId = "PLCTOPOLOGY";


         ucStart = new UC_DC_PLC_Topo("ucDC_PLC_Topo", MUC_ref);
         ucStart.Enabled = true;
         ucStart.setWizardRef(this);
         ucStart.setProcessMonitorRef(userCtrlProcessMonitor);
         AddPage(ucStart);

         // Station-Point
         sPoint_Start = new StationPoint();
         sPoint_Start.addStationPointInfo("DE", "Verwalten", "PLC Topologie", "PLC Topologie anzeigen");
         sPoint_Start.addStationPointInfo("EN", "Management", "PLC topology", "Show PLC Toplogy");
         this.ucStart.setStationPointRef(sPoint_Start);

         //****************************************
         // Info-User Control
         //****************************************
         ucStart_Info = new UsCtrlInfo();
         ucStart_Info.addInfo("DE", "PLC\n\n", "PLC Topologie anzeigen.", System.Drawing.Color.Black);
         ucStart_Info.addInfo("EN", "PLC\n\n", "Show PLC Toplogy.", System.Drawing.Color.Blue);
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
      /// The page's SaveData is not called, so the element carries only its type attribute.
      /// </summary>
      public override void SaveData(TextWriter tw)
      {
         tw.WriteLine("<WIZZARD Type=\"PLC_TOPO\">");
         tw.WriteLine("</WIZZARD>");
      }

      /// <summary>
      /// Returns false when there is no tree node and true otherwise; the xml argument is not used.
      /// </summary>
      public override bool LoadData(string xml)
      {
         if (treeNode == null) return false;

         return true;
      }

   }
}
