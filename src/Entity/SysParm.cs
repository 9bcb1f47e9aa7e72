using System;

namespace Zenbenia.Entity
{
    public static class SysParm
    {
        public static bool IsMerge { get; set; }
        public static string SysVersion { get; set; }
        public static string SysVersionID { get { throw new NotImplementedException(); } }
        public static string SysMergeVersion { get { throw new NotImplementedException(); } }
    }
}
