using System;

namespace Zenbenia.ControlEx.Configure
{
    public class ConfigureParam
    {
        public string RecentlyLoginedUserID { get; set; }
        public string ShopName { get; set; }
        public string ShopID { get; set; }
        public bool IsLoginCheckUpdate { get; set; }
        public string WebURL { get; set; }
        public string DelayDay { get; set; }
        public string DefaultSkin { get; set; }
    }

    public class Configure
    {
        public static Configure Instance { get { throw new NotImplementedException(); } }
        public static void Initialize(ConfigureParam param) { throw new NotImplementedException(); }
        public T GetParams<T>() { throw new NotImplementedException(); }
        public bool SaveConfig() { throw new NotImplementedException(); }
    }
}
