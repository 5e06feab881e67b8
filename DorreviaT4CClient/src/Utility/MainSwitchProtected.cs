/*
 * Helpers for the main-switch warning: a fixed check of which product families support the switch,
 * a query of the controller's switch state, and assembly of the localised message lines.
 */
using Dorrevia.Framework;
using System.Collections.Generic;
using System.Resources;
using System.Globalization;

namespace Dorrevia.T4CClient.Utility
{
    public static class MainSwitchProtected
    {
        public static bool IsMainSwitchSupported(string name0)
        {
            HashSet<string> SupportedProducts = new HashSet<string>()
            {
                "AK-CC55", 
                "AK-CC25", 
                "EKF", 
                "EIM",
                "EKE-100",
                "EKE-110",
                "EKC22x"
            };

            // The set lookup is case-sensitive, while ERC21x is accepted in any case. A null name0
            // misses the set and then throws at ToUpper.
            if (SupportedProducts.Contains(name0) || name0.ToUpper() == "ERC21X")
            {
                return true;
            }
            else
                return false;
        }
            
        
        public static bool checkMainSwitchONState(IController objIController, string deviceKey)
        {
            int mainSwitchON = objIController.CheckMainSwitchONStatus(deviceKey);
            // Only a controller return of exactly 1 counts as on; every other code reads as off.
            if (mainSwitchON == 1)
            {
                return true;
            }
            else
                return false;
        }

        public static string messageBoxDisplayMessage(bool mainSwitchSupportedAndONState, bool backupMsg, ResourceManager mResourceMgr, CultureInfo mCultureKey)
        {
            List<string> lstMessage = new List<string>();

            if (mainSwitchSupportedAndONState)
            {
                lstMessage.Add(mResourceMgr.GetString("ControllerMainSwitch", mCultureKey));
                lstMessage.Add(mResourceMgr.GetString("Msg_MainswitchOff", mCultureKey));
            }

            if (backupMsg)
            {
                lstMessage.Add(mResourceMgr.GetString("FirmwareUpgradeBackup", mCultureKey));
            }
            // Lines are joined with the platform newline. With both flags false the result is an
            // empty string; with both true it has three lines, the switch pair before the backup
            // line.
            return string.Join(System.Environment.NewLine, lstMessage);
        }
    }
}
