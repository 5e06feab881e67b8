/*
 * Copies one column of a parameter's data row from another parameter found by key in
 * mParameterCollection.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

using System.Windows.Interop;
using System.IO.Compression;
using Dorrevia.Framework;
using System.Security.Cryptography;

namespace Dorrevia.T4CClient
{
    public partial class ucParametersDisplay : UserControl, IView, IDiscoveryStatus, IMainUI, IPortDetectStatus, INotifyPropertyChanged
    {
        /// <summary>
        /// Being static, each lock object is shared by every instance of this control.
        /// </summary>
        private static readonly object mLastSelectedParameterKeyLock = new object();
        private static readonly object mTriggedByCodeLock = new object();


        private void _populateParameterValue(string dynamicValueKey, IParameter targetParam, string columnKey, bool useMinMax)
        {
            // A null or empty key leaves the target row unchanged.
            if (string.IsNullOrEmpty(dynamicValueKey))
                return;

            IParameter tempParameter;
            // A key not present in mParameterCollection also returns quietly, without changing the
            // target.
            if (!mParameterCollection.TryGetValue(dynamicValueKey, out tempParameter))
                return;

            // For example, with columnKey "Min", true copies the source's "Min" and false copies
            // its "DefaultValue" into the target's "Min".
            string dynamicColumn = useMinMax ? columnKey : "DefaultValue";
            targetParam.ParameterDataRow[columnKey] = tempParameter.ParameterDataRow[dynamicColumn];
        }
    }
}
