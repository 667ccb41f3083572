/*
 * Defines the shared data shapes and constants for handling SML messages: plain value holders,
 * string labels used as XML item names, the byte sequences that frame a message, numeric codes for
 * message bodies and value kinds, and ValueItem, which holds one decoded value and can print it or
 * compare it. Most types here are passive: they carry data or constants and call nothing.
 * ValueItem is the only class with logic; its type field picks which branch getStrValue and
 * compareValue take. Those branches read the value and byteValue fields and the RecordParTypes and
 * Obis types from the cios namespace.
 */
using System;
using System.Linq;
using System.Text;

using System.Xml.Serialization;

using cios;

namespace SMLInteropt
{
    /// <summary>
    /// Carries a type code alongside a numeric and a text form of a value; nothing in this class
    /// ties the type code to which of the two forms is filled. Its fields are public, so
    /// XmlSerializer can read and write them.
    /// </summary>
    [Serializable()]
    public class SMLParValue
    {
        public UInt32 type;
        public UInt64 hexValue;
        public String strValue;
    }

    /// <summary>
    /// DeviceDescription returned by "List Of All Visible Devices" of DeviceManagment 
    /// </summary>
    [Serializable()]
    public class DeviceDescription:SMLParValue
    {
        /// <summary>
        /// Through SMLParValue, each description also carries type, hexValue and strValue next to
        /// these device fields.
        /// </summary>
        public String serverID;
	    public bool active;
	    public bool visible;
        public string parentServerID;
        /// <summary>
        /// The text status fields sit beside the active and visible flags; nothing here keeps the
        /// text and the flags consistent.
        /// </summary>
        public string statusVisible;
        public string statusActive;
    }

    /// <summary>
    /// Labels for SML xml item ids
    /// </summary>
    public class SMLItemID
    {

        /// <summary>
        /// These are const fields, so their strings are copied into every assembly that uses them;
        /// changing a value only reaches another assembly after that assembly is rebuilt.
        /// </summary>
        public const String SmlFile = "SmlFile";

        public const String SmlMessage = "SmlMessage";

        public const String Type = "Type";

        public const String Value = "Value";

        public const String Attention = "Attention";

        public const String CacheMiss = "CacheMiss";

        public const String ItemIsTarget = "ItemIsTarget";

        /// <summary>
        /// Short type names, separate from the SMLC_ labels below; several differ only by a suffix
        /// (uint vs uint64, int vs int64), so a match must test the whole string.
        /// </summary>
        public const String TYPE_RECORD_LABEL = "record";

        public const String TYPE_UINT_LABEL = "uint";

        public const String TYPE_UINT64_LABEL = "uint64";

        public const String TYPE_SINT_LABEL = "int";

        public const String TYPE_SINT64_LABEL = "int64";

        public const String TYPE_DATA_LABEL = "data";

        public const String TYPE_BOOL_LABEL = "bool";
   





        /// <summary>
        /// The SMLC_ labels name elements and fields of an SML record; the grouping below follows
        /// the message kinds (open, profile, process parameter, list, close, status, push).
        /// </summary>
        public const  String SMLC_RECORD_LABEL = "smlcentry";

        public const  String SMLC_RAWDATA_LABEL = "RawData";

        public const  String SMLC_IFREC = "IfRec";

        public const  String SMLC_SML_RAWDATA_LABEL = "SmlRawData";

        public const  String SMLC_SML_MSGRAWDATA_LABEL = "SmlMsgRawData";

        public const  String SMLC_SML_MSGRECDATA_LABEL = "SmlMsgRecData";

        public const  String SMLC_SMLT_FLAGS = "SmltFlags";
        
        public const  String SMLC_SMLMSGHEADER_LABEL = "SmlMsgHeader";

        public const  String SMLC_TRANSACTIONID_LABEL = "transactionId";

        public const  String SMLC_GROUPNO_LABEL = "groupNo";

        public const  String SMLC_ABORTONERROR_LABEL = "abortOnError";

