/*
 * Manages user accounts kept in a SQLite database file under the machine-wide application data
 * folder. It checks logins, changes stored passwords, lists users, resolves the feature names
 * assigned to a user and keeps a current user name in memory. Each public database method opens
 * its own connection through createDatabaseConn, runs parameterized scalar queries through
 * getSingleValuefromDB or a table fill through GetData, then closes the connection. Passwords are
 * stored as Base64 Triple DES ciphertext made by Encrypt. Login compares ciphertexts without
 * decrypting, while GetPasswordFor uses Decrypt to get the text back.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Dorrevia.Core
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class UserMgr : Dorrevia.Framework.IUserMgr
    {
        /// <summary>
        /// Status codes for GetUsersList: 1 when user rows were read, -303 when the database could
        /// not be opened, and -304 when the user table has no rows.
        /// </summary>
        private const int SUCESS = 1;
        private const int databaseOpenFailed = -303;
        private const int NO_USERS_RECORD_FOUND = -304;

        /// <summary>
        /// Written by SetUser and read by GetUser. It lives only in this instance, is never checked
        /// against the database, and stays empty until SetUser is called.
        /// </summary>
        private string mUserName = "";

        /// <summary>
        /// Authenticate User - Returns True if Authentication is successful.
        /// </summary>
        public bool AuthenticateUser(string User,string Password)
        {
            bool Authenticate = false;
            // A null or empty user name skips the database entirely and the method returns false.
            if (!string.IsNullOrEmpty(User))
            {
                SQLiteConnection DbConn = null;
                try
                {
                    // The argument carries both the file name and the trailing connection-string
                    // option Version=3, which createDatabaseConn appends after the file path.
                    DbConn = createDatabaseConn("Dorrevia.UserMgr.db3;Version=3;");

                    // If Open throws, the exception is swallowed here, and the state check below
                    // sends the call down the false path.
                    DbConn.Open();
                }
                catch
                {
                    Authenticate = false;
                }
                if (DbConn.State != ConnectionState.Broken && DbConn.State != ConnectionState.Closed)
                {
                    //Encrypt Password
                    Password = Encrypt(Password, true);
                    string Query = "select Password from tblUserDetails where UserName=@UserName";
                    // ExecuteScalar returns the first column of the first row, or null when no row
                    // has this user name, so an unknown user yields false.
                    object UserPwd = getSingleValuefromDB(Query, DbConn, new SQLiteParameter("@UserName", User));
                    if (UserPwd == null)
                    {
                        Authenticate = false;
                    }
                    else
                    {
                        // Encrypt uses a fixed key in ECB mode, so the same password always
                        // produces the same Base64 text. That lets the stored value and the typed
                        // password be compared as plain strings.
                        if (UserPwd.ToString() == Password)
                        {
                            Authenticate = true;
                        }
                    }
                }
                else
                {
                    Authenticate = false;
                }
                DbConn.Close();
            }
            else
            {
                Authenticate = false;
            }
            return Authenticate;
        }

        /// <summary>
        /// Update password- Return True if the password is updated.
        /// </summary>

        public bool UpdatePassword(string User,string Password)
        {
            bool Updated = false;
            if (!string.IsNullOrEmpty(User))
            {
                SQLiteConnection DbConn = null;
                try
                {
                    DbConn = createDatabaseConn("Dorrevia.UserMgr.db3;Version=3;");

                    DbConn.Open();
                }
                catch
                {
                    Updated = false;
                }
                if (DbConn.State != ConnectionState.Broken && DbConn.State != ConnectionState.Closed)
                {

                    // The user is looked up first, so an unknown name returns false instead of
                    // running an UPDATE that matches no rows.
                    string Query = "select UserName from tblUserDetails where UserName=@UserName";
                    object ValidUser = getSingleValuefromDB(Query, DbConn, new SQLiteParameter("@UserName", User));
                    if (ValidUser == null)
                    {
                        Updated = false;
                    }
                    else
                    {
                        //first Encrypt Password
                        Password = Encrypt(Password, true);
                        // Only the Password column of the named user is rewritten, stored in the
                        // same Encrypt form that AuthenticateUser compares against.
                        SQLiteCommand DbCmd = new SQLiteCommand("UPDATE tblUserDetails SET Password = @Password WHERE UserName = @UserName", DbConn);
                        DbCmd.Parameters.AddWithValue("@Password",Password);
                        DbCmd.Parameters.AddWithValue("@UserName", User);
                        DbCmd.ExecuteNonQuery(); 
                        // True means the UPDATE ran for a user the lookup above had found.
                        Updated = true;
                    }
                }
                else
                {
                    Updated = false;
                }
                DbConn.Close();
            }
            else
            {
                //Nothing To Update
                Updated = false;
            }

            return Updated;
        }
        

        /// <summary>
        /// Get Feature List for the User
        /// </summary>

        public string[] GetFeatureListFor(string User)
        {
            // Stays null for an empty user name, an unknown user, or a user without a
            // tblUserFeatures row.
            string[] ActivatedFeatures = null;
            if (!string.IsNullOrEmpty(User))
            {
                SQLiteConnection DbConn = null;
                // There is no try block here, so an exception from Open reaches the caller.
                DbConn = createDatabaseConn("Dorrevia.UserMgr.db3;Version=3;");

                DbConn.Open();
                if (DbConn.State != ConnectionState.Broken && DbConn.State != ConnectionState.Closed)
                {
                    //Get userId For the User with Name
                    string Query = "select UserId from tblUserDetails where UserName=@UserName";
                    object UserId = getSingleValuefromDB(Query, DbConn, new SQLiteParameter("@UserName", User));
                    if (UserId != null)
                    {
                        Query = "select FeatureID from tblUserFeatures where UserID=@UserID";
                        // The FeatureID field of the user's first matching row holds a
                        // comma-separated list of ids.
                        object FeatureIdsFromDB = getSingleValuefromDB(Query, DbConn, new SQLiteParameter("@UserID", UserId));
                        if (FeatureIdsFromDB != null)
                        {

                            //Feature ID's are separated by comma in the DB
                            string[] FeatureIds = FeatureIdsFromDB.ToString().Split(',');
                            // For "3,7" the array gets two slots, and each is filled from
                            // tblFeatures. An id with no feature row leaves its slot null, so the
                            // length always equals the number of ids.
                            ActivatedFeatures = new string[FeatureIds.Length];
                            for (int i = 0; i < FeatureIds.Length; i++)
                            {
                                Query = "select Feature from tblFeatures where FeatureID =@FeatureID";
                                object Feature = getSingleValuefromDB(Query, DbConn, new SQLiteParameter("@FeatureID", FeatureIds[i]));
                                if (Feature != null)
                                {
                                    ActivatedFeatures[i] = Feature.ToString();
                                }
                            }
                        }
                    }
                }
                DbConn.Close();
            }
            return ActivatedFeatures;
        }

        /// <summary>
        /// Returns the decrypted stored password for the user, or an empty string when no row
        /// matches.
        /// </summary>
        public string GetPasswordFor(string User)
        {
            string UserPassword = "";
            
            string Query = "select Password from tblUserDetails where UserName=@UserName";
            SQLiteConnection DbConn = null;
            try
            {
                DbConn = createDatabaseConn("Dorrevia.UserMgr.db3;Version=3;");

                DbConn.Open();
            }
            catch
            {
                UserPassword = "";
            }
            
            object Password = getSingleValuefromDB(Query, DbConn, new SQLiteParameter("@UserName", User));
            if (Password != null)
            {
                UserPassword = Password.ToString();
                // The out parameter writes into the same variable, replacing the ciphertext with
                // the decrypted text.
                Decrypt(UserPassword, true,out UserPassword);
            }
            return UserPassword;
        }

        /// <summary>
        /// Get a field from Database. Returns the field as object
        /// </summary>
        private object getSingleValuefromDB(string Query, SQLiteConnection Connection, params SQLiteParameter[] Parameters)
        {
            // Values are bound as named parameters, so user input is never spliced into the SQL
            // text.
            SQLiteCommand Cmd = new SQLiteCommand(Query, Connection);
            Cmd.Parameters.AddRange(Parameters);
            return Cmd.ExecuteScalar();
        }

        /// <summary>
        /// Creates a database connection
        /// </summary>
        private SQLiteConnection createDatabaseConn(string databaseName)
        {
            // The resulting path is CommonApplicationData\Appdata\<subfolder>\<databaseName>,
            // built with a Windows backslash separator.
            string AppDataFldr = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\Appdata";
            string KoolProgFldr = Path.Combine(AppDataFldr, "KoolProg");          
                       
            // Path.Combine only joins the strings, so any options after the file name in
            // databaseName become part of the connection string.
            return new SQLiteConnection("Data Source=" + Path.Combine(KoolProgFldr, databaseName));
        }


        /// <summary>
        /// Fetch the Data in DataTable mode from Database.
        /// </summary>
        private DataTable GetData(string Query, SQLiteConnection conn)
        {
            // The adapter runs Query and fills a new DataSet, and the first result table is
            // returned.
            SQLiteDataAdapter da = new SQLiteDataAdapter(Query, conn);
            DataSet ds = new DataSet();
            da.Fill(ds);
            // The caller's connection is closed before returning, so it must be reopened before
            // any further use.
            conn.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// Get List of Users From Database
        /// </summary>
        public int GetUsersList(out DataTable UsersList)
        {
            int Result = 0;
            // UsersList is always assigned, which leaves an empty table when the database cannot
            // be opened.
            UsersList = new DataTable();
            SQLiteConnection DbConn = null;
            try
            {
                DbConn = createDatabaseConn("Dorrevia.UserMgr.db3;Version=3;");

                DbConn.Open();
            }
            catch
            {
                Result = databaseOpenFailed;
            }
            if (DbConn.State != ConnectionState.Broken && DbConn.State != ConnectionState.Closed)
            {
                // Only the UserID column is selected, so each row holds a single id.
                string Query = "select UserID from tblUserDetails";
                UsersList = GetData(Query, DbConn);
                Result = SUCESS;
                // An empty result overrides the success code with NO_USERS_RECORD_FOUND.
                if(UsersList.Rows.Count == 0)
                {
                    Result = NO_USERS_RECORD_FOUND;
                }
            }
            else
            {
                Result = databaseOpenFailed;
            }
            DbConn.Close();
            return Result;
        }
        /// <summary>
        /// Set the currectly active user
        /// </summary>
        public void SetUser(string User)
        {
            mUserName = User;
        }

        /// <summary>
        /// Returns The current user
        /// </summary>
        public string GetUser()
        {
            return mUserName;
        }

        /// <summary>
        /// Encrypt the String
        /// </summary>
        private string Encrypt(string toEncrypt, bool useHashing)
        {
            byte[] keyArray;
            // The text is encrypted as its UTF-8 bytes, and Decrypt reverses this with UTF-8
            // decoding.
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);
            var strKey = "ENCRYPTION_KEY_PLACEHOLDER";
            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                // MD5 yields 16 bytes, which Triple DES accepts as a key. With useHashing false
                // the raw UTF-8 bytes are used instead, and setting Key then only succeeds when
                // they number 16 or 24.
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(strKey));
                hashmd5.Clear();
            }
            else
                keyArray = UTF8Encoding.UTF8.GetBytes(strKey);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            // ECB encrypts each 8-byte block on its own, and PKCS7 always adds padding. A 5-byte
            // password becomes 8 bytes and 12 Base64 characters, and an 8-byte password becomes 16
            // bytes and 24 characters.
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        /// <summary>
        /// Decrypt the Cipher String
        /// </summary>
        private void Decrypt(string cipherString, bool useHashing, out string decryptData)
        {
            // Key derivation, mode and padding must match Encrypt exactly, or the padding check
            // fails during TransformFinalBlock.
            byte[] keyArray;
            byte[] resultArray = null;
            try
            {
                // Bad Base64, a different key or invalid padding raises an exception, which is
                // caught below and its message written to the console.
                byte[] toEncryptArray = Convert.FromBase64String(cipherString);
                var strKey = "ENCRYPTION_KEY_PLACEHOLDER";
                if (useHashing)
                {
                    MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                    keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(strKey));
                    hashmd5.Clear();
                }
                else
                    keyArray = UTF8Encoding.UTF8.GetBytes(strKey);

                TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
                tdes.Key = keyArray;
                tdes.Mode = CipherMode.ECB;
                tdes.Padding = PaddingMode.PKCS7;

                ICryptoTransform cTransform = tdes.CreateDecryptor();
                resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                tdes.Clear();

            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message.ToString());
            }

            // Decoding the decrypted bytes as UTF-8 returns the original text passed to Encrypt.
            decryptData = Encoding.UTF8.GetString(resultArray);
        }     
    }
}
