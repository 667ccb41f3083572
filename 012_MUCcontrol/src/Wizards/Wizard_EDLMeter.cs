/*
 * Manages up to three lazily created pages for one meter, identified by serverIdOfMeter: a status
 * page, a settings page and a security page. The constructors only set the function item id; each
 * page is built on demand by InitPage, which links the new page both ways with any sibling that
 * already exists and is not disposed, makes it the current and focused page, and passes it the
 * tree and list references. OnCurrentPageChanged replaces the station point array with one point
 * labelled for the page now shown, and Start reads data for the current page only. SaveData and
 * LoadData work through the status page alone.
 */
using System;
using System.Windows.Forms;
using CB = CommonData;
using System.IO;

using ProcessMonitor;


namespace MUCcontrol.Wizards
{
   public class Wizard_EDLMeter : Wizard
   {
      MUC_Device MUC_ref;

      UCtrlPage ucStart;
      /// <summary>
      /// Stays null until InitPage is called with typeof(UC_EDLMeter_Settings); the same holds for
      /// uc_EDLMeter_Security with the security type and for ucStart with the status type.
      /// </summary>
      UCtrlPage uc_EDLMeter_Settings;
      UCtrlPage uc_EDLMeter_Security;

      StationPoint sPoint_Start;

      UsCtrlInfo ucStart_Info;
      UsCtrlInfo uc_EDLMeter_Settings_Info;
      UsCtrlInfo uc_EDLMeter_Security_Info;

      /// <summary>
      /// Meter key passed to each page's read method; while it is null, Start reads nothing.
      /// </summary>
      public string serverIdOfMeter;

      bool WizStart = true;
      public Wizard_EDLMeter(MUC_Device muc)
      {
         MUC_ref = muc;
         init();
      }

      /// <summary>
      /// This overload leaves serverIdOfMeter null, so Start does nothing until the public field is
      /// assigned.
      /// </summary>
      public Wizard_EDLMeter(MUC_Device muc, bool start)
      {
         MUC_ref = muc;
         WizStart = start;
         init();
      }

      public Wizard_EDLMeter(MUC_Device muc, string serverIdOfMeter, bool start)
      {
         MUC_ref = muc;
         this.serverIdOfMeter = serverIdOfMeter;
         WizStart = start;
         init();
      }

      override public void Start()
      {
         // All three conditions must hold: the start flag is true, a meter id is set, and some
         // page has been made current by InitPage. Only the current page gets a read, with
         // serverIdOfMeter as argument; for example, right after
         // InitPage(typeof(UC_EDLMeter_Security)) only EDLMeterSecurity_read runs.
         if (WizStart && (this.serverIdOfMeter != null) && (this.CurrentPage != null))
         {
            // The checks compare references with the fields, and each InitPage call overwrites its
            // field, so only the newest instance of a page type can match.
            if (this.CurrentPage == ucStart)
            {
               ((UC_EDLMeter_Status)ucStart).EDLMeterStatus_read(serverIdOfMeter);
            }
            else if (this.CurrentPage == uc_EDLMeter_Settings)
            {
               ((UC_EDLMeter_Settings)uc_EDLMeter_Settings).EDLMeterSettings_read(serverIdOfMeter);
            }
            else if (this.CurrentPage == uc_EDLMeter_Security)
            {
               ((UC_EDLMeter_Security)uc_EDLMeter_Security).EDLMeterSecurity_read(serverIdOfMeter);
            }
         }
      }

      /// <summary>
      /// Unlike the single-page wizards, init creates no page, station point or info panel here, so
      /// nothing is current until InitPage runs.
      /// </summary>
      void init()
      {
         functionItemId = "METERLISTEDL";
      }

