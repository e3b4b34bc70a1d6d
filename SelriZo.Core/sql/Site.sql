-- The site database: TEMPLATE_SITE/Default.mdb, copied for every new site. SQLite file read
-- through the Jet stand-in (stubs/JetOleDb). INT is Jet's Long, INTEGER PRIMARY KEY AUTOINCREMENT
-- its AutoNumber, YESNO, DATETIME, TEXT and LONGTEXT (Memo) its other types; text compares
-- without case as in Jet. Children go with their parent by cascade: the code never deletes them.

CREATE TABLE Site (
  ID              INTEGER PRIMARY KEY AUTOINCREMENT,
  SiteName        TEXT(255) COLLATE NOCASE,
  Description     TEXT(255) COLLATE NOCASE,
  ConfiguratorPwd TEXT(50) COLLATE NOCASE,
  User1Pwd        TEXT(50) COLLATE NOCASE,
  User2Pwd        TEXT(50) COLLATE NOCASE,
  User3Pwd        TEXT(50) COLLATE NOCASE
);

CREATE TABLE Controllers (
  ID                 INTEGER PRIMARY KEY AUTOINCREMENT,
  DeviceName         TEXT(255) COLLATE NOCASE,
  Description        TEXT(255) COLLATE NOCASE,
  [Password]         TEXT(50) COLLATE NOCASE,
  Location           TEXT(255) COLLATE NOCASE,
  Address            INT NOT NULL DEFAULT 0,
  [Group]            INT NOT NULL DEFAULT 0,
  PassCode           TEXT(50) COLLATE NOCASE,
  ControllerType     INT NOT NULL DEFAULT 0,
  MasterAddress      INT NOT NULL DEFAULT 0,
  MasterPassword     TEXT(50) COLLATE NOCASE,
  CommunicationType  INT NOT NULL DEFAULT 0,
  ComPort            TEXT(50) COLLATE NOCASE,
  BaudRate           INT NOT NULL DEFAULT 0,
  IpAddress          TEXT(50) COLLATE NOCASE,
  TcpPort            INT NOT NULL DEFAULT 0,
  ModemName          TEXT(255) COLLATE NOCASE,
  PhoneNumber        TEXT(50) COLLATE NOCASE,
  APB                INT NOT NULL DEFAULT 0,
  Buzzer             YESNO NOT NULL DEFAULT 0,
  UsbMode            INT NOT NULL DEFAULT 0,
  RealTime           TEXT(50) COLLATE NOCASE,
  ModemUse           TEXT(50) COLLATE NOCASE,
  HashKey            INT,
  LastRtStamp        TEXT(50) COLLATE NOCASE,
  ConfigImage        LONGTEXT,
  MasterControllerId INT NOT NULL DEFAULT 0,
  FacilityCode       TEXT(50) COLLATE NOCASE,
  ModemInitString    TEXT(255) COLLATE NOCASE,
  DelayBeforeReply   INT NOT NULL DEFAULT 0,
  Rs232ComMode       INT NOT NULL DEFAULT 0
);

CREATE TABLE ControllerPeriods (
  ControllerID INT NOT NULL REFERENCES Controllers (ID) ON DELETE CASCADE,
  PeriodID     INT NOT NULL,
  UsedSubZones INT NOT NULL DEFAULT 0,
  DaysValidity INT NOT NULL DEFAULT 0,
  PRIMARY KEY (ControllerID, PeriodID)
);

-- minutes from midnight
CREATE TABLE TimePeriodZones (
  ControllerID INT NOT NULL,
  PeriodID     INT NOT NULL,
  SubZoneID    INT NOT NULL,
  StartMinute  INT NOT NULL DEFAULT 0,
  EndMinute    INT NOT NULL DEFAULT 0,
  PRIMARY KEY (ControllerID, PeriodID, SubZoneID),
  FOREIGN KEY (ControllerID, PeriodID) REFERENCES ControllerPeriods (ControllerID, PeriodID) ON DELETE CASCADE
);

CREATE TABLE ControllerRelays (
  ControllerID  INT NOT NULL REFERENCES Controllers (ID) ON DELETE CASCADE,
  RelayID       INT NOT NULL,
  OperationMode INT NOT NULL DEFAULT 0,
  TimeValue     INT NOT NULL DEFAULT 0,
  ReaderType    INT NOT NULL DEFAULT 0,
  Description   TEXT(255) COLLATE NOCASE,
  PRIMARY KEY (ControllerID, RelayID)
);

CREATE TABLE Users (
  ID              INTEGER PRIMARY KEY AUTOINCREMENT,
  FirstName       TEXT(50) COLLATE NOCASE,
  LastName        TEXT(50) COLLATE NOCASE,
  Address         TEXT(255) COLLATE NOCASE,
  Phone           TEXT(50) COLLATE NOCASE,
  Mobile          TEXT(50) COLLATE NOCASE,
  TimeScheduleID  INT NOT NULL DEFAULT 0,
  PictureFilename TEXT(255) COLLATE NOCASE,
  Status          INT NOT NULL DEFAULT 0,
  [Notes]         LONGTEXT COLLATE NOCASE
);

