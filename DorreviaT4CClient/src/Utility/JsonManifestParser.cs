/*
 * Loads a JSON manifest file into a list of controller-family entries and answers release and
 * upgrade queries against it. Parsers are cached per file path behind a lock, so each path is read
 * and deserialized once and later calls reuse the same list. The upgrade methods find the entry
 * for a family, then walk its UpgradePath map from a Version key to the next version string,
 * parsing that string back into a Version to continue.
 */
using Dorrevia.T4CClient.models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Dorrevia.T4CClient.Utility
{
    public class JsonManifestParser
    {
        /// <summary>
        /// Keyed by the exact path string, so two spellings of the same file produce two separate
        /// parsers.
        /// </summary>
        private static readonly Dictionary<string, JsonManifestParser> _instances = new Dictionary<string, JsonManifestParser>();
        private static readonly object _lock = new object();
        private readonly List<JsonParserModel> _manifests;

        /// <summary>
        /// Gets the JsonManifestParser instance for the given manifest file.
        /// </summary>
        /// <returns>The JsonManifestParser instance.</returns>
        public static JsonManifestParser GetInstance(string manifestFilePath)
        {
            lock (_lock)
            {
                if (!_instances.ContainsKey(manifestFilePath))
                {
                    // The constructor runs inside the lock; if reading or deserializing throws,
                    // the exception reaches the caller and nothing is cached for that path.
                    _instances[manifestFilePath] = new JsonManifestParser(manifestFilePath);
                }

                return _instances[manifestFilePath];
            }
        }
        public List<JsonParserModel> GetManifests()
        {
            // Returns the cached list itself, so changes a caller makes are seen by every later
            // query on this instance.
            return _manifests;
        }
        private JsonManifestParser(string manifestFilePath)
        {
            string json = System.IO.File.ReadAllText(manifestFilePath);
            _manifests = JsonConvert.DeserializeObject<List<JsonParserModel>>(json);
        }
        public ReleaseInfo GetReleaseInfo(string controllerFamily, string version)
        {
            // Find returns the first entry whose family matches; any later entry with the same
            // family is ignored.
            var manifest = _manifests.Find(m => m.ControllerFamily == controllerFamily);
            if (manifest != null && manifest.Releases.ContainsKey(version))
            {
                return manifest.Releases[version];
            }
            return null;
        }
        public string GetNextVersion(string controllerFamily, Version currentVersion)
        {
            var manifest = _manifests.Find(m => m.ControllerFamily == controllerFamily);
            if (manifest != null)
            {
                // The lookup uses Version equality, so 1.2 and 1.2.0 are different keys.
                if (manifest.UpgradePath.TryGetValue(currentVersion, out string nextVersion))
                {
                    return nextVersion;
                }
            }

            return null;
        }
        public string GetLatestVersion(string controllerFamily, Version currentVersion)
        {
            var manifest = _manifests.Find(m => m.ControllerFamily == controllerFamily);
            if (manifest == null) return null;

            // Starting from the input means a family with no path entry for this version returns
            // the current version unchanged.
            string latestVersion = currentVersion.ToString();

            // Example: with 1.0→1.1 and 1.1→2.0, starting at 1.0 gives "2.0"; a self-mapping or
            // unparsable next string ends the walk and is kept as the result.
            while (manifest.UpgradePath.TryGetValue(currentVersion, out string nextVersion))
            {
                latestVersion = nextVersion;
                // If no further upgrade is needed, stop the loop
                if (nextVersion == currentVersion.ToString() || !Version.TryParse(nextVersion, out Version parsedVersion))
                {
                    break;
                }
                currentVersion = parsedVersion; // Move to the next version
            }

            return latestVersion;
        }
        public List<string> GetUpgradeSequenceVersions(string controllerFamily, Version currentVersion)
        {
            var manifest = _manifests.Find(m => m.ControllerFamily == controllerFamily);
            // Unlike GetLatestVersion, a missing family or null UpgradePath yields an empty list
            // rather than null.
            List<string> versionHistory = new List<string> { };

            while (manifest != null && manifest.UpgradePath != null && manifest.UpgradePath.TryGetValue(currentVersion, out string nextVersion))
            {
                // The starting version is not included; the example path from 1.0 gives ["1.1",
                // "2.0"].
                versionHistory.Add(nextVersion);
                // If no further upgrade is needed, stop the loop
                if (nextVersion == currentVersion.ToString() || !Version.TryParse(nextVersion, out Version parsedVersion))
                {
                    break;
                }
                currentVersion = parsedVersion; // Move to the next version
            }

            return versionHistory;
        }
    }
}
