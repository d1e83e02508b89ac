-- Procedures called by src/RPT_DoctorDetailDAL.cs (doctor list report; approving or deleting doctors from it)
-- spselectenabledoctordeletion is in ADDDELETEINSERT.sql
DELIMITER //
-- Whether the user may delete on the screen, given to him or to one of his roles (0 when not)
CREATE OR REPLACE PROCEDURE spselectdeletedata(IN user_id INT, IN screen_id INT)
BEGIN
  DECLARE v_delete INT;
  SELECT COALESCE(MAX(p.CAN_DELETE), 0) INTO v_delete FROM SCREEN_PERMISSION p
   WHERE p.Screen_ID = screen_id
     AND (p.USERID = user_id OR p.ROLE_ID IN (SELECT r.ROLE_ID FROM USER_ROLES r WHERE r.EMPLOYEE_ID = user_id));
  SELECT v_delete AS CAN_DELETE;
END //

-- Acts on the doctors of a list ("1,2,3"): Status A approves (an addition is listed, a deletion is done),
-- R rejects (an addition is rejected, a deletion request is withdrawn), D deletes; Deleted is the flag a deletion writes
CREATE OR REPLACE PROCEDURE spupdate_DoctorInfo_statusbulk1(IN Deleted INT, IN Status CHAR(1), IN UPDATED_BY INT,
  IN DATE_UPDATED DATETIME, IN doctor_sl_no VARCHAR(4000))
BEGIN
  DECLARE v_list VARCHAR(4000) DEFAULT REPLACE(REPLACE(REPLACE(REPLACE(doctor_sl_no, ' ', ''), ';', ','), '|', ','), '#', ',');
  DECLARE v_now DATETIME DEFAULT COALESCE(DATE_UPDATED, NOW());
  UPDATE DOCTOR d
     SET d.DELETED = IF(Status = 'D' OR (Status = 'A' AND d.STATUS = 'D'), COALESCE(Deleted, 1), d.DELETED),
         d.STATUS = IF(d.STATUS = 'D', IF(Status = 'R', 'A', 'D'), Status),
         d.UPDATED_BY = UPDATED_BY, d.DATE_UPDATED = v_now
   WHERE FIND_IN_SET(d.DOCTOR_SL_NO, v_list) > 0 AND d.DELETED = 0;
  UPDATE EMPLOYEE_DOCTOR ed JOIN DOCTOR d ON d.DOCTOR_SL_NO = ed.DOCTOR_SL_NO
     SET ed.STATUS = d.STATUS, ed.DELETED = d.DELETED, ed.MODIFIED_DATE = v_now
   WHERE FIND_IN_SET(ed.DOCTOR_SL_NO, v_list) > 0;
END //

-- Doctors on the lists of the employees of a zone/region/area/HQ/employee (0 = all), by state of approval
CREATE OR REPLACE PROCEDURE DOCTORSDETAILS(IN ZoneID INT, IN RegionID INT, IN AreaID INT, IN HQID INT, IN EmployeeID INT,
  IN SpecialityID INT, IN Classification VARCHAR(10), IN AwaitingAdditionApproval INT, IN Listed INT,
  IN AwaitingDeletionApproval INT)
BEGIN
  SELECT d.DOCTOR_SL_NO, CONCAT_WS(' ', d.FIRST_NAME, d.MIDDLE_NAME, d.LAST_NAME) AS DName, d.CLASSIFICATION,
         d.SPECIALITY_ID, s.SpecialName, COALESCE(d.STATUS, 'A') AS STATUS,
         CASE COALESCE(d.STATUS, 'A') WHEN 'P' THEN 'Awaiting addition approval' WHEN 'D' THEN 'Awaiting deletion approval'
           ELSE 'Listed' END AS STATUS_TEXT,
         e.EMPLOYEE_ID, CONCAT_WS(' ', e.FIRSTNAME, e.LastName) AS EMPLOYEE_NAME, ed.MCLNO, t.territory_name AS TERRITORY_NAME,
         a.AREA_NAME, r.REGION, z.ZONENAME, m.MARKETAREA, d.DATE_CREATED, d.UNAPPROVED_REASON
    FROM EMPLOYEE_DOCTOR ed JOIN DOCTOR d ON d.DOCTOR_SL_NO = ed.DOCTOR_SL_NO
    JOIN EMPLOYEE e ON e.EMPLOYEE_ID = ed.EMPLOYEE_ID
    LEFT JOIN TERRITORY t ON t.TERRITORY_ID = e.TERRITORY_ID LEFT JOIN AREA a ON a.AREA_ID = t.area_id
    LEFT JOIN REGION r ON r.REGION_ID = a.REGION_ID LEFT JOIN ZONE z ON z.ZID = COALESCE(r.ZID, a.ZID)
    LEFT JOIN SPECIALITY s ON s.SPECIALITY_ID = d.SPECIALITY_ID LEFT JOIN MARKET_AREA m ON m.MARKETAREA_ID = d.MARKETAREA_ID
   WHERE d.DELETED = 0 AND ed.DELETED = 0
     AND ((AwaitingAdditionApproval = 1 AND d.STATUS = 'P') OR (Listed = 1 AND COALESCE(d.STATUS, 'A') = 'A')
       OR (AwaitingDeletionApproval = 1 AND d.STATUS = 'D'))
     AND (COALESCE(ZoneID, 0) = 0 OR z.ZID = ZoneID) AND (COALESCE(RegionID, 0) = 0 OR a.REGION_ID = RegionID)
     AND (COALESCE(AreaID, 0) = 0 OR t.area_id = AreaID) AND (COALESCE(HQID, 0) = 0 OR e.TERRITORY_ID = HQID)
     AND (COALESCE(EmployeeID, 0) = 0 OR e.EMPLOYEE_ID = EmployeeID)
     AND (COALESCE(SpecialityID, 0) = 0 OR d.SPECIALITY_ID = SpecialityID)
     AND (COALESCE(Classification, '') = '' OR d.CLASSIFICATION = Classification)
   ORDER BY EMPLOYEE_NAME, DName;
END //
DELIMITER ;
