/*
 * Keeps a single ProjectInfo record of six names that callers read and replace, either as six
 * separate strings or as a ProjectInfo object. The string-based getter and setter act only when
 * the first two names are non-empty, and they return 1 when they act and 0 otherwise. The
 * ProjectInfo setter forwards to the string setter, so both setters follow the same rule. The
 * ProjectInfo getter hands out the held object itself rather than a copy.
 */
using Dorrevia.Framework;
using System.Diagnostics.CodeAnalysis;

namespace Dorrevia.T4CClient
{
    [ExcludeFromCodeCoverage]
    public class ControllerModel : Dorrevia.Framework.IControllerModel
    {
        /// <summary>
        /// Created in the constructor and never reassigned, so every overload works on this same
        /// non-null object.
        /// </summary>
        readonly ProjectInfo mProjectInfo = null;

        public ControllerModel()
        {
            mProjectInfo = new ProjectInfo();
        }

        /// <summary>
        /// Both guard names must be non-empty before anything is copied. If either is null or
        /// empty, all six outputs stay null and the result is 0, even when Name2 to Name5 hold
        /// values.
        /// </summary>
        public int GetControllerModel(out string Name0, out string Name1, out string Name2, out string Name3, out string Name4, out string Name5)
        {
            int retValue = 0;
            Name0 = null;
            Name1 = null;
            Name2 = null;
            Name3 = null;
            Name4 = null;
            Name5 = null;
            if (!string.IsNullOrEmpty(mProjectInfo.Name0) && !string.IsNullOrEmpty(mProjectInfo.Name1))
            {
                Name0 = mProjectInfo.Name0;
                Name1 = mProjectInfo.Name1;
                Name2 = mProjectInfo.Name2;
                Name3 = mProjectInfo.Name3;
                Name4 = mProjectInfo.Name4;
                Name5 = mProjectInfo.Name5;

                retValue = 1;
            }
            return retValue;
        }

        /// <summary>
        /// The caller receives a reference to the stored object, not a copy, so edits made through
        /// objProjectInfo change what later calls read.
        /// </summary>
        public int GetControllerModel(out ProjectInfo objProjectInfo)
        {
            int retValue = 0;
            objProjectInfo = null;
            if (mProjectInfo != null)
            {
                objProjectInfo = new ProjectInfo();
                objProjectInfo = mProjectInfo;
                retValue = 1;
            }
            return retValue;
        }

        /// <summary>
        /// Only Name0 and Name1 are checked; Name2 to Name5 are stored as given, including null or
        /// empty. When the check fails, nothing is written, so the record is never partly updated.
        /// </summary>
        public int SetControllerModel(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5)
        {
            int retValue = 0;
            if (!string.IsNullOrEmpty(Name0) && !string.IsNullOrEmpty(Name1))
            {
                mProjectInfo.Name0 = Name0;
                mProjectInfo.Name1 = Name1;
                mProjectInfo.Name2 = Name2;
                mProjectInfo.Name3 = Name3;
                mProjectInfo.Name4 = Name4;
                mProjectInfo.Name5 = Name5;
                
                retValue = 1;
            }
            return retValue;
        }

        /// <summary>
        /// Stores the six names of objProjectInfo, under the same rule as the overload above.
        /// </summary>
        public int SetControllerModel(ref ProjectInfo objProjectInfo)
        {
            // The ref parameter is only read here and the caller's reference is not replaced. A
            // null objProjectInfo throws when its first name is read.
            return SetControllerModel(objProjectInfo.Name0, objProjectInfo.Name1, objProjectInfo.Name2, objProjectInfo.Name3, objProjectInfo.Name4, objProjectInfo.Name5);
        }
    }
}
