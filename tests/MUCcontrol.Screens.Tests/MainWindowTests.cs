/*
 * Builds the program's main window once, shows it and shares it among the tests, reaching its
 * private fields and handlers by reflection. It also builds one of each function tree over the
 * window's standard function list. The tests check which items each tree shows, which wizard each
 * item creates, how the licence and the connection state enable an item, and that wizards saved to
 * XML come back by loading. They also check that a removed wizard leaves the static events, that
 * an export keeps its umlauts, and that every page fits the main panel. Tests that change the
 * static connection state put it back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommonData;
using MUCcontrol;
using Xunit;

namespace MUCcontrol.Screens.Tests
{
    /// <summary>
    /// The main window as the program's start builds it (Program.Main runs FormMSCfg): shown once
    /// (its Load builds the standard function list) and shared by the tests. Runs under Xvfb.
    /// </summary>
    public class MainWindow : IDisposable
    {
        /// <summary>
        /// The one window shared by every test of the class; trees and wizards the tests put on it
        /// are taken off again.
        /// </summary>
        public readonly FormMSCfg Form;

        public MainWindow()
        {
            Form = new FormMSCfg();
            Form.Show();
            // Lets the window messages queued by Show run before any test reads the window.
            Application.DoEvents();
        }

        /// <summary>
        /// Reads a private instance field of the window by its exact name; an unknown name makes
        /// GetField return null and the read throw, and a wrong T throws on the cast.
        /// </summary>
        public T Field<T>(string name)
        {
            return (T)typeof(FormMSCfg).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        /// <summary>
        /// Calls the main window's own method of that name (its page panel).
        /// </summary>
        public void Call(string method, params object[] args)
        {
            // An exception thrown by the called method arrives wrapped in a
            // TargetInvocationException, and a name with overloads makes GetMethod throw.
            typeof(FormMSCfg).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args);
        }

        // the trees CreateTrees makes for every edition of the tool
        public static readonly string[] TreeFields = { "treeView_Basic", "treeView_DC", "treeView_DC_DSL" };

        /// <summary>
        /// Every function tree, built from the main window's standard function list.
        /// </summary>
        public IEnumerable<FunctionTreeView> AllTrees()
        {
            // Each enumeration runs this body again, so every caller gets ten new trees over one
            // new device, and no tree's selection carries over from an earlier enumeration.
            MUC_Device muc = new MUC_Device();
            ItemList functions = Form.ListOfFunctions;
            yield return new UserControlTreeView_Basic(functions, muc);
            yield return new UserControlTreeView_DC(functions, muc);
            yield return new UserControlTreeView_DC_DSL(functions, muc);
            yield return new UserControlTreeView_DSL(functions, muc);
            yield return new UserControlTreeView_GPRS(functions, muc);
            yield return new UserControlTreeView_GPRS_DSL(functions, muc);
            yield return new UserControlTreeView_PLC(functions, muc);
            yield return new UserControlTreeView_DSL_BJE(functions, muc);
            yield return new UserControlTreeView_GPRS_BJE(functions, muc);
            yield return new UserControlTreeView_PLC_BJE(functions, muc);
        }

        // Closing the main window ends the process (FormMSCfg_FormClosing): the tests only hide it.
        public void Dispose()
        {
            // Hide only, so the process keeps running.
            Form.Hide();
        }
    }

    /// <summary>
    /// xUnit builds the MainWindow fixture once for all tests of this class and disposes it after
    /// the last one.
    /// </summary>
    public class MainWindowTests : IClassFixture<MainWindow>
    {
        private readonly MainWindow main;

        public MainWindowTests(MainWindow main)
        {
            this.main = main;
        }

        [Fact]
        public void ProgramStartBuildsTheMainWindowWithItsTrees()
        {
            // A created handle shows that Show ran in the fixture.
            Assert.True(main.Form.IsHandleCreated);
            foreach (string field in MainWindow.TreeFields)
            {
                UCtrlTreeView tree = main.Field<UCtrlTreeView>(field);
                Assert.NotNull(tree);
                // Each of the three trees must have at least one top node.
                Assert.NotEmpty(tree.getMenuTopNode(false));
            }
            // the DC tree is the start tree
            Assert.True(main.Field<UCtrlTreeView>("treeView_DC").Visible);
        }

        [Fact]
        public void EachTreeShowsTheItemsOfItsCollections()
        {
            ItemList functions = main.Form.ListOfFunctions;
            foreach (FunctionTreeView tree in main.AllTrees())
            {
                // The tree sits on the shared window only while its nodes are selected and is
                // removed after its last node.
                main.Form.Controls.Add(tree);
                foreach (MenuTopNode top in tree.getMenuTopNode(false))
                {
                    foreach (MenuNode node in top.SubNodes)
                    {
                        FunctionCollection fc = functions.GetFunctionCollection(node.Name);
                        if (fc == null) continue; // registered only for some firmware (MeterDataDC)
                        // Selecting the node fills the tree's list view with the items of that
                        // collection.
                        tree.selectMenuNode(node.Name, node.Tag);
                        List<string> shown = tree.getListView().Items.Cast<ListViewItem>().Select(i => i.Name).ToList();
                        // functions for a firmware version show only once a device reported its version
                        Assert.Equal(fc.FC.Where(fi => fi.MUCVersionAllowed == null).Select(fi => fi.Name).ToList(), shown);
                    }
                }
                main.Form.Controls.Remove(tree);
            }
        }

        [Fact]
        public void SelectingAnItemCreatesTheWizardOfItsName()
        {
            FunctionTreeView dcTree = main.Field<FunctionTreeView>("treeView_DC");
            // The call returns true when the item is found, and SelectedWizard then holds the
            // wizard it made.
            Assert.True(dcTree.selectListViewItem("PLCDC", true));
            Assert.IsType<MUCcontrol.Wizards.Wizard_DC_PLC>(dcTree.SelectedWizard);

            // every function of the trees gets the wizard named for it (where the program has that wizard)
            HashSet<string> done = new HashSet<string>();
            foreach (FunctionTreeView tree in main.AllTrees())
            {
                foreach (MenuNode node in tree.getMenuTopNode(false).SelectMany(t => t.SubNodes))
                {
                    FunctionCollection fc = main.Form.ListOfFunctions.GetFunctionCollection(node.Name);
                    if (fc == null) continue;
                    foreach (FunctionItem fi in fc.FC)
                    {
                        // The key joins node and item name, for example "PLC/PLC", so a pair found
                        // in several trees creates its wizard only once.
                        if (!done.Add(node.Name + "/" + fi.Name)) continue;
                        Wizard wz = tree.CreateWizard(node.Name, fi.Name, false);
                        // A null wizard means the program has none for that item; any wizard made
                        // must carry the item's name as its ID.
                        if (wz != null) Assert.Equal(fi.Name, wz.functionItemId);
                    }
                }
            }
            // The node decides the class: the same item name "PLC" gives Wizard_DC_PLC_Status
            // under node PLC_DC and Wizard_PLC under node PLC.
            Assert.IsType<MUCcontrol.Wizards.Wizard_DC_PLC_Status>(dcTree.CreateWizard("PLC_DC", "PLC", false));
            Assert.IsType<MUCcontrol.Wizards.Wizard_PLC>(dcTree.CreateWizard("PLC", "PLC", false));
            Assert.IsType<MUCcontrol.Wizards.Wizard_NTP_PLC>(dcTree.CreateWizard("NTP_PLC", "NTP", false));
            Assert.Null(dcTree.CreateWizard("Installation", "READCOMPLETE", false));
        }

        [Fact]
        public void ExtendedItemIsDisabledWithTheRefusingLicenceOnlyWhileADeviceIsConnected()
        {
            // The test relies on no licence being loaded in the test process.
            Assert.Equal(dntlic.Licence.Level.None, ToolLicense.CurrentLicenseLevel);
            FunctionItem gsm = main.Form.ListOfFunctions.GetFunctionItem("GSM", "GSM");
            // The static values are saved here so the finally block gives the later tests their
            // previous state.
            bool connected = CommonResources.Device_Connected;
            eConnectionSource source = CommonResources.CurrentConnectionSource;
            try
            {
                CommonResources.Device_Connected = true;
                CommonResources.CurrentConnectionSource = eConnectionSource.LAN;
                // Connected over LAN with no licence, GSM is disabled both by the item itself and
                // by the list's check.
                Assert.False(gsm.Enabled());
                Assert.False(main.Form.ListOfFunctions.CheckEnabled("GSM", "GSM"));

                CommonResources.Device_Connected = false;
                CommonResources.CurrentConnectionSource = eConnectionSource.UNKNOWN;
                // With no device and an unknown source the same item is enabled.
                Assert.True(gsm.Enabled());
                // the list shows it as the rules say
                ListView lv = new ListView();
                main.Form.ListOfFunctions.ShowItemList("EN", "GSM", lv);
                // The list view keys its items by function name, so the GSM item is found by
                // "GSM".
                Assert.True(((ListViewItemDerived)lv.Items["GSM"]).Enabled);
            }
            finally
            {
                CommonResources.Device_Connected = connected;
                CommonResources.CurrentConnectionSource = source;
            }
        }

        [Fact]
        public void OpenWizardsSavedToAFileAreRestoredByLoading()
        {
            UserControlTreeView_PLC plcTree = new UserControlTreeView_PLC(main.Form.ListOfFunctions, new MUC_Device());
            // The wizard is created here; 4711 is the marker looked for after loading.
            Wizard wz = plcTree.getWizard("PLC", "PLC", false);
            Control utilityId = wz.CurrentPage.Controls.Find("textBoxPLC_UtilityID", true).Single();
            utilityId.Text = "4711";

            StringWriter file = new StringWriter();
            // SaveData writes only the tree's own part, so the test puts Envelope and TargetMUC
            // elements around it before loading.
            file.WriteLine("<Envelope><TargetMUC>");
            plcTree.SaveData(file);
            file.WriteLine("</TargetMUC></Envelope>");
            plcTree.removeWizard(wz);

            UserControlTreeView_PLC loaded = new UserControlTreeView_PLC(main.Form.ListOfFunctions, new MUC_Device());
            loaded.LoadData(file.ToString());
            Wizard restored = loaded.getWizard("PLC", "PLC", false);
            // A different object proves the wizard was built from the text and not reused.
            Assert.NotSame(wz, restored);
            Assert.IsType<MUCcontrol.Wizards.Wizard_PLC>(restored);
            Assert.Equal("4711", restored.CurrentPage.Controls.Find("textBoxPLC_UtilityID", true).Single().Text);
        }

        [Fact]
        public void SavedHttpI3WizardIsRestoredAsItself()
        {
            UserControlTreeView_PLC_BJE tree = new UserControlTreeView_PLC_BJE(main.Form.ListOfFunctions, new MUC_Device());
            Wizard wz = tree.getWizard("BJ_XQI", "BJ_XQI", false);
            StringWriter file = new StringWriter();
            file.WriteLine("<Envelope><TargetMUC>");
            tree.SaveData(file);
            file.WriteLine("</TargetMUC></Envelope>");
            tree.removeWizard(wz);

            UserControlTreeView_PLC_BJE loaded = new UserControlTreeView_PLC_BJE(main.Form.ListOfFunctions, new MUC_Device());
            loaded.LoadData(file.ToString());
            // the page of a wizard reopened from the file shows the file's values
            Assert.True(loaded.getWizard("BJ_XQI", "BJ_XQI", false).CurrentPage.IsImported);
            // BJ_SQI was never saved, so getWizard makes it new and its page is not marked as
            // imported.
            Assert.False(loaded.getWizard("BJ_SQI", "BJ_SQI", false).CurrentPage.IsImported);
        }

        [Fact]
        public void RemovedWizardNoLongerHandlesTheSharedEvents()
        {
            FunctionTreeView tree = new UserControlTreeView_PLC(main.Form.ListOfFunctions, new MUC_Device());
            Wizard wz = tree.getWizard("PLC", "PLC", false);
            tree.removeWizard(wz);
            // The static delegate fields of these three types hold their static events' handlers;
            // none may still point at the removed wizard. Handlers bound to the wizard's pages
            // rather than to the wizard itself are not looked at.
            foreach (Type t in new[] { typeof(UCtrlPage), typeof(Languages), typeof(ProcessMonitor.UserControlProcessMonitor) })
                foreach (FieldInfo f in t.GetFields(BindingFlags.NonPublic | BindingFlags.Static).Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
                {
                    Delegate d = (Delegate)f.GetValue(null);
                    // A field with no handlers holds null and is checked as an empty list.
                    Assert.DoesNotContain(d == null ? new Delegate[0] : d.GetInvocationList(), h => h.Target == wz);
                }
        }

        [Fact]
        public void ExportedFileReadsBackWithItsUmlauts()
        {
            FunctionTreeView tree = main.Field<FunctionTreeView>("CurrentActiveTree");
            Wizard wz = tree.getWizard("PLC", "PLC", false);
            // The text holds two characters outside ASCII, ü and ß, so a wrong encoding would
            // change it.
            wz.CurrentPage.Controls.Find("textBoxPLC_UtilityID", true).Single().Text = "Stadtwerke M\u00fc\u00dfen";
            // A new GUID in the name keeps each run's file apart.
            string path = Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                main.Field<SaveFileDialog>("saveDialog").FileName = path;
                // The handler is called directly with a null sender, so no dialog is shown; it
                // takes the file name set on the dialog just before.
                main.Call("saveDialog_FileOk", null, new System.ComponentModel.CancelEventArgs());

                // read as the import reads it: in the encoding the file declares
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.Load(path);
                Assert.Equal("Stadtwerke M\u00fc\u00dfen", doc.GetElementsByTagName("UtilityID")[0].InnerText);
            }
            finally
            {
                // The wizard is removed from the shared tree and the file deleted even when an
                // assertion fails.
                tree.removeWizard(wz);
                File.Delete(path);
            }
        }

        [Fact]
        public void EveryPageOfTheTreesLiesWithinTheMainPanel()
        {
            // a page taller than 345 gets the panel at 738x406 (ExpandMainPanel), any other at 738x345
            Panel panel = main.Field<Panel>("panelAdjusting");
            List<string> outside = new List<string>();
            HashSet<string> done = new HashSet<string>();
            foreach (FunctionTreeView tree in main.AllTrees())
            {
                foreach (MenuNode node in tree.getMenuTopNode(false).SelectMany(t => t.SubNodes))
                {
                    FunctionCollection fc = main.Form.ListOfFunctions.GetFunctionCollection(node.Name);
                    if (fc == null) continue;
                    foreach (FunctionItem fi in fc.FC)
                    {
                        // Each node and item pair opens its wizard only once; a repeated pair or
                        // an item without a wizard is skipped.
                        Wizard wz = done.Add(node.Name + "/" + fi.Name) ? tree.getWizard(node.Name, fi.Name, false) : null;
                        if (wz == null) continue;
                        // as selecting the item does (the tree's OpenNearestWizard message)
                        main.Call("showWizard", wz, true);
                        foreach (UCtrlPage page in wz.uCtrlPages.Values.ToList())
                        {
                            // the wizard's next pages come to the panel the same way
                            main.Call("changeAdjustingPanel", page);
                            // Lets the layout run, so the bounds read below are the ones shown.
                            Application.DoEvents();
                            foreach (Control c in new Control[] { page }.Concat(Descendants(page)))
                            {
                                Rectangle r = c.Bounds;
                                // Adds each parent's location until the panel, giving the
                                // rectangle in panel coordinates: a control at (10,5) in a group
                                // box at (20,30) on a page at (0,0) ends at (30,35). Every control
                                // must lie under the panel, or the walk reaches a null parent.
                                for (Control p = c.Parent; p != panel; p = p.Parent) r.Offset(p.Location);
                                if (!panel.ClientRectangle.Contains(r)) outside.Add(page.GetType().Name + "." + c.Name + " " + r);
                            }
                            // The page is taken off again so the next page starts on an empty
                            // panel.
                            main.Call("removeAdjustingPanel", page);
                        }
                    }
                }
            }
            // A failure lists every control outside the panel, one per line.
            Assert.True(outside.Count == 0, string.Join("\n", outside));
        }

        private static IEnumerable<Control> Descendants(Control c)
        {
            // Walks depth first, each child followed by all its descendants; the control passed in
            // is not part of the result.
            return c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(Descendants(k)));
        }
    }
}
