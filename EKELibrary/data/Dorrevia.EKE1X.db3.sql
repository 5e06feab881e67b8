-- Parameters of the EKE1x family (made into Dorrevia.EKE1X.db3 at build time), one database for
-- the four variants EKE 1A..1D (EKEDAMgr.GetQuery reads every row but 'BITS').
-- Decimal is the divisor between the controller's raw value and the shown value (WriteInstData).
-- The Alm_ rows are bits of the alarm word PNU 1500 (BitPosition, ResolveValue).
-- Visibility/EnumVisibility: rules of VisibilityRule; '0' hides a row, 'n$rule' shows choice n.
-- LockedByMainSwitch: changed only with the main switch off. User: user IDs that see the row.
-- QuickParameters: 'QuickScreen<s>Parameter<n>' puts the row on screen s (1 application, 2 superheat
-- control, 3 inputs, 4 outputs) of the new-file setup wizard at place n (DAMgr.GetQuickParameterStrings).
CREATE TABLE tblParameters (
  VariableName TEXT, Name TEXT, GroupName TEXT, PNU INT, MenuCode TEXT, DefaultValue REAL,
  Min REAL, Max REAL, Unit TEXT, Decimal INTEGER, Datatype TEXT, Enum TEXT, BitPosition INTEGER,
  ReadOnly INTEGER, Visibility TEXT, EnumVisibility TEXT, LockedByMainSwitch TEXT, User TEXT,
  QuickParameters TEXT);
