using System;
using System.Data;
using System.Text;
using Zenbenia.DAL;

namespace Zenbenia.Business
{
    /// <summary>
    /// Downloads the base data into the local database and keeps each table's server version.
    /// </summary>
    public class Download
    {
        // Local table, server method, then the columns (named alike on both sides)
        internal static readonly string[][] Tables = new string[][]
        {
            new string[] { "sys_user", "GetUsers", "user_id", "user_name" },
            new string[] { "TDefAttribDef", "GetAttribs", "attrib_id", "attrib_type", "attrib_name" },
            new string[] { "tc_sku", "GetSkus", "sku", "barcode", "style_no", "pname", "color_id", "size_id" },
            new string[] { "tc_sysparm", "GetSysParms", "parm_id", "parm_value" }
        };

        public void DownloadDetail()
        {
            spWebService web = new spWebService();
            // Versions first: a change made during the download then shows as waiting next time
            DataSet versions = web.CallDataSet("GetTableVersions");
            DataRow[][] data = new DataRow[Tables.Length][];
            for (int t = 0; t < Tables.Length; t++)
                data[t] = spWebService.Rows(web.CallDataSet(Tables[t][1]), Tables[t][0]);

            // One connection and transaction for all tables: fast, and a failed download keeps the old data
            IDALayer dal = DalFactory.SqlCeNewDAL();
            try
            {
                dal.ExecuteNonQuery("begin", false);
                for (int t = 0; t < Tables.Length; t++)
                {
                    string[] table = Tables[t];
                    StringBuilder columns = new StringBuilder();
                    StringBuilder values = new StringBuilder();
                    for (int i = 2; i < table.Length; i++)
                    {
                        if (i > 2)
                        {
                            columns.Append(", ");
                            values.Append(", ");
                        }
                        columns.Append(table[i]);
                        values.Append("@p").Append(i - 2);
                    }
                    string insert = "insert into " + table[0] + " (" + columns + ") values (" + values + ")";
                    dal.Execute("delete from " + table[0]);
                    foreach (DataRow row in data[t])
                    {
                        object[] args = new object[table.Length - 2];
                        for (int i = 2; i < table.Length; i++)
                            args[i - 2] = spWebService.Field(row, table[i]);
                        dal.Execute(insert, args);
                    }
                    dal.Execute("delete from tc_tableversion where table_name = @p0", table[0]);
                    dal.Execute("insert into tc_tableversion (table_name, version) values (@p0, @p1)", table[0], ServerVersion(versions, table[0]));
                }
                dal.ExecuteNonQuery("commit", true);
            }
            finally
            {
                dal.CloseConnection();
            }
        }

        /// <summary>The first download of all base data (arg is not used: every caller passes false).</summary>
        public void InitializeData(bool arg)
        {
            DownloadDetail();
        }

        /// <summary>False when the server holds a newer version of the table than the device.</summary>
        public bool CheckWaitingUpdate(string tableName)
        {
            int server = ServerVersion(new spWebService().CallDataSet("GetTableVersions"), tableName);
            object local = DalFactory.SqlCeDAL().ExecuteScalar("select version from tc_tableversion where table_name = @p0", tableName);
            return server <= (local == null || local == DBNull.Value ? 0 : Convert.ToInt32(local));
        }

        private static int ServerVersion(DataSet versions, string tableName)
        {
            foreach (DataRow row in spWebService.Rows(versions, "TableVersion"))
                if (spWebService.Field(row, "table_name") == tableName)
                    return int.Parse(spWebService.Field(row, "version"));
            return 0;
        }
    }
}
