/*
 * Provides a one-shot timeout flag: Start resets mTimedOut and arms a non-repeating
 * System.Timers.Timer, whose Elapsed handler sets the flag and stops the timer, so callers poll
 * mTimedOut until it turns true.
 */
using System.Diagnostics.CodeAnalysis;
using System.Timers;

namespace Dorrevia.IO
{
  [ExcludeFromCodeCoverage]
  public class CommTimer
  {
    // Timer Definitions
    public bool mTimedOut;
    public Timer mTmrComm = new Timer();

    public CommTimer()
    {
      mTimedOut = false;
      mTmrComm.AutoReset = false;
      mTmrComm.Enabled = false;
      mTmrComm.Interval = 1000;

      mTmrComm.Elapsed += OnTimedCommEvent;
    }

    public void OnTimedCommEvent(object source, ElapsedEventArgs e)
    {
      mTimedOut = true;
      mTmrComm.Stop();
    }

    public void Start(double timeoutperiod)
    {
      mTmrComm.Interval = timeoutperiod;
      mTmrComm.Stop();
      mTimedOut = false;
      mTmrComm.Start();
    }
  }
}
