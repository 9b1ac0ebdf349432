-- The live service's two databases: flive (approved content) and flightlive (content pending
-- review). Column names and types are those LiveService, LiveProfile and FlightLiveDataSet read
-- and write. Safe to run again: nothing existing is dropped.
CREATE DATABASE IF NOT EXISTS flive;
CREATE DATABASE IF NOT EXISTS flightlive;

CREATE TABLE IF NOT EXISTS flive.LiveProfile (
    LiveID BIGINT NOT NULL PRIMARY KEY,
    Name VARCHAR(64) NOT NULL,
    Username VARCHAR(64) NOT NULL UNIQUE,
    password VARBINARY(64) NOT NULL
);

CREATE TABLE IF NOT EXISTS flive.RegisteredAddon (
    ContentID CHAR(40) NOT NULL PRIMARY KEY,
    Name VARCHAR(255) NOT NULL,
    Description TEXT NOT NULL,
    URL VARCHAR(255) NOT NULL,
    Version VARCHAR(32) NOT NULL,
    Author BIGINT NOT NULL
);

CREATE TABLE IF NOT EXISTS flive.Aerocache (
    AerocacheId CHAR(38) NOT NULL PRIMARY KEY,
    Name VARCHAR(255) NOT NULL,
    Hint TEXT NOT NULL,
    OtherDataLocation VARCHAR(255) NOT NULL,
    PreviewImageFilename VARCHAR(255) NOT NULL,
    PreviewImageCRC INT UNSIGNED NOT NULL,
    ThumbnailImageFilename VARCHAR(255) NOT NULL,
    ThumbnailImageCRC INT UNSIGNED NOT NULL,
    Difficulty TINYINT UNSIGNED NOT NULL,
    HiddenTimestamp DATETIME NOT NULL,
    ExpiryTimestamp DATETIME NOT NULL,
    Latitude DOUBLE NOT NULL,
    Longitude DOUBLE NOT NULL,
    Altitude FLOAT NOT NULL,
    AltIsAGL BOOLEAN NOT NULL,
    Pitch FLOAT NOT NULL,
    Bank FLOAT NOT NULL,
    Heading FLOAT NOT NULL,
    SearchKeyword VARCHAR(255) NOT NULL,
    POIDistance FLOAT NOT NULL,
    ActivationDistance FLOAT NOT NULL,
    NearestAirport CHAR(4) NOT NULL,
    AssociatedContentId CHAR(40) NOT NULL,
    XPGranted INT NOT NULL
);

CREATE TABLE IF NOT EXISTS flive.MessageOfTheDay (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Message TEXT NOT NULL,
    Title VARCHAR(255) NOT NULL,
    LinkURL VARCHAR(255) NOT NULL,
    Priority TINYINT UNSIGNED NOT NULL,
    OfferId BIGINT UNSIGNED NOT NULL,
    OtherDataLocation VARCHAR(255) NOT NULL,
    PictureFilename VARCHAR(255) NOT NULL,
    PictureCRC INT UNSIGNED NOT NULL
);

CREATE TABLE IF NOT EXISTS flightlive.Aerocache LIKE flive.Aerocache;
CREATE TABLE IF NOT EXISTS flightlive.MessageOfTheDay LIKE flive.MessageOfTheDay;

-- The logins the code names (its placeholder credentials), and an admin who approves messages.
CREATE USER IF NOT EXISTS 'DB_USERNAME_APPROVED'@'%' IDENTIFIED BY 'DB_PASSWORD';
CREATE USER IF NOT EXISTS 'DB_USERNAME_PENDING'@'%' IDENTIFIED BY 'DB_PASSWORD';
CREATE USER IF NOT EXISTS 'DB_USERNAME_ADMIN'@'%' IDENTIFIED BY 'DB_PASSWORD';
GRANT SELECT ON flive.* TO 'DB_USERNAME_APPROVED'@'%';
GRANT SELECT, INSERT, UPDATE, DELETE ON flightlive.* TO 'DB_USERNAME_PENDING'@'%';
GRANT SELECT, INSERT, UPDATE, DELETE ON flive.* TO 'DB_USERNAME_ADMIN'@'%';
