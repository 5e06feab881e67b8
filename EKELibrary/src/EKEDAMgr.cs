/*
 * Filters a caller's parameter set down to the entries that belong to one user, and holds the
 * names and service references that the setup call supplies. Init stores those values, the SetName
 * methods replace single names later, and UnInit drops the service references. GetParameterList
 * treats the license key as a user name and looks up its user ID in a SQLite database next to the
 * application. It then keeps only the parameters whose "User" column lists that ID. GetQuery hands
 * back a fixed query text.
 */
using Dorrevia.Framework;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Text.RegularExpressions;

namespace EKELibrary
{
  public class EKEDAMgr:Base2, IDYDAMgr
  {
    /// <summary>
    /// Only stores its arguments, so nothing is checked here. Returns 1, or the INIT_FAILURE code
    /// if an assignment throws.
    /// </summary>
    public int Init(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5, ILogFile ObjILogFile, IProductConfig ObjIProductConfig, ISettings ObjISettings, IMAPMgr ObjIMapMgr, string LicenseKey, IHelpMgr objHelpMgr, IProjectMgr objIProjectMgr)
    {
      int result;
      try
      {
        this.mName0 = Name0;
        this.mName1 = Name1;
        this.mName2 = Name2;
        this.mName3 = Name3;
        this.mName4 = Name4;
        this.mName5 = Name5;
        this.mProductConfig = ObjIProductConfig;
        this.mSettings = ObjISettings;
        this.mMapMgr = ObjIMapMgr;
        this.mLogFile = ObjILogFile;
        this.mHelpMgr = objHelpMgr;
        result = 1;
      }
      catch
      {
        result = (int)Constants.EnumErrors.INIT_FAILURE;
      }
      return result;
    }

    /// <summary>
    /// The log file is cleared in the finally block, so it is dropped even if the catch path runs.
    /// The help manager and the names stay set.
    /// </summary>
    public int UnInit()
    {
      int result;
      try
      {
        this.mProductConfig = null;
        this.mSettings = null;
        this.mMapMgr = null;
        result = 1;
      }
      catch (Exception)
      {
        result = (int)Constants.EnumErrors.UNINIT_FAILURE;
      }
      finally
      {
        this.mLogFile = null;
      }
      return result;
    }

    /// <summary>
    /// Returns 0 and replaces ParameterCollection with a new dictionary of the matching entries.
    /// Returns -314 for an empty key or an empty collection, and -320 when the connection did not
    /// open. Returns -321 when no user row matches, after clearing the caller's collection.
    /// </summary>
    public int GetParameterList(
      string LicenseKey,
      ref Dictionary<string, IParameter> ParameterCollection)
    {
      int result = 0;
      Dictionary<string, IParameter> parameterCollection = new Dictionary<string, IParameter>();
      if (!string.IsNullOrEmpty(LicenseKey) && ParameterCollection.Count > 0)
      {
        string query = "Select UserID from tblUserDetails where UserName=@UserName";
        SQLiteConnection connection = this.createDatabaseConn("Dorrevia.UserMgr.db3");
        connection.Open();
        if (connection.State == ConnectionState.Open)
        {
          // ExecuteScalar yields null when no row matches, and Convert.ToString turns that null
          // into an empty string, which leads to the -321 branch.
          string userId = Convert.ToString(this.getSingleValuefromDB(query, connection, "@UserName", LicenseKey));
          if (!string.IsNullOrEmpty(userId))
          {
            foreach (KeyValuePair<string, IParameter> keyValuePair in ParameterCollection)
            {
              string columnValue = string.Empty;
              IParameter parameter = keyValuePair.Value;
              parameter.GetColumnValue("User", out columnValue);
              // The looked-up ID must stand in the "User" column as a whole entry, so an ID that
              // is part of a longer ID does not match.
              if (Regex.IsMatch(columnValue, "(?<![0-9A-Za-z])" + Regex.Escape(userId) + "(?![0-9A-Za-z])"))
                parameterCollection.Add(keyValuePair.Key, keyValuePair.Value);
            }
            // Only the ref variable is repointed at the filtered dictionary. The entries of the
            // caller's original dictionary are not removed.
            ParameterCollection = parameterCollection;
          }
          else
          {
            ParameterCollection.Clear();
            result = -321;
          }
        }
        else
          result = -320;
        connection.Close();
      }
      else
        result = -314;
      return result;
    }

    public int GetQuery(string Name1, out string Query)
    {
      // Name1 is ignored, so every call returns this same query text.
      Query = "select * from tblParameters where Datatype != 'BITS'";
      return 1;
    }

    private SQLiteConnection createDatabaseConn(string databaseName)
    {
      // The file is resolved against the application base directory, so the current working
      // directory does not affect which database is opened.
      return new SQLiteConnection("Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, databaseName));
    }

    private object getSingleValuefromDB(string query, SQLiteConnection connection, string parameterName, string parameterValue)
    {
      SQLiteCommand command = new SQLiteCommand(query, connection);
      // The value is bound as a named parameter and is not spliced into the query text.
      command.Parameters.AddWithValue(parameterName, parameterValue);
      return command.ExecuteScalar();
    }

    public void SetName0(string Name)
    {
      this.mName0 = Name;
    }

    public void SetName1(string Name)
    {
      this.mName1 = Name;
    }

    public void SetName2(string Name)
    {
      this.mName2 = Name;
    }

    public void SetName3(string Name)
    {
      this.mName3 = Name;
    }

    public void SetName4(string Name)
    {
      this.mName4 = Name;
    }

    public void SetName5(string Name)
    {
      this.mName5 = Name;
    }
  }
}