        public const  String SMLC_MSGIDENTIFIER_LABEL = "smlMsgIdentifier";

        public const  String SMLC_OPENCLIENTID_LABEL = "openCId";

        public const  String SMLC_OPENREQFILEID_LABEL = "openRfId";

        public const  String SMLC_OPENSERVERID_LABEL = "openSId";

        public const  String SMLC_OPEN_TID_LABEL = "openTId";

        public const  String SMLC_OPEN_GNO_LABEL = "openGNo";

        public const  String SMLC_OPEN_ABORT_LABEL = "openAOe";

        public const  String SMLC_EXTMSG_LABEL = "extMsgPart";

        public const  String SMLC_OPENREQ_LABEL = "SmlOpenReq";
        
        public const  String SMLC_CODEPAGE_LABEL = "codepage";

        public const  String SMLC_CLIENTID_LABEL = "clientId";

        public const  String SMLC_REQFILEID_LABEL = "reqFileId";

        public const  String SMLC_SERVERID_LABEL = "serverId";

        public const  String SMLC_USERNAME_LABEL = "username";

        public const  String SMLC_PASSWORD_LABEL = "password";

        public const  String SMLC_SMLVERSION_LABEL = "smlVersion";

        public const  String SMLC_OPENRES_LABEL = "SmlOpenRes";

        public const  String SMLC_REFTIME_LABEL = "refTime";

        /// <summary>
        /// Many labels here share the strings "type" and "value" (time, procParVal, beginTime,
        /// endTime, actTime, valTime and others). A lookup by string alone cannot tell them apart,
        /// so the parent element decides which one is meant.
        /// </summary>
        public const  String SMLC_TIME_TYPE_LABEL = "type";

        public const  String SMLC_TIME_VALUE_LABEL = "value";

        public const  String SMLC_PARTREE_LABEL = "parTree";

        public const  String SMLC_PARTREE_NAME_LABEL = "parName";

        public const  String SMLC_PARTREE_PROCVAL_LABEL = "procParVal";

        public const  String SMLC_PARTREE_PROCVAL_TYPE_LABEL = "type";

        public const  String SMLC_PARTREE_PROCVAL_VALUE_LABEL = "value";

        public const  String SMLC_PARTREE_CHILDLIST_LABEL = "child_List";

        /// <summary>
        /// The child list entry uses the same string as SMLC_PARTREE_LABEL, "parTree", so each
        /// child of a parameter tree has the same label as its parent.
        /// </summary>
        public const  String SMLC_PARTREE_CHILDLIST_ENTRY_LABEL = "parTree";

        public const  String SMLC_PARTREE_PROCVAL_EXTFLAG_LABEL = "extFlag";

        public const  String SMLC_PARTREE_PROCVAL_EXTLEN_LABEL = "extLen";

        public const  String SMLC_PARTREEPATH_LABEL = "parTreePath";

        public const  String SMLC_PARTREEPATH_ENTRY_LABEL = "path_Entry";

        public const  String SMLC_GETPROFILEREQ_LABEL = "SmlGetProfileReq";

        public const  String SMLC_WITHRAWDATA_LABEL = "withRawdata";

        public const  String SMLC_BEGINTIME_LABEL = "beginTime";

        public const  String SMLC_BEGINTIME_TYPE_LABEL = "type";

        public const  String SMLC_BEGINTIME_VALUE_LABEL = "value";

        public const  String SMLC_ENDTIME_LABEL = "endTime";

        public const  String SMLC_ENDTIME_TYPE_LABEL = "type";

        public const  String SMLC_ENDTIME_VALUE_LABEL = "value";

        public const  String SMLC_OBJLIST_LABEL = "object_List";

        public const  String SMLC_OBJLIST_ENTRY_LABEL = "object_List_Entry";

        public const  String SMLC_GETPROFILEPACKRES_LABEL = "SmlGetProfPackRes";

        public const  String SMLC_ACTTIME_LABEL = "actTime";

        public const  String SMLC_ACTTIME_TYPE_LABEL = "type";

        public const  String SMLC_ACTTIME_VALUE_LABEL = "value";

