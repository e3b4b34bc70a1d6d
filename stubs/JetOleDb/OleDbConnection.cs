// Stands in for System.Data.OleDb.OleDbConnection over the Jet 4.0 OLE DB provider: the .mdb file
// named by "Data Source" is a SQLite database, opened through Mono.Data.Sqlite.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Unlike the real OleDbConnection, a DbConnection that rejects a connection string with no
    /// Provider, this stub ignores every keyword but Data Source.
    /// </summary>
    public sealed class OleDbConnection : IDisposable
    {
        private readonly string _connectionString;
        private SqliteConnection _sqlite;

        public OleDbConnection(string connectionString)
        {
            _connectionString = connectionString;
        }

        public ConnectionState State
        {
            get { return _sqlite == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        internal SqliteConnection Sqlite
        {
            get
            {
                if (_sqlite == null)
                {
                    throw new InvalidOperationException("The connection is closed.");
                }
                return _sqlite;
            }
        }

        public void Open()
        {
            if (_sqlite != null)
            {
                throw new InvalidOperationException("The connection is already open.");
            }
            _sqlite = OpenFile(_connectionString);
        }

        public void Close()
        {
            if (_sqlite != null)
            {
                _sqlite.Dispose();
                _sqlite = null;
            }
        }

        public void Dispose()
        {
            Close();
        }

        public OleDbTransaction BeginTransaction()
        {
            try
            {
                return new OleDbTransaction(Sqlite.BeginTransaction());
            }
            catch (SqliteException e)
            {
                throw new OleDbException(e);
            }
        }

        /// <summary>
        /// Opens the file of a Jet connection string. Jet refuses a missing file; backslashes of a
        /// Windows path become the local separator; foreign keys (and their cascades) are enforced.
        /// </summary>
        internal static SqliteConnection OpenFile(string jetConnectionString)
        {
            string path = DataSource(jetConnectionString);
            if (!File.Exists(path))
            {
                throw new OleDbException(string.Format("Could not find file '{0}'.", path));
            }
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder["Data Source"] = path;
            builder["FailIfMissing"] = "True";
            SqliteConnection connection = new SqliteConnection(builder.ConnectionString);
            try
            {
                connection.Open();
                using (SqliteCommand pragma = new SqliteCommand("PRAGMA foreign_keys = ON", connection))
                {
                    pragma.ExecuteNonQuery();
                }
            }
            catch (SqliteException e)
            {
                connection.Dispose();
                throw new OleDbException(e);
            }
            return connection;
        }

        internal static string DataSource(string jetConnectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = jetConnectionString;
            object value;
            string path = builder.TryGetValue("Data Source", out value) ? value.ToString() : string.Empty;
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }
    }
}
