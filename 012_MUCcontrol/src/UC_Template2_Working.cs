/*
 * Shows the progress of a per-device job run, with a grid row for each selected device and a row
 * of step symbols joined by arrows. Start fills the grid, links each Device to its row through
 * GUIReference2, builds a CtrlStateContext that begins in CtrlStateIdle and has this page passed
 * in, and sends it START. Status updates come back through SetCurrentDevStatus, which rewrites the
 * device's row and the matching step symbol. SymbolsAlignment rebuilds those symbols from a tag
 * list. Pause and continue flip the static CommonTemplateProperties.PAUSE flag, and continue
 * restarts the context in CtrlStateStart. The context exists only after Start, so every method
 * that calls context.Process needs Start to have run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CommonData;
using System.IO;
using System.Drawing;
using Microsoft.VisualBasic.PowerPacks;
using MUCcontrol.Template;

namespace MUCcontrol
{
    public partial class UC_Template2_Working : UCtrlPage, IUserCtrl
    {
        /// <summary>
        /// Gibt die verschiedenen Zustände an, bei einen Response Nachricht.
        /// </summary>
        protected enum eResponseState
        {
            READING=0,
            WRITING=1
        }

        //States
        private CtrlStateContext context = null;             
                        
        /// <summary>
        /// Device handed to the CtrlStateContext built in Start.
        /// </summary>
        public MUC_Device MUC_ref;
        protected eResponseState State;
        /// <summary>
        /// Must be filled before Start is called, because Start walks its Values directly. Each
        /// device in it gets one grid row, in the order Values yields them.
        /// </summary>
        public DeviceList SelectedDevices = null;        
        private bool disableApply;
        private Color Color_Success = Color.LightGreen;
        private Color Color_Focused = Color.Blue;
        private Color Color_Idle = Color.LightGray;
        /// <summary>
        /// Public field set from outside. The page only hands it back through GetSourceDirPath.
        /// </summary>
        public string SourceDirPath;
        /// <summary>
        /// Step symbols in left-to-right display order, always ActionStatus instances, with
        /// "CheckUp" last once SymbolsAlignment has run. GetActionStatus looks symbols up here by
        /// Name, and the VisibleChanged handler raises them to the front.
        /// </summary>
        private List<UserControl> controls = new List<UserControl>();        
        
        /// <summary>
        /// Sets up the page but starts no work. Start has to be called after SelectedDevices is
        /// assigned.
        /// </summary>
        public UC_Template2_Working(string pageID, MUC_Device muc, bool disableApply)
            : base(pageID)
        {
            MUC_ref = muc;
            // Set before InitializeComponent, so the flag already holds while the designer builds
            // the controls.
            RefreshAllowed = false;
            this.disableApply = disableApply;
            InitializeComponent();                       
            
            // OnFinished is a static event. The handler therefore stays attached to this instance
            // until it is removed explicitly.
            CommonTemplateInterface.OnFinished += new CommonTemplateInterface.OnFinishedDelegate(OnFinished);
            // Detaching on Disposed keeps the static event from calling into a disposed page.
            // OnFinished also checks IsDisposed for the same reason.
            this.Disposed += (s, e) => CommonTemplateInterface.OnFinished -= OnFinished;

            // Left empty. switchToLanguage passes this list to
            // CommonResources.refreshComponentLanguages.
            this.topLevelControls = new List<Control>();
            OnUCtrlLoaded();
            // Centres the heading once here. label1_TextChanged repeats it whenever the text, and
            // so the width, changes.
            setPosHorizontalCenter(this, label1);
        }

        ~UC_Template2_Working()
        {            
            CommonTemplateInterface.OnFinished -= new CommonTemplateInterface.OnFinishedDelegate(OnFinished);
        }

        /// <summary>
        /// Resets the grid and the devices, then builds a fresh state context and starts it.
        /// Calling Start again discards the old context and rows and begins from idle.
        /// </summary>
        public void Start()
        {
            // One-based row counter for the first column. Three devices show as 1, 2 and 3,
            // because the value is incremented before use.
            int num = 0;
            dataGridViewAll.Rows.Clear();
            dataGridViewAll.Enabled = true;

            foreach (Device d in this.SelectedDevices.Values)
            {
                // Clears the retry count and job status carried over from an earlier run, so every
                // device starts clean.
                d.OnTimeoutRetries = 0;
                d.ResetJobStatus();
                string meterTypeText = CommonTemplateProperties.ToMeterTypeText(UCtrlPage.CurrentLanguageID, d.MeterType);
                string status = CommonTemplateProperties.ToStatusText(UCtrlPage.CurrentLanguageID, "INITIALISED");
                // The four values fill Column1 to Column4: position, server id, localised meter
                // type and status text. Cell index 3 is the status cell that SetCurrentDevStatus
                // overwrites later.
                int rowIndex = dataGridViewAll.Rows.Add((++num).ToString(), d.ServerId, meterTypeText, status);
                DataGridViewRow row = dataGridViewAll.Rows[rowIndex];
                // Back-link from device to row. SetCurrentDevStatus uses it to find the row to
                // select and update without searching.
                d.GUIReference2 = row;
            }
            // The last column, the status text, takes whatever width the other columns leave.
            dataGridViewAll.Columns[dataGridViewAll.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            dataGridViewAll.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;

            dataGridViewAll.Enabled = true;
            // The grid's first two child controls are its scroll bars in WinForms. They are
            // enabled explicitly along with the grid itself.
            dataGridViewAll.Controls[0].Enabled = true;
            dataGridViewAll.Controls[1].Enabled = true;
            dataGridViewAll.Refresh();
            // While the run is active only Pause is available. doPause and doContinue swap these
            // two states.
            buttonContinue.Enabled = false;
            buttonPause.Enabled = true;
            // Initalisiere den Zustandsraum            
            context = new CtrlStateContext(new CtrlStateIdle(this), MUC_ref);
            // Activation, rights and mirror steps are allowed. Push and switching-program steps
            // are switched off for this page.
            context.Allowed_Activation = true;
            context.Allowed_Rights = true;
            context.Allowed_Mirror = true;
            context.Allowed_Push = false;
            context.Allowed_SwitchingPrg = false;

            Msg newMsg = new Msg(eCommandID.START);
            // The START message moves the state machine out of CtrlStateIdle.
            context.Process(newMsg, 100);
        }

        /// <summary>
        /// These accessors return the stored fields unchanged, null included.
        /// </summary>
        public DeviceList GetSelectedDevices()
        {
            return SelectedDevices;
        }

        public string GetSourceDirPath()
        {
            return this.SourceDirPath;
        }

        public string GetPageID()
        {
            return pageID;
        }

        /// <summary>
        /// Sets the inherited Status, which refresh() checks for the final states.
        /// </summary>
        public void SetStatus(UCtrlPage.eState status)
        {
            Status = status;
        }

        /// <summary>
        /// Shows which device is being processed and updates its row and step symbol. A null device
        /// returns at once without touching the UI thread. Invoke blocks the calling thread until
        /// the update has run on the UI thread. The try/catch discards any exception from the
        /// update.
        /// </summary>
        public void SetCurrentDevStatus(Device device, Device.eStatus currentStatus)
        {
            if (device == null)
            {
                return;
            }
            this.Invoke(new MethodInvoker(() =>
                {
                    try
                    {
                        DataGridViewRow dataGridViewRow = null;
                        // The two read-only boxes at the top always show the device of the latest
                        // call.
                        textBoxCurrentServerId.Text = device.ServerId;
                        textBoxCurrentMeterType.Text = CommonTemplateProperties.ToMeterTypeText(UCtrlPage.CurrentLanguageID, device.MeterType);

                        // Only devices linked to a row by Start are selected and get status text.
                        // For any other device dataGridViewRow stays null, and only the text boxes
                        // and symbols change.
                        if (device.GUIReference2 is DataGridViewRow)
                        {
                            bool select = true;
                            dataGridViewRow = (DataGridViewRow)device.GUIReference2;
                            // Selection is left alone when this row is already the first selected
                            // one. Repeated updates for the same device therefore do not keep
                            // resetting the scroll position.
                            if (dataGridViewAll.SelectedRows.Count > 0)
                            {
                                DataGridViewRow lastSelected = dataGridViewAll.SelectedRows[0];
                                if (dataGridViewRow == lastSelected)
                                {
                                    select = false;
                                }
                            }

                            if (select)
                            {                                
                                dataGridViewAll.ClearSelection();
                                dataGridViewRow.Selected = true;
                                // Scrolls so that two rows stay visible above the selected one.
                                // Row 7 makes row 5 the first displayed row. Rows 0 and 1 give a
                                // negative index and leave the scroll position unchanged.
                                int scrollToRowIndex = dataGridViewRow.Index - 2;
                                if (scrollToRowIndex >= 0)
                                {
                                    dataGridViewAll.FirstDisplayedScrollingRowIndex = scrollToRowIndex;
                                }
                            }
                        }
                                                
                        // currentStatus chooses the symbol and the status text. For the step
                        // cases, the symbol's state comes from the device's own field for that
                        // step: BAD or TIMEOUTOCCORED gives Failed, GOOD gives Success, and
                        // anything else gives Proccessing. A value with no case changes nothing
                        // beyond the text boxes and selection.
                        switch (currentStatus)
                        {
                            // A timeout changes only the grid text, in the same wording for every
                            // language, and leaves every symbol untouched.
                            case Device.eStatus.TIMEOUTOCCORED:
                                if (dataGridViewRow != null)
                                {
                                    dataGridViewRow.Cells[3].Value = "Timeout";
                                }
                                break;

                            case Device.eStatus.STATE_ACTIVATION:                                
                                // Null when SymbolsAlignment built no "Activation" symbol because
                                // the tag was not in its list. In that case only the row text
                                // changes.
                                ActionStatus ctrlActivationState = GetActionStatus("Activation");
                                if (ctrlActivationState != null)
                                {
                                    switch (device.StateActivation)
                                    {
                                        case Device.eStatus.BAD:
                                        case Device.eStatus.TIMEOUTOCCORED:
                                            ctrlActivationState.Status = ActionStatus.eStatus.Failed;
                                            break;

                                        case Device.eStatus.GOOD:
                                            ctrlActivationState.Status = ActionStatus.eStatus.Success;
                                            break;

                                        default:
                                            ctrlActivationState.Status = ActionStatus.eStatus.Proccessing;
                                            break;
                                    }
                                }
                                if (dataGridViewRow != null)
                                {                                    
                                    // Any language other than EN or DE falls back to the English
                                    // text. The same pattern holds for every case below.
                                    switch (UCtrlPage.CurrentLanguageID)
                                    {
                                        case "EN": dataGridViewRow.Cells[3].Value = "Activation..."; break;
                                        case "DE": dataGridViewRow.Cells[3].Value = "Aktivierung..."; break;
                                        default: dataGridViewRow.Cells[3].Value = "Activation..."; break;
                                    }
                                }
                                break;

                            case Device.eStatus.STATE_RIGHTS:                                
                                ActionStatus ctrlRightsState = GetActionStatus("Rights");
                                if (ctrlRightsState != null)
                                {
                                    switch (device.StateRights)
                                    {
                                        case Device.eStatus.BAD:
                                        case Device.eStatus.TIMEOUTOCCORED:
                                            ctrlRightsState.Status = ActionStatus.eStatus.Failed;
                                            break;

                                        case Device.eStatus.GOOD:
                                            ctrlRightsState.Status = ActionStatus.eStatus.Success;
                                            break;

                                        default:
                                            ctrlRightsState.Status = ActionStatus.eStatus.Proccessing;
                                            break;
                                    }
                                }
                                if (dataGridViewRow != null)
                                {
                                    switch (UCtrlPage.CurrentLanguageID)
                                    {
                                        case "EN": dataGridViewRow.Cells[3].Value = "Rights..."; break;
                                        case "DE": dataGridViewRow.Cells[3].Value = "Rechte..."; break;
                                        default: dataGridViewRow.Cells[3].Value = "Rights..."; break;
                                    }
                                }
                                break;

                            case Device.eStatus.STATE_DATA_MIRROR:
                                ActionStatus ctrlMirrorState = GetActionStatus("Mirror");
                                if (ctrlMirrorState != null)
                                {
                                    switch (device.StateDataMirror)
                                    {
                                        case Device.eStatus.BAD:
                                        case Device.eStatus.TIMEOUTOCCORED:
                                            ctrlMirrorState.Status = ActionStatus.eStatus.Failed;
                                            break;

                                        case Device.eStatus.GOOD:
                                            ctrlMirrorState.Status = ActionStatus.eStatus.Success;
                                            break;

                                        default:
                                            ctrlMirrorState.Status = ActionStatus.eStatus.Proccessing;
                                            break;
                                    }
                                }
                                if (dataGridViewRow != null)
                                {
                                    switch (UCtrlPage.CurrentLanguageID)
                                    {
                                        case "EN": dataGridViewRow.Cells[3].Value = "Data mirror..."; break;
                                        case "DE": dataGridViewRow.Cells[3].Value = "Datenspiegel..."; break;
                                        default: dataGridViewRow.Cells[3].Value = "Data mirror..."; break;
                                    }
                                }
                                break;

                            case Device.eStatus.STATE_PUSH:                                
                                ActionStatus ctrlPushState = GetActionStatus("Push");
                                if (ctrlPushState != null)
                                {
                                    switch (device.StatePush)
                                    {
                                        case Device.eStatus.BAD:
                                        case Device.eStatus.TIMEOUTOCCORED:
                                            ctrlPushState.Status = ActionStatus.eStatus.Failed;
                                            break;

                                        case Device.eStatus.GOOD:
                                            ctrlPushState.Status = ActionStatus.eStatus.Success;
                                            break;

                                        default:
                                            ctrlPushState.Status = ActionStatus.eStatus.Proccessing;
                                            break;
                                    }
                                }
                                if (dataGridViewRow != null)
                                {
                                    switch (UCtrlPage.CurrentLanguageID)
                                    {
                                        case "EN": dataGridViewRow.Cells[3].Value = "Push job..."; break;
                                        case "DE": dataGridViewRow.Cells[3].Value = "Push-Job..."; break;
                                        default: dataGridViewRow.Cells[3].Value = "Push job..."; break;
                                    }
                                }
                                break;

                            case Device.eStatus.STATE_SWITCHINGRULE:                                
                                ActionStatus ctrlSwitchingPrgState = GetActionStatus("SwitchingPrg");
                                if (ctrlSwitchingPrgState != null)
                                {
                                    switch (device.StateSwitchingRule)
                                    {
                                        case Device.eStatus.BAD:
                                        case Device.eStatus.TIMEOUTOCCORED:
                                            ctrlSwitchingPrgState.Status = ActionStatus.eStatus.Failed;
                                            break;

                                        case Device.eStatus.GOOD:
                                            ctrlSwitchingPrgState.Status = ActionStatus.eStatus.Success;
                                            break;

                                        default:
                                            ctrlSwitchingPrgState.Status = ActionStatus.eStatus.Proccessing;
                                            break;
                                    }
                                }
                                if (dataGridViewRow != null)
                                {
                                    switch (UCtrlPage.CurrentLanguageID)
                                    {
                                        case "EN": dataGridViewRow.Cells[3].Value = "Switching prg..."; break;
                                        case "DE": dataGridViewRow.Cells[3].Value = "Schaltprogramm..."; break;
                                        default: dataGridViewRow.Cells[3].Value = "Switching prg..."; break;
                                    }
                                }
                                break;

                            // The overall results all report through the "CheckUp" symbol. GOOD
                            // marks it Success, and the four failure cases below mark it Failed,
                            // differing only in the row text.
                            case Device.eStatus.GOOD:
                                ActionStatus ctrlWholeState1 = GetActionStatus("CheckUp");
                                if (ctrlWholeState1 != null)
                                {
                                    ctrlWholeState1.Status = ActionStatus.eStatus.Success;
                                }
                                if (dataGridViewRow != null)
                                {
                                    switch (UCtrlPage.CurrentLanguageID)
                                    {
                                        case "EN": dataGridViewRow.Cells[3].Value = "Completely finished;)"; break;
                                        case "DE": dataGridViewRow.Cells[3].Value = "Komplett fertig;)"; break;
                                        default: dataGridViewRow.Cells[3].Value = "Completely finished;)"; break;
                                    }
                                }
                                break;

                            // Overall result with at least one failed step.
                            case Device.eStatus.BAD:
                                ActionStatus ctrlWholeState2 = GetActionStatus("CheckUp");
                                if (ctrlWholeState2 != null)
                                {
                                    ctrlWholeState2.Status = ActionStatus.eStatus.Failed;
                                }
                                if (dataGridViewRow != null)
                                {
                                    switch (UCtrlPage.CurrentLanguageID)
                                    {
                                        case "EN": dataGridViewRow.Cells[3].Value = "Not all succeed!"; break;
                                        case "DE": dataGridViewRow.Cells[3].Value = "Nicht alles erfolgreich!"; break;
                                        default: dataGridViewRow.Cells[3].Value = "Not all succeed!"; break;
                                    }
                                }
                                break;

                            // Overall result when the device has no access data.
                            case Device.eStatus.NO_ACCESS_DATA:
                                ActionStatus ctrlWholeState3 = GetActionStatus("CheckUp");
                                if (ctrlWholeState3 != null)
                                {
                                    ctrlWholeState3.Status = ActionStatus.eStatus.Failed;
                                }
                                if (dataGridViewRow != null)
                                {
                                    switch (UCtrlPage.CurrentLanguageID)
                                    {
                                        case "EN": dataGridViewRow.Cells[3].Value = "No access data!"; break;
                                        case "DE": dataGridViewRow.Cells[3].Value = "Keine Zugangsdaten!"; break;
                                        default: dataGridViewRow.Cells[3].Value = "No access data!"; break;
                                    }
                                }
                                break;

                            // Overall result when the device has no template file.
                            case Device.eStatus.NO_DATA_FILE:
                                ActionStatus ctrlWholeState4 = GetActionStatus("CheckUp");
                                if (ctrlWholeState4 != null)
                                {
                                    ctrlWholeState4.Status = ActionStatus.eStatus.Failed;
                                }
                                if (dataGridViewRow != null)
                                {
                                    switch (UCtrlPage.CurrentLanguageID)
                                    {
                                        case "EN": dataGridViewRow.Cells[3].Value = "No template file!"; break;
                                        case "DE": dataGridViewRow.Cells[3].Value = "Keine Templatedatei!"; break;
                                        default: dataGridViewRow.Cells[3].Value = "No template file!"; break;
                                    }
                                }
                                break;

                            // Overall result when the device's template file is damaged.
                            case Device.eStatus.FILE_DAMAGED:
                                ActionStatus ctrlWholeState5 = GetActionStatus("CheckUp");
                                if (ctrlWholeState5 != null)
                                {
                                    ctrlWholeState5.Status = ActionStatus.eStatus.Failed;
                                }
                                if (dataGridViewRow != null)
                                {
                                    switch (UCtrlPage.CurrentLanguageID)
                                    {
                                        case "EN": dataGridViewRow.Cells[3].Value = "Template file error!"; break;
                                        case "DE": dataGridViewRow.Cells[3].Value = "Templatedatei defekt!"; break;
                                        default: dataGridViewRow.Cells[3].Value = "Template file error!"; break;
                                    }
                                }
                                break;
                        }
                    }
                    catch { }
                }));

        }

        /// <summary>
        /// Linear search by control Name that returns the first match. The cast holds because
        /// SymbolsAlignment puts only ActionStatus objects into controls. Returns null before the
        /// first SymbolsAlignment call or when no symbol has that name.
        /// </summary>
        private ActionStatus GetActionStatus(string name)
        {
            foreach (UserControl ctrl in this.controls)
            {
                if (ctrl.Name == name)
                {
                    return (ActionStatus)ctrl;
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the step symbols on the UI thread from the tag list, blocking the caller until
        /// done. A null list does nothing, so the old symbols stay.
        /// </summary>
        public void SymbolsAlignment(List<CtrlState.eTemplateTags> TemplateTagList)
        {
            Color BorderColor = Color.Blue;
            MethodInvoker methodInvoker = new MethodInvoker(() =>
            {
                if (TemplateTagList != null)
                {
                    // Iterates a copy because removing children while enumerating Controls
                    // directly would change the collection being walked. The ShapeContainer check
                    // also removes the designer's container holding lineShape_actionStatus. The
                    // line's X1 and X2 are still read afterwards as the layout bounds.
                    foreach (UserControl ctrl in panel_actionStatus.Controls.Cast<UserControl>().ToList())
                    {
                        if (ctrl is ActionStatus)
                        {
                            panel_actionStatus.Controls.Remove(ctrl);
                        }
                        if (ctrl is ShapeContainer)
                        {
                            panel_actionStatus.Controls.Remove(ctrl);
                        }
                    }
                    // A new list replaces the old one, so GetActionStatus finds only the symbols
                    // built here.
                    this.controls = new List<UserControl>();
                    ActionStatus actionStatus;
                    // One symbol per tag, in list order. Tags with no case are skipped. A repeated
                    // tag yields two symbols with the same name, and GetActionStatus only ever
                    // finds the first.
                    foreach (CtrlState.eTemplateTags tag in TemplateTagList)
                    {
                        switch (tag)
                        {
                            case CtrlState.eTemplateTags.Activation:
                                actionStatus = new ActionStatus("Activation");
                                actionStatus.SetTitle("DE", "Aktivierung");
                                actionStatus.SetTitle("EN", "Activation");
                                actionStatus.Status = ActionStatus.eStatus.Idle;
                                actionStatus.RectangleShape.BorderColor = BorderColor;
                                this.controls.Add(actionStatus);
                                break;
                            case CtrlState.eTemplateTags.Rights:
                                actionStatus = new ActionStatus("Rights");
                                actionStatus.SetTitle("DE", "Rechte");
                                actionStatus.SetTitle("EN", "Rights");
                                actionStatus.Status = ActionStatus.eStatus.Idle;
                                actionStatus.RectangleShape.BorderColor = BorderColor;
                                this.controls.Add(actionStatus);
                                break;
                            case CtrlState.eTemplateTags.Mirror:
                                actionStatus = new ActionStatus("Mirror");
                                actionStatus.SetTitle("DE", "Datensp. && Sammler");
                                actionStatus.SetTitle("EN", "Mirror");
                                actionStatus.Status = ActionStatus.eStatus.Idle;
                                actionStatus.RectangleShape.BorderColor = BorderColor;
                                this.controls.Add(actionStatus);
                                break;
                            case CtrlState.eTemplateTags.Push:
                                actionStatus = new ActionStatus("Push");
                                actionStatus.SetTitle("DE", "Push");
                                actionStatus.SetTitle("EN", "Push");
                                actionStatus.Status = ActionStatus.eStatus.Idle;
                                actionStatus.RectangleShape.BorderColor = BorderColor;
                                this.controls.Add(actionStatus);
                                break;
                            case CtrlState.eTemplateTags.SwitchingPrg:
                                actionStatus = new ActionStatus("SwitchingPrg");
                                actionStatus.SetTitle("DE", "Schaltprg");
                                actionStatus.SetTitle("EN", "Switching prg");
                                actionStatus.Status = ActionStatus.eStatus.Idle;
                                actionStatus.RectangleShape.BorderColor = BorderColor;
                                this.controls.Add(actionStatus);
                                break;
                        }
                    }
                    // "CheckUp" is always appended, so the list holds at least one symbol and the
                    // overall result always sits at the right end.
                    actionStatus = new ActionStatus("CheckUp");
                    actionStatus.SetTitle("DE", "CheckUp");
                    actionStatus.SetTitle("EN", "CheckUp");
                    actionStatus.Status = ActionStatus.eStatus.Idle;
                    actionStatus.RectangleShape.BorderColor = BorderColor;
                    this.controls.Add(actionStatus);                    
                    // The List<UserControl> argument picks the private overload, which places the
                    // symbols and draws the arrows.
                    this.SymbolsAlignment(controls);
                }
            });
            this.Invoke(methodInvoker);
        }

        /// <summary>
        /// Places the symbols in a row along lineShape_actionStatus. The first sits at the line's
        /// left end, the last is right-aligned to its right end, and the middle ones are spaced
        /// evenly between them. Arrows are then drawn between neighbours. Any exception is
        /// discarded.
        /// </summary>
        private void SymbolsAlignment(List<UserControl> controls)
        {
            try
            {
                if (controls != null && controls.Count>0)
                {
                    // Free span between the outer symbols. For X1=10 and X2=410 with four symbols
                    // 80 wide: 400 - 80 - 80 = 240.
                    int DistanceOverall = lineShape_actionStatus.X2 - lineShape_actionStatus.X1;
                    if (controls.Count > 0)
                    {
                        Size sizeOfFirstCtrl = controls[0].Size;
                        Size sizeOfLastCtrl = controls[controls.Count - 1].Size;
                        DistanceOverall = DistanceOverall - sizeOfFirstCtrl.Width - sizeOfLastCtrl.Width;
                    }

                    int width = 0;
                    int Distance = 0;
                    int numAligns = 0;

                    // Adds every symbol to the panel and totals the widths of the middle ones
                    // only. In the example: width = 160 and numAligns = 2.
                    for (int i=0; i<controls.Count; i++)
                    {
                        panel_actionStatus.Controls.Add(controls[i]);
                        this.panel_actionStatus.Visible = true;
                        this.panel_actionStatus.BringToFront();
                        Size sizeOfCtrl = controls[i].Size;
                        if (i != 0 && i != (controls.Count-1))
                        {
                            width += sizeOfCtrl.Width;
                            numAligns++;
                        }
                    }
                    Distance = DistanceOverall - width;

                    int sectorDistance = 0;
                    // The leftover space is split into numAligns + 1 equal gaps by integer
                    // division. In the example: (240 - 160) / 3 = 26, with the remainder of 2
                    // falling into the last gap.
                    sectorDistance = Distance / (numAligns + 1);

                    int x2Val = -1;
                    int x1Val = -1;
                    List<LineShape> listDoubleArrowLinesAligned = new List<LineShape>();
                    int currentStartPoint = 0;
                    for (int i=0; i<controls.Count; i++)
                    {
                        int steps = 0;
                        int stepHeight = 5;
                        Size sizeOfCtrl = controls[i].Size;
                        // With a single symbol this branch wins over the last-symbol branch, so
                        // "CheckUp" alone sits at the left end.
                        if (i == 0)
                        {
                            steps = lineShape_actionStatus.X1 - 1;
                        }
                        else if(i == (controls.Count-1))
                        {
                            // Right-aligns the last symbol. Example: 411 - 80 = 331. The middle
                            // symbols land at 115 and 221, after the first ends at 89, giving gaps
                            // of 26, 26 and 30.
                            steps = lineShape_actionStatus.X2 + 1 - sizeOfCtrl.Width;
                        }
                        else
                        {
                            steps = currentStartPoint + sectorDistance;
                        }
                        // All symbols share y = 5. currentStartPoint tracks the right edge of the
                        // symbol just placed.
                        controls[i].Location = new Point(steps, stepHeight);
                        currentStartPoint = steps + sizeOfCtrl.Width;
                        controls[i].Visible = true;
                    }
                                        
                    // x2Val takes the right edge of symbol i and x1Val the left edge of symbol
                    // i+1. When both are set, one arrow is drawn and both reset to -1. N symbols
                    // give N-1 arrows, and the last symbol never starts one.
                    for (int i = 0; i < controls.Count; i++)
                    {                        
                        if (x2Val < 0)
                        {
                            Point p2 = controls[i].Location;
                            x2Val = p2.X + controls[i].Size.Width;
                        }
                        if (x1Val < 0 && (i + 1) < controls.Count)
                        {
                            Point p1 = controls[i + 1].Location;
                            x1Val = p1.X;
                        }
                        if (x1Val >= 0 && x2Val >= 0)
                        {
                            LineShape ls = new LineShape();
                            // The arrow runs at half the symbol height plus 5 pixels, measured
                            // from each symbol's top.
                            ls.Y1 = controls[i].Location.Y + (controls[i].Size.Height / 2) + 5;
                            ls.Y2 = controls[i + 1].Location.Y + (controls[i + 1].Size.Height / 2) + 5;
                            ls.X1 = x2Val;
                            ls.X2 = x1Val;
                            ls.BorderWidth = 1;
                            ls.BorderColor = Color.Blue;

                            LineShape ls2Prt1 = new LineShape();
                            LineShape ls2Prt2 = new LineShape();
                            
                            
                            ls2Prt1.BorderColor = Color.Blue;
                            ls2Prt1.BorderWidth = 1;
                            // The two head strokes run from 6 pixels left and 4 pixels above and
                            // below to the tip at (X2, Y2). The arrow points right, towards the
                            // next symbol.
                            ls2Prt1.X1 = ls.X2 - 6;
                            ls2Prt1.Y1 = ls.Y2 - 4;
                            ls2Prt1.X2 = ls.X2;
                            ls2Prt1.Y2 = ls.Y2;
                            listDoubleArrowLinesAligned.Add(ls2Prt1);

                            ls2Prt2.BorderColor = Color.Blue;
                            ls2Prt2.BorderWidth = 1;
                            ls2Prt2.X1 = ls.X2 - 6;
                            ls2Prt2.Y1 = ls.Y2 + 4;
                            ls2Prt2.X2 = ls.X2;
                            ls2Prt2.Y2 = ls.Y2;
                            listDoubleArrowLinesAligned.Add(ls2Prt2);

                            listDoubleArrowLinesAligned.Add(ls);

                            x2Val = -1;
                            x1Val = -1;                                                        
                        }
                    }

                    // All arrows go into one new ShapeContainer. The next rebuild removes it
                    // through the ShapeContainer check above.
                    if (listDoubleArrowLinesAligned.Count > 0)
                    {
                        ShapeContainer shapeContainer = new ShapeContainer();
                        shapeContainer.Shapes.AddRange(listDoubleArrowLinesAligned.ToArray());
                        shapeContainer.TabStop = false;
                        this.panel_actionStatus.Controls.Add(shapeContainer);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Hands wizard messages straight to the state machine. This needs Start to have created
        /// the context.
        /// </summary>
        public override void onWizardToUCtrlPage(Msg msg)
        {
            context.Process(msg);
        }

        public override void switchToLanguage(string lanId)
        {
            switch (lanId)
            {                
                case "DE":
                    break;

                case "EN":
                    break;
            }
            // Text changes come from CommonResources.refreshComponentLanguages over this page and
            // its topLevelControls list. The switch on lanId changes nothing itself.
            CommonResources.refreshComponentLanguages(this, topLevelControls, null);
        }

        /// <summary>
        /// Acts only in the final states TIMEOUT, FAILED and DONE. In any other state the call does
        /// nothing.
        /// </summary>
        public override void refresh()
        {
            if (this.Status == eState.TIMEOUT || this.Status == eState.FAILED || this.Status == eState.DONE)
            {
                StatusTag.StatusTagChange(this);
            }
        }

        public override void WriteButtonEnableVisible(bool visible, bool enabled)
        {
        }
        public void InputEnable(bool enable)
        {
            WriteButtonEnableVisible(true, enable);
        }

        /// <summary>
        /// A timer timeout becomes an S_TIMER1 message. The barker is attached as deviceJob only
        /// when it implements IDeviceJob; otherwise the message goes out without one.
        /// </summary>
        public override void onTimeoutOccored(object barker)
        {
            Msg msg = new Msg(eCommandID.S_TIMER1);

            if (barker != null)
            {
                if (barker is IDeviceJob)
                {
                    msg.deviceJob = (IDeviceJob)barker;
                }
            }
            context.Process(msg, 100);
        }

        /// <summary>
        /// Only a lost connection acts, by pausing. Reconnecting does not resume; Continue has to
        /// be pressed.
        /// </summary>
        public override void OnConnectionStatusChanged(bool connected)
        {
            if (connected == false)
            {
                doPause();
            }
        }

        /// <summary>
        /// Runs when the static OnFinished event fires. Both buttons are disabled because the run
        /// is over. The IsDisposed check skips the Invoke on a page that has already been disposed.
        /// </summary>
        public void OnFinished()
        {
            if (!this.IsDisposed)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    buttonContinue.Enabled = false;
                    buttonPause.Enabled = false;
                    if (wizard != null)
                    {
                        this.wizard.DoGUIChangeEvent(true, true, false, true);
                    }
                }));
            }
        }

        /// <summary>
        /// Sets the static PAUSE flag, which is shared through CommonTemplateProperties rather than
        /// held per page. Then only Continue is enabled, and the wizard gets the same flags as in
        /// OnFinished.
        /// </summary>
        public void doPause()
        {
            this.Invoke(new MethodInvoker(() =>
            {
                CommonTemplateProperties.PAUSE = true;
                buttonContinue.Enabled = true;
                buttonPause.Enabled = false;
                if (wizard != null)
                {
                    this.wizard.DoGUIChangeEvent(true, true, false, true);
                }
            }));
        }

        /// <summary>
        /// Clears PAUSE, puts the context into a new CtrlStateStart regardless of its current
        /// state, and sends START_RETRY. The buttons then return to the running layout from Start.
        /// The wizard call differs from doPause only in its first argument.
        /// </summary>
        public void doContinue()
        {
            this.Invoke(new MethodInvoker(() =>
            {
                CommonTemplateProperties.PAUSE = false;
                Msg msg = new Msg(eCommandID.START_RETRY);
                context.CurrentState = new CtrlStateStart(this);
                context.Process(msg, 100);
                buttonContinue.Enabled = false;
                buttonPause.Enabled = true;
                if (wizard != null)
                {
                    this.wizard.DoGUIChangeEvent(false, true, false, true);
                }
            }));
        }
     
        public void ExportXml(TextWriter tw) 
        {
        }

        public override void SaveData(System.IO.TextWriter tw)  
        {
        }

        /// <summary>
        /// The xml argument is not read. The call only marks the page as imported.
        /// </summary>
        public override void LoadData(string xml)  
        {
            this.IsImported = true;
        }

        #region IUserCtrl-Member
        /// <summary>
        /// Explicit interface members that forward to the base class versions.
        /// </summary>
        void IUserCtrl.onUCtrlPageToWizard(Msg a) { base.onUCtrlPageToWizard(a); }
        string IUserCtrl.FormatToTime(String a) { return base.FormatToTime(a); }
        #endregion

        private void label1_TextChanged(object sender, EventArgs e)
        {
            setPosHorizontalCenter(this, label1);
        }

        /// <summary>
        /// Toggles the global CommonResources.DEBUG_BLOCK_IMCOMING_MSGES flag. The button turns
        /// orange while the flag is set and goes back to the default colour when it is cleared.
        /// </summary>
        private void buttonTest_Click(object sender, EventArgs e)
        {
            if (!CommonResources.DEBUG_BLOCK_IMCOMING_MSGES)
            {
                buttonTest.BackColor = Color.Orange;
                CommonResources.DEBUG_BLOCK_IMCOMING_MSGES = true;
            }
            else
            {
                buttonTest.BackColor = Control.DefaultBackColor;                
                CommonResources.DEBUG_BLOCK_IMCOMING_MSGES = false;
            }
        }

        private void buttonPause_Click(object sender, EventArgs e)
        {
            doPause();
        }

        private void buttonContinue_Click(object sender, EventArgs e)
        {
            doContinue();
        }        

        private void UC_Template2_Working_VisibleChanged(object sender, EventArgs e)
        {
            // Enabled is set back to true every time the page becomes visible.
            if (this.Visible)
            {
                this.Enabled = true;
                // controls stays empty until SymbolsAlignment has run. Each time the page is shown,
                // every step symbol is raised to the top of the z-order.
                if (controls != null)
                {
                    foreach (UserControl ctrl in controls)
                    {
                        ctrl.BringToFront();
                    }
                }
            }
        }

        /// <summary>
        /// Reapplies the CommonResources scroll-bar helper on every visibility change of the grid.
        /// This matches the explicit enabling of the grid's first two child controls in Start.
        /// </summary>
        private void dataGridViewAll_VisibleChanged(object sender, EventArgs e)
        {
            CommonResources.DataGridView_ScrollBarForceEnable((DataGridView)sender);
        }        
    }

}
