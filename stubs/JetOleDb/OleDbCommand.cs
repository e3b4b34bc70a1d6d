// Stands in for System.Data.OleDb.OleDbCommand over the Jet 4.0 provider, run on SQLite through
// Mono.Data.Sqlite. Jet's ways that the callers rely on: parameters bound by position; a
// StoredProcedure is the saved query of that name, whose SQL the database file keeps in its
// SavedQueries table; SELECT @@IDENTITY, LEFT() and RIGHT(); every integer comes back as Int32.
using System.Collections.Generic;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Unlike the real OleDbCommand, which derives from DbCommand and so is IDisposable, this stub
    /// has no base class and no Dispose. Each Execute call builds its own SqliteCommand and
    /// disposes it.
    /// </summary>
    public sealed class OleDbCommand
    {
        private readonly OleDbParameterCollection _parameters = new OleDbParameterCollection();

        public OleDbCommand()
            : this(null, null)
        {
        }

        public OleDbCommand(string commandText)
            : this(commandText, null)
        {
        }

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
            CommandType = CommandType.Text;
        }

        public string CommandText { get; set; }

        public CommandType CommandType { get; set; }

        public OleDbConnection Connection { get; set; }

        /// <summary>
        /// Kept for the callers; SQLite runs every command of a connection inside its pending
        /// transaction.
        /// </summary>
        public OleDbTransaction Transaction { get; set; }

        public OleDbParameterCollection Parameters
        {
            get { return _parameters; }
        }

        public int ExecuteNonQuery()
        {
            try
            {
                using (SqliteCommand command = ToSqlite())
                {
                    return command.ExecuteNonQuery();
                }
            }
            catch (SqliteException e)
            {
                throw new OleDbException(e);
            }
        }

        public object ExecuteScalar()
        {
            try
            {
                using (SqliteCommand command = ToSqlite())
                {
                    return JetValue(command.ExecuteScalar());
                }
            }
            catch (SqliteException e)
            {
                throw new OleDbException(e);
            }
        }

        public OleDbCommand Clone()
        {
            OleDbCommand copy = new OleDbCommand(CommandText, Connection);
            copy.CommandType = CommandType;
            copy.Transaction = Transaction;
            for (int i = 0; i < _parameters.Count; i++)
            {
                OleDbParameter parameter = _parameters[i];
                copy.Parameters.Add(parameter.ParameterName, parameter.OleDbType).Value = parameter.Value;
            }
            return copy;
        }

        /// <summary>
        /// Reads the result into table, adding the columns it lacks. Columns are typed as Jet
        /// types them: Int32 for every integer, String where SQLite cannot tell the type.
        /// </summary>
        internal int Fill(DataTable table, bool schemaOnly)
        {
            int rows = 0;
            try
            {
                using (SqliteCommand command = ToSqlite())
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    DataColumn[] columns = new DataColumn[reader.FieldCount];
                    for (int i = 0; i < columns.Length; i++)
                    {
                        string name = reader.GetName(i);
                        Type type = reader.GetFieldType(i);
                        if (type == typeof(long))
                        {
                            type = typeof(int);
                        }
                        else if (type == typeof(object))
                        {
                            type = typeof(string);
                        }
                        columns[i] = table.Columns.Contains(name) ? table.Columns[name] : table.Columns.Add(name, type);
                    }
                    if (schemaOnly)
                    {
                        return 0;
                    }
                    while (reader.Read())
                    {
                        DataRow row = table.NewRow();
                        for (int i = 0; i < columns.Length; i++)
                        {
                            row[columns[i]] = JetValue(reader.GetValue(i));
                        }
                        table.Rows.Add(row);
                        row.AcceptChanges();
                        rows++;
                    }
                }
            }
            catch (SqliteException e)
            {
                throw new OleDbException(e);
            }
            return rows;
        }

        private static object JetValue(object value)
        {
            return value is long ? (object)checked((int)(long)value) : value;
        }

        private SqliteCommand ToSqlite()
        {
            // The real OleDbCommand also refuses to run when CommandText is empty, or when its
            // connection has a pending transaction that Transaction does not name; this stub
            // checks only Connection.
            if (Connection == null)
            {
                throw new InvalidOperationException("The Connection property has not been initialized.");
            }
            SqliteConnection connection = Connection.Sqlite;
            string sql = CommandType == CommandType.StoredProcedure ? SavedQuery(connection, CommandText) : CommandText;
            List<string> slots = new List<string>();
            SqliteCommand command = new SqliteCommand(JetSql.Translate(sql, slots), connection);
            if (slots.Count > _parameters.Count)
            {
                command.Dispose();
                throw new OleDbException("No value given for one or more required parameters.");
            }
            for (int i = 0; i < slots.Count; i++)
            {
                command.Parameters.Add(new SqliteParameter(JetSql.Slot(i), _parameters[i].JetValue()));
            }
            return command;
        }

        private static string SavedQuery(SqliteConnection connection, string name)
        {
            using (SqliteCommand command = new SqliteCommand("SELECT SqlText FROM SavedQueries WHERE Name = @p0", connection))
            {
                command.Parameters.Add(new SqliteParameter("@p0", name));
                object sql = command.ExecuteScalar();
                if (sql == null || sql is DBNull)
                {
                    throw new OleDbException(string.Format("Cannot find the input table or query '{0}'.", name));
                }
                return sql.ToString();
            }
        }
    }

    /// <summary>
    /// Rewrites Jet SQL for SQLite: each distinct @name (and each ?) becomes a numbered slot in the
    /// order it first appears, @@IDENTITY the connection's last autonumber, LEFT/RIGHT substr()
    /// compared without case. Quoted text and [names] pass unchanged.
    /// </summary>
    internal static class JetSql
    {
        internal static string Slot(int index)
        {
            return "@p" + index;
        }

        internal static string Translate(string sql, List<string> slots)
        {
            StringBuilder result = new StringBuilder();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                // Jet reads "text" as a string literal. SQLite reads a double-quoted word as a
                // name and falls back to a string only when no column has that name, so
                // double-quoted Jet literals passed through unchanged can behave differently here.
                if (c == '\'' || c == '"' || c == '[')
                {
                    int end = QuotedEnd(sql, i);
                    result.Append(sql, i, end - i);
                    i = end;
                }
                else if (c == '@' && i + 1 < sql.Length && sql[i + 1] == '@')
                {
                    int end = WordEnd(sql, i + 2);
                    string word = sql.Substring(i + 2, end - i - 2);
                    result.Append(word.Equals("IDENTITY", StringComparison.OrdinalIgnoreCase) ? "last_insert_rowid()" : sql.Substring(i, end - i));
                    i = end;
                }
                else if (c == '@' || c == '?')
                {
                    int end = c == '@' ? WordEnd(sql, i + 1) : i + 1;
                    string name = c == '@' ? sql.Substring(i, end - i) : null;
                    int slot = name == null ? -1 : slots.FindIndex(s => string.Equals(s, name, StringComparison.OrdinalIgnoreCase));
                    if (slot < 0)
                    {
                        slot = slots.Count;
                        slots.Add(name);
                    }
                    result.Append(Slot(slot));
                    i = end;
                }
                else if (IsWordChar(c) && (i == 0 || !(IsWordChar(sql[i - 1]) || sql[i - 1] == '.')))
                {
                    int end = WordEnd(sql, i);
                    string word = sql.Substring(i, end - i);
                    int open = end;
                    while (open < sql.Length && char.IsWhiteSpace(sql[open]))
                    {
                        open++;
                    }
                    bool left = word.Equals("LEFT", StringComparison.OrdinalIgnoreCase);
                    if ((left || word.Equals("RIGHT", StringComparison.OrdinalIgnoreCase)) && open < sql.Length && sql[open] == '(')
                    {
                        List<string> args = new List<string>();
                        i = Arguments(sql, open, args);
                        if (args.Count != 2)
                        {
                            throw new OleDbException(string.Format("Wrong number of arguments used with function {0}.", word));
                        }
                        string text = Translate(args[0], slots);
                        string length = Translate(args[1], slots);
                        // Only these LEFT/RIGHT results get NOCASE. Other text comparisons keep
                        // SQLite's case-sensitive BINARY default unless a column is declared
                        // otherwise, whereas Jet compares text without case. NOCASE also folds
                        // only ASCII letters.
                        result.AppendFormat(left ? "(substr({0}, 1, {1}) COLLATE NOCASE)" : "(substr({0}, -({1}), {1}) COLLATE NOCASE)", text, length);
                    }
                    else
                    {
                        result.Append(word);
                        i = end;
                    }
                }
                else
                {
                    result.Append(c);
                    i++;
                }
            }
            return result.ToString();
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }

        private static int WordEnd(string sql, int i)
        {
            while (i < sql.Length && IsWordChar(sql[i]))
            {
                i++;
            }
            return i;
        }

        private static int QuotedEnd(string sql, int i)
        {
            char close = sql[i] == '[' ? ']' : sql[i];
            int end = sql.IndexOf(close, i + 1);
            return end < 0 ? sql.Length : end + 1;
        }

        /// <summary>
        /// Splits the parenthesised list at open into its top-level arguments; returns the index
        /// after the closing parenthesis.
        /// </summary>
        private static int Arguments(string sql, int open, List<string> args)
        {
            int depth = 0;
            int start = open + 1;
            int i = open;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (c == '\'' || c == '"' || c == '[')
                {
                    i = QuotedEnd(sql, i);
                    continue;
                }
                if (c == '(')
                {
                    depth++;
                }
                else if (c == ')' && --depth == 0)
                {
                    args.Add(sql.Substring(start, i - start));
                    return i + 1;
                }
                else if (c == ',' && depth == 1)
                {
                    args.Add(sql.Substring(start, i - start));
                    start = i + 1;
                }
                i++;
            }
            throw new OleDbException("Syntax error: missing closing parenthesis.");
        }
    }
}
