/*
 * Collects the MsgBlocks of one transfer keyed by transaction id, together with optional open and
 * close transaction ids, the XML document and elements, block numbers and raw binary data.
 */
using System.Xml;
using System.Collections.Generic;

namespace MUCcontrol_DeviceHandler
{
    public class TransferBlock
    {

        public XmlDocument xmlDoc;

        public XmlElement xmlElement_open;
        public XmlElement xmlElement_close;

        public Dictionary<string, MsgBlock> msgBlocks;
        public string transactionId_open;
        public string transactionId_close;

        public int lastAccptedBlocknumber;

        public int lastHandledBlocknumber;
        public int lastHandledBlocknumber_onErrorDetected;

        public byte[] binary;

        public bool attachToBlock = true;

        public TransferBlock()
        {
            msgBlocks = new Dictionary<string, MsgBlock>();
            transactionId_open = null;
            transactionId_close = null;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when the transaction id is already present.
        /// </summary>
        public void addXsmlMsg(string transactionId, MsgBlock xsmlMsg)
        {
            msgBlocks.Add(transactionId, xsmlMsg);
        }

        /// <summary>
        /// Counts the open id, the message blocks and the close id; an open id, three blocks and no
        /// close id give 4.
        /// </summary>
        public int getTransactionIdsCount()
        {
            int retVal = 0;

            if (transactionId_open != null)
            {
                retVal++;
            }

            retVal += msgBlocks.Count;

            if (transactionId_close != null)
            {
                retVal++;
            }

            return retVal;
        }

        /// <summary>
        /// Looks only at the message blocks, not at the open or close id.
        /// </summary>
        public bool containsTransactionId(string transactionID)
        {

            return this.msgBlocks != null && this.msgBlocks.ContainsKey(transactionID);

        }

        /// <summary>
        /// Resets only the blocks and the open and close ids; xmlDoc, the elements, the block
        /// numbers and binary are kept.
        /// </summary>
        public void clear()
        {
            msgBlocks = new Dictionary<string, MsgBlock>();
            transactionId_open = null;
            transactionId_close = null;
        }

    }
}
