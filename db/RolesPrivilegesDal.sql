-- Procedures called by src/RolesPrivilegesDal.cs
DELIMITER //
-- The user's rights on a screen: his own grants and his roles' grants together; no row = no rights
CREATE OR REPLACE PROCEDURE SPGETUSERPERMISSIONS(IN SCREENID INT, IN USERID INT)
BEGIN
  SELECT sc.ScreenID, sc.SCREEN_NAME, MAX(p.CAN_VIEW) AS CAN_VIEW, MAX(p.CAN_ADD) AS CAN_ADD,
         MAX(p.CAN_EDIT) AS CAN_EDIT, MAX(p.CAN_DELETE) AS CAN_DELETE
    FROM SCREEN_PERMISSION p JOIN SCREEN sc ON sc.ScreenID = p.Screen_ID
    JOIN EMPLOYEE e ON e.EMPLOYEE_ID = USERID AND e.ACTIVE = 1
   WHERE p.Screen_ID = SCREENID
     AND (p.USERID = USERID OR p.ROLE_ID IN (SELECT r.ROLE_ID FROM USER_ROLES r WHERE r.EMPLOYEE_ID = USERID))
   GROUP BY sc.ScreenID, sc.SCREEN_NAME;
END //

-- One reference list by name (GetCategory)
CREATE OR REPLACE PROCEDURE spGetData(IN category VARCHAR(50))
BEGIN
  CASE category
  WHEN 'Speciality' THEN SELECT s.SPECIALITY_ID AS SpecialId, s.SpecialCode, s.SpecialName FROM SPECIALITY s WHERE s.DELETED = 0 ORDER BY s.SpecialName;
  WHEN 'Qualification' THEN SELECT q.QualId, q.QualCode, q.QualName FROM QUALIFICATION q WHERE q.DELETED = 0 ORDER BY q.QualName;
  WHEN 'State' THEN SELECT s.STATE_ID AS StateId, s.StateName FROM STATE s WHERE s.DELETED = 0 ORDER BY s.StateName;
  WHEN 'Magazines' THEN SELECT m.MagId, m.MagName FROM MAGAZINE m WHERE m.DELETED = 0 ORDER BY m.MagName;
  WHEN 'LBC' THEN SELECT l.LBCID AS LBCId, l.LBCName FROM LBC l WHERE l.DELETED = 0 ORDER BY l.LBCName;
  WHEN 'Gift' THEN SELECT g.GIFTID AS GiftId, g.GIFTCODE, g.GIFTNAME, g.DOCTOR_CLASSIFICATION FROM GIFT g WHERE g.DELETED = 0 ORDER BY g.GIFTNAME;
  WHEN 'Remarks' THEN SELECT r.RemarkId, r.REMARK_CATEGORY, r.EMAIL_ID FROM REMARKS r WHERE r.DELETED = 0 ORDER BY r.REMARK_CATEGORY;
  WHEN 'City' THEN SELECT c.CITY_ID AS cityid, c.CITY_NAME, c.STATE_ID, s.StateName FROM CITY c LEFT JOIN STATE s ON s.STATE_ID = c.STATE_ID WHERE c.DELETED = 0 ORDER BY c.CITY_NAME;
  WHEN 'Designation' THEN SELECT d.DesigId, d.Designation FROM DESIGNATION d WHERE d.DELETED = 0 ORDER BY d.Designation;
  WHEN 'Mode Of Payment' THEN SELECT m.ModId, m.ModName FROM MODE_OF_PAYMENT m WHERE m.DELETED = 0 ORDER BY m.ModName;
  WHEN 'Conferences' THEN SELECT c.ConfId AS ConfId, c.ConfName FROM CONFERENCE c WHERE c.DELETED = 0 ORDER BY c.ConfName;
  ELSE SELECT NULL AS ID, NULL AS NAME FROM DUAL WHERE FALSE;
  END CASE;
END //

-- The cities of a state (GetCity: the state id comes as @category)
CREATE OR REPLACE PROCEDURE spGetCityOnState(IN category VARCHAR(50))
BEGIN
  SELECT c.CITY_ID AS cityid, c.CITY_NAME FROM CITY c WHERE c.STATE_ID = category AND c.DELETED = 0 ORDER BY c.CITY_NAME;
END //

