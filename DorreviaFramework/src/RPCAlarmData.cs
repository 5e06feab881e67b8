/*
 * Models one alarm row for data binding: each property setter stores the new value and then raises
 * PropertyChanged with that property's name, so a bound view refreshes that cell. Text fields
 * start as empty strings, ID and RowIndex start at zero, and the interlock list starts null. The
 * event is raised on every set, even when the value is unchanged, and NotifyPropertyChanged raises
 * nothing while no handler is subscribed.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Dorrevia.Framework
{
    /// <summary>
    /// The "RPCAlarmData" class receives all of the direct peer to peer communication alarm handling data. It includes all the current and history alarms. It has all of the properties related to interlock alarms and peer to peer communication alarms.
    /// </summary>

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class RPCAlarmData : INotifyPropertyChanged
    {
        /// <summary>
        /// Empty rather than null, so a bound view shows blank text before a value arrives.
        /// </summary>
        private string uniqueID = string.Empty;

        public string UniqueID 
        { 
            get 
            { 
                return uniqueID; 
            }  
            set 
            {
                uniqueID = value;
                // The literal must match the property name exactly; a binding listening for
                // UniqueID would not refresh if the property were renamed and this string left as
                // it is.
                NotifyPropertyChanged("UniqueID");
            }
        }
     
        private string menuCode = string.Empty;
		
        public string MenuCode 
        { 
            get 
            { 
                return menuCode; 
            } 
            set 
            {
                menuCode = value;
                NotifyPropertyChanged("MenuCode");
            }
        }

        private string startTime = string.Empty;

        public string StartTime 
        { 
            get 
            { 
                return startTime; 
            } 
            set 
            {
                startTime = value;
                NotifyPropertyChanged("StartTime");
            }
        }

        private string endTime = string.Empty;

        public string EndTime 
        { 
            get 
            { 
                return endTime; 
            } 
            set 
            {
                endTime = value;
                NotifyPropertyChanged("EndTime");
            }
        }

        private string priority = string.Empty;

        /// <summary>
        /// Held as free text, not as the Priority enum declared in the same namespace.
        /// </summary>
        public string Priority 
        { 
            get 
            { 
                return priority; 
            } 
            set 
            {
                priority = value;
                NotifyPropertyChanged("Priority");
            }
        }

        private string limit = string.Empty;

        public string Limit 
        { 
            get 
            { 
                return limit; 
            }  
            set 
            {
                limit = value;
                NotifyPropertyChanged("Limit");
            }
        }

        private string values = string.Empty;

        public string Values 
        { 
            get 
            { 
                return values; 
            }  
            set 
            {
                values = value;
                NotifyPropertyChanged("Values");
            }
        }

        private uint id;
        public uint ID 
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
                NotifyPropertyChanged("ID");
            }
        }

        private int rowIndex;

        public int RowIndex 
        {
            get
            {
                return rowIndex;
            }
            set
            {
                rowIndex = value;
                NotifyPropertyChanged("RowIndex");
            }
        }

         /// <summary>
         /// Stays null until assigned, so reading it on a fresh instance yields null.
         /// </summary>
         private List<InterLockProperties> interLockProperties;
        
        public List<InterLockProperties> InterLockProperties
        {
            get
            {
                return interLockProperties;
            }
            set
            {
                // Only replacing the whole list raises a notification; adding or removing items in
                // the existing List<T> raises none, since List<T> does not report its own changes.
                interLockProperties = value;
                NotifyPropertyChanged("InterLockProperties");
            }
        }
        
          // Declare the PropertyChanged event
        public event PropertyChangedEventHandler PropertyChanged;
        
        // NotifyPropertyChanged will raise the PropertyChanged event passing the
        // source property that is being updated.
        private void NotifyPropertyChanged(string propertyName)
        {
            // With no handlers attached the event field is null, and this check keeps the call
            // from throwing NullReferenceException.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
                
    }
}