        public const  String SMLC_REGPERIOD_LABEL = "regPeriod";

        public const String SMLC_HEADERLIST_LABEL = "header_List";

        public const String SMLC_HEADERLIST_ENTRY_LABEL = "pObjHdEntry";

        public const String SMLC_PERIODLIST_LABEL = "period_List";

        public const String SMLC_PERIODLIST_ENTRY_LABEL = "pObjPerEntry";

        public const String SMLC_VALUELIST_LABEL = "value_List";

        public const String SMLC_VALUELIST_ENTRY_LABEL = "value_List_Entry";

        public const String SMLC_VALUELIST_ENTRY_VALUE_LABEL = "value";

        public const String SMLC_VALUELIST_ENTRY_SIGN_LABEL = "valueSignature";

        /// <summary>
        /// Same string as SMLC_RAWDATA_LABEL, "RawData"; only the context tells profile raw data
        /// from record raw data.
        /// </summary>
        public const String SMLC_PROFRAWDATA_LABEL = "RawData";

        public const String SMLC_PROFILESIGNATURE_LABEL = "profileSignature";

        public const String SMLC_GETPROFILELISTRES_LABEL = "SmlGetProfListRes";

        public const String SMLC_VALTIME_LABEL = "valTime";

        public const String SMLC_VALTIME_TYPE_LABEL = "type";

        public const String SMLC_VALTIME_VALUE_LABEL = "value";

        public const String SMLC_STATUS_LABEL = "status";

        /// <summary>
        /// Both labels repeat earlier strings: this one equals SMLC_PERIODLIST_LABEL
        /// ("period_List") and its entry equals SMLC_PERIODENTRY_LABEL ("SmlPeriodEntry").
        /// </summary>
        public const String SMLC_PERIODLIST2_LABEL = "period_List";

        public const String SMLC_PERIODLIST2_ENTRY_LABEL = "SmlPeriodEntry";

        public const String SMLC_PERIODSIGNATURE_LABEL = "periodSignature";

        public const String SMLC_GETPROCPARREQ_LABEL = "SmlGetProcParReq";

        public const String SMLC_ATTRIBUTE_LABEL = "attribute";

        public const String SMLC_GETPROCPARRES_LABEL = "SmlGetProcParRes";

        public const String SMLC_SETPROCPARREQ_LABEL = "SmlSetProcParReq";

        public const String SMLC_ATTENTSIONRES_LABEL = "SmlAttentionRes";

        public const String SMLC_ATTENTION_NO_LABEL = "attentionNo";

        public const String SMLC_ATTENTIONMSG_LABEL = "attentionMsg";

        public const String SMLC_GETLISTREQ_LABEL = "SmlGetListReq";

        public const String SMLC_LISTNAME_LABEL = "listName";

        public const String SMLC_GETLISTRES_LABEL = "SmlGetListRes";

        public const String SMLC_ACTSENSORTIME_LABEL = "actSensorTime";

        public const  String SMLC_ACTSENSORTIME_TYPE_LABEL = "type";

        public const  String SMLC_ACTSENSORTIME_VALUE_LABEL = "value";

        public const  String SMLC_VALLIST_LABEL = "valList";

        public const  String SMLC_VALLIST_ENTRY_LABEL = "valListEntry";

        public const  String SMLC_ACTGATEWAYTIME_LABEL = "actGatewayTime";

        public const  String SMLC_ACTGATEWAYTIME_TYPE_LABEL = "type";

        public const  String SMLC_ACTGATEWAYTIME_VALUE_LABEL = "value";

        public const  String SMLC_LISTSIGNATURE_LABEL = "listSignature";

        public const  String SMLC_CLOSEREQ_LABEL =  "SmlCloseReq";

        public const  String SMLC_GLOBALSIGNATURE_LABEL = "globalSignature";

        public const  String SMLC_CLOSERES_LABEL =  "SmlCloseRes";

        public const  String SMLC_SMLCRC_LABEL = "SmlCrc";

