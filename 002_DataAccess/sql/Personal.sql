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

CREATE PROCEDURE px_Notepad_GetByIdGuid(IN id INT, IN guid VARCHAR(50))
BEGIN
    SELECT n.* FROM Notepad n WHERE n.Id = id OR n.GUID = guid;
END //

CREATE PROCEDURE px_Notepad_Insert(IN Id INT, IN GUID VARCHAR(50), IN Status INT, IN Type INT,
    IN SubType INT, IN Priority INT, IN Title VARCHAR(255), IN Link VARCHAR(1000),
    IN BeginTime DATETIME, IN EndTime DATETIME, IN Content TEXT, IN Description TEXT,
    IN DateCreated DATETIME, IN DateLastChanged DATETIME)
BEGIN
    INSERT INTO Notepad (GUID, Status, Type, SubType, Priority, Title, Link, BeginTime, EndTime,
        Content, Description, DateCreated, DateLastChanged)
    VALUES (GUID, Status, Type, SubType, Priority, Title, Link, BeginTime, EndTime, Content,
        Description, DateCreated, DateLastChanged);
END //

CREATE PROCEDURE px_Notepad_Update(IN Id INT, IN GUID VARCHAR(50), IN Status INT, IN Type INT,
    IN SubType INT, IN Priority INT, IN Title VARCHAR(255), IN Link VARCHAR(1000),
    IN BeginTime DATETIME, IN EndTime DATETIME, IN Content TEXT, IN Description TEXT,
    IN DateCreated DATETIME, IN DateLastChanged DATETIME)
BEGIN
    UPDATE Notepad n SET n.GUID = GUID, n.Status = Status, n.Type = Type, n.SubType = SubType,
        n.Priority = Priority, n.Title = Title, n.Link = Link, n.BeginTime = BeginTime,
        n.EndTime = EndTime, n.Content = Content, n.Description = Description,
        n.DateCreated = DateCreated, n.DateLastChanged = DateLastChanged
    WHERE n.Id = Id;
END //

CREATE PROCEDURE px_Notepad_Delete(IN id INT)
BEGIN
    DELETE FROM Notepad WHERE Notepad.Id = id;
END //

CREATE PROCEDURE px_Notepad_GetByParam(IN status INT, IN type INT, IN priority INT, IN subType INT)
BEGIN
    SELECT n.* FROM Notepad n
    WHERE (n.Status & status) <> 0 AND (n.Type & type) <> 0 AND (n.Priority & priority) <> 0
        AND (n.SubType & subType) <> 0
    ORDER BY n.BeginTime;
END //

CREATE PROCEDURE px_Notepad_Search(IN str VARCHAR(255))
BEGIN
    SELECT n.* FROM Notepad n
    WHERE n.Title LIKE CONCAT('%', str, '%') OR n.Link LIKE CONCAT('%', str, '%')
        OR n.Content LIKE CONCAT('%', str, '%') OR n.Description LIKE CONCAT('%', str, '%')
    ORDER BY n.BeginTime;
END //

CREATE PROCEDURE px_Task_GetByIdGuid(IN id INT, IN guid VARCHAR(50))
BEGIN
    SELECT t.* FROM Task t WHERE t.Id = id OR t.GUID = guid;
END //

CREATE PROCEDURE px_Task_Insert(IN Id INT, IN GUID VARCHAR(50), IN ParentId INT, IN Status INT,
    IN Type INT, IN Priority INT, IN Subject VARCHAR(255), IN BeginTime DATETIME,
    IN EndTime DATETIME, IN Task TEXT, IN Description TEXT, IN DateCreated DATETIME,
    IN DateLastChanged DATETIME)
BEGIN
    INSERT INTO Task (GUID, ParentId, Status, Type, Priority, Subject, BeginTime, EndTime, Task,
        Description, DateCreated, DateLastChanged)
    VALUES (GUID, ParentId, Status, Type, Priority, Subject, BeginTime, EndTime, Task,
        Description, DateCreated, DateLastChanged);
END //

CREATE PROCEDURE px_Task_Update(IN Id INT, IN GUID VARCHAR(50), IN ParentId INT, IN Status INT,
    IN Type INT, IN Priority INT, IN Subject VARCHAR(255), IN BeginTime DATETIME,
    IN EndTime DATETIME, IN Task TEXT, IN Description TEXT, IN DateCreated DATETIME,
    IN DateLastChanged DATETIME)
