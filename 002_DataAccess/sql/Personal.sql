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

CREATE PROCEDURE px_Memo_GetByIdGuid(IN id INT, IN guid VARCHAR(50))
BEGIN
    SELECT m.* FROM Memo m WHERE m.Id = id OR m.GUID = guid;
END //

CREATE PROCEDURE px_Memo_Insert(IN id INT, IN guid VARCHAR(50), IN type INT, IN status INT,
    IN subject VARCHAR(255), IN place VARCHAR(255), IN people VARCHAR(255), IN time DATETIME,
    IN memo TEXT, IN description TEXT, IN alarmStatus INT, IN alarmTime DATETIME,
    IN alarmOffTime DATETIME, IN alarmInterval INT, IN alarmDuration INT, IN alarmCount INT,
    IN isIterate BOOLEAN, IN category INT, IN dateCreated DATETIME, IN dateLastChanged DATETIME)
BEGIN
    INSERT INTO Memo (GUID, Type, Status, Subject, Place, People, Time, Memo, Description,
        AlarmStatus, AlarmTime, AlarmOffTime, AlarmInterval, AlarmDuration, AlarmCount, IsIterate,
        Category, DateCreated, DateLastChanged)
    VALUES (guid, type, status, subject, place, people, time, memo, description, alarmStatus,
        alarmTime, alarmOffTime, alarmInterval, alarmDuration, alarmCount, isIterate, category,
        dateCreated, dateLastChanged);
END //

CREATE PROCEDURE px_Memo_Update(IN id INT, IN guid VARCHAR(50), IN type INT, IN status INT,
    IN subject VARCHAR(255), IN place VARCHAR(255), IN people VARCHAR(255), IN time DATETIME,
    IN memo TEXT, IN description TEXT, IN alarmStatus INT, IN alarmTime DATETIME,
    IN alarmOffTime DATETIME, IN alarmInterval INT, IN alarmDuration INT, IN alarmCount INT,
    IN isIterate BOOLEAN, IN category INT, IN dateCreated DATETIME, IN dateLastChanged DATETIME)
BEGIN
    UPDATE Memo m SET m.GUID = guid, m.Type = type, m.Status = status, m.Subject = subject,
        m.Place = place, m.People = people, m.Time = time, m.Memo = memo,
        m.Description = description, m.AlarmStatus = alarmStatus, m.AlarmTime = alarmTime,
        m.AlarmOffTime = alarmOffTime, m.AlarmInterval = alarmInterval,
        m.AlarmDuration = alarmDuration, m.AlarmCount = alarmCount, m.IsIterate = isIterate,
        m.Category = category, m.DateCreated = dateCreated, m.DateLastChanged = dateLastChanged
    WHERE m.Id = id;
END //

-- The memo with that GUID is updated, or inserted when there is none.
CREATE PROCEDURE px_Memo_Synchonize(IN id INT, IN guid VARCHAR(50), IN type INT, IN status INT,
    IN subject VARCHAR(255), IN place VARCHAR(255), IN people VARCHAR(255), IN time DATETIME,
    IN memo TEXT, IN description TEXT, IN alarmStatus INT, IN alarmTime DATETIME,
    IN alarmOffTime DATETIME, IN alarmInterval INT, IN alarmDuration INT, IN alarmCount INT,
    IN isIterate BOOLEAN, IN category INT, IN dateCreated DATETIME, IN dateLastChanged DATETIME)
BEGIN
    DECLARE storedId INT DEFAULT NULL;
    SELECT m.Id INTO storedId FROM Memo m WHERE m.GUID = guid LIMIT 1;
    IF storedId IS NULL THEN
        CALL px_Memo_Insert(id, guid, type, status, subject, place, people, time, memo,
            description, alarmStatus, alarmTime, alarmOffTime, alarmInterval, alarmDuration,
            alarmCount, isIterate, category, dateCreated, dateLastChanged);
    ELSE
        CALL px_Memo_Update(storedId, guid, type, status, subject, place, people, time, memo,
            description, alarmStatus, alarmTime, alarmOffTime, alarmInterval, alarmDuration,
            alarmCount, isIterate, category, dateCreated, dateLastChanged);
    END IF;
END //

CREATE PROCEDURE px_Memo_Delete(IN id INT)
BEGIN
    DELETE FROM Memo WHERE Memo.Id = id;
END //

-- alarmStatus 2 (AlarmStatus.All) or NULL: any; enabledTime 1 or NULL: Time between lastTime and
-- nowTime; category NULL: any.
CREATE PROCEDURE px_Memo_GetByParam(IN status INT, IN alarmStatus INT, IN enabledTime BOOLEAN,
    IN lastTime DATETIME, IN category INT, IN nowTime DATETIME)
BEGIN
    SELECT m.* FROM Memo m
    WHERE (m.Status & status) <> 0
        AND (alarmStatus IS NULL OR alarmStatus = 2 OR m.AlarmStatus = alarmStatus)
        AND (NOT IFNULL(enabledTime, 1) OR m.Time BETWEEN lastTime AND nowTime)
        AND (category IS NULL OR (m.Category & category) <> 0)
    ORDER BY m.Time;
END //

CREATE PROCEDURE px_Memo_Search(IN str VARCHAR(255), IN enabledTime BOOLEAN, IN lastTime DATETIME,
    IN nowTime DATETIME, IN status INT, IN category INT, IN alarmStatus INT)
