/*
 * Fetches the published software version for one product title, plus a second title's version,
 * from a web API. getVersion reloads encoded client credentials from an XML file and decodes them
 * with AES. It then trades them for an OAuth access token and lists the published software IDs for
 * a channel. getSoftwareID then queries each of those IDs in turn. One HttpClient is shared by
 * every request: the token step clears its default headers, and getVersion then adds the Bearer
 * header that every later request relies on.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Concurrent;
using Dorrevia.Framework;
using System.Xml;
using Dorrevia.Utility;

namespace Dorrevia.T4CClient.Utility
{
    public class GetServerKPVersion
    {
        private const string AuthUrl = "https://api.vendor.example/oauth2/token";

        readonly ILogFile mLogFile = new LogFile();
        private readonly HttpClient httpClient = new HttpClient();

        private string ClientId;
        private string ClientSecret;
        /// <summary>
        /// Substrings that getSoftwareID looks for in each returned title; getVersion overwrites
        /// them on every call.
        /// </summary>
        string title = string.Empty;
        string eKE100_Title = string.Empty; 
        /// <summary>
        /// The second result of getVersion. It is written only by getSoftwareID, when an entry's
        /// title contains the second title, and getVersion does not clear it between calls.
        /// </summary>
        public string EKE100_SoftwareVersion = string.Empty;

        /// <summary>
        /// Update Key from encryptedKeys file
        /// </summary>
        private void UpdateFilePath()
        {
            // The path is relative, so it resolves against the process's current working
            // directory.
            string fileName = "Utility/EncryptedKeys.xml";
            // Load the XML file
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(fileName);
            // Each add element needs both key and value attributes; without them the Value access
            // throws. Because getVersion calls this outside its try block, that exception surfaces
            // through the Task that getVersion returns. A repeated key keeps its last value.
            XmlNodeList nodes = xmlDoc.SelectNodes("/EncryptedData/add");
            // Create a dictionary to store the parsed data
            Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();
            foreach (XmlNode node in nodes)
            {
                string key = node.Attributes["key"].Value;
                string value = node.Attributes["value"].Value;
                keyValuePairs[key] = value;
            }
            // TryGetValue sets the field to null when the key is absent. AESDecrypt then throws on
            // it, so AuthenticateWithOAuth logs the error and returns null, and getVersion returns
            // an empty string.
            keyValuePairs.TryGetValue("Client_Id", out ClientId);
            keyValuePairs.TryGetValue("Client_Secret", out ClientSecret);
        }

        private async Task<string> AuthenticateWithOAuth()
        {
            try
            {
                // Clearing first removes the Bearer header and any other defaults left from an
                // earlier getVersion call. ConnectionClose asks the server to close the connection
                // after each response.
                httpClient.DefaultRequestHeaders.Clear();
                httpClient.DefaultRequestHeaders.ConnectionClose = true;

                var content = new FormUrlEncodedContent(new[] { new KeyValuePair<string, string>("grant_type", "client_credentials") });
                // The Basic credentials are the decoded id and secret joined by a colon, then
                // ASCII-encoded and Base64-encoded; for example, "abc" and "xyz" give "abc:xyz"
                // and then "YWJjOnh5eg==".
                var authenticationString = $"{AESDecrypt(ClientId)}:{AESDecrypt(ClientSecret)}";
                var base64EncodedAuthenticationString = Convert.ToBase64String(Encoding.ASCII.GetBytes(authenticationString));

                var requestMessage = new HttpRequestMessage(HttpMethod.Post, AuthUrl);
                requestMessage.Headers.Authorization = new AuthenticationHeaderValue("Basic", base64EncodedAuthenticationString);
                requestMessage.Content = content;

                var response = await httpClient.SendAsync(requestMessage);


                if (response.IsSuccessStatusCode)
                {

                    var responseContent = await response.Content.ReadAsStringAsync();
                    var authResponse = JsonConvert.DeserializeObject<OAuthResponse>(responseContent);
                    return authResponse.AccessToken;
                }
            }
            catch (Exception ex)
            {
                mLogFile.LogData(Constants.LOGFILE_PATH, ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Returns an empty string when the token or the ID-list request fails. When the list
        /// succeeds it returns getSoftwareID's result, which stays "4.0" if no published entry
        /// contains Title. Id goes into the query string as the publication channel.
        /// </summary>
        public async Task<string> getVersion(string Title, string Id, string EKE100_Title)
        {
            title = Title;
            eKE100_Title = EKE100_Title;
            UpdateFilePath();
            string VersionNumber = string.Empty;

            try
            {
                string accessToken = await AuthenticateWithOAuth();

                if (!string.IsNullOrEmpty(accessToken))
                {
                    // This is set on the shared client's defaults, so the list request and every
                    // per-ID request in getSoftwareID carry the token.
                    httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                    var getAllSoftwareID = $"https://api.vendor.example/facade-asset/SoftwareAll?Status=Published&PublicationChannelDefinitionIds={Id}";
                    var response = await httpClient.GetAsync(getAllSoftwareID);

                    if (response.IsSuccessStatusCode)
                    {
                        var responseData = await response.Content.ReadAsStringAsync();
                        List<Data> dataList = JsonConvert.DeserializeObject<List<Data>>(responseData);
                        List<int> idList = new List<int>();
                        // Only the numeric IDs are kept, in the order the API returned them. That
                        // order decides which match wins, because later matches overwrite earlier
                        // ones until getSoftwareID stops.
                        foreach (var item in dataList)
                        {
                            idList.Add(item.Id);
                        }

                        VersionNumber = await getSoftwareID(idList);
                    }
                }
            }
            catch (Exception ex)
            {
                mLogFile.LogData(Constants.LOGFILE_PATH, ex.Message);
            }
            return VersionNumber;
        }

        private static string AESEncrypt(string text)
        {
            byte[] key;
            // UTF8 encoding Byte array
            byte[] clearBytes = Encoding.UTF8.GetBytes(text);

            string encryptionKeyString = "<ENCRYPTION_KEY>";
            key = Encoding.UTF8.GetBytes(encryptionKeyString);
            AesCryptoServiceProvider aes = new AesCryptoServiceProvider();
            aes.Key = key;
            aes.Mode = CipherMode.ECB;
            aes.Padding = PaddingMode.PKCS7;
            ICryptoTransform cTransform = aes.CreateEncryptor();
            // transform the given byte array and return the encrypted value
            byte[] resultArray = cTransform.TransformFinalBlock(clearBytes, 0, clearBytes.Length);
            aes.Clear();
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        /// <summary>
        /// Reverses the Base64 and AES steps: ECB mode, PKCS7 padding, and a key made from the
        /// UTF-8 bytes of a fixed string, which must come to 16, 24 or 32 bytes. A failure is only
        /// written to the console. The UTF-8 conversion of the still-null array then throws to the
        /// caller.
        /// </summary>
        private static string AESDecrypt(string encryptedText)
        {
            byte[] key;
            byte[] encryptedBytes = null;

            try
            {
                byte[] cipher = Convert.FromBase64String(encryptedText);

                string encryptionKeyString = "<DECRYPTION_KEY>"; 
                key = Encoding.UTF8.GetBytes(encryptionKeyString);
                AesCryptoServiceProvider aes = new AesCryptoServiceProvider
                {
                    Key = key,
                    Mode = CipherMode.ECB,
                    Padding = PaddingMode.PKCS7
                };
                ICryptoTransform cTransform = aes.CreateDecryptor();
                encryptedBytes = cTransform.TransformFinalBlock(cipher, 0, cipher.Length);
                aes.Clear();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return Encoding.UTF8.GetString(encryptedBytes);
        }

        /// <summary>
        /// Fetches each ID in order and reads Title, Status and SoftwareVersion from the first
        /// element of the same JSON array, using three separate deserializations. The loop ends
        /// once both versions are set and the main one differs from its "4.0" starting value, or at
        /// the first response that is not a success.
        /// </summary>
        private async Task<string> getSoftwareID(List<int> idList)
        {
            string SoftwareVersion = "4.0";

            foreach (int id in idList)
            {
                string url = $"https://api.vendor.example/facade-asset/Software?Id={id}";
                var response = await httpClient.GetAsync(url);

                if (response.IsSuccessStatusCode)
                {
                    try
                    {
                        string jsonResponse = await response.Content.ReadAsStringAsync();
                        Console.WriteLine(jsonResponse);
                        List<TitleResponse> tiltledataResponse = JsonConvert.DeserializeObject<List<TitleResponse>>(jsonResponse);
                        // An empty array makes [0] throw; the catch below logs the status and
                        // moves on to the next ID.
                        string kpTitle = tiltledataResponse[0]?.Title;

                        List<StatusResponse> statusdataResponse = JsonConvert.DeserializeObject<List<StatusResponse>>(jsonResponse);
                        string status = statusdataResponse[0]?.Status;

                        // Check for getting soft version of EKF/AK
                        if ((kpTitle != null && kpTitle.Contains(title) && status == "Published") || (kpTitle != null && kpTitle.Contains(eKE100_Title) && status == "Published"))
                        {
                            // Example: IDs 11 then 12. Entry 11 is Published with the main title
                            // and version "1.2", so the result becomes "1.2", but the loop
                            // continues because the second version is still empty. Entry 12 has
                            // the second title and "2.0"; both are now set, so the loop breaks and
                            // returns "1.2".
                            List<SoftwareResponse> dataResponse = JsonConvert.DeserializeObject<List<SoftwareResponse>>(jsonResponse);

                            // The second title is tested first, so a title containing both strings
                            // fills only EKE100_SoftwareVersion.
                            if (kpTitle.Contains(eKE100_Title))
                            {
                                EKE100_SoftwareVersion = dataResponse[0]?.SoftwareVersion;
                            }
                            else if(kpTitle.Contains(title))
                                SoftwareVersion = dataResponse[0]?.SoftwareVersion;

                            // If both value got server version then break;
                            if (!string.IsNullOrEmpty(SoftwareVersion) && !(SoftwareVersion == "4.0") && !string.IsNullOrEmpty(EKE100_SoftwareVersion))
                            {
                                break;
                            }
                        }                        
                    }
                    catch 
                    {
                        Console.WriteLine($"Error for ID {id}: {response.StatusCode}");
                    }
                }
                else
                {
                    // A failed request ends the whole walk rather than skipping that ID, so later
                    // IDs are never queried and whatever was found so far is returned.
                    Console.WriteLine($"Error for ID {id}: {response.StatusCode}");
                    break;
                }
            }
            return SoftwareVersion;
        }
    }
}
