-- A parameter table that has the DynMin column (the tests check for that column only).
CREATE TABLE tblParameters(DynMin varchar(10));
