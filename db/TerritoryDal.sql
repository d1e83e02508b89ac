-- Procedures called by src/TerritoryDal.cs (sp_LoadZone is in ZoneDataDal.sql)
DELIMITER //
-- The employee's HQ (first) and his other active territories, with the area, region and zone above them
CREATE OR REPLACE PROCEDURE spGetTerritoryName(IN EMPLOYEE_ID INT)
BEGIN
  DECLARE hq INT;
  SELECT e.TERRITORY_ID INTO hq FROM EMPLOYEE e WHERE e.EMPLOYEE_ID = EMPLOYEE_ID;
  SELECT t.TERRITORY_ID, t.territory_name AS TERRITORY_NAME, t.territory_code, a.AREA_NAME, r.REGION, z.ZONENAME
    FROM TERRITORY t LEFT JOIN AREA a ON a.AREA_ID = t.area_id LEFT JOIN REGION r ON r.REGION_ID = a.REGION_ID
    LEFT JOIN ZONE z ON z.ZID = r.ZID
   WHERE t.DELETED = 0 AND (t.TERRITORY_ID = hq OR t.TERRITORY_ID IN (SELECT et.TERRITORY_ID FROM EMPLOYEE_TERRITORY et
         WHERE et.EMPLOYEE_ID = EMPLOYEE_ID AND et.ACTIVE = 1))
   ORDER BY t.TERRITORY_ID <=> hq DESC, t.territory_name;
END //

-- Listed doctors of the territories of the user and of everyone reporting to him, plus their MCL doctors
CREATE OR REPLACE PROCEDURE getDoctorCountSP(IN userId INT)
BEGIN
  DECLARE n INT;
  WITH RECURSIVE grp AS (
    SELECT e.EMPLOYEE_ID FROM EMPLOYEE e WHERE e.EMPLOYEE_ID = userId
    UNION SELECT e.EMPLOYEE_ID FROM EMPLOYEE e JOIN grp t ON e.REPORTINGTO = t.EMPLOYEE_ID WHERE e.ACTIVE = 1),
  terr AS (SELECT e.TERRITORY_ID FROM EMPLOYEE e JOIN grp t ON t.EMPLOYEE_ID = e.EMPLOYEE_ID
    UNION SELECT et.TERRITORY_ID FROM EMPLOYEE_TERRITORY et JOIN grp t ON t.EMPLOYEE_ID = et.EMPLOYEE_ID WHERE et.ACTIVE = 1)
  SELECT COUNT(DISTINCT d.DOCTOR_SL_NO) INTO n
    FROM DOCTOR d LEFT JOIN MARKET_AREA m ON m.MARKETAREA_ID = d.MARKETAREA_ID
   WHERE d.DELETED = 0 AND d.IS_UNLISTED = 0 AND COALESCE(d.STATUS, 'A') <> 'R'
     AND (COALESCE(d.TERRITORY_ID, m.TERRITORY_ID) IN (SELECT TERRITORY_ID FROM terr)
          OR d.DOCTOR_SL_NO IN (SELECT ed.DOCTOR_SL_NO FROM EMPLOYEE_DOCTOR ed JOIN grp t ON t.EMPLOYEE_ID = ed.EMPLOYEE_ID
                                 WHERE ed.DELETED = 0));
  SELECT n AS DOCTORCOUNT;
END //

-- Active chemists of the same territories
CREATE OR REPLACE PROCEDURE getChemistCountSP(IN userId INT)
BEGIN
  DECLARE n INT;
  WITH RECURSIVE grp AS (
    SELECT e.EMPLOYEE_ID FROM EMPLOYEE e WHERE e.EMPLOYEE_ID = userId
    UNION SELECT e.EMPLOYEE_ID FROM EMPLOYEE e JOIN grp t ON e.REPORTINGTO = t.EMPLOYEE_ID WHERE e.ACTIVE = 1),
  terr AS (SELECT e.TERRITORY_ID FROM EMPLOYEE e JOIN grp t ON t.EMPLOYEE_ID = e.EMPLOYEE_ID
    UNION SELECT et.TERRITORY_ID FROM EMPLOYEE_TERRITORY et JOIN grp t ON t.EMPLOYEE_ID = et.EMPLOYEE_ID WHERE et.ACTIVE = 1)
  SELECT COUNT(*) INTO n FROM CHEMIST c LEFT JOIN MARKET_AREA m ON m.MARKETAREA_ID = c.MARKETAREA_ID
   WHERE c.ACTIVE = 1 AND COALESCE(c.TERRITORY_ID, m.TERRITORY_ID) IN (SELECT TERRITORY_ID FROM terr);
  SELECT n AS CHEMISTCOUNT;
