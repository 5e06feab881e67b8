/*
 * Shapes for a JSON document holding a latest version value.
 */
namespace Dorrevia.T4CClient.Utility
{
    public class KoolProgInfo
    {
        public string LatestVersion { get; set; }
    }
    public class Root
    {
        public KoolProgInfo KoolProg { get; set; }
    }
}
