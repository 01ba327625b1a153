-- Tables and stored procedures of database Personal (MariaDB). Loaded by ./setup.
-- Inside a procedure a parameter hides a column of the same name, so columns are qualified.

CREATE TABLE Enum (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    EnumName VARCHAR(100) NOT NULL,
    Name VARCHAR(100) NOT NULL,
    Value INT,
    Display VARCHAR(255),
    UNIQUE KEY UK_Enum_EnumName_Name (EnumName, Name)
);

CREATE TABLE Memo (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    GUID VARCHAR(50),
    Type INT,
    Status INT,
    Subject VARCHAR(255),
    Place VARCHAR(255),
    People VARCHAR(255),
    Time DATETIME,
    Memo TEXT,
    Description TEXT,
    AlarmStatus INT,
    AlarmTime DATETIME,
    AlarmOffTime DATETIME,
    AlarmInterval INT,
    AlarmDuration INT,
    AlarmCount INT,
    IsIterate BOOLEAN,
    Category INT,
    DateCreated DATETIME,
    DateLastChanged DATETIME
);

CREATE TABLE Calendar (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    GUID VARCHAR(50),
    MemoGUID VARCHAR(50),
    Note TEXT,
    StartDate DATETIME,
    EndDate DATETIME,
    Border INT,
    Font VARCHAR(255),
    Color INT,
    DateCreated DATETIME,
    DateLastChanged DATETIME
);

CREATE TABLE Notepad (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    GUID VARCHAR(50),
    Status INT,
    Type INT,
    SubType INT,
    Priority INT,
    Title VARCHAR(255),
    Link VARCHAR(1000),
    BeginTime DATETIME,
    EndTime DATETIME,
    Content TEXT,
    Description TEXT,
    DateCreated DATETIME,
    DateLastChanged DATETIME
);

CREATE TABLE Task (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    GUID VARCHAR(50),
    ParentId INT,
    Status INT,
    Type INT,
    Priority INT,
    Subject VARCHAR(255),
    BeginTime DATETIME,
    EndTime DATETIME,
    Task TEXT,
    Description TEXT,
    DateCreated DATETIME,
    DateLastChanged DATETIME
);

CREATE TABLE Version (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Version VARCHAR(255),
    LastVersion VARCHAR(255),
    DeployTime DATETIME,
    Type INT,
    Status INT,
    Description TEXT
);

CREATE TABLE Syncho (
    MachineName VARCHAR(255) PRIMARY KEY,
    TimeStamp DATETIME,
    Content LONGTEXT
);

CREATE TABLE SynchoInfo (
    MachineName VARCHAR(255) PRIMARY KEY,
    LoadTime DATETIME
);

DELIMITER //

DELIMITER ;
