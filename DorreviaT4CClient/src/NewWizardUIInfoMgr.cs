/*
 * Builds the display state of a new-project wizard: which buttons, flags, texts and images its
 * right and left panels show for the current tab. Init must run first to store the controller and
 * model. SetControllerModel must then record the product name in mName0 and pick a dynamic
 * manager, because the panel getters look the project up through it. Most calls route by product
 * name: "ERC11x" and "EET" go to a shared CommonUIMgr, and other names go to the
 * IDynamicUIConfigMgr obtained from DynamicConfigMgr. A missing manager yields UserDefineError.
 * The panel getters write straight into the one NewWizardUIInfo object that Init created.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Dorrevia.Framework;

namespace Dorrevia.T4CClient
{
    // Framework Developer shouldn't change this file
    [ExcludeFromCodeCoverage]
    class NewWizardUIInfoMgr
    {
        /// <summary>
        /// Set only by Init, together with mNewWizardUIInfo, so a non-null controller here means
        /// the shared UI info object also exists. Most getters return UserDefineError while this is
        /// null.
        /// </summary>
        IController mobjIController = null;     
        NewWizardUIInfo mNewWizardUIInfo = null;
        /// <summary>
        /// Chosen by SetControllerModel. It stays null until then, which makes every call routed to
        /// the dynamic manager return UserDefineError.
        /// </summary>
        IDynamicUIConfigMgr mDynamicUIConfigMgr = null;
        IControllerModel mobjIControllerModel = null;
        
        /// <summary>
        /// Product name stored by SetControllerModel. getRightPanelHeader and getRightPanelBody
        /// route on it, so before that call it is null and they take the dynamic branch.
        /// </summary>
        private string mName0 = null;
        /// <summary>
        /// One common manager per instance. SetControllerModel initialises it again each time it
        /// finds a dynamic manager.
        /// </summary>
        readonly CommonUIMgr mCommonUIMgr = new CommonUIMgr();

        /// <summary>
        /// Each call with both arguments non-null replaces the UI info with a fresh object whose
        /// right-panel parts are empty defaults; the left-panel parts stay null until
        /// getLeftPanelInfo runs. If either argument is null, the previous object, or null, comes
        /// back unchanged.
        /// </summary>
        public NewWizardUIInfo Init(IController objIController,IControllerModel objIControllerModel)
        {
            if (objIController != null && objIControllerModel != null)
            {
                mNewWizardUIInfo = new NewWizardUIInfo();
                mNewWizardUIInfo.objNewWizardRightPanelHeader = new NewWizardRightPanelHeader();
                mNewWizardUIInfo.objNewWizardRightPanelBody = new NewWizardRightPanelBody();
                mNewWizardUIInfo.objNewWizardRightPanelFooter = new NewWizardRightPanelFooter();
                mobjIController = objIController;
                mobjIControllerModel = objIControllerModel;
            }

            return mNewWizardUIInfo;
        }
        
        public int getRightPanelInfo(int selectedIndex, int tabIndexCount, out NewWizardUIInfo objNewWizardUIInfo)
        {
            int nRetVal = (int)ClientErrors.UserDefineError;
            // objNewWizardUIInfo refers to the shared object, so the out arguments below overwrite
            // its panel fields in place.
            objNewWizardUIInfo = mNewWizardUIInfo;
            if (mobjIController != null)
            {
                // The steps stop at the first failure. A failing step has already set its own
                // field to null, while the fields of later steps keep their earlier values.
                if (getRightPanelHeader(out objNewWizardUIInfo.objNewWizardRightPanelHeader) == (int)ClientErrors.Success)
                {
                    if (getRightPanelBody(out objNewWizardUIInfo.objNewWizardRightPanelBody) == (int)ClientErrors.Success)
                    {
                        if (getRightPanelFooter(selectedIndex, tabIndexCount, out objNewWizardUIInfo.objNewWizardRightPanelFooter) == (int)ClientErrors.Success)
                        {
                            nRetVal = (int)ClientErrors.Success;
                        }
                    }
                }                               
            }

            return nRetVal;
        }

        public int getRightPanelHeader(out NewWizardRightPanelHeader objNewWizardRightPanelHeader)
        {
            int nRetVal = (int)ClientErrors.UserDefineError;
            objNewWizardRightPanelHeader = null;
            ProjectInfo objProjectInfo;
            if (mobjIController != null)
            {
                // Header and body both fetch the project again through GetControllerModel, so they
                // fail when SetControllerModel has not supplied a manager for mName0.
                if (GetControllerModel(mName0, out objProjectInfo) == (int)ClientErrors.Success)
                {
                    objNewWizardRightPanelHeader = new NewWizardRightPanelHeader();
                    // The header text is the project's Name1.
                    objNewWizardRightPanelHeader.RightPanelHeader = objProjectInfo.Name1;
                    nRetVal = (int)ClientErrors.Success;
                }
            }          
        
            return nRetVal;
        }

        public int getRightPanelBody(out NewWizardRightPanelBody objNewWizardRightPanelBody)
        {
            int nRetVal = (int)ClientErrors.UserDefineError;
            objNewWizardRightPanelBody = null;
            ProjectInfo objProjectInfo;
            if (mobjIController != null)
            {
                if (GetControllerModel(mName0, out objProjectInfo) == (int)ClientErrors.Success)
                {
                    objNewWizardRightPanelBody = new NewWizardRightPanelBody();                   

                    // Only template A is made visible, yet the support image goes into the
                    // template B wire-diagram field.
                    objNewWizardRightPanelBody.productInfoPanelTemplateA_Visibility = true;
                    // The results of these three controller lookups are not checked, so success
                    // here only means that the project was found.
                    mobjIController.GetProductHelpDescription(objProjectInfo.Name0, objProjectInfo.Name1, objProjectInfo.Name2,out objNewWizardRightPanelBody.txtproductDescription);
                    mobjIController.GetProductHelpImage(objProjectInfo.Name0, objProjectInfo.Name1, objProjectInfo.Name2, out objNewWizardRightPanelBody.imgProductImageTemplateA);
                    mobjIController.GetProductHelpSupportImage(objProjectInfo.Name0, objProjectInfo.Name1, objProjectInfo.Name2, out objNewWizardRightPanelBody.imgWireDiagramTemplateB);

                    nRetVal = (int)ClientErrors.Success;
                }
            }

            return nRetVal;
        }

        public int getRightPanelFooter(int tabIndex, int tabItemcount, out NewWizardRightPanelFooter objNewWizardRightPanelFooter)
        {
            // Always succeeds and does not depend on Init. On the last tab, for example tabIndex 2
            // with tabItemcount 3, btnCancel, btnFinish and btnLeftArrow are true and
            // btnRightArrow is false. On any other tab only btnRightArrow is set and the rest keep
            // their false defaults. With tabItemcount 0, tabIndex -1 counts as the last tab.
            int nRetVal = 0;

            //Left Arrow, Right Arrow, Finish, Cancel Button.
            if (tabIndex == tabItemcount - 1)
            {
                objNewWizardRightPanelFooter = new NewWizardRightPanelFooter();
                objNewWizardRightPanelFooter.btnCancel = true;
                objNewWizardRightPanelFooter.btnFinish = true;
                objNewWizardRightPanelFooter.btnLeftArrow = true;
                objNewWizardRightPanelFooter.btnRightArrow = false;
                nRetVal = (int)ClientErrors.Success;
            }
            else
            {
                objNewWizardRightPanelFooter = new NewWizardRightPanelFooter();
                objNewWizardRightPanelFooter.btnRightArrow = true;
                nRetVal = (int)ClientErrors.Success;
            }

            return nRetVal;
        }


        public int getLeftPanelInfo(int selectedIndex, int tabIndexCount, out NewWizardUIInfo objNewWizardUIInfo)
        {
            int nRetVal = (int)ClientErrors.UserDefineError;
            objNewWizardUIInfo = mNewWizardUIInfo;
            if (mobjIController != null)
            {
                if (getLeftPanelHeader(out objNewWizardUIInfo.objNewWizardLeftPanelHeader) == (int)ClientErrors.Success)
                {
                    // The body and footer results are ignored. Both need the same non-null
                    // controller that the header already checked, so they succeed whenever the
                    // header does.
                    getLeftPanelBody(out objNewWizardUIInfo.objNewWizardLeftPanelBody);                   
                    getLeftPanelFooter(selectedIndex, tabIndexCount, out objNewWizardUIInfo.objNewWizardLeftPanelFooter);
                    nRetVal = (int)ClientErrors.Success;
                }
            }
            
            return nRetVal;
        }

        public int getLeftPanelHeader(out NewWizardLeftPanelHeader objNewWizardLeftPanelHeader)
        {
            int nRetVal = (int)ClientErrors.UserDefineError;
            objNewWizardLeftPanelHeader = null;
            if (mobjIController != null)
            {
                 objNewWizardLeftPanelHeader = new NewWizardLeftPanelHeader();                 
                 objNewWizardLeftPanelHeader.leftPanelHeader = true;
                nRetVal = (int)ClientErrors.Success;                
            }
            return nRetVal;
        }

        public int getLeftPanelBody(out NewWizardLeftPanelBody objNewWizardLeftPanelBody)
        {
            int nRetVal = (int)ClientErrors.UserDefineError;
            objNewWizardLeftPanelBody = null;
            if (mobjIController != null)
            {                
                objNewWizardLeftPanelBody = new NewWizardLeftPanelBody();               
                objNewWizardLeftPanelBody.productDetails = true;
                nRetVal = (int)ClientErrors.Success;
            }
            return nRetVal;
        }

        public int getLeftPanelFooter(int selectedIndex, int tabIndexCount, out NewWizardLeftPanelFooter objNewWizardLeftPanelFooter)
        {
            int nRetVal = (int)ClientErrors.UserDefineError;
            objNewWizardLeftPanelFooter = null;
            if (mobjIController != null)
            {
                // useWizardConfig is true only on the last tab, for example selectedIndex 4 with
                // tabIndexCount 5, matching the rule the right footer uses for Finish.
                if (selectedIndex == tabIndexCount - 1)
                {
                    //Enabled-Tick useWizard Checkbox,Need to Set/Reset LeftPanel Footer
                    objNewWizardLeftPanelFooter = new NewWizardLeftPanelFooter();
                    objNewWizardLeftPanelFooter.useWizardConfig = true;
                    nRetVal = (int)ClientErrors.Success;
                }
                else
                {
                    //Disabled-UnTick useWizard Checkbox,Need to Set/Reset LeftPanel Footer
                    objNewWizardLeftPanelFooter = new NewWizardLeftPanelFooter();
                    objNewWizardLeftPanelFooter.useWizardConfig = false;
                    nRetVal = (int)ClientErrors.Success;
                }
            }           
            return nRetVal;
        }

        public int ProductDetailWizardInfo(string name0, out ProductDetailWizardInfo objProductDetailWizardInfo)
        {
            int result = (int)ClientErrors.UserDefineError;
            objProductDetailWizardInfo = null;

            
            // An exact, case-sensitive match: only these two names use the common manager. Any
            // other name, including null, needs the dynamic manager that SetControllerModel
            // stored.
            if (name0 == "ERC11x" || name0 ==  "EET")
            {
                result = mCommonUIMgr.ProductDetailWizardInfo(out objProductDetailWizardInfo);
            }
            else
            {
                if (mDynamicUIConfigMgr != null)
                {
                    result = mDynamicUIConfigMgr.ProductDetailWizardInfo(out objProductDetailWizardInfo);
                }
            }
            
            return result;
        }

        public int ApplicationDetailsInfo(string application, ProjectInfo mobjProjectInfo, out ApplicationDescriptionInfo objApplicationDescriptionImage)
        {
            int result = (int)ClientErrors.UserDefineError;
            objApplicationDescriptionImage = null;

            // Routing here is inverted: every product except these two goes to the common manager.
            // The first comparison upper-cases Name0, so "etc1hx" also matches; the second is
            // exact. mobjProjectInfo and its Name0 must be non-null because both are dereferenced.
            if (mobjProjectInfo.Name0.ToUpper() !=  "ETC1HX" && mobjProjectInfo.Name0 != "ERC21x")
            {
                
                result = mCommonUIMgr.ApplicationDetailsInfo(application, mobjProjectInfo, out objApplicationDescriptionImage);
                
            }
            else
            {
                if (mDynamicUIConfigMgr != null)
                {
                    // The dynamic manager receives only the application name, not the project
                    // info.
                    result = mDynamicUIConfigMgr.ApplicationDetailsInfo(application, out objApplicationDescriptionImage);
                }
            }

            return result;
        }

        public int CodeNumberDetailsInfo(string codeNumber, ProjectInfo mobjProjectInfo, out CodeNumberDescriptionInfo objCodeNumberDescriptionInfo)
        {
            // Code-number details always come from the common manager, whatever the product.
            int result = mCommonUIMgr.CodeNumberDetailsInfo(codeNumber, mobjProjectInfo, out objCodeNumberDescriptionInfo);
            return result;
        }

        //Will be called By wizard on controller change event
        public int SetControllerModel(ref ProjectInfo objProjectInfo)
        {
            int nRetVal = (int)ClientErrors.UserDefineError;
            Object objDynamicMgr = null;
            if (mobjIController != null)
            {
                // A new DynamicConfigMgr is created on every call and asked for the manager that
                // matches Name0.
                DynamicConfigMgr objDynamicConfig = new DynamicConfigMgr();
                objDynamicConfig.GetDynamicUIConfigMgr(objProjectInfo.Name0, out objDynamicMgr);

                // The name is stored before the lookup result is checked, so the panel getters
                // route on the new product even when no manager is found.
                mName0 = objProjectInfo.Name0;

                // When no object comes back, neither manager is set up and mDynamicUIConfigMgr
                // keeps what the previous product left there, yet the call still reports success.
                if (objDynamicMgr != null)
                {
                    // The as-cast leaves mDynamicUIConfigMgr null if the returned object does not
                    // implement IDynamicUIConfigMgr.
                    mDynamicUIConfigMgr = objDynamicMgr as IDynamicUIConfigMgr;
                    // The common manager is initialised for every product that has a dynamic
                    // manager, not only for the two common names.
                    mCommonUIMgr.Init(mobjIController, mobjIControllerModel);
       
                    if (objProjectInfo.Name0 == "ERC11x" || objProjectInfo.Name0 == "EET")
                    {
                        // objProjectInfo is passed by ref, so the chosen manager can replace the
                        // caller's project object.
                        mCommonUIMgr.SetControllerModel(ref objProjectInfo);
                    }
                    else
                    {
                        if (mDynamicUIConfigMgr != null && mDynamicUIConfigMgr.Init(mobjIController, mobjIControllerModel) == (int)ClientErrors.Success)
                        {
                            mDynamicUIConfigMgr.SetControllerModel(ref objProjectInfo);
                        }
                    }
                }
                
                // Success depends only on Init having run. The results of the managers' own
                // SetControllerModel calls are discarded.
                nRetVal = (int)ClientErrors.Success;
            }


            return nRetVal;
        }

        public int IsProjectExists(string ProjectName)
        {
            int nRetVal = (int)ClientErrors.UserDefineError;
            if (!string.IsNullOrEmpty(ProjectName))
            {
                // A null or empty name returns UserDefineError without a lookup. Otherwise the
                // common manager receives the name together with the current product name mName0.
                nRetVal = mCommonUIMgr.IsNewProjectExists(ProjectName, mName0);
            }
            return nRetVal;
        }

        public int SetControllerSpecificInfo(ProjectInfo objProjectInfo)
        {
            int nRetVal = (int)ClientErrors.UserDefineError;
            // A null project returns UserDefineError. Otherwise routing follows the same two-name
            // rule as GetControllerModel.
            if (objProjectInfo != null)
            {
                if (objProjectInfo.Name0 == "ERC11x" || objProjectInfo.Name0 == "EET")
                {
                    nRetVal = mCommonUIMgr.SetControllerSpecificInfo(objProjectInfo);
                }
                else
                {
                    if (mDynamicUIConfigMgr != null)
                    {
                       nRetVal = mDynamicUIConfigMgr.SetControllerSpecificInfo(objProjectInfo);
                    }
                }
            }      

            return nRetVal;
        }

        public int GetControllerModel(string Name0,out ProjectInfo objProjectInfo)
        {
            int nRetVal = (int)ClientErrors.UserDefineError;
            objProjectInfo = null;

            // Name0 is passed in rather than read from mName0. The dynamic branch still uses
            // whichever manager SetControllerModel stored last.
            if (Name0  == "ERC11x" || Name0 == "EET")
            {
                nRetVal = mCommonUIMgr.GetControllerModel(out objProjectInfo);
            }
            else
            {
                if (mDynamicUIConfigMgr != null)
                {
                    nRetVal = mDynamicUIConfigMgr.GetControllerModel(out objProjectInfo);
                }
            }

            return nRetVal;
        }

        public int AddInfo(string Name0,string powerSupply, string spindle, string partNumber, out Dictionary<string, string> objProductInfo)
        {
            // Same two-name routing. When neither branch applies, the dictionary comes back null
            // together with UserDefineError.
            if (Name0 == "ERC11x" || Name0 == "EET")
            {
                return mCommonUIMgr.AddInfo(powerSupply, spindle, partNumber, out objProductInfo);
            }
            else if (mDynamicUIConfigMgr != null)
            {
                return mDynamicUIConfigMgr.AddInfo(powerSupply, spindle, partNumber, out objProductInfo);
            }

            objProductInfo = null;
            return (int)ClientErrors.UserDefineError;
        }
    }
}
