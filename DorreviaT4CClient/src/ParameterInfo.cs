using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Media;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// One row of the chart's parameter list: whether its series is shown, its colour and its
    /// latest, minimum and maximum values, which the chart updates while it runs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ParameterInfo : INotifyPropertyChanged
    {
        private bool mIsPlotted;
        private string mValue;
        private string mMin;
        private string mMax;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Key { get; set; }

        public string ParameterName { get; set; }

        public string MenuCode { get; set; }

        public Brush COLOR { get; set; }

        public bool IsPlotted
        {
            get { return mIsPlotted; }
            set { mIsPlotted = value; NotifyPropertyChanged("IsPlotted"); }
        }

        public string Value
        {
            get { return mValue; }
            set { mValue = value; NotifyPropertyChanged("Value"); }
        }

        public string Min
        {
            get { return mMin; }
            set { mMin = value; NotifyPropertyChanged("Min"); }
        }

        public string Max
        {
            get { return mMax; }
            set { mMax = value; NotifyPropertyChanged("Max"); }
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
