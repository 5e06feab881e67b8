using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Dorrevia.Framework;
using System.Diagnostics.CodeAnalysis;

#pragma warning disable S1104 // Fields should not have public accessibility
#pragma warning disable CA1707 // Identifiers should not contain underscores
namespace ETCLibrary
{
    /// <summary>
    /// Specific IDYDA Manager class. Used to provide additional functionality of Product.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ETCDAMgr : Base2, IDYDAMgr
    {
        /// <summary>
        /// Default cosntructor of the ETCDA Manager class
        /// </summary>
        public ETCDAMgr()
        {
        }

        #region IDYDAMgr Members
        /// <summary>
        /// overriding getparameterlist to keep only the parameters assigned to the given user.
        /// </summary>
        /// <param name="UserName">User name of current user</param>
        /// <param name="ParameterCollection">List of parameters</param>
        /// <returns>returns success code</returns>
        public int GetParameterList(string UserName, ref Dictionary<string, IParameter> ParameterCollection)
        {
            // Return codes from this method: 0 means success, -314 means bad input, -320 means the
            // connection did not open, and -321 means the user is unknown.
            int RetVal = 0;
            Dictionary<string, IParameter> myParamDictionary = new Dictionary<string, IParameter>();

            // ParameterCollection must not be null, because Count is read without a check. An
            // empty collection returns -314 just like an empty user name does.
            if (!String.IsNullOrEmpty(UserName) && (ParameterCollection.Count > 0))
            {
                string query = "Select UserID from tblUserDetails where UserName=@UserName";
                // The user database is read from the application base directory, not from the
                // working directory.
                SQLiteConnection connection = createDatabaseConn("Dorrevia.UserMgr.db3");
                connection.Open();
                if (connection.State == ConnectionState.Open)
                {
                    // Convert.ToString turns a DBNull or null result into an empty string, which
                    // means a user with no matching row takes the -321 branch.
                    string userID = Convert.ToString(getSingleValuefromDB(query, connection, new SQLiteParameter("@UserName", UserName)));
                    if (!String.IsNullOrEmpty(userID))
                    {
                        foreach (var item in ParameterCollection)
                        {
                            string columnValue = string.Empty;
                            // GetColumnValue fills columnValue through out, so a parameter without
                            // a "User" value can leave it null, and the match below would then
                            // throw.
                            item.Value.GetColumnValue("User", out columnValue);
                            // The user ID must appear in the user column as a whole value, not
                            // as part of a longer ID such as "12" or "21".
                            if (Regex.IsMatch(columnValue, "(?<![0-9A-Za-z])" + Regex.Escape(userID) + "(?![0-9A-Za-z])"))
                            {
                                myParamDictionary.Add(item.Key, item.Value);
                            }
                        }
                        // The ref argument is replaced with a new dictionary rather than filtered
                        // in place. Other references to the caller's original dictionary still see
                        // the full list.
                        ParameterCollection = myParamDictionary;
                    }
                    else
                    {
                        // When the user is not found, the caller's dictionary is emptied in place,
                        // so the caller ends up with no parameters at all.
                        ParameterCollection.Clear();
                        RetVal = -321;
                    }
                }
                else
                {
                    RetVal = -320;
                }
                // The connection stays open if any step after Open throws, because Close is not
                // inside a finally block.
                if (connection != null)
                {
                    connection.Close();
                }
            }
            else
            {
                RetVal = -314;
            }

            return RetVal;
        }

        /// <summary>
        /// Function to get data from DB and returns as a datatable.
        /// </summary>
        /// <param name="query">Carries a query string to get appropriate details from table of given database.</param>
        /// <param name="databasename">database name to create connection.</param>
        /// <returns>returns a datatable carrying data retrived from database</returns>
        private DataTable getData(string query, string databasename)
        {
            DataSet ds = new DataSet();
            SQLiteConnection connection = createDatabaseConn(databasename);
            connection.Open();

            if (connection.State == ConnectionState.Open)
            {
                // The query text goes into the adapter exactly as given and is not parameterised.
                SQLiteDataAdapter reader = new SQLiteDataAdapter(query, connection);
                reader.Fill(ds);
            }

            connection.Close();

            // This returns the first table in the DataSet. If the connection failed to open,
            // nothing was filled and indexing Tables[0] throws.
            return ds.Tables[0];
        }

        /// <summary>
        /// Function to create a connection with sqlight database.
        /// </summary>
        /// <param name="databaseName">name of database with which connectione will be created</param>
        /// <returns>returns a connection</returns>
        private System.Data.SQLite.SQLiteConnection createDatabaseConn(string databaseName)
        {
            //Initialize the DB connection
            SQLiteConnection mySQLiteConnection = new SQLiteConnection("Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, databaseName));

            return mySQLiteConnection;
        }

        /// <summary>
        /// Function to get single value from DB based on given query.
        /// </summary>
        /// <param name="query">input query with command</param>
        /// <param name="connection">database connection</param>
        /// <param name="parameters">parameters used by the query</param>
        /// <returns>returns a single value</returns>
        private Object getSingleValuefromDB(string query, SQLiteConnection connection, params SQLiteParameter[] parameters)
        {
            SQLiteCommand command = new SQLiteCommand(query, connection);
            if (parameters != null)
            {
                command.Parameters.AddRange(parameters);
            }
            // ExecuteScalar returns the first column of the first row, or null when there are no
            // rows.
            return command.ExecuteScalar();
        }

        /// <summary>
        /// overriding the Product manager initialisation and storing the product strings
        /// and the manager objects
        /// </summary>
        /// <param name="Name0">full product string</param>
        /// <param name="Name1">short product string</param>
        /// <param name="Name2">revision string</param>
        /// <param name="Name3">variant string</param>
        /// <param name="Name4">CAN Version</param>
        /// <param name="Name5">Language</param>
        /// <param name="ObjILogFile">log file object</param>
        /// <param name="ObjIProductConfig">Product manager configuration object</param>
        /// <param name="ObjISettings">settings file object</param>
        /// <param name="ObjIMapMgr">map manager object</param>
        /// <param name="UserName">User Name</param>
        /// <param name="objHelpMgr">help manager object</param>
        /// <param name="objIProjectMgr">project manager object</param>
        /// <returns>returns success code</returns>
        public int Init(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5, ILogFile ObjILogFile, IProductConfig ObjIProductConfig, ISettings ObjISettings, IMAPMgr ObjIMapMgr, string UserName, IHelpMgr objHelpMgr, IProjectMgr objIProjectMgr)
        {
            int RetVal = 0;
            try
            {
                mName0 = Name0;
                mName1 = Name1;
                mName2 = Name2;
                mName3 = Name3;
                mName4 = Name4;
                mName5 = Name5;
                mProductConfig = ObjIProductConfig;
                mSettings = ObjISettings;
                mMapMgr = ObjIMapMgr;
                mLogFile = ObjILogFile;
                // UserName and objHelpMgr are accepted here but are not stored.
                mProjectMgr = objIProjectMgr;

                // On success this method returns 1, while GetParameterList reports success as 0.
                RetVal = 1;
            }
            catch
            {
                RetVal = -109;
            }
            return RetVal;
        }
        /// <summary>
        /// overriding productmanager un-initialisation and setting the manager objects to null.
        /// </summary>
        /// <returns>Returns Success code</returns>
        public int UnInit()
        {
            int RetVal = 0;

            try
            {
                mProductConfig = null;
                mSettings = null;
                mMapMgr = null;
                RetVal = 1;
            }
            catch (Exception)
            {
                RetVal = -114;
            }
            finally
            {
                // mLogFile is cleared in the finally block, so it is dropped even when the
                // clearing above fails. mProjectMgr and the name fields are kept.
                mLogFile = null;
            }
            return RetVal;
        }
       
        /// <summary>
        /// Overriding function to get query corresponding to each variant number and new row is 
        /// added to arrange the parameters based on groupcode .
        /// </summary>
        /// <param name="Name1">Variant Number</param>
        /// <param name="Query">out paramete to store query string.</param>
        /// <returns>Returns Success code</returns>
        public int GetQuery(string Name1, out string Query)
        {
            Query = "";
            // The ORDER BY clause is appended after every WHERE clause below, so each branch must
            // leave Query ending in a condition with nothing after it.
            string orderedQuery = " order by ";
            // A groupcode that matches none of these strings gets NULL from the CASE. SQLite sorts
            // NULL first, so such rows come before "Thermostat", and the order among equal ranks
            // is not fixed.
            orderedQuery += "(CASE ";
            // Each string must match the stored groupcode character for character, spaces and
            // spelling included, or that group loses its place in the order.
            orderedQuery += "WHEN groupcode = \"Thermostat\" THEN 0 ";
            orderedQuery += "WHEN groupcode = \"Ref Thermostat\" THEN 1 ";
            orderedQuery += "WHEN groupcode = \"Freezer Thermostat\" THEN 2 ";
            orderedQuery += "WHEN groupcode = \"Alarm\" THEN 3 ";
            orderedQuery += "WHEN groupcode = \"Ref Alarm\" THEN 4 ";
            orderedQuery += "WHEN groupcode = \"Freezerf Alarm\" THEN 5 ";
            orderedQuery += "WHEN groupcode = \"Compressor\" THEN 6 ";
            orderedQuery += "WHEN groupcode = \"Ref Compressor\" THEN 7 ";
            orderedQuery += "WHEN groupcode = \"Freezer Compressor\" THEN 8 ";
            orderedQuery += "WHEN groupcode = \"Defrost\" THEN 9 ";
            orderedQuery += "WHEN groupcode = \"Fan\" THEN 10 ";
            orderedQuery += "WHEN groupcode = \"Ref Fan\" THEN 11 ";
            orderedQuery += "WHEN groupcode = \"Freezer_Fan\" THEN 12 ";
            orderedQuery += "WHEN groupcode = \"Voltage Protection\" THEN 13 ";
            orderedQuery += "WHEN groupcode = \"ETP R1 Remote Display\" THEN 14 ";
            orderedQuery += "WHEN groupcode = \"Ref ETP R1 Remote Display\" THEN 15 ";
            orderedQuery += "WHEN groupcode = \"Freezer ETP R1 Remote Display\" THEN 16 ";
            orderedQuery += "WHEN groupcode = \"Information (for internal use)\" THEN 17 ";
            orderedQuery += "WHEN groupcode = \"Service Information\" THEN 18 ";
            orderedQuery += "END);";
            // Only the last character of mName1 is checked, so a variant name ending in "11" or
            // "21" also takes the first branch. mName1 must be set by Init or SetName1 first,
            // because a null value throws here.
            if (this.mName1.EndsWith("1"))
            {
                // The bitmask test picks parameters by variant: a name ending "1" needs bit 1, "2"
                // needs bit 2 and "3" needs bit 4. For example, ModelCodeValue 6 matches variants
                // 2 and 3 but not 1.
                Query = "select * from tblParameters where (ModelCodeValue & 1) = 1";
            }
            else if (this.mName1.EndsWith("2"))
            {
                Query = "select * from tblParameters where (ModelCodeValue & 2) >= 1";
            }
            else if (this.mName1.EndsWith("3"))
            {
                Query = "select * from tblParameters where (ModelCodeValue & 4) >= 1";
            }
            else
            {
                // Any other ending keeps only the rows whose ModelCodeValue is exactly 0.
                Query = "select * from tblParameters where ModelCodeValue = 0 ";
            }
            Query += orderedQuery;
            return 1;
        }

        /// <summary>
        /// overriding to set the product string with short product structure
        /// </summary>
        /// <param name="Name">product string</param>
        public void SetName0(string Name)
        {
            this.mName0 = Name;
        }

        /// <summary>
        /// overriding to set the variant structure with short product string along with ETC number
        /// </summary>
        /// <param name="Name">Variant number</param>
        public void SetName1(string Name)
        {
            this.mName1 = Name;
        }

        /// <summary>
        /// no specific use of the member in product
        /// </summary>
        /// <param name="Name">name2</param>
        public void SetName2(string Name)
        {
            this.mName2 = Name;
        }

        /// <summary>
        /// no specific use of the member in product
        /// </summary>
        /// <param name="Name">name3</param>
        public void SetName3(string Name)
        {
            this.mName3 = Name;
        }

        /// <summary>
        /// no specific use of the member in product
        /// </summary>
        /// <param name="Name">name4</param>
        public void SetName4(string Name)
        {
            this.mName4 = Name;
        }

        /// <summary>
        /// no specific use of the member in product
        /// </summary>
        /// <param name="Name">name5</param>
        public void SetName5(string Name)
        {
            this.mName5 = Name;
        }
        #endregion

    }
}
#pragma warning restore S1104 // Fields should not have public accessibility
#pragma warning restore CA1707 // Identifiers should not contain underscores
