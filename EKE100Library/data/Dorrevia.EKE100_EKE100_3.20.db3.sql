-- Parameters of the EKE-100 "EKE-100 1V", software 3.20 (Dorrevia.EKE100_EKE100_3.20.db3), columns as
-- for 3.10. Against 3.10: the maximum superheat range widens, the start-up time is gone
-- and a start-up delay is new.
CREATE TABLE tblParameters (
  VariableName TEXT, Name TEXT, GroupName TEXT, PNU INT, MenuCode TEXT, DefaultValue REAL,
  Min REAL, Max REAL, Unit TEXT, Decimal INTEGER, Datatype TEXT, Enum TEXT, BitPosition INTEGER,
  ReadOnly INTEGER, Visibility TEXT, User TEXT DEFAULT '1,2,3', QuickParameters TEXT);
INSERT INTO tblParameters (VariableName, Name, GroupName, PNU, MenuCode, DefaultValue, Min, Max, Unit,
  Decimal, Datatype, Enum, BitPosition, ReadOnly) VALUES
  ('Par_Main_switch', 'Main switch', 'EKE-100|Service', 3001, 'r12', 0, 0, 1, '', 1, 'ENUM', '0:Stop,1:Start', NULL, 0),
  ('Params_Hardware_Variant', 'Hardware variant', 'EKE-100|Service', 5087, 'o61', 1, 1, 2, '', 1, 'ENUM', '1:1V,2:2V', NULL, 1),
  ('Par_Operation_mode_A', 'Operation mode', 'EKE-100|Control', 3020, 'n01', 0, 0, 2, '', 1, 'ENUM', '0:Superheat,1:Pressure,2:Manual', NULL, 0),
  ('Par_Refrigerant', 'Refrigerant', 'EKE-100|Control', 3021, 'o30', 1, 0, 3, '', 1, 'ENUM', '0:None,1:R134a,2:R404A,3:R744', NULL, 0),
  ('Par_SH_Reference', 'Superheat reference', 'EKE-100|Reference', 3031, 'n10', 6, 2, 20, 'K', 10, 'FLOAT', '', NULL, 0),
  ('Par_ShMin', 'Minimum superheat', 'EKE-100|Reference', 3032, 'n11', 5, 2, 20, 'K', 10, 'FLOAT', '', NULL, 0),
  ('Par_ShMax', 'Maximum superheat', 'EKE-100|Reference', 3033, 'n12', 9, 2, 25, 'K', 10, 'FLOAT', '', NULL, 0),
  ('Par_Valve_OD_Max', 'Maximum valve opening', 'EKE-100|Valve', 3040, 'n32', 100, 0, 100, '%', 1, 'INT', '', NULL, 0),
  ('Par_Pressure_Max', 'Pressure transmitter maximum', 'EKE-100|Sensors', 3050, 'o20', 12, -1, 60, 'bar', 10, 'FLOAT', '', NULL, 0),
  ('Par_StartUp_Delay', 'Start-up delay', 'EKE-100|Control', 3061, 'n16', 10, 0, 300, 's', 1, 'INT', '', NULL, 0),
  ('Alm_Sensor_Error', 'Sensor error', 'EKE-100|Alarms', 1501, 'A01', 0, 0, 1, '', 1, 'BIT', '0:Off,1:On', 0, 1),
  ('Alm_Low_SH', 'Low superheat', 'EKE-100|Alarms', 1501, 'A02', 0, 0, 1, '', 1, 'BIT', '0:Off,1:On', 1, 1);
UPDATE tblParameters SET QuickParameters = 'QuickScreen1Parameter1' WHERE VariableName = 'Par_Operation_mode_A';
UPDATE tblParameters SET QuickParameters = 'QuickScreen1Parameter2' WHERE VariableName = 'Par_Refrigerant';
UPDATE tblParameters SET QuickParameters = 'QuickScreen1Parameter3' WHERE VariableName = 'Par_SH_Reference';
UPDATE tblParameters SET QuickParameters = 'QuickScreen2Parameter1' WHERE VariableName = 'Par_Pressure_Max';