END //

-- ---------------------------------------------------------------- yearly travel (TA/DA) claim
CREATE OR REPLACE PROCEDURE StatusTravelClaimsSP(IN year INT, IN empId INT)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM TRAVEL_CLAIM_DAY d WHERE d.userId = empId AND d.year = year;
  SELECT c.TRAVEL_CLAIM_ID, c.userId, c.year, c.oneWayDist, c.oneWay, c.STATUS, n AS DAYS,
         (SELECT SUM(d.current) FROM TRAVEL_CLAIM_DAY d WHERE d.userId = c.userId AND d.year = c.year) AS CURRENT_TOTAL,
         (SELECT SUM(d.expected) FROM TRAVEL_CLAIM_DAY d WHERE d.userId = c.userId AND d.year = c.year) AS EXPECTED_TOTAL
    FROM TRAVEL_CLAIM c WHERE c.userId = empId AND c.year = year;
END //

CREATE OR REPLACE PROCEDURE spGetTerritoryDesignation(IN empId INT)
BEGIN
  SELECT e.EMPLOYEE_ID, e.TERRITORY_ID, t.territory_name AS TERRITORY_NAME, e.DesigId, d.Designation
    FROM EMPLOYEE e LEFT JOIN TERRITORY t ON t.TERRITORY_ID = e.TERRITORY_ID LEFT JOIN DESIGNATION d ON d.DesigId = e.DesigId
   WHERE e.EMPLOYEE_ID = empId;
END //

-- Places of work (cities/towns) of a territory
CREATE OR REPLACE PROCEDURE spGetPlaceOfWork(IN territoryId INT)
BEGIN
  SELECT c.CITYTOWN_ID, c.CITY_TOWN, c.CATEGORY AS TYPE
    FROM CITY_TOWN c WHERE c.TERRITORY_ID = territoryId AND c.ACTIVE = 1 ORDER BY c.CITY_TOWN;
END //

CREATE OR REPLACE PROCEDURE spGetType(IN cityTownId INT)
BEGIN
  SELECT c.CITYTOWN_ID, c.CITY_TOWN, c.CATEGORY AS TYPE, c.HQ_OS_ID, c.DISTANCE,
         COALESCE(c.Hill_Station, 0) AS Hill_Station, COALESCE(c.Metro, 0) AS Metro
    FROM CITY_TOWN c WHERE c.CITYTOWN_ID = cityTownId;
END //

-- Adds a day-wise row; the place must be a place of work of the territory and the year's claim still open (STATUS 0)
CREATE OR REPLACE PROCEDURE spInsertDay(IN userId INT, IN territoryId INT, IN year INT, IN day INT, IN place INT, IN sv INT,
    IN rv INT, IN p INT, IN bb INT, IN chemist INT, IN current DECIMAL(18,2), IN expected DECIMAL(18,2))
BEGIN
  DECLARE msg VARCHAR(100);
  DECLARE newid INT;
  IF EXISTS (SELECT 1 FROM TRAVEL_CLAIM c WHERE c.userId = userId AND c.year = year AND c.STATUS <> 0) THEN
    SET msg = 'The claim of this year is already submitted';
  ELSEIF NOT EXISTS (SELECT 1 FROM CITY_TOWN c WHERE c.CITYTOWN_ID = place AND c.TERRITORY_ID = territoryId AND c.ACTIVE = 1) THEN
    SET msg = 'Place is not a place of work of the territory';
  ELSE
    INSERT INTO TRAVEL_CLAIM_DAY (userId, territoryId, year, day, place, sv, rv, p, bb, chemist, current, expected)
    VALUES (userId, territoryId, year, day, place, sv, rv, p, bb, chemist, current, expected);
    SET newid = LAST_INSERT_ID();
  END IF;
  SELECT IF(msg IS NULL, 1, 0) AS RESULT, COALESCE(msg, 'Saved') AS MESSAGE, newid AS daywiseid;
END //

CREATE OR REPLACE PROCEDURE spEditDay(IN daywiseid INT, IN day INT, IN place INT, IN sv INT, IN rv INT, IN p INT, IN bb INT,
    IN chemist INT, IN current DECIMAL(18,2), IN expected DECIMAL(18,2))
