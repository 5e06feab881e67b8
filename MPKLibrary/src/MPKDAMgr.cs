/*
 * Filters a caller's parameter collection down to the entries assigned to one user, and builds SQL
 * text for reading rows of tblParameters. To filter, GetParameterList looks up the user's ID by
 * name in an SQLite user database. It then keeps each parameter whose "User" column lists that ID.
 * GetQuery picks a WHERE filter from substrings, a prefix or the last letter of a model name, then
 * appends an ORDER BY that ranks group names; names starting "ERC21" are built by GetWSQuery
 * instead. Init and the SetName methods only store six name strings in a shared
 * VariableDeclaration, and GetQuery takes its name as an argument rather than reading them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dorrevia.Utility;
using Dorrevia.Framework;
using System.Data.SQLite;
using System.Text.RegularExpressions;
namespace MPKLibrary
{
    /// <summary>
    /// Status codes come back as int: GetQuery and Init give 1 on success, GetParameterList gives
    /// 0, and failures are negative.
    /// </summary>
    public class MPKDAMgr : IDYDAMgr
    {
        /// <summary>
        /// Holds the six names written by Init and by SetName0 to SetName5; each setter overwrites
        /// one slot.
        /// </summary>
        readonly VariableDeclaration mVariable = new VariableDeclaration();
        /// <summary>
        /// Returns -314 when the key is null or empty or the collection is empty, -320 when the
        /// connection is not open, -321 when no user matches, and 0 otherwise. On success the ref
        /// argument is replaced by a new dictionary, so the caller's original dictionary object is
        /// left untouched. On -321 that original is cleared in place.
        /// </summary>
        public int GetParameterList(string LicenseKey,ref Dictionary<string, IParameter> ParameterCollection)
        {
            int nRet = 0;
            Dictionary<string, IParameter> NewParameterCollection = new Dictionary<string, IParameter>();
            if (!string.IsNullOrEmpty(LicenseKey) && ParameterCollection.Count > 0)
            {
                string strUser = "Select UserID from tblUserDetails where UserName=@UserName";
                // The file is resolved against the application's base directory, so the user
                // database must sit beside the executable.
                SQLiteConnection connection = createDatabaseConn("Dorrevia.UserMgr.db3");
                connection.Open();
                if(connection.State == System.Data.ConnectionState.Open)
                {
                    // ExecuteScalar gives null when no row matches, and Convert.ToString turns
                    // null or DBNull into an empty string, so an unknown user reaches the -321
                    // branch.
                    string UserID = Convert.ToString(getSingleValuefromDB(strUser, connection, new SQLiteParameter("@UserName", LicenseKey)));
                    if (!string.IsNullOrEmpty(UserID))
                    {
                        foreach (KeyValuePair<string, IParameter> Parameter in ParameterCollection)
                        {
                            string strParamUsers = string.Empty;
                            Parameter.Value.GetColumnValue("User", out strParamUsers);
                            // This is a whole-token test on the "User" column text, so a parameter
                            // is kept only when that text lists the ID as a separate entry.
                            if (Regex.IsMatch(strParamUsers, "(?<![0-9A-Za-z])" + Regex.Escape(UserID) + "(?![0-9A-Za-z])"))
                            {
                                NewParameterCollection.Add(Parameter.Key, Parameter.Value);
                            }

                        }
                        // Entries keep the iteration order of the source dictionary's enumeration.
                        ParameterCollection = NewParameterCollection;
                    }
                    else
                    {
                        ParameterCollection.Clear();
                        nRet = -321;
                    }
                }
                else
                {
                    nRet = -320;
                }
                connection.Close();
            }
            else
            {
                nRet = -314;
            }
            return nRet;
        }

        /// <summary>
        /// Function To Create 
        /// Database Connection
        /// </summary>
        /// <param name="databaseName"></param>
        private SQLiteConnection createDatabaseConn(string databaseName)
        {
            return new SQLiteConnection("Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, databaseName));
        }
        /// <summary>
        /// Function To get Single 
        /// value from DB
        /// </summary>
        /// <param name="query"></param>
        /// <param name="connection"></param>
        /// <param name="parameters"></param>
        private object getSingleValuefromDB(string query, SQLiteConnection connection, params SQLiteParameter[] parameters)
        {
            SQLiteCommand command = new SQLiteCommand(query, connection);
            command.Parameters.AddRange(parameters);
            return command.ExecuteScalar();
        }

        /// <summary>
        /// Only "EKC" returns a filter with no ordering. Otherwise the blocks below run in order
        /// and later ones overwrite Query or stmt: the "111" ordering, the "112"/"113" ordering,
        /// the suffix filters, then the "EET" block. The result is Query followed by stmt, unless
        /// the name starts with "ERC21". When no branch sets Query, the output is just the ordering
        /// fragment, or an empty string.
        /// </summary>
        public int GetQuery(string Name1, out string Query)
        {
            Query = "";
            string stmt = "";
            // The check is a substring test, so "EKC" anywhere in the name wins before any other
            // rule is looked at.
            if (Name1.Contains("EKC"))
            {               
                Query = "select * from tblParameters where ModelCodeValue = 0 ";
                return 1;
            }


            //Functionality : Sorting Parameter on their Group

            if (Name1.IndexOf("111") != -1)
            {
                // A CASE without ELSE yields NULL for unlisted groups, and SQLite sorts NULL
                // before any number in ascending order, so such groups come first. SQLite reads
                // the double-quoted names as string literals when no column has that name. The
                // trailing semicolon means nothing may be appended after stmt.
                stmt = " order by ";
                stmt = stmt + "(CASE ";
                stmt = stmt + "WHEN groupname = \"Service\" THEN 0 ";
                stmt = stmt + "WHEN groupname = \"Status\" THEN 1 ";
                stmt = stmt + "WHEN groupname = \"Thermostat\" THEN 2 ";
                stmt = stmt + "WHEN groupname = \"Pull Down\" THEN 3 ";
                stmt = stmt + "WHEN groupname = \"Defrost\" THEN 4 ";
                stmt = stmt + "WHEN groupname = \"Compressor\" THEN 5 ";
                stmt = stmt + "WHEN groupname = \"Condenser Protection\" THEN 6 ";
                stmt = stmt + "WHEN groupname = \"Display\" THEN 7 ";
                stmt = stmt + "WHEN groupname = \"Alarm\" THEN 8 ";
                stmt = stmt + "WHEN groupname = \"ECO strategy\" THEN 9 ";
                stmt = stmt + "WHEN groupname = \"ECO management\" THEN 10 ";
                stmt = stmt + "WHEN groupname = \"Assignments\" THEN 11 ";
                stmt = stmt + "WHEN groupname = \"Access Thermostat\" THEN 12 ";
                stmt = stmt + "WHEN groupname = \"Access Pull Down\" THEN 13 ";
                stmt = stmt + "WHEN groupname = \"Access Defrost\" THEN 14 ";
                stmt = stmt + "WHEN groupname = \"Access Compressor\" THEN 15 ";
                stmt = stmt + "WHEN groupname = \"Access Condenser Protection\" THEN 16 ";
                stmt = stmt + "WHEN groupname = \"Access Display\" THEN 17 ";
                stmt = stmt + "WHEN groupname = \"Access Alarm\" THEN 18 ";
                stmt = stmt + "WHEN groupname = \"Access ECO strategy\" THEN 19 ";
                stmt = stmt + "WHEN groupname = \"Access ECO management\" THEN 20 ";
                stmt = stmt + "WHEN groupname = \"Access Assignments\" THEN 21 ";
                stmt = stmt + "WHEN groupname = \"Access Service\" THEN 22 ";
                stmt = stmt + "WHEN groupname = \"Access Status\" THEN 23 ";
                stmt = stmt + "END);";
            }

            // Runs after the "111" block, so a name holding both "111" and "112" gets this
            // ordering.
            if (Name1.IndexOf("112") != -1 || Name1.IndexOf("113") != -1)
            {
                stmt = " order by ";
                stmt = stmt + "(CASE ";
                stmt = stmt + "WHEN groupname = \"Service\" THEN 1 ";
                stmt = stmt + "WHEN groupname = \"Status\" THEN 2 ";
                stmt = stmt + "WHEN groupname = \"Thermostat\" THEN 3 ";
                stmt = stmt + "WHEN groupname = \"Fan\" THEN 4 ";
                stmt = stmt + "WHEN groupname = \"Light\" THEN 5 ";
                stmt = stmt + "WHEN groupname = \"Pull Down\" THEN 6 ";
                stmt = stmt + "WHEN groupname = \"Defrost\" THEN 7 ";
                stmt = stmt + "WHEN groupname = \"Compressor\" THEN 8 ";
                stmt = stmt + "WHEN groupname = \"Door Frame Heater\" THEN 9 ";
                stmt = stmt + "WHEN groupname = \"Condenser Protection\" THEN 10 ";
                stmt = stmt + "WHEN groupname = \"Display\" THEN 11 ";
                stmt = stmt + "WHEN groupname = \"Alarm\" THEN 12 ";
                stmt = stmt + "WHEN groupname = \"Auto Heater Control\" THEN 13 ";
                stmt = stmt + "WHEN groupname = \"ECO strategy\" THEN 14 ";
                stmt = stmt + "WHEN groupname = \"ECO management\" THEN 15 ";
                stmt = stmt + "WHEN groupname = \"Assignments\" THEN 16 ";
                stmt = stmt + "WHEN groupname = \"Access Thermostat\" THEN 17 ";
                stmt = stmt + "WHEN groupname = \"Access Fan\" THEN 18 ";
                stmt = stmt + "WHEN groupname = \"Access Light\" THEN 19 ";
                stmt = stmt + "WHEN groupname = \"Access Pull Down\" THEN 20 ";
                stmt = stmt + "WHEN groupname = \"Access Defrost\" THEN 21 ";
                stmt = stmt + "WHEN groupname = \"Access Compressor\" THEN 22 ";
                stmt = stmt + "WHEN groupname = \"Access Door Frame Heater\" THEN 23 ";
                stmt = stmt + "WHEN groupname = \"Access Condenser Protection\" THEN 24 ";
                stmt = stmt + "WHEN groupname = \"Access Display\" THEN 25 ";
                stmt = stmt + "WHEN groupname = \"Access Alarm\" THEN 26 ";
                stmt = stmt + "WHEN groupname = \"Access Auto Heater Control\" THEN 27 ";
                stmt = stmt + "WHEN groupname = \"Access ECO strategy\" THEN 28 ";
                stmt = stmt + "WHEN groupname = \"Access ECO management\" THEN 29 ";
                stmt = stmt + "WHEN groupname = \"Access Assignments\" THEN 30 ";
                stmt = stmt + "WHEN groupname = \"Access Service\" THEN 31 ";
                stmt = stmt + "WHEN groupname = \"Access Status\" THEN 32 ";
                stmt = stmt + "END);";
            }


            if (Name1.Contains("VSC"))
            {
                // Keeps only the text before the first space, e.g. "X12 VSC" becomes "X12", so the
                // length, suffix and prefix tests below see just that first word.
                Name1 = Name1.Split(' ')[0];
            }
            // Only names longer than six characters get a suffix filter; a shorter name ending in
            // "A" sets no Query here.
            if (Name1.Length > 6)
            {
                if (Name1.EndsWith("A"))
                {
                    // Each suffix tests one bit of ModelCodeValue: A is 1, B is 2, C is 4, D is 8.
                    // Example: a value of 6 (binary 110) is picked by B and C but not by A or D.
                    // All four exclude MUX rows.
                    Query = "select * from tblParameters where (ModelCodeValue & 1) = 1 and Datatype != 'MUX'";
                    // ex) RRDA
                }
                else if (Name1.EndsWith("B"))
                {
                    Query = "select * from tblParameters where (ModelCodeValue & 2) >= 1 and Datatype != 'MUX'";
                    // ex) RRDB
                }
                else if (Name1.EndsWith("C"))
                {
                    Query = "select * from tblParameters where (ModelCodeValue & 4) >= 1 and Datatype != 'MUX'";
                    // ex) RRDC
                }
                else if (Name1.EndsWith("D"))
                {
                    Query = "select * from tblParameters where (ModelCodeValue & 8) >= 1 and Datatype != 'MUX'";
                    // ex) RRDD
                }
            }
            // The outer test is case-sensitive, so only the fourth letter may differ in case for
            // the "EETC"/"EETA" checks below.
            if (Name1.StartsWith("EET", StringComparison.Ordinal))
            {
                if (Name1.ToUpper().StartsWith("EETC", StringComparison.Ordinal))
                {
                    // Reads the sixth and seventh characters. Example: "EETCx12" has '1' at index
                    // 5 and '2' at index 6, giving ModelCodeValue in (2, 11, 15). Other digits
                    // leave the earlier Query unchanged.
                    if (Name1[5] == '1')
                    {
                        if (Name1[6] == '1')
                        {
                            Query = "SELECT * FROM tblParameters where ModelCodeValue in (1, 11 , 15) and Datatype != 'MUX'";
                        }
                        else if (Name1[6] == '2')
                        {
                            Query = "SELECT * FROM tblParameters where ModelCodeValue in (2 , 11 , 15) and Datatype != 'MUX'";
                        }
                    }
                    else if (Name1[5] == '2')
                    {
                        if (Name1[6] == '1')
                        {
                            Query = "SELECT * FROM tblParameters where ModelCodeValue in (1, 12 , 14 , 15) and Datatype != 'MUX'";
                        }
                        else if (Name1[6] == '2')
                        {
                            Query = "SELECT * FROM tblParameters where ModelCodeValue in (2 , 12 , 14 , 15) and Datatype != 'MUX'";
                        }
                    }
                }
                if (Name1.ToUpper().StartsWith("EETA", StringComparison.Ordinal))
                {
                    // These two filters, unlike the others, do not exclude MUX rows; "3W" selects
                    // bit 2, anything else bit 1.
                    if (Name1.ToUpper().Contains("3W"))
                    {
                        Query = "select * from tblParameters where (ModelCodeValue & 2) >= 1";
                    }
                    else
                    {
                        Query = "select * from tblParameters where (ModelCodeValue & 1) = 1";
                    }
                }




                //Functionality : Sorting Parameter on their Group

                stmt = " order by ";
                stmt = stmt + "(CASE ";
                stmt = stmt + "WHEN groupname = \"Service\" THEN 0 ";
                stmt = stmt + "WHEN groupname = \"Assignments\" THEN 1 ";
                stmt = stmt + "WHEN groupname = \"Thermostat\" THEN 2 ";
                stmt = stmt + "WHEN groupname = \"Compressor\" THEN 3 ";
                stmt = stmt + "WHEN groupname = \"Alarm\" THEN 4 ";
                stmt = stmt + "WHEN groupname = \"Defrost\" THEN 5 ";
                stmt = stmt + "WHEN groupname = \"FAN\" THEN 6 ";
                stmt = stmt + "WHEN groupname = \"Light\" THEN 7 ";
                stmt = stmt + "WHEN groupname = \"ECO Strategy\" THEN 8 ";
                stmt = stmt + "WHEN groupname = \"Automatic Heater Control\" THEN 9 ";
                stmt = stmt + "WHEN groupname = \"System Protection\" THEN 10 ";
                stmt = stmt + "WHEN groupname = \"Test Mode\" THEN 11 ";
                stmt = stmt + "END);";

            }
            Query = Query + stmt;
            // An "ERC21" name discards everything built above.
            if (Name1.StartsWith("ERC21", StringComparison.Ordinal))
            {
                // Name1 here is already cut at its first space when it contained "VSC", so "ERC211
                // VSC" also takes the exact-match path.
                return GetWSQuery(Name1, out Query);
            }
            return 1;

        }

        /// <summary>
        /// Matching is exact equality on the whole name. Any other "ERC21" name, such as "ERC212",
        /// gets an empty filter and the result is only the ordering fragment. The method returns 1
        /// in every case.
        /// </summary>
        private int GetWSQuery(string Name1, out string query)
        {
            query = string.Empty;

            string stmt = " order by ";
            stmt = stmt + "(CASE ";
            stmt = stmt + "WHEN groupname = \"Configuration\" THEN 0 ";
            stmt = stmt + "WHEN groupname = \"Reference\" THEN 1 ";
            stmt = stmt + "WHEN groupname = \"Alarm\" THEN 2 ";
            stmt = stmt + "WHEN groupname = \"Defrost\" THEN 3 ";
            stmt = stmt + "WHEN groupname = \"Fan control\" THEN 4 ";
            stmt = stmt + "WHEN groupname = \"Compressor\" THEN 5 ";
            stmt = stmt + "WHEN groupname = \"Others\" THEN 6 ";
            stmt = stmt + "WHEN groupname = \"Polarity\" THEN 7 ";
            stmt = stmt + "WHEN groupname = \"Read outs\" THEN 8 ";
            stmt = stmt + "END);";

            if (Name1 == "ERC211")
            {
                query = "Select * from tblParameters where ModelCodeValue = 1 OR ModelCodeValue = 7";
            }
            else if (Name1 == "ERC213")
            {
                // ERC213 and ERC214 share codes 6 and 7 and differ only in the third value, 3 or
                // 4.
                query = "Select * from tblParameters where ModelCodeValue = 6 OR ModelCodeValue = 7 OR ModelCodeValue = 3";
            }
            else if (Name1 == "ERC214")
            {
                query = "Select * from tblParameters where ModelCodeValue = 6 OR ModelCodeValue = 7 OR ModelCodeValue = 4";
            }

            query = query + stmt;

            return 1;
        }
     


        /// <summary>
        /// Only the six name strings are stored, in argument order; the logger, settings, managers
        /// and key are not kept. Returns 1, or -111 if storing throws.
        /// </summary>
        public int Init(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5, ILogFile ObjILogFile, IProductConfig ObjIProductConfig, ISettings ObjISettings, IMAPMgr ObjIMapMgr, string LicenseKey, IHelpMgr objHelpMgr, IProjectMgr objIProjectMgr)
        {
            int nRet = 0;
            try
            {
                mVariable.mName0 = Name0;
                mVariable.mName1 = Name1;
                mVariable.mName2 = Name2;
                mVariable.mName3 = Name3;
                mVariable.mName4 = Name4;
                mVariable.mName5 = Name5;
                nRet = 1;
            }
            catch
            {
                nRet = -111;
            }
            return nRet;
        }

        /// <summary>
        /// Each setter replaces one name stored by Init, without touching the other five.
        /// </summary>
        public void SetName0(string Name)
        {
            mVariable.mName0 = Name;
        }

        public void SetName1(string Name)
        {
            mVariable.mName1 = Name;
        }

        public void SetName2(string Name)
        {
            mVariable.mName2 = Name;
        }

        public void SetName3(string Name)
        {
            mVariable.mName3 = Name;
        }

        public void SetName4(string Name)
        {
            mVariable.mName4 = Name;
        }

        public void SetName5(string Name)
        {
            mVariable.mName5 = Name;
        }

        public int UnInit()
        {
            throw new NotImplementedException();
        }
    }
}
