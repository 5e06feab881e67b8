using Dorrevia.Framework;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Text.RegularExpressions;

namespace EKFLibrary
{
    /// <summary>
    /// Data access manager of the EKF family, created by the core DAMgr from the DAASSEMBLY entry
    /// of ProductConfig.xml. It supplies the parameter query and filters the parameter list by the
    /// signed-in user.
    /// </summary>
    public class EKFDAMgr : Base2, IDYDAMgr
    {
        public int Init(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5, ILogFile ObjILogFile, IProductConfig ObjIProductConfig, ISettings ObjISettings, IMAPMgr ObjIMapMgr, string LicenseKey, IHelpMgr objHelpMgr, IProjectMgr objIProjectMgr)
        {
            int RetValue;
            try
            {
                mName0 = Name0;
                mName1 = Name1;
                mName2 = Name2;
                mName3 = Name3;
                mName4 = Name4;
                mName5 = Name5;
                mLogFile = ObjILogFile;
                mProductConfig = ObjIProductConfig;
                mSettings = ObjISettings;
                mMapMgr = ObjIMapMgr;
                mHelpMgr = objHelpMgr;
                mProjectMgr = objIProjectMgr;
                RetValue = 1;
            }
            catch
            {
                RetValue = -111;
            }
            return RetValue;
        }

        public int UnInit()
        {
            int RetValue;
            try
            {
                mProductConfig = null;
                mSettings = null;
                mMapMgr = null;
                RetValue = 1;
            }
            catch
            {
                RetValue = -106;
            }
            finally
            {
                mLogFile = null;
            }
            return RetValue;
        }

        /// <summary>
        /// Keeps the parameters whose User column contains the ID of the user named by LicenseKey.
        /// Returns 0 on success, -314 for an empty key or list, -320 if the user database does
        /// not open and -321 for an unknown user, whose list is then emptied.
        /// </summary>
        public int GetParameterList(string LicenseKey, ref Dictionary<string, IParameter> ParameterCollection)
        {
            int RetValue = 0;
            Dictionary<string, IParameter> userParameterCollection = new Dictionary<string, IParameter>();
            if (!string.IsNullOrEmpty(LicenseKey) && ParameterCollection.Count > 0)
            {
                SQLiteConnection connection = new SQLiteConnection("Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dorrevia.UserMgr.db3"));
                connection.Open();
                if (connection.State == ConnectionState.Open)
                {
                    SQLiteCommand command = new SQLiteCommand("Select UserID from tblUserDetails where UserName=@UserName", connection);
                    command.Parameters.AddWithValue("@UserName", LicenseKey);
                    string userId = Convert.ToString(command.ExecuteScalar());
                    if (!string.IsNullOrEmpty(userId))
                    {
                        foreach (KeyValuePair<string, IParameter> parameter in ParameterCollection)
                        {
                            string users;
                            parameter.Value.GetColumnValue("User", out users);
                            if (Regex.IsMatch(users, "(?<![0-9A-Za-z])" + Regex.Escape(userId) + "(?![0-9A-Za-z])"))
                            {
                                userParameterCollection.Add(parameter.Key, parameter.Value);
                            }
                        }
                        ParameterCollection = userParameterCollection;
                    }
                    else
                    {
                        ParameterCollection.Clear();
                        RetValue = -321;
                    }
                }
                else
                {
                    RetValue = -320;
                }
                connection.Close();
            }
            else
            {
                RetValue = -314;
            }
            return RetValue;
        }

        /// <summary>
        /// One database holds every EKF variant, so Name1 does not change the query. The rows of
        /// a parsed CDF all carry ModelCodeValue 0.
        /// </summary>
        public int GetQuery(string Name1, out string Query)
        {
            Query = "select * from tblParameters where ModelCodeValue = 0 ";
            return 1;
        }

        public void SetName0(string Name)
        {
            mName0 = Name;
        }

        public void SetName1(string Name)
        {
            mName1 = Name;
        }

        public void SetName2(string Name)
        {
            mName2 = Name;
        }

        public void SetName3(string Name)
        {
            mName3 = Name;
        }

        public void SetName4(string Name)
        {
            mName4 = Name;
        }

        public void SetName5(string Name)
        {
            mName5 = Name;
        }
    }
}
