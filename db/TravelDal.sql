-- Procedures called by src/TravelDal.cs
DELIMITER //
-- Loaders for DataInitialize: the active teams (no parameter)
CREATE OR REPLACE PROCEDURE spTravelTeams()
BEGIN
  SELECT t.TEAM_ID, t.TEAM_NAME FROM TEAM t WHERE t.ACTIVE = 1 ORDER BY t.TEAM_NAME;
END //

-- Every live zone (Z), region (R), area (A) or territory (T) by @category; columns ID, NAME
CREATE OR REPLACE PROCEDURE spTravelLevelList(IN category VARCHAR(10))
BEGIN
  DECLARE k CHAR(1) DEFAULT UPPER(LEFT(TRIM(category), 1));
  SELECT x.ID, x.NAME FROM (
    SELECT z.ZID AS ID, z.ZONENAME AS NAME FROM ZONE z WHERE k = 'Z' AND z.DELETED = 0
    UNION ALL SELECT r.REGION_ID, r.REGION FROM REGION r WHERE k = 'R' AND r.DELETED = 0
    UNION ALL SELECT a.AREA_ID, a.AREA_NAME FROM AREA a WHERE k = 'A' AND a.DELETED = 0
    UNION ALL SELECT t.TERRITORY_ID, t.territory_name FROM TERRITORY t WHERE k = 'T' AND t.DELETED = 0 AND t.ACTIVE = 1
  ) x ORDER BY x.NAME;
END //

-- The chart's towns of territory @id of type @category (H HQ, E EX, O OS; blank all): the HQ/OS a town belongs to
CREATE OR REPLACE PROCEDURE spTravelTowns(IN category VARCHAR(10), IN id INT)
BEGIN
  SELECT c.CITYTOWN_ID AS CITY_TOWN_ID, c.CITY_TOWN, c.CATEGORY AS TYPE FROM CITY_TOWN c
   WHERE c.TERRITORY_ID = id AND c.ACTIVE = 1 AND c.CATEGORY LIKE CONCAT(LEFT(TRIM(COALESCE(category, '')), 1), '%')
   ORDER BY c.CITY_TOWN;
END //

-- The distance chart of a territory for a team (towns of no team count for every team)
CREATE OR REPLACE PROCEDURE SPGetCitytown(IN tid INT, IN tmid INT)
BEGIN
  SELECT c.CITYTOWN_ID AS CITY_TOWN_ID, c.CITY_TOWN, c.CATEGORY AS TYPE, c.HQ_OS_ID, h.CITY_TOWN AS HQ_OS, c.DISTANCE,
         c.Hill_Station, c.Metro, c.TeamId, c.TERRITORY_ID
    FROM CITY_TOWN c LEFT JOIN CITY_TOWN h ON h.CITYTOWN_ID = c.HQ_OS_ID
   WHERE c.TERRITORY_ID = tid AND c.ACTIVE = 1 AND (NULLIF(tmid, 0) IS NULL OR c.TeamId IS NULL OR c.TeamId = tmid)
   ORDER BY FIELD(c.CATEGORY, 'HQ', 'EX', 'OS'), c.CITY_TOWN;
END //

-- FLAG 1 adds a town to the territory's chart (not when the name is there already), FLAG 2 edits town CITY_TOWN_ID;
-- NULL distance and hill station are 0
CREATE OR REPLACE PROCEDURE DISTANCECHART_INS_UPDATE(IN TERRITORY_ID INT, IN CITY_TOWN_ID INT, IN CITY_TOWN VARCHAR(50),
    IN TYPE VARCHAR(5), IN HQ_OS_ID INT, IN DISTANCE INT, IN USER_ID INT, IN FLAG INT, IN Hill_Station INT, IN Metro TINYINT,
    IN TeamId INT)
BEGIN
  DECLARE nm VARCHAR(50) DEFAULT TRIM(CITY_TOWN);
  DECLARE ty VARCHAR(5) DEFAULT UPPER(TRIM(TYPE));
  IF ty IN ('HQ', 'EX', 'OS') AND nm <> '' AND NOT EXISTS (SELECT 1 FROM CITY_TOWN c WHERE c.TERRITORY_ID = TERRITORY_ID
      AND c.CITY_TOWN = nm AND c.ACTIVE = 1 AND (FLAG = 1 OR c.CITYTOWN_ID <> CITY_TOWN_ID)) THEN
    IF FLAG = 1 THEN
      INSERT INTO CITY_TOWN (CITY_TOWN, CATEGORY, HQ_OS_ID, DISTANCE, Hill_Station, Metro, TERRITORY_ID, TeamId, USER_ID, MODIFIED_DATE)
      VALUES (nm, ty, NULLIF(HQ_OS_ID, 0), COALESCE(DISTANCE, 0), COALESCE(Hill_Station, 0) <> 0, COALESCE(Metro, 0) <> 0,
              TERRITORY_ID, NULLIF(TeamId, 0), USER_ID, NOW());
    ELSEIF FLAG = 2 THEN
      UPDATE CITY_TOWN c SET c.CITY_TOWN = nm, c.CATEGORY = ty, c.HQ_OS_ID = NULLIF(HQ_OS_ID, 0), c.DISTANCE = COALESCE(DISTANCE, 0),
             c.Hill_Station = COALESCE(Hill_Station, 0) <> 0, c.Metro = COALESCE(Metro, 0) <> 0, c.TeamId = NULLIF(TeamId, 0),
             c.USER_ID = USER_ID, c.MODIFIED_DATE = NOW()
       WHERE c.CITYTOWN_ID = CITY_TOWN_ID AND c.TERRITORY_ID = TERRITORY_ID AND c.ACTIVE = 1;
    END IF;
  END IF;
END //

-- The day-wise travel claim rows that name the town as their place
CREATE OR REPLACE PROCEDURE Distance_DayWise_Check(IN CITY_TOWN_ID INT)
BEGIN
  SELECT d.daywiseid, d.userId, d.territoryId, d.year, d.day FROM TRAVEL_CLAIM_DAY d WHERE d.place = CITY_TOWN_ID;
END //

-- Takes the town off the territory's chart, unless a day-wise claim names it
CREATE OR REPLACE PROCEDURE DISTANCECHART_DELETE(IN TERRITORY_ID INT, IN CITY_TOWN_ID INT)
BEGIN
  UPDATE CITY_TOWN c SET c.ACTIVE = 0, c.MODIFIED_DATE = NOW()
   WHERE c.CITYTOWN_ID = CITY_TOWN_ID AND c.TERRITORY_ID = TERRITORY_ID AND c.ACTIVE = 1
     AND NOT EXISTS (SELECT 1 FROM TRAVEL_CLAIM_DAY d WHERE d.place = CITY_TOWN_ID);
END //

-- The territory's towns that clash: @category N by name @arg, T by type @arg (e.g. a second HQ)
CREATE OR REPLACE PROCEDURE CityChecked(IN territory_id INT, IN category CHAR(1), IN arg VARCHAR(50))
BEGIN
  SELECT c.CITYTOWN_ID AS CITY_TOWN_ID, c.CITY_TOWN, c.CATEGORY AS TYPE FROM CITY_TOWN c
   WHERE c.TERRITORY_ID = territory_id AND c.ACTIVE = 1
     AND (UPPER(category) = 'N' AND c.CITY_TOWN = TRIM(arg) OR UPPER(category) = 'T' AND c.CATEGORY = TRIM(arg));
END //
DELIMITER ;
