namespace Dorrevia.T4CClient.models
{
    /// <summary>
    /// One parameter row of a printed sheet or comparison report, as shown (enum names, units
    /// applied).
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class ParameterPrint
    {
        public string GroupName { get; set; }

        public string Name { get; set; }

        public string MenuCode { get; set; }

        public string Value { get; set; }

        public string Unit { get; set; }

        public string MinValue { get; set; }

        public string MaxValue { get; set; }

        public string DefaultValue { get; set; }
    }
}
