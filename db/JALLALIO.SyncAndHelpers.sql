-- Procedures called by src/SELNENEX/JALLALIO.SyncAndHelpers.cs
DELIMITER //
-- Dashboard KPIs of the employee's latest processed year, with the share of target achieved
CREATE OR REPLACE PROCEDURE spGetKpiData_Localapp(IN employeeid INT)
BEGIN
  SELECT k.KPI_NAME, k.YEAR, k.QUARTER, k.MONTH, k.TARGET, k.ACHIEVED, ROUND(100 * k.ACHIEVED / NULLIF(k.TARGET, 0), 2) AS ACHIEVED_PERCENT,
    DATE_FORMAT(k.LastProcessedDate, '%Y-%m-%d') AS LastProcessedDate
  FROM SFE_KPI k WHERE k.EMPLOYEE_ID = employeeid AND k.YEAR = (SELECT MAX(x.YEAR) FROM SFE_KPI x WHERE x.EMPLOYEE_ID = employeeid)
  ORDER BY k.QUARTER, k.MONTH, k.KPI_NAME;
END //

-- Brand detailing order: the employee's own, else the team's
CREATE OR REPLACE PROCEDURE GetBrandOrderMapping(IN Employee_id INT)
BEGIN
  SELECT o.BRANDID, b.BRAND_NAME, o.SEQ_NO
  FROM EMPLOYEE e JOIN BRAND_ORDER o ON (o.EMPLOYEE_ID = e.EMPLOYEE_ID
      OR (o.EMPLOYEE_ID IS NULL AND o.TEAM_ID = e.TEAM_ID AND NOT EXISTS (SELECT 1 FROM BRAND_ORDER x WHERE x.EMPLOYEE_ID = e.EMPLOYEE_ID)))
  JOIN BRAND b ON b.BRANDID = o.BRANDID
  WHERE e.EMPLOYEE_ID = Employee_id AND b.ACTIVE = 1 ORDER BY o.SEQ_NO, b.BRAND_NAME;
END //

-- Market areas of the given employees (comma list), flagged when their tour plan of the date names them
CREATE OR REPLACE PROCEDURE DIServices.GetEmployeemarketarea_mgr(IN EmployeeId VARCHAR(100), IN activitydate DATETIME)
BEGIN
  SELECT a.EMPLOYEE_ID, CONCAT_WS(' ', e.FIRSTNAME, e.LastName) AS ENAME, m.MARKETAREA_ID, m.MARKETAREA, m.CITYTOWN_ID, c.CITY_TOWN,
    IF(EXISTS (SELECT 1 FROM NH_CRM.TOUR_PLAN t JOIN NH_CRM.TOUR_PLAN_MARKETAREA x ON x.TP_ID = t.TP_ID
      WHERE t.EMPLOYEE_ID = a.EMPLOYEE_ID AND t.TP_DATE = DATE(activitydate) AND x.MARKET_ID = m.MARKETAREA_ID), 1, 0) AS PLANNED
  FROM NH_CRM.EMPLOYEE_MARKETAREA a JOIN NH_CRM.EMPLOYEE e ON e.EMPLOYEE_ID = a.EMPLOYEE_ID
  JOIN NH_CRM.MARKET_AREA m ON m.MARKETAREA_ID = a.MARKETAREA_ID LEFT JOIN NH_CRM.CITY_TOWN c ON c.CITYTOWN_ID = m.CITYTOWN_ID
  WHERE FIND_IN_SET(a.EMPLOYEE_ID, REPLACE(EmployeeId, ' ', '')) AND a.ACTIVE = 1 AND m.ACTIVE = 1
  ORDER BY a.EMPLOYEE_ID, PLANNED DESC, m.MARKETAREA;
END //

