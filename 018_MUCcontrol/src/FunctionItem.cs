using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using MUCcontrol;
using System.Windows.Forms;
using System.Drawing;
using dntlic;
using CommonData;

namespace MUCcontrol
{
    public class FunctionItem
    {
        public static string CurrentLanguageID = CommonData.CommonResources.CurrentLanguageID;

        public class LanguageItem
        {
            public LanguageItem()
            {
            }

            public string text;
        }

        public enum eUsingType
        {
            USE_TYPE_MUC,
            USE_TYPE_METER,
            // a meter item that FormMSCfg.CreateStdListOfFunctions marks this way (METERLISTEDL)
            ProjectForbiddenAndDialog
        }

        public bool ForceEnabled; //Forces that object will be always enabled
        public bool OfflineAllowedByNoLic; //grants Function Item offline access without license
        public eUsingType UsingType;
        public string Name;
        public string RootName;
        public string MUCVersionAllowed;

        public List<Licence.Level> LicenseLevels = new List<Licence.Level>();
        public int imageIndex;

        public Dictionary<string, LanguageItem> LanguageList;
        public ListViewItemDerived THISITEM;

        //Plugin Support:
        public string WizardName;

        #region adders
        public void AddLicenseLevels(params Licence.Level[] eLLevels)
        {
            if (eLLevels != null)
                foreach (Licence.Level l in eLLevels)
                    if (!LicenseLevels.Contains(l))
                        LicenseLevels.Add(l);
        }
        #endregion adders

        /// <summary>
        /// The rules are checked in order and the first match enables the item. When no licence
        /// level is set at all, every item is enabled. For example, a level missing from
        /// LicenseLevels still passes while no device is connected and the connection source is
        /// NONE.
        /// </summary>
        public bool Enabled()
        {
            if (CommonData.ToolLicense.CurrentLicenseLevel != null)
            {
                if (LicenseLevels.Contains((Licence.Level)CommonData.ToolLicense.CurrentLicenseLevel))
                    return true;

                // When DEV_AUTH_IS_RENVOVEL is set, all MUC-type items are enabled regardless of
                // licence. METER items still need the other rules.
                if (CommonData.CommonResources.DEV_AUTH_IS_RENVOVEL && UsingType == eUsingType.USE_TYPE_MUC)
                    return true;

                if (!CommonData.CommonResources.Device_Connected && OfflineAllowedByNoLic)
                    return true;

                if (!CommonData.CommonResources.Device_Connected && CommonData.CommonResources.CurrentConnectionSource == eConnectionSource.UNKNOWN)
                    return true;

                if (ForceEnabled)
                    return true;

                return false;
            }

            return true;
        }

        #region clearMethods
        public void ClearLicenseLevels()
        {
            LicenseLevels.Clear();
        }
        #endregion clearMethods

        #region constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public FunctionItem()
        {
            Name = null;
            imageIndex = 0;

            //Plugin Support:
            WizardName = "";
            THISITEM = null;

            LanguageList = new Dictionary<string, LanguageItem>();

            // Removing before adding keeps the handler from being registered twice. The static
            // event holds a reference to this instance, which keeps it reachable; the finalizer's
            // unsubscribe therefore does not run while the subscription exists.
            Languages.onSwitchGlobalLanguageDelegate -= switchToLanguage;
            Languages.onSwitchGlobalLanguageDelegate += switchToLanguage;
        }


        /// <summary>
        /// Destruct
        /// </summary>
        ~FunctionItem()
        {
            Languages.onSwitchGlobalLanguageDelegate -= switchToLanguage;
        }
        #endregion constructors

        #region methods languages
        /// <summary>
        /// Add info for specific language
        /// </summary>
        /// <param name="lanId"></param>
        /// <param name="text"></param>
        public void addInfo(string lanId, string text)
        {
            // Remove, then Add, replaces any earlier text for the language instead of throwing on
            // a duplicate key.
            LanguageList.Remove(lanId);
            LanguageItem nli = new LanguageItem();
            nli.text = text;
            LanguageList.Add(lanId, nli);
        }

