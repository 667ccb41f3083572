/*
 * Receives messages and keeps the XML request and response documents of message jobs in a per-lot
 * cache. The two store commands write a job's response or request document into a cache file named
 * by the message. When the message gives no name, a fixed default name is used. The fetch command
 * reads a cached document back into the job and then posts a reply to the "DevHandler" node. The
 * SPC read and write commands are matched but do nothing, and any exception thrown while handling
 * a message is caught and dropped.
 */
using System.Text;
using System.Xml;
using CommonData;

namespace MUCCfgLogHandler
{
    public class LogHandler : MsgNode
    {
        /// <summary>
        /// Used in place of the file name when a store message has no sData1, and in place of the
        /// module name when a fetch message has no sData2.
        /// </summary>
        private const string DefaultFileName = "MISCELLANEOUS";
        private MsgController msgCtrl;
        private Cache cache;

        public LogHandler(string _addr, MsgController msgCtrl)
            : base(_addr)
        {
            this.msgCtrl = msgCtrl;
            // Each handler builds its own cache, and every store and fetch command below reads or
            // writes this one instance.
            this.cache = new Cache();
        }

        public override void OnRecvMsg(Msg msg)
        {
            try
            {
                switch (msg.CommandID)
                {
                    case eCommandID.Cmd_CacheStoreRes:
                        {
                            string lotID = msg.sData;
                            string ModuleName = msg.sData;
                            string FileName = msg.sData1;
                            IMsgJob aMsgJob = msg.msgJob;

                            XmlDocument resDoc = null;
                            resDoc = aMsgJob.getXSmlResDoc();
                            // Nothing is cached unless the job has a response document and the lot
                            // ID is non-null and non-empty.
                            if (resDoc != null && lotID!=null && lotID.Length > 0)
                            {
                                if(FileName != null) this.cache.CreateOrAppendXSMLFile(lotID, FileName, ModuleName, resDoc);
                                else this.cache.CreateOrAppendXSMLFile(lotID, DefaultFileName, ModuleName, resDoc);
                            }
                        }

                        break;
                    case eCommandID.Cmd_CacheStoreReq:
                        {
                            string lotID = msg.sData;
                            string ModuleName = msg.sData;
                            string FileName = msg.sData1;
                            IMsgJob aMsgJob = msg.msgJob;

                            XmlDocument reqDoc = null;
                            reqDoc = aMsgJob.getXSmlReqDoc();
                            if (reqDoc != null && lotID != null && lotID.Length > 0)
                            {
                                // XmlDocument.Clone makes a deep copy, so the debug pretty-print
                                // and the caching step act on the copy rather than on the job's
                                // own request document.
                                reqDoc = (XmlDocument)reqDoc.Clone();

                                if (VersionInfo.DEBUG_MODE)
                                    SMLInteropt.SML.PrettyPrintXML(reqDoc, UnicodeEncoding.Unicode);

                                if (FileName != null) this.cache.CreateOrAppendXSMLFile(lotID, FileName, ModuleName, reqDoc);
                                else this.cache.CreateOrAppendXSMLFile(lotID, DefaultFileName, ModuleName, reqDoc);
                            }
                        }
                        break;
                    case eCommandID.Cmd_CacheFetch:
                        {
                            string lotID = msg.sData;
                            string FileName = msg.sData1;
                            string ModuleName = msg.sData2;
                            IMsgJob aMsgJob = msg.msgJob;

                            XmlDocument reqDoc = null;
                            XmlDocument resDoc = null;

                            reqDoc = aMsgJob.getXSmlReqDoc();
                            resDoc = aMsgJob.getXSmlResDoc();//no need

                            if (reqDoc != null && lotID != null && lotID.Length > 0)
                            {
                                // For fetch, the module name comes from sData2 and is passed
                                // before the file name; a null module name is replaced by the
                                // default name.
                                if (ModuleName != null) resDoc = this.cache.GetXSMLFile(lotID, ModuleName, FileName, reqDoc);
                                else resDoc = this.cache.GetXSMLFile(lotID, DefaultFileName, FileName, reqDoc);

                                // The job's response document is replaced by whatever the cache
                                // returned, which may be null.
                                aMsgJob.setXSmlResDoc(resDoc);

                                if (VersionInfo.DEBUG_MODE && resDoc != null)
                                    SMLInteropt.SML.PrettyPrintXML(resDoc, UnicodeEncoding.Unicode);
                            }

                            //reply that the handler has done the work
                            Msg retMsg = new Msg(eCommandID.CMD_MSGS_IN_SET_SML_REQ);
                            // The reply is built and posted even when the guard above skipped the
                            // lookup. It carries the same job and job ID and marks its source as
                            // the cache, so the receiving node gets the job back in either case.
                            retMsg.SourceAddr = this.Address;
                            retMsg.source = eReadSource.CACHE;
                            retMsg.JobId = msg.JobId;
                            retMsg.msgJob = aMsgJob;
                            this.PostMsg(retMsg, "DevHandler");
                        }
                        break;
                    // The four SPC commands are matched and left without handling.
                    case eCommandID.WRITE_SPC_RES:
                        break;
                    case eCommandID.WRITE_SPC_REQ:
                        break;
                    case eCommandID.READ_SPC_REQ:
                        break;
                    case eCommandID.READ_SPC_RES:
                        break;
                }

            }
            catch
            {
            }
        }
    }
}