-- One item by id for GetCodeDescription: columns 1 and 2 (code, name) are read by position
CREATE OR REPLACE PROCEDURE GetSpecOnId(IN category VARCHAR(50))
BEGIN
  SELECT s.SPECIALITY_ID AS SpecialId, s.SpecialCode, s.SpecialName FROM SPECIALITY s WHERE s.SPECIALITY_ID = category AND s.DELETED = 0;
END //

CREATE OR REPLACE PROCEDURE GetQualOnId(IN category VARCHAR(50))
BEGIN
  SELECT q.QualId, q.QualCode, q.QualName FROM QUALIFICATION q WHERE q.QualId = category AND q.DELETED = 0;
END //

CREATE OR REPLACE PROCEDURE GetGiftById(IN category VARCHAR(50))
BEGIN
  SELECT g.GIFTID AS GiftId, g.GIFTCODE, g.GIFTNAME, g.DOCTOR_CLASSIFICATION FROM GIFT g WHERE g.GIFTID = category AND g.DELETED = 0;
END //

CREATE OR REPLACE PROCEDURE GetRemarkById(IN category VARCHAR(50))
BEGIN
  SELECT r.RemarkId, r.REMARK_CATEGORY, r.EMAIL_ID FROM REMARKS r WHERE r.RemarkId = category AND r.DELETED = 0;
END //

-- Live items of a list whose field (by category) equals nm, leaving out item excl; gift names clash per doctor type
CREATE OR REPLACE PROCEDURE RP_NameRows(IN category VARCHAR(50), IN nm VARCHAR(100), IN doctype VARCHAR(10), IN excl INT)
BEGIN
  SELECT x.ID FROM (
    SELECT s.SPECIALITY_ID AS ID FROM SPECIALITY s WHERE category = 'SpecialityCode' AND s.SpecialCode = nm AND s.DELETED = 0
    UNION ALL SELECT s.SPECIALITY_ID FROM SPECIALITY s WHERE category = 'SpecialityDesc' AND s.SpecialName = nm AND s.DELETED = 0
    UNION ALL SELECT q.QualId FROM QUALIFICATION q WHERE category = 'QualificationCode' AND q.QualCode = nm AND q.DELETED = 0
    UNION ALL SELECT q.QualId FROM QUALIFICATION q WHERE category = 'QualificationDesc' AND q.QualName = nm AND q.DELETED = 0
    UNION ALL SELECT s.STATE_ID FROM STATE s WHERE category = 'State' AND s.StateName = nm AND s.DELETED = 0
    UNION ALL SELECT m.MagId FROM MAGAZINE m WHERE category = 'Magazines' AND m.MagName = nm AND m.DELETED = 0
    UNION ALL SELECT l.LBCID FROM LBC l WHERE category = 'LBC' AND l.LBCName = nm AND l.DELETED = 0
    UNION ALL SELECT g.GIFTID FROM GIFT g WHERE category = 'Gift Code' AND g.GIFTCODE = nm AND g.DELETED = 0
    UNION ALL SELECT g.GIFTID FROM GIFT g WHERE category = 'Gift Name' AND g.GIFTNAME = nm AND g.DELETED = 0
                                           AND (doctype IS NULL OR g.DOCTOR_CLASSIFICATION = doctype)
    UNION ALL SELECT r.RemarkId FROM REMARKS r WHERE category = 'RemarkCode' AND r.REMARK_CATEGORY = nm AND r.DELETED = 0
    UNION ALL SELECT r.RemarkId FROM REMARKS r WHERE category = 'RemarkEmail' AND r.EMAIL_ID = nm AND r.DELETED = 0
  ) x WHERE x.ID <> COALESCE(excl, 0);
END //

-- Add check: a row back = the name is taken (@state carries the doctor type for gifts)
CREATE OR REPLACE PROCEDURE spCheckExistance(IN category VARCHAR(50), IN name VARCHAR(50), IN state VARCHAR(50))
BEGIN
  CALL RP_NameRows(category, TRIM(name), IF(category = 'Gift Name', TRIM(state), NULL), NULL);
END //

-- Edit check: as above, leaving out the item being edited (its id comes as @state)
CREATE OR REPLACE PROCEDURE spCheckExistanceForUpdate(IN category VARCHAR(50), IN name VARCHAR(50), IN state VARCHAR(50))
BEGIN
  CALL RP_NameRows(category, TRIM(name), NULL, IF(TRIM(state) REGEXP '^[0-9]+$', TRIM(state), NULL));
END //

