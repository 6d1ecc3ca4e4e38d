-- Tables and stored procedures of the laboratory-reporting database: what the report page and
-- the sign-in page read. MariaDB; the procedures keep the parameter lists the pages pass.

CREATE TABLE tbCustMaster (
    CustID INT PRIMARY KEY,
    CustNm VARCHAR(100) NOT NULL,
    CustAddress VARCHAR(255)
);

CREATE TABLE tbChallanMaster (
    ChallanID INT PRIMARY KEY,
    CustID INT NOT NULL REFERENCES tbCustMaster (CustID),
    ChallanDate DATETIME NOT NULL,
    Cust_ChallanNo VARCHAR(50),
    Cust_ChallanDate DATETIME
);

CREATE TABLE tbSpecification (
    SpecID INT PRIMARY KEY,
    SpecNm VARCHAR(100) NOT NULL
);

CREATE TABLE tbGradeMaster (
    GradeID INT PRIMARY KEY,
    SpecID INT NOT NULL REFERENCES tbSpecification (SpecID),
    GradeCode VARCHAR(50) NOT NULL
);

-- Grade is a comma list of GradeIDs; TestedDate and ReleasedDate are when Status became so.
CREATE TABLE tbChallanItem (
    ItemID INT PRIMARY KEY,
    ChallanID INT NOT NULL REFERENCES tbChallanMaster (ChallanID),
    ItemNm VARCHAR(50) NOT NULL,
    ItemDescription VARCHAR(255),
    Specification INT REFERENCES tbSpecification (SpecID),
    Grade VARCHAR(100),
    Status VARCHAR(30) NOT NULL,
    TestedDate DATETIME,
    ReleasedDate DATETIME
);

CREATE TABLE tbUserMaster (
    UserID INT PRIMARY KEY,
    UserNm VARCHAR(50) NOT NULL UNIQUE,
    Password VARCHAR(100) NOT NULL,
    UserRole VARCHAR(30) NOT NULL
);

CREATE TABLE tbTestTypeMaster (
    TestTypeID INT PRIMARY KEY,
    TestTypeNm VARCHAR(100) NOT NULL
);

-- ParaDataType 1 is numeric; any other value is text.
CREATE TABLE tbTestParaMaster (
    ParaID INT PRIMARY KEY,
    TestTypeID INT NOT NULL REFERENCES tbTestTypeMaster (TestTypeID),
    ParaNm VARCHAR(100) NOT NULL,
    Unit VARCHAR(20),
    ParaDataType INT NOT NULL
);

-- The limits of a parameter under a specification; 0.000 or NULL where there is no such bound.
CREATE TABLE tbParaLimit (
    SpecID INT NOT NULL REFERENCES tbSpecification (SpecID),
    ParaID INT NOT NULL REFERENCES tbTestParaMaster (ParaID),
    MinValue DECIMAL(12, 3),
    `MaxValue` DECIMAL(12, 3),
    PRIMARY KEY (SpecID, ParaID)
);

CREATE TABLE tbSampleTest (
    TestID INT PRIMARY KEY,
    ItemID INT NOT NULL REFERENCES tbChallanItem (ItemID)
);

-- Quantity: how many specimens of the item were tested for the test type.
CREATE TABLE tbSampleTestType (
    TestID INT NOT NULL REFERENCES tbSampleTest (TestID),
    TestTypeID INT NOT NULL REFERENCES tbTestTypeMaster (TestTypeID),
    Quantity INT NOT NULL,
    PRIMARY KEY (TestID, TestTypeID)
);

CREATE TABLE tbSampleTestDetails (
    TestID INT NOT NULL REFERENCES tbSampleTest (TestID),
    ParaID INT NOT NULL REFERENCES tbTestParaMaster (ParaID),
    SampleIterationNo INT NOT NULL,
    Result VARCHAR(100),
    PRIMARY KEY (TestID, ParaID, SampleIterationNo)
);

CREATE TABLE tbTestMethod (
    TestID INT NOT NULL REFERENCES tbSampleTest (TestID),
    TestTypeID INT NOT NULL REFERENCES tbTestTypeMaster (TestTypeID),
    TestMethodNm VARCHAR(100),
    UserID INT REFERENCES tbUserMaster (UserID),
    Remark VARCHAR(255),
    PRIMARY KEY (TestID, TestTypeID)
);

DELIMITER //

CREATE PROCEDURE sp_tbChallanItem(flag INT, ItemID INT, ChallanID INT, ItemNm VARCHAR(50),
    ItemDescription VARCHAR(255), Qty INT, Returnable INT, Specification VARCHAR(50), Grade VARCHAR(100),
    Status VARCHAR(30), SpecimenID INT, RegistrationDate DATETIME,
    OUT ResultId INT, OUT OutParaID VARCHAR(150), OUT OutParaTable VARCHAR(150))
