// Part of the head-office server stand-in: its SQLite database, created from seed.sql.
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace PosServer
{
    public class Db
    {
        private readonly SqliteConnection conn;

        private Db(SqliteConnection conn)
        {
            this.conn = conn;
        }

        public static Db Open(string file)
        {
            bool isNew = !File.Exists(file);
            SqliteConnection conn = new SqliteConnection("Data Source=" + file);
            conn.Open();
            Db db = new Db(conn);
            if (isNew)
                db.Execute(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.sql")));
            return db;
        }

        private SqliteCommand Command(string sql, object[] args)
        {
            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < args.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            return cmd;
        }

        /// <summary>Runs sql with @p0, @p1... bound to args; answers the rows changed.</summary>
        public int Execute(string sql, params object[] args)
        {
            using (SqliteCommand cmd = Command(sql, args))
                return cmd.ExecuteNonQuery();
        }

        public object Scalar(string sql, params object[] args)
        {
            using (SqliteCommand cmd = Command(sql, args))
                return cmd.ExecuteScalar();
        }

        /// <summary>Rows of a query as a table named tableName (its name in the DataSet XML).</summary>
        public DataTable Query(string tableName, string sql, params object[] args)
        {
            DataTable table = new DataTable(tableName);
            using (SqliteCommand cmd = Command(sql, args))
            using (IDataReader reader = cmd.ExecuteReader())
                table.Load(reader);
            return table;
        }

        public SqliteTransaction Begin()
        {
            return conn.BeginTransaction();
        }
    }
}
