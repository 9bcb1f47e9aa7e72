// Part of the head-office server stand-in: each public method string X(NameValueCollection)
// answers the server method X.
using System;
using System.Collections.Specialized;
using System.Data;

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
    }
}
