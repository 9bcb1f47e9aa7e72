using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.IO;
using Zenbenia.DAL.DALayer;

namespace Zenbenia.DAL
{
    public interface IDALayer
    {
        bool TestConnection();
        string GetConnectionString();
        SqlCeResultSet ExecuteResultSet(string sql);
        /// <summary>With closeConnection false the connection, and a transaction begun on it, stays for the calls that follow.</summary>
        int ExecuteNonQuery(string sql, bool closeConnection);
        void CloseConnection();
        /// <summary>Rows of sql, with @p0, @p1... bound to args.</summary>
        DataTable ExecuteDataTable(string sql, params object[] args);
        /// <summary>Runs sql with @p0, @p1... bound to args; answers the rows changed.</summary>
        int Execute(string sql, params object[] args);
        object ExecuteScalar(string sql, params object[] args);
    }

    public static class DalFactory
    {
        private static IDALayer _dal;

        /// <summary>The layer shared by the program.</summary>
        public static IDALayer SqlCeDAL()
        {
            if (_dal == null)
            {
                _dal = new SqlCeDALayer();
            }
            return _dal;
        }

        /// <summary>A layer of its own, for a screen that keeps its connection open (result sets) until CloseConnection.</summary>
        public static IDALayer SqlCeNewDAL()
        {
            return new SqlCeDALayer();
        }
    }

    /// <summary>
    /// pos.sdf beside the program. ExecuteDataTable, Execute and ExecuteScalar use the held connection
    /// if there is one, else one of their own; a result set or ExecuteNonQuery(sql, false) holds the
    /// connection open until CloseConnection.
    /// </summary>
    internal class SqlCeDALayer : IDALayer
    {
        private SqlCeConnection _conn;

        public static string ProgramFolder
        {
            get { return Path.GetDirectoryName(typeof(SqlCeDALayer).Assembly.Location); }
        }

        public string GetConnectionString()
        {
            return "Data Source=" + Path.Combine(ProgramFolder, "pos.sdf");
        }

        public bool TestConnection()
        {
            SqlCeConnection conn = new SqlCeConnection(GetConnectionString());
            try
            {
                conn.Open();
                return true;
            }
            catch (SqlCeException)
            {
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>Opens pos.sdf, creating its tables from schema.sql when it has none.</summary>
        private SqlCeConnection Connect()
        {
            SqlCeConnection conn = new SqlCeConnection(GetConnectionString());
            try
            {
                conn.Open();
            }
            catch (SqlCeException ex)
            {
                throw new DalyerException("数据库无法打开", ex);
            }
            using (SqlCeCommand cmd = new SqlCeCommand("select count(*) from sqlite_master where type = 'table'", conn))
            {
                if (Convert.ToInt32(cmd.ExecuteScalar()) == 0)
                {
                    using (SqlCeCommand create = new SqlCeCommand(File.ReadAllText(Path.Combine(ProgramFolder, "schema.sql")), conn))
                    {
                        create.ExecuteNonQuery();
                    }
                }
            }
            return conn;
        }

        private SqlCeConnection Held()
        {
            if (_conn == null)
            {
                _conn = Connect();
            }
            return _conn;
        }

        private static SqlCeCommand Command(string sql, SqlCeConnection conn, object[] args)
        {
            SqlCeCommand cmd = new SqlCeCommand(sql, conn);
            for (int i = 0; i < args.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, args[i]);
            }
            return cmd;
        }

        public void CloseConnection()
        {
            if (_conn != null)
            {
                _conn.Close();
                _conn = null;
            }
        }

        public SqlCeResultSet ExecuteResultSet(string sql)
        {
            using (SqlCeCommand cmd = new SqlCeCommand(sql, Held()))
            {
                return cmd.ExecuteResultSet(ResultSetOptions.Updatable | ResultSetOptions.Scrollable);
            }
        }

        public int ExecuteNonQuery(string sql, bool closeConnection)
        {
            SqlCeConnection conn = Held();
            try
            {
                using (SqlCeCommand cmd = new SqlCeCommand(sql, conn))
                {
                    return cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                if (closeConnection)
                {
                    CloseConnection();
                }
            }
        }

        public DataTable ExecuteDataTable(string sql, params object[] args)
        {
            return Run(sql, args, delegate(SqlCeCommand cmd)
            {
                DataTable table = new DataTable();
                using (DbDataReader r = cmd.ExecuteReader())
                {
                    for (int i = 0; i < r.FieldCount; i++)
                    {
                        table.Columns.Add(r.GetName(i), r.GetFieldType(i));
                    }
                    object[] values = new object[r.FieldCount];
                    while (r.Read())
                    {
                        r.GetValues(values);
                        table.Rows.Add(values);
                    }
                }
                return table;
            });
        }

        public int Execute(string sql, params object[] args)
        {
            return Run(sql, args, delegate(SqlCeCommand cmd) { return cmd.ExecuteNonQuery(); });
        }

        public object ExecuteScalar(string sql, params object[] args)
        {
            return Run(sql, args, delegate(SqlCeCommand cmd) { return cmd.ExecuteScalar(); });
        }

        /// <summary>Runs work on sql's command, on the held connection if there is one, else on one of its own.</summary>
        private T Run<T>(string sql, object[] args, Func<SqlCeCommand, T> work)
        {
            SqlCeConnection conn = _conn;
            bool own = conn == null;
            if (own)
            {
                conn = Connect();
            }
            try
            {
                using (SqlCeCommand cmd = Command(sql, conn, args))
                {
                    return work(cmd);
                }
            }
            finally
            {
                if (own)
                {
                    conn.Close();
                }
            }
        }
    }

    public class LogManage
    {
        private static LogManage _instance = new LogManage();

        public static LogManage Instance
        {
            get { return _instance; }
        }

        /// <summary>Appends the time, title and error to pos.log beside the program.</summary>
        public void WriterLogs(string title, Exception ex)
        {
            lock (this)
            {
                File.AppendAllText(Path.Combine(SqlCeDALayer.ProgramFolder, "pos.log"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + title + "\r\n" + ex + "\r\n");
            }
        }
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
