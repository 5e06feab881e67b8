-- Parameters of the ERC211, ERC213 and ERC214 (made into Dorrevia.ERC214_M.db3 at build time).
-- Key column: VariableName. ModelCodeValue (ERCDAMgr.GetWSQuery): 7 = all three, 6 = ERC213 and ERC214.
-- Main switch: 1 = stop (programming), 2 = start (normal operation).
CREATE TABLE tblParameters (
  Name TEXT, VariableName TEXT, GroupName TEXT, PNU INT, MenuCode TEXT, DefaultValue REAL, Min REAL, Max REAL,
  Unit TEXT, Decimal INTEGER, Datatype TEXT, Enum TEXT, BitPosition INTEGER, ReadOnly INTEGER, Visibility TEXT,
  ModelCodeValue INTEGER, User TEXT);
INSERT INTO tblParameters VALUES
  ('Main switch', 'Main switch', 'Configuration', 117, 'r12', 2, 0, 2, '', 1, 'enum', '0:Service,1:Stop,2:Start', NULL, 0, NULL, 7, '1,2,3'),
  ('Set point', 'Set point', 'Reference', 100, 'SEt', 4, -50, 50, '°C', 100, 'Float', '', NULL, 0, NULL, 7, '1,2,3'),
  ('Defrost interval', 'Defrost interval', 'Defrost', 130, 'd03', 8, 0, 48, 'hour', 1, 'INT', '', NULL, 0, NULL, 6, '1,2,3'),
  ('Air temperature', 'Air temperature', 'Read outs', 1000, 'u01', 0, -50, 100, '°C', 100, 'Float', '', NULL, 1, NULL, 7, '1,2,3'),
  ('Order No Low', 'Order No Low', 'Read outs', 2011, 'onL', 0, 0, 9999, '', 1, 'INT', '', NULL, 1, NULL, 7, '1,2,3');
