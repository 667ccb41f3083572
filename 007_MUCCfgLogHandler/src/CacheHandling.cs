using System.Collections.Generic;
using System.IO;
using System.Xml;
using CommonData;
using System.Linq;
using System;
using SMLInteropt;

namespace MUCCfgLogHandler
{
    /// <summary>
    /// Hält alle Obis Pfade, und den zugehörigen Record-Namen
    /// </summary>
    public class ObisPath
    {
        /// <summary>
        /// Gibt an, ob es sich bei dem Eintrag um einen Pfadnamen handelt, der bei diesem Eintrag (parName) nicht angegeben ist.
        /// Ist der Wert true, wird keine Rekof-Node in die XML-Datei geschrieben.
        /// </summary>
        public bool isPathEntry;
        /// <summary>
        /// Obis Pfadname
        /// </summary>
        public string obisPathName;
        /// <summary>
        /// Liste mit allen Subrecord-Namen, die in der Record-Reihenfolge ihres Auftretens aufgelistet sind
        /// </summary>
        public List<string> recordNames = new List<string>();

        /// <summary>
        /// Die Methode erzeugt eine Kopie des element-Objekts ohne Referenzien auf alte Daten.
        /// </summary>
        /// <returns>Clone von ObisPath mit neuen Referenzen</returns>
        public ObisPath Clone()
        {
            // This resets isPathEntry on the source object, and the clone gets only the name and
            // the record names.
            isPathEntry = false;
            ObisPath tmpClone = new ObisPath();
            tmpClone.obisPathName = obisPathName;
            foreach (string element in recordNames)
            {
                tmpClone.recordNames.Add(element);
            }

            return tmpClone;
        }
    }

    /// <summary>
    /// Hält eine Parameter-Objekt
    /// </summary>
    public class Parameter
    {
        /// <summary>
        /// Diese Variable wird erzeugt, beim auffinden von unter "SmlGetProcParRes" liegenden parNames. Nachdem die gespeicherten Parametern überprüft wurden, ob
        /// diese auch hinzugefügt werden müssen (bereitstellung bereits vorhanden usw.), wird die Variable gesetzt.
        /// </summary>
        public bool appended;
        /// <summary>
        /// Parametername
        /// </summary>
        public string parName;
        /// <summary>
        /// Der Xml-Node der unter "SmlGetProcParRes" liegt
        /// </summary>
        public XmlNode firstNode;
        /// <summary>
        /// Der Xml-Node, der den Parameter-Wert beinhaltet
        /// </summary>
        public XmlNode procParVal;
        /// <summary>
        /// Der Xml-Node, unter dem "parName" und "procParVal" liegen
        /// </summary>
        public XmlNode parTree;
        /// <summary>
        /// Liste aller Obis-Pfade unterhalb von "SmlGetProcParRes", die zu dem Parameter führen
        /// </summary>
        public List<ObisPath> obisPaths;

        public Parameter()
        {
            // appended starts false and is set only by appendParameters when a matching parameter
            // is found.
            this.appended = false;
            this.parName = null;
            this.firstNode = null;
            this.procParVal = null;
            this.parTree = null;
            this.obisPaths = new List<ObisPath>();
        }
    }

    /// <summary>
    /// Die Methoden erzeugt einen oder mehrer Ordner am Vorgabeverzeichnis und speichert Daten in einer Datei, unter diesem Ordner ab. 
    /// Desweiteren kann der Inhalt von Dateien eingelesen werden. Dies geschieht bei Requests. Dabei kann ein >close/set/get< Request mehrere
    /// gemeinsame Antworten in der Datei markieren, unter Beachtung der requestID und des timeouts
    /// </summary>
    public class Cache
    {
        #region Constants

        /// ExtensionFileName
        public const string XMLFILE_EXTENTION = ".xml";

        /// BackupFileName
        public const string XMLFILE_BACKUP = "backup";

        /// SML-Nachrichtentyp OpenRequest
        private const uint SML_OPEN_REQ = 0x0100;
        /// SML-Nachrichtentyp OpenResponse
        private const uint SML_OPEN_RES = 0x0101;
        /// SML-Nachrichtentyp CloseRequest
        private const uint SML_CLOSE_REQ = 0x0200;
        /// SML-Nachrichtentyp CloseResponse
        private const uint SML_CLOSE_RES = 0x0201;
        /// SML-Nachrichtentyp GetProcParameterRequest
        private const uint SML_GET_PROC_PAR_REQ = 0x0500;
        /// SML-Nachrichtentyp GetProcParameterResponse
        private const uint SML_GET_PROC_PAR_RES = 0x0501;
        /// SML-Nachrichtentyp SetProcParameterRequest
        private const uint SML_SET_PROC_PAR_REQ = 0x0600;

        #endregion

        #region Class Variables

        /// root directory path
        public string rootDirPath;

        #endregion

        #region Constructors

