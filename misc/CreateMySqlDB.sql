-- Creates the check-results store on MySQL/MariaDB: the database serverinspector and its table
-- Checks, which Log.Insert writes and the report engine reads.
CREATE DATABASE IF NOT EXISTS serverinspector;
USE serverinspector;
CREATE TABLE IF NOT EXISTS Checks (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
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