        /// <summary>
        /// LanguageItem for specifig language
        /// </summary>
        /// <param name="lanId"></param>
        /// <returns></returns>
        public LanguageItem getLanguageItem(string lanId)
        {
            LanguageItem li;
            string language;

            // A null language id falls back to the class-wide CurrentLanguageID. An unknown id
            // returns null.
            if (lanId == null)
                language = CurrentLanguageID;
            else
                language = lanId;

            LanguageList.TryGetValue(language, out li);

            return li;
        }

        /// <summary>
        /// Attach event function to change language of items
        /// </summary>
        /// <param name="lanId"></param>
        public void switchToLanguage(string lanId)
        {
            // Every instance sets the shared static language. The last handler invoked decides its
            // value, and that value is then used for null lookups.
            CurrentLanguageID = lanId;
            LanguageItem l;

            bool isFound = LanguageList.TryGetValue(lanId, out l);

            if(isFound && THISITEM != null)
            {
               // If the language has no entry, the text shown is left unchanged.
               THISITEM.Text = l.text;
            }
        }

        /// <summary>
        /// Attach event function to change language of items
        /// </summary>
        /// <param name="lanId"></param>
        public void switchToLanguage()
        {
            switchToLanguage(CurrentLanguageID);
        }
        #endregion methods languages
    }


    public class FunctionCollection
    {
        public string Name;            //RootName for Plugin, for some Items the Name should be identical (e.g. TreeNodes in MUC_Tree)

        //the items
        public List<FunctionItem> FC = new List<FunctionItem>();

        #region methods
        /// <summary>
        /// Add a FunctionItem to the FunctionCollection
        /// </summary>
        /// <param name="FI">The FunctionItem to add</param>
        public void Add(FunctionItem FI)
        {
            // The item takes the collection's Name at the moment it is added. Renaming the
            // collection later does not update items already added.
            FI.RootName = this.Name;           //if the FunctionCollection is part of a Plugin, remember the root Name!
            FC.Add(FI);
        }
        #endregion methods
    }

    public class MenuNode
    {
        public static string CurrentLanguageID = CommonData.CommonResources.CurrentLanguageID;

        public class LanguageItem
        {
            public LanguageItem()
            {
            }

            public string text;
        }

        public enum eUsingType
        {
            USE_TYPE_MUC,
            USE_TYPE_METER,
            USE_TYPE_BOTH
        }

        public eUsingType UsingType;
        public TreeNode THISNODE;
        public int ImageIndex = -1;
        public int ImageIndex_Selected = -1;
        public List<Licence.Level> LicenseLevels = new List<Licence.Level>();
        //null means using the initial text / name in the designer (i.e. no dynamic language support for that item)


        public string Name; //important
        public string Tag;
        public Dictionary<string, LanguageItem> LanguageList;

        public System.Drawing.Font savedNodeFont; //used for chrecking font size

        //the menu's are not used anymore for the Wizard but also the ItemLists use that class
        public Dictionary<string, FunctionCollection> FunctionNameList;

        #region adders
        /// <summary>
        /// Adds Safety Freischaltlevel Specifier if it is missing
        /// </summary>
        public void AddLicenseLevels(params Licence.Level[] eLLevels)
        {
            if (eLLevels != null)
                foreach (Licence.Level l in eLLevels)
                    if (!LicenseLevels.Contains(l))
                        LicenseLevels.Add(l);
        }
        #endregion adders

        #region clearMethods
        public void ClearLicenseLevels()
        {
            LicenseLevels.Clear();
        }
        #endregion clearMethods

        #region constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public MenuNode()
        {
            LanguageList = new Dictionary<string, LanguageItem>();
            FunctionNameList = new Dictionary<string, FunctionCollection>();

            Languages.onSwitchGlobalLanguageDelegate -= switchToLanguage;
            Languages.onSwitchGlobalLanguageDelegate += switchToLanguage;
        }

        /// <summary>
        /// Destruct
        /// </summary>
        ~MenuNode()
        {
            Languages.onSwitchGlobalLanguageDelegate -= switchToLanguage;
        }
        #endregion constructors

        #region methods languages
        /// <summary>
        /// Add info for specific language
        /// </summary>
        /// <param name="lanId"></param>
        /// <param name="text"></param>
        public void addInfo(string lanId, string text)
        {
            LanguageList.Remove(lanId);
            LanguageItem nli = new LanguageItem();
            nli.text = text;
            LanguageList.Add(lanId, nli);
        }

