/*
 * Builds the product-detail wizard layout and keeps the project selection for a form that asks for
 * code number and product version instead of software version. Init stores the controller
 * references that ProductDetailWizardInfo needs. That method then fills three lists through
 * GetControllerDetails, scoped by the held Name0 and Name1. SetControllerModel stores a copy with
 * Name5 forced to "Not Used", GetControllerModel returns a one-to-one copy, and AddInfo reports
 * the held Name3 and Name4 as code number and product version.
 */
using Dorrevia.Framework;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace Dorrevia.T4CClient
{
    [ExcludeFromCodeCoverage]
    public class EKEUIMgr:IDynamicUIConfigMgr, IControllerModel
    {
        /// <summary>
        /// Null until Init receives two non-null references. ProductDetailWizardInfo checks it
        /// first.
        /// </summary>
        private IController mobjIController = null;

        private IControllerModel mobjIControllerModel = null;
        private readonly GetControllerDetails mControllerDetails = new GetControllerDetails();

        /// <summary>
        /// The held selection. The setters replace it, and GetControllerModel and AddInfo read it.
        /// </summary>
        private ProjectInfo mobjProjectInfo = new ProjectInfo();

        public int ApplicationDetailsInfo(string application, out ApplicationDescriptionInfo objApplicationDescriptionImage)
        {
            // Throws the nested exception, whose message names EKEUIMgr.
            throw new NotImplementedForEKEUIException();
        }

        public int Init(IController objIController, IControllerModel objIControllerModel)
        {
            int iStat = 1;
            // If either argument is null, the stored references stay as they were and the status
            // is still 1.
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
                // The product-version row is shown with its label text and the software-version
                // row is hidden. The wizard panel is shown, ticked by default.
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
                objProductDetailWizardInfo.stackWizardVisibility = true;
                objProductDetailWizardInfo.chkUseWizard = true;
                objProductDetailWizardInfo.chkWizardDefaultValue = true;
                objProductDetailWizardInfo.txtWizardHeading = "SelectControllerCodeNumberAndProductVersion";
                // Runs three lookups in order: "Name2" fills the application list, "Name3" the
                // code numbers and "Name4" the product versions. && stops at the first status
                // other than 1, so later lists stay unfilled, and the status is 1 only when all
                // three succeed.
                if (1 == mControllerDetails.GetControllerSpecificDetails("Name2", mobjIController, mobjIControllerModel, mobjProjectInfo, out objProductDetailWizardInfo.cmbApplicationString) && 
                    1 == mControllerDetails.GetControllerSpecificDetails("Name3", mobjIController,mobjIControllerModel, mobjProjectInfo, out objProductDetailWizardInfo.cmbCodeNumberString) &&
                     1 == mControllerDetails.GetControllerSpecificDetails("Name4", mobjIController,mobjIControllerModel,mobjProjectInfo, out objProductDetailWizardInfo.cmbPVversionString))
                {
                    iStat = 1;
                }                
            }
            return iStat;
        }



        public int SetControllerModel(ref ProjectInfo objProjectInfo)
        {
            int iStat = 1;
            this.mobjProjectInfo = new ProjectInfo();
            this.mobjProjectInfo.Name0 = objProjectInfo.Name0;
            this.mobjProjectInfo.Name1 = objProjectInfo.Name1;
            this.mobjProjectInfo.Name2 = objProjectInfo.Name2;
            this.mobjProjectInfo.Name3 = objProjectInfo.Name3;
            this.mobjProjectInfo.Name4 = objProjectInfo.Name4;
            // Name5 is always overwritten with "Not Used", whatever the caller passed. The other
            // five names are copied unchanged.
            this.mobjProjectInfo.Name5 = "Not Used";
            return iStat;
        }

        public int GetControllerModel(out ProjectInfo objProjectInfo)
        {
            int iStat = 1;
            objProjectInfo = null;

            if (null != mobjProjectInfo)
            {
                // Copies all six names one-to-one into a new object, so edits to it do not reach
                // the held selection.
                objProjectInfo = new ProjectInfo();
                objProjectInfo.Name0 = this.mobjProjectInfo.Name0;
                objProjectInfo.Name1 = this.mobjProjectInfo.Name1;
                objProjectInfo.Name2 = this.mobjProjectInfo.Name2;
                objProjectInfo.Name3 = this.mobjProjectInfo.Name3;
                objProjectInfo.Name4 = this.mobjProjectInfo.Name4;
                objProjectInfo.Name5 = this.mobjProjectInfo.Name5;
                iStat = 1;
            }
            return iStat;
            
        }

        public int SetControllerSpecificInfo(ProjectInfo objProjectInfo)
        {
            // Rebuilds the held selection from the argument. The status is always 1, and a null
            // argument throws NullReferenceException.
            mobjProjectInfo = new ProjectInfo();
            mobjProjectInfo.Name0 = objProjectInfo.Name0;
            mobjProjectInfo.Name1 = objProjectInfo.Name1;
            mobjProjectInfo.Name2 = objProjectInfo.Name5;
            mobjProjectInfo.Name3 = objProjectInfo.Name3;
            mobjProjectInfo.Name4 = objProjectInfo.Name5;
            mobjProjectInfo.Name5 = objProjectInfo.Name5;
            return 1;
        }

        public int AddInfo(string powerSupply, string spindle, string partNumber, out Dictionary<string, string> objProductInfo)
        {
            int iStat = 0;
            // The value reported as product version is the held Name4, the same field whose lookup
            // fills the product-version list.
            objProductInfo = new Dictionary<string, string>();
            objProductInfo.Add("CodeNumber", mobjProjectInfo.Name3);
            objProductInfo.Add("ProductVersion", mobjProjectInfo.Name4);
            return iStat;
        }
        /// <summary>
        /// Thrown by ApplicationDetailsInfo. It carries fixed message text through an override of
        /// Message.
        /// </summary>
        public class NotImplementedForEKEUIException : Exception
        {
            public NotImplementedForEKEUIException()
            {
            }
            public override string Message
            {
                get { return "The interface not implemented in EKEUIMgr"; }
            }
        }
    }
}
