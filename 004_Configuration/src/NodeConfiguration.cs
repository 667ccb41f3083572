/*
 * Loads node settings from an XML file into a NodeConfiguration object.
 * NodeConfiguration.readCfgFile creates a CfgFile and passes itself in, and getConfiguration
 * streams the XML, copying recognized attributes of SYSTEM, GATEWAYNODE, MAINDATABASE and
 * LOGDATABASE elements into the object's properties. Any failure while reading is written to the
 * console and the log, then rethrown as FileNotFoundException. NodeConfiguration also holds static
 * flags shared by every instance, plus many settings this reader never fills, which keep their
 * defaults until other code sets them.
 */
using System;
using System.Xml;
using System.Diagnostics;
using System.IO;
using StaticLog;

namespace Configuration
{
    

public class CfgFile
{
    /// <summary>
    /// Fills cfg_ref in place rather than returning a new object. Element and attribute names must
    /// match exactly, including case. Unlisted attributes are ignored, and absent elements leave
    /// the existing values untouched. If an element appears twice, the later values overwrite the
    /// earlier ones.
    /// </summary>
    public void getConfiguration(NodeConfiguration cfg_ref)
    {
        // The file name is relative, so it is resolved against the process's current directory,
        // not the executable's folder.
        XmlTextReader reader = new XmlTextReader("nodecfg.xml");
			
        try	{
            // Read visits every node in document order, including nested ones, so the recognized
            // elements are found at any depth.
            while(reader.Read())
            {

                switch (reader.NodeType)
                {
                    case XmlNodeType.Element: // The node is an element.

                        if(string.Compare(reader.Name,"SYSTEM")==0)
                        {
                            // MoveToNextAttribute steps through the current element's attributes
                            // and returns false after the last one. The next Read then continues
                            // with the following node.
                            while(reader.MoveToNextAttribute())
                            {
                                if( string.Compare(reader.Name, "SERIAL" )==0 )
                                    cfg_ref.SerialNumber=reader.Value;

                            }

                        }
                        else if( string.Compare(reader.Name,"GATEWAYNODE") == 0 )
                        {
                            while(reader.MoveToNextAttribute())
                            {
                                if( string.Compare(reader.Name, "NAME" )==0 )
                                    cfg_ref.NodeName=reader.Value;
                                else if( string.Compare(reader.Name, "IP" )==0 )
                                    cfg_ref.Node_IP=reader.Value;
                            }


                        }
                        else if( string.Compare(reader.Name, "MAINDATABASE") == 0 )
                        {
                            while(reader.MoveToNextAttribute())
                            {
                                if( string.Compare(reader.Name, "IP" )==0 )
                                    cfg_ref.MainDataBase_IP=reader.Value;
                                else if( string.Compare(reader.Name, "PORT" )==0 )
                                    cfg_ref.MainDataBase_Port=uint.Parse(reader.Value);
                                else if( string.Compare(reader.Name, "USER" )==0 )
                                    cfg_ref.MainDataBase_User=reader.Value;
                            }

                        }
                        else if( string.Compare(reader.Name, "LOGDATABASE") == 0 )
                        {
                            while(reader.MoveToNextAttribute())
                            {
                                if( string.Compare(reader.Name, "IP" )==0 )
                                    cfg_ref.LogDataBase_IP=reader.Value;
                                else if( string.Compare(reader.Name, "PORT" )==0 )
                                    cfg_ref.LogDataBase_Port=uint.Parse(reader.Value);
                                else if( string.Compare(reader.Name, "USER" )==0 )
                                    cfg_ref.LogDataBase_User=reader.Value;
                            }

                        }
                        break;
                    // Read does not stop on attribute nodes, which are reached only through
                    // MoveToNextAttribute above. Attribute, text and end-tag nodes are passed over
                    // without any action.
                    case XmlNodeType.Attribute:
                        break;

                    case XmlNodeType.Text:
                        break;

                    case XmlNodeType.EndElement:
                        break;
                }

            }
		}
		catch(Exception e)
        {
            // This catches every exception from the loop, including malformed XML and number
            // parsing, not only a missing file. The original exception is kept as the inner
            // exception.
            Console.WriteLine("xml exception, file can not be read" + e);

            StaticLog.LogConnector.LogWrite("TSC configuration file not found",EventLogEntryType.Error);

            //Application termination should be managed on the upper level, althoug
            //the exception locarion tells us that the parameters are needed as soon
            //as the server app starts - no matter what it does it needs the cfg data.
            throw new FileNotFoundException("TSC configuration file not found",e);
        }
    }

}

public class NodeConfiguration 
{
    private string _SerialNumber,_NodeName;

    /// <summary>
    /// Stays "ANY" unless an IP attribute on a GATEWAYNODE element is read.
    /// </summary>
    private string _Node_IP="ANY";
    private string _MainDataBase_IP;
    private uint   _MainDataBase_Port;
    private string _MainDataBase_User;