        /// <summary>
        /// LanguageItem for specifig language
        /// </summary>
        /// <param name="lanId"></param>
        /// <returns></returns>
        public LanguageItem getLanguageItem(string lanId)
        {
            LanguageItem li;
            string language;

            if (lanId == null)
                language = CurrentLanguageID;
            else
                language = lanId;

            LanguageList.TryGetValue(language, out li);

            return li;
        }

        /// <summary>
        /// Attach event function to change language of items
        /// </summary>
        /// <param name="lanId"></param>
        public void switchToLanguage(string lanId)
        {
            CurrentLanguageID = lanId;
            LanguageItem l;

            bool isFound = LanguageList.TryGetValue(lanId, out l);

            if(isFound && THISNODE != null)
            {
                THISNODE.Text = l.text;
                CheckFontSize();
            }
        }

        public void CheckFontSize()
        {
            //when button text is too long make script for using ButtonFontSize = 7.7f
            if(THISNODE != null)
            {
                // Text 80 pixels wide or more switches the node to a 7.7-point font. The first
                // original font is saved once so it can be restored when shorter text fits again.
                if(System.Windows.Forms.TextRenderer.MeasureText(THISNODE.Text, THISNODE.NodeFont ?? System.Windows.Forms.Control.DefaultFont).Width >= 80)
                {
                    if(savedNodeFont == null)
                    savedNodeFont = THISNODE.NodeFont;
                    THISNODE.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 7.7f);
                }
                else THISNODE.NodeFont  = savedNodeFont;
            }
        }

