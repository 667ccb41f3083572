using System;
using System.IO;
using System.Xml;

namespace CommonData
{
    /// <summary>
    /// The program's settings (language, single instance, IPT master, device address, modem port,
    /// file upload window and timeout): readConfig takes them from the settings file in
    /// CommonResources.CONFIGURATION_PATH into CommonResources at start, saveConfig writes them
    /// back after the Settings dialog or a page changed one. No file (or a broken one) keeps
    /// CommonResources' defaults.
    /// </summary>
    public static class Configuration
    {
        /// <summary>
        /// Set while the automatic remote control (ARC) runs the program: its settings then neither
        /// come from nor go to the file.
        /// </summary>
        public static bool DoNotReadConfig = false;
        public static bool DoNotSaveConfig = false;

        public static string FilePath
        {
            get { return Path.Combine(CommonResources.CONFIGURATION_PATH, "MUCcontrol.config.xml"); }
        }

        public static void readConfig()
        {
            try
            {
                if (DoNotReadConfig || !File.Exists(FilePath)) return;
                XmlDocument doc = new XmlDocument();
                doc.Load(FilePath);
                foreach (XmlNode n in doc.DocumentElement.ChildNodes)
                {
                    string v = n.InnerText;
                    switch (n.Name)
                    {
                        case "Language": CommonResources.CurrentLanguageID = v; break;
                        case "SingleInstance": CommonResources.IsSingleInstance_MUCcontrol = bool.Parse(v); break;
                        case "IptMasterIP": CommonResources.iptMaster_IP = v; break;
                        case "IptMasterPort": CommonResources.iptMaster_Port = int.Parse(v); break;
                        case "IptMasterGatename": CommonResources.iptMaster_Gatename = v; break;
                        case "TcpServerIP": CommonResources.tcpServerIP = v; break;
                        case "TcpServerPort": CommonResources.tcpServerPort = int.Parse(v); break;
                        case "ModemComPort": CommonResources.modemComPort = v; break;
                        case "FileUploadWindowSize": CommonResources.fileUpload_windowSize = int.Parse(v); break;
                        case "FileUploadTimeout": CommonResources.fileUpload_timeout = int.Parse(v); break;
                    }
                }
            }
            catch
            {
            }
        }

        public static void saveConfig()
        {
            if (DoNotSaveConfig) return;
            Directory.CreateDirectory(CommonResources.CONFIGURATION_PATH);
            using (XmlTextWriter w = new XmlTextWriter(FilePath, System.Text.Encoding.UTF8))
            {
                w.Formatting = Formatting.Indented;
                w.WriteStartElement("MUCcontrolConfiguration");
                w.WriteElementString("Language", CommonResources.CurrentLanguageID);
                w.WriteElementString("SingleInstance", CommonResources.IsSingleInstance_MUCcontrol.ToString());
                w.WriteElementString("IptMasterIP", CommonResources.iptMaster_IP);
                w.WriteElementString("IptMasterPort", CommonResources.iptMaster_Port.ToString());
                w.WriteElementString("IptMasterGatename", CommonResources.iptMaster_Gatename);
                w.WriteElementString("TcpServerIP", CommonResources.tcpServerIP);
                w.WriteElementString("TcpServerPort", CommonResources.tcpServerPort.ToString());
                w.WriteElementString("ModemComPort", CommonResources.modemComPort);
                w.WriteElementString("FileUploadWindowSize", CommonResources.fileUpload_windowSize.ToString());
                w.WriteElementString("FileUploadTimeout", CommonResources.fileUpload_timeout.ToString());
                w.WriteEndElement();
            }
        }
    }
}
