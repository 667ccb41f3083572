using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace MUCcontrol.PlcPages.Tests
{
    /// <summary>
    /// The PLC firmware distribution's activation page and the start and stop of the devices'
    /// firmware readout, against the stand-in MUC of the PlcPages fixture (firmware 2.310: duty
    /// cycle and broadcast state are read).
    /// </summary>
    [Collection("Connected")]
    public class PlcDistributionTests
    {
        private readonly ConnectedProgram program;

        public PlcDistributionTests(ConnectedProgram program)
        {
            this.program = program;
        }

        /// <summary>
        /// The node the stand-in holds at path (OBIS numbers), as it answers a read of it.
        /// </summary>
        private XmlElement Held(params string[] path)
        {
            MucDevice.Server server = (MucDevice.Server)typeof(ConnectedProgram).GetField("server", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(program);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<SmlMessage><SmlMsgHeader><transactionId Type=\"data\" Value=\"0x01\"/></SmlMsgHeader><SmlGetProcParReq>" +
                "<username Type=\"data\" Value=\"operator\"/><password Type=\"data\" Value=\"operator\"/><parTreePath>" +
                string.Concat(path.Select(p => "<path_Entry Type=\"uint64\" Value=\"0x" + p + "\"/>")) + "</parTreePath></SmlGetProcParReq></SmlMessage>");
            return (XmlElement)server.Device.Answer(new List<XmlElement> { doc.DocumentElement })[0].SelectSingleNode("*/parTree");
        }

        private const string Activation = "8181C783820E";

        /// <summary>
        /// The value the stand-in holds at the activation command's entry (null: none).
        /// </summary>
        private string Command(string entry)
        {
            XmlElement value = (XmlElement)Held(Activation).SelectSingleNode("child_List/parTree[parName/@Value='0x" + entry + "']/procParVal/value");
            return value == null ? null : value.GetAttribute("Value");
        }

        /// <summary>
        /// The activation page opened, its duty cycle and broadcast state read.
        /// </summary>
        private UCtrlPage OpenActivation()
        {
            UCtrlPage page = PlcPagesTests.Open(program, "Wizard_Fw_Plc_Distribution_Activation");
            Assert.True(ConnectedProgram.Pump(() => ((ProgressBar)PlcPagesTests.Find<Control>(page, "progressBarBroadcastStatusSum")).Value > 0), "no broadcast state");
            return page;
        }

        /// <summary>
        /// An action chosen in the list (one at a time), at once or not, and accepted; waits for
        /// the device's answer.
        /// </summary>
        private static void Activate(UCtrlPage page, int action, bool immediately)
        {
            CheckedListBox actions = PlcPagesTests.Find<CheckedListBox>(page, "checkedListBoxFW_action");
            actions.SelectedIndex = action;
            actions.SetItemChecked(action, true);
            Assert.Equal(new[] { action }, actions.CheckedIndices.Cast<int>());
            PlcPagesTests.Find<CheckBox>(page, "checkBoxFWActionImmediately").Checked = immediately;
            Button accept = PlcPagesTests.Find<Button>(page, "buttonAccept");
            Assert.True(accept.Enabled);
            accept.PerformClick();
            Assert.Equal(UCtrlPage.eState.Idle, page.Status);
            Assert.True(ConnectedProgram.Pump(() => page.Status == UCtrlPage.eState.Connected), "activation: no answer");
        }

        // the page shows the broadcast state by layer (per mille); activating
        // the distributed firmware once, at once, reaches the device
        [Fact]
        public void Activation_ShowsTheBroadcastState_AndAnActivationIsWritten()
        {
            UCtrlPage page = OpenActivation();
            Assert.Equal(new[] { 500, 1000, 250, 0 }, new[] { "Sum", "Layer1", "Layer2", "Layer3" }.Select(n => ((ProgressBar)PlcPagesTests.Find<Control>(page, "progressBarBroadcastStatus" + n)).Value));
            // the sum's bar paints its value: half filled
            ProgressBar sum = (ProgressBar)PlcPagesTests.Find<Control>(page, "progressBarBroadcastStatusSum");
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(sum.Width, sum.Height))
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
                    typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sum, new object[] { new PaintEventArgs(g, sum.ClientRectangle) });
                Assert.Equal(sum.ForeColor.ToArgb(), bitmap.GetPixel(sum.Width / 4, sum.Height / 2).ToArgb());
                Assert.NotEqual(sum.ForeColor.ToArgb(), bitmap.GetPixel(sum.Width * 3 / 4, 3).ToArgb());
            }
            Assert.False(PlcPagesTests.Find<Button>(page, "buttonAccept").Enabled);

            Activate(page, 0, true);
            Assert.Equal("0", Command("8181C7838301"));
            Assert.Equal("3", Command("8181C7838303"));
        }

        // the stop of the distribution carries no time even when not "at once"; activating all at
        // a time sends that time
        [Fact]
        public void Activation_StopHasNoTime_ActivationAtATimeHasIt()
        {
            UCtrlPage page = OpenActivation();
            DateTime at = new DateTime(2027, 1, 15, 3, 0, 0);
            PlcPagesTests.Find<DateTimePicker>(page, "dateTimePickerFWActionTime").Value = at;
            Activate(page, 1, false);
            Assert.Equal("7", Command("8181C7838303"));
            Assert.Null(Command("8181C7838304"));

            Activate(page, 2, false);
            Assert.Equal("4", Command("8181C7838303"));
            XmlElement time = (XmlElement)Held(Activation, "8181C7838304").SelectSingleNode(".//value//value");
            Assert.Equal(((long)(at.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds).ToString(), time.GetAttribute("Value"));
        }

        // the duty cycle read is shown; it can be set only to another value than that
        [Fact]
        public void DutyCycle_ChangedIsWritten()
        {
            UCtrlPage page = OpenActivation();
            string read = Held("8104180700FF", "8104180713FF").SelectSingleNode("procParVal/value").Attributes["Value"].Value;
            ComboBox duty = PlcPagesTests.Find<ComboBox>(page, "comboBoxDutyCycle");
            Button set = PlcPagesTests.Find<Button>(page, "buttonDutyCycle");
            Assert.Equal(read, duty.Text);
            Assert.False(set.Enabled);
            string other = read == "7" ? "8" : "7";
            duty.SelectedIndex = duty.Items.IndexOf(other);
            Assert.True(set.Enabled);
            set.PerformClick();
            Assert.True(ConnectedProgram.Pump(() => page.Status == UCtrlPage.eState.Connected), "duty cycle: no answer");
            Assert.False(set.Enabled);
            Assert.Equal(other, Held("8104180700FF", "8104180713FF").SelectSingleNode("procParVal/value").Attributes["Value"].Value);
        }

        // the readout of the devices' firmware started for the complete list, and stopped
        [Fact]
        public void PlcFirmwareReadout_IsStartedForTheCompleteList_AndStopped()
        {
            UCtrlPage trigger = PlcPagesTests.Open(program, "Wizard_DC_PLCFw");
            Label state = PlcPagesTests.Find<Label>(trigger, "label_Status");
            Assert.True(ConnectedProgram.Pump(() => state.Text == "inaktiv"), "readout state not shown");
            PlcPagesTests.Find<CheckBox>(trigger, "checkBox1").Checked = true;
            PlcPagesTests.Find<Button>(trigger, "button_start").PerformClick();
            Assert.True(ConnectedProgram.Pump(() => state.Text == "aktiv"), "the start of the readout was not taken");
            Assert.Equal("True", Held("818F810153FF", "818F81015301").SelectSingleNode("procParVal/value").Attributes["Value"].Value);

            Button stop = PlcPagesTests.Find<Button>(trigger, "button_stop");
            Assert.True(stop.Enabled);
            stop.PerformClick();
            Assert.True(ConnectedProgram.Pump(() => state.Text == "inaktiv"), "the stop of the readout was not taken");
        }
    }
}
