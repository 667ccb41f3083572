/*
 * Handles the events of the configuration form: the jobs grid, the refresh, cancel and connection
 * image buttons, the jobs context menu, XML import and export, and the form's own lifecycle. A
 * click or arrow key in the grid selects a single row, reads the DeviceJob stored in its Tag, and
 * brings that job's wizard and page forward through showWizard and DataGridViewRowToWizardPage.
 * Import reads the product and firmware from the file's TargetMUC element, picks the matching tree
 * view and device type, cancels all jobs and loads the XML into that tree. Export writes the same
 * envelope back from the active tree. Shared state lives in CommonData.CommonResources and in form
 * fields such as CurrentActiveTree and MUC.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MUCcontrol
{
    partial class FormMSCfg
    {
        /// <summary>
        /// Focus is taken first so later key presses go to this grid and reach
        /// onForwardingKeyEvents. Left and right clicks both select the row under the cursor, so a
        /// right-click sets up the single selected row that contextMenuStripDJ_Opening and the
        /// cancel items depend on.
        /// </summary>
        private void dataGridViewJobs_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (!((System.Windows.Forms.DataGridView)sender).Focused)
            {
                ((System.Windows.Forms.DataGridView)sender).Focus();
            }

            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)        // only, in case of "Left" or "Right"-button!:
            {
                System.Windows.Forms.DataGridView.HitTestInfo h = dataGridViewJobs.HitTest(e.X, e.Y);

                // Only hits on a data cell count; clicks on headers, scroll bars or empty space
                // below the rows change nothing.
                if (h.Type == System.Windows.Forms.DataGridViewHitTestType.Cell)        // only, in case of selecting a cell!:
                {
                    // ClearSelection followed by selecting one row leaves exactly one selected
                    // row, even if the grid allows multi-select.
                    dataGridViewJobs.ClearSelection();
                    dataGridViewJobs.Rows[h.RowIndex].Selected = true;

                    if (dataGridViewJobs.SelectedRows != null && dataGridViewJobs.SelectedRows.Count > 0)       // just the first (selected) row is of interest!
                    {
                        System.Windows.Forms.DataGridViewRow r = dataGridViewJobs.SelectedRows[0];

                        // Rows whose Tag is not a DeviceJob skip the wizard step but still reach
                        // DataGridViewRowToWizardPage below.
                        MUCcontrol_DeviceHandler.DeviceJob DJ = dataGridViewJobs.SelectedRows[0].Tag as MUCcontrol_DeviceHandler.DeviceJob;

                        if (DJ != null)
                        {
                            // The job's own page is used while it is still alive. Once it is
                            // disposed, the wizard's currently focused page is tried instead. If
                            // neither is usable, no wizard is shown. PageReference must hold a
                            // UCtrlPage or null, since it is cast directly.
                            UCtrlPage Page = (UCtrlPage)DJ.PageReference;
                            bool PageAccessable = false;

                            if (Page != null && !Page.IsDisposed)
                            {
                                PageAccessable = true;
                            }
                            else if (DJ.WizardReference != null)
                            {
                                Page = ((Wizard)DJ.WizardReference).CurrentFocusedPage;

                                if (Page != null && !Page.IsDisposed)
                                {
                                    PageAccessable = true;
                                }
                            }

                            if (PageAccessable)
                            {
                                // The wizard is taken from the page itself rather than from
                                // DJ.WizardReference, and is shown with false as the second
                                // argument.
                                Wizard NewWizard = Page.getWizardRef();

                                if (NewWizard != null)
                                {
                                    showWizard(NewWizard, false);
                                }
                            }
                        }

                        // Runs for every cell hit that leaves a selected row, whether or not a
                        // page was found.
                        DataGridViewRowToWizardPage(dataGridViewJobs);
                    }
                }
            }
        }

        /// <summary>
        /// Makes sure the grid still holds focus after the click, so the next arrow key goes to
        /// onForwardingKeyEvents.
        /// </summary>
        private void dataGridViewJobs_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (!((System.Windows.Forms.DataGridView)sender).Focused)
            {
                ((System.Windows.Forms.DataGridView)sender).Focus();
            }
        }

        /// <summary>
        /// Every key press of the grid is routed through onForwardingKeyEvents.
        /// </summary>
        private void dataGridViewJobs_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            onForwardingKeyEvents(sender, e);
        }

        private void dataGridViewJobs_VisibleChanged(object sender, EventArgs e)
        {
            // Re-applies the shared scroll bar helper each time the grid is shown or hidden.
            CommonData.CommonResources.DataGridView_ScrollBarForceEnable((System.Windows.Forms.DataGridView)sender);
        }


        /// <summary>
        /// Replaces the grid's own Up/Down navigation. The new row is chosen here, made the only
        /// selected row and the current cell, and its page is shown through
        /// DataGridViewRowToWizardPage. e.Handled is set for every key, not only Up and Down, so
        /// the grid processes none of them itself. An exception is swallowed and leaves e.Handled
        /// unset.
        /// </summary>
        private void onForwardingKeyEvents(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // KeyCode.ToString() yields the Keys enum name, so "Up" and "Down" match the arrow
                // keys.
                if (e.KeyCode.ToString() == "Up")
                {
                    if (dataGridViewJobs.CurrentRow != null)
                    {
                        int iCurrRow = dataGridViewJobs.CurrentRow.Index;
                        int iNewRow = 0;

                        // Moves one row up unless already at row 0; from row 0, or from an index
                        // outside the row count, the target is row 0. Example: current row 3 gives
                        // 2, and current row 0 stays at 0.
                        if (iCurrRow < dataGridViewJobs.RowCount && iCurrRow > 0)
                        {
                            iNewRow = iCurrRow - 1;
                        }

                        dataGridViewJobs.ClearSelection();
                        dataGridViewJobs.Rows[iNewRow].Selected = true;
                        // Setting CurrentCell to the first cell also moves the grid's current row,
                        // so the next key press starts from the new row.
                        dataGridViewJobs.CurrentCell = dataGridViewJobs.Rows[iNewRow].Cells[0];
                        dataGridViewJobs.Select();
                        DataGridViewRowToWizardPage(dataGridViewJobs);
                    }
                }
                else if (e.KeyCode.ToString() == "Down")
                {
                    if (dataGridViewJobs.CurrentRow != null)
                    {
                        int iCurrRow = dataGridViewJobs.CurrentRow.Index;
                        int iNewRow;

                        // Moves down only while the current index is below RowCount - 2, so the
                        // highest row reached this way is RowCount - 2. Example: with 5 rows, row
                        // 2 goes to 3, and row 3 stays at 3.
                        if (iCurrRow < dataGridViewJobs.RowCount - 2)
                        {
                            iNewRow = iCurrRow + 1;
                        }
                        else
                        {
                            iNewRow = iCurrRow;
                        }

                        dataGridViewJobs.ClearSelection();
                        dataGridViewJobs.Rows[iNewRow].Selected = true;
                        dataGridViewJobs.CurrentCell = dataGridViewJobs.Rows[iNewRow].Cells[0];
                        dataGridViewJobs.Select();
                        DataGridViewRowToWizardPage(dataGridViewJobs);
                    }
                }

                e.Handled = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Checked selects CACHE and unchecked selects MUC; radioButtonDev_CheckedChanged writes
        /// the mirror values. With exactly one of the two buttons checked, both handlers agree on
        /// the read source, whichever fires last.
        /// </summary>
        private void radioButtonCache_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonCache.Checked)
            {
                CommonData.CommonResources.CurrentReadSource = CommonData.eReadSource.CACHE;
            }
            else
            {
                CommonData.CommonResources.CurrentReadSource = CommonData.eReadSource.MUC;
            }
        }

        private void radioButtonDev_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonDev.Checked)
            {
                CommonData.CommonResources.CurrentReadSource = CommonData.eReadSource.MUC;
            }
            else
            {
                CommonData.CommonResources.CurrentReadSource = CommonData.eReadSource.CACHE;
            }
        }

        /// <summary>
        /// Same call as the Refresh context menu item: refresh with CurrentScreeningWizard.
        /// </summary>
        private void pictureBoxRefreshEnabled_Click(object sender, EventArgs e)
        {
            refresh(CurrentScreeningWizard);
        }

        /// <summary>
        /// Hover highlighting affects only the image under the cursor. The press and release
        /// handlers below update both images of a pair.
        /// </summary>
        private void pictureBoxRefreshEnabled_MouseEnter(object sender, EventArgs e)
        {
            CommonData.CommonResources.ctrlComponent_Highlight_Enter(pictureBoxRefreshEnabled);
        }

        private void pictureBoxRefreshEnabled_MouseLeave(object sender, EventArgs e)
        {
            CommonData.CommonResources.ctrlComponent_Highlight_Leave(pictureBoxRefreshEnabled);
        }

        private void pictureBoxRefreshDisabled_MouseEnter(object sender, EventArgs e)
        {
            CommonData.CommonResources.ctrlComponent_Highlight_Enter(pictureBoxRefreshDisabled);
        }

        private void pictureBoxRefreshDisabled_MouseLeave(object sender, EventArgs e)
        {
            CommonData.CommonResources.ctrlComponent_Highlight_Leave(pictureBoxRefreshDisabled);
        }

        private void pictureBoxDisconnected_MouseEnter(object sender, EventArgs e)     //--> enabled:
        {
            CommonData.CommonResources.ctrlComponent_Highlight_Enter(pictureBoxDisconnected);
        }

        private void pictureBoxDisconnected_MouseLeave(object sender, EventArgs e)
        {
            CommonData.CommonResources.ctrlComponent_Highlight_Leave(pictureBoxDisconnected);
        }

        private void pictureBoxConnected_MouseEnter(object sender, EventArgs e)        //--> disabled:
        {
            CommonData.CommonResources.ctrlComponent_Highlight_Enter(pictureBoxConnected);
        }

        private void pictureBoxConnected_MouseLeave(object sender, EventArgs e)
        {
            CommonData.CommonResources.ctrlComponent_Highlight_Leave(pictureBoxConnected);
        }

        /// <summary>
        /// Press and release are applied to both the enabled and the disabled refresh image, so
        /// both carry the same pressed state whichever one is shown.
        /// </summary>
        private void pictureBoxRefreshDisabled_MouseDown(object sender, MouseEventArgs e)
        {
            CommonData.CommonResources.ctrlComponent_Highlight_Down(pictureBoxRefreshEnabled);
            CommonData.CommonResources.ctrlComponent_Highlight_Down(pictureBoxRefreshDisabled);
        }

        private void pictureBoxRefreshDisabled_MouseUp(object sender, MouseEventArgs e)
        {
            CommonData.CommonResources.ctrlComponent_Highlight_Up(pictureBoxRefreshEnabled);
            CommonData.CommonResources.ctrlComponent_Highlight_Up(pictureBoxRefreshDisabled);
        }

        private void pictureBoxRefreshEnabled_MouseDown(object sender, MouseEventArgs e)
        {
            CommonData.CommonResources.ctrlComponent_Highlight_Down(pictureBoxRefreshEnabled);
            CommonData.CommonResources.ctrlComponent_Highlight_Down(pictureBoxRefreshDisabled);
        }

        private void pictureBoxRefreshEnabled_MouseUp(object sender, MouseEventArgs e)
        {
            CommonData.CommonResources.ctrlComponent_Highlight_Up(pictureBoxRefreshEnabled);
            CommonData.CommonResources.ctrlComponent_Highlight_Up(pictureBoxRefreshDisabled);
        }

        /// <summary>
        /// The connected and disconnected images are pressed and released together, the same way as
        /// the refresh pair.
        /// </summary>
        private void pictureBoxDisconnected_MouseDown(object sender, MouseEventArgs e)
        {
            CommonData.CommonResources.ctrlComponent_Highlight_Down(pictureBoxConnected);
            CommonData.CommonResources.ctrlComponent_Highlight_Down(pictureBoxDisconnected);
        }

        private void pictureBoxDisconnected_MouseUp(object sender, MouseEventArgs e)
        {
            CommonData.CommonResources.ctrlComponent_Highlight_Up(pictureBoxConnected);
            CommonData.CommonResources.ctrlComponent_Highlight_Up(pictureBoxDisconnected);
        }

        private void pictureBoxConnected_MouseDown(object sender, MouseEventArgs e)
        {
            CommonData.CommonResources.ctrlComponent_Highlight_Down(pictureBoxConnected);
            CommonData.CommonResources.ctrlComponent_Highlight_Down(pictureBoxDisconnected);
        }

        private void pictureBoxConnected_MouseUp(object sender, MouseEventArgs e)
        {
            CommonData.CommonResources.ctrlComponent_Highlight_Up(pictureBoxConnected);
            CommonData.CommonResources.ctrlComponent_Highlight_Up(pictureBoxDisconnected);
        }

        /// <summary>
        /// The cancel pair follows the same rule: both images get the pressed state together.
        /// </summary>
        private void pictureBoxCancelEnabled_MouseDown(object sender, MouseEventArgs e)
        {
            CommonData.CommonResources.ctrlComponent_Highlight_Down(pictureBoxCancelEnabled);
            CommonData.CommonResources.ctrlComponent_Highlight_Down(pictureBoxCancelDisabled);
        }

        private void pictureBoxCancelEnabled_MouseUp(object sender, MouseEventArgs e)
        {
            CommonData.CommonResources.ctrlComponent_Highlight_Up(pictureBoxCancelEnabled);
            CommonData.CommonResources.ctrlComponent_Highlight_Up(pictureBoxCancelDisabled);
        }

        private void pictureBoxCancelEnabled_MouseEnter(object sender, EventArgs e)        //--> enabled:
        {
            CommonData.CommonResources.ctrlComponent_Highlight_Enter(pictureBoxCancelEnabled);
        }

        private void pictureBoxCancelEnabled_MouseLeave(object sender, EventArgs e)
        {
            CommonData.CommonResources.ctrlComponent_Highlight_Leave(pictureBoxCancelEnabled);
        }

        /// <summary>
        /// Cancels the page held in CurrentUCtrlPage.
        /// </summary>
        private void pictureBoxCancelEnabled_Click(object sender, EventArgs e)
        {
            cancelUCtrlPage(CurrentUCtrlPage);
        }

        private void pictureBoxCancelDisabled_MouseDown(object sender, MouseEventArgs e)
        {
            CommonData.CommonResources.ctrlComponent_Highlight_Down(pictureBoxCancelEnabled);
            CommonData.CommonResources.ctrlComponent_Highlight_Down(pictureBoxCancelDisabled);
        }

        private void pictureBoxCancelDisabled_MouseUp(object sender, MouseEventArgs e)
        {
            CommonData.CommonResources.ctrlComponent_Highlight_Up(pictureBoxCancelEnabled);
            CommonData.CommonResources.ctrlComponent_Highlight_Up(pictureBoxCancelDisabled);
        }

        private void pictureBoxCancelDisabled_MouseEnter(object sender, EventArgs e)        //--> enabled:
        {
            CommonData.CommonResources.ctrlComponent_Highlight_Enter(pictureBoxCancelDisabled);
        }

        private void pictureBoxCancelDisabled_MouseLeave(object sender, EventArgs e)
        {
            CommonData.CommonResources.ctrlComponent_Highlight_Leave(pictureBoxCancelDisabled);
        }

        /// <summary>
        /// Passes null to cancelDJ rather than the selected row's job.
        /// </summary>
        private void toolStripMenuItemCancel_Click(object sender, EventArgs e)
        {
            cancelDJ(null);
        }

        /// <summary>
        /// cancelDJAll is called with true, the same argument the import uses before switching
        /// trees.
        /// </summary>
        private void toolStripMenuItemCancelAll_Click(object sender, EventArgs e)
        {
            cancelDJAll(true);
        }

        /// <summary>
        /// Does nothing unless a row is selected and its Tag holds a DeviceJob; that job is then
        /// passed to cancelDJOther with true.
        /// </summary>
        private void toolStripMenuItemCancelOther_Click(object sender, EventArgs e)
        {
            if (dataGridViewJobs.SelectedRows != null && dataGridViewJobs.SelectedRows.Count > 0)       // just the first (selected) row is of interest!
            {
                System.Windows.Forms.DataGridViewRow r = dataGridViewJobs.SelectedRows[0];
                MUCcontrol_DeviceHandler.DeviceJob DJ = dataGridViewJobs.SelectedRows[0].Tag as MUCcontrol_DeviceHandler.DeviceJob;

                if (DJ != null)
                {
                    cancelDJOther(DJ, true);
                }
            }
        }

        private void toolStripMenuItemRefresh_Click(object sender, EventArgs e)
        {
            refresh(CurrentScreeningWizard);
        }

        /// <summary>
        /// Decides on each opening whether the jobs menu appears and which items it enables. Inside
        /// panelAdjusting, with borders excluded by the strict comparisons, the handler leaves
        /// e.Cancel as it came and skips the grid checks. Elsewhere the menu stays open only with
        /// the cursor over the grid, exactly one selected row and a non-empty first cell.
        /// Exceptions are swallowed, leaving e.Cancel as already set.
        /// </summary>
        private void contextMenuStripDJ_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // The mouse position is converted to form client coordinates for comparison with
                // panelAdjusting's Location and Size.
                Point PosCPM = this.PointToClient(Control.MousePosition);

                // on ctxmSpecial-place - don't pop up contextMenuStripDJ!: vvvvv
                if (PosCPM.X > panelAdjusting.Location.X &&
                    PosCPM.X < panelAdjusting.Location.X + panelAdjusting.Size.Width &&
                    PosCPM.Y > panelAdjusting.Location.Y &&
                    PosCPM.Y < panelAdjusting.Location.Y + panelAdjusting.Size.Height)
                {
                    // no ContextMenuStrip!:
                }
                else
                {
                    // This test uses the grid's own client coordinates, unlike the panel test
                    // above.
                    if (this.dataGridViewJobs.ClientRectangle.Contains(dataGridViewJobs.PointToClient(Control.MousePosition)))  // only, if the cursorposition is full on the dataGridView!: vvvvv
                    {
                        if (dataGridViewJobs.SelectedRows.Count == 0 ||
                            dataGridViewJobs.SelectedRows.Count > 1)
                        {
                            e.Cancel = true;        // cancel opening - in case of not 1 row being selected!:
                        }
                        else if (dataGridViewJobs.SelectedRows[0].Cells[0].Value == null ||
                            dataGridViewJobs.SelectedRows[0].Cells[0].Value.ToString().Length == 0)
                        {
                            e.Cancel = true;        // cancel opening - in case of selected empty row!:
                        }
                        else
                        {
                            // Cancel All and Cancel Other are enabled only when RowCount exceeds
                            // 2. Example: RowCount 2 disables both, and RowCount 3 enables both.
                            if (dataGridViewJobs.RowCount > 2)
                            {
                                toolStripMenuItemCancelAll.Enabled = true;
                                toolStripMenuItemCancelOther.Enabled = true;
                            }
                            else
                            {
                                toolStripMenuItemCancelAll.Enabled = false;
                                toolStripMenuItemCancelOther.Enabled = false;
                            }
                        }
                    }
                    else
                    {
                        e.Cancel = true;            // cancel opening - in case of mouse-cursor is not inside of dataGridViewJobs!:
                    }
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Only shows the file dialog, offering XML files first and then any file; the import
        /// itself runs in openDialog_FileOk once a file is confirmed.
        /// </summary>
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                openDialog.Filter = "*.xml|*.xml|*.*|*.*";
                openDialog.ShowDialog();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rebuilds the chosen file as one XML string s1 and reads the product and firmware from
        /// the first TargetMUC element. When the product is known, it switches to the matching tree
        /// view and loads s1 into it. All exceptions are caught and dropped, so a missing file,
        /// unreadable XML or a TargetMUC with fewer than two attributes ends the import without a
        /// message.
        /// </summary>
        private void openDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                System.Xml.XmlTextReader r = new System.Xml.XmlTextReader(openDialog.FileName);
                // A null XmlResolver keeps this reader, and the XmlDocument below, from resolving
                // external resources such as DTDs referenced by the file.
                r.XmlResolver = null;
                string s1 = "";
                System.Xml.XmlDocument xmlDoc;
                
                // Each ReadOuterXml result is appended to s1. LoadXml then parses s1 as one
                // document, and LoadData later receives it unchanged.
                while (r.Read())
                {
                    xmlDoc = new System.Xml.XmlDocument();
                    s1 += r.ReadOuterXml();
                }
                r.Close();

                xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(s1);


                string s2 = "";
                string s3 = "";
                // Attributes are read by position: index 0 is taken as the product and index 1 as
                // the firmware, matching the order in which saveDialog_FileOk writes them.
                System.Xml.XmlNodeList n4 = xmlDoc.GetElementsByTagName("TargetMUC");

                if (n4.Count > 0)
                {
                    s2 = n4[0].Attributes[0].Value.ToString();
                    s3 = n4[0].Attributes[1].Value.ToString();

                    // The firmware is stored before the product is matched. A file with an unknown
                    // product therefore still changes MUC.CurrentFirmware while leaving the tree
                    // unchanged.
                    MUC.CurrentFirmware = s3;
                }

                UCtrlTreeView NewTreeView = null;       

                // the export writes MUC.DeviceType: the names the connection sets (UC_Connect.DeviceTypeOf) and the ones set here
                switch (s2)
                {
                    case "PLC":
                    case "ORIGA_PLC_ETHERNET":
                    case "ORIGA_PLC_POTS":
                        NewTreeView = treeView_PLC;
                        MUC.DeviceType = CommonData.eDeviceType.PLC;
                        break;

                    case "DC_GPRS":
                    case "DC":
                    case "ORIGA_DC_DEVICE":
                        // Firmware that CompareVersion ranks below 2.200 selects the older tree.
                        // Example: "2.100" gives treeView_DC, while "2.200" or "2.300" gives
                        // treeView_DC_DSL.
                        if (CommonData.CommonResources.CompareVersion(s3, "2.200") < 0)
                        {
                            NewTreeView = treeView_DC;         // for old Firmware only: main-node "DC_GPRS" is wrong! at this will correct the main-node!
                        }
                        else
                        {
                            NewTreeView = treeView_DC_DSL;     // for new Firmware: main-node "DC_GPRS" is correct! also this will be the main-node under "DSL & GPRS"
                        }
                        MUC.DeviceType = CommonData.eDeviceType.DC;
                        break;

                    case "LANDSL":
                    case "DSL":
                    case "ORIGA_DSL_ETHERNET":
                        NewTreeView = treeView_DSL;
                        MUC.DeviceType = CommonData.eDeviceType.DSL;
                        break;

                    case "GPRS":
                    case "ORIGA_GPRS_DEVICE":
                    case "ORIGA_DSL_ETHERNET_GPRS":
                        // Same 2.200 threshold as the DC case, choosing between treeView_GPRS and
                        // treeView_GPRS_DSL.
                        if (CommonData.CommonResources.CompareVersion(s3, "2.200") < 0)
                        {
                            NewTreeView = treeView_GPRS;       // for old Firmware
                        }
                        else
                        {
                            NewTreeView = treeView_GPRS_DSL;   // for new Firmware
                        }
                        MUC.DeviceType = CommonData.eDeviceType.GPRS;
                        break;

                    // An unrecognized product leaves NewTreeView null, so nothing below runs.
                    default:
                        break;
                }


                if (NewTreeView != null)
                {
                    // All jobs are cancelled before the active tree is replaced.
                    cancelDJAll(true);

                    CurrentActiveTree.Visible = false;
                    CurrentActiveTree = NewTreeView;
                    // Initialized is cleared before the plugin menu is attached. The tree is then
                    // reset, nodes 0 and 1 are expanded, checkNodesLic runs and the tree is
                    // brought to front, all before the file data is loaded into it.
                    CurrentActiveTree.Initialized = false;

                    // give plugin-functions and function-list to our current UserControlTreeView and to our Designer:
                    //
                    pluginHandler.AddMenuTopNode(CurrentActiveTree.getMenuTopNode(true), CurrentActiveTree, ListOfFunctions);

                    CurrentActiveTree.Visible = true;

                    CurrentActiveTree.clearListviewItems();
                    CurrentActiveTree.clearSelectedListview();
                    CurrentActiveTree.clearSelectedTreeview();
                    CurrentActiveTree.ExpandNode(0);
                    CurrentActiveTree.ExpandNode(1);
                    CurrentActiveTree.checkNodesLic();
                    CurrentActiveTree.BringToFront();
                    CurrentActiveTree.Refresh();

                    // LoadData receives the whole concatenated file text, not only the TargetMUC
                    // part.
                    CurrentActiveTree.LoadData(s1);

                    DataGridViewRowToWizardPage(dataGridViewJobs);

                    // Starts a 500 ms timer that _TimerHandler stops at its first tick.
                    System.Timers.Timer t1 = new System.Timers.Timer();
                    t1.Elapsed += new System.Timers.ElapsedEventHandler(_TimerHandler);
                    t1.Interval = 500;
                    t1.Enabled = true;
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread by default. Disabling the
        /// timer here makes it fire only once, and Invoke runs the delegate on the form's UI
        /// thread, blocking until it returns.
        /// </summary>
        private void _TimerHandler(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (sender is System.Timers.Timer)
            {
                System.Timers.Timer timer = (System.Timers.Timer)sender;
                timer.Enabled = false;

                MethodInvoker action = delegate   // (this is an Anonymous function listed)
                {

                };

                this.Invoke(action);
            }
        }


        /// <summary>
        /// Only opens the save dialog, offering XML files first and then any file;
        /// saveDialog_FileOk writes the file.
        /// </summary>
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                saveDialog.Filter = "*.xml|*.xml|*.*|*.*";
                saveDialog.ShowDialog();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes an ISO-8859-1 XML file, replacing any existing one since append is false. The
        /// file holds an Envelope with a Creator element for the program name and version, and a
        /// TargetMUC element whose content CurrentActiveTree.SaveData writes. Attribute values pass
        /// through GetXMLConformedString. Errors while opening or writing the file are not caught
        /// in this handler.
        /// </summary>
        private void saveDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            System.IO.TextWriter tw = new System.IO.StreamWriter(saveDialog.FileName, false, System.Text.Encoding.GetEncoding("ISO-8859-1"));

            tw.WriteLine("<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>");
            tw.WriteLine("<Envelope xmlns=\"urn:dnt-prod-cfg:1-0\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">");

            // running programm:
            tw.WriteLine("<Creator customer=\"Orvalen\" programm=\"" + CommonData.CommonResources.GetXMLConformedString(CommonData.VersionInfo.Name) + "\" version=\"" + CommonData.CommonResources.GetXMLConformedString(CommonData.VersionInfo.Version) + "\"/>");

            // Product is written before firmware, the order the import reads them in. The device
            // type names the import sets (PLC, DC, DSL and GPRS) are all accepted by its switch.
            tw.WriteLine("<TargetMUC product=\"" + CommonData.CommonResources.GetXMLConformedString(MUC.DeviceType.ToString()) + "\" firmware=\"" + CommonData.CommonResources.GetXMLConformedString(MUC.CurrentFirmware) + "\">");
            CurrentActiveTree.SaveData(tw);
            tw.WriteLine("</TargetMUC>");

            tw.WriteLine("</Envelope>");
            // Close flushes the buffered writer, so the closing tags reach the file.
            tw.Close();
        }

        /// <summary>
        /// Repaints the whole grid on every scroll.
        /// </summary>
        private void dataGridViewJobs_Scroll(object sender, ScrollEventArgs e)
        {
            ((System.Windows.Forms.DataGridView)sender).Invalidate();
        }

        /// <summary>
        /// Shows the send or receive tooltip at the cursor while it is over that image, refreshing
        /// the text through SetToolTip on each move. Over anything else the tooltip is hidden.
        /// GetChildAtPoint returns only direct children of the form.
        /// </summary>
        private void FormMSCfg_MouseMove(object sender, MouseEventArgs e)
        {
            if (GetChildAtPoint(e.Location) == pictureBox_send)
            {
                CommonData.CommonResources.SetToolTip(toolTipInfo, pictureBox_send, this);
                toolTipInfo.Show(toolTipInfo.GetToolTip(pictureBox_send), this, e.Location);
            }
            else if (GetChildAtPoint(e.Location) == pictureBox_receive)
            {
                CommonData.CommonResources.SetToolTip(toolTipInfo, pictureBox_receive, this);
                toolTipInfo.Show(toolTipInfo.GetToolTip(pictureBox_receive), this, e.Location);
            }
            else
            {
                toolTipInfo.Hide(this);
            }
        }

        private void FormMSCfg_LocationChanged(object sender, EventArgs e)
        {
            //Imports from SMART10Release:
            CommonData.CommonInterface.MainLocationChanged(sender, e);
        }

        private void FormMSCfg_VisibleChanged(object sender, EventArgs e)
        {
            //Imports from SMART10Release:
            CommonData.CommonInterface.MainVisibleChanged(sender, e);
        }

        private void FormMSCfg_Activated(object sender, EventArgs e)
        {
            // When Verbindung is visible, it is raised and repainted each time this form is
            // activated, before the shared handler runs.
            if (Verbindung != null && Verbindung.Visible)
            {
                //Imports from SMART10Release:
                Verbindung.BringToFront();
                Verbindung.Refresh();
            }

            //Imports from SMART10Release:
            CommonData.CommonInterface.MainActivated(sender, e);
        }

        private void FormMSCfg_Deactivate(object sender, EventArgs e)
        {
            //Imports from SMART10Release:
            CommonData.CommonInterface.MainDeactivated(sender, e);
        }

        /// <summary>
        /// Clears the grid's selection once the form first appears, so no row starts out selected.
        /// </summary>
        private void FormMSCfg_Shown(object sender, EventArgs e)
        {
            dataGridViewJobs.ClearSelection();
        }

        /// <summary>
        /// A drop on the form is passed on as the shared interface's mouse-up.
        /// </summary>
        private void FormMSCfg_DragDrop(object sender, DragEventArgs e)
        {
            CommonData.CommonInterface.MainMouseUp(sender, e);
        }

        /// <summary>
        /// Samples five screen points of the control and asks WindowFromPoint for the topmost
        /// window at each. Control.FromChildHandle maps that window back to a control. The method
        /// returns true at the first point owned by the control itself or one of its descendants.
        /// </summary>
        public bool IsControlVisibleToUser(Control control)                                     //used for eventhandling
        {
            //Control Position
            System.Drawing.Point Point = control.PointToScreen(System.Drawing.Point.Empty);
            // The System.Drawing.Point values become POINT elements through an implicit
            // conversion. The corners use Width - 1 and Height - 1 to stay inside the control.
            // Example: a 100×40 control at screen (200,300) samples (200,300), (299,300),
            // (200,339), (299,339) and (250,320).
            POINT[] points = new POINT[]{
                 Point,
                 new System.Drawing.Point(Point.X + control.Width - 1, Point.Y), 
                 new System.Drawing.Point(Point.X, Point.Y + control.Height - 1), 
                 new System.Drawing.Point(Point.X + control.Width - 1, Point.Y + control.Height - 1), 
                 new System.Drawing.Point(Point.X + control.Width / 2, Point.Y + control.Height / 2)
            };
            foreach (POINT p in points)
            {
                //The frontmost Control -> FormMSCfg
                IntPtr intptr = WindowFromPoint(p);
                Control controlptr = Control.FromChildHandle(intptr);
                // FromChildHandle yields null when the window at that point is not a control of
                // this application, such as another program's window covering it.
                if (controlptr != null)
                {
                    //true, if Control is visible  
                    if (control == controlptr || control.Contains(controlptr))
                    {
                        return true;
                    }
                }
            }
            // A control covered at all five sampled points counts as not visible, even if other
            // parts of it show.
            return false;
        }

        /// <summary>
        /// Creates the debug window on first use or after it has been disposed, then shows and
        /// raises it; otherwise the existing instance is reused.
        /// </summary>
        private void buttonSnifferMsgs_Click(object sender, EventArgs e)
        {
            if (debugWindow == null || debugWindow.IsDisposed)
            {
                debugWindow = new DebugWindow();
            }

            if (debugWindow != null)
            {
                debugWindow.Show();
                debugWindow.BringToFront();
                debugWindow.Refresh();
            }
        }

        /// <summary>
        /// Same reuse pattern for the ARC window: create it if absent or disposed, then show, raise
        /// and repaint it.
        /// </summary>
        private void buttonARC_Click(object sender, EventArgs e)
        {
            if (arcWindow == null || arcWindow.IsDisposed)
            {
                arcWindow = new MUCcontrol.Remoting.ARCWindow();
            }

            if (arcWindow != null)
            {
                arcWindow.Show();
                arcWindow.BringToFront();
                arcWindow.Refresh();
            }
        }
        
        /// <summary>
        /// Stops and closes the debug window, closes the ARC and Verbindung windows, clears their
        /// fields, and then ends the process.
        /// </summary>
        private void FormMSCfg_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (debugWindow != null)
            {
                debugWindow.Stop();
                debugWindow.Close();
                debugWindow = null;
            }

            if (arcWindow != null)
            {
                arcWindow.Close();
                arcWindow = null;
            }

            if (Verbindung != null)
            {
                Verbindung.Close();
                Verbindung = null;
            }

            // Kill ends the process at once, so no FormClosed handler, finally block or other
            // thread runs after this point.
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }
    }
}
