-- Creates the table Checks of the check-results store in the SQL Server database ServerInspector
-- (the console creates the database first and runs this on the master connection).
USE ServerInspector;
CREATE TABLE Checks (
    ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ServerId VARCHAR(255),
    ServerName VARCHAR(255),
    Type VARCHAR(255),
    Resource VARCHAR(255),
    Server VARCHAR(255),
    CheckTime DATETIME,
    Status VARCHAR(255),
    ResourceID VARCHAR(255),
    Description VARCHAR(255),
    ErrorMessage TEXT,
    ServerDescription TEXT
);
