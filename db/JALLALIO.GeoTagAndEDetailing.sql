-- Procedures called by src/SELNENEX/JALLALIO.GeoTagAndEDetailing.cs
DELIMITER //

-- The employee's DCR dates whose unlock was granted (TYPE U, STATUS 1)
CREATE OR REPLACE PROCEDURE MRDCR_GETUNLOCKRECORD(IN Empid INT, IN Division_id INT, IN Activitydate DATETIME)
BEGIN
  SELECT l.DCR_LOCK_ID, l.EMPLOYEE_ID, DATE_FORMAT(l.ACTIVITY_DATE, '%Y-%m-%d') AS ACTIVITY_DATE, l.STATUS, l.UNLOCKED_BY,
         DATE_FORMAT(l.UNLOCK_DATE, '%Y-%m-%d %H:%i:%s') AS UNLOCK_DATE
    FROM NH_CRM.DCR_LOCK l
   WHERE l.EMPLOYEE_ID = Empid AND l.TYPE = 'U' AND l.STATUS = 1
     AND (Activitydate IS NULL OR l.ACTIVITY_DATE = DATE(Activitydate))
     AND (Division_id IS NULL OR l.Division_id IS NULL OR l.Division_id = Division_id)
   ORDER BY l.ACTIVITY_DATE;
END //

-- Geo-tag of a call: one row per employee, app's call id and document; a moved fix clears the address
CREATE OR REPLACE PROCEDURE inserttoLocationinfo(IN EMployee_ID INT, IN DCR_SLNO INT, IN LCALL_ID INT, IN Document_ID INT, IN LAT DECIMAL(18,8),
  IN `LONG` DECIMAL(18,8), IN ActivityDate DATETIME, IN DocumentTo VARCHAR(200))
BEGIN
  IF EXISTS (SELECT 1 FROM NH_CRM.LOCATION_INFO li WHERE li.Employee_ID = EMployee_ID AND li.LCALL_ID = LCALL_ID
              AND li.Document_Number = DCR_SLNO AND li.Document_Type_ID <=> Document_ID) THEN
    UPDATE NH_CRM.LOCATION_INFO li SET li.LocationInfo = IF(li.LAT <=> LAT AND li.`LONG` <=> `LONG`, li.LocationInfo, NULL),
           li.LAT = LAT, li.`LONG` = `LONG`, li.Activity_Date = ActivityDate, li.Document_To = DocumentTo
     WHERE li.Employee_ID = EMployee_ID AND li.LCALL_ID = LCALL_ID AND li.Document_Number = DCR_SLNO AND li.Document_Type_ID <=> Document_ID;
  ELSE
    INSERT INTO NH_CRM.LOCATION_INFO (Employee_ID, Document_Number, LCALL_ID, Document_Type_ID, LAT, `LONG`, Activity_Date, Document_To, CREATED_DATE)
    VALUES (EMployee_ID, DCR_SLNO, LCALL_ID, Document_ID, LAT, `LONG`, ActivityDate, DocumentTo, NOW());
  END IF;
END //

-- The employee's geo-tags that have no address yet
CREATE OR REPLACE PROCEDURE getrecordslocationinfo(IN Employee_ID INT)
BEGIN
  SELECT li.Document_Number, li.Location_Call_ID, li.Document_Type_ID, li.LAT, li.`LONG`
    FROM NH_CRM.LOCATION_INFO li
   WHERE li.Employee_ID = Employee_ID AND li.LocationInfo IS NULL AND li.LAT IS NOT NULL AND li.`LONG` IS NOT NULL
   ORDER BY li.Location_Call_ID;
END //

CREATE OR REPLACE PROCEDURE updatelocationinfo(IN Employee_ID INT, IN Document_Number INT, IN Location_Call_ID INT, IN Document_Type_ID INT, IN LocationInfo VARCHAR(8000))
BEGIN
  UPDATE NH_CRM.LOCATION_INFO li SET li.LocationInfo = LocationInfo
   WHERE li.Employee_ID = Employee_ID AND li.Location_Call_ID = Location_Call_ID AND li.Document_Number = Document_Number
     AND li.Document_Type_ID <=> Document_Type_ID;
