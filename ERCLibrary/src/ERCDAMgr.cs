/*
 * Builds SQL text for reading a product's parameter table and filters parameter collections by
 * user. Init, SetName0 and SetName1 store two strings in mName0 and mName1. GetQuery reads both
 * fields, so one of those must be called first. GetQuery picks a row filter and a group ordering
 * from the caller's Name1 and the stored strings. Later branches overwrite earlier ones, and
 * GetWSQuery replaces the whole result for one product family. GetParameterList is independent of
 * the stored fields: it looks up a user id in a SQLite user database and keeps only the parameters
 * whose "User" column names that id.
 */
#region USING DIRECTIVES

using Dorrevia.Framework;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

#endregion USING DIRECTIVES

namespace ERCLibrary
{
    /// <summary>
    /// The class ERCDAMgr implements IDYDAMgr,
    /// which will get parameter information from product DB related.
    /// </summary>
    public class ERCDAMgr : IDYDAMgr
    {
        #region PRIVATE VARIABLES

        /// <summary>
        /// Holds Name0 from Init or SetName0. GetQuery compares it, ignoring case, with "EET" and
        /// "ERC21X" to choose which query branch wins.
        /// </summary>
        private string mName0 = string.Empty;
        /// <summary>
        /// Holds Name1 from Init or SetName1. GetQuery inspects its prefix, characters and
        /// substrings, and GetWSQuery matches it exactly against three names.
        /// </summary>
        private string mName1 = string.Empty;

        #endregion PRIVATE VARIABLES

        #region CONSTRUCTORS

        /// <summary>
        /// Initializes a new instance of the <see cref="ERCDAMgr"/> class.
        /// </summary>
        public ERCDAMgr()
        {
        }

        #endregion CONSTRUCTORS

        #region PRIVATE METHODS

        /// <summary>
        /// Joins the database file name to the AppDomain base directory, so the file is looked up
        /// beside the application, not in the working directory. The connection is returned
        /// unopened; the caller opens and closes it.
        /// </summary>
        private SQLiteConnection createDatabaseConn(string databaseName)
        {
            SQLiteConnection conn = new SQLiteConnection(@"Data Source=" + Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, databaseName));

            return conn;
        }

        /// <summary>
        /// Binds the given parameters to the command and returns ExecuteScalar's result: the first
        /// column of the first row, or null when no row matches.
        /// </summary>
        private object getSingleValuefromDB(string query, SQLiteConnection connection, params SQLiteParameter[] parameters)
        {
            SQLiteCommand command = new SQLiteCommand(query, connection);
            command.Parameters.AddRange(parameters);

            object returnValue = command.ExecuteScalar();

            return returnValue;
        }

        #endregion PRIVATE METHODS

        #region IDYDAMgr INTERFACE METHODS

        /// <summary>
        /// Initialize the ERCDAMgr when it’s created
        /// </summary>
        /// <param name="Name0">Connect type, “EtherNet”, “USB” or “Serial”</param>
        /// <param name="Name1">Product type</param>
        /// <param name="Name2">Communication port , IP Address</param>
        /// <param name="Name3">Com port speed or IP port</param>
        /// <param name="Name4">MAC Address </param>
        /// <param name="Name5">Modbus ID</param>
        /// <param name="ILOGFILE">Pointer to the log file;</param>
        /// <param name="IPRODUCTCONFIG">Pointer to the Productconfig</param>
        /// <param name="ISETTINGS">Pointer to the Settings interface</param>
        /// <param name="IMAPMGR">Pointer to the MAPMgr interface</param>
        /// <param name="UserName">Current user name</param>
        /// <param name="IHELPMGR">Pointer to the HelpMgr interface</param>
        /// <param name="IPRODUCTMGR">Reference to the IProjectMgr object.</param>
        /// <returns>>0 : success</returns>
        public int Init(
            string Name0,
            string Name1,
            string Name2,
            string Name3,
            string Name4,
            string Name5,
            ILogFile ILOGFILE,
            IProductConfig IPRODUCTCONFIG,
            ISettings ISETTINGS,
            IMAPMgr IMAPMGR,
            string UserName,
            IHelpMgr IHELPMGR,
            IProjectMgr IPRODUCTMGR)
        {
            // Only these two arguments are kept; the remaining arguments are accepted to satisfy
            // the interface and are not stored.
            mName0 = Name0;
            mName1 = Name1;

            // Returns 1 unconditionally, so callers cannot detect a bad connect type or product
            // type here.
            return 1;
        }

