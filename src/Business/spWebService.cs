using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using Zenbenia.ControlEx.Configure;

namespace Zenbenia.Business
{
    /// <summary>
    /// Client proxy of the head-office server at the setting WebURL: a call is a POST of form
    /// fields to WebURL/method, and the answer is text (a scalar or a DataSet's XML).
    /// </summary>
    public partial class spWebService
    {
        private string url;

        public spWebService()
        {
            url = Zenbenia.ControlEx.Configure.Configure.Instance.GetParams<ConfigureParam>().WebURL;
        }

        /// <summary>Calls method with the fields given as name, value, name, value...</summary>
        public string Call(string method, params string[] fields)
        {
            if (string.IsNullOrEmpty(url))
                throw new WebException("服务器地址未配置");
            StringBuilder body = new StringBuilder();
            for (int i = 0; i + 1 < fields.Length; i += 2)
            {
                if (body.Length > 0) body.Append('&');
                body.Append(Uri.EscapeDataString(fields[i])).Append('=').Append(Uri.EscapeDataString(fields[i + 1] ?? ""));
            }
            byte[] data = Encoding.UTF8.GetBytes(body.ToString());
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url.TrimEnd('/') + "/" + method);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = data.Length;
            request.Timeout = 30000;
            using (Stream stream = request.GetRequestStream())
                stream.Write(data, 0, data.Length);
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    return reader.ReadToEnd();
            }
            catch (WebException ex)
            {
                if (ex.Response == null) throw;
                using (StreamReader reader = new StreamReader(ex.Response.GetResponseStream(), Encoding.UTF8))
                    throw new WebException(method + ": " + reader.ReadToEnd(), ex);
            }
        }

        /// <summary>Calls method and reads its answer as a DataSet's XML.</summary>
        public DataSet CallDataSet(string method, params string[] fields)
        {
            DataSet ds = new DataSet();
            string xml = Call(method, fields);
            if (xml.Length > 0)
                ds.ReadXml(new StringReader(xml));
            return ds;
        }

        /// <summary>A list sent up: a DataSet's XML in one field.</summary>
        public static string ToXml(DataTable table)
        {
            DataSet ds = new DataSet("NewDataSet");
            ds.Tables.Add(table);
            return ds.GetXml();
        }

        /// <summary>The rows of a table in an answer; a table with no rows is missing from the XML.</summary>
        public static DataRow[] Rows(DataSet ds, string table)
        {
            if (!ds.Tables.Contains(table))
                return new DataRow[0];
            DataRow[] rows = new DataRow[ds.Tables[table].Rows.Count];
            ds.Tables[table].Rows.CopyTo(rows, 0);
            return rows;
        }

        /// <summary>A field of an answer's row as text; "" when empty (a field empty in every row has no column).</summary>
        public static string Field(DataRow row, string column)
        {
            if (!row.Table.Columns.Contains(column) || row.IsNull(column))
                return "";
            return row[column].ToString();
        }

        /// <summary>A shelf's stocktaking lines: a TBusPandData root, one child a line (MasterId, BoxNo, Sku, StyleName, Qty).</summary>
        public string GetDataDtByMasterIdBoxId(string masterId, string boxId)
        {
            return Call("GetDataDtByMasterIdBoxId", "masterId", masterId, "boxId", boxId);
        }
    }
}
