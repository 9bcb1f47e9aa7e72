using System;
using System.Data;
using System.Data.SqlServerCe;

namespace Zenbenia.DAL
{
    public interface IDALayer
    {
        bool TestConnection();
        string GetConnectionString();
        SqlCeResultSet ExecuteResultSet(string sql);
        int ExecuteNonQuery(string sql, bool arg2);
        void CloseConnection();
        /// <summary>Rows of sql, with @p0, @p1... bound to args.</summary>
        DataTable ExecuteDataTable(string sql, params object[] args);
        /// <summary>Runs sql with @p0, @p1... bound to args; answers the rows changed.</summary>
        int Execute(string sql, params object[] args);
        object ExecuteScalar(string sql, params object[] args);
    }

    public static class DalFactory
    {
        public static IDALayer SqlCeDAL() { throw new NotImplementedException(); }
        public static IDALayer SqlCeNewDAL() { throw new NotImplementedException(); }
    }

    public class LogManage
    {
        public static LogManage Instance { get { throw new NotImplementedException(); } }
        public void WriterLogs(string title, Exception ex) { throw new NotImplementedException(); }
    }
}

namespace Zenbenia.DAL.DALayer
{
    public class DalyerException : Exception
    {
        public DalyerException(string message, Exception inner) : base(message, inner) { }
    }
}

namespace Zenbenia.DAL.util
{
}
