// A small replacement EF6 provider for PostgreSQL, because no EF6 provider for PostgreSQL is served here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Npgsql;

namespace Stubs.PostgresEF
{
    /// <summary>Wraps an NpgsqlCommand and reads every result set fully into memory, closing the Npgsql
    /// reader at once, so that several readers can be open on one connection (as with SQL Server MARS).</summary>
    public sealed class BufferedCommand : DbCommand, ICloneable
    {
        readonly NpgsqlCommand inner;

        public BufferedCommand() : this(new NpgsqlCommand()) { }
        public BufferedCommand(NpgsqlCommand inner) { this.inner = inner; }

        public override string CommandText { get { return inner.CommandText; } set { inner.CommandText = value; } }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return inner.UpdatedRowSource; } set { inner.UpdatedRowSource = value; } }
        protected override DbConnection DbConnection { get { return inner.Connection; } set { inner.Connection = (NpgsqlConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
        protected override DbTransaction DbTransaction { get { return inner.Transaction; } set { inner.Transaction = (NpgsqlTransaction)value; } }

        public override void Cancel() { inner.Cancel(); }
        /// <summary>
        /// Does nothing here, whereas NpgsqlCommand.Prepare prepares the statement on the server.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }
        public override int ExecuteNonQuery() { return inner.ExecuteNonQuery(); }
        public override object ExecuteScalar() { return inner.ExecuteScalar(); }
        /// <summary>
        /// These run synchronously, ignore the token and return an already finished task, whereas
        /// NpgsqlCommand's async methods do the I/O asynchronously and honour cancellation.
        /// </summary>
        public override Task<int> ExecuteNonQueryAsync(CancellationToken ct) { return Task.FromResult(ExecuteNonQuery()); }
        public override Task<object> ExecuteScalarAsync(CancellationToken ct) { return Task.FromResult(ExecuteScalar()); }
        public object Clone() { return new BufferedCommand(inner.Clone()); }

        /// <summary>
        /// Unlike NpgsqlCommand, which streams rows, this reads every row of every result set
        /// before returning and closes the Npgsql reader. CloseConnection is held back and applied
        /// only when the returned reader is closed.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            var conn = inner.Connection;
            var result = new BufferedReader();
            using (var r = inner.ExecuteReader(behavior & ~CommandBehavior.CloseConnection))
            {
                do result.Add(r); while (r.NextResult());
                r.Close();
                result.RecordsAffectedValue = r.RecordsAffected;
            }
            if ((behavior & CommandBehavior.CloseConnection) != 0) result.OnClose = conn.Close;
            return result;
        }

        // The async forms complete at once (see SynchronousOpenInterceptor).
        protected override Task<DbDataReader> ExecuteDbDataReaderAsync(CommandBehavior behavior, CancellationToken ct)
        {
            return Task.FromResult(ExecuteDbDataReader(behavior));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>A reader over result sets held in memory.</summary>
    public sealed class BufferedReader : DbDataReader
    {
        sealed class ResultSet
        {
            public string[] Names, TypeNames;
            public Type[] Types;
            public List<object[]> Rows = new List<object[]>();
        }

        readonly List<ResultSet> sets = new List<ResultSet>();
        int set, row = -1;
        bool closed;
        internal int RecordsAffectedValue = -1;
        internal Action OnClose;

        internal void Add(DbDataReader r)
        {
            var n = r.FieldCount;
            var rs = new ResultSet { Names = new string[n], TypeNames = new string[n], Types = new Type[n] };
            for (var i = 0; i < n; i++)
            {
                rs.Names[i] = r.GetName(i);
                rs.Types[i] = r.GetFieldType(i);
                rs.TypeNames[i] = r.GetDataTypeName(i);
            }
            while (r.Read())
            {
                var values = new object[n];
                r.GetValues(values);
                rs.Rows.Add(values);
            }
            sets.Add(rs);
        }

        ResultSet Cur { get { return set < sets.Count ? sets[set] : null; } }
        object[] Row
        {
            get
            {
                if (Cur == null || row < 0 || row >= Cur.Rows.Count) throw new InvalidOperationException("No current row.");
                return Cur.Rows[row];
            }
        }

        public override bool Read()
        {
            if (Cur == null || row >= Cur.Rows.Count) return false;
            return ++row < Cur.Rows.Count;
        }

        public override bool NextResult()
        {
            if (set >= sets.Count) return false;
            set++;
            row = -1;
            return set < sets.Count;
        }

        public override void Close()
        {
            if (closed) return;
            closed = true;
            if (OnClose != null) OnClose();
        }

        public override int FieldCount { get { return Cur == null ? 0 : Cur.Names.Length; } }
        public override bool HasRows { get { return Cur != null && Cur.Rows.Count > 0; } }
        public override bool IsClosed { get { return closed; } }
        public override int RecordsAffected { get { return RecordsAffectedValue; } }
        public override int Depth { get { return 0; } }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override string GetName(int ordinal) { return Cur.Names[ordinal]; }
        public override Type GetFieldType(int ordinal) { return Cur.Types[ordinal]; }
        public override string GetDataTypeName(int ordinal) { return Cur.TypeNames[ordinal]; }

        public override int GetOrdinal(string name)
        {
            var i = Array.IndexOf(Cur.Names, name);
            if (i < 0) i = Array.FindIndex(Cur.Names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (i < 0) throw new IndexOutOfRangeException(name);
            return i;
        }

        public override object GetValue(int ordinal) { return Row[ordinal]; }
        public override bool IsDBNull(int ordinal) { var v = Row[ordinal]; return v == null || v is DBNull; }

        public override int GetValues(object[] values)
        {
            var n = Math.Min(values.Length, FieldCount);
            Array.Copy(Row, values, n);
            return n;
        }

        T Get<T>(int ordinal)
        {
            var v = Row[ordinal];
            // A value of another type is converted with Convert.ChangeType, so a text "12" read by
            // GetInt32 gives 12, where NpgsqlDataReader throws InvalidCastException.
            return v is T ? (T)v : (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture);
        }

        public override bool GetBoolean(int ordinal) { return Get<bool>(ordinal); }
        public override byte GetByte(int ordinal) { return Get<byte>(ordinal); }
        public override char GetChar(int ordinal) { return Get<char>(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return Get<DateTime>(ordinal); }
        public override decimal GetDecimal(int ordinal) { return Get<decimal>(ordinal); }
        public override double GetDouble(int ordinal) { return Get<double>(ordinal); }
        public override float GetFloat(int ordinal) { return Get<float>(ordinal); }
        public override short GetInt16(int ordinal) { return Get<short>(ordinal); }
        public override int GetInt32(int ordinal) { return Get<int>(ordinal); }
        public override long GetInt64(int ordinal) { return Get<long>(ordinal); }
        public override string GetString(int ordinal) { return Get<string>(ordinal); }

        public override Guid GetGuid(int ordinal)
        {
            var v = Row[ordinal];
            return v is Guid ? (Guid)v : Guid.Parse(v.ToString());
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            var b = (byte[])Row[ordinal];
            if (buffer == null) return b.Length;
            var n = (int)Math.Max(0, Math.Min(length, b.Length - dataOffset));
            Array.Copy(b, dataOffset, buffer, bufferOffset, n);
            return n;
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            var s = GetString(ordinal);
            if (buffer == null) return s.Length;
            var n = (int)Math.Max(0, Math.Min(length, s.Length - dataOffset));
            s.CopyTo((int)dataOffset, buffer, bufferOffset, n);
            return n;
        }

        public override IEnumerator GetEnumerator() { return new DbEnumerator(this, false); }
        /// <summary>
        /// Throws here, while NpgsqlDataReader.GetSchemaTable returns a table that describes the
        /// columns.
        /// </summary>
        public override DataTable GetSchemaTable() { throw new NotSupportedException(); }
    }
}
