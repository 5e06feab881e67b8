-- Parameters of the EKE-110 "EKE-110 1V", software 3.10 (Dorrevia.EKE110_EKE110_3.10.db3); columns
-- as in the EKE-100 databases.
CREATE TABLE tblParameters (
  VariableName TEXT, Name TEXT, GroupName TEXT, PNU INT, MenuCode TEXT, DefaultValue REAL,
  Min REAL, Max REAL, Unit TEXT, Decimal INTEGER, Datatype TEXT, Enum TEXT, BitPosition INTEGER,
  ReadOnly INTEGER, Visibility TEXT, User TEXT DEFAULT '1,2,3', QuickParameters TEXT);
INSERT INTO tblParameters (VariableName, Name, GroupName, PNU, MenuCode, DefaultValue, Min, Max, Unit,
  Decimal, Datatype, Enum, BitPosition, ReadOnly) VALUES
  ('Par_Main_switch', 'Main switch', 'EKE-110|Service', 3001, 'r12', 0, 0, 1, '', 1, 'ENUM', '0:Stop,1:Start', NULL, 0),
  ('Params_Hardware_Variant', 'Hardware variant', 'EKE-110|Service', 5087, 'o61', 1, 1, 2, '', 1, 'ENUM', '1:1V,2:2V', NULL, 1),
  ('Par_Operation_mode_A', 'Operation mode', 'EKE-110|Control', 3020, 'n01', 1, 0, 2, '', 1, 'ENUM', '0:Superheat,1:Pressure,2:Manual', NULL, 0),
  ('Par_Pressure_Reference', 'Pressure reference', 'EKE-110|Reference', 3035, 'n20', 3.5, -1, 60, 'bar', 10, 'FLOAT', '', NULL, 0),
  ('Par_Valve_OD_Max', 'Maximum valve opening', 'EKE-110|Valve', 3040, 'n32', 100, 0, 100, '%', 1, 'INT', '', NULL, 0),
  ('Par_Pressure_Max', 'Pressure transmitter maximum', 'EKE-110|Sensors', 3050, 'o20', 12, -1, 60, 'bar', 10, 'FLOAT', '', NULL, 0),
  ('Alm_Sensor_Error', 'Sensor error', 'EKE-110|Alarms', 1501, 'A01', 0, 0, 1, '', 1, 'BIT', '0:Off,1:On', 0, 1);
UPDATE tblParameters SET QuickParameters = 'QuickScreen1Parameter1' WHERE VariableName = 'Par_Operation_mode_A';
UPDATE tblParameters SET QuickParameters = 'QuickScreen1Parameter2' WHERE VariableName = 'Par_Pressure_Reference';
UPDATE tblParameters SET QuickParameters = 'QuickScreen2Parameter1' WHERE VariableName = 'Par_Pressure_Max';
