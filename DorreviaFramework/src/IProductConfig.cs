using System;
using System.Collections.ObjectModel;

namespace Dorrevia.Framework
{

    /// <summary>
    /// Interface for Product Configuration
    /// </summary>
    public interface IProductConfig
    {
        /// <summary>
        /// This function shall initialize the Product Configuration
        /// </summary>
        /// <returns>
        /// Returns 0 on success or return non-zero value
        /// </returns>
        int Init();

        /// <summary>
        /// This function shall uninitialize the Product Configuration
        /// </summary>
        void UnInit();

        /// <summary>
        /// This function shall return the Value of Name2 from Product Config
        /// based on Name0 and Name1
        /// </summary>
        /// <param name="Name0">Product Name</param>
        /// <param name="Name1">This defines the different controllers under a product</param>
        /// <param name="Name3">CodeNumber</param>
        /// <returns>Returns the matching controller version</returns>
        string GetName2FromProductConfigFor(string Name0, string Name1, string Name3);

        /// <summary>
        /// Gets the product info.
        /// </summary>
        /// <param name="Name0">Product raw file name</param>
        /// <param name="Name1">Controller name</param>
        /// <param name="Name2">Controller Variant</param>
        /// <param name="Name3">Controller Code Number</param>
        /// <param name="Name4">Controller Firmware Version</param>
        /// <param name="Name5">Controller PV Version</param>
        /// <param name="ConfigFilePath">Config file path.</param>
        /// <returns></returns>
        int GetProductInfo(ref string Name0, ref string Name1, ref string Name2, ref string Name3, ref string Name4, ref string Name5, string ConfigFilePath);

        /// <summary>
        /// Gets the product config info.
        /// </summary>
        /// <param name="Name0">Product Name</param>
        /// <param name="TagName">Tag Name</param>
        /// <param name="AttributeName">Attribute Name</param>
        /// <param name="Value">Attribute Value</param>
        /// <param name="Attributevalue">The attributevalue.</param>
        /// <returns></returns>
        int GetProductConfigInfo(string Name0, string TagName, string AttributeName, string Value, out string Attributevalue);

        /// <summary>
        /// Gets the product config info.
        /// </summary>
        /// <param name="Name0">Product Name</param>
        /// <param name="TagName">Tag Name</param>
        /// <param name="AttributeName">Attribute Name</param>
        /// <param name="Name2">Name2</param>
        /// <param name="Value">Attribute Value</param>
        /// <param name="Attributevalue">The attributevalue.</param>
        /// <returns></returns>
        int GetProductConfigInfo(string Name0, string TagName, string AttributeName, string Name2, string Value, out string Attributevalue);

        /// <summary>
        /// Gets the product config info.
        /// </summary>
        /// <param name="Name0">Product raw file name</param>
        /// <param name="TagName">Name of the tag.</param>
        /// <param name="AttributeName">Name of the attribute.</param>
        /// <param name="Name2">Controller Variant</param>
        /// <param name="FWVersion">Controller Firmware Version</param>
        /// <param name="Value">The value.</param>
        /// <param name="Attributevalue">The attributevalue.</param>
        /// <returns></returns>
        int GetProductConfigInfo(string Name0, string TagName, string AttributeName, string Name2, string FWVersion, string Value, out string Attributevalue);
        
        /// <summary>
        /// Gets the types of the product.
        /// </summary>
        /// <param name="ProductType">Type of the product.</param>
        /// <param name="ModelTypes">The model types.</param>
        /// <returns></returns>
        int GetProductTypes(string ProductType, out string[] ModelTypes);

        /// <summary>
        /// This function returns a set of values for the given Name
        /// </summary>
        /// <param name="Name0">Product Name</param>
        /// <param name="TagName">This is same as Name1</param>
        /// <param name="AttributeName">Name</param>
        /// <param name="NameValues">out sring of values</param>
        /// <returns>Returns 0 on success or returns non-zero value</returns>
        int GetProductConfigInfos(string Name0, string TagName, string AttributeName, out string[] Attributevalue);

        /// <summary>
        /// Gets the products.
        /// </summary>
        /// <param name="Products">The products.</param>
        /// <returns></returns>
        int GetProducts(out string[] Products);

