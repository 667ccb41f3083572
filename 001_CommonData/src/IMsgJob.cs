/*
 * Declares one message job: an id, request and response SML data as bytes plus an out ArrayList,
 * XSML counts, request and response XML documents, and a parsed flag.
 */
using System.Xml;
using System.Collections;

namespace CommonData
{
    public interface IMsgJob
    {


        string getId();

        byte[] getSMLReqData(out ArrayList byteStream);

        byte[] getSMLRespData(out ArrayList byteStream);

        int getXSMLReqMsgCount();
        int getXSMLRspMsgCount();

        XmlDocument getXSmlReqDoc();
        XmlDocument getXSmlResDoc();

        void setXSmlResDoc(XmlDocument doc);

        void setAlreadyParsed(bool alreadyParsed);
        bool getAlreadyParsed();
    }
}
