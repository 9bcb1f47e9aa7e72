// Stand-in for SQL Server Compact 3.5 (System.Data.SqlServerCe), which cannot run here.
// Only the members the program calls; the data lives in SQLite through Mono.Data.Sqlite.
using System;

namespace System.Data.SqlServerCe
{
    public enum DbInsertOptions { KeepCurrentPosition, PositionOnInsertedRow }
    public enum RepairOption { DeleteCorruptedRows, RecoverCorruptedRows }

    public class ResultSetView { }

    public class SqlCeUpdatableRecord
    {
        public int SetValues(object[] values) { throw new NotImplementedException(); }
        public void SetValue(int ordinal, object value) { throw new NotImplementedException(); }
    }

    public class SqlCeResultSet : IDisposable
    {
        public ResultSetView ResultSetView { get { throw new NotImplementedException(); } }
        public SqlCeUpdatableRecord CreateRecord() { throw new NotImplementedException(); }
        public void Insert(SqlCeUpdatableRecord record) { throw new NotImplementedException(); }
        public void Insert(SqlCeUpdatableRecord record, DbInsertOptions options) { throw new NotImplementedException(); }
        public void Close() { throw new NotImplementedException(); }
        public void Dispose() { throw new NotImplementedException(); }
    }

    public class SqlCeEngine : IDisposable
    {
        public SqlCeEngine(string connectionString) { throw new NotImplementedException(); }
        public void Repair(string connectionString, RepairOption options) { throw new NotImplementedException(); }
        public void Dispose() { throw new NotImplementedException(); }
    }
}