CREATE TABLE UserGroups (
  UserID        INT NOT NULL REFERENCES Users (ID) ON DELETE CASCADE,
  RalrefenGroup INT NOT NULL,
  PRIMARY KEY (UserID, RalrefenGroup)
);

-- a code belongs to one user; Prog is the user's slot 1..3
CREATE TABLE UserTransmitters (
  TransmitterCode TEXT(50) COLLATE NOCASE NOT NULL PRIMARY KEY,
  UserID          INT NOT NULL REFERENCES Users (ID) ON DELETE CASCADE,
  TransmitterType INT NOT NULL DEFAULT 0,
  ButtonsNumber   INT NOT NULL DEFAULT 0,
  Prog            INT NOT NULL DEFAULT 0
);

CREATE TABLE TransmitterButtons (
  TransmitterCode TEXT(50) COLLATE NOCASE NOT NULL REFERENCES UserTransmitters (TransmitterCode) ON DELETE CASCADE,
  ButtonProg      INT NOT NULL,
  Relay           INT NOT NULL DEFAULT 0,
  RalrefenGroup   INT NOT NULL DEFAULT 0,
  PRIMARY KEY (TransmitterCode, ButtonProg)
);

CREATE TABLE UserWiegands (
  WiegandCode TEXT(50) COLLATE NOCASE NOT NULL PRIMARY KEY,
  UserID      INT NOT NULL REFERENCES Users (ID) ON DELETE CASCADE,
  Prog        INT NOT NULL DEFAULT 0
);

CREATE TABLE WiegandGroups (
  WiegandCode   TEXT(50) COLLATE NOCASE NOT NULL REFERENCES UserWiegands (WiegandCode) ON DELETE CASCADE,
  RalrefenGroup INT NOT NULL,
  PRIMARY KEY (WiegandCode, RalrefenGroup)
);

-- SourceDeviceId is the controller's ID, UserId the user's (0 for none): no keys, the log stays
CREATE TABLE Events (
  ID                  INTEGER PRIMARY KEY AUTOINCREMENT,
  EventDate           DATETIME NOT NULL,
  EventTypeId         INT NOT NULL DEFAULT 0,
  SourceTypeId        INT NOT NULL DEFAULT 0,
  Details             TEXT(255) COLLATE NOCASE,
  SourceDeviceCode    TEXT(50) COLLATE NOCASE,
  SourceDeviceId      INT NOT NULL DEFAULT 0,
  SourceDeviceGroup   INT NOT NULL DEFAULT 0,
  SourceDeviceAddress INT NOT NULL DEFAULT 0,
  EventIdStamp        INT NOT NULL DEFAULT 0,
  UserId              INT NOT NULL DEFAULT 0
);
CREATE INDEX EventsEventDate ON Events (EventDate);

CREATE VIEW Vw_ControllersList AS
SELECT Controllers.ID, Controllers.DeviceName, Controllers.Description, Controllers.Location,
       Controllers.Address, Controllers.[Group], Controllers.ControllerType, Controllers.CommunicationType
FROM Controllers;

CREATE VIEW Vw_Events AS
SELECT Events.ID, Events.EventDate, Events.EventTypeId, Events.SourceTypeId, Events.SourceDeviceCode,
       Users.FirstName || ' ' || Users.LastName AS LongName, Users.LastName AS UserName,
       Controllers.Location, Events.SourceDeviceId, Events.SourceDeviceAddress, Events.SourceDeviceGroup AS SiteGroup,
       Controllers.DeviceName AS Source, Controllers.Address AS SourceAddress, Controllers.DeviceName,
       Events.Details, Events.UserId, Users.PictureFilename
FROM (Events LEFT JOIN Users ON Users.ID = Events.UserId)
     LEFT JOIN Controllers ON Controllers.ID = Events.SourceDeviceId;

-- the users with their first three transmitter and Wiegand codes
CREATE VIEW Vw_UsersList AS
SELECT Users.*,
  (SELECT TransmitterCode FROM UserTransmitters WHERE UserID = Users.ID AND Prog = 1) AS Transmitter1,
  (SELECT TransmitterCode FROM UserTransmitters WHERE UserID = Users.ID AND Prog = 2) AS Transmitter2,
  (SELECT TransmitterCode FROM UserTransmitters WHERE UserID = Users.ID AND Prog = 3) AS Transmitter3,
  (SELECT WiegandCode FROM UserWiegands WHERE UserID = Users.ID AND Prog = 1) AS Wiegand1,
  (SELECT WiegandCode FROM UserWiegands WHERE UserID = Users.ID AND Prog = 2) AS Wiegand2,
  (SELECT WiegandCode FROM UserWiegands WHERE UserID = Users.ID AND Prog = 3) AS Wiegand3
FROM Users;

-- Jet's saved queries, run by name as stored procedures; parameters bind by position
CREATE TABLE SavedQueries (
  Name    TEXT(64) COLLATE NOCASE NOT NULL PRIMARY KEY,
  SqlText LONGTEXT NOT NULL
);