END //

-- Doctor and hospital masters of the employee (own doctor list, own territories)
CREATE OR REPLACE PROCEDURE getDoctorPotentialDoctorLocalI(IN Employee_ID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT d.DOCTOR_SL_NO, d.POTENTIAL
    FROM NH_CRM.EMPLOYEE_DOCTOR ed JOIN NH_CRM.DOCTOR d ON d.DOCTOR_SL_NO = ed.DOCTOR_SL_NO
   WHERE ed.EMPLOYEE_ID = Employee_ID AND ed.DELETED = 0 AND d.DELETED = 0
     AND (EffectiveDate IS NULL OR COALESCE(d.DATE_UPDATED, d.DATE_CREATED) >= EffectiveDate OR ed.MODIFIED_DATE >= EffectiveDate)
   ORDER BY d.DOCTOR_SL_NO;
END //

CREATE OR REPLACE PROCEDURE getDoctorListHospital(IN EmployeeID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT x.HOSPITALID, nh.NH_NAME AS HOSPITALNAME, x.DOCTOR_SL_NO
    FROM (SELECT nd.NH_SLNO AS HOSPITALID, nd.DOCTOR_SL_NO FROM NH_CRM.NURSING_HOME_DOCTOR nd
          UNION SELECT d.NH_SLNO, d.DOCTOR_SL_NO FROM NH_CRM.DOCTOR d WHERE d.NH_SLNO IS NOT NULL AND d.DELETED = 0) x
    JOIN NH_CRM.NURSING_HOME nh ON nh.NH_SLNO = x.HOSPITALID
    JOIN NH_CRM.EMPLOYEE_DOCTOR ed ON ed.DOCTOR_SL_NO = x.DOCTOR_SL_NO AND ed.EMPLOYEE_ID = EmployeeID AND ed.DELETED = 0
   WHERE nh.ACTIVE = 1 ORDER BY x.HOSPITALID, x.DOCTOR_SL_NO;
END //

CREATE OR REPLACE PROCEDURE spGetHospital(IN EmployeeID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT nh.NH_SLNO AS HOSPITALID, nh.NH_NAME AS HOSPITALNAME, nh.NH_TYPE, nh.ADDRESS, nh.MARKETAREA_ID, nh.TERRITORY_ID
    FROM NH_CRM.NURSING_HOME nh
   WHERE nh.ACTIVE = 1 AND (EffectiveDate IS NULL OR nh.MODIFIED_DATE >= EffectiveDate)
     AND nh.TERRITORY_ID IN (SELECT e.TERRITORY_ID FROM NH_CRM.EMPLOYEE e WHERE e.EMPLOYEE_ID = EmployeeID
                             UNION SELECT et.TERRITORY_ID FROM NH_CRM.EMPLOYEE_TERRITORY et WHERE et.EMPLOYEE_ID = EmployeeID AND et.ACTIVE = 1)
   ORDER BY nh.NH_NAME;
END //

-- Call-plan masters
CREATE OR REPLACE PROCEDURE getCallPlanActivitylocal(IN EmployeeID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT a.ActivityID, a.ACTIVITY_NAME FROM NH_CRM.CALL_PLAN_ACTIVITY a
   WHERE a.ACTIVE = 1 AND (EffectiveDate IS NULL OR a.MODIFIED_DATE >= EffectiveDate) ORDER BY a.ActivityID;
END //

CREATE OR REPLACE PROCEDURE getCallPlanCategorylocal(IN EmployeeID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT c.CategoryID, c.CATEGORY_NAME FROM NH_CRM.CALL_PLAN_CATEGORY c
   WHERE c.ACTIVE = 1 AND (EffectiveDate IS NULL OR c.MODIFIED_DATE >= EffectiveDate) ORDER BY c.CategoryID;
END //

-- Running campaigns of the employee's company
CREATE OR REPLACE PROCEDURE Campaign.getCampaignlistForimplement(IN Employee_ID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT c.Event_ID, c.CAMPAIGN_NAME, c.BRANDID, c.SPECIALITY_ID, DATE_FORMAT(c.StartDate, '%Y-%m-%d') AS StartDate,
         DATE_FORMAT(c.endDate, '%Y-%m-%d') AS endDate
    FROM NH_CRM.CAMPAIGN c JOIN NH_CRM.EMPLOYEE e ON e.EMPLOYEE_ID = Employee_ID AND c.Company_id = e.Company_id
   WHERE c.ACTIVE = 1 AND (c.StartDate IS NULL OR c.StartDate <= NOW()) AND (c.endDate IS NULL OR c.endDate >= CURDATE())
   ORDER BY c.StartDate, c.Event_ID;
END //

-- E-detailing masters and contents (contents of the employee's company)
CREATE OR REPLACE PROCEDURE EDetailing.GetGROUPS(IN Employee_ID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT g.GROUPID, g.GROUP_NAME FROM NH_CRM.EDETAIL_GROUP g
   WHERE (EffectiveDate IS NULL OR g.MODIFIED_DATE >= EffectiveDate)
     AND g.GROUPID IN (SELECT c.GROUPID FROM NH_CRM.EDETAIL_CONTENT c JOIN NH_CRM.EMPLOYEE e ON e.Company_id = c.Company_id
                        WHERE e.EMPLOYEE_ID = Employee_ID AND c.ACTIVE = 1)
   ORDER BY g.GROUPID;
END //

CREATE OR REPLACE PROCEDURE EDetailing.GetDetailingToLocal(IN Employee_ID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT t.DETAILINGTOID, t.DETAILING_TO FROM NH_CRM.EDETAIL_DETAILING_TO t
   WHERE EffectiveDate IS NULL OR t.MODIFIED_DATE >= EffectiveDate ORDER BY t.DETAILINGTOID;
END //

CREATE OR REPLACE PROCEDURE EDetailing.GetFILETYPELocal(IN Employee_ID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT f.FILETYPEID, f.FILE_TYPE FROM NH_CRM.EDETAIL_FILETYPE f
   WHERE EffectiveDate IS NULL OR f.MODIFIED_DATE >= EffectiveDate ORDER BY f.FILETYPEID;
END //

CREATE OR REPLACE PROCEDURE EDetailing.GETSpecialityMapping(IN Employee_ID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT c.CONTENTID, c.SPECIALITY_ID FROM NH_CRM.EDETAIL_CONTENT c JOIN NH_CRM.EMPLOYEE e ON e.EMPLOYEE_ID = Employee_ID AND e.Company_id = c.Company_id
   WHERE c.ACTIVE = 1 AND c.SPECIALITY_ID IS NOT NULL AND (EffectiveDate IS NULL OR c.MODIFIED_DATE >= EffectiveDate) ORDER BY c.CONTENTID;
END //

CREATE OR REPLACE PROCEDURE EDetailing.GETBrandMapping(IN Employee_ID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT c.CONTENTID, c.BRANDID FROM NH_CRM.EDETAIL_CONTENT c JOIN NH_CRM.EMPLOYEE e ON e.EMPLOYEE_ID = Employee_ID AND e.Company_id = c.Company_id
   WHERE c.ACTIVE = 1 AND c.BRANDID IS NOT NULL AND (EffectiveDate IS NULL OR c.MODIFIED_DATE >= EffectiveDate) ORDER BY c.CONTENTID;
END //

-- Contents changed since EffectiveDate
CREATE OR REPLACE PROCEDURE EDetailing.GetContentsLocal(IN Employee_ID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT c.CONTENTID, c.CONTENT_NAME, c.GROUPID, c.FILETYPEID, c.DETAILINGTOID, c.BRANDID, c.SPECIALITY_ID, c.FILE_PATH, c.VERSION
    FROM NH_CRM.EDETAIL_CONTENT c JOIN NH_CRM.EMPLOYEE e ON e.EMPLOYEE_ID = Employee_ID AND e.Company_id = c.Company_id
   WHERE c.ACTIVE = 1 AND (EffectiveDate IS NULL OR c.MODIFIED_DATE >= EffectiveDate) ORDER BY c.CONTENTID;
END //

-- Every active content, whatever the sync date
CREATE OR REPLACE PROCEDURE EDetailing.GetContentsLocalAll(IN Employee_ID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT c.CONTENTID, c.CONTENT_NAME, c.GROUPID, c.FILETYPEID, c.DETAILINGTOID, c.BRANDID, c.SPECIALITY_ID, c.FILE_PATH, c.VERSION
    FROM NH_CRM.EDETAIL_CONTENT c JOIN NH_CRM.EMPLOYEE e ON e.EMPLOYEE_ID = Employee_ID AND e.Company_id = c.Company_id
   WHERE c.ACTIVE = 1 ORDER BY c.CONTENTID;
END //

CREATE OR REPLACE PROCEDURE EDetailing.GetFEEDBACKLocal(IN Employee_ID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT f.FEEDBCKID, f.FEEDBACK FROM NH_CRM.EDETAIL_FEEDBACK f
   WHERE EffectiveDate IS NULL OR f.MODIFIED_DATE >= EffectiveDate ORDER BY f.FEEDBCKID;
END //

-- Content shown in a doctor call (a resent line replaces itself)
CREATE OR REPLACE PROCEDURE EDetailing.insertDCREDetailLocal(IN Employee_ID INT, IN DCR_SLNO INT, IN DOCTOR_SL_NO INT, IN DCRDOCTOR_SLNO INT, IN BRANDID INT,
  IN TIME INT, IN Activity_Date DATETIME, IN CONTENTID INT, IN FEEDBCKID INT)
BEGIN
  DELETE x FROM NH_CRM.DCR_EDETAIL x WHERE x.Employee_ID = Employee_ID AND x.DCR_SLNO <=> DCR_SLNO AND x.DCRDOCTOR_SLNO <=> DCRDOCTOR_SLNO
     AND x.BRANDID <=> BRANDID AND x.CONTENTID <=> CONTENTID;
  INSERT INTO NH_CRM.DCR_EDETAIL (Employee_ID, DCR_SLNO, DOCTOR_SL_NO, DCRDOCTOR_SLNO, BRANDID, TIME, Activity_Date, CONTENTID, FEEDBCKID)
  VALUES (Employee_ID, DCR_SLNO, DOCTOR_SL_NO, DCRDOCTOR_SLNO, BRANDID, TIME, Activity_Date, CONTENTID, FEEDBCKID);
END //

-- Opening stock for the next statement: closing stock of each stockist's last submitted month
CREATE OR REPLACE PROCEDURE Sales.getopeninstock(IN Employee_ID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT s.Stockist_ID, p.SKU_ID, p.Closing_Stock, s.Month, s.Year
    FROM NH_CRM.SECONDARY_SALES s JOIN NH_CRM.SECONDARY_SALES_PRODUCT p ON p.SS_ID = s.SS_ID
   WHERE s.Employee_ID = Employee_ID AND s.SUBMITTED_STATUS = 1 AND (EffectiveDate IS NULL OR s.SUBMITTED_DATE >= EffectiveDate)
     AND s.Year * 100 + s.Month = (SELECT MAX(x.Year * 100 + x.Month) FROM NH_CRM.SECONDARY_SALES x
                                    WHERE x.Employee_ID = Employee_ID AND x.Stockist_ID = s.Stockist_ID AND x.SUBMITTED_STATUS = 1)
   ORDER BY s.Stockist_ID, p.SKU_ID;
END //

-- Statements the employee has entered: submitted (server SS_ID) and still staged (app SS_ID), latest first
CREATE OR REPLACE PROCEDURE getSecondarysalesEnteredList(IN EmployeeID INT)
BEGIN
  SELECT x.SS_ID, x.Stockist_ID, st.STOCKIST_NAME, x.Month, x.Year, DATE_FORMAT(x.Created_Date, '%Y-%m-%d') AS Created_Date, x.STATUS
    FROM (SELECT s.SS_ID, s.Stockist_ID, s.Month, s.Year, s.Created_Date, 'Submitted' AS STATUS FROM NH_CRM.SECONDARY_SALES s
           WHERE s.Employee_ID = EmployeeID AND s.SUBMITTED_STATUS = 1
          UNION ALL SELECT t.SS_ID, t.Stockist_ID, t.Month, t.Year, t.Created_Date, 'Draft' FROM NH_CRM.TEMP_SECONDARY_SALES t
           WHERE t.Employee_ID = EmployeeID) x
    LEFT JOIN NH_CRM.STOCKIST st ON st.STOCKIST_ID = x.Stockist_ID
   ORDER BY x.Year DESC, x.Month DESC, st.STOCKIST_NAME;
END //

-- Sample balances of the employee's latest month (for sample-quantity validation)
CREATE OR REPLACE PROCEDURE SP_Samples_validate(IN EmployeeID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT b.PRODUCTID, k.SKU_NAME, b.Batch_Number, b.BALANCE
    FROM NH_CRM.EMPLOYEE_SAMPLE_BALANCE b LEFT JOIN NH_CRM.SKU k ON k.SKU_ID = b.PRODUCTID
   WHERE b.EMPLOYEE_ID = EmployeeID AND (EffectiveDate IS NULL OR b.MODIFIED_DATE >= EffectiveDate)
     AND b.YEAR * 100 + b.MONTH = (SELECT MAX(x.YEAR * 100 + x.MONTH) FROM NH_CRM.EMPLOYEE_SAMPLE_BALANCE x WHERE x.EMPLOYEE_ID = EmployeeID)
   ORDER BY b.PRODUCTID, b.Batch_Number;
END //

-- RCPAs the employee committed in a month, per chemist and day
CREATE OR REPLACE PROCEDURE Rcpa.SP_checkRcpaEntry(IN Employee_id INT, IN Month INT, IN Year INT)
BEGIN
  SELECT r.ChemistID, c.CHEMIST_NAME, DATE_FORMAT(r.Activity_Date, '%Y-%m-%d') AS Activity_Date, r.RCPA_ID, COUNT(*) AS RCPA_LINES
    FROM NH_CRM.RCPA r LEFT JOIN NH_CRM.CHEMIST c ON c.CHEMIST_ID = r.ChemistID
   WHERE r.Employee_ID = Employee_id AND MONTH(r.Activity_Date) = Month AND YEAR(r.Activity_Date) = Year
   GROUP BY r.ChemistID, c.CHEMIST_NAME, DATE_FORMAT(r.Activity_Date, '%Y-%m-%d'), r.RCPA_ID ORDER BY 3, 1;
END //

-- Joint work: territories of the manager and of everyone reporting to him, at any depth
CREATE OR REPLACE PROCEDURE DIServices.spgetterritoryfordcrmanager(IN employeeid INT)
BEGIN
  WITH RECURSIVE team AS (
    SELECT e.EMPLOYEE_ID FROM NH_CRM.EMPLOYEE e WHERE e.EMPLOYEE_ID = employeeid
    UNION SELECT c.EMPLOYEE_ID FROM NH_CRM.EMPLOYEE c JOIN team ON c.REPORTINGTO = team.EMPLOYEE_ID)
  SELECT DISTINCT tr.TERRITORY_ID, tr.territory_name
    FROM team JOIN NH_CRM.EMPLOYEE e ON e.EMPLOYEE_ID = team.EMPLOYEE_ID AND e.ACTIVE = 1
    JOIN (SELECT e2.EMPLOYEE_ID, e2.TERRITORY_ID FROM NH_CRM.EMPLOYEE e2
          UNION SELECT et.EMPLOYEE_ID, et.TERRITORY_ID FROM NH_CRM.EMPLOYEE_TERRITORY et WHERE et.ACTIVE = 1) m ON m.EMPLOYEE_ID = e.EMPLOYEE_ID
    JOIN NH_CRM.TERRITORY tr ON tr.TERRITORY_ID = m.TERRITORY_ID AND tr.DELETED = 0
   ORDER BY tr.territory_name;
END //

-- Joint work: the other active employees of the selected territories (comma-separated ids)
CREATE OR REPLACE PROCEDURE DIServices.spgetemployeeterritorywisejointwork(IN selected_TERRITORY_ID VARCHAR(100), IN employee_id INT)
BEGIN
  SELECT e.EMPLOYEE_ID, CONCAT_WS(' ', e.FIRSTNAME, e.LastName) AS EMPLOYEE_NAME, d.Designation, e.TERRITORY_ID, tr.territory_name
    FROM NH_CRM.EMPLOYEE e LEFT JOIN NH_CRM.DESIGNATION d ON d.DesigId = e.DesigId LEFT JOIN NH_CRM.TERRITORY tr ON tr.TERRITORY_ID = e.TERRITORY_ID
   WHERE e.ACTIVE = 1 AND e.EMPLOYEE_ID <> employee_id
     AND (FIND_IN_SET(e.TERRITORY_ID, REPLACE(selected_TERRITORY_ID, ' ', '')) > 0
          OR EXISTS (SELECT 1 FROM NH_CRM.EMPLOYEE_TERRITORY et WHERE et.EMPLOYEE_ID = e.EMPLOYEE_ID AND et.ACTIVE = 1
                      AND FIND_IN_SET(et.TERRITORY_ID, REPLACE(selected_TERRITORY_ID, ' ', '')) > 0))
   ORDER BY EMPLOYEE_NAME;
END //

-- Brands to detail per specialty: active own brands of the employee's company (and team, where the brand has one)
CREATE OR REPLACE PROCEDURE GetSpecialityBrandMapping(IN Employee_id INT)
BEGIN
  SELECT sb.SPECIALITY_ID, sb.BRANDID, b.BRAND_NAME
    FROM NH_CRM.SPECIALITY_BRAND sb JOIN NH_CRM.BRAND b ON b.BRANDID = sb.BRANDID JOIN NH_CRM.EMPLOYEE e ON e.EMPLOYEE_ID = Employee_id
   WHERE b.ACTIVE = 1 AND b.IS_COMPETITOR = 0 AND b.Company_id = e.Company_id AND (b.TEAM_ID IS NULL OR b.TEAM_ID <=> e.TEAM_ID)
   ORDER BY sb.SPECIALITY_ID, b.BRAND_NAME;
END //

-- Notifications
CREATE OR REPLACE PROCEDURE getNotificationCount(IN EmployeeId INT)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM NH_CRM.NOTIFICATION x WHERE x.EmployeeId = EmployeeId AND x.ACKNOWLEDGED = 0;
  SELECT n AS NotificationCount;
END //

CREATE OR REPLACE PROCEDURE GetNotifications_app(IN EmployeeId INT)
BEGIN
  SELECT x.NotificationId, x.NOTIFICATION_TEXT, DATE_FORMAT(x.CREATED_DATE, '%Y-%m-%d %H:%i:%s') AS CREATED_DATE, x.ACKNOWLEDGED
    FROM NH_CRM.NOTIFICATION x WHERE x.EmployeeId = EmployeeId ORDER BY x.ACKNOWLEDGED, x.CREATED_DATE DESC, x.NotificationId DESC;
END //

CREATE OR REPLACE PROCEDURE UpdateNotificationacknowledge(IN NotificationId INT)
BEGIN
  UPDATE NH_CRM.NOTIFICATION x SET x.ACKNOWLEDGED = 1, x.ACK_DATE = COALESCE(x.ACK_DATE, NOW()) WHERE x.NotificationId = NotificationId;
END //

DELIMITER ;
