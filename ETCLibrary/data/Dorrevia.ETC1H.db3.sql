-- Parameters of the ETC1Hx family (made into Dorrevia.ETC1H.db3 at build time).
-- ModelCodeValue: bit 1 = ETC1H1, bit 2 = ETC1H2, bit 4 = ETC1H3 (ETCDAMgr.GetQuery).
-- The four "... function" and "Stop function" rows are bits of the function flag word, PNU 41;
-- each holds the whole word (ETCConfigurationMgr.GetDepedentBitParameterKeys).
-- "Default Temp Set" is the setpoint in percent of the knob range; files store it as a 10-bit count.
-- User: the user IDs that may see the row (ETCDAMgr.GetParameterList).
CREATE TABLE tblParameters (
  Name TEXT, GroupCode TEXT, PNU INT, MenuCode TEXT, DefaultValue REAL, Min REAL, Max REAL,
  Unit TEXT, Decimal INTEGER, Datatype TEXT, Enum TEXT, BitPosition INTEGER, ReadOnly INTEGER,
  ModelCodeValue INTEGER, User TEXT);
INSERT INTO tblParameters VALUES
  ('Default Temp Set', 'Thermostat', 12, '', 50, 0, 100, '%', 1, 'INT', '', NULL, 0, 7, '1,2,3'),
  ('Alarm low function', 'Alarm', 41, '', 3, 0, 65535, '', 1, 'BIT', '0:DISABLE,1:ENABLE', 0, 0, 7, '1,2,3'),
  ('Alarm high function', 'Alarm', 41, '', 3, 0, 65535, '', 1, 'BIT', '0:DISABLE,1:ENABLE', 1, 0, 7, '1,2,3'),
  ('Alarm Delay', 'Alarm', 20, '', 30, 0, 240, 'min', 1, 'INT', '', NULL, 0, 7, '1,2,3'),
  ('Max Runtime function', 'Compressor', 41, '', 3, 0, 65535, '', 1, 'BIT', '0:DISABLE,1:ENABLE', 8, 0, 7, '1,2,3'),
  ('Max Runtime', 'Compressor', 21, '', 120, 0, 1440, 'min', 1, 'INT', '', NULL, 0, 7, '1,2,3'),
  ('Stop function', 'Compressor', 41, '', 3, 0, 65535, '', 1, 'BIT', '0:DISABLE,1:ENABLE', 11, 0, 7, '1,2,3'),
  ('Defrost Method (name)', 'Defrost', 26, '', 1, 0, 3, '', 1, 'ENUM', '0:Off,1:Time,2:Time and temperature,3:Temperature', NULL, 0, 7, '1,2,3'),
  ('Defrost Terminate Temperature', 'Defrost', 27, '', 8, -10, 30, '°C', 10, 'Float', '', NULL, 0, 7, '1,2,3'),
  ('Drip-off Time', 'Defrost', 28, '', 2, 0, 60, 'min', 1, 'INT', '', NULL, 0, 7, '1,2,3'),
  ('Application ID', 'Information (for internal use)', 8, '', 1, 1, 21, '', 1, 'INT', '', NULL, 0, 7, '1,2,3'),
  ('Hardware version', 'Information (for internal use)', 7, '', 409, 406, 411, '', 1, 'INT', '', NULL, 0, 7, '1,2,3');
