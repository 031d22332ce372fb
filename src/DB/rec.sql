-- Schema of rec.sqlite: one table per entity of DB/RecModel.
CREATE TABLE IF NOT EXISTS BString (
  DevSerialNum TEXT NOT NULL,
  StringIdx INTEGER NOT NULL,
  Name TEXT,
  Model TEXT,
  NumOfCell INTEGER,
  ImRef INTEGER,
  ImUp1 INTEGER,
  ImUp2 INTEGER,
  VoltRef INTEGER,
  VoltLo INTEGER,
  ModTime DATETIME,
  TransferTime DATETIME,
  VaModTime DATETIME,
  VaTransferTime DATETIME,
  PRIMARY KEY (DevSerialNum, StringIdx)
);
CREATE TABLE IF NOT EXISTS BRound (
  DevSerialNum TEXT NOT NULL,
  StringIdx INTEGER NOT NULL,
  RoundIdx INTEGER NOT NULL,
  NumOfRec INTEGER,
  ImAvg TEXT,
  ModTime DATETIME,
  TransferTime DATETIME,
  PRIMARY KEY (DevSerialNum, StringIdx, RoundIdx)
);
CREATE TABLE IF NOT EXISTS BRecIm (
  DevSerialNum TEXT NOT NULL,
  StringIdx INTEGER NOT NULL,
  RoundIdx INTEGER NOT NULL,
  CellIdx INTEGER NOT NULL,
  Impedance TEXT,
  Volt TEXT,
  Temp TEXT,
  Time DATETIME,
  ImMicro INTEGER,
  VoltMilli INTEGER,
  TempCenti INTEGER,
  PRIMARY KEY (DevSerialNum, StringIdx, RoundIdx, CellIdx)
);
CREATE TABLE IF NOT EXISTS BRecVa (
  DevSerialNum TEXT NOT NULL,
  StringIdx INTEGER NOT NULL,
  Idx INTEGER NOT NULL,
  Mode TEXT,
  Main TEXT,
  Sub TEXT,
  Time DATETIME,
  MainMilli INTEGER,
  SubMilli INTEGER,
  PRIMARY KEY (DevSerialNum, StringIdx, Idx)
);
