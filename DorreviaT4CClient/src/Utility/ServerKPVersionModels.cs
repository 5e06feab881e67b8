using Newtonsoft.Json;

namespace Dorrevia.T4CClient.Utility
{
    /// <summary>
    /// The JSON answers GetServerKPVersion reads: the token of the OAuth2 client-credentials
    /// grant, and the id, title, status and version of the published software entries.
    /// </summary>
    public class OAuthResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }
    }

    public class Data
    {
        public int Id { get; set; }
    }

    public class TitleResponse
    {
        public string Title { get; set; }
    }

    public class StatusResponse
    {
        public string Status { get; set; }
    }

    public class SoftwareResponse
    {
        public string SoftwareVersion { get; set; }
    }
}
