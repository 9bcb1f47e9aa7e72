// Stand-in for SQL Server Compact 3.5 (System.Data.SqlServerCe), which cannot run here.
// Only the members the program calls; the data lives in SQLite through Mono.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public enum DbInsertOptions { KeepCurrentPosition, PositionOnInsertedRow }
    public enum RepairOption { RecoverCorruptedRows }
    [Flags]
    public enum ResultSetOptions { None = 0, Updatable = 1, Scrollable = 2 }

    public class SqlCeException : DbException
    {
        public SqlCeException(string message, Exception inner) : base(message, inner) { }
    }

    public class SqlCeConnection : IDisposable
    {
        private string connectionString;
        internal SqliteConnection Inner;

        public SqlCeConnection(string connectionString)
        {
            this.connectionString = connectionString;
        }

        internal static string DataSource(string connectionString)
        {
            DbConnectionStringBuilder b = new DbConnectionStringBuilder();
            b.ConnectionString = connectionString;
            return (string)b["Data Source"];
        }

        internal static SqliteConnection OpenFile(string path)
        {
            SqliteConnection c = new SqliteConnection("Data Source=" + path + ";Version=3");
            c.Open();
            return c;
        }

        /// <summary>Opens the file; like SQL CE, a damaged file, or one that isn't a database, is refused.</summary>
        public void Open()
        {
            SqliteConnection c = null;
            SqliteException error = null;
            string result;
            try
            {
                c = OpenFile(DataSource(connectionString));
                using (SqliteCommand check = new SqliteCommand("PRAGMA quick_check", c))
                    result = Convert.ToString(check.ExecuteScalar());
            }
            catch (SqliteException ex)
            {
                error = ex;
                result = ex.Message;
            }
            if (result != "ok")
            {
                if (c != null)
                    c.Close();
                throw new SqlCeException("The database file may be corrupted: " + result, error);
            }
            Inner = c;
        }

        public void Close()
        {
            if (Inner != null)
            {
                Inner.Close();
                Inner = null;
            }
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class SqlCeParameterCollection
    {
        internal List<SqliteParameter> Items = new List<SqliteParameter>();

        public void AddWithValue(string parameterName, object value)
        {
            // Returns nothing here, unlike SqlCeParameterCollection.AddWithValue in SQL Server
            // Compact, which returns the SqlCeParameter it adds.
            Items.Add(new SqliteParameter(parameterName, value == null ? DBNull.Value : value));
        }
    }

    public class SqlCeCommand : IDisposable
    {
        private string commandText;
        private SqlCeConnection connection;
        private SqlCeParameterCollection parameters = new SqlCeParameterCollection();
        private SqliteCommand readerCommand;

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            this.commandText = commandText;
            this.connection = connection;
        }

        public SqlCeParameterCollection Parameters
        {
            get { return parameters; }
        }

        private SqliteCommand Create()
        {
            SqliteCommand cmd = new SqliteCommand(commandText, connection.Inner);
            foreach (SqliteParameter p in parameters.Items)
                cmd.Parameters.Add(p);
            return cmd;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = Create())
                return cmd.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand cmd = Create())
                return cmd.ExecuteScalar();
        }

        /// <summary>
        /// Returns the SQLite reader typed as DbDataReader, where SQL Server Compact returns a
        /// SqlCeDataReader.
        /// </summary>
        public DbDataReader ExecuteReader()
        {
            readerCommand = Create();
            return readerCommand.ExecuteReader();
        }

        /// <summary>An updatable result over the single table of the query.</summary>
        public SqlCeResultSet ExecuteResultSet(ResultSetOptions options)
        {
            // The options argument is ignored, so the result set can always be written. In SQL
            // Server Compact, a result set opened without ResultSetOptions.Updatable is read-only.
            return new SqlCeResultSet(connection, commandText, parameters.Items);
        }

        public void Dispose()
        {
            if (readerCommand != null)
                readerCommand.Dispose();
        }
    }

    public class SqlCeUpdatableRecord
    {
        internal object[] Values;

        internal SqlCeUpdatableRecord(int fieldCount)
        {
            Values = new object[fieldCount];
        }

        public int SetValues(object[] values)
        {
            int n = Math.Min(values.Length, Values.Length);
            Array.Copy(values, Values, n);
            return n;
        }

        public void SetValue(int ordinal, object value)
        {
            Values[ordinal] = value;
        }
    }

    /// <summary>The rows of a result set, for binding; edits and deletes made through it are written to the table.</summary>
    public class ResultSetView : DataView
    {
        internal ResultSetView(DataTable table) : base(table)
        {
            AllowNew = false;
        }
    }

    /// <summary>
    /// The rows of a one-table query held for binding. Inserted records, and values changed or rows
    /// deleted through ResultSetView, are written to the table at once (each row is known by its rowid).
    /// </summary>
    public class SqlCeResultSet : IDisposable
    {
        private SqlCeConnection connection;
        private string tableName;
        private DataTable table = new DataTable();
        private Dictionary<DataRow, long> rowids = new Dictionary<DataRow, long>();
        private ResultSetView view;
        private bool closed;

        internal SqlCeResultSet(SqlCeConnection connection, string sql, List<SqliteParameter> parameters)
        {
            this.connection = connection;
            tableName = Regex.Match(sql, @"\bfrom\s+(\w+)", RegexOptions.IgnoreCase).Groups[1].Value;
            string withRowid = new Regex(@"^\s*select\s+", RegexOptions.IgnoreCase).Replace(sql, "select rowid, ", 1);
            using (SqliteCommand cmd = new SqliteCommand(withRowid, connection.Inner))
            {
                foreach (SqliteParameter p in parameters)
                    cmd.Parameters.Add(p);
                using (SqliteDataReader r = cmd.ExecuteReader())
                {
                    for (int i = 1; i < r.FieldCount; i++)
                        table.Columns.Add(r.GetName(i), r.GetFieldType(i));
                    while (r.Read())
                    {
                        DataRow row = table.NewRow();
                        for (int i = 1; i < r.FieldCount; i++)
                            row[i - 1] = r.GetValue(i);
                        table.Rows.Add(row);
                        rowids[row] = r.GetInt64(0);
                    }
                }
            }
            table.AcceptChanges();
            table.ColumnChanged += new DataColumnChangeEventHandler(table_ColumnChanged);
            table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
            view = new ResultSetView(table);
        }

        public ResultSetView ResultSetView
        {
            get { return view; }
        }

        public SqlCeUpdatableRecord CreateRecord()
        {
            return new SqlCeUpdatableRecord(table.Columns.Count);
        }

        public void Insert(SqlCeUpdatableRecord record)
        {
            Insert(record, DbInsertOptions.KeepCurrentPosition);
        }

        /// <summary>Writes the record to the table and adds it to the view (there is no cursor to position here).</summary>
        public void Insert(SqlCeUpdatableRecord record, DbInsertOptions options)
        {
            DataRow row = table.NewRow();
            for (int i = 0; i < record.Values.Length; i++)
                row[i] = record.Values[i] == null ? DBNull.Value : record.Values[i];
            string[] names = new string[table.Columns.Count];
            string[] marks = new string[table.Columns.Count];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = table.Columns[i].ColumnName;
                marks[i] = "@p" + i;
            }
            using (SqliteCommand cmd = new SqliteCommand("insert into " + tableName + " (" + string.Join(",", names) + ") values (" + string.Join(",", marks) + "); select last_insert_rowid();", connection.Inner))
            {
                for (int i = 0; i < names.Length; i++)
                    cmd.Parameters.Add(new SqliteParameter(marks[i], row[i]));
                rowids[row] = Convert.ToInt64(cmd.ExecuteScalar());
            }
            table.Rows.Add(row);
        }

        // A value set through the view is written at once and its row's edit ended: a result set
        // holds no pending edits, so even rows the binding never ends are saved.
        private void table_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (closed || !rowids.ContainsKey(e.Row))
                return;
            using (SqliteCommand cmd = new SqliteCommand("update " + tableName + " set " + e.Column.ColumnName + " = @p0 where rowid = @id", connection.Inner))
            {
                cmd.Parameters.Add(new SqliteParameter("@p0", e.Row[e.Column]));
                cmd.Parameters.Add(new SqliteParameter("@id", rowids[e.Row]));
                cmd.ExecuteNonQuery();
            }
            if (e.Row.HasVersion(DataRowVersion.Proposed))
                e.Row.EndEdit();
        }

        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            if (closed)
                return;
            using (SqliteCommand cmd = new SqliteCommand("delete from " + tableName + " where rowid = @id", connection.Inner))
            {
                cmd.Parameters.Add(new SqliteParameter("@id", rowids[e.Row]));
                cmd.ExecuteNonQuery();
            }
            rowids.Remove(e.Row);
        }

        public void Close()
        {
            closed = true;
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class SqlCeEngine : IDisposable
    {
        private string connectionString;

        public SqlCeEngine(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// Rebuilds the file from every row that can still be read, into the file of connectionString
        /// (null: in place).
        /// </summary>
        public void Repair(string connectionString, RepairOption options)
        {
            string source = SqlCeConnection.DataSource(this.connectionString);
            string target = connectionString == null ? source : SqlCeConnection.DataSource(connectionString);
            string temp = target + ".repair";
            File.Delete(temp);
            using (SqliteConnection from = SqlCeConnection.OpenFile(source))
            using (SqliteConnection to = SqlCeConnection.OpenFile(temp))
            {
                List<object[]> master = new List<object[]>();
                ReadRows(from, "sqlite_master", master);
                // Tables first, then their indexes and the rest.
                foreach (object[] m in master)
                    if ((string)m[1] == "table" && m[5] is string && !((string)m[2]).StartsWith("sqlite_"))
                        Run(to, (string)m[5]);
                using (SqliteTransaction tran = to.BeginTransaction())
                {
                    foreach (object[] m in master)
                        if ((string)m[1] == "table" && m[5] is string && !((string)m[2]).StartsWith("sqlite_"))
                            CopyRows(from, to, (string)m[2]);
                    tran.Commit();
                }
                foreach (object[] m in master)
                    if ((string)m[1] != "table" && m[5] is string)
                        Run(to, (string)m[5]);
            }
            File.Copy(temp, target, true);
            File.Delete(temp);
        }

        private static void Run(SqliteConnection c, string sql)
        {
            using (SqliteCommand cmd = new SqliteCommand(sql, c))
                cmd.ExecuteNonQuery();
        }

        private static void CopyRows(SqliteConnection from, SqliteConnection to, string table)
        {
            List<object[]> rows = new List<object[]>();
            string[] names = ReadRows(from, table, rows);
            if (names == null)
                return;
            string[] marks = new string[names.Length];
            for (int i = 0; i < names.Length; i++)
                marks[i] = "@p" + i;
            names[0] = "rowid";
            string sql = "insert or ignore into [" + table + "] (" + string.Join(",", names) + ") values (" + string.Join(",", marks) + ")";
            foreach (object[] row in rows)
            {
                using (SqliteCommand cmd = new SqliteCommand(sql, to))
                {
                    for (int i = 0; i < row.Length; i++)
                        cmd.Parameters.Add(new SqliteParameter(marks[i], row[i]));
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Reads rowid and every column of table in rowid order; where a page can't be read, steps
        /// past it one rowid at a time up to the largest rowid. Answers the column names, or null
        /// when nothing could be read.
        /// </summary>
        private static string[] ReadRows(SqliteConnection c, string table, List<object[]> rows)
        {
            string[] names = null;
            long last = long.MinValue;
            long max = long.MinValue;
            try
            {
                using (SqliteCommand cmd = new SqliteCommand("select max(rowid) from [" + table + "]", c))
                {
                    object o = cmd.ExecuteScalar();
                    if (o is long)
                        max = (long)o;
                }
            }
            catch (SqliteException)
            {
            }
            while (true)
            {
                try
                {
                    using (SqliteCommand cmd = new SqliteCommand("select rowid, * from [" + table + "] where rowid > @last order by rowid", c))
                    using (SqliteDataReader r = Read(cmd, last))
                    {
                        if (names == null)
                        {
                            names = new string[r.FieldCount];
                            for (int i = 0; i < names.Length; i++)
                                names[i] = "[" + r.GetName(i) + "]";
                        }
                        while (r.Read())
                        {
                            object[] row = new object[r.FieldCount];
                            r.GetValues(row);
                            rows.Add(row);
                            last = r.GetInt64(0);
                        }
                    }
                    return names;
                }
                catch (SqliteException)
                {
                    if (last >= max)
                        return names;
                    last = last == long.MinValue ? 0 : last + 1;
                }
            }
        }

        private static SqliteDataReader Read(SqliteCommand cmd, long last)
        {
            cmd.Parameters.Add(new SqliteParameter("@last", last));
            return cmd.ExecuteReader();
        }

        public void Dispose()
        {
        }
    }
}
