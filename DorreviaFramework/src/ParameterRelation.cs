using System.Linq;

namespace Dorrevia.Framework
{
    /// <summary>
    /// The "ParameterRelation" class mainly concentrates on if a parameter relation exists before deleting the parameter from the favorites.
    /// </summary>

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class ParameterRelation
    {
        /// <summary>
        /// Plain backing fields with no validation. All three start null, and Condition is only
        /// stored as text, not evaluated here.
        /// </summary>
        private string parameterName;
        private string condition;
        private string comparingParameterName;

        public string ParameterName {
            get { return parameterName; }
            set { parameterName = value; }

        }

        public string Condition {
            get { return condition; }
            set { condition = value; }

        }

        public string ComparingParameterName {
            get { return comparingParameterName; }
            set { comparingParameterName = value; }

        }
    }
}
