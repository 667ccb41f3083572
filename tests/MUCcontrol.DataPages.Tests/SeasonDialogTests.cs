using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MUCcontrol.DataPages.Tests
{
    /// <summary>
    /// The rule set window of the season rules page and the dialogs it opens (rule set and server,
    /// season program, day program, rule list, chart scaling) and the page's action definition
    /// dialog, used as a user does against the
    /// stand-in MUC of the DataPages fixture (one rule set with a server and a season program that
    /// holds one day program for all weekdays).
    /// </summary>
    [Collection("Connected")]
    public class SeasonDialogTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly ConnectedProgram program;

        public SeasonDialogTests(ConnectedProgram program)
        {
            this.program = program;
        }

        /// <summary>
        /// Acts on the next dialog of type T once it is shown (a modal dialog blocks its opener).
        /// </summary>
        private static void WhenShown<T>(Action<T> act) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog == null) return;
                timer.Dispose();
                act(dialog);
            };
            timer.Start();
        }

        /// <summary>
        /// A click on the cell of a grid (a row's edit button).
        /// </summary>
        private static void ClickCell(DataGridView grid, int row, int column)
        {
            grid.CurrentCell = grid.Rows[row].Cells[column];
            typeof(DataGridView).GetMethod("OnCellClick", Private).Invoke(grid, new object[] { new DataGridViewCellEventArgs(column, row) });
        }

        /// <summary>
        /// The mouse moved to p and clicked there with button b.
        /// </summary>
        private static void Mouse(Control c, MouseButtons b, Point p)
        {
            c.GetType().GetMethod("OnMouseMove", Private).Invoke(c, new object[] { new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0) });
            foreach (string m in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                c.GetType().GetMethod(m, Private).Invoke(c, new object[] { new MouseEventArgs(b, 1, p.X, p.Y, 0) });
            Application.DoEvents();
        }

        /// <summary>
        /// The page started as the function tree does, read, and its rule set window opened.
        /// </summary>
        private RuleSets OpenRuleSets(out UC_SaisonRules page)
        {
            page = program.Start<UC_SaisonRules>("Wizard_SaisonRules");
            UC_SaisonRules p = page;
            Assert.True(ConnectedProgram.Pump(() => p.Status == UCtrlPage.eState.LoadingFinishedSuccessfull));
            DataPagesTests.Find<Button>(page, "buttonRulesets").PerformClick();
            RuleSets ruleSets = (RuleSets)typeof(UC_SaisonRules).GetField("ruleSets", Private).GetValue(page);
            DataGridView servers = DataPagesTests.Find<DataGridView>(ruleSets, "dataGridViewServerId");
            Assert.True(ConnectedProgram.Pump(() => servers.Rows.Count > 0));
            return ruleSets;
        }

        /// <summary>
        /// The first season program's bar in the chart clicked with button b (its row is the first;
        /// it started before the view, so it fills the row); or the chart's row of another rule set
        /// (22 pixels a row).
        /// </summary>
        private static void ClickSeasonProgram(RuleSets ruleSets, MouseButtons b, int row = 0)
        {
            Control gantt = DataPagesTests.Find<Control>(ruleSets, "ganttChartSeasonPrg");
            gantt.Refresh();
            Mouse(gantt, b, new Point(300, ((Font)gantt.GetType().GetProperty("DateFont").GetValue(gantt)).Height * 2 + 6 + 11 + 22 * row));
        }

        /// <summary>
        /// Apply in the rule set window: the page writes all changes to the device.
        /// </summary>
        private static void Apply(RuleSets ruleSets, UC_SaisonRules page)
        {
            DataPagesTests.Find<Button>(ruleSets, "buttonOk").PerformClick();
            Assert.Equal(UCtrlPage.eState.clWarning, page.Status);
            Assert.True(ConnectedProgram.Pump(() => page.Status != UCtrlPage.eState.clWarning), "write: no answer");
        }

        private const string RuleSet = "8181C7A00101", Season = "8181C7A00301", Day = "8181C7A00601";

        // a rule set added with its text is written (the page read again still shows rule set 1's
        // day program), then with a server, and removed again; a server already in a rule set is
        // refused there (OK stays off)
        [Fact]
        public void RuleSet_AddedWithAServer_IsWritten_AndRemoved()
        {
            UC_SaisonRules page;
            RuleSets ruleSets = OpenRuleSets(out page);
            try
            {
                bool duplicateRefused = false;
                WhenShown<EditRuleSet>(d =>
                {
                    DataPagesTests.Find<TextBox>(d, "textBoxServerId").Text = "01A815743145040102";
                    duplicateRefused = !DataPagesTests.Find<Button>(d, "buttonOk").Enabled;
                    DataPagesTests.Find<Button>(d, "buttonAbort").PerformClick();
                });
                DataPagesTests.Find<Button>(ruleSets, "buttonAddServerId").PerformClick();
                Assert.True(duplicateRefused);

                DataGridView sets = DataPagesTests.Find<DataGridView>(ruleSets, "dataGridViewRuleSets");
                WhenShown<EditRuleSet>(d =>
                {
                    DataPagesTests.Find<TextBox>(d, "textBoxFreitext").Text = "Sommer";
                    DataPagesTests.Find<Button>(d, "buttonOk").PerformClick();
                });
                DataPagesTests.Find<Button>(ruleSets, "buttonAddRuleSet").PerformClick();
                Assert.Equal("2|Sommer|0|0|Bearbeiten", DataPagesTests.Row(sets.Rows[1]));
                Apply(ruleSets, page);
                RuleSets read = OpenRuleSets(out _);
                ClickSeasonProgram(read, MouseButtons.Left);
                Assert.NotEmpty(DataPagesTests.Find<DataGridView>(read, "dataGridViewTP").Rows);
                read.Dispose();
                WhenShown<EditRuleSet>(d =>
                {
                    DataPagesTests.Find<TextBox>(d, "textBoxServerId").Text = "01A815743145040103";
                    DataPagesTests.Find<Button>(d, "buttonOk").PerformClick();
                });
                DataPagesTests.Find<Button>(ruleSets, "buttonAddServerId").PerformClick();
                Assert.Equal("1|0x01A815743145040103|Bearbeiten", DataPagesTests.Row(DataPagesTests.Find<DataGridView>(ruleSets, "dataGridViewServerId").Rows.Cast<DataGridViewRow>().Single()));
                Assert.Equal("2|Sommer|1|0|Bearbeiten", DataPagesTests.Row(sets.Rows[1]));

                Apply(ruleSets, page);
                Assert.Equal("0x536F6D6D6572", program.Held("8181C7A001FF", "8181C7A00102"));
                Assert.Equal("0x01A815743145040103", program.Held("8181C7A001FF", "8181C7A00102", "8181C7A002FF", "8181C7A00201"));

                // the new rule set is still the one chosen
                DataPagesTests.ConfirmNextMessageBox();
                DataPagesTests.Find<Button>(ruleSets, "buttonRemoveRuleSet").PerformClick();
                Assert.Equal("1||1|1|Bearbeiten", DataPagesTests.Row(sets.Rows.Cast<DataGridViewRow>().Single()));
                Apply(ruleSets, page);
                Assert.Null(program.Held("8181C7A001FF", "8181C7A00102"));
                Assert.Equal("0x01A815743145040102", program.Held("8181C7A001FF", RuleSet, "8181C7A002FF", "8181C7A00201"));
            }
            finally
            {
                ruleSets.Dispose();
            }
        }

        // an action definition added on the page (an external register switched) is written; the
        // page reads it back with its register type
        [Fact]
        public void ActionDefinition_Added_IsReadBack()
        {
            UC_SaisonRules page = program.Start<UC_SaisonRules>("Wizard_SaisonRules");
            Assert.True(ConnectedProgram.Pump(() => page.Status == UCtrlPage.eState.LoadingFinishedSuccessfull));
            WhenShown<EditActionDefinition>(d =>
            {
                d.Controls.OfType<TextBox>().ElementAt(1).Text = "0100010800FF";
                d.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            });
            DataPagesTests.Find<Button>(page, "buttonAddAction").PerformClick();
            DataPagesTests.Find<Button>(page, "button1").PerformClick();
            Assert.True(ConnectedProgram.Pump(() => page.Status != UCtrlPage.eState.clWarning), "write: no answer");

            page = program.Start<UC_SaisonRules>("Wizard_SaisonRules");
            Assert.True(ConnectedProgram.Pump(() => page.Status == UCtrlPage.eState.LoadingFinishedSuccessfull));
            Assert.Equal("1|Register OnOff|Register OnOff Extern|...", DataPagesTests.Row(DataPagesTests.Find<DataGridView>(page, "dataGridViewActionDefinitions").Rows.Cast<DataGridViewRow>().Single()));
        }

        // a rule set added with a season program, its first, is written; the page reads it back
        // holding the season program (and it is removed again)
        [Fact]
        public void RuleSet_AddedWithASeasonProgram_IsReadBack()
        {
            UC_SaisonRules page;
            RuleSets ruleSets = OpenRuleSets(out page);
            try
            {
                WhenShown<EditRuleSet>(d =>
                {
                    DataPagesTests.Find<TextBox>(d, "textBoxFreitext").Text = "Winter";
                    DataPagesTests.Find<Button>(d, "buttonOk").PerformClick();
                });
                DataPagesTests.Find<Button>(ruleSets, "buttonAddRuleSet").PerformClick();
                ClickSeasonProgram(ruleSets, MouseButtons.Right, 1);
                Control chart = DataPagesTests.Find<Control>(ruleSets, "seasonPrgChart");
                ((ToolStripMenuItem)chart.GetType().GetField("toolStripMenuItem_cBarAdd", Private).GetValue(chart)).PerformClick();
                DataPagesTests.Find<Button>(Application.OpenForms.OfType<EditSeasonPrg>().Single(), "buttonOk").PerformClick();
                Apply(ruleSets, page);
            }
            finally
            {
                ruleSets.Dispose();
            }
            ruleSets = OpenRuleSets(out page);
            try
            {
                DataGridView sets = DataPagesTests.Find<DataGridView>(ruleSets, "dataGridViewRuleSets");
                Assert.Equal("2|Winter|0|1|Bearbeiten", DataPagesTests.Row(sets.Rows[1]));
                sets.ClearSelection();
                sets.Rows[1].Selected = true;
                DataPagesTests.ConfirmNextMessageBox();
                DataPagesTests.Find<Button>(ruleSets, "buttonRemoveRuleSet").PerformClick();
                Apply(ruleSets, page);
            }
            finally
            {
                ruleSets.Dispose();
            }
        }

        // the season program chosen in the chart: its day program (all weekdays) becomes Monday
        // and Friday, and the season program itself a single action starting on 1 March 2027
        [Fact]
        public void SeasonAndDayProgram_EditsAreWritten()
        {
            UC_SaisonRules page;
            RuleSets ruleSets = OpenRuleSets(out page);
            try
            {
                ClickSeasonProgram(ruleSets, MouseButtons.Left);
                Assert.StartsWith("Regelsatz 1 -> Saisonprogramm 1", DataPagesTests.Find<Label>(ruleSets, "labelInfoBody").Text);
                DataGridView days = DataPagesTests.Find<DataGridView>(ruleSets, "dataGridViewTP");
                Assert.Equal("1|Alle Wochentage|Alle Wochentage|1", string.Join("|", DataPagesTests.Row(days.Rows.Cast<DataGridViewRow>().Single()).Split('|').Take(4)));
                WhenShown<EditTagesPrg>(d =>
                {
                    DataPagesTests.Find<CheckBox>(d, "checkBoxWeekDay_AllWeekDay").Checked = false;
                    DataPagesTests.Find<CheckBox>(d, "checkBoxWeekDay_Mo").Checked = true;
                    DataPagesTests.Find<CheckBox>(d, "checkBoxWeekDay_Fr").Checked = true;
                    DataPagesTests.Find<Button>(d, "buttonOk").PerformClick();
                });
                ClickCell(days, 0, days.Columns["dataGridViewButtonColumnTPAction"].Index);
                Assert.Equal(new[] { "Montags|Mo, Fr", "Freitags|Mo, Fr" }, days.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value + "|" + r.Cells[2].Value));

                ClickSeasonProgram(ruleSets, MouseButtons.Right);
                Control chart = DataPagesTests.Find<Control>(ruleSets, "seasonPrgChart");
                ToolStripMenuItem edit = (ToolStripMenuItem)chart.GetType().GetField("toolStripMenuItem_cBarEdit", Private).GetValue(chart);
                Assert.True(edit.Enabled);
                edit.PerformClick();
                EditSeasonPrg season = Application.OpenForms.OfType<EditSeasonPrg>().Single();
                Assert.Equal("1", DataPagesTests.Find<TextBox>(season, "textBoxIndex").Text);
                DateTime start = new DateTime(2027, 3, 1, 0, 0, 0);
                DataPagesTests.Find<DateTimePicker>(season, "dateTimePickerStartTime").Value = start;
                DataPagesTests.Find<RadioButton>(season, "radioButtonSingelActionTRUE").Checked = true;
                DataPagesTests.Find<Button>(season, "buttonOk").PerformClick();

                Apply(ruleSets, page);
                Assert.Equal(((long)(start.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds).ToString(), program.Held("8181C7A001FF", RuleSet, "8181C7A003FF", Season, "8181C7A004FF"));
                Assert.Equal("True", program.Held("8181C7A001FF", RuleSet, "8181C7A003FF", Season, "8181C7A005FF"));
                Assert.Equal("17", program.Held("8181C7A001FF", RuleSet, "8181C7A003FF", Season, "8181C7A006FF", Day, "8181C7A00BFF", "8181C7A00DFF"));
            }
            finally
            {
                ruleSets.Dispose();
            }
        }

        // the chart's scale: its start can't be set before the first season program begins nor
        // its end before the last one begins; OK shows the chart at the scale chosen
        [Fact]
        public void Scaling_StaysWithinTheSeasonPrograms()
        {
            UC_SaisonRules page;
            RuleSets ruleSets = OpenRuleSets(out page);
            try
            {
                DateTime first = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(Convert.ToDouble(program.Held("8181C7A001FF", RuleSet, "8181C7A003FF", Season, "8181C7A004FF"))).ToLocalTime();
                DateTime shownStart = DateTime.MinValue, shownEnd = DateTime.MinValue;
                WhenShown<EditScaling>(d =>
                {
                    DateTimePicker start = DataPagesTests.Find<DateTimePicker>(d, "dateTimePickerStartTime"), end = DataPagesTests.Find<DateTimePicker>(d, "dateTimePickerEndTime");
                    start.Value = first.AddYears(-1);
                    end.Value = first.AddDays(-1);
                    shownStart = start.Value;
                    shownEnd = end.Value;
                    end.Value = first.AddYears(2);
                    DataPagesTests.Find<Button>(d, "buttonOk").PerformClick();
                });
                DataPagesTests.Find<Button>(ruleSets, "buttonScaling").PerformClick();
                Assert.Equal(first, shownStart);
                Assert.Equal(first, shownEnd);
                Control gantt = DataPagesTests.Find<Control>(ruleSets, "ganttChartSeasonPrg");
                Assert.Equal(first, gantt.GetType().GetProperty("StartTimeInit").GetValue(gantt));
                Assert.Equal(first.AddYears(2), gantt.GetType().GetProperty("EndTimeInit").GetValue(gantt));
            }
            finally
            {
                ruleSets.Dispose();
            }
        }

        // the season program of rule set 1 edited: the chart reports it with its rule set's index,
        // as it reports a row chosen
        [Fact]
        public void SeasonProgram_Edited_IsReportedWithItsRuleSetIndex()
        {
            RuleSets ruleSets = OpenRuleSets(out _);
            try
            {
                SeasonPrgChart chart = DataPagesTests.Find<SeasonPrgChart>(ruleSets, "seasonPrgChart");
                int reported = -1;
                chart.OnSeasonPrgEdited += (s, i) => reported = i;
                ClickSeasonProgram(ruleSets, MouseButtons.Right);
                ((ToolStripMenuItem)typeof(SeasonPrgChart).GetField("toolStripMenuItem_cBarEdit", Private).GetValue(chart)).PerformClick();
                DataPagesTests.Find<Button>(Application.OpenForms.OfType<EditSeasonPrg>().Single(), "buttonOk").PerformClick();
                Assert.Equal(1, reported);
            }
            finally
            {
                ruleSets.Dispose();
            }
        }

        // a rule list (the device's static rule) added to the day program, its first: the rule
        // list dialog offers the device's rules and waits for one to be chosen
        [Fact]
        public void RuleList_AddedToADayProgram_IsWritten()
        {
            UC_SaisonRules page;
            RuleSets ruleSets = OpenRuleSets(out page);
            try
            {
                ClickSeasonProgram(ruleSets, MouseButtons.Left);
                DataGridView days = DataPagesTests.Find<DataGridView>(ruleSets, "dataGridViewTP");
                days.ClearSelection();
                days.Rows[0].Selected = true;
                bool okWithoutRule = true;
                WhenShown<EditRuleNActionList>(d =>
                {
                    ComboBox rules = DataPagesTests.Find<ComboBox>(d, "comboBoxRuleDefines");
                    okWithoutRule = DataPagesTests.Find<Button>(d, "buttonOk").Enabled;
                    rules.SelectedIndex = 0;
                    DataPagesTests.Find<Button>(d, "buttonOk").PerformClick();
                });
                DataPagesTests.Find<Button>(ruleSets, "buttonAddRuleList").PerformClick();
                Assert.False(okWithoutRule);
                DataGridView lists = DataPagesTests.Find<DataGridView>(ruleSets, "dataGridViewRuleList");
                Assert.Equal("1|0x8181C7A03501|0|Bearbeiten", DataPagesTests.Row(lists.Rows.Cast<DataGridViewRow>().Single()));

                Apply(ruleSets, page);
                Assert.Equal("0x8181C7A03501", program.Held("8181C7A001FF", RuleSet, "8181C7A003FF", Season, "8181C7A006FF", Day, "8181C7A00AFF", "8181C7A00A01", "8181C7A013FF"));
            }
            finally
            {
                ruleSets.Dispose();
            }
        }
    }
}