        public const  String SMLC_SMLSTATUS_LABEL = "SmlStatus";

        public const  String SMLC_SMLSTATUS_MSGERROR_LABEL = "Error";

        public const  String SMLC_SMLSTATUS_MSGTYPE_LABEL = "type";

        public const  String SMLC_SMLSTATUS_MSGCAST_LABEL = "Cast";

        public const  String SMLC_SMLSTATUS_MSGNOINFILE_LABEL = "MsgNoInFile";

        public const  String SMLC_SMLSTATUS_SENDERID_LABEL = "SenderId";

        public const  String SMLC_SMLSTATUS_SENDERSUBID_LABEL = "SenderSubId";

        public const  String SMLC_SMLSTATUS_RECEIVERID_LABEL = "ReceiverId";

        public const  String SMLC_SMLSTATUS_RECEIVERSUBID_LABEL = "ReceiverSubId";

        public const  String SMLC_PUSHINFO_LABEL = "SmlPushInfo";

        public const  String SMLC_PUSHID_LABEL = "PushId";

        public const  String SMLC_PUSHHANDLE_LABEL = "PushHandle";

        public const  String SMLC_PUSHCHANNEL_LABEL = "PushChannel";




        /*************************************************
        * smlPeriodEntry
        */

        public const  String  SMLC_PERIODENTRY_LABEL = "SmlPeriodEntry";

        public const  String  SMLC_PERIODENTRY_OBJNAME_LABEL = "objName";

        public const  String  SMLC_PERIODENTRY_UNIT_LABEL = "unit";

        public const  String  SMLC_PERIODENTRY_SCALER_LABEL = "scaler";

        public const  String  SMLC_PERIODENTRY_VALUE_LABEL = "value";

        public const  String  SMLC_PERIODENTRY_VALUESIGNATURE_LABEL = "valueSignature";

        /// <summary>
        /// A tupel entry holds six unit/scaler/value triples in two groups of three. The pa, R1 and
        /// R4 triples share one signature and the ma, R2 and R3 triples share another.
        /// </summary>
        public const  String  SMLC_TUPELENTRY_LABEL = "SmlTupelEntry";

        public const  String  SMLC_TUPELENTRY_SECIDX_LABEL = "secIndex";

        public const  String  SMLC_TUPELENTRY_STATUS_LABEL = "status";

        public const  String  SMLC_TUPELENTRY_UNIT_PA_LABEL = "unit_pa";

        public const  String  SMLC_TUPELENTRY_SCALER_PA_LABEL = "scaler_pa";

        public const  String  SMLC_TUPELENTRY_VALUE_PA_LABEL = "value_pa";

        public const  String  SMLC_TUPELENTRY_UNIT_R1_LABEL = "unit_R1";

        public const  String  SMLC_TUPELENTRY_SCALER_R1_LABEL = "scaler_R1";

        public const  String  SMLC_TUPELENTRY_VALUE_R1_LABEL = "value_R1";

        public const  String  SMLC_TUPELENTRY_UNIT_R4_LABEL = "unit_R4";

        public const  String  SMLC_TUPELENTRY_SCALER_R4_LABEL = "scaler_R4";

        public const  String  SMLC_TUPELENTRY_VALUE_R4_LABEL = "value_R4";

        public const  String  SMLC_TUPELENTRY_SIGNATURE_PA_R1_R4_LABEL = "signature_pA_R1_R4";

        public const  String  SMLC_TUPELENTRY_UNIT_MA_LABEL = "unit_ma";

        public const  String  SMLC_TUPELENTRY_SCALER_MA_LABEL = "scaler_ma";

        public const  String  SMLC_TUPELENTRY_VALUE_MA_LABEL = "value_ma";

        public const  String  SMLC_TUPELENTRY_UNIT_R2_LABEL = "unit_R2";

        public const  String  SMLC_TUPELENTRY_SCALER_R2_LABEL = "scaler_R2";

        public const  String  SMLC_TUPELENTRY_VALUE_R2_LABEL = "value_R2";