INSERT INTO tblParameters (VariableName, Name, GroupName, PNU, DefaultValue, Min, Max, Unit, Decimal,
  Datatype, Enum, BitPosition, ReadOnly) VALUES
  ('Par_main_switch', 'Main switch', 'Service', 3001, 0, 0, 1, '', 1, 'ENUM', '0:Stop,1:Start', NULL, 0),
  ('Par_Apply_defaults', 'Apply factory settings', 'Service', 3002, 0, 0, 1, '', 1, 'ENUM', '0:No,1:Yes', NULL, 0),
  ('Par_CAN_baudrate', 'CAN baud rate', 'BUS settings', 3010, 1, 0, 5, '', 1, 'ENUM', '0:20K,1:50K,2:125K,3:250K,4:500K,5:1M', NULL, 0),
  ('Par_EKE_1V_Variant', 'Variant', 'Service', 3003, 0, 0, 3, '', 1, 'ENUM', '0:EKE 1A,1:EKE 1B,2:EKE 1C,3:EKE 1D', NULL, 1),
  ('Par_ApplicationSelect', 'Application', 'Control basic', 3020, 0, 0, 5, '', 1, 'ENUM', '0:Cooling,1:Freezing,2:Chiller,3:Heat pump,4:Reversible heat pump,5:Other', NULL, 0),
  ('Par_Refrigerant_A1', 'Refrigerant', 'Control basic', 3021, 1, 0, 3, '', 1, 'ENUM', '0:None,1:R134a,2:R404A,3:R744', NULL, 0),
  ('Par_ShRef_Mode', 'Superheat reference mode', 'Reference', 3030, 1, 0, 3, '', 1, 'ENUM', '0:Fixed,1:Minimum stable,2:Load,3:Delta T', NULL, 0),
  ('Par_SH_Reference', 'Superheat reference', 'Reference', 3031, 6, 2, 20, 'K', 10, 'Float', '', NULL, 0),
  ('Par_ShMin', 'Minimum superheat', 'Reference', 3032, 5, 2, 20, 'K', 10, 'Float', '', NULL, 0),
  ('Par_ShMax', 'Maximum superheat', 'Reference', 3033, 9, 2, 20, 'K', 10, 'Float', '', NULL, 0),
  ('Par_ShClose_SetPoint', 'Superheat close limit', 'Reference', 3034, 3, 2, 6, 'K', 10, 'Float', '', NULL, 0),
  ('Par_SH_Close_Used', 'Superheat close used', 'Reference', 3035, 1, 0, 1, '', 1, 'ENUM', '0:No,1:Yes', NULL, 0),
  ('Par_ShCtrl_Kp', 'Superheat Kp', 'Control basic', 3040, 1, 0, 10, '', 100, 'Float', '', NULL, 0),
  ('Par_ShCtrl_KpT0', 'Superheat Kp T0', 'Control basic', 3041, 1.5, 0, 10, '', 100, 'Float', '', NULL, 0),
  ('Par_ShCtrl_Tn', 'Superheat Tn', 'Control basic', 3042, 90, 10, 900, 's', 1, 'INT', '', NULL, 0),
  ('Par_Overdrive', 'Overdrive', 'Control advanced', 3043, 0, 0, 100, '%', 1, 'INT', '', NULL, 0),
  ('Par_Startup_Mode', 'Start-up mode', 'Control advanced', 3050, 0, 0, 1, '', 1, 'ENUM', '0:Time,1:Superheat', NULL, 0),
  ('Par_StartUpTime', 'Start-up time', 'Control advanced', 3051, 90, 0, 600, 's', 1, 'INT', '', NULL, 0),
  ('Par_Minimum_Startup_Time', 'Minimum start-up time', 'Control advanced', 3052, 15, 0, 600, 's', 1, 'INT', '', NULL, 0),
  ('Par_StartUpOd', 'Start-up opening', 'Control advanced', 3053, 20, 10, 40, '%', 1, 'INT', '', NULL, 0),
  ('Par_MtrCtrl_Tn', 'Motor control Tn', 'Control advanced', 3054, 1800, 10, 3600, 's', 1, 'INT', '', NULL, 0),
  ('Par_MtrCtrl_Kp', 'Motor control Kp', 'Control advanced', 3055, 3, 0, 10, '', 10, 'Float', '', NULL, 0),
  ('Par_Heat_StartUpTime', 'Heating start-up time', 'Control heat pump', 3060, 90, 0, 600, 's', 1, 'INT', '', NULL, 0),
  ('Par_Heat_Minimum_Startup_Time', 'Heating minimum start-up time', 'Control heat pump', 3061, 15, 0, 600, 's', 1, 'INT', '', NULL, 0),
  ('Par_Heat_StartUpOd', 'Heating start-up opening', 'Control heat pump', 3062, 20, 10, 40, '%', 1, 'INT', '', NULL, 0),
  ('Par_Heat_SH_Reference', 'Heating superheat reference', 'Control heat pump', 3063, 6, 2, 20, 'K', 10, 'Float', '', NULL, 0),
  ('Par_Heat_ShMin', 'Heating minimum superheat', 'Control heat pump', 3064, 5, 2, 20, 'K', 10, 'Float', '', NULL, 0),
  ('Par_Heat_ShMax', 'Heating maximum superheat', 'Control heat pump', 3065, 9, 2, 20, 'K', 10, 'Float', '', NULL, 0),
  ('Par_Heat_ShClose_SetPoint', 'Heating superheat close limit', 'Control heat pump', 3066, 3, 2, 6, 'K', 10, 'Float', '', NULL, 0),
  ('Par_Heat_ShCtrl_Tn', 'Heating superheat Tn', 'Control heat pump', 3067, 90, 10, 900, 's', 1, 'INT', '', NULL, 0),
  ('Par_Heat_ShCtrl_KpT0', 'Heating superheat Kp T0', 'Control heat pump', 3068, 1.5, 0, 10, '', 100, 'Float', '', NULL, 0),
  ('Par_Heat_ShCtrl_Kp', 'Heating superheat Kp', 'Control heat pump', 3069, 1, 0, 10, '', 100, 'Float', '', NULL, 0),
  ('Par_SensorSelect', 'Sensor type', 'Sensor config', 3070, 0, 0, 1, '', 1, 'ENUM', '0:Pressure,1:Temperature', NULL, 0),
  ('Par_BS_P0', 'Backup evaporating pressure', 'Sensor config', 3071, 2, -1, 30, 'bar', 10, 'Float', '', NULL, 0),
  ('Par_Mapping_AI4_AB', 'AI4 use (1A/1B)', 'IO configuration', 3080, 0, 0, 2, '', 1, 'ENUM', '0:Off,1:Pressure,2:Temperature', NULL, 0),
  ('Par_Mapping_AI4_C', 'AI4 use (1C/1D)', 'IO configuration', 3081, 0, 0, 2, '', 1, 'ENUM', '0:Off,1:Pressure,2:Temperature', NULL, 0),
  ('Par_DI3_Config', 'DI3 configuration', 'IO configuration', 3082, 0, 0, 2, '', 1, 'ENUM', '0:Off,1:Start/stop,2:Defrost', NULL, 0),
  ('Par_ExtRef_Config', 'External reference configuration', 'IO configuration', 3083, 0, 0, 2, '', 1, 'ENUM', '0:Off,1:0-10 V,2:4-20 mA', NULL, 0),
  ('Par_DriverRef_Config', 'Driver reference configuration', 'IO configuration', 3084, 0, 0, 1, '', 1, 'ENUM', '0:Internal,1:External', NULL, 0),
  ('Alm_Config', 'Configuration error', 'Alarms', 1500, 0, 0, 1, '', 1, 'BIT', '0:Off,1:On', 0, 1),
  ('Alm_ValveConfig', 'Valve configuration error', 'Alarms', 1500, 0, 0, 1, '', 1, 'BIT', '0:Off,1:On', 3, 1),
  ('Alm_LowSH', 'Low superheat', 'Alarms', 1500, 0, 0, 1, '', 1, 'BIT', '0:Off,1:On', 5, 1),
  ('Alm_SHCtrlSignal', 'Superheat control signal missing', 'Alarms', 1500, 0, 0, 1, '', 1, 'BIT', '0:Off,1:On', 7, 1),
  ('Alm_LowSupply', 'Low supply voltage', 'Alarms', 1500, 0, 0, 1, '', 1, 'BIT', '0:Off,1:On', 8, 1),
  ('Alm_DI1Unstable', 'DI1 unstable input', 'Alarms', 1500, 0, 0, 1, '', 1, 'BIT', '0:Off,1:On', 9, 1),
  ('Alm_ValveEmSpeed', 'Valve emergency speed too fast', 'Alarms', 1500, 0, 0, 1, '', 1, 'BIT', '0:Off,1:On', 11, 1),
  ('Alm_SensorSupply', 'Sensor supply overload', 'Alarms', 1500, 0, 0, 1, '', 1, 'BIT', '0:Off,1:On', 12, 1);
