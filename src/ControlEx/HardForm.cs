using System;
using System.Windows.Forms;
using Zenbenia.ControlEx.ComHandler;
using Zenbenia.Device;
using Zenbenia.Skins;

namespace Zenbenia.ControlEx
{
    /// <summary>
    /// Base of every screen: draws with the skin in use (RefreshForm at load and whenever the
    /// skin changes) and reaches the handheld's devices (POS_* and the Event_* callbacks).
    /// </summary>
    public class HardForm : Form
    {
        private Timer powerTimer;
        private bool polling;
        // The last state seen by the power watch; -1 until the first poll.
        private int lastBattery = -1;
        private int lastLevel = -1;
        private int lastAC = -1;
        private int lastSignal = -1;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SkinOption.Instance.RefreshUI += new RefreshUIHandler(ApplySkin);
            ApplySkin(SkinOption.Instance.SkinDefault);
        }

        /// <summary>
        /// Enabled again when a modal box over it closes: with no window manager nothing gives
        /// the focus back, so the control that had it takes it again (else keys go nowhere).
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (Enabled && ActiveControl != null)
                ActiveControl.Focus();
        }

        protected override void OnClosed(EventArgs e)
        {
            SkinOption.Instance.RefreshUI -= new RefreshUIHandler(ApplySkin);
            POS_StopWatchPower();
            base.OnClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                SkinOption.Instance.RefreshUI -= new RefreshUIHandler(ApplySkin);
                POS_StopWatchPower();
            }
            base.Dispose(disposing);
        }

        private void ApplySkin(Skin skin)
        {
            RefreshChrome(skin);
            RefreshForm(skin);
        }

        /// <summary>Redraws the bars of the base screens with the skin.</summary>
        internal virtual void RefreshChrome(Skin skin)
        {
        }

        protected virtual void RefreshForm(Skin skin) { }

        /// <summary>A key message the screen previews (KeyPreview), handed on by a grid.</summary>
        internal bool PreviewKey(ref Message m)
        {
            return ProcessKeyPreview(ref m);
        }

        /// <summary>The device's trigger button comes in as the scan key F20 (0x83).</summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            Trigger(ref m);
            return base.ProcessKeyPreview(ref m);
        }

        protected override bool ProcessKeyMessage(ref Message m)
        {
            Trigger(ref m);
            return base.ProcessKeyMessage(ref m);
        }

        private static void Trigger(ref Message m)
        {
            if ((m.Msg == 0x100 || m.Msg == 0x101) && m.WParam.ToInt32() == DeviceStandIn.TriggerKeyValue)
                m.WParam = new IntPtr((int)Keys.F20);
        }

        #region 电源和信号

        /// <summary>
        /// Polls battery, charger and GPRS signal each second, raising the Event_* callbacks on
        /// this screen's thread when they change.
        /// </summary>
        protected void POS_StartWatchPower()
        {
            if (powerTimer != null)
                return;
            lastBattery = lastLevel = lastAC = lastSignal = -1;
            powerTimer = new Timer();
            powerTimer.Interval = 1000;
            powerTimer.Tick += new EventHandler(PowerTimer_Tick);
            powerTimer.Start();
        }

        protected void POS_StopWatchPower()
        {
            if (powerTimer == null)
                return;
            powerTimer.Stop();
            powerTimer.Dispose();
            powerTimer = null;
        }

        protected BatValueEnum POS_BatValue
        {
            get { return BatValue(DeviceStandIn.BatteryPercent); }
        }

        protected bool POS_GPRSConnected
        {
            get { return DeviceStandIn.SignalLevel > 0; }
        }

        private void PowerTimer_Tick(object sender, EventArgs e)
        {
            // A callback may show a dialog, during which the timer goes on ticking.
            if (polling)
                return;
            polling = true;
            try
            {
                int battery = DeviceStandIn.BatteryPercent;
                int ac = DeviceStandIn.OnAC ? 1 : 0;
                int signal = DeviceStandIn.SignalLevel;
                // On the charger the level is the charging step 1 to 4, off it the BatValueEnum.
                int level = ac == 1 ? Math.Min(4, battery / 25 + 1) : (int)BatValue(battery);
                bool changed = level != lastLevel || ac != lastAC;
                bool completed = ac == 1 && battery >= 100 && lastBattery >= 0 && lastBattery < 100 && lastAC == 1;
                int wasSignal = lastSignal;
                lastBattery = battery;
                lastLevel = level;
                lastAC = ac;
                lastSignal = signal;

                if (completed)
                    Event_BatteryCompleted();
                else if (changed && ac == 1)
                    Event_BatteryAC(level);
                else if (changed)
                    Event_BatteryChanged((BatValueEnum)level);

                if (signal != wasSignal)
                {
                    if (signal > 0)
                        Event_GprsConnected();
                    else
                        Event_GprsDisConnected();
                }
            }
            finally
            {
                polling = false;
            }
        }

        private static BatValueEnum BatValue(int percent)
        {
            if (percent >= 90) return BatValueEnum.Level6;
            if (percent >= 70) return BatValueEnum.Level5;
            if (percent >= 50) return BatValueEnum.Level4;
            if (percent >= 30) return BatValueEnum.Level3;
            if (percent >= 10) return BatValueEnum.Level2;
            return BatValueEnum.Level1;
        }

        protected virtual void Event_GprsConnected() { }
        protected virtual void Event_GprsDisConnected() { }
        protected virtual void Event_BatteryChanged(BatValueEnum value) { }
        protected virtual void Event_BatteryCompleted() { }
        protected virtual void Event_BatteryAC(int level) { }

        /// <summary>Closes the GPRS link without waiting for it.</summary>
        protected void POS_AsyncCloseGprs()
        {
            GprsUtility.Instance.Destory();
        }

        #endregion

        #region 扫描

        protected void POS_ScanPowerOn()
        {
            DeviceStandIn.ScannerOn = true;
        }

        protected void POS_ScanPowerOff()
        {
            DeviceStandIn.ScannerOn = false;
        }

        /// <summary>The barcode read by one trigger press; empty when nothing was read.</summary>
        protected string POS_ScanBarcode()
        {
            return DeviceStandIn.Scan();
        }

        #endregion
    }
}
