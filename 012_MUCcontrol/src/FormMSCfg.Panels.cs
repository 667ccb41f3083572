/*
 * Keeps the configuration form's panels and controls in step with device jobs, wizards and their
 * pages. updateDataGridView copies a job's state into the job's own row in the jobs grid, and
 * three helpers start, retune or stop the grid timer. The change and remove methods swap which
 * child control is visible in the process monitor, info and adjusting panels. changeAdjustingPanel
 * also sets CurrentUCtrlPage and CurrentScreeningWizard and the refresh and cancel buttons.
 * CreateTrees rebuilds the tree views for the current tool type and must run before the tree
 * fields are used, since clearTreeviewSelection and the handlers rely on them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ProcessMonitor;
using Microsoft.VisualBasic.PowerPacks;
using System.Timers;

using MUCcontrol_DeviceHandler;

namespace MUCcontrol
{
    public partial class FormMSCfg : System.Windows.Forms.Form
    {
        //***************************************
        //*** global variables and definitions ...

        //*** Jobs ...
        private void updateDataGridView(DeviceJob deviceJob)
        {
            try
            {
                DataGridViewRowCollection rows = dataGridViewJobs.Rows;

                // The job holds a reference to its own grid row. A reference that is not a
                // DataGridViewRow throws here and is swallowed by the catch. A row already removed
                // from the grid fails the Contains check, so the job is left out without an error.
                DataGridViewRow dataGridViewRow = (DataGridViewRow)deviceJob.GridReference;
                if (dataGridViewRow != null && rows.Contains(dataGridViewRow))
                {
                    string pageNumber = getTreeviewPageId(deviceJob);

                    // Columns by index: 1 status text, 2 page id, 3 start time, 4 time since
                    // start, 5 request count, 6 response count, 7 progress. The catch covers all
                    // of it, so a getter that throws leaves every later cell unchanged for this
                    // call.
                    dataGridViewRow.Cells[1].Value = CommonData.Languages.noticeDeviceJobState(deviceJob.current_status);
                    dataGridViewRow.Cells[2].Value = pageNumber;
                    dataGridViewRow.Cells[3].Value = deviceJob.getStartTime();
                    dataGridViewRow.Cells[5].Value = deviceJob.MsgReqCount;
                    dataGridViewRow.Cells[6].Value = deviceJob.MsgRspCount;
                    DeviceJob.eDeliveryModes deliveryMode = deviceJob.getDeliveryModes();
                    int progressValue = deviceJob.getProgressValue();
                    // Column 7 holds the progress twice, separated by colons, plus a letter for
                    // the delivery mode. For example, progress 40 in Cache mode gives "40:40:C",
                    // in Import mode "40:40:i", and in any other mode "40:40".
                    if (deliveryMode == DeviceJob.eDeliveryModes.Cache)
                    {
                        dataGridViewRow.Cells[7].Value = progressValue + ":" + progressValue + ":" + "C";
                    }
                    else if (deliveryMode == DeviceJob.eDeliveryModes.Import)
                    {
                        dataGridViewRow.Cells[7].Value = progressValue + ":" + progressValue + ":" + "i";
                    }
                    else if (deliveryMode == DeviceJob.eDeliveryModes.Muc)
                    {
                        dataGridViewRow.Cells[7].Value = progressValue + ":" + progressValue + ":" + "M";
                    }
                    else
                    {
                        dataGridViewRow.Cells[7].Value = progressValue + ":" + progressValue;
                    }
                    // The elapsed time is only refreshed below 100, so at completion column 4
                    // keeps the last value it was given.
                    if (deviceJob.ProgressValue < 100)
                    {
                        dataGridViewRow.Cells[4].Value = deviceJob.getStartSince();
                    }
                }
            }
            catch { }
        }
        private void enableDataGridViewTimer()
        {
            try
            {
                // Enabled is only set when it changes, so calling this on a running timer does
                // nothing.
                if (!dataGridViewTimer.Enabled)
                {
                    dataGridViewTimer.Enabled = true;
                }
            }
            catch { }
        }
        private void enableDataGridViewTimer(int timerIntervalValue)
        {
            try
            {
                // The interval is assigned before the enable check, so on a timer that is already
                // running this only changes its period.
                dataGridViewTimer.Interval = timerIntervalValue;
                if (!dataGridViewTimer.Enabled)
                {
                    dataGridViewTimer.Enabled = true;
                }
            }
            catch { }
        }
        private void disableDataGridViewTimer()
        {
            try
            {
                if (dataGridViewTimer.Enabled)
                {
                    dataGridViewTimer.Enabled = false;
                }

            }
            catch { }
        }

        //*** TreeView ...
        private void clearTreeviewSelection()
        {
            // The active tree is cleared first and outside the try, so an exception thrown here
            // reaches the caller.
            if (CurrentActiveTree != null)
            {
                CurrentActiveTree.clearSelectedTreeview();
                CurrentActiveTree.clearListviewItems();
            }
            try
            {
                // Each remaining tree is skipped when it is the active one, which was already
                // cleared above, and skipped when it is null, which it is for tree types
                // CreateTrees has not built.
                if (treeView_Basic != null && treeView_Basic != CurrentActiveTree)
                {
                    treeView_Basic.clearSelectedTreeview();
                    treeView_Basic.clearListviewItems();
                }
                if (treeView_DC != null && treeView_DC != CurrentActiveTree)
                {
                    treeView_DC.clearSelectedTreeview();
                    treeView_DC.clearListviewItems();
                }
                if (treeView_DC_DSL != null && treeView_DC_DSL != CurrentActiveTree)
                {
                    treeView_DC_DSL.clearSelectedTreeview();
                    treeView_DC_DSL.clearListviewItems();
                }
                if (treeView_DSL != null && treeView_DSL != CurrentActiveTree)
                {
                    treeView_DSL.clearSelectedTreeview();
                    treeView_DSL.clearListviewItems();
                }
                if (treeView_GPRS != null && treeView_GPRS != CurrentActiveTree)
                {
                    treeView_GPRS.clearSelectedTreeview();
                    treeView_GPRS.clearListviewItems();
                }
                if (treeView_GPRS_DSL != null && treeView_GPRS_DSL != CurrentActiveTree)
                {
                    treeView_GPRS_DSL.clearSelectedTreeview();
                    treeView_GPRS_DSL.clearListviewItems();
                }
                if (treeView_PLC != null && treeView_PLC != CurrentActiveTree)
                {
                    treeView_PLC.clearSelectedTreeview();
                    treeView_PLC.clearListviewItems();
                }
            }
            catch { }
        }

        //*** dialog activation ...
        private void setRefreshButtons(UCtrlPage ucp, bool enableRefresh)
        {
            // Refresh is shown as enabled only when enableRefresh is true and either there is no
            // page or the page allows refresh. For example, a page with RefreshAllowed false stays
            // disabled even when called for READY.
            if ((ucp != null && ucp.RefreshAllowed && enableRefresh) || (ucp == null && enableRefresh))
            {
                pictureBoxRefreshEnabled.Visible = true;
                pictureBoxRefreshDisabled.Visible = false;
                toolStripMenuItemRefresh.Enabled = true;
            }
            else
            {
                pictureBoxRefreshEnabled.Visible = false;
                pictureBoxRefreshDisabled.Visible = true;
                toolStripMenuItemRefresh.Enabled = false;
            }
        }
        /// <summary>
        /// Sets the cancel and refresh controls from a page state; changeAdjustingPanel calls it
        /// each time a page becomes current.
        /// </summary>
        public void SetRefreshOnUCtrlStatus(UCtrlPage.eState status, UCtrlPage ucp)
        {
            try
            {
                //* set cancel button *
                pictureBoxCancelEnabled.Visible = true;
                pictureBoxCancelDisabled.Visible = false;
                // Even while the cancel picture is shown, the cancel menu item is turned off when
                // the page is the connect wizard's current page.
                if (ucp != null && ConnectWizard != null && ucp == ConnectWizard.CurrentPage)
                {
                    toolStripMenuItemCancel.Enabled = false;
                }
                else
                {
                    toolStripMenuItemCancel.Enabled = true;
                }

                // READY, ERROR, SUCCESS and ERRORSTEP allow refresh, INPROCESS blocks it, and
                // DISABLE blocks both refresh and cancel. Any other state keeps the cancel shown
                // as enabled from above and leaves refresh as it was.
                switch (status)
                {
                    case UCtrlPage.eState.READY:
                        setRefreshButtons(ucp, true);

                        pictureBoxCancelEnabled.Visible = true;
                        pictureBoxCancelDisabled.Visible = false;

                        break;

                    case UCtrlPage.eState.INPROCESS:
                        setRefreshButtons(ucp, false);

                        pictureBoxCancelEnabled.Visible = true;
                        pictureBoxCancelDisabled.Visible = false;

                        break;

                    case UCtrlPage.eState.ERROR:
                        setRefreshButtons(ucp, true);

                        pictureBoxCancelEnabled.Visible = true;
                        pictureBoxCancelDisabled.Visible = false;

                        break;

                    case UCtrlPage.eState.SUCCESS:
                        setRefreshButtons(ucp, true);

                        pictureBoxCancelEnabled.Visible = true;
                        pictureBoxCancelDisabled.Visible = false;

                        break;

                    case UCtrlPage.eState.ERRORSTEP:
                        setRefreshButtons(ucp, true);

                        pictureBoxCancelEnabled.Visible = true;
                        pictureBoxCancelDisabled.Visible = false;

                        break;

                    case UCtrlPage.eState.DISABLE:
                        setRefreshButtons(ucp, false);

                        pictureBoxCancelEnabled.Visible = false;
                        pictureBoxCancelDisabled.Visible = true;

                        break;


                    default:
                        break;
                }
            }
            catch { }
        }




        /// <summary>
        /// Draws a one-pixel solid border of the given colour around the sender's client area, so
        /// it is meant to be called from a Paint handler with that control as sender.
        /// </summary>
        private void paintPanelBordercolor(System.Drawing.Color color, object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, ((Control)sender).ClientRectangle,
                color, ButtonBorderStyle.Solid);
        }


        /// <summary>
        /// The monitor is taken off the panel and then disposed, so the same instance cannot be
        /// shown again with changeProcessMonitor.
        /// </summary>
        private void removeProcessMonitor(UserControlProcessMonitor ucpm)
        {
            try
            {
                if (ucpm != null)
                {
                    panelProcessMonitor.Controls.Remove(ucpm);
                    ucpm.Dispose();
                }
            }
            catch { }
        }
        /// <summary>
        /// Shows the given monitor and hides all other controls in the panel. With null nothing is
        /// added and every control in the panel is hidden.
        /// </summary>
        private void changeProcessMonitor(UserControlProcessMonitor ucpm)
        {
            try
            {
                if (ucpm != null)
                {
                    if (!panelProcessMonitor.Controls.Contains(ucpm))
                    {
                        ucpm.AutoSize = true;
                        Point pGUIProcessMonitor = ucpm.Location;
                        // A monitor still at (0,0) is moved to (14,17) before being added. Only
                        // both coordinates at zero count as unplaced, so a monitor at (0,5) keeps
                        // its position.
                        if (pGUIProcessMonitor.X == 0)
                        {
                            if (ucpm.Location.Y == 0)
                            {
                                ucpm.Location = new Point(14, 17);
                            }
                        }
                        panelProcessMonitor.Controls.Add(ucpm);
                    }
                    ucpm.Visible = true;
                    ucpm.BringToFront();
                    ucpm.Refresh();
                }
                // Runs on every call, even for a monitor that was already in the panel, so exactly
                // the given monitor is left visible.
                foreach (System.Windows.Forms.Control gui in panelProcessMonitor.Controls)
                {
                    if (!(gui == ucpm))
                    {
                        gui.Visible = false;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// The control is removed from the info panel and then disposed, so it cannot be added
        /// again later.
        /// </summary>
        private void removeInfoPanel(System.Windows.Forms.Control ctrl)
        {
            try
            {
                if (ctrl != null)
                {
                    panelInfo.Controls.Remove(ctrl);
                    ctrl.Dispose();
                }
            }
            catch { }
        }
        /// <summary>
        /// Shows one control in the info panel and hides all others. With null every control in the
        /// panel is hidden, which changeAdjustingPanel uses to clear the panel.
        /// </summary>
        private void changeInfoPanel(System.Windows.Forms.Control ctrl)
        {
            try
            {
                if (ctrl != null)
                {
                    if (panelInfo.Controls.Contains(ctrl))
                    {
                        ctrl.Visible = true;
                    }
                    else
                    {
                        // A control being added is placed at (1,1) and made 2 pixels smaller in
                        // both directions, leaving a one-pixel margin on every side. For a 300x200
                        // panel the control is 298x198.
                        ctrl.Location = new Point(1, 1);
                        ctrl.Size = new Size(panelInfo.Size.Width - 2, panelInfo.Size.Height - 2);
                        panelInfo.Controls.Add(ctrl);
                    }
                }
                foreach (System.Windows.Forms.Control gui in panelInfo.Controls)
                {
                    if (ctrl == gui)
                    {
                        gui.Visible = true;
                    }
                    else
                    {
                        gui.Visible = false;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// The current page and wizard references are cleared whether or not this page was the
        /// current one. Refresh and cancel are turned off before the page is disposed.
        /// </summary>
        private void removeAdjustingPanel(UCtrlPage us)
        {
            try
            {
                if (us != null)
                {
                    panelAdjusting.Controls.Remove(us);

                    CurrentUCtrlPage = null;
                    CurrentScreeningWizard = null;

                    setRefreshButtons(us, false);

                    pictureBoxCancelEnabled.Visible = false;
                    pictureBoxCancelDisabled.Visible = true;

                    us.Dispose();
                }
            }
            catch { }
        }
        /// <summary>
        /// Makes the given page the only visible page in the adjusting panel and the current page
        /// of the form. With null the form is left with no current page, an empty info panel and
        /// refresh and cancel disabled.
        /// </summary>
        private void changeAdjustingPanel(UCtrlPage us)
        {
            try
            {
                if (us != null)
                {
                    if (!panelAdjusting.Controls.Contains(us))
                    {
                        // A new page is added first and then placed at the panel's top-left
                        // corner.
                        panelAdjusting.Controls.Add(us);
                        us.Location = new Point(0, 0);
                    }
                }
                else
                {
                    changeInfoPanel(null);
                    CurrentUCtrlPage = null;
                    CurrentScreeningWizard = null;
                    SetRefreshOnUCtrlStatus(UCtrlPage.eState.DISABLE, null);
                }

                //*** remove from invisible page monitor ...
                foreach (System.Windows.Forms.Control gui in panelAdjusting.Controls)
                {
                    // This loop only acts on pages when us is not null. It sets up the matching
                    // page, and for pages that were disposed it removes their device jobs.
                    if (gui is UCtrlPage && us != null)
                    {
                        if (!(gui.IsDisposed))
                        {
                            if ((UCtrlPage)gui == us)
                            {
                                Size gui_Size = gui.Size;
                                // A page wider than 738 or taller than 345 expands the main panel,
                                // and any other page collapses it. For example, an 800x300 page
                                // expands it and a 700x300 page collapses it.
                                if (gui_Size.Width > 738 || gui.Size.Height > 345)
                                {
                                    ExpandMainPanel();
                                }
                                else
                                {
                                    CollapseMainPanel();
                                }

                                // Child pages are disabled and the page is told to redraw around
                                // its focused point before it is shown, so it appears already in
                                // its final state.
                                us.disableChildPages();
                                us.onSelfAppearanceChange(us.FocusedNextSPointID);

                                gui.Visible = true;
                                gui.BringToFront();
                                gui.Refresh();

                                // The info panel switches to the info control that belongs to this
                                // page.
                                changeInfoPanel(us.getUCtrlInfoRef());

                                CurrentUCtrlPage = (UCtrlPage)gui;
                                CurrentScreeningWizard = CurrentUCtrlPage.getWizardRef();
                                // The connect wizard's current page is always shown as DISABLE.
                                // Any other page passes its own Status to the button logic.
                                if (ConnectWizard != null && us == ConnectWizard.CurrentPage)
                                {
                                    SetRefreshOnUCtrlStatus(UCtrlPage.eState.DISABLE, us);
                                }
                                else
                                {
                                    SetRefreshOnUCtrlStatus(CurrentUCtrlPage.Status, us);
                                }
                            }
                        }
                        else
                        {
                            // Device jobs still pointing at a disposed page are removed with
                            // RemoveDeviceJob(job, false), except the job on the connect wizard's
                            // current page.
                            foreach (DeviceJob job in deviceJobs.Values)
                            {
                                if (job.PageReference == (UCtrlPage)gui)
                                {
                                    if (job.PageReference != ConnectWizard.CurrentPage)
                                    {
                                        RemoveDeviceJob(job, false);
                                    }
                                }
                            }
                        }
                    }
                }

                //*** make invisible ...
                foreach (System.Windows.Forms.Control gui in panelAdjusting.Controls)
                {
                    // Only UCtrlPage controls are hidden here, and any other kind of control in
                    // the adjusting panel keeps its visibility. With null every page is hidden.
                    if (gui is UCtrlPage)
                    {
                        if (us != null)
                        {
                            if ((UCtrlPage)gui != us)
                            {
                                //*** avoid flackering ...
                                if (gui.Visible)
                                {
                                    gui.Visible = false;
                                }
                            }
                        }
                        else
                        {
                            //*** avoid flackering ...
                            if (gui.Visible)
                            {
                                gui.Visible = false;
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Moves a wizard one page forward. Its process monitor is shown and its GUI change event
        /// is raised before the page changes. If getNextPage returns null, the adjusting panel
        /// keeps the page it had.
        /// </summary>
        private void changeToNext(Wizard wzd)
        {
            try
            {
                if (wzd != null)
                {
                    changeProcessMonitor(wzd.userCtrlProcessMonitor);

                    wzd.DoGUIChangeEvent();

                    UCtrlPage ucp;

                    if ((ucp = wzd.getNextPage()) != null)
                    {
                        // The page is enabled only while it is in progress, and the same flag is
                        // passed for both focus arguments.
                        ucp.focusStationPoint(ucp.IsInProgress, ucp.IsInProgress);
                        ucp.Enabled = ucp.IsInProgress;
                        ucp.disableChildPages();
                        changeAdjustingPanel(ucp);
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Same steps as changeToNext, but with the page from getPrevPage.
        /// </summary>
        private void changeToPrev(Wizard wzd)
        {
            try
            {
                if (wzd != null)
                {
                    changeProcessMonitor(wzd.userCtrlProcessMonitor);

                    wzd.DoGUIChangeEvent();

                    UCtrlPage ucp;

                    if ((ucp = wzd.getPrevPage()) != null)
                    {
                        ucp.focusStationPoint(ucp.IsInProgress, ucp.IsInProgress);
                        ucp.Enabled = ucp.IsInProgress;
                        ucp.disableChildPages();
                        changeAdjustingPanel(ucp);
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Shows the wizard's current page again without changing the process monitor or raising
        /// the wizard's GUI change event. Then it removes focus from the station point and clears
        /// the jobs grid selection.
        /// </summary>
        private void changeToCurrentPage(Wizard wzd)
        {
            try
            {
                if (wzd != null)
                {
                    changeAdjustingPanel(wzd.getCurrentPage());
                    // getCurrentPage is used to fill the panel, and the CurrentPage property is
                    // used for the focus call that comes after it.
                    wzd.CurrentPage.focusStationPoint(false);
                    dataGridViewJobs.ClearSelection();
                }
            }
            catch { }
        }
        /// <summary>
        /// Switches the form over to another wizard. Unlike changeToCurrentPage, it also shows that
        /// wizard's process monitor and then raises its GUI change event after the page is in
        /// place.
        /// </summary>
        private void changeToCurrentWizard(Wizard wzd)
        {
            try
            {
                if (wzd != null)
                {
                    changeProcessMonitor(wzd.userCtrlProcessMonitor);
                    changeAdjustingPanel(wzd.getCurrentPage());
                    wzd.CurrentPage.focusStationPoint(false);
                    wzd.DoGUIChangeEvent();
                    dataGridViewJobs.ClearSelection();
                }
            }
            catch { }
        }
        /// <summary>
        /// This overload and the next have no try, so an exception from the wizard or page refresh
        /// reaches the caller. Null is ignored.
        /// </summary>
        private void refresh(Wizard wzd)
        {
            if (wzd != null)
            {
                wzd.refresh();
            }
        }
        private void refresh(UCtrlPage usp)
        {
            if (usp != null)
            {
                usp.refresh();
            }
        }


        //********************
        //*** init methods ...
        private void CreateTrees()
        {
            //*** remove old controls first ... ----------
            Control[] oldCtrls = new Control[panelTreeView.Controls.Count];
            // The old tree controls are copied into an array first, because controls cannot be
            // removed from the collection while it is being enumerated.
            panelTreeView.Controls.CopyTo(oldCtrls, 0);
            foreach (Control ctrl in oldCtrls)
            {
                if(ctrl is UCtrlTreeView)
                {
                    panelTreeView.Controls.Remove(ctrl);
                }
            }

            // The page behaviour is a static setting, so it applies to all pages. MD7101 uses the
            // process monitor and every other tool type uses the tree view.
            if (CommonData.VersionInfo.ToolType == CommonData.eToolType.MD7101)
            {
                UCtrlPage.behavior = UCtrlPage.eBehavior.PROCESS_MONITOR;
            }
            else
            {
                UCtrlPage.behavior = UCtrlPage.eBehavior.TREEVIEW;
            }

            //*** remove OnWizardToTreeView  ...
            UserControlTreeView_Basic.delOnUserCtrlToInvoker -= OnWizardToGUI;
            UserControlTreeView_DSL_BJE.delOnUserCtrlToInvoker -= OnWizardToGUI;
            UserControlTreeView_DC.delOnUserCtrlToInvoker -= OnWizardToGUI;
            UserControlTreeView_DC_DSL.delOnUserCtrlToInvoker -= OnWizardToGUI;
            UserControlTreeView_DSL.delOnUserCtrlToInvoker -= OnWizardToGUI;
            UserControlTreeView_GPRS.delOnUserCtrlToInvoker -= OnWizardToGUI;
            UserControlTreeView_GPRS_DSL.delOnUserCtrlToInvoker -= OnWizardToGUI;
            UserControlTreeView_PLC.delOnUserCtrlToInvoker -= OnWizardToGUI;
            UserControlTreeView_DSL_BJE.delOnUserCtrlToInvoker -= OnWizardToGUI;
            UserControlTreeView_GPRS_BJE.delOnUserCtrlToInvoker -= OnWizardToGUI;
            UserControlTreeView_DSL_BJE.delOnUserCtrlToInvoker -= OnWizardToGUI;
            UserControlTreeView_PLC_BJE.delOnUserCtrlToInvoker -= OnWizardToGUI;

            // The Basic, DC and DC_DSL trees are built for every tool type, each hidden at first
            // and added to the tree panel.
            treeView_Basic = new UserControlTreeView_Basic(ListOfFunctions, MUC);
            treeView_Basic.setContainerControl(this);
            treeView_Basic.Visible = false;
            UserControlTreeView_Basic.delOnUserCtrlToInvoker += OnWizardToGUI;
            panelTreeView.Controls.Add(this.treeView_Basic);

            treeView_DC = new UserControlTreeView_DC(ListOfFunctions, MUC);
            treeView_DC.setContainerControl(this);
            treeView_DC.Visible = false;
            UserControlTreeView_DC.delOnUserCtrlToInvoker += OnWizardToGUI;
            panelTreeView.Controls.Add(this.treeView_DC);

            treeView_DC_DSL = new UserControlTreeView_DC_DSL(ListOfFunctions, MUC);
            treeView_DC_DSL.setContainerControl(this);
            treeView_DC_DSL.Visible = false;
            UserControlTreeView_DC_DSL.delOnUserCtrlToInvoker += OnWizardToGUI;
            panelTreeView.Controls.Add(this.treeView_DC_DSL);

            // These tool types get the standard DSL, GPRS, GPRS_DSL and PLC trees.
            // MetPhaseAdjustment gets the BJE versions below. For any other tool type these four
            // fields are not set here.
            if (CommonData.VersionInfo.ToolType == CommonData.eToolType.MTE8042 ||
                CommonData.VersionInfo.ToolType == CommonData.eToolType.EXTENDED ||
                CommonData.VersionInfo.ToolType == CommonData.eToolType.MuCExtendedConfig ||
                CommonData.VersionInfo.ToolType == CommonData.eToolType.NORMAL ||
                CommonData.VersionInfo.ToolType == CommonData.eToolType.Neutral ||
                CommonData.VersionInfo.ToolType == CommonData.eToolType.MD7101)
            {
                treeView_DSL = new UserControlTreeView_DSL(ListOfFunctions, MUC);
                ((UserControlTreeView_DSL)treeView_DSL).setContainerControl(this);
                treeView_DSL.Visible = false;
                UserControlTreeView_DSL.delOnUserCtrlToInvoker += OnWizardToGUI;
                panelTreeView.Controls.Add(this.treeView_DSL);

                treeView_GPRS = new UserControlTreeView_GPRS(ListOfFunctions, MUC);
                ((UserControlTreeView_GPRS)treeView_GPRS).setContainerControl(this);
                treeView_GPRS.Visible = false;
                UserControlTreeView_GPRS.delOnUserCtrlToInvoker += OnWizardToGUI;
                panelTreeView.Controls.Add(this.treeView_GPRS);

                treeView_GPRS_DSL = new UserControlTreeView_GPRS_DSL(ListOfFunctions, MUC);
                ((UserControlTreeView_GPRS_DSL)treeView_GPRS_DSL).setContainerControl(this);
                treeView_GPRS_DSL.Visible = false;
                UserControlTreeView_GPRS_DSL.delOnUserCtrlToInvoker += OnWizardToGUI;
                panelTreeView.Controls.Add(this.treeView_GPRS_DSL);

                treeView_PLC = new UserControlTreeView_PLC(ListOfFunctions, MUC);
                ((UserControlTreeView_PLC)treeView_PLC).setContainerControl(this);
                treeView_PLC.Visible = false;
                UserControlTreeView_PLC.delOnUserCtrlToInvoker += OnWizardToGUI;
                panelTreeView.Controls.Add(this.treeView_PLC);
            }
            else if (CommonData.VersionInfo.ToolType == CommonData.eToolType.MetPhaseAdjustment)
            {
                // The BJE versions are stored in the same four fields, so the rest of the form
                // uses them just like the standard trees.
                treeView_DSL = new UserControlTreeView_DSL_BJE(ListOfFunctions, MUC);
                ((UserControlTreeView_DSL_BJE)treeView_DSL).setContainerControl(this);
                treeView_DSL.Visible = false;
                UserControlTreeView_DSL_BJE.delOnUserCtrlToInvoker += OnWizardToGUI;
                panelTreeView.Controls.Add(this.treeView_DSL);

                treeView_GPRS = new UserControlTreeView_GPRS_BJE(ListOfFunctions, MUC);
                ((UserControlTreeView_GPRS_BJE)treeView_GPRS).setContainerControl(this);
                treeView_GPRS.Visible = false;
                UserControlTreeView_GPRS_BJE.delOnUserCtrlToInvoker += OnWizardToGUI;
                panelTreeView.Controls.Add(this.treeView_GPRS);

                // The GPRS_DSL field gets a second DSL_BJE instance. Its handler is attached to
                // the same static delegate as the DSL tree's, which is why it is removed and then
                // added again, so OnWizardToGUI stays attached only once.
                treeView_GPRS_DSL = new UserControlTreeView_DSL_BJE(ListOfFunctions, MUC);
                ((UserControlTreeView_DSL_BJE)treeView_GPRS_DSL).setContainerControl(this);
                treeView_GPRS_DSL.Visible = false;
                UserControlTreeView_DSL_BJE.delOnUserCtrlToInvoker -= OnWizardToGUI;
                UserControlTreeView_DSL_BJE.delOnUserCtrlToInvoker += OnWizardToGUI;
                panelTreeView.Controls.Add(this.treeView_GPRS_DSL);

                treeView_PLC = new UserControlTreeView_PLC_BJE(ListOfFunctions, MUC);
                ((UserControlTreeView_PLC_BJE)treeView_PLC).setContainerControl(this);
                treeView_PLC.Visible = false;
                UserControlTreeView_PLC_BJE.delOnUserCtrlToInvoker += OnWizardToGUI;
                panelTreeView.Controls.Add(this.treeView_PLC);
            }
        }
    }
}
