/*
 * Declares plugin-side subclasses of four MUCcontrol types, each adding only an empty public
 * parameterless constructor, so every instance carries just what its base type defines.
 */
using MUCcontrol;

namespace PluginDefinitions
{
    public class PluginFunctionItem : MUCcontrol.FunctionItem
    {
        public PluginFunctionItem()
        {
        }
    }
    public class PluginFunctionCollection : MUCcontrol.FunctionCollection
    {
        public PluginFunctionCollection()
        {

        }
    }

    public class PluginMenuNode : MUCcontrol.MenuNode
    {
        public PluginMenuNode()
        {

        }
    }

    public class PluginMenuTopNode : MUCcontrol.MenuTopNode
    {
        public PluginMenuTopNode()
        {

        }
    }


}
