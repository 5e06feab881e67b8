/*
 * Serves the common controller wizard: it keeps the chosen project identity and answers UI queries
 * about project files, code numbers, versions and application help by asking the controller. Init
 * stores the controller and model plus a blank project. SetControllerModel copies a project as
 * given, while SetControllerSpecificInfo first asks the controller for Name2 and Name4.
 * ProductDetailWizardInfo builds the code-number and product-version wizard from the stored
 * project through a shared GetControllerDetails helper. CodeNumberDetailsInfo and
 * ApplicationDetailsInfo work on a project the caller passes in, not on the stored one.
 */
using System;
using System.IO;
using System.Linq;
using Dorrevia.Framework;
using System.Collections.Generic;

namespace Dorrevia.T4CClient
{
    public class CommonUIMgr : ICommonUIMgr, IControllerModel
    {
        private IController mobjIController = null;
        private IControllerModel mobjIControllerModel = null;
        private ProjectInfo mobjProjectInfo = null;
        /// <summary>
        /// A single helper, created with the manager, resolves the per-controller lists for the
        /// wizard. The controller, the model and the stored project are handed to it on every call.
        /// </summary>
        private readonly GetControllerDetails mControllerDetails = new GetControllerDetails();
        /// <summary>
        /// Returns a new copy of all six stored fields, so the caller cannot change the stored
        /// project. The result is 1 even when nothing is stored, in which case the output is null.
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
        /// Sets controller model
        /// </summary>
        /// <param name="objIController">Controller</param>
        /// <param name="objIcontrollerModel">Controller model</param>
        /// <returns>returns a value</returns>
        public int Init(IController objIController, IControllerModel objIcontrollerModel)
        {
            int _returnValue = 1;
            // Returns 1 either way; with a null argument the previous references and project are
            // kept.
            if (objIController != null && objIcontrollerModel != null)
            {
                mobjIController = objIController;
                mobjIControllerModel = objIcontrollerModel;
                mobjProjectInfo = new ProjectInfo();
                _returnValue = 1;
            }
            return _returnValue;
        }
        /// <summary>
        /// IsNewProjectExists
        /// </summary>
        /// <param name="ProjectName">projectName</param>
        /// <param name="Name0">name0</param>
        /// <returns>returns the value</returns>
        public int IsNewProjectExists(string ProjectName, string Name0)
        {
            int _returnValue = 0;
            string defaultLocation = string.Empty;
            string projectLocation = string.Empty;
            // AK-CC55 and AK-CC25 use .cbk, as the core names new files. Every other model,
            // including a different letter case, gives .xml.
            string extension = Name0 == "AK-CC55" || Name0 == "AK-CC25" ? ".cbk" : ".xml";

            // Returns 0 for an empty name, before Init, or when the default location cannot be
            // read; otherwise the result is 1 only if the file exists. For example, location
            // Projects, name Cabinet and Name0 AK-CC25 check Projects\Cabinet.cbk.
            if (!string.IsNullOrEmpty(ProjectName) && mobjIController != null &&
                mobjIController.GetDefaultLocation(out defaultLocation) == 1)
            {
                projectLocation = defaultLocation + "\\" + ProjectName + extension;
                if (File.Exists(projectLocation))
                {
                    _returnValue = 1;
                }
            }
            return _returnValue;
        }

        //CodeNumberDetails_ChangeEvent
        /// <summary>
        /// CodeNumberDetailsInfo
        /// </summary>
        /// <param name="codeNumber">selected code number</param>
        /// <param name="mobjProjectInfo">project info</param>
        /// <param name="objCodeNumberDescriptionInfo">code number description info</param>
        /// <returns>returns the value</returns>
        public int CodeNumberDetailsInfo(string codeNumber, ProjectInfo mobjProjectInfo, out CodeNumberDescriptionInfo objCodeNumberDescriptionInfo)
        {
            // The parameter named mobjProjectInfo hides the field, so every lookup here uses the
            // caller's project and not the stored one. Controller return codes are ignored, and
            // the result is 1 whenever Init has stored both references.
            int _returnValue = 0;
            objCodeNumberDescriptionInfo = null;
            if (mobjIController != null && mobjIControllerModel != null)
            {
                objCodeNumberDescriptionInfo = new CodeNumberDescriptionInfo();
                // Product versions are skipped for ETC1HX in any letter case and for AK-CC55 and
                // AK-CC25 in exact case; in those cases PVVersion keeps its default value.
                if (mobjProjectInfo.Name0.ToUpper() != "ETC1HX" && mobjProjectInfo.Name0 != "AK-CC55" && mobjProjectInfo.Name0 != "AK-CC25")
                {
                    mobjIController.GetPVVersionList(mobjProjectInfo.Name0, mobjProjectInfo.Name1, codeNumber, out objCodeNumberDescriptionInfo.PVVersion);
                }

                mobjIController.GetName2ByName013(mobjProjectInfo.Name0, mobjProjectInfo.Name1, codeNumber, out objCodeNumberDescriptionInfo.SWVersion);

                // For EKE-100 and EKE-110 the first software version is written into Name2 of the
                // caller's project, which changes the object the caller passed in. This step needs
                // at least one version in the list.
                if (mobjProjectInfo.Name0 == "EKE-100" || mobjProjectInfo.Name0 == "EKE-110")
                {
                    mobjProjectInfo.Name2 = objCodeNumberDescriptionInfo.SWVersion[0]; //EKE-100 is Appversion . Need this to get app list
                }
                // For these models SWVersion is replaced by the controller's Name4 list for the
                // project's Name2 and the code number, and the software version list fetched above
                // is discarded.
                if (mobjProjectInfo.Name0 == "EKC22x" || mobjProjectInfo.Name0 == "EKE-100" || mobjProjectInfo.Name0 == "EKE-110" || mobjProjectInfo.Name0 == "EKF")
                {
                    mobjIController.GetName4ByName0123(mobjProjectInfo.Name0, mobjProjectInfo.Name1, mobjProjectInfo.Name2, codeNumber, out objCodeNumberDescriptionInfo.SWVersion);
                }
                _returnValue = 1;
            }
            return _returnValue;
        }

