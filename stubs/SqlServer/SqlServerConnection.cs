// Stand-in for SQL Server, which can't be had here. An ADO.NET connection for LINQ to SQL that
// keeps an in-memory SQLite database (Mono.Data.Sqlite) and runs on it the T-SQL that LINQ to SQL
// sends, after a few rewrites: CREATE SCHEMA attaches a database of that name, TOP becomes LIMIT,
// CONVERT becomes CAST, SCOPE_IDENTITY and @@ROWCOUNT become last_insert_rowid() and changes(),
// statements split by a blank line get a ';', EXEC runs a stored procedure and a schema-qualified
// function call is replaced by its body. Scripts are split into batches on GO lines; CREATE
// PROCEDURE and CREATE FUNCTION batches keep the routine, whose body is written in SQLite's SQL.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServer
{
    public class SqlServerConnection : DbConnection
    {
        internal readonly SqliteConnection Sqlite = new SqliteConnection("Data Source=:memory:");
        internal readonly Dictionary<string, Routine> Procedures = new Dictionary<string, Routine>();
        internal readonly Dictionary<string, Routine> Functions = new Dictionary<string, Routine>();

        public SqlServerConnection()
        {
            Sqlite.Open();
        }

        public override string ConnectionString { get; set; } = "Data Source=:memory:";
        /// <summary>
        /// The name is fixed whatever ConnectionString holds, and ChangeDatabase below does
        /// nothing, whereas SqlConnection reports and switches the database named by its connection
        /// string or by ChangeDatabase.
        /// </summary>
        public override string Database => "MiveVik";
        public override string DataSource => ":memory:";
        // 10.50 is SQL Server 2008 R2, so LINQ to SQL sends the T-SQL of that version.
        public override string ServerVersion => "10.50.1600";
        // The database lives as long as this object: opening and closing change nothing.
        public override ConnectionState State => ConnectionState.Open;
        public override void Open() { }
        public override void Close() { }
        public override void ChangeDatabase(string databaseName) { }
        protected override DbCommand CreateDbCommand() => new SqlServerCommand { Connection = this };
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => new SqlServerTransaction(this, Sqlite.BeginTransaction(isolationLevel));

        protected override void Dispose(bool disposing)
        {
            if (disposing) Sqlite.Dispose();
            base.Dispose(disposing);
        }
    }

    internal class Routine
    {
        public string[] Parameters;
        public string Body;

        public Routine(string parameters, string body)
        {
            Parameters = Regex.Matches(parameters, @"@\w+").Cast<Match>().Select(m => m.Value).ToArray();
            Body = body.Trim();
        }
    }

    public class SqlServerTransaction : DbTransaction
    {
        private readonly SqlServerConnection connection;
        private readonly SqliteTransaction inner;

        public SqlServerTransaction(SqlServerConnection connection, SqliteTransaction inner)
        {
            this.connection = connection;
            this.inner = inner;
        }

        public override IsolationLevel IsolationLevel => inner.IsolationLevel;
        protected override DbConnection DbConnection => connection;
        public override void Commit() => inner.Commit();
        public override void Rollback() => inner.Rollback();
    }

    public class SqlServerCommand : DbCommand
    {
        private readonly SqlServerParameterCollection parameters = new SqlServerParameterCollection();

        public override string CommandText { get; set; }
        /// <summary>
        /// The timeout is kept but never applied and starts at 0, whereas SqlCommand starts at 30
        /// seconds and enforces it.
        /// </summary>
        public override int CommandTimeout { get; set; }
        /// <summary>
        /// CommandType is never read: the text always runs as a batch, whereas SqlCommand with
        /// StoredProcedure calls the procedure named by CommandText.
        /// </summary>
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbTransaction DbTransaction { get; set; }
        protected override DbParameterCollection DbParameterCollection => parameters;
        /// <summary>
        /// Cancel and Prepare do nothing here, whereas SqlCommand asks the server to stop the
        /// running command or to prepare it.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() => new SqlServerParameter();
        public override int ExecuteNonQuery() => Run(c => c.ExecuteNonQuery());
        public override object ExecuteScalar() => Run(c => c.ExecuteScalar());
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => Run(c => c.ExecuteReader(behavior));

        private SqlServerConnection Server => (SqlServerConnection)Connection;

        /// <summary>
        /// Runs each GO batch of the text; the last one through <paramref name="execute"/>.
        /// </summary>
        private T Run<T>(Func<SqliteCommand, T> execute)
        {
            string[] batches = Regex.Split(CommandText, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase)
                .Where(b => Regex.Replace(b, @"^\s*--.*$", "", RegexOptions.Multiline).Trim().Length > 0).ToArray();
            T result = default(T);
            for (int i = 0; i < batches.Length; i++)
            {
                string batch = Regex.Replace(batches[i], @"^\s*--.*$", "", RegexOptions.Multiline).Trim();
                Match routine = Regex.Match(batch, @"^CREATE\s+PROCEDURE\s+(\S+)(.*?)\sAS\s(.*)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                if (routine.Success)
                {
                    Server.Procedures[Key(routine.Groups[1].Value)] = new Routine(routine.Groups[2].Value, routine.Groups[3].Value);
                    continue;
                }
                routine = Regex.Match(batch, @"^CREATE\s+FUNCTION\s+([^\s(]+)\s*\((.*?)\)\s*RETURNS\s+\S+\s+AS\s+RETURN\s(.*)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                if (routine.Success)
                {
                    Server.Functions[Key(routine.Groups[1].Value)] = new Routine(routine.Groups[2].Value, routine.Groups[3].Value);
                    continue;
                }
                using (SqliteCommand command = Server.Sqlite.CreateCommand())
                {
                    command.CommandText = Translate(batch);
                    foreach (SqlServerParameter parameter in parameters)
                    {
                        if (parameter.Direction == ParameterDirection.Input || parameter.Direction == ParameterDirection.InputOutput)
                        {
                            // Output and ReturnValue parameters are not bound and get nothing back
                            // from SQLite, unlike SqlCommand, which fills them in after the
                            // command runs.
                            command.Parameters.Add(new SqliteParameter(parameter.ParameterName, parameter.Value ?? DBNull.Value));
                        }
                    }
                    if (i == batches.Length - 1) return execute(command);
                    command.ExecuteNonQuery();
                }
            }
            return result;
        }

        private static string Key(string name) => name.Replace("[", "").Replace("]", "").ToLowerInvariant();

        private string Translate(string sql)
        {
            Match schema = Regex.Match(sql, @"^CREATE\s+SCHEMA\s+(\[?\w+\]?)$", RegexOptions.IgnoreCase);
            if (schema.Success)
            {
                return "ATTACH DATABASE ':memory:' AS " + schema.Groups[1].Value;
            }
            Match exec = Regex.Match(sql, @"^EXEC\s+(@\w+)\s*=\s*(\S+)(.*)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            if (exec.Success)
            {
                Routine procedure = Server.Procedures[Key(exec.Groups[2].Value)];
                Dictionary<string, string> arguments = Regex.Matches(exec.Groups[3].Value, @"(@\w+)\s*=\s*(@\w+)").Cast<Match>()
                    .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value, StringComparer.OrdinalIgnoreCase);
                // The return value is always 0 here, whereas SQL Server gives the value of the
                // procedure's RETURN, and 0 only when it returns none.
                parameters[exec.Groups[1].Value].Value = 0;
                sql = Regex.Replace(procedure.Body, @"@\w+", m => procedure.Parameters.Contains(m.Value, StringComparer.OrdinalIgnoreCase)
                    ? (arguments.TryGetValue(m.Value, out string argument) ? argument : "NULL") : m.Value);
            }
            foreach (KeyValuePair<string, Routine> function in Server.Functions)
            {
                string name = string.Join(@"\.", function.Key.Split('.').Select(part => @"\[?" + Regex.Escape(part) + @"\]?"));
                sql = ReplaceCalls(sql, name, arguments => Regex.Replace(function.Value.Body, @"@\w+", m =>
                {
                    int index = Array.FindIndex(function.Value.Parameters, p => string.Equals(p, m.Value, StringComparison.OrdinalIgnoreCase));
                    return index < 0 ? m.Value : "(" + arguments[index] + ")";
                }));
            }
            sql = ReplaceCalls(sql, "CONVERT", arguments =>
            {
                string type = Regex.Replace(arguments[0].Trim(), @"\(.*\)", "").ToLowerInvariant();
                if (type == "datetime" || type == "uniqueidentifier") return "(" + arguments[1] + ")";
                string sqliteType = type.Contains("char") ? "TEXT" : type == "float" || type == "real" ? "REAL" : type == "decimal" || type == "money" ? "NUMERIC" : "INTEGER";
                return "CAST(" + arguments[1] + " AS " + sqliteType + ")";
            });
            sql = Regex.Replace(sql, @"SCOPE_IDENTITY\(\)|@@IDENTITY", "last_insert_rowid()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"@@ROWCOUNT", "changes()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"(\r?\n){2,}(?=SELECT|INSERT|UPDATE|DELETE)", ";\n");
            return MoveTopToLimit(sql);
        }

        /// <summary>
        /// Replaces each call NAME(a, b, ...) by what <paramref name="replace"/> makes of its arguments.
        /// </summary>
        private static string ReplaceCalls(string sql, string name, Func<string[], string> replace)
        {
            Regex call = new Regex(name + @"\s*\(", RegexOptions.IgnoreCase);
            for (Match m = call.Match(sql); m.Success; m = call.Match(sql))
            {
                int end = ScopeEnd(sql, m.Index + m.Length);
                string[] arguments = SplitArguments(sql.Substring(m.Index + m.Length, end - m.Index - m.Length));
                sql = sql.Substring(0, m.Index) + replace(arguments) + sql.Substring(end + 1);
            }
            return sql;
        }

        /// <summary>
        /// "SELECT TOP (n) ..." becomes "SELECT ... LIMIT n", the LIMIT closing the SELECT's scope.
        /// </summary>
        private static string MoveTopToLimit(string sql)
        {
            Regex top = new Regex(@"\bTOP\s*\(([^)]+)\)\s*", RegexOptions.IgnoreCase);
            for (Match m = top.Match(sql); m.Success; m = top.Match(sql))
            {
                int end = ScopeEnd(sql, m.Index);
                sql = sql.Substring(0, m.Index) + sql.Substring(m.Index + m.Length, end - m.Index - m.Length) + " LIMIT " + m.Groups[1].Value + sql.Substring(end);
            }
            return sql;
        }

        /// <summary>
        /// The index of the ')' that closes the scope open at <paramref name="start"/>, or of a ';'
        /// at that level, or the end of the text.
        /// </summary>
        private static int ScopeEnd(string sql, int start)
        {
            int depth = 0;
            for (int i = start; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'') i = sql.IndexOf('\'', i + 1);
                else if (c == '(') depth++;
                else if (c == ')' && depth-- == 0) return i;
                else if (c == ';' && depth == 0) return i;
            }
            return sql.Length;
        }

        private static string[] SplitArguments(string text)
        {
            List<string> arguments = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '(') depth++;
                else if (text[i] == ')') depth--;
                else if (text[i] == ',' && depth == 0)
                {
                    arguments.Add(text.Substring(start, i - start));
                    start = i + 1;
                }
            }
            arguments.Add(text.Substring(start));
            return arguments.ToArray();
        }
    }

    public class SqlServerParameter : DbParameter
    {
        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; }
        public override object Value { get; set; }
        /// <summary>
        /// DbType is neither inferred from Value nor reset here, whereas SqlParameter infers it
        /// from Value until it is set and ResetDbType brings that back.
        /// </summary>
        public override void ResetDbType() { }
    }

    public class SqlServerParameterCollection : DbParameterCollection
    {
        private readonly List<DbParameter> items = new List<DbParameter>();

        public override int Count => items.Count;
        public override object SyncRoot => items;
        public override int Add(object value) { items.Add((DbParameter)value); return items.Count - 1; }
        public override void AddRange(Array values) { foreach (object value in values) Add(value); }
        public override void Clear() => items.Clear();
        public override bool Contains(object value) => items.Contains((DbParameter)value);
        public override bool Contains(string value) => IndexOf(value) >= 0;
        public override void CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
        public override IEnumerator GetEnumerator() => items.GetEnumerator();
        public override int IndexOf(object value) => items.IndexOf((DbParameter)value);
        public override int IndexOf(string parameterName) => items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        public override void Insert(int index, object value) => items.Insert(index, (DbParameter)value);
        public override void Remove(object value) => items.Remove((DbParameter)value);
        public override void RemoveAt(int index) => items.RemoveAt(index);
        public override void RemoveAt(string parameterName) => items.RemoveAt(IndexOf(parameterName));
        protected override DbParameter GetParameter(int index) => items[index];
        /// <summary>
        /// A name not in the collection makes IndexOf give -1, so the list throws
        /// ArgumentOutOfRangeException, whereas SqlParameterCollection throws
        /// IndexOutOfRangeException.
        /// </summary>
        protected override DbParameter GetParameter(string parameterName) => items[IndexOf(parameterName)];
        protected override void SetParameter(int index, DbParameter value) => items[index] = value;
        protected override void SetParameter(string parameterName, DbParameter value) => items[IndexOf(parameterName)] = value;
    }
}
