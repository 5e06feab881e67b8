using System.Diagnostics.CodeAnalysis;

namespace Dorrevia.T4CClient
{
    using System.Windows.Forms.DataVisualization.Charting;
    using System.Windows.Media;

    /// <summary>
    /// Holds the chart series and display data of one parameter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SeriesInfo
    {
        /// <summary>
        /// Gets or sets the chart series.
        /// </summary>
        public Series Series { get; set; }

        /// <summary>
        /// Gets or sets the series colour.
        /// </summary>
        public Brush COLOR { get; set; }

        /// <summary>
        /// Gets or sets the parameter name.
        /// </summary>
        public string ParameterName { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the menu code.
        /// </summary>
        public string MenuCode { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        public float Min { get; set; } = 0f;

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        public float Max { get; set; } = 0f;

        /// <summary>
        /// Gets or sets the current value.
        /// </summary>
        public float Value { get; set; } = 0f;

        /// <summary>
        /// Gets or sets the counter.
        /// </summary>
        public int Counter { get; set; } = 0;
    }
}