        /// <summary>
        /// Gets the create new products.
        /// </summary>
        /// <param name="Products">The products.</param>
        /// <returns></returns>
        int GetCreateNewProducts(out string[] Products);

        /// <summary>
        /// Gets true if the paramater is a valid Name0 in the Product Config.
        /// </summary>
        /// <param name="Name0"></param>
        /// <returns></returns>
        int IsValidName0(string Name0);

        /// <summary>
        /// Gets true if the paramater is a valid Name1 in the Product Config.
        /// </summary>
        /// <param name="Name1"></param>
        /// <returns></returns>
        int IsValidName1(string Name1);

        /// <summary>
        /// Gets true if the paramater is a valid Name2 in the Product Config.
        /// </summary>
        /// <param name="Name2"></param>
        /// <returns></returns>
        int IsValidName2(string Name2);

        /// <summary>
        /// This function returns a set of values for the given Name
        /// </summary>
        /// <param name="Name0">Product Name</param>
        /// <param name="Name1">Controller Name</param>
        /// <param name="Name">Name</param>
        /// <param name="isDefault">if default is already selected</param>
        /// <param name="NameValues">out string of values</param>
        /// <returns>Returns 0 on success or returns non-zero value</returns>
        int GetProductsNamesList(string Name0, string Name1, string Name, bool IsDefault, out string[] NameValue);

        /// <summary>
        /// Applies the license and generate application col.
        /// </summary>
        /// <param name="LICENSEMGR">The LICENSEMGR.</param>
        /// <returns></returns>
        int ApplyLicense(ILicenseMgr LICENSEMGR);

        /// <summary>
        /// This function shall return the database version
        /// </summary>
        /// <param name="mName1">controller</param>
        /// <returns></returns>
        string getDBVersion(string mName1);

        /// <summary>
        /// Gets the PV number.
        /// </summary>
        /// <param name="Name1">Controller Name</param>
        /// <param name="Name2">Controller Version</param>
        /// <param name="AttributeValue">PV Number</param>
        /// <returns>Returns 0 on success or non-zero value</returns>
        int GetPVNumber(string Name1, string Name2, out string AttributeValue);

        /// <summary>
        /// Gets name2 of ERC_V2
        /// </summary>
        /// <param name="Name4">Firmware string from the engine</param>
        /// <returns>returns name2 for ERC_V2</returns>
        int GetERCV2Name4(ref string Name4);

        /// <summary>
        /// Sets name2 of ERC_V2
        /// </summary>
        /// <param name="Name4">Persistence availability</param>
        /// <returns>
        /// returns name2 for ERC_V2
        /// </returns>
        int SetERCV2Name4(string Name4);

        /// <summary>
        /// Sets the name345.
        /// </summary>
        /// <param name="Name0">Product raw file name</param>
        /// <param name="Name1">Controller name</param>
        /// <param name="Name3">Controller Code Number.</param>
        /// <param name="Name4">Controller Firmware Version</param>
        /// <param name="Name5">Controller PV Version</param>
        /// <returns></returns>
        int SetName345(string Name0, string Name1, string Name3, string Name4, string Name5);

        /// <summary>
        /// Gets the PV version.
        /// </summary>
        /// <param name="Name0">Product raw file name</param>
        /// <param name="Name1">Controller name</param>
        /// <param name="CodeNumber">Controller Code Number</param>
        /// <param name="SW">Controller Versiom</param>
        /// <param name="Name5">Controller PV Version</param>
        /// <returns></returns>
        int GetPVVersion(string Name0, string Name1, string CodeNumber, string SW, out string[] Name5);

        /// <summary>
        /// Gets the version list.
        /// </summary>
        /// <param name="Name0">Product raw file name</param>
        /// <param name="Name1">Controller name</param>
        /// <param name="CodeNumber">Controller Code Number</param>
        /// <param name="Name5">Controller PV Version</param>
        /// <returns></returns>
        int GetPVVersionList(string Name0, string Name1, string CodeNumber, out string[] Name5);

