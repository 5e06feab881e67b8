/*
 * Narrows a caller's parameter collection to the entries that belong to one user, and holds the
 * names and service interfaces passed in at start-up. Init stores the names in a
 * VariableDeclaration and the interfaces in fields. SetName0 to SetName4 overwrite single names
 * afterwards, and UnInit drops some of the interface references. GetParameterList opens a SQLite
 * database beside the application, looks up a UserID by the license key with a parameterized
 * scalar query, and keeps only the entries whose User column contains that ID. Success is 0 from
 * GetParameterList but 1 from Init, UnInit and GetQuery; failures are negative codes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dorrevia.Framework;
using Dorrevia.Utility;
using System.Security.Cryptography;
using System.Data.SQLite;
using System.Text.RegularExpressions;


namespace AKCCLibrary
{
    /// <summary>
    /// Three read-only strings set once through the constructor; the private setters stop outside
    /// code from changing them later.
    /// </summary>
    internal class USBDeviceInfo
    {
        public USBDeviceInfo(string DeviceId, string PNPDeviceId, string Description)
        {
            DeviceID = DeviceId;
            PnpDeviceID = PNPDeviceId;
            this.Description = Description;
        }

        public string DeviceID { get; private set; }
        public string PnpDeviceID { get; private set; }
        public string Description { get; private set; }
    }

    public class AKCCDAMgr : Dorrevia.Framework.IDYDAMgr
    {
        #region Variables

        ILogFile mLogFile = null;
        IProductConfig mProductConfig = null;
        ISettings mSettings = null;
        IMAPMgr mMapMgr = null;
        IHelpMgr mHelpMgr = null;
        /// <summary>
        /// Only the reference is readonly; Init and the SetName methods keep overwriting the name
        /// fields inside it.
        /// </summary>
        readonly VariableDeclaration mVariable = new VariableDeclaration();
        IProjectMgr mProjectMgr = null;
        #endregion Variables

        #region Constructor

        public AKCCDAMgr()
        {
        }

        #endregion Constructor

        #region Boot Loaded methods
        /// <summary>
        /// The license key is matched against UserName, so it acts as a user name here. For
        /// example, if the key maps to UserID 7, an entry whose User column is "3,7" is kept and
        /// one holding "17" is dropped. If nothing matches, the result is an empty dictionary and
        /// the return is still 0.
        /// </summary>
        public int GetParameterList(string LicenseKey, ref Dictionary<string, Dorrevia.Framework.IParameter> ParameterCollection)
        {
            var RetValue = 0;
            Dictionary<string, Dorrevia.Framework.IParameter> parameterCollectionFetched = new Dictionary<string, IParameter>();
            // An empty collection returns -314 before any database work.
            if (!string.IsNullOrEmpty(LicenseKey) && ParameterCollection.Count > 0)
            {
                string queryStr = "Select UserID from tblUserDetails where UserName=@UserName";
                // The using block closes the connection on every exit path, including the early
                // error codes.
                using (SQLiteConnection dbConnection = createDatabaseConn("Dorrevia.UserMgr.db3"))
                {
                dbConnection.Open();
                if (dbConnection.State == System.Data.ConnectionState.Open)
                {
                    // When no row matches, ExecuteScalar yields null and Convert.ToString turns
                    // that into an empty string, which leads to the -321 branch.
                    string valueReceived = Convert.ToString(getSingleValuefromDB(queryStr, dbConnection, new SQLiteParameter("@UserName", LicenseKey)));
                    if (!string.IsNullOrEmpty(valueReceived))
                    {
                        foreach (KeyValuePair<string, Dorrevia.Framework.IParameter> parameter in ParameterCollection)
                        {
                            string valueReceived1 = string.Empty;
                            Dorrevia.Framework.IParameter iparameter = parameter.Value;
                            iparameter.GetColumnValue("User", out valueReceived1);
                            // The User column must hold the ID as a whole value, not inside a
                            // longer ID (such as 1 inside 12); a column that was never filled
                            // leaves valueReceived1 at string.Empty, and the entry is dropped.
                            if (Regex.IsMatch(valueReceived1, "(?<![0-9A-Za-z])" + Regex.Escape(valueReceived) + "(?![0-9A-Za-z])"))
                            {
                                parameterCollectionFetched.Add(parameter.Key, parameter.Value);
                            }
                        }
                        // The caller's variable is pointed at the new filtered dictionary, while
                        // the dictionary originally passed in keeps all its entries.
                        ParameterCollection = parameterCollectionFetched;
                    }
                    else
                    {
                        // Here the caller's own dictionary is emptied in place, not replaced.
                        ParameterCollection.Clear();
                        //No valid user available
                        RetValue = -321;
                    }
                }
                else
                {
                    //Database connection could not be opened.
                    RetValue = -320;
                }
                }
            }
            else
            {
                //License key or parameter list is empty
                RetValue = -314;
            }
            return RetValue;
        }

        #endregion Boot Loaded methods

        #region IDYDmgr Members

        /// <summary>
        /// Name1 is not used; every call returns the same fixed query and 1.
        /// </summary>
        public int GetQuery(string Name1, out string Query)
        {
            Query = string.Empty;
            Query = "select * from tblParameters where ModelCodeValue = 0 ";
            return 1;
        }

        /// <summary>
        /// Create a database connection
        /// </summary>
        SQLiteConnection createDatabaseConn(string databaseName)
        {
            // The file is resolved against the application base directory, so the result does not
            // depend on the current working directory.
            string conn = "Data Source=" + System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, databaseName);
            SQLiteConnection DBConnection = new SQLiteConnection(conn);
            return DBConnection;
        }


        /// <summary> 
        /// This will return single value.
        /// </summary> 
        /// <returns>Object value</returns> 
        object getSingleValuefromDB(string query, SQLiteConnection connection, params SQLiteParameter[] parameters)
        {
            // The connection must already be open, as GetParameterList ensures. ExecuteScalar
            // returns the first column of the first row, or null when there are no rows.
            SQLiteCommand command = new SQLiteCommand(query, connection);
            command.Parameters.AddRange(parameters);
            return command.ExecuteScalar();
        }

        /// <summary>
        /// Overwrites the value Init stored, without any check; SetName1 to SetName4 work the same
        /// way.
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

        /// <summary>
        /// mLogFile is released in finally so it is cleared even when the other releases fail;
        /// mHelpMgr and mProjectMgr are not cleared here.
        /// </summary>
        public int UnInit()
        {
            int retValue;
            try
            {
                mProductConfig = null;
                mSettings = null;
                mMapMgr = null;

                retValue = 1;
            }
            catch (Exception)
            {
                retValue = -106; //Resource free'ing failed.
            }
            finally
            {
                mLogFile = null;
            }
            return retValue;
        }

        /// <summary>
        /// The references are stored as given, with no null checks, and are shared by the other
        /// methods until UnInit clears some of them.
        /// </summary>
        public int Init(string Name0, string Name1, string Name2, string Name3, string Name4,
            string Name5, ILogFile ILOGFILE, IProductConfig IPRODUCTCONFIG, ISettings ISETTINGS, IMAPMgr IMAPMGR, string UserName, IHelpMgr IHELPMGR, IProjectMgr IPROJECTMGR)
        {
            var retValue = 0;
            try
            {
                mVariable.mName0 = Name0;
                mVariable.mName1 = Name1;
                mVariable.mName2 = Name2;
                mVariable.mName3 = Name3;
                mVariable.mName4 = Name4;
                mVariable.mName5 = Name5;

                mProductConfig = IPRODUCTCONFIG;
                mSettings = ISETTINGS;
                mMapMgr = IMAPMGR;
                mLogFile = ILOGFILE;
                mVariable.mUserName = UserName;
                mHelpMgr = IHELPMGR;
                mProjectMgr = IPROJECTMGR;
                retValue = 1;
            }
            catch
            {
                retValue = -111;// Resource allocation failed.
            }
            return retValue;

        }

        /// <summary>
        /// AK-CC has no Name5 to set afterwards; mName5 is set only by Init.
        /// </summary>
        public void SetName5(string Name)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