INSERT INTO SavedQueries (Name, SqlText) VALUES
('p_GetNewIdentity', 'SELECT @@IDENTITY'),
('p_DeleteUserById', 'DELETE FROM Users WHERE ID = @User_Id'),
('p_DeleteAllUsers', 'DELETE FROM Users'),
('p_DeleteAllEvents', 'DELETE FROM Events'),
('p_GetUserBodyById', 'SELECT * FROM Users WHERE ID = @UserId'),
('p_GetUserGroupsById', 'SELECT * FROM UserGroups WHERE UserID = @User_Id ORDER BY RalrefenGroup'),
('p_GetUserTransmittersById', 'SELECT * FROM UserTransmitters WHERE UserID = @User_Id ORDER BY Prog'),
('p_GetTransmitterButtonsByCode', 'SELECT * FROM TransmitterButtons WHERE TransmitterCode = @Code ORDER BY ButtonProg'),
('p_GetUserWiegandsById', 'SELECT * FROM UserWiegands WHERE UserID = @User_Id ORDER BY Prog'),
('p_GetWiegandGroupsByCode', 'SELECT * FROM WiegandGroups WHERE WiegandCode = @Code ORDER BY RalrefenGroup'),
('p_GetUserIdByTransmitterCode', 'SELECT UserID FROM UserTransmitters WHERE TransmitterCode = @Code'),
('p_GetUserIdByWiegandCode', 'SELECT UserID FROM UserWiegands WHERE WiegandCode = @Code'),
('p_GetTodayEventsListById', 'SELECT * FROM Vw_Events WHERE date(EventDate) = date(''now'', ''localtime'') AND ID > @Event_Id ORDER BY ID'),
('p_VwUsersList', 'SELECT * FROM Vw_UsersList ORDER BY ID'),
('p_GetUsersListByRalrefenGroup', 'SELECT * FROM Vw_UsersList WHERE ID IN (SELECT UserID FROM UserGroups WHERE RalrefenGroup = @Ralrefen_Group) ORDER BY ID'),
-- what a controller of the group holds: the transmitters of the group's users (RalrefenType 0),
-- each with its four buttons' group and relay, then the Wiegand cards of the group (RalrefenType 1):
-- a card's own groups, or those of its user's first card, which the forms keep for all the cards
('pVw_RalrefenUsers', 'SELECT 0 AS RalrefenType, t.TransmitterCode AS Code, t.TransmitterType, u.Status, u.TimeScheduleID,
  COALESCE((SELECT RalrefenGroup FROM TransmitterButtons b WHERE b.TransmitterCode = t.TransmitterCode AND b.ButtonProg = 1), 0) AS B1Group,
  COALESCE((SELECT Relay FROM TransmitterButtons b WHERE b.TransmitterCode = t.TransmitterCode AND b.ButtonProg = 1), 0) AS B1Relay,
  COALESCE((SELECT RalrefenGroup FROM TransmitterButtons b WHERE b.TransmitterCode = t.TransmitterCode AND b.ButtonProg = 2), 0) AS B2Group,
  COALESCE((SELECT Relay FROM TransmitterButtons b WHERE b.TransmitterCode = t.TransmitterCode AND b.ButtonProg = 2), 0) AS B2Relay,
  COALESCE((SELECT RalrefenGroup FROM TransmitterButtons b WHERE b.TransmitterCode = t.TransmitterCode AND b.ButtonProg = 3), 0) AS B3Group,
  COALESCE((SELECT Relay FROM TransmitterButtons b WHERE b.TransmitterCode = t.TransmitterCode AND b.ButtonProg = 3), 0) AS B3Relay,
  COALESCE((SELECT RalrefenGroup FROM TransmitterButtons b WHERE b.TransmitterCode = t.TransmitterCode AND b.ButtonProg = 4), 0) AS B4Group,
  COALESCE((SELECT Relay FROM TransmitterButtons b WHERE b.TransmitterCode = t.TransmitterCode AND b.ButtonProg = 4), 0) AS B4Relay
FROM UserTransmitters t INNER JOIN Users u ON u.ID = t.UserID
WHERE t.UserID IN (SELECT UserID FROM UserGroups WHERE RalrefenGroup = @RalrefenGroup)
UNION ALL
SELECT 1, w.WiegandCode, 0, u.Status, u.TimeScheduleID, 0, 0, 0, 0, 0, 0, 0, 0
FROM UserWiegands w INNER JOIN Users u ON u.ID = w.UserID
WHERE w.WiegandCode IN (SELECT WiegandCode FROM WiegandGroups WHERE RalrefenGroup = @RalrefenGroup)
  OR w.UserID IN (SELECT f.UserID FROM UserWiegands f INNER JOIN WiegandGroups g ON g.WiegandCode = f.WiegandCode WHERE f.Prog = 1 AND g.RalrefenGroup = @RalrefenGroup)
ORDER BY RalrefenType, Code');
