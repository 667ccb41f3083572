/*
 * Holds static helpers and process-wide settings for a Windows Forms configuration tool. The
 * helpers cover registry reads and writes under HKEY_CURRENT_USER and HKEY_LOCAL_MACHINE, a MAC
 * lookup through SendARP that supplies a cached client id, XML escaping and merging of same-named
 * sibling elements, and input validators built on the regex constants. They also cover relabeling
 * of forms from their embedded resources, version and value comparison, and progress bar updates.
 * Apart from two private instance methods, every method and field is static, so all state is
 * shared by every caller in the process. MsgComVariant reads CurrentDeviceFirmwareVersion on each
 * access, and the path fields are built from GetCfgDirectory when the class is first used.
 */
using System;
using System.Net;
using System.Xml;
using System.Security.Cryptography;
using System.Runtime.InteropServices; //[SendARP]
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace CommonData
{
    public class CommonResources
    {
        /// <summary>
        /// Win32 ARP request. DestIP is the IPv4 address as the 32-bit value IPAddress.Address
        /// yields. PhyAddrLen goes in as the buffer size and comes back as the number of bytes
        /// written to pMacAddr. MACAddress ignores the int result and relies on that returned
        /// length instead.
        /// </summary>
        [DllImport("iphlpapi.dll", EntryPoint = "SendARP")]  
        public static extern int SendARP(Int32 DestIP, Int32 SrcIP, [Out] byte[] pMacAddr, ref Int32 PhyAddrLen);
        public static bool NotifyByConnectionLost = true;

        #region Snippen Addresses and Registry Keys
        /// <summary>
        /// These addresses are compile-time constants, so assemblies that use them get the values
        /// copied in when they are built, and changing one means rebuilding those users too.
        /// </summary>
        public const string WatchdogAddress = "Watchdog";
        public const string GUIAdress = "GUI";
        public const string CtrHandlerAdress = "MUCCtrl";
        public const string MsgHandlerAdress = "MsgHandler";
        public const string LogHandlerAdress = "LogHandler";
        public const string DevHandlerAdress = "DevHandler";

        /// <summary>
        /// The central and template subkeys hold the same path, so a value written under one name
        /// is read back under the other.
        /// </summary>
        public const string SUBKEY_CENTRAL_PATH = @"SOFTWARE\RENVOVEL\MUCset";
        public const string SUBKEY_TEMPLATE_PATH = @"SOFTWARE\RENVOVEL\MUCset";
        public const string REGKEY_TEMPLATE_SOURCE_DIR_PATH = "TEMPLATE_SOURCE_DIR_PATH";
        public const string REGKEY_FILETRANSPORT_FILEPATH = "FILETRANSPORT_FILEPATH";
        public const string SUBKEY_LM_PATH = @"SOFTWARE\Dr. Privolix Telekommunikation\MUCset";
        public const string SUBKEY_LM_VERSION_PATH = @"SOFTWARE\Dr. Privolix Telekommunikation\MUCset\Version";
        public const string REGKEY_CSVDirektoryPath = "DIRECTORY_PATH";
        public const string REGKEY_LANGUAGE = "LANGUAGE";
        public const string REGKEY_IPT_MASTER_IP = "IPT_MASTER_IP";
        public const string REGKEY_IPT_MASTER_PORT = "IPT_MASTER_PORT";
        public const string REGKEY_IPT_GATENAME = "IPT_GATENAME";
        public const string REGKEY_IPT_GATEPASSWORD = "IPT_GATEPASSWORD";
        public const string REGKEY_TIMEOUT_IPT_CONNECTION = "TIMEOUT_IPT_CONNECTION";
        public const string REGKEY_TIMEOUT_MUCDC = "TIMEOUT_MUCDC";
        public const string REGKEY_TIMEOUT_MUCGPRS = "TIMEOUT_MUCGPRS";
        public const string REGKEY_TIMEOUT_MUCPLC = "TIMEOUT_MUCPLC";
        public const string REGKEY_TIMEOUT_SYM2GPRS = "TIMEOUT_SYM2GPRS";
        public const string REGKEY_CONNECTION_RECONNECT_IPTMASTER = "CONNECTION_RECONNECT_IPTMASTER";
        public const string REGKEY_CONNECTION_RECONNECT_DEVICE = "CONNECTION_RECONNECT_DEVICE";
        public const string REGKEY_CONNECTION_RECONNECT_IPTMASTER_DELTA_T = "CONNECTION_RECONNECT_IPTMASTER_DELTA_T";
        public const string REGKEY_CONNECTION_RECONNECT_DEVICE_DELTA_T = "CONNECTION_RECONNECT_DEVICE_DELTA_T";
        public const string REGKEY_MODEMSERVERID = "MODEMSERVERID";
        public const string REGKEY_MODEMUSER_NAME = "MODEMUSER_NAME";
        public const string REGKEY_MODEMUSER_PASSWORD = "MODEMUSER_PASSWORD";
        public const string REGKEY_MODEMDIALINGNUMBER = "MODEMDIALINGNUMBER";
        public const string REGKEY_MODEMCOMPORT = "MODEMCOMPORT";
        public const string REGKEY_MODEMBAUDRATE = "MODEMBAUDRATE";
        public const string REGKEY_MODEMINITSTRING = "MODEMINITSTRING";
        public const string REGKEY_MODEMINIT = "MODEMINIT";
        public const string REGKEY_MODEMTIMEOUT = "MODEMTIMEOUT";
        public const string REGKEY_MODEMDATABITS = "MODEMDATABITS";
        public const string REGKEY_MODEMPARITY = "MODEMPARITY";
        public const string REGKEY_MODEMFLOWCONTROL = "MODEMFLOWCONTROL";
        public const string REGKEY_MODEMSTOPBITS = "MODEMSTOPBITS";
        public const string REGKEY_MODEMCONNECTDELAY = "MODEMCONNECTDELAY";
        public const string REGKEY_MODEMINITDELAY = "MODEMINITDELAY";
        public const string REGKEY_MODEMFIRSTSMLDELAY = "MODEMFIRSTSMLDELAY";
        public const string REGKEY_MODEMTONEDIALING = "MODEMTONEDIALING";
        public const string REGKEY_LOG_SML_REQUEST = "LOG_SML_REQUEST";

        /// <summary>
        /// SUBKEY_PATH starts as null here, and inside chooseFolder and ChooseFolder it is hidden
        /// by a parameter of the same name.
        /// </summary>
        public static object SQLightDatabase;
        public static string SUBKEY_PATH;
        #endregion

        #region Snippen Sniffer Services
        public delegate void OnRegisterSnifferReqMsgDelegate(XmlDocument xmlMsgDoc);
        public delegate void OnRegisterSnifferRespMsgDelegate(XmlDocument xmlMsgDoc);

        /// <summary>
        /// These events are static, so a subscriber stays referenced by this class until it
        /// unsubscribes. The Append methods below call every subscriber synchronously on the
        /// caller's thread.
        /// </summary>
        public static event OnRegisterSnifferReqMsgDelegate delOnRegisterSnifferReqMsg;
        public static event OnRegisterSnifferRespMsgDelegate delOnRegisterSnifferRespMsg;
        /// <summary>
        /// Passes a request message to each subscriber of the request event; with no subscriber the
        /// message is simply dropped.
        /// </summary>
        public static void AppendSnifferReqMsgs(XmlDocument xmlMsgDoc)
        {
            if (delOnRegisterSnifferReqMsg != null)
                delOnRegisterSnifferReqMsg(xmlMsgDoc);
        }
        /// <summary>
        /// Same as AppendSnifferReqMsgs, but for response messages and the response event.
        /// </summary>
        public static void AppendSnifferRespMsgs(XmlDocument xmlMsgDoc)
        {
            if (delOnRegisterSnifferRespMsg != null)
                delOnRegisterSnifferRespMsg(xmlMsgDoc);
        }
        #endregion
        #region Snippen File Upload Service
        public delegate void OnFileUpload_WindowSizeChangedDelegate(int fileUpload_windowSize);

        public static event OnFileUpload_WindowSizeChangedDelegate OnFileUpload_WindowSizeChanged;

        /// <summary>
        /// Backing value for the window size; it stays 5 until a caller assigns one.
        /// </summary>
        private static Int32 _fileUpload_windowSize = 5;
        public static Int32 fileUpload_windowSize
        {
            set
            {
                // The value is stored before the event fires, so a handler that reads
                // fileUpload_windowSize sees the new size. The event fires on every assignment,
                // even when the value is unchanged.
                _fileUpload_windowSize = value;
                if(OnFileUpload_WindowSizeChanged != null)
                    OnFileUpload_WindowSizeChanged(_fileUpload_windowSize);
            }
            get { return _fileUpload_windowSize; }
        }
        /// <summary>
        /// Unlike the window size, these upload settings are plain fields and raise no event when
        /// changed.
        /// </summary>
        public static int fileUpload_internMsgDelay = 100;
        public static int fileUpload_retries_max = 1;
        public static int fileUpload_timeout = 300;
        public static int fileUpload_checkStatus = 50;
        public static bool forceupload = false;
        #endregion
        #region Snippen Common APIs
        /// <summary>
        /// Returns true only when more than one process shares the current process name, because
        /// GetProcessesByName also returns the current process itself.
        /// </summary>
        public static bool IsSameApplicationAlreadyRunning
        {
            get
            {
                String ProcessName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
                System.Diagnostics.Process[] Processes = System.Diagnostics.Process.GetProcessesByName(ProcessName);

                if (Processes.Length > 1)
                    return true;

                return false;
            }
        }
        public static bool IsSelfApplicationAlreadyRunning
        {
            get
            {
                String ProcessName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;

                // When the current process name contains "devenv", the check ends at once with
                // false.
                if (ProcessName != null && ProcessName.Contains("devenv"))
                    return false;


                System.Diagnostics.Process[] Processes = System.Diagnostics.Process.GetProcessesByName(ProcessName);

                if (Processes.Length > 0)
                    return true;

                return false;
            }
        }
        /// <summary>
        /// Cache for ClientId. Once set, it keeps its first value for the life of the process.
        /// </summary>
        private static string clientId = null;

        public static string ClientId
        {
            get
            {
                if (clientId == null)
                {
                    // Gets the MAC address without separators, such as 001A2B3C4D5E, from the
                    // first local address that yields one.
                    clientId = MACAddress(null, false);

                    // When no MAC address was found, the fixed fallback id is cached just like a
                    // real one, so later reads don't repeat the lookup.
                    if (clientId == null)
                        clientId = "012345678910";
                }

                return clientId;
            }
        }

        /// <summary>
        /// Escapes text for XML content or attributes and turns the German umlauts and ß into
        /// numeric character references; a null value returns null.
        /// </summary>
        public static string GetXMLConformedString(string value)
        {
            if (value != null)
            {
                // & must be replaced first, because if it came later it would turn the & of every
                // entity added here into &amp;. Example: a<b&c becomes a<b&amp;c after this line
                // and a&lt;b&amp;c after the < step.
                String XMLConformedString = value.Replace("&", "&amp;");
                XMLConformedString = XMLConformedString.Replace("'", "&apos;");
                XMLConformedString = XMLConformedString.Replace("\"", "&quot;");
                XMLConformedString = XMLConformedString.Replace("<", "&lt;");
                XMLConformedString = XMLConformedString.Replace(">", "&gt;");
                // The characters replaced here and above are the same twelve that
                // REGEX_PATTERN_SCHARACTERS matches, so containsSCharacters is true exactly for
                // the strings this method changes.
                XMLConformedString = XMLConformedString.Replace("Ä", "&#196;");
                XMLConformedString = XMLConformedString.Replace("Ö", "&#214;");
                XMLConformedString = XMLConformedString.Replace("Ü", "&#220;");
                XMLConformedString = XMLConformedString.Replace("ä", "&#228;");
                XMLConformedString = XMLConformedString.Replace("ö", "&#246;");
                XMLConformedString = XMLConformedString.Replace("ü", "&#252;");
                XMLConformedString = XMLConformedString.Replace("ß", "&#223;");

                return XMLConformedString;
            }

            return null;
        }

        /// <summary>
        /// Returns a MAC address as hex pairs, either dot-separated or unseparated, or null if none
        /// is found. With IP null it walks the local host's addresses and stops at the first one
        /// that yields a non-empty result; otherwise it asks only for the given address.
        /// </summary>
        public static string MACAddress(string IP, bool dotNotation)
        {
            IPHostEntry AdditionalLocalIpHostEntry = Dns.GetHostEntry(Dns.GetHostName());
            IPAddress AdditionalLocalIpV4Adress = null;
            string MACAddress = null;

            try
            {
                if (IP == null)
                {
                    foreach (IPAddress IpAddress in AdditionalLocalIpHostEntry.AddressList)
                    {
                        AdditionalLocalIpV4Adress = IpAddress;

                        // The try around each entry lets the loop move on when one address fails.
                        // IPAddress.Address throws SocketException for an IPv6 entry, so only IPv4
                        // entries ever reach SendARP.
                        try
                        {
                            if (AdditionalLocalIpV4Adress != null)
                            {
                                // Six bytes hold an Ethernet MAC address. The size passed in tells
                                // SendARP how long the buffer is, and SendARP overwrites it with
                                // the number of bytes it filled.
                                byte[] abMacAddr = new byte[6];
                                Int32 abMacAddrSize = (Int32)(abMacAddr.Length);
                                SendARP((Int32)AdditionalLocalIpV4Adress.Address, 0, abMacAddr, ref abMacAddrSize);
                                // BitConverter.ToString gives dash-separated pairs such as
                                // 00-1A-2B-3C-4D-5E. If SendARP returns a size of 0, the result is
                                // an empty string and the loop tries the next address.
                                MACAddress = BitConverter.ToString(abMacAddr, 0, abMacAddrSize);
                            }

                            if (MACAddress != null && MACAddress.Length > 0)
                                break; //found
                        }
                        catch { }
                    }
                }
                else
                {
                    // IPAddress.Parse throws FormatException for text that isn't an address; the
                    // outer catch then leaves the result null.
                    AdditionalLocalIpV4Adress = IPAddress.Parse(IP);
                    if (AdditionalLocalIpV4Adress != null)
                    {
                        byte[] abMacAddr = new byte[6];
                        Int32 abMacAddrSize = (Int32)(abMacAddr.Length);
                        SendARP((Int32)AdditionalLocalIpV4Adress.Address, 0, abMacAddr, ref abMacAddrSize);
                        MACAddress = BitConverter.ToString(abMacAddr, 0, abMacAddrSize);
                    }
                }
            }
            catch { }

            // An empty string counts as not found, so callers only ever receive null or a
            // non-empty address.
            if (MACAddress != null && MACAddress.Length == 0)
                MACAddress = null;

            if (MACAddress != null)
            {
                // Example: 00-1A-2B-3C-4D-5E becomes 00.1A.2B.3C.4D.5E with dotNotation and
                // 001A2B3C4D5E without it.
                if (dotNotation)
                    MACAddress = MACAddress.Replace("-", ".");
                else
                    MACAddress = MACAddress.Replace("-", "");
            }

            return MACAddress;
        }

        /// <summary>
        /// Finds the base directory for the configuration paths. It tries USERPROFILE at machine,
        /// then process, then user level, then the Personal folder, and returns null when none
        /// yields a usable value.
        /// </summary>
        public static string GetCfgDirectory()
        {
            // When the variable is unset, ?? supplies an empty string, which
            // ExpandEnvironmentVariables returns unchanged and the length check then rejects. A
            // value that still contains % holds an unexpanded variable reference and is skipped as
            // well.
            String Value = Environment.ExpandEnvironmentVariables(Environment.GetEnvironmentVariable("USERPROFILE", EnvironmentVariableTarget.Machine) ?? "");
            if (Value != null && Value.Length > 0 && !Value.Contains("%")) return Value;
            
            Value = Environment.ExpandEnvironmentVariables(Environment.GetEnvironmentVariable("USERPROFILE", EnvironmentVariableTarget.Process) ?? "");
            if (Value != null && Value.Length > 0 && !Value.Contains("%")) return Value;
            
            Value = Environment.ExpandEnvironmentVariables(Environment.GetEnvironmentVariable("USERPROFILE", EnvironmentVariableTarget.User) ?? "");
            if (Value != null && Value.Length > 0 && !Value.Contains("%")) return Value;
            
            Value = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (Value != null && Value.Length > 0 && !Value.Contains("%")) return Value;            

            return null;
        }

        /// <summary>
        /// Returns true both when the directory already exists and when it was just created. Any
        /// exception, for example from a bad path, missing access or a null path, gives false.
        /// </summary>
        public static bool CreateDirectory(string path)
        {
            bool created = true;

            try
            {
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
            }
            catch
            {
                created = false;
            }

            return created;
        }

        /// <summary>
        /// These paths are computed once, when the class is first used. If GetCfgDirectory returns
        /// null, string concatenation treats it as empty, so the path starts with a backslash and
        /// points at the root of the current drive.
        /// </summary>
        public static string CACHE_PATH          = CommonResources.GetCfgDirectory() + @"\Neuhaus\MUC Configuration\Cache";
        public static string CONFIGURATION_PATH  = CommonResources.GetCfgDirectory() + @"\Neuhaus\MUC Configuration\Cfg";
        public static string TMP_CC_PATH         = CommonResources.GetCfgDirectory() + @"\Neuhaus\Tmp\CC";
        public static string TMP_SM_PATH         = CommonResources.GetCfgDirectory() + @"\Neuhaus\Tmp\SM";
        #endregion
        #region Snippen MsgConfiguration Support

        /// <summary>
        /// The order fixes the numbers: Variant_Cascade 0, Variant_StepByStep 1,
        /// WAIT_BEFORE_SEND_NEXTREQUEST 2. These differ from the like-named members of
        /// eUploadVariant, so the two enums can't be converted into each other by casting the
        /// number.
        /// </summary>
        public enum eMsgComVariant
        {
            Variant_Cascade,
            Variant_StepByStep,
            // names the program's screens use (012)
            WAIT_BEFORE_SEND_NEXTREQUEST
        };

        /// <summary>
        /// Derived from CurrentDeviceFirmwareVersion on every read, so it changes as soon as that
        /// field is reassigned.
        /// </summary>
        public static eMsgComVariant MsgComVariant
        {
            get
            {
                if (CommonResources.CurrentDeviceFirmwareVersion != null)
                {
                    // CompareVersion decides on the last version-like number in the firmware
                    // string. For example, 1.250 against 1.300 gives -1 and thus StepByStep, while
                    // 1.300 or 1.310 gives Cascade. Minor parts compare as integers, so 1.31
                    // counts as older than 1.300.
                    int compareValue = CommonResources.CompareVersion(CommonResources.CurrentDeviceFirmwareVersion, "1.300");
                    if (compareValue < 0) return eMsgComVariant.Variant_StepByStep; //FW from Device < 1.300
                    else return eMsgComVariant.Variant_Cascade;                     //FW from Device >= 1.300
                }
                else 
                    return eMsgComVariant.Variant_StepByStep; //Error Case => choose the potentially longer option
            }
            set { }
        }

        #endregion
        #region Snippen ProgressBar Support
        /// <summary>
        /// Enables the grid's first and second child controls when they exist. A grid with a single
        /// child gets only that one enabled, and a null grid is ignored.
        /// </summary>
        public static void DataGridView_ScrollBarForceEnable(DataGridView dataGridView)
        {
            if (dataGridView != null)
            {
                if (dataGridView.Controls.Count >= 1)
                    dataGridView.Controls[0].Enabled = true;

                if (dataGridView.Controls.Count >= 2)
                    dataGridView.Controls[1].Enabled = true;
            }
        } 
        #endregion
        #region Snippen Control-Component Highlights
        /// <summary>
        /// On the first enter, the control's background colour and location are saved in a
        /// HighLightTag stored in Tag. Later calls reuse that tag, so the saved values stay the
        /// un-highlighted ones. If Tag already holds some other object it is left alone, and Leave,
        /// Down, Up and LocationChanged then do nothing for that control.
        /// </summary>
        public static void ctrlComponent_Highlight_Enter(Control ctrlComponent)
        {
            if (ctrlComponent.Tag == null)
            {
                ctrlComponent.Tag = new HighLightTag();
                ((HighLightTag)ctrlComponent.Tag).DefaultBackColor = ctrlComponent.BackColor;
                ((HighLightTag)ctrlComponent.Tag).DefaultLocation = new Point(ctrlComponent.Location.X, ctrlComponent.Location.Y);
            }

            // Refresh repaints the control at once instead of waiting for the next paint message.
            ctrlComponent.BackColor = SystemColors.ButtonHighlight;
            ctrlComponent.Refresh();
        }

        public static void ctrlComponent_Highlight_Leave(Control ctrlComponent)
        {            
            // Leave restores only the colour; the location is handled by Up.
            HighLightTag tag = ctrlComponent.Tag as HighLightTag;
            if (tag != null)
            {
                ctrlComponent.BackColor = tag.DefaultBackColor;
                ctrlComponent.Refresh();
            }
        }

        public static void ctrlComponent_Highlight_Down(Control ctrlComponent)
        {
            HighLightTag tag = ctrlComponent.Tag as HighLightTag;
            if (tag != null)
            {
                // Down places the control one pixel right and one pixel down from the saved
                // location, and Up moves it back. Both work from the saved point, so repeated Down
                // calls don't add up.
                ctrlComponent.Location = new Point(tag.DefaultLocation.X + 1, tag.DefaultLocation.Y + 1);
                ctrlComponent.BackColor = tag.DefaultBackColor;
            }
        }

        public static void ctrlComponent_Highlight_Up(Control ctrlComponent)
        {
            HighLightTag tag = ctrlComponent.Tag as HighLightTag;
            if (tag != null)
                ctrlComponent.Location = new Point(tag.DefaultLocation.X, tag.DefaultLocation.Y);            
        }

        /// <summary>
        /// Stores the control's current location as the point that Down and Up work from.
        /// </summary>
        public static void ctrlComponent_LocationChanged(Control ctrlComponent)
        {
            HighLightTag tag = ctrlComponent.Tag as HighLightTag;
            if (tag != null)
                tag.DefaultLocation = ctrlComponent.Location;
        }

        /// <summary>
        /// Per-control state for the highlight helpers, kept in Control.Tag.
        /// </summary>
        private class HighLightTag
        {
            public Color DefaultBackColor;
            public Point DefaultLocation;
        }
        #endregion
        #region Snippen Check-Functions
        #region Snippen CheckFunctions
        /// <summary>
        /// Returns count random bytes as uppercase hex, two characters per byte. For example, count
        /// 4 gives eight characters such as 0A1B2C3D.
        /// </summary>
        public static string GenerateId(int count)
        {
            return getRandomNumbers(count, 0, 255);
        }
        private static string getRandomNumbers(int count, byte min, byte max)
        {
            StringBuilder Result = new StringBuilder();

            try
            {
                // The bytes come from the cryptographic random generator. A negative count makes
                // the array allocation throw, and the catch then returns the empty builder.
                RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
                byte[] ranNumb = new byte[count];
                rng.GetBytes(ranNumb);
                // Scales the 0–255 byte range onto min..max. With min 0 and max 255 the factor is
                // 256/256 = 1, so each byte is kept as is. With 0 and 15 it would be 16, mapping
                // 200 to 12.5, truncated to 12 and written as 0C.
                double asciiBase = 256f / (max - min + 1);

                if (min < 0 && max > 255)
                    return null;

                for (int i = 0; i < count; i++)
                {
                    ranNumb[i] = (byte)(ranNumb[i] / asciiBase + min);
                    Result.Append(ranNumb[i].ToString("X").PadLeft(2, '0'));
                }
            }
            catch { }

            return Result.ToString();
        }
        #endregion
        #region Snippen Registry-Functions
        /// <summary>
        /// Writes a string value under HKEY_CURRENT_USER, creating the subkey when it can't be
        /// opened. Errors are swallowed, so a failed write isn't reported to the caller.
        /// SetCURegisterKey does the same.
        /// </summary>
        public static void creatCURegKey(string subkeystr, string regkey, string value)
        {
            try
            {
                RegistryKey subkey = Registry.CurrentUser.OpenSubKey(subkeystr, true);

                if (subkey == null)
                    subkey = Registry.CurrentUser.CreateSubKey(subkeystr);

                if (subkey != null)
                    subkey.SetValue(regkey, value);
            }
            catch { }
        }
        /// <summary>
        /// Shows a folder picker that starts at the path stored in the registry value named dir, or
        /// at the desktop when there is none. Returns the chosen path, or null on cancel. The
        /// choice is not written back to the registry here.
        /// </summary>
        public static string chooseFolder(String dir, String SUBKEY_PATH, Languages.DirectoryType directoryType)
        {
            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();

            //get LastSelectedPath
            String lastSelectedPath = GetCURegistryKey(SUBKEY_PATH, dir);
            if (lastSelectedPath != null)
                folderBrowser.SelectedPath = lastSelectedPath;
            else
                folderBrowser.RootFolder = Environment.SpecialFolder.DesktopDirectory;
            // The description text comes from Languages for the given directory type.
            folderBrowser.Description = Languages.noticeSelectFileDirectory(directoryType);

            if (folderBrowser.ShowDialog() == DialogResult.OK)
                return folderBrowser.SelectedPath;

            return null;
        }
        /// <summary>
        /// Returns the picked file, or null on cancel. A non-empty lastFilepath preselects that
        /// file in the dialog.
        /// </summary>
        public static string chooseFile(String lastFilepath, String filter)
        {
            OpenFileDialog FileDialog = new OpenFileDialog();
            FileDialog.Filter = filter;

            if (lastFilepath != null && lastFilepath.Length > 0)
                FileDialog.FileName = lastFilepath;

            // A new TopMost form is passed as owner, which keeps the dialog above other windows.
            DialogResult Result = FileDialog.ShowDialog(new Form() { TopMost = true });
            if (Result == DialogResult.OK)
                return FileDialog.FileName;

            return null;
        }
        #region Snippen XMLFile-Functions
        /// <summary>
        /// Loads filepath and merges same-named sibling elements, either under every element named
        /// tagName or, when tagName is null, under the root. Returns true with the merged document
        /// only when the file exists and loads. Otherwise it returns false and mergedDoc stays
        /// null. The file on disk is never rewritten.
        /// </summary>
        public static bool MergeXMLNodes(String filepath, String tagName, out XmlDocument mergedDoc)
        {
            bool resultMerge = false;
            mergedDoc = null;

            try
            {
                if (File.Exists(filepath))
                {
                    XmlDocument updatedDoc = new XmlDocument();
                    // A null XmlResolver stops Load from fetching external DTDs or entities.
                    updatedDoc.XmlResolver = null;
                    updatedDoc.Load(filepath);

                    if (tagName != null)
                    {
                        XmlNodeList nodeList = updatedDoc.GetElementsByTagName(tagName);
                        if (nodeList.Count > 0)
                        {
                            // Merging an element can remove other elements of the same name from
                            // the document. Because GetElementsByTagName is live, the loop walks
                            // a snapshot of this list.
                            List<XmlNode> nodeSnapshot = new List<XmlNode>();
                            foreach (XmlNode node in nodeList)
                                nodeSnapshot.Add(node);
                            foreach (XmlNode node in nodeSnapshot)
                                MergeXMLNodes(node);
                        }
                    }
                    else
                    {
                        XmlElement rootNode = updatedDoc.DocumentElement;
                        MergeXMLNodes(rootNode);
                    }

                    mergedDoc = updatedDoc;
                    resultMerge = true;
                }
            }
            catch { }

            return resultMerge;
        }
        // Just Call MergeXMLNodes(Doc1.rootNode) or MergeXMLNodes(Doc1.GetElementsByTagName(tagName)[0]);
        public static void MergeXMLNodes(XmlNode sourceNode)
        {
            // Merges direct children that have the same Name. The first child of each name takes
            // over the child nodes of every later one, which is then removed. Example:
            // <a><x><p/></x><x><q/><r/></x></a> becomes <a><x><p/><r/><q/></x></a>, because the
            // later children are moved from last to first. Only one level is merged; grandchildren
            // with repeated names stay as they are.
            try
            {
                if (sourceNode != null)
                {
                    XmlNodeList sourceChildNodes = sourceNode.ChildNodes;
                    if (sourceChildNodes != null)
                    {
                        for (int i = 0; i < sourceChildNodes.Count; i++)
                        {
                            // j runs from the end, so removing node j leaves the indexes below it,
                            // which are still to be visited, unchanged. The check on i guards
                            // against the list having shrunk below i.
                            for (int j = sourceChildNodes.Count - 1; j >= 0; j--)
                            {
                                if (i >= sourceChildNodes.Count)
                                    break;

                                // Only names are compared, so elements whose attributes differ
                                // still merge, and the later element's attributes disappear with
                                // it. Sibling text or comment nodes share the names #text and
                                // #comment and merge the same way, with the later one dropped.
                                if (sourceChildNodes[i] != sourceChildNodes[j] && sourceChildNodes[i].Name == sourceChildNodes[j].Name)
                                {
                                    if (sourceChildNodes[j].HasChildNodes)
                                    {
                                        // AppendChild moves a node, so j's child list shrinks
                                        // while this loop runs; counting k downwards keeps each
                                        // index valid.
                                        for (int k = (sourceChildNodes[j].ChildNodes.Count - 1); k >= 0; k--)
                                            sourceChildNodes[i].AppendChild(sourceChildNodes[j].ChildNodes[k]);
                                    }

                                    sourceChildNodes[i].ParentNode.RemoveChild(sourceChildNodes[j]);
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }
        #endregion
        /// <summary>
        /// Reads a string from HKEY_CURRENT_USER and converts it according to type. It returns null
        /// when the subkey or value is missing, when the conversion throws, for ToIP text that
        /// fails ipIsValid, and for ToChar, which has no case. Convert uses the current culture, so
        /// the result for text like 1.5 depends on its separators.
        /// </summary>
        public static object getCURegistryKey(string subkeystr, string regkey, eDataType type)
        {
            object obj = null;

            try
            {
                String Value = GetCURegistryKey(subkeystr, regkey);
                if (Value != null)
                {
                    switch (type)
                    {
                        case eDataType.ToIP: if (ipIsValid(Value)) obj = Value; break;
                        // Convert.ToBoolean accepts True or False in any letter case; text such as
                        // 1 or yes throws, and the result is null.
                        case eDataType.ToBoolean: obj = Convert.ToBoolean(Value); break;
                        case eDataType.ToByte: obj = Convert.ToByte(Value); break;
                        case eDataType.ToSByte: obj = Convert.ToSByte(Value); break;
                        case eDataType.ToDateTime: obj = Convert.ToDateTime(Value); break;
                        case eDataType.ToDecimal: obj = Convert.ToDecimal(Value); break;
                        case eDataType.ToDouble: obj = Convert.ToDouble(Value); break;
                        case eDataType.ToInt16: obj = Convert.ToInt16(Value); break;
                        case eDataType.ToInt32: obj = Convert.ToInt32(Value); break;
                        case eDataType.ToInt64: obj = Convert.ToInt64(Value); break;
                        case eDataType.ToUInt16: obj = Convert.ToUInt16(Value); break;
                        case eDataType.ToUInt32: obj = Convert.ToUInt32(Value); break; 
                        case eDataType.ToUInt64: obj = Convert.ToUInt64(Value); break; 
                        case eDataType.ToSingle: obj = Convert.ToSingle(Value); break;
                        case eDataType.ToString: obj = Value; break;
                    }
                }
            }
            catch { }

            return obj;
        }
        /// <summary>
        /// Opens the subkey writable and returns null when the subkey or value is missing. A value
        /// stored as a number rather than a string makes the cast throw InvalidCastException, and
        /// since this method has no catch, the exception reaches the caller.
        /// </summary>
        public static string GetCURegistryKey(string subkeystr, string regkey)
        {
            RegistryKey subkey = Registry.CurrentUser.OpenSubKey(subkeystr, true);

            if (subkey != null)
                return (string)subkey.GetValue(regkey);

            return null;
        }
        public static void SetCURegisterKey(string subkeystr, string regkey, string value)
        {
            try
            {
                RegistryKey subkey = Registry.CurrentUser.OpenSubKey(subkeystr, true);

                if (subkey == null)
                    subkey = Registry.CurrentUser.CreateSubKey(subkeystr);

                if (subkey != null)
                    subkey.SetValue(regkey, value);
            }
            catch { }
        }
        /// <summary>
        /// Same as chooseFolder; here too the SUBKEY_PATH parameter hides the static field of that
        /// name.
        /// </summary>
        public static string ChooseFolder(String dir, String SUBKEY_PATH, Languages.DirectoryType directoryType)
        {
            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();

            //get LastSelectedPath
            String lastSelectedPath = GetCURegistryKey(SUBKEY_PATH, dir);
            if (lastSelectedPath != null)
                folderBrowser.SelectedPath = lastSelectedPath;
            else
                folderBrowser.RootFolder = Environment.SpecialFolder.DesktopDirectory;
            folderBrowser.Description = Languages.noticeSelectFileDirectory(directoryType);

            if (folderBrowser.ShowDialog() == DialogResult.OK)
                return folderBrowser.SelectedPath;

            return null;
        }
        /// <summary>
        /// Like chooseFile, except that an empty but non-null lastFilepath starts the dialog in the
        /// process's current directory, and any exception returns null.
        /// </summary>
        public static string ChooseFile(String lastFilepath, String filter)
        {
            OpenFileDialog FileDialog = new OpenFileDialog();

            try
            {
                FileDialog.Filter = filter;

                if (lastFilepath != null && lastFilepath.Length > 0)
                    FileDialog.FileName = lastFilepath;
                else if (lastFilepath != null)
                    FileDialog.InitialDirectory = System.Environment.CurrentDirectory;

                DialogResult Result = FileDialog.ShowDialog(new Form() { TopMost = true });
                if (Result == DialogResult.OK)
                    return FileDialog.FileName;
            }
            catch { }

            return null;
        }
        #endregion
        #region Snippen Edit-Functions
        /// <summary>
        /// Moves the caret to the end of the text and scrolls it into view. TextBox and RichTextBox
        /// are handled; any other control is ignored.
        /// </summary>
        public static void ScrollToEnd(Control ctrl)
        {
            try
            {
                TextBox textbox = ctrl as TextBox;
                if (textbox != null)
                {
                    textbox.SelectionStart = textbox.TextLength; //Set the current caret position at the end
                    textbox.ScrollToCaret();
                }

                RichTextBox rtfbox = ctrl as RichTextBox;
                if (rtfbox != null)
                {
                    rtfbox.SelectionStart = rtfbox.TextLength; //Set the current caret position at the end
                    rtfbox.ScrollToCaret();
                }
            }
            catch { }
        }
        #endregion
        /// <summary>
        /// Reads a string value from HKEY_LOCAL_MACHINE through a read-only open and disposes the
        /// key afterwards. A missing subkey or value gives null.
        /// </summary>
        public static string getLMRegistryKey(string subkeystr, string regkey)
        {
            RegistryKey subkey = Registry.LocalMachine.OpenSubKey(subkeystr, false);

            if (subkey != null)
            {
                string value = (string)subkey.GetValue(regkey);
                subkey.Dispose();
                return value;
            }

            return null;
        }
        #endregion
        public const char SMLT_Delimiter = ';';
        #region Snippen RegEx Code Support
        public const string REGEX_PATTERN_IP = @"\b(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\b";
        public const string REGEX_PATTERN_PORT_NUMBER = @"\b(\d){1,5}\b";
        /// <summary>
        /// Optional sign, digits, optional dot, digits. Every part is optional, so this also
        /// matches an empty string, a lone sign or a lone dot.
        /// </summary>
        public const string REGEX_PATTERN_IS_NUMBER = @"^[-+]?\d*\.?\d*$";
        /// <summary>
        /// The 0x forms need a lowercase x. The _EVEN forms require the hex digits to come in
        /// pairs, so 0xABC fails and 0xABCD passes.
        /// </summary>
        public const string REGEX_PATTERN_IS_0xHEX = @"^(0x){1}([A-Fa-f0-9]*)$";
        public const string REGEX_PATTERN_IS_0xHEX_EVEN = @"^(0x){1}(([A-Fa-f0-9][A-Fa-f0-9])*)$";
        public const string REGEX_PATTERN_IS_HEX = @"^([A-Fa-f0-9]*)$";
        public const string REGEX_PATTERN_IS_HEX_EVEN = @"^(([A-Fa-f0-9][A-Fa-f0-9])*)$";
        /// <summary>
        /// Same character set that GetXMLConformedString escapes.
        /// </summary>
        public const string REGEX_PATTERN_SCHARACTERS = @"[äÄöÖüÜß&'<>""]";
        /// <summary>
        /// No sign allowed, and at most one dot or comma between two runs of digits. So 12, 12. and
        /// 12,5 match, while .5 and -1 do not.
        /// </summary>
        public const string REGEX_PATTERN_IS_DECIMAL = @"^[0-9]+[\.\,]{0,1}[0-9]*$";
        #endregion
        #region Snippen Input-Field Check-Functions
        /// <summary>
        /// Unanchored match, as described at REGEX_PATTERN_IP. A null ip makes Regex.Match throw
        /// ArgumentNullException.
        /// </summary>
        public static bool ipIsValid(String ip)
        {
            Regex objIpRegex = new Regex(REGEX_PATTERN_IP);
            Match ipMatch = objIpRegex.Match(ip);

            return ipMatch.Success;
        }
        /// <summary>
        /// Accepts partial addresses while they are being typed: up to four dot-separated parts,
        /// each either empty or a number from 0 to 255. Example: 192.168. splits into 192, 168 and
        /// an empty part and passes. 1.2.3.4.5 (five parts), 256, -1, a part with a space,
        /// non-digits and null all fail.
        /// </summary>
        public static bool ipInputIsValid(String input)
        {
            //allow: 1;1.1;1.1.1;1.1.1.1
            bool valid = true;

            try
            {
                String[] erg = input.Split('.');
                if (erg.Length > 4)
                    valid = false;
                else if (erg.Length > 0)
                {
                    for (int i = 0; i < erg.Length; i++)
                    {
                        if (erg[i].Length > 0)
                        {
                            if (erg[i].Contains(" "))
                            {
                                valid = false;
                                break;
                            }
                            else
                            {
                                // Convert.ToInt16 throws on non-numeric text or on values outside
                                // Int16 such as 99999, and the catch turns that into false.
                                int number = Convert.ToInt16(erg[i]);

                                if (number < 0 || number > 255)
                                {
                                    valid = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                valid = false;
            }

            return valid;
        }
        /// <summary>
        /// The conversion runs only when the pattern is found. Text such as 80 x matches
        /// \b\d{1,5}\b but makes Convert.ToInt32 throw, so the result is false.
        /// </summary>
        public static bool portNumberIsValid(String portNumber)
        {
            Regex objIpRegex = new Regex(REGEX_PATTERN_PORT_NUMBER);
            Match ipMatch = objIpRegex.Match(portNumber);

            try
            {
                if (ipMatch.Success)
                {
                    int number = Convert.ToInt32(portNumber);
                    if (number >= 0 && number <= 65000)
                        return true;
                }
            }
            catch { return false; }

            return ipMatch.Success;
        }
        /// <summary>
        /// Net result: true for any whole number that Convert.ToInt64 accepts, including zero and
        /// negatives such as -5, which pass through the final return. Text with a dot such as 1.5,
        /// empty text, a lone dot, or values beyond Int64 make the conversion throw and give false.
        /// </summary>
        public static bool isANumber(String strNumber)
        {
            Regex objIpRegex = new Regex(REGEX_PATTERN_IS_NUMBER);
            Match ipMatch = objIpRegex.Match(strNumber);

            try
            {
                if (ipMatch.Success)
                {
                    if (strNumber == "-" || strNumber == "+") return false; //not valid
                    Int64 number = Convert.ToInt64(strNumber);
                    if (number > 0)
                        return true;
                }
            }
            catch { return false; }

            return ipMatch.Success;
        }
        /// <summary>
        /// Stricter overload. A stringLength of 0 or less skips the length check; otherwise the
        /// text must have exactly that many characters. The Int32 value must lie in
        /// rangeMin..rangeMax inclusive. Example: ("007", 3, 0, 255) is true, ("7", 3, 0, 255) is
        /// false, and ("300", 0, 0, 255) is false.
        /// </summary>
        public static bool isANumber(String isANumber, int stringLength, int rangeMin, int rangeMax)
        {
            Regex objIpRegex = new Regex(REGEX_PATTERN_IS_NUMBER);
            Match ipMatch = objIpRegex.Match(isANumber);

            try
            {
                if (ipMatch.Success)
                {
                    if (stringLength <= 0 || (stringLength > 0 && isANumber.Length == stringLength))
                    {
                        int number = Convert.ToInt32(isANumber);
                        if (number >= rangeMin && number <= rangeMax)
                            return true;
                    }
                }
            }
            catch { }

            return false;
        }
        /// <summary>
        /// True for any text matching REGEX_PATTERN_IS_DECIMAL that Convert.ToDecimal accepts, zero
        /// included through the final return. The conversion uses the current culture, which
        /// decides whether a comma or a dot is read as the decimal separator.
        /// </summary>
        public static bool isADecimalNumber(String strNumber)
        {
            Regex objIpRegex = new Regex(REGEX_PATTERN_IS_DECIMAL);
            Match ipMatch = objIpRegex.Match(strNumber);

            try
            {
                if (ipMatch.Success)
                {
                    decimal number = Convert.ToDecimal(strNumber);
                    if (number > 0)
                        return true;
                }
            }
            catch { return false; }

            return ipMatch.Success;
        }
        /// <summary>
        /// True when str contains at least one character that GetXMLConformedString would escape.
        /// </summary>
        public static bool containsSCharacters(String str)
        {
            Regex objIpRegex = new Regex(REGEX_PATTERN_SCHARACTERS);
            Match ipMatch = objIpRegex.Match(str);

            return ipMatch.Success;
        }
        /// <summary>
        /// Accepts exactly twelve hex digits, either bare (length 12) or after 0x (length 14).
        /// Example: 0123456789AB and 0x0123456789AB pass, while 0x0123 fails on length.
        /// </summary>
        public static bool isAObisNumber(String strNumber)
        {
            Regex checkRegEx;
            if (strNumber.Length >= 2 && strNumber[0] == '0' && strNumber[1] == 'x')
            {
                if (strNumber.Length != 14)
                    return false;

                checkRegEx = new Regex(REGEX_PATTERN_IS_0xHEX);
            }
            else
            {
                if (strNumber.Length != 12)
                    return false;

                checkRegEx = new Regex(REGEX_PATTERN_IS_HEX);
            }

            Match checkMatch = checkRegEx.Match(strNumber);
            return checkMatch.Success;
        }
        public static bool isAHexNumber(String strNumber) //with and without '0x'
        {
            Regex checkRegEx;
            // Only a lowercase 0x prefix selects the 0x pattern, so 0X12 falls to the bare pattern
            // and fails on the X. Both patterns allow zero digits, so 0x on its own passes.
            if (strNumber.Length >= 2 && strNumber[0] == '0' && strNumber[1] == 'x')
                checkRegEx = new Regex(REGEX_PATTERN_IS_0xHEX);
            else
                checkRegEx = new Regex(REGEX_PATTERN_IS_HEX);

            Match checkMatch = checkRegEx.Match(strNumber);
            return checkMatch.Success;
        }
        /// <summary>
        /// With even set, only whole pairs of digits pass: 0xABC passes when even is false and
        /// fails when even is true.
        /// </summary>
        public static bool isAHexNumber(String strNumber, bool even) //with and without '0x', optional evenCheck
        {
            Regex checkRegEx;
            if (strNumber.Length >= 2 && strNumber[0] == '0' && strNumber[1] == 'x')
            {
                if (even)
                    checkRegEx = new Regex(REGEX_PATTERN_IS_0xHEX_EVEN);
                else
                    checkRegEx = new Regex(REGEX_PATTERN_IS_0xHEX);
            }
            else
            {
                if (even)
                    checkRegEx = new Regex(REGEX_PATTERN_IS_HEX_EVEN);
                else
                    checkRegEx = new Regex(REGEX_PATTERN_IS_HEX);
            }

            Match checkMatch = checkRegEx.Match(strNumber);
            return checkMatch.Success;
        }
        /// <summary>
        /// Removes every 0x in the text, not only a leading one, then adds a single prefix. So 12
        /// and 0x12 both give 0x12, and null gives null.
        /// </summary>
        public static string get0xHexNumber(String strNumber) //to give back 0xHEX-Notation
        {
            string get0xHexNumberValue = null;

            if (strNumber != null)
                get0xHexNumberValue = "0x" + strNumber.Replace("0x", "");

            return get0xHexNumberValue;
        }
        /// <summary>
        /// isANumber only lets through whole numbers that fit in Int64, so the conversion below
        /// uses Int64 as well.
        /// </summary>
        public static bool isANumberAndGreaterZero(String strNumber)
        {
            // Example: 5 gives true; 0, -3 and 1.5 give false, the last because isANumber already
            // rejects it.
            bool isANumberAndGreaterZeroValue = false;

            if (isANumber(strNumber))
                isANumberAndGreaterZeroValue = Convert.ToInt64(strNumber) <= 0 ? false : true;

            return isANumberAndGreaterZeroValue;
        }
        #endregion
        #region Snippen Languages Check-Functions
        /// <summary>
        /// Sets ctrl's tool tip from the resource named &lt;ctrl.Name&gt;.ToolTip for
        /// parentControl's type, looked up for the current UI culture. The tip is switched off
        /// during the change, and its delay, balloon and show-always settings are put back
        /// afterwards. A null argument makes the method do nothing.
        /// </summary>
        public static void SetToolTip(ToolTip toolTip, Control ctrl, Object parentControl)
        {
            if (toolTip != null && ctrl != null && parentControl != null)
            {
                int AutomaticDelay = toolTip.AutomaticDelay;
                Boolean IsBalloon = toolTip.IsBalloon;
                Boolean ShowAlways = toolTip.ShowAlways;

                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(parentControl.GetType());
                toolTip.Active = false;
                toolTip.SetToolTip(ctrl, resources.GetString(ctrl.Name + ".ToolTip"));
                toolTip.AutomaticDelay = AutomaticDelay;
                toolTip.IsBalloon = IsBalloon;
                toolTip.ShowAlways = ShowAlways;
                toolTip.Active = true;
            }
        }
        /// <summary>
        /// Re-reads all texts from the form's resources, so that labels follow the UI culture in
        /// effect at the time of the call.
        /// </summary>
        public static void refreshComponentLanguages(Form form, ArrayList toBeIgnoredControls)
        {
            refreshComponentLanguages(form, null, toBeIgnoredControls);
        }
        public static void refreshComponentLanguages(Form form, List<Control> topLevelControls, ArrayList toBeIgnoredControls)
        {
            // The ResourceManager reads the resources embedded for the form's type. Keys follow
            // the designer's names, such as $this.Text for the caption and <control name>.Text for
            // controls.
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(form.GetType());

            if (toBeIgnoredControls == null)
                toBeIgnoredControls = new ArrayList();

            // Layout is suspended so the many text changes lead to one layout pass at
            // ResumeLayout.
            form.SuspendLayout();
            // If $this.Text is missing, GetString returns null and the caption becomes empty.
            form.Text = resources.GetString("$this.Text");
            refreshComponentLanguages_Helper(resources, form.Controls, topLevelControls, toBeIgnoredControls);
            form.ResumeLayout();
        }
        public static void refreshComponentLanguages(UserControl uc, ArrayList toBeIgnoredControls)
        {
            refreshComponentLanguages(uc, null, toBeIgnoredControls);
        }
        public static void refreshComponentLanguages(UserControl uc, List<Control> topLevelControls, ArrayList toBeIgnoredControls)
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(uc.GetType());

            if (toBeIgnoredControls == null)
                toBeIgnoredControls = new ArrayList();

            uc.SuspendLayout();
            uc.Text = resources.GetString("$this.Text");
            refreshComponentLanguages_Helper(resources, uc.Controls, topLevelControls, toBeIgnoredControls);
            uc.ResumeLayout();
        }
        /// <summary>
        /// Refreshes each control in the collection, then each control in topLevelControls.
        /// Recursion into child collections passes null for the extra list, so that list only
        /// applies at the top level.
        /// </summary>
        private static void refreshComponentLanguages_Helper(System.Resources.ResourceManager resources, Control.ControlCollection ctrlCollection, List<Control> topLevelControls, ArrayList toBeIgnoredControls)
        {
            foreach (Control childControl in ctrlCollection)
                refeshComponent(resources, childControl, toBeIgnoredControls);

            if (topLevelControls != null)
            {
                foreach (Control topLevelControl in topLevelControls)
                    refeshComponent(resources, topLevelControl, toBeIgnoredControls);
            }
        }

        private static void refeshComponent(System.Resources.ResourceManager resources, Control control, ArrayList toBeIgnoredControls)
        {
            // setTextSimple marks Label and Button, whose own Text can be skipped by the filter
            // and the ignore list below. The other kinds handled here take their resource values
            // directly.
            bool setTextSimple = false;

            try
            {
                string value;

                // Each branch assigns only when the resource exists, so controls without a
                // matching key keep their design-time text.
                if (control is GroupBox)
                {
                    GroupBox boxValue = (GroupBox)control;
                    string key = boxValue.Name + ".Text";
                    value = resources.GetString(key);
                    if (value != null)
                        boxValue.Text = value;
                }
                else if (control is RadioButton)
                {
                    RadioButton boxValue = (RadioButton)control;
                    string key = boxValue.Name + ".Text";
                    value = resources.GetString(key);
                    if (value != null)
                        boxValue.Text = value;
                }
                else if (control is CheckBox)
                {
                    CheckBox boxValue = (CheckBox)control;
                    string key = boxValue.Name + ".Text";
                    value = resources.GetString(key);
                    if (value != null)
                        boxValue.Text = value;
                }
                else if (control is CheckedListBox)
                {
                    CheckedListBox boxValue = (CheckedListBox)control;
                    for (int i = 0; i < boxValue.Items.Count; i++)
                    {
                        // Item keys follow the designer pattern: the first item is <Name>.Items,
                        // later ones are <Name>.Items1, <Name>.Items2 and so on. Items without a
                        // resource keep their text.
                        string key = boxValue.Name + ".Items" + (i == 0 ? "" : i.ToString());
                        value = resources.GetString(key);
                        if (value != null)
                            boxValue.Items[i] = value;
                    }
                }
                else if (control is ComboBox)
                {
                    ComboBox boxValue = (ComboBox)control;
                    for (int i = 0; i < boxValue.Items.Count; i++)
                    {
                        string key = boxValue.Name + ".Items" + (i == 0 ? "" : i.ToString());
                        value = resources.GetString(key);
                        if (value != null)
                            boxValue.Items[i] = value;
                    }
                }
                else if (control is MenuStrip)
                {
                    MenuStrip boxValue = (MenuStrip)control;
                    foreach (ToolStripMenuItem item in boxValue.Items)
                    {
                        value = resources.GetString(item.Name + ".Text");
                        // A sub-menu is refreshed only when its top item itself has a non-empty
                        // resource text.
                        if (value != null && value.Length > 0)
                        {
                            item.Text = value;
                            if (item.DropDownItems != null && item.DropDownItems.Count > 0)
                            {
                                refreshToolStripMenuItemLanguages_Helper(resources, item);
                            }
                        }
                    }
                }
                else if (control is ContextMenuStrip)
                {
                    ContextMenuStrip boxValue = (ContextMenuStrip)control;
                    foreach (ToolStripMenuItem item in boxValue.Items)
                    {
                        value = resources.GetString(item.Name + ".Text");
                        if (value != null && value.Length > 0)
                        {
                            item.Text = value;
                            if (item.DropDownItems != null && item.DropDownItems.Count > 0)
                            {
                                refreshToolStripMenuItemLanguages_Helper(resources, item);
                            }
                        }
                    }
                }
                else if (control is DataGridView)
                {
                    DataGridView boxValue = (DataGridView)control;
                    if (boxValue.ColumnCount > 0)
                    {
                        // Only text box and combo box columns get header and tool tip texts; other
                        // column kinds keep theirs.
                        foreach (Object clmn in boxValue.Columns)
                        {
                            if (clmn is DataGridViewTextBoxColumn)
                            {
                                value = resources.GetString(((DataGridViewTextBoxColumn)clmn).Name + ".HeaderText");
                                if (value != null && value.Length > 0)
                                    ((DataGridViewTextBoxColumn)clmn).HeaderText = value;

                                value = resources.GetString(((DataGridViewTextBoxColumn)clmn).Name + ".ToolTipText");
                                if (value != null && value.Length > 0)
                                    ((DataGridViewTextBoxColumn)clmn).ToolTipText = value;
                            }
                            else if (clmn is DataGridViewComboBoxColumn)
                            {
                                value = resources.GetString(((DataGridViewComboBoxColumn)clmn).Name + ".HeaderText");
                                if (value != null && value.Length > 0)
                                    ((DataGridViewComboBoxColumn)clmn).HeaderText = value;

                                value = resources.GetString(((DataGridViewComboBoxColumn)clmn).Name + ".ToolTipText");
                                if (value != null && value.Length > 0)
                                    ((DataGridViewComboBoxColumn)clmn).ToolTipText = value;
                            }
                        }
                    }
                }
                else if (control is TabControl)
                {
                    TabControl boxValue = (TabControl)control;
                    if (boxValue.TabCount > 0)
                    {
                        foreach (Object page in boxValue.TabPages)
                        {
                            if (page is TabPage)
                            {
                                // Tab page captions use <page name>.Text; pages without a resource
                                // keep their caption.
                                value = resources.GetString(((TabPage)page).Name + ".Text");
                                if (value != null && value.Length > 0)
                                    ((TabPage)page).Text = value;
                            }
                        }
                    }
                }
                else if (control is Label)
                    setTextSimple = true; //Label and Button must always generic, also without of a specific text values in rh_language. E.g. CheckBoxes dependency towards IOs can change it's Text at runtime (As in Form_Digital_Inputs_Connection). This changed values MUST conserved.
                else if (control is Button)
                    setTextSimple = true;

                if (setTextSimple)
                {
                    // When .Text is missing or empty, the lookup falls back to the .HeaderText
                    // key.
                    value = resources.GetString(control.Name + ".Text");
                    if (value == null || value.Length == 0)
                        value = resources.GetString(control.Name + ".HeaderText");

                    // Numeric texts and texts containing - - - -, EN or DE leave the control's
                    // text unchanged, though its children are still refreshed. The EN and DE
                    // checks are substring tests on upper-case letters, so a text such as SENDEN
                    // is skipped too.
                    if (value != null && value.Length > 0 && !isANumber(value) && !value.Contains("- - - -") && !value.Contains("EN") && !value.Contains("DE"))
                    {
                        bool toBeIgnored = false;
                        try
                        {
                            // Ignored controls are matched by Name, not by reference, so any
                            // control with the same name is skipped. A non-Control entry in the
                            // ArrayList makes the cast throw; the catch then ends the search.
                            foreach (Control ignoredControl in toBeIgnoredControls)
                                if (ignoredControl.Name.Equals(control.Name))
                                {
                                    toBeIgnored = true;
                                    break;
                                }
                        }
                        catch { }

                        if (!toBeIgnored)
                            control.Text = resources.GetString(control.Name + ".Text");

                        if (control.Controls != null)
                            refreshComponentLanguages_Helper(resources, control.Controls, null, toBeIgnoredControls);
                    }
                    else if (control.Controls != null)
                        refreshComponentLanguages_Helper(resources, control.Controls, null, toBeIgnoredControls);
                }
                else if (control.Controls != null)
                    refreshComponentLanguages_Helper(resources, control.Controls, null, toBeIgnoredControls);
            }
            catch { }
        }
        /// <summary>
        /// Walks a menu item's drop-down recursively, passing over separators and other non-menu
        /// items. An item's sub-menu is visited only when that item found a non-empty text.
        /// </summary>
        private static void refreshToolStripMenuItemLanguages_Helper(System.Resources.ResourceManager resources, ToolStripMenuItem tsmi)
        {
            foreach (Object item in tsmi.DropDownItems)
            {
                if (item is ToolStripMenuItem)
                {
                    ToolStripMenuItem tsmi_item = (ToolStripMenuItem)item;
                    string value = resources.GetString(tsmi_item.Name + ".Text");
                    if (value != null && value.Length > 0)
                    {
                        tsmi_item.Text = value;

                        if (tsmi_item.DropDownItems != null && tsmi_item.DropDownItems.Count > 0)
                        {
                            refreshToolStripMenuItemLanguages_Helper(resources, tsmi_item);
                        }
                    }
                }
            }
        }
        #endregion
        #region Snippen Version-Functions
        /// <summary>
        /// Uses compareLastFoundOne = true, so the last pair of version numbers found decides the
        /// result.
        /// </summary>
        public static int CompareVersion(String CheckVer, String RefVer)
        {
            return CompareVersion(CheckVer, RefVer, true);
        }
        /// <summary>
        /// Returns -1, 0 or 1 when CheckVer is older than, equal to or newer than RefVer. Each
        /// string is scanned for numbers of the form digit, dot, digits, and every pair found is
        /// compared with System.Version. With compareLastFoundOne the last pair decides; otherwise
        /// the first pair that parses. A null argument throws from Regex.Matches.
        /// </summary>
        public static int CompareVersion(String CheckVer, String RefVer, bool compareLastFoundOne)
        {
            int result = 0;

            String pattern = @"[0-9]\.[0-9]{0,}"; //detect the number: 1.02; 11.2. Always found e.g. 1.0.2
            Regex r = new Regex(pattern);
            MatchCollection CheckMatch = r.Matches(CheckVer);
            MatchCollection RefMatch = r.Matches(RefVer);

            for (int checkCount = 0; checkCount < CheckMatch.Count; checkCount++)
            {
                for (int refCount = 0; refCount < RefMatch.Count; refCount++)
                {
                    try
                    {
                        // Version needs at least a major and a minor part. A match such as 1.
                        // throws in the constructor, and that pair is skipped, keeping the
                        // previous result.
                        Version checkVersion = new Version(CheckMatch[checkCount].Value);
                        Version refVersion = new Version(RefMatch[refCount].Value);

                        if (checkVersion < refVersion) result = -1;
                        else if (checkVersion > refVersion) result = 1;
                        else result = 0;

                        if (!compareLastFoundOne)
                            return result;
                    }
                    catch { }
                }
            }

            // If neither string contains a version number, the result stays 0, so such input
            // counts as equal.
            return result;
        }
        #endregion
        #region Snippen Object Compare
        /// <summary>
        /// Ordering for mixed values. The same reference gives 0, two dates compare as dates, two
        /// numbers compare as doubles, a number sorts before non-numeric text, and two texts
        /// compare with String.Compare. Example: 10 against 9 gives 1 numerically, where a string
        /// comparison would give -1; 5 against abc gives -1.
        /// </summary>
        public static int CompareObjects(object s1, object s2)
        {
            int compareResult = 0;

            try
            {
                // Convert.ToString turns null into an empty string, so the date and number tests
                // see empty text for a null argument.
                String sObj1 = Convert.ToString(s1);
                String sObj2 = Convert.ToString(s2);

                if (s1 == s2)
                    return 0;

                // Dates are tested before numbers, so text that both tests accept is compared as a
                // date.
                if (Microsoft.VisualBasic.Information.IsDate(sObj1) & Microsoft.VisualBasic.Information.IsDate(sObj2))
                {
                    if (DateTime.Parse(s1.ToString()) > DateTime.Parse(s2.ToString()))
                        return 1;
                    else if (DateTime.Parse(s1.ToString()) < DateTime.Parse(s2.ToString()))
                        return -1;

                    return 0;
                }
                else
                {
                    bool IsNumeric1 = Microsoft.VisualBasic.Information.IsNumeric(sObj1);
                    bool IsNumeric2 = Microsoft.VisualBasic.Information.IsNumeric(sObj2);

                    if (IsNumeric1 & IsNumeric2)
                    {
                        if (Double.Parse(s1.ToString()) > Double.Parse(s2.ToString()))
                            return 1;
                        else if (Double.Parse(s1.ToString()) < Double.Parse(s2.ToString()))
                            return -1;

                        return 0;
                    }
                    else if (IsNumeric1 & !IsNumeric2)
                        return -1;
                    else if (!IsNumeric1 & IsNumeric2)
                        return 1;
                    else
                        return String.Compare(s1.ToString(), s2.ToString());
                }
            }
            catch { }

            // Reached only when an exception was caught, and then gives 0.
            return compareResult;
        }
        #endregion
        #region Snippen ProgressBar Support

        /// <summary>
        /// For values below 100, the bar is set one step higher and then lowered onto the value.
        /// For 100 and above it ends at 100 after a dip to 99. This assumes Maximum is at least 100
        /// and the value is not negative, since every assignment must stay within the bar's range.
        /// </summary>
        public static void SetProgressBarValue(ProgressBar progressbar, int value)
        {
            if (progressbar != null)
            {
                if (value < 100)
                {
                    progressbar.Value = value + 1;
                    progressbar.Value = value;
                }
                else
                {
                    progressbar.Value = 100;
                    progressbar.Value = 99;
                    progressbar.Value = 100;
                }

                // DoEvents processes pending window messages, so the bar repaints even while the
                // caller keeps the UI thread busy; it can also run other event handlers before
                // returning.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Same as the overload below, but discards the computed percent.
        /// </summary>
        public static void ProgressBarIncrement(ProgressBar progBar, float increment, float incrementBase)
        {
            int dummy;
            ProgressBarIncrement(progBar, increment, incrementBase, out dummy);
        }
        /// <summary>
        /// Sets the bar to increment/incrementBase of its Maximum, clamped to 0..Maximum, and
        /// reports that value in percent. Example: increment 30, base 120 and Maximum 100 give 25.
        /// </summary>
        public static void ProgressBarIncrement(ProgressBar progBar, float increment, float incrementBase, out int percent)
        {
            percent = 0;
            try
            {
                int oldPercent = progBar.Value;

                // The division is done in float before the cast, so 30/120 gives 0.25 instead of 0
                // as integer division would.
                percent = (int)((increment / incrementBase) * progBar.Maximum);
                if (percent < 0) percent = 0;
                else if (percent > progBar.Maximum) percent = progBar.Maximum;
                
                //If was in the progress -> I.e. A connection fail -> was still 80% have not yet been reached 100%, a new timeout was set and then 
                //we would serve the progress bars becomes "restless". Then let the progress bar briefly ran to 100% and then back to 0
                if (oldPercent > percent)
                {
                    // Example: with the bar at 80 and a new value of 25, it shows 100, waits 100
                    // ms on the calling thread, drops to 0 and then moves to 25.
                    SetProgressBarValue(progBar, 100); //temporary ... to allow "updateTimeOutBar" usage at TotalTimeOut-Reinit
                    System.Threading.Thread.Sleep(100);
                    SetProgressBarValue(progBar, 0);
                }
                
                if (percent > progBar.Maximum)
                    SetProgressBarValue(progBar, 100);
                else
                    progBar.Value = percent;
            }
            catch { }
        }

        /// <summary>
        /// A null bar throws NullReferenceException here, unlike the two helpers above.
        /// </summary>
        public static void ProgressBarReset(ProgressBar progBar)
        {
            progBar.Value = 0;
        }

        #endregion

        /// <summary>
        /// Loads only the XML schema of filename into a new DataSet, not its data. FileMode.Open
        /// throws when the file is missing, and clearing the resolver keeps external references
        /// from being fetched.
        /// </summary>
        private void ReadSchemaFromXmlTextReader(string filename, out DataSet thisDataSet)
        {
            thisDataSet = new System.Data.DataSet();

            //Create the stream.
            FileStream myFileStream = new System.IO.FileStream(filename, System.IO.FileMode.Open);

            //Create an XmlTextReader that reads from the stream.
            XmlTextReader XMLreader = new System.Xml.XmlTextReader(myFileStream);
            XMLreader.XmlResolver = null;

            // Read the schema.
            thisDataSet.ReadXmlSchema(XMLreader);

            XMLreader.Close();
        }

        /// <summary>
        /// Writes the DataSet's data as UTF-16 XML. FileMode.Create overwrites an existing file,
        /// and a null DataSet returns before any file is created.
        /// </summary>
        private void WriteXmlToFile(string filename, System.Data.DataSet thisDataSet)
        {
            if (thisDataSet == null)
                return;

            // Create the stream.
            FileStream myFileStream = new System.IO.FileStream(filename, System.IO.FileMode.Create);

            // Create an XmlTextWriter that writes to the stream.
            XmlTextWriter XMLtextWriter = new System.Xml.XmlTextWriter(myFileStream, System.Text.Encoding.Unicode);

            thisDataSet.WriteXml(XMLtextWriter);

            XMLtextWriter.Close();
        }

        #region Configurations

        public static bool DEBUG_BLOCK_IMCOMING_MSGES = false;

        public static bool IsSingleInstance_MUCcontrol = false;
        public static bool EDL_METER_IS_ENABLED = false;
        public static System.Collections.ArrayList TempList0 = new System.Collections.ArrayList();
        public static System.Collections.ArrayList TempList1 = new System.Collections.ArrayList();
        public static string CurrentLanguageID = "DE";

        public static bool DEV_AUTH_IS_RENVOVEL = false;
        public static bool RENEW_SML_PARSER = false;

        public static Form MainForm = null;

        public static bool Device_Connected = false;

        public static bool PasswordIsPlainText = false;
        public static bool ISCurrentlyARC_Scripting = false;

        public static bool SaveMUCAccessData = false;

        public static string BroadcastFilterText = "";
        public static string LastconnectionReport_DE = "";
        public static string LastconnectionReport_EN = "";

        public static string CentralConfigPath = "";
        public static string CentralConfigSelectedIPTID = "";
        
        public static eReadSource CurrentReadSource = eReadSource.MUC;
        public static eConnectionSource CurrentConnectionSource = eConnectionSource.UNKNOWN;

        /// <summary>
        /// Stays null until it is set for a connected device. MsgComVariant reads it and falls back
        /// to StepByStep while it is null.
        /// </summary>
        public static string CurrentDeviceFirmwareVersion = null; //firmware version of the connected device

        #region IPT-Master
        public static int Timeout_All = 300;
        public static int Timeout_Factor = 1; //set to 2 to double the process waiting times (timeouts)

        #region for IPT_Master
        public static string LastConnectionVariant = "LAN"; //"LAN", "Modem", "WAN"

        public static string iptMaster_IP = "0.0.0.0";
        public static int iptMaster_Port = 26863; // Port from IPTMaster
        public static string iptMaster_Gatename = "";
        public static string iptMaster_Password = "";

        public static string iptClient_CallId = "";
        public static string iptServerId = "";
        public static string iptUser_Name = "";
        public static string iptUser_Password = "";

        public static int iptMaster_Timeout = 60;
        public static string iptMaster_ServerID = @"reserved"; //The 'reserved'-Constant
        #endregion
        #endregion

        #region for TCP-Server
        public static string tcpServerIP = "0.0.0.0"; //IP of EASY3000/MUC
        public static int tcpServerPort = 7259; // Port of the EASY3000/MUC
        public static bool tcpSSL = false;

        // For EASY3000/MUC private access
        // NOTE: Evaluating test cases, these fields are not to be NULL
        public static string tcpServerId = "";
        public static string tcpUser_Name = "";
        public static string tcpUser_Password = "";
        #endregion

        #region for Broadcast-Server
        public static string broadcastTimestamp = "----";
        #endregion

        #region for Modem
        public static string modemServerId = "";
        public static string modemUser_Name = "";
        public static string modemUser_Password = "";
        public static string modemDialingnumber = "";
        public static string modemComPort = "";
        public static int modemBaudrate = 9600;
        public static string modemInitString = "";
        public static bool modemInit = false;
        /// <summary>
        /// Byte.MaxValue, that is 255.
        /// </summary>
        public static int modemTimeout = Byte.MaxValue;
        public static int modemDatabits = 8;
        public static string modemParity = "None";
        public static string modemFlowcontrol = "Hardware"; //Handshake
        public static string modemStopbits = "1";
        public static int modemConnectDelay = 500; 
        public static int modemInitDelay = 5000;
        public static int modemFirstSmlDelay = 5000; //also ENTERs Delay
        public static int modemClosingTime = 5000; // Time to wait until react to anything else than OK, ERROR, "NO CARRIER", Uart.Input.OK ... after an AT command was send
        public static bool modemToneDialing = true;
        #endregion

        public static eDeviceTypeSelectionMode deviceTypeSelectionMode = eDeviceTypeSelectionMode.AUTO;

        #region for Offline
        public static string offlineServerId = "";
        public static string offlineUsername = "";
        public static string offlinePassword = "";
        #endregion

        public static bool clearDJsAfterConnected = false;

        #endregion

        #region Enumerations
        /// <summary>
        /// Members take sequential values from 0 in the order written, so inserting or reordering
        /// names changes the number of every later one wherever a value is stored or cast as an
        /// int.
        /// </summary>
        public enum eBehaviorOnConnectionLost
        {
            Usually,
            Progress100Percent,
            Progress0Percent,
            // names the program's screens use (012)
            BREAK,
            CloseConnection,
            ConnectionTestRequest,
            ForceTriggerTimeout,
            IMMEDIATELY,
            RESTART_HANDLING_IMMEDIATELY,
            RESUME_ON_RECONNECT,
            RETURNMSG,
            Retry,
            STOP_JOB,
            Wait_For_Reconnect,
            getNextDeviceJob,
            insertJob2Pipe,
            ret,
            retrieveAfterwards,
            waitOnDevice,
            // names the main window (FormMSCfg) uses (012)
            Waiting,
            Fail,
            Cancel,
            // names the program's screens use (012)
            SET_VALUE_ERROR,
            reconnect,
            QUEUED
        }

        /// <summary>
        /// Selects the conversion in getCURegistryKey. ToChar has no case there and always gives
        /// null.
        /// </summary>
        public enum eDataType
        {
            ToIP,
            ToBoolean,
            ToByte,
            ToSByte,
            ToChar,
            ToDateTime,
            ToDecimal,
            ToDouble,
            ToInt16,
            ToInt32,
            ToInt64,
            ToUInt16,
            ToUInt32,
            ToUInt64,
            ToSingle,
            ToString
        }

        /// <summary>
        /// EXACTLY_COUNT and SINGLE_PROFILE_LIST_RESPONSE are aliases with the value of
        /// WellknownRspCount. A switch can't give them separate cases, and ToString of that value
        /// may print any of the three names.
        /// </summary>
        public enum eExpectedRspVariant
        {
            UnknownRspCount,
            WellknownRspCount,
            // names the program's screens use (012): a known count of answers, gathered in one job
            EXACTLY_COUNT = WellknownRspCount,
            // the snapshot's profile read: its answers come in one file and are gathered in one job
            SINGLE_PROFILE_LIST_RESPONSE = WellknownRspCount
        }

        /// <summary>
        /// MUC and PLCDIST are aliases of CONFIG (3) and FIRMWARE (4), so comparing with either
        /// name gives the same result.
        /// </summary>
        public enum eUploadType
        {
            Unknown,
            DC_GPRS_PLC,
            DC_PLC_DISTRIBUTION,
            CONFIG,
            FIRMWARE,
            // names the program's screens use (012): the MUC's own firmware goes to its upload node
            // 818100020001 as the file names it (CONFIG), the PLC distribution's to 818100030001
            // (PathList.OBIS_FW_PLC_DIST_*), where the update handler moves a FIRMWARE file
            MUC = CONFIG,
            PLCDIST = FIRMWARE
        }

        /// <summary>
        /// Aliases: BOOTCODE equals Variant_StepByStep (2), STANDARD equals Variant_Cascade (1) and
        /// NONE equals Unknown (0).
        /// </summary>
        public enum eUploadVariant
        {
            Unknown,
            Variant_Cascade,
            Variant_StepByStep,
            // names the program's screens use (012): older firmware (boot code) takes the file window
            // by window, each answered before the next; newer firmware the cascade; none chosen
            BOOTCODE = Variant_StepByStep,
            NONE = Unknown,
            STANDARD = Variant_Cascade
        }
        #endregion

    }
}
