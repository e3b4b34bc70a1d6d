-- The system database: APPDATA/Sm.mdb, the modems and their AT dialogs. SQLite file read through
-- the Jet stand-in (stubs/JetOleDb), typed as Site.sql is.

CREATE TABLE SystemModems (
  ID        INTEGER PRIMARY KEY AUTOINCREMENT,
  ModemName TEXT(255) COLLATE NOCASE NOT NULL UNIQUE
);

-- one dialog step: CommandType is the ModemCommand (0 Init, 1 Dial), Prog its place 1, 2, ...
CREATE TABLE ModemItems (
  ModemId          INT NOT NULL REFERENCES SystemModems (ID) ON DELETE CASCADE,
  MessageToSend    TEXT(255) COLLATE NOCASE,
  MessageToReceive TEXT(255) COLLATE NOCASE,
  CommandType      INT NOT NULL DEFAULT 0,
  Prog             INT NOT NULL,
  PRIMARY KEY (ModemId, Prog)
);

CREATE VIEW Vw_SystemModems AS
SELECT SystemModems.ID AS ModemId, SystemModems.ModemName, ModemItems.Prog, ModemItems.CommandType,
       ModemItems.MessageToSend, ModemItems.MessageToReceive
FROM SystemModems INNER JOIN ModemItems ON ModemItems.ModemId = SystemModems.ID
ORDER BY SystemModems.ModemName, ModemItems.Prog;

-- the dialog a modem without its own gets
INSERT INTO SystemModems (ID, ModemName) VALUES (1, 'TEMPLATE MODEM');
INSERT INTO ModemItems (ModemId, MessageToSend, MessageToReceive, CommandType, Prog) VALUES
(1, 'ATZ', 'OK', 0, 1),
(1, 'ATE0V1', 'OK', 0, 2),
(1, 'ATDT', 'CONNECT', 1, 3);
