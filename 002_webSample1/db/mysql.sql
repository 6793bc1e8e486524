-- Sample database of webSample1 for MySQL / MariaDB (database sample1)

CREATE TABLE country (
  countryID INT NOT NULL PRIMARY KEY,
  country_name VARCHAR(50) NOT NULL
);

CREATE TABLE address_type (
  addresstypeID INT NOT NULL PRIMARY KEY,
  type_descrip VARCHAR(50) NOT NULL
);

CREATE TABLE civil_state (
  civilstateID INT NOT NULL PRIMARY KEY,
  state_descrip VARCHAR(50) NOT NULL
);

CREATE TABLE person (
  personID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  firstname VARCHAR(50),
  lastname VARCHAR(50),
  email VARCHAR(100),
  birthdate DATETIME,
  civilstateID INT,
  photo LONGBLOB,
  details LONGTEXT
);

CREATE TABLE physical_address (
  addressID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  street VARCHAR(100),
  city VARCHAR(50),
  countryID INT,
  phone VARCHAR(30),
  fax VARCHAR(30),
  map LONGBLOB
);

CREATE TABLE address_person (
  personID INT NOT NULL,
  addressID INT NOT NULL,
  addresstypeID INT NOT NULL,
  PRIMARY KEY (personID, addressID)
);

INSERT INTO country (countryID, country_name) VALUES (1, 'Ecuador'), (2, 'Peru'), (3, 'Colombia');
INSERT INTO address_type (addresstypeID, type_descrip) VALUES (1, 'Home'), (2, 'Work');
INSERT INTO civil_state (civilstateID, state_descrip) VALUES (1, 'Single'), (2, 'Married');
INSERT INTO person (personID, firstname, lastname, email, birthdate, civilstateID)
  VALUES (1, 'Juan', 'Perez', 'juan@example.com', '1980-05-10', 1),
         (2, 'Maria', 'Lopez', 'maria@example.com', '1985-11-23', 2);
INSERT INTO physical_address (addressID, street, city, countryID, phone, fax)
  VALUES (1, 'Av. Amazonas 100', 'Quito', 1, '022345678', NULL),
         (2, 'Jr. Union 200', 'Lima', 2, '014567890', NULL);
INSERT INTO address_person (personID, addressID, addresstypeID) VALUES (1, 1, 1), (2, 2, 2);

DELIMITER //

CREATE PROCEDURE NewPerson(IN v_FIRSTNAME VARCHAR(50), IN v_LASTNAME VARCHAR(50),
  IN v_BIRTHDATE DATE, IN v_CIVILSTATE INT, OUT v_NEWID INT)
BEGIN
  INSERT INTO person (firstname, lastname, birthdate, civilstateID)
    VALUES (v_FIRSTNAME, v_LASTNAME, v_BIRTHDATE, v_CIVILSTATE);
  SET v_NEWID = LAST_INSERT_ID();
END //

CREATE PROCEDURE PersonsByCountry(IN v_COUNTRYID INT, IN v_ADDRESTYPE INT)
BEGIN
  SELECT p.personID, p.firstname, p.lastname, p.civilstateID, pa.street, pa.city
    FROM person p
    INNER JOIN address_person ap ON p.personID = ap.personID
    INNER JOIN physical_address pa ON ap.addressID = pa.addressID
    WHERE pa.countryID = v_COUNTRYID AND ap.addresstypeID = v_ADDRESTYPE
    ORDER BY p.personID;
END //

CREATE PROCEDURE UpdatePhoto(IN v_PERSONID INT, IN v_PHOTO LONGBLOB)
BEGIN
  UPDATE person SET photo = v_PHOTO WHERE personID = v_PERSONID;
END //

DELIMITER ;
