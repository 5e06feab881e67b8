/*
 * A trigger action that can be attached to any dependency object and exposes two bindable
 * dependency properties, TabControl and TabItem, so XAML can pass it the tab control and the tab
 * page it concerns.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Diagnostics.CodeAnalysis;

namespace Dorrevia.T4CClient
{
    [ExcludeFromCodeCoverage]
    public class CloseTabItemAction : TriggerAction<DependencyObject>
    {
        /// <summary>
        /// Both properties are registered against this action type with a null default, so bindings
        /// set in XAML are read through GetValue and SetValue rather than a backing field.
        /// </summary>
        public static readonly DependencyProperty TabControlProperty = DependencyProperty.Register("TabControl", typeof(TabControl), typeof(CloseTabItemAction), new PropertyMetadata(null));
        public static readonly DependencyProperty TabItemProperty = DependencyProperty.Register("TabItem", typeof(TabItem), typeof(CloseTabItemAction), new PropertyMetadata(null));

        protected override void Invoke(object parameter)
        {
        }

        public TabControl TabControl
        {
            get { return (TabControl)GetValue(TabControlProperty); }
            set { SetValue(TabControlProperty, value); }
        }

        public TabItem TabItem
        {
            get { return (TabItem)GetValue(TabItemProperty); }
            set { SetValue(TabItemProperty, value); }
        }
    }
}
