/*
 * Lazily creates one shared TelemetryClient on first read of Instance, checking and creating under
 * a lock so concurrent first reads get the same object.
 */
using Microsoft.ApplicationInsights;
using System.Diagnostics.CodeAnalysis;

namespace Dorrevia.T4CClient
{
    [ExcludeFromCodeCoverage]
    public static class TelemetryClientSingleton
    {
        private static TelemetryClient instance;
        
        private static readonly object padlock = new object();

        public static TelemetryClient Instance
        {
            get
            {
                // Every read takes the lock, not only the first.
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new TelemetryClient();
                    }
                    return instance;
                }
            }
        }
    }
}
