/*
 * Holds six project name strings, Name0 through Name5, each a plain get/set over its own backing
 * field with no validation or change notification.
 */
namespace Dorrevia.Framework
{
    /// <summary>
    /// The "ProjectInfo" class provides the name0,name1,name2,name3,name4,name5 to the framework.
    /// </summary>

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class ProjectInfo
    {
        private string mName0;
        private string mName1;
        private string mName2;
        private string mName3;
        private string mName4;
        /// <summary>
        /// Only Name5 starts as an empty string; Name0 to Name4 stay null until set, so a caller
        /// reading an unset name gets null for those and empty text for Name5.
        /// </summary>
        private string mName5 = string.Empty;

        public string Name0 
        { 
            get { return mName0; }
            set { mName0 = value; } 
        }

        public string Name1 { 
            get { return mName1; }
            set { mName1 = value; } 
        }

        public string Name2 { 
            get { return mName2; }
            set { mName2 = value; } 
        }

        public string Name3 { 
            get { return mName3; }
            set { mName3 = value; } 
        }

        public string Name4 { 
            get { return mName4; }
            set { mName4 = value; } 
        }

        public string Name5 { 
            get { return mName5; }
            set { mName5 = value; } 
        }
    }
}
