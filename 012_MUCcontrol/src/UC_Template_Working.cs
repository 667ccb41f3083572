/*
 * Shows the progress of a template run over the selected devices and drives it through a
 * CtrlStateContext state machine. Start fills the grid with one row per device, stores each row in
 * the device's GUIReference2, creates the context in CtrlStateIdle and sends ACTIVATION_CONNECTED.
 * Progress comes back through SetCurrentDevStatus, which runs on the UI thread via Invoke, colours
 * the five step rectangles and writes a status text into the row. SymbolsAlignment hides the step
 * panels and spreads the ones named in a tag list along lineShape1 in list order. Pause and
 * continue toggle the static CommonTemplateProperties.PAUSE flag, and the static OnFinished event
 * disables both buttons. Start must run before onWizardToUCtrlPage, onTimeoutOccored or
 * doContinue, because context is only created there.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic.PowerPacks;
using MUCcontrol;
using System.Runtime.InteropServices;
using CommonData;
using System.IO;
using System.Threading;
using MUCcontrol.Template;

namespace MUCcontrol
{
    public partial class UC_Template_Working : UCtrlPage, IUserCtrl
    {
        /// <summary>
        /// State machine driver; null until Start, replaced by a fresh one on every Start, and
        /// doContinue swaps its CurrentState in place.
        /// </summary>
        private CtrlStateContext context = null;

        //---------------------------------------------
        protected enum eResponseState
        {
            READING,
            WRITING
        }
        //---------------------------------------------
        Color Color_Success = Color.LightGreen;
        /// <summary>
        /// Step colours used by SetCurrentDevStatus: Success marks steps already passed, Focused
        /// the step now running, Idle steps not yet reached or a cleared display.
        /// </summary>
        Color Color_Focused = Color.Blue;
        Color Color_Idle = Color.LightGray;
        //------------------------------------------
        public MUC_Device MUC_ref;

        /// <summary>
        /// Starts as READING; no method here changes it.
        /// </summary>
        protected eResponseState State = eResponseState.READING;

        //for check of devices are selected
        public CommonData.DeviceList SelectedDevices;
        private bool disableApply = false;
        /// <summary>
        /// Set from outside and only handed back by GetSourceDirPath.
        /// </summary>
        public string SourceDirPath;

        /// <summary>
        /// RefreshAllowed is set before InitializeComponent, and label1 is centred once here and
        /// again each time its text changes.
        /// </summary>
        public UC_Template_Working(string pageID, MUC_Device muc, bool disableApply)
            : base(pageID)
        {
            MUC_ref = muc;
            this.RefreshAllowed = false;
            this.disableApply = disableApply;
            InitializeComponent();

            // OnFinished is a static event, so this subscription keeps the control reachable from
            // the event for as long as it stays attached.
            CommonTemplateInterface.OnFinished += OnFinished;
            // Detaching on Disposed stops a disposed control from still receiving OnFinished and
            // calling Invoke on itself.
            this.Disposed += (s, e) => CommonTemplateInterface.OnFinished -= OnFinished;

            // Passed to refreshComponentLanguages in switchToLanguage.
            topLevelControls = new List<Control>();
            OnUCtrlLoaded();
            setPosHorizontalCenter(this, label1);
        }

        /// <summary>
        /// Second removal of the same handler; removing a delegate that is no longer attached does
        /// nothing, so this is harmless after the Disposed handler has already run.
        /// </summary>
        ~UC_Template_Working()
        {
            CommonTemplateInterface.OnFinished -= OnFinished;
        }

        #region IUserCtrl-Members
        /// <summary>
        /// Returns whatever list was assigned from outside, or null if none was.
        /// </summary>
        public CommonData.DeviceList GetSelectedDevices()
        {
            return SelectedDevices;
        }

        public string GetSourceDirPath()
        {
            return SourceDirPath;
        }

        public string GetPageID()
        {
            return pageID;
        }

        /// <summary>
        /// The value set here is what refresh checks to decide whether to update the status tag.
        /// </summary>
        public void SetStatus(eState status)
        {
            Status = status;
        }

        /// <summary>
        /// Requires SelectedDevices to be set, since it is enumerated directly. Clears the grid,
        /// then for each device adds a row numbered from 1 with server id, translated meter type
        /// and the translated INITIALISED status. Example: three devices give rows numbered 1, 2,
        /// 3. It ends by building a new context and sending ACTIVATION_CONNECTED.
        /// </summary>
        public void Start()
        {
            dataGridViewAll.Rows.Clear();
            dataGridViewAll.Enabled = true;

            int i = 0;
            foreach (CommonData.Device dev in SelectedDevices.Values)
            {
                //just to be sure that we really scan completly the MUC
                dev.OnTimeoutRetries = 1;
                // Clears job state left over from an earlier run, so a restart begins from scratch
                // for every device.
                dev.ResetJobStatus();

                // Same helper and language as the meter type text box in SetCurrentDevStatus, so
                // grid and text box show identical text.
                string meterTypeText = CommonTemplateProperties.ToMeterTypeText(CurrentLanguageID, dev.MeterType);
                string statusText = CommonTemplateProperties.ToStatusText(CurrentLanguageID, "INITIALISED");
                // The pre-increment makes the first row number 1, not 0.
                int rowIndex = dataGridViewAll.Rows.Add(new object[] { (++i).ToString(), dev.ServerId, meterTypeText, statusText });
                DataGridViewRow row = dataGridViewAll.Rows [rowIndex];
                // The row is kept on the device so SetCurrentDevStatus can update it directly,
                // without searching the grid by server id.
                dev.GUIReference2 = row;
            }
            // The last column takes the remaining width, and switching the grid-wide mode to None
            // keeps the other columns at their set widths.
            dataGridViewAll.Columns [dataGridViewAll.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewAll.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            dataGridViewAll.Enabled = true;
            // For a DataGridView the first two child controls are its scroll bars; they are
            // enabled explicitly here.
            dataGridViewAll.Controls [0].Enabled = true;
            dataGridViewAll.Controls [1].Enabled = true;
            dataGridViewAll.Refresh();

            // A run is starting, so only Pause is available until doPause or OnFinished changes
            // the buttons.
            buttonContinue.Enabled = false;
            buttonPause.Enabled = true;
            // Each Start begins in CtrlStateIdle with AddActionActivation switched on before the
            // first message is processed.
            context = new CtrlStateContext(new CtrlStateIdle(this), MUC_ref);
            context.AddActionActivation = true;

            var msg = new Msg(CommonData.eCommandID.ACTIVATION_CONNECTED);
            // The 100 argument is the same value passed with the timeout and continue messages.
            context.Process(msg, 100);
        }

        /// <summary>
        /// A null device is ignored. Otherwise the work is marshalled onto the UI thread with
        /// Invoke, so the caller waits until the display is updated. Any exception in that block is
        /// swallowed by the empty catch, so a failed update leaves the display partly changed
        /// without notice.
        /// </summary>
        public void SetCurrentDevStatus(CommonData.Device dev, CommonData.Device.eStatus currentStatus)
        {
            if (dev != null)
            {
                Invoke((MethodInvoker) delegate()
                {
                    try
                    {
                        //in the current row of the datagrid we display the respective status
                        DataGridViewRow currentDgvRow = null;

                        // The text boxes are updated for every status, including those the switch
                        // below does not handle.
                        textBoxCurrentServerId.Text = dev.ServerId;
                        textBoxCurrentMeterType.Text = CommonTemplateProperties.ToMeterTypeText(CurrentLanguageID, dev.MeterType);
                        // If the device has no row, for example because it was not part of the
                        // last Start, currentDgvRow stays null and only the rectangles and text
                        // boxes change.
                        if (dev.GUIReference2 is DataGridViewRow)
                        {
                            bool scrollTo = true;
                            currentDgvRow = (DataGridViewRow) dev.GUIReference2;
                            //prevent scrolling up when selected row is the same as shown device
                            if (dataGridViewAll.SelectedRows.Count > 0)
                            {
                                DataGridViewRow selectedRow = dataGridViewAll.SelectedRows [0];
                                if (currentDgvRow == selectedRow)
                                {
                                    scrollTo = false;
                                }
                            }

                            if (scrollTo)
                            {
                                dataGridViewAll.ClearSelection();
                                currentDgvRow.Selected = true;
                                // Scrolls so the current row appears third from the top, leaving
                                // two earlier rows visible. Example: row index 5 gives first
                                // displayed row 3; rows 0 and 1 give a negative target, and the
                                // grid is not scrolled.
                                int targetIndex = currentDgvRow.Index - 2;
                                if (targetIndex >= 0)
                                {
                                    dataGridViewAll.FirstDisplayedScrollingRowIndex = targetIndex;
                                }
                            }
                        }

                        // Steps run in the fixed order A, R, DS, PJ, SP: every step before the
                        // reported one turns Success, that one turns Focused, later ones turn
                        // Idle. Example: RIGHTS gives A green, R blue, DS, PJ and SP grey.
                        // Statuses without a case change only the text boxes and selection. Cell
                        // index 3 is the fourth column, the status column.
                        switch (currentStatus)
                        {
                            // Writes an untranslated text and leaves the rectangles as they were,
                            // so the step that timed out stays marked.
                            case CommonData.Device.eStatus.COMMUNICATION_ERROR:
                                if (currentDgvRow != null)
                                {
                                    currentDgvRow.Cells [3].Value = "Timeout";
                                }
                                break;

                            case CommonData.Device.eStatus.ACTIVATION:
                                //time critical procedure are the activations
                                rectangleShapeA.FillColor = Color_Focused;
                                rectangleShapeR.FillColor = Color_Idle;
                                rectangleShapeDS.FillColor = Color_Idle;
                                rectangleShapePJ.FillColor = Color_Idle;
                                rectangleShapeSP.FillColor = Color_Idle;

                                if (currentDgvRow != null)
                                {
                                    string statusText;
                                    // "DE" gives German text; "EN" and any other language ID fall
                                    // back to English. Every case below uses the same pattern.
                                    switch (CurrentLanguageID)
                                    {
                                        case "EN":
                                            statusText = "Activation...";
                                            break;
                                        case "DE":
                                            statusText = "Aktivierung...";
                                            break;
                                        default:
                                            statusText = "Activation...";
                                            break;
                                    }
                                    currentDgvRow.Cells [3].Value = statusText;
                                }
                                break;

                            case CommonData.Device.eStatus.RIGHTS:
                                rectangleShapeA.FillColor = Color_Success;
                                rectangleShapeR.FillColor = Color_Focused;
                                rectangleShapeDS.FillColor = Color_Idle;
                                rectangleShapePJ.FillColor = Color_Idle;
                                rectangleShapeSP.FillColor = Color_Idle;

                                if (currentDgvRow != null)
                                {
                                    string statusText;
                                    switch (CurrentLanguageID)
                                    {
                                        case "EN":
                                            statusText = "Rights...";
                                            break;
                                        case "DE":
                                            statusText = "Rechte...";
                                            break;
                                        default:
                                            statusText = "Rights...";
                                            break;
                                    }
                                    currentDgvRow.Cells [3].Value = statusText;
                                }
                                break;

                            case CommonData.Device.eStatus.DATE_SPIEGEL:
                                rectangleShapeA.FillColor = Color_Success;
                                rectangleShapeR.FillColor = Color_Success;
                                rectangleShapeDS.FillColor = Color_Focused;
                                rectangleShapePJ.FillColor = Color_Idle;
                                rectangleShapeSP.FillColor = Color_Idle;

                                if (currentDgvRow != null)
                                {
                                    string statusText;
                                    switch (CurrentLanguageID)
                                    {
                                        case "EN":
                                            statusText = "Data mirror...";
                                            break;
                                        case "DE":
                                            statusText = "Datenspiegel...";
                                            break;
                                        default:
                                            statusText = "Data mirror...";
                                            break;
                                    }
                                    currentDgvRow.Cells [3].Value = statusText;
                                }
                                break;

                            case CommonData.Device.eStatus.PUSH_JOB:
                                rectangleShapeA.FillColor = Color_Success;
                                rectangleShapeR.FillColor = Color_Success;
                                rectangleShapeDS.FillColor = Color_Success;
                                rectangleShapePJ.FillColor = Color_Focused;
                                rectangleShapeSP.FillColor = Color_Idle;

                                if (currentDgvRow != null)
                                {
                                    string statusText;
                                    switch (CurrentLanguageID)
                                    {
                                        case "EN":
                                            statusText = "Push job...";
                                            break;
                                        case "DE":
                                            statusText = "Push-Job...";
                                            break;
                                        default:
                                            statusText = "Push job...";
                                            break;
                                    }
                                    currentDgvRow.Cells [3].Value = statusText;
                                }
                                break;

                            case CommonData.Device.eStatus.SPRGEXECUTIONER:
                                rectangleShapeA.FillColor = Color_Success;
                                rectangleShapeR.FillColor = Color_Success;
                                rectangleShapeDS.FillColor = Color_Success;
                                rectangleShapePJ.FillColor = Color_Success;
                                rectangleShapeSP.FillColor = Color_Focused;

                                if (currentDgvRow != null)
                                {
                                    string statusText;
                                    switch (CurrentLanguageID)
                                    {
                                        case "EN":
                                            statusText = "Switching prg...";
                                            break;
                                        case "DE":
                                            statusText = "Schaltprogramm...";
                                            break;
                                        default:
                                            statusText = "Switching prg...";
                                            break;
                                    }
                                    currentDgvRow.Cells [3].Value = statusText;
                                }
                                break;

                            // Every step rectangle shows Success.
                            case CommonData.Device.eStatus.SUCCESS:
                                //green for all
                                rectangleShapeA.FillColor = Color_Success;
                                rectangleShapeR.FillColor = Color_Success;
                                rectangleShapeDS.FillColor = Color_Success;
                                rectangleShapePJ.FillColor = Color_Success;
                                rectangleShapeSP.FillColor = Color_Success;

                                if (currentDgvRow != null)
                                {
                                    string statusText;
                                    switch (CurrentLanguageID)
                                    {
                                        case "EN":
                                            statusText = "Completely finished;)";
                                            break;
                                        case "DE":
                                            statusText = "Komplett fertig;)";
                                            break;
                                        default:
                                            statusText = "Completely finished;)";
                                            break;
                                    }
                                    currentDgvRow.Cells [3].Value = statusText;
                                }
                                break;

                            // Rectangles are left as last set, so the focused step still shows
                            // where the run did not complete.
                            case CommonData.Device.eStatus.FAILURE:
                                if (currentDgvRow != null)
                                {
                                    string statusText;
                                    switch (CurrentLanguageID)
                                    {
                                        case "EN":
                                            statusText = "Not all succeed!";
                                            break;
                                        case "DE":
                                            statusText = "Nicht alles erfolgreich!";
                                            break;
                                        default:
                                            statusText = "Not all succeed!";
                                            break;
                                    }
                                    currentDgvRow.Cells [3].Value = statusText;
                                }
                                break;

                            // The chained assignment sets all five rectangles to Idle, as in the
                            // two template file cases below.
                            case CommonData.Device.eStatus.MISSING_ACCESS_DATA:
                                //clear all
                                rectangleShapeA.FillColor =
                                rectangleShapeR.FillColor =
                                rectangleShapeDS.FillColor =
                                rectangleShapePJ.FillColor =
                                rectangleShapeSP.FillColor = Color_Idle;
                                if (currentDgvRow != null)
                                {
                                    string statusText;
                                    switch (CurrentLanguageID)
                                    {
                                        case "EN":
                                            statusText = "No access data!";
                                            break;
                                        case "DE":
                                            statusText = "Keine Zugangsdaten!";
                                            break;
                                        default:
                                            statusText = "No access data!";
                                            break;
                                    }
                                    currentDgvRow.Cells [3].Value = statusText;
                                }
                                break;

                            // Same display reset as for missing access data, with its own row
                            // text.
                            case CommonData.Device.eStatus.MISSING_TEMPLATES_FILE:
                                //clear all
                                rectangleShapeA.FillColor =
                                rectangleShapeR.FillColor =
                                rectangleShapeDS.FillColor =
                                rectangleShapePJ.FillColor =
                                rectangleShapeSP.FillColor = Color_Idle;
                                if (currentDgvRow != null)
                                {
                                    string statusText;
                                    switch (CurrentLanguageID)
                                    {
                                        case "EN":
                                            statusText = "No template file!";
                                            break;
                                        case "DE":
                                            statusText = "Keine Templatedatei!";
                                            break;
                                        default:
                                            statusText = "No template file!";
                                            break;
                                    }
                                    currentDgvRow.Cells [3].Value = statusText;
                                }
                                break;

                            // Same display reset again; only the row text differs.
                            case CommonData.Device.eStatus.CORRUPTED_TEMPLATES_FILE:
                                //clear all
                                rectangleShapeA.FillColor =
                                rectangleShapeR.FillColor =
                                rectangleShapeDS.FillColor =
                                rectangleShapePJ.FillColor =
                                rectangleShapeSP.FillColor = Color_Idle;
                                if (currentDgvRow != null)
                                {
                                    string statusText;
                                    switch (CurrentLanguageID) {
                                        case "EN":
                                            statusText = "Template file error!";
                                            break;
                                        case "DE":
                                            statusText = "Templatedatei defekt!";
                                            break;
                                        default:
                                            statusText = "Template file error!";
                                            break;
                                    }
                                    currentDgvRow.Cells [3].Value = statusText;
                                }
                                break;
                        }
                    }
                    catch
                    {
                    }
                }
                );
            }
        }
        #endregion

        /// <summary>
        /// Toggles the global CommonResources.DEBUG_BLOCK_IMCOMING_MSGES flag, which affects every
        /// reader of that static, not just this page. Orange marks the flag as on; the system
        /// control colour marks it as off.
        /// </summary>
        private void buttonTest_Click (object sender, EventArgs e)
        {
            if (!CommonResources.DEBUG_BLOCK_IMCOMING_MSGES)
            {
                buttonTest.BackColor = Color.Orange;
                CommonResources.DEBUG_BLOCK_IMCOMING_MSGES = true;
            }
            else
            {
                buttonTest.BackColor = SystemColors.Control;
                CommonResources.DEBUG_BLOCK_IMCOMING_MSGES = false;
            }
        }

        /// <summary>
        /// A null list does nothing, leaving panels and colours as they are. Otherwise all panels
        /// are hidden and all rectangles reset to Idle on the UI thread, the tags are mapped to
        /// panels in list order, and the layout runs on the UI thread. Tags outside the five cases
        /// are skipped; a repeated tag adds the same panel twice, and its last placement wins.
        /// </summary>
        public void SymbolsAlignment(List<CtrlState.eTemplateTags> TemplateTagList)
        {
            if (TemplateTagList != null)
            {
                List<Panel> panels = new List<Panel>();
                //hide all
                Invoke((MethodInvoker)delegate()
                {
                    panelActivation.Visible = false;
                    panelRights.Visible = false;
                    panelMirror.Visible = false;
                    panelPush.Visible = false;
                    panelSwitchingPrg.Visible = false;
                    rectangleShapeA.FillColor =
                    rectangleShapeR.FillColor =
                    rectangleShapeDS.FillColor =
                    rectangleShapePJ.FillColor =
                    rectangleShapeSP.FillColor = Color_Idle;
                }
                );
                //build the sortID panels
                foreach (CtrlState.eTemplateTags tag in TemplateTagList)
                {
                    switch (tag)
                    {
                        case CtrlState.eTemplateTags.Activation:
                            panels.Add(panelActivation);
                            break;
                        case CtrlState.eTemplateTags.Rights:
                            panels.Add(panelRights);
                            break;
                        case CtrlState.eTemplateTags.Mirror:
                            panels.Add(panelMirror);
                            break;
                        case CtrlState.eTemplateTags.Push:
                            panels.Add(panelPush);
                            break;
                        case CtrlState.eTemplateTags.SwitchingPrg:
                            panels.Add(panelSwitchingPrg);
                            break;
                    }
                }
                Invoke((MethodInvoker)delegate()
                {
                    symbolsAlignment(panels);
                }
                );
            }
        }
        /// <summary>
        /// Sets the panels to the right location. Sets them visible afterwards.
        /// </summary>
        /// <param name="panels">Panels.</param>
        private void symbolsAlignment(List<Panel> panels)
        {
            try
            {
                // An empty list leaves every panel hidden from the step above.
                if (panels != null && panels.Count > 0)
                {
                    //calculate dist for panels
                    int displayLength = lineShape1.X2 - lineShape1.X1;
                    // The first and last panels are placed flush with the line's ends, so their
                    // widths are taken from the available length first; with one panel it is both
                    // first and last and its width is subtracted twice.
                    if (panels.Count > 0)
                    {
                        Size sizeFirst = panels [0].Size;
                        Size sizeLast = panels [panels.Count - 1].Size;
                        displayLength -= (sizeFirst.Width + sizeLast.Width);
                    }
                    int sizeSumBetweenFirstAndLast = 0;
                    int lengthToDist = 0;
                    int numberBetweenFirstAndLast = 0;
                    //calculate the length of all panels in between the first and last
                    for (int i = 0; i < panels.Count; i++)
                    {
                        Size size = panels [i].Size;
                        if (i != 0 &&
                           i != panels.Count - 1)
                        {
                            sizeSumBetweenFirstAndLast += size.Width;
                            numberBetweenFirstAndLast++;
                        }
                    }
                    //normally the length for the distance from one to one
                    lengthToDist = displayLength - sizeSumBetweenFirstAndLast;
                    //calculate the distances
                    int distanceBetween = 0;
                    // Integer division spreads the free length evenly over the gaps between
                    // panels, dropping any remainder. Example: line from 10 to 410 and widths 60,
                    // 50, 80 give 400 - 140 = 260, minus the middle width 50 = 210, over 2 gaps =
                    // 105. The first panel starts at 9, the middle one at 69 + 105 = 174, the last
                    // at 411 - 80 = 331.
                    distanceBetween = lengthToDist / (numberBetweenFirstAndLast + 1);
                    int oldEndLocation = 0;
                    for (int i = 0; i < panels.Count; i++)
                    {
                        int newStartLocation = 0;
                        Size size = panels [i].Size;
                        if (i == 0)
                        {
                            // The first panel's left edge sits one pixel left of the line start; a
                            // single panel always takes this branch.
                            newStartLocation = lineShape1.X1 - 1;
                        }
                        else if (i == panels.Count - 1)
                        {
                            // The last panel's right edge sits one pixel past the line end.
                            newStartLocation = lineShape1.X2 + 1 - size.Width;
                        }
                        else
                        {
                            newStartLocation = oldEndLocation + distanceBetween;
                        }
                        // Only X changes; each panel keeps the Y given in the designer.
                        panels [i].Location = new Point(newStartLocation, panels [i].Location.Y);
                        oldEndLocation = newStartLocation + size.Width;

                        // A panel becomes visible only after it has been placed, so no panel
                        // appears at its old position.
                        panels[i].Visible = true;
                    }
                }
            }
            catch
            {
            }
        }

        #region IUserCtrl Members
        /// <summary>
        /// Forwards wizard messages to the state machine without the second argument used elsewhere
        /// here.
        /// </summary>
        public override void onWizardToUCtrlPage(Msg msg)
        {
            this.context.Process(msg);
        }

        /// <summary>
        /// The DE and EN branches do nothing; the refresh below runs for any language ID. The
        /// grid's status texts are chosen from CurrentLanguageID when each one is written.
        /// </summary>
        public override void switchToLanguage(string lanId)
        {
            //select the language
            switch (lanId)
            {
                case "DE":
                    {
                        break;
                    }

                case "EN":
                    {
                        break;
                    }
            }
            //walk through all controls and refresh the language
            CommonResources.refreshComponentLanguages(this, topLevelControls, null);
        }

        /// <summary>
        /// Only the WRITE, CONNECTING_SUCCEEDED and INIT states update the status tag; all other
        /// states do nothing.
        /// </summary>
        public override void refresh()
        {
            //maybe we have to update status infos
            if (Status == UCtrlPage.eState.WRITE ||
               Status == UCtrlPage.eState.CONNECTING_SUCCEEDED ||
               Status == UCtrlPage.eState.INIT)
            {
                StatusTag.StatusTagChange(this);
            }
        }

        //no implementation
        public override void WriteButtonEnableVisible(bool visible, bool enabled)
        {
        }

        /// <summary>
        /// Calls WriteButtonEnableVisible, whose override in this class is empty, so this has no
        /// effect here.
        /// </summary>
        public void InputEnable(bool enable)
        {
            WriteButtonEnableVisible(true, enable);
        }

        /// <summary>
        /// The barker is attached as the message's device job only when it implements IDeviceJob;
        /// for null or any other object a plain TIMEOUT is sent.
        /// </summary>
        public override void onTimeoutOccored(object barker)
        {
            Msg msg = new Msg(CommonData.eCommandID.TIMEOUT);
            if (barker != null &&
               barker is CommonData.IDeviceJob)
            {
                msg.deviceJob = (IDeviceJob) barker;
            }
            context.Process(msg, 100);
        }

        /// <summary>
        /// Losing the connection pauses the run; reconnecting does not resume it, so the user has
        /// to press Continue.
        /// </summary>
        public override void OnConnectionStatusChanged(bool connected)
        {
            //stop here was connection lost
            if (!connected)
            {
                doPause();
            }
        }

        /// <summary>
        /// Raised through the static event, possibly from another thread, hence Invoke. Both
        /// buttons end disabled, so the run can be neither paused nor continued; the wizard gets
        /// the same arguments as in doPause.
        /// </summary>
        public void OnFinished()
        {
            Invoke((MethodInvoker)delegate()
                {
                    buttonContinue.Enabled = false;
                    buttonPause.Enabled = false;
                    if (wizard != null)
                    {
                        wizard.DoGUIChangeEvent(true, true, false, true);
                    }
                }
                );
        }
        #endregion

        /// <summary>
        /// Sets the static PAUSE flag on the UI thread and leaves only Continue enabled. It is
        /// reached from the Pause button and on connection loss.
        /// </summary>
        public void doPause()
        {
            Invoke((MethodInvoker)delegate()
                {
                    CommonTemplateProperties.PAUSE = true;
                    buttonContinue.Enabled = true;
                    buttonPause.Enabled = false;

                    if (wizard != null)
                    {
                        wizard.DoGUIChangeEvent(true, true, false, true);
                    }
                }
                );
        }

        /// <summary>
        /// Runs on the UI thread. PAUSE is cleared before the message is processed, so anything
        /// reading the flag during processing sees the run as resumed. The state is replaced with
        /// CtrlStateStart, not the CtrlStateIdle used by Start, before ACTIVATION_CONTINUE is sent.
        /// </summary>
        public void doContinue()
        {
            Invoke((MethodInvoker)delegate()
                {
                    CommonTemplateProperties.PAUSE = false;
                    var msg = new CommonData.Msg(CommonData.eCommandID.ACTIVATION_CONTINUE);

                    //reset the state machine state
                    context.CurrentState = new CtrlStateStart(this);
                    context.Process(msg, 100);

                    buttonContinue.Enabled = false;
                    buttonPause.Enabled = true;

                    if (wizard != null)
                    {
                        // Compared with doPause and OnFinished, only the first argument differs,
                        // false instead of true.
                        wizard.DoGUIChangeEvent(false, true, false, true);
                    }
                }
                );
        }
        #region IUserCtrl-Members
        /// <summary>
        /// Writes nothing; this page has no data to save.
        /// </summary>
        public override void SaveData(TextWriter tw)
        {	
        }

        /// <summary>
        /// The XML is ignored; only the imported flag is set.
        /// </summary>
        public override void LoadData(string xml)
        {
            IsImported = true;
        }
        #endregion

        /// <summary>
        /// Writes nothing to the writer.
        /// </summary>
        public void ExportXml (TextWriter tw)
        {      
        }

        #region common procedures
        /// <summary>
        /// The label's width follows its text, so it is centred again whenever the text changes.
        /// </summary>
        private void label1_TextChanged (object sender, EventArgs e)
        {
            setPosHorizontalCenter (this, label1);
        }
        #endregion

        private void buttonPause_Click(object sender, EventArgs e)
        {
            doPause();
        }

        private void buttonContinue_Click(object sender, EventArgs e)
        {
            doContinue();
        }
        /// <summary>
        /// In case the wizard is using the UC as block, we have to re-enable it (we use it somewhere else)
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void UC_Template_Working_VisibleChanged(object sender, EventArgs e)
        {
            // Only becoming visible re-enables the control; becoming hidden leaves Enabled
            // unchanged.
            if (Visible)
            {
                this.Enabled = true;
            }
        }

        private void dataGridViewAll_VisibleChanged(object sender, EventArgs e)
        {
            // The cast holds because this handler is wired only to dataGridViewAll in the designer
            // code.
            CommonResources.DataGridView_ScrollBarForceEnable((DataGridView)sender);
        }
    }
}