      /// <summary>
      /// Builds the page named by pageType, which must be a System.Type; null, objects of any other
      /// kind and types other than the three page classes are ignored. The == tests compare object
      /// references, which works because the runtime keeps one Type object per type.
      /// </summary>
      override public void InitPage(object pageType)
      {
         if ((pageType != null) && (pageType is System.Type))
         {
            ////////////////////////////////////////////////////////////////////////////////////////////
            //                        UC_EDLMeter_Status
            ////////////////////////////////////////////////////////////////////////////////////////////
            if (pageType == typeof(UC_EDLMeter_Status))
            {
               ucStart = new UC_EDLMeter_Status("uc_EDLMeter_Status", MUC_ref);
               // Set to false on each of the three pages this wizard creates.
               ucStart.DoAlsoCloseWizard = false;
               ucStart.Enabled = true;
               ucStart.setWizardRef(this);
               ucStart.setProcessMonitorRef(userCtrlProcessMonitor);
               AddPage(ucStart);

               //****************************************
               // Info-User Control
               //****************************************
               ucStart_Info = new UsCtrlInfo();
               ucStart_Info.addInfo("DE", "Status\n\n", "Status-Parameter des EDL21/40 Zählers können hier eingesehen werden.", System.Drawing.Color.Black);
               ucStart_Info.addInfo("EN", "Status\n\n", "EDL21/40 meter status parameters can be looked here.", System.Drawing.Color.Blue);
               ucStart_Info.switchToLanguage();
               ucStart.setUCtrlInfoRef(ucStart_Info);
               //****************************************
               if ((uc_EDLMeter_Settings != null) && !uc_EDLMeter_Settings.IsDisposed)
               {
                  ((UC_EDLMeter_Status)ucStart).setUCReference(uc_EDLMeter_Settings);
                  ((UC_EDLMeter_Settings)uc_EDLMeter_Settings).setUCReference(ucStart);
               }
               if ((uc_EDLMeter_Security != null) && !uc_EDLMeter_Security.IsDisposed)
               {
                  ((UC_EDLMeter_Status)ucStart).setUCReference(uc_EDLMeter_Security);
                  ((UC_EDLMeter_Security)uc_EDLMeter_Security).setUCReference(ucStart);
               }
               CurrentPage = ucStart;

               CurrentPage.focusStationPoint(false);

               CurrentFocusedPage = ucStart;

               // Hands the page the tree view, tree node, collection id, list view item and item
               // list the wizard holds at this moment; a later call for the same type builds a
               // fresh page and passes them again.
               ucStart.setReferences(uCtrlTreeView,
                                     treeNode,
                                     functionCollectionId,
                                     listViewItem,
                                     itemList);

            }
            ////////////////////////////////////////////////////////////////////////////////////////////
            //                        UC_EDLMeter_Settings
            ////////////////////////////////////////////////////////////////////////////////////////////
            else if (pageType == typeof(UC_EDLMeter_Settings))
            {
               // Same steps as the status branch, with the settings page in place of ucStart and
               // its own info texts.
               uc_EDLMeter_Settings = new UC_EDLMeter_Settings("uc_EDLMeter_Settings", MUC_ref);
               uc_EDLMeter_Settings.Enabled = true;
               uc_EDLMeter_Settings.DoAlsoCloseWizard = false;
               uc_EDLMeter_Settings.setWizardRef(this);
               uc_EDLMeter_Settings.setProcessMonitorRef(userCtrlProcessMonitor);
               AddPage(uc_EDLMeter_Settings);

               uc_EDLMeter_Settings_Info = new UsCtrlInfo();
               uc_EDLMeter_Settings_Info.addInfo("DE", "Aktivierungen\n\n", "Parameter des EDL21/40 Zählers können hier eingesehen u. geändert werden.", System.Drawing.Color.Black);
               uc_EDLMeter_Settings_Info.addInfo("EN", "Activations\n\n", "EDL21/40 meter parameters can be looked or changed here.", System.Drawing.Color.Blue);
               uc_EDLMeter_Settings_Info.switchToLanguage();
               uc_EDLMeter_Settings.setUCtrlInfoRef(uc_EDLMeter_Settings_Info);

               // Links the settings page separately with the status page and with the security
               // page, each only when it exists and is not disposed.
               if ((ucStart != null) && !ucStart.IsDisposed)
               {
                  ((UC_EDLMeter_Status)ucStart).setUCReference(uc_EDLMeter_Settings);
                  ((UC_EDLMeter_Settings)uc_EDLMeter_Settings).setUCReference(ucStart);
               }
               if ((uc_EDLMeter_Security != null) && !uc_EDLMeter_Security.IsDisposed)
               {
                  ((UC_EDLMeter_Security)uc_EDLMeter_Security).setUCReference(uc_EDLMeter_Settings);
                  ((UC_EDLMeter_Settings)uc_EDLMeter_Settings).setUCReference(uc_EDLMeter_Security);
               }
               CurrentPage = uc_EDLMeter_Settings;
               CurrentPage.focusStationPoint(false);

               CurrentFocusedPage = uc_EDLMeter_Settings;

               uc_EDLMeter_Settings.setReferences(uCtrlTreeView,
                                                  treeNode,
                                                  functionCollectionId,
                                                  listViewItem,
                                                  itemList);
            }
            ////////////////////////////////////////////////////////////////////////////////////////////
            //                        UC_EDLMeter_Security
            ////////////////////////////////////////////////////////////////////////////////////////////
            else if (pageType == typeof(UC_EDLMeter_Security))
            {
               // Builds the security page the same way; its German info body matches the settings
               // page's, and only the titles differ.
               uc_EDLMeter_Security = new UC_EDLMeter_Security("uc_EDLMeter_Security", MUC_ref);
               uc_EDLMeter_Security.Enabled = true;
               uc_EDLMeter_Security.DoAlsoCloseWizard = false;
               uc_EDLMeter_Security.setWizardRef(this);
               uc_EDLMeter_Security.setProcessMonitorRef(userCtrlProcessMonitor);
               AddPage(uc_EDLMeter_Security);

               uc_EDLMeter_Security_Info = new UsCtrlInfo();
               uc_EDLMeter_Security_Info.addInfo("DE", "Sicherheit\n\n", "Parameter des EDL21/40 Zählers können hier eingesehen u. geändert werden.", System.Drawing.Color.Black);
               uc_EDLMeter_Security_Info.addInfo("EN", "Security\n\n", "EDL21/40 meter parameters can be looked or changed here.", System.Drawing.Color.Blue);
               uc_EDLMeter_Security_Info.switchToLanguage();
               uc_EDLMeter_Security.setUCtrlInfoRef(uc_EDLMeter_Security_Info);

               // Links the security page with the status page and with the settings page under the
               // same exists-and-not-disposed test.
               if ((ucStart != null) && !ucStart.IsDisposed)
               {
                  ((UC_EDLMeter_Status)ucStart).setUCReference(uc_EDLMeter_Security);
                  ((UC_EDLMeter_Security)uc_EDLMeter_Security).setUCReference(ucStart);
               }
               if ((uc_EDLMeter_Settings != null) && !uc_EDLMeter_Settings.IsDisposed)
               {
                  ((UC_EDLMeter_Settings)uc_EDLMeter_Settings).setUCReference(uc_EDLMeter_Security);
                  ((UC_EDLMeter_Security)uc_EDLMeter_Security).setUCReference(uc_EDLMeter_Settings);
               }
               CurrentPage = uc_EDLMeter_Security;
               CurrentPage.focusStationPoint(false);

               CurrentFocusedPage = uc_EDLMeter_Security;

               uc_EDLMeter_Security.setReferences(uCtrlTreeView,
                                                  treeNode,
                                                  functionCollectionId,
                                                  listViewItem,
                                                  itemList);
            }

         }
      }


