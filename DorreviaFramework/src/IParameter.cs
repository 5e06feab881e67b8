/*
 * One device parameter. It holds its value as a float and as a double, a string value, two OEM
 * values and a temporary default, plus visibility, favourite, search and read flags and a backing
 * DataRow. The GetColumnValue overloads read a named column of that row, returning an int status
 * with the result in the out argument.
 */
using System.Data;

namespace Dorrevia.Framework
{    
    public interface IParameter
    {

        #region Values

        double DoubleValue
        {
            get;
            set;
        }

        float Value
        {
            get;
            set;
        }
        
        float OEMValue1
        {
            get;
            set;
        }
        float OEMValue2
        {
            get;
            set;
        }
        float TempDefaultvalue
        {
            get;
            set;
        }
        string StringValue
        {
            get;
            set;
        }

        string DataType
        {
            get;
            set;
        }

        #endregion

        #region Parameter Attriubutes

        /// <summary>
        /// An int flag, not a bool like the other attribute flags.
        /// </summary>
        int ReadOnly
        {
            get;
            set;
        }


        bool IsVisible
        {
            get;
            set;
        }

        bool IsFavourite
        {
            get;
            set;
        }

        bool ContainsSearchKeywords
        {
            get;
            set;
        }

        /// <summary>
        /// The row can be set through this property or through SetDataRow.
        /// </summary>
        DataRow ParameterDataRow
        {            
            get;
            set;
        }

        bool IsPNURead
        {
            get;
            set;
        }


        int EngUnitUnigueId
        {
            get;
            set;
        }
        #endregion Compliance


        #region Getters/Setters
        void SetDataRow(DataRow DataRow);

        /// <summary>
        /// The three overloads differ only in the out type; C# picks one from the declared type of
        /// the variable passed, e.g. an int variable selects this one.
        /// </summary>
        int GetColumnValue(string ColumnName, out int Value);

        int GetColumnValue(string ColumnName, out float Value);

        int GetColumnValue(string ColumnName, out string Value);

        #endregion


    }
}
