// Part of the head-office server stand-in: the program update on offer (the folder offer/ beside
// the server: version.txt and the program's files) and each terminal's settings.
using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;

namespace PosServer
{
    public partial class PosMethods
    {
        private static string OfferFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "offer"); }
        }

        /// <summary>The version on offer, as written in offer/version.txt.</summary>
        public string GetUpdateVersion(NameValueCollection form)
        {
            return File.ReadAllText(Path.Combine(OfferFolder, "version.txt")).Trim();
        }

        /// <summary>The files on offer (FileName), every file in offer/ but version.txt.</summary>
        public string GetUpdateFiles(NameValueCollection form)
        {
            DataTable table = new DataTable("UpdateFile");
            table.Columns.Add("FileName", typeof(string));
            foreach (string file in Directory.GetFiles(OfferFolder))
            {
                string name = Path.GetFileName(file);
                if (name != "version.txt")
                    table.Rows.Add(name);
            }
            return Xml(table);
        }

        /// <summary>One offered file's content in base64; form: fileName.</summary>
        public string GetUpdateFile(NameValueCollection form)
        {
            return Convert.ToBase64String(File.ReadAllBytes(Path.Combine(OfferFolder, Path.GetFileName(form["fileName"]))));
        }

        /// <summary>The settings of the terminal named terminalId, or those of '*' when it is not listed.</summary>
        public string GetTerminalConfig(NameValueCollection form)
        {
            return Xml(db.Query("TerminalConfig",
                "SELECT t.shop_id AS ShopID, s.store_name AS ShopName, CASE t.is_login_check_update WHEN 1 THEN 'true' ELSE 'false' END AS IsLoginCheckUpdate " +
                "FROM terminals t LEFT JOIN stores s ON s.store_id = t.shop_id " +
                "WHERE t.terminal_id = @p0 OR t.terminal_id = '*' ORDER BY t.terminal_id = '*' LIMIT 1", form["terminalId"]));
        }
    }
}
