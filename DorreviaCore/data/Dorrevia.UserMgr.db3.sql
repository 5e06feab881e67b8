-- User database (made into Dorrevia.UserMgr.db3 at build time; Settings.Init copies it into the
-- application-data folder, where UserMgr and the product DAMgrs open it).
-- UserID: the product DAMgrs keep a parameter when its tblParameters.User column contains the ID
-- of the signed-in user, so a column of '1,2,3' shows the parameter to all three users.
-- Password: UserMgr's Encrypt of the empty password ("no password set yet"); the Settings window
-- reads it back with GetPasswordFor and sets a real one with UpdatePassword.
-- tblUserFeatures.FeatureID holds a comma-separated list of tblFeatures IDs; no features are
-- granted here.
CREATE TABLE tblUserDetails (UserID INTEGER PRIMARY KEY, UserName TEXT NOT NULL UNIQUE, Password TEXT);
CREATE TABLE tblFeatures (FeatureID INTEGER PRIMARY KEY, Feature TEXT NOT NULL);
CREATE TABLE tblUserFeatures (UserID INTEGER NOT NULL REFERENCES tblUserDetails(UserID), FeatureID TEXT);
INSERT INTO tblUserDetails VALUES
  (1, 'User', 'SZSQiVkZ6ao='),
  (2, 'Admin', 'SZSQiVkZ6ao='),
  (3, 'Automation', 'SZSQiVkZ6ao=');
