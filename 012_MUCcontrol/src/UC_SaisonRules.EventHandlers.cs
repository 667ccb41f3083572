/*
 * Event handlers for a page that edits two keyed collections, rule definitions and action
 * definitions, each shown in its own grid. Add buttons and edit-column clicks open an edit dialog,
 * and its OnOK callback stores the item and redraws the grid. New items get a key made of a fixed
 * prefix plus a two-digit hex index. Remove asks for confirmation, then deletes entries marked new
 * outright and only flags the others ToBeRemoved. Grid rows find their entry by matching column 0
 * against each entry's index, and one lazily created RuleSets window shares the page's lists.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.PowerPacks;

using CommonData;

#endregion

namespace MUCcontrol
{
	public partial class UC_SaisonRules : UCtrlPage
	{
        #region Button Handler
        #region General
        private void label1_TextChanged(object sender, EventArgs e)
        {
            // Re-centres the heading horizontally within this control whenever its text changes,
            // so a longer or shorter caption stays centred.
            setPosHorizontalCenter(this, label1);
        }
        #endregion
        #region Regelsatz
        
        private void buttonAddRule_Click(object sender, EventArgs e)
        {
            // A dialog without a preset RuleDefinition means a new entry; the shared OnOK handler
            // tells new from edited by whether the object is already in the list.
            EditRuleDefinition addForm = new EditRuleDefinition();
            addForm.MUC_ref = MUC_ref;
            addForm.OnOK += new EditRuleDefinition.OnOKDelegate(this.addEdit_RuleDefinition_OnOK);
            addForm.ShowDialog();
        }

        private void buttonRemoveRule_Click(object sender, EventArgs e)
        {
            DialogResult dlgRslt;

            // Nothing changes unless the user confirms with OK; Cancel leaves the list and the
            // grid untouched.
            dlgRslt = MessageBox.Show(messageBox_Info, messageBox_Title, MessageBoxButtons.OKCancel);
            if (dlgRslt == System.Windows.Forms.DialogResult.OK)
            {
                InputEnable(true);
                try
                {
                    if (dataGridViewRuleDefinitions.SelectedRows.Count > 0)
                    {
                        // Column 0 of the grid holds the entry's index, not the dictionary key, so
                        // the entry is found by scanning the values for a matching index.
                        int Id = Convert.ToInt32(dataGridViewRuleDefinitions.SelectedRows[0].Cells[0].Value);
                        if (Id >= 0)
                        {
                            // The loop runs over a copy of the values so that removing an entry
                            // inside it does not disturb the enumeration; the break right after
                            // handles the single match.
                            foreach (RuleDefinition entry in new List<RuleDefinition>(ListOfRuleDefinitions.Values))
                            {
                                if (entry.index == Id)
                                {
                                    // An entry that was never saved is simply dropped, while a
                                    // saved one is kept and flagged ToBeRemoved, so later
                                    // processing still knows to delete it.
                                    if (entry.Status.IsNew == true)
                                    {
                                        ListOfRuleDefinitions.Remove(entry.Obis_Id);
                                    }
                                    else
                                    {
                                        entry.Status.ToBeRemoved = true;
                                    }
                                    // The grid is rebuilt in both cases so the removed or flagged
                                    // row shows its new state at once.
                                    fillRuleDefs(entry);
                                    break;
                                }
                            }
                        }
                    }
                }
                catch { }
            }
        }

        private void addEdit_RuleDefinition_OnOK(EditRuleDefinition caller)
        {
            // Handles OK from both the add and the edit path. An object already stored as a value
            // is an edited existing entry and only needs a redraw.
            if (caller != null && caller.RuleDefinition != null)
            {
                if (!ListOfRuleDefinitions.ContainsValue(caller.RuleDefinition))
                {
                    //suche neues index mit neuem NN-Type
                    int new_id = ListOfRuleDefinitions.getNextFreeNN("0x8181C7A035");

                    if (new_id >= 0)
                    {
                        caller.RuleDefinition.index = new_id;
                        // The key is the prefix followed by the index in two uppercase hex digits;
                        // for example, index 10 gives the prefix followed by "0A".
                        caller.RuleDefinition.Obis_Id = "0x8181C7A035" + caller.RuleDefinition.index.ToString("X2");

                        EditStatus Status = null;
                        RuleDefinition  temp;
                        // If an entry already sits under the computed key, its status is captured
                        // before that entry is replaced.
                        if (ListOfRuleDefinitions.TryGetValue(caller.RuleDefinition.Obis_Id, out temp))
                            Status = temp.Status;

                        if (ListOfRuleDefinitions.Remove(caller.RuleDefinition.Obis_Id))
                        {
                            // Replacing an existing entry keeps its IsNew flag and marks the item
                            // Edited. When nothing was replaced, the item counts as new.
                            caller.RuleDefinition.Status.IsNew = Status == null ? false : Status.IsNew;
                            caller.RuleDefinition.Status.Edited = true;
                        }
                        else
                            caller.RuleDefinition.Status.IsNew = true;

                        // Clears ToBeRemoved so an item flagged earlier becomes active again once
                        // it is stored.
                        caller.RuleDefinition.Status.ToBeRemoved = false;
                        ListOfRuleDefinitions.Add(caller.RuleDefinition.Obis_Id, caller.RuleDefinition);
                    }
                }
                fillRuleDefs(caller.RuleDefinition);
            }
        }

        /// <summary>
        /// Ruledefinition Zeile wurde angeklickt
        /// </summary>
        private void dataGridViewRuleDefinitions_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Reacts only to clicks on real rows (RowIndex is -1 for the header) in the edit
            // column; clicks in other cells do nothing here.
            if(e.RowIndex >= 0 && e.ColumnIndex == dataGridViewRuleDefinitions.Columns["ColumnRuleDefEdit"].Index)
            {
                 //Ziel-Spalte und-zeile
                int columnIndex = dataGridViewRuleDefinitions.CurrentCell.ColumnIndex;
                // The row is taken from CurrentCell, which by this point is the clicked cell, and
                // its column 0 index is used to find the entry.
                int rowIndex = dataGridViewRuleDefinitions.CurrentCell.RowIndex;

                int Id = Convert.ToInt32(dataGridViewRuleDefinitions.Rows[rowIndex].Cells[0].Value);
                if (Id >= 0)
                {
                    foreach (RuleDefinition entry in new List<RuleDefinition>(ListOfRuleDefinitions.Values))
                    {
                        if (entry.index == Id)
                        {
                            EditRuleDefinition addForm = new EditRuleDefinition();
                            addForm.MUC_ref = MUC_ref;
                            // Passing the stored object makes the dialog edit it in place, so the
                            // OnOK handler finds it already in the list and only redraws.
                            addForm.RuleDefinition = entry;
                            addForm.OnOK += new EditRuleDefinition.OnOKDelegate(this.addEdit_RuleDefinition_OnOK);
                            addForm.ShowDialog();
                            break;
                        }
                    }
                }
            }
        }

        private void dataGridViewRuleDefinitions_MouseDown(object sender, MouseEventArgs e)
        {
            bool columnHit = false;
            DataGridView.HitTestInfo hit;
            DataGridView dataGridView = this.dataGridViewRuleDefinitions;

            // Left and right clicks on a cell select the whole row first, so a right click also
            // chooses the row that Remove will act on.
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
            {
                hit = dataGridView.HitTest(e.X, e.Y);
                if (hit.Type == DataGridViewHitTestType.Cell)
                {
                    dataGridView.Rows[hit.RowIndex].Selected = true;
                    if (dataGridView.SelectedRows != null && dataGridView.SelectedRows.Count > 0)
                    {
                        // Column 1 is only checked to confirm the clicked row has a cell there;
                        // its value is not used.
                        DataGridViewCell selectedCell = dataGridView.Rows[hit.RowIndex].Cells[1];
                        if (selectedCell != null)
                        {
                            columnHit = true;
                        }
                    }
                }
            }

            // The Remove button stays enabled while any row is selected, even if this click landed
            // outside the cells.
            if (columnHit == true || (dataGridView.SelectedRows != null && dataGridView.SelectedRows.Count > 0))
            {
                buttonRemoveRule.Enabled = true;
            }
            else
            {
                buttonRemoveRule.Enabled = false;
            }
        }

        private void dataGridViewRuleDefinitions_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                DataGridView dataGridView = this.dataGridViewRuleDefinitions;
                // The field is reset first, so if no row is selected or no entry matches, nothing
                // stays selected.
                selectedRuleDefinition = null;

                if (dataGridView.SelectedRows.Count > 0)
                {
                    int Id = Convert.ToInt32(dataGridView.SelectedRows[0].Cells[0].Value);
                    if (Id >= 0)
                    {
                        foreach (RuleDefinition entry in new List<RuleDefinition>(ListOfRuleDefinitions.Values))
                        {
                            if (entry.index == Id)
                            {
                                selectedRuleDefinition = entry;
                                break;
                            }
                        }
                    }
                }

                // Remove is enabled only when the selected row resolves to a stored entry, which
                // keeps the button in step with selectedRuleDefinition.
                if (selectedRuleDefinition == null)
                {
                    buttonRemoveRule.Enabled = false;
                }
                else
                {
                    buttonRemoveRule.Enabled = true;
                }
            }
            catch { }
        }
        #endregion
        #region ActionListe
        private void buttonAddActionList_Click(object sender, EventArgs e)
        {
            // Mirrors the rule-definition add path: a dialog with no preset ActionProperty yields
            // a new entry through the shared OnOK handler.
            EditActionDefinition addForm = new EditActionDefinition();
            addForm.OnOK += new EditActionDefinition.OnOKDelegate(this.addEdit_ActionDefinition_OnOK);
            addForm.ShowDialog();
        }
        private void buttonRemoveActionList_Click(object sender, EventArgs e)
        {
            DialogResult dlgRslt;

            // Same confirmation and removal logic as for rule definitions: new entries are deleted
            // and saved ones are flagged ToBeRemoved.
            dlgRslt = MessageBox.Show(messageBox_Info, messageBox_Title, MessageBoxButtons.OKCancel);
            if (dlgRslt == System.Windows.Forms.DialogResult.OK)
            {
                InputEnable(true);
                try
                {
                    if (dataGridViewActionDefinitions.SelectedRows.Count > 0)
                    {
                        int Id = Convert.ToInt32(dataGridViewActionDefinitions.SelectedRows[0].Cells[0].Value);
                        if (Id >= 0)
                        {
                            // A copy of the values is iterated so that removing an entry inside
                            // the loop is allowed.
                            foreach (ActionProperty entry in new List<ActionProperty>(ListOfActions.Values))
                            {
                                if (entry.index == Id)
                                {
                                    if(entry.Status.IsNew == true)
                                    {
                                        ListOfActions.Remove(entry.Obis_Id);
                                    }
                                    else
                                    {
                                        entry.Status.ToBeRemoved = true;
                                    }
                                    fillActionDefs(entry);
                                    break;
                                }
                            }
                        }
                    }
                }
                catch { }
            }
        }

        private void addEdit_ActionDefinition_OnOK(EditActionDefinition caller)
        {
            // An ActionProperty already stored as a value counts as an edit, so it skips re-keying
            // and the grid is just redrawn.
            if (caller != null && caller.ActionProperty != null)
            {
                if (!ListOfActions.ContainsValue(caller.ActionProperty))
                {
                    //suche neues index mit neuem NN-Type
                    int new_id = ListOfActions.getNextFreeNN("0x8181C7A015");

                    if (new_id >= 0)
                    {
                        caller.ActionProperty.index = new_id;
                        // Action keys use their own prefix plus the two-digit uppercase hex index,
                        // keeping them apart from rule-definition keys.
                        caller.ActionProperty.Obis_Id = "0x8181C7A015" + caller.ActionProperty.index.ToString("X2");

                        EditStatus Status = null;
                        ActionProperty temp;
                        if (ListOfActions.TryGetValue(caller.ActionProperty.Obis_Id, out temp))
                            Status = temp.Status;

                        if (ListOfActions.Remove(caller.ActionProperty.Obis_Id))
                        {
                            // An entry replaced under the same key passes on its IsNew flag and is
                            // marked Edited; otherwise the item is new.
                            caller.ActionProperty.Status.IsNew = Status == null ? false : Status.IsNew;
                            caller.ActionProperty.Status.Edited = true;
                        }
                        else
                            caller.ActionProperty.Status.IsNew = true;

                        caller.ActionProperty.Status.ToBeRemoved = false;
                        ListOfActions.Add(caller.ActionProperty.Obis_Id, caller.ActionProperty);
                    }
                }
                fillActionDefs(caller.ActionProperty);
            }
        }

        /// <summary>
        /// Actiondefinition Zeile wurde angeklickt
        /// </summary>
        private void dataGridViewActionDefinitions_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Opens the editor only for clicks on data rows in the action edit column.
            if(e.RowIndex >= 0 && e.ColumnIndex == dataGridViewActionDefinitions.Columns["ColumnActionEdit"].Index)
            {
                 //Ziel-Spalte und-zeile
                int columnIndex = dataGridViewActionDefinitions.CurrentCell.ColumnIndex;
                int rowIndex = dataGridViewActionDefinitions.CurrentCell.RowIndex;

                int Id = Convert.ToInt32(dataGridViewActionDefinitions.Rows[rowIndex].Cells[0].Value);
                if (Id >= 0)
                {
                    foreach (ActionProperty entry in new List<ActionProperty>(ListOfActions.Values))
                    {
                        if (entry.index == Id)
                        {
                            EditActionDefinition addForm = new EditActionDefinition();
                            // The dialog receives the stored object itself, so confirming edits it
                            // in place.
                            addForm.ActionProperty = entry;
                            addForm.OnOK += new EditActionDefinition.OnOKDelegate(this.addEdit_ActionDefinition_OnOK);
                            addForm.ShowDialog();
                            break;
                        }
                    }
                }
            }
        }

        private void dataGridViewActionDefinitions_MouseDown(object sender, MouseEventArgs e)
        {
            bool columnHit = false;
            DataGridView.HitTestInfo hit;
            DataGridView dataGridView = this.dataGridViewActionDefinitions;

            // Clicking a cell with either mouse button selects its row before the Remove button
            // state is worked out.
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
            {
                hit = dataGridView.HitTest(e.X, e.Y);
                if (hit.Type == DataGridViewHitTestType.Cell)
                {
                    dataGridView.Rows[hit.RowIndex].Selected = true;
                    if (dataGridView.SelectedRows != null && dataGridView.SelectedRows.Count > 0)
                    {
                        DataGridViewCell selectedCell = dataGridView.Rows[hit.RowIndex].Cells[1];
                        if (selectedCell != null)
                        {
                            columnHit = true;
                        }
                    }
                }
            }

            // Remove stays enabled while any action row is selected.
            if (columnHit == true || (dataGridView.SelectedRows != null && dataGridView.SelectedRows.Count > 0))
            {
                buttonRemoveAction.Enabled = true;
            }
            else
            {
                buttonRemoveAction.Enabled = false;
            }
        }

        private void dataGridViewActionDefinitions_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                DataGridView dataGridView = this.dataGridViewActionDefinitions;
                // Cleared first so a failed lookup leaves no action selected and Remove disabled.
                selectedActionProperty = null;

                if (dataGridView.SelectedRows.Count > 0)
                {
                    int Id = Convert.ToInt32(dataGridView.SelectedRows[0].Cells[0].Value);
                    if (Id >= 0)
                    {
                        foreach (ActionProperty entry in new List<ActionProperty>(ListOfActions.Values))
                        {
                            if (entry.index == Id)
                            {
                                selectedActionProperty = entry;
                                break;
                            }
                        }
                    }
                }

                if (selectedActionProperty == null)
                {
                    buttonRemoveAction.Enabled = false;
                }
                else
                {
                    buttonRemoveAction.Enabled = true;
                }
            }
            catch { }
        }
        #endregion
        #region Regelsätze
        private void buttonRulesets_Click(object sender, EventArgs e)
        {
            // Only one RuleSets window exists at a time. It is created on first use, and later
            // clicks just show it again.
            if (ruleSets == null)
            {
                ruleSets = new RuleSets();
                ruleSets.Parent = this;
                // The window gets the page's own rule set, rule definition and action lists rather
                // than separate data.
                ruleSets.ListOfRulesSets = ListOfRules;
                ruleSets.ruleDefineList = ListOfRuleDefinitions;
                ruleSets.actionDefineList = ListOfActions;
                // Watching Disposed lets the page drop its reference once the window closes, so
                // the next click builds a fresh one.
                ruleSets.Disposed += ruleSets_Disposed;
            }
            ruleSets.Show();
        }

        void ruleSets_Disposed(object sender, EventArgs e)
        {
            // Clearing the field makes buttonRulesets_Click create a new window next time, instead
            // of using a disposed one.
            ruleSets = null;
        }

        private void OnDisposed(object sender, EventArgs e)
        {
            try
            {
                if (ruleSets != null)
                {
                    // Closes a still-open RuleSets window; any exception from Close is swallowed.
                    ruleSets.Close();
                }
            }
            catch { }
        }
        #endregion
        #endregion
        #region Key Events
        private void dataGridViewRuleDefinitions_KeyDown(object sender, KeyEventArgs e)
        {
            // Key presses in either grid go through the page's common key-forwarding routine.
            onForwardingKeyEvents(sender, e);
        }

        private void dataGridViewActionDefinitions_KeyDown(object sender, KeyEventArgs e)
        {
            onForwardingKeyEvents(sender, e);
        }

        private void dataGridViewRuleDefinitions_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // Both cell values are compared as strings through CommonResources.CompareObjects.
            // Setting Handled replaces the grid's default comparison.
            e.SortResult = CommonResources.CompareObjects(e.CellValue1.ToString(), e.CellValue2.ToString());
            e.Handled = true;
        }

        private void dataGridViewActionDefinitions_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            e.SortResult = CommonResources.CompareObjects(e.CellValue1.ToString(), e.CellValue2.ToString());
            e.Handled = true;
        }
        #endregion
        #region Scrollbar Events
        private void dataGridViewRuleDefinitions_VisibleChanged(object sender, EventArgs e)
        {
            // Re-applies the forced scrollbar each time the grid's visibility changes.
            CommonResources.DataGridView_ScrollBarForceEnable((DataGridView)sender);
        }
        private void dataGridViewActionDefinitions_VisibleChanged(object sender, EventArgs e)
        {
            CommonResources.DataGridView_ScrollBarForceEnable((DataGridView)sender);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not during
            // finalization, and the base class always runs afterwards.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
