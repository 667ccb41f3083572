/*
 * Base user control for a menu made of a TreeView of function collections and a ListView of
 * function items. Subclasses supply the controls and the hierarchy through the virtual getTree,
 * getListView and getMenuTopNode; here these return null, which turns every helper into a no-op.
 * Lookups walk MenuTopNode, then MenuNode, then the node's items resolved through
 * ListOfFunctions_Ref, which must be set before item lookups or license checks run.
 * selectListViewItem makes a programmatic selection, and checkSelectedIndexChanged validates
 * selections, reverts disabled ones and remembers the last valid item. The language ID and the
 * item-selected event are static and shared by all instances.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Security.Principal;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using CommonData;

namespace MUCcontrol
{    
    public class UCtrlTreeView : UserControl
    {
        public delegate void OnTreeListviewItemSelectedDelegate();
        /// <summary>
        /// Static, so every subscriber hears it no matter which instance raised it through
        /// treeListviewItemSelected.
        /// </summary>
        public static event OnTreeListviewItemSelectedDelegate onTreeListviewItemSelected;

        public bool Initialized = false;
        /// <summary>
        /// Last tag and item pair seen by selectedItemChanged; both stay null until the first call.
        /// </summary>
        private string currentSelectedTag = null;
        private string currentSelectedItem = null;
        public MUCcontrol.Wizard SelectedWizard = null;

        // gloabal reference
        public MUCcontrol.ItemList ListOfFunctions_Ref;

        /// <summary>
        /// Static, so one language switch applies to all instances; each constructor subscribes
        /// switchToLanguage to the global language event.
        /// </summary>
        public static string CurrentLanguageID = "DE";

        public UCtrlTreeView()
        {
            currentSelectedTag = null;
            currentSelectedItem = null;
            CommonData.Languages.onSwitchGlobalLanguageDelegate += new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
        }

        ~UCtrlTreeView()
        {
            // Removing a handler that is not subscribed, for example after Dispose already did so,
            // has no effect.
            CommonData.Languages.onSwitchGlobalLanguageDelegate -= new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
        }

        protected override void Dispose(bool disposing)
        {
            // A new delegate still removes the one added in the constructor, because delegates
            // compare equal by target and method.
            CommonData.Languages.onSwitchGlobalLanguageDelegate -= new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
            base.Dispose(disposing);
        }

        // returns true if an item has been selected and it is a different one than the last selection
        public bool selectedItemChanged(string cSelectedTag, string cSelectedItem)
        {
            // With no stored pair the call always reports a change. Example: stored (A,x); call
            // (A,y) stores (A,y) and returns true; call (A,y) again returns false. Passing null
            // for either value stores it, so the next call reports true again.
            if((currentSelectedTag != null) && (currentSelectedItem != null))
            {
                if(( currentSelectedTag != cSelectedTag ) || ( currentSelectedItem != cSelectedItem ))
                {
                    currentSelectedTag = cSelectedTag;
                    currentSelectedItem = cSelectedItem;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                currentSelectedTag = cSelectedTag;
                currentSelectedItem = cSelectedItem;
                return true;
            }
        }

        /// <summary>
        /// Subclasses return the menu hierarchy; every caller in this class passes forceRebuild as
        /// false.
        /// </summary>
        public virtual MenuTopNode[] getMenuTopNode(bool forceRebuild)
        {
            return null;
        }

        public virtual ListView getListView()
        {
            return null;
        }

        public virtual TreeView getTree()
        {
            return null;
        }

        public void switchToLanguage(string lanId)
        {
            CurrentLanguageID = lanId;
        }

        public void ExpandNode(int n)
        {
            try
            {
                TreeView TV = getTree();
                if (TV != null)
                {
                    // The Count > n test bounds n from above; a negative n makes the indexer
                    // throw, and the catch swallows that.
                    if ((TV.Nodes.Count > 0) && (TV.Nodes.Count > n))
                    {
                        TV.Nodes[n].Expand();
                    }
                }
            }
            catch
            {
                // block
            }
        }
              
        public void ExpandNodes()
        {
            try
            {
                TreeView TV = getTree();
                if (TV != null)
                {
                    // Only root nodes are expanded; their children keep their own state.
                    for( int i=0; i< TV.Nodes.Count; i++)
                    {
                        TV.Nodes[i].Expand();
                    }
                }
            }
            catch
            {
                // block
            }
        }

        public void clearTreeviewItems()
        {
            TreeView TV = getTree();
            if (TV != null)
            {
                TV.Nodes.Clear();
            }
        }

        public void clearSelectedTreeview()
        {
            TreeView TV = getTree();
            if (TV != null)
            {
                TV.SelectedNode = null;
                // Also forgets the remembered list item, so checkSelectedIndexChanged has no
                // earlier selection to restore. This happens only when a tree exists.
                LastSelectedListViewItem = null;
            }
        }

        public void clearListviewItems()
        {
            ListView LV = getListView();
            if (LV != null)
            {
                LV.Items.Clear();
                LV.Refresh();
            }
        }

        public void clearSelectedListview()
        {
            ListView LV = getListView();
            if (LV != null)
            {
                LV.SelectedItems.Clear();
                LV.Refresh();
            }
        }
        

        public void treeListviewItemSelected()
        {
            if(onTreeListviewItemSelected != null)
            {
                onTreeListviewItemSelected();
            }
        }

        public ListViewItem LastSelectedListViewItem = null;

        /// <summary>
        /// checkSelectedIndexChanged detaches and reattaches this handler on a ListViewDerived.
        /// Removal matches even when a subclass overrides it, since the delegate binds the same
        /// virtual method on the same target.
        /// </summary>
        public virtual void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        public bool selectListViewItem(string functionItemId, bool wzdImmediatelyExecuteAction)
        {
            try
            {
                MenuTopNode mtopNode;
                MenuNode menuNode;
                FunctionItem fi;

                ListViewItem lsvItem = getListViewItem(functionItemId, out mtopNode, out menuNode, out fi);

                // An item found in the function list but without a ListViewItem yet (THISITEM
                // null) still reports its menu node. That node is selected through selectMenuNode,
                // and then the lookup runs again.
                if ((lsvItem == null) && (menuNode != null))
                {
                    if (menuNode.Tag != null)
                    {
                        selectMenuNode(menuNode.Name, menuNode.Tag);

                        lsvItem = getListViewItem(functionItemId, out mtopNode, out menuNode, out fi);
                    }
                }

                if (lsvItem != null)
                {
                    if (lsvItem is ListViewItemDerived)
                    {
                        TreeView TV = getTree();
                        if (TV != null)
                        {
                            if(menuNode != null)
                            {
                                if(menuNode.THISNODE != null)
                                {
                                    // The owning collection's tree node is selected before the
                                    // item itself.
                                    TV.SelectedNode = menuNode.THISNODE;
                                }
                            }
                        }

                        // Looked up again after the tree selection, so the item used is the one
                        // current at that point.
                        lsvItem = getListViewItem(functionItemId);

                        // SelectedbyWizard marks the selection as programmatic, so
                        // checkSelectedIndexChanged keeps it even when the item is not focused.
                        // That method clears the flag again.
                        if (lsvItem != null)
                        {
                            ((ListViewItemDerived)lsvItem).SelectedbyWizard = true;

                            ((ListViewItemDerived)lsvItem).WzdImmediatelyExecuteAction = wzdImmediatelyExecuteAction;

                            lsvItem.Focused = true;
                            lsvItem.Selected = true;
                            ListView LV = getListView();
                            if (LV != null)
                            {
                                LV.FocusedItem = lsvItem;
                                LV.Select();

                                // True only when the item and a list view both exist; any
                                // exception along the way gives false.
                                return true;
                            }
                        }


                    }
                }
            }
            catch
            {
                // block
            }

            return false;
        }

        /// <summary>
        /// selectListViewItem calls this with a menu node's Name and Tag; it does nothing here.
        /// </summary>
        public virtual void selectMenuNode(string nodeName, string nodeTagId)
        {
            
        }

        public TreeNode getTreeNode(string functionCollectionId)
        {
            // Matches only second-level MenuNode names, so top nodes themselves are never
            // returned. The first match wins; with no match, or a null ID or hierarchy, the result
            // is null.
            MenuTopNode[] hireachie = getMenuTopNode(false);
            try
            {
                if ((hireachie != null) && (functionCollectionId != null))
                {
                    foreach (MenuTopNode menuTopNode in hireachie)
                    {
                        if (menuTopNode.SubNodes != null)
                        {
                            foreach (MenuNode menuNode in menuTopNode.SubNodes)
                            {
                                if (menuNode.Name == functionCollectionId)
                                {
                                    return menuNode.THISNODE;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // block
            }

            return null;
        }

        public ListViewItem getListViewItem(string functionItemId)
        {
            // Discards the three out values and returns only the item.
            return getListViewItem(functionItemId, out _, out _, out _);
        }
        
        public ListViewItem getListViewItem(string functionItemId, out MenuTopNode menuTopNode, out MenuNode menuNode, out FunctionItem functionItem)
        {
            // Search order is top nodes, then their sub nodes that have a tree node, then that
            // collection's items. The first item whose Name matches wins and fills all three outs.
            // On no match, or on an exception such as a null ListOfFunctions_Ref, the outs stay
            // null and the result is null.
            MenuTopNode[] hireachie = getMenuTopNode(false);
            menuNode = null;
            menuTopNode = null;
            functionItem = null;
            try
            {
                if ((hireachie != null) && (functionItemId != null))
                {
                    foreach (MenuTopNode menuTopNodet in hireachie)
                    {
                        if (menuTopNodet.SubNodes != null)
                        {
                            foreach (MenuNode menuNodet in menuTopNodet.SubNodes)
                            {
                                if (menuNodet.THISNODE != null)
                                {
                                    FunctionCollection fCollection = ListOfFunctions_Ref.GetFunctionCollection(menuNodet.Name);

                                    if (fCollection != null)
                                    {
                                        foreach (FunctionItem fItem in fCollection.FC)
                                        {
                                            if (fItem.Name == functionItemId)
                                            {
                                                menuTopNode = menuTopNodet;
                                                menuNode = menuNodet;
                                                functionItem = fItem;

                                                return fItem.THISITEM;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // block
            }

            return null;
        }

        public void checkNodesLic()
        {
            MenuTopNode[] hireachie = getMenuTopNode(false);
            try
            {
                if (hireachie != null)
                {
                    foreach (MenuTopNode menuTopNode in hireachie)
                    {
                        if (menuTopNode.SubNodes != null)
                        {
                            foreach (MenuNode menuNode in menuTopNode.SubNodes)
                            {
                                if ((menuNode.THISNODE != null) && (menuNode.THISNODE != null))
                                {
                                    if (menuNode.THISNODE is TreeNodeDerived)
                                    {
                                        TreeNodeDerived TND = (TreeNodeDerived)menuNode.THISNODE;

                                        // With no known license level, a node is enabled. A node
                                        // whose LicenseLevels contain the current level is
                                        // enabled. Otherwise the fallbacks below are tried in
                                        // order.
                                        if (ToolLicense.CurrentLicenseLevel.HasValue)
                                        {
                                            if (menuNode.LicenseLevels.Contains(ToolLicense.CurrentLicenseLevel.Value))
                                            {
                                                TND.Enabled = true;
                                            }
                                            else
                                            {
                                                // Configuration-type nodes stay enabled without the
                                                // license level when DEV_AUTH_IS_RENVOVEL is set.
                                                if((CommonData.CommonResources.DEV_AUTH_IS_RENVOVEL) && (menuNode.UsingType == MenuNode.eUsingType.USE_TYPE_MUC))
                                                {
                                                    TND.Enabled = true;
                                                }
                                                else if (menuNode.UsingType == MenuNode.eUsingType.USE_TYPE_BOTH)
                                                {
                                                    TND.Enabled = true;

                                                    // A both-use node starts enabled and is disabled
                                                    // when its collection exists and no item reports
                                                    // Enabled(). An empty collection counts too:
                                                    // hideTree stays true and the node is disabled. A
                                                    // collection that is not found leaves the node
                                                    // enabled.
                                                    FunctionCollection fCollection = ListOfFunctions_Ref.GetFunctionCollection(menuNode.Name);

                                                    if (fCollection != null)
                                                    {
                                                        bool hideTree = true;
                                                        foreach (FunctionItem fItem in fCollection.FC)
                                                        {
                                                            if (fItem.Enabled())
                                                            {
                                                                hideTree = false;
                                                                break;
                                                            }
                                                        }

                                                        if (hideTree == true)
                                                        {
                                                            TND.Enabled = false;
                                                        }
                                                    }
                                                }
                                                else if ((!CommonResources.Device_Connected) && (CommonResources.CurrentConnectionSource == eConnectionSource.OFFLINE))
                                                {
                                                    // Without the license level, the remaining node
                                                    // types stay usable only offline with no device
                                                    // connected.
                                                    TND.Enabled = true;
                                                }
                                                else
                                                {
                                                    TND.Enabled = false;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            TND.Enabled = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // block
            }
        }

        // returns true if the list view selection is valid; disabled items are deselected again
        public bool checkSelectedIndexChanged(TreeView tv, ListView lv)
        {
            bool selectionValid = false;
            try
            {
                if (lv.SelectedIndices.Count > 0)
                {
                    if ((lv != null) && (lv.FocusedItem != null))
                    {
                        // Raises the static item-selected event as soon as something is focused,
                        // before validity is decided.
                        treeListviewItemSelected();
                    }

                    // A tagged tree selection or any selected list item makes the selection
                    // provisionally valid; the derived-list checks below can revoke it.
                    if ((tv != null) && (tv.SelectedNode != null) && (tv.SelectedNode.Tag != null))
                    {
                        selectionValid = true;
                    }

                    if ((lv != null) && (lv.SelectedItems != null) && (lv.SelectedItems.Count > 0))
                    {
                        selectionValid = true;
                    }

                    if (lv is ListViewDerived)
                    {
                        ListViewDerived LVD = (ListViewDerived)lv;

                        ListViewItemDerived selectedItem = null;
                        if ((LVD.SelectedItems != null) && (LVD.SelectedItems.Count > 0))
                        {
                            selectedItem = (ListViewItemDerived)LVD.SelectedItems[0];
                        }

                        if ((selectedItem != null) && (!selectedItem.Enabled))
                        {
                            // The handler is detached while the selection is rewritten, so these
                            // changes do not re-enter listView_SelectedIndexChanged. It is
                            // reattached afterwards even if the loop throws, because the inner
                            // catch swallows the exception.
                            LVD.SelectedIndexChanged -= new EventHandler(listView_SelectedIndexChanged);
                            try
                            {
                                foreach (ListViewItem item in LVD.Items)
                                {
                                    // Only the item named like LastSelectedListViewItem, and
                                    // different from the disabled one, can end up selected, and
                                    // only if that same object is still in the list; every other
                                    // item is deselected. Example: last is A, the user picks
                                    // disabled B, A is currently unselected, so A becomes selected
                                    // and focused and B is cleared.
                                    if ((LastSelectedListViewItem != null) && (LastSelectedListViewItem.Name != selectedItem.Name) && (LastSelectedListViewItem.Name == item.Name))
                                    {
                                        if (LVD.Items.Contains(LastSelectedListViewItem))
                                        {
                                            item.Selected = !LastSelectedListViewItem.Selected;
                                            LVD.FocusedItem = item;
                                        }
                                        else
                                        {
                                            item.Selected = false;
                                        }
                                    }
                                    else
                                    {
                                        item.Selected = false;
                                    }
                                }

                                lv.Select();

                                if ((LastSelectedListViewItem != null) && (LastSelectedListViewItem.Name == selectedItem.Name))
                                {
                                    // When the disabled item is the remembered one, focus is
                                    // cleared so nothing stays focused on it.
                                    LVD.FocusedItem = null;
                                }

                                LVD.Refresh();
                            }
                            catch
                            {
                                // block
                            }
                            LVD.SelectedIndexChanged += new EventHandler(listView_SelectedIndexChanged);

                            selectionValid = false;
                        }

                        // A selection that is neither focused nor made by selectListViewItem is
                        // undone and reported invalid.
                        if ((!selectedItem.Focused) && (!selectedItem.SelectedbyWizard))
                        {
                            if (selectedItem.Selected)
                            {
                                selectedItem.Selected = false;
                            }
                            selectionValid = false;
                        }

                        // The programmatic flag is one-shot and is cleared after each check.
                        selectedItem.SelectedbyWizard = false;
                    }

                    if (selectionValid)
                    {
                        // Only valid selections are remembered, so a rejected choice can roll back
                        // to the last accepted one.
                        LastSelectedListViewItem = lv.Items[lv.SelectedIndices[0]];
                    }
                }
            }
            catch
            {
                // block
            }

            return selectionValid;
        }

        public virtual bool removeWizard(Wizard wz)
        {
            // The default reports that nothing was removed.
            return false;
        }

        /// <summary>
        /// Does nothing by default; subclasses with state to persist override it together with
        /// LoadData.
        /// </summary>
        public virtual void SaveData(TextWriter tw)
        {

        }

        public virtual void LoadData(string xml)
        {

        }
    }
}
