-- Procedures called by src/ZoneDataDal.cs (sp_LoadZone also by RegionDal.cs and TerritoryDal.cs)
DELIMITER //
-- Company > zone > region > area tree of every live company (LEFT JOINs keep empty branches)
CREATE OR REPLACE PROCEDURE CollectAreaHierarchy()
BEGIN
  SELECT c.Company_id AS CID, c.Name AS CompanyName, z.ZID, z.ZONENAME, r.REGION_ID, r.REGION, a.AREA_ID, a.AREA_NAME
    FROM COMPANY c
    LEFT JOIN ZONE z ON z.CID = c.Company_id AND z.DELETED = 0
    LEFT JOIN REGION r ON r.ZID = z.ZID AND r.DELETED = 0
    LEFT JOIN AREA a ON a.REGION_ID = r.REGION_ID AND a.DELETED = 0
   WHERE c.DELETED = 0
   ORDER BY c.Name, z.ZONENAME, r.REGION, a.AREA_NAME;
END //

CREATE OR REPLACE PROCEDURE GetZone(IN ZID INT)
BEGIN
  SELECT z.ZID, z.ZONENAME, z.CID, c.Name AS CompanyName
    FROM ZONE z LEFT JOIN COMPANY c ON c.Company_id = z.CID
   WHERE z.ZID = ZID AND z.DELETED = 0;
END //

-- Zones of a company; CID comes as text
CREATE OR REPLACE PROCEDURE sp_LoadZone(IN CID VARCHAR(50))
BEGIN
  SELECT z.ZID, z.ZONENAME, z.CID
    FROM ZONE z WHERE z.CID = CID AND z.DELETED = 0 ORDER BY z.ZONENAME;
END //

-- flag 1 adds a zone to company CID, flag 2 renames zone ZID; a name already used in the company writes nothing (0 rows)
CREATE OR REPLACE PROCEDURE AddZone(IN ZID INT, IN CID INT, IN ZONENAME VARCHAR(100), IN USER_ID INT, IN flag INT)
BEGIN
  IF TRIM(COALESCE(ZONENAME, '')) <> '' AND NOT EXISTS (SELECT 1 FROM ZONE z WHERE z.CID = CID AND z.DELETED = 0
       AND z.ZONENAME = TRIM(ZONENAME) AND (flag = 1 OR z.ZID <> ZID)) THEN
    IF flag = 1 THEN
      INSERT INTO ZONE (CID, ZONENAME, USER_ID, CREATED_DATE)
      SELECT c.Company_id, TRIM(ZONENAME), USER_ID, NOW() FROM COMPANY c WHERE c.Company_id = CID AND c.DELETED = 0;
    ELSEIF flag = 2 THEN
      UPDATE ZONE z SET z.ZONENAME = TRIM(ZONENAME) WHERE z.ZID = ZID AND z.CID = CID AND z.DELETED = 0;
    END IF;
  END IF;
END //

-- A zone that still has regions is kept (0 rows)
CREATE OR REPLACE PROCEDURE spDeleteZone(IN ZID INT, IN CID INT)
BEGIN
  UPDATE ZONE z SET z.DELETED = 1
   WHERE z.ZID = ZID AND z.CID = CID AND z.DELETED = 0
     AND NOT EXISTS (SELECT 1 FROM REGION r WHERE r.ZID = z.ZID AND r.DELETED = 0);
END //
DELIMITER ;