        /// <summary>
        /// Attach event function to change language of items
        /// </summary>
        /// <param name="lanId"></param>
        public void switchToLanguage()
        {
            switchToLanguage(CurrentLanguageID);
        }
        #endregion methods languages
    }

    public class MenuTopNode
    {
        /// <summary>
        /// This class starts at "DE" and does not read the shared CurrentLanguageID, unlike the
        /// other two node classes.
        /// </summary>
        public static string CurrentLanguageID = "DE";

        public class LanguageItem
        {
            public LanguageItem()
            {
            }

            public string text;
        }

        public TreeNode THISNODE;
        public int ImageIndex = -1;
        public int ImageIndex_Selected = -1;

        //null means using the initial text / name in the designer (i.e. no dynamic language support for that item)
        public Dictionary<string, LanguageItem> LanguageList;

        public List<MenuNode> SubNodes;

        #region constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public MenuTopNode()
        {
            THISNODE = null;
            LanguageList = new Dictionary<string, LanguageItem>();
            SubNodes = new List<MenuNode>();

            Languages.onSwitchGlobalLanguageDelegate -= switchToLanguage;
            Languages.onSwitchGlobalLanguageDelegate += switchToLanguage;
        }

        /// <summary>
        /// Destruct
        /// </summary>
        ~MenuTopNode()
        {
            Languages.onSwitchGlobalLanguageDelegate -= switchToLanguage;
        }
        #endregion constructors

        #region methods languages
        /// <summary>
        /// Add info for specific language
        /// </summary>
        /// <param name="lanId"></param>
        /// <param name="text"></param>
        public void addInfo(string lanId, string text)
        {
            LanguageList.Remove(lanId);
            LanguageItem nli = new LanguageItem();
            nli.text = text;
            LanguageList.Add(lanId, nli);
        }

        /// <summary>
        /// LanguageItem for specifig language
        /// </summary>
        /// <param name="lanId"></param>
        /// <returns></returns>
        public LanguageItem getLanguageItem(string lanId)
        {
            LanguageItem li;
            string language;

            if (lanId == null)
                language = CurrentLanguageID;
            else
                language = lanId;

            LanguageList.TryGetValue(language, out li);

            return li;
        }

        /// <summary>
        /// Attach event function to change language of items
        /// </summary>
        /// <param name="lanId"></param>
        public void switchToLanguage(string lanId)
        {
            CurrentLanguageID = lanId;
            LanguageItem l;

            bool isFound = LanguageList.TryGetValue(lanId, out l);

            if (isFound && THISNODE != null)
                THISNODE.Text = l.text;
        }

        /// <summary>
        /// Attach event function to change language of items
        /// </summary>
        /// <param name="lanId"></param>
        public void switchToLanguage()
        {
            switchToLanguage(CurrentLanguageID);
        }
        #endregion methods languages
    }


    public class ItemList
    {
        public delegate void OnForwardingKeyEventsDelegate(object sender, System.Windows.Forms.KeyEventArgs e);
        public static event OnForwardingKeyEventsDelegate onForwardingKeyEventsDelegate;

        Dictionary<string, FunctionCollection> FunctionNameList;

        private bool initDone = false;

        #region constructor
        public ItemList()
        {
            FunctionNameList = new Dictionary<string, FunctionCollection>();
        }
        #endregion constructor

        #region methods
        public void ClearItemList()
        {
            FunctionNameList.Clear();
        }

        public void AddItemList(string name, FunctionCollection FC)
        {
            // Dictionary.Add throws on a duplicate name. Call ClearItemList first when rebuilding.
            FunctionNameList.Add(name, FC);
        }

        public FunctionItem GetFunctionItem(string treeNodename, string name)
        {
            FunctionCollection FC;
            // An unknown collection id returns null, as does an unknown item name. The first item
            // whose Name matches wins.
            bool isFound = FunctionNameList.TryGetValue(treeNodename, out FC);

            if (isFound)
            {
                foreach (FunctionItem fi in FC.FC)
                {
                    if (fi.Name == name)
                        return fi;
                }

            }

            return null;
        }

        public FunctionCollection GetFunctionCollection(string treeNodename)
        {
            FunctionCollection FC;
            bool isFound = FunctionNameList.TryGetValue(treeNodename, out FC);

            if (isFound)
                return FC;

            return null;
        }

        public FunctionItem.LanguageItem GetLanguageItem(string languageId, string treeNodename, string name)
        {
            FunctionItem fi = GetFunctionItem(treeNodename, name);

            if (fi != null)
            {
                FunctionItem.LanguageItem li = fi.getLanguageItem(languageId);

                if (li != null)
                    return li;
            }

            return null;
        }

        public void ShowItemList(string languageId, string functionCollectionId, ListView lv)
        {
            // The KeyDown handler is attached only for the first ListView passed in. Passing a
            // different ListView later gets no forwarding.
            if (!initDone)
            {
                initDone = true;
                lv.KeyDown += new KeyEventHandler(catchEventKeyDown);
            }

            FunctionCollection FC;
            bool isFound = FunctionNameList.TryGetValue(functionCollectionId, out FC);

            if (isFound)
            {
                // The list is cleared only when the collection exists. For an unknown id the old
                // items stay visible.
                lv.Items.Clear();
                foreach (FunctionItem fi in FC.FC)
                {
                    FunctionItem.LanguageItem li = fi.getLanguageItem(languageId);

                    // Items with no text for the requested language are skipped entirely, not
                    // shown blank.
                    if (li != null)
                    {
                        //first check if function is allowed by configured MUC-version:
                        bool isAllowed = true;

                        ListViewItemDerived lvi = new ListViewItemDerived(li.text, fi.imageIndex);
                        if (fi.MUCVersionAllowed != null)
                        {
                            //is using any version of MUC:
                            if (CommonData.CommonResources.CurrentDeviceFirmwareVersion == null)
                            {
                                isAllowed = false;
                            }

                            //found number in version tag exceeds smallest supported version:
                            if (CommonData.CommonResources.CurrentDeviceFirmwareVersion != null)
                            {
                                // A CompareVersion result of -1 means the device firmware is older
                                // than MUCVersionAllowed, so the item is hidden rather than greyed
                                // out.
                                if (CommonData.CommonResources.CompareVersion(CommonData.CommonResources.CurrentDeviceFirmwareVersion, fi.MUCVersionAllowed) == -1)
                                {
                                    isAllowed = false;
                                }
                            }
                        }
                        if (isAllowed)
                        {
                            // The item is stored back on the FunctionItem so that later language
                            // switches can rewrite its text. The cast works because every item
                            // added here is a ListViewItemDerived.
                            fi.THISITEM = (ListViewItemDerived)lv.Items.Add(lvi);
                            if(fi.THISITEM != null)
                            {
                                fi.THISITEM.Name = fi.Name;
                            }
                            // Enabled is evaluated once, when the list is built. Later licence or
                            // connection changes only show after ShowItemList runs again.
                            fi.THISITEM.Enabled = fi.Enabled();
                        }
                    }
                }
                lv.BringToFront();
                lv.Refresh();
            }
        }

        public bool CheckEnabled(string functionCollectionId, string listViewItemName)
        {
            // An unknown collection or item reports disabled. An item that exists uses the full
            // Enabled rules.
            bool b = false;


            FunctionCollection FC;
            bool isFound = FunctionNameList.TryGetValue(functionCollectionId, out FC);

            if (isFound)
            {
                foreach (FunctionItem fi in FC.FC)
                {
                    if (fi.Name == listViewItemName)
                    {
                        b = fi.Enabled();
                        break; //for
                    }
                }
            }
            return b;
        }
        #endregion methods

        /// <summary>
        /// Hands a key press of another list (a page's) to the same listeners.
        /// </summary>
        public static void ForwardKeyEvent(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (onForwardingKeyEventsDelegate != null)
                onForwardingKeyEventsDelegate(sender, e);
        }

        private void catchEventKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Every key press on the list is marked handled, so the ListView's own keyboard
            // navigation is suppressed. Keys reach code only through
            // onForwardingKeyEventsDelegate, if anything is subscribed.
            e.Handled = true;

            if (onForwardingKeyEventsDelegate != null)
                onForwardingKeyEventsDelegate(sender, e);
        }
    }

    public class ListViewItemDerived : ListViewItem
    {
        private bool _enabled = true;

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;

                // ForeColor is only assigned when it differs, which avoids needless repaints.
                // DefaultColor is the colour captured at construction, so any ForeColor set after
                // that is overwritten when the item is enabled again.
                if (_enabled)
                {
                    if (ForeColor != DefaultColor)
                        ForeColor = DefaultColor;
                }
                else
                {
                    if (ForeColor != DisabledColor)
                        ForeColor = DisabledColor;
                }
            }
        }

        private Color DefaultColor;
        private Color DisabledColor;

        public bool WzdImmediatelyExecuteAction = true; //flag for Wizards if action should be executed immediately or if his WZD_Execution() is used.
        public bool SelectedbyWizard; //flag to avoid loop when Wizard is successfully started
        private int reference; private static int referenceCount;

        public ListViewItemDerived(string text, int imageIndex)
            : base(text, imageIndex)
        {
            // This captures the inherited default colour before any change so that it can be
            // restored when the item is enabled.
            DefaultColor = this.ForeColor;
            DisabledColor = Color.LightGray;
            // Each instance takes the next value of a static counter. The counter is not
            // thread-safe.
            reference = referenceCount++;
        }
    }

    public class ListViewDerived : ListView
    {
        public string currentName = "";

        private int WM_KILLFOCUS = 8;

        //avoid the bugs caused by selecting virtual item lists
        //1. Losing focus after clicking on an element, if just clicked when list is lost
        //2. Selecting the last element into virtual list after clicking
        public ListViewDerived()
        {
            this.MouseUp += new MouseEventHandler(onMouseUp);
        }

        protected override void WndProc(ref System.Windows.Forms.Message msg)
        {
            if (msg.Msg == WM_KILLFOCUS)
            {
                //dont call base class proc to stay focused
                return;
            }

            base.WndProc(ref msg);
        }
        public void onMouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // This only runs when a click left nothing selected. It reselects the item whose
                // Name equals currentName, so currentName must be kept in step with the selection
                // by the owner. An empty or unknown name finds nothing and leaves the list
                // unselected.
                if (SelectedItems.Count == 0 && Items.Count > 0)
                {
                    ListViewItem[] lvi = Items.Find(currentName, false);

                    if (lvi != null && lvi.Length > 0)
                    {
                        lvi[0].Selected = true;
                    }
                }
            }
            catch
            {
                //ignore.
            }
        }
    }

    public class TreeNodeDerived : TreeNode
    {
        private bool _enabled = true;

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;

                // This uses the same colour switching as ListViewItemDerived. DefaultColor is the
                // ForeColor the node had when it was constructed.
                if (_enabled)
                {
                    if (ForeColor != DefaultColor)
                        ForeColor = DefaultColor;
                }
                else
                {
                    if (ForeColor != DisabledColor)
                        ForeColor = DisabledColor;
                }
            }
        }

        private Color DefaultColor;
        private Color DisabledColor;

        public TreeNodeDerived()
        {
            DefaultColor = this.ForeColor;
            DisabledColor = Color.LightGray;
        }
    }
}