BEGIN
    UPDATE Task t SET t.GUID = GUID, t.ParentId = ParentId, t.Status = Status, t.Type = Type,
        t.Priority = Priority, t.Subject = Subject, t.BeginTime = BeginTime, t.EndTime = EndTime,
        t.Task = Task, t.Description = Description, t.DateCreated = DateCreated,
        t.DateLastChanged = DateLastChanged
    WHERE t.Id = Id;
END //

CREATE PROCEDURE px_Task_Delete(IN id INT)
BEGIN
    DELETE FROM Task WHERE Task.Id = id;
END //

-- parentId -1: any parent.
CREATE PROCEDURE px_Task_GetByParam(IN status INT, IN type INT, IN priority INT, IN parentId INT)
BEGIN
    SELECT t.* FROM Task t
    WHERE (t.Status & status) <> 0 AND (t.Type & type) <> 0 AND (t.Priority & priority) <> 0
        AND (parentId = -1 OR t.ParentId = parentId)
    ORDER BY t.BeginTime;
END //

CREATE PROCEDURE px_Task_Search(IN str VARCHAR(255))
BEGIN
    SELECT t.* FROM Task t
    WHERE t.Subject LIKE CONCAT('%', str, '%') OR t.Task LIKE CONCAT('%', str, '%')
        OR t.Description LIKE CONCAT('%', str, '%')
    ORDER BY t.BeginTime;
END //

-- LastVersion: the Version of the latest deployed (Status 4) row of that Type, NULL when none.
CREATE PROCEDURE px_Version_GetLastVersion(INOUT LastVersion VARCHAR(255), IN Type INT)
BEGIN
    SET LastVersion = (SELECT v.Version FROM Version v WHERE v.Type = Type AND v.Status = 4
        ORDER BY v.DeployTime DESC LIMIT 1);
END //

CREATE PROCEDURE px_Version_GetByType(IN Type INT)
BEGIN
    SELECT v.* FROM Version v WHERE v.Type = Type ORDER BY v.DeployTime DESC;
END //

CREATE PROCEDURE px_Version_GetByVersionType(IN Version VARCHAR(255), IN Type INT)
BEGIN
    SELECT v.* FROM Version v WHERE v.Version = Version AND v.Type = Type;
END //

CREATE PROCEDURE px_Version_Update(IN Id INT, IN Version VARCHAR(255), IN LastVersion VARCHAR(255),
    IN DeployTime DATETIME, IN Type INT, IN Status INT, IN Description TEXT)
BEGIN
    UPDATE Version v SET v.LastVersion = LastVersion, v.DeployTime = DeployTime,
        v.Status = Status, v.Description = Description
    WHERE v.Version = Version AND v.Type = Type;
END //

CREATE PROCEDURE px_Version_Insert(IN Id INT, IN Version VARCHAR(255), IN LastVersion VARCHAR(255),
    IN DeployTime DATETIME, IN Type INT, IN Status INT, IN Description TEXT)
BEGIN
    INSERT INTO Version (Version, LastVersion, DeployTime, Type, Status, Description)
    VALUES (Version, LastVersion, DeployTime, Type, Status, Description);
END //

CREATE PROCEDURE px_Syncho_InsertOrUpdate(IN MachineName VARCHAR(255), IN TimeStamp DATETIME,
    IN Content LONGTEXT)
BEGIN
    INSERT INTO Syncho (MachineName, TimeStamp, Content) VALUES (MachineName, TimeStamp, Content)
    ON DUPLICATE KEY UPDATE TimeStamp = VALUES(TimeStamp), Content = VALUES(Content);
END //

-- The rows of the other machines that are newer than TimeStamp.
CREATE PROCEDURE px_Syncho_Load(IN MachineName VARCHAR(255), IN TimeStamp DATETIME)
BEGIN
    SELECT s.* FROM Syncho s
    WHERE s.MachineName <> MachineName AND s.TimeStamp > TimeStamp
    ORDER BY s.TimeStamp;
END //

CREATE PROCEDURE px_SynchoInfo_InsertOrUpdateLoadTime(IN MachineName VARCHAR(255), IN LoadTime DATETIME)
BEGIN
    INSERT INTO SynchoInfo (MachineName, LoadTime) VALUES (MachineName, LoadTime)
    ON DUPLICATE KEY UPDATE LoadTime = VALUES(LoadTime);
END //

-- LoadTime: the machine's stored load time, NULL when none.
CREATE PROCEDURE px_SynchoInfo_LoadTime(INOUT LoadTime DATETIME, IN MachineName VARCHAR(255))
BEGIN
    SET LoadTime = (SELECT i.LoadTime FROM SynchoInfo i WHERE i.MachineName = MachineName);
END //

DELIMITER ;
