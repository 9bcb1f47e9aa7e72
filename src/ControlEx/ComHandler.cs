using System;
using Zenbenia.Device;

namespace Zenbenia.ControlEx.ComHandler
{
    /// <summary>GPRS signal levels; None when there is no link.</summary>
    public enum GprsSignal { Level1, Level2, Level3, Level4, Level5, None }

    /// <summary>Battery levels, Level1 nearly empty to Level6 full.</summary>
    public enum BatValueEnum { Level1, Level2, Level3, Level4, Level5, Level6 }

    /// <summary>
    /// The GPRS modem, read from the device stand-in.
    /// </summary>
    public class GprsUtility
    {
        private static GprsUtility _instance;

        public static GprsUtility Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new GprsUtility();
                return _instance;
            }
        }

        public GprsSignal Signal
        {
            get
            {
                int level = DeviceStandIn.SignalLevel;
                return level == 0 ? GprsSignal.None : (GprsSignal)(level - 1);
            }
        }

        /// <summary>Closes the GPRS link.</summary>
        public void Destory()
        {
            DeviceStandIn.GprsOpen = false;
        }
    }

    public static class PosModule
    {
        public static void HardWareInit()
        {
            DeviceStandIn.HardwareOpen = true;
        }

        public static void HardWareDeInit()
        {
            DeviceStandIn.HardwareOpen = false;
            DeviceStandIn.ScannerOn = false;
        }
    }

    public static class PrintModule
    {
        public static void PrinterComInit()
        {
            DeviceStandIn.PrinterOpen = true;
        }

        public static void PrinterComFree()
        {
            DeviceStandIn.PrinterOpen = false;
        }
    }
}
