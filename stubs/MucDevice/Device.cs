// Stand-in for a MUC device (stubs/MucDevice): what the device holds (its user, password,
// parameter tree by OBIS path and profile entries, loaded from its data file) and how it answers a
// request file: open and close, get-proc-parameter from the tree, set-proc-parameter into the tree,
// profile requests from the entries, attention answers for a wrong user/password or unknown path;
// a write to the operation logbook erases it, the restart command ends the link once answered.
// A meter behind it may hold a tree of its own ("meter" lines), which answers the requests to its
// server ID made without a login. The push jobs (8181C78A01FF) it keeps for each server ID apart
// ("push" lines); of its WAN interfaces one is enabled: one written enabled turns the others off;
// a rule set written new has its lists of server IDs and season programs.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;

namespace MucDevice
{
    public class Device
    {
        // SML attention numbers
        const string AttOk = "0x8181C7C7FD00";
        const string AttAuthFailed = "0x8181C7C7FE02";
        const string AttNotWritten = "0x8181C7C7FE05";
        const string AttNotRead = "0x8181C7C7FE06";
        const string AttNoEntries = "0x8181C7C7FE13";
        const string ServerIdPath = "8181C78201FF/8181C78204FF";
        // the operation logbook (a write to it erases it) and the restart command
        const ulong Logbook = 0x8181C789E1FF, RestartCommand = 0x8181C7838201;
        static readonly ulong[] SnapshotPath = { 0x8181C78121FF };
        // the push jobs, kept for each server ID; the WAN interfaces, of which one is enabled
        const ulong PushJobs = 0x8181C78A01FF;
        static readonly ulong[] WanInterfaces = { 0x8181C79400FF };

        readonly XmlDocument doc = new XmlDocument();
        /// <summary>Top of the parameter tree: its children are parTree elements.</summary>
        XmlElement tree;
        /// <summary>The trees of the meters behind the MUC that it holds, by server ID (hex).</summary>
        readonly Dictionary<string, XmlElement> meters = new Dictionary<string, XmlElement>(StringComparer.OrdinalIgnoreCase);
        /// <summary>The push jobs the MUC keeps for the other server IDs, by server ID (hex): trees of 8181C78A01FF.</summary>
        readonly Dictionary<string, XmlElement> pushJobs = new Dictionary<string, XmlElement>(StringComparer.OrdinalIgnoreCase);
        readonly List<Entry> entries = new List<Entry>();
        string username = "";
        string password = "";
        readonly object sync = new object();

        /// <summary>How often the device was restarted: a link ends once its restart is answered.</summary>
        public int Restarts { get; private set; }

        class Entry
        {
            public ulong[] Path;
            public uint Time;
            public XmlElement PeriodList;
        }

        Device()
        {
            tree = doc.CreateElement("tree");
            doc.AppendChild(tree);
        }

