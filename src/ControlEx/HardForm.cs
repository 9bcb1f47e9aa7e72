using System;
using System.Windows.Forms;
using Zenbenia.ControlEx.ComHandler;
using Zenbenia.Skins;

namespace Zenbenia.ControlEx
{
    public class HardForm : Form
    {
        protected virtual void RefreshForm(Skin skin) { }
        protected void POS_StartWatchPower() { throw new NotImplementedException(); }
        protected void POS_StopWatchPower() { throw new NotImplementedException(); }
        protected BatValueEnum POS_BatValue { get { throw new NotImplementedException(); } }
        protected bool POS_GPRSConnected { get { throw new NotImplementedException(); } }
        protected void POS_ScanPowerOn() { throw new NotImplementedException(); }
        protected void POS_ScanPowerOff() { throw new NotImplementedException(); }
        protected string POS_ScanBarcode() { throw new NotImplementedException(); }
        protected void POS_AsyncCloseGprs() { throw new NotImplementedException(); }
        protected virtual void Event_GprsConnected() { }
        protected virtual void Event_GprsDisConnected() { }
        protected virtual void Event_BatteryChanged(BatValueEnum value) { }
        protected virtual void Event_BatteryCompleted() { }
        protected virtual void Event_BatteryAC(int level) { }
    }
}
