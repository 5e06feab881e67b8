/*
 * Plain data holders that carry wizard UI state between the managers and the panels. They have
 * public fields with simple defaults (false, null or empty) and no behaviour of their own.
 * NewWizardUIInfo groups the six panel parts that NewWizardUIInfoMgr fills; the product-detail,
 * application and code-number types are filled by the common or dynamic managers. Because every
 * flag defaults to false, a producer only needs to set what should be shown or enabled.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

namespace Dorrevia.T4CClient
{
    //Framework Developer shouldn't change this file
    [ExcludeFromCodeCoverage]
    public class CommonUIInfo
    {
        /// <summary>
        /// Filled together by CommonUIInfoMgr.Init; all four stay null until a non-null controller
        /// is passed there.
        /// </summary>
        public Dorrevia.Framework.IResource objIResource = null;
        public Dorrevia.Framework.ICultureInfo objICulture = null;
        public Dorrevia.Framework.IControllerModel objIControlelrModel = null;
        public Dorrevia.Framework.ProjectInfo objProjectInfo = null;
    }

     //Framework Developer shouldn't change this file
    [ExcludeFromCodeCoverage]
    public class NewWizardUIInfo
    {
        /// <summary>
        /// These start null, are replaced with empty objects by NewWizardUIInfoMgr.Init, and are
        /// then refilled by getRightPanelInfo. A failing step can leave one of them null again.
        /// </summary>
        public NewWizardRightPanelHeader objNewWizardRightPanelHeader = null;
        public NewWizardRightPanelBody objNewWizardRightPanelBody = null;
        public NewWizardRightPanelFooter objNewWizardRightPanelFooter = null;

        /// <summary>
        /// Init never sets the left-panel parts, so they stay null until getLeftPanelInfo runs.
        /// </summary>
        public NewWizardLeftPanelHeader objNewWizardLeftPanelHeader = null;
        public NewWizardLeftPanelBody objNewWizardLeftPanelBody = null;
        public NewWizardLeftPanelFooter objNewWizardLeftPanelFooter = null;

    }

    [ExcludeFromCodeCoverage]
    public class NewWizardRightPanelHeader
    {
        public string RightPanelHeader = null;        
    }

    [ExcludeFromCodeCoverage]
    public class NewWizardRightPanelBody
    {
        /// <summary>
        /// getRightPanelBody sets only the template A visibility, the description and product
        /// image, and the template B wire diagram. The other fields keep these defaults.
        /// </summary>
        public bool productInfoPanelTemplateB_Visibility = false;
        //Template A
        public bool productInfoPanelTemplateA_Visibility = false;
        public Image imgWireDiagramTemplateA = null;
        public Image imgProductImageTemplateA = null;
        public string txtDescriptionTitleTemplateA = string.Empty;
        public string txtproductDescription = string.Empty;

        //Template B
        public Image imgWireDiagramTemplateB = null;
    }

    [ExcludeFromCodeCoverage]
    public class NewWizardRightPanelFooter
    {
        /// <summary>
        /// All false by default, so a footer built for a tab other than the last enables only the
        /// right arrow.
        /// </summary>
        public bool btnLeftArrow = false;
        public bool btnRightArrow = false;
        public bool btnFinish = false;
        public bool btnCancel = false;
    }

    [ExcludeFromCodeCoverage]
    public class NewWizardLeftPanelHeader
    {
        public bool leftPanelHeader = false;        
    }

    [ExcludeFromCodeCoverage]
    public class NewWizardLeftPanelBody
    {
        public bool productDetails = false;       
    }

   [ExcludeFromCodeCoverage]
    public class NewWizardLeftPanelFooter
    {
        /// <summary>
        /// True only when the left footer is built on the last tab.
        /// </summary>
        public bool useWizardConfig = false;
    }

    [ExcludeFromCodeCoverage]
    public class ProductDetailWizardInfo
    {
        /// <summary>
        /// Each wizard field has a label text, label and combo visibility flags, and a list of
        /// choices. The lists start empty rather than null, so reading them needs no null check
        /// unless a producer replaces them.
        /// </summary>
        public string lblCodeNumberContent = string.Empty;
        public bool lblCodeNumberVisibility = false;
        public bool cmbCodeNumberVisibility = false;
        public List<string> cmbCodeNumberString = new List<string>();

        public string lblPVVersionContent = string.Empty;
        public bool lblPVVersionVisibility = false;
        public bool cmbPVVersionVisibility = false;
        public List<string> cmbPVversionString = new List<string>();

        public string lblSWVersionContent = string.Empty;
        public bool lblSWVersionVisibility = false;
        public bool cmbSWVersionVisibility = false;
        public List<string> cmbSWversionString = new List<string>();

        public string lblApplicationTypeContent = string.Empty;
        public bool lblApplicationTypeVisibility = false;
        public bool cmbApplicationVisibility = false;
        public List<string> cmbApplicationString = new List<string>();

        public bool lblPowerSupplyVisibility = false;
        public bool cmbPowerSupplyVisibility = false;
        public bool lblSpindleVisibility = false;
        public bool CmbSpindleVisibility = false;
        public bool lblPartnumberVisibility = false;
        public bool txtPartnumberVisibility = false;

        public bool stackWizardVisibility = false;
        public bool chkUseWizard = false;
        public bool chkWizardDefaultValue = false;
        public string txtWizardHeading = string.Empty;
    }

    [ExcludeFromCodeCoverage]
    public class ApplicationDescriptionInfo
    {
        //product details

        public bool productInfoPanelTemplateB_Visibility = false;
        public bool productInfoPanelTemplateA_Visibility = false;
        public Image imgWireDiagramTemplateA = null;
        public Image imgProductImageTemplateA = null;

        /// <summary>
        /// Unlike NewWizardRightPanelBody, each wire diagram here also has its own visibility flag.
        /// </summary>
        public bool imgWireDiagramTemplateA_Visibility = false;
        public bool imgWireDiagramTemplateB_visibility = false;
        public string txtDescriptionTitleTemplateA = string.Empty;
        public string txtproductDescription = string.Empty;

        
        public Image imgWireDiagramTemplateB = null;
    }

    [ExcludeFromCodeCoverage]
    public class CodeNumberDescriptionInfo
    {
        /// <summary>
        /// Both arrays stay null unless a producer assigns them, so readers must allow for null.
        /// </summary>
        public string[] PVVersion = null;
        public string[] SWVersion = null;
    }
}