        /// <summary>
        /// Lines of the data file: "user NAME", "password WORD", "par PATH TYPE VALUE" ("par PATH": a
        /// node of its name alone, an empty list), "entry PATH SECONDS OBIS=TYPE:VALUE ..." and
        /// "meter SERVERID PATH TYPE VALUE" (a parameter of the meter SERVERID behind the MUC, in the
        /// meter's own tree; "push SERVERID PATH TYPE VALUE" likewise: a value of the push jobs the MUC
        /// keeps for SERVERID, PATH starting 8181C78A01FF), PATH being OBIS codes joined by '/', TYPE
        /// one of text, hex, uint, int, uint64, bool; '#' starts a comment line.
        /// </summary>
        public static Device Load(string file)
        {
            Device d = new Device();
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                d.tree = d.doc.DocumentElement; // the MUC's own tree, unless the line is a meter's
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] f = line.Split(new[] { ' ', '\t' }, 4, StringSplitOptions.RemoveEmptyEntries);
                switch (f[0])
                {
                    case "user": d.username = f.Length > 1 ? f[1] : ""; break;
                    case "password": d.password = f.Length > 1 ? f[1] : ""; break;
                    case "par":
                        XmlElement node = d.Node(ParsePath(f[1]), true);
                        if (f.Length < 3) break; // a node of its name alone: an empty list
                        XmlElement ppv = d.Element("procParVal", "record", null);
                        ppv.AppendChild(d.Element("type", "uint", "1"));
                        ppv.AppendChild(d.Value(f[2], f.Length > 3 ? f[3] : ""));
                        d.SetValue(node, ppv);
                        break;
                    case "meter":
                    case "push":
                        Dictionary<string, XmlElement> trees = f[0] == "push" ? d.pushJobs : d.meters;
                        if (!trees.TryGetValue(f[1], out d.tree)) trees[f[1]] = d.tree = d.doc.CreateElement("tree");
                        f = ("par " + f[2] + " " + f[3]).Split(new[] { ' ', '\t' }, 4, StringSplitOptions.RemoveEmptyEntries);
                        goto case "par";
                    case "entry":
                        // SECONDS with a leading '-': that many seconds before the device was loaded
                        Entry e = new Entry { Path = ParsePath(f[1]), Time = f[2].StartsWith("-") ? (uint)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds - Convert.ToUInt32(f[2].Substring(1)) : Convert.ToUInt32(f[2]) };
                        e.PeriodList = d.Element("period_List", "record", null);
                        foreach (string item in (f.Length > 3 ? f[3] : "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            string[] kv = item.Split(new[] { '=' }, 2);
                            string[] tv = kv[1].Split(new[] { ':' }, 2);
                            XmlElement pe = d.Element("SmlPeriodEntry", "record", null);
                            pe.AppendChild(d.Element("objName", "uint64", "0x" + kv[0]));
                            pe.AppendChild(d.Element("unit", "uint", "255"));
                            pe.AppendChild(d.Element("scaler", "int", "0"));
                            pe.AppendChild(d.Value(tv[0], tv[1]));
                            e.PeriodList.AppendChild(pe);
                        }
                        d.entries.Add(e);
                        break;
                }
            }
            return d;
        }

        static ulong[] ParsePath(string path)
        {
            string[] parts = path.Split('/');
            ulong[] p = new ulong[parts.Length];
            for (int i = 0; i < parts.Length; i++) p[i] = Convert.ToUInt64(parts[i], 16);
            return p;
        }

        XmlElement Value(string type, string text)
        {
            switch (type)
            {
                case "text": return Element("value", "data", "0x" + SmlCodec.Hex(System.Text.Encoding.Default.GetBytes(text)));
                case "hex": return Element("value", "data", "0x" + text);
                case "uint64": return Element("value", "uint64", "0x" + text);
                default: return Element("value", type, text);
            }
        }

        XmlElement Element(string name, string type, string value)
        {
            XmlElement el = doc.CreateElement(name);
            el.SetAttribute("Type", type);
            if (value != null) el.SetAttribute("Value", value);
            return el;
        }

        public string ServerIdHex
        {
            get
            {
                XmlElement v = (XmlElement)Node(ParsePath(ServerIdPath), false)?.SelectSingleNode("procParVal/value");
                return v == null ? "0x" : v.GetAttribute("Value");
            }
        }

        /// <summary>The parTree at the path; with create, missing ones are added on the way.</summary>
        XmlElement Node(ulong[] path, bool create)
        {
            XmlElement node = null;
            foreach (ulong obis in path)
            {
                // a request may name an entry by its own number, without the list levels above it
                node = Child(node, obis, create) ?? Below(node, obis);
                if (node == null) return null;
            }
            return node;
        }

        /// <summary>The first parTree named obis anywhere below parent (null: the whole tree).</summary>
        XmlElement Below(XmlElement parent, ulong obis)
        {
            foreach (XmlElement pt in (parent ?? tree).SelectNodes(".//parTree"))
                if (SmlCodec.Number(((XmlElement)pt.SelectSingleNode("parName")).GetAttribute("Value")) == obis) return pt;
            return null;
        }

        /// <summary>The child parTree named obis of parent (null: the top of the tree).</summary>
        XmlElement Child(XmlElement parent, ulong obis, bool create)
        {
            XmlElement list = parent == null ? tree : (XmlElement)parent.SelectSingleNode("child_List");
            if (list != null)
            {
                foreach (XmlElement pt in list.SelectNodes("parTree"))
                    if (SmlCodec.Number(((XmlElement)pt.SelectSingleNode("parName")).GetAttribute("Value")) == obis) return pt;
            }
            if (!create) return null;
            if (list == null)
            {
                list = Element("child_List", "record", null);
                parent.AppendChild(list);
            }
            XmlElement node = Element("parTree", "record", null);
            node.AppendChild(Element("parName", "uint64", "0x" + obis.ToString("X12")));
            list.AppendChild(node);
            return node;
        }

