using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Dorrevia.Framework;
using Dorrevia.Utility;

namespace Dorrevia.T4CClient.Utility
{
    /// <summary>
    /// Keeps an open-file dialog from accepting a file its filter does not offer (a name typed
    /// with another extension, or "*.*" typed in the name box): the file is refused with a
    /// message and the dialog stays open. The controller and the last flag are not needed for
    /// the check.
    /// </summary>
    internal class GetValidFileExtension
    {
        public void IsValidFileExtension(System.Windows.Forms.FileDialog FileDialog, string Filter, IController Controller, bool IsCopyToController)
        {
            FileDialog.FileOk += (sender, e) => checkExtension(FileDialog.FileName, string.IsNullOrEmpty(Filter) ? FileDialog.Filter : Filter, e);
        }

        public void IsValidFileExtension(Microsoft.Win32.FileDialog FileDialog, string Filter, IController Controller, bool IsCopyToController)
        {
            FileDialog.FileOk += (sender, e) => checkExtension(FileDialog.FileName, string.IsNullOrEmpty(Filter) ? FileDialog.Filter : Filter, e);
        }

        /// <summary>
        /// The filter is "Text|*.a;*.b|Text|*.c": every second part lists the patterns. "*.*"
        /// accepts any file.
        /// </summary>
        private void checkExtension(string FileName, string Filter, CancelEventArgs e)
        {
            string extension = Path.GetExtension(FileName);
            bool isValid = string.IsNullOrEmpty(Filter) || Filter.Split('|')
                .Where((part, index) => index % 2 == 1)
                .SelectMany(part => part.Split(';'))
                .Any(pattern => pattern.Trim() == "*.*" || string.Equals(Path.GetExtension(pattern.Trim()), extension, System.StringComparison.OrdinalIgnoreCase));
            if (!isValid)
            {
                e.Cancel = true;
                ResourceManager resourceMgr = new ResourceManager("Dorrevia.T4CClient.Properties.Resources", Assembly.GetExecutingAssembly());
                MessageBoxDisplay.Show(resourceMgr.GetString("SelectedFileIsNotCompatible", Thread.CurrentThread.CurrentUICulture), "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
    }
}
