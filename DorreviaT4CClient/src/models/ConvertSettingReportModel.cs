namespace Dorrevia.T4CClient.models
{
    /// <summary>
    /// One row of the convert report: a parameter the converted file changed or dropped. The
    /// report grid makes its columns and CSV header from these properties, in this order.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class ConvertSettingReportModel
    {
        public string GroupName { get; set; }

        public string Name { get; set; }

        public string MenuCode { get; set; }

        public string Comments { get; set; }
    }
}