        /// <summary>Puts procParVal (type and value) into node, after its name.</summary>
        void SetValue(XmlElement node, XmlElement procParVal)
        {
            XmlElement old = (XmlElement)node.SelectSingleNode("procParVal");
            if (old != null) node.ReplaceChild(procParVal, old);
            else node.InsertAfter(procParVal, node.SelectSingleNode("parName"));
        }

        /// <summary>Writes the value and the children of a set request's parTree into node.</summary>
        void Merge(XmlElement node, XmlElement from)
        {
            XmlElement ppv = (XmlElement)from.SelectSingleNode("procParVal");
            if (ppv != null) SetValue(node, (XmlElement)doc.ImportNode(ppv, true));
            foreach (XmlElement child in from.SelectNodes("child_List/parTree"))
            {
                ulong obis = SmlCodec.Number(((XmlElement)child.SelectSingleNode("parName")).GetAttribute("Value"));
                XmlElement old = Child(node, obis, false);
                // an entry of its name alone deletes the entry, at any depth as at the top
                if (child.SelectSingleNode("procParVal") == null && child.SelectSingleNode("child_List") == null)
                {
                    if (old != null) old.ParentNode.RemoveChild(old);
                    continue;
                }
                Merge(old ?? Child(node, obis, true), child);
            }
        }

        /// <summary>
        /// A file upload's data block (8181000X0006, numbered by 8181000X0005, below the upload node
        /// 8181000X0001): the data of the blocks before it stays in front of it, so that the node
        /// holds the whole file at the end, and the node's 8181000X0004 holds the last block taken.
        /// </summary>
        XmlElement Joined(XmlElement node, XmlElement from)
        {
            XmlElement number = null, data = null;
            ulong dataObis = 0;
            foreach (XmlElement c in from.SelectNodes("child_List/parTree"))
            {
                ulong obis = SmlCodec.Number(((XmlElement)c.SelectSingleNode("parName")).GetAttribute("Value"));
                if ((obis & 0xFFFFFF00FFFF) == 0x818100000005) number = (XmlElement)c.SelectSingleNode("procParVal/value");
                if ((obis & 0xFFFFFF00FFFF) == 0x818100000006) { data = (XmlElement)c.SelectSingleNode("procParVal/value"); dataObis = obis; }
            }
            if (number == null || data == null) return from;
            ulong block = SmlCodec.Number(number.GetAttribute("Value"));
            XmlElement before = (XmlElement)Child(node, dataObis, false)?.SelectSingleNode("procParVal/value");
            if (block > 1 && before != null)
                data.SetAttribute("Value", before.GetAttribute("Value") + data.GetAttribute("Value").Replace("0x", ""));
            XmlElement last = Element("procParVal", "record", null);
            last.AppendChild(Element("type", "uint", "1"));
            last.AppendChild(Element("value", "uint", block.ToString()));
            SetValue(Child(node, SmlCodec.Number(((XmlElement)node.SelectSingleNode("parName")).GetAttribute("Value")) + 3, true), last);
            return from;
        }

        /// <summary>
        /// Of the WAN interfaces (entries of node, 8181C79400FF) one is enabled (8181C79402FF): an
        /// entry written enabled turns the others off.
        /// </summary>
        void OneWanInterface(XmlElement node, XmlElement from)
        {
            const string enabled = "child_List/parTree[parName/@Value='0x8181C79402FF']/procParVal/value";
            XmlElement on = (XmlElement)from.SelectSingleNode("child_List/parTree[" + enabled + "/@Value='True']/parName");
            if (on == null) return;
            foreach (XmlElement value in node.SelectNodes("child_List/parTree[parName/@Value!='" + on.GetAttribute("Value") + "']/" + enabled))
                value.SetAttribute("Value", "False");
        }

