/*
 * Data holder deserialized with Newtonsoft.Json: each property binds to the snake_case JSON key in
 * its attribute, and release entries nest as ReleaseInfo objects.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Dorrevia.T4CClient.models
{
    [ExcludeFromCodeCoverage]
    public class JsonParserModel
    {
        [JsonProperty("manifest_version")]
        public string ManifestVersion { get; set; }

        [JsonProperty("controller_family")]
        public string ControllerFamily { get; set; }

        [JsonProperty("applicable_product_codes")]
        public List<string> ApplicableProductCodes { get; set; }

        [JsonProperty("latest_changelog")]
        public List<string> LatestChangelog { get; set; }

        /// <summary>
        /// Keys stay as the JSON object's property names; each value deserializes into a
        /// ReleaseInfo.
        /// </summary>
        [JsonProperty("releases")]
        public Dictionary<string, ReleaseInfo> Releases { get; set; }

        [JsonProperty("upgrade_path")]
        public Dictionary<Version, string> UpgradePath { get; set; }
    }
}