BEGIN
  DECLARE msg VARCHAR(100);
  DECLARE terr INT;
  DECLARE uid INT;
  DECLARE yr INT;
  SELECT d.territoryId, d.userId, d.year INTO terr, uid, yr FROM TRAVEL_CLAIM_DAY d WHERE d.daywiseid = daywiseid;
  IF uid IS NULL THEN
    SET msg = 'Day not found';
  ELSEIF EXISTS (SELECT 1 FROM TRAVEL_CLAIM c WHERE c.userId = uid AND c.year = yr AND c.STATUS <> 0) THEN
    SET msg = 'The claim of this year is already submitted';
  ELSEIF NOT EXISTS (SELECT 1 FROM CITY_TOWN c WHERE c.CITYTOWN_ID = place AND c.TERRITORY_ID = terr AND c.ACTIVE = 1) THEN
    SET msg = 'Place is not a place of work of the territory';
  ELSE
    UPDATE TRAVEL_CLAIM_DAY d SET d.day = day, d.place = place, d.sv = sv, d.rv = rv, d.p = p, d.bb = bb, d.chemist = chemist,
           d.current = current, d.expected = expected WHERE d.daywiseid = daywiseid;
  END IF;
  SELECT IF(msg IS NULL, 1, 0) AS RESULT, COALESCE(msg, 'Saved') AS MESSAGE, daywiseid AS daywiseid;
END //

-- Creates or updates the year's claim header (one-way distance and fare) while it is open
CREATE OR REPLACE PROCEDURE InsertTravelClaims(IN userId INT, IN year INT, IN oneWayDist INT, IN oneWay DECIMAL(18,2))
BEGIN
  DECLARE msg VARCHAR(100);
  DECLARE cid INT;
  DECLARE st INT;
  SELECT c.TRAVEL_CLAIM_ID, c.STATUS INTO cid, st FROM TRAVEL_CLAIM c WHERE c.userId = userId AND c.year = year LIMIT 1;
  IF st <> 0 THEN
    SET msg = 'The claim of this year is already submitted';
  ELSEIF cid IS NULL THEN
    INSERT INTO TRAVEL_CLAIM (userId, year, oneWayDist, oneWay, CREATED_DATE) VALUES (userId, year, oneWayDist, oneWay, NOW());
    SET cid = LAST_INSERT_ID();
  ELSE
    UPDATE TRAVEL_CLAIM c SET c.oneWayDist = oneWayDist, c.oneWay = oneWay WHERE c.TRAVEL_CLAIM_ID = cid;
  END IF;
  SELECT IF(msg IS NULL, 1, 0) AS RESULT, COALESCE(msg, 'Saved') AS MESSAGE, cid AS TRAVEL_CLAIM_ID;
END //

-- Fare chart rows of the user's designation (or of all designations) for the year (or every year)
CREATE OR REPLACE PROCEDURE viewFareChartSP(IN userId INT, IN year INT)
BEGIN
  SELECT f.FARE_ID, f.TYPE, COALESCE(f.Hill_Station, 0) AS Hill_Station, COALESCE(f.Metro, 0) AS Metro, f.YEAR,
         f.DAILY_ALLOWANCE, f.FARE_PER_KM, d.Designation
    FROM EMPLOYEE e JOIN FARE_CHART f ON (f.DesigId = e.DesigId OR f.DesigId IS NULL) AND (f.YEAR = year OR f.YEAR IS NULL)
    LEFT JOIN DESIGNATION d ON d.DesigId = e.DesigId
   WHERE e.EMPLOYEE_ID = userId ORDER BY f.TYPE, f.Hill_Station, f.Metro;
END //

-- ---------------------------------------------------------------- territory groups and territories of an area
CREATE OR REPLACE PROCEDURE SPGETTERRITORYGROUP(IN Area_id INT)
BEGIN
  SELECT g.territory_group_id, g.territory_group, g.territory_group_code, g.area_id
    FROM TERRITORY_GROUP g WHERE g.area_id = Area_id AND g.DELETED = 0 ORDER BY g.territory_group;
END //

-- Territories of an area in a group (all of the area when the group is 0 or less)
CREATE OR REPLACE PROCEDURE SPTERRITORY(IN Area_id INT, IN Territory_group_id INT)
BEGIN
  SELECT t.TERRITORY_ID, t.territory_name, t.territory_code, t.territory_group_id, t.area_id
    FROM TERRITORY t WHERE t.area_id = Area_id AND t.DELETED = 0
     AND (COALESCE(Territory_group_id, 0) <= 0 OR t.territory_group_id = Territory_group_id)
   ORDER BY t.territory_name;