        /// <summary>
        /// Gets the ERC name2 and name4.
        /// </summary>
        /// <param name="Name0">Product raw file name</param>
        /// <param name="Name1">Controller name</param>
        /// <param name="Name3">Controller Code Number</param>
        /// <param name="Name5">Controller Firmware Version</param>
        /// <param name="Name2">Name2 value</param>
        /// <param name="Name4">Name4 value</param>
        /// <returns></returns>
        int GetERCName2andName4(string Name0, string Name1, string Name3, string Name5, out string Name2, out string Name4);

        /// <summary>
        /// Gets the product database.
        /// </summary>
        /// <param name="Name0">Product raw file name</param>
        /// <param name="Name1">Controller name</param>
        /// <param name="Name2">Controller Variant</param>
        /// <param name="Name3">Controller Code Number</param>
        /// <param name="Name4">Controller Firmware Version</param>
        /// <param name="Name5">Controller PV Version</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="attributeValue">The attributeValue.</param>
        /// <returns></returns>
        int GetProductDatabase(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5, string attributeName, out string attributeValue);

        /// <summary>
        /// Gets the name5.
        /// </summary>
        /// <param name="Name0">Product raw file name</param>
        /// <param name="Name1">Controller name</param>
        /// <param name="Name2">Controller Version</param>
        /// <param name="Name3">Controller Code Number</param>
        /// <param name="Name4">Controller Firmware Version</param>
        /// <param name="PVVersion"></param>
        /// <returns></returns>
        int GetName5FromProdcutConfig(string Name0, string Name1, string Name2, string Name3, string Name4, out string PVVersion);

        /// <summary>
        /// Determines whether [is supported controller] [the specified name0].
        /// </summary>
        /// <param name="Name0">Product raw file name</param>
        /// <param name="Name1">Controller name</param>
        /// <param name="Name2">Controller Variant</param>
        /// <param name="Name3">Controller Code Number</param>
        /// <param name="Name4">Controller Firmware Version</param>
        /// <returns></returns>
        bool CheckSupportedController(string Name0, string Name1, string Name2, string Name3, string Name4);

        /// <summary>
        /// Checks the DataBase existence by sw version.
        /// </summary>
        /// <param name="Name0">Product raw file name</param>
        /// <param name="Name1">Controller name</param>
        /// <param name="Name4">Controller Firmware Version</param>
        /// <param name="Name2">Controller Variant</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <returns></returns>
        bool ISDBExistsBySWVer(string Name0, string Name1, string Name4, string Name2, string attributeName);

        /// <summary>
        /// Gets the name2 by name013.
        /// </summary>
        /// <param name="Name0">Product raw file name</param>
        /// <param name="Name1">Controller name</param>
        /// <param name="Name3">Controller Code Number</param>
        /// <param name="Name2">Controller Variant</param>
        /// <returns></returns>
        int GetName2ByName013(string Name0, string Name1, string Name3, out string[] Name2);

        /// <summary>
        /// Gets the reading all name3 of controllers.
        /// </summary>
        /// <param name="Name0">Product raw file name</param>
        /// <param name="CodeNumber">Controller Code Number</param>
        /// <returns></returns>
        String GetName3FromProductConfigFor(string Name0, string CodeNumber);

        /// <summary>
        /// Gets the name4 based on name0123.
        /// </summary>
        /// <param name="Name0">Product raw file name</param>
        /// <param name="Name1">Controller name</param>
        /// <param name="Name2">Controller Variant</param>
        /// <param name="Name3">Controller Code Number</param>
        /// <returns></returns>
        int GetName4ByName0123(string Name0, string Name1, string Name2, string Name3, out string[] Name4);

        /// <summary>
        /// Gets the name of the app type by.
        /// </summary>
        /// <param name="Name0">Product raw file name</param>
        /// <param name="Name1">Controller name</param>
        /// <param name="Name3">Controller Code Number</param>
        /// <param name="AppType">App Type Setting in P410</param>
        /// <returns></returns>
        int GetAppTypeByName13(string Name0, string Name1, string Name3, out string AppType);

        /// <summary>
        /// Gets the AK Cc SWVerion from MapFile.
        /// </summary>
        /// <param name="Name0">Product raw file name</param>
        /// <param name="Name1">Controller name</param>
        /// <param name="FilePath">MapFilePath</param>
        /// <returns></returns>
        int GetAKCCSWVerion(string Name0, string Name1, string FilePath, out string[] SWVersion, out string[] codes, out string[] productVersion);

