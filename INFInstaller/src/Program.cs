using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace INFInstaller
{
    class Program
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern uint GetLastError();

        /// <summary>
        /// No CharSet is given, so strings are marshalled as ANSI and the ANSI entry point is
        /// bound.
        /// </summary>
        [DllImport("setupapi.dll", SetLastError = true)]
        public static extern bool SetupCopyOEMInf(string SourceInfFileName, string OEMSourceMediaLocation, int OEMSourceMediaType, int CopyStyle, string DestinationInfFileName, int DestinationInfFileNameSize, int RequiredSize, string DestinationInfFileNameComponent);

        [DllImport("newdev.dll", SetLastError = true)]
        public static extern bool UpdateDriverForPlugAndPlayDevices(IntPtr hwndParent, string HardwareId, string FullInfPath, uint InstallFlags, bool bRebootRequired);

        /// <summary>
        /// Two driver packages are installed in turn, each in its own try block, so a failure on
        /// the first never stops the second from being attempted.
        /// </summary>
        static void Main(string[] args)
        {
            String INFname = "stm_vcp_CDC_MSC.inf";
            String[] hardwareIDs = new string[] { "NT", "NTamd64" };

            try
            {
                // The INF name is relative, so the file is looked up from the current working
                // directory, not the executable's folder.
                if (SetupCopyOEMInf(
                 INFname, // INF
                 null, // Source media location (always null)
                 0, // OEM source media type (not used)
                 0, // Copy Style (not used)
                 null, // Destination INF (not used)
                 0, // Destination INF size (not used)
                 0, // Destination INF required size (not used)
                 null)) // Destination INF component (not used)
                {
                    // Devices are updated only after the INF is in the driver store, since the
                    // update call points at the same INF.
                    foreach (string hardwareID in hardwareIDs)
                    {
                        // The result of this call is not checked, so only a failed copy reaches
                        // the console.
                        UpdateDriverForPlugAndPlayDevices(
                            IntPtr.Zero,
                            hardwareID,
                            System.IO.Path.GetFullPath(INFname),
                            0,
                            false
                            );
                    }
                }
                else
                {
                    // On a failed copy, the numeric error code is printed, and nothing is updated.
                    uint nError = GetLastError();
                    Console.WriteLine(nError.ToString());
                }
            }
            catch (Exception e)
            {
                // Any exception is printed, and execution then falls through to the second
                // package.
                Console.WriteLine(e.ToString());
            }


            {
                // This package uses the same steps as the first, with its own INF file and ID
                // list.
                String INFname2 = "Dorrevia_vcp_CDC_MSC.inf";
                String[] hardwareIDs2 = new string[] { "NT", "NTamd64" };

                try
                {
                    if (SetupCopyOEMInf(
                     INFname2, // INF
                     null, // Source media location (always null)
                     0, // OEM source media type (not used)
                     0, // Copy Style (not used)
                     null, // Destination INF (not used)
                     0, // Destination INF size (not used)
                     0, // Destination INF required size (not used)
                     null)) // Destination INF component (not used)
                    {
                        foreach (string hardwareID in hardwareIDs2)
                        {
                            UpdateDriverForPlugAndPlayDevices(
                                IntPtr.Zero,
                                hardwareID,
                                System.IO.Path.GetFullPath(INFname2),
                                0,
                                false
                                );
                        }
                    }
                    else
                    {
                        uint nError = GetLastError();
                        Console.WriteLine(nError.ToString());

                        // Get the last Win32 error.
                        int err = Marshal.GetLastWin32Error();

                        // Create a .NET exception from the error code.
                        Win32Exception ex = new Win32Exception(err);

                        // Translate the error code to an error message.
                        string message = ex.Message;
                        Console.WriteLine(message); 
                        // This waits for Enter only when the second copy fails, so the error text
                        // stays on screen.
                        Console.ReadLine();
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                }
            }
    
        }
    }
}
