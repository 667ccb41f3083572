/*
 * These tests check the process monitor control's row of station labels. They cover how the labels
 * are laid out, how they are renamed and re-laid out when the global language switches, and how a
 * click on a label reaches the control's static listeners. Each test builds its own monitor and
 * its own station points with German and English texts. The language and click tests change
 * process-wide state and undo it in finally, so the other tests see German and no extra listener.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using CommonData;
using ProcessMonitor;
using Xunit;

namespace Base.Tests
{
    public class ProcessMonitorTests
    {
        /// <summary>
        /// Each language gets the same text for all three of its strings, so whichever of them a
        /// label shows, its text equals de or en.
        /// </summary>
        static StationPoint Point(string de, string en)
        {
            var sp = new StationPoint();
            sp.addStationPointInfo("DE", de, de, de);
            sp.addStationPointInfo("EN", en, en, en);
            return sp;
        }

        [Fact]
        public void BuildStationPoints_LaysOutOneLabelPerStation()
        {
            var monitor = new UserControlProcessMonitor();
            var points = new[] { Point("Verwalten", "Management"), Point("Lesen", "Read"), Point("Ende", "End") };

            monitor.buildStationPoints(points);

            // After buildStationPoints each station point holds its own label as its GUI object,
            // and that label is added to the monitor's controls.
            var labels = Array.ConvertAll(points, p => (Label)p.getGUIObject());
            Assert.Equal(new[] { "Verwalten", "Lesen", "Ende" }, Array.ConvertAll(labels, l => l.Text));
            Assert.All(labels, l => Assert.True(monitor.Controls.Contains(l)));
            Assert.True(points[0].isFirst);
            Assert.True(points[2].isLast);
            Assert.Equal(0, points[0].posX);
            // The first label starts at 0 and each later label starts further right, so the row
            // keeps the order of the array.
            Assert.True(points[0].posX < points[1].posX && points[1].posX < points[2].posX);
            // the last label ends where the main line ends
            Assert.Equal(monitor.pictureBoxMainLine.Right, points[2].posX + points[2].currentTextRendererSize.Value.Width);
        }

        [Fact]
        public void LanguageSwitch_RenamesTheLabels()
        {
            var monitor = new UserControlProcessMonitor();
            var points = new[] { Point("Verwalten", "Management"), Point("Ende", "End") };
            monitor.buildStationPoints(points);
            try
            {
                // The labels follow the global language without buildStationPoints being called
                // again.
                Languages.SwitchGlobalLanguage(Languages.EN);
                Assert.Equal("Management", ((Label)points[0].getGUIObject()).Text);
                Assert.Equal("End", ((Label)points[1].getGUIObject()).Text);
                // "End" and "Ende" differ in width, so this equality shows the last label was
                // moved so that it still ends at the main line's right edge.
                Assert.Equal(monitor.pictureBoxMainLine.Right, points[1].posX + points[1].currentTextRendererSize.Value.Width);
                // The new posX must also be applied to the label's Location, not only stored in
                // the station point.
                Assert.Equal(points[1].posX, ((Label)points[1].getGUIObject()).Location.X);
            }
            finally { Languages.SwitchGlobalLanguage(Languages.DE); }
        }

        [Fact]
        public void ClickOnStationLabel_ReachesTheMonitorsListeners()
        {
            var monitor = new UserControlProcessMonitor();
            var points = new[] { Point("Start", "Start"), Point("Ende", "End") };
            monitor.buildStationPoints(points);
            StationPoint clicked = null;
            UserControlProcessMonitor.OnStationPointClickedDelegate handler = sp => clicked = sp;
            // The delegate is static and shared by every monitor, so the handler is removed in
            // finally; left attached, it would also catch clicks from later tests.
            UserControlProcessMonitor.onStationPointClickedDelegate += handler;
            try
            {
                // Control.OnClick is protected, so it is called by reflection to raise the label's
                // Click event without a real mouse click.
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(points[1].getGUIObject(), new object[] { EventArgs.Empty });
                Assert.Same(points[1], clicked);
            }
            finally { UserControlProcessMonitor.onStationPointClickedDelegate -= handler; }
        }
    }
}