        /// <summary>
        /// Gets the product config info.
        /// </summary>
        /// <param name="Name0">Product raw file name</param>
        /// <param name="TagName">Tag Name</param>
        /// <param name="AttributeName">Attribute Name</param>
        /// <param name="Name2">Name2 value</param>
        /// <param name="Name3">Code Number</param>
        /// <param name="Name4">Name4 value</param>
        /// <param name="Value">Attribute Value</param>
        /// <param name="Attributevalue">The attributevalue.</param>
        /// <returns></returns>
        int GetProductConfigInfo(string Name0, string TagName, string AttributeName, string Name2, string Name3, string Name4, string Value, out string Attributevalue);

        /// <summary>
        /// This function shall return the Value of Name1 from Product Config   
        /// based on Name0  
        /// </summary>
        /// <param name="Name0">Product name</param>
        /// <param name="Name2">Version number</param>
        /// <param name="Name3">CodeNumber</param>
        /// <param name="Name1">Found controller</param>
        /// <returns>Returns 0 on success. Non zero on failure.</returns>
        int GetName1ByName023(string Name0, string Name2, string Name3, out string Name1);

        /// <summary>
        /// Updates the name1 using application identifier
        /// </summary>
        /// <param name="Name0">Product raw file name</param>
        /// <param name="Name2">Name2 value</param>
        /// <param name="Name1">Name1 value</param>
        void UpdateName1usingAppID(string Name0, string Name2, ref string Name1);

        /// <summary>
        /// Gets the main switch on status.
        /// </summary>
        /// <param name="Name0">Product raw file name</param>
        /// <param name="Name1">Controller name</param>
        /// <param name="IsVisible">The is visible.</param>
        /// <param name="IsWrite">The is write.</param>
        /// <returns></returns>
        int GetMainSwitchONStatus(string Name0, string Name1, out bool IsVisible, out bool IsWrite);

        /// <summary>
        /// Writes the main switch ON status.
        /// </summary>
        /// <param name="Name0">Product raw file name</param>
        /// <param name="Name1">Controller name</param>
        /// <param name="IsVisible">The is visible.</param>
        /// <param name="IsWrite">The is write.</param>
        /// <returns></returns>
        int WriteMainSwitchONStatus(string Name0, string Name1, bool IsVisible, bool IsWrite);

        /// <summary>
        /// Gets the controller info.
        /// </summary>
        /// <param name="ControllerCollection">The controller collection.</param>
        /// <returns></returns>
        int GetControllerInfo(out ObservableCollection<Controllers> ControllerCollection);

        /// <summary>
        /// Creates the controller setting file.
        /// </summary>
        /// <param name="ControllerCollection">The controller collection.</param>
        /// <returns></returns>
        int CreateControllerSettingFile(ObservableCollection<Controllers> ControllerCollection);

        /// <summary>
        /// Updates the controller setting file.
        /// </summary>
        /// <param name="ControllerCollection">The controller collection.</param>
        /// <returns></returns>
        int UpdateControllerSettingFile(ObservableCollection<Controllers> ControllerCollection);

        /// <summary>
        /// Adding support of I&C controller inside ADAP-Kool suite 
        /// Getting the details of I&C Controller for MPK
        /// </summary>
        /// <param name="Name2">The name of controller variant</param>
        /// <param name="objResponse">object containing values retrieved from High Speed Read</param>
        /// <param name="result">Result holder</param>
        /// <param name="connectedDeviceInfo">for connected device details</param>
        void GetControllerDetailsForMPK(string Name2, ResponseInfo objResponse, ref int result, out ConnectedDeviceInfo connectedDeviceInfo);

        /// <summary>
        /// Adding support of I&C controller inside ADAP-Kool suite 
        /// get higher order variant number and Name0
        /// </summary>
        /// <param name="Name2">The name of controller variant</param>
        /// <param name="objResponse">object containing values retrieved from High Speed Read</param>
        /// <param name="productCode">Product code received for a connected controller</param>
        /// <param name="tempName0">temp value of Name0</param>
        void GetHigherOrderNumberAndName0ByVariant(ref string Name2, ResponseInfo objResponse, out string productCode, out string tempName0);
    }
}