        /// <summary>
        /// A rule set a set request newly makes in the list of rule sets (8181C7A001FF) has its lists
        /// of server IDs (8181C7A002FF) and season programs (8181C7A003FF), empty.
        /// </summary>
        void NewRuleSet(XmlElement node)
        {
            if (node?.SelectSingleNode("../../parName[@Value='0x8181C7A001FF']") == null) return;
            Child(node, 0x8181C7A002FF, true);
            Child(node, 0x8181C7A003FF, true);
        }

        /// <summary>
        /// The answer messages to one request file, in its order. A request carrying user and
        /// password is checked with them, one without them with those of the open request.
        /// </summary>
        public List<XmlElement> Answer(List<XmlElement> requests)
        {
            List<XmlElement> answers = new List<XmlElement>();
            lock (sync)
            {
                bool loggedIn = false;
                foreach (XmlElement req in requests)
                {
                    tree = doc.DocumentElement; // the MUC's own tree
                    XmlElement header = (XmlElement)req.SelectSingleNode("SmlMsgHeader");
                    XmlElement body = null;
                    foreach (XmlNode n in req.ChildNodes)
                        if (n is XmlElement && n.Name.StartsWith("Sml") && n.Name.EndsWith("Req")) { body = (XmlElement)n; break; }
                    if (header == null || body == null) continue;

                    string user = Text(body, "username");
                    string password = Text(body, "password");
                    bool authorised = user == null && password == null ? loggedIn : user == username && password == this.password;
                    // a meter behind the MUC (another server ID) is read without a login, as the program reads it
                    XmlElement server = (XmlElement)body.SelectSingleNode("serverId");
                    if (user == null && password == null && server != null && !string.Equals(server.GetAttribute("Value"), ServerIdHex, StringComparison.OrdinalIgnoreCase))
                        authorised = true;
                    XmlElement meter;
                    if (user == null && password == null && server != null && meters.TryGetValue(server.GetAttribute("Value").Replace("0x", ""), out meter)) tree = meter; // a request with the MUC's login is about the MUC's own data
                    XmlElement path = (XmlElement)body.SelectSingleNode("parTreePath");
                    // but the push jobs it keeps for each server ID apart (one without jobs yet: an empty list)
                    if (user != null && server != null && path != null && PathOf(path).FirstOrDefault() == PushJobs && !string.Equals(server.GetAttribute("Value"), ServerIdHex, StringComparison.OrdinalIgnoreCase))
                    {
                        string id = server.GetAttribute("Value").Replace("0x", "");
                        if (!pushJobs.TryGetValue(id, out tree))
                        {
                            pushJobs[id] = tree = doc.CreateElement("tree");
                            Node(new[] { PushJobs }, true);
                        }
                    }
                    XmlElement answer;
                    if (body.Name == "SmlOpenReq")
                    {
                        loggedIn = authorised;
                        answer = authorised ? Body("SmlOpenRes", Copy(body, "clientId"), Copy(body, "reqFileId"), ServerId()) : Attention(AttAuthFailed);
                        answers.Add(Message(header, answer, authorised ? SmlCodec.OpenRes : SmlCodec.AttentionRes));
                    }
                    else if (body.Name == "SmlCloseReq")
                    {
                        answers.Add(Message(header, Body("SmlCloseRes"), SmlCodec.CloseRes));
                    }
                    else if (!authorised)
                    {
                        answers.Add(Message(header, Attention(AttAuthFailed), SmlCodec.AttentionRes));
                    }
                    else if (body.Name == "SmlGetProcParReq")
                    {
                        XmlElement node = path == null ? null : Node(PathOf(path), false);
                        answers.Add(node == null
                            ? Message(header, Attention(AttNotRead), SmlCodec.AttentionRes)
                            : Message(header, Body("SmlGetProcParRes", ServerId(), Copy(body, "parTreePath"), (XmlElement)node.CloneNode(true)), SmlCodec.GetProcParRes));
                    }
                    else if (body.Name == "SmlSetProcParReq")
                    {
                        XmlElement from = (XmlElement)body.SelectSingleNode("parTree");
                        ulong[] p = path == null ? new ulong[0] : PathOf(path);
                        if (p.Length == 1 && (p[0] == Logbook || p[0] == RestartCommand))
                        {
                            if (p[0] == Logbook) entries.RemoveAll(e => Same(e.Path, p)); else Restarts++;
                            answers.Add(Message(header, Attention(AttOk), SmlCodec.AttentionRes));
                            continue;
                        }
                        XmlElement node = from == null || p.Length == 0 ? null : Node(p, false);
                        bool nameOnly = from != null && from.SelectSingleNode("procParVal") == null && from.SelectSingleNode("child_List") == null;
                        if (node != null && nameOnly)
                            node.ParentNode.RemoveChild(node); // a parTree of its name alone deletes the entry
                        else
                        {
                            // a new entry may be added below a node the device has, not anywhere else
                            if (node == null && from != null && !nameOnly && p.Length > 0)
                                NewRuleSet(node = NewEntry(p));
                            if (node != null) Merge(node, Joined(node, from));
                            if (node != null && Same(p, SnapshotPath)) Snapshot();
                            if (node != null && Same(p, WanInterfaces)) OneWanInterface(node, from);
                        }
                        answers.Add(Message(header, Attention(node != null ? AttOk : AttNotWritten), SmlCodec.AttentionRes));
                    }
                    else if (body.Name.StartsWith("SmlGetProf"))
                    {
                        ulong[] p = path == null ? new ulong[0] : PathOf(path);
                        uint begin = TimeOf(body, "beginTime", 0);
                        uint end = TimeOf(body, "endTime", uint.MaxValue);
                        int before = answers.Count;
                        foreach (Entry e in entries)
                        {
                            if (!Same(e.Path, p) || e.Time < begin || e.Time > end) continue;
                            answers.Add(Message(header, Body("SmlGetProfListRes", ServerId(),
                                Time("actTime", (uint)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds),
                                Element("regPeriod", "uint", "0"), Copy(body, "parTreePath"), Time("valTime", e.Time),
                                Element("status", "uint64", "0x0"), (XmlElement)e.PeriodList.CloneNode(true)), SmlCodec.GetProfileListRes));
                        }
                        if (answers.Count == before) answers.Add(Message(header, Attention(AttNoEntries), SmlCodec.AttentionRes));
                    }
                }
                tree = doc.DocumentElement;
            }
            return answers;
        }

