// Stands in for System.Data.OleDb.OleDbDataAdapter (Jet 4.0 provider): fills tables from SQLite.
// Like the adapter, it opens a closed connection for the fill and closes it again, and leaves an
// open one open.
namespace System.Data.OleDb
{
    public sealed class OleDbDataAdapter : IDisposable
    {
        public OleDbDataAdapter()
        {
        }

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }

        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataTable dataTable)
        {
            return Run(dataTable, false);
        }

        public int Fill(DataSet dataSet)
        {
            DataTable table = dataSet.Tables.Contains("Table") ? dataSet.Tables["Table"] : dataSet.Tables.Add("Table");
            return Run(table, false);
        }

        public DataTable FillSchema(DataTable dataTable, SchemaType schemaType)
        {
            Run(dataTable, true);
            return dataTable;
        }

        /// <summary>
        /// Empty body, unlike the real adapter, which is a Component and raises Disposed when
        /// disposed.
        /// </summary>
        public void Dispose()
        {
        }

        private int Run(DataTable table, bool schemaOnly)
        {
            // A null SelectCommand throws NullReferenceException here, while the real adapter
            // throws InvalidOperationException.
            OleDbConnection connection = SelectCommand.Connection;
            bool opened = connection != null && connection.State == ConnectionState.Closed;
            if (opened)
            {
                connection.Open();
            }
            try
            {
                return SelectCommand.Fill(table, schemaOnly);
            }
            finally
            {
                if (opened)
                {
                    connection.Close();
                }
            }
        }
    }
}
