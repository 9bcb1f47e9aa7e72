using System;
using Zenbenia.ControlEx.Configure;

namespace Zenbenia.Business
{
    public static class Utility
    {
        /// <summary>
        /// The scanned text less the number of trailing characters set as DelayDay
        /// (扫描条码截取的位数): 20090731 with 2 gives 200907.
        /// </summary>
        public static string GetScanString(string scanData)
        {
            if (string.IsNullOrEmpty(scanData))
                return string.Empty;
            string code = scanData.Trim();
            string delay = Zenbenia.ControlEx.Configure.Configure.Instance.GetParams<ConfigureParam>().DelayDay;
            int cut;
            if (string.IsNullOrEmpty(delay) || !int.TryParse(delay, out cut) || cut <= 0)
                return code;
            return cut >= code.Length ? string.Empty : code.Substring(0, code.Length - cut);
        }

        /// <summary>Whether text is made of letters a-z, A-Z and digits only (and is not empty).</summary>
        public static bool azAZ09(string text)
        {
            if (string.IsNullOrEmpty(text))
                return false;
            foreach (char c in text)
            {
                if (!((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9')))
                    return false;
            }
            return true;
        }
    }
}
