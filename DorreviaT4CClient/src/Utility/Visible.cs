/*
 * Maps a flag to a WPF Visibility: true gives Visible, and false gives Collapsed, which also frees
 * the element's layout space.
 */
using System.Windows;

namespace Dorrevia.T4CClient.Utility
{
    public class Visible
    {
        public Visibility getVisibility(bool value)
        {
            Visibility DbValue = Visibility.Collapsed;

            if (value)
            {

                DbValue = Visibility.Visible;
            }
            return DbValue;

        }
    }
}
