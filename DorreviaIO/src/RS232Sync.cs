/*
 * Wraps one System.IO.Ports.SerialPort for synchronous open, write, read and close, reporting each
 * outcome as an int: 1 for success, a negative code otherwise, with exception details written
 * through ILogFile. Init creates or reuses the shared mComPort and opens it; WriteData, ReadData
 * and ReadByte return -600 when it is not open; UnInit closes it. Before closing, UnInit calls
 * getPID and asserts a break state unless a COM device with a particular ID string is present.
 * Exceptions are caught and mapped to codes rather than escaping to callers.
 */
using Dorrevia.Framework;
using Dorrevia.Utility;
using System;
using System.IO.Ports;
using System.Management;
using System.Threading;

namespace Dorrevia.IO
{
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public class RS232Sync : IRS232Sync
  {
    /// <summary>
    /// Shared by every method; null until the first Init, and UnInit's inner catch sets it back to
    /// null.
    /// </summary>
    SerialPort mComPort;
    private readonly ILogFile mLogFile;
    public RS232Sync()
    {
      mLogFile = new LogFile();
    }

    public SerialPort GetSerialPort()
    {
      return mComPort;
    }

    public int Init(string PortName, int BaudRate, Parity ParityBit, StopBits StopBit, int DataBit)
    {
      int Rcode = -601;
      try
      {
        // An existing port object is reused, and an open one is not reconfigured: the same name
        // yields -604 and a different name -603.
        if (mComPort == null)
          mComPort = new SerialPort();
        if (mComPort.IsOpen == true)
        {
          if (mComPort.PortName == PortName)
            Rcode = -604;
          else
            Rcode = -603;
        }
        else
        {
          mComPort.PortName = PortName;
          mComPort.BaudRate = BaudRate;
          mComPort.Parity = ParityBit;
          mComPort.StopBits = StopBit;
          mComPort.DataBits = DataBit;
          // Zero is the null character, which turns off SerialPort's replacement of bytes that
          // fail the parity check.
          mComPort.ParityReplace = 0;
          mComPort.Open();
          Rcode = 1;
        }
      }
      catch
      {
        Rcode = -601;
      }
      return Rcode;
    }
    /// <summary>
    /// Returns 1 after closing an open port, -600 when it was already closed, and -602 if anything
    /// throws outside the inner loop, including a null mComPort or a failed WMI query.
    /// </summary>
    public int UnInit()
    {
      int Rcode;
      try
      {
        string PIdVId;
        getPID(out PIdVId);
        if (mComPort.IsOpen)
        {
          bool ComOpen = false;
          // Both the try and the catch set ComOpen to true, so the body runs once; a Close that
          // throws inside the catch goes to the outer handler.
          while (!ComOpen)
          {
            try
            {
              // The break state is skipped only when getPID matched the ID string.
              if (PIdVId != "VID_10C4&PID_EA60")
              {
                mComPort.BreakState = true;
              }
              mComPort.Close();
              ComOpen = true;
            }
            catch (Exception ex)
            {
              mLogFile.LogData(Constants.LOGFILE_PATH, ex.Message);
              if (PIdVId != "VID_10C4&PID_EA60")
              {
                mComPort.BreakState = true;
              }
              mComPort.Close();
              mComPort = null;
              ComOpen = true;
              Thread.Sleep(100);
            }
          }
          Rcode = 1;
        }
        else
        {
          if (PIdVId != "VID_10C4&PID_EA60")
          {
            mComPort.BreakState = true;
          }
          mComPort.Close();
          Rcode = -600;
        }

      }
      catch
      {
        Rcode = -602;
      }
      return Rcode;
    }
    /// <summary>
    /// True only for a non-null array whose Length equals dataLength exactly; a 10-byte array with
    /// dataLength 8 gives false.
    /// </summary>
    private bool validateByteLength(byte[] dataBuffer, int dataLength)
    {
      bool retStatus = false;
      if (dataBuffer != null && dataBuffer.Length == dataLength)
      {
        retStatus = true;
      }
      else
      {
        retStatus = false;
      }
      return retStatus;
    }
    /// <summary>
    /// Writes the whole array or nothing: Length must equal Buffer.Length or the result is -609,
    /// and a null buffer gives -608 before that check. Timeouts and unlisted exceptions both give
    /// -611.
    /// </summary>
    public int WriteData(byte[] Buffer, int Length)
    {
      int Rcode = -601;
      try
      {
        if (mComPort.IsOpen)
        {
          if (Buffer != null)
          {
            if (validateByteLength(Buffer, Length) == true)
            {
              mComPort.Write(Buffer, 0, Length);
              Rcode = 1;
            }
            else
            {
              mLogFile.LogData(Constants.LOGFILE_PATH, "Mismatch in Byte Arrya and its Length  ");
              Rcode = -609;
            }
          }
          else
          {
            mLogFile.LogData(Constants.LOGFILE_PATH, "Invalid Buffer Array ");
            Rcode = -608;
          }
        }
        else
        {
          mLogFile.LogData(Constants.LOGFILE_PATH, "Trying to WriteData in a closed port ");
          Rcode = -600;
        }

      }
      catch (System.IO.IOException X)
      {
        mLogFile.LogData(Constants.LOGFILE_PATH, "RS232Sync.cs WriteData Exception:" + X.StackTrace.ToString());
        mLogFile.LogData(Constants.LOGFILE_PATH, "RS232Sync.cs WriteData Exception:" + X.Message.ToString());
        Rcode = -612;
      }
      catch (System.InvalidOperationException X)
      {
        mLogFile.LogData(Constants.LOGFILE_PATH, "RS232Sync.cs WriteData Exception:" + X.StackTrace.ToString());
        mLogFile.LogData(Constants.LOGFILE_PATH, "RS232Sync.cs WriteData Exception:" + X.Message.ToString());
        Rcode = -613;
      }
      catch (System.TimeoutException X)
      {
        mLogFile.LogData(Constants.LOGFILE_PATH, "RS232Sync.cs WriteData Exception:" + X.StackTrace.ToString());
        mLogFile.LogData(Constants.LOGFILE_PATH, "RS232Sync.cs WriteData Exception:" + X.Message.ToString());
        Rcode = -611;
      }
      catch (System.UnauthorizedAccessException X)
      {
        mLogFile.LogData(Constants.LOGFILE_PATH, "RS232Sync.cs WriteData Exception:" + X.StackTrace.ToString());
        mLogFile.LogData(Constants.LOGFILE_PATH, "RS232Sync.cs WriteData Exception:" + X.Message.ToString());
        Rcode = -614;
      }
      catch (Exception ex)
      {
        mLogFile.LogData(Constants.LOGFILE_PATH, "RS232Sync.cs WriteData Exception:" + ex.StackTrace.ToString());
        mLogFile.LogData(Constants.LOGFILE_PATH, "RS232Sync.cs WriteData Exception:" + ex.Message.ToString());
        Rcode = -611;
      }
      return Rcode;
    }
    /// <summary>
    /// Returns whatever bytes are buffered shortly after the first one arrives, not a fixed-length
    /// frame. Buffer is replaced with a new array sized to the bytes available, and length receives
    /// the count Read returned.
    /// </summary>
    public int ReadData(ref byte[] Buffer, ref int length)
    {
      int Rcode = -611;
      int NoOfByteToRead = 0;
      CommTimer StatusTimer = null;
      try
      {
        if (mComPort.IsOpen)
        {
          //Wait until First Byte Arrived
          StatusTimer = new CommTimer();
          // Waits at most about 10 ms for the first byte; the timer's Elapsed handler sets
          // mTimedOut on another thread while this loop polls it, yielding with Sleep(0).
          StatusTimer.Start(10);
          while ((mComPort.BytesToRead == 0) && (!StatusTimer.mTimedOut))
          {
            Thread.Sleep(0);
          }
          // The 1 ms pause lets more of the message reach the driver buffer before it is sized. If
          // the timer expired with nothing received, the buffer is sized to zero.
          Thread.Sleep(1);
          //Read rest of the bytes
          NoOfByteToRead = mComPort.BytesToRead;

          Buffer = new byte[NoOfByteToRead];
          length = mComPort.Read(Buffer, 0, NoOfByteToRead);
          Rcode = 1;
        }
        else
        {
          Rcode = -600;
        }
      }
      catch (System.IO.IOException X)
      {
        mLogFile.LogData(Constants.LOGFILE_PATH, "RS232Sync.cs ReadData Exception:" + X.StackTrace.ToString());
        Rcode = -612;
      }
      catch (System.InvalidOperationException X)
      {
        mLogFile.LogData(Constants.LOGFILE_PATH, "RS232Sync.cs ReadData Exception:" + X.StackTrace.ToString());
        Rcode = -613;
      }
      catch (System.TimeoutException X)
      {
        mLogFile.LogData(Constants.LOGFILE_PATH, "RS232Sync.cs ReadData Exception:" + X.StackTrace.ToString());
        Rcode = -611;
      }
      catch (System.UnauthorizedAccessException X)
      {
        mLogFile.LogData(Constants.LOGFILE_PATH, "RS232Sync.cs ReadData Exception:" + X.StackTrace.ToString());
        Rcode = -614;
      }
      catch (Exception ex)
      {
        mLogFile.LogData(Constants.LOGFILE_PATH, "RS232Sync.cs ReadData Exception:" + ex.StackTrace.ToString());
        Rcode = -611;
      }
      finally
      {
        if (StatusTimer != null)
        {
          // Releases each call's timer even when the read throws.
          StatusTimer.mTmrComm.Dispose();
        }
      }
      return Rcode;
    }
    /// <summary>
    /// Blocks up to 1000 ms for one byte, and the ReadTimeout set here stays on the shared port
    /// afterwards. Expiry raises TimeoutException, returned as -611 with Byte left at 0.
    /// </summary>
    public int ReadByte(out int Byte)
    {
      Byte = 0;
      int Rcode = -611;
      try
      {
        if (mComPort.IsOpen)
        {
          mComPort.ReadTimeout = 1000;
          Byte = mComPort.ReadByte();
          Rcode = 1;
        }
        else
        {
          Rcode = -600;
        }
      }
      catch (System.IO.IOException X)
      {
        mLogFile.LogData(Constants.LOGFILE_PATH, "RS232Sync.cs ReadByte Exception:" + X.StackTrace.ToString());
        Rcode = -612;
      }
      catch (System.InvalidOperationException X)
      {
        mLogFile.LogData(Constants.LOGFILE_PATH, "RS232Sync.cs ReadByte Exception:" + X.StackTrace.ToString());
        Rcode = -613;
      }
      catch (System.TimeoutException X)
      {
        mLogFile.LogData(Constants.LOGFILE_PATH, "RS232Sync.cs ReadByte Exception:" + X.StackTrace.ToString());
        Rcode = -611;
      }
      catch (System.UnauthorizedAccessException X)
      {
        mLogFile.LogData(Constants.LOGFILE_PATH, "RS232Sync.cs ReadByte Exception:" + X.StackTrace.ToString());
        Rcode = -614;
      }
      catch (Exception ex)
      {
        mLogFile.LogData(Constants.LOGFILE_PATH, "RS232Sync.cs ReadByte Exception:" + ex.StackTrace.ToString());
        Rcode = -611;
      }
      return Rcode;
    }

    /// <summary>
    /// Queries WMI Win32_PnPEntity for devices whose caption contains "(COM" and reports the ID
    /// string if any has it in PNPDeviceID, else an empty string; it does not check which port
    /// mComPort uses.
    /// </summary>
    private void getPID(out string PIdVId)
    {
      PIdVId = string.Empty;

      ManagementObjectCollection collection = null;
      var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE Caption like '%(COM%'");
      collection = searcher.Get();

      if (collection.Count > 0)
      {
        foreach (var device in collection)
        {
          if (device["PNPDeviceID"].ToString().Contains("VID_10C4&PID_EA60"))
          {
            PIdVId = "VID_10C4&PID_EA60";
            return;
          }
        }
      }
    }
  }
}
