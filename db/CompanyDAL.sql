-- Procedures called by src/CompanyDAL.cs
DELIMITER //
CREATE OR REPLACE PROCEDURE sp_CompanyList()
BEGIN
  SELECT c.Company_id AS CID, c.Name FROM COMPANY c WHERE c.DELETED = 0 ORDER BY c.Name;
END //

-- A loader for DataInitialize: the children of @id at level @category
-- (Z zones of a company, R regions of a zone, A areas of a region, T territories of an area,
--  C cities/towns of a territory, M market areas of a territory); columns ID, NAME
CREATE OR REPLACE PROCEDURE sp_HierarchyList(IN category VARCHAR(10), IN id INT)
BEGIN
  DECLARE k CHAR(1) DEFAULT UPPER(LEFT(TRIM(category), 1));
  SELECT x.ID, x.NAME FROM (
    SELECT z.ZID AS ID, z.ZONENAME AS NAME FROM ZONE z WHERE k = 'Z' AND z.CID = id AND z.DELETED = 0
    UNION ALL SELECT r.REGION_ID, r.REGION FROM REGION r WHERE k = 'R' AND r.ZID = id AND r.DELETED = 0
    UNION ALL SELECT a.AREA_ID, a.AREA_NAME FROM AREA a WHERE k = 'A' AND a.REGION_ID = id AND a.DELETED = 0
    UNION ALL SELECT t.TERRITORY_ID, t.territory_name FROM TERRITORY t WHERE k = 'T' AND t.area_id = id AND t.DELETED = 0
    UNION ALL SELECT c.CITYTOWN_ID, c.CITY_TOWN FROM CITY_TOWN c WHERE k = 'C' AND c.TERRITORY_ID = id AND c.ACTIVE = 1
    UNION ALL SELECT m.MARKETAREA_ID, m.MARKETAREA FROM MARKET_AREA m WHERE k = 'M' AND m.TERRITORY_ID = id AND m.ACTIVE = 1
  ) x ORDER BY x.NAME;
END //

CREATE OR REPLACE PROCEDURE sp_PopulateState()
BEGIN
  SELECT s.STATE_ID, s.StateName FROM STATE s WHERE s.DELETED = 0 ORDER BY s.StateName;
END //

CREATE OR REPLACE PROCEDURE sp_Populatecity(IN State_Id INT)
BEGIN
  SELECT c.CITY_ID, c.CITY_NAME FROM CITY c WHERE c.STATE_ID = State_Id AND c.DELETED = 0 ORDER BY c.CITY_NAME;
END //

-- CID 0 adds a company, otherwise updates company CID; names are unique. State/City come as id text ('' / '0' = none).
-- One row: RESULT 1 saved / 0 refused, MESSAGE, CID.
CREATE OR REPLACE PROCEDURE sp_insertCompany(IN Name VARCHAR(50), IN Contact_Person VARCHAR(50), IN Address1 VARCHAR(50),
    IN Address2 VARCHAR(50), IN State VARCHAR(50), IN City VARCHAR(50), IN DOJ DATETIME, IN CID INT, IN userId INT)
BEGIN
  DECLARE msg VARCHAR(100);
  DECLARE st VARCHAR(50) DEFAULT NULLIF(TRIM(State), '');
  DECLARE ct VARCHAR(50) DEFAULT NULLIF(NULLIF(TRIM(City), ''), '0');
  DECLARE newid INT DEFAULT NULLIF(CID, 0);
  IF TRIM(COALESCE(Name, '')) = '' THEN
    SET msg = 'Company name is required';
  ELSEIF newid IS NOT NULL AND NOT EXISTS (SELECT 1 FROM COMPANY c WHERE c.Company_id = newid AND c.DELETED = 0) THEN
    SET msg = 'Company not found';
  ELSEIF EXISTS (SELECT 1 FROM COMPANY c WHERE c.Name = TRIM(Name) AND c.DELETED = 0 AND c.Company_id <> COALESCE(newid, 0)) THEN
    SET msg = 'Company already exists';
  ELSEIF newid IS NULL THEN
    INSERT INTO COMPANY (Name, Contact_person, Address1, Address2, State, City, DOJ, CREATED_BY, CREATED_DATE)
    VALUES (TRIM(Name), Contact_Person, Address1, Address2, st, ct, DOJ, userId, NOW());
    SET newid = LAST_INSERT_ID();
  ELSE
    UPDATE COMPANY c SET c.Name = TRIM(Name), c.Contact_person = Contact_Person, c.Address1 = Address1, c.Address2 = Address2,
           c.State = st, c.City = ct, c.DOJ = DOJ, c.UPDATED_BY = userId, c.UPDATED_DATE = NOW()
     WHERE c.Company_id = newid;
  END IF;
  SELECT IF(msg IS NULL, 1, 0) AS RESULT, COALESCE(msg, 'Saved') AS MESSAGE, newid AS CID;
END //

-- A company that still has zones or active employees is kept
CREATE OR REPLACE PROCEDURE sp_DeleteCompany(IN CID INT)
BEGIN
  DECLARE msg VARCHAR(100);
  IF NOT EXISTS (SELECT 1 FROM COMPANY c WHERE c.Company_id = CID AND c.DELETED = 0) THEN
    SET msg = 'Company not found';
  ELSEIF EXISTS (SELECT 1 FROM ZONE z WHERE z.CID = CID AND z.DELETED = 0)
      OR EXISTS (SELECT 1 FROM EMPLOYEE e WHERE e.Company_id = CID AND e.ACTIVE = 1) THEN
    SET msg = 'Company has zones or employees and cannot be deleted';
  ELSE
    UPDATE COMPANY c SET c.DELETED = 1 WHERE c.Company_id = CID;
  END IF;
  SELECT IF(msg IS NULL, 1, 0) AS RESULT, COALESCE(msg, 'Deleted') AS MESSAGE;
END //

CREATE OR REPLACE PROCEDURE Sp_ViewCompany()
BEGIN
  CALL sp_CollectCompanyDetails(NULL);
END //

-- One company (all live companies when CID is NULL), with state and city names
CREATE OR REPLACE PROCEDURE sp_CollectCompanyDetails(IN CID INT)
BEGIN
  SELECT c.Company_id AS CID, c.Name, c.Contact_person AS Contact_Person, c.Address1, c.Address2, c.State, s.StateName,
         c.City, ci.CITY_NAME AS CityName, c.DOJ
    FROM COMPANY c LEFT JOIN STATE s ON s.STATE_ID = c.State LEFT JOIN CITY ci ON ci.CITY_ID = c.City
   WHERE c.DELETED = 0 AND (CID IS NULL OR c.Company_id = CID) ORDER BY c.Name;
END //
DELIMITER ;