      /// <summary>
      /// Rebuilds the station point for the page that became current: a fresh StationPoint with
      /// German and English labels is given to that page, a one-element array replaces
      /// stationPoints and goes to buildStationPoints, and the page's station point is focused. The
      /// match uses GetType(), so only the exact page classes count; a page whose field is still
      /// null, or any other page, leaves the station points as they were.
      /// </summary>
      override public void OnCurrentPageChanged(UCtrlPage uCtrlPage)
      {
         if (uCtrlPage != null)
         {
            if ((uCtrlPage.GetType() == typeof(UC_EDLMeter_Status)) && (ucStart != null))
            {
               // Station-Point
               sPoint_Start = new StationPoint();
               sPoint_Start.addStationPointInfo("DE", "Lesen", "Zähler status lesen", "EDL-Zähler verwalten.");
               sPoint_Start.addStationPointInfo("EN", "Read", "Read meter status", "EDL-Meter management");
               this.ucStart.setStationPointRef(sPoint_Start);

               // The assignment inside the argument stores the new array in stationPoints and
               // passes the same array to the monitor in one step.
               userCtrlProcessMonitor.buildStationPoints(this.stationPoints = new ProcessMonitor.StationPoint[] { this.sPoint_Start });

               ucStart.focusStationPoint(false);
            }
            else if ((uCtrlPage.GetType() == typeof(UC_EDLMeter_Settings)) && (uc_EDLMeter_Settings != null))
            {
               // Station-Point
               sPoint_Start = new StationPoint();
               // Settings and security use the same labels; only the status page is labelled Read.
               sPoint_Start.addStationPointInfo("DE", "Verwalten", "Zähler verwalten", "EDL-Zähler verwalten.");
               sPoint_Start.addStationPointInfo("EN", "Management", "Meter management", "EDL-Meter management");
               this.uc_EDLMeter_Settings.setStationPointRef(sPoint_Start);

               userCtrlProcessMonitor.buildStationPoints(this.stationPoints = new ProcessMonitor.StationPoint[] { this.sPoint_Start });

               uc_EDLMeter_Settings.focusStationPoint(false);
            }
            else if ((uCtrlPage.GetType() == typeof(UC_EDLMeter_Security)) && (uc_EDLMeter_Security != null))
            {
               // Station-Point
               sPoint_Start = new StationPoint();
               sPoint_Start.addStationPointInfo("DE", "Verwalten", "Zähler verwalten", "EDL-Zähler verwalten.");
               sPoint_Start.addStationPointInfo("EN", "Management", "Meter management", "EDL-Meter management");
               this.uc_EDLMeter_Security.setStationPointRef(sPoint_Start);

               userCtrlProcessMonitor.buildStationPoints(this.stationPoints = new ProcessMonitor.StationPoint[] { this.sPoint_Start });

               uc_EDLMeter_Security.focusStationPoint(false);
            }
         }
      }

      /// <summary>
      /// Left empty, so a change of the focused page triggers nothing here.
      /// </summary>
      public override void OnCurrentFocusedPageChanged(UCtrlPage uCtrlPage)
      {
      }

      override public void onStationPointClicked(StationPoint sp)
      {
         // Ignorieren
      }


      /// <summary>
      /// Writes only the status page inside a WIZZARD element of type EDLMeterStatus; the settings
      /// and security pages are not written.
      /// </summary>
      public override void SaveData(TextWriter tw)
      {
         tw.WriteLine("<WIZZARD Type=\"EDLMeterStatus\">");
         ucStart.SaveData(tw);
         tw.WriteLine("</WIZZARD>");
      }

      /// <summary>
      /// Returns false without touching any page when there is no tree node; otherwise loads the
      /// XML into the status page, calls SendDummyDJ with fromThisPageOnly on it and returns true.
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
