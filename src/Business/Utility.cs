using System;

namespace Zenbenia.Business
{
    public static class Utility
    {
        public static string GetScanString(string scanData) { throw new NotImplementedException(); }
        public static bool azAZ09(string text) { throw new NotImplementedException(); }
    }
}
