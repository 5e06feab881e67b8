/*
 * Supplies the product-detail wizard for the AK-CC controller family and keeps the project
 * identity that the wizard and later steps read. Init stores the controller and model references
 * and a blank project. SetControllerModel or SetControllerSpecificInfo then replace that project,
 * and the private list helpers query the controller using its Name0 and Name1.
 * ProductDetailWizardInfo fills code numbers first, then software versions for the first code
 * number, then applications for the first version. AddInfo and GetControllerModel read back what
 * the setters stored, so a project must be in place before they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorrevia.Framework;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// One instance both configures the wizard and holds the project state, because the class
    /// implements both interfaces; the attribute keeps coverage tools from counting it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public class AKCCUIMgr : IDynamicUIConfigMgr, IControllerModel
    {
        /// <summary>
        /// Every product lookup goes through this controller. Only Init sets it, and only when both
        /// of its arguments are non-null; while it is null the list helpers return 0.
        /// </summary>
        private IController mobjIController = null;
        private IControllerModel mobjIControllerModel = null;
        /// <summary>
        /// Each Init and set call replaces this with a new object and never edits it in place, so
        /// copies already handed out by GetControllerModel do not change afterwards.
        /// </summary>
        private ProjectInfo mobjProjectInfo = null;

        /// <summary>
        /// Returns 1 in every case. When either argument is null nothing is stored, and the earlier
        /// references and project stay as they were.
        /// </summary>
        public int Init(IController objIController, IControllerModel objIControllerModel)
        {
            int _returnValue = 1;
            if (objIController != null && objIControllerModel != null)
            {
                mobjIController = objIController;
                mobjIControllerModel = objIControllerModel;
                mobjProjectInfo = new ProjectInfo();
                _returnValue = 1;
            }
            return _returnValue;
        }

        /// <summary>
        /// Returns 0 with a null result when Init has not stored a controller. Otherwise the wizard
        /// object is always returned, but the result is 1 only when all three cascaded lookups
        /// below succeed.
        /// </summary>
        public int ProductDetailWizardInfo(out ProductDetailWizardInfo objProductDetailWizardInfo)
        {
            int _returnValue = 0;
            objProductDetailWizardInfo = null;
            if (mobjIController != null)
            {
                objProductDetailWizardInfo = new ProductDetailWizardInfo();

                // Code number and software version are the visible choices. Product version,
                // application, power supply, spindle and part number controls are hidden, and the
                // wizard checkbox is shown and ticked by default.
                objProductDetailWizardInfo.lblCodeNumberContent = "CodeNumber";
                objProductDetailWizardInfo.lblCodeNumberVisibility = true;
                objProductDetailWizardInfo.cmbCodeNumberVisibility = true;

                objProductDetailWizardInfo.lblPVVersionContent = "ProductVersion_text";
                objProductDetailWizardInfo.lblPVVersionVisibility = false;
                objProductDetailWizardInfo.cmbPVVersionVisibility = false;

                objProductDetailWizardInfo.lblSWVersionContent = "SoftwareVersion";
                objProductDetailWizardInfo.lblSWVersionVisibility = true;
                objProductDetailWizardInfo.cmbSWVersionVisibility = true;

                objProductDetailWizardInfo.lblApplicationTypeContent = "Application";
                objProductDetailWizardInfo.lblApplicationTypeVisibility = false;
                objProductDetailWizardInfo.cmbApplicationVisibility = false;

                objProductDetailWizardInfo.lblPowerSupplyVisibility = false;
                objProductDetailWizardInfo.cmbPowerSupplyVisibility = false;

                objProductDetailWizardInfo.lblSpindleVisibility = false;
                objProductDetailWizardInfo.CmbSpindleVisibility = false;

                objProductDetailWizardInfo.lblPartnumberVisibility = false;
                objProductDetailWizardInfo.txtPartnumberVisibility = false;

                objProductDetailWizardInfo.stackWizardVisibility = true;
                objProductDetailWizardInfo.chkUseWizard = true;
                objProductDetailWizardInfo.chkWizardDefaultValue = true;

                objProductDetailWizardInfo.txtWizardHeading = "SelectControllerCodeNumberAndSoftwareVersion";


                // The lists cascade. Software versions are read only for the first code number,
                // and applications only for the first software version. The && stops at the first
                // step that does not return 1 or leaves its list empty; the code number step
                // returns 1 even when its list is empty.
                if (GetCodeNumberlist(out objProductDetailWizardInfo.cmbCodeNumberString) == 1 && objProductDetailWizardInfo.cmbCodeNumberString.Count > 0 &&

                    GetSWVersionlist(objProductDetailWizardInfo.cmbCodeNumberString[0].ToString(), out objProductDetailWizardInfo.cmbSWversionString) == 1

                    && objProductDetailWizardInfo.cmbSWversionString.Count > 0
                    && GetApplicationlist(objProductDetailWizardInfo.cmbSWversionString[0].ToString(), objProductDetailWizardInfo.cmbCodeNumberString[0].ToString(), out objProductDetailWizardInfo.cmbApplicationString) == 1
                    )
                {
                    _returnValue = 1;
                }
            }
            return _returnValue;
        }

        /// <summary>
        /// Thrown by members this manager does not support; Message always returns the same fixed
        /// text, however the exception was constructed.
        /// </summary>
        public class NotImplementedForAKCCUIException : System.Exception
        {
            public override string Message => "The interface not implemented in AKCCUIMgr";
        }

        /// <summary>
        /// Always throws NotImplementedForAKCCUIException, so application details cannot be
        /// requested from this manager.
        /// </summary>
        public int ApplicationDetailsInfo(string application, out ApplicationDescriptionInfo objApplicationDescriptionImage)
        {
            throw new NotImplementedForAKCCUIException();
        }

        /// <summary>
        /// Replaces the stored project with a copy in which fields two and four trade places:
        /// incoming Name4 becomes Name2 and incoming Name2 becomes Name4, and Name5 is set to the
        /// literal "Not Used". A null input leaves an empty project. The ref argument is never
        /// reassigned, and the result is always 1.
        /// </summary>
        public int SetControllerModel(ref ProjectInfo objProjectInfo)
        {
            int _returnValue = 1;
            mobjProjectInfo = new ProjectInfo();
            if (objProjectInfo != null)
            {
                mobjProjectInfo.Name0 = objProjectInfo.Name0;
                mobjProjectInfo.Name1 = objProjectInfo.Name1;
                mobjProjectInfo.Name2 = objProjectInfo.Name4;
                mobjProjectInfo.Name3 = objProjectInfo.Name3;
                mobjProjectInfo.Name4 = objProjectInfo.Name2;
                mobjProjectInfo.Name5 = "Not Used";
                _returnValue = 1;
            }
            return _returnValue;
        }

        /// <summary>
        /// Hands back a fresh copy of the stored fields in the order the setters left them, so
        /// callers cannot alter the stored project. The result is 1 even when nothing is stored and
        /// the output is null.
        /// </summary>
        public int GetControllerModel(out ProjectInfo objProjectInfo)
        {
            int _returnValue = 1;
            objProjectInfo = null;
            if (mobjProjectInfo != null)
            {
                objProjectInfo = new ProjectInfo();
                objProjectInfo.Name0 = mobjProjectInfo.Name0;
                objProjectInfo.Name1 = mobjProjectInfo.Name1;
                objProjectInfo.Name2 = mobjProjectInfo.Name2;
                objProjectInfo.Name3 = mobjProjectInfo.Name3;
                objProjectInfo.Name4 = mobjProjectInfo.Name4;
                objProjectInfo.Name5 = mobjProjectInfo.Name5;
                _returnValue = 1;
            }
            return _returnValue;
        }

        /// <summary>
        /// Performs the same copy and field swap as SetControllerModel but takes the project by
        /// value; always returns 1.
        /// </summary>
        public int SetControllerSpecificInfo(ProjectInfo objProjectInfo)
        {
            int _returnValue = 1;
            mobjProjectInfo = new ProjectInfo();
            if (objProjectInfo != null)
            {
                mobjProjectInfo.Name0 = objProjectInfo.Name0;
                mobjProjectInfo.Name1 = objProjectInfo.Name1;
                mobjProjectInfo.Name2 = objProjectInfo.Name4;
                mobjProjectInfo.Name3 = objProjectInfo.Name3;
                mobjProjectInfo.Name4 = objProjectInfo.Name2;
                mobjProjectInfo.Name5 = "Not Used";
                _returnValue = 1;
            }
            return _returnValue;
        }

        /// <summary>
        /// Builds the dictionary from the stored project alone: CodeNumber comes from Name3, and
        /// SoftwareVersion from Name2, which after the setters' swap holds the caller's Name4.
        /// Returns 0 in every case. Init or a setter must have run first, or reading the project
        /// throws.
        /// </summary>
        public int AddInfo(string powerSupply, string spindle, string partNumber, out Dictionary<string, string> objProductInfo)
        {
            int _returnValue = 0;
            objProductInfo = new Dictionary<string, string>();
            objProductInfo.Add("CodeNumber", mobjProjectInfo.Name3);
            objProductInfo.Add("SoftwareVersion", mobjProjectInfo.Name2);
            return _returnValue;
        }

        /// <summary>
        /// Asks the controller for the Name3 values of the stored Name0/Name1 product, splits each
        /// returned entry on ';' and keeps the first occurrence of each piece in order. For
        /// example, entries "A;B" and "B;C" give A, B, C. Returns 1 whenever both references are
        /// set, even if the lookup failed or found nothing, in which case the list is empty.
        /// </summary>
        private int GetCodeNumberlist(out List<string> codeNumberList)
        {
            int _returnValue = 0;
            codeNumberList = new List<string>();
            if (mobjIController != null && mobjIControllerModel != null)
            {
                string[] json_data = null;
                _returnValue = mobjIController.GetProductsNamesList(mobjProjectInfo.Name0, mobjProjectInfo.Name1, "Name3", false,out json_data);
                if (_returnValue == 1 && json_data.Length != 0)
                {

                    string[] _valueList = null;
                    for (int ilist = 0; ilist < json_data.Length; ilist++)
                    {
                        string objValue = json_data[ilist].ToString();
                        _valueList = objValue.Split(';');
                        for (int jlist = 0; jlist < _valueList.Length; jlist++)
                        {
                            if (!codeNumberList.Contains(_valueList[jlist].ToString()))
                            {
                                codeNumberList.Add(_valueList[jlist].ToString());
                            }
                        }
                    }
                }
                _returnValue = 1;
            }
            return _returnValue;
        }

        /// <summary>
        /// Fetches software versions for one code number, sorts them in descending order with the
        /// default string comparison and drops repeats. The order is textual: "9.1" comes before
        /// "10.2" because '9' sorts after '1'. The controller's own return code is passed through.
        /// </summary>
        private int GetSWVersionlist(string cmbCodeNumber,out List<string> sWVersionList)
        {
            int _returnValue = 0;
            sWVersionList = new List<string>();
            if (mobjIController != null && mobjIControllerModel != null)
            {
                string[] json_data = null;
                _returnValue = mobjIController.GetName2ByName013(mobjProjectInfo.Name0, mobjProjectInfo.Name1, cmbCodeNumber, out json_data);
                json_data = json_data.OrderByDescending(item => item).ToArray();
                
                if (_returnValue == 1 && json_data.Length != 0)
                {
                    for (int ilist = 0; ilist < json_data.Length; ilist++)
                    {
                        
                        if (!sWVersionList.Contains(json_data[ilist].ToString()))
                        {
                            sWVersionList.Add(json_data[ilist].ToString());
                        }
                    }
                }
            }
            return _returnValue;
        }

        /// <summary>
        /// Fetches applications for the given software version and code number. Like the code
        /// number list, it splits ';'-joined entries and removes duplicates in first-seen order.
        /// Returns the controller's code, or 0 when Init has not stored both references.
        /// </summary>
        private int GetApplicationlist(string cmbbSWVersion, string cmbCodeNumber, out List<string> applicationVersionList)
        {
            int _returnValue = 0;
            applicationVersionList = new List<string>();
            if (mobjIController != null && mobjIControllerModel != null)
            {
                string[] json_data = null;
                _returnValue = mobjIController.GetName4ByName0123(mobjProjectInfo.Name0, mobjProjectInfo.Name1, cmbbSWVersion, cmbCodeNumber, out json_data);
                if (_returnValue == 1 && json_data.Length != 0)
                {
                    for (int ilist = 0; ilist < json_data.Length; ilist++)
                    {
                        string objValue = json_data[ilist].ToString();
                        string[] applicationValueList = objValue.Split(';');
                        for (int jlist = 0; jlist < applicationValueList.Length; jlist++)
                        {
                            if (!applicationVersionList.Contains(applicationValueList[jlist].ToString()))
                            {
                                applicationVersionList.Add(applicationValueList[jlist].ToString());
                            }

                        }

                    }
                }
            }
            return _returnValue;
        }
        
    }
}
