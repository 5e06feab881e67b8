/*
 * Supplies the product-detail wizard and controller model for a controller family that is chosen
 * by code number and software version. Init stores the controller interfaces. SetControllerModel
 * or SetControllerSpecificInfo store a copy of the project fields. ProductDetailWizardInfo then
 * builds label and visibility settings and fills two selection lists through GetControllerDetails
 * from those stored fields, and AddInfo reports the chosen values. ApplicationDetailsInfo is not
 * supported and throws NotImplementedForEKFUIException.
 */
using Dorrevia.Framework;
using Dorrevia.T4CClient;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Dorrevia.T4CClient
{
    [ExcludeFromCodeCoverage]
    public class EKFUIMgr : IDynamicUIConfigMgr, IControllerModel
    {
        private IController mobjIController = null;
        private IControllerModel mobjIControllerModel = null;
        /// <summary>
        /// Starts as an empty instance so AddInfo and GetControllerModel can read it before any
        /// model is set; both setters replace it with a new copy.
        /// </summary>
        private ProjectInfo mobjProjectInfo = new ProjectInfo();
        private readonly GetControllerDetails mControllerDetails = new GetControllerDetails();

        /// <summary>
        /// Returns 0 with two entries taken from the stored project: CodeNumber from Name3 and
        /// SWVersion from Name4. The three arguments are not read.
        /// </summary>
        public int AddInfo(string powerSupply, string spindle, string partNumber, out Dictionary<string, string> objProductInfo)
        {
            int retVal = 0;
            objProductInfo = new Dictionary<string, string>();
            objProductInfo.Add("CodeNumber", mobjProjectInfo.Name3);
            objProductInfo.Add("SWVersion", mobjProjectInfo.Name4);
            return retVal;
        }

        public int ApplicationDetailsInfo(string application, out ApplicationDescriptionInfo objApplicationDescriptionImage)
        {
            throw new NotImplementedForEKFUIException();
        }

        /// <summary>
        /// Builds a new object from the stored fields, so changes the caller makes to the returned
        /// object do not reach the stored project.
        /// </summary>
        public int GetControllerModel(out ProjectInfo objProjectInfo)
        {
            int retVal = 1;
            objProjectInfo = null;
            if (mobjProjectInfo != null)
            {
                objProjectInfo = new ProjectInfo();
                objProjectInfo.Name0 = mobjProjectInfo.Name0;
                objProjectInfo.Name1 = mobjProjectInfo.Name1;
                objProjectInfo.Name2 = mobjProjectInfo.Name4;
                objProjectInfo.Name3 = mobjProjectInfo.Name3;
                objProjectInfo.Name4 = mobjProjectInfo.Name4;
                objProjectInfo.Name5 = mobjProjectInfo.Name5;
                retVal = 1;
            }
            return retVal;
        }

        /// <summary>
        /// Both references are stored only when both are non-null; otherwise the earlier ones stay.
        /// The method returns 1 either way.
        /// </summary>
        public int Init(IController objIController, IControllerModel objIControllerModel)
        {
            int retVal = 1;
            if (objIController != null && objIControllerModel != null)
            {
                mobjIController = objIController;
                mobjIControllerModel = objIControllerModel;
                retVal = 1;
            }
            return retVal;
        }

        /// <summary>
        /// Returns 0 and a null result until Init has stored a controller. Only the code number and
        /// software version rows are shown; the application, product version, power supply,
        /// spindle, part number and wizard rows are hidden.
        /// </summary>
        public int ProductDetailWizardInfo(out ProductDetailWizardInfo objProductDetailWizardInfo)
        {
            int retVal = 0;
            objProductDetailWizardInfo = null;
            if (mobjIController != null)
            {
                objProductDetailWizardInfo = new ProductDetailWizardInfo();
                objProductDetailWizardInfo.lblApplicationTypeContent = "Application";
                objProductDetailWizardInfo.lblApplicationTypeVisibility = false;
                objProductDetailWizardInfo.cmbApplicationVisibility = false;
                objProductDetailWizardInfo.lblCodeNumberContent = "CodeNumber";
                objProductDetailWizardInfo.lblCodeNumberVisibility = true;
                objProductDetailWizardInfo.cmbCodeNumberVisibility = true;
                objProductDetailWizardInfo.lblPVVersionVisibility = false;
                objProductDetailWizardInfo.cmbPVVersionVisibility = false;
                objProductDetailWizardInfo.lblSWVersionContent = "SoftwareVersion";
                objProductDetailWizardInfo.lblSWVersionVisibility = true;
                objProductDetailWizardInfo.cmbSWVersionVisibility = true;
                objProductDetailWizardInfo.lblPowerSupplyVisibility = false;
                objProductDetailWizardInfo.cmbPowerSupplyVisibility = false;
                objProductDetailWizardInfo.lblSpindleVisibility = false;
                objProductDetailWizardInfo.CmbSpindleVisibility = false;
                objProductDetailWizardInfo.lblPartnumberVisibility = false;
                objProductDetailWizardInfo.txtPartnumberVisibility = false;
                objProductDetailWizardInfo.stackWizardVisibility = false;
                objProductDetailWizardInfo.chkUseWizard = false;
                objProductDetailWizardInfo.chkWizardDefaultValue = false;
                objProductDetailWizardInfo.txtWizardHeading = "SelectControllerCodeNumberAndSoftwareVersion";
                // Fills the code-number list from the Name3 lookup and the software-version list
                // from Name4. If the first lookup does not return 1, && skips the second, so that
                // list is not fetched and the method returns 0.
                if (mControllerDetails.GetControllerSpecificDetails("Name3", mobjIController, mobjIControllerModel, mobjProjectInfo, out objProductDetailWizardInfo.cmbCodeNumberString) == 1 && mControllerDetails.GetControllerSpecificDetails("Name4", mobjIController, mobjIControllerModel, mobjProjectInfo, out objProductDetailWizardInfo.cmbSWversionString) == 1)
                {
                    retVal = 1;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Copies the six name fields into a fresh object, so later edits to the caller's instance
        /// are not seen; the ref argument itself is not reassigned.
        /// </summary>
        public int SetControllerModel(ref ProjectInfo objProjectInfo)
        {
            mobjProjectInfo = new ProjectInfo();
            mobjProjectInfo.Name0 = objProjectInfo.Name0;
            mobjProjectInfo.Name1 = objProjectInfo.Name1;
            mobjProjectInfo.Name2 = objProjectInfo.Name2;
            mobjProjectInfo.Name3 = objProjectInfo.Name3;
            mobjProjectInfo.Name4 = objProjectInfo.Name4;
            mobjProjectInfo.Name5 = objProjectInfo.Name5;
            return 1;
        }

        /// <summary>
        /// Makes the same field-by-field copy as SetControllerModel, with no controller lookup.
        /// </summary>
        public int SetControllerSpecificInfo(ProjectInfo objProjectInfo)
        {
            mobjProjectInfo = new ProjectInfo();

            mobjProjectInfo.Name0 = objProjectInfo.Name0;
            mobjProjectInfo.Name1 = objProjectInfo.Name1;
            mobjProjectInfo.Name2 = objProjectInfo.Name2;
            mobjProjectInfo.Name3 = objProjectInfo.Name3;
            mobjProjectInfo.Name4 = objProjectInfo.Name4;
            mobjProjectInfo.Name5 = objProjectInfo.Name5;

            return 1;
        }

        /// <summary>
        /// Its fixed Message names this manager; ApplicationDetailsInfo throws it.
        /// </summary>
        public class NotImplementedForEKFUIException : Exception
        {
            public override string Message
            {
                get
                {
                    return "The interface not implemented in EKFUIMgr";
                }
            }
        }
    }
}
