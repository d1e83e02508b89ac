-- Procedures called by src/RegionDal.cs (sp_LoadZone is in ZoneDataDal.sql)
DELIMITER //
-- Regions of a zone; the zone id comes as text
CREATE OR REPLACE PROCEDURE GetRegionByZOneID_SP(IN category VARCHAR(50))
BEGIN
  SELECT r.REGION_ID, r.REGION, r.ZID, r.DIVID
    FROM REGION r WHERE r.ZID = category AND r.DELETED = 0 ORDER BY r.REGION;
END //

CREATE OR REPLACE PROCEDURE GETAREA(IN DIVISION_ID INT)
BEGIN
  SELECT a.AREA_ID, a.AREA_NAME, a.REGION_ID, a.ZID
    FROM AREA a WHERE a.REGION_ID = DIVISION_ID AND a.DELETED = 0 ORDER BY a.AREA_NAME;
END //

-- ADD_UP 1 adds region REGION to zone ZID; otherwise renames region REG_ID (or ridold) and, when ZID is given,
-- moves it with its areas to that zone. Names are unique within a zone. One row: RESULT 1 saved / 0 refused.
CREATE OR REPLACE PROCEDURE INSERTREGION(IN ADD_UP INT, IN REG_ID INT, IN REGION VARCHAR(50), IN DIVID INT, IN UID INT,
                                         IN ZID INT, IN zidold INT, IN ridold INT)
BEGIN
  DECLARE rid INT DEFAULT IF(ADD_UP = 1, NULL, COALESCE(NULLIF(REG_ID, 0), ridold));
  DECLARE zcur INT;
  DECLARE znew INT;
  DECLARE msg VARCHAR(100);
  IF ADD_UP <> 1 THEN
    SELECT r.ZID INTO zcur FROM REGION r WHERE r.REGION_ID = rid AND r.DELETED = 0;
    IF zcur IS NULL THEN SET msg = 'Region not found'; END IF;
  END IF;
  SET znew = COALESCE(NULLIF(ZID, 0), zcur);
  IF msg IS NULL AND NOT EXISTS (SELECT 1 FROM ZONE z WHERE z.ZID = znew AND z.DELETED = 0) THEN
    SET msg = 'Zone not found';
  ELSEIF msg IS NULL AND TRIM(COALESCE(REGION, '')) = '' THEN
    SET msg = 'Region name is required';
  ELSEIF msg IS NULL AND EXISTS (SELECT 1 FROM REGION r WHERE r.ZID = znew AND r.DELETED = 0
                                   AND r.REGION = TRIM(REGION) AND r.REGION_ID <> COALESCE(rid, 0)) THEN
    SET msg = 'Region already exists in the zone';
  END IF;
  IF msg IS NULL THEN
    IF ADD_UP = 1 THEN
      INSERT INTO REGION (REGION, ZID, DIVID, CREATED_BY, CREATED_DATE) VALUES (TRIM(REGION), znew, NULLIF(DIVID, 0), UID, NOW());
      SET rid = LAST_INSERT_ID();
    ELSE
      UPDATE REGION r SET r.REGION = TRIM(REGION), r.ZID = znew, r.DIVID = COALESCE(NULLIF(DIVID, 0), r.DIVID) WHERE r.REGION_ID = rid;
      UPDATE AREA a SET a.ZID = znew WHERE a.REGION_ID = rid;
    END IF;
  END IF;
  SELECT IF(msg IS NULL, 1, 0) AS RESULT, COALESCE(msg, 'Saved') AS MESSAGE, rid AS REGION_ID, znew AS ZID;
END //

-- A region that still has areas is kept
CREATE OR REPLACE PROCEDURE DELETEREGION(IN RID INT)
BEGIN
  DECLARE msg VARCHAR(100);
  IF NOT EXISTS (SELECT 1 FROM REGION r WHERE r.REGION_ID = RID AND r.DELETED = 0) THEN
    SET msg = 'Region not found';
  ELSEIF EXISTS (SELECT 1 FROM AREA a WHERE a.REGION_ID = RID AND a.DELETED = 0) THEN
    SET msg = 'Region has areas and cannot be deleted';
  ELSE
    UPDATE REGION r SET r.DELETED = 1 WHERE r.REGION_ID = RID;
  END IF;
  SELECT IF(msg IS NULL, 1, 0) AS RESULT, COALESCE(msg, 'Deleted') AS MESSAGE;
END //
DELIMITER ;
