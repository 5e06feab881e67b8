/*
 * Holds a parameter model, a status text and a pin name for data binding; each setter stores its
 * value, then raises PropertyChanged with that property's name, even when the value is unchanged.
 */
using System.ComponentModel;

namespace Dorrevia.T4CClient
{
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public class InputOutputModel : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;
    public ParameterModel IOModel
    {
      get
      {
        return mIOModel;
      }
      set
      {
        mIOModel = value;
        NotifyPropertyChanged("IOModel");
      }
    }

    public string Status
    {
      get
      {
        return mStatus;
      }
      set
      {
        mStatus = value;
        NotifyPropertyChanged("Status");
      }
    }

    public string PinName
    {
      get
      {
        return mPinName;
      }
      set
      {
        mPinName = value;
        NotifyPropertyChanged("PinName");
      }
    }

    private void NotifyPropertyChanged(string propertyName)
    {
      // With no subscribers the event is null and nothing is raised.
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    private ParameterModel mIOModel;
    /// <summary>
    /// Both strings start empty rather than null, while IOModel starts null.
    /// </summary>
    private string mStatus = string.Empty;
    private string mPinName = string.Empty;

  }
}
