using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Dorrevia.Framework;
using Dorrevia.Utility;
using Label = System.Windows.Controls.Label;
using ComboBox = System.Windows.Controls.ComboBox;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Starts a new settings file. The first tab lists the products by family; the second asks for
    /// the file name and the product's code number, versions and application as the family's wizard
    /// manager (NewWizardUIInfoMgr) lays them out. Finish creates the file, runs the family's setup
    /// wizard where it has one and shows the file in the parameter view.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class NewProject : Window
    {
        /// <summary>
        /// The families that have a setup wizard for a new file.
        /// </summary>
        private static readonly string[] mWizardFamilies = { "EKE1x", "EKE-100", "EKE-110" };

        private readonly IController mController;
        private readonly HomePage mHomePage;
        private readonly CommonUIInfo mCommonInfo;
        private readonly NewWizardUIInfoMgr mNewWizardUIInfoMgr = new NewWizardUIInfoMgr();
        /// <summary>
        /// Name0 (family) and Name1 (product) of the chosen product.
        /// </summary>
        private ProjectInfo mProjectInfo = null;

        public NewProject(IController controller, HomePage homeUI)
        {
            InitializeComponent();
            mController = controller;
            mHomePage = homeUI;
            mCommonInfo = new CommonUIInfoMgr().Init(controller);
            mCommonInfo.objIResource.SetCultureInfo(mCommonInfo.objICulture.GetCultureKey(controller));
            mNewWizardUIInfoMgr.Init(controller, mCommonInfo.objIControlelrModel);
            lblProjectName.Content = getText("ProjectName_text");
            lblDescription.Content = getText("Description");
            DataContext = new ProductsViewModel(controller);
            showTab();
        }

        private void lstProducts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ProductsViewModel.Products product = lstProducts.SelectedItem as ProductsViewModel.Products;
            if (product == null)
            {
                return;
            }
            mProjectInfo = new ProjectInfo { Name0 = product.Group, Name1 = product.ProductName };
            mNewWizardUIInfoMgr.SetControllerModel(ref mProjectInfo);
            ProductDetailWizardInfo details;
            btnRightArrow.IsEnabled = mNewWizardUIInfoMgr.ProductDetailWizardInfo(mProjectInfo.Name0, out details) == 1;
            if (details != null)
            {
                showProductDetails(details);
            }
            NewWizardUIInfo info;
            if (mNewWizardUIInfoMgr.getRightPanelInfo(tabNewProject.SelectedIndex, tabNewProject.Items.Count, out info) == 1)
            {
                txtHeader.Text = info.objNewWizardRightPanelHeader.RightPanelHeader;
                txtProductDescription.Text = info.objNewWizardRightPanelBody.txtproductDescription;
            }
        }

        /// <summary>
        /// Hidden lists still select their first entry: the family's manager reads them all. The
        /// code number comes last, so the versions it looks up replace the product's full lists.
        /// </summary>
        private void showProductDetails(ProductDetailWizardInfo details)
        {
            txtWizardHeading.Text = getText(details.txtWizardHeading);
            showChoice(lblSWVersion, details.lblSWVersionContent, details.lblSWVersionVisibility, cmbSWVersion, details.cmbSWVersionVisibility, details.cmbSWversionString);
            showChoice(lblPVVersion, details.lblPVVersionContent, details.lblPVVersionVisibility, cmbPVVersion, details.cmbPVVersionVisibility, details.cmbPVversionString);
            showChoice(lblApplication, details.lblApplicationTypeContent, details.lblApplicationTypeVisibility, cmbApplication, details.cmbApplicationVisibility, details.cmbApplicationString);
            showChoice(lblCodeNumber, details.lblCodeNumberContent, details.lblCodeNumberVisibility, cmbCodeNumber, details.cmbCodeNumberVisibility, details.cmbCodeNumberString);
            lblPowerSupply.Visibility = toVisibility(details.lblPowerSupplyVisibility);
            cmbPowerSupply.Visibility = toVisibility(details.cmbPowerSupplyVisibility);
            lblSpindle.Visibility = toVisibility(details.lblSpindleVisibility);
            cmbSpindle.Visibility = toVisibility(details.CmbSpindleVisibility);
            lblPartnumber.Visibility = toVisibility(details.lblPartnumberVisibility);
            txtPartnumber.Visibility = toVisibility(details.txtPartnumberVisibility);
            chkUseWizard.Visibility = toVisibility(details.stackWizardVisibility && mWizardFamilies.Contains(mProjectInfo.Name0));
            chkUseWizard.IsChecked = details.chkUseWizard;
        }

        private void showChoice(Label label, string contentKey, bool isLabelVisible, ComboBox comboBox, bool isComboBoxVisible, IEnumerable<string> items)
        {
            label.Content = getText(contentKey);
            label.Visibility = toVisibility(isLabelVisible);
            comboBox.Visibility = toVisibility(isComboBoxVisible);
            comboBox.ItemsSource = items;
            comboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// The versions of the chosen code number; a list the family does not give stays as it is.
        /// </summary>
        private void cmbCodeNumber_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CodeNumberDescriptionInfo codeNumberInfo;
            if (cmbCodeNumber.SelectedItem == null ||
                mNewWizardUIInfoMgr.CodeNumberDetailsInfo(cmbCodeNumber.SelectedItem.ToString(), mProjectInfo, out codeNumberInfo) != 1)
            {
                return;
            }
            if (codeNumberInfo.PVVersion != null)
            {
                cmbPVVersion.ItemsSource = codeNumberInfo.PVVersion;
                cmbPVVersion.SelectedIndex = 0;
            }
            if (codeNumberInfo.SWVersion != null)
            {
                cmbSWVersion.ItemsSource = codeNumberInfo.SWVersion;
                cmbSWVersion.SelectedIndex = 0;
            }
        }

        private void cmbApplication_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ApplicationDescriptionInfo applicationInfo;
            if (cmbApplication.SelectedItem != null &&
                mNewWizardUIInfoMgr.ApplicationDetailsInfo(cmbApplication.SelectedItem.ToString(), mProjectInfo, out applicationInfo) == 1)
            {
                txtProductDescription.Text = applicationInfo.txtproductDescription;
            }
        }

        private void btnRightArrow_Click(object sender, RoutedEventArgs e)
        {
            tabNewProject.SelectedIndex++;
            showTab();
        }

        private void btnLeftArrow_Click(object sender, RoutedEventArgs e)
        {
            tabNewProject.SelectedIndex--;
            showTab();
        }

        /// <summary>
        /// The arrows, Finish and Cancel as the manager gives them for the shown tab; the wizard
        /// choice can be made on the last tab only.
        /// </summary>
        private void showTab()
        {
            NewWizardRightPanelFooter footer;
            mNewWizardUIInfoMgr.getRightPanelFooter(tabNewProject.SelectedIndex, tabNewProject.Items.Count, out footer);
            btnLeftArrow.Visibility = toVisibility(footer.btnLeftArrow);
            btnRightArrow.Visibility = toVisibility(footer.btnRightArrow);
            btnFinish.Visibility = toVisibility(footer.btnFinish);
            btnCancel.Visibility = toVisibility(footer.btnCancel);
            NewWizardUIInfo info;
            if (mNewWizardUIInfoMgr.getLeftPanelInfo(tabNewProject.SelectedIndex, tabNewProject.Items.Count, out info) == 1)
            {
                chkUseWizard.IsEnabled = info.objNewWizardLeftPanelFooter.useWizardConfig;
            }
        }

        /// <summary>
        /// The family's manager turns the choices (Name2 application, Name3 code number, Name4
        /// software version, Name5 product version) into the product's names and its
        /// product-specific info; the file is made in the default folder under the typed name.
        /// </summary>
        private void btnFinish_Click(object sender, RoutedEventArgs e)
        {
            string projectName = txtProjectName.Text.Trim();
            ProjectNameValidation validation = new ProjectNameValidation();
            if (!validation.ValidProjectName(projectName) || !validation.ValidateAKCCFileName(projectName, mProjectInfo.Name0))
            {
                showMessage(projectName == string.Empty ? "FilepathShoulnotbeEmpty" : "Msg_CharacterNotSupport", MessageBoxButtons.OK);
                return;
            }
            if (mNewWizardUIInfoMgr.IsProjectExists(projectName) == 1 &&
                showMessage("FileAlreadyExist_Overwright", MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }
            ProjectInfo selection = new ProjectInfo
            {
                Name0 = mProjectInfo.Name0,
                Name1 = mProjectInfo.Name1,
                Name2 = cmbApplication.Text,
                Name3 = cmbCodeNumber.Text,
                Name4 = cmbSWVersion.Text,
                Name5 = cmbPVVersion.Text
            };
            ProjectInfo model;
            Dictionary<string, string> productSpecificInfo;
            mNewWizardUIInfoMgr.SetControllerSpecificInfo(selection);
            mNewWizardUIInfoMgr.GetControllerModel(selection.Name0, out model);
            mNewWizardUIInfoMgr.AddInfo(selection.Name0, cmbPowerSupply.Text, cmbSpindle.Text, txtPartnumber.Text, out productSpecificInfo);

            Dictionary<string, IParameter> parameterCollection = new Dictionary<string, IParameter>();
            string configFilePath;
            mHomePage.showCursorProgress();
            int result = mController.CreateNewConfiguration(model.Name0, model.Name1, model.Name2, model.Name3, model.Name4, model.Name5, projectName,
                ref parameterCollection, out configFilePath, txtDescription.Text, productSpecificInfo);
            mHomePage.stopCursorProgress();
            if (result != 1)
            {
                MessageBoxDisplay.Show(mController.GetErrorDescription(result), "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            bool useWizard = chkUseWizard.IsVisible && chkUseWizard.IsChecked == true;
            Close();
            if (useWizard)
            {
                openWizard(model, ref parameterCollection, configFilePath);
            }
            new ucParametersDisplay().Init(mHomePage, mController, model.Name0, model.Name1, model.Name2, model.Name3, model.Name4, model.Name5,
                parameterCollection, configFilePath, FunctionMode.OFFLINE);
        }

        /// <summary>
        /// The setup wizard writes its answers into the new file and the shared collection. Its
        /// product panel shows the model, code number and version; the wizard reads the model
        /// (Name1) back from that panel on its first screen.
        /// </summary>
        private void openWizard(ProjectInfo model, ref Dictionary<string, IParameter> parameterCollection, string configFilePath)
        {
            Window wizard;
            if (model.Name0 == "EKE1x")
            {
                NewWizard_LatestFW eke1xWizard = new NewWizard_LatestFW(mController, mHomePage, ref parameterCollection, configFilePath, model.Name1, model.Name0);
                eke1xWizard.txtProductNumber.Text = model.Name1;
                eke1xWizard.txtCodeNumber.Text = model.Name3;
                eke1xWizard.txtVersionNumber.Text = model.Name2;
                eke1xWizard.stackProductInfo.Visibility = Visibility.Visible;
                wizard = eke1xWizard;
            }
            else
            {
                EKE100_NewWizard_LatestFW eke100Wizard = new EKE100_NewWizard_LatestFW(mController, mHomePage, ref parameterCollection, configFilePath, model.Name1, model.Name0);
                eke100Wizard.txtProductNumber.Text = model.Name1;
                eke100Wizard.txtCodeNumber.Text = model.Name3;
                eke100Wizard.txtVersionNumber.Text = model.Name2;
                eke100Wizard.stackProductInfo.Visibility = Visibility.Visible;
                wizard = eke100Wizard;
            }
            wizard.Owner = mHomePage;
            wizard.ShowDialog();
        }

        private System.Windows.Forms.DialogResult showMessage(string key, MessageBoxButtons buttons)
        {
            return MessageBoxDisplay.Show(getText(key), "KoolProg", buttons, buttons == MessageBoxButtons.OK ? MessageBoxIcon.Error : MessageBoxIcon.Question);
        }

        /// <summary>
        /// The text of a resource key, or the key itself where the resources have none.
        /// </summary>
        private string getText(string key)
        {
            string text = mCommonInfo.objIResource.GetResourceString(key);
            return string.IsNullOrEmpty(text) ? key : text;
        }

        private static Visibility toVisibility(bool isVisible)
        {
            return isVisible ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
