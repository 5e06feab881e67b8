/*
 * Holds one parameter's current, OEM and temporary default values, together with the DataRow it
 * was loaded from. Each numeric value and the string value has its own lock object: the getter
 * copies the field under that lock, and the setter replaces it under the same lock. The remaining
 * auto-properties have no locking. The GetColumnValue overloads read a named column of the
 * attached row and return 1 when they read it and -309 otherwise. SetDataRow or the copy
 * constructor must therefore supply a row before they are called.
 */
using Dorrevia.Utility;
using System;
using System.CodeDom;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Dorrevia.Framework
{
    [ExcludeFromCodeCoverage]
    public class Parameter : IParameter
    {
        /// <summary>
        /// Values of the ReadOnly column: 1 marks a read-only parameter, the default above.
        /// </summary>
        public enum ParameterStatus
        {
            READONLY_ENABLE = 1
        }

        private int mReadOnly = (int)ParameterStatus.READONLY_ENABLE;
        private readonly Object mReadOnlyLock = new Object();

        /// <summary>
        /// Separate lock objects per field mean reading one value never waits on a writer of
        /// another value.
        /// </summary>
        private readonly Object mDoubleValueLock = new Object();
        private double mDoubleVaue = 0;

        private readonly Object mValueLock = new Object();
        private float mValue = 0;

        private readonly Object mTempDefaultvalueLock = new Object();
        private float mTempDefaultvalue = 0;

        private readonly Object mOEMValue1Lock = new Object();
        private float mOEMValue1 = 0;

        private readonly Object mOEMValue2Lock = new Object();
        private float mOEMValue2 = 0;

        /// <summary>
        /// Starts as an empty string rather than null, so the getter's ToString call succeeds on a
        /// fresh object.
        /// </summary>
        private string mStringValue = String.Empty;
        private readonly Object mStringValueLock = new Object();

        public Parameter()
        {

        }

        /// <summary>
        /// Copies the value, OEM, type, flag, row and string members of another parameter through
        /// the locked setters. DoubleValue, TempDefaultvalue, AcessValue, EngUnitUnigueId and
        /// IsPNURead keep their defaults. The DataRow reference is shared, not cloned.
        /// </summary>
        public Parameter(IParameter paramObj)
        {
            Value = paramObj.Value;
            OEMValue1 = paramObj.OEMValue1;
            OEMValue2 = paramObj.OEMValue2;
            DataType = paramObj.DataType;
            IsFavourite = paramObj.IsFavourite;
            ParameterDataRow = paramObj.ParameterDataRow;
            ReadOnly = paramObj.ReadOnly;
            StringValue = paramObj.StringValue;
            ContainsSearchKeywords = paramObj.ContainsSearchKeywords;
            IsVisible = paramObj.IsVisible;
        }

        public int ReadOnly
        {
            get
            {
                int lInt_Val = (int)ParameterStatus.READONLY_ENABLE;
                lock (mReadOnlyLock)
                {
                    lInt_Val = mReadOnly;
                }
                return lInt_Val;
            }

            set
            {
                lock (mReadOnlyLock)
                {
                    mReadOnly = value;
                }
            }
        }

        public double DoubleValue
        {
            get
            {
                double lDbl_Val = 0;
                lock (mDoubleValueLock)
                {
                    lDbl_Val = mDoubleVaue;
                }
                return lDbl_Val;
            }
            set
            {
                lock (mDoubleValueLock)
                {
                    mDoubleVaue = value;
                }
            }
        }

        public float Value
        {
            get
            {
                float lFlt_Val = 0;
                lock (mValueLock)
                {
                    lFlt_Val = mValue;
                }
                return lFlt_Val;
            }
            set
            {
                lock (mValueLock)
                {
                    mValue = value;
                }
            }
        }

        public float TempDefaultvalue
        {
            get
            {
                float lFlt_Val = 0;
                lock (mTempDefaultvalueLock)
                {
                    lFlt_Val = mTempDefaultvalue;
                }
                return lFlt_Val;
            }
            set
            {
                lock (mTempDefaultvalueLock)
                {
                    mTempDefaultvalue = value;
                }
            }
        }

        public string StringValue
        {
            get
            {
                string lStringVal = string.Empty;
                lock (mStringValueLock)
                {
                    lStringVal = mStringValue.ToString();
                }
                return lStringVal;
            }
            set
            {
                lock (mStringValueLock)
                {
                    // The setter calls ToString on the incoming value, so assigning null throws a
                    // NullReferenceException instead of storing null.
                    mStringValue = value.ToString();
                }
            }
        }

        public object AcessValue { get; set; }

        public string DataType { get; set; }

        public bool IsVisible { get; set; }

        public bool IsFavourite { get; set; }

        public DataRow ParameterDataRow { get; set; }

        public bool ContainsSearchKeywords { get; set; }

        public bool IsPNURead { get; set; }

        public void SetDataRow(DataRow DataRow)
        {
            ParameterDataRow = DataRow;
        }

        /// <summary>
        /// Parses the cell's text as a whole number. With NumberStyles.Float, "12" and "12.0" give
        /// 12, while "12.5" or empty text fail and leave 0 with result 1. The value -1 comes back
        /// only with result -309, for an empty column name.
        /// </summary>
        public int GetColumnValue(string ColumnName, out int Value)
        {
            int Lint_Result = -309;
            int Lint_Val = -1;
            if (!String.IsNullOrEmpty(ColumnName))
            {
                // Unlike the string overload, there is no Columns.Contains check here, so a name
                // missing from the row's table makes the DataRow indexer throw.
                int.TryParse(ParameterDataRow[ColumnName].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out Lint_Val);
                Lint_Result = 1;
            }
            else
            {
                Lint_Result = -309;
            }
            Value = Lint_Val;
            return Lint_Result;
        }

        /// <summary>
        /// Unlike the numeric overloads, a name absent from the row's table returns -309 with an
        /// empty Value instead of throwing. A DBNull cell yields an empty string with result 1.
        /// </summary>
        public int GetColumnValue(string ColumnName, out string Value)
        {
            int Lint_Result = -309;
            Value = string.Empty;
            if (!String.IsNullOrEmpty(ColumnName))
            {
                if (ParameterDataRow.Table.Columns.Contains(ColumnName))
                {
                    Value = ParameterDataRow[ColumnName].ToString();
                    Lint_Result = 1;
                }
            }
            return Lint_Result;
        }

        /// <summary>
        /// A DBNull cell converts to empty text and so reads as 0 with result 1. An empty name
        /// returns -309 and 0.
        /// </summary>
        public int GetColumnValue(string ColumnName, out float Value)
        {
            int Lint_Result = -309;
            float Lint_Val = 0;
            if (!String.IsNullOrEmpty(ColumnName))
            {
                // Written and parsed with the invariant culture, so 1.5 reads as 1.5 regardless of
                // the thread's culture; unparsable text yields 0 with result 1.
                float.TryParse(Convert.ToString(ParameterDataRow[ColumnName], CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out Lint_Val);
                Lint_Result = 1;
            }
            Value = Lint_Val;
            return Lint_Result;
        }

        public int EngUnitUnigueId { get; set; }

        public float OEMValue1
        {
            get
            {
                float lFlt_Val = 0;
                lock (mOEMValue1Lock)
                {
                    lFlt_Val = mOEMValue1;
                }
                return lFlt_Val;
            }
            set
            {
                lock (mOEMValue1Lock)
                {
                    mOEMValue1 = value;
                }
            }
        }

        public float OEMValue2
        {
            get
            {
                float lFlt_Val = 0;
                lock (mOEMValue2Lock)
                {
                    lFlt_Val = mOEMValue2;
                }
                return lFlt_Val;
            }
            set
            {
                lock (mOEMValue2Lock)
                {
                    mOEMValue2 = value;
                }
            }
        }
    }
}
