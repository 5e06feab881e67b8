/*
 * Supplies the product-detail wizard, help content and controller model for a controller family
 * that is chosen by application, power supply, spindle and part number. Init stores the controller
 * interfaces used by the lookups. SetControllerModel or SetControllerSpecificInfo fill the stored
 * project, and SetControllerSpecificInfo keeps only Name0 to Name2, marking the rest "Not Used".
 * ProductDetailWizardInfo builds the row settings and lists, ApplicationDetailsInfo fetches a
 * description and images, and AddInfo combines the stored application with the three argument
 * values.
 */
using Dorrevia.Framework;
using Dorrevia.T4CClient;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Dorrevia.T4CClient
{
    [ExcludeFromCodeCoverage]
    internal class ETCUIMgr : IDynamicUIConfigMgr, IControllerModel
    {

        private IController mobjIController = null;
        private IControllerModel mobjIControllerModel = null;
        /// <summary>
        /// Starts as an empty instance. SetControllerSpecificInfo writes into whichever instance is
        /// current, while SetControllerModel replaces it.
        /// </summary>
        private ProjectInfo mobjProjectInfo = new ProjectInfo();
        private readonly GetControllerDetails mControllerDetails = new GetControllerDetails();

        /// <summary>
        /// A null argument leaves the stored project unchanged and still returns 1. Otherwise Name0
        /// to Name2 are copied and Name3 to Name5 are set to "Not Used".
        /// </summary>
        public int SetControllerSpecificInfo(ProjectInfo objProjectInfo)
        {
            int retVal = 1;
            if (objProjectInfo != null)
            {
                mobjProjectInfo.Name0 = objProjectInfo.Name0;
                mobjProjectInfo.Name1 = objProjectInfo.Name1;
                mobjProjectInfo.Name2 = objProjectInfo.Name2;
                mobjProjectInfo.Name3 = "Not Used";
                mobjProjectInfo.Name4 = "Not Used";
                mobjProjectInfo.Name5 = "Not Used";
                retVal = 1;
            }
            return retVal;
        }

        /// <summary>
        /// Returns 0 with four entries: Application from the stored Name2, and PowerSupply, Spindle
        /// and PartNumber passed straight through from the arguments, which may be null.
        /// </summary>
        public int AddInfo(string powerSupply, string spindle, string partNumber, out Dictionary<string, string> objProductInfo)
        {
            int retVal = 0;
            objProductInfo = new Dictionary<string, string>();
            objProductInfo.Add("Application", mobjProjectInfo.Name2);
            objProductInfo.Add("PowerSupply", powerSupply);
            objProductInfo.Add("Spindle", spindle);
            objProductInfo.Add("PartNumber", partNumber);
            return retVal;
        }

        /// <summary>
        /// Returns 0 and null unless Init stored both interfaces. The description is keyed by
        /// Name0, the application argument and Name2, while the product image and support image use
        /// the stored Name1 in that place.
        /// </summary>
        public int ApplicationDetailsInfo(string application, out ApplicationDescriptionInfo objApplicationDescriptionImage)
        {
            int retVal = 0;
            objApplicationDescriptionImage = null;
            if (mobjIController != null && mobjIControllerModel != null)
            {
                objApplicationDescriptionImage = new ApplicationDescriptionInfo();
                objApplicationDescriptionImage.txtDescriptionTitleTemplateA = mobjProjectInfo.Name1;
                objApplicationDescriptionImage.productInfoPanelTemplateA_Visibility = true;
                mobjIController.GetProductHelpDescription(mobjProjectInfo.Name0, application, mobjProjectInfo.Name2, out objApplicationDescriptionImage.txtproductDescription);
                mobjIController.GetProductHelpImage(mobjProjectInfo.Name0, mobjProjectInfo.Name1, mobjProjectInfo.Name2, out objApplicationDescriptionImage.imgProductImageTemplateA);
                objApplicationDescriptionImage.imgWireDiagramTemplateB_visibility = true;
                mobjIController.GetProductHelpSupportImage(mobjProjectInfo.Name0, mobjProjectInfo.Name1, mobjProjectInfo.Name2, out objApplicationDescriptionImage.imgWireDiagramTemplateB);
                objApplicationDescriptionImage.txtDescriptionTitleTemplateA = application;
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
        /// Returns 0 and null until Init has stored a controller. Shows the application, power
        /// supply, spindle and part number rows and hides the code number row, both version rows
        /// and the wizard.
        /// </summary>
        public int ProductDetailWizardInfo(out ProductDetailWizardInfo objProductDetailWizardInfo)
        {
            int retVal = 0;
            objProductDetailWizardInfo = null;
            if (mobjIController != null)
            {
                objProductDetailWizardInfo = new ProductDetailWizardInfo();
                objProductDetailWizardInfo.lblApplicationTypeContent = "Application";
                objProductDetailWizardInfo.lblApplicationTypeVisibility = true;
                objProductDetailWizardInfo.cmbApplicationVisibility = true;
                objProductDetailWizardInfo.lblPowerSupplyVisibility = true;
                objProductDetailWizardInfo.cmbPowerSupplyVisibility = true;
                objProductDetailWizardInfo.lblSpindleVisibility = true;
                objProductDetailWizardInfo.CmbSpindleVisibility = true;
                objProductDetailWizardInfo.lblCodeNumberContent = "CodeNumber";
                objProductDetailWizardInfo.lblCodeNumberVisibility = false;
                objProductDetailWizardInfo.cmbCodeNumberVisibility = false;
                objProductDetailWizardInfo.lblPVVersionContent = "ProductVersion_text";
                objProductDetailWizardInfo.lblPVVersionVisibility = false;
                objProductDetailWizardInfo.cmbPVVersionVisibility = false;
                objProductDetailWizardInfo.lblSWVersionVisibility = false;
                objProductDetailWizardInfo.cmbSWVersionVisibility = false;
                objProductDetailWizardInfo.lblPartnumberVisibility = true;
                objProductDetailWizardInfo.txtPartnumberVisibility = true;
                objProductDetailWizardInfo.stackWizardVisibility = false;
                objProductDetailWizardInfo.chkUseWizard = false;
                objProductDetailWizardInfo.chkWizardDefaultValue = false;
                objProductDetailWizardInfo.txtWizardHeading = "SelectControllerCodeNumberAndApplicationType";
                // Lookups run in order: Name2 fills the application list, Name3 the code-number
                // list and Name4 the product-version list. A lookup that does not return 1 ends
                // the chain with the result 0, and later lists are not fetched.
                if (mControllerDetails.GetControllerSpecificDetails("Name2", mobjIController, mobjIControllerModel, mobjProjectInfo, out objProductDetailWizardInfo.cmbApplicationString) == 1 && mControllerDetails.GetControllerSpecificDetails("Name3", mobjIController, mobjIControllerModel, mobjProjectInfo, out objProductDetailWizardInfo.cmbCodeNumberString) == 1 && mControllerDetails.GetControllerSpecificDetails("Name4", mobjIController, mobjIControllerModel, mobjProjectInfo, out objProductDetailWizardInfo.cmbPVversionString) == 1)
                {
                    retVal = 1;
                }
            }
            return retVal;
        }

        /// <summary>
        /// The stored project is replaced first, so a null argument leaves it blank rather than
        /// unchanged. The method returns 1 either way.
        /// </summary>
        public int SetControllerModel(ref ProjectInfo objProjectInfo)
        {
            int retVal = 1;
            mobjProjectInfo = new ProjectInfo();

            if (objProjectInfo != null)
            {
                mobjProjectInfo.Name0 = objProjectInfo.Name0;
                mobjProjectInfo.Name1 = objProjectInfo.Name1;
                mobjProjectInfo.Name2 = objProjectInfo.Name2;
                mobjProjectInfo.Name3 = objProjectInfo.Name3;
                mobjProjectInfo.Name4 = objProjectInfo.Name4;
                mobjProjectInfo.Name5 = objProjectInfo.Name5;
                retVal = 1;
            }
            return retVal;
        }

        /// <summary>
        /// Name3 to Name5 come back as "Not Used" whatever was stored, so values set through
        /// SetControllerModel are not returned here.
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
                objProjectInfo.Name3 = "Not Used";
                objProjectInfo.Name4 = "Not Used";
                objProjectInfo.Name5 = "Not Used";
                retVal = 1;
            }
            return retVal;
        }
    }
}