        /// <summary>
        /// fills the Applicationdetailsinformation.
        /// </summary>
        /// <param name="application">Application info</param>
        /// <param name="mobjProjectInfo">mobjProjectInfo info</param>
        /// <param name="objApplicationDescriptionImage">Application description info</param>
        /// <returns> returns if filling the Applicationdetailsinformation is successful or not</returns>
        public int ApplicationDetailsInfo(string application, ProjectInfo mobjProjectInfo, out ApplicationDescriptionInfo objApplicationDescriptionImage)
        {
            int _returnValue = 0;
            objApplicationDescriptionImage = null;
            // Uses the caller's project, as CodeNumberDetailsInfo does. The description, product
            // image and support image are all looked up by its Name0, Name1 and Name2, and the
            // result is 1 whatever those calls return.
            if (mobjIController != null && mobjIControllerModel != null)
            {
                objApplicationDescriptionImage = new ApplicationDescriptionInfo();
                objApplicationDescriptionImage.productInfoPanelTemplateA_Visibility = true;
                objApplicationDescriptionImage.imgWireDiagramTemplateB_visibility = true;
                mobjIController.GetProductHelpDescription(mobjProjectInfo.Name0, mobjProjectInfo.Name1, mobjProjectInfo.Name2, out objApplicationDescriptionImage.txtproductDescription);
                mobjIController.GetProductHelpImage(mobjProjectInfo.Name0, mobjProjectInfo.Name1, mobjProjectInfo.Name2, out objApplicationDescriptionImage.imgProductImageTemplateA);
                mobjIController.GetProductHelpSupportImage(mobjProjectInfo.Name0, mobjProjectInfo.Name1, mobjProjectInfo.Name2, out objApplicationDescriptionImage.imgWireDiagramTemplateB);
                _returnValue = 1;
            }
            return _returnValue;
        }

        /// <summary>
        /// stores the SetControllerModel info.
        /// </summary>
        /// <param name="objProjectInfo">mobjProjectInfo info</param>
        /// <returns> returns if storing the ProjectInfo is successful or not</returns>
        public int SetControllerModel(ref ProjectInfo objProjectInfo)
        {
            // Stores a field-by-field copy, so later changes to the caller's object do not reach
            // the stored project. A null input leaves an empty project and still returns 1.
            int _returnValue = 1;
            mobjProjectInfo = new ProjectInfo();
            if (objProjectInfo != null)
            {
                mobjProjectInfo.Name0 = objProjectInfo.Name0;
                mobjProjectInfo.Name1 = objProjectInfo.Name1;
                mobjProjectInfo.Name2 = objProjectInfo.Name2;
                mobjProjectInfo.Name3 = objProjectInfo.Name3;
                mobjProjectInfo.Name4 = objProjectInfo.Name4;
                mobjProjectInfo.Name5 = objProjectInfo.Name5;
                _returnValue = 1;
            }
            return _returnValue;
        }

