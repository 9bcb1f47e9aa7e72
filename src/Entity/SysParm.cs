using System;

namespace Zenbenia.Entity
{
    public static class SysParm
    {
        public static bool IsMerge { get; set; }
        public static string SysVersion { get; set; }
        /// <summary>The tc_sysparm id of the system version.</summary>
        public static string SysVersionID { get { return "SysVersion"; } }
        /// <summary>A system version containing this text turns merge on.</summary>
        public static string SysMergeVersion { get { return "MERGE"; } }
    }
}
