// Stands in for System.Data.OleDb.OleDbTransaction (Jet 4.0 provider) over a SQLite transaction.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Unlike the real OleDbTransaction, this stub is not IDisposable, so nothing rolls back on
    /// disposal.
    /// </summary>
    public sealed class OleDbTransaction
    {
        private readonly SqliteTransaction _sqlite;

        internal OleDbTransaction(SqliteTransaction sqlite)
        {
            _sqlite = sqlite;
        }

        public void Commit()
        {
            try
            {
                _sqlite.Commit();
            }
            catch (SqliteException e)
            {
                throw new OleDbException(e);
            }
        }

        public void Rollback()
        {
            try
            {
                _sqlite.Rollback();
            }
            catch (SqliteException e)
            {
                throw new OleDbException(e);
            }
        }
    }
}
