// Part of the head-office server stand-in: each public method string X(NameValueCollection)
// answers the server method X.
using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;

namespace PosServer
{
    public partial class PosMethods
    {
        private readonly Db db;

        public PosMethods(Db db)
        {
            this.db = db;
        }

        /// <summary>A DataSet's XML holding the given tables, as DataSet.GetXml() writes it.</summary>
        private static string Xml(params DataTable[] tables)
        {
            DataSet ds = new DataSet("NewDataSet");
            foreach (DataTable t in tables)
                ds.Tables.Add(t);
            return ds.GetXml();
        }

        /// <summary>The table of a list sent up as a DataSet's XML; an empty one when the list was empty.</summary>
        private static DataTable Received(string xml, string table)
        {
            DataSet ds = new DataSet();
            if (!string.IsNullOrEmpty(xml))
                ds.ReadXml(new StringReader(xml));
            return ds.Tables.Contains(table) ? ds.Tables[table] : new DataTable(table);
        }
    }
}
