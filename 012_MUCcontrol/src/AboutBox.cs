/*
 * Builds a fixed-size about dialog in code that shows the program name and version, then the
 * licence level, remaining days and licence details, in German or English.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// The program's about box: name and version (VersionInfo) and the licence state the licence
    /// library reports (level and remaining days).
    /// </summary>
    public class AboutBox : Form
    {
        public AboutBox()
        {
            // Every language other than EN gets the German texts.
            bool de = CommonResources.CurrentLanguageID != Languages.EN;
            Text = de ? "Info" : "About";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 150);

            // A licence level without a value shows as a dash.
            string level = ToolLicense.CurrentLicenseLevel.HasValue ? ToolLicense.CurrentLicenseLevel.Value.ToString() : "-";
            Label text = new Label();
            text.SetBounds(12, 12, 336, 96);
            // Negative remaining days show as 0, and the text from a new ToolLicense ends the
            // label.
            text.Text = VersionInfo.Name + " " + VersionInfo.Version + Environment.NewLine + Environment.NewLine +
                (de ? "Lizenzstufe: " : "Licence level: ") + level + Environment.NewLine +
                (de ? "Resttage: " : "Days left: ") + Math.Max(0, ToolLicense.RestDays) + Environment.NewLine +
                new ToolLicense().GetLicenseInformation();
            // Its DialogResult closes a modally shown box with OK, and as AcceptButton it also
            // answers Enter.
            Button buttonOk = new Button() { Text = "OK", Location = new Point(273, 116), Width = 75, DialogResult = DialogResult.OK };
            Controls.Add(text);
            Controls.Add(buttonOk);
            AcceptButton = buttonOk;
        }
    }
}
