/*
 * Abstract base for the states of a template-parameterization state machine: each subclass
 * implements Process, and a CtrlStateContext hands it messages after filling in its context,
 * MUC_ref and watchdog fields. Each constructor subscribes to the global language switch, which
 * writes the static CurrentLanguageID shared by every state; the message-box helpers pick English
 * or German text from it. addStatusToFile records a device's progress in a semicolon-separated
 * file, first appending a row for the device if it has none and then overwriting the status field
 * of that row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonData;
using System.Windows.Forms;
using MUCcontrol.Template;
using MUC_Cfg_ResponseParser;

namespace MUCcontrol
{
    public abstract class CtrlState
    {
        public enum eResponseState
        {
            READING,
            READING2,
            READING3,
            READING4,
            WRITING,
            UNKOWN
        }
        /// <summary>
        /// Five tags, numbered from 0, named like the context's five Allowed_ flags.
        /// </summary>
        public enum eTemplateTags
        {
            Activation = 0,
            Rights,
            Mirror,
            Push,
            SwitchingPrg
        }

        /// <summary>
        /// Static, so one value serves every state; the constructor's language-switch handler
        /// overwrites it, and any ID other than DE falls through to the English texts.
        /// </summary>
        public static String CurrentLanguageID = "DE";
        #region PROPERTIES CLASS
        /// <summary>
        /// Page control the state reports to; it may be null, which the constructor and
        /// onUCtrlPageToWizard check.
        /// </summary>
        public IUserCtrl TW_REF;
        public String pageID;
        public MUC_Device MUC_ref;
        /// <summary>
        /// Set by CtrlStateContext.Process before every call to Process, so subclasses can rely on
        /// it there but not in their constructors.
        /// </summary>
        public CtrlStateContext context;
        public ResponseParser ParserObj;
        public TID_List RequestTID_ref = null;
        public bool timeoutOccored = false;
        public Watchdog watchdog;
        public abstract bool Process(Msg msg);
        /// <summary>
        /// Returns the runtime class name, so each subclass reports its own name, e.g.
        /// CtrlStateIdle; the context writes it to the console on each state change.
        /// </summary>
        public String ID()
        {
            return GetType().Name;
        }
        public bool isValid = true;

        public int SML_File_Delay = 1000;

        public eResponseState State = eResponseState.UNKOWN;
        #endregion
        #region CTOR
        /// <summary>
        /// pageID is read once here, so a later page change in the control is not reflected. Every
        /// instance adds its own handler to the static language delegate.
        /// </summary>
        public CtrlState(IUserCtrl TW_REF)
        {
            this.TW_REF = TW_REF;
            if (TW_REF != null)
                pageID = TW_REF.GetPageID();
            Languages.onSwitchGlobalLanguageDelegate += new Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
        }
        #region CALLBACKS
        void switchToLanguage(string lanId)
        {
            CurrentLanguageID = lanId;
        }
        #endregion
        #endregion

        /// <summary>
        /// Forwards the message to the page control; with no control it is dropped silently.
        /// </summary>
        public void onUCtrlPageToWizard(Msg msg)
        {
            if (TW_REF != null)
                TW_REF.onUCtrlPageToWizard(msg);
        }
		
        /// <summary>
        /// Works in two phases that share dev.SourceFileLineNumber: a negative value means the
        /// device has no row yet, so one is built and appended and the value becomes the row to
        /// edit; the second phase then reads that row and writes statusText into field
        /// dev.SourceFileStatusNumber. Exceptions in either phase are discarded, and the second
        /// phase runs even if the first failed.
        /// </summary>
        public bool addStatusToFile(Device dev, String statusText, String path)
        {
			bool retVal = false;
			
            try
            {
                List<Template.FileHandler.ColumHeaderControllItem> colHeaders = Template.FileHandler.Access.ColumHeaderControllItemList;
                if (dev.SourceFileLineNumber < 0)
                {
                    String line = "";
                    int i = 0;
                    // Fields follow the configured column order; e.g. headers Server_ID, Comment,
                    // Status give ServerId;;statusText.
                    foreach (Template.FileHandler.ColumHeaderControllItem ch in colHeaders)
                    {
                        switch (ch.CSVHeaderName)
                        {
                            case "Server_ID":
                                // A separator goes before each field except the first column, even
                                // when that column is one not filled in here; such columns get
                                // an empty field.
                                if (i > 0)
                                    line += ";";
                                line += dev.ServerId;
                                break;
                            case "User_Name":
                                if (i > 0)
                                    line += ";";
                                line += (dev.Username == null || dev.Username.Length == 0) ? "" : dev.Username;
                                break;
                            case "User_Password":
                                if (i > 0)
                                    line += ";";
                                line += (dev.Password == null || dev.Password.Length == 0) ? "" : dev.Password;
                                break;
                            case "AES_Key":
                                if (i > 0)
                                    line += ";";
                                line += (dev.AES_KEY == null || dev.AES_KEY.Length == 0) ? "" : dev.AES_KEY;
                                break;
                            case "Meter_Type":
                                if (i > 0)
                                    line += ";";
                                // Any MeterType value not listed adds no text, leaving the field
                                // empty.
                                switch (dev.MeterType)
                                {
                                    case Device.eMeterType.Electric:
                                        line += "Electric";
                                        break;
                                    case Device.eMeterType.Gas:
                                        line += "Gas";
                                        break;
                                    case Device.eMeterType.Water:
                                        line += "Water";
                                        break;
                                    case Device.eMeterType.HotWater:
                                        line += "HotWater";
                                        break;
                                    case Device.eMeterType.HeatMeter:
                                        line += "HeatMeter";
                                        break;
                                    case Device.eMeterType.Default:
                                        line += "Default";
                                        break;
                                }
                                break;
                            case "Push_Target":
                                if (i > 0)
                                    line += ";";
                                line += dev.PushTarget == null || dev.PushTarget.Length == 0 ? "" : dev.PushTarget;
                                break;
                            case "Status":
                                if (i > 0)
                                    line += ";";
                                line += statusText;
                                break;
                            default:
                                if (i > 0)
                                    line += ";";
                                break;
                        }
                        i++;
                    }
					
				    CommonData.FileEditor.AppendLine(path, line);
                    // The device's row becomes the file's line count after the append, which the
                    // second phase passes to ReadLine as the row to rewrite.
                    dev.SourceFileLineNumber = File.ReadLines(path).Count();
                }
            }
            catch { }
			
            int row = dev.SourceFileLineNumber;
            try
            {
                String lineString = CommonData.FileEditor.ReadLine(path, row);
                // An empty or missing row leaves the file unchanged.
                if (lineString != null && lineString.Length > 0)
                {
                    String[] parts = Parser.CSV.getCSVParts(lineString);
                    String line = "";
                    /*if we have less fields than the status is in we insert it there*/
                    if (parts != null && parts.Length <= dev.SourceFileStatusNumber)
                    {
                        foreach (String s in parts)
                            line += s + ";";
                        line += statusText;
                        CommonData.FileEditor.WriteLine(path, row, line, true);
                    }
                    else if (dev.SourceFileStatusNumber >= 0)
                    {
                        parts[dev.SourceFileStatusNumber] = statusText;
                        int i = 0;
                        foreach (String s in parts)
                        {
                            if (i > 0)
                                line += ";";
                            line += s;
                            i++;
                        }
                        CommonData.FileEditor.WriteLine(path, row, line, true);
                    }
                }
            }
            catch { }
			
			return retVal;
        }
		
		/// <summary>
		/// Passing a new TopMost form as owner keeps the box above other windows; EN and any
		/// unknown ID share the English text.
		/// </summary>
		public void showCanNotOpenAccessFileMsg()
        {
			switch (CurrentLanguageID)
            {
            case "EN":
            default:
                MessageBox.Show(new Form {TopMost = true}, "Error:\r\n\r\nCan not open access file.", VersionInfo.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                break;
            case "DE":
                MessageBox.Show(new Form {TopMost = true}, "Fehler:\r\n\r\nDie Zugangsdatei konnte nicht geöffnet werden.", VersionInfo.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                break;
            }
        }
        public void showCanNotOpenTemplateFileMsg()
        {
            switch (CurrentLanguageID)
            {
            case "EN":
            default:
                MessageBox.Show(new Form {TopMost = true}, "Error:\r\n\r\nCan not open template file.", VersionInfo.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                break;
            case "DE":
                MessageBox.Show(new Form {TopMost = true}, "Fehler:\r\n\r\nDie Template-Datei konnte nicht geöffnet werden.", VersionInfo.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                break;
            }
        }
        public void showFinishedMsg()
        {
            switch (CurrentLanguageID)
            {
                case "EN":
                default:
                    MessageBox.Show(new Form {TopMost = true}, "Finished:\r\n\r\nThe template parameterization is finished.", VersionInfo.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                case "DE":
                    MessageBox.Show(new Form {TopMost = true}, "Fertig:\r\n\r\nDie Template Parametrierung ist beendet.", VersionInfo.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
            }
        }
        /// <summary>
        /// The exception text, when present, follows the fixed text after a blank line; null or
        /// empty adds nothing.
        /// </summary>
        public void showUnknownErrorMsg(string exceptionMsg)
        {
            String ExceptionMsg = "";
            if (exceptionMsg != null && exceptionMsg.Length > 0)
            {
                ExceptionMsg += "\r\n\r\n";
                ExceptionMsg += exceptionMsg;
            }
            switch (CurrentLanguageID)
            {
                case "EN":
                default:
                    MessageBox.Show(new Form {TopMost = true}, "Error:\r\n\r\nAn unexpected error has occurred." + ExceptionMsg, VersionInfo.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    break;
                case "DE":
                    MessageBox.Show(new Form {TopMost = true}, "Fehler:\r\n\r\nEin unerwarteter Fehler ist aufgetreten." + ExceptionMsg, VersionInfo.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    break;
            }
        }
    }
}