BEGIN
    IF flag = 15 THEN
        SELECT i.ItemID, i.ItemNm, i.ItemDescription, i.Status FROM tbChallanItem i
        WHERE i.ChallanID = ChallanID ORDER BY i.ItemID;
    ELSEIF flag = 14 THEN
        SELECT i.ItemID, i.ItemNm, i.ItemDescription, i.Status FROM tbChallanItem i
        WHERE i.ChallanID = ChallanID AND i.Status IN ('Released', 'ReleasedAndPrinted') ORDER BY i.ItemID;
    ELSEIF flag = 24 THEN
        SELECT DATE_FORMAT(IF(Status = 'Tested', i.TestedDate, i.ReleasedDate), '%d-%b-%Y') FROM tbChallanItem i
        WHERE i.ItemID = ItemID;
    END IF;
END //

CREATE PROCEDURE sp_tbSampleTestDetails(flag INT, TestID INT, ItemID INT, ParaID INT, TestTypeID INT,
    SampleIterationNo INT, Result VARCHAR(100), Remark VARCHAR(255),
    OUT ResultId INT, OUT OutParaID VARCHAR(150), OUT OutParaTable VARCHAR(150))
BEGIN
    IF flag IN (12, 13) THEN
        SELECT t.TestID, tt.TestTypeID, m.TestTypeNm FROM tbSampleTest t
        INNER JOIN tbSampleTestType tt ON tt.TestID = t.TestID
        INNER JOIN tbTestTypeMaster m ON m.TestTypeID = tt.TestTypeID
        WHERE t.ItemID = ItemID ORDER BY tt.TestTypeID;
    ELSEIF flag = 11 THEN
        SELECT d.ParaID, p.ParaDataType, d.Result FROM tbSampleTestDetails d
        INNER JOIN tbSampleTest t ON t.TestID = d.TestID
        INNER JOIN tbTestParaMaster p ON p.ParaID = d.ParaID
        WHERE t.ItemID = ItemID AND d.ParaID = ParaID AND p.TestTypeID = TestTypeID
        ORDER BY d.SampleIterationNo;
    END IF;
END //

-- For flags 9 and 10 the pages pass the item's ID in ParaID: the limits are those of its specification.
CREATE PROCEDURE sp_tbTestParaMaster(flag INT, ParaID INT, ParaNm VARCHAR(100), ParaNomenclature VARCHAR(100),
    ParaDescription VARCHAR(255), TestTypeID INT, Unit VARCHAR(20), ParaDataType VARCHAR(10), SetAsDefault INT,
    OUT ResultId VARCHAR(150), OUT OutParaID VARCHAR(150), OUT OutParaTable VARCHAR(150))
BEGIN
    IF flag IN (9, 10) THEN
        SELECT p.ParaID, p.ParaNm, p.ParaDataType, l.MinValue, l.MaxValue, p.Unit, p.Unit AS UnitNm
        FROM tbTestParaMaster p
        LEFT JOIN tbChallanItem i ON i.ItemID = ParaID
        LEFT JOIN tbParaLimit l ON l.ParaID = p.ParaID AND l.SpecID = i.Specification
        WHERE p.TestTypeID = TestTypeID ORDER BY p.ParaID;
    ELSEIF flag = 11 THEN
        SELECT COUNT(*) FROM tbTestParaMaster p WHERE p.TestTypeID = TestTypeID AND p.ParaDataType = 1;
    END IF;
END //

CREATE PROCEDURE sp_tbSampleTest(flag INT, TestID INT, TestedDate DATETIME, ItemID INT, Result VARCHAR(100),
    Remark VARCHAR(255), Assignedto INT, AssignedDate DATETIME, Department VARCHAR(50),
    OUT ResultId INT, OUT OutParaID VARCHAR(150), OUT OutParaTable VARCHAR(150))
BEGIN
    IF flag = 3 THEN
        SET OutParaID = (SELECT MIN(t.TestID) FROM tbSampleTest t WHERE t.ItemID = ItemID);
        SET ResultId = IF(OutParaID IS NULL, 0, 1);
    END IF;
END //

CREATE PROCEDURE sp_tbSampleTestType(flag INT, TestID INT, TestTypeID INT, Quantity INT,
    OUT ResultId INT, OUT OutParaID VARCHAR(150), OUT OutParaTable VARCHAR(150))
BEGIN
    IF flag = 3 THEN
        SELECT tt.Quantity FROM tbSampleTestType tt WHERE tt.TestID = TestID AND tt.TestTypeID = TestTypeID;
    END IF;
END //

CREATE PROCEDURE sp_tbTestMethod(flag INT, TestMethodID INT, TestID INT, TestTypeId INT, Remark VARCHAR(255),
    UserID INT, Observation VARCHAR(255), AssignedToRole VARCHAR(30), TestTypeStatus VARCHAR(30),
    OUT ResultId VARCHAR(150), OUT OutParaID VARCHAR(150), OUT OutParaTable VARCHAR(150))
BEGIN
    IF flag = 3 THEN
        SELECT m.TestMethodNm FROM tbTestMethod m WHERE m.TestID = TestID AND m.TestTypeID = TestTypeId;
    ELSEIF flag = 7 THEN
        SELECT u.UserNm, m.Remark FROM tbTestMethod m LEFT JOIN tbUserMaster u ON u.UserID = m.UserID
        WHERE m.TestID = TestID AND m.TestTypeID = TestTypeId;
    END IF;
END //

DELIMITER ;
