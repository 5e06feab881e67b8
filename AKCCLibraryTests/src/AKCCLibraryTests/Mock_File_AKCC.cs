namespace AKCCLibraryTests
{
    using Dorrevia.Framework;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    
    /// <summary>
    /// Class hold the data.
    /// </summary>
    internal class Mock_File_AKCC
    {
        /// <summary>
        /// Variable holds item values
        /// </summary>
        public int AKCC_MOCK_Result = 0;

        /// <summary>
        /// Variable holds AKCC_MOCK_Parameter_Value
        /// </summary>
        public int AKCC_MOCK_Parameter_Value = 0;

        /// <summary>
        /// Variable holds AKCC_MOCK_NullPath
        /// </summary>
        public string AKCC_MOCK_NullPath = null;

        /// <summary>
        /// Variable holds AKCC_MOCK_Null_String
        /// </summary>
        public string AKCC_MOCK_Null_String = null;

        /// <summary>
        /// Variable holds AKCC mock string
        /// </summary>
        public string AKCC_MOCK_Name0 = "AK-CC55";

        /// <summary>
        /// Variable holds AKCC_MOCK_Names1_SINGLE
        /// </summary>
        public string AKCC_MOCK_Name1_SINGLE = "AK-CC55 Single Coil";

        /// <summary>
        /// Variable holds AKCC_MOCK_Name1_MULT
        /// </summary>
        public string AKCC_MOCK_Name1_MULT = "AK-CC55 Compact";

        /// <summary>
        /// Variable holds AKCC_MOCK_Names0_EKE
        /// </summary>
        public string AKCC_MOCK_Name0_EKE = "EKE";

        /// <summary>
        /// AKCC_MOCK_CN_4081_NAME3
        /// </summary>
        public string AKCC_MOCK_CN_4081_NAME3 = "084B4057-AK-CC55 Single Coil UI";

        /// <summary>
        /// AKCC_MOCK_CN_408_NAME3
        /// </summary>
        public string AKCC_MOCK_CN_408_NAME3 = "084B4082-AK-CC55 Single Coil";

        /// <summary>
        /// AKCC_MOCK_SW_VERSION_160_NAME2
        /// </summary>
        public string AKCC_MOCK_SW_VERSION_160_NAME2 = "1.60";

        /// <summary>
        /// AKCC_MOCK_SW_VERSION_140_NAME2
        /// </summary>
        public string AKCC_MOCK_SW_VERSION_140_NAME2 = "1.40";

        /// <summary>
        /// Variable holds AKCC_MOCK_Des
        /// </summary>
        public string AKCC_MOCK_Des = null;

        /// <summary>
        /// Holds AKCC mock bool
        /// </summary>
        public bool AKCC_MOCK_BoolResult = false;

        /// <summary>
        /// Holds AKCC mock output Wrong
        /// </summary>
        public bool AKCC_MOCK_Wrong = false;

        /// <summary>
        /// NAME_SWVERSIONMISMATCH
        /// </summary>
        public int NAME_SWVERSIONMISMATCH = -804;

        /// <summary>
        /// COMPATIBLE_ERROR
        /// </summary>
        public int COMPATIBLE_ERROR = -800;

        /// <summary>
        /// CN_ERROR
        /// </summary>
        public int CN_ERROR = -803;

        /// <summary>
        /// Variable holds AKCC_MOCK_ProjectInfo
        /// </summary>
        public ConnectedDeviceInfo AKCC_MOCK_ProjectInfo = new ConnectedDeviceInfo();
        
        /// <summary>
        /// Variable holds AKCC_MOCK_ConnectedDeviceInfo
        /// </summary>
        public ConnectedDeviceInfo AKCC_MOCK_ConnectedDeviceInfo = new ConnectedDeviceInfo();

        /// <summary>
        /// Variable holds AKCC_MOCK_ProductInfo
        /// </summary>
        public Dictionary<string, string> AKCC_MOCK_ProductInfo = new Dictionary<string, string>()
        {
            { "Name0", "AK-CC55" },
            { "Name1", "AK-CC55 Single Coil" },
            { "Name2", "1.60" }
        };


        /// <summary>
        /// Variable holds AKCC_MOCK_HeaderInfo
        /// </summary>
        public AKCCLibrary.cdf_models.CdfModels.Header AKCC_MOCK_HeaderInfo = null;

        /// <summary>
        /// Variable holds AKCC_MOCK_HeaderInfo_Null
        /// </summary>
        public AKCCLibrary.cdf_models.CdfModels.Header AKCC_MOCK_HeaderInfo_Null = null;

        /// <summary>
        /// Variable holds AKCC_MOCK_Res
        /// </summary>
        public bool AKCC_MOCK_Res;

        /// <summary>
        /// AKCC_MOCK_Rule
        /// </summary>
        public string[] AKCC_MOCK_Rule;

        /// <summary>
        /// AKCC_MOCK_ParameterKeys
        /// </summary>
        public string[] AKCC_MOCK_ParameterKeys;

        /// <summary>
        /// AKCC_MOCK_Eval_Id_1056768
        /// </summary>
        public string[] AKCC_MOCK_Eval_Id_1056768;

        /// <summary>
        /// AKCC_MOCK_objIParameter
        /// </summary>
        public IParameter AKCC_MOCK_objIParameter;

        /// <summary>
        /// AKCC_MOCK_ConvertedValue
        /// </summary>
        public double AKCC_MOCK_ConvertedValue;

        /// <summary>
        /// AKCC_MOCK_ScaleValue
        /// </summary>
        public float AKCC_MOCK_ScaleValue;

        /// <summary>
        /// AKCC_MOCK_ImageList
        /// </summary>
        public object AKCC_MOCK_ImageList;

        /// <summary>
        /// AKCC_MOCK_Controller
        /// </summary>
        public IController AKCC_MOCK_Controller;

        /// <summary>
        /// Variable holds AKCC_MOCK_EmptyPath
        /// </summary>
        public string AKCC_MOCK_EmptyPath = "";

        /// <summary>
        /// Variable holds AKCC_MOCK_Empty_String
        /// </summary>
        public string AKCC_MOCK_Empty_String = "";

        /// <summary>
        /// Variable holds AKCC_MOCK_WrongFilePath
        /// </summary>
        public string AKCC_MOCK_WrongFilePath = "./Mock_Data_AKCC/abcde231";

        /// <summary>
        /// Variable holds AKCC_MOCK_WrongFilePath_Header
        /// </summary>
        public string AKCC_MOCK_WrongFilePath_Header = "MockData/ade";

        /// <summary>
        /// Variable holds AKCC_MOCK_WrongCbkFilePath
        /// </summary>
        public string AKCC_MOCK_WrongCbkFilePath = "./Mock_Data_AKCC/123abc";

        /// <summary>
        /// Variable holds AKCC_MOCK_EmptyCdfFile
        /// </summary>
        public string AKCC_MOCK_EmptyCdfFile = "./Mock_Data_AKCC/DEVICE1.CDF";

        /// <summary>
        /// Variable holds AKCC_MOCK_NotCdfFilePath
        /// </summary>
        public string AKCC_MOCK_NotCdfFilePath = "./Mock_Data_AKCC/OT1.PDF";

        /// <summary>
        /// Variable holds AKCC_MOCK_Multi_Coil_CdfFilePath
        /// </summary>
        public string AKCC_MOCK_Multi_Coil_CdfFilePath = "./Mock_Data_AKCC/AK-CC55 Multi Coil_1.72.cdf";

        /// <summary>
        /// Variable holds AKCC_MOCK_Single_Coil_CdfFilePath
        /// </summary>
        public string AKCC_MOCK_Single_Coil_CdfFilePath = "./Mock_Data_AKCC/AK-CC55 Single Coil_1.40.cdf";

        /// <summary>
        /// Variable holds AKCC_MOCK_Compact_CdfFilePath
        /// </summary>
        public string AKCC_MOCK_Compact_CdfFilePath = "./Mock_Data_AKCC/AK-CC55 Compact_1.90.cdf";

        /// <summary>
        /// Variable holds AKCC_MOCK_SpecialCharacterFilePath
        /// </summary>
        public string AKCC_MOCK_SpecialCharacterFilePath = "./Mock_Data_AKCC/@#$%&.txt";

        /// <summary>
        /// Variable holds AKCC_MOCK_Deleted_DeviceFile
        /// </summary>
        public string AKCC_MOCK_Deleted_DeviceFile = "./Mock_Data_AKCC/AK-CC55_Deleted_device.cdf";

        /// <summary>
        /// Variable holds AKCC_MOCK_DeviceFileCDF
        /// </summary>
        public string AKCC_MOCK_DeviceFileCDF = "./Mock_Data_AKCC/AKCC_1_22.cdf";

        /// <summary>
        /// Variable holds AKCC_MOCK_CDFFile_ExtractCBK
        /// </summary>
        public string AKCC_MOCK_CDFFile_ExtractCBK = "./Mock_Data_AKCC/AKCC1.321.cbk";

        /// <summary>
        /// Variable holds AKCC_MOCK_Modified_Apptype
        /// </summary>
        public string AKCC_MOCK_Modified_Apptype = "./Mock_Data_AKCC/AK-CC55 Single Coil_1.40_modified_apptype.cdf";

        /// <summary>
        /// Variable holds AKCC_MOCK_ModifiedSW_device
        /// </summary>
        public string AKCC_MOCK_ModifiedSW_device = "./Mock_Data_AKCC/device_SW.jso";

        /// <summary>
        /// Variable holds AKCC_MOCK_Empty_CodeNumberCDF
        /// </summary>
        public string AKCC_MOCK_Empty_CodeNumberCDF = "./Mock_Data_AKCC/AK-CC55 Single Coil_1.40_emptyCodeNumber.cdf";

        /// <summary>
        /// Variable holds AKCC_MOCK_Empty_device
        /// </summary>
        public string AKCC_MOCK_Empty_DeviceFile = "./Mock_Data_AKCC/AK-CC55 Single Coil_1.40._emptydevice.cdf";

        /// <summary>
        /// Variable holds AKCC_MOCK_NumericFilePath
        /// </summary>
        public string AKCC_MOCK_NumericFilePath = "./Mock_Data_AKCC/12345.txt";

        /// <summary>
        /// Variable holds AKCC_MOCK_AlphaNumericSpecialCharPath
        /// </summary>
        public string AKCC_MOCK_AlphaNumericSpecialCharPath = "./Mock_Data_AKCC/12345_numeric_@#$.CDF";

        /// <summary>
        /// Variable holds AKCC_MOCK_SpecialCharacter
        /// </summary>
        public string AKCC_MOCK_SpecialCharacter = "!@$%^&*()_";

        /// <summary>
        /// AKCC_MOCK_Numbers
        /// </summary>
        public string AKCC_MOCK_Numbers = "123456789";

        /// <summary>
        /// Variable holds AKCC_MOCK_LangFile
        /// </summary>
        public string AKCC_MOCK_LangFile = "./Mock_Data_AKCC/help-ru-RU.jso";

        /// <summary>
        /// Variable holds AKCC_MOCK_Text
        /// </summary>
        public string AKCC_MOCK_Text = string.Empty;

        /// <summary>
        /// Variable holds AKCC_MOCK_DeviceJsoFilePath
        /// </summary>
        public string AKCC_MOCK_DeviceJsoFilePath = "./Mock_Data_AKCC/device.jso";

        /// <summary>
        /// AKCC_MOCK_EmptyJsoFile
        /// </summary>
        public string AKCC_MOCK_EmptyJsoFile = "./Mock_Data_AKCC/empty_device.jso";

        /// <summary>
        /// Variable holds AKCC_MOCK_Empty_Code_device
        /// </summary>
        public string AKCC_MOCK_Empty_Code_deviceFile = "./Mock_Data_AKCC/device_emptyCode.jso";

        /// <summary>
        /// AKCC_MOCK_Compact_deviceFile.
        /// </summary>
        public string AKCC_MOCK_Compact_deviceFile = "./Mock_Data_AKCC/Compact_device.jso";

        /// <summary>
        /// AKCC_MOCK_MultiCoil_deviceFile.
        /// </summary>
        public string AKCC_MOCK_MultiCoil_deviceFile = "./Mock_Data_AKCC/MultiCoil_device.jso";

        /// <summary>
        /// AKCC_MOCK_Alphabetics
        /// </summary>
        public string AKCC_MOCK_Alphabetics = "abcdefg";

        /// <summary>
        /// AKCC_MOCK_Description
        /// </summary>
        public string AKCC_MOCK_Description = "For Unit Testing";

        /// <summary>
        /// AKCC_MOCK_EmptyBCKFile
        /// </summary>
        public string AKCC_MOCK_EmptyBCKFile = "./Mock_Data_AKCC/AKCC1.32-Emptybck.cbk";

        /// <summary>
        /// AKCC_MOCK_Value
        /// </summary>
        public float AKCC_MOCK_Value = 0;

        /// <summary>
        /// AKCC_MOCK_Bulk_PNU
        /// </summary>
        public string AKCC_MOCK_Bulk_PNU = "3001";

        /// <summary>
        /// AKCC_MOCK_Bulk_PNU_Values
        /// </summary>
        public int[] AKCC_MOCK_Bulk_PNU_Values = new int[] { 1 };

        /// <summary>
        /// AKCC_MOCK_Correct
        /// </summary>
        public bool AKCC_MOCK_Correct = true;

        /// <summary>
        /// AKCC_MOCK_Correct_AKCC_SingleCoil
        /// </summary>
        public string AKCC_MOCK_Correct_AKCC_SingleCoil = "Dorrevia.AKCC_5XX_084B4082_1.33.db3";

        /// <summary>
        /// AKCC_MOCK_DatabaseName_AKCC_SingleCoil
        /// </summary>
        public string AKCC_MOCK_DatabaseName_AKCC_SingleCoil = "Dorrevia.AKCC_5XX_084B4082_1.40.db3";

        /// <summary>
        /// AKCC_MOCK_Empty_HelpFileCDF
        /// </summary>
        public string AKCC_MOCK_Empty_HelpFileCDF = "./Mock_Data_AKCC/AK-CC55 Compact_1.90_emptyHelp.cdf";

        /// <summary>
        /// AKCC_MOCK_ModifiedParseParameter
        /// </summary>
        public string AKCC_MOCK_ModifiedParseParameter = "./Mock_Data_AKCC/AK-CC55 Single Coil_1.40_modifiedParameter.cdf";

        /// <summary>
        /// AKCC_MOCK_Correct_AKCC_MultiCoil
        /// </summary>
        public string AKCC_MOCK_Correct_AKCC_MultiCoil = "Dorrevia.AKCC_5XX_084B4084_1.74.db3";

        /// <summary>
        /// AKCC_MOCK_DatabaseName_AKCC_MultiCoil
        /// </summary>
        public string AKCC_MOCK_DatabaseName_AKCC_MultiCoil = "Dorrevia.AKCC_5XX_084B4084_1.72.db3";

        /// <summary>
        /// AKCC_MOCK_Correct_AKCC_Compact
        /// </summary>
        public string AKCC_MOCK_Correct_AKCC_Compact = "Dorrevia.AKCC_5XX_084B4081_1.91.db3";

        /// <summary>
        /// AKCC_MOCK_DatabaseName_AKCC_Compact
        /// </summary>
        public string AKCC_MOCK_DatabaseName_AKCC_Compact = "Dorrevia.AKCC_5XX_084B4081_1.90.db3";
      
        /// <summary>
        /// AKCC_MOCK_EmptyCbk_AutoSave
        /// </summary>
        public string AKCC_MOCK_EmptyCbk_AutoSave = "./Mock_Data_AKCC/EmptyCbk_Autosave.cbk";

        /// <summary>
        /// AKCC_MOCK_Wrong_DatabaseName
        /// </summary>
        public string AKCC_MOCK_Wrong_DatabaseName = "Dorrevia.AKCC_5XX_084B4081_2.90.db3";

        /// <summary>
        /// AKCC_MOCK_TableName
        /// </summary>
        public string AKCC_MOCK_TableName = "tblParameters";

        /// <summary>
        /// AKCC_MOCK_ColumnName
        /// </summary>
        public string AKCC_MOCK_ColumnName = "DynMin";

        /// <summary>
        /// AKCC_MOCK_RemovedLangFile
        /// </summary>
        public string AKCC_MOCK_RemovedLangFile = "./Mock_Data_AKCC/AK-CC55 Single Coil_1.40_removedLangFile.cdf";

        /// <summary>
        /// AKCC_MOCK_AppEnumValues_SingleCoil
        /// </summary>
        public string AKCC_MOCK_AppEnumValues_SingleCoil = "1:1. Comp/Alarm/Light,2:2. Comp/Rail/Light,3:3. Comp/Alarm/Rail,4:4. Alarm/Rail/Light,5:5. Hotgas remote,6:6. Dual with 1 evap.,7:7. Dual with 2 evap.,8:8. Coldroom,9:9. Custom";

        /// <summary>
        /// AKCC_MOCK_AppEnumValues_MultiCoil
        /// </summary>
        public string AKCC_MOCK_AppEnumValues_MultiCoil = "1:1. One evaporator MT/LT,2:2. Two evaporators MT/LT,3:3. Three evaporators MT,4:4. Coldroom 2 MT/HT,5:5. Coldroom 2 MT/LT";

        /// <summary>
        /// AKCC_MOCK_AppEnumValues_Compact
        /// </summary>
        public string AKCC_MOCK_AppEnumValues_Compact = "1:1. Comp/Alarm/Fan/Defrost,2:2. Comp/Light/Fan/Defrost,3:3. Comp/Railheat/Fan/Defrost,4:4. Comp/Custom,5:5. EEV/Comp/Fan/Defrost,6:6. EEV/Alarm/Fan/Defrost,7:7. EEV/Light/Fan/Defrost,8:8. EEV/Rail/Fan/Defrost,9:9. EEV/Custom";
       
        /// <summary>
        /// Lang Dictionary
        /// </summary>
        public Dictionary<string, string> AKCC_MOCK_LangResult = new Dictionary<string, string>();

        /// <summary>
        /// Lang dictionary
        /// </summary>
        public Dictionary<string, string> AKCC_MOCK_Lang = new Dictionary<string, string>();

        /// <summary>
        /// AKCC_MOCK_Modified_Cdf
        /// </summary>
        public string AKCC_MOCK_Modified_Cdf = "./Mock_Data_AKCC/AK-CC55 Multi Coil_1.72_modified.cdf";

        /// <summary>
        /// AKCC_MOCK_ModifiedSwVersionCDF
        /// </summary>
        public string AKCC_MOCK_ModifiedSwVersionCDF = "./Mock_Data_AKCC/AK-CC55 Single Coil_1.40_modified_SWVersion.cdf";

        /// <summary>
        /// Variable holds AKCC_MOCK_HeaderInfo_Empty
        /// </summary>
        public AKCCLibrary.cdf_models.CdfModels.Header AKCC_MOCK_HeaderInfo_Empty = new AKCCLibrary.cdf_models.CdfModels.Header();

        /// <summary>
        /// AKCC_MOCK_mGroupColumnName
        /// </summary>
        public string AKCC_MOCK_mGroupColumnName = "";

        /// <summary>
        /// AKCC_MOCK_mNameColumnName
        /// </summary>
        public string AKCC_MOCK_mNameColumnName = "";

        /// <summary>
        /// AKCC_MOCK_mDatatypeColumnName
        /// </summary>
        public string AKCC_MOCK_mDatatypeColumnName = "";

        /// <summary>
        /// AKCC_MOCK_mEnumColumnName
        /// </summary>
        public string AKCC_MOCK_mEnumColumnName = "";

        /// <summary>
        /// AKCC_MOCK_mUnitColumnName
        /// </summary>
        public string AKCC_MOCK_mUnitColumnName = "";

        /// <summary>
        /// AKCC_MOCK_mMinColumnName
        /// </summary>
        public string AKCC_MOCK_mMinColumnName = "";

        /// <summary>
        /// AKCC_MOCK_mMaxColumnName
        /// </summary>
        public string AKCC_MOCK_mMaxColumnName = "";

        /// <summary>
        /// AKCC_MOCK_mDefaultValueColumnName
        /// </summary>
        public string AKCC_MOCK_mDefaultValueColumnName = "";

        /// <summary>
        /// AKCC_MOCK_mReadOnlyColumnName
        /// </summary>
        public string AKCC_MOCK_mReadOnlyColumnName = "";

        /// <summary>
        /// AKCC_MOCK_mConfigName
        /// </summary>
        public string AKCC_MOCK_mConfigName = "AKCC1.32";

        /// <summary>
        /// AKCC_MOCK_mConfigFilePath
        /// </summary>
        public string AKCC_MOCK_mConfigFilePath = "./Mock_Data_AKCC/AK_CC55SingleCoil1.3.cbk";

        /// <summary>
        /// AKCC_MOCK_mEnumParameterName
        /// </summary>
        public string AKCC_MOCK_mEnumParameterName = "";

        /// <summary>
        /// AKCC_MOCK_mEnum
        /// </summary>
        public string AKCC_MOCK_mEnum = "";

        /// <summary>
        /// AKCC_MOCK_mName0
        /// </summary>
        public string AKCC_MOCK_mName0 = "AK-CC55";

        /// <summary>
        /// AKCC25_MOCK_mName0
        /// </summary>
        public string AKCC25_MOCK_mName0 = "AK-CC25";
    
        /// <summary>
        /// AKCC_MOCK_mName1
        /// </summary>
        public string AKCC_MOCK_mName1 = "AK-CC55 Single Coil";

        /// <summary>
        /// AKCC25_MOCK_mName1
        /// </summary>
        public string AKCC25_MOCK_mName1 = "AK-CC25 Pro";

        /// <summary>
        /// AKCC_MOCK_mName1_Multicoil
        /// </summary>
        public string AKCC_MOCK_mName1_Multicoil = "AK - CC55 Multi Coil";

        /// <summary>
        /// AKCC_MOCK_mName1_SingleCoill
        /// </summary>
        public string AKCC_MOCK_mName1_SingleCoill = "AK-CC55 Single Coil";

        /// <summary>
        /// AKCC_MOCK_ModifiedCN_multiCoil_UI
        /// </summary>
        public string AKCC_MOCK_ModifiedCN_multiCoil_UI = "084B4084-AK-CC55 Multi Coil UI";

        /// <summary>
        /// AKCC_MOCK_ModifiedCN_Multicoil
        /// </summary>
        public string AKCC_MOCK_ModifiedCN_Multicoil = "084B4084-AK-CC55 Multi Coil";

        /// <summary>
        /// AKCC_MOCK_ModifiedCN_SingleCoil
        /// </summary>
        public string AKCC_MOCK_ModifiedCN_SingleCoil = "084B4082-AK-CC55 Single Coil";

        /// <summary>
        /// AKCC_MOCK_mName1_2A
        /// </summary>
        public string AKCC_MOCK_mName1_2A = "";

        /// <summary>
        /// AKCC_MOCK_mName2
        /// </summary>
        public string AKCC_MOCK_mName2 = "1.33";

        /// <summary>
        /// AKCC25_MOCK_mName2
        /// </summary>
        public string AKCC25_MOCK_mName2 = "1.06";

        /// <summary>
        /// AKCC_MOCK_mName2_Multicoil
        /// </summary>
        public string AKCC_MOCK_mName2_Multicoil = "1.72";

        /// <summary>
        /// AKCC_MOCK_mName2_SingleCoil
        /// </summary>
        public string AKCC_MOCK_mName2_SingleCoil = "1.70";

        /// <summary>
        /// AKCC_MOCK_mName2_Version1
        /// </summary>
        public string AKCC_MOCK_mName2_Version1 = "";

        /// <summary>
        /// AKCC_MOCK_mName3
        /// </summary>
        public string AKCC_MOCK_mName3 = "084B4082-AK-CC55 Single Coil";

        /// <summary>
        /// AKCC25_MOCK_mName3
        /// </summary>
        public string AKCC25_MOCK_mName3 = "084B4022-AK-CC25 Pro";

        /// <summary>
        /// AKCC_MOCK_mName4
        /// </summary>
        public string AKCC_MOCK_mName4 = "1";

        /// <summary>
        /// AKCC_MOCK_mName5
        /// </summary>
        public string AKCC_MOCK_mName5 = "";

        /// <summary>
        /// AKCC_MOCK_mDescription
        /// </summary>
        public string AKCC_MOCK_mDescription = "";

        /// <summary>
        /// AKCC_MOCK_mDefaultLocation
        /// </summary>
        public string AKCC_MOCK_mDefaultLocation = "";

        /// <summary>
        /// AKCC_MOCK_SingleCoil_ConfigFile
        /// </summary>
        public string AKCC_MOCK_SingleCoil_ConfigFile = "./Mock_Data_AKCC/AK_CC55SingleCoil1.3.cbk";

        /// <summary>
        /// AKCC_MOCK_SingleCoil_IsValidChecksum
        /// </summary>
        public string AKCC_MOCK_SingleCoil_IsValidChecksum = "./Mock_Data_AKCC/AKCC5SingleCoil_ISValid.cbk";

        /// <summary>
        /// AKCC_MOCK_ConfigFile_SaveAs
        /// </summary>
        public string AKCC_MOCK_ConfigFile_SaveAs = "./Mock_Data_AKCC/AKCC5SingleCoil_Save.cbk";

        /// <summary>
        /// Variable holds AKCC_MOCK_Compact_ConfigFile
        /// </summary>
        public string AKCC_MOCK_Compact_ConfigFile = "./Mock_Data_AKCC/AK-CC55Compact1.90.cbk";

        /// <summary>
        /// Variable holds AKCC_MOCK_EmptyCbkFile
        /// </summary>
        public string AKCC_MOCK_EmptyCbkFile = "./Mock_Data_AKCC/empty_cbk.cbk";

        /// <summary>
        /// AKCC_MOCK_EmptyCbkFile_AddCheckSum
        /// </summary>
        public string AKCC_MOCK_EmptyCbkFile_AddCheckSum = "./Mock_Data_AKCC/EmptyCBK_AddCheckSum.cbk";

        /// <summary>
        /// AKCC_MOCK_EmptyCbkFile_OpenConfiguration
        /// </summary>
        public string AKCC_MOCK_EmptyCbkFile_OpenConfiguration = "./Mock_Data_AKCC/EmptyCBK_OpenConfiguration.cbk";

        /// <summary>
        /// AKCC_MOCK_User_Id
        /// </summary>
        public string AKCC_MOCK_User_Id = "User";

        /// <summary>
        /// AKCC_MOCK_CommPort
        /// </summary>
        public string AKCC_MOCK_CommPort = "COM6";

        /// <summary>
        /// AKCC_MOCK_productSpecificInfo
        /// </summary>
        public Dictionary<string, string> AKCC_MOCK_productSpecificInfo = new Dictionary<string, string>();

        /// <summary>
        /// AKCC_MOCK_m_ParameterCollection
        /// </summary>
        public Dictionary<string, string> AKCC_MOCK_m_ParameterCollection = new Dictionary<string, string>();

        /// <summary>
        /// Variable holds AKCC_MOCK_Pdf_file
        /// </summary>
        public string AKCC_MOCK_Pdf_file = "./Mock_Data_AKCC/OT1.pdf";

        /// <summary>
        /// AKCC_MOCK_ConfigName
        /// </summary>
        public string AKCC_MOCK_ConfigName = "AK-CC5SingleCoil1.40";

        /// <summary>
        /// AKCC_MOCK_ConfigFilePath
        /// </summary>
        public string AKCC_MOCK_ConfigFilePath = "./Mock_Data_AKCC/AKCCSingleCoilw.cbk";

        /// <summary>
        /// Variable holds AKCC_MOCK_ParameterName
        /// </summary>
        public string AKCC_MOCK_ParameterName = "Id_1053441";

        /// <summary>
        /// AKCC25_MOCK_ParameterName
        /// </summary>
        public string AKCC25_MOCK_ParameterName = "Id_1056893";
        
        /// <summary>
        /// Variable holds Akcc25_MOCK_ParameterValue
        /// </summary>
        public string AKCC25_MOCK_ParameterValue = "1";

        /// <summary>
        /// Variable holds AKCC_MOCK_ParameterValue
        /// </summary>
        public string AKCC_MOCK_ParameterValue = "1";

        /// <summary>
        /// Variable holds AKCC_MOCK_WrongParameterName
        /// </summary>
        public string AKCC_MOCK_WrongParameterName = "Id_10534";

        /// <summary>
        /// Variable holds AKCC_MOCK_Version_No
        /// </summary>
        public string AKCC_MOCK_Version_No = "1.33";

        /// <summary>
        /// AKCC_MOCK_Group_Alarms
        /// </summary>
        public string AKCC_MOCK_Group_Alarms = "Alarms";

        /// <summary>
        /// AKCC_MOCK_Group_BasicSettingGeneric
        /// </summary>
        public string AKCC_MOCK_Group_BasicSettingGeneric = "Basic Setting-Generic";

        /// <summary>
        /// AKCC_MOCK_Group_BasicSettingDriver1
        /// </summary>
        public string AKCC_MOCK_Group_BasicSettingDriver1 = "Basic Setting-Driver1";

        /// <summary>
        /// AKCC_MOCK_Parameter_Id_1056217
        /// </summary>
        public string AKCC_MOCK_Parameter_Id_1056217 = "Id_1056217";

        /// <summary>
        /// AKCC_MOCK_Parameter_Id_1056200
        /// </summary>
        public string AKCC_MOCK_Parameter_Id_1056200 = "Id_1056200";

        /// <summary>
        /// AKCC_MOCK_Parameter_Id_1056155
        /// </summary>
        public string AKCC_MOCK_Parameter_Id_1056155 = "Id_1056155";

        /// <summary>
        /// AKCC_MOCK_Parameter_Id_1056234
        /// </summary>
        public string AKCC_MOCK_Parameter_Id_1056234 = "Id_1056234";

        /// <summary>
        /// AKCC_MOCK_Parameter_Id_1048586
        /// </summary>
        public string AKCC_MOCK_Parameter_Id_1048586 = "Id_1048586";

        /// <summary>
        /// AKCC_MOCK_Parameter_Id_1048610
        /// </summary>
        public string AKCC_MOCK_Parameter_Id_1048610 = "Id_1048610";

        /// <summary>
        /// AKCC_MOCK_Id_1056217
        /// </summary>
        public string[] AKCC_MOCK_Id_1056217 = new string[] { "C:Id_1053470", "C:Id_1053518", "C:Id_1053519", "C:Id_1053521", "C:Id_1053522", "C:Id_1053523", "C:Id_1054316", "C:Id_1054320", "C:Id_1055016", "C:Id_1054518", "C:Id_1054528", "C:Id_1056775", "C:Id_1056776", "C:Main menu|Invisible|Simulation", "C:Main menu|Invisible|Controller ID", "C:Id_1056767", "C:Main menu|Invisible|Alarm destinations", "C:Main menu|Invisible|Real time clock", "C:Id_1056773", "C:Id_1056774", "C:Id_1048631" };

        /// <summary>
        /// AKCC_MOCK_Id_1056200
        /// </summary>
        public string[] AKCC_MOCK_Id_1056200 = new string[] { "C:Id_1053470", "C:Id_1053518", "C:Id_1053519", "C:Id_1053521", "C:Id_1053522", "C:Id_1053523", "C:Id_1054316", "C:Id_1054320", "C:Id_1054334", "C:Id_1054518", "C:Id_1054528", "C:Id_1056775", "C:Id_1056776", "C:Main menu|Invisible|Simulation", "C:Main menu|Invisible|Controller ID", "C:Id_1056767", "C:Main menu|Invisible|Alarm destinations", "C:Main menu|Invisible|Real time clock", "C:Id_1056773", "C:Id_1056774", "C:Id_1048631" };

        /// <summary>
        /// AKCC_MOCK_Id_1056155
        /// </summary>
        public string[] AKCC_MOCK_Id_1056155 = new string[] { "EV:Id_1054083:2", "C:Id_1053465", "C:Id_1053466", "V:Id_1053774", "EV:Id_1054083#1:2", "V:Id_1054093", "C:Id_1054096", "V:Id_1054094", "V:Id_1054095", "C:Id_1054179", "V:Main menu|Compressor", "V:Id_1054072", "C:Id_1054082", "V:Id_1054059", "V:Id_1054060", "C:Id_1054062", "C:Id_1054061", "V:Main menu|Fan control", "V:Id_1054224", "C:Id_1054234", "V:Id_1054212", "C:Id_1054213", "C:Id_1054210", "V:Id_1054211", "V:Id_1054214", "C:Main menu|Anti_sweat control", "C:Id_1054189", "C:Id_1054188", "C:Id_1054178", "C:Id_1054180", "C:Id_1054181", "C:Id_1054182", "C:Id_1054185", "C:Id_1054183", "C:Id_1054184", "V:Id_1054249", "C:Id_1054259", "V:Id_1054235", "V:Id_1054237", "C:Id_1054236", "V:Id_1054239", "C:Id_1056775", "C:Id_1056776", "V:Id_1054238", "C:Main menu|Invisible|Simulation", "C:Main menu|Invisible|Controller ID", "C:Id_1056767", "C:Main menu|Invisible|Alarm destinations", "C:Main menu|Invisible|Real time clock", "C:Id_1056773", "C:Id_1056774", "C:Id_1048631", "C:Id_1054199", "V:Id_1054072#1", "C:Id_1054082#1", "V:Id_1053774#1", "V:Id_1054249#1", "C:Id_1054259#1", "V:Id_1054224#1", "C:Id_1054234#1", "C:Id_1053493", "C:Id_1054197", "C:Id_1054070", "C:Id_1054080", "C:Id_1053772", "C:Id_1054247", "C:Id_1054257", "C:Id_1054222", "C:Id_1054232", "C:Id_1053491", "V:Id_1054224#2", "C:Id_1054234#2", "C:Id_1054259#2", "V:Id_1054249#2", "C:Id_1053493#1", "V:Id_1054072#2", "C:Id_1054082#2", "V:Id_1053774#2", "C:Id_1054199#1" };

        /// <summary>
        /// AKCC_MOCK_Id_1056234
        /// </summary>
        public string[] AKCC_MOCK_Id_1056234 = new string[] { "C:Id_1053470", "C:Id_1053518", "C:Id_1053519", "C:Id_1053521", "C:Id_1053522", "C:Id_1053523", "C:Id_1054316", "C:Id_1054320", "C:Id_1054528", "C:Id_1056775", "C:Id_1056776", "C:Main menu|Invisible|Simulation", "C:Main menu|Invisible|Controller ID", "C:Id_1056767", "C:Main menu|Invisible|Alarm destinations", "C:Main menu|Invisible|Real time clock", "C:Id_1056773", "C:Id_1056774", "C:Id_1048631" };

        /// <summary>
        /// AKCC_MOCK_Id_1048586
        /// </summary>
        public string[] AKCC_MOCK_Id_1048586 = new string[] { "C:Id_1056110", "C:Id_1056125", "C:Id_1056140", "C:Id_1056155", "C:Id_1056170", "V:Id_1056200", "C:Id_1048614", "C:Id_1048615", "C:Id_1048616", "C:Id_1048611", "C:Id_1048612", "C:Id_1048613", "EV:Id_1053450:4", "EV:Id_1054083:2", "V:Id_1054087", "C:Id_1053671", "V:Id_1056216", "C:Id_1056394", "C:Id_1053713", "C:Id_1053908", "V:Id_1053726", "C:Id_1053470", "C:Id_1053518", "C:Id_1053465", "C:Id_1053466", "C:Id_1053608", "C:Id_1053713#1", "C:Id_1053908#1", "V:Id_1053726#1", "C:Id_1053553", "C:Id_1053519", "C:Id_1053521", "C:Id_1053606", "V:Id_1053537", "C:Id_1053503", "C:Id_1053504", "C:Id_1053522", "C:Id_1053523", "C:Id_1053539", "C:Id_1053540", "C:Id_1054316", "C:Id_1054320", "C:Id_1054334", "C:Id_1055016", "C:Main menu|Humidity control", "C:Id_1054315", "C:Id_1056812", "C:Id_1054285", "C:Id_1054290", "C:Id_1054287", "C:Id_1054288", "C:Id_1054289", "C:Id_1054313", "C:Id_1054314", "C:Id_1054284", "C:Id_1053713#2", "C:Id_1053908#2", "V:Id_1053726#2", "C:Id_1053674", "C:Id_1053739", "C:Id_1053934", "V:Id_1053774", "C:Id_1053969", "V:Id_1053672", "C:Id_1053830", "C:Id_1054111", "C:Id_1054112", "C:Id_1054110", "V:Id_1054860", "V:Id_1054926", "EV:Id_1054083#1:2", "V:Id_1054087#1", "C:Id_1053671#1", "V:Id_1054086", "V:Id_1054098", "V:Id_1054099", "V:Id_1054107", "V:Id_1054088", "C:Id_1054089", "V:Id_1054091", "V:Id_1054090", "C:Id_1054092", "V:Id_1054093", "C:Id_1054096", "V:Id_1054094", "V:Id_1054095", "C:Id_1054179", "V:Id_1054101", "V:Id_1054105", "V:Main menu|Defrost schedules", "V:Id_1054133", "C:Id_1054141", "C:Id_1054142", "C:Id_1054143", "C:Id_1054144", "C:Id_1054145", "C:Id_1054146", "C:Id_1054147", "C:Id_1054148", "C:Id_1054149", "C:Id_1054150", "C:Id_1054151", "C:Id_1054152", "C:Id_1055699", "C:Id_1055700", "C:Id_1055701", "C:Id_1055702", "C:Id_1055703", "C:Id_1055704", "C:Id_1055705", "V:Main menu|Compressor", "V:Id_1054072", "C:Id_1054082", "V:Id_1054059", "V:Id_1054060", "C:Id_1054062", "C:Id_1054061", "V:Main menu|Fan control", "V:Id_1054224", "C:Id_1054234", "V:Id_1054212", "C:Id_1054213", "C:Id_1054210", "V:Id_1054211", "V:Id_1054214", "C:Main menu|Anti_sweat control", "C:Id_1054189", "C:Id_1054188", "C:Id_1054209", "C:Id_1054178", "C:Id_1054180", "C:Id_1054181", "C:Id_1054182", "C:Id_1054208", "C:Id_1054185", "C:Id_1054183", "C:Id_1054184", "V:Id_1054249", "C:Id_1054259", "V:Id_1054235", "V:Id_1054237", "C:Id_1054236", "V:Id_1054239", "C:Id_1053667", "EC:Id_1053555:2", "C:Id_1054518", "V:Id_1054520", "C:Id_1054528", "C:Id_1054530", "C:Id_1053907", "C:Id_1053552", "C:Id_1056775", "C:Id_1056776", "C:Main menu|Advanced|Adaptive Defrost", "C:Id_1056764", "C:Id_1053824", "C:Id_1053822", "C:Id_1053828", "C:Id_1053825", "C:Id_1053826", "C:Id_1053827", "C:Id_1053829", "C:Id_1053836", "C:Id_1053843", "C:Id_1056777", "C:Id_1056778", "C:Id_1056779", "V:Id_1054238", "C:Main menu|Invisible|Simulation", "C:Main menu|Invisible|Controller ID", "C:Id_1056767", "C:Main menu|Invisible|Alarm destinations", "C:Main menu|Invisible|Real time clock", "C:Id_1056773", "C:Id_1056774", "C:Id_1048631", "C:Main menu|Invisible|Service|Analogue inputs", "C:Id_1053713#3", "V:Id_1053726#3", "C:Id_1053739#1", "C:Id_1053553#1", "C:Id_1053908#3", "C:Id_1053934#1", "C:Id_1054315#1", "C:Main menu|Invisible|Service|Digital inputs", "V:Id_1056202", "C:Main menu|Invisible|Service|Digital outputs", "V:Id_1054560", "C:Id_1054199", "V:Id_1054072#1", "C:Id_1054082#1", "C:Id_1054132", "C:Id_1054122", "C:Id_1053764", "V:Id_1053774#1", "C:Id_1053969#1", "V:Id_1054249#1", "C:Id_1054259#1", "V:Id_1054224#1", "C:Id_1054234#1", "C:Id_1054300", "C:Id_1053493", "C:Id_1053812", "C:Id_1054558", "C:Id_1054197", "C:Id_1054070", "C:Id_1054080", "C:Id_1054130", "C:Id_1054120", "C:Id_1053762", "C:Id_1053772", "C:Id_1053967", "C:Id_1054247", "C:Id_1054257", "C:Id_1054222", "C:Id_1054232", "C:Id_1054298", "C:Id_1053491", "C:Main menu|Invisible|Service|Analogue outputs", "C:Id_1054209#1", "C:Id_1054207", "C:Main menu|Invisible|Service|Virtual I/O|Virtual AI", "C:Id_1053713#4", "V:Id_1053726#4", "C:Id_1053739#2", "C:Id_1053553#2", "C:Id_1053908#4", "C:Id_1053934#2", "C:Main menu|Invisible|Service|Virtual I/O|Virtual DI", "C:Main menu|Invisible|Service|Virtual I/O|Virtual AO", "C:Id_1054209#2", "C:Main menu|Invisible|Service|Virtual I/O|Virtual DO", "V:Id_1054224#2", "C:Id_1054234#2", "C:Id_1054300#1", "C:Id_1054259#2", "V:Id_1054249#2", "C:Id_1053493#1", "V:Id_1054072#2", "C:Id_1054082#2", "C:Id_1054132#1", "C:Id_1054122#1", "V:Id_1053774#2", "C:Id_1053764#1", "C:Id_1053969#2", "C:Id_1054199#1", "V:Id_1054560#1" };

        /// <summary>
        /// AKCC_MOCK_Id_1048610
        /// </summary>
        public string[] AKCC_MOCK_Id_1048610 = new string[] { "C:Id_1048614", "C:Id_1048615", "C:Id_1048616", "C:Id_1048611", "C:Id_1048612", "C:Id_1048613", "C:Id_1056775", "C:Id_1056776", "C:Main menu|Invisible|Simulation", "C:Main menu|Invisible|Controller ID", "C:Id_1056767", "C:Main menu|Invisible|Alarm destinations", "C:Main menu|Invisible|Real time clock", "C:Id_1056773", "C:Id_1056774", "C:Id_1048631" };

        /// <summary>
        /// AKCC_MOCK_QuicksettingValueCollection
        /// </summary>
        public Dictionary<string, int> AKCC_MOCK_QuicksettingValueCollection = new Dictionary<string, int>()
        {
            { "Id_1056768", 0 },
            { "Id_1048610", 0 },
            { "Id_1054087", 0 }
        };

        /// <summary>
        /// AKCC_MOCK_Parameter_Id_1053671
        /// </summary>
        public string AKCC_MOCK_Parameter_Id_1053671 = "Id_1053671";

        /// <summary>
        /// AKCC_MOCK_Parameter_Id_1053700
        /// </summary>
        public string AKCC_MOCK_Parameter_Id_1053700 = "Id_1053700#2";

        /// <summary>
        /// AKCC_MOCK_Parameter_Id_1053441
        /// </summary>
        public string AKCC_MOCK_Parameter_Id_1053441 = "Id_1053441";

        /// <summary>
        /// AKCC_MOCK_Parameter_Id_1056768
        /// </summary>
        public string AKCC_MOCK_Parameter_Id_1056768 = "Id_1056768";
        
        /// <summary>
        /// AKCC_MOCK_Parameter_Id_1054083
        /// </summary>
        public string AKCC_MOCK_Parameter_Id_1054083 = "Id_1054083";

        /// <summary>
        /// AKCC_MOCK_Parameter_Id_1054087
        /// </summary>
        public string AKCC_MOCK_Parameter_Id_1054087 = "Id_1054087";

        /// <summary>
        /// AKCC_MOCK_Parameter_Id_1054591
        /// </summary>
        public string AKCC_MOCK_Parameter_Id_1054591 = "Id_1054591";

        /// <summary>
        /// AKCC_MOCK_Eval_Id_1054087
        /// </summary>
        public string[] AKCC_MOCK_Eval_Id_1054087 = new string[] { "C:Id_1053671", "V:Id_1053726", "V:Id_1053726#1", "V:Id_1053726#2", "C:Id_1053674", "C:Id_1053739", "C:Id_1053934", "C:Id_1053671#1", "V:Id_1053726#3", "C:Id_1053739#1", "C:Id_1053934#1", "V:Id_1053726#4", "C:Id_1053739#2", "C:Id_1053934#2" };

        /// <summary>
        /// AKCC_MOCK_Eval_Id_1054083
        /// </summary>
        public string[] AKCC_MOCK_Eval_Id_1054083 = new string[] { "V:Id_1054087", "C:Id_1053671", "V:Id_1053726", "V:Id_1053726#1", "V:Id_1053726#2", "C:Id_1053674", "V:Id_1053739", "C:Id_1053934", "C:Id_1053774", "V:Id_1053672", "C:Id_1053830", "C:Id_1054111", "C:Id_1054112", "V:Id_1054860", "V:Id_1054926", "V:Id_1054087#1", "C:Id_1053671#1", "V:Id_1054086", "V:Id_1054098", "V:Id_1054099", "V:Id_1054107", "V:Id_1054088", "V:Id_1054089", "V:Id_1054091", "V:Id_1054090", "V:Id_1054092", "V:Id_1054093", "C:Id_1054096", "V:Id_1054094", "V:Id_1054095", "C:Id_1054179", "V:Id_1054101", "V:Id_1054105", "V:Id_1054133", "C:Id_1054141", "C:Id_1054142", "C:Id_1054143", "C:Id_1054144", "C:Id_1054145", "C:Id_1054146", "C:Id_1054147", "C:Id_1054148", "C:Id_1054149", "C:Id_1054150", "C:Id_1054151", "C:Id_1054152", "C:Id_1055699", "C:Id_1055700", "C:Id_1055701", "C:Id_1055702", "C:Id_1055703", "C:Id_1055704", "C:Id_1055705", "V:Id_1054520", "C:Id_1056764", "C:Id_1053824", "C:Id_1053822", "C:Id_1053828", "C:Id_1053825", "C:Id_1053826", "C:Id_1053827", "C:Id_1053829", "C:Id_1053836", "C:Id_1053843", "C:Id_1056777", "C:Id_1056778", "C:Id_1056779", "V:Id_1053726#3", "V:Id_1053739#1", "C:Id_1053934#1", "C:Id_1053774#1", "C:Id_1053772", "V:Id_1053726#4", "V:Id_1053739#2", "C:Id_1053934#2", "C:Id_1053774#2" };

        /// <summary>
        /// AKCC_MOCK_Eval_Id_1048610
        /// </summary>
        public string[] AKCC_MOCK_Eval_Id_1048610 = new string[] { "C:Id_1048614", "C:Id_1048615", "C:Id_1048616", "C:Id_1048611", "C:Id_1048612", "C:Id_1048613" };

        /// <summary>
        /// AKCC_MOCK_Eval_Id_1053441
        /// </summary>
        public string[] AKCC_MOCK_Eval_Id_1053441 = new string[] { "C:Id_1056110", "C:Id_1056125", "C:Id_1056140", "C:Id_1056155", "C:Id_1056170", "V:Id_1056200", "EV:Id_1053450:4", "EV:Id_1054083:2", "V:Id_1056216", "C:Id_1056394", "C:Id_1053908", "C:Id_1053465", "C:Id_1053466", "C:Id_1053608", "C:Id_1053908#1", "C:Id_1053553", "C:Id_1053606", "V:Id_1053537", "C:Id_1053503", "C:Id_1053504", "C:Id_1053522", "C:Id_1053523", "C:Id_1053539", "C:Id_1053540", "C:Id_1054334", "C:Id_1054315", "C:Id_1056812", "C:Id_1054285", "C:Id_1054290", "C:Id_1054287", "C:Id_1054288", "C:Id_1054289", "C:Id_1054313", "C:Id_1054314", "C:Id_1054284", "C:Id_1053908#2", "C:Id_1053934", "C:Id_1053774", "C:Id_1053969", "EV:Id_1054083#1:2", "C:Id_1054089", "C:Id_1054092", "V:Id_1054093", "C:Id_1054096", "V:Id_1054094", "V:Id_1054095", "C:Id_1054179", "V:Id_1054072", "C:Id_1054082", "V:Id_1054059", "V:Id_1054060", "C:Id_1054062", "C:Id_1054061", "V:Id_1054224", "C:Id_1054234", "V:Id_1054212", "C:Id_1054213", "C:Id_1054210", "V:Id_1054211", "V:Id_1054214", "C:Id_1054189", "V:Id_1054188", "V:Id_1054178", "C:Id_1054180", "C:Id_1054181", "C:Id_1054182", "C:Id_1054185", "C:Id_1054183", "C:Id_1054184", "V:Id_1054249", "C:Id_1054259", "V:Id_1054235", "V:Id_1054237", "C:Id_1054236", "V:Id_1054239", "C:Id_1053667", "EC:Id_1053555:2", "C:Id_1054518", "C:Id_1054528", "C:Id_1054530", "C:Id_1053907", "C:Id_1053552", "V:Id_1054238", "C:Id_1053553#1", "C:Id_1053908#3", "C:Id_1053934#1", "C:Id_1054315#1", "V:Id_1056202", "V:Id_1054560", "V:Id_1054199", "V:Id_1054072#1", "C:Id_1054082#1", "C:Id_1054132", "C:Id_1054122", "C:Id_1053764", "C:Id_1053774#1", "C:Id_1053969#1", "V:Id_1054249#1", "C:Id_1054259#1", "V:Id_1054224#1", "C:Id_1054234#1", "C:Id_1054300", "C:Id_1053493", "C:Id_1054558", "C:Id_1054197", "C:Id_1054070", "C:Id_1054080", "C:Id_1054130", "C:Id_1054120", "C:Id_1053762", "C:Id_1053772", "C:Id_1053967", "C:Id_1054247", "C:Id_1054257", "C:Id_1054222", "C:Id_1054232", "C:Id_1054298", "C:Id_1053491", "C:Id_1053553#2", "C:Id_1053908#4", "C:Id_1053934#2", "V:Id_1054224#2", "C:Id_1054234#2", "C:Id_1054300#1", "C:Id_1054259#2", "V:Id_1054249#2", "C:Id_1053493#1", "V:Id_1054072#2", "C:Id_1054082#2", "C:Id_1054132#1", "C:Id_1054122#1", "C:Id_1053774#2", "C:Id_1053764#1", "C:Id_1053969#2", "V:Id_1054199#1", "V:Id_1054560#1" };

        /// <summary>
        /// AKCC_MOCK_Enum_Eval
        /// </summary>
        public string[] AKCC_MOCK_Enum_Eval = new string[] { "C:Id_1056110", "C:Id_1056125", "C:Id_1056140", "C:Id_1056155", "C:Id_1056170", "V:Id_1056200", "C:Id_1048614", "C:Id_1048615", "C:Id_1048616", "C:Id_1048611", "C:Id_1048612", "C:Id_1048613", "EV:Id_1053450:4", "EV:Id_1054083:2", "V:Id_1054087", "C:Id_1053671", "V:Id_1056216", "C:Id_1056394", "C:Id_1053713", "C:Id_1053908", "V:Id_1053726", "C:Id_1053470", "C:Id_1053518", "C:Id_1053465", "C:Id_1053466", "C:Id_1053608", "C:Id_1053713#1", "C:Id_1053908#1", "V:Id_1053726#1", "C:Id_1053553", "C:Id_1053519", "C:Id_1053521", "C:Id_1053606", "V:Id_1053537", "C:Id_1053503", "C:Id_1053504", "C:Id_1053522", "C:Id_1053523", "C:Id_1053539", "C:Id_1053540", "C:Id_1054316", "C:Id_1054320", "C:Id_1054334", "C:Id_1055016", "C:Id_1054315", "C:Id_1056812", "C:Id_1054285", "C:Id_1054290", "C:Id_1054287", "C:Id_1054288", "C:Id_1054289", "C:Id_1054313", "C:Id_1054314", "C:Id_1054284", "C:Id_1053713#2", "C:Id_1053908#2", "V:Id_1053726#2", "C:Id_1053674", "C:Id_1053739", "C:Id_1053934", "V:Id_1053774", "C:Id_1053969", "V:Id_1053672", "C:Id_1053830", "C:Id_1054111", "C:Id_1054112", "C:Id_1054110", "V:Id_1054860", "V:Id_1054926", "EV:Id_1054083#1:2", "V:Id_1054087#1", "C:Id_1053671#1", "V:Id_1054086", "V:Id_1054098", "V:Id_1054099", "V:Id_1054107", "V:Id_1054088", "C:Id_1054089", "V:Id_1054091", "V:Id_1054090", "C:Id_1054092", "V:Id_1054093", "C:Id_1054096", "V:Id_1054094", "V:Id_1054095", "C:Id_1054179", "V:Id_1054101", "V:Id_1054105", "V:Id_1054133", "C:Id_1054141", "C:Id_1054142", "C:Id_1054143", "C:Id_1054144", "C:Id_1054145", "C:Id_1054146", "C:Id_1054147", "C:Id_1054148", "C:Id_1054149", "C:Id_1054150", "C:Id_1054151", "C:Id_1054152", "C:Id_1055699", "C:Id_1055700", "C:Id_1055701", "C:Id_1055702", "C:Id_1055703", "C:Id_1055704", "C:Id_1055705", "V:Id_1054072", "C:Id_1054082", "V:Id_1054059", "V:Id_1054060", "C:Id_1054062", "C:Id_1054061", "V:Id_1054224", "C:Id_1054234", "V:Id_1054212", "C:Id_1054213", "C:Id_1054210", "V:Id_1054211", "V:Id_1054214", "C:Id_1054189", "C:Id_1054188", "C:Id_1054209", "C:Id_1054178", "C:Id_1054180", "C:Id_1054181", "C:Id_1054182", "C:Id_1054208", "C:Id_1054185", "C:Id_1054183", "C:Id_1054184", "V:Id_1054249", "C:Id_1054259", "V:Id_1054235", "V:Id_1054237", "C:Id_1054236", "V:Id_1054239", "C:Id_1053667", "EC:Id_1053555:2", "C:Id_1054518", "V:Id_1054520", "C:Id_1054528", "C:Id_1054530", "C:Id_1053907", "C:Id_1053552", "C:Id_1056775", "C:Id_1056776", "C:Id_1056764", "C:Id_1053824", "C:Id_1053822", "C:Id_1053828", "C:Id_1053825", "C:Id_1053826", "C:Id_1053827", "C:Id_1053829", "C:Id_1053836", "C:Id_1053843", "C:Id_1056777", "C:Id_1056778", "C:Id_1056779", "V:Id_1054238", "C:Id_1056767", "C:Id_1056773", "C:Id_1056774", "C:Id_1048631", "C:Id_1053713#3", "V:Id_1053726#3", "C:Id_1053739#1", "C:Id_1053553#1", "C:Id_1053908#3", "C:Id_1053934#1", "C:Id_1054315#1", "V:Id_1056202", "V:Id_1054560", "C:Id_1054199", "V:Id_1054072#1", "C:Id_1054082#1", "C:Id_1054132", "C:Id_1054122", "C:Id_1053764", "V:Id_1053774#1", "C:Id_1053969#1", "V:Id_1054249#1", "C:Id_1054259#1", "V:Id_1054224#1", "C:Id_1054234#1", "C:Id_1054300", "C:Id_1053493", "C:Id_1053812", "C:Id_1054558", "C:Id_1054197", "C:Id_1054070", "C:Id_1054080", "C:Id_1054130", "C:Id_1054120", "C:Id_1053762", "C:Id_1053772", "C:Id_1053967", "C:Id_1054247", "C:Id_1054257", "C:Id_1054222", "C:Id_1054232", "C:Id_1054298", "C:Id_1053491", "C:Id_1054209#1", "C:Id_1054207", "C:Id_1053713#4", "V:Id_1053726#4", "C:Id_1053739#2", "C:Id_1053553#2", "C:Id_1053908#4", "C:Id_1053934#2", "C:Id_1054209#2", "V:Id_1054224#2", "C:Id_1054234#2", "C:Id_1054300#1", "C:Id_1054259#2", "V:Id_1054249#2", "C:Id_1053493#1", "V:Id_1054072#2", "C:Id_1054082#2", "C:Id_1054132#1", "C:Id_1054122#1", "V:Id_1053774#2", "C:Id_1053764#1", "C:Id_1053969#2", "C:Id_1054199#1", "V:Id_1054560#1" };

        /// <summary>
        /// AKCC_MOCK_Compact_Coil
        /// </summary>
        public string AKCC_MOCK_Compact_Coil = "./Mock_Data_AKCC/AK-CC55Compact1.90.cbk";

        /// <summary>
        /// AKCC_MOCK_Path
        /// </summary>
        public string AKCC_MOCK_Path = "C:/KoolProg/Configurations";

        /// <summary>
        /// AKCC_MOCK_Baudrate
        /// </summary>
        public int AKCC_MOCK_Baudrate = 5000;

        /// <summary>
        /// AKCC_MOCK_commkey
        /// </summary>
        public string AKCC_MOCK_commkey = "AK-CC55A7047SN0";

        /// <summary>
        /// AKCC_MOCK_commName
        /// </summary>
        public string AKCC_MOCK_commName = "USBMYK";

        /// <summary>
        /// AKCC_MOCK_ProtocolName
        /// </summary>
        public string AKCC_MOCK_ProtocolName = "CANOPEN";

        /// <summary>
        /// AKCC_MOCK_commPort
        /// </summary>
        public string AKCC_MOCK_commPort = "USB\\VID_0403&PID_6001\\A7047SN0";

        /// <summary>
        /// AKCC_MOCK_InputValue
        /// </summary>
        public string AKCC_MOCK_InputValue = "0";

        /// <summary>
        /// AKCC_MOCK_OutputValue
        /// </summary>
        public string AKCC_MOCK_OutputValue = string.Empty;

        /// <summary>
        /// AKCC_MOCK_Float_DataType.
        /// </summary>
        public string AKCC_MOCK_Float_DataType = "Float";

        /// <summary>
        /// AKCC_MOCK_Int_DataType.
        /// </summary>
        public string AKCC_MOCK_Int_DataType = "INT";

        /// <summary>
        /// AKCC_MOCK_Enum_DataType.
        /// </summary>
        public string AKCC_MOCK_Enum_DataType = "ENUM";

        /// <summary>
        /// AKCC_MOCK_String_DataType.
        /// </summary>
        public string AKCC_MOCK_String_DataType = "STRING";

        /// <summary>
        /// AKCC_MOCK_ResolveValue.
        /// </summary>
        public string AKCC_MOCK_ResolveValue = "-1";

        /// <summary>
        /// Variable holds AKCC_MOCK_CorruptedCbkFile
        /// </summary>
        public string AKCC_MOCK_CorruptedCbkFile = "./Mock_Data_AKCC/corrupted.cbk";

        /// <summary>
        /// mock values of AKCC_MOCK_TempParameterCollection
        /// </summary>
        public Dictionary<string, float> AKCC_MOCK_TempParameterCollection = new Dictionary<string, float>();

        /// <summary>
        /// Firmware Data AKCC_MOCK_Data_6B
        /// </summary>
        public uint AKCC_MOCK_Data_6B = 1;

        /// <summary>
        /// Variable holds AKCC_MOCK_FirmwareData
        /// </summary>
        public FirmwareData AKCC_MOCK_FirmwareData = new FirmwareData();

        /// <summary>
        /// AKCC_MOCK_AKCC_SingleCoil_CDF
        /// </summary>
        public string AKCC_MOCK_AKCC_SingleCoil_CDF = "./Mock_Data_AKCC/084B4082-AK-CC55 Single Coil_1.53.cdf";

        /// <summary>
        /// AKCC_MOCK_AKCC_MultiCoil_CDF
        /// </summary>
        public string AKCC_MOCK_AKCC_MultiCoil_CDF = "./Mock_Data_AKCC/084B4084-AK-CC55 Multi Coil_1.83.cdf";

        /// <summary>
        /// AKCC_MOCK_AKCC_CompactCoil_CDF
        /// </summary>
        public string AKCC_MOCK_AKCC_CompactCoil_CDF = "./Mock_Data_AKCC/084B4081-AK-CC55 Compact_2.02.cdf";

        /// <summary>
        /// AKCC_MOCK_CheckSumValue
        /// </summary>
        public string AKCC_MOCK_CheckSumValue = "64447e35ba3b7646dd3a993aa5b8ceff";

        /// <summary>
        /// AKCC_MOCK_Value_String
        /// </summary>
        public string AKCC_MOCK_Value_String = "1";

        /// <summary>
        /// AKCC_MOCK_connectedDeviceInfo
        /// </summary>
        public ConnectedDeviceInfo AKCC_MOCK_connectedDeviceInfo = new ConnectedDeviceInfo();

        /// <summary>
        /// AKCC_MOCK_DeviceType. 
        /// </summary>
        public string AKCC_MOCK_DeviceType = string.Empty;

        /// <summary>
        /// AKCC_MOCK_DeviceStatus
        /// </summary>
        public bool AKCC_MOCK_DeviceStatus = true;
        
        /// <summary>
        /// AKCC_MOCK_ParameterCollection
        /// </summary>
        public ConcurrentDictionary<string, IParameter> AKCC_MOCK_ParameterCollection = new ConcurrentDictionary<string, IParameter>();

        /// <summary>
        /// AKCC_MOCK_enumVisibility
        /// </summary>
        public List<string> AKCC_MOCK_enumVisibility = new List<string>();

        /// <summary>
        /// XML FilePath
        /// </summary>
        public string AKCC25_MOCK_XMLFilePath = "./Mock_Data_AKCC/AKCC25XML.xml";

        /// <summary>
        /// CBK FilePath
        /// </summary>
        public string AKCC25_MOCK_CBKFilePath = "./Mock_Data_AKCC/AKCC25XML.cbk";

        /// <summary>
        /// AKCC25_OEMS_FILEPATH
        /// </summary>
        public string AKCC25_OEMS_FILEPATH = "./Mock_Data_AKCC/OPMODE.JSO";

        /// <summary>
        /// AKCC_MOCK_Modbus
        /// </summary>
        public Dictionary<string, string> AKCC_MOCK_Modbus = new Dictionary<string, string>()
        {
            { "PROTOCOL", "Modbus" },
            { "BAUDRATE", "19200" },
            { "MODBUSADDRESS", "1" },
            { "PARITYBIT", "Even" },
            { "STOPBIT", "One" }
        };
    }
}