    private string _LogDataBase_IP;
    private uint   _LogDataBase_Port;
    private string _LogDataBase_User;

    private string _DB_password;

    private int _status;

    private int _DataMesh_Port,_CntrlMesh_Port, _web_Port,_default_webPort;

    uint _ITP_Port;
    int  _ITP_max_Clients,_maxHBmiss,_HBcycle,_DeviceIDTimeout;
    /// <summary>
    /// Unknown devices are accepted by default unless AcceptUnknown is set to false.
    /// </summary>
    bool _daccept_unknown=true;
    int _TraceLevel,_WatchdogWindow,_AllowRoundRobin;
    /// <summary>
    /// These static fields are shared by all instances in the process. Both flags start false and
    /// change only through the static setters.
    /// </summary>
    static bool _ReadyToAcceptClients=false;
    static bool _AlreadyCheckedIP=false;
    /// <summary>
    /// These values have getters but no setters, so they always read 48 and 60.
    /// </summary>
    static int _LKeyHashLength=48;
    static int _MaxLHLockTime=60;

    public static bool ReadyToAcceptClients {get{return _ReadyToAcceptClients;} set{_ReadyToAcceptClients=value;}}
    public static bool AlreadyCheckedIP {get{return _AlreadyCheckedIP;} set{_AlreadyCheckedIP=value;}}
    public static int LKeyHashLength {get{return _LKeyHashLength;}}
    public static int MaxLHLockTime {get {return _MaxLHLockTime;}}
        
    
    public string SerialNumber
    {
        get {return (_SerialNumber);}
        set {_SerialNumber=value;}
    }

    public string NodeName
    {
        get {return (_NodeName);}
        set {_NodeName=value;}
    }

    public string MainDataBase_IP
    {
       get {return(_MainDataBase_IP);}
       set{_MainDataBase_IP=value;}
    }

    public uint MainDataBase_Port
    {
        get {return (_MainDataBase_Port);}
        set {_MainDataBase_Port=value;}
    }

    public string MainDataBase_User
    {
        get {return _MainDataBase_User;}
        set {_MainDataBase_User=value;}
    }


    public string LogDataBase_IP
    {
        get {return  _LogDataBase_IP;}
        set {_LogDataBase_IP=value;}
    }

    public uint LogDataBase_Port
    {
        get {return _LogDataBase_Port;}
        set {_LogDataBase_Port=value;}
    }


    public string LogDataBase_User
    {
        get {return _LogDataBase_User;}
        set {_LogDataBase_User=value;}
    }


    public string DB_password
    {
        get {return _DB_password;}
        set {_DB_password=value;}
    }

    public int Status
    {
        get{return _status;}
        set{_status=value;}
    }

    public int DataMesh_Port
    {
        get {return _DataMesh_Port;}
        set {_DataMesh_Port=value;}
    }

    public int CntrlMesh_Port
    {
        get {return _CntrlMesh_Port;}
        set {_CntrlMesh_Port=value;}
    }

    public int Web_Port
    {
        get {return _web_Port;}
        set {_web_Port=value;}
    }

    public int Default_Web_Port
    {
        get {return _default_webPort;}
        set {_default_webPort=value;}
    }




    public uint ITP_Port
    {
        get {return _ITP_Port;}
        set {_ITP_Port=value;}
    }

    public int ITP_max_Clients
    {
        get {return _ITP_max_Clients;}
        set 
        {
            // Clamps the value to at least 1: assigning 0 or -5 stores 1, while 10 stores 10.
            // Until the setter runs, the field holds its default of 0.
            if ( value < 1 )
            {
                _ITP_max_Clients = 1;
            }
            else
                _ITP_max_Clients=value;
        }
    }

    public int maxHBmiss
    {
        get {return _maxHBmiss;}
        set {_maxHBmiss=value;}
    }



    public int HBcycle
    {
        get {return _HBcycle;}
        set {_HBcycle=value;}
    }



    public int DeviceIDTimeout
    {
        set {_DeviceIDTimeout = value;}
        get {return _DeviceIDTimeout;}
    }


    public bool AcceptUnknown
    {
        set {_daccept_unknown=value;}
        get {return _daccept_unknown;}
    }

    public int TraceLevel
    {
        set{_TraceLevel= value;}
        get{return _TraceLevel;}
    }

    public int WatchdogWindow
    {
        set{_WatchdogWindow= value;}
        get{return _WatchdogWindow;}
    }

    public int AllowRoundRobin
    {
        set{_AllowRoundRobin=value;}
        get{return _AllowRoundRobin;}
    }

    public string Node_IP
    {
        set{_Node_IP=value;}
        get {return _Node_IP;}
    }


    /// <summary>
    /// Loads the file into this instance. If parsing fails partway, fields read before the error
    /// keep their new values when the FileNotFoundException propagates.
    /// </summary>
    public void readCfgFile()
    {
        CfgFile file=new CfgFile();
        file.getConfiguration(this);
    }

}

}