END //

CREATE OR REPLACE PROCEDURE SPGETIndividualTERRITORY(IN Area_id INT)
BEGIN
  SELECT t.TERRITORY_ID, t.territory_name, t.territory_code, t.area_id
    FROM TERRITORY t WHERE t.area_id = Area_id AND t.DELETED = 0 AND t.territory_group_id IS NULL ORDER BY t.territory_name;
END //

CREATE OR REPLACE PROCEDURE TERRITORYCODE_SP(IN Territory_id INT)
BEGIN
  SELECT t.TERRITORY_ID, t.territory_name, t.territory_code, t.territory_group_id, g.territory_group, g.territory_group_code
    FROM TERRITORY t LEFT JOIN TERRITORY_GROUP g ON g.territory_group_id = t.territory_group_id
   WHERE t.TERRITORY_ID = Territory_id AND t.DELETED = 0;
END //

-- Areas of a region, as targets for reclassifying
CREATE OR REPLACE PROCEDURE POPULATEAREARECLASSIFY(IN RID INT)
BEGIN
  SELECT a.AREA_ID, a.AREA_NAME FROM AREA a WHERE a.REGION_ID = RID AND a.DELETED = 0 ORDER BY a.AREA_NAME;
END //

-- tg_flag 1 adds group territory_group to the area, 2 renames group territory_group_id (other: the group is only used);
-- t_flag 1 adds territory territory_name to the area in that group, 2 updates territory territory_id.
-- Names are unique within the area. One row: RESULT 1 saved / 0 refused, MESSAGE, territory_group_id, TERRITORY_ID.
CREATE OR REPLACE PROCEDURE INSERTTERRITORY(IN territory_group_id INT, IN territory_group VARCHAR(100), IN territory_group_code VARCHAR(10),
    IN area_id INT, IN created_by INT, IN territory_id INT, IN territory_name VARCHAR(100), IN territory_code VARCHAR(10),
    IN tg_flag INT, IN t_flag INT)
BEGIN
  DECLARE msg VARCHAR(100);
  DECLARE gid INT DEFAULT IF(territory_group_id > 0, territory_group_id, NULL);
  DECLARE tid INT DEFAULT IF(t_flag = 2, territory_id, NULL);
  DECLARE comp INT;
  SELECT z.CID INTO comp FROM AREA a JOIN REGION r ON r.REGION_ID = a.REGION_ID JOIN ZONE z ON z.ZID = r.ZID
   WHERE a.AREA_ID = area_id AND a.DELETED = 0;
  IF NOT EXISTS (SELECT 1 FROM AREA a WHERE a.AREA_ID = area_id AND a.DELETED = 0) THEN
    SET msg = 'Area not found';
  ELSEIF tg_flag IN (1, 2) AND TRIM(COALESCE(territory_group, '')) = '' THEN
    SET msg = 'Territory group name is required';
  ELSEIF tg_flag IN (1, 2) AND EXISTS (SELECT 1 FROM TERRITORY_GROUP g WHERE g.area_id = area_id AND g.DELETED = 0
           AND g.territory_group = TRIM(territory_group) AND (tg_flag = 1 OR g.territory_group_id <> COALESCE(gid, 0))) THEN
    SET msg = 'Territory group already exists in the area';
  ELSEIF tg_flag <> 1 AND gid IS NOT NULL AND NOT EXISTS (SELECT 1 FROM TERRITORY_GROUP g WHERE g.territory_group_id = gid
           AND g.area_id = area_id AND g.DELETED = 0) THEN
    SET msg = 'Territory group is not in the area';
  ELSEIF t_flag IN (1, 2) AND TRIM(COALESCE(territory_name, '')) = '' THEN
    SET msg = 'Territory name is required';
  ELSEIF t_flag = 2 AND NOT EXISTS (SELECT 1 FROM TERRITORY t WHERE t.TERRITORY_ID = tid AND t.DELETED = 0) THEN
    SET msg = 'Territory not found';
  ELSEIF t_flag IN (1, 2) AND EXISTS (SELECT 1 FROM TERRITORY t WHERE t.area_id = area_id AND t.DELETED = 0
           AND t.territory_name = TRIM(territory_name) AND t.TERRITORY_ID <> COALESCE(tid, 0)) THEN
    SET msg = 'Territory already exists in the area';
  END IF;
  IF msg IS NULL THEN
    IF tg_flag = 1 THEN
      INSERT INTO TERRITORY_GROUP (territory_group, territory_group_code, area_id, created_by, CREATED_DATE)
      VALUES (TRIM(territory_group), territory_group_code, area_id, created_by, NOW());
      SET gid = LAST_INSERT_ID();
    ELSEIF tg_flag = 2 THEN
      UPDATE TERRITORY_GROUP g SET g.territory_group = TRIM(territory_group), g.territory_group_code = territory_group_code
       WHERE g.territory_group_id = gid;
    END IF;
    IF t_flag = 1 THEN
      INSERT INTO TERRITORY (territory_name, territory_code, territory_group_id, area_id, Company_id, created_by, CREATED_DATE)
      VALUES (TRIM(territory_name), territory_code, gid, area_id, comp, created_by, NOW());
      SET tid = LAST_INSERT_ID();
    ELSEIF t_flag = 2 THEN
      UPDATE TERRITORY t SET t.territory_name = TRIM(territory_name), t.territory_code = territory_code, t.territory_group_id = gid,
             t.area_id = area_id, t.Company_id = comp WHERE t.TERRITORY_ID = tid;
    END IF;
  END IF;
  SELECT IF(msg IS NULL, 1, 0) AS RESULT, COALESCE(msg, 'Saved') AS MESSAGE, gid AS territory_group_id, tid AS TERRITORY_ID;
