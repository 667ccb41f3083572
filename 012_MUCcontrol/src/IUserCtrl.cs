/*
 * Contract that a wizard page control exposes, so that wizards and outside callers can align
 * template symbols, pause, read the selected devices, the source path and the page id, push device
 * and page status, and check write responses.
 */
using System.Windows.Forms;
using System.Collections.Generic;

using CommonData;
using ProcessMonitor;
using MUC_Cfg_ResponseParser;

namespace MUCcontrol
{
    public interface IUserCtrl
    {
        void SymbolsAlignment(List<CtrlState.eTemplateTags> TemplateTagList);
        
        void doPause();

        DeviceList GetSelectedDevices();
        
        // methods for external applications (MUC WIZARDS)
        string GetSourceDirPath();
        string GetPageID();
        
        void SetCurrentDevStatus(Device dev, Device.eStatus currentStatus);
        void onUCtrlPageToWizard(Msg msg);
        
        void SetStatus(UCtrlPage.eState status);

        bool CheckWriteResponse(ResponseParser ParserObj);
        string FormatToTime(string str);
        
    }
}
