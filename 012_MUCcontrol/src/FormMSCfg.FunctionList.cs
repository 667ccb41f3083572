/*
 * Builds the catalogue of configuration functions held in ListOfFunctions: named groups
 * (FunctionCollection), each holding function items with a German and an English caption, an image
 * index and the licence levels allowed to use them. CreateStdListOfFunctions either keeps the
 * existing catalogue or clears it and refills it group by group. It keeps the catalogue when the
 * unit's ServerID equals MUC.LastDetectedServerID and CommonResources.ISCurrentlyARC_Scripting is
 * false. The rebuilt content depends on state read at call time: VersionInfo.ToolType adds or
 * omits several items, and MUC.CurrentFirmware decides whether the MeterDataDC group exists. Every
 * group name used here is distinct.
 */
#region "FormMSCfg"
using System.IO;
using System.Windows.Forms;

using CommonData;

using dntlic;

using MUC_Cfg_ResponseParser;

using MUCCfgController;

using ProcessMonitor;


namespace MUCcontrol
{
public partial class FormMSCfg : System.Windows.Forms.Form
{
    #region "TreeView: Linken Bereich mit Tasks füllen + Menüs starten"
    /// <summary>
    /// Fills ListOfFunctions with the standard groups, or returns early and leaves the previous
    /// content untouched. The method reads MUC, VersionInfo.ToolType and CommonResources but
    /// changes none of them, so it never updates ServerID or LastDetectedServerID itself.
    /// </summary>
    private void CreateStdListOfFunctions()
    {
        // The skip path needs all four checks to pass: MUC set, and both IDs non-null and
        // non-empty. If any check fails, for example MUC is null or ServerID is "", the catalogue
        // is always rebuilt.
        if (MUC != null && MUC.LastDetectedServerID != null && MUC.LastDetectedServerID.Length > 0 && MUC.ServerID != null && MUC.ServerID.Length > 0)
        {
            // Example: ServerID "A" and LastDetectedServerID "A" reach the scripting check below.
            // With "A" against "B", the code falls through and the list is rebuilt for the newly
            // detected unit.
            if (MUC.ServerID == MUC.LastDetectedServerID)
            {
                // While scripting is active, the same unit does not stop a rebuild, so every call
                // during scripting refills the catalogue.
                if (!CommonResources.ISCurrentlyARC_Scripting) 
                {
                    // Early exit for the same unit outside scripting. The groups built on an
                    // earlier call stay as they were, even if ToolType or CurrentFirmware has
                    // changed since then.
                    return;
                }
            }
        } 
        // Each rebuild starts from an empty list. This method only ever adds groups, so without
        // the clear a conditional group such as MeterDataDC could outlive a switch to older
        // firmware.
        ListOfFunctions.ClearItemList();

        // FC and FI are reused locals. Assigning a new FunctionCollection starts the next group,
        // and assigning a new FunctionItem starts the next entry, so no item instance is shared
        // between two groups.
        FunctionCollection FC = new FunctionCollection(); 

        // The collection's Name is also the key handed to AddItemList below, so it must be set
        // before registration.
        FC.Name="GSM";
        // Every item follows this pattern: a function Name, captions keyed by the language codes
        // "DE" and "EN", imageIndex 7, and licence levels Extended and Service. In this method,
        // only the METERLISTEDL items use different levels.
        FunctionItem FI =new FunctionItem();FI.Name="GSM";FI.addInfo("DE","GSM verwalten");FI.addInfo("EN","GSM management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[]{Licence.Level.Extended,Licence.Level.Service});
        FC.Add(FI);
        // Registers the finished group under its name. Items added to FC after this call are not
        // part of this step.
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        // GPRS is built like GSM: one item whose name equals the group name, with the same image
        // and licence levels.
        FC.Name="GPRS";
        FI =new FunctionItem();FI.Name="GPRS";FI.addInfo("DE","GPRS verwalten");FI.addInfo("EN","GPRS management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });
        FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        // IPT is another single-item group with the same pattern as GSM and GPRS.
        FC.Name="IPT";
        FI =new FunctionItem();FI.Name="IPT";FI.addInfo("DE","IPT verwalten");FI.addInfo("EN","IPT management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });
        FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        // The plain PLC group holds just the PLC item. PLC_DC below repeats that item and adds
        // network and topology entries.
        FC.Name = "PLC";
        FI = new FunctionItem(); FI.Name = "PLC"; FI.addInfo("DE", "PLC verwalten"); FI.addInfo("EN", "PLC management"); FI.imageIndex = 7; FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });
        FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name, FC);

        FC = new FunctionCollection();
        // An item's name does not have to match its group's name. PLC_DC starts with an item named
        // "PLC", a separate instance from the one in the PLC group.
        FC.Name = "PLC_DC";
        FI = new FunctionItem(); FI.Name = "PLC"; FI.addInfo("DE", "PLC verwalten"); FI.addInfo("EN", "PLC management"); FI.imageIndex = 7; FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });
        FC.Add(FI);
        // PLCDC and PLCTOPOLOGY appear only in this group.
        FI = new FunctionItem(); FI.Name = "PLCDC"; FI.addInfo("DE", "PLC Netzwerk verw."); FI.addInfo("EN", "PLC network mgmt"); FI.imageIndex = 7; FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });
        FC.Add(FI);
        FI = new FunctionItem(); FI.Name = "PLCTOPOLOGY"; FI.addInfo("DE", "PLC Topologie"); FI.addInfo("EN", "PLC topology"); FI.imageIndex = 7; FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });
        FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name, FC);

        FC = new FunctionCollection();
        FC.Name="Firmware";
        // FWMANAGEMENT and FWUPLOAD recur in Firmware_PLC, Firmware_GPRS and Firmware_DSL, each
        // time as a new FunctionItem with identical settings.
        FI =new FunctionItem();FI.Name="FWMANAGEMENT";FI.addInfo("DE","FW verwalten");FI.addInfo("EN","FW management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });
        FC.Add(FI);
        FI =new FunctionItem();FI.Name="FWUPLOAD";FI.addInfo("DE","FW ins Gerät laden");FI.addInfo("EN","Load FW into unit");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });
        FC.Add(FI);
        // Here FC.Add(FI) sits at the end of the same line, so this item and the next are added
        // even though no separate Add line follows.
        FI =new FunctionItem();FI.Name="FWPLCDISTUPLOAD";FI.addInfo("DE","Verteil-FW laden");FI.addInfo("EN","Load distribution-FW");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="FWPLCDISTACTIVATION";FI.addInfo("DE","Verteil-FW verwalten");FI.addInfo("EN","Manage distribution-FW");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        // FWDCPLCFW is added only for the GenericAlmelix tool type. For other tool types the
        // Firmware group holds the four items above.
        if (VersionInfo.ToolType==eToolType.GenericAlmelix) {
            FI =new FunctionItem();FI.Name="FWDCPLCFW";FI.addInfo("DE","MUC-PLC FW-Versionen");FI.addInfo("EN","MUC-PLC fw versions");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        }
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        // Firmware_PLC, Firmware_GPRS and Firmware_DSL each hold only FWMANAGEMENT and FWUPLOAD.
        // The distribution-FW items and FWDCPLCFW exist only in the Firmware group.
        FC.Name="Firmware_PLC";
        FI =new FunctionItem();FI.Name="FWMANAGEMENT";FI.addInfo("DE","FW verwalten");FI.addInfo("EN","FW management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="FWUPLOAD";FI.addInfo("DE","FW ins Gerät laden");FI.addInfo("EN","Load FW into unit");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        FC.Name="Firmware_GPRS";
        FI =new FunctionItem();FI.Name="FWMANAGEMENT";FI.addInfo("DE","FW verwalten");FI.addInfo("EN","FW management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="FWUPLOAD";FI.addInfo("DE","FW ins Gerät laden");FI.addInfo("EN","Load FW into unit");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);
        FC = new FunctionCollection();
        FC.Name="Firmware_DSL";
        FI =new FunctionItem();FI.Name="FWMANAGEMENT";FI.addInfo("DE","FW verwalten");FI.addInfo("EN","FW management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="FWUPLOAD";FI.addInfo("DE","FW ins Gerät laden");FI.addInfo("EN","Load FW into unit");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        // Interfaces_DSL and Interfaces_PLC both pair the user interface item with METERINTERFACE,
        // in that order.
        FC.Name="Interfaces_DSL";
        FI =new FunctionItem();FI.Name="INTERFACE";FI.addInfo("DE","Benutzer-IF verwalten");FI.addInfo("EN","User-IF management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="METERINTERFACE";FI.addInfo("DE","Zähler-IF verwalten");FI.addInfo("EN","Meter-IF management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        FC.Name="Interfaces_PLC";
        FI =new FunctionItem();FI.Name="INTERFACE";FI.addInfo("DE","Benutzer-IF verwalten");FI.addInfo("EN","User-IF management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="METERINTERFACE";FI.addInfo("DE","Zähler-IF verwalten");FI.addInfo("EN","Meter-IF management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        // Interfaces_DC is the smallest interface group: only the INTERFACE item, with no meter or
        // WAN entry.
        FC.Name="Interfaces_DC";
        FI =new FunctionItem();FI.Name="INTERFACE";FI.addInfo("DE","Benutzer-IF verwalten");FI.addInfo("EN","User-IF management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        // Interfaces_DC_DSL pairs INTERFACE with WANIF instead of METERINTERFACE.
        FC.Name="Interfaces_DC_DSL";
        FI =new FunctionItem();FI.Name="INTERFACE";FI.addInfo("DE","Benutzer-IF verwalten");FI.addInfo("EN","User-IF management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="WANIF";FI.addInfo("DE","WAN-IF verwalten");FI.addInfo("EN","WAN-IF management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        FC.Name="Interfaces_GPRS";
        FI =new FunctionItem();FI.Name="INTERFACE";FI.addInfo("DE","Benutzer-IF verwalten");FI.addInfo("EN","User-IF management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);
        FI =new FunctionItem();FI.Name="METERINTERFACE";FI.addInfo("DE","Zähler-IF verwalten");FI.addInfo("EN","Meter-IF management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);

        FC = new FunctionCollection();
        FC.Name="Interfaces_GPRS_DSL";
        FI =new FunctionItem();FI.Name="INTERFACE";FI.addInfo("DE","Benutzer-IF verwalten");FI.addInfo("EN","User-IF management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);
        FI =new FunctionItem();FI.Name="WANIF";FI.addInfo("DE","WAN-IF verwalten");FI.addInfo("EN","WAN-IF management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="METERINTERFACE";FI.addInfo("DE","Zähler-IF verwalten");FI.addInfo("EN","Meter-IF management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);

        FC = new FunctionCollection();
        // NTP and NTP_PLC have identical content: NTP management followed by setting UTC time.
        FC.Name="NTP";
        FI =new FunctionItem();FI.Name="NTP";FI.addInfo("DE","NTP verwalten");FI.addInfo("EN","NTP management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="UTCTIME";FI.addInfo("DE","UTC-Zeit setzen");FI.addInfo("EN","Set UTC-time");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        FC.Name="NTP_PLC";
        FI =new FunctionItem();FI.Name="NTP";FI.addInfo("DE","NTP verwalten");FI.addInfo("EN","NTP management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="UTCTIME";FI.addInfo("DE","UTC-Zeit setzen");FI.addInfo("EN","Set UTC-time");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);
        
        FC = new FunctionCollection();
        // Rights is a single-item group for RIGHTS.
        FC.Name="Rights";
        FI =new FunctionItem();FI.Name="RIGHTS";FI.addInfo("DE","Rechte verwalten");FI.addInfo("EN","Rights management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        // The three BJ_ groups each hold one item whose Name equals the group name, so the group
        // and its function share one identifier.
        FC.Name="BJ_SQI";
        FI =new FunctionItem();FI.Name="BJ_SQI";FI.addInfo("DE","IP ASCII-I3 verwalten");FI.addInfo("EN","IP ASCII-I3 mgmt.");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);
        FC = new FunctionCollection();
        FC.Name="BJ_XQI";
        FI =new FunctionItem();FI.Name="BJ_XQI";FI.addInfo("DE","IP HTTP(S)-I3 verw.");FI.addInfo("EN","IP HTTP(S)-I3 mgmt.");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);
        FC = new FunctionCollection();
        FC.Name="BJ_BSQI";
        FI =new FunctionItem();FI.Name="BJ_BSQI";FI.addInfo("DE","KNX-RF verwalten");FI.addInfo("EN","KNX-RF management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        // The plain Misc group has only MISCELLENOUS. The Misc_DC, Misc_GPRS and Misc_DSL groups
        // add WANSUPERVISOR.
        FC.Name="Misc";
        FI =new FunctionItem();FI.Name="MISCELLENOUS";FI.addInfo("DE","Sonstiges");FI.addInfo("EN","Miscellenous");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        FC.Name="Misc_DC";
        FI =new FunctionItem();FI.Name="MISCELLENOUS";FI.addInfo("DE","Sonstiges");FI.addInfo("EN","Miscellenous");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        // MUCVersionAllowed is set only on the WANSUPERVISOR items, with "2.801" in all three
        // Misc_ groups. No other item in this method carries a version value.
        FI =new FunctionItem();FI.Name="WANSUPERVISOR";FI.addInfo("DE","WAN-Überwachung");FI.addInfo("EN","WAN Supervisor");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FI.MUCVersionAllowed="2.801";FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        FC.Name="Misc_GPRS";
        FI =new FunctionItem();FI.Name="MISCELLENOUS";FI.addInfo("DE","Sonstiges");FI.addInfo("EN","Miscellenous");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="WANSUPERVISOR";FI.addInfo("DE","WAN-Überwachung");FI.addInfo("EN","WAN Supervisor");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FI.MUCVersionAllowed="2.801";FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        FC.Name="Misc_DSL";
        FI =new FunctionItem();FI.Name="MISCELLENOUS";FI.addInfo("DE","Sonstiges");FI.addInfo("EN","Miscellenous");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="WANSUPERVISOR";FI.addInfo("DE","WAN-Überwachung");FI.addInfo("EN","WAN Supervisor");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FI.MUCVersionAllowed="2.801";FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);

        // The Push_DC, Push_DSL and Push_GPRS groups get PUSHSECURITY only for GenericAlmelix. The
        // plain "Push" group below never gets it, whatever the tool type.
        FC = new FunctionCollection();
        // Push_DC holds PUSH, plus PUSHSECURITY under the tool-type condition described above.
        FC.Name="Push_DC";
        FI =new FunctionItem();FI.Name="PUSH";FI.addInfo("DE","Push verwalten");FI.addInfo("EN","Push management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        if (VersionInfo.ToolType==eToolType.GenericAlmelix) {
            FI =new FunctionItem();FI.Name="PUSHSECURITY";FI.addInfo("DE","Push verschlüsselung");FI.addInfo("EN","Push encryption");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        }
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        // The plain Devices group has METERLIST and, for GenericAlmelix only, METERTEMPLATE. It
        // has no METERLISTEDL entry, unlike Devices_DSL, Devices_GPRS and Devices_PLC.
        FC.Name="Devices";
        FI =new FunctionItem();FI.Name="METERLIST";FI.addInfo("DE","Finde Messstellen");FI.addInfo("EN","Find sensors/actors");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        if (VersionInfo.ToolType==eToolType.GenericAlmelix) {
            FI =new FunctionItem();FI.Name="METERTEMPLATE";FI.addInfo("DE","Zähler-Template");FI.addInfo("EN","Meter template");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        }
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        FC.Name="Devices_DSL";
        FI =new FunctionItem();FI.Name="METERLIST";FI.addInfo("DE","Finde Messstellen");FI.addInfo("EN","Find sensors/actors");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        // METERLISTEDL is the only kind of item here that uses the Basic and MUCCfg levels, sets
        // UsingType to ProjectForbiddenAndDialog, or sets ForceEnabled. Changing one of its copies
        // without the others makes the three Devices_ groups differ.
        FI =new FunctionItem();FI.Name="METERLISTEDL";FI.addInfo("DE","EDL Zähler einrichten");FI.addInfo("EN","EDL meter management");FI.imageIndex=7;FI.UsingType=FunctionItem.eUsingType.ProjectForbiddenAndDialog;FI.ForceEnabled=true;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Basic, Licence.Level.MUCCfg, Licence.Level.Service });FC.Add(FI);
        // METERTEMPLATE is added here only for GenericAlmelix. In the General groups it depends on
        // other tool types.
        if (VersionInfo.ToolType==eToolType.GenericAlmelix) {
            FI =new FunctionItem();FI.Name="METERTEMPLATE";FI.addInfo("DE","Zähler-Template");FI.addInfo("EN","Meter template");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        }
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        // Devices_GPRS matches Devices_DSL item for item: METERLIST, METERLISTEDL, then
        // METERTEMPLATE for GenericAlmelix.
        FC.Name="Devices_GPRS";
        FI =new FunctionItem();FI.Name="METERLIST";FI.addInfo("DE","Finde Messstellen");FI.addInfo("EN","Find sensors/actors");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="METERLISTEDL";FI.addInfo("DE","EDL Zähler einrichten");FI.addInfo("EN","EDL meter management");FI.imageIndex=7;FI.UsingType=FunctionItem.eUsingType.ProjectForbiddenAndDialog;FI.ForceEnabled=true;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Basic, Licence.Level.MUCCfg, Licence.Level.Service });FC.Add(FI);
        if (VersionInfo.ToolType==eToolType.GenericAlmelix) {
            FI =new FunctionItem();FI.Name="METERTEMPLATE";FI.addInfo("DE","Zähler-Template");FI.addInfo("EN","Meter template");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        }
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        // Devices_PLC has the same three-step layout, so with GenericAlmelix it holds three items,
        // and with any other tool type two.
        FC.Name="Devices_PLC";
        FI =new FunctionItem();FI.Name="METERLIST";FI.addInfo("DE","Finde Messstellen");FI.addInfo("EN","Find sensors/actors");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="METERLISTEDL";FI.addInfo("DE","EDL Zähler einrichten");FI.addInfo("EN","EDL meter management");FI.imageIndex=7;FI.UsingType=FunctionItem.eUsingType.ProjectForbiddenAndDialog;FI.ForceEnabled=true;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Basic, Licence.Level.MUCCfg, Licence.Level.Service });FC.Add(FI);
        if (VersionInfo.ToolType==eToolType.GenericAlmelix) {
            FI =new FunctionItem();FI.Name="METERTEMPLATE";FI.addInfo("DE","Zähler-Template");FI.addInfo("EN","Meter template");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        }
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        // Push_DSL repeats Push_DC: PUSH, followed by PUSHSECURITY for GenericAlmelix.
        FC.Name="Push_DSL";
        FI =new FunctionItem();FI.Name="PUSH";FI.addInfo("DE","Push verwalten");FI.addInfo("EN","Push management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        if (VersionInfo.ToolType==eToolType.GenericAlmelix) {
            FI =new FunctionItem();FI.Name="PUSHSECURITY";FI.addInfo("DE","Push verschlüsselung");FI.addInfo("EN","Push encryption");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        }
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        // Push_GPRS is the third group with that layout. Any change to the PUSHSECURITY condition
        // has to be made in all three Push_ groups.
        FC.Name="Push_GPRS";
        FI =new FunctionItem();FI.Name="PUSH";FI.addInfo("DE","Push verwalten");FI.addInfo("EN","Push management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        if (VersionInfo.ToolType==eToolType.GenericAlmelix) {
            FI =new FunctionItem();FI.Name="PUSHSECURITY";FI.addInfo("DE","Push verschlüsselung");FI.addInfo("EN","Push encryption");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        }
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        FC.Name="Push";
        // Only PUSH, with no condition, so this group's content does not depend on the tool type.
        FI =new FunctionItem();FI.Name="PUSH";FI.addInfo("DE","Push verwalten");FI.addInfo("EN","Push management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        // WmBus holds the single WMBUS item.
        FC.Name="WmBus";
        FI =new FunctionItem();FI.Name="WMBUS";FI.addInfo("DE","W-MBUS verwalten");FI.addInfo("EN","W-MBUS management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        // GeneralDC, in order: STATUS, STATUSRESET, LOGBOOK, LOGBOOKERASE, SNAPSHOT,
        // SUMMERWINTERTIME, SWEEPMIRROR, the tool-type item, then RESET. Example: with CMi4110 the
        // eighth item is METERTEMPLATE (9 items), with GenericAlmelix it is FILETRANSFER (9
        // items), and with any other tool type RESET follows SWEEPMIRROR directly (8 items).
        FC.Name="GeneralDC";

        FI =new FunctionItem();FI.Name="STATUS";FI.addInfo("DE","Status lesen");FI.addInfo("EN","Read status");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="STATUSRESET";FI.addInfo("DE","Statuswort reset");FI.addInfo("EN","Reset statusword");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="LOGBOOK";FI.addInfo("DE","BetriebsLog auslesen");FI.addInfo("EN","Read device-logbook");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="LOGBOOKERASE";FI.addInfo("DE","BetriebsLog löschen");FI.addInfo("EN","Erase device-logbook");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="SNAPSHOT";FI.addInfo("DE","Serv. Snapshot lesen");FI.addInfo("EN","Read serv. snapshot");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="SUMMERWINTERTIME";FI.addInfo("DE","Sommer-Winterzeit");FI.addInfo("EN","Summer/winter time");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        // SWEEPMIRROR appears only in GeneralDC. It is the one entry that makes GeneralDC differ
        // from General.
        FI =new FunctionItem();FI.Name="SWEEPMIRROR";FI.addInfo("DE","Datenspiegel berein.");FI.addInfo("EN","Clean data mirrors");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        // In the General groups, METERTEMPLATE is tied to the CMi2110 and CMi4110 tool types,
        // while FILETRANSFER is tied to GenericAlmelix. One tool type never matches both
        // conditions, so at most one of the two items is added.
        if (VersionInfo.ToolType==eToolType.CMi2110 || VersionInfo.ToolType==eToolType.CMi4110) {
            FI =new FunctionItem();FI.Name="METERTEMPLATE";FI.addInfo("DE","Zähler-Template");FI.addInfo("EN","Meter template");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        }
        if (VersionInfo.ToolType==eToolType.GenericAlmelix) {
            FI =new FunctionItem();FI.Name="FILETRANSFER";FI.addInfo("DE","Datei-Transfer");FI.addInfo("EN","File transfer");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        }
        // RESET is added after the conditional items, so it stays last in the group whatever the
        // tool type.
        FI =new FunctionItem();FI.Name="RESET";FI.addInfo("DE","MUC Neustart");FI.addInfo("EN","MUC Reboot");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);
        FC = new FunctionCollection();
        // General is GeneralDC without SWEEPMIRROR. Example: with CMi2110 it holds STATUS through
        // SUMMERWINTERTIME, METERTEMPLATE and RESET, 8 items, and with another non-Almelix tool
        // type 7.
        FC.Name="General";
        FI =new FunctionItem();FI.Name="STATUS";FI.addInfo("DE","Status lesen");FI.addInfo("EN","Read status");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="STATUSRESET";FI.addInfo("DE","Statuswort reset");FI.addInfo("EN","Reset statusword");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="LOGBOOK";FI.addInfo("DE","BetriebsLog auslesen");FI.addInfo("EN","Read device-logbook");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="LOGBOOKERASE";FI.addInfo("DE","BetriebsLog löschen");FI.addInfo("EN","Erase device-logbook");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="SNAPSHOT";FI.addInfo("DE","Serv. Snapshot lesen");FI.addInfo("EN","Read serv. snapshot");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="SUMMERWINTERTIME";FI.addInfo("DE","Sommer-Winterzeit");FI.addInfo("EN","Summer/winter time");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        if (VersionInfo.ToolType==eToolType.CMi2110 || VersionInfo.ToolType==eToolType.CMi4110) {
            FI =new FunctionItem();FI.Name="METERTEMPLATE";FI.addInfo("DE","Zähler-Template");FI.addInfo("EN","Meter template");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        }
        if (VersionInfo.ToolType==eToolType.GenericAlmelix) {
            FI =new FunctionItem();FI.Name="FILETRANSFER";FI.addInfo("DE","Datei-Transfer");FI.addInfo("EN","File transfer");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        }
        // RESET again closes the group after the tool-type items, keeping the same order as in
        // GeneralDC.
        FI =new FunctionItem();FI.Name="RESET";FI.addInfo("DE","MUC Neustart");FI.addInfo("EN","MUC Reboot");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        // EDL_PLC, EDL_GPRS and EDL_DSL each hold only SEASONRULES, with identical settings.
        FC.Name="EDL_PLC";
        FI =new FunctionItem();FI.Name="SEASONRULES";FI.addInfo("DE","Saisonregeln");FI.addInfo("EN","Seasonrules");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        FC.Name="EDL_GPRS";
        FI =new FunctionItem();FI.Name="SEASONRULES";FI.addInfo("DE","Saisonregeln");FI.addInfo("EN","Seasonrules");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        FC.Name="EDL_DSL";
        FI =new FunctionItem();FI.Name="SEASONRULES";FI.addInfo("DE","Saisonregeln");FI.addInfo("EN","Seasonrules");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        FC.Name="Installation";
        // READCOMPLETE uses "Installation" as both its German and its English caption. READTOXML
        // is the export entry.
        FI =new FunctionItem();FI.Name="READCOMPLETE";FI.addInfo("DE","Installation");FI.addInfo("EN","Installation");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="READTOXML";FI.addInfo("DE","Installation Export");FI.addInfo("EN","Installation export");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);

        FC = new FunctionCollection();
        FC.Name="MeterData";
        // MeterData holds COLLECTOR and COLLECTORWIZARD. The conditional MeterDataDC group below
        // carries only COLLECTOR.
        FI =new FunctionItem();FI.Name="COLLECTOR";FI.addInfo("DE","Sammler verwalten");FI.addInfo("EN","Collectors management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        FI =new FunctionItem();FI.Name="COLLECTORWIZARD";FI.addInfo("DE","Zähler->Sammler");FI.addInfo("EN","Meter->collector");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);

        // The MUC null check short-circuits before CurrentFirmware is read. A null MUC never
        // blocks the rebuild at the top, so this check is needed here. MeterDataDC is registered
        // only when CompareVersion returns zero or more for the current firmware against "2.500".
        // Otherwise no group by that name exists in the list at all.
        if (MUC!=null && CommonResources.CompareVersion(MUC.CurrentFirmware, "2.500")>=0)
        {
            FC = new FunctionCollection();
            FC.Name="MeterDataDC";
            FI =new FunctionItem();FI.Name="COLLECTOR";FI.addInfo("DE","Sammler verwalten");FI.addInfo("EN","Collectors management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
            ListOfFunctions.AddItemList(FC.Name,FC);
        }

        FC = new FunctionCollection();
        // LAN_DSL is the last group registered. It holds one item, DSL, with the standard image
        // and licence levels.
        FC.Name="LAN_DSL";
        FI =new FunctionItem();FI.Name="DSL";FI.addInfo("DE","DSL verwalten");FI.addInfo("EN","DSL management");FI.imageIndex=7;FI.AddLicenseLevels(new dntlic.Licence.Level[] { Licence.Level.Extended, Licence.Level.Service });FC.Add(FI);
        ListOfFunctions.AddItemList(FC.Name,FC);
    }

    #endregion
}
}
#endregion
