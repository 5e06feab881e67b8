/*
 * Represents one node of a menu tree as a bindable object, holding text, parent name, index, image
 * path, font weight and selection, expansion and visibility flags. Nodes nest through SubItems, a
 * collection of the same type, so a whole tree is built by adding child nodes to each parent's
 * SubItems. Scalar setters raise PropertyChanged with their property's name, while changes inside
 * SubItems are reported by the collection's own CollectionChanged event instead.
 */
using System;

namespace Dorrevia.T4CClient.models
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class TreeViewParameters : System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// String fields start as empty strings rather than null, so bound text shows blank and
        /// string operations on them do not fail before the first assignment.
        /// </summary>
        private string mAllMenu = string.Empty;
        private string mParentNode = string.Empty;
        private int mIndex = 0;
        private string mImageSource = string.Empty;
        private bool mIsSelected = false;
        private bool mIsExpanded = false;
        private string mMenuFontWeight = string.Empty;

        /// <summary>
        /// Menu is visible or not
        /// </summary>
        private bool mIsVisibleItem = true;

        /// <summary>
        /// Creates an empty SubItems collection, so children can be added at once without a null
        /// check.
        /// </summary>
        public TreeViewParameters()
        {
            SubItems = new System.Collections.ObjectModel.ObservableCollection<TreeViewParameters>();
        }

        /// <summary>
        /// All menu.
        /// </summary>
        public string AllMenu
        {
            get { return mAllMenu; }
            set
            {
                mAllMenu = value;
                NotifyPropertyChanged("AllMenu");
            }
        }

        /// <summary>
        /// Index.
        /// </summary>
        public int Index
        {
            get { return mIndex; }
            set
            {
                mIndex = value;
                NotifyPropertyChanged("Index");
            }
        }

        /// <summary>
        /// Image source.
        /// </summary>
        public string ImageSource
        {
            get { return mImageSource; }
            set
            {
                mImageSource = value;
                NotifyPropertyChanged("ImageSource");
            }
        }

        public bool IsSelected
        {
            get { return mIsSelected; }
            set
            {
                mIsSelected = value;
                NotifyPropertyChanged("IsSelected");
            }
        }

        public bool IsExpanded
        {
            get { return mIsExpanded; }
            set
            {
                mIsExpanded = value;
                NotifyPropertyChanged("IsExpanded");
            }
        }

        /// <summary>
        /// Holds only a string rather than a reference to a parent object, so nothing here links a
        /// child node back to its parent node.
        /// </summary>
        public string ParentNode
        {
            get { return mParentNode; }
            set
            {
                mParentNode = value;
                NotifyPropertyChanged("ParentNode");
            }
        }

        public string MenuFontWeight
        {
            get { return mMenuFontWeight; }
            set
            {
                mMenuFontWeight = value;
                NotifyPropertyChanged("MenuFontWeight");
            }
        }

        public bool IsVisibleItem
        {
            get { return mIsVisibleItem; }
            set
            {
                mIsVisibleItem = value;
                NotifyPropertyChanged("IsVisibleItem");
            }
        }

        /// <summary>
        /// This is an auto-property, so replacing the collection raises no PropertyChanged and a
        /// bound view keeps showing the old collection; the setter also accepts null.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<TreeViewParameters> SubItems { get; set; }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// INotify Property Changed.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion INotifyPropertyChanged Members
    }
}