        /// <summary>
        /// SetControllerSpecificInfo
        /// </summary>
        /// <param name="objProjectInfo">objProjectInfo</param>
        /// <returns>returns the value</returns>
        public int SetControllerSpecificInfo(ProjectInfo objProjectInfo)
        {
            // The stored project is cleared before the lookup, so a null input returns 1 and
            // leaves an empty project.
            int _returnValue = 1;
            mobjProjectInfo = new ProjectInfo();
            if (objProjectInfo != null)
            {

                // The controller derives Name2 and Name4 from the caller's Name0, Name1, Name3 and
                // Name5; any incoming Name2 and Name4 values are not read.
                _returnValue = mobjIController.GetERCName2andName4(objProjectInfo.Name0, objProjectInfo.Name1, objProjectInfo.Name3, objProjectInfo.Name5
                    , out string Name2, out string Name4);

                // For any code other than 1 the stored project stays empty, and that code is
                // returned to the caller.
                if (_returnValue == 1)
                {
                    mobjProjectInfo.Name0 = objProjectInfo.Name0;
                    mobjProjectInfo.Name1 = objProjectInfo.Name1;
                    mobjProjectInfo.Name2 = Name2;
                    mobjProjectInfo.Name3 = objProjectInfo.Name3;
                    mobjProjectInfo.Name4 = Name4;
                    mobjProjectInfo.Name5 = objProjectInfo.Name5;
                }
            }
            return _returnValue;
        }

        /// <summary>
        /// stores the AddInfo info.
        /// </summary>
        /// <param name="powerSupply">powerSupply info</param>
        /// <param name="spindle">spindle info</param>
        /// <param name="partNumber">partNumbert info</param>
        /// <param name="objProductInfo">objProductInfo info</param>
        /// <returns> returns if storing the ProductInfo is successful or not</returns>
        public int AddInfo(string powerSupply, string spindle, string partNumber, out Dictionary<string, string> objProductInfo)
        {
            int _returnValue = 0;
            objProductInfo = new Dictionary<string, string>();
            // CodeNumber is the first eight characters of the stored Name3; for example,
            // "12345678-01" gives "12345678". Name3 must have at least eight characters, or
            // Substring throws. The result is 0 in every case.
            objProductInfo.Add("CodeNumber", mobjProjectInfo.Name3.Substring(0, 8));
            return _returnValue;
        }

        //code number wizard
        public int ProductDetailWizardInfo(out ProductDetailWizardInfo objProductDetailWizardInfo)
        {
            // Returns 0 with a null result when no controller is stored. Otherwise the object is
            // filled, and the result is 1 only when both the application list and the code number
            // list load.
            int _returnValue = 0;
            objProductDetailWizardInfo = null;
            if (mobjIController != null)
            {
                objProductDetailWizardInfo = new ProductDetailWizardInfo();

                // Code number and product version are shown. Software version, application, power
                // supply, spindle, part number and the wizard panel are hidden, and the wizard
                // checkbox is unticked.
                objProductDetailWizardInfo.lblCodeNumberContent = "CodeNumber";
                objProductDetailWizardInfo.lblCodeNumberVisibility = true;
                objProductDetailWizardInfo.cmbCodeNumberVisibility = true;

                objProductDetailWizardInfo.lblPVVersionContent = "ProductVersion_text";
                objProductDetailWizardInfo.lblPVVersionVisibility = true;
                objProductDetailWizardInfo.cmbPVVersionVisibility = true;

                objProductDetailWizardInfo.lblSWVersionVisibility = false;
                objProductDetailWizardInfo.cmbSWVersionVisibility = false;

                objProductDetailWizardInfo.lblApplicationTypeContent = "Application";
                objProductDetailWizardInfo.lblApplicationTypeVisibility = false;
                objProductDetailWizardInfo.cmbApplicationVisibility = false;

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

                // The application choices come from the helper's Name2 query and the code numbers
                // from its Name3 query. The second query runs only if the first returns 1.
                if (mControllerDetails.GetControllerSpecificDetails("Name2", mobjIController, mobjIControllerModel, mobjProjectInfo, out objProductDetailWizardInfo.cmbApplicationString)==1 &&
                    mControllerDetails.GetControllerSpecificDetails("Name3", mobjIController, mobjIControllerModel, mobjProjectInfo, out objProductDetailWizardInfo.cmbCodeNumberString) == 1)
                {
                    // EET takes its product versions from the helper's Name4 query. Any other
                    // model, or EET when that query fails, falls back to the controller's
                    // product-version list for the stored full Name3, and the result is 1 in both
                    // cases.
                    if (mobjProjectInfo.Name0 == "EET" && mControllerDetails.GetControllerSpecificDetails("Name4", mobjIController, mobjIControllerModel, mobjProjectInfo, out objProductDetailWizardInfo.cmbPVversionString) == 1)
                    {
                        _returnValue = 1;
                    }
                    else
                    {
                        string[] _PVVersionList;
                        mobjIController.GetPVVersionList(mobjProjectInfo.Name0, mobjProjectInfo.Name1, mobjProjectInfo.Name3, out _PVVersionList);
                        objProductDetailWizardInfo.cmbPVversionString = _PVVersionList.ToList();
                        _returnValue = 1;
                    }
                }

            }
            return _returnValue;
        }

    }
}
