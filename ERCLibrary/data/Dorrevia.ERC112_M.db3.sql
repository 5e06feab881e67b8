-- Parameters of the ERC111 and ERC112 (made into Dorrevia.ERC112_M.db3 at build time).
-- Key column: VariableName. ModelCodeValue: bit 1 = variant A, 4 = C, 8 = D (ERCDAMgr.GetQuery).
-- Decimal: the register holds value x Decimal; ReadOnly 1 rows are not written to settings files.
-- "Access Set point" (32868 = 32768 + 100) is the access level of "Set point", on the ERC112 only.
-- User: the user IDs that may see the row (ERCDAMgr.GetParameterList).
CREATE TABLE tblParameters (
  Name TEXT, VariableName TEXT, GroupName TEXT, PNU INT, MenuCode TEXT, DefaultValue REAL, Min REAL, Max REAL,
  Unit TEXT, Decimal INTEGER, Datatype TEXT, Enum TEXT, BitPosition INTEGER, ReadOnly INTEGER, Visibility TEXT,
  ModelCodeValue INTEGER, User TEXT);
INSERT INTO tblParameters VALUES
  ('Set point', 'Set point', 'Thermostat', 100, 'SEt', 4, -40, 40, '°C', 100, 'Float', '', NULL, 0, NULL, 13, '1,2,3'),
  ('Differential', 'Differential', 'Thermostat', 101, 'dif', 2, 0.1, 20, 'K', 100, 'Float', '', NULL, 0, NULL, 13, '1,2,3'),
  ('S1 Config', 'S1 Config', 'Assignments', 2021, 'S1C', 0, 0, 1, '', 1, 'enum', '0:Air,1:Evaporator', NULL, 0, NULL, 13, '1,2,3'),
  ('OEM Code Low', 'OEM Code Low', 'Service', 2013, 'oCL', 0, 0, 9999, '', 1, 'INT', '', NULL, 0, NULL, 13, '1,2,3'),
  ('Order No Low', 'Order No Low', 'Status', 2011, 'onL', 0, 0, 9999, '', 1, 'INT', '', NULL, 1, NULL, 13, '1,2,3'),
  ('Database version', 'Database version', 'Status', 2611, 'dbV', 0, 0, 99.99, '', 100, 'Float', '', NULL, 1, NULL, 13, '1,2,3'),
  ('S1 Temp', 'S1 Temp', 'Status', 2501, 'S1t', 0, -50, 100, '°C', 100, 'Float', '', NULL, 1, NULL, 13, '1,2,3'),
  ('DOs Status (Relay 1)', 'DOs Status (Relay 1)', 'Status', 2601, 'dO1', 0, 0, 1, '', 1, 'BIT', '0:Off,1:On', 0, 1, NULL, 13, '1,2,3'),
  ('High temp alarm', 'High temp alarm', 'Status', 2602, 'A01', 0, 0, 1, '', 1, 'BIT', '0:Off,1:On', 0, 1, NULL, 13, '1,2,3'),
  ('Accumulated Compressor run time', 'Accumulated Compressor run time', 'Status', 2620, 'CrH', 0, 0, 9999, 'hour', 1, 'INT', '', 0, 1, NULL, 13, '1,2,3'),
  ('Access Set point', 'Access Set point', 'Access Thermostat', 32868, '  A', 3, 0, 3, '', 1, 'ALENUM', '0:--,1:WO,2:RO,3:RW', NULL, 0, NULL, 12, '1,2,3');
