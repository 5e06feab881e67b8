/*
 * Supplies the product-detail wizard layout and keeps the current project selection, implementing
 * both the dynamic UI configuration and controller model interfaces. Init must run first with
 * non-null controller references, because ProductDetailWizardInfo uses the stored IController and
 * otherwise returns 0 with a null layout. Either setter replaces the held ProjectInfo. Its Name0
 * and Name1 scope the product lists that GetControllerDetails reads, and AddInfo reports its Name3
 * and Name4 as code number and software version. ApplicationDetailsInfo throws the nested
 * exception.
 */
using System.Windows;
using System.Windows.Controls;
using Dorrevia.Framework;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Diagnostics.CodeAnalysis;
namespace Dorrevia.T4CClient
{

    [ExcludeFromCodeCoverage]
    public class EIMUIMgr : IDynamicUIConfigMgr, IControllerModel
    {
        /// <summary>
        /// Set only by Init when both arguments are non-null. While it is null,
        /// ProductDetailWizardInfo returns 0 and builds nothing.
        /// </summary>
        private IController mobjIController = null;

        private IControllerModel mobjIControllerModel = null;
        private readonly GetControllerDetails mControllerDetails = new GetControllerDetails();

        /// <summary>
        /// Starts as an empty ProjectInfo. Each setter replaces it with a new object instead of
        /// editing it in place.
        /// </summary>
        private ProjectInfo mobjProjectInfo = new ProjectInfo();

        #region METHODS
        /// <summary>
        /// Class Used for exceptions from Unused interface.
        /// </summary>
        public class NotImplementedForEKFUIException : Exception
        {
            public NotImplementedForEKFUIException()
            {
            }
            /// <summary>
            /// Override property from base class to return custom message.
            /// </summary>
            public override string Message
            {
                get { return "The interface not implemented in EIMUIMgr"; }
            }
        }

        /// <summary>
        /// Builds a new two-entry dictionary from the held Name3 and Name4 on each call. The three
        /// arguments are not read, and the status returned is 0.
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
            throw new NotImplementedForEKFUIException();
        }

        public int GetControllerModel(out ProjectInfo objProjectInfo)
        {
            // The status is 1 on both paths, so a caller cannot use it to tell whether a copy was
            // produced.
            int iStat = 1;
            objProjectInfo = null;
            if (null != mobjProjectInfo)
            {
                // Hands back a separate object, so setting fields on the result does not change
                // the held selection.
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
            // If either argument is null, the earlier references stay as they were and the method
            // still returns 1.
            if ((null != objIController) && (null != objIControllerModel))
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
            // Without a prior successful Init, the out value stays null and the status stays 0.
            if (null != mobjIController)
            {
                objProductDetailWizardInfo = new ProductDetailWizardInfo();
                // Only the code number and software version rows are shown. Application, product
                // version, power supply, spindle, part number and the wizard panel are all hidden,
                // and both wizard flags are off.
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

                // Fills the two visible combo lists from the controller. Because && stops at the
                // first call that does not return 1, the software-version lookup is skipped when
                // the code-number lookup fails. The status becomes 1 only when both calls return
                // 1, but the layout object is returned in every case.
                if (1 == mControllerDetails.GetControllerSpecificDetails("Name3", mobjIController, mobjIControllerModel, mobjProjectInfo, out objProductDetailWizardInfo.cmbCodeNumberString) && 
                    1 == mControllerDetails.GetControllerSpecificDetails("Name4", mobjIController, mobjIControllerModel, mobjProjectInfo, out objProductDetailWizardInfo.cmbSWversionString))
                {
                    iStat = 1;
                }                
            }
            return iStat;
        }

        public int SetControllerModel(ref ProjectInfo objProjectInfo)
        {
            int iStat = 1;
            // Copies the six names into a new object so the stored selection does not share the
            // caller's instance. A null argument throws NullReferenceException.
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
            int iStat = 1;
            // Makes the same field-by-field copy as SetControllerModel, written as an object
            // initializer.
            mobjProjectInfo = new ProjectInfo()
            {
                Name0 = objProjectInfo.Name0,
                Name1 = objProjectInfo.Name1,
                Name2 = objProjectInfo.Name2,
                Name3 = objProjectInfo.Name3,
                Name4 = objProjectInfo.Name4,
                Name5 = objProjectInfo.Name5,
            };
            return iStat;
        }
        #endregion // METHODS


    }

}