        public const  String  SMLC_TUPELENTRY_UNIT_R3_LABEL = "unit_R3";

        public const  String  SMLC_TUPELENTRY_SCALER_R3_LABEL = "scaler_R3";

        public const  String  SMLC_TUPELENTRY_VALUE_R3_LABEL = "value_R3";

        public const  String  SMLC_TUPELENTRY_SIGNATURE_MA_R2_R3_LABEL = "signature_mA_R2_R3";

        public const  String  SMLC_TIME_LABEL = "SmlTime";

        /// <summary>
        /// Same string as SMLC_VALLIST_ENTRY_LABEL, "valListEntry"; the objName through
        /// valueSignature labels below name that entry's fields.
        /// </summary>
        public const  String  SMLC_LISTENTRY_LABEL = "valListEntry";

        public const  String  SMLC_LISTENTRY_OBJNAME_LABEL = "objName";

        public const  String  SMLC_LISTENTRY_STATUS_LABEL = "status";

        public const  String  SMLC_LISTENTRY_VALTIME_LABEL = "valTime";

        public const  String  SMLC_LISTENTRY_VALTIME_TYPE_LABEL = "type";

        public const  String  SMLC_LISTENTRY_VALTIME_VALUE_LABEL = "value";

        public const  String  SMLC_LISTENTRY_UNIT_LABEL = "unit";

        public const  String  SMLC_LISTENTRY_SCALER_LABEL = "scaler";

        public const  String  SMLC_LISTENTRY_VALUE_LABEL = "value";

        public const  String  SMLC_LISTENTRY_VALUESIGNATURE_LABEL = "valueSignature";


    }

    public class SmlTypes
    {
        /// <summary>
        /// Each sequence is stored twice, as a hex string and as bytes. They match byte by byte: 27
        /// is 0x1B and 26 is 0x1A. The byte arrays are single static instances shared by every
        /// user.
        /// </summary>
        public const String SML_MSG_ESCAPE_SEQ = "1B1B1B1B";
        public static byte[] SML_MSG_ESCAPE_SEQ_BYTE = { 27, 27, 27, 27 };

        /// <summary>
        /// The begin sequence is the four-byte escape followed by four 0x01 bytes, 8 bytes in all,
        /// so the escape sequence is its prefix.
        /// </summary>
        public const String SML_MSG_BEGIN_SEQ = "1B1B1B1B01010101";
        public static byte[] SML_MSG_BEGIN_SEQ_BYTE = { 27, 27, 27, 27, 1, 1, 1, 1 };

        /// <summary>
        /// The end sequence is the escape followed by one 0x1A byte, 5 bytes.
        /// </summary>
        public const String SML_MSG_END_SEQ = "1B1B1B1B1A";
        public static byte[] SML_MSG_END_SEQ_BYTE = { 27, 27, 27, 27, 26 };

        /// <summary>
        /// This is the end sequence padded with three zero bytes to 8 bytes, the same length as the
        /// begin sequence.
        /// </summary>
        public static byte[] SML_MSG_END_SEQ_BYTE_DUMMY = { 27, 27, 27, 27, 26, 0, 0, 0 };

        /// <summary>
        /// The two attention codes differ only in their lowest byte (00 vs 01), so they must be
        /// compared as whole UInt64 values.
        /// </summary>
        public const UInt64 SML_ATTENTION_OK = 0x8181C7C7FE00;
        public const UInt64 SML_ATTENTION_OK_BUT_LATER = 0x8181C7C7FE01;
    }
    /// <summary>
    /// Each response code is its request code plus one, e.g. SML_GETPROCPARAMETER_REQ 0x0500 gives
    /// 0x0501. SML_ATTENTION_RESP has no matching request here, and 0 stands for an unrecognised
    /// identifier.
    /// </summary>
    public enum SML_MESSAGE_BODY_TYPE : int
    {
        SML_OPEN_REQ = 0x0100,
        SML_OPEN_RESP = 0x0101,
        SML_CLOSE_REQ = 0x0200,
        SML_CLOSE_RESP = 0x0201,
        SML_GETPROFILEPACK_REQ = 0x0300,
        SML_GETPROFILEPACK_RESP = 0x0301,
        SML_GETPROFILELIST_REQ = 0x0400,
        SML_GETPROFILELIST_RESP = 0x0401,
        SML_GETPROCPARAMETER_REQ = 0x0500,
        SML_GETPROCPARAMETER_RESP = 0x0501,
        SML_SETPROCPARAMETER_REQ = 0x0600,
        SML_SETPROCPARAMETER_RESP = 0x0601,
        SML_GETLIST_REQ = 0x0700,
        SML_GETLIST_RESP = 0x0701,
        SML_ATTENTION_RESP = 0xFF01,
        SML_UNKNOWN_IDENTIFIER = 0x00
    }

