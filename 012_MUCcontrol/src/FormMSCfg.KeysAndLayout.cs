/*
 * Handles typed command words on the configuration form and arranges its main panel. ProcessCmdKey
 * adds each key press to the shared enteredKeys buffer and checks the buffer against a fixed list
 * of command words. On a full match it turns debug output on or off, shows the script button, sets
 * a special page behavior, or switches the forced tool type, which rebuilds the function trees and
 * drops the connection. The layout methods move and resize panelAdjusting between three layouts
 * recorded in MainPanelState; buttonTest_Click toggles between two of them, and the job grid
 * maximizes the panel once its last row is removed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using CommonData;
using MUCcontrol;
using MUCcontrol.Remoting;
namespace MUCcontrol
{
    public partial class FormMSCfg : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs before normal key handling and checks whether the keys typed so far spell a command
        /// word. It always ends by calling the base implementation, so every key still reaches the
        /// form and its controls as usual.
        /// </summary>
        protected override bool ProcessCmdKey(  ref Message msg, Keys keyData)
        {
            try
            {
                // Only key-down messages are counted. Key-up and character messages would
                // otherwise add the same key to the buffer a second time.
                if ((msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN))
                {
                    // keyOk becomes true when the buffer is the start of at least one command, and
                    // sequenceComplete becomes true when it spells a whole command. Together they
                    // decide below whether the buffer is kept, cleared or run.
                    bool keyOk = false;
                    bool sequenceComplete = false;

                    // Keys.NumPad0 to Keys.NumPad9 are 96 to 105, so NumPad5 (101) becomes "5".
                    // Digits typed on the keypad and on the number row therefore give the same
                    // text.
                    if ((int)keyData >= 96 && (int)keyData <= 105)   // convert key from numKeyboard to normal number.
                    {
                        enteredKeys += ((int)keyData - 96).ToString();
                    }
                    else if ((int)keyData > 47 && (int)keyData < 58) // add number from normal keyboard.
                    {
                        // Keys.D0 to Keys.D9 are 48 to 57, so D7 (55) minus 48 gives "7". A key
                        // pressed with a modifier is outside both ranges, because modifiers set
                        // high bits, and falls through to the else branch.
                        enteredKeys += ((int)keyData - 48).ToString();
                    }
                    else
                    {
                        // Other keys add their enum name, for example "S" for Keys.S. A key held
                        // with Shift gives text such as "S, Shift", which matches no command, so
                        // the buffer is then reset.
                        enteredKeys += keyData.ToString();
                    }

                    // The command list is built again on every key press. Each word must begin
                    // with a character that can be typed as a single key name or digit, or it
                    // could never be matched.
                    List<String> cmdStrings = new List<string>();

                    cmdStrings.Add("SMDEBUG");
                    cmdStrings.Add("SMFILE");
                    cmdStrings.Add("SMCLEAR");
                    cmdStrings.Add("SMSCRIPT");
                    cmdStrings.Add("SMSPECIAL");
                    cmdStrings.Add("SMNORMAL");
                    cmdStrings.Add("SM525745");
                    cmdStrings.Add("SMBELVERIX");
                    cmdStrings.Add("SMNORSANO");
                    cmdStrings.Add("EXTENDED");

                    if (enteredKeys.Length > 0)
                    {
                        // Tries each start position in the buffer. The loop usually stops after
                        // the first pass because of the break check at the end.
                        for (int i_chars = 0; i_chars <= enteredKeys.Length - 1; i_chars++)
                        {
                            int index;
                            foreach (String cmdStr in cmdStrings)
                            {
                                // Finds the first occurrence of the command's first letter at or
                                // after i_chars. The text from there to the end of the buffer is
                                // the candidate compared with the command word.
                                if ((index = enteredKeys.ToUpper().IndexOf(cmdStr[0], i_chars)) >= 0)
                                {
                                    // The candidate always runs to the end of the buffer. For
                                    // buffer "XSM" with i_chars 0, index is 1 and the candidate is
                                    // "SM", so a stray leading key does not block a match.
                                    String candidate = enteredKeys.ToUpper().Substring(index, enteredKeys.Length - index);

                                    // Contains is used rather than StartsWith, so a partial match
                                    // only needs to appear somewhere in the command. For example
                                    // "SC" is accepted because SMSCRIPT contains it, even though
                                    // SMSCRIPT does not begin with it.
                                    if (cmdStr.Contains(candidate))
                                    {
                                        keyOk = true;

                                        // Only an exact match runs a command. Several commands can
                                        // accept the same partial buffer, and each of them keeps
                                        // keyOk true.
                                        if (cmdStr.Equals(candidate))
                                        {
                                            switch (cmdStr)
                                            {
                                                case ("SMDEBUG"):
                                                    // Debug mode is only turned on if it is off.
                                                    // Repeating SMDEBUG still counts as a complete
                                                    // sequence and clears the buffer.
                                                    if (!VersionInfo.DEBUG_MODE)
                                                    {
                                                        CommonInterface.Debugmode(true);
                                                        VersionInfo.DEBUG_MODE = true;

                                                        buttonSnifferMsgs.Visible = true;
                                   
                                                        // Registers the form title text, built from name and
                                                        // version, under both language IDs. The
                                                        // switchToLanguage call that follows applies it to
                                                        // the current language so the change shows on
                                                        // screen.
                                                        addLanguageItem("DE", this, this.Name, VersionInfo.Name + " " + VersionInfo.Version, null);
                                                        addLanguageItem("EN", this, this.Name, VersionInfo.Name + " " + VersionInfo.Version, null);

                                                        switchToLanguage(CurrentLanguageID);
                                                        buttonSnifferMsgs.Focus();
                                                    }
                                                    break;

                                                case ("SMFILE"):
                                                    // Saving debug output to a file requires debug mode
                                                    // to be on already. SMFILE typed before SMDEBUG does
                                                    // nothing except clear the buffer.
                                                    if (VersionInfo.DEBUG_MODE && !VersionInfo.DEBUG_MODE_SAVETOFILE)
                                                    {
                                                        VersionInfo.DEBUG_MODE_SAVETOFILE = true;

                                                        buttonSnifferMsgs.Visible = true;

                                                        addLanguageItem("DE", this, this.Name, VersionInfo.Name + " " + VersionInfo.Version, null);
                                                        addLanguageItem("EN", this, this.Name, VersionInfo.Name + " " + VersionInfo.Version, null);

                                                        switchToLanguage(CurrentLanguageID);
                                                        buttonSnifferMsgs.Focus();
                                                    }
                                                    break;

                                                // SMCLEAR undoes the debug settings only when debug
                                                // mode is on. The script button, the script window
                                                // and the special behavior further down are reset in
                                                // every case.
                                                case ("SMCLEAR"):
                                                    if (VersionInfo.DEBUG_MODE)
                                                    {
                                                        CommonInterface.Debugmode(false);
                                                        VersionInfo.DEBUG_MODE = false;
                                                        VersionInfo.DEBUG_MODE_SAVETOFILE = false;
                                                        buttonSnifferMsgs.Visible = false;

                                                        addLanguageItem("DE", this, this.Name, VersionInfo.Name + " " + VersionInfo.Version, null);
                                                        addLanguageItem("EN", this, this.Name, VersionInfo.Name + " " + VersionInfo.Version, null);

                                                        switchToLanguage(CurrentLanguageID);

                                                        // Stops and closes any open debug window. Setting
                                                        // debugWindow to null lets a later debug session
                                                        // create a new one.
                                                        if(debugWindow != null)
                                                        {
                                                            debugWindow.Stop();
                                                            debugWindow.Close();
                                                            debugWindow = null;
                                                        }
                                                    }

                                                    // Hides the script button and closes any open script
                                                    // window. SMSCRIPT can show the button again later.
                                                    buttonARC.Visible = false;
                                                    if(arcWindow != null)
                                                    {
                                                        arcWindow.Close();
                                                        arcWindow = null;
                                                    }

                                                    // Returns the page behavior to normal and hides
                                                    // labelSpecial, which together undo SMSPECIAL.
                                                    UCtrlPage.behavior = UCtrlPage.eBehavior.normal;
                                                    labelSpecial.Visible = false;

                                                    break;

                                                // SMSCRIPT only reveals and focuses the script
                                                // button. It does not open the script window.
                                                case ("SMSCRIPT"):
                                                    buttonARC.Visible = true;
                                                    buttonARC.Focus();
                                                    break;

                                                // Sets the special page behavior for UCtrlPage and
                                                // shows labelSpecial as a visible marker. SMCLEAR
                                                // resets both.
                                                case ("SMSPECIAL"):
                                                    UCtrlPage.behavior = UCtrlPage.eBehavior.factoryOnlyVitogate300;
                                                    labelSpecial.Visible = true;
                                                    break;

                                                case ("SMNORMAL"):
                                                    // The five tool-type commands all follow the same
                                                    // steps and differ only in which forcing flag they
                                                    // set. The guard skips the whole rebuild if that
                                                    // tool type is already forced, so typing the same
                                                    // command again does nothing.
                                                    if (!VersionInfo.FORCING_TOOLTYPE_NORMAL)
                                                    {
                                                        // Exactly one forcing flag is left true. Code that
                                                        // reads these flags can therefore expect the tool
                                                        // types to exclude each other.
                                                        VersionInfo.FORCING_TOOLTYPE_BELVERIX = false;
                                                        VersionInfo.FORCING_TOOLTYPE_NORSANO = false;
                                                        VersionInfo.FORCING_TOOLTYPE_JALBETIX = false;
                                                        VersionInfo.FORCING_TOOLTYPE_NORMAL = true;
                                                        VersionInfo.FORCING_TOOLTYPE_EXTENDED = false;

                                                        // Clears the stored server identity and login. The
                                                        // new tool type then starts without reusing the
                                                        // previous server's credentials.
                                                        MUC.ServerID = PLACEHOLDER;
                                                        MUC.LastDetectedServerID = "";
                                                        MUC.Password = "";
                                                        MUC.Username = PLACEHOLDER;

                                                        // Calls cancelDJAll with true before the function
                                                        // list and trees are rebuilt.
                                                        cancelDJAll(true);

                                                        addLanguageItem("DE", this, this.Name, VersionInfo.Name + " " + VersionInfo.Version, null);
                                                        addLanguageItem("EN", this, this.Name, VersionInfo.Name + " " + VersionInfo.Version, null);

                                                        // The standard function list is created before the
                                                        // trees. AddMenuTopNode below receives
                                                        // ListOfFunctions and needs the new list.
                                                        CreateStdListOfFunctions();
                                                        CreateTrees();

                                                        // After CreateTrees the tree treeView_DC becomes
                                                        // both the active tree and the standard tree,
                                                        // whatever tree was active before.
                                                        CurrentActiveTree = treeView_DC;
                                                        StandardTree = CurrentActiveTree;

                                                        // Adds the plugin menu top node to the rebuilt tree,
                                                        // using the new function list.
                                                        pluginHandler.AddMenuTopNode(CurrentActiveTree.getMenuTopNode(true), CurrentActiveTree, ListOfFunctions);

                                                        CurrentActiveTree.Visible = true;
                                                        // Expands the first two nodes and then runs the
                                                        // licence check on the tree's nodes.
                                                        CurrentActiveTree.ExpandNode(0);
                                                        CurrentActiveTree.ExpandNode(1);
                                                        CurrentActiveTree.checkNodesLic();

                                                        this.switchToLanguage(CurrentLanguageID);

                                                        // Disconnects last, after the user interface has
                                                        // been rebuilt for the new tool type.
                                                        disconnect();
                                                    }
                                                    break;

                                                case ("SMBELVERIX"):
                                                    // Same steps as SMNORMAL, but this command sets only
                                                    // FORCING_TOOLTYPE_BELVERIX.
                                                    if (!VersionInfo.FORCING_TOOLTYPE_BELVERIX)
                                                    {
                                                        VersionInfo.FORCING_TOOLTYPE_BELVERIX = true;
                                                        VersionInfo.FORCING_TOOLTYPE_NORSANO = false;
                                                        VersionInfo.FORCING_TOOLTYPE_JALBETIX = false;
                                                        VersionInfo.FORCING_TOOLTYPE_NORMAL = false;
                                                        VersionInfo.FORCING_TOOLTYPE_EXTENDED = false;

                                                        MUC.ServerID = PLACEHOLDER;
                                                        MUC.LastDetectedServerID = "";
                                                        MUC.Password = "";
                                                        MUC.Username = PLACEHOLDER;

                                                        cancelDJAll(true);

                                                        addLanguageItem("DE", this, this.Name, VersionInfo.Name + " " + VersionInfo.Version, null);
                                                        addLanguageItem("EN", this, this.Name, VersionInfo.Name + " " + VersionInfo.Version, null);

                                                        CreateStdListOfFunctions();
                                                        CreateTrees();

                                                        CurrentActiveTree = treeView_DC;
                                                        StandardTree = CurrentActiveTree;

                                                        pluginHandler.AddMenuTopNode(CurrentActiveTree.getMenuTopNode(true), CurrentActiveTree, ListOfFunctions);

                                                        CurrentActiveTree.Visible = true;
                                                        CurrentActiveTree.ExpandNode(0);
                                                        CurrentActiveTree.ExpandNode(1);
                                                        CurrentActiveTree.checkNodesLic();

                                                        this.switchToLanguage(CurrentLanguageID);

                                                        disconnect();
                                                    }
                                                    break;

                                                case ("SM525745"):
                                                    // Same steps as SMNORMAL, but this command sets only
                                                    // FORCING_TOOLTYPE_JALBETIX.
                                                    if (!VersionInfo.FORCING_TOOLTYPE_JALBETIX)
                                                    {
                                                        VersionInfo.FORCING_TOOLTYPE_BELVERIX = false;
                                                        VersionInfo.FORCING_TOOLTYPE_NORSANO = false;
                                                        VersionInfo.FORCING_TOOLTYPE_JALBETIX = true;
                                                        VersionInfo.FORCING_TOOLTYPE_NORMAL = false;
                                                        VersionInfo.FORCING_TOOLTYPE_EXTENDED = false;

                                                        MUC.ServerID = PLACEHOLDER;
                                                        MUC.LastDetectedServerID = "";
                                                        MUC.Password = "";
                                                        MUC.Username = PLACEHOLDER;

                                                        cancelDJAll(true);

                                                        addLanguageItem("DE", this, this.Name, VersionInfo.Name + " " + VersionInfo.Version, null);
                                                        addLanguageItem("EN", this, this.Name, VersionInfo.Name + " " + VersionInfo.Version, null);

                                                        CreateStdListOfFunctions();
                                                        CreateTrees();

                                                        CurrentActiveTree = treeView_DC;
                                                        StandardTree = CurrentActiveTree;

                                                        pluginHandler.AddMenuTopNode(CurrentActiveTree.getMenuTopNode(true), CurrentActiveTree, ListOfFunctions);

                                                        CurrentActiveTree.Visible = true;
                                                        CurrentActiveTree.ExpandNode(0);
                                                        CurrentActiveTree.ExpandNode(1);
                                                        CurrentActiveTree.checkNodesLic();

                                                        this.switchToLanguage(CurrentLanguageID);

                                                        disconnect();
                                                    }
                                                    break;

                                                case ("SMNORSANO"):
                                                    // Same steps as SMNORMAL, but this command sets only
                                                    // FORCING_TOOLTYPE_NORSANO.
                                                    if (!VersionInfo.FORCING_TOOLTYPE_NORSANO)
                                                    {
                                                        VersionInfo.FORCING_TOOLTYPE_BELVERIX = false;
                                                        VersionInfo.FORCING_TOOLTYPE_NORSANO = true;
                                                        VersionInfo.FORCING_TOOLTYPE_JALBETIX = false;
                                                        VersionInfo.FORCING_TOOLTYPE_NORMAL = false;
                                                        VersionInfo.FORCING_TOOLTYPE_EXTENDED = false;

                                                        MUC.ServerID = PLACEHOLDER;
                                                        MUC.LastDetectedServerID = "";
                                                        MUC.Password = "";
                                                        MUC.Username = PLACEHOLDER;

                                                        cancelDJAll(true);

                                                        addLanguageItem("DE", this, this.Name, VersionInfo.Name + " " + VersionInfo.Version, null);
                                                        addLanguageItem("EN", this, this.Name, VersionInfo.Name + " " + VersionInfo.Version, null);

                                                        CreateStdListOfFunctions();
                                                        CreateTrees();

                                                        CurrentActiveTree = treeView_DC;
                                                        StandardTree = CurrentActiveTree;

                                                        pluginHandler.AddMenuTopNode(CurrentActiveTree.getMenuTopNode(true), CurrentActiveTree, ListOfFunctions);

                                                        CurrentActiveTree.Visible = true;
                                                        CurrentActiveTree.ExpandNode(0);
                                                        CurrentActiveTree.ExpandNode(1);
                                                        CurrentActiveTree.checkNodesLic();

                                                        this.switchToLanguage(CurrentLanguageID);

                                                        disconnect();
                                                    }
                                                    break;

                                                case ("EXTENDED"):
                                                    // Same steps as SMNORMAL, but this command sets only
                                                    // FORCING_TOOLTYPE_EXTENDED.
                                                    if (!VersionInfo.FORCING_TOOLTYPE_EXTENDED)
                                                    {
                                                        VersionInfo.FORCING_TOOLTYPE_BELVERIX = false;
                                                        VersionInfo.FORCING_TOOLTYPE_NORSANO = false;
                                                        VersionInfo.FORCING_TOOLTYPE_JALBETIX = false;
                                                        VersionInfo.FORCING_TOOLTYPE_NORMAL = false;
                                                        VersionInfo.FORCING_TOOLTYPE_EXTENDED = true;

                                                        MUC.ServerID = PLACEHOLDER;
                                                        MUC.LastDetectedServerID = "";
                                                        MUC.Password = "";
                                                        MUC.Username = PLACEHOLDER;

                                                        cancelDJAll(true);

                                                        addLanguageItem("DE", this, this.Name, VersionInfo.Name + " " + VersionInfo.Version, null);
                                                        addLanguageItem("EN", this, this.Name, VersionInfo.Name + " " + VersionInfo.Version, null);

                                                        CreateStdListOfFunctions();
                                                        CreateTrees();

                                                        CurrentActiveTree = treeView_DC;
                                                        StandardTree = CurrentActiveTree;

                                                        pluginHandler.AddMenuTopNode(CurrentActiveTree.getMenuTopNode(true), CurrentActiveTree, ListOfFunctions);

                                                        CurrentActiveTree.Visible = true;
                                                        CurrentActiveTree.ExpandNode(0);
                                                        CurrentActiveTree.ExpandNode(1);
                                                        CurrentActiveTree.checkNodesLic();

                                                        this.switchToLanguage(CurrentLanguageID);

                                                        disconnect();
                                                    }
                                                    break;

                                            }

                                            // Marked complete even when the command's guard
                                            // skipped all its work, so the buffer is still
                                            // cleared.
                                            sequenceComplete = true;
                                        }
                                    }
                                }
                            }

                            // Stops after the first start position where any command matched, or
                            // at the last character. For a buffer of length 1, the check 0 + 1 > 0
                            // ends the loop after one pass.
                            if (keyOk || (i_chars + 1) > enteredKeys.Length - 1) //last charater
                            {
                                break;
                            }
                        }

                    }

                    // A key that breaks every possible match clears the whole buffer, including
                    // the key just typed. A new command must be typed again from its first letter.
                    if (!keyOk)
                    {
                        enteredKeys = "";
                    }

                    // Writes the buffer to the console after each key-down. After a failed match
                    // it prints an empty line.
                    Console.WriteLine(enteredKeys);

                    if (keyOk)
                    {
                        // A partial match keeps the buffer so the next key can extend it. A
                        // completed command clears it so the next command starts fresh.
                        if (sequenceComplete)
                        {
                            enteredKeys = "";
                        }
                    }
                }
            }
            catch
            {
            }

            // Reached after a normal run and also after any exception caught above. A failure
            // while matching or running a command is therefore dropped and the key still goes
            // through normal processing.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #region MainPanelControl

        /// <summary>
        /// Both cell values are turned into text and compared with CommonResources.CompareObjects.
        /// Setting Handled makes the grid use this result instead of its own comparison.
        /// </summary>
        void dataGridViewJobs_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            e.SortResult = CommonResources.CompareObjects(e.CellValue1.ToString(), e.CellValue2.ToString());
            e.Handled = true;
        }

#endregion

        /// <summary>
        /// Gives panelAdjusting its tallest layout, from y 30 to y 625, and hides the process
        /// monitor panel. Nothing changes if the panel is already maximized.
        /// </summary>
        private void MaxMainPanel()
        {
            eMainPanelState current_state = this.MainPanelState;
            if (current_state != eMainPanelState.max)
            {
                this.panelAdjusting.Location = new System.Drawing.Point(271, 30);
                this.panelAdjusting.Size = new System.Drawing.Size(738, 595);
                this.panelProcessMonitor.Visible = false;
                this.MainPanelState = eMainPanelState.max;

                // Centers pictureBoxMUC in both directions using the new 738 by 595 size. The size
                // is set first, so the centering uses the final dimensions.
                HorizontalCenter(panelAdjusting, this.pictureBoxMUC);
                VerticalCenter(panelAdjusting, this.pictureBoxMUC);
            }
        }
        
        /// <summary>
        /// Moves ctrlToMove to the middle of container's width and keeps its Y position. The result
        /// is measured from container's left edge, so it lines up only when ctrlToMove sits inside
        /// container. Null arguments or any exception leave the control where it is.
        /// </summary>
        public void HorizontalCenter(Control container, Control ctrlToMove)
        {
            try
            {
                if (container != null && ctrlToMove != null)
                {
                    // For a label the measured width of its text is used instead of the control's
                    // width. The visible text is then centered even when the label box is wider or
                    // narrower than the text.
                    if (ctrlToMove is System.Windows.Forms.Label)
                    {
                        Size textSize = TextRenderer.MeasureText(ctrlToMove.Text, ctrlToMove.Font);
                        int left = container.Width / 2 - textSize.Width / 2;
                        ctrlToMove.Location = new System.Drawing.Point(left, ctrlToMove.Location.Y);
                    }
                    else
                    {
                        // Integer division: with container width 738 and control width 200, left =
                        // 369 - 100 = 269. A control wider than the container gets a negative
                        // left.
                        int left = container.Width / 2 - ctrlToMove.Width / 2;
                        ctrlToMove.Location = new System.Drawing.Point(left, ctrlToMove.Location.Y);
                    }

                }              
            }
            catch
            {
            }  
        }

        /// <summary>
        /// Moves ctrlToMove to the middle of container's height and keeps its X position. Null
        /// arguments or any exception leave the control where it is.
        /// </summary>
        public void VerticalCenter(Control container, Control ctrlToMove)
        {
            try
            {
                if (container != null && ctrlToMove != null)
                {
                    // With height 595 and control height 100, top = 297 - 50 = 247, since both
                    // halves are rounded down.
                    int top = container.Height/2 - ctrlToMove.Height / 2;
                    ctrlToMove.Location = new System.Drawing.Point(ctrlToMove.Location.X, top);
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Expanded and collapsed layouts both end at y 436. Expanding moves the top up to 30 and
        /// hides the process monitor. Nothing changes if the panel is already expanded.
        /// </summary>
        private void ExpandMainPanel()
        {
            eMainPanelState current_state = this.MainPanelState;
            if(current_state != eMainPanelState.expanded)
            {
                this.panelAdjusting.Location = new System.Drawing.Point(271, 30);
                this.panelAdjusting.Size = new System.Drawing.Size(738, 406);
                this.panelProcessMonitor.Visible = false;
                this.MainPanelState = eMainPanelState.expanded;
            }
        }

        /// <summary>
        /// Collapsed starts lower, at y 91 with height 345, and shows the process monitor panel
        /// again.
        /// </summary>
        private void CollapseMainPanel()
        {
            eMainPanelState current_state = this.MainPanelState;
            if (current_state != eMainPanelState.collapsed)
            {
                this.panelAdjusting.Location = new System.Drawing.Point(271, 91);
                this.panelAdjusting.Size = new System.Drawing.Size(738, 345);
                this.panelProcessMonitor.Visible = true;
                this.MainPanelState = eMainPanelState.collapsed;
            }
        }

        /// <summary>
        /// Toggles between the expanded and collapsed layouts. The unknown state is treated like
        /// collapsed, so the first click expands.
        /// </summary>
        private void buttonTest_Click(object sender, EventArgs e)
        {
            switch (MainPanelState)
            {
                // The default branch covers max and any other value. A maximized panel is left
                // unchanged by this button.
                default:            return;
                case eMainPanelState.unknown:
                case eMainPanelState.collapsed: ExpandMainPanel(); return;
                case eMainPanelState.expanded: CollapseMainPanel(); return;
            }
        }

        /// <summary>
        /// When the last job row is removed, the main panel grows to its maximized layout. The
        /// handler uses sender as the grid, so it assumes it is attached to a DataGridView.
        /// </summary>
        private void dataGridViewJobs_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            System.Windows.Forms.DataGridView data_grid_view = sender as System.Windows.Forms.DataGridView;

            if (data_grid_view.Rows.Count == 0)
            {
                MaxMainPanel();
            }
        }

        /// <summary>
        /// Disposes the designer's components container, if there is one, only when called with
        /// disposing true. The base Form is disposed in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
