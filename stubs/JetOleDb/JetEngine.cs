// Stands in for the JRO JetEngine object (Jet and Replication Objects) that compacts a Jet
// database: here the SQLite file is copied, compacted, into the new file.
using System.Data.OleDb;
using System.IO;
using Mono.Data.Sqlite;

namespace JRO
{
    public class JetEngine
    {
        /// <summary>
        /// Takes the two Jet connection strings. Like Jet, it refuses a destination that exists.
        /// </summary>
        public void CompactDatabase(string SourceConnection, string Destconnection)
        {
            string destination = OleDbConnection.DataSource(Destconnection);
            if (File.Exists(destination))
            {
                throw new OleDbException(string.Format("Database '{0}' already exists.", destination));
            }
            using (SqliteConnection source = OleDbConnection.OpenFile(SourceConnection))
            using (SqliteCommand vacuum = new SqliteCommand("VACUUM INTO @p0", source))
            {
                vacuum.Parameters.Add(new SqliteParameter("@p0", destination));
                try
                {
                    vacuum.ExecuteNonQuery();
                }
                catch (SqliteException e)
                {
                    throw new OleDbException(e);
                }
            }
        }
    }
}
