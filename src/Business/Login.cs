using System;

namespace Zenbenia.Business
{
    public static class Login
    {
        public static string UserID { get; set; }
        public static string UserName { get; set; }
        public static bool IsOnline { get; set; }
        public static bool OnlineValidUser(string userId, string password, ref string userName) { throw new NotImplementedException(); }
        public static bool IsInit() { throw new NotImplementedException(); }
    }
}