        /// <summary>
        /// release every resource allocated in Init{}
        /// </summary>
        /// <returns>1: Success</returns>
        public int UnInit()
        {
            // Init allocates nothing beyond two strings, so there is nothing to release and 1 is
            // always returned.
            return 1;
        }

        /// <summary>
        /// To check with the input User name, and keep only the parameters that user has access to
        /// </summary>
        /// <param name="UserName">The name of the current user</param>
        /// <param name="ParameterCollection">The dictionary to be filtered</param>
        /// <returns>0: Success; negative value: error code</returns>
        public int GetParameterList(string UserName, ref Dictionary<string, IParameter> ParameterCollection)
        {
            // Stays 0 unless one of the branches below assigns an error code.
            int returnValue = 0;
            // Collects the entries the user may see; on success it replaces the caller's
            // dictionary through the ref parameter.
            Dictionary<string, IParameter> userParameters = new Dictionary<string, IParameter>();
            // A null or empty user name, or an empty collection, skips the database entirely and
            // returns -314 with the collection left as it was.
            if (!string.IsNullOrEmpty(UserName) && ParameterCollection.Count > 0)
            {
                // The user name is bound as @UserName rather than spliced into the text.
                string query = "Select UserID from tblUserDetails where UserName=@UserName";
                SQLiteConnection DBConnection = this.createDatabaseConn(@"Dorrevia.UserMgr.db3");
                // If the connection does not reach the Open state, no lookup happens and -320 is
                // returned.
                DBConnection.Open();
                if (DBConnection.State == ConnectionState.Open)
                {
                    // Convert.ToString turns a null scalar (no matching user) into an empty
                    // string, which sends control to the else branch below.
                    string userId = Convert.ToString(this.getSingleValuefromDB(query, DBConnection, new SQLiteParameter("@UserName", UserName)));
                    if (!string.IsNullOrEmpty(userId))
                    {
                        foreach (KeyValuePair<string, IParameter> parameter in ParameterCollection)
                        {
                            string users = string.Empty;
                            parameter.Value.GetColumnValue("User", out users);
                            // The "User" column holds the ids of users allowed to see the
                            // parameter. Each id in that text is compared whole.
                            if (Regex.IsMatch(users, "(?<![0-9A-Za-z])" + Regex.Escape(userId) + "(?![0-9A-Za-z])"))
                            {
                                // Example: with userId 12, a User value of "3,12,40" matches
                                // because commas border the id, while "123" or "A12" do not, since
                                // a letter or digit touches the id.
                                userParameters.Add(parameter.Key, parameter.Value);
                            }
                        }
                        // Reassigns the caller's reference rather than removing entries. The
                        // original dictionary object keeps every entry, so other references to it
                        // are unaffected.
                        ParameterCollection = userParameters;
                    }
                    else
                    {
                        // An unknown user empties the caller's own dictionary in place and returns
                        // -321.
                        ParameterCollection.Clear();
                        returnValue = -321;
                    }
                }
                else
                {
                    returnValue = -320;
                }
                // Closed whether or not the open succeeded, before the return code is produced.
                DBConnection.Close();
            }
            else
            {
                // Reached only for the empty-input case tested above.
                returnValue = -314;
            }

            return returnValue;
        }

