/*
 * Shows one UC_SaisonRules page for switching rule parameters and reads them in a chain of four
 * steps. Start calls SaisonRules_read; the page's OnReadComplete event, handled here, reports a
 * step number, and each of steps 1, 2 and 3 starts the following read method. SaveData nests the
 * page's output in a WIZZARD element of type SwitchingPrg, and LoadData feeds XML back to the page
 * and then calls SendDummyDJ for this page only.
 */
using System;
using System.Windows.Forms;
using CB = CommonData;
using System.IO;

using ProcessMonitor;


namespace MUCcontrol.Wizards
{
   public class Wizard_SaisonRules : Wizard
   {
      MUC_Device MUC_ref;

      UCtrlPage ucStart;

      StationPoint sPoint_Start;

      UsCtrlInfo ucStart_Info;

      bool WizStart = true;
      public Wizard_SaisonRules(MUC_Device muc)
      {
         MUC_ref = muc;
         init();
      }

      public Wizard_SaisonRules(MUC_Device muc, bool start)
      {
         MUC_ref = muc;
         WizStart = start;
         init();
      }

      override public void Start()
      {
         if (WizStart)
         {
            ((UC_SaisonRules)ucStart).SaisonRules_read();
         }
      }

      void init()
      {
         functionItemId = "SEASONRULES";


         ucStart = new UC_SaisonRules("ucDC_SaisonRules", MUC_ref);
         ucStart.Enabled = true;
         ucStart.setWizardRef(this);
         ucStart.setProcessMonitorRef(userCtrlProcessMonitor);
         AddPage(ucStart);

         // OnReadComplete-Events
         ((UC_SaisonRules)ucStart).OnReadComplete += new UC_SaisonRules.OnReadComplete_Delegate(Wizard_SaisonRules_OnReadComplete);

         // Station-Point
         sPoint_Start = new StationPoint();
         sPoint_Start.addStationPointInfo("DE", "Verwalten", "Schaltregel verwalten", "Schaltregel Parameter einsehen oder ändern");
         sPoint_Start.addStationPointInfo("EN", "Management", "Saison rule management", "Look or change saison rule parameters");
         this.ucStart.setStationPointRef(sPoint_Start);

         //****************************************
         // Info-User Control
         //****************************************
         ucStart_Info = new UsCtrlInfo();
         ucStart_Info.addInfo("DE", "Schaltregel\n\n", "Schaltregel Parameter können hier eingesehen oder geändert werden.", System.Drawing.Color.Black);
         ucStart_Info.addInfo("EN", "Saison rule\n\n", "Saison rule parameters can be looked or changed here.", System.Drawing.Color.Blue);
         ucStart_Info.switchToLanguage();
         ucStart.setUCtrlInfoRef(ucStart_Info);
         //****************************************

         ProcessMonitor.StationPoint[] sPoints = { this.sPoint_Start };
         this.stationPoints = sPoints;
         this.userCtrlProcessMonitor.buildStationPoints(this.stationPoints);


         CurrentPage = ucStart;
         ((UCtrlPage)CurrentPage).focusStationPoint(false);
      }

      /// <summary>
      /// Maps a finished step to the next read: step 1 starts SaisonRules_read2, 2 starts read3 and
      /// 3 starts read4. Any other value, such as 4 or 0, matches no case and starts nothing, which
      /// ends the chain.
      /// </summary>
      void Wizard_SaisonRules_OnReadComplete(int step)
      {
         switch (step)
         {
            case 1:
               ((UC_SaisonRules)ucStart).SaisonRules_read2();
               break;
            case 2:
               ((UC_SaisonRules)ucStart).SaisonRules_read3();
               break;
            case 3:
               ((UC_SaisonRules)ucStart).SaisonRules_read4();
               break;
         }
      }

      override public void onStationPointClicked(StationPoint sp)
      {
         // Ignorieren
      }

      /// <summary>
      /// The page's own SaveData output sits between the opening and closing element lines.
      /// </summary>
      public override void SaveData(TextWriter tw)
      {
         tw.WriteLine("<WIZZARD Type=\"SwitchingPrg\">");
         ucStart.SaveData(tw);
         tw.WriteLine("</WIZZARD>");
      }

      public override bool LoadData(string xml)
      {
         // Without a tree node it returns false before loading anything.
         if (treeNode == null) return false;

         ucStart.LoadData(xml);

         // Runs after the page has been filled from the XML, with fromThisPageOnly as the read
         // source.
         ucStart.SendDummyDJ(CB.eReadSource.fromThisPageOnly);


         return true;
      }
   }
}
