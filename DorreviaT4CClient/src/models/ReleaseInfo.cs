/*
 * Carries one release's package URL and SHA-256 string, bound from JSON keys.
 */
using Newtonsoft.Json;

namespace Dorrevia.T4CClient.models
{
    
    public class ReleaseInfo
    {
        [JsonProperty("package_url")]
        public string PackageUrl { get; set; }

        [JsonProperty("sha256")]
        public string Sha256 { get; set; }
    }
}
