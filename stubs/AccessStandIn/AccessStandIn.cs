// Stand-in for the Microsoft Access (Jet/ACE) engine, which runs only on Windows
// (Mono's OleDb throws "OleDb is not implemented"). Not part of zaiko itself.
// A DbProviderFactory whose connection and command hand on to SQLite through
// Mono.Data.Sqlite, rewriting Access date literals (#2026/12/01#, #2026-12-01#,
// #2026/12/01 0:00:00#) into SQLite text 'yyyy-MM-dd HH:mm:ss'. A database file that
// does not exist yet is created from zaiko.sql in the program's folder.
// Only the members zaiko.Object.DbConnection calls do real work.
namespace AccessStandIn
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.IO;
    using System.Text.RegularExpressions;
    using Mono.Data.Sqlite;

    public sealed class AccessStandInFactory : DbProviderFactory
    {
        public static readonly AccessStandInFactory Instance = new AccessStandInFactory();

        public override DbConnection CreateConnection()
        {
            return new AccessConnection();
        }
    }

    public class AccessConnection : DbConnection
    {
        private readonly SqliteConnection inner = new SqliteConnection();
        private string connectionString;

        public override string ConnectionString
        {
            get { return this.connectionString; }
            set { this.connectionString = value; }
        }

        public override void Open()
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = this.connectionString;
            string dataDirectory = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
            string path = builder["Data Source"].ToString().Replace("|DataDirectory|", dataDirectory.TrimEnd('/', '\\') + Path.DirectorySeparatorChar);
            // A database file that does not exist yet is created here and built from zaiko.sql,
            // whereas the Access provider fails to open a missing database file.
            bool isNew = !File.Exists(path);
            this.inner.ConnectionString = "Data Source=" + path;
            this.inner.Open();
            if (isNew)
            {
                string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "zaiko.sql"));
                foreach (string statement in schema.Split(';'))
                {
                    if (statement.Trim().Length > 0)
                    {
                        using (SqliteCommand command = new SqliteCommand(statement, this.inner))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                }
            }
        }

        public override void Close()
        {
            this.inner.Close();
        }

        protected override DbCommand CreateDbCommand()
        {
            return new AccessCommand(this.inner.CreateCommand());
        }

        /// <summary>
        /// These members throw here, whereas an OleDb connection reports its database, data source,
        /// server version and open state, and it can begin transactions.
        /// </summary>
        public override string Database { get { throw new NotSupportedException(); } }
        public override string DataSource { get { throw new NotSupportedException(); } }
        public override string ServerVersion { get { throw new NotSupportedException(); } }
        public override ConnectionState State { get { throw new NotSupportedException(); } }
        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new NotSupportedException(); }
    }

    public class AccessCommand : DbCommand
    {
        private static readonly Regex dateLiteral = new Regex(@"#(\d{4})[/-](\d{1,2})[/-](\d{1,2})(?: (\d{1,2}):(\d{2}):(\d{2}))?#");
        private readonly SqliteCommand inner;

        public AccessCommand(SqliteCommand inner)
        {
            this.inner = inner;
        }

        public override string CommandText
        {
            get { return this.inner.CommandText; }
            set { this.inner.CommandText = dateLiteral.Replace(value, toSqliteDate); }
        }

        private static string toSqliteDate(Match m)
        {
            Func<int, int> part = i => m.Groups[i].Success ? int.Parse(m.Groups[i].Value) : 0;
            DateTime date = new DateTime(part(1), part(2), part(3), part(4), part(5), part(6));
            return "'" + date.ToString("yyyy-MM-dd HH:mm:ss") + "'";
        }

        public override int ExecuteNonQuery()
        {
            return this.inner.ExecuteNonQuery();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return this.inner.ExecuteReader(behavior);
        }

        /// <summary>
        /// ExecuteScalar, parameters, timeouts, Prepare and Cancel all throw here, while an OleDb
        /// command supports each of them.
        /// </summary>
        public override object ExecuteScalar() { throw new NotSupportedException(); }
        public override int CommandTimeout { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override CommandType CommandType { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override bool DesignTimeVisible { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override UpdateRowSource UpdatedRowSource { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        protected override DbConnection DbConnection { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        protected override DbParameterCollection DbParameterCollection { get { throw new NotSupportedException(); } }
        protected override DbTransaction DbTransaction { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override void Cancel() { throw new NotSupportedException(); }
        protected override DbParameter CreateDbParameter() { throw new NotSupportedException(); }
        public override void Prepare() { throw new NotSupportedException(); }
    }
}