    public enum SMLT_MODE : int
    {
        SMLT_MODE_TP = 0,
        SMLT_MODE_RAW = 1
    }

    /// <summary>
    /// Several members share a value. SML_Type_Value, SML_Type_Time_SecIndex, MaskValueType and
    /// TypeTextValue are all 1, and SML_Type_PeriodEntry equals SML_Type_Time_TimeStamp (2). A
    /// value that several members share converts back to only one of those names, and which one is
    /// not defined.
    /// </summary>
    public enum SML_ProcParValue_TYPE : int
    {
        SML_Type_Dummy = -1,
        SML_Type_Value = 1,
        SML_Type_PeriodEntry = 2,
        SML_Type_TupelEntry = 3,
        SML_Type_Time = 4,
        SML_Type_Time_SecIndex = 1,
        SML_Type_Time_TimeStamp = 2,
        SML_Type_Time_LocalTimeStamp = 3,

        MaskValueType = 1,
        /// <summary>
        /// The value type codes run from 0 to 11, so they fit in the low four bits.
        /// </summary>
        TypeNoneValue = 0,
        TypeTextValue = 1,
        TypeSIntValue = 2,
        TypeUIntValue = 3,
        TypeTimeValue = 4,
        TypeDataValue = 5,
        TypeIRecValue = 6,
        TypeUuidValue = 7,
        TypeSInt64Value = 8,
        TypeUInt64Value = 9,
        TypeBoolValue = 10,
        TypeObisValue = 11,

        MaskEmpty = 2,
        /// <summary>
        /// TypeEmpty, TypeMarked, TypeDelete and TypeTemplate are single bits from 16 up, above the
        /// 0–11 type codes, so they can be OR-ed onto a type code without clashing: TypeUIntValue |
        /// TypeMarked = 3 | 32 = 35.
        /// </summary>
        TypeEmpty = 16,

        MaskOperator = 4,
        TypeMarked = 32,
        TypeDelete = 64,

        TypeTemplate = 128,
    }

    /// <summary>
    /// ATTENTION_RESP takes the next implicit value, 1.
    /// </summary>
    public enum ResponseValueOf : int
    {
        LIST_OF_ALL_VISIBLE_DEVS = 0,
        ATTENTION_RESP
    }

    /// <summary>
    /// Holds one named value: value is the decoded object, byteValue the raw bytes, and type
    /// chooses how both are read by getStrValue and compareValue.
    /// </summary>
    public class ValueItem:Object
    {
        public String name;

        /*******************
         * Attribute des eigentlichen Wertes
         */
        public RecordParTypes type;

        /// <summary>
        /// Returns an empty string when byteValue is null or the type is not listed below. An
        /// empty, non-null byteValue throws IndexOutOfRangeException for a Boolean, because nothing
        /// here catches it.
        /// </summary>
        public String getStrValue()
        {
            StringBuilder s = new StringBuilder();
            // The null check on byteValue also gates the numeric types, even though they print
            // value; with byteValue null every type yields "".
            if (this.byteValue != null)
            {
                switch (type)
                {
                    case RecordParTypes.SInt32:
                    case RecordParTypes.UInt32:
                    case RecordParTypes.Uuid:
                    case RecordParTypes.SInt64:
                    case RecordParTypes.UInt64:
                        // For these types the text is the stored value itself.
                        s.Append(value);
                        break;
                    // Only the first byte is read: 0x31 prints True, and any other byte prints
                    // False.
                    case RecordParTypes.Boolean:
                        // byteValue kann nur genau die 0 oder 1 enthalten
                        if (byteValue[0] == 0x31) s.Append(true.ToString());
                        else s.Append(false.ToString());
                        break;
                    default:
                        break;
                }
            }
            // For a numeric type whose value is null, StringBuilder.Append(object) adds nothing,
            // so the result is still "".
            return s.ToString();
        }