        /// <summary>
        /// get sql query depending on results from getparamlist function
        /// </summary>
        /// <param name="Name1">name1:contains model code.</param>
        /// <param name="Query">results based on getparamlist function</param>
        /// <returns></returns>
        public int GetQuery(string Name1, out string Query)
        {
            // If no branch assigns a selection, the result is just the ordering clause, or an
            // empty string.
            Query = "";
            string orderBy = "";
            // Tests the Name1 argument, not the stored mName1. Ranks run 0 to 23, and
            // double-quoted names fall back to SQLite string literals when no column has that
            // name.
            if (Name1.IndexOf("111") != -1)
            {
                orderBy = " order by ";
                orderBy += "(CASE ";
                orderBy += "WHEN groupname = \"Service\" THEN 0 ";
                orderBy += "WHEN groupname = \"Status\" THEN 1 ";
                orderBy += "WHEN groupname = \"Thermostat\" THEN 2 ";
                orderBy += "WHEN groupname = \"Pull Down\" THEN 3 ";
                orderBy += "WHEN groupname = \"Defrost\" THEN 4 ";
                orderBy += "WHEN groupname = \"Compressor\" THEN 5 ";
                orderBy += "WHEN groupname = \"Condenser Protection\" THEN 6 ";
                orderBy += "WHEN groupname = \"Display\" THEN 7 ";
                orderBy += "WHEN groupname = \"Alarm\" THEN 8 ";
                orderBy += "WHEN groupname = \"ECO strategy\" THEN 9 ";
                orderBy += "WHEN groupname = \"ECO management\" THEN 10 ";
                orderBy += "WHEN groupname = \"Assignments\" THEN 11 ";
                orderBy += "WHEN groupname = \"Access Thermostat\" THEN 12 ";
                orderBy += "WHEN groupname = \"Access Pull Down\" THEN 13 ";
                orderBy += "WHEN groupname = \"Access Defrost\" THEN 14 ";
                orderBy += "WHEN groupname = \"Access Compressor\" THEN 15 ";
                orderBy += "WHEN groupname = \"Access Condenser Protection\" THEN 16 ";
                orderBy += "WHEN groupname = \"Access Display\" THEN 17 ";
                orderBy += "WHEN groupname = \"Access Alarm\" THEN 18 ";
                orderBy += "WHEN groupname = \"Access ECO strategy\" THEN 19 ";
                orderBy += "WHEN groupname = \"Access ECO management\" THEN 20 ";
                orderBy += "WHEN groupname = \"Access Assignments\" THEN 21 ";
                orderBy += "WHEN groupname = \"Access Service\" THEN 22 ";
                orderBy += "WHEN groupname = \"Access Status\" THEN 23 ";
                orderBy += "END);";
            }
            // Checked after the "111" test, so a Name1 containing both "111" and "112" gets this
            // 1-to-32 ordering. Groups missing from the CASE yield NULL, which SQLite sorts first
            // in ascending order.
            if (Name1.IndexOf("112") != -1 || (Name1.IndexOf("113") != -1))
            {
                orderBy = " order by ";
                orderBy += "(CASE ";
                orderBy += "WHEN groupname = \"Service\" THEN 1 ";
                orderBy += "WHEN groupname = \"Status\" THEN 2 ";
                orderBy += "WHEN groupname = \"Thermostat\" THEN 3 ";
                orderBy += "WHEN groupname = \"Fan\" THEN 4 ";
                orderBy += "WHEN groupname = \"Light\" THEN 5 ";
                orderBy += "WHEN groupname = \"Pull Down\" THEN 6 ";
                orderBy += "WHEN groupname = \"Defrost\" THEN 7 ";
                orderBy += "WHEN groupname = \"Compressor\" THEN 8 ";
                orderBy += "WHEN groupname = \"Door Frame Heater\" THEN 9 ";
                orderBy += "WHEN groupname = \"Condenser Protection\" THEN 10 ";
                orderBy += "WHEN groupname = \"Display\" THEN 11 ";
                orderBy += "WHEN groupname = \"Alarm\" THEN 12 ";
                orderBy += "WHEN groupname = \"Auto Heater Control\" THEN 13 ";
                orderBy += "WHEN groupname = \"ECO strategy\" THEN 14 ";
                orderBy += "WHEN groupname = \"ECO management\" THEN 15 ";
                orderBy += "WHEN groupname = \"Assignments\" THEN 16 ";
                orderBy += "WHEN groupname = \"Access Thermostat\" THEN 17 ";
                orderBy += "WHEN groupname = \"Access Fan\" THEN 18 ";
                orderBy += "WHEN groupname = \"Access Light\" THEN 19 ";
                orderBy += "WHEN groupname = \"Access Pull Down\" THEN 20 ";
                orderBy += "WHEN groupname = \"Access Defrost\" THEN 21 ";
                orderBy += "WHEN groupname = \"Access Compressor\" THEN 22 ";
                orderBy += "WHEN groupname = \"Access Door Frame Heater\" THEN 23 ";
                orderBy += "WHEN groupname = \"Access Condenser Protection\" THEN 24 ";
                orderBy += "WHEN groupname = \"Access Display\" THEN 25 ";
                orderBy += "WHEN groupname = \"Access Alarm\" THEN 26 ";
                orderBy += "WHEN groupname = \"Access Auto Heater Control\" THEN 27 ";
                orderBy += "WHEN groupname = \"Access ECO strategy\" THEN 28 ";
                orderBy += "WHEN groupname = \"Access ECO management\" THEN 29 ";
                orderBy += "WHEN groupname = \"Access Assignments\" THEN 30 ";
                orderBy += "WHEN groupname = \"Access Service\" THEN 31 ";
                orderBy += "WHEN groupname = \"Access Status\" THEN 32 ";
                orderBy += "END);";
            }
            // When the stored product type contains "VSC", its first space-separated token
            // replaces Name1 for the selection tests below. The ordering was already chosen from
            // the caller's Name1.
            if (mName1.Contains("VSC"))
            {
                Name1 = mName1.Split(' ')[0];
            }
            // Only names longer than six characters get a selection here. The last letter A, B, C
            // or D tests bit 1, 2, 4 or 8 of ModelCodeValue. Example: ending "C" tests bit 4, so
            // ModelCodeValue 6 (binary 110) is selected and 9 (1001) is not. MUX rows are
            // excluded.
            if (Name1.Length > 6)
            {
                if ((Name1.EndsWith("A")))
                {
                    Query = "select * from tblParameters where (ModelCodeValue & 1) = 1 and Datatype != 'MUX'";
                }
                else if ((Name1.EndsWith("B")))
                {
                    Query = "select * from tblParameters where (ModelCodeValue & 2) >= 1 and Datatype != 'MUX'";
                }
                else if ((Name1.EndsWith("C")))
                {
                    Query = "select * from tblParameters where (ModelCodeValue & 4) >= 1 and Datatype != 'MUX'";
                }
                else if ((Name1.EndsWith("D")))
                {
                    Query = "select * from tblParameters where (ModelCodeValue & 8) >= 1 and Datatype != 'MUX'";
                }
            }
            // For "EET" in any case, this block overrides the selection when a sub-branch matches,
            // and always overrides the ordering. It reads mName1 at indexes 0 to 6, so mName1
            // needs at least seven characters or Substring and the indexer throw.
            if (mName0.ToUpper() == "EET")
            {
                // Index 4 is never examined. Example: "EETCx12" has '1' at index 5 and '2' at
                // index 6, giving the set (2, 11, 15). Other digits leave any earlier selection in
                // place.
                if (mName1.Substring(0, 4).ToUpper() == "EETC")
                {
                    if (mName1[5] == '1')
                    {
                        if ((mName1[6] == '1'))
                            Query = "SELECT * FROM tblParameters where ModelCodeValue in (1, 11 , 15) and Datatype != 'MUX'";
                        else if (mName1[6] == '2')
                            Query = "SELECT * FROM tblParameters where ModelCodeValue in (2 , 11 , 15) and Datatype != 'MUX'";
                    }
                    else if (mName1[5] == '2')
                    {
                        if ((mName1[6] == '1'))
                            Query = "SELECT * FROM tblParameters where ModelCodeValue in (1, 12 , 14 , 15) and Datatype != 'MUX'";
                        else if (mName1[6] == '2')
                            Query = "SELECT * FROM tblParameters where ModelCodeValue in (2 , 12 , 14 , 15) and Datatype != 'MUX'";
                    }
                }
                // "3W" anywhere in mName1, ignoring case, selects bit 2 and otherwise bit 1.
                // Unlike the other selections, these keep MUX rows.
                if (mName1.Substring(0, 4).ToUpper() == "EETA")
                {
                    if (mName1.ToUpper().Contains("3W"))
                    {
                        Query = "select * from tblParameters where (ModelCodeValue & 2) >= 1";
                    }
                    else
                    {
                        Query = "select * from tblParameters where (ModelCodeValue & 1) = 1";
                    }
                }

                // Order by the group name
                orderBy = " order by ";
                orderBy += "(CASE ";
                orderBy += "WHEN groupname = \"Service\" THEN 0 ";
                orderBy += "WHEN groupname = \"Assignments\" THEN 1 ";
                orderBy += "WHEN groupname = \"Thermostat\" THEN 2 ";
                orderBy += "WHEN groupname = \"Compressor\" THEN 3 ";
                orderBy += "WHEN groupname = \"Alarm\" THEN 4 ";
                orderBy += "WHEN groupname = \"Defrost\" THEN 5 ";
                // SQLite compares text with binary collation by default, so these names must match
                // stored group names in case exactly; "FAN" and "ECO Strategy" differ in case from
                // the lists above.
                orderBy += "WHEN groupname = \"FAN\" THEN 6 ";
                orderBy += "WHEN groupname = \"Light\" THEN 7 ";
                orderBy += "WHEN groupname = \"ECO Strategy\" THEN 8 ";
                orderBy += "WHEN groupname = \"Automatic Heater Control\" THEN 9 ";
                orderBy += "WHEN groupname = \"System Protection\" THEN 10 ";
                orderBy += "WHEN groupname = \"Test Mode\" THEN 11 ";
                orderBy += "END);";
            }

            // The ordering clause already starts with a space and ends with ';', so it is appended
            // directly. With an empty selection, the string begins with " order by".
            Query = Query + orderBy;
            
            // For "ERC21X" the query built above is discarded entirely in favor of GetWSQuery's
            // result.
            if (mName0.ToUpper() == "ERC21X")
            {
                GetWSQuery(out Query);
            }
            // Returns 1 even when no selection was produced, so callers must inspect Query
            // themselves.
            return 1;
        }

       
        /// <summary>
        /// Builds a selection by exact match on mName1, plus its own 0-to-8 group ranking. Any
        /// other product name leaves the selection empty, so the output is only the ordering
        /// clause.
        /// </summary>
        private void GetWSQuery(out string query)
        {
            query = string.Empty;
            string orderBy = " order by ";
            orderBy += "(CASE ";
            orderBy += "WHEN groupname = \"Configuration\" THEN 0 ";
            orderBy += "WHEN groupname = \"Reference\" THEN 1 ";
            orderBy += "WHEN groupname = \"Alarm\" THEN 2 ";
            orderBy += "WHEN groupname = \"Defrost\" THEN 3 ";
            orderBy += "WHEN groupname = \"Fan control\" THEN 4 ";
            orderBy += "WHEN groupname = \"Compressor\" THEN 5 ";
            orderBy += "WHEN groupname = \"Others\" THEN 6 ";
            orderBy += "WHEN groupname = \"Polarity\" THEN 7 ";
            orderBy += "WHEN groupname = \"Read outs\" THEN 8 ";
            orderBy += "END);";

            // Exact, case-sensitive equality; ERC211 keeps rows with ModelCodeValue 1 or 7, and
            // the others take their listed sets.
            if (mName1 == "ERC211")
                query = "Select * from tblParameters where ModelCodeValue = 1 OR ModelCodeValue = 7";
            else if (mName1 == "ERC213")
                query = "Select * from tblParameters where ModelCodeValue = 6 OR ModelCodeValue = 7 OR ModelCodeValue = 3 OR ModelCodeValue = 2";
            else if (mName1 == "ERC214")
                query = "Select * from tblParameters where ModelCodeValue = 6 OR ModelCodeValue = 7 OR ModelCodeValue = 4";

            // Appended even when no name matched above, giving a string that starts with " order
            // by".
            query = query + orderBy;
        }
        

