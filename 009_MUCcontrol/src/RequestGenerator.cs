/*
 * Builds XML request documents for a device addressed by server ID, using SML element names. Each
 * public Build_ method opens a file with buildHEAD, appends one or more SmlMessage elements,
 * closes the file with buildTAIL and parses the result with XmlDocument.LoadXml. Reads use
 * SmlGetProcParReq, SmlGetProfileReq or SmlGetListReq, and writes use SmlSetProcParReq. Every body
 * message takes a fresh transaction ID from a static counter and records it, with a friendly name
 * and server ID, in a TID_List that the top-level builders return through an out parameter. Read
 * targets come from PathList.Path by friendly name or from SearchPath objects built on the spot,
 * while write payloads come from NameValue lists or from ObisObj trees that
 * Build_SmlWriteValue_Request and Build_SmlWriteList_Request walk recursively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// Instances carry no state of their own. The two counters below are static, so every
    /// RequestGenerator in a process draws from one TID sequence and one request-file sequence, and
    /// TIDs keep ascending across documents built by different instances.
    /// </summary>
    public class RequestGenerator
    {
        /// <summary>
        /// Seeded once per process from Converter.DateTimeUintUTC(DateTime.Now), so a new run
        /// starts its TIDs from a time-derived base instead of from zero. generateNextTID
        /// increments before reading, so the seed value itself is never sent.
        /// </summary>
        static long CurrentTIDNo = CommonData.Converter.DateTimeUintUTC(DateTime.Now);
        /// <summary>
        /// Starts at zero and is also incremented before use, so the first reqFileId of a process
        /// is "00000001" and each buildHEAD call advances it by one.
        /// </summary>
        static long CurrentReqFileIDNo = 0;

        /// <summary>
        /// generateNextTID
        /// </summary>
        /// <returns>new TID</returns>
        private string generateNextTID()
        {
            string newTID = "";
            // Pre-increments the shared static counter and returns the new value. Every SmlMessage
            // built by the body builders calls this once, so one document with three reads
            // consumes three consecutive numbers.
            CurrentTIDNo = CurrentTIDNo + 1;
            // D4 pads to at least four digits and never truncates. A counter at 42 gives "0042",
            // while a larger time-derived value such as 1234567 is written as "1234567".
            newTID = CurrentTIDNo.ToString("D4");
            return newTID;
        }

        /// <summary>
        /// generateNextReqFileID
        /// </summary>
        /// <returns>new reqFileID</returns>
        private string generateNextReqFileID()
        {
            string newReqFileID = "";
            // Same pre-increment pattern as the TID. Only buildHEAD calls this, so there is
            // exactly one reqFileId per document.
            CurrentReqFileIDNo = CurrentReqFileIDNo + 1;
            // D8 pads to eight digits, so the third header built in a process carries "00000003".
            // Values longer than eight digits are written in full.
            newReqFileID = CurrentReqFileIDNo.ToString("D8");
            return newReqFileID;
        }

        /// <summary>
        /// buildHEAD
        /// </summary>
        /// <returns>SmlMessage HEADER</returns>
        private string buildHEAD(string ServerID, string Username, string Password)
        {
            // Writes the file's opening: SmlFile, then a complete first SmlMessage whose
            // SmlOpenReq carries the client ID from CommonResources and the target server ID, both
            // passed through get0xHexNumber, plus a fresh reqFileId inserted as is. This opening
            // message has no transactionId and registers nothing in any TID list.
            string buffer = "<SmlFile><SmlMessage><SmlMsgHeader Type=\"record\"><groupNo Type=\"uint\" Value=\"1\"/><abortOnError Type=\"uint\" Value=\"0\"/></SmlMsgHeader><SmlOpenReq Type=\"record\"><clientId Type=\"data\" Value=\"" + CommonResources.get0xHexNumber(CommonResources.ClientId) + "\"/>" +
                "<reqFileId Type=\"data\" Value=\"" + generateNextReqFileID() + "\"/><serverId Type=\"data\" Value=\"" + CommonResources.get0xHexNumber(ServerID) + "\"/>";

            // A null username or password leaves its element out, while an empty string still
            // writes the element with an empty Value. Only these two credentials go through
            // GetXMLConformedString; the IDs are inserted without it.
            if (Username != null) buffer = buffer + "<username Type=\"data\" Value=\"" + CommonResources.GetXMLConformedString(Username) + "\"/>";
            if (Password != null) buffer = buffer + "<password Type=\"data\" Value=\"" + CommonResources.GetXMLConformedString(Password) + "\"/>";
            buffer = buffer + "</SmlOpenReq>";

            // Closes the opening message but leaves SmlFile open. The returned fragment is
            // therefore not well-formed on its own and parses only once buildTAIL output has been
            // appended after it.
            buffer = buffer + "</SmlMessage>";
            return buffer;
        }

        /// <summary>
        /// buildTAIL
        /// </summary>
        /// <returns>SmlMessage TAIL</returns>
        private string buildTAIL()
        {
            // Writes a last SmlMessage with an empty SmlCloseReq and then closes the SmlFile that
            // buildHEAD opened. It needs no server ID, credentials or TID, so every document ends
            // with the same text.
            string buffer = "<SmlMessage><SmlMsgHeader Type=\"record\"><groupNo Type=\"uint\" Value=\"1\"/><abortOnError Type=\"uint\" Value=\"0\"/></SmlMsgHeader><SmlCloseReq  Type=\"record\"/>" +
                            "\t</SmlMessage></SmlFile>";
            return buffer;
        }

        /// <summary>
        /// Build_SimpleSmlMessage_Request
        /// </summary>
        /// <returns>SmlMessage BODY (simple read-request)</returns>
        public string Build_SimpleSmlMessage_Request(string ServerID, string Username, string Password, string FriendlyName, CommonData.TID_List TIdList)
        {
            // Resolves the friendly name in PathList.Path. For an unknown name TryGetValue leaves
            // sp null, and the overload below then sends a request whose tree path is a single
            // entry with an empty Value; the name is still registered in TIdList.
            SearchPath sp;
            PathList.Path.TryGetValue(FriendlyName, out sp);

            return Build_SimpleSmlMessage_Request(ServerID, Username, Password, FriendlyName, sp, TIdList);
        }

        /// <summary>
        /// Builds one SmlGetProcParReq for an explicit SearchPath, which lets callers read objects
        /// with no PathList entry, such as indexed entries or per-device objects. FriendlyName
        /// never appears in the XML. It is only the key under which the new TID is stored in
        /// TIdList, so it can be any string that identifies the request for the caller.
        /// </summary>
        public string Build_SimpleSmlMessage_Request(string ServerID, string Username, string Password, string FriendlyName, SearchPath sp, CommonData.TID_List TIdList)
        {
            CommonData.NameToTID tidInfo = new CommonData.NameToTID();

            string path6 = "";
            string path5 = "";
            string path4 = "";
            string path3 = "";
            string path2 = "";
            string path1 = "";
            string obisNr = "";

            // With sp null all locals stay "", so the six optional path levels are skipped and
            // only an empty obisNr entry is written.
            if (sp != null)
            {
                path6 = sp.path6;
                path5 = sp.path5;
                path4 = sp.path4;
                path3 = sp.path3;
                path2 = sp.path2;
                path1 = sp.path1;
                obisNr = sp.obisNr;
            }


            // The TID is drawn and registered before the XML is built, so the TIdList entry and
            // the transactionId written below always carry the same number.
            string newTID = generateNextTID();

            tidInfo.FriendlyName = FriendlyName;
            tidInfo.TID = newTID;
            tidInfo.ServerID = ServerID;
            // Requests is filled under FriendlyName. Builders that send several requests for the
            // same object into one list give them different names, for example with the "Del_" and
            // "Wr_" prefixes in Build_PushWrite_Request.
            TIdList.Requests.Add(FriendlyName, tidInfo);

            string buffer = "";
            // Build MUC-SmlMessage-Telegram //

            buffer = buffer + "<SmlMessage><SmlMsgHeader Type=\"record\"><transactionId Type=\"data\" Value=\"" + newTID + "\" />"+//<TID>
                    "<groupNo Type=\"uint\" Value=\"1\"/><abortOnError Type=\"uint\" Value=\"0\"/></SmlMsgHeader><SmlGetProcParReq Type=\"record\"><serverId Type=\"data\" Value=\"" + CommonResources.get0xHexNumber(ServerID) + "\"/>";

            // The credentials are repeated inside every body request, not only in the header's
            // SmlOpenReq, with the same rule: null omits the element.
            if (Username != null) buffer = buffer + "<username Type=\"data\" Value=\"" + CommonResources.GetXMLConformedString(Username) + "\"/>";
            if (Password != null) buffer = buffer + "<password Type=\"data\" Value=\"" + CommonResources.GetXMLConformedString(Password) + "\"/>";

            // The tree path addresses the object to read, from the outermost level down to the
            // object itself.
            buffer = buffer + "<parTreePath Type=\"record\">";

            // Levels go outermost first, path6 down to path1, and obisNr always ends the list: a
            // path with only path1 and obisNr set yields two entries in that order. Only "" is
            // skipped. A field holding null compares unequal to "" and still writes an entry,
            // whose Value is then empty.
            if (path6 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path6 + "\"/>";
            if (path5 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path5 + "\"/>";
            if (path4 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path4 + "\"/>";
            if (path3 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path3 + "\"/>";
            if (path2 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path2 + "\"/>";
            if (path1 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path1 + "\"/>";

            // obisNr is written unconditionally, even when empty, so every request has at least
            // one path entry. A read request stops here, with no parTree or value part.
            buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + obisNr + "\"/></parTreePath></SmlGetProcParReq></SmlMessage>";

            // Returns one self-contained SmlMessage. Callers must place it between buildHEAD and
            // buildTAIL output for LoadXml to accept it.
            return buffer;
        }

        /// <summary>
        /// Builds one SmlSetProcParReq that writes a single scalar. Path, OBIS number and value
        /// type are all looked up in PathList.Path under nv.FriendlyName. For an unknown name they
        /// stay "", so the request has one empty path entry, an empty parName and a value with
        /// Type="". The procParVal choice is fixed at 1, the plain-value form that the ObisObj
        /// writers also use for non-record values.
        /// </summary>
        public string Build_SimpleSmlWriteMessage_Request(CommonData.NameValue nv, string ServerID, string Username, string Password, CommonData.TID_List TIdList)
        {
            CommonData.NameToTID tidInfo = new CommonData.NameToTID();

            SearchPath sp;
            string path6 = "";
            string path5 = "";
            string path4 = "";
            string path3 = "";
            string path2 = "";
            string path1 = "";
            string obisNr = "";
            string valType = "";

            // The lookup result only guards the copy below. TID registration and XML output happen
            // whether or not the name was found.
            bool path_found = PathList.Path.TryGetValue(nv.FriendlyName, out sp);

            if (path_found)
            {
                path6 = sp.path6;
                path5 = sp.path5;
                path4 = sp.path4;
                path3 = sp.path3;
                path2 = sp.path2;
                path1 = sp.path1;
                obisNr = sp.obisNr;
                // valType is the one field the write needs beyond what the read needs: it becomes
                // the Type attribute of the written value.
                valType = sp.type;
            }


            // TID drawn and stored under nv.FriendlyName before the XML exists, as in the read
            // builder. The stored server ID is the ServerID argument as passed.
            string newTID = generateNextTID();

            tidInfo.FriendlyName = nv.FriendlyName;
            tidInfo.TID = newTID;
            tidInfo.ServerID = ServerID;
            TIdList.Requests.Add(nv.FriendlyName, tidInfo);

            string buffer = "";
            // Build MUC-SmlMessage-Telegram //

            buffer = buffer + "<SmlMessage><SmlMsgHeader Type=\"record\"><transactionId Type=\"data\" Value=\"" + newTID + "\" />" +//<TID>
                    "<groupNo Type=\"uint\" Value=\"1\"/><abortOnError Type=\"uint\" Value=\"0\"/></SmlMsgHeader><SmlSetProcParReq Type=\"record\"><serverId Type=\"data\" Value=\"" + CommonResources.get0xHexNumber(ServerID) + "\"/>";

            if (Username != null) buffer = buffer + "<username Type=\"data\" Value=\"" + CommonResources.GetXMLConformedString(Username) + "\"/>";
            if (Password != null) buffer = buffer + "<password Type=\"data\" Value=\"" + CommonResources.GetXMLConformedString(Password) + "\"/>";

            // The request starts exactly like the read request; the difference begins after
            // parTreePath is closed.
            buffer = buffer + "<parTreePath Type=\"record\">";

            if (path6 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path6 + "\"/>";
            if (path5 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path5 + "\"/>";
            if (path4 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path4 + "\"/>";
            if (path3 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path3 + "\"/>";
            if (path2 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path2 + "\"/>";
            if (path1 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path1 + "\"/>";

            // Unlike the read request, parTreePath is closed here and followed by a parTree whose
            // parName repeats the leaf obisNr.
            buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + obisNr + "\"/></parTreePath>";

            // Only nv.Value passes through GetXMLConformedString; obisNr and valType come from the
            // path table and are inserted as stored. The parTree has no child_List, so this form
            // writes leaves only.
            buffer = buffer + "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"" + obisNr + "\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\" /><value Type=\"" + valType + "\" Value=\"" + CommonResources.GetXMLConformedString(nv.Value) + "\" /></procParVal></parTree></SmlSetProcParReq></SmlMessage>";

            return buffer;
        }

        #region Write a meter log with sequences
        /// <summary>
        /// Builds one SmlSetProcParReq for an ObisObj tree. parTreePath comes from ValueList.path,
        /// the outer parTree is named after its obisNr, and its contents come from
        /// Build_SmlWriteList_Request. Friendlyname is the key in TIdList, while the stored
        /// NameToTID.FriendlyName is the path's obisNr, so the two differ whenever callers pass a
        /// composite key such as "N" + path1 + ";" + obisNr. Unlike the other builders, this one
        /// returns null instead of throwing.
        /// </summary>
        public string Build_SmlWriteListMessage_Request(string Friendlyname, ObisObj ValueList, string ServerID, string Username, string Password, CommonData.TID_List TIdList)
        {
            // Every exception inside is caught and turned into a null result, for example one from
            // casting ValueList.value to ObisList or from the lookups of procParVal and
            // child_List. Callers append the result with +, and a null string adds nothing, so a
            // failed message drops out of the document while the rest is still sent.
            try
            {
                CommonData.NameToTID tidInfo = new CommonData.NameToTID();

                string path6 = "";
                string path5 = "";
                string path4 = "";
                string path3 = "";
                string path2 = "";
                string path1 = "";
                string obisNr = "";
                string valType = "";

                // ValueList.path is dereferenced without a check. A missing path raises an
                // exception that the catch below converts into null.
                path6 = ValueList.path.path6;
                path5 = ValueList.path.path5;
                path4 = ValueList.path.path4;
                path3 = ValueList.path.path3;
                path2 = ValueList.path.path2;
                path1 = ValueList.path.path1;
                obisNr = ValueList.path.obisNr;
                valType = ValueList.path.type;

                string newTID = generateNextTID();

                // The recorded name is the path's obisNr, not the Friendlyname key under which the
                // entry is filed.
                tidInfo.FriendlyName = ValueList.path.obisNr;
                tidInfo.TID = newTID;
                tidInfo.ServerID = ServerID;
                // From here on, an exception leaves this TIdList entry in place even though the
                // method returns null and no message carries its TID.
                TIdList.Requests.Add(Friendlyname, tidInfo);

                string buffer = "";
                // Build MUC-SmlMessage-Telegram //

                buffer = buffer + "<SmlMessage><SmlMsgHeader Type=\"record\"><transactionId Type=\"data\" Value=\"" + newTID + "\" />" +//<TID>
                        "<groupNo Type=\"uint\" Value=\"1\"/><abortOnError Type=\"uint\" Value=\"0\"/></SmlMsgHeader><SmlSetProcParReq Type=\"record\"><serverId Type=\"data\" Value=\"" + CommonResources.get0xHexNumber(ServerID) + "\"/>";

                if (Username != null) buffer = buffer + "<username Type=\"data\" Value=\"" + CommonResources.GetXMLConformedString(Username) + "\"/>";
                if (Password != null) buffer = buffer + "<password Type=\"data\" Value=\"" + CommonResources.GetXMLConformedString(Password) + "\"/>";

                buffer = buffer + "<parTreePath Type=\"record\">";

                if (path6 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path6 + "\"/>";
                if (path5 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path5 + "\"/>";
                if (path4 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path4 + "\"/>";
                if (path3 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path3 + "\"/>";
                if (path2 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path2 + "\"/>";
                if (path1 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path1 + "\"/>";

                buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + obisNr + "\"/></parTreePath>";

                // The outer parTree stays open across the branch below; its closing tag is
                // appended after both branches.
                buffer = buffer + "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"" + obisNr + "\"/>";

                // A sequence node is expected to hold two named entries in its ObisList:
                // procParVal, the node's own value, and child_List, the node holding its children.
                // The own value is written before the children.
                if (ValueList.IsSequence)
                {
                    ObisObj procParVal = ((ObisList)ValueList.value).ElementList["procParVal"];
                    ObisObj child_list = ((ObisList)ValueList.value).ElementList["child_List"];

                    // An invalid own value is left out entirely rather than written empty, so a
                    // sequence without one carries only its children.
                    if (procParVal.ValueIsValid)
                        buffer = buffer + "<procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\" /><value Type=\"" + procParVal.type + "\" Value=\"" + CommonResources.GetXMLConformedString(procParVal.value.ToString()) + "\" /></procParVal>";

                    // child_List becomes the root passed to Build_SmlWriteList_Request, so its own
                    // IsSequence flag decides how the next level is rendered.
                    buffer = buffer + Build_SmlWriteList_Request(child_list, ServerID, Username, Password, TIdList);
                }
                else
                {
                    // A plain node is handed over as is. Build_SmlWriteList_Request wraps its
                    // elements in child_List, or returns "" for an empty list, which leaves an
                    // outer parTree holding only parName.
                    buffer = buffer + Build_SmlWriteList_Request(ValueList, ServerID, Username, Password, TIdList);
                }

                // Closes the outer parTree, the request and the SmlMessage, giving one complete
                // message to be placed between head and tail.
                buffer = buffer + "</parTree></SmlSetProcParReq></SmlMessage>";

                return buffer;
            }
            catch
            {
                // null, not "", signals failure here; the callers' string concatenation treats
                // both alike.
                return null;

            }

        }

        /// <summary>
        /// Same envelope as Build_SmlWriteListMessage_Request, but for a leaf: the object's own
        /// value becomes procParVal and no child_List is written. With ValueIsValid false, the
        /// parTree holds only parName. There is no catch here, so a missing path, or a null value
        /// while ValueIsValid is true, throws to the caller.
        /// </summary>
        public string Build_SmlWriteProcParValMessage_Request(string Friendlyname, ObisObj ValueObj, string ServerID, string Username, string Password, CommonData.TID_List TIdList)
        {
            CommonData.NameToTID tidInfo = new CommonData.NameToTID();

            string path6 = "";
            string path5 = "";
            string path4 = "";
            string path3 = "";
            string path2 = "";
            string path1 = "";
            string obisNr = "";
            string valType = "";

            path6 = ValueObj.path.path6;
            path5 = ValueObj.path.path5;
            path4 = ValueObj.path.path4;
            path3 = ValueObj.path.path3;
            path2 = ValueObj.path.path2;
            path1 = ValueObj.path.path1;
            obisNr = ValueObj.path.obisNr;
            valType = ValueObj.path.type;

            string newTID = generateNextTID();

            // As in the list variant, the recorded name is the obisNr, and the entry is filed
            // under the Friendlyname key.
            tidInfo.FriendlyName = ValueObj.path.obisNr;
            tidInfo.TID = newTID;
            tidInfo.ServerID = ServerID;
            TIdList.Requests.Add(Friendlyname, tidInfo);

            string buffer = "";
            // Build MUC-SmlMessage-Telegram //

            buffer = buffer + "<SmlMessage><SmlMsgHeader Type=\"record\"><transactionId Type=\"data\" Value=\"" + newTID + "\" />" +//<TID>
                    "<groupNo Type=\"uint\" Value=\"1\"/><abortOnError Type=\"uint\" Value=\"0\"/></SmlMsgHeader><SmlSetProcParReq Type=\"record\"><serverId Type=\"data\" Value=\"" + CommonResources.get0xHexNumber(ServerID) + "\"/>";

            if (Username != null) buffer = buffer + "<username Type=\"data\" Value=\"" + CommonResources.GetXMLConformedString(Username) + "\"/>";
            if (Password != null) buffer = buffer + "<password Type=\"data\" Value=\"" + CommonResources.GetXMLConformedString(Password) + "\"/>";

            buffer = buffer + "<parTreePath Type=\"record\">";

            if (path6 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path6 + "\"/>";
            if (path5 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path5 + "\"/>";
            if (path4 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path4 + "\"/>";
            if (path3 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path3 + "\"/>";
            if (path2 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path2 + "\"/>";
            if (path1 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path1 + "\"/>";

            buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + obisNr + "\"/></parTreePath>";

            // parName repeats the leaf obisNr, which therefore appears both as the last path entry
            // and as the parTree name.
            buffer = buffer + "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"" + obisNr + "\"/>";

            // The Type attribute comes from ValueObj.type, not from path.type. The value comes
            // from ValueObj.value.ToString() through GetXMLConformedString.
            if (ValueObj.ValueIsValid)
                buffer = buffer + "<procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\" /><value Type=\"" + ValueObj.type + "\" Value=\"" + CommonResources.GetXMLConformedString(ValueObj.value.ToString()) + "\" /></procParVal>";

            // The parTree is closed without children, which is what distinguishes this leaf form
            // from the list writer.
            buffer = buffer + "</parTree></SmlSetProcParReq></SmlMessage>";

            return buffer;
        }


        /// <param name="ValueList">ObisList</param>
        public string Build_SmlWriteList_Request(ObisObj ValueList, string ServerID, string Username, string Password, CommonData.TID_List TIdList)
        {
            // Renders the child_List of a node whose value is an ObisList, recursing through
            // Build_SmlWriteValue_Request. ValueList.value must be an ObisList, or the cast
            // throws. The result is a fragment meant to sit inside an open parTree, never a whole
            // message, and it registers no TIDs.
            string buffer = "";

            // The emptiness check runs before the sequence test, so an empty ElementList yields ""
            // whether or not the node is a sequence.
            if (((ObisList)ValueList.value).ElementList.Count > 0)
            {

                if (ValueList.IsSequence) // handelt es sich um eine Sequence ?
                {
                    // Behandlung des procParVal Objektes innerhalb der Sequence
                    ObisObj procParVal = ((ObisList)ValueList.value).ElementList["procParVal"];
                    // Same two-entry layout as in Build_SmlWriteListMessage_Request. At this depth
                    // the own value is written here, and the children are wrapped in child_List
                    // here rather than by the caller.
                    ObisObj child_list = ((ObisList)ValueList.value).ElementList["child_List"];

                    if (procParVal.ValueIsValid)
                        buffer = buffer + "<procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\" /><value Type=\"" + procParVal.type + "\" Value=\"" + CommonResources.GetXMLConformedString(procParVal.value.ToString()) + "\" /></procParVal>";

                    // child_List is opened even when child_list holds nothing, which then yields
                    // an empty child_List element.
                    buffer = buffer + "<child_List Type=\"record\">";

                    // aktuelle Position an Parser übergeben:
                    buffer = buffer + Build_SmlWriteValue_Request(child_list, ServerID, Username, Password, TIdList);

                    // schließe innere Sequence ab.
                    buffer = buffer + "</child_List>";
                }
                else //es gibt keine Sequence -> einfach den Inhalt der ObisListe lesen:
                {
                    // buffer is still empty on this branch, so assigning instead of appending
                    // gives the same result.
                    buffer = "<child_List Type=\"record\">";

                    // aktuelle Position an Parser übergeben:
                    buffer = buffer + Build_SmlWriteValue_Request(ValueList, ServerID, Username, Password, TIdList);

                    // schließe innere Sequence ab.
                    buffer = buffer + "</child_List>";
                }
            }

            // An empty list returns "", so a parTree built around it carries only its parName.
            return buffer;
        }

        /// <summary>
        /// Emits one parTree per element, in the ElementList's enumeration order, each named after
        /// that element's obisNr; dictionary keys are not written. Elements with children recurse
        /// into Build_SmlWriteList_Request, so the two methods walk the tree depth-first. Leaves
        /// with ValueIsValid false give a bare parTree, the form the delete requests in this class
        /// use.
        /// </summary>
        public string Build_SmlWriteValue_Request(ObisObj ValueList, string ServerID, string Username, string Password, CommonData.TID_List TIdList)
        {
            string buffer = "";

            // Precondition: ValueList.value holds an ObisList, since the cast is unchecked.
            foreach (ObisObj obis in ((ObisList)ValueList.value).ElementList.Values)
            {
                buffer = buffer + "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"" + obis.path.obisNr + "\"/>";

                // Children take precedence: a node with HasChildNodes set never writes its own
                // value in this method, only through the sequence handling of
                // Build_SmlWriteList_Request.
                if (obis.HasChildNodes)
                {
                    buffer = buffer + Build_SmlWriteList_Request(obis, ServerID, Username, Password, TIdList);
                }
                else
                {
                    // An invalid leaf skips straight to the closing tag, leaving a parTree that
                    // names the object but carries no value.
                    if (obis.ValueIsValid)
                    {
                        // spezielle Behandlung für Datumswerte und PeriodEntries:
                        if (obis.type == "record")
                        {
                            // datumswert:
                            if (obis.subtype == "2")
                            {
                                // A record with subtype "2" gets procParVal choice 4, wrapping an
                                // SmlTime with inner choice 2 and the value's ToString as a uint.
                                // That value does not pass through GetXMLConformedString.
                                // Build_WriteSetTime_Request produces leaves of exactly this kind.
                                buffer = buffer + "<procParVal Type=\"record\"><type Type=\"uint\" Value=\"4\" /><value Type=\"" + obis.type + "\">" +
                                                    "<SmlTime Type=\"record\"><type Type=\"uint\" Value=\"2\" /><value Type=\"uint\" Value=\"" + obis.value.ToString() + "\" /></SmlTime>" +
                                                    "</value></procParVal>";                                
                            }
                            // PeriodEntryList:
                            if (obis.subtype == "10")
                            {
                                // A record with subtype "10" gets procParVal choice 2, wrapping an
                                // SmlPeriodEntry built from ObjName, UnitAsNumber, Scaler and
                                // Value of a CommonData.PeriodEntry; obis.value must be of that
                                // type or the casts throw. A record with any other subtype matches
                                // neither test, and its parTree gets no value.
                                buffer = buffer + "<procParVal Type=\"record\"><type Type=\"uint\" Value=\"2\" /><value Type=\"record\">" +
                                                "<SmlPeriodEntry Type=\"record\"><objName Type=\"uint64\" Value=\"" + ((CommonData.PeriodEntry)obis.value).ObjName + "\" /><unit Type=\"uint\" Value=\"" + ((CommonData.PeriodEntry)obis.value).UnitAsNumber + "\" />" +
                                                "<scaler Type=\"int\" Value=\"" + ((CommonData.PeriodEntry)obis.value).Scaler + "\" /><value Type=\"uint\" Value=\"" + ((CommonData.PeriodEntry)obis.value).Value + "\" /></SmlPeriodEntry>" +
                                                "</value></procParVal>";
                            }
                        }
                        else
                        {
                            // Every non-record type takes the plain form, choice 1, with the
                            // ObisObj's type string as the Type attribute, for instance "data" in
                            // the rule writers below.
                            buffer = buffer + "<procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\" /><value Type=\"" + obis.type + "\" Value=\"" + CommonResources.GetXMLConformedString(obis.value.ToString()) + "\" /></procParVal>";
                        }
                    }
                }

                // Closed for every element, whatever branch ran, which keeps the nesting balanced.
                buffer = buffer + "</parTree>";
            }

            // The concatenated parTrees are returned without a surrounding element. The caller
            // supplies child_List or places them directly in the request.
            return buffer;
        }
        #endregion Write a meter log with sequences

        #region Read a meter log with sequences
        /// <summary>
        /// Same lookup as the simple read: an unknown FriendlyName leaves sp null, which yields a
        /// one-entry empty tree path.
        /// </summary>
        public string Build_SmlGetProfileList_Request(CommonData.GetProfileListReqSequence ProfileListReq, string FriendlyName, CommonData.TID_List TIdList)
        {
            /* jetzt bauen wir das SmlGetProcProfileReq Telegramm */
            SearchPath sp;
            PathList.Path.TryGetValue(FriendlyName, out sp);

            return Build_SmlGetProfileList_Request(ProfileListReq, FriendlyName, sp, TIdList);
        }

        /// <summary>
        /// Builds one SmlGetProfileReq. Server ID and credentials come from ProfileListReq rather
        /// than from separate arguments, and the TID entry records ProfileListReq.serverId. After
        /// the credentials come the time range, then the tree path, then an optional object list,
        /// in that order.
        /// </summary>
        public string Build_SmlGetProfileList_Request(CommonData.GetProfileListReqSequence ProfileListReq, string FriendlyName, SearchPath sp, CommonData.TID_List TIdList)
        {
            CommonData.NameToTID tidInfo = new CommonData.NameToTID();

            string path6 = "";
            string path5 = "";
            string path4 = "";
            string path3 = "";
            string path2 = "";
            string path1 = "";
            string obisNr = "";

            if (sp != null)
            {
                path6 = sp.path6;
                path5 = sp.path5;
                path4 = sp.path4;
                path3 = sp.path3;
                path2 = sp.path2;
                path1 = sp.path1;
                obisNr = sp.obisNr;
            }

            // TID drawn and registered under FriendlyName before any XML is built, as in the other
            // request builders.
            string newTID = generateNextTID();

            tidInfo.FriendlyName = FriendlyName;
            tidInfo.TID = newTID;
            tidInfo.ServerID = ProfileListReq.serverId;
            TIdList.Requests.Add(FriendlyName, tidInfo);

            string buffer = "";
            // Build MUC-SmlMessage-Telegram //
            buffer = buffer + "<SmlMessage><SmlMsgHeader Type=\"record\"><transactionId Type=\"data\" Value=\"" + newTID + "\" />" + 
                    "<groupNo Type=\"uint\" Value=\"1\"/><abortOnError Type=\"uint\" Value=\"0\"/></SmlMsgHeader><SmlGetProfileReq Type=\"record\"><serverId Type=\"data\" Value=\"" + CommonResources.get0xHexNumber(ProfileListReq.serverId) + "\"/>";

            if (ProfileListReq.username != null) buffer = buffer + "<username Type=\"data\" Value=\"" + CommonResources.GetXMLConformedString(ProfileListReq.username) + "\"/>";
            if (ProfileListReq.password != null) buffer = buffer + "<password Type=\"data\" Value=\"" + CommonResources.GetXMLConformedString(ProfileListReq.password) + "\"/>";

            // time types can be: seconds since 1970 (0x01) or 
            //                    seconds since device reset (0x02)

            if (ProfileListReq.beginTimeChoice == 1)
                buffer = buffer + "<beginTime Type=\"record\"><type Type=\"uint\" Value=\"1\" /><value Type=\"uint\" Value=\"" + ProfileListReq.beginTime.ToString() + "\" /></beginTime>";
            else
                buffer = buffer + "<beginTime Type=\"record\"><type Type=\"uint\" Value=\"2\" /><value Type=\"uint\" Value=\"" + ProfileListReq.beginTime.ToString() + "\" /></beginTime>";


            // Only the value 1 selects choice 1; any other value, including 0, selects choice 2,
            // here as for the begin time above. Both times are written with ToString and no
            // padding.
            if (ProfileListReq.endTimeChoice == 1)
                buffer = buffer + "<endTime Type=\"record\"><type Type=\"uint\" Value=\"1\" /><value Type=\"uint\" Value=\"" + ProfileListReq.endTime.ToString() + "\" /></endTime>";
            else
                buffer = buffer + "<endTime Type=\"record\"><type Type=\"uint\" Value=\"2\" /><value Type=\"uint\" Value=\"" + ProfileListReq.endTime.ToString() + "\" /></endTime>";


            // The tree path follows the time range and uses the same outermost-first order as the
            // read request.
            buffer = buffer + "<parTreePath Type=\"record\">";

            if (path6 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path6 + "\"/>";
            if (path5 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path5 + "\"/>";
            if (path4 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path4 + "\"/>";
            if (path3 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path3 + "\"/>";
            if (path2 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path2 + "\"/>";
            if (path1 != "") buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + path1 + "\"/>";

            buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + obisNr + "\"/></parTreePath>";

            // object_List must be non-null because Count is read unconditionally. An empty list
            // leaves the element out instead of sending it empty. Entries are inserted as given,
            // without GetXMLConformedString.
            if (ProfileListReq.object_List.Count > 0)
            {
                buffer = buffer + "<object_List  Type=\"record\">";

                foreach (string obis in ProfileListReq.object_List)
                {
                    buffer = buffer + "<object_List_Entry Type=\"uint64\" Value=\"" + obis + "\" />";                            
                }

                buffer = buffer + "</object_List>";
            }


            // No parTree follows: a profile request ends after the path and the optional object
            // list.
            buffer = buffer + "</SmlGetProfileReq></SmlMessage>";

            return buffer;
        }
        #endregion Read a meter log with sequences

        #region GetList
        /// <summary>
        /// Builds one SmlGetListReq, which names the client ID as well as the server ID. The list
        /// name is a constant, so the XML depends on neither FriendlyName nor sp. FriendlyName only
        /// keys the TID entry, which records ProfileListReq.serverId.
        /// </summary>
        public string Build_SmlGetList_Request(CommonData.GetProfileListReqSequence ProfileListReq, string FriendlyName, SearchPath sp, CommonData.TID_List TIdList)
        {
            CommonData.NameToTID tidInfo = new CommonData.NameToTID();

            string path6 = "";
            string path5 = "";
            string path4 = "";
            string path3 = "";
            string path2 = "";
            string path1 = "";
            string obisNr = "";

            if (sp != null)
            {
                path6 = sp.path6;
                path5 = sp.path5;
                path4 = sp.path4;
                path3 = sp.path3;
                path2 = sp.path2;
                path1 = sp.path1;
                obisNr = sp.obisNr;
            }

            string newTID = generateNextTID();

            tidInfo.FriendlyName = FriendlyName;
            tidInfo.TID = newTID;
            tidInfo.ServerID = ProfileListReq.serverId;
            TIdList.Requests.Add(FriendlyName, tidInfo);    

            string buffer = "";
            // Build MUC-SmlMessage-Telegram //
            buffer = buffer + "<SmlMessage><SmlMsgHeader Type=\"record\"><transactionId Type=\"data\" Value=\"" + newTID + "\" />" +
                    "<groupNo Type=\"uint\" Value=\"1\"/><abortOnError Type=\"uint\" Value=\"0\"/></SmlMsgHeader><SmlGetListReq Type=\"record\">" +
                    "<clientId Type=\"data\" Value=\"" + CommonResources.get0xHexNumber(CommonResources.ClientId) + "\"/><serverId Type=\"data\" Value=\"" + CommonResources.get0xHexNumber(ProfileListReq.serverId) + "\"/>";

            // Credentials come from ProfileListReq, with the same null rule as elsewhere.
            if (ProfileListReq.username != null) buffer = buffer + "<username Type=\"data\" Value=\"" + CommonResources.GetXMLConformedString(ProfileListReq.username) + "\"/>";
            if (ProfileListReq.password != null) buffer = buffer + "<password Type=\"data\" Value=\"" + CommonResources.GetXMLConformedString(ProfileListReq.password) + "\"/>";

            // Fixed list name; this method cannot request any other list.
            buffer = buffer + "<listName Type=\"data\" Value=\"0x0100010801FF\"/>";

            buffer = buffer + "</SmlGetListReq></SmlMessage>";

            return buffer;
        }
        #endregion GetList

        #region MUC functions
        /// <summary>
        /// Writes a time value through a one-element ObisObj tree whose leaf is a record with
        /// subtype "2", so Build_SmlWriteValue_Request renders it as SmlTime. The message is
        /// assembled here rather than by Build_SmlWriteListMessage_Request. Its parTreePath holds
        /// only the leaf's obisNr, and the parTree comes straight from the element loop, with no
        /// outer parTree or child_List around it.
        /// </summary>
        public XmlDocument Build_WriteSetTime_Request(CommonData.NameValue nv, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();
            CommonData.NameToTID tidInfo = new CommonData.NameToTID();

            // Unlike the other builders, the TID is drawn before buildHEAD runs. The two counters
            // are independent, so only the order of drawing changes.
            string newTID = generateNextTID();

            tidInfo.FriendlyName = nv.FriendlyName;
            tidInfo.TID = newTID;
            tidInfo.ServerID = ServerID;
            tid_list.Requests.Add(nv.FriendlyName, tidInfo);
     
            // Build Write Request
            ObisObj ob_root = new ObisObj();
            ObisList ob_lst = new ObisList();
            ob_root.FriendlyName = nv.FriendlyName;
            // Only ob_root.value is read below. Build_SmlWriteValue_Request iterates its elements
            // and ignores the root's own flags.
            ob_root.HasChildNodes = true;
            ob_root.value = ob_lst;
            ob_root.ValueIsValid = true;

            ObisObj ob_time = new ObisObj();
            // Looked up with the indexer rather than TryGetValue, so the name has to exist in
            // PathList.Path. Only the path's obisNr is used below; its upper levels are not
            // written.
            SearchPath path = PathList.Path[nv.FriendlyName];
            ob_time.path = path;
            // Subtype "2" on a record is what selects the SmlTime form in
            // Build_SmlWriteValue_Request.
            ob_time.subtype = "2";
            ob_time.type = "record";
            // The value is written into SmlTime's uint element by ToString, without
            // GetXMLConformedString, so it should already be a plain number in text form.
            ob_time.value = nv.Value;
            ob_time.ValueIsValid = true;
            ob_time.FriendlyName = nv.FriendlyName;
     
            // The element key does not affect the output; parName comes from path.obisNr.
            ob_lst.ElementList.Add(nv.FriendlyName, ob_time);
    
            string buffer = buildHEAD(ServerID, Username, Password);

            // Build MUC-SmlMessage-Telegram //
            buffer = buffer + "<SmlMessage><SmlMsgHeader Type=\"record\"><transactionId Type=\"data\" Value=\"" + newTID + "\" />"+//<TID>
                    "<groupNo Type=\"uint\" Value=\"1\"/><abortOnError Type=\"uint\" Value=\"0\"/></SmlMsgHeader><SmlSetProcParReq Type=\"record\"><serverId Type=\"data\" Value=\"" + CommonResources.get0xHexNumber(ServerID) + "\"/>";

            if (Username != null) buffer = buffer + "<username Type=\"data\" Value=\"" + CommonResources.GetXMLConformedString(Username) + "\"/>";
            if (Password != null) buffer = buffer + "<password Type=\"data\" Value=\"" + CommonResources.GetXMLConformedString(Password) + "\"/>";

            // Opens the tree path. Unlike Build_SimpleSmlWriteMessage_Request, no outer levels are
            // added before the leaf.
            buffer = buffer + "<parTreePath Type=\"record\">";

            buffer = buffer + "<path_Entry Type=\"uint64\" Value=\"" + ob_time.path.obisNr + "\"/></parTreePath>";

            // Returns one parTree holding the SmlTime procParVal. It registers no TID, so tid_list
            // still holds only the entry made above.
            buffer = buffer + Build_SmlWriteValue_Request(ob_root, ServerID, Username, Password, tid_list);

            // Closes the request here, since no outer parTree was opened around the element.
            buffer = buffer + "</SmlSetProcParReq></SmlMessage>";

            buffer = buffer + buildTAIL();

            // LoadXml parses the whole file. If the concatenation is not well-formed, it throws
            // XmlException, and the exception leaves the method before TIDs is assigned.
            doc.LoadXml(buffer);

            // TIDs is assigned only after a successful parse; the list pairs each friendly name
            // with the transactionId inside doc.
            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Reads the PushSecurity_Root subtree with one GetProcPar request, so the returned list
        /// holds that single name.
        /// </summary>
        public XmlDocument Build_ReadPushSecurity_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            /* zuerst bauen wir das Head-Telegramm */
            string buffer = buildHEAD(ServerID, Username, Password);

            // Build_SimpleSmlMessage_Request returns a bare SmlMessage; the SmlFile framing is
            // supplied here by the head and tail.
            buffer = buffer + Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PushSecurity_Root", tid_list);

            buffer = buffer + buildTAIL();

            // Parsing happens only after every fragment is in place, so a malformed piece fails
            // here rather than where it was built.
            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Scalar writes come first, then one tree write per ObisObj in swList. Either argument may
        /// be null and is then skipped; with both null, the file holds only the open and close
        /// requests.
        /// </summary>
        public XmlDocument Build_WritePushSecurity_Request(CommonData.Value_List WriteValues, List<ObisObj> swList, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            if (WriteValues != null)
            {
                // Each NameValue gives one SmlSetProcParReq with its own TID, in the enumeration
                // order of WriteValues.Values.
                foreach (CommonData.NameValue nv in WriteValues.Values.Values)
                {
                    buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
                }
            }

            if (swList != null)
            {
                foreach (ObisObj obj in swList)
                {
                    // The key is "N" + path1 + ";" + obisNr: path1 "0x01" and obisNr "0x02" give
                    // "N0x01;0x02". Objects that differ only in other path levels therefore share
                    // a key.
                    buffer = buffer + Build_SmlWriteListMessage_Request("N" + obj.path.path1 + ";" + obj.path.obisNr, obj, ServerID, Username, Password, tid_list);
                }
            }

            buffer = buffer + buildTAIL();

            // One parse for the whole write; the returned list then holds one entry per scalar and
            // one per tree object.
            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;

        }

        /// <summary>
        /// Reads the SummerWinter_Root subtree in one request.
        /// </summary>
        public XmlDocument Build_ReadSummerWinter_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            buffer = buffer + Build_SimpleSmlMessage_Request(ServerID, Username, Password, "SummerWinter_Root", tid_list);

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Same layout as Build_WritePushSecurity_Request: optional scalar writes, then optional
        /// tree writes keyed "N" + path1 + ";" + obisNr.
        /// </summary>
        public XmlDocument Build_WriteSummerWinter_Request(CommonData.Value_List WriteValues, List<ObisObj> swList, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            if (WriteValues != null)
            {
                foreach (CommonData.NameValue nv in WriteValues.Values.Values)
                {
                    buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
                }
            }

            if (swList != null)
            {
                foreach (ObisObj obj in swList)
                {
                    buffer = buffer + Build_SmlWriteListMessage_Request("N" + obj.path.path1 + ";" + obj.path.obisNr, obj, ServerID, Username, Password, tid_list);
                }
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Reads the single object MUC_UTC_Time; the returned list holds only that name.
        /// </summary>
        public XmlDocument Build_ReadSweepMirror_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            buffer = buffer + Build_SimpleSmlMessage_Request(ServerID, Username, Password, "MUC_UTC_Time", tid_list);

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// WriteValues must be non-null here, since the loop runs without a check. Each NameValue
        /// becomes one scalar write.
        /// </summary>
        public XmlDocument Build_WriteSweepMirror_Request(CommonData.Value_List WriteValues , string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            foreach (CommonData.NameValue nv in WriteValues.Values.Values)
            {
                buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
            }

            buffer = buffer + buildTAIL(); 

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Reads device class, manufacturer and firmware list in one file.
        /// </summary>
        public XmlDocument Build_DeviceInfo_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // C# evaluates the operands of + left to right, so buildHEAD draws the reqFileId first
            // and the three reads receive consecutive TIDs in the order listed.
            string buffer = buildHEAD(ServerID, Username, Password) +
                /* Hersteller, Gerätetyp, FirmwareVer anfragen */
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GeraeteIdentifikation_GeraeteKlasse", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GeraeteIdentifikation_Hersteller", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GeraeteIdentifikation_FwListe", tid_list) +
                buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// One scalar write per NameValue; WriteValues must be non-null.
        /// </summary>
        public XmlDocument Build_CreateSnapshotWrite_Request(CommonData.Value_List WriteValues, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();
            string buffer = buildHEAD(ServerID, Username, Password);

            foreach (CommonData.NameValue nv in WriteValues.Values.Values)
            {
                buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
    
        }

        /// <summary>
        /// Header server ID and credentials come from ProfileListReq. The profile request addresses
        /// the path registered as ServiceSnapshot; an unknown name there would give an empty tree
        /// path.
        /// </summary>
        public XmlDocument Build_GetSnapshot_Request(CommonData.GetProfileListReqSequence ProfileListReq, out CommonData.TID_List TIDs)
        {
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ProfileListReq.serverId, ProfileListReq.username, ProfileListReq.password) +
                Build_SmlGetProfileList_Request(ProfileListReq, "ServiceSnapshot", tid_list) +
                buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Reads BJSQI_Schnittstelle_aktiv, BJSQI_Port and BJSQI_Dauer_Verbindungsaufbau, in that
        /// order, each under its own TID.
        /// </summary>
        public XmlDocument Build_BJSQIRead_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();
            string buffer = buildHEAD(ServerID, Username, Password) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "BJSQI_Schnittstelle_aktiv", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "BJSQI_Port", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "BJSQI_Dauer_Verbindungsaufbau", tid_list) +
                buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Scalar writes only; WriteValues must be non-null because the loop has no check.
        /// </summary>
        public XmlDocument Build_BJSQIWrite_Request(CommonData.Value_List WriteValues, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();
            
            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            foreach (CommonData.NameValue nv in WriteValues.Values.Values)
            {
                buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
            }

            buffer = buffer + buildTAIL(); 

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Three BJXQI reads in one file, keyed by their PathList names.
        /// </summary>
        public XmlDocument Build_BJXQIRead_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            /* zuerst bauen wir das Head-Telegramm */
            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "BJXQI_Schnittstelle_aktiv", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "BJXQI_Http_Port", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "BJXQI_Https_Port", tid_list) + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Scalar writes only; WriteValues must be non-null because the loop has no check.
        /// </summary>
        public XmlDocument Build_BJXQIWrite_Request(CommonData.Value_List WriteValues, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = "";
            // Build SML-Buffer
            buffer = buildHEAD(ServerID, Username, Password);

            foreach (CommonData.NameValue nv in WriteValues.Values.Values)
            {
                buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
            }

            buffer = buffer + buildTAIL(); 

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Four BJBSQI reads plus AktiveSensoren_Root, all in one file.
        /// </summary>
        public XmlDocument Build_BJBSQIRead_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "BJBSQI_Schnittstelle_aktiv", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "BJBSQI_Displays", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "BJBSQI_MeterInfo", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "BJBSQI_KNX_RF_Id", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "AktiveSensoren_Root", tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }


        /// <summary>
        /// Reads BJBSQI_Username, BJBSQI_Passwort and both mapping lists. The credential objects
        /// are read like any other value.
        /// </summary>
        public XmlDocument Build_BJBSQIMappedDataRead_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "BJBSQI_Username", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "BJBSQI_Passwort", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "BJBSQI_MappedCollectors", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "BJBSQI_MappedMeters", tid_list) +
                buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Optional scalar writes, then one tree write per mapped collector, then one per mapped
        /// meter. Both lists use the "N" + path1 + ";" + obisNr key, so a collector and a meter
        /// with equal path1 and obisNr would share a key in tid_list.
        /// </summary>
        public XmlDocument Build_BJBSQIMappedDataWrite_Request(CommonData.Value_List WriteValues, List<ObisObj> mappedCollectorList, List<ObisObj> mappedMeterList, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();
            string buffer = buildHEAD(ServerID, Username, Password);

            if (WriteValues != null)
            {
                foreach (CommonData.NameValue nv in WriteValues.Values.Values)
                {
                    buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
                }
            }

            if (mappedCollectorList != null)
            {
                foreach (ObisObj obj in mappedCollectorList)
                {
                    string FriendlyName = "N" + obj.path.path1 + ";" + obj.path.obisNr;

                    buffer = buffer + Build_SmlWriteListMessage_Request(FriendlyName, obj, ServerID, Username, Password, tid_list);
                }
            }


            if (mappedMeterList != null)
            {
                foreach (ObisObj obj in mappedMeterList)
                {
                    string FriendlyName = "N" + obj.path.path1 + ";" + obj.path.obisNr;

                    buffer = buffer + Build_SmlWriteListMessage_Request(FriendlyName, obj, ServerID, Username, Password, tid_list);
                }
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;    
        }

        /// <summary>
        /// Same pattern as Build_BJBSQIMappedDataWrite_Request, with display objects first and
        /// meter objects second.
        /// </summary>
        public XmlDocument Build_BJBSQIDataWrite_Request(CommonData.Value_List WriteValues, List<ObisObj> displayList, List<ObisObj> meterList, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();
            string buffer = buildHEAD(ServerID, Username, Password);

            if (WriteValues != null)
            {
                foreach (CommonData.NameValue nv in WriteValues.Values.Values)
                {
                    buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
                }
            }

            if (displayList != null)
            {
                foreach (ObisObj obj in displayList)
                {
                    string FriendlyName = "N" + obj.path.path1 + ";" + obj.path.obisNr;

                    buffer = buffer + Build_SmlWriteListMessage_Request(FriendlyName, obj, ServerID, Username, Password, tid_list);
                }
            }


            if (meterList != null)
            {
                foreach (ObisObj obj in meterList)
                {
                    string FriendlyName = "N" + obj.path.path1 + ";" + obj.path.obisNr;

                    buffer = buffer + Build_SmlWriteListMessage_Request(FriendlyName, obj, ServerID, Username, Password, tid_list);
                }
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;    
        }

        /// <summary>
        /// Five PLC reads in one file. Build_DCPlcRead_Request sends the same five first and adds
        /// three more.
        /// </summary>
        public XmlDocument Build_PlcRead_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {   
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            /* zuerst bauen wir das Head-Telegramm */
            string buffer = buildHEAD(ServerID, Username, Password) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_UtilityID", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_Sendeleistung", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_Dyn_DSN", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_Dyn_NW_ID", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_Dyn_SigQ", tid_list) +
                buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;

        }

        /// <summary>
        /// Extends the Build_PlcRead_Request set with PLC_HourSyncInterval and the two PLC_Status
        /// reads that Build_DCPlcNetworkStatusRead_Request also sends.
        /// </summary>
        public XmlDocument Build_DCPlcRead_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_UtilityID", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_Sendeleistung", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_Dyn_DSN", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_Dyn_NW_ID", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_Dyn_SigQ", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_HourSyncInterval", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_Status_ConnectsRemaining", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_Status_EndTimeOfSynchronisation", tid_list) +
                buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }        

        /// <summary>
        /// Scalar writes only; WriteValues must be non-null.
        /// </summary>
        public XmlDocument Build_DcPlcWrite_Request(CommonData.Value_List WriteValues, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            foreach (CommonData.NameValue nv in WriteValues.Values.Values)
            {
                buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Ten PLC network settings in one file, each under its own TID, in the listed order.
        /// </summary>
        public XmlDocument Build_DCPlcNetworkRead_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_networkSizeMax", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_networkRunMLevelMax", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_connectionsPerDay", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_synchronisationDutyCycle", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_synchronisationDutyCycleMinUsage", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_synchronisationRetries", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_synchronisationStarttime", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_compression", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_synchronisationHistValues", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_trace", tid_list) +
                buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Each element of ValueList is split out into its own one-element wrapper that borrows
        /// ValueList's path and type. Every element therefore goes out as a separate
        /// SmlSetProcParReq with its own TID, instead of one request for the whole list.
        /// </summary>
        public XmlDocument Build_DcPlcNetworkWrite_Request(ObisObj ValueList, CommonData.Value_List WriteValues, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            if (WriteValues != null)
            {
                foreach (CommonData.NameValue nv in WriteValues.Values.Values)
                {
                    buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
                }
            }


            if (ValueList != null)
            {
                // The null test comes first, so the type check and the cast below never see a null
                // value; a non-list value skips this part instead of throwing.
                if ((ValueList.value != null) && ValueList.value is ObisList)
                {
                    foreach (ObisObj obj in ((ObisList)ValueList.value).ElementList.Values)
                    {

                        // Create new ObisList & each ObisObj = Write ObisList
                        ObisObj ob = new ObisObj();
                        ObisList ob_lst = new ObisList();
                        // The wrapper shares the ValueList.path instance. The writer only reads
                        // it, so every wrapper sends the same parTreePath and outer parName.
                        ob.path = ValueList.path;
                        ob.type = ValueList.type;
                        ob.HasChildNodes = true;

                        // Keyed by obisNr, but the writer emits only the element's path.obisNr and
                        // ignores keys.
                        ob_lst.ElementList.Add(obj.path.obisNr, obj);
                        ob.value = ob_lst;

                        // Filed under the element's FriendlyName; elements with equal FriendlyName
                        // would share a key in tid_list.
                        buffer = buffer + Build_SmlWriteListMessage_Request(obj.FriendlyName, ob, ServerID, Username, Password, tid_list);

                    }
                }
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }


        /// <summary>
        /// Scalar writes only; WriteValues must be non-null.
        /// </summary>
        public XmlDocument Build_DcPlcCmdWrite_Request(CommonData.Value_List WriteValues, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);



            foreach (CommonData.NameValue nv in WriteValues.Values.Values)
            {
                buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
            }


            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Reads the two PLC_Status values, the same pair that ends Build_DCPlcRead_Request.
        /// </summary>
        public XmlDocument Build_DCPlcNetworkStatusRead_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {   
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_Status_ConnectsRemaining", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_Status_EndTimeOfSynchronisation", tid_list) +
                buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Scalar writes, then one wrapper write per element of ValueList, as in
        /// Build_DcPlcNetworkWrite_Request. Here neither WriteValues nor ValueList is checked for
        /// null, and ValueList.value must be an ObisList.
        /// </summary>
        public XmlDocument Build_DcPushWrite_Request(ObisObj ValueList, CommonData.Value_List WriteValues, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer;
            int nOrder = 0;

            buffer = buildHEAD(ServerID, Username, Password);

            foreach (CommonData.NameValue nv in WriteValues.Values.Values)
            {
                buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
            }

            foreach (ObisObj obj in ((ObisList)ValueList.value).ElementList.Values)
            {
                // Create new ObisList & each ObisObj = Write ObisList
                ObisObj ob = new ObisObj();
                ObisList ob_lst = new ObisList();
                ob.path = ValueList.path;
                ob.type = ValueList.type;
                ob.HasChildNodes = true;

                ob_lst.ElementList.Add(obj.path.obisNr, obj);
                ob.value = ob_lst;

                buffer = buffer + Build_SmlWriteListMessage_Request(obj.FriendlyName, ob, ServerID, Username, Password, tid_list);
                ++nOrder;
            }


            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Rewrites push entries in one file. First comes a bare delete for every index in
        /// RemoveList, then, for every element of ValueList, a delete of that element followed by
        /// its write. All body requests address ServerID with any "0x" prefix removed, while the
        /// header uses ServerID unchanged.
        /// </summary>
        public XmlDocument Build_PushWrite_Request(ObisObj ValueList, List<int> RemoveList, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            // RemoveList must be non-null; each index yields one request with its own TID.
            foreach (int n in RemoveList)
            {
                ObisObj ob = new ObisObj();
                ObisList ob_lst = new ObisList();

                // Every wrapper shares ValueList.path, so all requests here have the same
                // parTreePath and outer parName.
                ob.path = ValueList.path;
                ob.type = ValueList.type;
                ob.HasChildNodes = true;

                ObisObj ValueObj = new ObisObj();
                SearchPath path = new SearchPath();
                // The index becomes the last byte in uppercase hex: n = 10 gives "0x8181C78A010A".
                // X2 pads to two digits but does not cap, so n = 256 would give three digits.
                path.obisNr = "0x8181C78A01" + n.ToString("X2");

                ValueObj.path = path;
                // The OBIS string doubles as the friendly name, so it also appears in the TID key
                // below.
                ValueObj.FriendlyName = ValueObj.path.obisNr;
                ValueObj.type = "data";
                ValueObj.value = null;
                ValueObj.ValueIsValid = false; // Value is not valid, because we want to delete it.

                // The bare entry sits in the wrapper's list, so the message nests a parTree with
                // only parName inside the outer parTree.
                ob_lst.ElementList.Add(ValueObj.path.obisNr, ValueObj);
                ob.value = ob_lst;

                // The key "Del_" + ServerID + ";" + obisNr keeps the original ServerID, prefix
                // included, while the body's serverId gets the prefix stripped.
                buffer = buffer + Build_SmlWriteListMessage_Request("Del_" + ServerID + ";" + ValueObj.FriendlyName, ob, ServerID.Replace("0x",""), Username, Password, tid_list);

            }

            foreach (ObisObj obj in ((ObisList)ValueList.value).ElementList.Values)
            {
                // Create new ObisList & each ObisObj = Write ObisList
                ObisObj ob = new ObisObj();
                ObisList ob_lst = new ObisList();
                ob.path = ValueList.path;
                ob.type = ValueList.type;
                ob.HasChildNodes = true;

                ob_lst.ElementList.Add(obj.path.obisNr, obj);
                ob.value = ob_lst;

                ObisObj ob_del;
                ObisList ob_lst_del;
                ObisObj del_item;

                // ob_del starts as a copy of the write wrapper. Its first element is then stripped
                // of value and children so that it renders as a bare parTree. It is placed in the
                // buffer before the write of ob, giving a delete followed by a write for each
                // element.
                ob_del = ob.Copy();
                ob_lst_del = (ObisList)ob_del.value;
                // First() takes the single element, since ob_lst was filled with exactly one entry
                // above.
                del_item = ob_lst_del.ElementList.Values.First();
                del_item.value = null;
                del_item.ValueIsValid = false;
                del_item.HasChildNodes = false;

                buffer = buffer + Build_SmlWriteListMessage_Request("Del_" + ServerID + ";" + obj.FriendlyName, ob_del, ServerID.Replace("0x", ""), Username, Password, tid_list);
                // The "Del_" and "Wr_" prefixes give the delete and the write of the same element
                // distinct keys in tid_list.
                buffer = buffer + Build_SmlWriteListMessage_Request("Wr_" + ServerID + ";" + obj.FriendlyName, ob, ServerID.Replace("0x", ""), Username, Password, tid_list);

            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Overload without a tree: scalar writes only, and WriteValues must be non-null.
        /// </summary>
        public XmlDocument Build_DcPushWrite_Request(CommonData.Value_List WriteValues, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            foreach (CommonData.NameValue nv in WriteValues.Values.Values)
            {
                buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// One read of Transport_Fw_PLC_Dist_Info.
        /// </summary>
        public XmlDocument Build_FwPLCDistList_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "Transport_Fw_PLC_Dist_Info", tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// One read of the firmware list, the same object Build_DeviceInfo_Request includes.
        /// </summary>
        public XmlDocument Build_FwList_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();
            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GeraeteIdentifikation_FwListe", tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// One read of Benutzerrechte_Root, the same subtree that Build_Rights_Request reads
        /// alongside the sensor lists.
        /// </summary>
        public XmlDocument Build_FwRights_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "Benutzerrechte_Root", tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// One read of PLC_Broadcast_Status.
        /// </summary>
        public XmlDocument Build_FwBroadcastStatus_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_Broadcast_Status", tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// One read of DutyCycle_Fw.
        /// </summary>
        public XmlDocument Build_FwDutyCycle_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "DutyCycle_Fw", tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Scalar writes only; WriteValues must be non-null.
        /// </summary>
        public XmlDocument Build_FwDutyCycleWrite_Request(CommonData.Value_List WriteValues, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            foreach (CommonData.NameValue nv in WriteValues.Values.Values)
            {
                buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Reads the push settings subtree, and also the signed-values object when the version
        /// comparison allows it, so the returned list holds one or two names.
        /// </summary>
        public XmlDocument Build_DcPush_Request(string MUC_version, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password);

            buffer = buffer + Build_SimpleSmlMessage_Request(ServerID, Username, Password, "TransportEigenschaftenPushVorgaenge_Root", tid_list);

            // The extra read is added only when CompareVersion returns zero or more for
            // MUC_version against "2.100"; a negative result leaves it out.
            int r = CommonResources.CompareVersion(MUC_version,"2.100");

            if (r >= 0)
            {
                buffer = buffer + Build_SimpleSmlMessage_Request(ServerID, Username, Password, "TransportEigenschaftenPushVorgaenge_SignedValues", tid_list);
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Reads a fixed push object through a SearchPath built here, so no PathList entry is
        /// needed. The friendly name is ServerID itself. The body's serverId has any "0x" prefix
        /// removed, while buildHEAD receives ServerID unchanged.
        /// </summary>
        public XmlDocument Build_Push_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = "";

            buffer = buffer + buildHEAD(ServerID, Username, Password);

            SearchPath path = new SearchPath();
            path.type = "data";
            path.obisNr = "0x8181C78A01FF";
            buffer = buffer + Build_SimpleSmlMessage_Request(ServerID.Replace("0x", ""), Username, Password, ServerID, path, tid_list);


            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// One read of the signed-values push object, sent regardless of firmware version, unlike
        /// in Build_DcPush_Request.
        /// </summary>
        public XmlDocument Build_PushGlobalValue_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "TransportEigenschaftenPushVorgaenge_SignedValues", tid_list) +
                buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        // Backup & Read
        public XmlDocument Build_ReadAll_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();
            // Reads a broad set of settings in one file: device class and firmware list first,
            // then settings grouped by name prefix (MUC, WAN, I3/User_IF, PLC, GSM, GPRS, NTP,
            // IPT, WMBUS), then rights, push settings and the log period. The returned list covers
            // every read, with TIDs ascending in the listed order.
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                // Init
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GeraeteIdentifikation_GeraeteKlasse", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GeraeteIdentifikation_FwListe", tid_list) +
                // mandatory functions
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "MUC_Time_Offset", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "WAN_Param_RebootPeriod", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "WAN_Param_MaxInterMsgTimeout", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "I3_IF_ownIP", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "User_IF_IPsource", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "User_IF_ManualIP", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "User_IF_NetMask", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "User_IF_ManualIP_2", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "User_IF_NetMask_2", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "User_IF_DHCP_Srv_enable", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "User_IF_DHCP_Srv_NetMask", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "User_IF_DHCP_Srv_Gateway", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "User_IF_DHCP_Srv_DNSsrv", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "User_IF_DHCP_Srv_IpPoolStart", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "User_IF_DHCP_IpPoolEnd", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_UtilityID", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_Sendeleistung", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_Dyn_DSN", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_Dyn_DeviceNode_ID", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_Dyn_ParentNode_ID", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_Dyn_NW_ID", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_Dyn_SigQ", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GSM_Pin", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GSM_Betriebsart", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GSM_BearerService", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GSM_QoS", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GSM_MaxConnectTime", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GSM_MaxIdleTime", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GSM_MaxRing", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GPRS_allowedProviders_Root", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GPRS_ProviderParam_Root", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "NTP_Enable", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "NTP_ServerIP_root", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "NTP_ServerPort", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Status_DstIP", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Status_DstPort", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Status_SrcPort", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Param_TCP_Timeout", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Param_TCP_RepeatCnt", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Param_Primary_DstIP", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Param_Primary_DstPort", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Param_Primary_ScrPort", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Param_Primary_Username", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Param_Primary_Password", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Param_Secondary_DstIP", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Param_Secondary_DstPort", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Param_Secondary_ScrPort", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Param_Secondary_Username", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Param_Secondary_Password", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "WMBUS_Param_Protocol", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "WMBUS_Param_S_Mode_Duration", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "WMBUS_Param_T_Mode_Duration", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "WMBUS_Param_RebootPeriod", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "WMBUS_Param_Sendeleistung", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "Benutzerrechte_Root", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "TransportEigenschaftenPushVorgaenge_Root", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "MUC_Betriebslogbuch_Periode", tid_list) +
                buildTAIL();

            // A single LoadXml covers the whole file, so a problem in any fragment fails the
            // entire document.
            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Reads only the two identification objects that also open Build_ReadAll_Request.
        /// </summary>
        public XmlDocument Build_ReadAllPanel_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                // Init
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GeraeteIdentifikation_GeraeteKlasse", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GeraeteIdentifikation_FwListe", tid_list) +
                buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }


        // LOGBUCH prozesse
        /// <summary>
        /// Build SML REQ Message for reading MUC Status Data
        /// </summary>
        /// <param name="ServerID">ServerID of Target Device</param>
        /// <param name="Username">Username of Target Device</param>
        /// <param name="Password">Password of Target Device</param>
        /// <returns>returns Xml.Document with SmllRequest</returns>
        public XmlDocument Build_Status_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            // Reads MUC_Betriebssekundenzaehler, MUC_Statuswort, MUC_UTC_Time and MUC_Time_Offset,
            // in that order.
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "MUC_Betriebssekundenzaehler", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "MUC_Statuswort", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "MUC_UTC_Time", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "MUC_Time_Offset", tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Scalar writes only; WriteValues must be non-null.
        /// </summary>
        public XmlDocument Build_WriteLogErase_Request(CommonData.Value_List WriteValues, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            foreach (CommonData.NameValue nv in WriteValues.Values.Values)
            {
                buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Scalar writes only; WriteValues must be non-null.
        /// </summary>
        public XmlDocument Build_WriteStatus_Request(CommonData.Value_List WriteValues, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            foreach (CommonData.NameValue nv in WriteValues.Values.Values)
            {
                buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;            
        }


        /// <summary>
        /// One read of DeviceFirmwareList_Status.
        /// </summary>
        public XmlDocument Build_ReadDc_PLCFwStatus_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "DeviceFirmwareList_Status", tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Scalar writes only; WriteValues must be non-null.
        /// </summary>
        public XmlDocument Build_WriteDc_PLCFwTrigger_Request(CommonData.Value_List WriteValues, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            foreach (CommonData.NameValue nv in WriteValues.Values.Values)
            {
                buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Same body as Build_WriteDc_PLCFwTrigger_Request; only the values supplied differ.
        /// WriteValues must be non-null.
        /// </summary>
        public XmlDocument Build_WriteDc_PLCFwStop_Request(CommonData.Value_List WriteValues, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            foreach (CommonData.NameValue nv in WriteValues.Values.Values)
            {
                buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;     
        }

        /// <summary>
        /// One read of the DeviceFirmwareList_Root subtree.
        /// </summary>
        public XmlDocument Build_ReadDc_PLCFwList_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "DeviceFirmwareList_Root", tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }


        /// <summary>
        /// GSM settings, then dynamic GPRS values, then the allowed-provider list, in one file.
        /// </summary>
        public XmlDocument Build_GSM_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GSM_Pin", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GSM_Betriebsart", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GSM_QoS", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GSM_BearerService", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GSM_MaxConnectTime", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GSM_MaxIdleTime", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GSM_MaxRing", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GPRS_Dyn_CSQ", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GPRS_Dyn_LAC", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GPRS_Dyn_CID", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GPRS_Dyn_ProviderID_Net", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GPRS_Dyn_IMSI", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GPRS_Dyn_IMEI", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GPRS_Dyn_ICC", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GPRS_Dyn_OwnNumber", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GPRS_allowedProviders_Root", tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// GSM_QoS, then dynamic GPRS values including the three DNS entries, then the provider
        /// parameter subtree.
        /// </summary>
        public XmlDocument Build_GPRS_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GSM_QoS", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GPRS_Dyn_CSQ", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GPRS_Dyn_LAC", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GPRS_Dyn_CID", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GPRS_Dyn_ProviderID_Net", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GPRS_Dyn_IMSI", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GPRS_Dyn_IMEI", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GPRS_Dyn_ICC", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GPRS_Dyn_OwnNumber", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GPRS_Dyn_OwnIP", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GPRS_Dyn_DNS1", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GPRS_Dyn_DNS2", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GPRS_Dyn_DNS3", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GPRS_ProviderParam_Root", tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// IPT status values, TCP parameters, then primary and secondary destination settings, each
        /// read once.
        /// </summary>
        public XmlDocument Build_IPT_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                             Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Status_DstIP", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Status_DstPort", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Status_SrcPort", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Param_TCP_Timeout", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Param_TCP_RepeatCnt", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Param_Primary_DstIP", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Param_Primary_DstPort", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Param_Primary_ScrPort", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Param_Primary_Username", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Param_Primary_Password", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Param_Secondary_DstIP", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Param_Secondary_DstPort", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Param_Secondary_ScrPort", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Param_Secondary_Username", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IPT_Param_Secondary_Password", tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Optional scalar writes come first. When ValueList is given, they are followed by one
        /// wrapper write per element and one bare delete per index in NNforDelete. Deletes are
        /// addressed as ValueList's obisNr followed by "0x81040D0600" plus the index in two hex
        /// digits.
        /// </summary>
        public XmlDocument Build_GsmWrite_Request(CommonData.Value_List ValuesToWrite, ObisObj ValueList, List<int> NNforDelete, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            if (ValuesToWrite != null)
            {
                foreach (CommonData.NameValue nv in ValuesToWrite.Values.Values)
                {
                    buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
                }
            }


            if (ValueList != null)
            {
                if (ValueList != null)
                {
                    // ValueList.value must be an ObisList; each element gets its own wrapper and
                    // TID.
                    foreach (ObisObj obj in ((ObisList)ValueList.value).ElementList.Values)
                    {

                        // Create new ObisList & each ObisObj = Write ObisList
                        ObisObj ob = new ObisObj();
                        ObisList ob_lst = new ObisList();
                        ob.path = ValueList.path;
                        ob.type = ValueList.type;
                        ob.HasChildNodes = true;

                        ob_lst.ElementList.Add(obj.path.obisNr, obj);
                        ob.value = ob_lst;

                        buffer = buffer + Build_SmlWriteListMessage_Request(obj.FriendlyName, ob, ServerID, Username, Password, tid_list);

                    }
                }

                // The deletes sit inside the ValueList check because they take their parent obisNr
                // and type from it. NNforDelete must be non-null whenever ValueList is.
                foreach (int n in NNforDelete)
                {
                    // Create new ObisList & each ObisObj = Write ObisList
                    ObisObj ob = new ObisObj();
                    ObisList ob_lst = new ObisList();
                    SearchPath path = new SearchPath();
                    path.obisNr = ValueList.path.obisNr;
                    ob.path = path;
                    ob.type = ValueList.type;
                    ob.HasChildNodes = false;

                    ob.path.path1 = ValueList.path.obisNr;
                    // path1 becomes the parent list's obisNr and obisNr the indexed entry. For n =
                    // 5 the entry is "0x81040D060005", so the tree path holds these two entries,
                    // parent first.
                    ob.path.obisNr = "0x81040D0600" + n.ToString("X2");

                    ObisObj del_obj = new ObisObj();
                    del_obj.FriendlyName = "0x81040D0600" + n.ToString("X2");
                    SearchPath fspath = new SearchPath();
                    fspath.obisNr = del_obj.FriendlyName;
                    del_obj.path = fspath;
                    del_obj.path.path1 = ValueList.path.obisNr;

                    del_obj.ValueIsValid = false;


                    // ob_lst holds no entries, so the list writer returns "" and the parTree
                    // carries only parName, the indexed obisNr.
                    ob.value = ob_lst;

                    // Keyed by the indexed OBIS string, which equals ob.path.obisNr.
                    buffer = buffer + Build_SmlWriteListMessage_Request(del_obj.FriendlyName, ob, ServerID, Username, Password, tid_list);
                }

            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }


        /// <summary>
        /// Reads SichtbareSensoren_Root, AktiveSensoren_Root and Benutzerrechte_Root.
        /// </summary>
        public XmlDocument Build_Rights_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "SichtbareSensoren_Root", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "AktiveSensoren_Root", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "Benutzerrechte_Root", tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Nothing is sent for users without SIdGroups or for roles without users. An empty Roles
        /// yields a file with only the open and close requests and an empty TID list.
        /// </summary>
        public XmlDocument Build_RightsUser_Request(AccessUserRightRoles Roles, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = "";
            buffer = buffer + buildHEAD(ServerID, Username, Password);

            // Build sml_get_proc_req for each existing role, user & groups:
            foreach (AccessRole role in Roles)
            {
                foreach (AccessUser user in role.Users.Values)
                {
                    foreach (AccessSIdGroup group in user.SIdGroups.Values)
                    {
                        // zuerst setzen wir den Pathstring zusammen:
                            
                        string path1 = "0x81818160" + role.index.ToString("X2") + user.index.ToString("X2");
                        // Group 3 gives "0x818181640103".
                        string path2 = "0x8181816401" + group.index.ToString("X2");

                        // und jetzt die PathObject placeholder
                            
                        SearchPath path = new SearchPath();
                        
                        path.obisNr = path2;
                        path.path1 = path1;
                        // Full tree path, outermost first: "0x81818160FFFF", then the role level
                        // ("0x8181816001FF" for role 1), then the user entry, then the group entry
                        // as obisNr.
                        path.path2 = "0x81818160" + role.index.ToString("X2") + "FF";
                        path.path3 = "0x81818160FFFF";

                        // The key is path1 + ";" + path2, "0x818181600102;0x818181640103" for the
                        // example, so each role, user and group combination has its own TID entry.
                        buffer = buffer + Build_SimpleSmlMessage_Request(ServerID, Username, Password, (path1 + ";" + path2), path, tid_list);
                    }
                }
            }

            buffer = buffer +
                buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// One read of the List_IF_Root subtree.
        /// </summary>
        public XmlDocument Build_WANIfRead_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "List_IF_Root", tid_list) +
                            buildTAIL();

                doc.LoadXml(buffer);

                TIDs = tid_list;

                return doc;
        }

        /// <summary>
        /// Optional scalar writes, then one tree write per object, keyed path1 + ";" + obisNr
        /// without a prefix letter.
        /// </summary>
        public XmlDocument Build_WANIfWrite_Request(CommonData.Value_List WriteValues, List<ObisObj> listObjects, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();
            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            if (WriteValues != null)
            {
                foreach (CommonData.NameValue nv in WriteValues.Values.Values)
                {
                    buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
                }
            }


            if (listObjects != null)
            {
                foreach (ObisObj ob in listObjects)
                {
                    buffer = buffer + Build_SmlWriteListMessage_Request(ob.path.path1 + ";" + ob.path.obisNr, ob, ServerID, Username, Password, tid_list);
                }
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// I3_IF_ownIP, then the User_IF address settings, then the DHCP server settings, in that
        /// order.
        /// </summary>
        public XmlDocument Build_UserIfRead_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "I3_IF_ownIP", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "User_IF_IPsource", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "User_IF_ManualIP", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "User_IF_NetMask", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "User_IF_ManualIP_2", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "User_IF_NetMask_2", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "User_IF_DHCP_Srv_enable", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "User_IF_DHCP_Srv_NetMask", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "User_IF_DHCP_Srv_Gateway", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "User_IF_DHCP_Srv_DNSsrv", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "User_IF_DHCP_Srv_IpPoolStart", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "User_IF_DHCP_IpPoolEnd", tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// NTP settings followed by the three time values that Build_ReadNTPPLC_Request reads on
        /// their own.
        /// </summary>
        public XmlDocument Build_ReadNTP_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "NTP_Enable", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "NTP_ServerIP_root", tid_list) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "NTP_ServerPort", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "MUC_Betriebssekundenzaehler", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "MUC_UTC_Time", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "MUC_Time_Offset", tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// The three time values only, without the NTP settings.
        /// </summary>
        public XmlDocument Build_ReadNTPPLC_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "MUC_Betriebssekundenzaehler", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "MUC_UTC_Time", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "MUC_Time_Offset", tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;            
        }

        /// <summary>
        /// Five WMBUS parameter reads, plus four status reads depending on the version comparison
        /// below.
        /// </summary>
        public XmlDocument Build_WMBUSRead_Request(string MUC_version, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = "";

            buffer = buffer + buildHEAD(ServerID, Username, Password) +
                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "WMBUS_Param_Protocol", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "WMBUS_Param_S_Mode_Duration", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "WMBUS_Param_T_Mode_Duration", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "WMBUS_Param_RebootPeriod", tid_list) +                
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "WMBUS_Param_Sendeleistung", tid_list);

            // The status reads are appended only when CompareVersion returns zero or more against
            // "1.200". Otherwise the file ends after the parameter reads.
            int r = CommonResources.CompareVersion(MUC_version, "1.200");

            if (r >= 0)
            {
                buffer = buffer + Build_SimpleSmlMessage_Request(ServerID, Username, Password, "WMBUS_Status_Manufacturer", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "WMBUS_Status_AdapterID", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "WMBUS_Status_FW_Version", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "WMBUS_Status_HW_Version", tid_list);
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }


        /// <summary>
        /// Reads SichtbareSensoren_Root and AktiveSensoren_Root.
        /// </summary>
        public XmlDocument Build_ReadDevices_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "SichtbareSensoren_Root", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "AktiveSensoren_Root", tid_list) +
                            buildTAIL();
            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Build XML Document with SML-Request for each detected device:
        /// Operationscounter, FW-Liste
        /// </summary>
        /// <param name="ServerID">Treiber-Treiber-ServerId</param>
        /// <param name="Username">MUC Username</param>
        /// <param name="Password">MUC Password</param>
        /// <param name="TIDs">Liste der Transaktions-IDs der Anfragen</param>
        /// <returns>XmlDocument</returns>
        public XmlDocument Build_DevicesEachOneRead_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            // Two reads addressed through SearchPaths built here, so no PathList entries are
            // needed. The keys are "Oscounter_" and "DevFirmwareList_" followed by ServerID as
            // passed, while the body's serverId has any "0x" prefix removed.
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = "";

            buffer = buffer + buildHEAD(ServerID, Username, Password);

            SearchPath path = new SearchPath();
            // path.type is not used by the read builder; only the path levels and obisNr reach the
            // XML. The first path has only obisNr, and the second adds path1 as its parent.
            path.type = "record";
            path.obisNr = "0x600800FF";
            buffer = buffer + Build_SimpleSmlMessage_Request(ServerID.Replace("0x", ""), Username, Password, "Oscounter_" + ServerID, path, tid_list);

            path = new SearchPath();
            path.type = "data";
            path.path1 = "0x8181C78201FF";
            path.obisNr = "0x8181C78206FF";
            buffer = buffer + Build_SimpleSmlMessage_Request(ServerID.Replace("0x", ""), Username, Password, "DevFirmwareList_" + ServerID, path, tid_list);


            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Here the header receives ServerID without "0x" while the body request receives it
        /// unchanged, the reverse of Build_DevicesEachOneRead_Request.
        /// </summary>
        public XmlDocument Build_DevicesExtendedRead_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID.Replace("0x", ""), Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "Dev_ExtInfo_Root", tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Same framing as Build_DevicesExtendedRead_Request, reading AktiveSensoren_Root.
        /// </summary>
        public XmlDocument Build_ActiveDevicesRead_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID.Replace("0x", ""), Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "AktiveSensoren_Root", tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Reads device class and manufacturer.
        /// </summary>
        public XmlDocument Build_EDLMeterInfo_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GeraeteIdentifikation_GeraeteKlasse", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GeraeteIdentifikation_Hersteller", tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Reads whatever object the caller names. The name must exist in PathList.Path, or the
        /// request carries an empty path.
        /// </summary>
        public XmlDocument Build_EDLMeterStatusRead_Request(string ServerID, string Username, string Password, string FriendlyName, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, FriendlyName, tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Same output as Build_EDLMeterStatusRead_Request for the same FriendlyName.
        /// </summary>
        public XmlDocument Build_EDLMeterSettingsRead_Request(string ServerID, string Username, string Password, string FriendlyName, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, FriendlyName, tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Optional scalar writes; a null ValuesToWrite gives a file with only the open and close
        /// requests.
        /// </summary>
        public XmlDocument Build_EDLMeterSettingsWrite_Request(CommonData.Value_List ValuesToWrite, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            if (ValuesToWrite != null)
            {
                foreach (CommonData.NameValue nv in ValuesToWrite.Values.Values)
                {
                    buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
                }
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Same single-read pattern as the status and settings readers.
        /// </summary>
        public XmlDocument Build_EDLMeterSecurityRead_Request(string ServerID, string Username, string Password, string FriendlyName, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, FriendlyName, tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Optional scalar writes, as in Build_EDLMeterSettingsWrite_Request.
        /// </summary>
        public XmlDocument Build_EDLMeterSecurityWrite_Request(CommonData.Value_List ValuesToWrite, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            if (ValuesToWrite != null)
            {
                foreach (CommonData.NameValue nv in ValuesToWrite.Values.Values)
                {
                    buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
                }
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }


        /// <summary>
        /// Profile request for one collector given by its OBIS string. path1 is "", so it is
        /// skipped and the tree path is CollectorObisNo alone. The TID key is the fixed name
        /// CollectorContent.
        /// </summary>
        public XmlDocument Build_ReadCollectorContent_Request(CommonData.GetProfileListReqSequence ProfileListReq, string CollectorObisNo, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            SearchPath path = new SearchPath();
            path.type = "data";
            path.path1 = "";
            path.obisNr = CollectorObisNo;


            string buffer = buildHEAD(ProfileListReq.serverId, ProfileListReq.username, ProfileListReq.password) +
                Build_SmlGetProfileList_Request(ProfileListReq, "CollectorContent", path, tid_list) +
                buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Two reads through SearchPaths built here, keyed "Mirror_" and "Coll_" plus ServerID as
        /// passed. The body's serverId has any "0x" prefix removed.
        /// </summary>
        public XmlDocument Build_DataCol_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = "";

            buffer = buffer + buildHEAD(ServerID, Username, Password);

                SearchPath path = new SearchPath();
                path.type = "data";
                path.obisNr = "0x8181C78600FF";
                buffer = buffer + Build_SimpleSmlMessage_Request(ServerID.Replace("0x", ""), Username, Password, "Mirror_" + ServerID, path, tid_list);
 
                SearchPath path2 = new SearchPath();
                path2.type = "data";
                path2.obisNr = "0x8181C78620FF";
                buffer = buffer + Build_SimpleSmlMessage_Request(ServerID.Replace("0x",""), Username, Password, "Coll_" + ServerID, path2, tid_list);

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Build_Broadcast_Request
        /// </summary>
        public XmlDocument Build_Broadcast_Request(string ServerID, string Username, string Password, bool sendReq_ServerId, bool sendReq_Type, bool sendReq_Manufacturer, out CommonData.TID_List TIDs)
        {
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            // Each flag adds one read. With all three false, the file still parses, holds only the
            // open and close requests, and TIDs comes back empty.
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer;
            /* zuerst bauen wir das Head-Telegramm */
            buffer = buildHEAD(ServerID, Username, Password) +
                (sendReq_ServerId ? Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GeraeteIdentifikation_ServerID", tid_list) : "") +
                (sendReq_Type ? Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GeraeteIdentifikation_GeraeteKlasse", tid_list) : "") +
                (sendReq_Manufacturer ? Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GeraeteIdentifikation_Hersteller", tid_list) : "") +
                buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// One read of the GeraeteIdentifikation_Root subtree.
        /// </summary>
        public XmlDocument Build_BroadcastDeviceId_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
           /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GeraeteIdentifikation_Root", tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Like Build_GsmWrite_Request, except that elements flagged as sequences are written
        /// directly as tree roots and deletes use "0x81040D0700" plus the index.
        /// </summary>
        public XmlDocument Build_GprsWrite_Request(CommonData.Value_List ValuesToWrite, ObisObj ValueList, List<int> NNforDelete, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            if (ValuesToWrite != null)
            {
                foreach (CommonData.NameValue nv in ValuesToWrite.Values.Values)
                {
                    buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
                }
            }


            if (ValueList != null)
            {
                if (ValueList != null)
                {
                    foreach (ObisObj obj in ((ObisList)ValueList.value).ElementList.Values)
                    {
                        if (obj.IsSequence)
                        {
                            // A sequence element carries its own path and its
                            // procParVal/child_List layout, so it is passed as the root without a
                            // wrapper.
                            buffer = buffer + Build_SmlWriteListMessage_Request(obj.FriendlyName, obj, ServerID, Username, Password, tid_list);
                        }
                        else
                        {
                            // Create new ObisList & each ObisObj = Write ObisList
                            ObisObj ob = new ObisObj();
                            ObisList ob_lst = new ObisList();
                            ob.path = ValueList.path;
                            ob.type = ValueList.type;
                            ob.HasChildNodes = true;

                            ob_lst.ElementList.Add(obj.path.obisNr, obj);
                            ob.value = ob_lst;

                            buffer = buffer + Build_SmlWriteListMessage_Request(obj.FriendlyName, ob, ServerID, Username, Password, tid_list);
                        }
                    }
                }

                foreach (int n in NNforDelete)
                {
                    // Create new ObisList & each ObisObj = Write ObisList
                    ObisObj ob = new ObisObj();
                    ObisList ob_lst = new ObisList();
                    SearchPath path = new SearchPath();
                    path.obisNr = ValueList.path.obisNr;
                    ob.path = path;
                    ob.type = ValueList.type;
                    ob.HasChildNodes = false;

                    ob.path.path1 = ValueList.path.obisNr;
                    // For n = 12 the indexed entry is "0x81040D07000C", placed after the parent
                    // list's obisNr in the tree path.
                    ob.path.obisNr = "0x81040D0700" + n.ToString("X2");

                    ObisObj del_obj = new ObisObj();
                    del_obj.FriendlyName = "0x81040D0700" + n.ToString("X2");
                    SearchPath fspath = new SearchPath();
                    fspath.obisNr = del_obj.FriendlyName;
                    del_obj.path = fspath;
                    del_obj.path.path1 = ValueList.path.obisNr;

                    del_obj.ValueIsValid = false;


                    // ob_lst has no entries, so the request's parTree carries only parName.
                    ob.value = ob_lst;

                    buffer = buffer + Build_SmlWriteListMessage_Request(del_obj.FriendlyName, ob, ServerID, Username, Password, tid_list);
                }

            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }


        /// <summary>
        /// One read of the WAN_Supervisor_Root subtree.
        /// </summary>
        public XmlDocument Build_WANSupervisor_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "WAN_Supervisor_Root", tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Optional scalar writes, then the whole ValueList tree as a single request keyed by its
        /// FriendlyName, rather than one request per element.
        /// </summary>
        public XmlDocument Build_WriteWANSupervisor_Request(CommonData.Value_List ValuesToWrite, ObisObj ValueList, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            if (ValuesToWrite != null)
            {
                foreach (CommonData.NameValue nv in ValuesToWrite.Values.Values)
                {
                    buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
                }
            }

            if (ValueList != null)
            {
                buffer = buffer + Build_SmlWriteListMessage_Request(ValueList.FriendlyName, ValueList, ServerID, Username, Password, tid_list);
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Optional scalar writes only.
        /// </summary>
        public XmlDocument Build_IptWrite_Request(CommonData.Value_List ValuesToWrite, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            if (ValuesToWrite != null)
            {
                foreach (CommonData.NameValue nv in ValuesToWrite.Values.Values)
                {
                    buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
                }
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Optional scalar writes only.
        /// </summary>
        public XmlDocument Build_UserIfWrite_Request(CommonData.Value_List ValuesToWrite, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            if (ValuesToWrite != null)
            {
                foreach (CommonData.NameValue nv in ValuesToWrite.Values.Values)
                {
                    buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
                }
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Same layout as Build_WriteWANSupervisor_Request: optional scalars, then one tree write
        /// for ValueList.
        /// </summary>
        public XmlDocument Build_NTPWrite_Request(CommonData.Value_List ValuesToWrite, ObisObj ValueList, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            if (ValuesToWrite != null)
            {
                foreach (CommonData.NameValue nv in ValuesToWrite.Values.Values)
                {
                    buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
                }
            }

            if (ValueList != null)
            {
                buffer = buffer + Build_SmlWriteListMessage_Request(ValueList.FriendlyName, ValueList, ServerID, Username, Password, tid_list);
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }


        /// <summary>
        /// Identical in output to Build_NTPWrite_Request for the same arguments.
        /// </summary>
        public XmlDocument Build_NTPPLCWrite_Request(CommonData.Value_List ValuesToWrite, ObisObj ValueList, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            if (ValuesToWrite != null)
            {
                foreach (CommonData.NameValue nv in ValuesToWrite.Values.Values)
                {
                    buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
                }
            }

            if (ValueList != null)
            {
                buffer = buffer + Build_SmlWriteListMessage_Request(ValueList.FriendlyName, ValueList, ServerID, Username, Password, tid_list);
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// All three lists must be non-null, since they are iterated without checks. Removals are
        /// keyed with "D" and new users with "N", both followed by path1 + ";" + obisNr. Group
        /// assignments are keyed path1 + ";" + obisNr + ";" + FriendlyName. The letters keep a
        /// removal and an addition at the same path apart in tid_list.
        /// </summary>
        public XmlDocument Build_RightsWrite_Request(List<ObisObj> SIdGroupObjectList, List<ObisObj> RemoveUsersobisList, List<ObisObj> NewUsersobisList, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password);

            // erst alle String-Objekte zum Entfernen schreiben
            foreach (ObisObj obj in RemoveUsersobisList)
            {
                buffer = buffer + Build_SmlWriteListMessage_Request("D" + obj.path.path1 + ";" + obj.path.obisNr, obj, ServerID, Username, Password, tid_list);
            }

            // jetzt die Neuen:
            foreach (ObisObj obj in NewUsersobisList)
            {
                buffer = buffer + Build_SmlWriteListMessage_Request("N" + obj.path.path1 + ";" + obj.path.obisNr, obj, ServerID, Username, Password, tid_list);

            }
            // zu guter letzt: bestehende SIdGroups den Zugriffsrechten zuordnen

            foreach (ObisObj obj in SIdGroupObjectList)
            {
                buffer = buffer + Build_SmlWriteListMessage_Request(obj.path.path1 + ";" + obj.path.obisNr + ";" + obj.FriendlyName, obj, ServerID, Username, Password, tid_list);
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;       
        }

        /// <summary>
        /// Build_WriteDataCol_Request
        /// </summary> 
        public XmlDocument Build_WriteDataCol_Request(ObisObj MirrorObj, ObisObj DataColObj, ObisObj DeleteObj, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            // All three objects must carry an ObisList value, since each is cast before its count
            // is read. Keys are "Mirror_", "Del_" and "Coll_" plus ServerID as passed, while the
            // body's serverId has any "0x" prefix removed.
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = "";

            buffer = buffer + buildHEAD(ServerID, Username, Password);

            // Wenn die Obis-List leer ist, darf der Wert nicht gesendet werden.

            if (((ObisList)MirrorObj.value).ElementList.Count > 0)
            {
                buffer = buffer + Build_SmlWriteListMessage_Request("Mirror_" + ServerID, MirrorObj, ServerID.Replace("0x", ""), Username, Password, tid_list); 
            }
            
            // The delete list is sent between the mirror and the collector writes.
            if (((ObisList)DeleteObj.value).ElementList.Count > 0)
            {
                buffer = buffer + Build_SmlWriteListMessage_Request("Del_" + ServerID, DeleteObj, ServerID.Replace("0x", ""), Username, Password, tid_list);
            }

            if (((ObisList)DataColObj.value).ElementList.Count > 0)
            {
                buffer = buffer + Build_SmlWriteListMessage_Request("Coll_" + ServerID, DataColObj, ServerID.Replace("0x", ""), Username, Password, tid_list);
            }


            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Optional scalar writes, then the whole ValueList tree as one request.
        /// </summary>
        public XmlDocument Build_QuickUpdateFWActivationWrite_Request(CommonData.Value_List ValuesToWrite, ObisObj ValueList, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            if (ValuesToWrite != null)
            {
                foreach (CommonData.NameValue nv in ValuesToWrite.Values.Values)
                {
                    buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
                }
            }

            if (ValueList != null)
            {
                buffer = buffer + Build_SmlWriteListMessage_Request(ValueList.FriendlyName, ValueList, ServerID, Username, Password, tid_list);
            }
            
            buffer = buffer + buildTAIL(); 

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }


        /// <summary>
        /// One read of the GeraeteIdentifikation_Root subtree, as in
        /// Build_BroadcastDeviceId_Request.
        /// </summary>
        public XmlDocument Build_QuickUpdateDeviceIdentification_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "GeraeteIdentifikation_Root", tid_list) +
                            buildTAIL();
            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// One tree write per group object, keyed path1 + ";" + obisNr + ";" + FriendlyName as in
        /// the last step of Build_RightsWrite_Request. The list must be non-null.
        /// </summary>
        public XmlDocument Build_FWRightsWrite_Request(List<ObisObj> SIdGroupObjectList, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password);

            foreach (ObisObj obj in SIdGroupObjectList)
            {
                buffer = buffer + Build_SmlWriteListMessage_Request(obj.path.path1 + ";" + obj.path.obisNr + ";" + obj.FriendlyName, obj, ServerID, Username, Password, tid_list);
            }
            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Optional scalar writes, then the whole ValueList tree as one request.
        /// </summary>
        public XmlDocument Build_FWSaferKernelUpdateWrite_Request(CommonData.Value_List ValuesToWrite, ObisObj ValueList, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            if (ValuesToWrite != null)
            {
                foreach (CommonData.NameValue nv in ValuesToWrite.Values.Values)
                {
                    buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
                }
            }

            if (ValueList != null)
            {
                buffer = buffer + Build_SmlWriteListMessage_Request(ValueList.FriendlyName, ValueList, ServerID, Username, Password, tid_list);
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Optional scalar writes, then the whole ValueList tree as one request.
        /// </summary>
        public XmlDocument Build_FWDistActivationWrite_Request(CommonData.Value_List ValuesToWrite, ObisObj ValueList, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            if (ValuesToWrite != null)
            {
                foreach (CommonData.NameValue nv in ValuesToWrite.Values.Values)
                {
                    buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
                }
            }

            if (ValueList != null)
            {
                buffer = buffer + Build_SmlWriteListMessage_Request(ValueList.FriendlyName, ValueList, ServerID, Username, Password, tid_list);
            }

            buffer = buffer + buildTAIL(); 

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Build_WriteDeviceActivation_Request
        /// </summary> 
        public XmlDocument Build_WriteDeviceActivation_Request(ObisObj ActObj, ObisObj DeactObj, ObisObj DeleteObj, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            // Activation, deactivation and delete trees are each sent only when their list has
            // entries, in that order, and keyed by each object's FriendlyName. Every object must
            // carry an ObisList value. The body's serverId has any "0x" prefix removed.
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = "";

            buffer = buffer + buildHEAD(ServerID, Username, Password);

            if (((ObisList)ActObj.value).ElementList.Count > 0)
                buffer = buffer + Build_SmlWriteListMessage_Request(ActObj.FriendlyName, ActObj, ServerID.Replace("0x", ""), Username, Password, tid_list); 

            if (((ObisList)DeactObj.value).ElementList.Count > 0)
                buffer = buffer + Build_SmlWriteListMessage_Request(DeactObj.FriendlyName, DeactObj, ServerID.Replace("0x", ""), Username, Password, tid_list);

            if (((ObisList)DeleteObj.value).ElementList.Count > 0)
                buffer = buffer + Build_SmlWriteListMessage_Request(DeleteObj.FriendlyName, DeleteObj, ServerID.Replace("0x", ""), Username, Password, tid_list);

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Build_WriteDeviceActivation_Request
        /// </summary> 
        public XmlDocument Build_WriteDeviceActivation_Request(List<ObisObj> DelRootObjList, List<ObisObj> ActRootObjList, List<ObisObj> DeactRootObjList, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            // Overload for lists of leaf objects: each one is written through
            // Build_SmlWriteProcParValMessage_Request with key path2 + ";" + path1 + ";" + obisNr.
            // Activations go first, then deactivations, then deletions. All three lists must be
            // non-null.
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            foreach (ObisObj obj in ActRootObjList)
            {
                buffer = buffer + Build_SmlWriteProcParValMessage_Request(obj.path.path2 + ";" + obj.path.path1 + ";" + obj.path.obisNr, obj, ServerID, Username, Password, tid_list);
            }
            foreach (ObisObj obj in DeactRootObjList)
            {
                buffer = buffer + Build_SmlWriteProcParValMessage_Request(obj.path.path2 + ";" + obj.path.path1 + ";" + obj.path.obisNr, obj, ServerID, Username, Password, tid_list);
            }
            foreach (ObisObj obj in DelRootObjList)
            {
                buffer = buffer + Build_SmlWriteProcParValMessage_Request(obj.path.path2 + ";" + obj.path.path1 + ";" + obj.path.obisNr, obj, ServerID, Username, Password, tid_list);
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Build_WriteDeviceDisconnectPLCNetwork_Request
        /// </summary>
        public XmlDocument Build_WriteDeviceDisconnectPLCNetwork_Request(List<ObisObj> DiscRootObjList, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            // One tree write per object, keyed by its FriendlyName; the list must be non-null.
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            foreach (ObisObj obj in DiscRootObjList)
            {
                buffer = buffer + Build_SmlWriteListMessage_Request(obj.FriendlyName, obj, ServerID, Username, Password, tid_list);
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Reads the LAN_DSL settings and dynamic values in one file, picking one of two password
        /// objects by the sign of fwVersion.
        /// </summary>
        public XmlDocument Build_DslRead_Request(string ServerID, string Username, string Password, string MUC_Version, out CommonData.TID_List TIDs)
        {
            // ab MUC-FW-Version 1.301 gibt es eine neue OBIS-Nr. für das Passwort für PPPoE
            int fwVersion = CommonResources.CompareVersion(MUC_Version, "1.301");
            
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            // A negative fwVersion selects LAN_DSL_PPPoE_Passwort_old and any other result selects
            // the _new object, so the file always holds exactly one password read.
            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "LAN_DSL_RechnerName", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "LAN_DSL_DNS1", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "LAN_DSL_DNS2", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "LAN_DSL_DNS3", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "LAN_DSL_OwnIP", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "LAN_DSL_SubMask", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "LAN_DSL_GatewayIP", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "LAN_DSL_DHCP_Enabled", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "LAN_DSL_PPPoE_Enabled", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "LAN_DSL_ICMP_Response", tid_list) +                   
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "LAN_DSL_PPPoE_Username", tid_list) +
                            (fwVersion < 0 ? 
                                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "LAN_DSL_PPPoE_Passwort_old", tid_list) :
                                Build_SimpleSmlMessage_Request(ServerID, Username, Password, "LAN_DSL_PPPoE_Passwort_new", tid_list)) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "LAN_DSL_PPPoE_Modus", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "LAN_DSL_Dyn_DNS1", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "LAN_DSL_Dyn_DNS2", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "LAN_DSL_Dyn_DNS3", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "LAN_DSL_Dyn_OwnIP", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "LAN_DSL_Dyn_SubMask", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "LAN_DSL_Dyn_GatewayIP", tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Profile request for MUC_Betriebslogbuch_Root, framed with the header credentials from
        /// ProfileListReq.
        /// </summary>
        public XmlDocument Build_ReadDeviceLog_Request(CommonData.GetProfileListReqSequence ProfileListReq, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ProfileListReq.serverId, ProfileListReq.username, ProfileListReq.password) +
                            Build_SmlGetProfileList_Request(ProfileListReq, "MUC_Betriebslogbuch_Root", tid_list) +
                            buildTAIL();
            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Produces the same request as Build_ReadDeviceLog_Request for the same ProfileListReq;
        /// only the TID and reqFileId differ.
        /// </summary>
        public XmlDocument Build_ReadMeterLog_Request(CommonData.GetProfileListReqSequence ProfileListReq, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ProfileListReq.serverId, ProfileListReq.username, ProfileListReq.password) +
                            Build_SmlGetProfileList_Request(ProfileListReq, "MUC_Betriebslogbuch_Root", tid_list) +
                            buildTAIL();
            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Reads the IF_1107 settings and the IF_1107_Meter_Root subtree.
        /// </summary>
        public XmlDocument Build_Read1107_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IF_1107_Enabled", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IF_1107_LoopTimeout", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IF_1107_Retries", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IF_1107_MinTimeout", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IF_1107_MaxAnswerTimeout", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IF_1107_MaxDatabytes", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IF_1107_RS485", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IF_1107_ProtocolMode", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IF_1107_Meter_Root", tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Optional scalar writes come first. When ValueList is given, they are followed by one
        /// wrapper write per element and one bare delete per index in NNforDelete, under the fixed
        /// parents "0x8181C79300FF" and "0x8181C79309FF".
        /// </summary>
        public XmlDocument Build_Write1107_Request(CommonData.Value_List ValuesToWrite, ObisObj ValueList, List<int> NNforDelete, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            if (ValuesToWrite != null)
            {
                foreach (CommonData.NameValue nv in ValuesToWrite.Values.Values)
                {
                    buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
                }
            }


            if (ValueList != null)
            {
                if (ValueList != null)
                {
                    foreach (ObisObj obj in ((ObisList)ValueList.value).ElementList.Values)
                    {

                        // Create new ObisList & each ObisObj = Write ObisList
                        ObisObj ob = new ObisObj();
                        ObisList ob_lst = new ObisList();
                        ob.path = ValueList.path;
                        ob.type = ValueList.type;
                        ob.HasChildNodes = true;

                        ob_lst.ElementList.Add(obj.path.obisNr, obj);
                        ob.value = ob_lst;

                        buffer = buffer + Build_SmlWriteListMessage_Request(obj.FriendlyName, ob, ServerID, Username, Password, tid_list);

                    }
                }
                foreach (int n in NNforDelete)
                {
                    // Create new ObisList & each ObisObj = Write ObisList
                    ObisObj ob = new ObisObj();
                    ObisList ob_lst = new ObisList();
                    SearchPath path = new SearchPath();
                    path.obisNr = ValueList.path.obisNr;
                    ob.path = path;
                    ob.type = ValueList.type;
                    ob.HasChildNodes = false;

                    ob.path.path2 = "0x8181C79300FF";
                    ob.path.path1 = "0x8181C79309FF";
                    // The tree path runs root first: path2, path1, then the indexed entry; n = 2
                    // gives "0x8181C7930902".
                    ob.path.obisNr = "0x8181C79309" + n.ToString("X2"); 

                    ObisObj del_obj = new ObisObj();

                    del_obj.FriendlyName = "0x8181C79309" + n.ToString("X2");
                    SearchPath fspath = new SearchPath();
                    fspath.obisNr = del_obj.FriendlyName; 
                    del_obj.path = fspath;
                    del_obj.path.path1 = ValueList.path.obisNr;
                    del_obj.path.path2 = "0x8181C79300FF";

                    del_obj.ValueIsValid = false;


                    ob.value = ob_lst;

                    // ob_lst has no entries, so the parTree carries only parName; the key is the
                    // indexed OBIS string.
                    buffer = buffer + Build_SmlWriteListMessage_Request(del_obj.FriendlyName, ob, ServerID, Username, Password, tid_list);
                }

            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Reads IF_EDL_ProtocolMode and IF_EDL_Baudrate.
        /// </summary>
        public XmlDocument Build_ReadEDL_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IF_EDL_ProtocolMode", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "IF_EDL_Baudrate", tid_list) +
                            buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Scalar writes only; WriteValues must be non-null.
        /// </summary>
        public XmlDocument Build_WriteEDL_Request(CommonData.Value_List WriteValues, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            foreach (CommonData.NameValue nv in WriteValues.Values.Values)
            {
                buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }


        /// <summary>
        /// Build_Misc_Request
        /// </summary> 
        public XmlDocument Build_Misc_Request(CommonData.eDeviceType DevType, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            // The three WAN reads are sent for every device type except DCPanel_7.
            // MUC_Betriebslogbuch_Periode is read in all cases, so the file holds either one or
            // four reads.
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = "";

            buffer = buffer + buildHEAD(ServerID, Username, Password);

            if (DevType != CommonData.eDeviceType.DCPanel_7) 
                    buffer = buffer + Build_SimpleSmlMessage_Request(ServerID, Username, Password, "WAN_IF_Name", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "WAN_IF_FwVers", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "WAN_Param_RebootPeriod", tid_list);

            buffer = buffer + Build_SimpleSmlMessage_Request(ServerID, Username, Password, "MUC_Betriebslogbuch_Periode", tid_list) + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Optional scalar writes only.
        /// </summary>
        public XmlDocument Build_MiscWrite_Request(CommonData.Value_List ValuesToWrite, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            if (ValuesToWrite != null)
            {
                foreach (CommonData.NameValue nv in ValuesToWrite.Values.Values)
                {
                    buffer = buffer + Build_SimpleSmlWriteMessage_Request(nv, ServerID, Username, Password, tid_list);
                }
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// The path built here reaches Build_SmlGetList_Request, whose output ignores it and
        /// requests the fixed list name. CurrCollectorVal serves only as the TID key.
        /// </summary>
        public XmlDocument Build_ReadCollectorCurr_Request(CommonData.GetProfileListReqSequence ProfileListReq, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            SearchPath path = new SearchPath();

            path.type = "data";
            path.path1 = "";
            path.obisNr = "";
            string buffer = buildHEAD(ProfileListReq.serverId, ProfileListReq.username, ProfileListReq.password) +
                Build_SmlGetList_Request(ProfileListReq, "CurrCollectorVal", path, tid_list) +
                buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Builds one tree write under Datensammler_leeren_Root carrying two values, the Mirror and
        /// Collector arguments. All three names are looked up with the indexer, so each must exist
        /// in PathList.Path.
        /// </summary>
        public XmlDocument Build_EmptyCollector(string Mirror, string Collector, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            ObisObj ob = new ObisObj();
            ObisList ob_lst = new ObisList();

            ob.FriendlyName = "Datensammler_leeren_Root";
            ob.path = PathList.Path["Datensammler_leeren_Root"];
            ob.type = ob.path.type;
            ob.HasChildNodes = true;

            ObisObj mirror = new ObisObj();
            mirror.path = PathList.Path["Datensammler_leeren_SrvID"];
            mirror.type = mirror.path.type;
            mirror.value = Mirror;
            mirror.ValueIsValid = true;

            ObisObj coll = new ObisObj();
            coll.path = PathList.Path["Datensammler_leeren_ID"];
            coll.type = coll.path.type;
            coll.value = Collector;
            coll.ValueIsValid = true;

            // Both values become leaves of the root's child_List in enumeration order, each with
            // the type stored in its path, and use the plain choice-1 form unless that type is
            // "record".
            ob_lst.ElementList.Add(mirror.path.obisNr, mirror);
            ob_lst.ElementList.Add(coll.path.obisNr, coll);

            ob.value = ob_lst;
            // The tree writer does not read ValueIsValid on a plain root; the children carry the
            // data.
            ob.ValueIsValid = true;

            // Hier wird nur die Leerung des Datensammlers durchgeführt, nicht das Löschen des OBIS Codes
            buffer = buffer + Build_SmlWriteListMessage_Request(ob.FriendlyName, ob, ServerID, Username, Password, tid_list);

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }
        #endregion MUC functions

        #region Rule MUC Functions
        /// <summary>
        /// Reads Rules_Rulelist_Root, Aktion_Aktionsbeschreibungen_Root and Rules_RuleDefList_Root
        /// in one file.
        /// </summary>
        public XmlDocument Build_RuleListRead_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            /* das Folgende brauchen wir, um die Regeln auslesen zu können */

            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();


            string buffer = buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "Rules_Rulelist_Root", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "Aktion_Aktionsbeschreibungen_Root", tid_list) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "Rules_RuleDefList_Root", tid_list) +
                            buildTAIL();
            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Reads one rule through a SearchPath holding only its OBIS string. That string is also
        /// the TID key, and the body's serverId has any "0x" prefix removed.
        /// </summary>
        public XmlDocument Build_RuleParams_Request(string RuleObis, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = "";
            buffer = buffer + buildHEAD(ServerID, Username, Password);

            SearchPath path = new SearchPath();
            path.type = "data";

            path.obisNr = RuleObis;

            buffer = buffer + Build_SimpleSmlMessage_Request(ServerID.Replace("0x", ""), Username, Password, path.obisNr, path, tid_list);

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Two-level read, RuleObis then SeasonObis, keyed RuleObis + ";" + SeasonObis.
        /// </summary>
        public XmlDocument Build_SeasonProgs_Request(string RuleObis, string SeasonObis, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = "";
            buffer = buffer + buildHEAD(ServerID, Username, Password);

            SearchPath path = new SearchPath();
            path.type = "data";

            path.path1 = RuleObis;
            path.obisNr = SeasonObis;

            
            buffer = buffer + Build_SimpleSmlMessage_Request(ServerID.Replace("0x", ""), Username, Password, path.path1 + ";" + path.obisNr, path, tid_list);


            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Three-level read of RuleObis, SeasonObis and TagesProgObis, keyed with all three joined
        /// by ";".
        /// </summary>
        public XmlDocument Build_Tagesprog_Request(string RuleObis, string SeasonObis, string TagesProgObis, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = "";
            buffer = buffer + buildHEAD(ServerID, Username, Password);

            SearchPath path = new SearchPath();
            path.type = "data";

            path.path2 = RuleObis;
            path.path1 = SeasonObis;
            path.obisNr = TagesProgObis;


            buffer = buffer + Build_SimpleSmlMessage_Request(ServerID.Replace("0x", ""), Username, Password, path.path2 + ";" + path.path1 + ";" + path.obisNr, path, tid_list);


            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Reads one action under the fixed parent "0x8181C7A015FF", the same parent
        /// Build_AktionenDefinition_Write_Request uses for its deletes. The key is ActionObis.
        /// </summary>
        public XmlDocument Build_ActionsList_Request(string ActionObis, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = "";
            buffer = buffer + buildHEAD(ServerID, Username, Password);

            SearchPath path = new SearchPath();
            path.type = "data";

            path.path1 = "0x8181C7A015FF";
            path.obisNr = ActionObis;


            buffer = buffer + Build_SimpleSmlMessage_Request(ServerID.Replace("0x", ""), Username, Password, path.obisNr, path, tid_list);

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Reads one rule definition under "0x8181C7A035FF", the parent also used by the
        /// Build_RegelDefinitionen_Write_Request deletes.
        /// </summary>
        public XmlDocument Build_RuleDef_Request(string RuleDefObis, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = "";
            buffer = buffer + buildHEAD(ServerID, Username, Password);

            SearchPath path = new SearchPath();
            path.type = "data";

            path.path1 = "0x8181C7A035FF";
            path.obisNr = RuleDefObis;


            buffer = buffer + Build_SimpleSmlMessage_Request(ServerID.Replace("0x", ""), Username, Password, path.obisNr, path, tid_list);

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Scalar values are not looked up in PathList here. Each NameValue's FriendlyName is taken
        /// as the OBIS string itself and written as a "data" leaf through
        /// Build_SmlWriteProcParValMessage_Request. Deletes follow, one bare request per index
        /// under "0x8181C7A001".
        /// </summary>
        public XmlDocument Build_RuleParams_Write_Request(CommonData.Value_List ValuesToWrite, ObisObj ValueList, List<int> NNforDelete, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);


            if (ValuesToWrite != null)
            {
                foreach (CommonData.NameValue nv in ValuesToWrite.Values.Values)
                {
                    // Create new ObisList & each ObisObj = Write ObisList
                    ObisObj wValue = new ObisObj();
                    wValue.FriendlyName = nv.FriendlyName;
                    SearchPath path = new SearchPath();
                    path.obisNr = nv.FriendlyName;
                    path.type = "data";
                    wValue.path = path;
                    wValue.type = path.type;
                    wValue.value = nv.Value;
                    wValue.ValueIsValid = true;

                    buffer = buffer + Build_SmlWriteProcParValMessage_Request(wValue.FriendlyName, wValue, ServerID, Username, Password, tid_list);
                }
            }
            if (NNforDelete != null)
            {
                foreach (int n in NNforDelete)
                {
                    // Create new ObisList & each ObisObj = Write ObisList
                    ObisObj ob = new ObisObj();
                    ObisList ob_lst = new ObisList();
                    SearchPath path = new SearchPath();
                    // n = 1 gives "0x8181C7A00101".
                    path.obisNr = "0x8181C7A001" + n.ToString("X2"); 
                    ob.path = path;
                    ob.type = "data";
                    ob.HasChildNodes = false;
                    
                    ob.path.obisNr = "0x8181C7A001" + n.ToString("X2"); 

                    ObisObj del_obj = new ObisObj();

                    del_obj.FriendlyName = "0x8181C7A001" + n.ToString("X2");
                    path = new SearchPath();
                    path.obisNr = "0x8181C7A001" + n.ToString("X2");
                    del_obj.path = path; 

                    del_obj.ValueIsValid = false;

                    ob.value = ob_lst;

                    // The key is the indexed OBIS string; ob_lst is empty, so the parTree carries
                    // only parName.
                    buffer = buffer + Build_SmlWriteListMessage_Request(del_obj.FriendlyName, ob, ServerID, Username, Password, tid_list);
                }

            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// All values go into a single tree write under RuleSetObis and "0x8181C7A002FF", keyed "S"
        /// + RuleSetObis, rather than one request per value. Deletes follow, one request per index.
        /// </summary>
        public XmlDocument Build_SrvIdList_Write_Request(string RuleSetObis, CommonData.Value_List ValuesToWrite, ObisObj ValueList, List<int> NNforDelete, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);


            // The Count test skips an empty Value_List, which would otherwise still send an empty
            // tree write.
            if (ValuesToWrite != null && ValuesToWrite.Values.Count > 0 )
            {
                ObisObj ob = new ObisObj();
                ObisList ob_lst = new ObisList();
                SearchPath path = new SearchPath();
                path.path1 = RuleSetObis;
                path.obisNr = "0x8181C7A002FF"; 
                path.type = "data";
                ob.path = path;
                ob.type = path.type;
                ob.HasChildNodes = true;

                foreach (CommonData.NameValue nv in ValuesToWrite.Values.Values)
                {
                    // Create new ObisList & each ObisObj = Write ObisList
                    ObisObj wValue = new ObisObj();
                    wValue.FriendlyName = RuleSetObis + ";" + nv.FriendlyName;
                    path = new SearchPath();
                    path.path1 = RuleSetObis;
                    // Only each element's obisNr reaches the XML, as its parName; path1 is kept on
                    // the object but not written.
                    path.obisNr = nv.FriendlyName;
                    path.type = "data";
                    wValue.path = path;
                    wValue.type = path.type;
                    wValue.value = nv.Value;
                    wValue.ValueIsValid = true;

                    // Keyed by nv.FriendlyName. The writer ignores keys, so enumeration order
                    // decides the order of the parTrees.
                    ob_lst.ElementList.Add(wValue.path.obisNr, wValue);
                }

                ob.value = ob_lst;

                buffer = buffer + Build_SmlWriteListMessage_Request("S" + RuleSetObis, ob, ServerID, Username, Password, tid_list);
            }
            if (NNforDelete != null)
            {
                foreach (int n in NNforDelete)
                {
                    // Create new ObisList & each ObisObj = Write ObisList
                    ObisObj ob = new ObisObj();
                    ObisList ob_lst = new ObisList();
                    SearchPath path = new SearchPath();
                    path.path2 = RuleSetObis;
                    path.path1 = "0x8181C7A002FF";
                    // Three-level tree path: RuleSetObis, "0x8181C7A002FF", then the index, so n =
                    // 3 ends in "0x8181C7A00203".
                    path.obisNr = "0x8181C7A002" + n.ToString("X2"); 
                    ob.path = path;
                    ob.type = "data";
                    ob.HasChildNodes = false;

                    ob.path.path2 = RuleSetObis;
                    ob.path.path1 = "0x8181C7A002FF";
                    ob.path.obisNr = "0x8181C7A002" + n.ToString("X2"); 

                    ObisObj del_obj = new ObisObj();

                    // The key is "SR" + RuleSetObis + ";0x8181C7A002" + index, distinct from the
                    // "S" key of the value write above.
                    del_obj.FriendlyName = "SR" + RuleSetObis + ";0x8181C7A002" + n.ToString("X2");
                    path = new SearchPath();
                    path.path2 = RuleSetObis;
                    path.path1 = "0x8181C7A002FF";
                    path.obisNr = "0x8181C7A002" + n.ToString("X2");
                    del_obj.path = path; 

                    del_obj.ValueIsValid = false;

                    ob.value = ob_lst;

                    buffer = buffer + Build_SmlWriteListMessage_Request(del_obj.FriendlyName, ob, ServerID, Username, Password, tid_list);
                }

            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Season-program edits for one rule set: optional values grouped into one write under
        /// "0x8181C7A003FF", then the ValueList elements, then index deletes at two depths.
        /// </summary>
        public XmlDocument Build_Seasonprog_Write_Request(string RuleSetObis, CommonData.Value_List ValuesToWrite, ObisObj ValueList, List<int> NNforDelete, List<CommonData.DoubleInt> NNforDelete2, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);
            // A null or empty Value_List skips the grouped write.
            if (ValuesToWrite != null && ValuesToWrite.Values.Count > 0)
            {
                ObisObj ob = new ObisObj();
                ObisList ob_lst = new ObisList();
                SearchPath path = new SearchPath();
                path.path1 = RuleSetObis;
                path.obisNr = "0x8181C7A003FF"; 
                path.type = "data";
                ob.path = path;
                ob.type = path.type;
                ob.HasChildNodes = true;

                foreach (CommonData.NameValue nv in ValuesToWrite.Values.Values)
                {
                    // Create new ObisList & each ObisObj = Write ObisList
                    ObisObj wValue = new ObisObj();
                    wValue.FriendlyName = RuleSetObis + ";" + nv.FriendlyName;
                    path = new SearchPath();
                    path.path1 = RuleSetObis;
                    path.obisNr = nv.FriendlyName;
                    path.type = "data";
                    wValue.path = path;
                    wValue.type = path.type;
                    wValue.value = nv.Value;
                    wValue.ValueIsValid = true;

                    ob_lst.ElementList.Add(wValue.path.obisNr, wValue);
                }

                ob.value = ob_lst;

                // The grouped values are keyed "SP" + RuleSetObis.
                buffer = buffer + Build_SmlWriteListMessage_Request("SP" + RuleSetObis, ob, ServerID, Username, Password, tid_list);
            }

            if (ValueList != null)
            {
                foreach (ObisObj obj in ((ObisList)ValueList.value).ElementList.Values)
                {
                    if (obj.IsSequence)
                    {
                        // A sequence element already has the procParVal/child_List layout and is
                        // written as its own root.
                        buffer = buffer + Build_SmlWriteListMessage_Request(obj.FriendlyName, obj, ServerID, Username, Password, tid_list);
                    }
                    else
                    {
                        // Create new ObisList & each ObisObj = Write ObisList
                        ObisObj ob = new ObisObj();
                        ObisList ob_lst = new ObisList();
                        ob.path = ValueList.path;
                        ob.type = ValueList.type;
                        ob.HasChildNodes = true;

                        ob_lst.ElementList.Add(obj.path.obisNr, obj);
                        ob.value = ob_lst;

                        buffer = buffer + Build_SmlWriteListMessage_Request(obj.FriendlyName, obj, ServerID, Username, Password, tid_list);
                    }
                }
            }

            if (NNforDelete != null)
            {
                foreach (int n in NNforDelete)
                {
                    // Create new ObisList & each ObisObj = Write ObisList
                    ObisObj ob = new ObisObj();
                    ObisList ob_lst = new ObisList();
                    SearchPath path = new SearchPath();

                    path.path2 = RuleSetObis;
                    // n = 2 gives "0x8181C7A00302" under RuleSetObis, and the key becomes "SPR" +
                    // RuleSetObis + ";0x8181C7A00302".
                    path.obisNr = "0x8181C7A003" + n.ToString("X2"); 
                    ob.path = path;
                    ob.type = "data";
                    ob.HasChildNodes = false;

                    ob.path.path2 = RuleSetObis;
                    ob.path.obisNr = "0x8181C7A003" + n.ToString("X2"); 

                    ObisObj del_obj = new ObisObj();

                    del_obj.FriendlyName = "SPR" + RuleSetObis + ";0x8181C7A003" + n.ToString("X2");
                    path = new SearchPath();
                    path.path2 = RuleSetObis;
                    path.obisNr = "0x8181C7A003" + n.ToString("X2");
                    del_obj.path = path;

                    del_obj.ValueIsValid = false;

                    ob.value = ob_lst;

                    buffer = buffer + Build_SmlWriteListMessage_Request(del_obj.FriendlyName, ob, ServerID, Username, Password, tid_list);
                }

            }

            // DoubleInt deletes address entries one level deeper: i1 selects the entry under
            // "0x8181C7A003" and i2 the entry under "0x8181C7A007" beneath it.
            if (NNforDelete2 != null)
            {
                foreach (CommonData.DoubleInt di in NNforDelete2)
                {
                    // Create new ObisList & each ObisObj = Write ObisList
                    ObisObj ob = new ObisObj();
                    ObisList ob_lst = new ObisList();
                    SearchPath path = new SearchPath();

                    path.path3 = RuleSetObis;
                    path.path2 = "0x8181C7A003" + di.i1.ToString("X2");
                    path.path1 = "0x8181C7A007FF";
                    // For i1 = 1 and i2 = 4, ob.path runs RuleSetObis, "0x8181C7A00301",
                    // "0x8181C7A007FF", "0x8181C7A00704", and that is the tree path sent.
                    path.obisNr = "0x8181C7A007" + di.i2.ToString("X2"); 
                    ob.path = path;
                    ob.type = "data";
                    ob.HasChildNodes = false;

                    ob.path.path3 = RuleSetObis;
                    ob.path.path2 = "0x8181C7A003" + di.i1.ToString("X2"); 
                    ob.path.path1 = "0x8181C7A007FF";
                    ob.path.obisNr = "0x8181C7A007" + di.i2.ToString("X2"); 

                    ObisObj del_obj = new ObisObj();

                    // The key repeats both indices: "SPTR" + RuleSetObis +
                    // ";0x8181C7A00301;0x8181C7A00704" for the example above.
                    del_obj.FriendlyName = "SPTR" + RuleSetObis + ";0x8181C7A003" + di.i1.ToString("X2") + ";0x8181C7A007" + di.i2.ToString("X2");
                    path = new SearchPath();
                    path.path3 = RuleSetObis;
                    path.path2 = "0x8181C7A003" + di.i2.ToString("X2");
                    path.path1 = "0x8181C7A007FF";
                    path.obisNr = "0x8181C7A007" + di.i2.ToString("X2");
                    del_obj.path = path; 
                    del_obj.ValueIsValid = false;

                    ob.value = ob_lst;

                    buffer = buffer + Build_SmlWriteListMessage_Request(del_obj.FriendlyName, ob, ServerID, Username, Password, tid_list);
                }

            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Edits below RuleSetObis and SeasonProgObis: optional values grouped under
        /// "0x8181C7A006FF" and keyed "TP" + RuleSetObis, then the ValueList elements, then index
        /// deletes keyed "TPR".
        /// </summary>
        public XmlDocument Build_Tagesprog_Write_Request(string RuleSetObis, string SeasonProgObis, CommonData.Value_List ValuesToWrite, ObisObj ValueList, List<int> NNforDelete, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            if (ValuesToWrite != null && ValuesToWrite.Values.Count > 0)
            {
                ObisObj ob = new ObisObj();
                ObisList ob_lst = new ObisList();

                SearchPath path = new SearchPath();
                path.path2 = RuleSetObis;
                path.path1 = SeasonProgObis;
                // The grouped write's tree path is RuleSetObis, SeasonProgObis, "0x8181C7A006FF".
                path.obisNr = "0x8181C7A006FF";
                path.type = "data";

                ob.path = path;
                ob.type = path.type;
                ob.HasChildNodes = true;

                foreach (CommonData.NameValue nv in ValuesToWrite.Values.Values)
                {
                    // Create new ObisList & each ObisObj = Write ObisList
                    ObisObj wValue = new ObisObj();
                    wValue.FriendlyName = RuleSetObis + ";" + nv.FriendlyName;
                    path = new SearchPath();
                    path.path1 = RuleSetObis;
                    path.obisNr = nv.FriendlyName;
                    path.type = "data";

                    wValue.path = path;
                    wValue.type = path.type;
                    wValue.value = nv.Value;
                    wValue.ValueIsValid = true;

                    ob_lst.ElementList.Add(wValue.path.obisNr, wValue);
                }

                ob.value = ob_lst;

                buffer = buffer + Build_SmlWriteListMessage_Request("TP" + RuleSetObis, ob, ServerID, Username, Password, tid_list);
            }

            if (ValueList != null)
            {
                foreach (ObisObj obj in ((ObisList)ValueList.value).ElementList.Values)
                {
                    if (obj.IsSequence)
                    {
                        buffer = buffer + Build_SmlWriteListMessage_Request(obj.FriendlyName, obj, ServerID, Username, Password, tid_list);
                    }
                    else
                    {
                        // Create new ObisList & each ObisObj = Write ObisList
                        ObisObj ob = new ObisObj();
                        ObisList ob_lst = new ObisList();
                        ob.path = ValueList.path;
                        ob.type = ValueList.type;
                        ob.HasChildNodes = true;

                        ob_lst.ElementList.Add(obj.path.obisNr, obj);
                        ob.value = ob_lst;

                        buffer = buffer + Build_SmlWriteListMessage_Request(obj.FriendlyName, obj, ServerID, Username, Password, tid_list);
                    }
                }
            }

            if (NNforDelete != null)
            {
                foreach (int n in NNforDelete)
                {
                    // Create new ObisList & each ObisObj = Write ObisList
                    ObisObj ob = new ObisObj();
                    ObisList ob_lst = new ObisList();

                    SearchPath path = new SearchPath();
                    path.path2 = RuleSetObis;
                    path.path1 = SeasonProgObis;
                    // n = 7 gives "0x8181C7A00607" beneath RuleSetObis and SeasonProgObis.
                    path.obisNr = "0x8181C7A006" + n.ToString("X2"); 

                    ob.path = path;
                    ob.type = "data";
                    ob.HasChildNodes = false;

                    ob.path.path2 = RuleSetObis;
                    ob.path.path1 = SeasonProgObis;
                    ob.path.obisNr = "0x8181C7A006" + n.ToString("X2"); 

                    ObisObj del_obj = new ObisObj();

                    // The key joins "TPR" + RuleSetObis, SeasonProgObis and the indexed entry with
                    // ";", so each index has its own TID entry.
                    del_obj.FriendlyName = "TPR" + RuleSetObis + ";" + SeasonProgObis + ";0x8181C7A006" + n.ToString("X2");
                    path = new SearchPath();
                    path.path2 = RuleSetObis;
                    path.path1 = SeasonProgObis;
                    path.obisNr = "0x8181C7A006" + n.ToString("X2");

                    del_obj.path = path; 
                    del_obj.ValueIsValid = false;

                    ob.value = ob_lst;

                    buffer = buffer + Build_SmlWriteListMessage_Request(del_obj.FriendlyName, ob, ServerID, Username, Password, tid_list);
                }

            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Edits three levels down, below RuleSetObis, SeasonProgObis and TagProgObis. The request
        /// holds grouped values under "0x8181C7A00AFF", the ValueList elements, index deletes under
        /// that parent, and DoubleInt deletes one level deeper under "0x8181C7A014FF".
        /// </summary>
        public XmlDocument Build_RegelUndAktionen_Write_Request(string RuleSetObis, string SeasonProgObis, string TagProgObis, CommonData.Value_List ValuesToWrite, ObisObj ValueList, List<int> NNforDelete, List<CommonData.DoubleInt> NNforDelete2, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            if (ValuesToWrite != null && ValuesToWrite.Values.Count > 0)
            {
                ObisObj ob = new ObisObj();
                ObisList ob_lst = new ObisList();
                SearchPath path = new SearchPath();
                path.path3 = RuleSetObis;
                path.path2 = SeasonProgObis;
                path.path1 = TagProgObis;
                path.obisNr = "0x8181C7A00AFF"; 
                path.type = "data";
                ob.path = path;
                ob.type = path.type;
                ob.HasChildNodes = true;

                foreach (CommonData.NameValue nv in ValuesToWrite.Values.Values)
                {
                    // Create new ObisList & each ObisObj = Write ObisList
                    ObisObj wValue = new ObisObj();
                    wValue.FriendlyName = RuleSetObis + ";" + nv.FriendlyName;
                    path = new SearchPath();
                    path.path1 = RuleSetObis;
                    path.obisNr = nv.FriendlyName;
                    path.type = "data";
                    wValue.path = path;
                    wValue.type = path.type;
                    wValue.value = nv.Value;
                    wValue.ValueIsValid = true;

                    ob_lst.ElementList.Add(wValue.path.obisNr, wValue);
                }

                ob.value = ob_lst;

                // Keyed "SP" + RuleSetObis, the same form as the grouped season-program write.
                // Each builder fills its own tid_list, so the two keys never meet in one list.
                buffer = buffer + Build_SmlWriteListMessage_Request("SP" + RuleSetObis, ob, ServerID, Username, Password, tid_list);
            }

            if (ValueList != null)
            {
                foreach (ObisObj obj in ((ObisList)ValueList.value).ElementList.Values)
                {
                    if (obj.IsSequence)
                    {
                        buffer = buffer + Build_SmlWriteListMessage_Request(obj.FriendlyName, obj, ServerID, Username, Password, tid_list);
                    }
                    else
                    {
                        // Create new ObisList & each ObisObj = Write ObisList
                        ObisObj ob = new ObisObj();
                        ObisList ob_lst = new ObisList();
                        ob.path = ValueList.path;
                        ob.type = ValueList.type;
                        ob.HasChildNodes = true;

                        ob_lst.ElementList.Add(obj.path.obisNr, obj);
                        ob.value = ob_lst;

                        buffer = buffer + Build_SmlWriteListMessage_Request(obj.FriendlyName, obj, ServerID, Username, Password, tid_list);
                    }
                }
            }

            if (NNforDelete != null)
            {
                foreach (int n in NNforDelete)
                {
                    // Create new ObisList & each ObisObj = Write ObisList
                    ObisObj ob = new ObisObj();
                    ObisList ob_lst = new ObisList();

                    SearchPath path = new SearchPath();
                    path.path4 = RuleSetObis;
                    path.path3 = SeasonProgObis;
                    path.path2 = TagProgObis;
                    path.path1 = "0x8181C7A00AFF"; 
                    // Five-level path: RuleSetObis, SeasonProgObis, TagProgObis, "0x8181C7A00AFF",
                    // then the index; n = 1 ends in "0x8181C7A00A01".
                    path.obisNr = "0x8181C7A00A" + n.ToString("X2"); 

                    ob.path = path;
                    ob.type = "data";
                    ob.HasChildNodes = false;

                    ob.path.path4 = RuleSetObis;
                    ob.path.path3 = SeasonProgObis;
                    ob.path.path2 = TagProgObis;
                    ob.path.path1 = "0x8181C7A00AFF"; 
                    ob.path.obisNr = "0x8181C7A00A" + n.ToString("X2"); 

                    ObisObj del_obj = new ObisObj();

                    // The key joins "RAR" + the three caller levels and the indexed entry with
                    // ";".
                    del_obj.FriendlyName = "RAR" + RuleSetObis + ";" + SeasonProgObis + ";" + TagProgObis + ";0x8181C7A00A" + n.ToString("X2");

                    path = new SearchPath();
                    path.path4 = RuleSetObis;
                    path.path3 = SeasonProgObis;
                    path.path2 = TagProgObis;
                    path.path1 = "0x8181C7A00AFF";
                    path.obisNr = "0x8181C7A00A" + n.ToString("X2");
                    del_obj.path = path; 

                    del_obj.ValueIsValid = false;

                    ob.value = ob_lst;

                    buffer = buffer + Build_SmlWriteListMessage_Request(del_obj.FriendlyName, ob, ServerID, Username, Password, tid_list);
                }

            }
            if (NNforDelete2 != null)
            {
                foreach (CommonData.DoubleInt di in NNforDelete2)
                {
                    // Create new ObisList & each ObisObj = Write ObisList
                    ObisObj ob = new ObisObj();
                    ObisList ob_lst = new ObisList();

                    SearchPath path = new SearchPath();

                    path.path6 = RuleSetObis;
                    path.path5 = SeasonProgObis;
                    path.path4 = TagProgObis;
                    path.path3 = "0x8181C7A00AFF";
                    path.path2 = "0x8181C7A00A" + di.i1.ToString("X2"); 
                    path.path1 = "0x8181C7A014FF";
                    // For i1 = 2 and i2 = 3 the path ends in "0x8181C7A00A02", "0x8181C7A014FF",
                    // "0x8181C7A01403", below the three caller-given levels, seven entries in all.
                    path.obisNr = "0x8181C7A014" + di.i2.ToString("X2"); 
                    ob.path = path;
                    ob.type = "data";
                    ob.HasChildNodes = false;

                    ob.path.path6 = RuleSetObis;
                    ob.path.path5 = SeasonProgObis;
                    ob.path.path4 = TagProgObis;
                    ob.path.path3 = "0x8181C7A00AFF"; 
                    ob.path.path2 = "0x8181C7A00A" + di.i1.ToString("X2"); 
                    ob.path.path1 = "0x8181C7A014FF";
                    ob.path.obisNr = "0x8181C7A014" + di.i2.ToString("X2"); 

                    ObisObj del_obj = new ObisObj();

                    // The key joins "RAAR" + the three caller levels and then both indexed
                    // entries, all with ";".
                    del_obj.FriendlyName = "RAAR" + RuleSetObis + ";" + SeasonProgObis + ";" + TagProgObis + ";0x8181C7A00A" + di.i1.ToString("X2") + ";0x8181C7A014" + di.i2.ToString("X2");
                    path = new SearchPath();
                    path.path6 = RuleSetObis;
                    path.path5 = SeasonProgObis;
                    path.path4 = TagProgObis;
                    path.path3 = "0x8181C7A00AFF";
                    path.path2 = "0x8181C7A00A" + di.i1.ToString("X2"); 
                    path.path1 = "0x8181C7A014FF";
                    path.obisNr = "0x8181C7A014" + di.i2.ToString("X2"); 
                    del_obj.path = path;

                    del_obj.ValueIsValid = false;

                    ob.value = ob_lst;

                    buffer = buffer + Build_SmlWriteListMessage_Request(del_obj.FriendlyName, ob, ServerID, Username, Password, tid_list);
                }

            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// ValueList elements, then one bare delete per index under "0x8181C7A015FF", keyed "ADR" +
        /// the indexed OBIS string.
        /// </summary>
        public XmlDocument Build_AktionenDefinition_Write_Request(CommonData.Value_List ValuesToWrite, ObisObj ValueList, List<int> NNforDelete, List<CommonData.DoubleInt> NNforDelete2, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            if (ValueList != null)
            {
                foreach (ObisObj obj in ((ObisList)ValueList.value).ElementList.Values)
                {
                    if (obj.IsSequence)
                    {
                        buffer = buffer + Build_SmlWriteListMessage_Request(obj.FriendlyName, obj, ServerID, Username, Password, tid_list);
                    }
                    else
                    {
                        // Create new ObisList & each ObisObj = Write ObisList
                        ObisObj ob = new ObisObj();
                        ObisList ob_lst = new ObisList();
                        ob.path = ValueList.path;
                        ob.type = ValueList.type;
                        ob.HasChildNodes = true;

                        ob_lst.ElementList.Add(obj.path.obisNr, obj);
                        ob.value = ob_lst;

                        buffer = buffer + Build_SmlWriteListMessage_Request(obj.FriendlyName, obj, ServerID, Username, Password, tid_list);
                    }
                }
            }

            if (NNforDelete != null)
            {
                foreach (int n in NNforDelete)
                {
                    // Create new ObisList & each ObisObj = Write ObisList
                    ObisObj ob = new ObisObj();
                    ObisList ob_lst = new ObisList();

                    SearchPath path = new SearchPath();
                    path.path1 = "0x8181C7A015FF";
                    // n = 4 gives "0x8181C7A01504", so the key is "ADR0x8181C7A01504".
                    path.obisNr = "0x8181C7A015" + n.ToString("X2"); 

                    ob.path = path;
                    ob.type = "data";
                    ob.HasChildNodes = false;

                    ob.path.path1 = "0x8181C7A015FF";
                    ob.path.obisNr = "0x8181C7A015" + n.ToString("X2"); 

                    ObisObj del_obj = new ObisObj();

                    del_obj.FriendlyName = "ADR0x8181C7A015" + n.ToString("X2");
                    path = new SearchPath();

                    path.path1 = "0x8181C7A015FF";
                    path.obisNr = "0x8181C7A015" + n.ToString("X2");
                    del_obj.path = path;

                    del_obj.ValueIsValid = false;

                    ob.value = ob_lst;

                    buffer = buffer + Build_SmlWriteListMessage_Request(del_obj.FriendlyName, ob, ServerID, Username, Password, tid_list);
                }
            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }

        /// <summary>
        /// Same pattern as Build_AktionenDefinition_Write_Request under "0x8181C7A035FF", with keys
        /// starting "RDR".
        /// </summary>
        public XmlDocument Build_RegelDefinitionen_Write_Request(CommonData.Value_List ValuesToWrite, ObisObj ValueList, List<int> NNforDelete, List<CommonData.DoubleInt> NNforDelete2, string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            XmlDocument doc = new XmlDocument();
            CommonData.TID_List tid_list = new CommonData.TID_List();

            // Build SML-Buffer
            string buffer = buildHEAD(ServerID, Username, Password);

            if (ValueList != null)
            {
                foreach (ObisObj obj in ((ObisList)ValueList.value).ElementList.Values)
                {
                    if (obj.IsSequence)
                    {
                        buffer = buffer + Build_SmlWriteListMessage_Request(obj.FriendlyName, obj, ServerID, Username, Password, tid_list);
                    }
                    else
                    {
                        // Create new ObisList & each ObisObj = Write ObisList
                        ObisObj ob = new ObisObj();
                        ObisList ob_lst = new ObisList();
                        ob.path = ValueList.path;
                        ob.type = ValueList.type;
                        ob.HasChildNodes = true;

                        ob_lst.ElementList.Add(obj.path.obisNr, obj);
                        ob.value = ob_lst;

                        buffer = buffer + Build_SmlWriteListMessage_Request(obj.FriendlyName, obj, ServerID, Username, Password, tid_list);
                    }
                }
            }

            if (NNforDelete != null)
            {
                foreach (int n in NNforDelete)
                {
                    // Create new ObisList & each ObisObj = Write ObisList
                    ObisObj ob = new ObisObj();
                    ObisList ob_lst = new ObisList();
                    SearchPath path = new SearchPath();

                    path.path1 = "0x8181C7A035FF";
                    // n = 10 gives "0x8181C7A0350A".
                    path.obisNr = "0x8181C7A035" + n.ToString("X2"); 
                    ob.path = path;
                    ob.type = "data";
                    ob.HasChildNodes = false;

                    ob.path.path1 = "0x8181C7A035FF";
                    ob.path.obisNr = "0x8181C7A035" + n.ToString("X2"); 

                    ObisObj del_obj = new ObisObj();

                    del_obj.FriendlyName = "RDR0x8181C7A035" + n.ToString("X2");
                    path = new SearchPath();
                    path.path1 = "0x8181C7A035FF";
                    path.obisNr = "0x8181C7A035" + n.ToString("X2");
                    del_obj.path = path; 

                    del_obj.ValueIsValid = false;

                    ob.value = ob_lst;

                    buffer = buffer + Build_SmlWriteListMessage_Request(del_obj.FriendlyName, ob, ServerID, Username, Password, tid_list);
                }

            }

            buffer = buffer + buildTAIL();

            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }
        #endregion Rule MUC Functions

        #region ElementList Read Function
        /// <summary>
        /// One read of the PLC_ElementList_Root subtree.
        /// </summary>
        public XmlDocument Build_PlcTopoRead_Request(string ServerID, string Username, string Password, out CommonData.TID_List TIDs)
        {
            
            /* zuerst bauen wir das Head-Telegramm */
            XmlDocument doc = new XmlDocument();

            CommonData.TID_List tid_list = new CommonData.TID_List();

            string buffer = "";
            buffer = buffer + buildHEAD(ServerID, Username, Password) +
                            Build_SimpleSmlMessage_Request(ServerID, Username, Password, "PLC_ElementList_Root", tid_list) +
                            buildTAIL();
            doc.LoadXml(buffer);

            TIDs = tid_list;

            return doc;
        }
        #endregion ElementList Read Function
    }
}