        public ulong hexValue;

        public String strValue;

        public byte[] byteValue;

        /// <summary>
        /// Compares the stored value with a test value
        /// </summary>
        /// <param name="vi">the value to compare with</param>
        /// <returns></returns>
        public Boolean compareValue(Object vi)
        {
            // Every branch runs inside this try, so a conversion, cast or index failure ends in
            // the catch and the method returns false.
            try
            {
                switch (type)
                {
                    case RecordParTypes.SInt32:
                    case RecordParTypes.UInt32:
                    case RecordParTypes.Uuid:
                    case RecordParTypes.SInt64:
                    case RecordParTypes.UInt64:
                        // Both sides go through Convert.ToUInt64. A string vi such as "42" is
                        // parsed, a null vi becomes 0, and a negative value such as -1 throws
                        // OverflowException, which gives false rather than a signed comparison.
                        if (Convert.ToUInt64(value) == Convert.ToUInt64(vi))
                            return true;
                        break;

                    case RecordParTypes.Obis:
                        // hier gibe es 2 mögliche Szenarien, wo der Wert herkommen kann.
                        if (vi is Obis)
                        {
                            Obis o = (Obis)vi;
                            // If value does not hold an Obis, the cast throws
                            // InvalidCastException, which is caught, and the method returns false.
                            if (o.GetNumber() == ((Obis)value).GetNumber())
                                return true;
                        }
                        else
                        {
                            // This unboxes vi straight to ulong, which needs a boxed ulong. A
                            // boxed int such as 5 throws InvalidCastException, which gives false,
                            // and so does a null vi.
                            if ((ulong)vi == ((Obis)value).GetNumber())
                                return true;

                        }
                        break;

                    case RecordParTypes.Boolean:
                        // A null byteValue throws NullReferenceException and an empty one throws
                        // IndexOutOfRangeException; both are caught and give false.
                        if (byteValue[0] == 0x31)
                        {
                            // der ausgewertete Wert ist true
                            if (vi is Boolean)
                            {
                                if ((Boolean)vi == true)
                                    return true;
                            }
                            else
                            {
                                // A non-Boolean vi is compared with the byte's decimal text. For a
                                // first byte of 0x31 that text is "49", so only a vi whose
                                // ToString() is "49" matches.
                                if (vi.ToString() == byteValue[0].ToString())
                                    return true;
                            }
                        }
                        else
                        {
                            // der ausgewertete Wert ist false
                            if (vi is Boolean)
                            {
                                if ((Boolean)vi == false)
                                    return true;
                            }
                            else
                            {
                                if (vi.ToString() == byteValue[0].ToString())
                                    return true;
                            }
                        }

                        break;
                }
            }
            catch
            {
                // Convert.ToUInt64 kann ggf eine Exception werfen.
            }
            // Reached when no branch matched, when type is not listed above, or after any caught
            // exception.
            return false;
        }

        /// <summary>
        /// Holds the decoded value that getStrValue prints and compareValue converts or casts
        /// according to type.
        /// </summary>
        public Object value;
    }

    public enum SML_VALUE_TYPE : int
    {
        /// <summary>
        /// The members take implicit values 0 through 6 in order, from VALUE_NONE to VALUE_INT64.
        /// </summary>
        VALUE_NONE, VALUE_BOOL, VALUE_STR, VALUE_UINT, VALUE_UINT64, VALUE_INT, VALUE_INT64
    }
}