        /// <summary>
        /// The node a new entry at path p is made as, as a MUC keeps it: below the node the path names
        /// before it. An entry NN of a list (its number not ending FF) goes into that list (its number
        /// ending FF) where the device has it there; where the path names the list, or names the node
        /// above without the levels between (as a read finds a node by its own number), the list is
        /// made with its first entry. An entry named alone goes only into a list the device has. Null
        /// where the device has no node to put it below.
        /// </summary>
        XmlElement NewEntry(ulong[] p)
        {
            ulong entry = p[p.Length - 1], list = entry | 0xFF;
            ulong[] before = SubPath(p);
            bool named = before.Length > 0 && before[before.Length - 1] == list;
            if (named) before = SubPath(before);
            XmlElement parent = before.Length == 0 ? null : Node(before, false);
            XmlElement inList = entry == list ? null : Node(new List<ulong>(before) { list }.ToArray(), false);
            if (inList == null && entry != list && parent != null && (named || parent.SelectNodes("ancestor-or-self::parTree").Count > before.Length))
                inList = Child(parent, list, true);
            return inList != null ? Child(inList, entry, true) : parent != null ? Child(parent, entry, true) : null;
        }

        /// <summary>
        /// A snapshot made on request (a write to 8181C78121FF): the device's data, its parameter
        /// tree, as one file in a .tgz, carried in blocks (8181000000FF) by the entries of the current
        /// snapshot, which replace those before; the program asks for the current one at time
        /// 0xFFFFFFFF.
        /// </summary>
        void Snapshot()
        {
            byte[] data = System.Text.Encoding.UTF8.GetBytes(doc.DocumentElement.OuterXml);
            byte[] header = new byte[512];
            Action<int, string> put = (at, text) => System.Text.Encoding.ASCII.GetBytes(text, 0, text.Length, header, at);
            put(0, "snapshot.xml");
            put(100, "0000644\0" + "0000000\0" + "0000000\0" + Convert.ToString(data.Length, 8).PadLeft(11, '0') + "\0" + Convert.ToString((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds, 8).PadLeft(11, '0') + "\0        0");
            put(257, "ustar\000");
            int sum = 0;
            foreach (byte b in header) sum += b;
            put(148, Convert.ToString(sum, 8).PadLeft(6, '0') + "\0");
            MemoryStream file = new MemoryStream();
            using (GZipStream gz = new GZipStream(file, CompressionMode.Compress))
            {
                gz.Write(header, 0, header.Length);
                gz.Write(data, 0, data.Length);
                byte[] end = new byte[(512 - data.Length % 512) % 512 + 1024]; // the last block filled up, two empty blocks
                gz.Write(end, 0, end.Length);
            }
            byte[] tgz = file.ToArray();
            entries.RemoveAll(e => Same(e.Path, SnapshotPath));
            for (int i = 0; i < tgz.Length; i += 256)
            {
                Entry e = new Entry { Path = SnapshotPath, Time = uint.MaxValue, PeriodList = Element("period_List", "record", null) };
                XmlElement pe = Element("SmlPeriodEntry", "record", null);
                pe.AppendChild(Element("objName", "uint64", "0x8181000000FF"));
                pe.AppendChild(Element("unit", "uint", "255"));
                pe.AppendChild(Element("scaler", "int", "0"));
                pe.AppendChild(Element("value", "data", "0x" + SmlCodec.Hex(tgz.Skip(i).Take(256).ToArray())));
                e.PeriodList.AppendChild(pe);
                entries.Add(e);
            }
        }

        static ulong[] SubPath(ulong[] p)
        {
            ulong[] s = new ulong[p.Length - 1];
            Array.Copy(p, s, s.Length);
            return s;
        }

        static bool Same(ulong[] a, ulong[] b)
        {
            if (a.Length != b.Length) return false;
            for (int i = 0; i < a.Length; i++) if (a[i] != b[i]) return false;
            return true;
        }

        static ulong[] PathOf(XmlElement parTreePath)
        {
            List<ulong> p = new List<ulong>();
            foreach (XmlElement e in parTreePath.SelectNodes("path_Entry"))
                p.Add(SmlCodec.Number(e.GetAttribute("Value")));
            return p.ToArray();
        }

        static uint TimeOf(XmlElement body, string name, uint none)
        {
            XmlElement v = (XmlElement)body.SelectSingleNode(name + "/value");
            return v == null ? none : (uint)SmlCodec.Number(v.GetAttribute("Value"));
        }

        static string Text(XmlElement body, string name)
        {
            XmlElement e = (XmlElement)body.SelectSingleNode(name);
            return e == null ? null : System.Text.Encoding.Default.GetString(SmlCodec.Bytes(e.GetAttribute("Value")));
        }

        XmlElement Copy(XmlElement body, string name)
        {
            XmlNode e = body.SelectSingleNode(name);
            return e == null ? null : (XmlElement)doc.ImportNode(e, true);
        }

        XmlElement ServerId()
        {
            return Element("serverId", "data", ServerIdHex);
        }

        XmlElement Time(string name, uint seconds)
        {
            XmlElement t = Element(name, "record", null);
            t.AppendChild(Element("type", "uint", "2"));
            t.AppendChild(Element("value", "uint", seconds.ToString()));
            return t;
        }

        XmlElement Attention(string number)
        {
            return Body("SmlAttentionRes", ServerId(), Element("attentionNo", "uint64", number));
        }

        XmlElement Body(string name, params XmlElement[] items)
        {
            XmlElement b = Element(name, "record", null);
            foreach (XmlElement i in items)
                if (i != null) b.AppendChild(doc.ImportNode(i, true));
            return b;
        }

        /// <summary>An answer message: the request's transaction id, group and abort flag, the body.</summary>
        XmlElement Message(XmlElement reqHeader, XmlElement body, uint identifier)
        {
            XmlElement m = doc.CreateElement("SmlMessage");
            XmlElement h = Element("SmlMsgHeader", "record", null);
            h.AppendChild(Copy(reqHeader, "transactionId"));
            h.AppendChild(Copy(reqHeader, "groupNo") ?? Element("groupNo", "uint", "0"));
            h.AppendChild(Copy(reqHeader, "abortOnError") ?? Element("abortOnError", "uint", "0"));
            h.AppendChild(Element("smlMsgIdentifier", "uint", identifier.ToString()));
            m.AppendChild(h);
            m.AppendChild(body);
            return m;
        }
    }
}
