using System;
using System.Data;
using Zenbenia.DAL;

namespace Zenbenia.Business
{
    public static class Login
    {
        public static string UserID { get; set; }
        public static string UserName { get; set; }
        public static bool IsOnline { get; set; }

        /// <summary>
        /// Asks the server whether the password is right; on success keeps the user's id and name.
        /// </summary>
        public static bool OnlineValidUser(string userId, string password, ref string userName)
        {
            DataSet ds = new spWebService().CallDataSet("ValidUser", "userId", userId, "password", password);
            DataRow[] rows = spWebService.Rows(ds, "User");
            if (rows.Length == 0)
                return false;
            UserID = spWebService.Field(rows[0], "user_id");
            UserName = spWebService.Field(rows[0], "user_name");
            userName = UserName;
            return true;
        }

        /// <summary>True once every base-data table has been downloaded.</summary>
        public static bool IsInit()
        {
            int count = 0;
            foreach (string[] table in Download.Tables)
                count += Convert.ToInt32(DalFactory.SqlCeDAL().ExecuteScalar("select count(*) from tc_tableversion where table_name = @p0", table[0]));
            return count == Download.Tables.Length;
        }
    }
}
