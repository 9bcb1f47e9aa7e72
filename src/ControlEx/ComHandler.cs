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

        /// <summary>Closes the GPRS link; the stand-in's signal needs no closing.</summary>
        public void Destory()
        {
        }
    }

    public static class PosModule
    {
        /// <summary>Nothing to open: the stand-in's scanner is powered on by each screen.</summary>
        public static void HardWareInit()
        {
        }

        public static void HardWareDeInit()
        {
            DeviceStandIn.ScannerOn = false;
        }
    }

    /// <summary>The printer port; the handheld stand-in has none, so there is nothing to open or free.</summary>
    public static class PrintModule
    {
        public static void PrinterComInit()
        {
        }

        public static void PrinterComFree()
        {
        }
    }
}
