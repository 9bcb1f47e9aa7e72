using System;

namespace Zenbenia.ControlEx.ComHandler
{
    public enum GprsSignal { Level1, Level2, Level3, Level4, Level5 }

    public enum BatValueEnum { Level1, Level2, Level3, Level4, Level5, Level6 }

    public class GprsUtility
    {
        public static GprsUtility Instance { get { throw new NotImplementedException(); } }
        public GprsSignal Signal { get { throw new NotImplementedException(); } }
        public void Destory() { throw new NotImplementedException(); }
    }

    public static class PosModule
    {
        public static void HardWareInit() { throw new NotImplementedException(); }
        public static void HardWareDeInit() { throw new NotImplementedException(); }
    }

    public static class PrintModule
    {
        public static void PrinterComInit() { throw new NotImplementedException(); }
        public static void PrinterComFree() { throw new NotImplementedException(); }
    }
}
