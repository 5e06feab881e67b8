-- Parameters of the EETc and EETa (made into Dorrevia.EETa.db3 at build time).
-- Key column: VariableName. ModelCodeValue 15 is in every EET query (ERCDAMgr.GetQuery).
-- Visibility: "Evap Temp" is shown while S2 is the evaporator sensor, "Condenser Temp" while it
-- is the condenser sensor. "Relay 1 Switch" is bit 0 of the relay test word, PNU 340.
CREATE TABLE tblParameters (
  Name TEXT, VariableName TEXT, GroupName TEXT, PNU INT, MenuCode TEXT, DefaultValue REAL, Min REAL, Max REAL,
  Unit TEXT, Decimal INTEGER, Datatype TEXT, Enum TEXT, BitPosition INTEGER, ReadOnly INTEGER, Visibility TEXT,
  ModelCodeValue INTEGER, User TEXT);
INSERT INTO tblParameters VALUES
  ('Software version', 'Software version', 'Service', 2003, 'SoF', 0, 0, 99.99, '', 100, 'Float', '', NULL, 1, NULL, 15, '1,2,3'),
  ('Sensor Type', 'Sensor Type', 'Assignments', 101, 'SEn', 0, 0, 1, '', 1, 'enum', '0:NTC,1:PTC', NULL, 0, NULL, 15, '1,2,3'),
  ('Main Voltage', 'Main Voltage', 'Assignments', 102, 'UoL', 1, 0, 1, '', 1, 'enum', '0:120V,1:230V', NULL, 0, NULL, 15, '1,2,3'),
  ('S2 Configuration', 'S2_Configuration', 'Assignments', 103, 'S2C', 0, 0, 1, '', 1, 'enum', '0:Evaporator,1:Condenser', NULL, 0, NULL, 15, '1,2,3'),
  ('Operating mode', 'Operating_mode', 'Thermostat', 104, 'oPE', 1, 0, 1, '', 1, 'enum', '0:Manual Mode,1:Normal Mode', NULL, 0, NULL, 15, '1,2,3'),
  ('Lowest Temperature Limit', 'Lowest Temperature Limit', 'Thermostat', 105, 'LLi', -30, -40, 20, '°C', 100, 'Float', '', NULL, 0, NULL, 15, '1,2,3'),
  ('Evap Temp', 'Evap Temp', 'Thermostat', 1001, 'EVt', 0, -50, 100, '°C', 100, 'Float', '', NULL, 1, 'S2_Configuration == 0', 15, '1,2,3'),
  ('Condenser Temp', 'Condenser Temp', 'Compressor', 1002, 'Cdt', 0, -50, 100, '°C', 100, 'Float', '', NULL, 1, 'S2_Configuration == 1', 15, '1,2,3'),
  ('Relay 1 Switch', 'Relay 1 Switch', 'Test Mode', 340, 'rL1', 0, 0, 1, '', 1, 'BIT', '0:Off,1:On', 0, 0, NULL, 15, '1,2,3');