-- Edit check of a gift name: taken by another gift of the same doctor type
CREATE OR REPLACE PROCEDURE ChkGiftNameExistanceForUpdate(IN GiftId INT, IN GiftName VARCHAR(50), IN DocType VARCHAR(10))
BEGIN
  CALL RP_NameRows('Gift Name', TRIM(GiftName), TRIM(DocType), GiftId);
END //

-- The next id of a list (one positional parameter); NULL for an unknown list
CREATE OR REPLACE PROCEDURE spGetMaxId(IN category VARCHAR(50))
BEGIN
  DECLARE m INT;
  SET m = CASE category
    WHEN 'Speciality' THEN (SELECT COALESCE(MAX(s.SPECIALITY_ID), 0) FROM SPECIALITY s)
    WHEN 'Qualification' THEN (SELECT COALESCE(MAX(q.QualId), 0) FROM QUALIFICATION q)
    WHEN 'State' THEN (SELECT COALESCE(MAX(s.STATE_ID), 0) FROM STATE s)
    WHEN 'Magazines' THEN (SELECT COALESCE(MAX(m.MagId), 0) FROM MAGAZINE m)
    WHEN 'LBC' THEN (SELECT COALESCE(MAX(l.LBCID), 0) FROM LBC l)
    WHEN 'Gift' THEN (SELECT COALESCE(MAX(g.GIFTID), 0) FROM GIFT g)
    WHEN 'Remarks' THEN (SELECT COALESCE(MAX(r.RemarkId), 0) FROM REMARKS r) END;
  SELECT m + 1 AS maxid;
END //

-- In-use check before a delete: statusout 1 when other live rows refer to the item, else 0
CREATE OR REPLACE PROCEDURE spBeforeDelete(IN category VARCHAR(50), IN id INT, OUT statusout INT)
BEGIN
  SET statusout = CASE category
    WHEN 'City' THEN EXISTS (SELECT 1 FROM DOCTOR_ADDRESS a WHERE a.CITY_ID = id)
      OR EXISTS (SELECT 1 FROM NURSING_HOME n WHERE n.CITY_ID = id AND n.ACTIVE = 1)
      OR EXISTS (SELECT 1 FROM CHEMIST c WHERE c.CITY_ID = id AND c.ACTIVE = 1)
    WHEN 'Designation' THEN EXISTS (SELECT 1 FROM EMPLOYEE e WHERE e.DesigId = id AND e.ACTIVE = 1)
      OR EXISTS (SELECT 1 FROM FARE_CHART f WHERE f.DesigId = id)
    WHEN 'Speciality' THEN EXISTS (SELECT 1 FROM DOCTOR d WHERE d.SPECIALITY_ID = id AND d.DELETED = 0)
    WHEN 'Qualification' THEN EXISTS (SELECT 1 FROM DOCTOR d WHERE id IN (d.QUALIFICATION_ID1, d.QUALIFICATION_ID2, d.QUALIFICATION_ID3) AND d.DELETED = 0)
    WHEN 'Magazines' THEN EXISTS (SELECT 1 FROM DOCTOR d WHERE d.MAGAZINE_TITLE_ID = id AND d.DELETED = 0)
    WHEN 'State' THEN EXISTS (SELECT 1 FROM CITY c WHERE c.STATE_ID = id AND c.DELETED = 0)
      OR EXISTS (SELECT 1 FROM EMPLOYEE e WHERE e.STATE_ID = id AND e.ACTIVE = 1)
    WHEN 'Gift' THEN EXISTS (SELECT 1 FROM PROMOTIONAL_DISPATCH_DETAIL p WHERE p.giftId = id)
      OR EXISTS (SELECT 1 FROM DCR_DOCTOR_GIFT g WHERE g.GIFTID = id)
    WHEN 'LBC' THEN EXISTS (SELECT 1 FROM PROMOTIONAL_DISPATCH_DETAIL p WHERE p.lbcId = id)
      OR EXISTS (SELECT 1 FROM DCR_DOCTOR_LBC l WHERE l.LBCID = id)
    ELSE 0 END;
END //

CREATE OR REPLACE PROCEDURE spInsertSpeciality(IN SpecialId INT, IN SpecialCode VARCHAR(50), IN SpecialName VARCHAR(50), IN createdby INT, IN datecreated DATETIME)
BEGIN
  INSERT INTO SPECIALITY (SPECIALITY_ID, SpecialCode, SpecialName, createdby, datecreated)
  VALUES (SpecialId, TRIM(SpecialCode), TRIM(SpecialName), createdby, datecreated);
