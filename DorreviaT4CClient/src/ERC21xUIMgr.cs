/*
 * Supplies the product-detail wizard, help content and controller model for a controller family
 * that is chosen by code number and product version. Init stores the controller interfaces that
 * the lookups need. SetControllerSpecificInfo asks the controller to derive Name2 and Name4 from
 * the other selections, and ProductDetailWizardInfo fills three selection lists from the stored
 * project. ApplicationDetailsInfo fetches a description and images keyed by the stored names, and
 * AddInfo reports the chosen product version and code number.
 */
using Dorrevia.Framework;
using Dorrevia.T4CClient;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Dorrevia.T4CClient
{
    [ExcludeFromCodeCoverage]
    internal class ERC21xUIMgr : IDynamicUIConfigMgr, IControllerModel
    {
        private IController mobjIController = null;
        private IControllerModel mobjIControllerModel = null;
        /// <summary>
        /// Empty until a setter runs; every lookup reads Name0 to Name5 from here.
        /// </summary>
        private ProjectInfo mobjProjectInfo = new ProjectInfo();
        private readonly GetControllerDetails mControllerDetails = new GetControllerDetails();


        /// <summary>
        /// Returns 0 and null unless Init stored both interfaces. The description and product image
        /// are keyed by Name0, Name1 and Name2, and the title is the application argument.
        /// </summary>
        public int ApplicationDetailsInfo(string application, out ApplicationDescriptionInfo objApplicationDescriptionImage)
        {
            int retVal = 0;
            objApplicationDescriptionImage = null;
            if (mobjIController != null && mobjIControllerModel != null)
            {
                objApplicationDescriptionImage = new ApplicationDescriptionInfo();
                objApplicationDescriptionImage.productInfoPanelTemplateA_Visibility = true;
                mobjIController.GetProductHelpDescription(mobjProjectInfo.Name0, mobjProjectInfo.Name1, mobjProjectInfo.Name2, out objApplicationDescriptionImage.txtproductDescription);
                objApplicationDescriptionImage.txtDescriptionTitleTemplateA = application;
                mobjIController.GetProductHelpImage(mobjProjectInfo.Name0, mobjProjectInfo.Name1, mobjProjectInfo.Name2, out objApplicationDescriptionImage.imgProductImageTemplateA);
                objApplicationDescriptionImage.imgWireDiagramTemplateB_visibility = true;
                // The support image key joins Name1 and the application text with no separator:
                // Name1 "A1" and application "B" give "A1B".
                mobjIController.GetProductHelpSupportImage(mobjProjectInfo.Name0, mobjProjectInfo.Name1 + application, mobjProjectInfo.Name2, out objApplicationDescriptionImage.imgWireDiagramTemplateB);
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
        /// Returns 0 and null until Init has stored a controller. Shows the code number and product
        /// version rows and hides the application, software version, power supply, spindle, part
        /// number and wizard rows.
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
                objProductDetailWizardInfo.lblPVVersionContent = "ProductVersion_text";
                objProductDetailWizardInfo.lblPVVersionVisibility = true;
                objProductDetailWizardInfo.cmbPVVersionVisibility = true;
                objProductDetailWizardInfo.lblSWVersionVisibility = false;
                objProductDetailWizardInfo.cmbSWVersionVisibility = false;
                objProductDetailWizardInfo.lblPowerSupplyVisibility = false;
                objProductDetailWizardInfo.cmbPowerSupplyVisibility = false;
                objProductDetailWizardInfo.lblSpindleVisibility = false;
                objProductDetailWizardInfo.CmbSpindleVisibility = false;
                objProductDetailWizardInfo.lblPartnumberVisibility = false;
                objProductDetailWizardInfo.txtPartnumberVisibility = false;
                objProductDetailWizardInfo.stackWizardVisibility = false;
                objProductDetailWizardInfo.chkUseWizard = false;
                objProductDetailWizardInfo.chkWizardDefaultValue = false;
                objProductDetailWizardInfo.txtWizardHeading = "SelectControllerCodeNumberAndProductVersion";
                // Three lookups run in order: Name3 fills the code-number list, Name4 the
                // software-version list and Name5 the product-version list. A lookup that does not
                // return 1 stops the chain, so later lists are not fetched and the result is 0.
                if (mControllerDetails.GetControllerSpecificDetails("Name3", mobjIController, mobjIControllerModel, mobjProjectInfo, out objProductDetailWizardInfo.cmbCodeNumberString) == 1 && mControllerDetails.GetControllerSpecificDetails("Name4", mobjIController, mobjIControllerModel, mobjProjectInfo, out objProductDetailWizardInfo.cmbSWversionString) == 1 && mControllerDetails.GetControllerSpecificDetails("Name5", mobjIController, mobjIControllerModel, mobjProjectInfo, out objProductDetailWizardInfo.cmbPVversionString) == 1)
                {
                    retVal = 1;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Copies the six fields into a fresh object without any controller lookup.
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
        /// Returns a new copy of all six stored fields.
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
                objProjectInfo.Name2 = mobjProjectInfo.Name2;
                objProjectInfo.Name3 = mobjProjectInfo.Name3;
                objProjectInfo.Name4 = mobjProjectInfo.Name4;
                objProjectInfo.Name5 = mobjProjectInfo.Name5;

                retVal = 1;
            }
            return retVal;
        }

        /// <summary>
        /// Init must have run first. The controller derives Name2 and Name4 from Name0, Name1,
        /// Name3 and Name5 of the argument.
        /// </summary>
        public int SetControllerSpecificInfo(ProjectInfo objProjectInfo)
        {
            // The stored project is replaced before the lookup. When the controller returns
            // anything other than 1, the stored fields stay as a blank ProjectInfo and that code
            // is returned.
            mobjProjectInfo = new ProjectInfo();
            string controllerData;
            string controllerVersion;
            int retVal = mobjIController.GetERCName2andName4(objProjectInfo.Name0, objProjectInfo.Name1, objProjectInfo.Name3, objProjectInfo.Name5, out controllerData, out controllerVersion);
            if (retVal == 1)
            {
                mobjProjectInfo.Name0 = objProjectInfo.Name0;
                mobjProjectInfo.Name1 = objProjectInfo.Name1;
                mobjProjectInfo.Name2 = controllerData;
                mobjProjectInfo.Name3 = objProjectInfo.Name3;
                mobjProjectInfo.Name4 = controllerVersion;
                mobjProjectInfo.Name5 = objProjectInfo.Name5;
                retVal = 1;
            }
            return retVal;
        }

        /// <summary>
        /// Returns 0 with ProductVersion from Name5 and CodeNumber from Name3; the three arguments
        /// are not read.
        /// </summary>
        public int AddInfo(string powerSupply, string spindle, string partNumber, out Dictionary<string, string> objProductInfo)
        {
            int retVal = 0;
            objProductInfo = new Dictionary<string, string>();
            objProductInfo.Add("ProductVersion", mobjProjectInfo.Name5);
            objProductInfo.Add("CodeNumber", mobjProjectInfo.Name3);
            return retVal;
        }
    }
}