BEGIN
    SELECT m.* FROM Memo m
    WHERE (m.Subject LIKE CONCAT('%', str, '%') OR m.Place LIKE CONCAT('%', str, '%')
            OR m.People LIKE CONCAT('%', str, '%') OR m.Memo LIKE CONCAT('%', str, '%')
            OR m.Description LIKE CONCAT('%', str, '%'))
        AND (status IS NULL OR (m.Status & status) <> 0)
        AND (alarmStatus IS NULL OR alarmStatus = 2 OR m.AlarmStatus = alarmStatus)
        AND (NOT IFNULL(enabledTime, 1) OR m.Time BETWEEN lastTime AND nowTime)
        AND (category IS NULL OR (m.Category & category) <> 0)
    ORDER BY m.Time;
END //

CREATE PROCEDURE px_Memo_GetAlarm(IN status INT)
BEGIN
    SELECT m.* FROM Memo m
    WHERE m.AlarmStatus = 1 AND (m.Status & status) <> 0
    ORDER BY m.AlarmTime;
END //

-- Two result sets: the memo, then its calendar entries.
CREATE PROCEDURE px_Memo_GetByGUID(IN guid VARCHAR(50))
BEGIN
    SELECT m.* FROM Memo m WHERE m.GUID = guid;
    SELECT c.* FROM Calendar c WHERE c.MemoGUID = guid ORDER BY c.StartDate;
END //

CREATE PROCEDURE px_Memo_GetRescent()
BEGIN
    SELECT m.* FROM Memo m ORDER BY m.DateLastChanged DESC LIMIT 10;
END //

-- An iterating memo whose AlarmTime has passed moves on by whole days to the first one after now.
CREATE PROCEDURE px_Memo_UpdateIterate()
BEGIN
    UPDATE Memo m
    SET m.AlarmTime = m.AlarmTime + INTERVAL (TIMESTAMPDIFF(DAY, m.AlarmTime, NOW()) + 1) DAY
    WHERE m.IsIterate AND m.AlarmTime <= NOW();
END //

CREATE PROCEDURE px_Calendar_GetByMemoGUID(IN MemoGUID VARCHAR(50))
BEGIN
    SELECT c.* FROM Calendar c WHERE c.MemoGUID = MemoGUID ORDER BY c.StartDate;
END //

CREATE PROCEDURE px_Calendar_GetByIdGuid(IN GUID VARCHAR(50), IN Id INT)
BEGIN
    SELECT c.* FROM Calendar c WHERE c.Id = Id OR c.GUID = GUID;
END //

CREATE PROCEDURE px_Calendar_Insert(IN id INT, IN GUID VARCHAR(50), IN MemoGUID VARCHAR(50),
    IN Note TEXT, IN StartDate DATETIME, IN EndDate DATETIME, IN Border INT, IN Font VARCHAR(255),
    IN Color INT, IN dateCreated DATETIME, IN dateLastChanged DATETIME)
BEGIN
    INSERT INTO Calendar (GUID, MemoGUID, Note, StartDate, EndDate, Border, Font, Color,
        DateCreated, DateLastChanged)
    VALUES (GUID, MemoGUID, Note, StartDate, EndDate, Border, Font, Color, dateCreated,
        dateLastChanged);
END //

CREATE PROCEDURE px_Calendar_Update(IN id INT, IN GUID VARCHAR(50), IN MemoGUID VARCHAR(50),
    IN Note TEXT, IN StartDate DATETIME, IN EndDate DATETIME, IN Border INT, IN Font VARCHAR(255),
    IN Color INT, IN dateCreated DATETIME, IN dateLastChanged DATETIME)
BEGIN
    UPDATE Calendar c SET c.MemoGUID = MemoGUID, c.Note = Note, c.StartDate = StartDate,
        c.EndDate = EndDate, c.Border = Border, c.Font = Font, c.Color = Color,
        c.DateCreated = dateCreated, c.DateLastChanged = dateLastChanged
    WHERE c.GUID = GUID;
END //

CREATE PROCEDURE px_Calendar_Delete(IN id INT)
BEGIN
    DELETE FROM Calendar WHERE Calendar.Id = id;
END //

CREATE PROCEDURE px_Calendar_DeleteByGUID(IN guid VARCHAR(50))
BEGIN
    DELETE FROM Calendar WHERE Calendar.GUID = guid;
END //

-- Note contains str, and when memoGUID is not NULL or empty, MemoGUID = memoGUID.
CREATE PROCEDURE px_Calendar_Search(IN str VARCHAR(255), IN memoGUID VARCHAR(50))
BEGIN
    SELECT c.* FROM Calendar c
    WHERE c.Note LIKE CONCAT('%', str, '%')
        AND (IFNULL(memoGUID, '') = '' OR c.MemoGUID = memoGUID)
    ORDER BY c.StartDate;
END //

CREATE PROCEDURE px_Enum_GetByEnumName(IN EnumName VARCHAR(100))
BEGIN
    SELECT e.* FROM Enum e WHERE e.EnumName = EnumName ORDER BY e.Value;
END //

CREATE PROCEDURE px_Enum_GetAll()
BEGIN
    SELECT e.* FROM Enum e ORDER BY e.EnumName, e.Value;
END //

-- The row with that EnumName and Name gets Value and Display; none: a new row.
CREATE PROCEDURE px_Enum_UpdateOrInsert(IN id INT, IN Name VARCHAR(100), IN Value INT,
    IN Display VARCHAR(255), IN EnumName VARCHAR(100))
BEGIN
    INSERT INTO Enum (EnumName, Name, Value, Display) VALUES (EnumName, Name, Value, Display)
    ON DUPLICATE KEY UPDATE Value = VALUES(Value), Display = VALUES(Display);
END //

CREATE PROCEDURE px_Enum_DeleteById(IN id INT)
BEGIN
    DELETE FROM Enum WHERE Enum.Id = id;
END //

CREATE PROCEDURE px_Enum_DeleteByEnumName(IN EnumName VARCHAR(100))
BEGIN
    DELETE FROM Enum WHERE Enum.EnumName = EnumName;
END //

DELIMITER ;