END //

CREATE OR REPLACE PROCEDURE spUpdateSpeciality(IN SpecialId INT, IN SpecialCode VARCHAR(50), IN SpecialName VARCHAR(50), IN Updatedby INT, IN DateUpdated DATETIME)
BEGIN
  UPDATE SPECIALITY s SET s.SpecialCode = TRIM(SpecialCode), s.SpecialName = TRIM(SpecialName), s.Updatedby = Updatedby,
         s.DateUpdated = DateUpdated WHERE s.SPECIALITY_ID = SpecialId AND s.DELETED = 0;
END //

CREATE OR REPLACE PROCEDURE spInsertQualification(IN QualId INT, IN QualCode VARCHAR(50), IN QualName VARCHAR(50), IN createdby INT, IN datecreated DATETIME)
BEGIN
  INSERT INTO QUALIFICATION (QualId, QualCode, QualName, createdby, datecreated)
  VALUES (QualId, TRIM(QualCode), TRIM(QualName), createdby, datecreated);
END //

CREATE OR REPLACE PROCEDURE spUpdateQualification(IN QualId INT, IN QualCode VARCHAR(50), IN QualName VARCHAR(50), IN Updatedby INT, IN DateUpdated DATETIME)
BEGIN
  UPDATE QUALIFICATION q SET q.QualCode = TRIM(QualCode), q.QualName = TRIM(QualName), q.Updatedby = Updatedby,
         q.DateUpdated = DateUpdated WHERE q.QualId = QualId AND q.DELETED = 0;
END //

CREATE OR REPLACE PROCEDURE spInsertState(IN StateId INT, IN StateName VARCHAR(50), IN createdby INT, IN datecreated DATETIME)
BEGIN
  INSERT INTO STATE (STATE_ID, StateName, createdby, datecreated) VALUES (StateId, TRIM(StateName), createdby, datecreated);
END //

CREATE OR REPLACE PROCEDURE spUpdateState(IN StateId INT, IN StateName VARCHAR(50))
BEGIN
  UPDATE STATE s SET s.StateName = TRIM(StateName), s.DateUpdated = NOW() WHERE s.STATE_ID = StateId AND s.DELETED = 0;
END //

CREATE OR REPLACE PROCEDURE spInsertMagazine(IN MagId INT, IN MagName VARCHAR(50), IN createdby INT, IN datecreated DATETIME)
BEGIN
  INSERT INTO MAGAZINE (MagId, MagName, createdby, datecreated) VALUES (MagId, TRIM(MagName), createdby, datecreated);
END //

CREATE OR REPLACE PROCEDURE spUpdateMagazine(IN MagId INT, IN MagName VARCHAR(50), IN Updatedby INT, IN DateUpdated DATETIME)
BEGIN
  UPDATE MAGAZINE m SET m.MagName = TRIM(MagName), m.Updatedby = Updatedby, m.DateUpdated = DateUpdated
   WHERE m.MagId = MagId AND m.DELETED = 0;
END //

CREATE OR REPLACE PROCEDURE LBC_Insert_SP(IN LBCId INT, IN LBCName VARCHAR(50), IN createdby INT, IN datecreated DATETIME)
BEGIN
  INSERT INTO LBC (LBCID, LBCName, createdby, datecreated) VALUES (LBCId, TRIM(LBCName), createdby, datecreated);
END //

CREATE OR REPLACE PROCEDURE LBC_Update_SP(IN LBCId INT, IN LBCName VARCHAR(50), IN Updatedby INT, IN DateUpdated DATETIME)
BEGIN
  UPDATE LBC l SET l.LBCName = TRIM(LBCName), l.Updatedby = Updatedby, l.DateUpdated = DateUpdated
   WHERE l.LBCID = LBCId AND l.DELETED = 0;
END //

CREATE OR REPLACE PROCEDURE Gift_Insert_SP(IN GiftId INT, IN GiftCode VARCHAR(50), IN GiftName VARCHAR(50), IN DoctorType VARCHAR(3), IN createdby INT, IN datecreated DATETIME)
BEGIN
  INSERT INTO GIFT (GIFTID, GIFTCODE, GIFTNAME, DOCTOR_CLASSIFICATION, createdby, datecreated)
  VALUES (GiftId, TRIM(GiftCode), TRIM(GiftName), TRIM(DoctorType), createdby, datecreated);
END //

