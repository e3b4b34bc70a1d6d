/*
 * Reads and writes an access-control site database through OLE DB. It covers the single site row,
 * controllers with their time periods and relays, users with their groups, transmitters and
 * Wiegand codes, events, and modem dialog scripts held in a separate system database reached
 * through DBConnection.SystemConnection. Every query runs through the shared static DBConnection
 * helper, which supplies the current connection, transactions and the execute and read methods.
 * Controller and user writes follow a fixed order: the body row is inserted or updated first, a
 * new row's identity becomes the object's Id, and the child rows are then deleted and reinserted
 * on one transaction that is committed only when every step succeeds. Reads rebuild the objects in
 * the same order and fill child collections whose keys must already exist. Several user-write
 * commands are built once and cached in static fields, so successive calls share those command
 * objects and their parameter values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using SelriZo.Common;


namespace SelriZo.AccessPersistence
{
    /// <summary>
    /// Public class use for dealing with all database operations
    /// </summary>
    public class SiteConfiguration
    {
        #region Private constants

        /// <summary>
        /// Value stored in the User1Pwd column by WriteSiteInfoToDb whenever the site's User1
        /// password is null or empty. Reading the site back therefore returns this value, not an
        /// empty string, for User1.
        /// </summary>
        private const string DEFAULT_USER1_PASSWORD = "11111";
        #endregion
        #region Private fields --------------------


        /// <summary>
        /// Use for inserting User Body database records
        /// </summary>
        private static OleDbCommand _cmdInsertUserBody;

        /// <summary>
        /// Use for updating User Body database records
        /// </summary>
        private static OleDbCommand _cmdUpdateUserBody;

        /// <summary>
        /// Use for updating site user's groups database records
        /// </summary>
        private static OleDbCommand _cmdInsertUserGroups;

        /// <summary>
        /// Use for updating site user's groups database records
        /// </summary>
        private static OleDbCommand _cmdDeleteUserGroups;

        /// <summary>
        ///  Use for updating site user's (transmitters) database records
        /// </summary>
        private static OleDbCommand _cmdDeleteUserTransmitters;

        /// <summary>
        /// Use for updating site user's (transmitters) database records
        /// </summary>
        private static OleDbCommand _cmdInsertUserTransmitters;

        /// <summary>
        /// Use for updating site user's (transmitters) database records
        /// </summary>
        private static OleDbCommand _cmdInsertUserTransmitterButtons;

        /// <summary>
        /// Use for updating site user's (wiegands) database records
        /// </summary>
        private static OleDbCommand _cmdDeleteUserWiegands;

        /// <summary>
        /// Use for updating site user's (wiegands) database records
        /// </summary>
        private static OleDbCommand _cmdInsertUserWiegands;

        /// <summary>
        /// Use for updating site user's (wiegands) database records
        /// </summary>
        private static OleDbCommand _cmdInsertUserWiegandGroups;

        /// <summary>
        /// Use for deleting site users
        /// </summary>
        private static OleDbCommand _cmdDeleteUser;
        #endregion
        #region Public properties ---------------



        #endregion
        #region Public methods required by Store interface



        #endregion
        #region Public static methods ---------------

        /// <summary>
        /// Releases the site connection by calling DBConnection.FreeSiteConnection with true. The
        /// cached user commands keep their old Connection reference until their getter is read
        /// again, because the getter is what reassigns DBConnection.Connection.
        /// </summary>
        public static void FreeDbConnection()
        {
            DBConnection.FreeSiteConnection(true);
        }

        /// <summary>
        /// Passes the caller's disposing flag straight to DBConnection.FreeAllConnections. Unlike
        /// FreeDbConnection, the flag is not fixed here.
        /// </summary>
        public static void FreeAllConnections(bool disposing)
        {
            DBConnection.FreeAllConnections(disposing);
        }

        #endregion
        #region  Private properties --------------------

        /// <summary>
        /// Sql command for inserting site user body into database
        /// </summary>
        private static OleDbCommand CmdInsertUserBody
        {
            get
            {
                // The command is created only on the first read. Later reads return the same
                // object with the same parameter collection, so values set during one user write
                // remain on it until WriteUserBodyCommandPopulate overwrites them on the next
                // write.
                if (_cmdInsertUserBody == null)
                {
                    // The column list and the placeholder list name the same nine fields in the
                    // same order. Notes is bracketed in the column list as a quoted identifier.
                    string sqlText = "INSERT INTO USERS ";
                    sqlText += "(FirstName, LastName,Address, Phone, Mobile, TimeScheduleID,PictureFilename, Status, [Notes]) ";
                    sqlText += " VALUES ";
                    sqlText += "(@FirstName, @LastName,@Address,@Phone, @Mobile, @TimeScheduleID, @PictureFilename,@Status, @Notes) ";
                    _cmdInsertUserBody = new OleDbCommand(sqlText);
                    // OLE DB binds parameters by position, not by name, so these Add calls must
                    // stay in the same order as the placeholders in the VALUES list.
                    _cmdInsertUserBody.Parameters.Add("@FirstName", OleDbType.VarChar);
                    _cmdInsertUserBody.Parameters.Add("@LastName", OleDbType.VarChar);
                    _cmdInsertUserBody.Parameters.Add("@Address", OleDbType.VarChar);
                    _cmdInsertUserBody.Parameters.Add("@Phone", OleDbType.VarChar);
                    _cmdInsertUserBody.Parameters.Add("@Mobile", OleDbType.VarChar);
                    _cmdInsertUserBody.Parameters.Add("@TimeScheduleID", OleDbType.Integer);
                    _cmdInsertUserBody.Parameters.Add("@PictureFilename", OleDbType.VarChar);
                    _cmdInsertUserBody.Parameters.Add("@Status", OleDbType.Integer);
                    _cmdInsertUserBody.Parameters.Add("@Notes", OleDbType.VarChar);

                    _cmdInsertUserBody.CommandType = CommandType.Text;
                }
                // The command is built once and cached in a static field, but its connection is
                // set again on every read so it always uses the current DBConnection.Connection.
                _cmdInsertUserBody.Connection = DBConnection.Connection;
                return _cmdInsertUserBody;
            }
        }

        /// <summary>
        /// Sql command for updating site user body on database. Requires user id
        /// </summary>
        private static OleDbCommand CmdUpdateUserBody
        {
            get
            {
                // This is the same lazy build as the insert command, with ten parameters instead
                // of nine. WriteUserToDb picks this command exactly when user.Id is non-zero,
                // which is also the only case where WriteUserBodyCommandPopulate sets @Id.
                if (_cmdUpdateUserBody == null)
                {
                    string sqlText = "UPDATE USERS SET ";
                    sqlText += "FirstName= @FirstName, LastName = @LastName,Address= @Address,";
                    sqlText += " Phone= @Phone, Mobile= @Mobile, TimeScheduleID= @TimeScheduleID,";
                    sqlText += "PictureFilename = @PictureFilename, Status = @Status, [Notes] = @Notes ";
                    sqlText += " WHERE ID=@Id";
                    _cmdUpdateUserBody = new OleDbCommand(sqlText);
                    // Parameters are bound by position: this order must match the SET list, with
                    // @Id added last because the WHERE clause comes last.
                    _cmdUpdateUserBody.Parameters.Add("@FirstName", OleDbType.VarChar);
                    _cmdUpdateUserBody.Parameters.Add("@LastName", OleDbType.VarChar);
                    _cmdUpdateUserBody.Parameters.Add("@Address", OleDbType.VarChar);
                    _cmdUpdateUserBody.Parameters.Add("@Phone", OleDbType.VarChar);
                    _cmdUpdateUserBody.Parameters.Add("@Mobile", OleDbType.VarChar);
                    _cmdUpdateUserBody.Parameters.Add("@TimeScheduleID", OleDbType.Integer);
                    _cmdUpdateUserBody.Parameters.Add("@PictureFilename", OleDbType.VarChar);
                    _cmdUpdateUserBody.Parameters.Add("@Status", OleDbType.Integer);
                    _cmdUpdateUserBody.Parameters.Add("@Notes", OleDbType.VarChar);
                    _cmdUpdateUserBody.Parameters.Add("@Id", OleDbType.Integer);
                    _cmdUpdateUserBody.CommandType = CommandType.Text;
                }
                _cmdUpdateUserBody.Connection = DBConnection.Connection;
                return _cmdUpdateUserBody;
            }
        }

        private static OleDbCommand CmdInsertUserGroups
        {
            get
            {
                if (_cmdInsertUserGroups == null)
                {
                    string sqlText = "INSERT INTO UserGroups (UserID, RalrefenGroup) ";
                    sqlText += " VALUES ";
                    sqlText += "(@UserID, @RalrefenGroup)";
                    _cmdInsertUserGroups = new OleDbCommand(sqlText);
                    _cmdInsertUserGroups.Parameters.Add("@UserID", OleDbType.Integer);
                    _cmdInsertUserGroups.Parameters.Add("@RalrefenGroup", OleDbType.Integer);
                    _cmdInsertUserGroups.CommandType = CommandType.Text;
                }
                _cmdInsertUserGroups.Connection = DBConnection.Connection;
                return _cmdInsertUserGroups;
            }
        }
        /// <summary>
        /// This is a cached delete of every UserGroups row of one user. WriteUserGroupsToDb runs it
        /// before reinserting the current groups, so the table ends up holding exactly the user's
        /// non-zero groups.
        /// </summary>
        private static OleDbCommand CmdDeleteUserGroups
        {
            get
            {
                if (_cmdDeleteUserGroups == null)
                {
                    _cmdDeleteUserGroups = new OleDbCommand("DELETE FROM  UserGroups WHERE UserID = @UserID");
                    _cmdDeleteUserGroups.Parameters.Add("@UserID", OleDbType.Integer);
                    _cmdDeleteUserGroups.CommandType = CommandType.Text;
                }
                _cmdDeleteUserGroups.Connection = DBConnection.Connection;
                return _cmdDeleteUserGroups;
            }
        }

        /// <summary>
        /// This is a cached delete of all UserTransmitters rows for one user. The statement names
        /// only UserTransmitters, so rows in TransmitterButtons are not part of this command.
        /// </summary>
        private static OleDbCommand CmdDeleteUserTransmitters
        {
            get
            {
                if (_cmdDeleteUserTransmitters == null)
                {
                    _cmdDeleteUserTransmitters = new OleDbCommand("DELETE FROM  UserTransmitters WHERE UserID = @UserID");
                    _cmdDeleteUserTransmitters.Parameters.Add("@UserID", OleDbType.VarWChar);
                    _cmdDeleteUserTransmitters.CommandType = CommandType.Text;
                }
                _cmdDeleteUserTransmitters.Connection = DBConnection.Connection;
                return _cmdDeleteUserTransmitters;
            }
        }
        /// <summary>
        /// This is a cached insert of one transmitter row. WriteUserTransmittersToDb fills Prog
        /// with the transmitter's key in the user's Transmitters collection and ButtonsNumber with
        /// the count of its Buttons entries.
        /// </summary>
        private static OleDbCommand CmdInsertUserTransmitters
        {
            get
            {
                if (_cmdInsertUserTransmitters == null)
                {
                    string sqlText = "INSERT INTO UserTransmitters ";
                    sqlText += "(UserID, TransmitterCode, TransmitterType, ButtonsNumber, Prog) ";
                    sqlText += " VALUES ";
                    sqlText += "(@UserID, @TransmitterCode, @TransmitterType, @ButtonsNumber, @Prog)";
                    _cmdInsertUserTransmitters = new OleDbCommand(sqlText);
                    _cmdInsertUserTransmitters.Parameters.Add("@UserID", OleDbType.VarChar);
                    _cmdInsertUserTransmitters.Parameters.Add("@TransmitterCode", OleDbType.VarChar);
                    _cmdInsertUserTransmitters.Parameters.Add("@TransmitterType", OleDbType.Integer);
                    _cmdInsertUserTransmitters.Parameters.Add("@ButtonsNumber", OleDbType.Integer);
                    _cmdInsertUserTransmitters.Parameters.Add("@Prog", OleDbType.Integer);
                    _cmdInsertUserTransmitters.CommandType = CommandType.Text;
                }
                _cmdInsertUserTransmitters.Connection = DBConnection.Connection;
                return _cmdInsertUserTransmitters;
            }
        }

        /// <summary>
        /// This is a cached insert of one button row. It is linked to its transmitter by
        /// TransmitterCode rather than by a user Id, so GetTransmitterButtons also looks buttons up
        /// by code.
        /// </summary>
        private static OleDbCommand CmdInsertUserTransmitterButtons
        {
            get
            {
                if (_cmdInsertUserTransmitterButtons == null)
                {
                    string sqlText = "INSERT INTO TransmitterButtons ";
                    sqlText += "(TransmitterCode, ButtonProg, Relay, RalrefenGroup) ";
                    sqlText += " VALUES ";
                    sqlText += "(@TransmitterCode, @ButtonProg, @Relay, @RalrefenGroup)";
                    _cmdInsertUserTransmitterButtons = new OleDbCommand(sqlText);
                    _cmdInsertUserTransmitterButtons.Parameters.Add("@TransmitterCode", OleDbType.VarChar);
                    _cmdInsertUserTransmitterButtons.Parameters.Add("@ButtonProg", OleDbType.Integer);
                    _cmdInsertUserTransmitterButtons.Parameters.Add("@Relay", OleDbType.Integer);
                    _cmdInsertUserTransmitterButtons.Parameters.Add("@RalrefenGroup", OleDbType.Integer);
                    _cmdInsertUserTransmitterButtons.CommandType = CommandType.Text;
                }
                _cmdInsertUserTransmitterButtons.Connection = DBConnection.Connection;
                return _cmdInsertUserTransmitterButtons;
            }
        }

        /// <summary>
        /// This is a cached delete of all UserWiegands rows for one user. WiegandGroups rows are
        /// keyed by code and are not named in this statement.
        /// </summary>
        private static OleDbCommand CmdDeleteUserWiegands
        {
            get
            {
                if (_cmdDeleteUserWiegands == null)
                {
                    _cmdDeleteUserWiegands = new OleDbCommand("DELETE FROM  UserWiegands WHERE UserID = @UserID");
                    _cmdDeleteUserWiegands.Parameters.Add("@UserID", OleDbType.VarWChar);
                    _cmdDeleteUserWiegands.CommandType = CommandType.Text;
                }
                _cmdDeleteUserWiegands.Connection = DBConnection.Connection;
                return _cmdDeleteUserWiegands;
            }
        }

        /// <summary>
        /// This is a cached insert of one Wiegand code row. Prog receives the slot key the code has
        /// in the user's Wiegands collection.
        /// </summary>
        private static OleDbCommand CmdInsertUserWiegands
        {
            get
            {
                if (_cmdInsertUserWiegands == null)
                {
                    string sqlText = "INSERT INTO UserWiegands ";
                    sqlText += "(UserID, WiegandCode, Prog) ";
                    sqlText += " VALUES ";
                    sqlText += "(@UserID, @WiegandCode, @Prog)";
                    _cmdInsertUserWiegands = new OleDbCommand(sqlText);
                    _cmdInsertUserWiegands.Parameters.Add("@UserID", OleDbType.VarChar);
                    _cmdInsertUserWiegands.Parameters.Add("@WiegandCode", OleDbType.VarChar);
                    _cmdInsertUserWiegands.Parameters.Add("@Prog", OleDbType.Integer);
                    _cmdInsertUserWiegands.CommandType = CommandType.Text;
                }
                _cmdInsertUserWiegands.Connection = DBConnection.Connection;
                return _cmdInsertUserWiegands;
            }
        }

        /// <summary>
        /// This is a cached insert of one group for a Wiegand code. It is linked by WiegandCode in
        /// the same way as the transmitter buttons, and GetWiegandGroups reads these rows back by
        /// code.
        /// </summary>
        private static OleDbCommand CmdInsertUserWiegandGroups
        {
            get
            {
                if (_cmdInsertUserWiegandGroups == null)
                {
                    string sqlText = "INSERT INTO WiegandGroups ";
                    sqlText += "(WiegandCode, RalrefenGroup) ";
                    sqlText += " VALUES ";
                    sqlText += "(@WiegandCode, @RalrefenGroup)";
                    _cmdInsertUserWiegandGroups = new OleDbCommand(sqlText);
                    _cmdInsertUserWiegandGroups.Parameters.Add("@WiegandCode", OleDbType.VarChar);
                    _cmdInsertUserWiegandGroups.Parameters.Add("@RalrefenGroup", OleDbType.Integer);
                    _cmdInsertUserWiegandGroups.CommandType = CommandType.Text;
                }
                _cmdInsertUserWiegandGroups.Connection = DBConnection.Connection;
                return _cmdInsertUserWiegandGroups;
            }
        }

        private static OleDbCommand CmdDeleteUser
        {
            get
            {
                if (_cmdDeleteUser == null)
                {
                    _cmdDeleteUser = new OleDbCommand("p_DeleteUserById");
                    _cmdDeleteUser.CommandType = CommandType.StoredProcedure;
                    _cmdDeleteUser.Parameters.Add("@User_Id", OleDbType.Integer);
                }
                _cmdDeleteUser.Connection = DBConnection.Connection;
                return _cmdDeleteUser;
            }
        }

        #endregion
        #region Private methods --------------------
        #region Common methods ================

        #region Controllers methods ----------------

        public DatabaseOpOutcome AddToDb(Controller controller)
        {
            DatabaseOpOutcome outcome = DatabaseOpOutcome.Failure;

            return outcome;
        }

        public DatabaseOpOutcome DeleteFromDb(Controller controller)
        {
            DatabaseOpOutcome outcome = DatabaseOpOutcome.Failure;
            return outcome;
        }

        public DatabaseOpOutcome UpdateOnDb(Controller controller)
        {
            DatabaseOpOutcome outcome = DatabaseOpOutcome.Failure;
            return outcome;
        }

        /// <summary>
        /// Saves the site row. A zero Id replaces the table's contents with a new row, and a
        /// non-zero Id updates the row with that Id. The result is Success only for a positive new
        /// Id on insert or exactly one changed row on update, and on Failure site.Id keeps the
        /// value it had.
        /// </summary>
        public static DatabaseOpOutcome WriteSiteInfoToDb(Site site)
        {
            DatabaseOpOutcome outcome = DatabaseOpOutcome.Failure;
            string sqlText = string.Empty;
            OleDbCommand command = new OleDbCommand();
            command.Connection = DBConnection.Connection;
            command.CommandType = CommandType.Text;
            // A zero Id clears the Site table first and then inserts. The table therefore always
            // holds a single site row, which GetSiteInfoFromDb reads as the first row.
            if (site.Id == 0)//delete all records if Site ID is zero
            {
                // The clearing delete runs as plain text through DBConnection.ExecCommand(string),
                // not through this parameterised command. The CommandText assigned here is
                // replaced further down before the command itself is executed.
                sqlText = "DELETE FROM Site";
                command.CommandText = sqlText;
                DBConnection.ExecCommand(sqlText);
            }
            // The UPDATE and INSERT texts list their six shared placeholders in the same order, so
            // the six parameters added below fit either statement. Only the trailing @Id differs
            // between them.
            if (site.Id != 0)
            {
                sqlText = "UPDATE Site SET";
                sqlText += " SiteName=@SiteName, Description=@Description,ConfiguratorPwd=@ConfiguratorPwd,";
                sqlText += "User1Pwd=@User1Pwd, User2Pwd=@User2Pwd, User3Pwd=@User3Pwd ";
                sqlText += " WHERE ID=@Id";
            }
            else
            {
                sqlText = "INSERT INTO Site ";
                sqlText += "(SiteName, Description,ConfiguratorPwd,User1Pwd, User2Pwd, User3Pwd)  ";
                sqlText += " VALUES ";
                sqlText += "(@SiteName, @Description,@ConfiguratorPwd,@User1Pwd, @User2Pwd, @User3Pwd) ";
            }
            // The three site text fields are written as they are. Unlike the User passwords below,
            // a null here is not replaced.
            command.Parameters.Add("@SiteName", OleDbType.VarChar).Value = site.SiteName;
            command.Parameters.Add("@Description", OleDbType.VarChar).Value = site.Description;
            command.Parameters.Add("@ConfiguratorPwd", OleDbType.VarChar).Value = site.ConfiguratorPwd;
            // An empty User1 password is stored as the default value, while empty User2 and User3
            // passwords are stored as empty strings.
            command.Parameters.Add("@User1Pwd", OleDbType.VarChar).Value = string.IsNullOrEmpty(site.User1Pwd) ? DEFAULT_USER1_PASSWORD : site.User1Pwd;
            command.Parameters.Add("@User2Pwd", OleDbType.VarChar).Value = string.IsNullOrEmpty(site.User2Pwd) ? string.Empty : site.User2Pwd;
            command.Parameters.Add("@User3Pwd", OleDbType.VarChar).Value = string.IsNullOrEmpty(site.User3Pwd) ? string.Empty : site.User3Pwd;
            // @Id is added only for the UPDATE. It comes last to match the position of the WHERE
            // placeholder.
            if (site.Id != 0)
            {
                command.Parameters.Add("@Id", OleDbType.Integer).Value = site.Id;
            }
            command.CommandText = sqlText;
            // This branch uses the same zero test as the SQL choice above, so an INSERT text is
            // always run through the new-Id helper and an UPDATE text through ExecCommand.
            if (site.Id == 0)
            {
                // An insert succeeds only when a positive new identity comes back, and the site
                // then takes that identity as its Id.
                int newSiteId = DBConnection.ExecSingleRowCommandPlusNewId(command);
                if (newSiteId > 0)
                {
                    outcome = DatabaseOpOutcome.Success;
                    site.Id = newSiteId;
                }
            }
            else
            {
                // An update counts as successful only when exactly one row was changed.
                int result = DBConnection.ExecCommand(command);
                if (result == 1)
                {
                    outcome = DatabaseOpOutcome.Success;
                }
            }
            return outcome;
        }

        /// <summary>
        /// Returns a new Site object on each call. Apart from the path stored in
        /// DBConnection.DbName, nothing is kept here between calls.
        /// </summary>
        public static Site GetSiteFromDb(string dbFilepath, bool detailed)
        {
            // The database path is set before any query, so GetSiteInfoFromDb and every later call
            // read from this file.
            DBConnection.DbName = dbFilepath;
            //Filename is the full database file path, including file extension
            //use this method to cache the currently selected site db path (either a site or system database)
            Site site = new Site(dbFilepath);
            // The Site is filled from the first row of the Site table of the file just selected.
            GetSiteInfoFromDb(site);
            return site;
        }

        /// <summary>
        /// Reads only the first row, however many the Site table holds. ID must be an integer
        /// column for the cast to succeed. Text columns go through ToString, so a DBNull value
        /// becomes an empty string.
        /// </summary>
        private static void GetSiteInfoFromDb(Site site)
        {
            string sqlText = "SELECT * from Site ";
            DataTable dt = DBConnection.GetDataTable(sqlText);
            // An empty Site table leaves the Site object with the values from its constructor.
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                site.Id = (int)row["ID"];
                site.SiteName = row["SiteName"].ToString();
                site.Description = row["Description"].ToString();
                site.ConfiguratorPwd = row["ConfiguratorPwd"].ToString();
                site.User1Pwd = row["User1Pwd"].ToString();
                site.User2Pwd = row["User2Pwd"].ToString();
                site.User3Pwd = row["User3Pwd"].ToString();
            }
        }

        /// <summary>
        /// Removes one controller's events from startDate onward, with no upper bound, matching the
        /// controller by SourceDeviceId. The test is &gt;=, so events dated exactly at startDate
        /// are removed too.
        /// </summary>
        public static void DeleteControllerEventsFromDate(DateTime startDate, int controllerId)
        {
            string sqlText = string.Empty;
            sqlText = "DELETE FROM EVENTS WHERE EventDate >= @StartDate AND SourceDeviceId = @ControllerId";
            OleDbCommand command = new OleDbCommand(sqlText);
            command.Connection = DBConnection.Connection;
            command.CommandType = CommandType.Text;
            // The parameters are added in the order StartDate then ControllerId, the same order
            // the placeholders appear in the WHERE clause.
            command.Parameters.Add("@StartDate", OleDbType.Date).Value = startDate;
            command.Parameters.Add("@ControllerId", OleDbType.Integer).Value = controllerId;
            // Errors from the delete are swallowed, so the caller gets no signal when no events
            // were removed.
            try
            {
                DBConnection.ExecCommand(command);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the Vw_ControllersList view as a raw DataTable ordered by ID.
        /// CheckUpdateSiteVersion may rebuild this view so that it includes a Group column.
        /// </summary>
        public static DataTable GetSiteControllersList()
        {
            string sqlText = "SELECT * from Vw_ControllersList order by ID";
            DataTable dt = DBConnection.GetDataTable(sqlText);
            return dt;
        }

        #region Controllers persistence ---------

        /*.................... *****************************
         * Write everything ----------------------
         * ********************************************/
        public static DatabaseOpOutcome WriteCompleteControllerToDb(Controller controller)
        {
            // Keeps the Id from before the write so the finally block can tell whether this call
            // created the row.
            int initialId = controller.Id;
            // outCome is what the caller receives, and it becomes Success only where the commit
            // runs. opOutcome carries the result of each step forward so that a failed step skips
            // the later ones.
            DatabaseOpOutcome outCome = DatabaseOpOutcome.Failure;
            DatabaseOpOutcome opOutcome = DatabaseOpOutcome.Success;

            // The body, schedule and relays are written in one transaction, so a failure in any
            // part rolls back all three.
            OleDbTransaction transaction = DBConnection.StartTransaction("UpdateController");
            // One command object is reused for the body, the periods and the relays. Each step
            // replaces its text and parameters, so the steps must run one after another on this
            // command.
            OleDbCommand command = new OleDbCommand();
            command.Connection = DBConnection.Connection;
            command.CommandType = CommandType.Text;
            command.Transaction = transaction;

            try
            {
                #region Controller
                //'Body-------------------------------
                WriteControllerBodyCommandPopulate(command, controller);
                //run query
                if (controller.Id == 0)
                {
                    // WriteControllerBodyCommandPopulate added no @Id for a new controller, which
                    // matches the INSERT text. The value returned here becomes controller.Id and
                    // is then used by the period and relay rows.
                    int newId = DBConnection.ExecSingleRowTransactionCommandPlusNewId(command);
                    if (newId > 0)
                    {
                        opOutcome = DatabaseOpOutcome.Success;
                        controller.Id = newId; //!!! this is the controller Id
                    }
                    else
                    {
                        opOutcome = DatabaseOpOutcome.Failure;
                    }
                }
                else
                {
                    // For an existing controller the UPDATE must change exactly one row. Zero
                    // rows, as when the Id no longer exists in Controllers, give Failure and lead
                    // to the rollback below.
                    int result = DBConnection.ExecTransactionCommand(command);
                    if (result == 1)
                    {
                        opOutcome = DatabaseOpOutcome.Success;
                    }
                    else
                    {
                        opOutcome = DatabaseOpOutcome.Failure;
                    }
                }
                //'Periods--------------------------------
                if (opOutcome.Equals(DatabaseOpOutcome.Success))
                {
                    // Periods and relays are written only after the body succeeds, because a new
                    // controller has no Id until the insert returns it.
                    opOutcome = WriteControllerScheduleToDb(command, controller);
                    if (opOutcome.Equals(DatabaseOpOutcome.Success))
                    {
                        opOutcome = WriteControllerRelaysToDb(command, controller);
                    }

                }

                #endregion
                // The commit happens only when the body, periods and relays all reported Success.
                // Any Failure rolls back every row this transaction wrote, including a newly
                // inserted body row.
                if (opOutcome.Equals(DatabaseOpOutcome.Success))
                {
                    transaction.Commit();
                    outCome = DatabaseOpOutcome.Success;
                }
                else
                {
                    transaction.Rollback();
                    outCome = DatabaseOpOutcome.Failure;
                }

            }
            catch (System.Exception)
            {
                // An exception from any step, including one raised inside a DBConnection helper,
                // is turned into Failure after the rollback. The exception itself is not passed on
                // to the caller.
                transaction.Rollback();
                outCome = DatabaseOpOutcome.Failure;
            }
            finally
            {
                // The connection is closed even after a commit or rollback, so every call to this
                // method ends with the connection released.
                DBConnection.CloseConnection();
                // A controller that started unsaved gets its Id set back to zero on failure,
                // because the new row was rolled back and a later save must insert it again.
                if (outCome.Equals(DatabaseOpOutcome.Failure)
                    && initialId == 0)
                {
                    controller.Id = 0;
                }
            }
            return outCome;


        }

        /// <summary>
        /// Writes the body and relays in one transaction. The time schedule rows are left
        /// unchanged.
        /// </summary>
        public static DatabaseOpOutcome WriteControllerConfigToDb(Controller controller)
        {
            int initialId = controller.Id;
            DatabaseOpOutcome result = DatabaseOpOutcome.Failure;
            DatabaseOpOutcome opOutcome = DatabaseOpOutcome.Success;

            // The transaction name and command setup are the same as in
            // WriteCompleteControllerToDb. This method differs only in leaving out
            // WriteControllerScheduleToDb.
            OleDbTransaction transaction = DBConnection.StartTransaction("UpdateController");
            OleDbCommand command = new OleDbCommand();
            command.Connection = DBConnection.Connection;
            command.CommandType = CommandType.Text;
            command.Transaction = transaction;

            try
            {
                #region Controller
                //'Body-------------------------------
                WriteControllerBodyCommandPopulate(command, controller);
                //run query
                if (controller.Id == 0)
                {
                    // A new controller saved this way gets a body row and relay rows but no
                    // ControllerPeriods or TimePeriodZones rows until the schedule is written
                    // through the public WriteControllerScheduleToDb.
                    int newId = DBConnection.ExecSingleRowTransactionCommandPlusNewId(command);
                    if (newId > 0)
                    {
                        opOutcome = DatabaseOpOutcome.Success;
                        controller.Id = newId; //!!! this is the controller Id
                    }
                    else
                    {
                        opOutcome = DatabaseOpOutcome.Failure;
                    }
                }
                else
                {
                    // As in the complete write, exactly one updated row counts as Success.
                    int queryResult = DBConnection.ExecTransactionCommand(command);
                    if (queryResult == 1)
                    {
                        opOutcome = DatabaseOpOutcome.Success;
                    }
                    else
                    {
                        opOutcome = DatabaseOpOutcome.Failure;
                    }
                }

                if (opOutcome.Equals(DatabaseOpOutcome.Success))
                {
                    // WriteControllerRelaysToDb clears the body parameters still on the shared
                    // command before it runs its own delete and inserts.
                    opOutcome = WriteControllerRelaysToDb(command, controller);
                }
                #endregion

                if (opOutcome.Equals(DatabaseOpOutcome.Success))
                {
                    transaction.Commit();
                    result = DatabaseOpOutcome.Success;
                }
                else
                {
                    transaction.Rollback();
                    result = DatabaseOpOutcome.Failure;
                }

            }
            catch (System.Exception)
            {
                // Any exception becomes Failure after the rollback, and the finally block below
                // then restores a zero Id for a controller that started unsaved.
                transaction.Rollback();
                result = DatabaseOpOutcome.Failure;
            }
            finally
            {
                DBConnection.CloseConnection();
                // As in WriteCompleteControllerToDb: a new controller's rolled-back row must be
                // inserted again by a later save.
                if (result.Equals(DatabaseOpOutcome.Failure) && initialId == 0)
                {
                    controller.Id = 0;
                }
            }
            return result;
        }

        /// <summary>
        /// The public overload wraps the schedule write in its own transaction; the private
        /// overload joins the transaction of the command it receives.
        /// </summary>
        public static DatabaseOpOutcome WriteControllerScheduleToDb(Controller controller)
        {
            // The rows are written under whatever controller.Id holds, and no Controllers body row
            // is created here, so the controller must already be saved. This method never assigns
            // controller.Id, so a failure leaves it unchanged.
            DatabaseOpOutcome outCome = DatabaseOpOutcome.Failure;
 
            OleDbCommand command = new OleDbCommand();
            command.Connection = DBConnection.Connection;
            command.CommandType = CommandType.Text;

            #region Controller

            // The schedule write gets its own transaction. A failure in any period or zone insert
            // rolls back the period deletion as well, so the previous schedule rows stay in place.
            OleDbTransaction transaction = DBConnection.StartTransaction("UpdateController");
            command.Transaction = transaction;

            try
            {
                //'Periods--------------------------------
                if (WriteControllerScheduleToDb(command, controller).Equals(DatabaseOpOutcome.Success))
                {
                    transaction.Commit();
                    outCome = DatabaseOpOutcome.Success;
                }
                else
                {
                    transaction.Rollback();
                    outCome = DatabaseOpOutcome.Failure;
                }
            }
            catch (System.Exception)
            {
                transaction.Rollback();
                outCome = DatabaseOpOutcome.Failure;
            }
            finally
            {
                // The connection is closed on every path, as in the other controller write
                // methods.
                DBConnection.CloseConnection();
            }
            #endregion

            return outCome;
        }

        /// <summary>
        /// Deletes only the Controllers row with this Id. The statement names no ControllerPeriods,
        /// TimePeriodZones or ControllerRelays rows.
        /// </summary>
        public static DatabaseOpOutcome DeleteControllerFromDb(int id)
        {
            // A zero Id means the controller was never saved, so there is no row to delete and the
            // call reports success.
            if (id == 0)
            {
                return DatabaseOpOutcome.Success; // do nothing, it's an uncommitted controller
            }

            DatabaseOpOutcome result = DatabaseOpOutcome.Failure;
            string sqlText = string.Empty;
            sqlText = "DELETE FROM Controllers WHERE ID=@Id";
            OleDbCommand command = new OleDbCommand(sqlText);
            command.Connection = DBConnection.Connection;
            command.CommandType = CommandType.Text;

            command.Parameters.Add("@Id", OleDbType.Integer).Value = id;


            // The delete runs outside any transaction, and an exception from ExecCommand is not
            // caught here, so it reaches the caller.
            int queryResult = DBConnection.ExecCommand(command);
            // Success means at least one row was deleted. A missing Id returns Failure.
            if (queryResult > 0)
            {
                result = DatabaseOpOutcome.Success;
            }
            return result;

        }

        /// <summary>
        /// Get a detailed controller from database
        /// </summary>
        /// <param name="controllerId"></param>
        /// <returns></returns>
        public static Controller GetController(int controllerId)
        {
            // Stays null unless exactly one Controllers row has this Id.
            Controller controller = null;

            // The Id is an int, so formatting it straight into the SQL text gives a plain number.
            string sqlText = string.Format("SELECT * from CONTROLLERS WHERE ID={0}", controllerId);
            DataTable dt = DBConnection.GetDataTable(sqlText);

            // Anything other than exactly one row returns null.
            if (dt.Rows.Count == 1)
            {
                DataRow row = dt.Rows[0];


                // initialize controller according to communication type
                CommunicationType commType = (CommunicationType)(int)row["CommunicationType"];
                // Both enum values are read as int columns and then cast. A number with no named
                // enum member still casts without error, and it then falls to the default case of
                // GetControllerTypeToCreate.
                ControllerType controllerType = (ControllerType)(int)row["ControllerType"];
                // A slave controller takes the communication type of its master only to choose
                // which controller class to create. The CommunicationType property below still
                // comes from the controller's own row.
                if (controllerType.Equals(ControllerType.SlaveController))
                {
                    // This is a recursive read of the master, which also loads the master's
                    // periods and relays.
                    Controller master = GetController((int)row["MasterControllerId"]);
                    // If the master's row cannot be read, GetController returns null for it, and
                    // the slave keeps its own communication type for choosing its class.
                    if (master != null)
                    {
                        commType = master.CommunicationType;
                    }
                }
                // The concrete class depends on commType, which may have come from the master.
                // Every field below is then set from this controller's own row.
                controller = GetControllerTypeToCreate(commType);
                controller.Id = (int)row["ID"];
                controller.ControllerName = row["DeviceName"].ToString();
                controller.Description = row["Description"].ToString();
                controller.Password = row["Password"].ToString();
                controller.Location = row["Location"].ToString();
                // Unboxing casts such as (int) throw when the column holds DBNull. HashKey is the
                // only column read here with a null guard.
                controller.Address = (int)row["Address"];
                controller.Group = (int)row["Group"];
                controller.PassCode = row["PassCode"].ToString();
                controller.ControllerType = (ControllerType)(int)row["ControllerType"];
                controller.MasterAddress = (int)row["MasterAddress"];
                controller.MasterPassword = row["MasterPassword"].ToString();
                controller.CommunicationType = (CommunicationType)(int)row["CommunicationType"];
                controller.ComPort = row["ComPort"].ToString();
                controller.BaudRate = (int)row["BaudRate"];
                controller.IpAddress = row["IpAddress"].ToString();
                controller.TcpPort = (int)row["TcpPort"];
                controller.ModemName = row["ModemName"].ToString();
                controller.PhoneNumber = row["PhoneNumber"].ToString();
                // APB and UsbMode are unboxed directly to their enum types. The stored value must
                // therefore be boxed as the enum's underlying type for the cast to succeed.
                controller.Apb = (ApbMode)row["APB"];
                controller.Buzzer = (bool)row["Buzzer"];
                controller.UsbMode = (UsbVirtualComMode)row["UsbMode"];
                controller.RealTime = row["RealTime"].ToString();
                controller.ModemUse = row["ModemUse"].ToString();
                // A null HashKey column is read as zero.
                controller.HashKey = (int)(row["HashKey"] != DBNull.Value ? row["HashKey"] : 0);
                controller.LastRtStamp = row["LastRtStamp"].ToString();
                controller.ConfigImage = row["ConfigImage"].ToString();
                controller.MasterControllerId = (int)row["MasterControllerId"];
                controller.FacilityCode = row["FacilityCode"].ToString();
                controller.ModemInitString = row["ModemInitString"].ToString();
                controller.DelayBeforReply = (int)row["DelayBeforeReply"];
                controller.Rs232ComMode = (int)row["Rs232ComMode"];
                // Periods and relays are loaded after Id has been set, because both queries filter
                // on controller.Id.
                GetControllerTimePeriods(controller);
                GetControllerRelays(controller);
            }
            return controller;
        }

        /// <summary>
        /// Maps a communication type to its concrete controller class. Any other value returns
        /// null.
        /// </summary>
        private static Controller GetControllerTypeToCreate(CommunicationType thisType)
        {
            Controller controller = null;
            // For example, CommunicationType.Serial yields a new SerialController. Each call
            // creates a fresh object, so callers never share a controller instance through this
            // method.
            switch (thisType)
            {
                case CommunicationType.Tcpip:
                    {
                        controller = new TcpIpController();
                        break;
                    }
                case CommunicationType.Serial:
                    {
                        controller = new SerialController();
                        break;
                    }
                case CommunicationType.Modem:
                    {
                        controller = new ModemController();
                        break;
                    }
                case CommunicationType.Usb:
                    {
                        controller = new UsbController();
                        break;
                    }
                default:
                    break;
            }
            return controller;
        }

        /// <summary>
        /// Refreshes the periods and then the relays of a controller whose Id is already set.
        /// Values are written into the existing TimePeriods and Relays entries rather than into new
        /// ones.
        /// </summary>
        public static void GetControllerDetails(Controller controller)
        {
            GetControllerTimePeriods(controller);
            GetControllerRelays(controller);
        }

        /// <summary>
        /// Gets the periods for the controller time schedule
        /// </summary>
        /// <param name="controller">Controller to get periods for</param>
        /// <remarks></remarks>
        private static void GetControllerTimePeriods(Controller controller)
        {
            // Each row fills the period already present under its PeriodID key, so the
            // controller's schedule must already hold that key.
            string sqlText = string.Format("SELECT * from ControllerPeriods WHERE ControllerID ={0} order by PeriodID", controller.Id);
            // Every period row for this controller comes back in PeriodID order. A controller with
            // no stored periods leaves its schedule as it was.
            DataTable dt = DBConnection.GetDataTable(sqlText);
            foreach (DataRow row in dt.Rows)
            {
                int periodID = (int)row["PeriodID"];
                TimePeriod period = controller.Schedule.TimePeriods[periodID];
                period.UsedSubZones = (int)row["UsedSubZones"];
                period.ValidDays = (PeriodValidity)(int)row["DaysValidity"];
                // Zones are read with one query per period, so a schedule with four stored periods
                // costs five queries in total.
                GetPeriodZones(period);
            }
        }
        private static void GetPeriodZones(TimePeriod period)
        {
            // The controller Id is reached through the period's parent chain. This requires the
            // period to belong to a schedule that belongs to the controller.
            string sqlText = string.Format("SELECT * from TimePeriodZones WHERE ControllerID ={0} AND PeriodID = {1} order by SubZoneID", period.Parent.Parent.Id, period.Id);
            DataTable dt = DBConnection.GetDataTable(sqlText);
            foreach (DataRow row in dt.Rows)
            {
                int subZoneId = (int)row["SubZoneID"];
                // SubZones is indexed by the stored SubZoneID, so that key must already exist on
                // the period.
                TimeRange timeRange = period.SubZones[subZoneId];
                // Minutes are stored from midnight, so a stored 510 becomes a start time of 08:30.
                timeRange.StartTime = TimeSpan.FromMinutes((int)row["StartMinute"]);
                // For example, an EndMinute of 1020 becomes 17:00. A stored value of 1440 or more
                // gives a TimeSpan with a day part.
                timeRange.EndTime = TimeSpan.FromMinutes((int)row["EndMinute"]);
            }

        }
        #endregion
        /// <summary>
        /// Builds plain Controller objects without periods or relays, keyed by Id.
        /// </summary>
        [Obsolete("Please use GetController(int controllerId)")]
        private static Dictionary<int, Controller> GetSiteControllersList(Site site)
        {
            Dictionary<int, Controller> dictControllers = new Dictionary<int, Controller>();
            string sqlText1 = "SELECT * from CONTROLLERS order by ID";
            DataTable dt1 = DBConnection.GetDataTable(sqlText1);
            foreach (DataRow row1 in dt1.Rows)
            {
                Controller controller = new Controller();
                controller.Id = (int)row1["ID"];
                controller.ControllerName = row1["DeviceName"].ToString();
                controller.Description = row1["Description"].ToString();
                controller.Password = row1["Password"].ToString();
                controller.Location = row1["Location"].ToString();
                controller.Address = (int)row1["Address"];
                controller.Group = (int)row1["Group"];
                controller.PassCode = row1["PassCode"].ToString();
                controller.ControllerType = (ControllerType)(int)row1["ControllerType"];
                controller.MasterAddress = (int)row1["MasterAddress"];
                controller.MasterPassword = row1["MasterPassword"].ToString();
                controller.CommunicationType = (CommunicationType)(int)row1["CommunicationType"];
                controller.ComPort = row1["ComPort"].ToString();
                controller.BaudRate = (int)row1["BaudRate"];
                controller.IpAddress = row1["IpAddress"].ToString();
                controller.TcpPort = (int)row1["TcpPort"];
                controller.ModemName = row1["ModemName"].ToString();
                controller.PhoneNumber = row1["PhoneNumber"].ToString();
                controller.Apb = (ApbMode)row1["APB"];
                controller.Buzzer = (bool)row1["Buzzer"];
                controller.UsbMode = (UsbVirtualComMode)row1["UsbMode"];
                controller.RealTime = row1["RealTime"].ToString();
                controller.ModemUse = row1["ModemUse"].ToString();
                controller.HashKey = (int)(row1["HashKey"] != DBNull.Value ? row1["HashKey"] : 0);
                controller.LastRtStamp = row1["LastRtStamp"].ToString();
                controller.ConfigImage = row1["ConfigImage"].ToString();
                controller.MasterControllerId = (int)row1["MasterControllerId"];
                dictControllers.Add(controller.Id, controller);
            }

            return dictControllers;
        }

        /// <summary>
        /// Rewrites the controller's relay rows on whatever transaction is attached to the passed
        /// command. It returns Failure only when an insert affects no rows, and any exception is
        /// left for the caller's catch block.
        /// </summary>
        private static DatabaseOpOutcome WriteControllerRelaysToDb(OleDbCommand command, Controller controller)
        {
            string sqlText;
            DatabaseOpOutcome outCome = DatabaseOpOutcome.Success;
            // The parameters left on the shared command by the previous step are cleared before
            // the DELETE, which has no placeholders.
            command.Parameters.Clear();
            // Existing relay rows are removed first and the current set is reinserted. The row
            // count of the delete is ignored, so a controller with no relays is not a failure.
            sqlText = string.Format("DELETE from ControllerRelays WHERE ControllerID={0}", controller.Id);
            command.CommandText = sqlText;
            // This runs on the caller's transaction, so the deleted rows come back if a later
            // insert fails and the caller rolls back.
            DBConnection.ExecTransactionCommand(command);

            sqlText = "INSERT INTO ControllerRelays (ControllerID, RelayID, OperationMode, TimeValue, ReaderType, Description) ";
            sqlText += " VALUES ";
            sqlText += "(@ControllerID, @RelayID, @OperationMode, @TimeValue, @ReaderType, @Description)";

            // The controller Id is fixed for every relay. Only the per-relay values change inside
            // the loop.
            command.Parameters.Add("@ControllerID", OleDbType.Integer).Value = controller.Id;
            command.Parameters.Add("@RelayID", OleDbType.Integer);
            command.Parameters.Add("@OperationMode", OleDbType.Integer);
            command.Parameters.Add("@TimeValue", OleDbType.Integer);
            command.Parameters.Add("@ReaderType", OleDbType.Integer);
            command.Parameters.Add("@Description", OleDbType.VarChar);

            command.CommandText = sqlText;

            // Each relay's key is stored as RelayID. GetControllerRelays later reads the rows in
            // RelayID order and places them by position from key 1, so relays keyed 1, 2 and 3
            // return to the same entries.
            foreach (var relay in controller.Relays)
            {
                command.Parameters["@RelayID"].Value = relay.Key;
                command.Parameters["@OperationMode"].Value = relay.Value.OpMode;
                command.Parameters["@TimeValue"].Value = relay.Value.TimeValue;
                command.Parameters["@ReaderType"].Value = relay.Value.ReaderType;
                command.Parameters["@Description"].Value = relay.Value.Description;
                // An insert that affects no rows stops the loop and marks failure, so the caller
                // rolls back.
                if (DBConnection.ExecTransactionCommand(command) == 0)
                {
                    outCome = DatabaseOpOutcome.Failure;
                    break;
                }
            }


            return outCome;
        }

        /// <summary>
        /// populate the command object to be used to create or edit the contreoller
        /// </summary>
        /// <param name="command"></param>
        /// <param name="controller"></param>
        /// <remarks></remarks>
        private static void WriteControllerBodyCommandPopulate(OleDbCommand command, Controller controller)
        {
            // The parameters are appended with Parameters.Add rather than reset, so the command
            // must reach this method with an empty parameter collection. Both controller writes
            // create a fresh command just before the call.
            string sqlText;
            // A zero Id selects the INSERT with 30 placeholders. Any other Id selects the UPDATE
            // with the same 30 in the same order plus a final @Id.
            if (controller.Id == 0)
            {
                sqlText = "INSERT INTO CONTROLLERS ";
                // Bracketed names are quoted identifiers. Group, for instance, is an SQL reserved
                // word and would not parse as a bare column name.
                sqlText += "(DeviceName, Description,[Password],Location, Address, [Group], PassCode, ";
                sqlText += "ControllerType, MasterAddress, MasterPassword, CommunicationType, ComPort,";
                sqlText += "BaudRate, IpAddress, TcpPort, ModemName, PhoneNumber, APB, Buzzer, UsbMode, ";
                sqlText += "RealTime, ModemUse, HashKey, LastRtStamp, ConfigImage, MasterControllerId, ";
                sqlText += "FacilityCode, ModemInitString, DelayBeforeReply, Rs232ComMode) ";
                sqlText += " VALUES ";
                sqlText += "(@DeviceName, @Description,@Password,@Location, @Address, @Group, @PassCode, ";
                sqlText += "@ControllerType, @MasterAddress, @MasterPassword, @CommunicationType, @ComPort,";
                sqlText += "@BaudRate, @IpAddress, @TcpPort, @ModemName, @PhoneNumber, @APB, @Buzzer, @UsbMode, ";
                sqlText += "@RealTime, @ModemUse, @HashKey, @LastRtStamp, @ConfigImage, @MasterControllerId, ";
                sqlText += "@FacilityCode, @ModemInitString, @DelayBeforeReply, @Rs232ComMode) ";
            }
            else
            {
                sqlText = "UPDATE CONTROLLERS SET ";
                sqlText += "DeviceName=@DeviceName, [Description]=@Description,[Password]=@Password,Location=@Location,";
                sqlText += "Address=@Address, [Group]=@Group, PassCode=@PassCode, ";
                sqlText += "ControllerType=@ControllerType, MasterAddress=@MasterAddress, MasterPassword=@MasterPassword,";
                sqlText += "CommunicationType=@CommunicationType, ComPort=@ComPort,";
                sqlText += "BaudRate=@BaudRate, IpAddress=@IpAddress, TcpPort=@TcpPort, ModemName=@ModemName,";
                sqlText += "PhoneNumber=@PhoneNumber, APB=@APB, Buzzer=@Buzzer, UsbMode=@UsbMode,";
                sqlText += "RealTime=@RealTime, ModemUse=@ModemUse, HashKey=@HashKey, LastRtStamp=@LastRtStamp, ConfigImage=@ConfigImage, MasterControllerId=@MasterControllerId, ";
                sqlText += "FacilityCode = @FacilityCode, ModemInitString=@ModemInitString, DelayBeforeReply=@DelayBeforeReply, Rs232ComMode= @Rs232ComMode ";
                sqlText += " WHERE ID=@Id";
            }
            // Parameters are appended in the column order shared by both statements. A new one
            // added anywhere but its matching position would shift every later value into the
            // wrong column.
            command.Parameters.Add("@DeviceName", OleDbType.VarChar).Value = controller.ControllerName;
            command.Parameters.Add("@Description", OleDbType.VarChar).Value = controller.Description;
            command.Parameters.Add("@Password", OleDbType.VarChar).Value = controller.Password;
            command.Parameters.Add("@Location", OleDbType.VarChar).Value = controller.Location;
            command.Parameters.Add("@Address", OleDbType.Integer).Value = controller.Address;
            command.Parameters.Add("@Group", OleDbType.Integer).Value = controller.Group;
            command.Parameters.Add("@PassCode", OleDbType.VarChar).Value = controller.PassCode;
            command.Parameters.Add("@ControllerType", OleDbType.Integer).Value = (int)controller.ControllerType;
            // Always written as zero, whatever value the controller holds.
            command.Parameters.Add("@MasterAddress", OleDbType.Integer).Value = 0; //for compatibility with previous versions
            // Always written as an empty string, whatever value the controller holds.
            command.Parameters.Add("@MasterPassword", OleDbType.VarChar).Value = string.Empty; //for compatibility with previous versions
            command.Parameters.Add("@CommunicationType", OleDbType.Integer).Value = (int)controller.CommunicationType;
            command.Parameters.Add("@ComPort", OleDbType.VarChar).Value = controller.ComPort;
            command.Parameters.Add("@BaudRate", OleDbType.Integer).Value = controller.BaudRate;
            command.Parameters.Add("@IpAddress", OleDbType.VarChar).Value = controller.IpAddress;
            command.Parameters.Add("@TcpPort", OleDbType.Integer).Value = controller.TcpPort;
            command.Parameters.Add("@ModemName", OleDbType.VarChar).Value = controller.ModemName;
            command.Parameters.Add("@PhoneNumber", OleDbType.VarChar).Value = controller.PhoneNumber;
            command.Parameters.Add("@APB", OleDbType.Integer).Value = (int)controller.Apb;
            // Buzzer is sent as a Boolean parameter, and GetController reads it back with a (bool)
            // cast.
            command.Parameters.Add("@Buzzer", OleDbType.Boolean).Value = controller.Buzzer;
            command.Parameters.Add("@UsbMode", OleDbType.Integer).Value = (int)controller.UsbMode;
            command.Parameters.Add("@RealTime", OleDbType.VarChar).Value = controller.RealTime;
            command.Parameters.Add("@ModemUse", OleDbType.VarChar).Value = controller.ModemUse;
            command.Parameters.Add("@HashKey", OleDbType.Integer).Value = controller.HashKey;
            command.Parameters.Add("@LastRtStamp", OleDbType.VarChar).Value = controller.LastRtStamp;
            // ConfigImage uses LongVarChar, the OLE DB long-text type, which is different from the
            // VarChar used for the other text fields.
            command.Parameters.Add("@ConfigImage", OleDbType.LongVarChar).Value = controller.ConfigImage;
            command.Parameters.Add("@MasterControllerId", OleDbType.Integer).Value = controller.MasterControllerId;
            command.Parameters.Add("@FacilityCode", OleDbType.VarChar).Value = controller.FacilityCode;
            command.Parameters.Add("@ModemInitString", OleDbType.VarChar).Value = controller.ModemInitString;
            command.Parameters.Add("@DelayBeforeReply", OleDbType.Integer).Value = controller.DelayBeforReply;
            command.Parameters.Add("@Rs232ComMode", OleDbType.Integer).Value = controller.Rs232ComMode;

            // @Id is added only for the UPDATE and last, matching the WHERE placeholder position.
            if (controller.Id != 0)
            {
                command.Parameters.Add("@Id", OleDbType.Integer).Value = controller.Id;
            }
            command.CommandText = sqlText;
        }

        /// <summary>
        /// Deletes the controller's ControllerPeriods rows, then inserts one period row per
        /// TimePeriod followed by that period's sub-zone rows. The work runs on the caller's
        /// transaction through the passed command, plus a second command for the zones.
        /// </summary>
        private static DatabaseOpOutcome WriteControllerScheduleToDb(OleDbCommand command, Controller controller)
        {
            string sqlText;
            DatabaseOpOutcome opOutcome = DatabaseOpOutcome.Success;
            // The command comes in with body parameters still attached, so they are cleared before
            // the DELETE.
            command.Parameters.Clear();
            sqlText = string.Format("DELETE from ControllerPeriods WHERE ControllerID={0}", controller.Id);
            command.CommandText = sqlText;
            // The row count of the delete is not checked, so a controller with no stored periods
            // passes through to the inserts.
            DBConnection.ExecTransactionCommand(command);
            //'Periods

            sqlText = "INSERT INTO ControllerPeriods (ControllerID, PeriodID, UsedSubZones, DaysValidity) ";
            sqlText += " VALUES ";
            sqlText += "(@ControllerID, @PeriodID, @UsedSubZones, @DaysValidity)";

            command.Parameters.Add("@ControllerID", OleDbType.Integer).Value = controller.Id;
            command.Parameters.Add("@PeriodID", OleDbType.Integer);
            command.Parameters.Add("@UsedSubZones", OleDbType.Integer);
            command.Parameters.Add("@DaysValidity", OleDbType.Integer);
            command.CommandText = sqlText;
            // A second command on the same transaction holds the zone inserts, so the period
            // command keeps its own parameter set across the loop.
            OleDbCommand zoneCommand = new OleDbCommand();
            zoneCommand.Connection = DBConnection.Connection;
            zoneCommand.CommandType = CommandType.Text;
            zoneCommand.Transaction = command.Transaction;
            sqlText = "INSERT INTO TimePeriodZones (ControllerID, PeriodID, SubZoneID, StartMinute, EndMinute) ";
            sqlText += " VALUES ";
            sqlText += "(@ControllerID, @PeriodID, @SubZoneID, @StartMinute, @EndMinute)";
            zoneCommand.CommandText = sqlText;
            zoneCommand.Parameters.Add("@ControllerID", OleDbType.Integer).Value = controller.Id;
            zoneCommand.Parameters.Add("@PeriodID", OleDbType.Integer);
            zoneCommand.Parameters.Add("@SubZoneID", OleDbType.Integer);
            zoneCommand.Parameters.Add("@StartMinute", OleDbType.Integer);
            zoneCommand.Parameters.Add("@EndMinute", OleDbType.Integer);
            // Periods are written in the order TimePeriods.Values enumerates them. For each
            // period, the zone loop runs only after its period row is in.
            foreach (TimePeriod tPeriod in controller.Schedule.TimePeriods.Values)
            {
                command.Parameters["@PeriodID"].Value = tPeriod.Id;
                command.Parameters["@UsedSubZones"].Value = tPeriod.UsedSubZones;
                command.Parameters["@DaysValidity"].Value = (int)tPeriod.ValidDays;
                // Zones are written only after their period row is in. A failed period insert
                // stops the whole schedule write.
                if (DBConnection.ExecTransactionCommand(command) > 0)
                {
                    zoneCommand.Parameters["@PeriodID"].Value = tPeriod.Id;
                    foreach (var zone in tPeriod.SubZones)
                    {
                        zoneCommand.Parameters["@SubZoneID"].Value = zone.Key;
                        // Only hours and minutes are kept. For example, 08:30 is stored as 8*60+30
                        // = 510, and any day part of the TimeSpan is dropped.
                        zoneCommand.Parameters["@StartMinute"].Value = zone.Value.StartTime.Hours * 60 + zone.Value.StartTime.Minutes;
                        zoneCommand.Parameters["@EndMinute"].Value = zone.Value.EndTime.Hours * 60 + zone.Value.EndTime.Minutes;
                        if (DBConnection.ExecTransactionCommand(zoneCommand) == 0)
                        {
                            // A failed zone insert breaks only the inner loop. The outer loop goes
                            // on to the next period, but opOutcome is never set back to Success,
                            // so Failure is still returned and the caller rolls back.
                            opOutcome = DatabaseOpOutcome.Failure;
                            break;
                        }
                    }
                }
                else
                {
                    opOutcome = DatabaseOpOutcome.Failure;
                    break;
                }
            }


            return opOutcome;
        }

        private static void GetControllerRelays(Controller controller)
        {
            string sqlText = string.Format("SELECT * from ControllerRelays WHERE ControllerID ={0} order by RelayID", controller.Id);
            DataTable dt = DBConnection.GetDataTable(sqlText);
            // Relays are matched by row position, not by the RelayID value. The first row goes to
            // key 1, so Relays must have consecutive keys starting at 1.
            for (int c = 0; c < dt.Rows.Count; c++)
            {
                DataRow row = dt.Rows[c];
                // For example, with stored rows for relay IDs 1, 2 and 4, the third row is written
                // to key 3, not key 4.
                ControllerRelay relay = controller.Relays[c + 1];
                // OperationMode and ReaderType are unboxed as int and then cast to their enums, so
                // those columns must hold int values.
                relay.OpMode = (RelayOperationMode)(int)row["OperationMode"];
                relay.TimeValue = (int)row["TimeValue"];
                relay.ReaderType = (RelayReaderType)(int)row["ReaderType"];
                relay.Description = row["Description"].ToString();
            }
        }


        #endregion
        #region Users methods ---------------

        /// <summary>
        /// Calls the stored query pVw_RalrefenUsers with one group number and returns its rows as
        /// RalrefenUser objects keyed from 1 in row order.
        /// </summary>
        public static Dictionary<int, RalrefenUser> GetSiteRalrefenUsers(int ralrefenGroup)
        {
            Dictionary<int, RalrefenUser> ralrefenUsers = new Dictionary<int, RalrefenUser>();
            string sqlText = "pVw_RalrefenUsers";
            OleDbCommand command = new OleDbCommand(sqlText);
            command.Connection = DBConnection.Connection;
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@RalrefenGroup", OleDbType.Integer).Value = ralrefenGroup;
            DataTable dt = DBConnection.GetDataTable(command);
            FillRalrefenUsersDictionary(dt, ralrefenUsers, ralrefenGroup);
            return ralrefenUsers;
        }

        private static void FillRalrefenUsersDictionary(DataTable usersDt, Dictionary<int, RalrefenUser> ralrefenUsers, int ralrefenGroup)
        {
            // newKey is pre-incremented before each Add, so the first user gets key 1. Keys stay
            // unique even when two rows carry the same code.
            int newKey = 0;
            foreach (DataRow dataRow in usersDt.Rows)
            {
                // RalrefenType decides how the row is read. Any type other than Transmitter is treated
                // as a Wiegand code.
                DeviceUserType thisType = (DeviceUserType)dataRow["RalrefenType"];
                RalrefenUser user;
                // For example, asking for group 3 with B1Group 3 and B1Relay 2, and with B2Group 5
                // and B2Relay 1, passes relay 2 for the first button and 0 for the second.
                if (thisType.Equals(DeviceUserType.Transmitter))
                {
                    // A button keeps its relay only when its group matches the requested group.
                    // Buttons in other groups get relay 0.
                    user = RalrefenUser.NewTransmitter(dataRow["Code"].ToString(),
                        (int)dataRow["B1Group"] == ralrefenGroup ? (int)dataRow["B1Relay"] : 0,
                        (int)dataRow["B2Group"] == ralrefenGroup ? (int)dataRow["B2Relay"] : 0,
                        (int)dataRow["B3Group"] == ralrefenGroup ? (int)dataRow["B3Relay"] : 0,
                        (int)dataRow["B4Group"] == ralrefenGroup ? (int)dataRow["B4Relay"] : 0);
                    // TransmitterType is assigned only for transmitter rows. Users built by
                    // NewWiegand get no TransmitterType assignment here.
                    user.TransmitterType = (TransmitterType)dataRow["TransmitterType"];
                }
                else
                {
                    user = RalrefenUser.NewWiegand(dataRow["Code"].ToString());

                }
                // Status is unboxed straight to UserStatus, in the same way RalrefenType was
                // unboxed to DeviceUserType above.
                user.Status = (UserStatus)dataRow["Status"];
                user.ScheduleId = (int)dataRow["TimeScheduleID"];
                // Keys run from 1 in row order. They are list positions, not database Ids.
                ralrefenUsers.Add(++newKey, user);
            }
        }

        /// <summary>
        /// Returns null when p_GetUserBodyById yields anything other than one row. Otherwise it
        /// returns a User with its body fields set, followed by its groups, transmitters and
        /// Wiegand codes loaded into existing slots.
        /// </summary>
        public static User GetUser(int userId)
        {
            User user = null;
            // The command captures DBConnection.Connection at the moment it is created, which is
            // the connection GetDataTable then uses for this read.
            OleDbCommand command = new OleDbCommand("p_GetUserBodyById", DBConnection.Connection);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@UserId", OleDbType.Integer).Value = userId;
            DataTable dt = DBConnection.GetDataTable(command);
            if (dt.Rows.Count == 1)
            {
                user = new User();
                DataRow row = dt.Rows[0];
                user.Id = (int)row["ID"];
                user.FirstName = row["FirstName"].ToString();
                user.LastName = row["LastName"].ToString();
                user.Address = row["Address"].ToString();
                user.Phone = row["Phone"].ToString();
                user.Mobile = row["Mobile"].ToString();
                user.TimeScheduleId = (int)row["TimeScheduleId"];
                user.PictureFilename = row["PictureFilename"].ToString();
                // Status is unboxed as int and then cast, so the column must hold an int value.
                user.Status = (UserStatus)(int)row["Status"];
                user.Notes = row["Notes"].ToString();
            }

            // Groups, transmitters and Wiegand codes are loaded only when a body row was found.
            if (user != null && user.Id != 0)
            {
                GetUserDetails(user);
            }
            return user;
        }
        /// <summary>
        /// Returns the rows of the stored query p_VwUsersList unchanged. The overloads below
        /// reformat its Wiegand1 to Wiegand3 and Transmitter1 to Transmitter3 columns.
        /// </summary>
        public static DataTable GetSiteUsersList()
        {
            OleDbCommand command = new OleDbCommand("p_VwUsersList", DBConnection.Connection);
            command.CommandType = CommandType.StoredProcedure;

            DataTable dt = DBConnection.GetDataTable(command);
            return dt;
        }

        /// <summary>
        /// Only the three Wiegand columns are rewritten here. The transmitter columns keep their
        /// stored form.
        /// </summary>
        public static DataTable GetSiteUsersList(WiegandCodeFormat wiegandFormat)
        {
            DataTable dt = GetSiteUsersList();
            // Decimal is the stored Wiegand format, so that case leaves the codes untouched.
            switch (wiegandFormat)
            {
                case WiegandCodeFormat.Decimal:
                    break;
                default:
                    {
                        foreach (DataRow row in dt.Rows)
                        {
                            // FormatCode receives the stored text of each column together with the
                            // target format. An empty slot arrives as an empty string, because
                            // ToString on DBNull gives an empty string.
                            row["Wiegand1"] = Wiegand.FormatCode(row["Wiegand1"].ToString(), wiegandFormat);
                            row["Wiegand2"] = Wiegand.FormatCode(row["Wiegand2"].ToString(), wiegandFormat);
                            row["Wiegand3"] = Wiegand.FormatCode(row["Wiegand3"].ToString(), wiegandFormat);
                        }
                        // AcceptChanges marks the reformatted rows as unchanged, so they do not
                        // look like pending edits.
                        dt.AcceptChanges();
                        break;
                    }
            }
            return dt;
        }

        /// <summary>
        /// Each row is checked against both formats. With Decimal and Hex, no value changes, but
        /// AcceptChanges still runs at the end.
        /// </summary>
        public static DataTable GetSiteUsersList(WiegandCodeFormat wiegandFormat, WiegandCodeFormat transmitterFormat)
        {
            DataTable dt = GetSiteUsersList();
            foreach (DataRow row in dt.Rows)
            {
                switch (wiegandFormat)
                {
                    case WiegandCodeFormat.Decimal:
                        break;
                    default:
                        {
                            row["Wiegand1"] = Wiegand.FormatCode(row["Wiegand1"].ToString(), wiegandFormat);
                            row["Wiegand2"] = Wiegand.FormatCode(row["Wiegand2"].ToString(), wiegandFormat);
                            row["Wiegand3"] = Wiegand.FormatCode(row["Wiegand3"].ToString(), wiegandFormat);
                            break;
                        }

                }
                // Hex is the stored transmitter format, so that case leaves the codes untouched.
                switch (transmitterFormat)
                {
                    case WiegandCodeFormat.Hex:
                        break;
                    default:
                        {
                            row["Transmitter1"] = Transmitter.FormatCode(row["Transmitter1"].ToString(), transmitterFormat);
                            row["Transmitter2"] = Transmitter.FormatCode(row["Transmitter2"].ToString(), transmitterFormat);
                            row["Transmitter3"] = Transmitter.FormatCode(row["Transmitter3"].ToString(), transmitterFormat);
                            break;
                        }
                }

            }
            // AcceptChanges is called even when no value changed, so every row ends in the
            // Unchanged state.
            dt.AcceptChanges();
            return dt;
        }

        public static DataTable GetSiteUsersListByRalrefenGroup(int group)
        {
            OleDbCommand command = new OleDbCommand("p_GetUsersListByRalrefenGroup", DBConnection.Connection);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@Ralrefen_Group", OleDbType.Integer).Value = group;
            DataTable dt = DBConnection.GetDataTable(command);

            return dt;
        }

        public static DataTable GetSiteUsersListByRalrefenGroup(int group, WiegandCodeFormat wiegandFormat)
        {
            // This is the group-filtered version of the single-format overload. Only the Wiegand
            // columns are reformatted, and AcceptChanges runs only when a reformat happened.
            DataTable dt = GetSiteUsersListByRalrefenGroup(group);
            switch (wiegandFormat)
            {
                case WiegandCodeFormat.Decimal:
                    break;
                default:
                    {
                        foreach (DataRow row in dt.Rows)
                        {
                            row["Wiegand1"] = Wiegand.FormatCode(row["Wiegand1"].ToString(), wiegandFormat);
                            row["Wiegand2"] = Wiegand.FormatCode(row["Wiegand2"].ToString(), wiegandFormat);
                            row["Wiegand3"] = Wiegand.FormatCode(row["Wiegand3"].ToString(), wiegandFormat);
                        }
                        dt.AcceptChanges();
                        break;
                    }
            }

            return dt;
        }

        public static DataTable GetSiteUsersListByRalrefenGroup(int group, WiegandCodeFormat wiegandFormat, WiegandCodeFormat transmitterFormat)
        {
            // This is the group-filtered version of the two-format overload. Each row's Wiegand
            // and transmitter columns are formatted independently, and AcceptChanges always runs
            // afterwards.
            DataTable dt = GetSiteUsersListByRalrefenGroup(group);
            foreach (DataRow row in dt.Rows)
            {
                switch (wiegandFormat)
                {
                    case WiegandCodeFormat.Decimal:
                        break;
                    default:
                        {
                            row["Wiegand1"] = Wiegand.FormatCode(row["Wiegand1"].ToString(), wiegandFormat);
                            row["Wiegand2"] = Wiegand.FormatCode(row["Wiegand2"].ToString(), wiegandFormat);
                            row["Wiegand3"] = Wiegand.FormatCode(row["Wiegand3"].ToString(), wiegandFormat);
                            break;
                        }

                }
                switch (transmitterFormat)
                {
                    case WiegandCodeFormat.Hex:
                        break;
                    default:
                        {
                            row["Transmitter1"] = Transmitter.FormatCode(row["Transmitter1"].ToString(), transmitterFormat);
                            row["Transmitter2"] = Transmitter.FormatCode(row["Transmitter2"].ToString(), transmitterFormat);
                            row["Transmitter3"] = Transmitter.FormatCode(row["Transmitter3"].ToString(), transmitterFormat);
                            break;
                        }

                }

            }
            dt.AcceptChanges();
            return dt;
        }

        public static DatabaseOpOutcome WriteUserToDb(User user)
        {
            // Writes the body, groups, transmitters and Wiegand codes.
            return WriteUserToDb(user, true, true);
        }

        /// <summary>
        /// Saves a user's body row and child rows on one transaction named UpdateUser. The flags
        /// choose whether transmitters and Wiegand codes are rewritten, while groups are always
        /// rewritten.
        /// </summary>
        public static DatabaseOpOutcome WriteUserToDb(User user, bool updateTransmitters, bool updateWiegands)
        {
            int initialId = user.Id;
            DatabaseOpOutcome outCome = DatabaseOpOutcome.Failure;
            DatabaseOpOutcome opOutcome = DatabaseOpOutcome.Success;
            OleDbTransaction transaction = DBConnection.StartTransaction("UpdateUser");

            // A zero Id selects the cached INSERT command. Any other Id selects the cached UPDATE
            // command, whose extra @Id is filled by WriteUserBodyCommandPopulate.
            if (user.Id == 0)
            {
                // The getter must be called before the backing field is used, because the getter
                // is what creates the cached command and attaches the current connection.
                WriteUserBodyCommandPopulate(CmdInsertUserBody, user);
                _cmdInsertUserBody.Transaction = transaction;
            }
            else
            {
                WriteUserBodyCommandPopulate(CmdUpdateUserBody, user);
                _cmdUpdateUserBody.Transaction = transaction;
            }
            try
            {

                //'Body-------------------------------
                //run query
                if (user.Id == 0)
                {
                    // For a new user, the identity returned by the insert becomes user.Id, so the
                    // group, transmitter and Wiegand rows below are linked to it.
                    int newUserId = DBConnection.ExecSingleRowTransactionCommandPlusNewId(_cmdInsertUserBody);
                    if (newUserId > 0)
                    {
                        opOutcome = DatabaseOpOutcome.Success;
                        user.Id = newUserId; //!!! this is the user Id
                    }
                    else
                    {
                        opOutcome = DatabaseOpOutcome.Failure;
                    }
                }
                else
                {
                    // The update must change exactly one row, so an Id with no USERS row gives
                    // Failure and a rollback.
                    int result = DBConnection.ExecTransactionCommand(_cmdUpdateUserBody);
                    opOutcome = result == 1 ? DatabaseOpOutcome.Success : DatabaseOpOutcome.Failure;
                }
                if (opOutcome.Equals(DatabaseOpOutcome.Success))
                {
                    // Groups are always rewritten. Transmitters and Wiegand codes are rewritten
                    // only when their flag is set, and otherwise their rows stay as they are.
                    opOutcome = WriteUserGroupsToDb(transaction, user);
                    if (updateTransmitters && opOutcome.Equals(DatabaseOpOutcome.Success))
                    {
                        opOutcome = WriteUserTransmittersToDb(transaction, user);
                    }
                    if (updateWiegands && opOutcome.Equals(DatabaseOpOutcome.Success))
                    {
                        opOutcome = WriteUserWiegandsToDb(transaction, user);
                    }

                }
                if (opOutcome.Equals(DatabaseOpOutcome.Success))
                {
                    // Commit runs only after every requested step succeeded. A Failure from the
                    // groups skips both later writes and rolls back the body row as well.
                    transaction.Commit();
                    outCome = DatabaseOpOutcome.Success;
                }
                else
                {
                    transaction.Rollback();
                    outCome = DatabaseOpOutcome.Failure;
                }

            }
            catch (Exception)
            {
                // Any exception, from the body or from a child write, is reported as Failure after
                // the rollback.
                transaction.Rollback();
                outCome = DatabaseOpOutcome.Failure;
            }
            finally
            {
                // If a first insert fails, the Id is reset to zero. The rolled-back identity no
                // longer exists, and a retry must insert again instead of updating it.
                if (outCome.Equals(DatabaseOpOutcome.Failure)
                    && initialId == 0)
                {
                    // initialId is zero on this path, so this sets the user's Id back to 0.
                    user.Id = initialId;
                }
            }
            return outCome;
        }

        public static DatabaseOpOutcome DeleteUserFromDb(int id)
        {
            // A zero Id means the user was never saved, so the call reports success without
            // touching the database.
            if (id == 0)
            {
                return DatabaseOpOutcome.Success; // do nothing, it's an uncommitted user
            }

            DatabaseOpOutcome result = DatabaseOpOutcome.Failure;
            // A clone gets its own parameter collection, so setting the Id does not change the
            // cached command.
            OleDbCommand command = CmdDeleteUser.Clone();
            command.Parameters["@User_Id"].Value = id;
            // The procedure's affected-row count decides the result. A positive count gives
            // Success, so an Id with no user returns Failure.
            int queryResult = DBConnection.ExecCommand(command);
            if (queryResult > 0)
            {
                result = DatabaseOpOutcome.Success;
            }
            return result;

        }

        /// <summary>
        /// Loads groups, then transmitters, then Wiegand codes. Each query uses user.Id, which
        /// GetUser has already set from the body row.
        /// </summary>
        private static void GetUserDetails(User user)
        {
            GetUserGroups(user);
            GetUserTransmitters(user);
            GetUserWiegands(user);
        }

        /// <summary>
        /// Each code row triggers a second query for that code's groups, so a user with three
        /// stored codes costs four queries.
        /// </summary>
        private static void GetUserWiegands(User user)
        {
            OleDbCommand command = new OleDbCommand("p_GetUserWiegandsById", DBConnection.Connection);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@User_Id", OleDbType.Integer).Value = user.Id;
            DataTable dt = DBConnection.GetDataTable(command);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                // Codes are placed by row position into keys starting at 1, so the user's Wiegand
                // slots must have consecutive keys from 1.
                Wiegand wieg = user.Wiegands[i + 1];
                wieg.Code = row["WiegandCode"].ToString();
                GetWiegandGroups(wieg);
            }
        }

        /// <summary>
        /// The procedure is given the code, not a user Id, which matches how WiegandGroups rows are
        /// written by code in WriteUserWiegandsToDb.
        /// </summary>
        private static void GetWiegandGroups(Wiegand wiegand)
        {
            OleDbCommand command = new OleDbCommand("p_GetWiegandGroupsByCode", DBConnection.Connection);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@Code", OleDbType.VarChar).Value = wiegand.Code;
            DataTable dt = DBConnection.GetDataTable(command);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                // Groups fill keys 1, 2, 3 and so on in row order.
                wiegand.RalrefenGroups[i + 1] = (int)row["RalrefenGroup"];
            }
        }

        /// <summary>
        /// Each transmitter's Code and Type are set before GetTransmitterButtons runs, because its
        /// query looks buttons up by that code.
        /// </summary>
        private static void GetUserTransmitters(User user)
        {
            OleDbCommand command = new OleDbCommand("p_GetUserTransmittersById", DBConnection.Connection);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@User_Id", OleDbType.Integer).Value = user.Id;
            DataTable dt = DBConnection.GetDataTable(command);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                // Transmitters are placed by row position into keys starting at 1.
                Transmitter tr = user.Transmitters[i + 1];
                tr.Code = row["TransmitterCode"].ToString();
                tr.Type = (TransmitterType)(int)row["TransmitterType"];
                GetTransmitterButtons(tr);
            }
        }

        /// <summary>
        /// Buttons are matched by their ButtonProg value rather than by row position, unlike the
        /// transmitters and Wiegand codes, which are placed by position.
        /// </summary>
        private static void GetTransmitterButtons(Transmitter transmitter)
        {
            OleDbCommand command = new OleDbCommand("p_GetTransmitterButtonsByCode", DBConnection.Connection);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@Code", OleDbType.VarChar).Value = transmitter.Code;
            DataTable dt = DBConnection.GetDataTable(command);
            foreach (DataRow row in dt.Rows)
            {

                int prog = (int)row["ButtonProg"];
                // Buttons are looked up by their stored ButtonProg, so that key must already exist
                // on the transmitter.
                TransmitterButton tb = transmitter.Buttons[prog];
                tb.RalrefenGroup = (int)row["RalrefenGroup"];
                tb.Relay = (int)row["Relay"];
            }
        }

        /// <summary>
        /// Groups fill keys 1, 2, 3 and so on in row order. Keys past the number of rows are not
        /// written here and keep whatever values they held.
        /// </summary>
        private static void GetUserGroups(User user)
        {
            OleDbCommand command = new OleDbCommand("p_GetUserGroupsById", DBConnection.Connection);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@User_Id", OleDbType.Integer).Value = user.Id;
            DataTable dt = DBConnection.GetDataTable(command);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                user.RalrefenGroups[i + 1] = (int)row["RalrefenGroup"];
            }
        }

        private static Dictionary<int, User> GetSiteUsers(Site site)
        {
            Dictionary<int, User> dictUser = new Dictionary<int, User>();

            string sqlText = "SELECT * from Users order by ID";
            DataTable dt = DBConnection.GetDataTable(sqlText);
            foreach (DataRow row in dt.Rows)
            {
                User user = new User();
                user.Id = (int)row["ID"];
                user.FirstName = row["FirstName"].ToString();
                user.LastName = row["LastName"].ToString();
                user.Address = row["Address"].ToString();
                user.Phone = row["Phone"].ToString();
                user.Mobile = row["Mobile"].ToString();
                user.TimeScheduleId = (int)row["TimeScheduleId"];
                user.PictureFilename = row["PictureFilename"].ToString();
                user.Status = (UserStatus)(int)row["Status"];
                user.Notes = row["Notes"].ToString();
                dictUser.Add(user.Id, user);
            }
            return dictUser;
        }

        /// <summary>
        /// Rewrites a user's Wiegand rows and their group rows on the given transaction. It returns
        /// Failure at the first code insert that does not report exactly one row, or the first
        /// group insert that reports none.
        /// </summary>
        private static DatabaseOpOutcome WriteUserWiegandsToDb(OleDbTransaction transaction, User user)
        {
            DatabaseOpOutcome opOutCome = DatabaseOpOutcome.Success;
            // This follows the same pattern as WriteUserToDb: the getter is read first to build
            // the command and reattach the connection, and then the backing field is used
            // directly.
            CmdDeleteUserWiegands.Transaction = transaction;
            _cmdDeleteUserWiegands.Parameters["@UserID"].Value = user.Id;
            // Existing rows are deleted and the current set reinserted. A user with no codes
            // simply ends with none.
            DBConnection.ExecTransactionCommand(_cmdDeleteUserWiegands); //delete existing

            CmdInsertUserWiegands.Transaction = transaction;
            // @UserID is set once before the loop. Only the code and Prog change for each Wiegand.
            _cmdInsertUserWiegands.Parameters["@UserID"].Value = user.Id;
            CmdInsertUserWiegandGroups.Transaction = transaction;
            foreach (var wiegand in user.Wiegands)
            {
                // Empty slots are skipped, so only filled codes are stored. The slot key is saved
                // as Prog.
                if (!string.IsNullOrEmpty(wiegand.Value.Code))
                {
                    _cmdInsertUserWiegands.Parameters["@WiegandCode"].Value = wiegand.Value.Code;
                    _cmdInsertUserWiegands.Parameters["@Prog"].Value = wiegand.Key;
                    if (DBConnection.ExecTransactionCommand(_cmdInsertUserWiegands) == 1)
                    {
                        _cmdInsertUserWiegandGroups.Parameters["@WiegandCode"].Value = wiegand.Value.Code;
                        // insertedValues is rebuilt for each code, so one group shared by two
                        // different codes is inserted once for each code.
                        List<int> insertedValues = new List<int>();
                        // For example, a code with groups {1: 4, 2: 0, 3: 4} stores a single row
                        // for group 4. The 0 is skipped, and the second 4 is skipped as a
                        // duplicate.
                        foreach (var group in wiegand.Value.RalrefenGroups)
                        {
                            // Group 0 means an unused slot and is not stored.
                            if (group.Value != 0)
                            {
                                _cmdInsertUserWiegandGroups.Parameters["@RalrefenGroup"].Value = group.Value;
                                // The same group listed twice for one code is inserted only once.
                                if (!insertedValues.Contains(group.Value))
                                {
                                    if (DBConnection.ExecTransactionCommand(_cmdInsertUserWiegandGroups) == 0)
                                    {
                                        opOutCome = DatabaseOpOutcome.Failure;
                                        break;
                                    }
                                    insertedValues.Add(group.Value);
                                }
                            }
                        }
                        // A failure in the inner group loop also ends the outer loop over codes.
                        if (opOutCome.Equals(DatabaseOpOutcome.Failure))
                        {
                            break;
                        }
                    }
                    else
                    {
                        opOutCome = DatabaseOpOutcome.Failure;
                        break;
                    }
                }

            }
            return opOutCome;
        }

        /// <summary>
        /// Rewrites a user's transmitters and their button rows on the given transaction. It stops
        /// with Failure at the first transmitter insert that does not report one row, or the first
        /// button insert that reports none.
        /// </summary>
        private static DatabaseOpOutcome WriteUserTransmittersToDb(OleDbTransaction transaction, User user)
        {
            DatabaseOpOutcome opOutCome = DatabaseOpOutcome.Success;
            CmdDeleteUserTransmitters.Transaction = transaction;
            _cmdDeleteUserTransmitters.Parameters["@UserID"].Value = user.Id;
            // Existing transmitter rows are deleted before the current set is inserted.
            DBConnection.ExecTransactionCommand(_cmdDeleteUserTransmitters);

            CmdInsertUserTransmitters.Transaction = transaction;
            _cmdInsertUserTransmitters.Parameters["@UserID"].Value = user.Id;
            CmdInsertUserTransmitterButtons.Transaction = transaction;
            foreach (var transmitter in user.Transmitters)
            {
                // A transmitter with an empty code is skipped, and none of its buttons are
                // written.
                if (!string.IsNullOrEmpty(transmitter.Value.Code))
                {
                    _cmdInsertUserTransmitters.Parameters["@TransmitterCode"].Value = transmitter.Value.Code;
                    _cmdInsertUserTransmitters.Parameters["@TransmitterType"].Value = (int)transmitter.Value.Type;
                    // ButtonsNumber is the number of button entries on the transmitter.
                    _cmdInsertUserTransmitters.Parameters["@ButtonsNumber"].Value = transmitter.Value.Buttons.Count;
                    _cmdInsertUserTransmitters.Parameters["@Prog"].Value = transmitter.Key;
                    if (DBConnection.ExecTransactionCommand(_cmdInsertUserTransmitters) == 1)
                    {
                        _cmdInsertUserTransmitterButtons.Parameters["@TransmitterCode"].Value = transmitter.Value.Code;
                        // Every button entry is written, including those with relay 0 or group 0.
                        // Unlike groups, no zero filter applies here.
                        foreach (var button in transmitter.Value.Buttons)
                        {
                            _cmdInsertUserTransmitterButtons.Parameters["@ButtonProg"].Value = button.Key;
                            _cmdInsertUserTransmitterButtons.Parameters["@Relay"].Value = button.Value.Relay;
                            _cmdInsertUserTransmitterButtons.Parameters["@RalrefenGroup"].Value = button.Value.RalrefenGroup;
                            if (DBConnection.ExecTransactionCommand(_cmdInsertUserTransmitterButtons) == 0)
                            {
                                opOutCome = DatabaseOpOutcome.Failure;
                                break;
                            }
                        }
                        // A failed button insert also stops the loop over transmitters.
                        if (opOutCome.Equals(DatabaseOpOutcome.Failure))
                        {
                            break;
                        }
                    }
                    else
                    {
                        opOutCome = DatabaseOpOutcome.Failure;
                        break;
                    }
                }

            }
            return opOutCome;
        }
        /// <summary>
        /// Deletes the user's group rows and inserts each distinct non-zero group. For example,
        /// groups {1: 2, 2: 0, 3: 2, 4: 5} insert only 2 and 5.
        /// </summary>
        private static DatabaseOpOutcome WriteUserGroupsToDb(OleDbTransaction transaction, User user)
        {
            DatabaseOpOutcome opOutCome = DatabaseOpOutcome.Success;
            CmdDeleteUserGroups.Transaction = transaction;
            _cmdDeleteUserGroups.Parameters["@UserID"].Value = user.Id;
            DBConnection.ExecTransactionCommand(_cmdDeleteUserGroups);

            CmdInsertUserGroups.Transaction = transaction;
            _cmdInsertUserGroups.Parameters["@UserID"].Value = user.Id;
            List<int> insertedValues = new List<int>();
            foreach (var userGroup in user.RalrefenGroups)
            {
                if (userGroup.Value != 0)
                {
                    _cmdInsertUserGroups.Parameters["@RalrefenGroup"].Value = userGroup.Value;
                    //avoid duplicate primary key
                    if (!insertedValues.Contains(userGroup.Value))
                    {
                        // The test here is that the count is not 1, so any row count other than
                        // exactly one fails, not just zero.
                        if (DBConnection.ExecTransactionCommand(_cmdInsertUserGroups) != 1)
                        {
                            opOutCome = DatabaseOpOutcome.Failure;
                            break;
                        }
                        insertedValues.Add(userGroup.Value);
                    }
                }
            }
            return opOutCome;
        }

        private static void WriteUserBodyCommandPopulate(OleDbCommand command, User user)
        {
            command.Parameters["@FirstName"].Value = user.FirstName;
            command.Parameters["@LastName"].Value = user.LastName;
            command.Parameters["@Address"].Value = user.Address;
            command.Parameters["@Phone"].Value = user.Phone;
            command.Parameters["@Mobile"].Value = user.Mobile;
            command.Parameters["@TimeScheduleID"].Value = user.TimeScheduleId;
            command.Parameters["@PictureFilename"].Value = user.PictureFilename;
            command.Parameters["@Status"].Value = (int)user.Status;
            command.Parameters["@Notes"].Value = user.Notes;
            // @Id exists only on the update command, so it is set only for an existing user.
            if (user.Id != 0)
            {
                command.Parameters["@Id"].Value = user.Id;
            }
        }

        public static User GetUserByTransmitterCode(string code)
        {
            int userId = GetUserIdByTransmitterCode(code);
            User user = null;
            // An Id of 0 from the lookup means no match, and the method then returns null.
            if (userId != 0)
            {
                // GetUser runs a fresh lookup by Id, so the returned user also carries its groups,
                // transmitters and Wiegand codes.
                user = GetUser(userId);
            }
            return user;
        }

        /// <summary>
        /// The value from ExecScalarIntCommand is returned as it is. The callers in this class
        /// treat 0 as no match.
        /// </summary>
        public static int GetUserIdByTransmitterCode(string code)
        {
            OleDbCommand cmd = new OleDbCommand("p_GetUserIdByTransmitterCode");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Connection = DBConnection.Connection;

            cmd.Parameters.Add("@Code", OleDbType.VarChar).Value = code;
            int userId = DBConnection.ExecScalarIntCommand(cmd);
            return userId;
        }

        public static User GetUserByWiegandCode(string code)
        {
            int userId = GetUserIdByWiegandCode(code);
            User user = null;
            // As with transmitter codes, 0 means no user was found, and no further query runs.
            if (userId != 0)
            {
                user = GetUser(userId);
            }
            return user;
        }

        public static int GetUserIdByWiegandCode(string code)
        {
            OleDbCommand cmd = new OleDbCommand("p_GetUserIdByWiegandCode");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Connection = DBConnection.Connection;
            cmd.Parameters.Add("@Code", OleDbType.VarChar).Value = code;
            int userId = DBConnection.ExecScalarIntCommand(cmd);
            return userId;
        }

        /// <summary>
        /// For example, a code containing a hyphen, such as AB-12, goes to the transmitter lookup,
        /// while 123456 goes to the Wiegand lookup.
        /// </summary>
        public static int GetUserIdByDeviceCode(string code)
        {
            int result = 0;
            // A code containing "-" is treated as a transmitter code, and any other code as a
            // Wiegand code.
            if (code.Contains("-"))
            {
                result = GetUserIdByTransmitterCode(code);
            }
            else
            {
                result = GetUserIdByWiegandCode(code);
            }
            return result;
        }

        #endregion
        #region Events methods ------------
        /// <summary>
        /// Gets the list of all today events 
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public static DataTable GetSiteTodayEventsList()
        {
            // A last Id of 0 asks for all of today's events.
            return GetSiteTodayEventsList(0);
        }

        /// <summary>
        /// Gets the list of all today events 
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public static DataTable GetSiteTodayEventsList(WiegandCodeFormat wiegandFormat,
                                                        WiegandCodeFormat transmitterFormat)
        {
            // Passes 0 as lastId, so all of today's events are returned with both code formats
            // applied.
            return GetSiteTodayEventsList(0, wiegandFormat, transmitterFormat);
        }

        /// <summary>
        /// Gets the list of all today events not a previously queried
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public static DataTable GetSiteTodayEventsList(int lastId)
        {
            // The stored procedure p_GetTodayEventsListById receives lastId as @Event_Id. The rows
            // come back without any reformatting.
            OleDbCommand command = new OleDbCommand("p_GetTodayEventsListById", DBConnection.Connection);
            command.CommandType = CommandType.StoredProcedure;
            // Only events newer than lastId are returned, which lets a caller poll with the last
            // Id it has seen.
            command.Parameters.Add("@Event_Id", OleDbType.Integer).Value = lastId;
            DataTable dt = DBConnection.GetDataTable(command);

            return dt;
        }

        public static DataTable GetSiteTodayEventsList(int lastId,
            WiegandCodeFormat wiegandFormat,
            WiegandCodeFormat transmitterFormat)
        {
            OleDbCommand command = new OleDbCommand("p_GetTodayEventsListById", DBConnection.Connection);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@Event_Id", OleDbType.Integer).Value = lastId;
            DataTable dt = DBConnection.GetDataTable(command);
            foreach (DataRow row in dt.Rows)
            {
                // EventTypeId picks the format to apply. Transmitter events use transmitterFormat,
                // Wiegand events use wiegandFormat, and any other event type keeps
                // SourceDeviceCode as stored.
                int eventTypeId = (int)row["EventTypeId"];
                switch (eventTypeId)
                {
                    //Transmitter
                    case (int)RalrefenEventType.Transmitter:
                        {
                            switch (transmitterFormat)
                            {
                                case WiegandCodeFormat.Hex:
                                    break;
                                default:
                                    {
                                        row["SourceDeviceCode"] = Transmitter.FormatCode(row["SourceDeviceCode"].ToString(), transmitterFormat);
                                        break;
                                    }

                            }
                            break;
                        }
                    //Wiegand
                    case (int)RalrefenEventType.Wiegand:
                        {
                            switch (wiegandFormat)
                            {
                                case WiegandCodeFormat.Decimal:
                                    break;
                                default:
                                    {
                                        row["SourceDeviceCode"] = Wiegand.FormatCode(row["SourceDeviceCode"].ToString(), wiegandFormat);
                                        break;
                                    }
                            }
                            break;
                        }
                }

            }
            // Rows are marked Unchanged after the reformatting, even when no row was altered.
            dt.AcceptChanges();
            return dt;
        }

        /// <summary>
        /// Only Wiegand events are reformatted here. Transmitter codes stay in their stored form.
        /// </summary>
        public static DataTable GetSiteTodayEventsList(int lastId, WiegandCodeFormat wiegandFormat)
        {
            OleDbCommand command = new OleDbCommand("p_GetTodayEventsListById", DBConnection.Connection);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@Event_Id", OleDbType.Integer).Value = lastId;
            DataTable dt = DBConnection.GetDataTable(command);
            switch (wiegandFormat)
            {
                case WiegandCodeFormat.Decimal:
                    break;
                default:
                    {
                        foreach (DataRow row in dt.Rows)
                        {
                            // Event rows hold the card's code in SourceDeviceCode.
                            if ((int)row["EventTypeId"] == (int)RalrefenEventType.Wiegand)
                            {
                                row["SourceDeviceCode"] = Wiegand.FormatCode(row["SourceDeviceCode"].ToString(), wiegandFormat);
                            }
                        }
                        dt.AcceptChanges();
                        break;
                    }
            }
            return dt;
        }

        public static DataTable GetSiteEventsList(int ralrefenEventType, DateTime fromDate, DateTime toDate)
        {
            string sqlText = "SELECT * from Vw_Events WHERE ";
            sqlText += "EventDate BETWEEN @StartDate AND @EndDate ";
            // Event type 2 means all types, so the filter and its parameter are both left out.
            // This keeps the placeholder count and the parameters in step.
            sqlText += ralrefenEventType != 2 ? " AND SourceTypeId = @EventType " : string.Empty;
            sqlText += " ORDER BY EventDate DESC";
            OleDbCommand command = new OleDbCommand(sqlText);
            command.Connection = DBConnection.Connection;
            command.CommandType = CommandType.Text;
            // For example, event type 1 sends three parameters in the order StartDate, EndDate,
            // EventType, while type 2 sends only the first two. BETWEEN includes both end dates,
            // and rows come back newest first.
            command.Parameters.Add("@StartDate", OleDbType.Date).Value = fromDate;
            command.Parameters.Add("@EndDate", OleDbType.Date).Value = toDate;
            // This must follow the same test as the SQL text above, or the positional parameters
            // would not line up.
            if (ralrefenEventType != 2)
            {
                command.Parameters.Add("@EventType", OleDbType.Integer).Value = ralrefenEventType;
            }
            DataTable dt = DBConnection.GetDataTable(command);
            return dt;
        }
        public static DataTable GetSiteEventsList(int ralrefenEventType,
                                                              DateTime fromDate,
                                                              DateTime toDate,
                                                              WiegandCodeFormat wiegandFormat,
                                                              WiegandCodeFormat transmitterFormat)
        {
            // Repeats the query of the three-argument overload, then formats SourceDeviceCode by
            // each row's EventTypeId, as GetSiteTodayEventsList does.
            string sqlText = "SELECT * from Vw_Events WHERE ";
            sqlText += "EventDate BETWEEN @StartDate AND @EndDate ";
            sqlText += ralrefenEventType != 2 ? " AND SourceTypeId = @EventType " : string.Empty;
            sqlText += " ORDER BY EventDate DESC";
            OleDbCommand command = new OleDbCommand(sqlText);
            command.Connection = DBConnection.Connection;
            command.CommandType = CommandType.Text;
            command.Parameters.Add("@StartDate", OleDbType.Date).Value = fromDate;
            command.Parameters.Add("@EndDate", OleDbType.Date).Value = toDate;
            if (ralrefenEventType != 2)
            {
                command.Parameters.Add("@EventType", OleDbType.Integer).Value = ralrefenEventType;
            }
            DataTable dt = DBConnection.GetDataTable(command);
            foreach (DataRow row in dt.Rows)
            {
                int eventTypeId = (int)row["EventTypeId"];
                switch (eventTypeId)
                {
                    //Transmitter
                    case (int)RalrefenEventType.Transmitter:
                        {
                            switch (transmitterFormat)
                            {
                                case WiegandCodeFormat.Hex:
                                    break;
                                default:
                                    {
                                        row["SourceDeviceCode"] = Transmitter.FormatCode(row["SourceDeviceCode"].ToString(), transmitterFormat);
                                        break;
                                    }

                            }
                            break;
                        }
                    //Wiegand
                    case (int)RalrefenEventType.Wiegand:
                        {
                            switch (wiegandFormat)
                            {
                                case WiegandCodeFormat.Decimal:
                                    break;
                                default:
                                    {
                                        row["SourceDeviceCode"] = Wiegand.FormatCode(row["SourceDeviceCode"].ToString(), wiegandFormat);
                                        break;
                                    }
                            }
                            break;
                        }
                }

            }
            // AcceptChanges marks every reformatted row as Unchanged before the table is returned.
            dt.AcceptChanges();
            return dt;
        }

        /// <summary>
        /// Returns true whenever p_DeleteAllEvents runs without an exception, even if no rows were
        /// deleted. Any exception becomes false.
        /// </summary>
        public static bool DeleteAllEventsFromDb()
        {
            bool result = false;
            OleDbCommand command = new OleDbCommand("p_DeleteAllEvents");
            command.Connection = DBConnection.Connection;
            command.CommandType = CommandType.StoredProcedure;
            try
            {
                DBConnection.ExecCommand(command);
                result = true;
            }
            catch (System.Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns true whenever p_DeleteAllUsers runs without throwing. The affected-row count is
        /// not read.
        /// </summary>
        public static bool DeleteAllUsersFromDb()
        {
            bool result = false;
            OleDbCommand command = new OleDbCommand("p_DeleteAllUsers");
            command.Connection = DBConnection.Connection;
            command.CommandType = CommandType.StoredProcedure;
            try
            {
                DBConnection.ExecCommand(command);
                result = true;
            }
            catch (System.Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Inserts one event row outside any transaction. Success requires a positive row count
        /// from ExecCommand.
        /// </summary>
        public static DatabaseOpOutcome WriteRalrefenEventToDb(RalrefenEvent ralrefenEvent)
        {
            DatabaseOpOutcome outCome = DatabaseOpOutcome.Failure;
            OleDbCommand command = new OleDbCommand();
            command.Connection = DBConnection.Connection;
            command.CommandType = CommandType.Text;
            try
            {
                // Any failure while building or running the insert is reported as Failure, not
                // thrown.
                WriteRalrefenEventCommandPopulate(command, ralrefenEvent);
                int queryResult = DBConnection.ExecCommand(command);
                if (queryResult > 0)
                {
                    outCome = DatabaseOpOutcome.Success;
                }
                else
                {
                    outCome = DatabaseOpOutcome.Failure;
                }
            }
            catch (Exception)
            {
                outCome = DatabaseOpOutcome.Failure;
            }
            return outCome;
        }

        private static bool RalrefenEventExists(RalrefenEvent ralrefenEvent)
        {
            OleDbCommand command = new OleDbCommand();
            command.Connection = DBConnection.Connection;
            command.CommandType = CommandType.Text;
            // EventIdStamp is an int, so it goes into the SQL text as a plain number.
            string sqlText = string.Format("SELECT COUNT (*) FROM EVENTS WHERE EventIdStamp = {0}", ralrefenEvent.EventIdStamp);
            command.CommandText = sqlText;

            return (DBConnection.ExecScalarIntCommand(command) != 0);

        }

        /// <summary>
        /// There are ten columns and ten placeholders, and the parameters are added in that same
        /// order.
        /// </summary>
        private static void WriteRalrefenEventCommandPopulate(OleDbCommand command, RalrefenEvent ralrefenEvent)
        {
            string sqlText = "INSERT INTO Events ";
            sqlText += "(EventDate, EventTypeId,SourceTypeId,Details,SourceDeviceCode, ";
            sqlText += "SourceDeviceId, SourceDeviceGroup, SourceDeviceAddress, EventIdStamp, UserId) ";
            sqlText += " VALUES ";
            sqlText += "(@EventDate, @EventTypeId,@SourceTypeId,@Details,@SourceDeviceCode, ";
            sqlText += "@SourceDeviceId, @SourceDeviceGroup, @SourceDeviceAddress, @EventIdStamp, @UserId) ";

            command.Parameters.Add("@EventDate", OleDbType.DBTimeStamp).Value = ralrefenEvent.EventDate;
            command.Parameters.Add("@EventTypeId", OleDbType.Integer).Value = (int)ralrefenEvent.EventType;
            command.Parameters.Add("@SourceTypeId", OleDbType.Integer).Value = (int)ralrefenEvent.SourceType;
            command.Parameters.Add("@Details", OleDbType.VarChar).Value = ralrefenEvent.Details;
            command.Parameters.Add("@SourceDeviceCode", OleDbType.VarChar).Value = ralrefenEvent.SourceDeviceCode;
            command.Parameters.Add("@SourceDeviceId", OleDbType.Integer).Value = ralrefenEvent.SourceDeviceId;
            command.Parameters.Add("@SourceDeviceGroup", OleDbType.Integer).Value = ralrefenEvent.SourceDeviceGroup;
            command.Parameters.Add("@SourceDeviceAddress", OleDbType.Integer).Value = ralrefenEvent.SourceDeviceAddress;
            command.Parameters.Add("@EventIdStamp", OleDbType.Integer).Value = ralrefenEvent.EventIdStamp;
            command.Parameters.Add("@UserId", OleDbType.VarChar).Value = ralrefenEvent.UserId;

            command.CommandText = sqlText;
        }
        #endregion
        #region Modems methods --------------
        /// <summary>
        /// Rebuilds SystemModems from the given dictionary. Each entry's value is passed as the
        /// first ControllerModem constructor argument and its key as the second.
        /// </summary>
        public static void PopulateModemsData(IDictionary<string, string> modems)
        {
            // The modem list is rebuilt from scratch on each call.
            SystemModems.Clear();
            foreach (var item in modems)
            {
                ControllerModem modem = new ControllerModem(item.Value, item.Key);
                // Modems with a blank name are added without loading any dialog items.
                if (!string.IsNullOrEmpty(modem.Name.Trim()))
                {
                    GetSystemModemDialogItems(modem);
                }

                // Every modem is added to the list, whether or not its dialog items were loaded.
                SystemModems.Add(modem);
            }
        }

        public static void GetSystemModemDialogItems(ControllerModem modem)
        {
            // Modem scripts are kept in the system database, not in the site database.
            OleDbCommand command = new OleDbCommand("SELECT * FROM Vw_SystemModems WHERE ModemName = @ModemName", DBConnection.SystemConnection);
            command.CommandType = CommandType.Text;
            command.Parameters.Add("@ModemName", OleDbType.VarChar).Value = modem.Name;

            DataTable dt = DBConnection.GetDataTable(command);
            //if record is not found, load the template
            if (dt.Rows.Count == 0)
            {
                // An unknown modem name loads the "TEMPLATE MODEM" script instead.
                command.Parameters["@ModemName"].Value = "TEMPLATE MODEM";
                dt = DBConnection.GetDataTable(command);
            }
            // The old items are cleared only after the query has returned, so a query that throws
            // leaves them in place.
            modem.DialogItems.Clear();
            // Dialog items are keyed from 1 in the order the rows come back.
            int i = 1;
            foreach (DataRow row in dt.Rows)
            {
                // The CommandType column is unboxed to ModemCommand. For example, three returned
                // rows become items with keys 1, 2 and 3.
                ModemDialogItem item = new ModemDialogItem((ModemCommand)row["CommandType"],
                    row["MessageToSend"].ToString(), row["MessageToReceive"].ToString());
                modem.DialogItems.Add(i, item);
                i++;
            }
        }

        /// <summary>
        /// Looks the modem up by name in the system database. A found Id is reused, otherwise a new
        /// SystemModems row is inserted, and the dialog items are then rewritten under that Id.
        /// </summary>
        public static DatabaseOpOutcome WriteModemToDb(ControllerModem modem)
        {
            DatabaseOpOutcome outCome = DatabaseOpOutcome.Success;
            string sqlText = "SELECT ID from SystemModems WHERE ModemName = @ModemName";
            OleDbCommand command = new OleDbCommand(sqlText, DBConnection.SystemConnection);
            command.CommandType = CommandType.Text;
            command.Parameters.Add("@ModemName", OleDbType.VarChar).Value = modem.Name;
            //check if modem exists
            int modemId = DBConnection.ExecScalarIntCommand(command);
            //if modem does'n exist create it..
            if (modemId == 0)
            {
                // Only a failed body insert can stop the dialog items from being written. A modem
                // that already exists always goes on to WriteModemItemsToDb.
                outCome = WriteModemBodyToDb(modem);
            }
            else
            {
                modem.Id = modemId;
            }
            if (outCome.Equals(DatabaseOpOutcome.Success))
            {
                outCome = WriteModemItemsToDb(modem);
            }
            return outCome;
        }

        private static DatabaseOpOutcome WriteModemItemsToDb(ControllerModem modem)
        {
            // Existing items are deleted and the whole script is reinserted under the same
            // ModemId.
            string sqlText = "DELETE FROM ModemItems WHERE ModemId = @ModemId";
            OleDbCommand command = new OleDbCommand(sqlText, DBConnection.SystemConnection);
            command.CommandType = CommandType.Text;
            command.Parameters.Add("@ModemId", OleDbType.Integer).Value = modem.Id;
            DBConnection.ExecCommand(command); //delete existing
            sqlText = "INSERT INTO ModemItems (ModemId, MessageToSend, MessageToReceive,CommandType, Prog) ";
            sqlText += " VALUES (@ModemId, @MessageToSend, @MessageToReceive, @CommandType, @Prog)";
            command = new OleDbCommand(sqlText, DBConnection.SystemConnection);
            command.CommandType = CommandType.Text;
            command.Parameters.Add("@ModemId", OleDbType.VarChar).Value = modem.Id;
            command.Parameters.Add("@MessageToSend", OleDbType.VarChar);
            command.Parameters.Add("@MessageToReceive", OleDbType.VarChar);
            command.Parameters.Add("@CommandType", OleDbType.Integer);
            command.Parameters.Add("@Prog", OleDbType.Integer);
            // Prog takes each item's key from DialogItems. GetSystemModemDialogItems assigns those
            // keys from 1 in row order when loading.
            foreach (var item in modem.DialogItems)
            {
                command.Parameters["@Prog"].Value = item.Key;
                command.Parameters["@CommandType"].Value = (int)item.Value.Command;
                command.Parameters["@MessageToSend"].Value = item.Value.CommandToSend;
                command.Parameters["@MessageToReceive"].Value = item.Value.ExpectedAnswer;
                // The row counts of the inserts are not checked, and the method always returns
                // Success.
                DBConnection.ExecCommand(command);
            }
            return DatabaseOpOutcome.Success;
        }

        private static DatabaseOpOutcome WriteModemBodyToDb(ControllerModem modem)
        {
            string sqlText = "INSERT INTO SystemModems (ModemName) VALUES (@ModemName)";
            OleDbCommand command = new OleDbCommand(sqlText, DBConnection.SystemConnection);
            command.CommandType = CommandType.Text;
            command.Parameters.Add("@ModemName", OleDbType.VarChar).Value = modem.Name;
            // A non-zero value from ExecSingleRowCommandPlusNewId is taken as the new Id. On zero
            // the modem's Id is left unchanged and Failure is returned.
            int newModemId = DBConnection.ExecSingleRowCommandPlusNewId(command);
            if (newModemId != 0)
            {
                modem.Id = newModemId;
            }
            if (newModemId == 0)
            {
                return DatabaseOpOutcome.Failure;
            }
            else
            {
                return DatabaseOpOutcome.Success;
            }
        }
        #endregion
        #region Batch methods ---------------------
        /// <summary>
        /// AccessMode is a static DBConnection setting, so it applies to every caller until
        /// EndBatchDbOp sets it back.
        /// </summary>
        public static void StartBatchDbOp()
        {
            // Keeps the connection open across calls until EndBatchDbOp is called.
            DBConnection.AccessMode = DBConnection.OperationMode.LeaveConnectionOpen;
        }

        /// <summary>
        /// Sets the mode back to CloseConnection, which ends the batch begun by StartBatchDbOp.
        /// </summary>
        public static void EndBatchDbOp()
        {
            DBConnection.AccessMode = DBConnection.OperationMode.CloseConnection;
        }
        #endregion

        public DatabaseOpOutcome UpdateLastRtStamp(Controller controller)
        {
            DatabaseOpOutcome outCome = DatabaseOpOutcome.Failure;
            return outCome;
        }

        #region Validation methods ------------------
        /// <summary>
        /// Both values are ints, so formatting them into the SQL text produces plain numbers. Any
        /// count above zero gives true.
        /// </summary>
        public static bool ExistsControllerHashKey(int hashkey, int controllerId)
        {
            // Counts controllers other than controllerId that already use this hash key.
            string sqlText = string.Format("SELECT COUNT(*) from CONTROLLERS WHERE hashkey = {0} AND ID <> {1}", hashkey, controllerId);
            int result = DBConnection.ExecScalarIntCommand(sqlText);
            return (result != 0);
        }

        /// <summary>
        /// For example, with hashkey 42 and excludeId 7, where controllers 3 and 7 both use 42, the
        /// result is 1.
        /// </summary>
        public static int CountExistentControllersByHashKey(int hashkey, int excludeId)
        {
            string sqlText = string.Format("SELECT COUNT(*) from CONTROLLERS WHERE hashkey = {0} AND ID <> {1}", hashkey, excludeId);
            return DBConnection.ExecScalarIntCommand(sqlText);
        }

        public static int CountExistentTransmittersByRange(string rangeStartSuffix, string rangeEndSuffix, string rangePrefix)
        {
            // This is a text comparison: the last 5 characters are compared within the range and
            // the first 3 must equal the prefix. For example, "00120" falls between "00100" and
            // "00200".
            string sqlText = "SELECT COUNT(*) from UserTransmitters WHERE (RIGHT(TransmitterCode,5) BETWEEN @RangeStart AND @RangeEnd) AND LEFT(TransmitterCode, 3) = @RangePrefix";
            OleDbCommand command = new OleDbCommand(sqlText, DBConnection.Connection);
            command.CommandType = CommandType.Text;
            // A null argument is sent as DBNull, so no row matches that condition.
            command.Parameters.Add("@RangeStart", OleDbType.VarChar).Value = (object)rangeStartSuffix ?? DBNull.Value;
            command.Parameters.Add("@RangeEnd", OleDbType.VarChar).Value = (object)rangeEndSuffix ?? DBNull.Value;
            command.Parameters.Add("@RangePrefix", OleDbType.VarChar).Value = (object)rangePrefix ?? DBNull.Value;
            return DBConnection.ExecScalarIntCommand(command);
        }

        public static int CountExistentWiegandsByRange(string rangeStartCode, string rangeEndCode)
        {
            // This is a text comparison, so codes of different lengths compare by character, not
            // by number.
            string sqlText = "SELECT COUNT(*) from UserWiegands WHERE WiegandCode BETWEEN @RangeStart AND @RangeEnd";
            OleDbCommand command = new OleDbCommand(sqlText, DBConnection.Connection);
            command.CommandType = CommandType.Text;
            // For example, as text 9 sorts after 20. A range from 10 to 20 therefore excludes 9
            // but includes 100.
            command.Parameters.Add("@RangeStart", OleDbType.VarChar).Value = (object)rangeStartCode ?? DBNull.Value;
            command.Parameters.Add("@RangeEnd", OleDbType.VarChar).Value = (object)rangeEndCode ?? DBNull.Value;
            return DBConnection.ExecScalarIntCommand(command);
        }
        #endregion

        /// <summary>
        /// Gets a dictionary of master controllers, excluding the given id
        /// </summary>
        /// <param name="maybeSlaveControllerId">The id of the (possible) slave controller that is asking for masters</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static IDictionary<int, string> GetMasterControllersDictionary(int maybeSlaveControllerId)
        {
            Dictionary<int, string> masters = new Dictionary<int, string>();
            string sqlText = "SELECT * FROM Controllers WHERE ControllerType = @ControllerType AND ID <> @Id ORDER BY DeviceName";
            OleDbCommand command = new OleDbCommand(sqlText, DBConnection.Connection);
            command.CommandType = CommandType.Text;
            // Only controllers of type CloneController are listed, and the caller itself is
            // excluded.
            command.Parameters.Add("@ControllerType", OleDbType.Integer).Value = ControllerType.CloneController;
            // @Id follows @ControllerType because the placeholders appear in that order in the
            // WHERE clause.
            command.Parameters.Add("@Id", OleDbType.Integer).Value = maybeSlaveControllerId;
            DataTable dt = DBConnection.GetDataTable(command);
            for (int r = 0; r < dt.Rows.Count; r++)
            {
                DataRow row = dt.Rows[r];
                // For example, a device named "Gate" at address 5 in group 12 at "Lobby" is shown
                // as "Gate |[005/012] |Lobby".
                string displayText = string.Format("{0} |[{1:000}/{2:000}] |{3}", row["DeviceName"], (int)row["Address"], (int)row["Group"], row["Location"]);
                masters.Add((int)row["ID"], displayText);
            }
            if (masters.Count == 0)
            {
                // With no masters, one entry with key 0 and empty text is returned.
                masters.Add(0, string.Empty);
            }
            return masters;
        }

        /// <summary>
        /// Checks if site database schema should be updated according to already existent new fields
        /// </summary>
        public static void CheckUpdateSiteVersion()
        {
            //
            //Add fields for v 1.0.0.3
            //
            try
            {
                // Two schema upgrades are applied to the current site database, each in its own
                // try block, so a failure in the first does not stop the second.
                DataTable controllerRelaysSchema = DBConnection.GetTableSchema("ControllerRelays");
                // The Description column is added only when the table exists and lacks it.
                if (controllerRelaysSchema != null && !controllerRelaysSchema.Columns.Contains("Description"))
                {
                    string sqlText = string.Format("ALTER TABLE {0} ADD COLUMN {1} TEXT(255)", "ControllerRelays", "Description");
                    // ExecCommand runs the ALTER text directly. TEXT(255) gives the new
                    // Description column a 255-character text type.
                    DBConnection.ExecCommand(sqlText);
                }
            }
            catch (OleDbException)
            {
                //
                //Ignore it as the column already exists
                //
            }

            string viewName = "Vw_ControllersList";
            string toCheck = "Group";
            string sql = "";
            
            try
            {
                DataTable viewSchema = DBConnection.GetTableSchema(viewName);

                // The view is dropped and recreated only when it exists and has no Group column.
                // The new definition then includes Group.
                if (viewSchema != null && !viewSchema.Columns.Contains(toCheck))
                {
                    // The new view selects eight Controllers columns, including Group, and
                    // GetSiteControllersList returns its rows.
                    sql = "SELECT Controllers.ID, Controllers.DeviceName, Controllers.Description, Controllers.Location, Controllers.Address, Controllers.Group, Controllers.ControllerType, Controllers.CommunicationType ";
                    sql += " FROM Controllers;";
                    string sqlText = string.Format("DROP VIEW {0} ", viewName);
                    DBConnection.ExecCommand(sqlText);
                    sqlText = string.Format("CREATE VIEW {0} AS {1}", viewName, sql);
                    DBConnection.ExecCommand(sqlText);
                }
            }
            catch (OleDbException)
            {
                //
                //Ignore it, the view is simply not found
                //
            }
        }

        #endregion
        #endregion
    }
}
