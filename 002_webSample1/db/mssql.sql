-- Sample database of webSample1 for Microsoft SQL Server (database sample1)

CREATE TABLE country (
  countryID int NOT NULL PRIMARY KEY,
  country_name varchar(50) NOT NULL
);

CREATE TABLE address_type (
  addresstypeID int NOT NULL PRIMARY KEY,
  type_descrip varchar(50) NOT NULL
);

CREATE TABLE civil_state (
  civilstateID int NOT NULL PRIMARY KEY,
  state_descrip varchar(50) NOT NULL
);

CREATE TABLE person (
  personID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  firstname varchar(50),
  lastname varchar(50),
  email varchar(100),
  birthdate datetime2,
  civilstateID int,
  photo varbinary(max),
  details varchar(max)
);

CREATE TABLE physical_address (
  addressID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  street varchar(100),
  city varchar(50),
  countryID int,
  phone varchar(30),
  fax varchar(30),
  map varbinary(max)
);

CREATE TABLE address_person (
  personID int NOT NULL,
  addressID int NOT NULL,
  addresstypeID int NOT NULL,
  PRIMARY KEY (personID, addressID)
);
GO

INSERT INTO country (countryID, country_name) VALUES (1, 'Ecuador'), (2, 'Peru'), (3, 'Colombia');
INSERT INTO address_type (addresstypeID, type_descrip) VALUES (1, 'Home'), (2, 'Work');
INSERT INTO civil_state (civilstateID, state_descrip) VALUES (1, 'Single'), (2, 'Married');
SET IDENTITY_INSERT person ON;
INSERT INTO person (personID, firstname, lastname, email, birthdate, civilstateID)
  VALUES (1, 'Juan', 'Perez', 'juan@example.com', '1980-05-10', 1),
         (2, 'Maria', 'Lopez', 'maria@example.com', '1985-11-23', 2);
SET IDENTITY_INSERT person OFF;
SET IDENTITY_INSERT physical_address ON;
INSERT INTO physical_address (addressID, street, city, countryID, phone, fax)
  VALUES (1, 'Av. Amazonas 100', 'Quito', 1, '022345678', NULL),
         (2, 'Jr. Union 200', 'Lima', 2, '014567890', NULL);
SET IDENTITY_INSERT physical_address OFF;
INSERT INTO address_person (personID, addressID, addresstypeID) VALUES (1, 1, 1), (2, 2, 2);
GO

CREATE PROCEDURE NewPerson @FIRSTNAME varchar(50), @LASTNAME varchar(50),
  @BIRTHDATE date, @CIVILSTATE int, @NEWID int OUTPUT
AS
BEGIN
  INSERT INTO person (firstname, lastname, birthdate, civilstateID)
    VALUES (@FIRSTNAME, @LASTNAME, @BIRTHDATE, @CIVILSTATE);
  SET @NEWID = CAST(scope_identity() AS int);
END
GO

CREATE PROCEDURE PersonsByCountry @COUNTRYID int, @ADDRESTYPE int
AS
BEGIN
  SELECT p.personID, p.firstname, p.lastname, p.civilstateID, pa.street, pa.city
    FROM person p
    INNER JOIN address_person ap ON p.personID = ap.personID
    INNER JOIN physical_address pa ON ap.addressID = pa.addressID
    WHERE pa.countryID = @COUNTRYID AND ap.addresstypeID = @ADDRESTYPE
    ORDER BY p.personID;
END
GO

CREATE PROCEDURE UpdatePhoto @PERSONID int, @PHOTO varbinary(max)
AS
BEGIN
  UPDATE person SET photo = @PHOTO WHERE personID = @PERSONID;
END
GO
