namespace Dorrevia.T4CClient.models
{
    /// <summary>
    /// One row of the comparison grid: the controller's value beside the file's value (offline)
    /// or the default value (online).
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class CompareReportModel
    {
        public string GroupName { get; set; }

        public string MenuCode { get; set; }

        public string Name { get; set; }

        public string MinValue { get; set; }

        public string MaxValue { get; set; }

        public string DefaultValue { get; set; }

        public string FileValue { get; set; }

        public string ControllerValue { get; set; }
    }
}