        public Cache()
        {
            // The default root comes from CommonResources; the public field may be overwritten
            // before use, as in Main.
            this.rootDirPath = CommonResources.CACHE_PATH;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Bildet Pattern
        /// </summary>
        /// <param name="smlBodyId">BodyTagName</param>
        /// <returns>Pattern</returns>
        private string getXsmlPatternTreepath(string smlBodyId)
        {
            // The pattern is passed to SML.getXmlSmlNode; ItemIsTarget marks parTreePath as the
            // node to return.
            return "<" + smlBodyId + " Type=\"record\"><parTreePath Type=\"record\" ItemIsTarget=\"true\"/></" + smlBodyId + ">";
        }

        /// <summary>
        /// Prüft, ob die Datei als XML geladen werden kann
        /// </summary>
        /// <param name="file">Dateipfad</param>
        /// <returns>true, wenn die Datei lesbar ist</returns>
        private bool isReadableXml(string file)
        {
            try
            {
                using (XmlReader reader = XmlReader.Create(file, new XmlReaderSettings() { IgnoreComments = true }))
                {
                    new XmlDocument().Load(reader);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Liest ein Cache-Eintrag in ein XML-Dokument und vergleicht die Requests mit den Antworten.
        /// </summary>
        /// <param name="dirname">path</param>
        /// <param name="filename">filename</param>
        /// <param name="serverId">serverId</param>
        /// <param name="xmlDoc_req">zu vergleichendes XML-Dokument</param>
        /// <returns>vergleichbares XML-Dokument</returns>
        public XmlDocument GetXSMLFile(string dirname, string filename, string serverId, XmlDocument xmlDoc_req)
        {
            // Starts the restore-and-retry counter at zero for this top-level call.
            int count = 0;  // for counting recursive calls
            return this.GetXSMLFile(dirname, filename, serverId, xmlDoc_req, ref count);
        }

        /// <summary>
        /// Liest ein Cache-Eintrag in ein XML-Dokument und vergleicht die Requests mit den Antworten.
        /// </summary>
        /// <param name="dirname">path</param>
        /// <param name="filename">filename</param>
        /// <param name="serverId">serverId</param>
        /// <param name="xmlDoc_req">zu vergleichendes XML-Dokument</param>
        /// <param name="count">counts recursive calls (max. 1 recursive call)</param>
        /// <returns>vergleichbares XML-Dokument</returns>
        private XmlDocument GetXSMLFile(string dirname, string filename, string serverId, XmlDocument xmlDoc_req, ref int count)
        {
            uint xsmlMsgHdr_SmlMmsg = 0;
            XmlNode smlMmsg = null;
            uint xsmlMsgBody_SmlMsgBodyType = 0;
            XmlNode xsmlMsgBody = null;
            string sourceFile = null;  // will be defined at method call
            string backupFile = null;  // will be defined at method call

            // result: new xml file
            XmlDocument xmlDoc_result = new XmlDocument();
        
            try
            {
                // root path
                string path = System.IO.Path.Combine(this.rootDirPath, dirname);

                XmlDocument xmlDoc_old = new XmlDocument();

                // The result always starts as an empty SmlFile root. Cached hits and CacheMiss
                // answers are appended in the order of the input messages.
                xmlDoc_result.LoadXml("<SmlFile/>");

                // define filenames
                sourceFile = System.IO.Path.Combine(path, filename + XMLFILE_EXTENTION);
                // Files named after the server id share one "backup.xml" in the directory. Any
                // other file name gets its own "<filename>_backup.xml", so several caches in one
                // directory do not overwrite each other's backup.
                if (filename != serverId)
                    backupFile = System.IO.Path.Combine(path, filename + "_backup.xml");
                else backupFile = System.IO.Path.Combine(path, "backup.xml");

                // Hier startet die Schleife für jeden eingelesenen xsml-Node aus der I/O-XML-Datei
                XmlElement root = xmlDoc_req.DocumentElement;

                // A request document without a root element yields an empty <SmlFile/> result.
                if (root != null)
                {
                    // alle xsml's in der xmlDoc_req-Datei
                    foreach ( XmlNode xsmlMsg in root.ChildNodes )
                    {
                        // ist überhaupt ein xml-node in der Datei vorhanden
                        if (SML.getXSMLMsgBody(xsmlMsg, out xsmlMsgBody_SmlMsgBodyType, out xsmlMsgBody))
                            if (xsmlMsgBody_SmlMsgBodyType != 0)
                            {
                                // body: OPEN
                                if (xsmlMsgBody_SmlMsgBodyType == SML_OPEN_REQ)
                                {
                                    bool requestAlreadyInFile = false;

                                    // if no file exists, INPUT = RESULT
                                    if (System.IO.File.Exists(sourceFile))
                                    {
                                        XmlReaderSettings settings = new XmlReaderSettings()
                                        {
                                            IgnoreComments = true
                                        };

                                        // The cache file is reopened and reloaded into xmlDoc_old
                                        // for every OPEN request in the input. Reloading replaces
                                        // the earlier content of xmlDoc_old, so no stale nodes
                                        // carry over between requests.
                                        using (XmlReader reader = XmlReader.Create(sourceFile, settings))
                                        {
                                            try
                                            {
                                                // load input file
                                                xmlDoc_old.Load(reader);

                                                // gesamte liste input-file
                                                foreach (XmlNode node in xmlDoc_old.DocumentElement.ChildNodes)
                                                {
                                                    // each xsml in input-file
                                                    if (SML.getXSMLMsgBody(node, out xsmlMsgHdr_SmlMmsg, out smlMmsg))
                                                    {
                                                        // Only the first cached OpenRes is used; break stops
                                                        // at it. The cached response is answered regardless
                                                        // of any field in the request.
                                                        if (xsmlMsgHdr_SmlMmsg == SML_OPEN_RES)
                                                        {
                                                            //append cached result to new xml file
                                                            requestAlreadyInFile = true;
                                                            XmlNode xn = xmlDoc_result.ImportNode(node, true);
                                                            xmlDoc_result.DocumentElement.AppendChild(xn);
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            catch { }
                                        }
                                    }
                                    // xmlDoc_req is not already in file
                                    if (!requestAlreadyInFile)
                                    {
                                        // copy xsml-node to new document and edit
                                        XmlNode xsmlMsgImport = xmlDoc_result.ImportNode(xsmlMsg, true);
                                        // The message is parsed again on the imported copy,
                                        // because smlMmsg must belong to xmlDoc_result for
                                        // ReplaceChild to work.
                                        if (SML.getXSMLMsgBody(xsmlMsgImport, out xsmlMsgHdr_SmlMmsg, out smlMmsg))
                                        {
                                            // On a miss, the request body is renamed to SmlOpenRes
                                            // and keeps all of its attributes and children. It is
                                            // tagged Attention="CacheMiss" so the receiver can
                                            // tell it is not a real meter answer.
                                            XmlElement smlOpenRes = CpyXmlNodeToName(smlMmsg, "SmlOpenRes");
                                            smlOpenRes.SetAttribute("Attention", "CacheMiss");
                                            // ReplaceChild swaps the renamed copy in at the body's
                                            // position inside the imported message. The original
                                            // request document stays unchanged because only the
                                            // imported copy is edited.
                                            xsmlMsgImport.ReplaceChild(smlOpenRes, smlMmsg);

                                            xmlDoc_result.DocumentElement.AppendChild(xsmlMsgImport);
                                        }
                                    }
                                }
                                else if (xsmlMsgBody_SmlMsgBodyType == SML_OPEN_RES)
                                {
                                    // do nothing here
                                }
                                // body: Close
                                else if (xsmlMsgBody_SmlMsgBodyType == SML_CLOSE_REQ)
                                {
                                    bool requestAlreadyInFile = false;

                                    // wenn keine Cachedatei vorhanden ist, ist INPUT = OUTPUT
                                    if (System.IO.File.Exists(sourceFile))
                                    {
                                        XmlReaderSettings settings = new XmlReaderSettings()
                                        {
                                            IgnoreComments = true
                                        };

                                        using (XmlReader reader = XmlReader.Create(sourceFile, settings))
                                        {
                                            try
                                            {
                                                // load input file
                                                xmlDoc_old.Load(reader);

                                                // gesamte liste input-file
                                                foreach (XmlNode node in xmlDoc_old.DocumentElement.ChildNodes)
                                                {
                                                    // each xsml in input-file
                                                    if (SML.getXSMLMsgBody(node, out xsmlMsgHdr_SmlMmsg, out smlMmsg))
                                                    {
                                                        if (xsmlMsgHdr_SmlMmsg == SML_CLOSE_RES)
                                                        {
                                                            // in der Input-Datei gefunden. Xsml-Node in neue Datei schreiben
                                                            requestAlreadyInFile = true;
                                                            XmlNode xn = xmlDoc_result.ImportNode(node, true);
                                                            xmlDoc_result.DocumentElement.AppendChild(xn);
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            catch { }
                                        }
                                    }
                                    // xmlDoc_req NICHT in der Datei vorRequest enhalten
                                    if (!requestAlreadyInFile)
                                    {
                                        // copy xsml-node to new document and edit
                                        XmlNode xsmlMsgImport = xmlDoc_result.ImportNode(xsmlMsg, true);
                                        if (SML.getXSMLMsgBody(xsmlMsgImport, out xsmlMsgHdr_SmlMmsg, out smlMmsg))
                                        {
                                            XmlElement smlCloseRes = CpyXmlNodeToName(smlMmsg, "SmlCloseRes");
                                            smlCloseRes.SetAttribute("Attention", "CacheMiss");
                                            xsmlMsgImport.ReplaceChild(smlCloseRes, smlMmsg);

                                            xmlDoc_result.DocumentElement.AppendChild(xsmlMsgImport);
                                        }
                                    }
                                }
                                else if (xsmlMsgBody_SmlMsgBodyType == SML_CLOSE_RES || xsmlMsgBody_SmlMsgBodyType == SML_SET_PROC_PAR_REQ)
                                {
                                    // Macht nichts bei den Cases
                                }
                                // body: GetProcPar
                                else if (xsmlMsgBody_SmlMsgBodyType == SML_GET_PROC_PAR_REQ)
                                {
                                    bool requestAlreadyInFile = false;

                                    // angefragter Pfad
                                    XmlNode xn = SML.getXmlSmlNode(xsmlMsgBody, this.getXsmlPatternTreepath("SmlGetProcParReq"), true);

                                    // wenn keine Cachedatei vorhanden ist, ist INPUT = OUTPUT                   
                                    if (xn != null)
                                    {
                                        if (System.IO.File.Exists(sourceFile))
                                        {
                                            XmlReaderSettings settings = new XmlReaderSettings()
                                            {
                                                IgnoreComments = true
                                            };

                                            using (XmlReader reader = XmlReader.Create(sourceFile, settings))
                                            {
                                                try
                                                {
                                                    // input-file laden
                                                    xmlDoc_old.Load(reader);

                                                    // Zuerst alle gecachten Xsml-Nodes der Input-File anschauen, und vergleichen
                                                    foreach (XmlNode node in xmlDoc_old.DocumentElement.ChildNodes)
                                                    {
                                                        // ist überhaupt ein xml-node in der Datei vorhanden
                                                        bool pathNameEqual = false;
                                                        string tagType = "";
                                                        string pathName = "";
                                                        if (SML.getXSMLMsgBody(node, out xsmlMsgHdr_SmlMmsg, out smlMmsg))
                                                        {
                                                            if (xsmlMsgHdr_SmlMmsg == SML_GET_PROC_PAR_RES)
                                                            {
                                                                // Vergleich ob die Parameter (bzw. Request) im Cache stehen
                                                                XmlNode xnpO = SML.getXmlSmlNode(smlMmsg, this.getXsmlPatternTreepath("SmlGetProcParRes"), true);
                                                                if (xnpO != null)
                                                                    if (xn.HasChildNodes && xnpO.HasChildNodes && xn.ChildNodes.Count == xnpO.ChildNodes.Count)
                                                                    {
                                                                        bool pathsEqual = false;
                                                                        string tagName_old = null, tagType_old = null, pathName_old = null;
                                                                        string tagName_new = null, tagType_new = null, pathName_new = null;
                                                                        for (int index = 0; index < xnpO.ChildNodes.Count; index++)
                                                                        {
                                                                            // The _old variables here hold the request's entries
                                                                            // and the _new variables hold the cached ones. The
                                                                            // flag pathsEqual is set when any entry differs in
                                                                            // name, type or value, so a match requires
                                                                            // !pathsEqual.
                                                                            if (SML.getXmlAttributes(xn.ChildNodes[index], out tagName_old, out tagType_old, out pathName_old) &&
                                                                                SML.getXmlAttributes(xnpO.ChildNodes[index], out tagName_new, out tagType_new, out pathName_new))
                                                                            {
                                                                                if (tagName_old != tagName_new || tagType_old != tagType_new || pathName_old != pathName_new)
                                                                                {
                                                                                    pathsEqual = true;
                                                                                }
                                                                                else
                                                                                {
                                                                                    // tagType and pathName end up with the last entry
                                                                                    // that matched, so the parName check below compares
                                                                                    // against the last path entry of the request.
                                                                                    tagType = tagType_old;
                                                                                    pathName = pathName_old;
                                                                                }
                                                                            }
                                                                        }
                                                                        // With differing paths pathNameEqual stays false,
                                                                        // and this cached node is skipped.
                                                                        if (!pathsEqual) pathNameEqual = true;
                                                                    }
                                                            }
                                                        }
                                                        if (pathNameEqual)
                                                        {
                                                            // This pattern selects parName inside parTree for
                                                            // the given server id. serverId is inserted after
                                                            // "0x", so it must be given as hex digits without
                                                            // that prefix.
                                                            string readedvalueRootNameToFind = "<SmlGetProcParRes Type=\"record\">" +
                                                             "<serverId Type=\"data\" Value=\"0x" + serverId +
                                                             "\"/><parTreePath Type=\"record\"/><parTree Type=\"record\"><parName Type=\"uint64\" ItemIsTarget=\"true\"/></parTree></SmlGetProcParRes>";

                                                            XmlNode parameter = SML.getXmlSmlNode(smlMmsg, readedvalueRootNameToFind, true);

                                                            string tagName_par = null, tagType_par = null, pathName_par = null;
                                                            if (parameter != null && SML.getXmlAttributes(parameter, out tagName_par, out tagType_par, out pathName_par))
                                                            {
                                                                // A cached response answers the request only when
                                                                // both the whole parTreePath and the parName equal
                                                                // the last path entry of the request. Example: a
                                                                // request path A/B matches a cached response with
                                                                // path A/B and parName B.
                                                                if (tagType_par == tagType && pathName_par == pathName)
                                                                {
                                                                    requestAlreadyInFile = true;
                                                                    //append cached result to new xml file
                                                                    XmlNode xn_result = xmlDoc_result.ImportNode(node, true);
                                                                    xmlDoc_result.DocumentElement.AppendChild(xn_result);

                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {

                                                }
                                            }
                                        }
                                        // xmlDoc_req NICHT in der Datei vorhanden
                                        if (!requestAlreadyInFile)
                                        {
                                            // copy xsml-node to new document and edit
                                            XmlNode xsmlMsgImport = xmlDoc_result.ImportNode(xsmlMsg, true);
                                            if (SML.getXSMLMsgBody(xsmlMsgImport, out xsmlMsgHdr_SmlMmsg, out smlMmsg))
                                            {
                                                // On a miss, the body is renamed to SmlGetProcParRes
                                                // and gets an added parTree/parName child. That
                                                // child carries the type and value of the request's
                                                // last path entry and Attention="CacheMiss".
                                                XmlElement node = CpyXmlNodeToName(smlMmsg, "SmlGetProcParRes");

                                                XmlElement parTreePath = node.OwnerDocument.CreateElement("parTree");
                                                parTreePath.SetAttribute("Type", "record");

                                                XmlElement procParValue = node.OwnerDocument.CreateElement("parName");
                                                // xn has at least one child here only if the request
                                                // carried path entries. An empty parTreePath makes
                                                // ChildNodes.Count - 1 equal to -1, and the indexer
                                                // then returns null, so getXmlAttributes is called
                                                // with null.
                                                XmlNode lastnode_XmlSmlMsg = xn.ChildNodes[xn.ChildNodes.Count - 1];
                                                string tagName = null, tagType = null, pathName = null;
                                                if (SML.getXmlAttributes(lastnode_XmlSmlMsg, out tagName, out tagType, out pathName))
                                                {
                                                    procParValue.SetAttribute("Type", tagType);
                                                    procParValue.SetAttribute("Value", pathName);
                                                    procParValue.SetAttribute("Attention", "CacheMiss");
                                                }

                                                // Clones are appended so the nodes built here stay
                                                // detached templates. They are created by the body's
                                                // owner document, which is xmlDoc_result.
                                                parTreePath.AppendChild(procParValue.CloneNode(true));
                                                node.AppendChild(parTreePath.CloneNode(true));

                                                xsmlMsgImport.ReplaceChild(node, smlMmsg);

                                                xmlDoc_result.DocumentElement.AppendChild(xsmlMsgImport);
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
                count++;
                if (sourceFile != null && !this.isReadableXml(sourceFile))
                    this.renameFile(backupFile, sourceFile, true);
                if (count < 2)
                {
                    // The retry passes the same count by reference, so the limit holds across both
                    // calls. The retry builds a fresh result document; nothing appended before the
                    // failure is carried over.
                    XmlDocument xmlDocResultSuccessfullRecursiveCalled = GetXSMLFile(dirname, filename, serverId, xmlDoc_req, ref count);
                    return xmlDocResultSuccessfullRecursiveCalled;
                }
            }
            return xmlDoc_result;
        }


        /// <summary>
        /// Benennt einen XmlNode ohne Childnodes um in den gewünschten Wert und copiert alle Attribute diese zu dem neuen Node
        /// </summary>
        /// <param name="xmlNodeToChange">der umzubenennende Xml-Node</param>
        /// <param name="newTagName">der gewünschte Xml-Node-Tag-Namen</param>
        /// <returns>das gewünschte Element vollständig umbenannt. vom Dateityp xmlElement</returns>
        private XmlElement CpyXmlNodeToName(XmlNode xmlNodeToChange, string newTagName)
        {
            XmlElement newTmpElement = xmlNodeToChange.OwnerDocument.CreateElement(newTagName);

            // Attributes and children are deep-cloned into a new element of the same document. The
            // source node is not changed, and the caller swaps it in with ReplaceChild.
            for (int i = 0; i <xmlNodeToChange.Attributes.Count; i++ )
            {
                newTmpElement.SetAttributeNode((XmlAttribute)xmlNodeToChange.Attributes[i].CloneNode(true));
            }
            for (int i = 0; i < xmlNodeToChange.ChildNodes.Count; i++)
            {
                newTmpElement.AppendChild(xmlNodeToChange.ChildNodes[i].CloneNode(true));
            }
            return newTmpElement;
        }


        /// <summary>
        /// Schreibt im angegebenen Verzeichnis eine bereits bestehende XML-Datei weiter. Bereits vorhandene SML-XML-Node's werden nicht überschrieben. 
        /// Falls noch keine vorhanden ist, wird die Datei neu angelegt.
        /// </summary>
        /// <param name="dirname">SerialNumber</param>
        /// <param name="filename">filename</param>
        /// <param name="serverId">serverId</param>
        /// <param name="xmlDoc_new">xml SML-XML-Node's die geschrieben werden.</param>
        public bool CreateOrAppendXSMLFile(string dirname, string filename, string serverId, XmlDocument xmlDoc_new)
        {
            // merkt sich, ob alle Dateien gelesen und geschrieben werden konnten; 
            // Rückgabewert
            bool directory_write_permission = true;

            uint xsmlMsgHdr_SmlMmsg = 0;
            XmlNode smlMmsg = null;
            string sourceFile = null, backupFile = null;
            bool sourceMoved = false;
            // Umgehung für bereits gelocktes Verzeichnis
            try
            {
                // root path
                string path = System.IO.Path.Combine(this.rootDirPath, dirname);

                // prüfe ob das Verzeichnis angelegt ist. falls nicht, lege es an
                if (CommonResources.CreateDirectory(path))
                {
                    // filename
                    sourceFile = System.IO.Path.Combine(path, filename + XMLFILE_EXTENTION);
                    // Must build the backup name exactly as GetXSMLFile does, because that method
                    // restores from this path after a failure.
                    if (filename != serverId)
                        backupFile = System.IO.Path.Combine(path, filename + "_backup.xml");
                    else backupFile = System.IO.Path.Combine(path, "backup.xml");

                    // falls bereits eine Datei dort abgelegt ist mit selben Serial Number
                    if (System.IO.File.Exists(sourceFile))
                    {
                        XmlReaderSettings settings = new XmlReaderSettings()
                        {
                            IgnoreComments = true
                        };

                        using (XmlReader reader = XmlReader.Create(sourceFile, settings))
                        {
                            //merkt sich, ob inputfile bearbeitet wurde
                            bool fileworked = false;

                            XmlDocument xmlDoc = new XmlDocument();

                            // input-file laden
                            xmlDoc.Load(reader);

                            XmlElement root = xmlDoc_new.DocumentElement;
                            XmlElement tmproot = xmlDoc.DocumentElement;

                            #region new algorithm 

                            if (root != null)
                            {
                                // alle xsml's in der xmlDoc-Datei
                                foreach (XmlNode node in xmlDoc_new.DocumentElement.ChildNodes)
                                {
                                    // ist überhaupt ein xml-node in der Datei vorhanden
                                    if (SML.getXSMLMsgBody(node, out xsmlMsgHdr_SmlMmsg, out smlMmsg) && xsmlMsgHdr_SmlMmsg != 0 &&
                                            xsmlMsgHdr_SmlMmsg != SML_OPEN_REQ &&
                                            xsmlMsgHdr_SmlMmsg != SML_OPEN_RES &&
                                            xsmlMsgHdr_SmlMmsg != SML_CLOSE_REQ &&
                                            xsmlMsgHdr_SmlMmsg != SML_CLOSE_RES
                                        )
                                    {
                                        if (xsmlMsgHdr_SmlMmsg == SML_SET_PROC_PAR_REQ)
                                        {
                                            // This holds the path entries of the write request. A
                                            // SetProcParReq without a parTreePath record skips the
                                            // merge and is stored as a new entry.
                                            XmlNode xn = SML.getXmlSmlNode(smlMmsg, this.getXsmlPatternTreepath("SmlSetProcParReq"), true);

                                            // alle Pfade die in dem empfangenen Request vorhanden sind
                                            bool foundInFile = false;
                                            List<string> treepaths_new = new List<string>();
                                            List<Parameter> parameters_new = null;

                                            if (xn != null && xn.HasChildNodes)
                                            {
                                                string tagName = null, tagType = null, pathName = null;
                                                for (int index = 0; index < xn.ChildNodes.Count; index++)
                                                {
                                                    // ist überhaupt ein xml-node in der Datei vorhanden
                                                    if (SML.getXmlAttributes(xn.ChildNodes[index], out tagName, out tagType, out pathName) && pathName != null)
                                                    {
                                                        // Get path from new request
                                                        treepaths_new.Add(pathName);
                                                    }
                                                }

                                                // alle Parameter in dem neuen Request
                                                foreach (XmlNode node_new in smlMmsg.ChildNodes)
                                                {
                                                    // Parameters are taken from the first child of the
                                                    // body that yields any. Later children, such as a
                                                    // second parTree, are ignored.
                                                    getParameters(node_new, treepaths_new, out parameters_new);
                                                    if (parameters_new != null) break;
                                                }
                                                // hier gehts los!
                                                foreach (XmlNode node_old in tmproot.ChildNodes)
                                                {
                                                    // alle pfade die bereits im cache abgelegt sind
                                                    List<string> treepaths_old = new List<string>();
                                                    bool smlGetProcParResFoundAsFirstNode = false;
                                                    uint xsmlMsgHdr_old = 0;
                                                    XmlNode smlMmsg_old = null;
    
                                                    if (SML.getXSMLMsgBody(node_old, out xsmlMsgHdr_old, out smlMmsg_old) &&
                                                        xsmlMsgHdr_old == SML_GET_PROC_PAR_RES)
                                                    {   // GEFUNDEN: first node is SmlGetProcParRes
                                                        XmlNode xnpO = SML.getXmlSmlNode(smlMmsg_old, this.getXsmlPatternTreepath("SmlGetProcParRes"), true);

                                                        if (xnpO != null && xnpO.HasChildNodes &&
                                                                SML.getXmlAttributes(xnpO.ChildNodes[0], out tagName, out tagType, out pathName)
                                                            )
                                                        {
                                                            // Precondition: Should match to the first node request
                                                            if (pathName != null && pathName == treepaths_new[0])
                                                            {
                                                                for (int index = 0; index < xnpO.ChildNodes.Count; index++)
                                                                {
                                                                    // ist überhaupt ein xml-node in der Datei vorhanden
                                                                    if (SML.getXmlAttributes(xnpO.ChildNodes[index], out tagName, out tagType, out pathName) && pathName != null)
                                                                    {
                                                                        treepaths_old.Add(pathName);
                                                                    }
                                                                }
                                                            }
                                                            // A cached response counts as found whenever it has
                                                            // a readable first path entry, even when that entry
                                                            // does not match. In that case treepaths_old stays
                                                            // empty, and appendParameters then only updates
                                                            // values with equal names and paths and creates no
                                                            // new records.
                                                            smlGetProcParResFoundAsFirstNode = true;
                                                        }
                                                    }
                                                    if (smlGetProcParResFoundAsFirstNode)
                                                    {
                                                        List<Parameter> parameters_old = null;
                                                        foreach (XmlNode node_new in smlMmsg_old.ChildNodes)
                                                        {
                                                            getParameters(node_new, treepaths_old, out parameters_old);
                                                            if (parameters_old != null) break;
                                                        }
                                                        if (parameters_old != null && parameters_new != null)
                                                        {
                                                            // The write is merged into every cached
                                                            // GetProcParRes that yields parameters, not only
                                                            // into the first one. Values are copied into the
                                                            // cached procParVal nodes in place.
                                                            appendParameters(parameters_old, parameters_new, smlMmsg_old, smlMmsg, treepaths_old, treepaths_new);
                                                            fileworked = true;
                                                            foundInFile = true;
                                                        }
                                                    }
                                                }
                                            }
                                            if (!foundInFile)
                                            {
                                                XmlElement SmlGetProcParRes = null;

                                                XmlNode set = null;
                                                set = smlMmsg;

                                                // An unmatched write is stored as if it were a
                                                // readout. The body is renamed to SmlGetProcParRes
                                                // inside the caller's document, and an imported copy
                                                // of the message is then appended to the cache.
                                                SmlGetProcParRes =
                                                        CpyXmlNodeToName(set, "SmlGetProcParRes");

                                                if (SmlGetProcParRes != null)
                                                {
                                                    // This modifies xmlDoc_new itself, so the caller
                                                    // sees the renamed body afterwards.
                                                    node.ReplaceChild(SmlGetProcParRes, set);

                                                    XmlNode xn_res = xmlDoc.ImportNode(node, true);
                                                    xmlDoc.DocumentElement.AppendChild(xn_res);
                                                    fileworked = true;
                                                }
                                            }
                                        }
                                        else if (xsmlMsgHdr_SmlMmsg == SML_GET_PROC_PAR_RES)
                                        {
                                            XmlNode xn = SML.getXmlSmlNode(smlMmsg, this.getXsmlPatternTreepath("SmlGetProcParRes"), true);
                                            bool foundInFile = false;

                                            if (xn != null)
                                            {
                                                // jede gelesene Anfrage durchgehen
                                                foreach (XmlNode node_old in tmproot.ChildNodes)
                                                {
                                                    bool equal = false;
                                                    uint xsmlMsgHdr_old = 0;
                                                    XmlNode smlMmsg_old = null;

                                                    // ist die Antwort in der Cachedatei vom selben Typ?
                                                    if (SML.getXSMLMsgBody(node_old, out xsmlMsgHdr_old, out smlMmsg_old) &&
                                                            xsmlMsgHdr_old == xsmlMsgHdr_SmlMmsg)
                                                    {
                                                        XmlNode xnpO = SML.getXmlSmlNode(smlMmsg_old, this.getXsmlPatternTreepath("SmlGetProcParRes"), true);

                                                        // A new readout replaces a cached one only when the
                                                        // paths have the same length and the same entries
                                                        // and the parName, with its type and value, matches
                                                        // too.
                                                        if (xnpO != null && xn.HasChildNodes && xnpO.HasChildNodes &&
                                                            xn.ChildNodes.Count == xnpO.ChildNodes.Count)
                                                        {
                                                            bool valuesDiffer = false;
                                                            string tagName_new = null, tagType_new = null, pathName_new = null;
                                                            string tagName_old = null, tagType_old = null, pathName_old = null;
                                                            for (int index = 0; index < xn.ChildNodes.Count; index++)
                                                            {
                                                                if (SML.getXmlAttributes(xn.ChildNodes[index], out tagName_new, out tagType_new, out pathName_new) &&
                                                                    SML.getXmlAttributes(xnpO.ChildNodes[index], out tagName_old, out tagType_old, out pathName_old))
                                                                {
                                                                    // hat sich der Pfad geändert?
                                                                    if (tagName_new != tagName_old || tagType_new != tagType_old || pathName_new != pathName_old)
                                                                    {
                                                                        valuesDiffer = true;
                                                                    }
                                                                }
                                                            }
                                                            // wenn sich nichts geändert hat
                                                            if (!valuesDiffer) equal = true;
                                                        }
                                                    }
                                                    if (equal)
                                                    {
                                                        string readedvalueRootNameToFind = "<SmlGetProcParRes Type=\"record\">" +
                                                            "<serverId Type=\"data\" Value=\"0x" + serverId +
                                                            "\"/><parTreePath Type=\"record\"/><parTree Type=\"record\"><parName Type=\"uint64\" ItemIsTarget=\"true\"/></parTree></SmlGetProcParRes>";

                                                        XmlNode parameter = SML.getXmlSmlNode(smlMmsg, readedvalueRootNameToFind, true);
                                                        XmlNode parameter_old = SML.getXmlSmlNode(smlMmsg_old, readedvalueRootNameToFind, true);

                                                        string values_new = null, type_new = null, attr_new = null;
                                                        string values_old = null, type_old = null, attr_old = null;
                                                        if (parameter != null && parameter_old != null &&
                                                            SML.getXmlAttributes(parameter, out values_new, out type_new, out attr_new) &&
                                                            SML.getXmlAttributes(parameter_old, out values_old, out type_old, out attr_old) &&
                                                            values_new == values_old && type_new == type_old && attr_new == attr_old)
                                                        {
                                                            fileworked = true;
                                                            foundInFile = true;

                                                            // vorhandenen Eintrag durch den neuen ersetzen
                                                            node_old.InnerXml = node.InnerXml;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            // A readout with no matching cache entry is appended.
                                            // This includes a readout without a parTreePath,
                                            // because xn is null then.
                                            if (!foundInFile)
                                            {
                                                XmlNode xn_res = xmlDoc.ImportNode(node, true);
                                                xmlDoc.DocumentElement.AppendChild(xn_res);
                                                fileworked = true;
                                            }
                                        }
                                    }
                                }
                            }

                            #endregion

                            // The reader is closed before saving; saveFile moves the same file,
                            // which would fail while it is still open for reading.
                            reader.Close();

                            // Ist die Datei bearbeitet worden (keine Änderungen mehr handelt es sich um einen Join)
                            if (fileworked)
                            {
                                // Datei neu schreiben
                                sourceMoved = true;
                                saveFile(xmlDoc, sourceFile, backupFile);
                            }
                        }
                    }
                    // Existiert noch keine Datei, wird sie einfach neu angelegt
                    else
                    {
                        // neue cachedatei schreiben falls keine bereits vorhanden ist
                        saveFile(xmlDoc_new, sourceFile, backupFile);
                    }
                }
                else
                // wenn keine datei angelegt werden konnte (z.b. verzeichnis gelockt, Festplatte voll, etc...)
                    directory_write_permission = false;
            }
            // Umgehung für bereits gelocktes Verzeichnis
            catch
            {
                // The backup is restored only after saveFile has moved the cache file away, or
                // when the cache file can not be read as XML.
                // keepSourceFile is false here, so the backup is moved back over the cache file
                // and no backup remains.
                if (sourceMoved || (sourceFile != null && !this.isReadableXml(sourceFile)))
                    renameFile(backupFile, sourceFile, false);
                directory_write_permission = false;
            }
            return directory_write_permission;
        }

        /// <summary>
        /// Method to convert Value attribute in HEX-format instead of plain value format
        /// </summary>
        /// <param name="current_node">Current node</param>
        private void valueToHex(XmlNode current_node)
        {
            string tagName = null, tagType = null, pathName = null;

            foreach (XmlNode node in current_node.ChildNodes)
            {
                if (node.HasChildNodes)
                {
                    valueToHex(node);
                }
                else
                {
                    if (SML.getXmlAttributes(node, out tagName, out tagType, out pathName) && tagType != null && tagType == "data")
                    {
                        // Conversion happens only for "data" values longer than 2 characters that
                        // do not start with "0x". Values that already start with "0x" are kept.
                        if (pathName != null && pathName.Length > 2 && !(pathName[0] == '0' && pathName[1] == 'x'))
                        {
                            // String-Value zu Hexadezimal konvertieren
                            try
                            {
                                string value = "0x" + CommonData.Converter.OctetStr2HexStr(pathName);
                                node.Attributes["Value"].Value = value;
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            // Values shorter than 2 characters are converted without the "0x"
                            // prefix. A value of exactly 2 characters that fails the test above is
                            // left unchanged.
                            if (pathName != null && pathName.Length < 2)
                            {
                                try
                                {
                                    string value = CommonData.Converter.OctetStr2HexStr(pathName);
                                    node.Attributes["Value"].Value = value;
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Extrahiert die Parameter aus der Obis-Liste eines Knotens und gibt diese als String- und XML-Objekt zurück. 
        /// Um Parameter später miteinander vergleichen zu können. Wird der übergebene OBIS-Pfad nicht gefunden, wird null
        /// zurückgegeben.
        /// path string ist der String im Format "0/x/x/x/x/x@serverID"
        /// </summary>
        /// <param name="parTree">parTree Xml-Element</param>
        /// <param name="parTreePaths">der zu vergleichende Obis-Pfad</param>
        /// <param name="parameters">die dazugehörigen Parameter</param>
        public void getParameters(XmlNode parTree, List<string> parTreePaths, out List<Parameter> parameters)
        {
            List<ObisPath> obisPaths = new List<ObisPath>();
            parameters = new List<Parameter>();
            this.getParameters(parTree, parTree, parTreePaths, obisPaths, parameters);
            // null, not an empty list, signals that no procParVal was found below the node;
            // callers use it to stop their search.
            if (parameters.Count == 0) parameters = null;
        }

        /// <summary>
        /// Extrahiert die Parameter aus der Obis-Liste eines Knotens und gibt diese als String- und XML-Objekt zurück. 
        /// Um Parameter später miteinander vergleichen zu können. Wird der übergebene OBIS-Pfad nicht gefunden, wird null
        /// zurückgegeben.
        /// path string ist der String im Format "0/x/x/x/x/x@serverID"
        /// </summary>
        /// <param name="firstNode">der Root-Knoten</param>
        /// <param name="parTree">parTree Xml-Element</param>
        /// <param name="parTreePaths">der zu vergleichende Obis-Pfad</param>
        /// <param name="obisPaths_ref">Liste der Obis-Pfade die zu diesem Knoten führen</param>
        /// <param name="parameters">die dazugehörigen Parameter</param>
        private void getParameters(XmlNode firstNode, XmlNode parTree, List<string> parTreePaths, List<ObisPath> obisPaths_ref, List<Parameter> parameters)
        {
            // erzeuge eine Kopie der Obis-Pfade, um die Originale später unverändert weitergeben zu können
            List<ObisPath> obisPaths = new List<ObisPath>();

            foreach (ObisPath op in obisPaths_ref)
            {
                obisPaths.Add(op.Clone());
            }

            string tagName = null; string tagType = null; string tagValue = null;

            foreach (XmlNode node in parTree.ChildNodes)
            {
                if (SML.getXmlAttributes(node, out tagName, out tagType, out tagValue))
                {
                    // ist der Knoten ein parName, muss ein neuer Eintrag in die Obis-Pfad-Liste geschrieben werden.
                    if ((tagName == "parName" && tagType == "uint64"))
                    {
                        ObisPath op = new ObisPath();
                        op.obisPathName = tagValue;

                        // ist noch kein Pfad vorhanden, fügt die Patheinträge als Array-Elemente am Anfang der Obis-Pfad-Liste ein.
                        if (obisPaths.Count == 0)
                        {
                            foreach (string pathEntry in parTreePaths)
                            {
                                if (pathEntry != op.obisPathName)
                                {
                                    ObisPath pathEntryOP = new ObisPath();
                                    pathEntryOP.isPathEntry = true;
                                    pathEntryOP.obisPathName = pathEntry;

                                    obisPaths.Add(pathEntryOP);
                                }
                            }
                            // dann den Parameter selbst
                            op.recordNames.Add(parTree.Name);
                        }
                        else
                        {
                            // ansonsten muss die Namen der record-Tags rekonstruiert werden, bis die Name eines vorhanden parName Eintrags erreicht wird.
                            // dafür geht die Methode sowohl nach oben bis die Wurzel gefunden ist, sowie wieder nach unten die Reihenfolge der Namen wieder um
                            // zu drehen und in die Liste in der richtigen Reihenfolge einzufügen.
                            List<string> tmpRecordNames = new List<string>();
                            // For deeper parNames, the element names from the current parTree up
                            // to the element that holds an ancestor parName are collected and
                            // reversed. The list therefore runs from outer to inner.
                            tmpRecordNames.Add(parTree.Name);
                            XmlNode nextNode = parTree.ParentNode;

                            // alle Record-Namen auślesen
                            while (nextNode != null)
                            {
                                foreach (XmlNode val in nextNode.ChildNodes)
                                {
                                    string tagName_2 = null, tagType_2 = null, tagValue_2 = null;
                                    // The walk stops at the first ancestor that directly contains
                                    // a uint64 parName. That ancestor's name is not added, because
                                    // it belongs to the previous obis path.
                                    if (SML.getXmlAttributes(val, out tagName_2, out tagType_2, out tagValue_2) &&
                                        tagName_2 == "parName" && tagType_2 == "uint64")
                                    {
                                        nextNode = null;
                                        break;
                                    }
                                }
                                if (nextNode != null)
                                {
                                    tmpRecordNames.Add(nextNode.Name);
                                    nextNode = nextNode.ParentNode;
                                }
                            }
                            // Namen umdrehen in die Liste einfügen
                            for (int i = tmpRecordNames.Count - 1; i >= 0; i--)
                            {
                                op.recordNames.Add(tmpRecordNames[i]);
                            }
                        }
                        // der Pfad wird der Pfad-Liste hinzugefügt und checken, ob noch etwas tiefer in der Liste zur
                        // Datei didskriert werden kann.
                        obisPaths.Add(op);
                    }
                    else
                    {
                        // Parameter wurde gefunden
                        if ((tagName == "procParVal" && tagType == "record"))
                        {
                            // Parameter erstellt und in die Liste hinzugefügt
                            Parameter parameter = new Parameter();
                            parameter.firstNode = firstNode;
                            parameter.parTree = node.ParentNode;
                            // The parameter takes its name from the most recent parName. A
                            // procParVal that comes before any parName makes obisPaths empty, and
                            // this index then throws.
                            parameter.parName = obisPaths[obisPaths.Count - 1].obisPathName;
                            parameter.procParVal = node;

                            // The parameter shares these ObisPath objects with this level's list;
                            // they are not cloned here.
                            foreach (ObisPath op in obisPaths)
                            {
                                parameter.obisPaths.Add(op);
                            }

                            parameters.Add(parameter);
                            // The parameter values are rewritten in place in the source document,
                            // before they are compared or stored.
                            this.valueToHex(node);
                        }
                        // ist es kein weiterer Tag, dann prüfe, ob auch dieser Eintrag ein parTreePath beinhaltet
                        else if (node.HasChildNodes)
                        {
                            this.getParameters(firstNode, node, parTreePaths, obisPaths, parameters);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Hängt alle Parameter aus der rückgelesenen Antwort (parametersOld in xmlDoc_result) an die neuen Parametern (parametersNew) an,
        /// sodass keine Daten verloren gehen.
        /// </summary>
        /// <param name="parametersOld">Parameter (alte Cachedatei)</param>
        /// <param name="parametersNew">Parameter (neu einkommender Request)</param>
        /// <param name="xsmlMsgBodyOld">Xml-Datei aus der der alte Parameter stammt</param>
        /// <param name="xsmlMsgBodyNew">Xml-Datei aus der der neue Parameter stammt</param>
        /// <param name="treepaths_old">die ganzen alten Treepaths</param>
        /// <param name="treepaths_new">die ganzen neuen Treepaths</param>
        private void appendParameters(List<Parameter> parametersOld, List<Parameter> parametersNew, XmlNode xsmlMsgBodyOld, XmlNode xsmlMsgBodyNew, List<string> treepaths_old, List<string> treepaths_new)
        {
            // Flag im neuen Set löschen
            foreach (Parameter para in parametersNew)
            {
                // The flag is reset so that leftover values from an earlier merge of the same list
                // cannot suppress creating a parameter.
                para.appended = false;
            }

            // Falls neue Parameter vorhanden sind
            if (parametersOld != null && parametersNew != null)
            {
                // Neu kommende Parameter durchgehen
                foreach (Parameter paraNew in parametersNew)
                {
                    foreach (Parameter paraOld in parametersOld)
                    {
                        bool toAppend = true;
                        // 1. Bezüglich des Namens (letzter Pfadeintrag in der ObisPath-Liste) vergleichen
                        if (paraNew.parName == paraOld.parName)
                        {
                            // 2. Checken ob beide Pfade die selben Einträge aufweisen
                            if (paraNew.obisPaths.Count == paraOld.obisPaths.Count)
                            {
                                for (int index = 0; index < paraNew.obisPaths.Count; index++)
                                {
                                    if (paraNew.obisPaths[index].obisPathName != paraOld.obisPaths[index].obisPathName)
                                    {
                                        toAppend = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                toAppend = false;
                            }
                        }
                        else
                        {
                            toAppend = false;
                        }
                        if (toAppend)
                        {
                            //  Der alte Parameter kann mit dem neuen Parameter aktualisiert werden, sodass die Informationen, die nicht im alten Cache zu finden
                            //  waren, noch erhalten bleiben und trotzdem mitgesendet werden können. Daten der alten Datei können natürlich somit überschrieben werden.
                            paraNew.appended = true;
                            paraOld.appended = true;
                            // Only the content of procParVal is replaced. The surrounding parTree
                            // and its position in the cached file stay as they were.
                            paraOld.procParVal.InnerXml = paraNew.procParVal.InnerXml;
                            // break ensures that one new parameter updates at most one old
                            // parameter.
                            break;
                        }
                    }
                }
            }
            // hänge neuen noch nicht angehängten Parameter in die alten Datei 
            foreach (Parameter para in parametersNew)
            {
                if (!para.appended)
                {
                    // neuen Parameter anlegen
                    // 1. Checken ob beide Pfade die selben Einträge aufweisen
                    bool toshow = true;
                    // New parameters are created only when the path lists of the old and the new
                    // message are identical. Otherwise a parameter without a matching counterpart
                    // is dropped.
                    if (treepaths_old.Count == treepaths_new.Count)
                    {
                        for (int index = 0; index < treepaths_new.Count; index++)
                        {
                            if (treepaths_old[index] != treepaths_new[index])
                            {
                                toshow = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        toshow = false;
                    }
                    if (toshow)
                    {
                        // Parameter in XML-Body anlegen, ohne das bereits existierende Bodies verändert werden
                        this.createParameter(para, xsmlMsgBodyOld);
                    }
                }
            }
        }

        /// <summary>
        /// Legt einen neuen Parameter-Record-Eintrag in einer gegebenen xml-Datei an. Hierzu kann analog zu den obis-Pfaden
        /// von einem Knoten alle bis zum Verwurzelten Knoten gegangen werden. Entsprechend ihrere Reihenfolge kann so ein neuer
        /// Knoten erstellt werden, oder in eine bereits vorhandene Liste eingefügt werden.
        /// Wir man sich nur einen Ast der Verzweigungsliste an, so geht man den Pfad vom Ende des Ausgangsknotens 
        /// (also dem "aufsteigenden") aus, so kann ein natürliches XML immer entstehen.
        /// </summary>
        /// <param name="paraNew">neu einzufügender Parameter, in dem sich alle Pfadobjekte befinden, die den Parametereintrag ausmachen</param>
        /// <param name="xsmlMsgBodyOld">xml-Datei in der der Objekt-Knoten eingefügt wird</param>
        private void createParameter(Parameter paraNew, XmlNode xsmlMsgBodyOld)
        {
            // Stays true only while every record on the path already exists in the cached body.
            bool appendNode = true;

            XmlNode parTree = paraNew.parTree;
            List<ObisPath> obisPaths = paraNew.obisPaths;

            // passenden Record.Knoten in der vorhanden xml-Datei suchen
            // gegebene gegebene Recordeinträge durchgehen, wenn Record nicht gefunden wird, wird der Record-Eintrag neu angelegt
            XmlNode xmlNodeOld = xsmlMsgBodyOld;

            // The walk starts at the cached message body and goes one record name deeper for each
            // match.
            foreach (ObisPath op in obisPaths)
            {
                // Nicht bei Pfadeinträgen, die bei dem Parameter nicht angegeben sind
                if (!op.isPathEntry)
                {
                    // Alle Recordnamen werden in der Liste durchgegangen und vergleichen, ob man bereits in einer Liste angekommen ist, die bereits
                    // als Record vorhanden ist
                    List<string> recordNames = op.recordNames;
                    if (recordNames.Count > 0)
                    {
                        for (int index = 0; index < recordNames.Count; index++)
                        {
                            bool found = false;
                            XmlNode foundNode = null;
                            // vorhandene Einträge mit den Recordlisteneinträgen durchgehen, wenn ein Eintrag mit dem aktuellen Record-Eintrag-Namen
                            // gefunden wird, wird in der Record-Eintragsliste tiefer gegangen, ansonsten wird der Record dort eingefügt
                            foreach (XmlNode node in xmlNodeOld.ChildNodes)
                            {
                                string tagName_1 = null; string tagType_1 = null; string tagValue_1 = null;
                                if (SML.getXmlAttributes(node, out tagName_1, out tagType_1, out tagValue_1) &&
                                        tagName_1 == recordNames[index] &&
                                        tagType_1 == "record")
                                {
                                    found = true;
                                    foundNode = node;
                                    break;
                                }
                            }
                            // Record ist bereits vorhanden
                            if (found)
                            {
                                xmlNodeOld = foundNode;
                            }
                            // Record noch nicht vorhanden, jedoch noch nicht die letzte Liste offen. Record wird einfach unter dem Ausgangsknoten eingefügt
                            else if (op != obisPaths[obisPaths.Count - 1] || index != recordNames.Count - 1)
                            {
                                XmlDocument xmlDoc = xmlNodeOld.OwnerDocument;
                                XmlElement newNode = xmlDoc.CreateElement(recordNames[index]);
                                newNode.SetAttribute("Type", "record");
                                xmlNodeOld.AppendChild(newNode);
                                xmlNodeOld = newNode;

                                // Once any record has been created, the parTree is appended inside
                                // the deepest created record and not beside the found node.
                                appendNode = false;
                            }

                        }
                    }
                }
            }
            {   // hier wurde der entsprechende Record Knoten herausgefunden
                XmlDocument xmlDoc = xmlNodeOld.OwnerDocument;

                // paraNew.parTree comes from the incoming document, so it is imported into the
                // cache document before it is appended.
                XmlNode exportNode = xmlDoc.ImportNode(parTree, true);
                // When every record already existed, xmlNodeOld is the existing record that stands
                // for the parameter's own level. The new parTree then goes into its parent, as a
                // sibling of the existing one.
                if (appendNode)
                {
                    xmlNodeOld.ParentNode.AppendChild(exportNode);
                }
                else
                {
                    xmlNodeOld.AppendChild(exportNode);
                }
            }
        }

        /// <summary>
        /// Schreibt ein XML-Dokument in eine Datei. Eine vorhandene Datei wird zuvor in die Backup-Datei verschoben;
        /// eine bereits vorhandene Backup-Datei wird dabei gelöscht.
        /// </summary>
        /// <param name="xmlDocToSave">zu speichernde Datei, die vorhandene überschreibt</param>
        /// <param name="sourceFile">Dateipfad zur Datei</param>
        /// <param name="backupFile">Dateipfad zur Backup-Datei</param>
        private void saveFile (XmlDocument xmlDocToSave, string sourceFile, string backupFile)
        {
            if (xmlDocToSave != null)
            {
                // file löschen
                renameFile(sourceFile, backupFile, false);
                xmlDocToSave.Save(sourceFile);
            }
        }

        /// <summary>
        /// Verschiebt eine Datei und löscht eine bereits im Zielverzeichunis enthaltene Datei gleichen Namens vorher
        /// </summary>
        /// <param name="sourceFileName">Pfad zur Originaldatei</param>
        /// <param name="destFileName">Pfad zur Zieldatei</param>
        /// <param name="keepSourceFile">wenn true, bleibt die originale Datei im Ordner bestehen</param>
        private void renameFile(string sourceFileName, string destFileName, bool keepSourceFile)
        {
            // Lösche vorhandene .bak - File
            try
            {
                // The target is deleted first because File.Move throws when the destination
                // exists. Every IO error is swallowed, so a failed delete or move leaves the files
                // as they were and the caller is not told.
                if (File.Exists(destFileName) && File.Exists(sourceFileName))
                {
                    File.Delete(destFileName);
                }
                if (File.Exists(sourceFileName))
                {
                    // shift original - file to  .bak - file
                    if (keepSourceFile)
                        File.Copy(sourceFileName, destFileName, true);
                    else File.Move(sourceFileName, destFileName);
                }
            }
            catch
            {
            }
        }

        #endregion

        // alles ab hier dient nur der Überprüfung, ob die Parameter aufgelistet werden können und richtig zugeordnet werden.

        /// <param name="args">zusätzliche Line-Commands, in diesem Fall keine</param>
        static void Main(string[] args)
        {
            Cache cache = new Cache();
            XmlDocument xmlDoc_req = new XmlDocument();
            // With no resolver, loading the test file does not fetch external entities or DTDs.
            xmlDoc_req.XmlResolver = null;

            // Your path here!
            cache.rootDirPath = @"C:\Cache";
            xmlDoc_req.Load(System.IO.Path.Combine(@"C:\Cache\", "SmlFileParser_req_set.xml"));
            cache.CreateOrAppendXSMLFile("05002569EDF791","05002569EDF791","05002569EDF791", xmlDoc_req);

            Console.ReadLine();
        }
    }
}