END //

-- Moves a territory (with the employees, doctors and places in it) to another area and group (none when 0), and renames it
CREATE OR REPLACE PROCEDURE INSERTTERRITORYRECLASSIFY(IN territory_group_id_Reclassify INT, IN area_id_Reclassify INT,
    IN territory_name_Reclassify VARCHAR(100), IN created_by INT, IN territory_id INT)
BEGIN
  DECLARE msg VARCHAR(100);
  DECLARE gid INT DEFAULT IF(territory_group_id_Reclassify > 0, territory_group_id_Reclassify, NULL);
  DECLARE nm VARCHAR(100) DEFAULT TRIM(territory_name_Reclassify);
  IF NOT EXISTS (SELECT 1 FROM TERRITORY t WHERE t.TERRITORY_ID = territory_id AND t.DELETED = 0) THEN
    SET msg = 'Territory not found';
  ELSEIF NOT EXISTS (SELECT 1 FROM AREA a WHERE a.AREA_ID = area_id_Reclassify AND a.DELETED = 0) THEN
    SET msg = 'Area not found';
  ELSEIF gid IS NOT NULL AND NOT EXISTS (SELECT 1 FROM TERRITORY_GROUP g WHERE g.territory_group_id = gid
           AND g.area_id = area_id_Reclassify AND g.DELETED = 0) THEN
    SET msg = 'Territory group is not in the area';
  ELSEIF COALESCE(nm, '') = '' THEN
    SET msg = 'Territory name is required';
  ELSEIF EXISTS (SELECT 1 FROM TERRITORY t WHERE t.area_id = area_id_Reclassify AND t.DELETED = 0
           AND t.territory_name = nm AND t.TERRITORY_ID <> territory_id) THEN
    SET msg = 'Territory already exists in the area';
  ELSE
    UPDATE TERRITORY t SET t.area_id = area_id_Reclassify, t.territory_group_id = gid, t.territory_name = nm,
           t.Company_id = (SELECT z.CID FROM AREA a JOIN REGION r ON r.REGION_ID = a.REGION_ID JOIN ZONE z ON z.ZID = r.ZID
                            WHERE a.AREA_ID = area_id_Reclassify)
     WHERE t.TERRITORY_ID = territory_id;
  END IF;
  SELECT IF(msg IS NULL, 1, 0) AS RESULT, COALESCE(msg, 'Saved') AS MESSAGE;
END //

-- Moves a territory group, with its territories, to another area, and renames it
CREATE OR REPLACE PROCEDURE INSERTTERRITORYGROUPRECLASSIFY(IN area_id_Reclassify INT, IN territory_group_name_Reclassify VARCHAR(100),
    IN created_by INT, IN territory_group_id INT)