-- The employee's leave (not rejected) covering the date: no row = the date is open
CREATE OR REPLACE PROCEDURE checkdate(IN Employee_ID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT l.LEAVE_ID, l.Leave_Type, v.VALUE AS LeaveTypeName, DATE_FORMAT(l.FDate, '%Y-%m-%d') AS FDate, DATE_FORMAT(l.TDate, '%Y-%m-%d') AS TDate,
    l.FPreiod, l.TPeriod, l.STATUS
  FROM LEAVE_APPLICATION l LEFT JOIN tblPicklist_VALUE v ON v.PID = l.Leave_Type
  WHERE l.Emp_Id = Employee_ID AND DATE(EffectiveDate) BETWEEN l.FDate AND l.TDate AND l.STATUS <> 'R';
END //

-- The holiday on the date for the employee's company, state and territory: no row = a working day
CREATE OR REPLACE PROCEDURE checkdate_holidaymob(IN Employee_ID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT h.HOLIDAY_ID, DATE_FORMAT(h.HOLIDAY_DATE, '%Y-%m-%d') AS HOLIDAY_DATE, h.HOLIDAY_NAME
  FROM EMPLOYEE e JOIN HOLIDAY h ON h.HOLIDAY_DATE = DATE(EffectiveDate)
  WHERE e.EMPLOYEE_ID = Employee_ID AND (h.Company_id IS NULL OR h.Company_id = e.Company_id)
    AND (h.STATE_ID IS NULL OR h.STATE_ID = e.STATE_ID) AND (h.TERRITORY_ID IS NULL OR h.TERRITORY_ID = e.TERRITORY_ID);
END //

-- Keeps the raw JSON of a submitted day report of a known employee
CREATE OR REPLACE PROCEDURE spDcrJson(IN Employee_ID VARCHAR(500), IN ActivityDate VARCHAR(500), IN SubmitedDate VARCHAR(500), IN JsonDcr LONGTEXT)
BEGIN
  INSERT INTO DCR_JSON (Employee_ID, ActivityDate, SubmitedDate, JsonDcr, CREATED_DATE)
  SELECT e.EMPLOYEE_ID, LEFT(ActivityDate, 50), LEFT(SubmitedDate, 50), JsonDcr, NOW()
  FROM EMPLOYEE e WHERE CAST(e.EMPLOYEE_ID AS CHAR) = TRIM(Employee_ID);
END //

-- The employee's tour plan days changed since Date_Modified (all when NULL), with market areas and people to work with
CREATE OR REPLACE PROCEDURE sptourplanlocalapp_new(IN Employee_id INT, IN Date_Modified DATETIME)
BEGIN
  SELECT t.TP_ID, DATE_FORMAT(t.TP_DATE, '%Y-%m-%d') AS TP_DATE, t.ACTIVITY_PERIOD, t.ACTIVITY_TYPE_ID, a.ACTIVITY_NAME,
    t.CITYTOWN_ID, c.CITY_TOWN, t.Place, t.REMARKS, t.STATUS,
    (SELECT GROUP_CONCAT(x.MARKET_ID ORDER BY x.MARKET_ID) FROM TOUR_PLAN_MARKETAREA x WHERE x.TP_ID = t.TP_ID) AS MARKET_IDS,
    (SELECT GROUP_CONCAT(w.WORKED_WITH_ID ORDER BY w.WORKED_WITH_ID) FROM TOUR_PLAN_WORKEDWITH w WHERE w.TP_ID = t.TP_ID) AS WORKED_WITH_IDS,
    DATE_FORMAT(t.Date_Modified, '%Y-%m-%d %H:%i:%s') AS Date_Modified
  FROM TOUR_PLAN t LEFT JOIN ACTIVITY_TYPE a ON a.ACTIVITY_TYPE_ID = t.ACTIVITY_TYPE_ID LEFT JOIN CITY_TOWN c ON c.CITYTOWN_ID = t.CITYTOWN_ID
  WHERE t.EMPLOYEE_ID = Employee_id AND (Date_Modified IS NULL OR t.Date_Modified >= Date_Modified)
  ORDER BY t.TP_DATE, t.ACTIVITY_PERIOD;
END //

-- Guideline documents (UCPMP/<XMLContentName>.xml) for the employee, the designation or the company
CREATE OR REPLACE PROCEDURE SPGETGuidelines(IN EmployeeId INT)
BEGIN
  SELECT g.XMLContentName, g.Need_Acceptance
  FROM EMPLOYEE e JOIN GUIDELINE g ON (g.EMPLOYEE_ID = e.EMPLOYEE_ID OR (g.EMPLOYEE_ID IS NULL
      AND (g.DesigId IS NULL OR g.DesigId = e.DesigId) AND (g.Company_id IS NULL OR g.Company_id = e.Company_id)))
  WHERE e.EMPLOYEE_ID = EmployeeId AND g.ACTIVE = 1 ORDER BY g.GUIDELINE_ID;
END //

CREATE OR REPLACE PROCEDURE spGetRequestType()
BEGIN
  SELECT r.REQUEST_TYPE_ID, r.REQUEST_TYPE FROM REQUEST_TYPE r WHERE r.ACTIVE = 1 ORDER BY r.REQUEST_TYPE;
END //

-- The latest released app version
CREATE OR REPLACE PROCEDURE syncVersion1()
BEGIN
  SELECT v.appversion, v.MANDATORY, DATE_FORMAT(v.RELEASE_DATE, '%Y-%m-%d') AS RELEASE_DATE FROM APP_VERSION v
  WHERE v.RELEASE_DATE IS NULL OR v.RELEASE_DATE <= NOW() ORDER BY v.RELEASE_DATE DESC, v.VERSION_ID DESC LIMIT 1;
END //

CREATE OR REPLACE PROCEDURE GetSampleType()
BEGIN
  SELECT s.Typeid, s.TYPE_NAME FROM SAMPLE_TYPE s ORDER BY s.Typeid;
END //

-- Files one line of an admin day's report of a known employee; the report's header comes with its first line
-- (written by the trigger below, so that the call still reports the one row it adds)
CREATE OR REPLACE PROCEDURE AdminReportLine(IN LINE_TYPE VARCHAR(10), IN DCR_SLNO VARCHAR(100), IN Employee_id VARCHAR(100),
  IN ActivityDate VARCHAR(100), IN Admin_Work VARCHAR(100), IN Admin_WorkWith VARCHAR(100), IN place VARCHAR(100),
  IN Text1 VARCHAR(100), IN Text2 VARCHAR(100))
BEGIN
  DECLARE d DATE DEFAULT MobileDate(ActivityDate);
  DECLARE v_id INT DEFAULT (SELECT MAX(h.ADMIN_REPORT_ID) FROM ADMIN_REPORT h WHERE CAST(h.Employee_id AS CHAR) = TRIM(Employee_id)
    AND h.DCR_SLNO <=> DCR_SLNO);
  SET @ar_dcr = DCR_SLNO, @ar_date = d, @ar_place = place, @ar_work = Admin_Work, @ar_with = Admin_WorkWith;
  INSERT INTO ADMIN_REPORT_LINE (ADMIN_REPORT_ID, LINE_TYPE, Email_To_Purpose, Email_To_Remarks, MIS_Data_List, MIS_Data_List_Remarks,
    Activity_Name, Activity_Name_Remarks)
  SELECT COALESCE(v_id, -e.EMPLOYEE_ID), LINE_TYPE,
    IF(LINE_TYPE = 'EMAIL', Text1, NULL), IF(LINE_TYPE = 'EMAIL', Text2, NULL), IF(LINE_TYPE = 'MIS', Text1, NULL),
    IF(LINE_TYPE = 'MIS', Text2, NULL), IF(LINE_TYPE = 'ACTIVITY', Text1, NULL), IF(LINE_TYPE = 'ACTIVITY', Text2, NULL)
  FROM EMPLOYEE e WHERE CAST(e.EMPLOYEE_ID AS CHAR) = TRIM(Employee_id);
  SET @ar_dcr = NULL, @ar_date = NULL, @ar_place = NULL, @ar_work = NULL, @ar_with = NULL;
END //

-- A line naming no report yet (ADMIN_REPORT_ID = -Employee_id) first makes the header from AdminReportLine's @ar_* values
CREATE OR REPLACE TRIGGER ADMIN_REPORT_LINE_HEADER BEFORE INSERT ON ADMIN_REPORT_LINE FOR EACH ROW
BEGIN
  IF NEW.ADMIN_REPORT_ID < 0 THEN
    INSERT INTO ADMIN_REPORT (DCR_SLNO, Employee_id, ActivityDate, place, Admin_Work, Admin_WorkWith, CREATED_DATE)
    VALUES (@ar_dcr, -NEW.ADMIN_REPORT_ID, @ar_date, @ar_place, @ar_work, @ar_with, NOW());
    SET NEW.ADMIN_REPORT_ID = LAST_INSERT_ID();
  END IF;
END //

CREATE OR REPLACE PROCEDURE sp_Admin_Report_localapp_Admin_Report_Email_To(IN DCR_SLNO VARCHAR(100), IN Employee_id VARCHAR(100),
  IN ActivityDate VARCHAR(100), IN Admin_Work VARCHAR(100), IN Admin_WorkWith VARCHAR(100), IN Email_To_Purpose VARCHAR(100),
  IN Email_To_Remarks VARCHAR(100), IN place VARCHAR(100))
BEGIN
  CALL AdminReportLine('EMAIL', DCR_SLNO, Employee_id, ActivityDate, Admin_Work, Admin_WorkWith, place, Email_To_Purpose, Email_To_Remarks);
END //

CREATE OR REPLACE PROCEDURE sp_Admin_Report_localapp_Admin_Report_MIS(IN DCR_SLNO VARCHAR(100), IN Employee_id VARCHAR(100),
  IN ActivityDate VARCHAR(100), IN Admin_Work VARCHAR(100), IN Admin_WorkWith VARCHAR(100), IN MIS_Data_List VARCHAR(100),
  IN MIS_Data_List_Remarks VARCHAR(100), IN place VARCHAR(100))
BEGIN
  CALL AdminReportLine('MIS', DCR_SLNO, Employee_id, ActivityDate, Admin_Work, Admin_WorkWith, place, MIS_Data_List, MIS_Data_List_Remarks);
END //

CREATE OR REPLACE PROCEDURE sp_Admin_Report_localapp_Admin_Report_Activity(IN DCR_SLNO VARCHAR(100), IN Employee_id VARCHAR(100),
  IN ActivityDate VARCHAR(100), IN Admin_Work VARCHAR(100), IN Admin_WorkWith VARCHAR(100), IN Activity_Name VARCHAR(100),
  IN Activity_Name_Remarks VARCHAR(100), IN place VARCHAR(100))
BEGIN
  CALL AdminReportLine('ACTIVITY', DCR_SLNO, Employee_id, ActivityDate, Admin_Work, Admin_WorkWith, place, Activity_Name, Activity_Name_Remarks);
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE GetSPuserdetails(IN empid INT)
BEGIN
  SELECT EMPLOYEE_ID AS Employee_id, username, password, pin_no, apk_install FROM EMPLOYEE
   WHERE EMPLOYEE_ID = empid AND ACTIVE = 1;
END //
DELIMITER ;
