using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace CommonData
{
    /// <summary>
    /// The nodes of a data concentrator's PLC network as read from its element list, keyed by
    /// node ID (hex without "0x"). PlcTree holds the nodes right below the concentrator (parent
    /// ID 1), Level02 to Level07 the nodes of each level (bits 8 to 15 of the node ID). The
    /// queries give them in display order: a level by parent, then node ID, so that the children
    /// of one parent stand together; FlatListSidQuery every node by server ID.
    /// </summary>
    public class PlcTopo : Dictionary<string, PlcNodeChild>
    {
        public Dictionary<string, PlcNodeChild> PlcTree = new Dictionary<string, PlcNodeChild>();
        public Dictionary<string, PlcNodeChild> Level02 = new Dictionary<string, PlcNodeChild>();
        public Dictionary<string, PlcNodeChild> Level03 = new Dictionary<string, PlcNodeChild>();
        public Dictionary<string, PlcNodeChild> Level04 = new Dictionary<string, PlcNodeChild>();
        public Dictionary<string, PlcNodeChild> Level05 = new Dictionary<string, PlcNodeChild>();
        public Dictionary<string, PlcNodeChild> Level06 = new Dictionary<string, PlcNodeChild>();
        public Dictionary<string, PlcNodeChild> Level07 = new Dictionary<string, PlcNodeChild>();

        public IEnumerable<PlcNodeChild> topquery { get { return Ordered(PlcTree); } }
        public IEnumerable<PlcNodeChild> level02query { get { return Ordered(Level02); } }
        public IEnumerable<PlcNodeChild> level03query { get { return Ordered(Level03); } }
        public IEnumerable<PlcNodeChild> level04query { get { return Ordered(Level04); } }
        public IEnumerable<PlcNodeChild> level05query { get { return Ordered(Level05); } }
        public IEnumerable<PlcNodeChild> level06query { get { return Ordered(Level06); } }
        public IEnumerable<PlcNodeChild> level07query { get { return Ordered(Level07); } }

        public IEnumerable<PlcNodeChild> FlatListSidQuery
        {
            get { return Values.OrderBy(n => n.ServerId, StringComparer.Ordinal); }
        }

        static IEnumerable<PlcNodeChild> Ordered(Dictionary<string, PlcNodeChild> nodes)
        {
            return nodes.Values.OrderBy(n => n.ParentNodeId, StringComparer.Ordinal).ThenBy(n => n.NodeId, StringComparer.Ordinal);
        }
    }

    /// <summary>
    /// A node of the PLC network: its IDs, status bits (binary, in groups of four), first and
    /// last contact (UTC seconds and as time), average bit rate, its parent and children once
    /// linked, and where and in which colours the topology window draws it.
    /// </summary>
    public class PlcNodeChild
    {
        public string DeviceSerialNumber = "";
        public string NodeId = "";
        public string ParentNodeId = "";
        public string ServerId = "";
        public string StatusBitsFormatted = "";
        public uint FirstContact;
        public DateTime? FirstContactDt;
        public uint LastContact;
        public DateTime? LastContactDt;
        public uint ComQuality;
        public PlcNodeChild ParentNode;
        public Dictionary<string, PlcNodeChild> NodeList = new Dictionary<string, PlcNodeChild>();

        public Color? groupColor;
        public Color? defaultBackgroundColor;
        public int x;
        public int y;

        /// <summary>
        /// True when node lies below this one (this is one of its ancestors).
        /// </summary>
        public bool IsParentOf(PlcNodeChild node)
        {
            HashSet<PlcNodeChild> seen = new HashSet<PlcNodeChild>();
            for (PlcNodeChild p = node.ParentNode; p != null && seen.Add(p); p = p.ParentNode)
                if (p == this) return true;
            return false;
        }

        /// <summary>
        /// True when this node lies below node.
        /// </summary>
        public bool IsChildOf(PlcNodeChild node)
        {
            return node.IsParentOf(this);
        }
    }
}