CREATE OR REPLACE PROCEDURE Gift_Update_SP(IN GiftId INT, IN GiftCode VARCHAR(50), IN GiftName VARCHAR(50), IN DocType VARCHAR(10), IN Updatedby INT, IN DateUpdated DATETIME)
BEGIN
  UPDATE GIFT g SET g.GIFTCODE = TRIM(GiftCode), g.GIFTNAME = TRIM(GiftName), g.DOCTOR_CLASSIFICATION = TRIM(DocType),
         g.Updatedby = Updatedby, g.DateUpdated = DateUpdated WHERE g.GIFTID = GiftId AND g.DELETED = 0;
END //

CREATE OR REPLACE PROCEDURE Remarks_Insert_Sp(IN RemarkId INT, IN RemarkCode VARCHAR(50), IN RemarkEmail VARCHAR(50), IN createdby INT, IN datecreated DATETIME)
BEGIN
  INSERT INTO REMARKS (RemarkId, REMARK_CATEGORY, EMAIL_ID, createdby, datecreated)
  VALUES (RemarkId, TRIM(RemarkCode), TRIM(RemarkEmail), createdby, datecreated);
END //

CREATE OR REPLACE PROCEDURE Remarks_Update_Sp(IN RemarkId INT, IN RemarkCode VARCHAR(50), IN RemarkEmail VARCHAR(50), IN Updatedby INT, IN DateUpdated DATETIME)
BEGIN
  UPDATE REMARKS r SET r.REMARK_CATEGORY = TRIM(RemarkCode), r.EMAIL_ID = TRIM(RemarkEmail), r.Updatedby = Updatedby,
         r.DateUpdated = DateUpdated WHERE r.RemarkId = RemarkId AND r.DELETED = 0;
END //

-- Deletes mark the one live row deleted
CREATE OR REPLACE PROCEDURE spDeleteCity(IN cityid INT)
BEGIN UPDATE CITY c SET c.DELETED = 1 WHERE c.CITY_ID = cityid AND c.DELETED = 0; END //

CREATE OR REPLACE PROCEDURE spDeleteConference(IN ConfId INT)
BEGIN UPDATE CONFERENCE c SET c.DELETED = 1 WHERE c.ConfId = ConfId AND c.DELETED = 0; END //

CREATE OR REPLACE PROCEDURE spDeleteDesignation(IN DesigId INT)
BEGIN UPDATE DESIGNATION d SET d.DELETED = 1 WHERE d.DesigId = DesigId AND d.DELETED = 0; END //

CREATE OR REPLACE PROCEDURE spDeleteSpeciality(IN SpecialId INT)
BEGIN UPDATE SPECIALITY s SET s.DELETED = 1 WHERE s.SPECIALITY_ID = SpecialId AND s.DELETED = 0; END //

CREATE OR REPLACE PROCEDURE spDeleteQualification(IN QualId INT)
BEGIN UPDATE QUALIFICATION q SET q.DELETED = 1 WHERE q.QualId = QualId AND q.DELETED = 0; END //

CREATE OR REPLACE PROCEDURE spDeleteState(IN StateId INT)
BEGIN UPDATE STATE s SET s.DELETED = 1 WHERE s.STATE_ID = StateId AND s.DELETED = 0; END //

CREATE OR REPLACE PROCEDURE spDeleteMagazine(IN MagId INT)
BEGIN UPDATE MAGAZINE m SET m.DELETED = 1 WHERE m.MagId = MagId AND m.DELETED = 0; END //

CREATE OR REPLACE PROCEDURE spDeleteModeOfPayment(IN ModId INT)
BEGIN UPDATE MODE_OF_PAYMENT m SET m.DELETED = 1 WHERE m.ModId = ModId AND m.DELETED = 0; END //

CREATE OR REPLACE PROCEDURE Delete_Gift_SP(IN GiftId INT)
BEGIN UPDATE GIFT g SET g.DELETED = 1 WHERE g.GIFTID = GiftId AND g.DELETED = 0; END //

CREATE OR REPLACE PROCEDURE Delete_LBC_SP(IN LbcId INT)
BEGIN UPDATE LBC l SET l.DELETED = 1 WHERE l.LBCID = LbcId AND l.DELETED = 0; END //

CREATE OR REPLACE PROCEDURE Delete_Remarks_SP(IN RemarkId INT)
BEGIN UPDATE REMARKS r SET r.DELETED = 1 WHERE r.RemarkId = RemarkId AND r.DELETED = 0; END //
DELIMITER ;
