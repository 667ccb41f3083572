/*
 * Holds one request/response XML node pair for a transaction id, together with a count of
 * attention responses and a checked flag; TransferBlock stores these keyed by transaction id.
 */
using System.Xml;


namespace MUCcontrol_DeviceHandler
{
    public class MsgBlock
    {

        public ulong attentionRsp;
        public bool isChecked;
        public string transactionId;
        /// <summary>
        /// True while attentionRsp is 0; assignments are ignored.
        /// </summary>
        public bool MissingAttentionRsp
        {
            get
            {

                if (attentionRsp > 0)
                {
                    return false;
                }

                return true;

            }
            set
            {
            }
        }
        public XmlNode msgReq;
        public XmlNode msgRes;

        public MsgBlock(string transactionId)
        {
            attentionRsp = 0;
            this.transactionId = transactionId;
            this.isChecked = false;
        }


    }

}
