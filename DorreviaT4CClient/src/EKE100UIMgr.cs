/*
 * Builds the product-detail wizard layout and keeps the project selection, implementing both the
 * dynamic UI configuration and controller model interfaces. The code-number and product-version
 * lists come from GetControllerDetails. The software-version list comes from a second controller
 * query keyed by the last code number found, so the lookups must run in their written order. The
 * wizard panel is hidden only when the held Name0 is "EKE-110". Init must supply the controller
 * references first, and a setter should supply Name0 and Name1 beforehand, because every lookup is
 * scoped by them.
 */
using Dorrevia.Framework;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Dorrevia.T4CClient
{
    [ExcludeFromCodeCoverage]
    public class EKE100UIMgr : IDynamicUIConfigMgr, IControllerModel
    {
        #region DELEGATES
        #endregion // DELEGATES
        #region EVENTS

        #endregion // EVENTS
        #region FIELDS
        /// <summary>
        /// Null until Init succeeds. ProductDetailWizardInfo and getSWVersion both use it.
        /// </summary>
        private IController mobjIController = null;

        private IControllerModel mobjIControllerModel = null;
        /// <summary>
        /// Starts empty and is replaced by the setters. getSWVersion also writes to it, setting
        /// Name2 to "Not Used".
        /// </summary>
        private ProjectInfo mobjProjectInfo = new ProjectInfo();
        private readonly GetControllerDetails mControllerDetails = new GetControllerDetails();
        #endregion // FIELDS

        #region CONSTRUCTORS
        public EKE100UIMgr()
        {
        }
        #endregion // CONSTRUCTORS
        #region PROPERTIES
        #endregion // PROPERTIES
        #region METHODS

        /// <summary>
        /// Reports the held Name3 and Name4 under fixed keys. The arguments are ignored and the
        /// status is 0.
        /// </summary>
        public int AddInfo(string powerSupply, string spindle, string partNumber, out Dictionary<string, string> objProductInfo)
        {
            int iStat = 0;
            objProductInfo = new Dictionary<string, string>();
            objProductInfo.Add("CodeNumber", mobjProjectInfo.Name3);
            objProductInfo.Add("SWVersion", mobjProjectInfo.Name4);
            return iStat;
        }

        public int ApplicationDetailsInfo(string application, out ApplicationDescriptionInfo objApplicationDescriptionImage)
        {
            // Throws this class's own nested exception, whose message names EKE100UIMgr.
            throw new NotImplementedForEKFUIException();
        }
       

        public int GetControllerModel(out ProjectInfo objProjectInfo)
        {
            int iStat = 1;
            objProjectInfo = null;
            if (null != mobjProjectInfo)
            {
                // Returns a separate object, so edits to it leave the held selection as it is.
                objProjectInfo = new ProjectInfo();
                objProjectInfo.Name0 = this.mobjProjectInfo.Name0;
                objProjectInfo.Name1 = this.mobjProjectInfo.Name1;
                objProjectInfo.Name2 = this.mobjProjectInfo.Name4;
                objProjectInfo.Name3 = this.mobjProjectInfo.Name3;
                objProjectInfo.Name4 = this.mobjProjectInfo.Name4;
                objProjectInfo.Name5 = this.mobjProjectInfo.Name5;
                iStat = 1;
            }
            return iStat;
        }

        public int Init(IController objIController, IControllerModel objIControllerModel)
        {
            int iStat = 1;
            // If either argument is null, nothing is stored but 1 is still returned.
            if (null != objIController && null != objIControllerModel)
            {
                this.mobjIController = objIController;
                this.mobjIControllerModel = objIControllerModel;
                iStat = 1;
            }

            return iStat;
        }

        public int ProductDetailWizardInfo(out ProductDetailWizardInfo objProductDetailWizardInfo)
        {

            int iStat = 0;
            objProductDetailWizardInfo = null;
            // Without a stored controller, the out value stays null and the status stays 0.
            if (null != mobjIController)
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
                // Uses exact, case-sensitive string equality. Only "EKE-110" hides the wizard
                // panel and clears both flags. Any other Name0, including null, shows the panel
                // ticked.
                if (mobjProjectInfo.Name0 == "EKE-110")
                {
                    objProductDetailWizardInfo.stackWizardVisibility = false;
                    objProductDetailWizardInfo.chkUseWizard = false;
                    objProductDetailWizardInfo.chkWizardDefaultValue = false;
                }
                else
                {
                    objProductDetailWizardInfo.stackWizardVisibility = true;
                    objProductDetailWizardInfo.chkUseWizard = true;
                    objProductDetailWizardInfo.chkWizardDefaultValue = true;
                }
                
                objProductDetailWizardInfo.txtWizardHeading = "SelectControllerCodeNumberAndProductVersion";

                // Order matters here. The code-number lookup runs first because getSWVersion reads
                // that list, and the product-version list then comes from "Name5". && stops at the
                // first call that does not return 1, which leaves the status at 0.
                if (1 == mControllerDetails.GetControllerSpecificDetails("Name3", mobjIController,mobjIControllerModel, mobjProjectInfo, out objProductDetailWizardInfo.cmbCodeNumberString)
                    && 1 == this.getSWVersion(objProductDetailWizardInfo, out objProductDetailWizardInfo.cmbSWversionString)
                    && 1 == mControllerDetails.GetControllerSpecificDetails("Name5", mobjIController, mobjIControllerModel, mobjProjectInfo, out objProductDetailWizardInfo.cmbPVversionString)) 
                    
                {
                    iStat = 1;
                }                
            }
            return iStat;
        }

        /// <summary>
        /// Queries the controller for software versions using the held Name0 and Name1, a Name2
        /// forced to "Not Used", and the last entry of the already filled code-number list. For
        /// example, {"A", "B"} queries with "B". The list needs at least one entry: when it is
        /// empty the index is -1, and the indexer throws ArgumentOutOfRangeException. The status is
        /// always 1.
        /// </summary>
        private int getSWVersion(ProductDetailWizardInfo objProductDetailWizardInfo, out List<string> sWVersionList)
        {
            // This write persists in the held selection after the method returns.
            mobjProjectInfo.Name2 = "Not Used";
            List<string> l = objProductDetailWizardInfo.cmbCodeNumberString;
            mobjIController.GetName4ByName0123(mobjProjectInfo.Name0, mobjProjectInfo.Name1, mobjProjectInfo.Name2, l[l.Count - 1], out string[] productDetails);
            sWVersionList = productDetails.ToList();
            return 1;
        }

        public int SetControllerModel(ref ProjectInfo objProjectInfo)
        {
            int iStat = 1;
            // Stores a field-by-field copy of the argument, and the status is always 1.
            mobjProjectInfo = new ProjectInfo();
            mobjProjectInfo.Name0 = objProjectInfo.Name0;
            mobjProjectInfo.Name1 = objProjectInfo.Name1;
            mobjProjectInfo.Name2 = objProjectInfo.Name2;
            mobjProjectInfo.Name3 = objProjectInfo.Name3;
            mobjProjectInfo.Name4 = objProjectInfo.Name4;
            mobjProjectInfo.Name5 = objProjectInfo.Name5;
            return iStat;
        }

        public int SetControllerSpecificInfo(ProjectInfo objProjectInfo)
        {
            // The held selection is reset even when the argument is null. That leaves an empty
            // ProjectInfo, and 1 is still returned.
            mobjProjectInfo = new ProjectInfo();
            if (objProjectInfo != null)
            {
                mobjProjectInfo.Name0 = objProjectInfo.Name0;
                mobjProjectInfo.Name1 = objProjectInfo.Name1;
                mobjProjectInfo.Name2 = objProjectInfo.Name4;
                mobjProjectInfo.Name3 = objProjectInfo.Name3;
                mobjProjectInfo.Name4 = objProjectInfo.Name4;
                mobjProjectInfo.Name5 = objProjectInfo.Name5;
            }
            return 1;
        }
        #endregion // METHODS

        #region NESTED TYPES
        /// <summary>
        /// Thrown by ApplicationDetailsInfo. Its Message is overridden with fixed text instead of
        /// being passed to the base constructor.
        /// </summary>
        public class NotImplementedForEKFUIException : Exception
        {
            public NotImplementedForEKFUIException()
            {
            }
            public override string Message
            {
                get { return "The interface not implemented in EKE100UIMgr"; }
            }
        }
        #endregion // NESTED TYPES

    }

}
