/*
 * A static data-access layer over Jet OLE DB for MDB files. It keeps one shared connection for the
 * main database and one for a system database. Each is built lazily from its file name and rebuilt
 * when that name changes. The query and command methods open a closed connection, run the SQL, and
 * close it again only when AccessMode is CloseConnection and they were the ones that opened it.
 * Most methods catch errors, show them in a message box and return a default value. Transaction
 * variants expect a transaction from StartTransaction and leave the connection alone. DbUtils adds
 * helpers for Access SQL text and file compaction.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Reflection;

using SelriZo.Dictionary;

namespace SelriZo
{
    /// <summary>
    /// All members are static, so every caller in the process shares the same two connections,
    /// access mode and cached identity command. A change made by one caller, such as closing the
    /// connection or switching DbName, is seen by all others.
    /// </summary>
    public class DBConnection
    {
        /// <summary>
        /// Format della stringa di connessione per il provider OLEDB di Jet per accedere a un file MDB
        /// </summary>
        public const string CONNECTION_STRING_FORMAT = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}";

        /// <summary>
        /// Decides what the command methods do with a connection they had to open themselves.
        /// CloseConnection closes it in their finally block. LeaveConnectionOpen keeps it open for
        /// the next call. A connection that was already open before the call is not closed by them.
        /// </summary>
        public enum OperationMode { CloseConnection = 0, LeaveConnectionOpen = 1 };

        /// <summary>
        /// The default is LeaveConnectionOpen. After the first command opens the shared connection,
        /// it stays open until CloseConnection, a Free method or a DbName change.
        /// </summary>
        private static OperationMode _accessMode = OperationMode.LeaveConnectionOpen;

        #region Private fields
        /// <summary>
        /// Connection for the database named by DbName. It is null until Connection is first read,
        /// and it is reset to null when DbName changes or the connection is freed.
        /// </summary>
        private static OleDbConnection _connection;
        /// <summary>
        /// Same role as _connection, but for SystemDbName.
        /// </summary>
        private static OleDbConnection _systemConnection;

        private static string _dbName;
        private static string _systemDbName;

        /// <summary>
        /// State of Connection recorded by StartTransaction just before it opens the connection for
        /// a transaction.
        /// </summary>
        private static ConnectionState transactionConnOriginalState;

        /// <summary>
        /// Stored procedure command created once by CmdGetNewIdentity and reused afterwards.
        /// </summary>
        private static OleDbCommand _cmdGetNewIdentity;
        #endregion

        public static OleDbConnection Connection
        {
            // Builds the connection from the current _dbName on first read. Later reads return the
            // same object until DbName changes or FreeSiteConnection clears the field. The setter
            // replaces the object without closing the previous one.
            get
            {
                if (_connection == null)
                {
                    String conStr = string.Format(CONNECTION_STRING_FORMAT, _dbName);
                    _connection = new OleDbConnection(conStr);
                }
                return _connection;
            }
            set
            {
                _connection = value;
            }
        }

        public static OleDbConnection SystemConnection
        {
            // Built lazily from _systemDbName, following the same rules as Connection.
            get
            {
                if (_systemConnection == null)
                {
                    String conStr = string.Format(CONNECTION_STRING_FORMAT, _systemDbName);
                    _systemConnection = new OleDbConnection(conStr);
                }
                return _systemConnection;
            }
            set
            {
                _systemConnection = value;
            }
        }

        public static string DbName
        {
            get
            {
                return _dbName;
            }
            // Setting the same name leaves the connection untouched, so an open connection and any
            // transaction on it survive. A new name closes an open connection, ignoring close
            // errors. It then clears the field whether or not the connection was open, so the next
            // read of Connection builds one for the new file.
            set
            {
                bool reinitializeConnection = value != _dbName;
                if (reinitializeConnection && (_connection != null))
                {
                    if (_connection.State.Equals(ConnectionState.Open))
                    {
                        try
                        {
                            _connection.Close();
                        }
                        catch (Exception)
                        {
                            // empty            
                        }
                    }
                    _connection = null;
                }

                _dbName = value;
            }
        }

        public static string SystemDbName
        {
            get
            {
                return _systemDbName;
            }
            // Same flow as DbName, with two differences: an open system connection is also
            // disposed, and a close error is shown in a message box instead of being ignored.
            set
            {
                bool reinitializeConnection = value != _systemDbName;
                if (reinitializeConnection && (_systemConnection != null))
                {
                    if (_systemConnection.State.Equals(ConnectionState.Open))
                    {
                        try
                        {
                            _systemConnection.Close();
                            _systemConnection.Dispose();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                    }
                    _systemConnection = null;
                }

                _systemDbName = value;
            }
        }

        public static OperationMode AccessMode
        {
            get
            {
                return _accessMode;
            }
            set
            {
                _accessMode = value;
            }
        }
        
        /// <summary>
        /// The command object is created once, but its Connection is reassigned on every read. It
        /// therefore follows the current shared Connection even after DbName has replaced it.
        /// </summary>
        private static OleDbCommand CmdGetNewIdentity
        {
            get
            {
                if (_cmdGetNewIdentity == null)
                {
                    // The name runs as a stored procedure because of the CommandType below; no
                    // parameters are added.
                    _cmdGetNewIdentity = new OleDbCommand("p_GetNewIdentity");
                    _cmdGetNewIdentity.CommandType = CommandType.StoredProcedure;
                }
                _cmdGetNewIdentity.Connection = Connection;
                return _cmdGetNewIdentity;
            }
        }
        #region New async data table methods

        /// <summary>
        /// Delegates that GetDataTableWithAI uses to call the GetDataTable overloads through
        /// BeginInvoke.
        /// </summary>
        private delegate DataTable DelegateWithStringParameter(string selectSql);
        private delegate DataTable DelegateWithCommandParameter(OleDbCommand command);

        /// <summary>
        /// The adapter opens the connection when it is closed and returns it to its previous state
        /// after the fill, so this method does not depend on AccessMode. On an error the message is
        /// shown and the table is returned as it is, empty or partly filled.
        /// </summary>
        public static DataTable GetDataTable(string selectSql)
        {
            DataTable table = new DataTable();
            using (OleDbDataAdapter adapter = new OleDbDataAdapter(selectSql, Connection))
            {
                try
                {
                    adapter.Fill(table);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Errore accesso database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return table;
        }

        public static DataTable GetDataTableWithAI(string selectSql)
        {
            // BeginInvoke runs GetDataTable on a thread pool thread. EndInvoke, called right
            // after, waits for that call to finish, so the caller is still blocked until the table
            // is ready.
            DelegateWithStringParameter callTheMethod = new DelegateWithStringParameter(GetDataTable);
            IAsyncResult asyncResult = callTheMethod.BeginInvoke(selectSql, null, null);
            DataTable tableResult = callTheMethod.EndInvoke(asyncResult);
            return tableResult;
        }

        /// <summary>
        /// Same as the string overload, but calls the command overload of GetDataTable, which uses
        /// the command's own connection.
        /// </summary>
        public static DataTable GetDataTableWithAI(OleDbCommand command)
        {
            DelegateWithCommandParameter callTheMethod = new DelegateWithCommandParameter(GetDataTable);
            IAsyncResult asyncResult = callTheMethod.BeginInvoke(command, null, null);
            DataTable tableResult = callTheMethod.EndInvoke(asyncResult);
            return tableResult;
        }

        /// <summary>
        /// Unlike GetDataTable, there is no catch here, so a bad query throws to the caller instead
        /// of showing a message. The adapter opens and closes a closed connection on its own.
        /// </summary>
        public static DataTable GetDataTableWithoutSchema(string selectSql)
        {
            DataTable dbTable = new DataTable();
            using (OleDbDataAdapter oleDataAdapter = new OleDbDataAdapter(selectSql, Connection))
            {
                oleDataAdapter.Fill(dbTable);
            }

            return dbTable;
        }

        /// <summary>
        /// Fills a DataSet, which gets one table per result set the query returns. Errors throw to
        /// the caller.
        /// </summary>
        public static DataSet GetDataSet(string selectSql)
        {
            DataSet dbSet = new DataSet();
            using (OleDbDataAdapter oleDataAdapter = new OleDbDataAdapter(selectSql, Connection))
            {
                oleDataAdapter.Fill(dbSet);
            }

            return dbSet;
        }


        /// <summary>
        /// Returns a DataTable, not a DataView, filled the same way as in
        /// GetDataTableWithoutSchema. Errors throw to the caller.
        /// </summary>
        public static DataTable GetDataView(string selectSql)
        {
            DataTable dbTable = new DataTable();
            using (OleDbDataAdapter oleDataAdapter = new OleDbDataAdapter(selectSql, Connection))
            {
                oleDataAdapter.Fill(dbTable);
            }

            return dbTable;
        }

        /// <summary>
        /// Returns the affected row count from ExecuteNonQuery, or 0 when the command fails after
        /// the error and SQL text are shown. Example: with AccessMode at LeaveConnectionOpen and
        /// the connection closed, the call opens it and leaves it open; with CloseConnection it
        /// closes it again in the finally block.
        /// </summary>
        public static int ExecCommand(string sqlStr)
        {
            int retVal = 0;
            // CommandType.Text makes the string run as SQL rather than as a stored procedure name.
            OleDbCommand cmd = new OleDbCommand(sqlStr, Connection);
            cmd.CommandType = CommandType.Text;
            // The state is captured before opening, so the finally block can tell whether this
            // call opened the connection.
            ConnectionState originalState = Connection.State;

            try
            {
                if (!originalState.Equals(ConnectionState.Open))
                {
                    Connection.Open();
                }
                retVal = cmd.ExecuteNonQuery();
            }
            catch (Exception eccezione)
            {
                MessageBox.Show(TraceSqlException(eccezione, sqlStr), SelriZo.Dictionary.DictionaryHelper.GetString(DictionaryConstants.ERROR_SQL_COMMAND), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Closes only a connection this call opened. A caller that had opened it itself,
                // for example for a transaction, keeps it open.
                if (!originalState.Equals(ConnectionState.Open) && AccessMode.Equals(OperationMode.CloseConnection))
                {
                    Connection.Close();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Same flow as the string overload, but it opens and closes the command's own connection,
        /// which must be set before the call.
        /// </summary>
        public static int ExecCommand(OleDbCommand command)
        {
            int retVal = 0;
            ConnectionState originalState = command.Connection.State;

            try
            {
                if (!originalState.Equals(ConnectionState.Open))
                {
                    command.Connection.Open();
                }

                retVal = command.ExecuteNonQuery();
            }
            catch (Exception eccezione)
            {
                MessageBox.Show(TraceSqlException(eccezione, command), SelriZo.Dictionary.DictionaryHelper.GetString(DictionaryConstants.ERROR_SQL_COMMAND), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (!originalState.Equals(ConnectionState.Open) && AccessMode.Equals(OperationMode.CloseConnection))
                    command.Connection.Close();
            }

            return retVal;
        }

        /// <summary>
        /// The result has two meanings. When exactly one row is affected it is the identity read
        /// back; otherwise it is the affected row count. Example: an INSERT adding one row with new
        /// key 57 returns 57, an UPDATE touching 3 rows returns 3, and a failing statement returns
        /// 0.
        /// </summary>
        public static int ExecSingleRowCommandPlusNewId(OleDbCommand command)
        {
            int retVal = 0;
            ConnectionState originalState = command.Connection.State;

            try
            {
                if (!originalState.Equals(ConnectionState.Open))
                {
                    command.Connection.Open();
                }

                retVal = command.ExecuteNonQuery();
                if (retVal == 1)
                // nessun errore e una sola riga aggiunta da INSERT - leggo quindi l'identity
                {
                    // @@IDENTITY is read on the same connection as the insert, while that
                    // connection is still open, because the value belongs to that connection.
                    OleDbCommand checkCommand = new OleDbCommand("SELECT @@IDENTITY");
                    checkCommand.Connection = command.Connection;
                    checkCommand.CommandType = CommandType.Text;
                    // The scalar is cast directly to int. If the identity read throws, retVal
                    // keeps the value 1 from the insert and the error is shown.
                    retVal = (int)checkCommand.ExecuteScalar();
                }
            }
            catch (Exception eccezione)
            {
                MessageBox.Show(TraceSqlException(eccezione, command), SelriZo.Dictionary.DictionaryHelper.GetString(DictionaryConstants.ERROR_SQL_COMMAND), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (!originalState.Equals(ConnectionState.Open) && AccessMode.Equals(OperationMode.CloseConnection))
                    command.Connection.Close();
            }
            return retVal;
        }

        /// <summary>
        /// For commands enlisted in a transaction. The connection is neither opened nor closed
        /// here, because the transaction owns it. The identity is read through p_GetNewIdentity on
        /// the shared Connection with the command's transaction, so the command must run on that
        /// same connection.
        /// </summary>
        public static int ExecSingleRowTransactionCommandPlusNewId(OleDbCommand command)
        {
            int retVal = 0;

            try
            {
                retVal = command.ExecuteNonQuery();
                // If the identity read fails, the catch shows the message and retVal stays 1, the
                // row count of the insert.
                if (retVal == 1) // nessun errore e una sola riga aggiunta da INSERT - leggo quindi l'identity
                {
                    retVal = GetNewIdentity(command.Transaction);
                }
            }
            catch (Exception eccezione)
            {
                MessageBox.Show(TraceSqlException(eccezione, command), SelriZo.Dictionary.DictionaryHelper.GetString(DictionaryConstants.ERROR_SQL_COMMAND), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return retVal;

        }

        /// <summary>
        /// Sets the transaction on the shared cached command before running it; with a null
        /// transaction the command runs outside any transaction. The result is cast straight to
        /// int, and exceptions go to the caller.
        /// </summary>
        private static int GetNewIdentity(OleDbTransaction transaction)
        {
            CmdGetNewIdentity.Transaction = transaction;
            int retVal = (int)CmdGetNewIdentity.ExecuteScalar();
            return retVal;
        }

        /// <summary>
        /// The result is cast straight to int. A query returning no rows, or a value of another
        /// type, therefore ends in the catch: the message is shown and 0 is returned.
        /// </summary>
        public static int ExecScalarIntCommand(string sqlStr)
        {
            int retVal = 0;
            OleDbCommand cmd = new OleDbCommand(sqlStr, Connection);
            cmd.CommandType = CommandType.Text;
            ConnectionState originalState = Connection.State;

            try
            {
                if (!originalState.Equals(ConnectionState.Open))
                {
                    Connection.Open();
                }
                retVal = (int)cmd.ExecuteScalar();
            }
            catch (Exception eccezione)
            {
                MessageBox.Show(TraceSqlException(eccezione, sqlStr), SelriZo.Dictionary.DictionaryHelper.GetString(DictionaryConstants.ERROR_SQL_COMMAND), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (!originalState.Equals(ConnectionState.Open) && AccessMode.Equals(OperationMode.CloseConnection))
                {
                    Connection.Close();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns the raw ExecuteScalar value. It may be null when there are no rows or
        /// DBNull.Value for a NULL column, and it is also null after an error.
        /// </summary>
        public static Object GetScalarValue(string sqlStr)
        {
            Object retVal = null;
            OleDbCommand cmd = new OleDbCommand(sqlStr, Connection);
            cmd.CommandType = CommandType.Text;
            ConnectionState originalState = Connection.State;
            try
            {
                if (!originalState.Equals(ConnectionState.Open))
                {
                    Connection.Open();
                }
                retVal = cmd.ExecuteScalar();
            }
            catch (Exception eccezione)
            {
                MessageBox.Show(TraceSqlException(eccezione, sqlStr), SelriZo.Dictionary.DictionaryHelper.GetString(DictionaryConstants.ERROR_SQL_COMMAND), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (!originalState.Equals(ConnectionState.Open) && AccessMode.Equals(OperationMode.CloseConnection))
                {
                    Connection.Close();
                }
            }
            return retVal;
        }

        public static int GetNewId()
        {
            OleDbCommand cmd = new OleDbCommand("SELECT @@IDENTITY");
            cmd.Connection = Connection;
            cmd.CommandType = CommandType.Text;
            int retVal = ExecScalarIntCommand(cmd);

            return retVal;
        }

        /// <summary>
        /// Opens and closes the shared Connection based on its state, not the command's connection.
        /// DBNull results become null, so callers test only for null.
        /// </summary>
        public static Object ExecScalarObjectCommand(OleDbCommand command)
        {
            Object retVal = null;
            ConnectionState originalState = Connection.State;
            try
            {
                if (!originalState.Equals(ConnectionState.Open))
                {
                    Connection.Open();
                }

                retVal = command.ExecuteScalar();
                // DBNull.Value is a singleton, so comparing by reference is enough to detect a
                // NULL column.
                if (retVal == DBNull.Value)
                    retVal = null;
            }
            catch (Exception eccezione)
            {
                MessageBox.Show(TraceSqlException(eccezione, command), SelriZo.Dictionary.DictionaryHelper.GetString(DictionaryConstants.ERROR_SQL_COMMAND), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (!originalState.Equals(ConnectionState.Open) && AccessMode.Equals(OperationMode.CloseConnection))
                {
                    Connection.Close();
                }
            }
            return retVal;
        }

        /// <summary>
        /// A null scalar, as from a query with no rows, gives 0. Any other value is cast to int, so
        /// a DBNull result goes to the catch and also gives 0 after the message.
        /// </summary>
        public static int ExecScalarIntCommand(OleDbCommand command)
        {
            int retVal = 0;
            ConnectionState originalState = command.Connection.State;
            try
            {
                if (!originalState.Equals(ConnectionState.Open))
                {
                    command.Connection.Open();
                }

                object obj = command.ExecuteScalar();
                if (obj != null)
                {
                    retVal = (int)obj;
                }
                else
                {
                    retVal = 0;
                }
            }
            catch (Exception eccezione)
            {
                MessageBox.Show(TraceSqlException(eccezione, command), SelriZo.Dictionary.DictionaryHelper.GetString(DictionaryConstants.ERROR_SQL_COMMAND), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (!originalState.Equals(ConnectionState.Open) && AccessMode.Equals(OperationMode.CloseConnection))
                    command.Connection.Close();
            }
            return retVal;
        }

        /// <summary>
        /// A NULL value gives "" because DBNull.ToString() is empty, and no rows also gives "".
        /// </summary>
        public static string ExecScalarStringCommand(OleDbCommand command)
        {


            // Opens the shared Connection, as ExecScalarObjectCommand does, rather than
            // command.Connection.
            string retVal = String.Empty;
            ConnectionState originalState = Connection.State;
            try
            {
                if (!originalState.Equals(ConnectionState.Open))
                {
                    Connection.Open();
                }

                object result = command.ExecuteScalar();
                if (result != null)
                    retVal = result.ToString();
            }
            catch (Exception eccezione)
            {
                MessageBox.Show(TraceSqlException(eccezione, command), SelriZo.Dictionary.DictionaryHelper.GetString(DictionaryConstants.ERROR_SQL_COMMAND), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (!originalState.Equals(ConnectionState.Open) && AccessMode.Equals(OperationMode.CloseConnection))
                {
                    Connection.Close();
                }
            }
            return retVal;
        }

        /// <summary>
        /// The adapter runs the command on the command's own connection. This method only opens the
        /// shared Connection beforehand and closes it afterwards under the usual AccessMode rule.
        /// After an error the DataSet holds whatever was filled before it.
        /// </summary>
        public static DataSet ExecDatasetCommand(OleDbCommand command)
        {
            OleDbDataAdapter da = new OleDbDataAdapter();
            da.SelectCommand = command;
            DataSet retDs = new DataSet();

            ConnectionState originalState = Connection.State;
            try
            {
                if (!originalState.Equals(ConnectionState.Open))
                {
                    Connection.Open();
                }

                da.Fill(retDs);
            }
            catch (Exception eccezione)
            {
                MessageBox.Show(TraceSqlException(eccezione, command), SelriZo.Dictionary.DictionaryHelper.GetString(DictionaryConstants.ERROR_SQL_COMMAND), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (!originalState.Equals(ConnectionState.Open) && AccessMode.Equals(OperationMode.CloseConnection))
                {
                    Connection.Close();
                }
            }

            return retDs;
        }

        /// <summary>
        /// Uses the command's connection and shows a separate error title for table reads. Returns
        /// an empty or partly filled table on failure.
        /// </summary>
        public static DataTable GetDataTable(OleDbCommand command)
        {
            OleDbDataAdapter da = new OleDbDataAdapter();
            da.SelectCommand = command;
            DataTable table = new DataTable();

            ConnectionState originalState = command.Connection.State;
            try
            {
                if (!originalState.Equals(ConnectionState.Open))
                {
                    command.Connection.Open();
                }
                da.Fill(table);
            }
            catch (Exception eccezione)
            {
                MessageBox.Show(TraceSqlException(eccezione, command), SelriZo.Dictionary.DictionaryHelper.GetString(DictionaryConstants.ERROR_SQL_COMMAND_GETTABLE), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (!originalState.Equals(ConnectionState.Open) && AccessMode.Equals(OperationMode.CloseConnection))
                {
                    command.Connection.Close();
                }
            }
            return table;
        }

        /// <summary>
        /// No open or close happens here. Inside a transaction the command must already carry an
        /// open connection and its transaction, and the caller keeps ownership of that connection.
        /// </summary>
        public static DataTable GetTransactionDataTable(OleDbCommand command)
        {
            OleDbDataAdapter da = new OleDbDataAdapter();
            da.SelectCommand = command;
            DataTable table = new DataTable();
            try
            {
                da.Fill(table);
            }
            catch (Exception eccezione)
            {
                MessageBox.Show(TraceSqlException(eccezione, command), SelriZo.Dictionary.DictionaryHelper.GetString(DictionaryConstants.ERROR_SQL_COMMAND_GETTABLE), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return table;
        }


        /// <summary>
        /// Same as GetTransactionDataTable, but fills a DataSet with one table per result set.
        /// </summary>
        public static DataSet GetTransactionDataSet(OleDbCommand command)
        {
            OleDbDataAdapter da = new OleDbDataAdapter();
            da.SelectCommand = command;
            DataSet ds = new DataSet();
            try
            {
                da.Fill(ds);
            }
            catch (Exception eccezione)
            {
                MessageBox.Show(TraceSqlException(eccezione, command), SelriZo.Dictionary.DictionaryHelper.GetString(DictionaryConstants.ERROR_SQL_COMMAND_GETTABLE), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return ds;
        }

        /// <summary>
        /// Callers must check for null, which is returned after a failed begin; a connection opened
        /// here is then closed again. On success the connection stays open whatever AccessMode
        /// says. The caller must commit or roll back the returned transaction and close the
        /// connection if wanted.
        /// </summary>
        public static OleDbTransaction StartTransaction(string transactionName)
        {
            transactionConnOriginalState = Connection.State;
            try
            {
                if (!transactionConnOriginalState.Equals(ConnectionState.Open))
                {
                    Connection.Open();
                }

                // The transaction starts on the shared Connection, so every command enlisted in it
                // must use Connection.
                return Connection.BeginTransaction();
            }
            catch (OleDbException exc)
            {
                MessageBox.Show(exc.Message, "Begin transaction", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (!transactionConnOriginalState.Equals(ConnectionState.Open))
                {
                    Connection.Close();
                }
                return null;
            }
        }

        /// <summary>
        /// Runs on whatever connection and transaction the command already has; the caller opens
        /// it, usually through StartTransaction. Returns the affected rows, or 0 after the error is
        /// shown.
        /// </summary>
        public static int ExecTransactionCommand(OleDbCommand command)
        {
            int retVal = 0;
            try
            {
                retVal = command.ExecuteNonQuery();
            }
            catch (Exception eccezione)
            {
                MessageBox.Show(TraceSqlException(eccezione, command), SelriZo.Dictionary.DictionaryHelper.GetString(DictionaryConstants.ERROR_SQL_EXEC_TRANS_COMMAND), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return retVal;
        }

        /// <summary>
        /// Casts the scalar straight to int. On any error only the exception message is shown,
        /// without the SQL text or parameters, and 0 is returned.
        /// </summary>
        public static int ExecScalarTransactionCommand(OleDbCommand command)
        {
            int retVal = 0;
            try
            {
                retVal = (int)command.ExecuteScalar();
            }
            catch (Exception eccezione)
            {
                MessageBox.Show(eccezione.Message, SelriZo.Dictionary.DictionaryHelper.GetString(DictionaryConstants.ERROR_SQL_EXEC_SCALAR_TRANS_COMMAND), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return retVal;
        }

        #endregion

        #region Connection handling
        /// <summary>
        /// Always ends with the connection closed when it succeeds, even if it was open before.
        /// Calling it during an open transaction or with a reader in use will interfere with them.
        /// A connection that is already open is not opened again.
        /// </summary>
        public static bool TestConnection()
        {
            bool retVal = false;
            if (Connection != null)
            {
                try
                {
                    if (!Connection.State.Equals(ConnectionState.Open))
                    {
                        Connection.Open();
                    }
                    // Checks the state after Open instead of trusting Open alone, so true comes
                    // only when the connection actually reached the Open state.
                    if (Connection.State == ConnectionState.Open)
                    {
                        retVal = true;
                    }
                    Connection.Close();
                }
                catch (Exception eccez)
                {
                    MessageBox.Show(eccez.Message, "DB Connection error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns true only when it closed a connection that was not already closed. The field is
        /// not cleared, so the next command reopens the same connection object.
        /// </summary>
        public static bool CloseConnection()
        {
            bool retVal = false;
            if ((Connection != null) && (!Connection.State.Equals(ConnectionState.Closed)))
            {
                try
                {
                    Connection.Close();
                    retVal = true;
                }
                catch (Exception eccez)
                {
                    MessageBox.Show(eccez.Message, "DB Connection error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Takes the field by ref, so clearing the parameter also clears _connection or
        /// _systemConnection, and the next read of Connection or SystemConnection builds a new
        /// object. Errors from close or dispose are swallowed, and in that case the field stays
        /// set.
        /// </summary>
        private static void FreeConnection(ref OleDbConnection connection, bool disposing)
        {
            if (connection != null)
            {
                try
                {
                    if (connection.State.Equals(ConnectionState.Open))
                    {
                        connection.Close();
                    }

                    connection.Dispose();
                    connection = null;

                    if (disposing)
                    {
                        // GC.Collect forces a full garbage collection, which is why it runs only
                        // when disposing is true.
                        GC.Collect();
                    }

                    connection = null;
                }
                catch (Exception)
                {
                    // empty
                }
            }
        }

        /// <summary>
        /// Frees the main database connection through FreeConnection.
        /// </summary>
        public static void FreeSiteConnection(bool disposing)
        {
            FreeConnection(ref _connection, disposing);
        }

        public static void FreeSystemConnection(bool disposing)
        {
            FreeConnection(ref _systemConnection, disposing);
        }

        /// <summary>
        /// Passes false to each free call, so the garbage collection runs once at the end instead
        /// of up to three times.
        /// </summary>
        public static void FreeAllConnections(bool disposing)
        {
            FreeSiteConnection(false);
            FreeSystemConnection(false);

            if (disposing)
            {
                GC.Collect();
            }
        }
        #endregion

        #region routine separate per la traccia degli errori
        /// <summary>
        /// Crea il messaggio di traccia da mostrare e/o scrivere di un errore di comando SQL
        /// </summary>
        /// <param name="sqlAction">Comando che ha generato l'errore</param>
        private static string TraceSqlActionDetails(string sqlAction)
        {
            // Returns the SQL text as it is, since a plain string has no parameters to list.
            string retVal = sqlAction;

            return retVal;
        }

        /// <summary>
        /// Crea il messaggio di traccia da mostrare e/o scrivere di un errore di comando SQL
        /// </summary>
        /// <param name="command">Comando che ha generato l'errore</param>
        private static string TraceSqlActionDetails(OleDbCommand command)
        {
            // Builds the command text, followed by one line per parameter with its OleDb type,
            // name and value when parameters exist. Example: text "UPDATE T SET a = ? WHERE id =
            // ?" with an Integer parameter p1 = 5 gives the text, then "PARAMETERS:", then
            // "Integer p1: 5" on its own line.
            string retVal = command.CommandText;
            if (command.Parameters.Count > 0)
            {
                retVal += "\n\rPARAMETERS:";

                for (int i = 0; i < command.Parameters.Count; i++)
                {
                    retVal += string.Format("\n\r{0} {1}: {2}", command.Parameters[i].OleDbType, command.Parameters[i].ParameterName, command.Parameters[i].Value);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Crea il messaggio di traccia da mostrare e/o scrivere di un errore di comando SQL
        /// </summary>
        /// <param name="ex">Eccezione generata</param>
        /// <param name="sqlAction">Comando che ha generato l'errore</param>
        private static string TraceSqlException(Exception ex, string sqlAction)
        {
            // The message is laid out as the exception text, then "in:" with the exception source,
            // then the SQL details, each part separated by "\n\r".
            string retVal = string.Format("{0}\n\rin: {1}\n\r{2}", ex.Message, ex.Source, TraceSqlActionDetails(sqlAction));
            return retVal;
        }

        /// <summary>
        /// Crea il messaggio di traccia da mostrare e/o scrivere di un errore di comando SQL
        /// </summary>
        /// <param name="ex">Eccezione generata</param>
        /// <param name="command">Comando che ha generato l'errore</param>
        private static string TraceSqlException(Exception ex, OleDbCommand command)
        {
            // Same layout as the string overload, but the details also list the command's
            // parameters.
            string retVal = string.Format("{0}\n\rin: {1}\n\r{2}", ex.Message, ex.Source, TraceSqlActionDetails(command));
            return retVal;
        }
        #endregion

        /// <summary>
        /// WHERE 1=0 returns no rows, so only the column layout is read. FillSchema with
        /// SchemaType.Source takes column types and keys from the database. The name is placed
        /// directly in the SQL text. Errors are shown and an empty table is returned.
        /// </summary>
        public static DataTable GetTableSchema(string tableName)
        {
            DataTable table = new DataTable();
            string selectSql = string.Format("SELECT * FROM {0} WHERE 1=0", tableName);
            using (OleDbDataAdapter adapter = new OleDbDataAdapter(selectSql, Connection))
            {
                try
                {
                    adapter.FillSchema(table, SchemaType.Source);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Errore accesso database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return table;
        }

    }

    /// <summary>
    /// Static helpers for building Jet SQL text and for compacting an MDB file. They do not use
    /// DBConnection's shared connections.
    /// </summary>
    public class DbUtils
    {
        /// <summary>
        /// Converte una data (solo la data) nel formato utilizzabile nella clausola where degli statement SQL per Access
        /// </summary>
        public static string DateToDb(DateTime inputDate)
        {
            // The dots in the format are literal, so the text is year, month and day with dot
            // separators whatever the current culture. There is no time part.
            return inputDate.ToString("yyyy.MM.dd");
        }

        /// <summary>
        /// Converte un'ora (solo l'ora) nel formato utilizzabile nella clausola where degli statement SQL per Access
        /// </summary>
        public static string TimeToDb(DateTime inputTime)
        {
            // HH is the 24-hour clock, so 2:05:09 PM becomes "14.05.09".
            return inputTime.ToString("HH.mm.ss");
        }

        /// <summary>
        /// Converte una stringa in formato "yyyy.MM.dd" in un DateTime
        /// </summary>
        /// <param name="dbDate">Data (in formato non standard) derivante dal database</param>
        /// <returns>Data in formato standard</returns>
        public static DateTime DateFromDb(string dbDate)
        {
            // Appends a midnight time and parses with the current culture. When parsing fails,
            // TryParse leaves date at DateTime.MinValue, which is returned without any error.
            DateTime date;
            DateTime.TryParse(dbDate + " 00:00:00", out date);
            return date;
        }

        /// <summary>
        /// Converte una stringa in formato "HH.mm.ss" in un DateTime
        /// </summary>
        /// <param name="dbTime">Ora (in formato non standard) derivante dal database</param>
        /// <returns>Ora in formato standard</returns>
        public static DateTime TimeFromDb(string dbTime)
        {
            // Dots become colons so the text parses as a standard time; for example "14.05.09"
            // becomes "14:05:09". The fixed date prefix only gives the parser a full date, and
            // DateTime.MinValue is returned on failure.
            dbTime = dbTime.Replace('.', ':');
            DateTime date;
            DateTime.TryParse("2000.01.01 " + dbTime, out date);
            return date;
        }

        /// <summary>
        /// Sostituisce, in una stringa, i singoli apici con doppi apici.
        /// </summary>
        /// <param name="inputText">La stringa da convertire</param>
        /// <returns>La stringa con gli apici raddoppiati</returns>
        public static string FixSqlText(string inputText)
        {
            // Doubling each quote lets the text sit inside a single-quoted SQL literal; for
            // example "l'acqua" becomes "l''acqua". Nothing else in the text is changed.
            return inputText.Replace("'", "''");
        }

        /// <summary>
        /// Wraps the value for a LIKE match anywhere in a field, so "abc" becomes "%abc%". A value
        /// that already contains a % anywhere is returned unchanged, so "ab%" stays a prefix match.
        /// </summary>
        public static string SurroundWithPerc(string value)
        {
            if (value.Contains("%"))
            {
                return value;
            }
            else
            {
                return '%' + value + '%';
            }
        }

        /// <summary>
        /// Compacts the source file into tempFilePath through a Jet COM engine created by late
        /// binding, then replaces newDbFilePath with the result. Returns true only when the temp
        /// file exists after compaction. Any exception, including a missing COM engine, gives
        /// false.
        /// </summary>
        public static bool CompactAccessDatabase(string originalDbFilePath, string newDbFilePath, string tempFilePath)
        {
            bool compactResult = false;
            string sourceConnStr = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}", originalDbFilePath);

            try
            {
                // Late bind to Jet Object library to compact/restructure database.
                Object jro = Activator.CreateInstance(Type.GetType("JRO.JetEngine"));
                Object[] args = {
									sourceConnStr,
									string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Jet OLEDB:Engine Type=5", tempFilePath)};
                // Invoke CompactDatabase
                jro.GetType().InvokeMember("CompactDatabase", BindingFlags.InvokeMethod, null, jro, args);

                // Check to see if compacting succeeded
                if (File.Exists(tempFilePath))
                {
                    // File.Delete does not throw when the file is absent, so a first compaction
                    // into a new path works. The move then needs newDbFilePath to be free.
                    File.Delete(newDbFilePath);
                    File.Move(tempFilePath, newDbFilePath);
                    compactResult = true;
                }

                // Release Jet Object library.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(jro);
                jro = null;
            }
            catch (Exception)
            {
                compactResult = false;
            }

            return compactResult;
        }



    }


}
