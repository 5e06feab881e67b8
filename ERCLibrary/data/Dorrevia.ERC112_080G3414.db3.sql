-- Parameters of the ERC112D VSC, code number 080G3414 (made into Dorrevia.ERC112_080G3414.db3 at build time).
-- Key column: VariableName. ModelCodeValue: bit 8 = variant D (ERCDAMgr.GetQuery).
CREATE TABLE tblParameters (
  Name TEXT, VariableName TEXT, GroupName TEXT, PNU INT, MenuCode TEXT, DefaultValue REAL, Min REAL, Max REAL,
  Unit TEXT, Decimal INTEGER, Datatype TEXT, Enum TEXT, BitPosition INTEGER, ReadOnly INTEGER, Visibility TEXT,
  ModelCodeValue INTEGER, User TEXT);
INSERT INTO tblParameters VALUES
  ('Set point', 'Set point', 'Thermostat', 100, 'SEt', 4, -40, 40, '°C', 100, 'Float', '', NULL, 0, NULL, 8, '1,2,3'),
  ('Differential', 'Differential', 'Thermostat', 101, 'dif', 2, 0.1, 20, 'K', 100, 'Float', '', NULL, 0, NULL, 8, '1,2,3'),
  ('Order No Low', 'Order No Low', 'Status', 2011, 'onL', 0, 0, 9999, '', 1, 'INT', '', NULL, 1, NULL, 8, '1,2,3'),
  ('Database version', 'Database version', 'Status', 2611, 'dbV', 0, 0, 99.99, '', 100, 'Float', '', NULL, 1, NULL, 8, '1,2,3');