        /// <summary>
        /// API to set name0 when the object is initiated.
        /// </summary>
        /// <param name="Name">Name0 value when the object is initiated.</param>
        public void SetName0(string Name)
        {
            // Can change the stored value after Init, which alters which GetQuery branch applies
            // on the next call.
            mName0 = Name;
        }

        /// <summary>
        /// API to retreive name1 value when the object is initiated.
        /// </summary>
        /// <param name="Name">Product type.</param>
        public void SetName1(string Name)
        {
            // Changing this after Init affects GetQuery's prefix tests and GetWSQuery's exact
            // matches on the next call.
            mName1 = Name;
        }

        /// <summary>
        /// API to retreive Name2 value when the object is initiated.
        /// </summary>
        /// <param name="Name">Name2 value when the object is initiated.</param>
        public void SetName2(string Name)
        {
        }

        /// <summary>
        /// API to retreive Name3 value when the object is initiated.
        /// </summary>
        /// <param name="Name">Name3 value when the object is initiated.</param>
        public void SetName3(string Name)
        {
        }

        /// <summary>
        /// API to retreive Name4 value when the object is initiated.
        /// </summary>
        /// <param name="Name">Name4 value when the object is initiated.</param>
        public void SetName4(string Name)
        {
        }

        /// <summary>
        /// API to retreive Name5 value when the object is initiated.
        /// </summary>
        /// <param name="Name">Name5 value when the object is initiated.</param>
        public void SetName5(string Name)
        {
        }

        #endregion IDYDAMgr INTERFACE METHODS
    }
}