BEGIN
  DECLARE msg VARCHAR(100);
  DECLARE nm VARCHAR(100) DEFAULT TRIM(territory_group_name_Reclassify);
  IF NOT EXISTS (SELECT 1 FROM TERRITORY_GROUP g WHERE g.territory_group_id = territory_group_id AND g.DELETED = 0) THEN
    SET msg = 'Territory group not found';
  ELSEIF NOT EXISTS (SELECT 1 FROM AREA a WHERE a.AREA_ID = area_id_Reclassify AND a.DELETED = 0) THEN
    SET msg = 'Area not found';
  ELSEIF COALESCE(nm, '') = '' THEN
    SET msg = 'Territory group name is required';
  ELSEIF EXISTS (SELECT 1 FROM TERRITORY_GROUP g WHERE g.area_id = area_id_Reclassify AND g.DELETED = 0
           AND g.territory_group = nm AND g.territory_group_id <> territory_group_id) THEN
    SET msg = 'Territory group already exists in the area';
  ELSE
    UPDATE TERRITORY_GROUP g SET g.area_id = area_id_Reclassify, g.territory_group = nm WHERE g.territory_group_id = territory_group_id;
    UPDATE TERRITORY t SET t.area_id = area_id_Reclassify WHERE t.territory_group_id = territory_group_id AND t.DELETED = 0;
  END IF;
  SELECT IF(msg IS NULL, 1, 0) AS RESULT, COALESCE(msg, 'Saved') AS MESSAGE;
END //

-- A territory that still holds employees or doctors is kept
CREATE OR REPLACE PROCEDURE DELETETERRITORY(IN territory_id_delete INT)
BEGIN
  DECLARE msg VARCHAR(100);
  IF NOT EXISTS (SELECT 1 FROM TERRITORY t WHERE t.TERRITORY_ID = territory_id_delete AND t.DELETED = 0) THEN
    SET msg = 'Territory not found';
  ELSEIF EXISTS (SELECT 1 FROM EMPLOYEE e WHERE e.TERRITORY_ID = territory_id_delete AND e.ACTIVE = 1)
      OR EXISTS (SELECT 1 FROM EMPLOYEE_TERRITORY et WHERE et.TERRITORY_ID = territory_id_delete AND et.ACTIVE = 1)
      OR EXISTS (SELECT 1 FROM DOCTOR d WHERE d.TERRITORY_ID = territory_id_delete AND d.DELETED = 0) THEN
    SET msg = 'Territory has employees or doctors and cannot be deleted';
  ELSE
    UPDATE TERRITORY t SET t.DELETED = 1, t.ACTIVE = 0 WHERE t.TERRITORY_ID = territory_id_delete;
  END IF;
  SELECT IF(msg IS NULL, 1, 0) AS RESULT, COALESCE(msg, 'Deleted') AS MESSAGE;
END //

-- A group that still has territories is kept
CREATE OR REPLACE PROCEDURE DELETETERRITORYGROUP(IN territory_group_id_delete INT)
BEGIN
  DECLARE msg VARCHAR(100);
  IF NOT EXISTS (SELECT 1 FROM TERRITORY_GROUP g WHERE g.territory_group_id = territory_group_id_delete AND g.DELETED = 0) THEN
    SET msg = 'Territory group not found';
  ELSEIF EXISTS (SELECT 1 FROM TERRITORY t WHERE t.territory_group_id = territory_group_id_delete AND t.DELETED = 0) THEN
    SET msg = 'Territory group has territories and cannot be deleted';
  ELSE
    UPDATE TERRITORY_GROUP g SET g.DELETED = 1 WHERE g.territory_group_id = territory_group_id_delete;
  END IF;
  SELECT IF(msg IS NULL, 1, 0) AS RESULT, COALESCE(msg, 'Deleted') AS MESSAGE;
END //

-- ---------------------------------------------------------------- zone > region > area drop-downs (zone id as @category)
CREATE OR REPLACE PROCEDURE SPGETREGION(IN category INT)
BEGIN
  SELECT r.REGION_ID, r.REGION FROM REGION r WHERE r.ZID = category AND r.DELETED = 0 ORDER BY r.REGION;
END //

-- Areas of region @region_id in zone @category (all areas of the zone when the region is 0)
CREATE OR REPLACE PROCEDURE SPGETEMPAREA(IN category INT, IN region_id INT)
BEGIN
  SELECT a.AREA_ID, a.AREA_NAME, a.REGION_ID
    FROM AREA a JOIN REGION r ON r.REGION_ID = a.REGION_ID AND r.DELETED = 0
   WHERE r.ZID = category AND a.DELETED = 0 AND (COALESCE(region_id, 0) = 0 OR a.REGION_ID = region_id)
   ORDER BY a.AREA_NAME;
END //
DELIMITER ;
