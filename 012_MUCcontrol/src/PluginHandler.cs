using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PluginDefinitions;

namespace MUCcontrol
{
    /// <summary>
    /// Loads the plug-ins (assemblies in the "Plugins" folder beside the program whose classes
    /// implement PluginDefinitions.IMUCSpecialPlugin) and gives each function tree a top node
    /// "Plug-ins" with one function per plug-in; choosing it shows the plug-in's panel in the
    /// tree's window.
    /// </summary>
    public class PluginHandler
    {
        private readonly MUC_Device MUC;
        private readonly List<Type> pluginTypes = new List<Type>();
        // the plug-ins of the program (GetPlugins), which the trees' plug-in functions show
        private static readonly List<IMUCSpecialPlugin> plugins = new List<IMUCSpecialPlugin>();

        public const string COLLECTION_NAME = "Plugins";

        private PluginHandler(MUC_Device muc)
        {
            MUC = muc;
        }

        public static PluginHandler Create(MUC_Device muc)
        {
            return new PluginHandler(muc);
        }

        public static string PluginFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins"); }
        }

        /// <summary>
        /// Finds the plug-in classes; an assembly that does not load is passed over.
        /// </summary>
        public void LoadPlugins()
        {
            pluginTypes.Clear();
            if (!Directory.Exists(PluginFolder)) return;
            foreach (string file in Directory.GetFiles(PluginFolder, "*.dll"))
            {
                try
                {
                    foreach (Type t in Assembly.LoadFrom(file).GetTypes())
                    {
                        if (typeof(IMUCSpecialPlugin).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface)
                            pluginTypes.Add(t);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Creates one instance of each plug-in class found.
        /// </summary>
        public List<IMUCSpecialPlugin> GetPlugins()
        {
            plugins.Clear();
            foreach (Type t in pluginTypes)
            {
                try
                {
                    plugins.Add((IMUCSpecialPlugin)Activator.CreateInstance(t));
                }
                catch
                {
                }
            }
            return plugins;
        }

        /// <summary>
        /// Adds the plug-ins' top node to tree (whose menu is menuTopNodes) and their functions to
        /// the function list. Nothing is added without plug-ins or when the tree has the node.
        /// </summary>
        public void AddMenuTopNode(MenuTopNode[] menuTopNodes, UCtrlTreeView tree, ItemList listOfFunctions)
        {
            FunctionTreeView functionTree = tree as FunctionTreeView;
            if (plugins.Count == 0 || functionTree == null || listOfFunctions == null) return;
            if (menuTopNodes != null)
                foreach (MenuTopNode top in menuTopNodes)
                    if (top is PluginMenuTopNode) return;

            PluginFunctionCollection fc = new PluginFunctionCollection();
            fc.Name = COLLECTION_NAME;
            foreach (IMUCSpecialPlugin plugin in plugins)
            {
                PluginFunctionItem fi = new PluginFunctionItem();
                fi.Name = plugin.GetType().FullName;
                fi.WizardName = plugin.GetType().FullName;
                fi.addInfo("DE", plugin.GetShortDescription());
                fi.addInfo("EN", plugin.GetShortDescription());
                fi.ForceEnabled = true;
                fc.Add(fi);
            }
            if (listOfFunctions.GetFunctionCollection(COLLECTION_NAME) == null)
                listOfFunctions.AddItemList(COLLECTION_NAME, fc);

            PluginMenuTopNode topNode = new PluginMenuTopNode();
            topNode.THISNODE = new TreeNode("Plug-ins");
            PluginMenuNode node = new PluginMenuNode();
            node.Name = COLLECTION_NAME;
            node.Tag = COLLECTION_NAME;
            node.UsingType = MenuNode.eUsingType.USE_TYPE_BOTH;
            node.THISNODE = new TreeNodeDerived();
            node.THISNODE.Name = COLLECTION_NAME;
            node.THISNODE.Tag = COLLECTION_NAME;
            node.THISNODE.Text = "Plug-ins";
            topNode.THISNODE.Nodes.Add(node.THISNODE);
            topNode.SubNodes.Add(node);
            functionTree.addMenuTopNode(topNode);
        }

        /// <summary>
        /// Shows the panel of the plug-in named by a function of the plug-ins' collection in owner.
        /// </summary>
        public static bool ShowPlugin(string wizardName, Control owner)
        {
            foreach (IMUCSpecialPlugin plugin in plugins)
            {
                if (plugin.GetType().FullName == wizardName)
                {
                    plugin.AddPanel(owner);
                    return true;
                }
            }
            return false;
        }
    }
}
