// Stands in for System.Data.OleDb.OleDbException: the error the Jet 4.0 provider raises, here
// carrying the SQLite error.
using System.Data.Common;

namespace System.Data.OleDb
{
    public sealed class OleDbException : DbException
    {
        internal OleDbException(string message)
            : base(message)
        {
        }

        internal OleDbException(Exception inner)
            : base(inner.Message, inner)
        {
        }
    }
}