-- The setup wizard's own inputs (EKEConfigurationMgr.ApplyEKERule derives the gains, start-up opening and
-- superheat limits from them). A rule '0' would hide them in the wizard too, so they have none.
INSERT INTO tblParameters (VariableName, Name, GroupName, PNU, DefaultValue, Min, Max, Unit, Decimal,
  Datatype, Enum, BitPosition, ReadOnly) VALUES
  ('Par_Wizard_valve_dim', 'Valve size', 'Wizard', 3090, 20, 1, 100, '', 1, 'INT', '', NULL, 0),
  ('Par_Wizard_temp_diff', 'Temperature difference', 'Wizard', 3091, 10, 2, 30, 'K', 1, 'INT', '', NULL, 0),
  ('Par_Wizard_heat_valve_dim', 'Heating valve size', 'Wizard', 3092, 20, 1, 100, '', 1, 'INT', '', NULL, 0);
UPDATE tblParameters SET Visibility = '0' WHERE VariableName = 'Par_Apply_defaults';
UPDATE tblParameters SET Visibility = 'Par_ShRef_Mode != 0' WHERE VariableName = 'Par_ShMin';
UPDATE tblParameters SET Visibility = 'Par_Startup_Mode == 0' WHERE VariableName = 'Par_StartUpTime';
UPDATE tblParameters SET Visibility = 'Par_Mapping_AI4_AB == 1' WHERE VariableName = 'Par_Mapping_AI4_C';
UPDATE tblParameters SET Visibility = 'Par_Mapping_AI4_C != 2' WHERE VariableName = 'Par_DI3_Config';
UPDATE tblParameters SET EnumVisibility = '2$Par_EKE_1V_Variant == 3' WHERE VariableName = 'Par_Mapping_AI4_AB';
UPDATE tblParameters SET LockedByMainSwitch = '1'
  WHERE VariableName IN ('Par_ApplicationSelect', 'Par_Refrigerant_A1', 'Par_SensorSelect');
UPDATE tblParameters SET User = '1,2,3';
UPDATE tblParameters SET QuickParameters = 'QuickScreen1Parameter1' WHERE VariableName = 'Par_ApplicationSelect';
UPDATE tblParameters SET QuickParameters = 'QuickScreen1Parameter2' WHERE VariableName = 'Par_Refrigerant_A1';
UPDATE tblParameters SET QuickParameters = 'QuickScreen2Parameter1' WHERE VariableName = 'Par_ShRef_Mode';
UPDATE tblParameters SET QuickParameters = 'QuickScreen2Parameter2' WHERE VariableName = 'Par_ShMin';
UPDATE tblParameters SET QuickParameters = 'QuickScreen2Parameter3' WHERE VariableName = 'Par_Wizard_valve_dim';
UPDATE tblParameters SET QuickParameters = 'QuickScreen2Parameter4' WHERE VariableName = 'Par_Wizard_temp_diff';
UPDATE tblParameters SET QuickParameters = 'QuickScreen2Parameter5' WHERE VariableName = 'Par_Wizard_heat_valve_dim';
UPDATE tblParameters SET QuickParameters = 'QuickScreen3Parameter1' WHERE VariableName = 'Par_SensorSelect';
UPDATE tblParameters SET QuickParameters = 'QuickScreen3Parameter2' WHERE VariableName = 'Par_Mapping_AI4_AB';
UPDATE tblParameters SET QuickParameters = 'QuickScreen3Parameter3' WHERE VariableName = 'Par_Mapping_AI4_C';
UPDATE tblParameters SET QuickParameters = 'QuickScreen3Parameter4' WHERE VariableName = 'Par_DI3_Config';
UPDATE tblParameters SET QuickParameters = 'QuickScreen4Parameter1' WHERE VariableName = 'Par_ExtRef_Config';
UPDATE tblParameters SET QuickParameters = 'QuickScreen4Parameter2' WHERE VariableName = 'Par_DriverRef_Config';
