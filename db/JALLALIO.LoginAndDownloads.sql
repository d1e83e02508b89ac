-- Procedures called by src/SELNENEX/JALLALIO.LoginAndDownloads.cs
-- Masters: NULL EffectiveDate = the employee's active rows; a date = rows changed since (ACTIVE 0 too); company lists add common rows (Company_id NULL).
DELIMITER //

-- Doctors of the employee's list (MCL).
CREATE OR REPLACE PROCEDURE DIServices.GetDoctors(IN EmployeeID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT d.DOCTOR_SL_NO AS Doctor_Sl_No, CONCAT_WS(' ', d.FIRST_NAME, d.MIDDLE_NAME, d.LAST_NAME) AS DName,
    d.CLASSIFICATION AS Classification, d.SPECIALITY_ID AS Speciality_ID, s.SpecialName, d.MARKETAREA_ID,
    m.MARKETAREA, d.NH_SLNO AS HOSPITALID, d.MOBILE_NO AS MOBILE, DATE_FORMAT(d.DATE_OF_BIRTH, '%Y-%m-%d') AS DOB,
    d.POTENTIAL, IF(d.DELETED = 0 AND ed.DELETED = 0 AND COALESCE(d.STATUS, 'A') NOT IN ('P', 'R'), 1, 0) AS ACTIVE
  FROM NH_CRM.EMPLOYEE_DOCTOR ed
  JOIN NH_CRM.DOCTOR d ON d.DOCTOR_SL_NO = ed.DOCTOR_SL_NO AND d.IS_UNLISTED = 0
  LEFT JOIN NH_CRM.SPECIALITY s ON s.SPECIALITY_ID = d.SPECIALITY_ID
  LEFT JOIN NH_CRM.MARKET_AREA m ON m.MARKETAREA_ID = d.MARKETAREA_ID
  WHERE ed.EMPLOYEE_ID = EmployeeID
    AND IF(EffectiveDate IS NULL, d.DELETED = 0 AND ed.DELETED = 0 AND COALESCE(d.STATUS, 'A') NOT IN ('P', 'R'),
      GREATEST(COALESCE(d.DATE_UPDATED, d.DATE_CREATED, '1900-01-01'), COALESCE(ed.MODIFIED_DATE, ed.CREATED_DATE, '1900-01-01')) >= EffectiveDate)
  ORDER BY DName;
END //

-- Chemists of the employee's territories (HQ and assigned ones).
CREATE OR REPLACE PROCEDURE DIServices.GetChemists(IN EmployeeID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT c.CHEMIST_ID AS Chemist_Sl_No, c.CHEMIST_NAME AS ChemistName, c.CONTACT_PERSON, c.ADDRESS, c.MARKETAREA_ID,
    m.MARKETAREA, c.NH_SLNO AS HOSPITALID, c.MOBILE, c.ACTIVE
  FROM NH_CRM.CHEMIST c LEFT JOIN NH_CRM.MARKET_AREA m ON m.MARKETAREA_ID = c.MARKETAREA_ID
  WHERE c.TERRITORY_ID IN (SELECT e.TERRITORY_ID FROM NH_CRM.EMPLOYEE e WHERE e.EMPLOYEE_ID = EmployeeID
      UNION SELECT t.TERRITORY_ID FROM NH_CRM.EMPLOYEE_TERRITORY t WHERE t.EMPLOYEE_ID = EmployeeID AND t.ACTIVE = 1)
    AND IF(EffectiveDate IS NULL, c.ACTIVE = 1, COALESCE(c.MODIFIED_DATE, c.CREATED_DATE) >= EffectiveDate)
  ORDER BY c.CHEMIST_NAME;
END //

-- Stockists of the employee's territories.
CREATE OR REPLACE PROCEDURE DIServices.GetStockistMaster(IN EmployeeID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT s.STOCKIST_ID AS Stockiest_Sl_No, s.STOCKIST_NAME AS StockistName, s.CATEGORY, s.CITYTOWN_ID AS cityid,
    s.ADDRESS, s.MOBILE, s.ACTIVE
  FROM NH_CRM.STOCKIST s
  WHERE s.TERRITORY_ID IN (SELECT e.TERRITORY_ID FROM NH_CRM.EMPLOYEE e WHERE e.EMPLOYEE_ID = EmployeeID
      UNION SELECT t.TERRITORY_ID FROM NH_CRM.EMPLOYEE_TERRITORY t WHERE t.EMPLOYEE_ID = EmployeeID AND t.ACTIVE = 1)
    AND IF(EffectiveDate IS NULL, s.ACTIVE = 1, COALESCE(s.MODIFIED_DATE, s.CREATED_DATE) >= EffectiveDate)
  ORDER BY s.STOCKIST_NAME;
END //

-- Cities/towns (places of work and stay) of the employee's territories; EmployeeID is text for getStayCity, Int for GetCity/GetCityMaster.
CREATE OR REPLACE PROCEDURE DCR_City1(IN EmployeeID VARCHAR(100), IN EffectiveDate DATETIME)
BEGIN
  SELECT c.CITYTOWN_ID AS cityid, c.CITY_TOWN, c.CATEGORY, c.HQ_OS_ID, c.DISTANCE, c.TERRITORY_ID, c.ACTIVE
  FROM NH_CRM.CITY_TOWN c
  WHERE c.TERRITORY_ID IN (SELECT e.TERRITORY_ID FROM NH_CRM.EMPLOYEE e WHERE CAST(e.EMPLOYEE_ID AS CHAR) = TRIM(EmployeeID)
      UNION SELECT t.TERRITORY_ID FROM NH_CRM.EMPLOYEE_TERRITORY t WHERE CAST(t.EMPLOYEE_ID AS CHAR) = TRIM(EmployeeID) AND t.ACTIVE = 1)
    AND IF(EffectiveDate IS NULL, c.ACTIVE = 1, c.MODIFIED_DATE >= EffectiveDate)
  ORDER BY c.CITY_TOWN;
END //

-- Colleagues for worked-with: the employee's managers up the line and his reportees down the tree, same company.
CREATE OR REPLACE PROCEDURE DIServices.GetEmployee(IN EmployeeID INT, IN EffectiveDate DATETIME)
BEGIN
  WITH RECURSIVE up AS (SELECT e.REPORTINGTO AS id, 1 AS lvl FROM NH_CRM.EMPLOYEE e WHERE e.EMPLOYEE_ID = EmployeeID
      UNION ALL SELECT e.REPORTINGTO, up.lvl + 1 FROM NH_CRM.EMPLOYEE e JOIN up ON e.EMPLOYEE_ID = up.id WHERE up.lvl < 20),
    down AS (SELECT e.EMPLOYEE_ID AS id, 1 AS lvl FROM NH_CRM.EMPLOYEE e WHERE e.REPORTINGTO = EmployeeID
      UNION ALL SELECT e.EMPLOYEE_ID, down.lvl + 1 FROM NH_CRM.EMPLOYEE e JOIN down ON e.REPORTINGTO = down.id WHERE down.lvl < 20)
  SELECT e.EMPLOYEE_ID, CONCAT_WS(' ', e.FIRSTNAME, e.LastName) AS EmployeeName, g.DESIG_CODE, g.Designation, e.REPORTINGTO,
    e.TERRITORY_ID, e.ACTIVE
  FROM NH_CRM.EMPLOYEE e JOIN NH_CRM.EMPLOYEE me ON me.EMPLOYEE_ID = EmployeeID AND me.Company_id = e.Company_id
  LEFT JOIN NH_CRM.DESIGNATION g ON g.DesigId = e.DesigId
  WHERE e.EMPLOYEE_ID <> EmployeeID AND (e.EMPLOYEE_ID IN (SELECT id FROM up) OR e.EMPLOYEE_ID IN (SELECT id FROM down))
    AND IF(EffectiveDate IS NULL, e.ACTIVE = 1, COALESCE(e.MODIFIED_DATE, e.CREATED_DATE) >= EffectiveDate)
  ORDER BY g.LEVEL_NO DESC, EmployeeName;
END //

-- Market areas assigned to the employee or lying in his territories.
CREATE OR REPLACE PROCEDURE DIServices.GetMarketarea(IN EmployeeID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT m.MARKETAREA_ID, m.MARKETAREA, m.CITYTOWN_ID AS cityid, m.TERRITORY_ID, m.ACTIVE
  FROM NH_CRM.MARKET_AREA m
  WHERE (m.TERRITORY_ID IN (SELECT e.TERRITORY_ID FROM NH_CRM.EMPLOYEE e WHERE e.EMPLOYEE_ID = EmployeeID
        UNION SELECT t.TERRITORY_ID FROM NH_CRM.EMPLOYEE_TERRITORY t WHERE t.EMPLOYEE_ID = EmployeeID AND t.ACTIVE = 1)
      OR m.MARKETAREA_ID IN (SELECT a.MARKETAREA_ID FROM NH_CRM.EMPLOYEE_MARKETAREA a WHERE a.EMPLOYEE_ID = EmployeeID AND a.ACTIVE = 1))
    AND IF(EffectiveDate IS NULL, m.ACTIVE = 1, COALESCE(m.MODIFIED_DATE, m.CREATED_DATE) >= EffectiveDate)
  ORDER BY m.MARKETAREA;
END //

CREATE OR REPLACE PROCEDURE DIServices.GetSpeciality(IN EmployeeID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT s.SPECIALITY_ID AS Speciality_ID, s.SpecialCode, s.SpecialName, 1 - s.DELETED AS ACTIVE
  FROM NH_CRM.SPECIALITY s JOIN NH_CRM.EMPLOYEE e ON e.EMPLOYEE_ID = EmployeeID AND COALESCE(s.Company_id, e.Company_id) = e.Company_id
  WHERE IF(EffectiveDate IS NULL, s.DELETED = 0, COALESCE(s.DateUpdated, s.datecreated) >= EffectiveDate)
  ORDER BY s.SpecialName;
END //

-- Key messages of the brands of the employee's company and team.
CREATE OR REPLACE PROCEDURE DIServices.spGetKeyMessage(IN EmployeeID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT k.KEYMESSAGE_ID, k.BRANDID AS Brand_id, b.BRAND_NAME, k.KEY_MESSAGE, k.ACTIVE * b.ACTIVE AS ACTIVE
  FROM NH_CRM.KEY_MESSAGE k JOIN NH_CRM.BRAND b ON b.BRANDID = k.BRANDID AND b.IS_COMPETITOR = 0
  JOIN NH_CRM.EMPLOYEE e ON e.EMPLOYEE_ID = EmployeeID AND COALESCE(b.Company_id, e.Company_id) = e.Company_id
    AND (b.TEAM_ID IS NULL OR b.TEAM_ID = e.TEAM_ID)
  WHERE IF(EffectiveDate IS NULL, k.ACTIVE = 1 AND b.ACTIVE = 1, GREATEST(COALESCE(k.MODIFIED_DATE, '1900-01-01'), COALESCE(b.MODIFIED_DATE, '1900-01-01')) >= EffectiveDate)
  ORDER BY b.BRAND_NAME, k.KEYMESSAGE_ID;
END //

-- SKUs (products and sample items) of the employee's company and team.
CREATE OR REPLACE PROCEDURE DIServices.spGetProduct(IN EmployeeID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT k.SKU_ID, k.SKU_NAME, k.SKU_CODE, k.PRODUCTID, p.PRODUCT_NAME, k.BRANDID AS Brand_id, b.BRAND_NAME, k.PACK_SIZE,
    k.Typeid, k.IS_SAMPLE, k.PRICE, k.ACTIVE
  FROM NH_CRM.SKU k LEFT JOIN NH_CRM.PRODUCT p ON p.PRODUCTID = k.PRODUCTID
  LEFT JOIN NH_CRM.BRAND b ON b.BRANDID = COALESCE(k.BRANDID, p.BRANDID)
  JOIN NH_CRM.EMPLOYEE e ON e.EMPLOYEE_ID = EmployeeID AND COALESCE(k.Company_id, p.Company_id, b.Company_id, e.Company_id) = e.Company_id
    AND (b.TEAM_ID IS NULL OR b.TEAM_ID = e.TEAM_ID)
  WHERE IF(EffectiveDate IS NULL, k.ACTIVE = 1, k.MODIFIED_DATE >= EffectiveDate)
  ORDER BY k.SKU_NAME;
END //

-- Own brands (product groups) of the employee's company and team.
CREATE OR REPLACE PROCEDURE DIServices.spGetProductGroup(IN EmployeeID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT b.BRANDID AS Brand_id, b.BRAND_NAME, b.Molecule, b.ACTIVE
  FROM NH_CRM.BRAND b JOIN NH_CRM.EMPLOYEE e ON e.EMPLOYEE_ID = EmployeeID AND COALESCE(b.Company_id, e.Company_id) = e.Company_id
    AND (b.TEAM_ID IS NULL OR b.TEAM_ID = e.TEAM_ID)
  WHERE b.IS_COMPETITOR = 0 AND IF(EffectiveDate IS NULL, b.ACTIVE = 1, b.MODIFIED_DATE >= EffectiveDate)
  ORDER BY b.BRAND_NAME;
END //

CREATE OR REPLACE PROCEDURE DIServices.GetActivity(IN EmployeeID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT a.ACTIVITY_TYPE_ID, a.ACTIVITY_NAME, a.ACTIVITY_CODE, a.IS_FIELD_WORK, a.ACTIVE
  FROM NH_CRM.ACTIVITY_TYPE a JOIN NH_CRM.EMPLOYEE e ON e.EMPLOYEE_ID = EmployeeID AND COALESCE(a.Company_id, e.Company_id) = e.Company_id
  WHERE IF(EffectiveDate IS NULL, a.ACTIVE = 1, a.MODIFIED_DATE >= EffectiveDate)
  ORDER BY a.ACTIVITY_NAME;
END //

CREATE OR REPLACE PROCEDURE DIServices.GetClassification(IN EmployeeID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT c.CLASSIFICATION_ID, c.CLASSIFICATION, c.DESCRIPTION, c.NO_OF_VISITS
  FROM NH_CRM.CLASSIFICATION c JOIN NH_CRM.EMPLOYEE e ON e.EMPLOYEE_ID = EmployeeID AND COALESCE(c.Company_id, e.Company_id) = e.Company_id
  WHERE EffectiveDate IS NULL OR c.MODIFIED_DATE >= EffectiveDate
  ORDER BY c.CLASSIFICATION;
END //

-- Leave types of the employee's company (picklist LEAVE_TYPE), his periodicity and this year's balance (LEAVE_AVAILABLE); no change dates, so EffectiveDate is unused.
CREATE OR REPLACE PROCEDURE LeaveMasterSpLocalApp(IN Employee_ID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT v.PID AS Leave_Type, v.VALUE AS LeaveName, v.VALUE_CODE,
    (SELECT l.periodicity FROM NH_CRM.tblLeaveMaster l WHERE l.employee_id = e.EMPLOYEE_ID AND l.leave_type = v.PID
      ORDER BY l.YEAR DESC LIMIT 1) AS periodicity, b.BALANCE AS LeaveAvailable
  FROM NH_CRM.EMPLOYEE e
  JOIN NH_CRM.tblPicklist_MASTER m ON m.COMPANY_ID = e.Company_id AND m.PICKLIST_NAME = 'LEAVE_TYPE'
  JOIN NH_CRM.tblPicklist_VALUE v ON v.TID = m.TID
  LEFT JOIN NH_CRM.LEAVE_AVAILABLE b ON b.EMPLOYEE_ID = e.EMPLOYEE_ID AND b.LEAVE_TYPE = v.PID AND b.YEAR = YEAR(CURDATE())
  WHERE e.EMPLOYEE_ID = Employee_ID
  ORDER BY v.SORT_ORDER, v.PID;
END //

-- The employee's latest reported day (submitted DCR or one still in the app's staging table).
CREATE OR REPLACE PROCEDURE splatestactivity(IN Employee_id INT)
BEGIN
  SELECT DATE_FORMAT(x.ACTIVITY_DATE, '%Y-%m-%d') AS ActivityDate, x.Period, x.ActivityType, a.ACTIVITY_NAME, x.Dcr_ID
  FROM (SELECT d.ACTIVITY_DATE, CAST(d.ACTIVITY_PERIOD AS CHAR) AS Period, CAST(d.ACTIVITY_TYPE_ID AS CHAR) AS ActivityType, d.Dcr_ID
        FROM NH_CRM.DCR d WHERE d.EMPLOYEE_ID = Employee_id
        UNION ALL SELECT t.ACTIVITY_DATE, t.Period, t.ActivityType, t.Dcr_ID
        FROM NH_CRM.TEMP_DCR t WHERE t.Employee_id = Employee_id AND t.ACTIVITY_DATE IS NOT NULL) x
  LEFT JOIN NH_CRM.ACTIVITY_TYPE a ON CAST(a.ACTIVITY_TYPE_ID AS CHAR) = x.ActivityType
  ORDER BY x.ACTIVITY_DATE DESC, x.Period + 0 DESC LIMIT 1;
END //

-- A leave application from the app; refused (0 rows) for an unknown or inactive employee, a reversed range or a repeat.
CREATE OR REPLACE PROCEDURE SPInsertLeaveMobileApp(IN Emp_Id INT, IN Leave_Type INT, IN Reason VARCHAR(1000),
  IN LeaveAvailable DECIMAL(18,2), IN FDate DATETIME, IN TDate DATETIME, IN FPreiod VARCHAR(10), IN TPeriod VARCHAR(10),
  IN Duration DECIMAL(18,2), IN PASS VARCHAR(20))
BEGIN
  INSERT INTO NH_CRM.LEAVE_APPLICATION (Emp_Id, Leave_Type, Reason, LeaveAvailable, FDate, TDate, FPreiod, TPeriod, Duration, PASS, STATUS, APPLIED_DATE)
  SELECT e.EMPLOYEE_ID, Leave_Type, LEFT(Reason, 500), LeaveAvailable, DATE(FDate), DATE(TDate), FPreiod, TPeriod, Duration, PASS, 'P', NOW()
  FROM NH_CRM.EMPLOYEE e
  WHERE e.EMPLOYEE_ID = Emp_Id AND e.ACTIVE = 1 AND Leave_Type IS NOT NULL AND DATE(FDate) <= DATE(TDate)
    AND NOT EXISTS (SELECT 1 FROM NH_CRM.LEAVE_APPLICATION l WHERE l.Emp_Id = Emp_Id AND l.STATUS <> 'R'
      AND l.FDate = DATE(FDate) AND l.TDate = DATE(TDate) AND l.FPreiod <=> FPreiod AND l.TPeriod <=> TPeriod);
END //

-- Quarter-wise SFE KPIs of the employee, the quarters processed since LastProcessedDate (all when NULL).
CREATE OR REPLACE PROCEDURE SFEKPIQuarterWiseLOCALAPP(IN Employee_id INT, IN LastProcessedDate DATETIME)
BEGIN
  DECLARE v_since DATETIME DEFAULT LastProcessedDate;
  SELECT k.YEAR, COALESCE(k.QUARTER, CEIL(k.MONTH / 3)) AS QUARTER, k.KPI_NAME, SUM(k.TARGET) AS TARGET,
    SUM(k.ACHIEVED) AS ACHIEVED, ROUND(100 * SUM(k.ACHIEVED) / NULLIF(SUM(k.TARGET), 0), 2) AS ACHIEVED_PERCENT,
    DATE_FORMAT(MAX(k.LastProcessedDate), '%Y-%m-%d %H:%i:%s') AS LastProcessedDate
  FROM NH_CRM.SFE_KPI k WHERE k.EMPLOYEE_ID = Employee_id
  GROUP BY k.YEAR, COALESCE(k.QUARTER, CEIL(k.MONTH / 3)), k.KPI_NAME
  HAVING v_since IS NULL OR MAX(k.LastProcessedDate) >= v_since
  ORDER BY k.YEAR DESC, 2 DESC, k.KPI_NAME;
END //

-- One doctor call, by the app's call id: submitted (DCR_DOCTOR) or still staged (TEMP_DCR_DOCTOR).
CREATE OR REPLACE PROCEDURE SPDoctorVisit(IN DCRDOCTOR_SLNO VARCHAR(500))
BEGIN
  SELECT dd.DcrDoctor_ID, dd.DOCTOR_SL_NO AS Doctor_Sl_No, CONCAT_WS(' ', doc.FIRST_NAME, doc.LAST_NAME) AS DName,
    DATE_FORMAT(d.ACTIVITY_DATE, '%Y-%m-%d') AS ActivityDate, CAST(d.ACTIVITY_PERIOD AS CHAR) AS Period, d.EMPLOYEE_ID AS Employee_id,
    dd.TimeOfVisit, dd.Objection, dd.Request, dd.RateThisCall, dd.Remarks,
    (SELECT GROUP_CONCAT(b.BRAND_NAME ORDER BY p.DCR_DOCTOR_PRODUCT_ID SEPARATOR ', ') FROM NH_CRM.DCR_DOCTOR_PRODUCT p
      JOIN NH_CRM.BRAND b ON b.BRANDID = p.BRANDID WHERE p.DCRDOCTOR_SLNO = dd.DCRDOCTOR_SLNO) AS Brands,
    (SELECT GROUP_CONCAT(CONCAT(k.SKU_NAME, ' x ', p.SAMPLE_QTY) ORDER BY p.DCR_DOCTOR_PRODUCT_ID SEPARATOR ', ') FROM NH_CRM.DCR_DOCTOR_PRODUCT p
      JOIN NH_CRM.SKU k ON k.SKU_ID = p.PRODUCTID WHERE p.DCRDOCTOR_SLNO = dd.DCRDOCTOR_SLNO AND p.SAMPLE_QTY > 0) AS Samples
  FROM NH_CRM.DCR_DOCTOR dd JOIN NH_CRM.DCR d ON d.DCR_SLNO = dd.DCR_SLNO
  JOIN NH_CRM.DOCTOR doc ON doc.DOCTOR_SL_NO = dd.DOCTOR_SL_NO
  WHERE dd.DcrDoctor_ID = DCRDOCTOR_SLNO
  UNION ALL
  SELECT t.DcrDoctor_ID, t.Doctor_Sl_No, CONCAT_WS(' ', doc.FIRST_NAME, doc.LAST_NAME), DATE_FORMAT(t.ACTIVITY_DATE, '%Y-%m-%d'),
    t.Period, t.Employee_id, t.TimeOfVisit, t.Objection, t.Request, t.RateThisCall, t.Remarks,
    (SELECT GROUP_CONCAT(b.BRAND_NAME SEPARATOR ', ') FROM NH_CRM.BRAND b
      WHERE b.BRANDID IN (t.CurrentBrands1_id, t.CurrentBrands2_id, t.CurrentBrands3_id, t.CurrentBrands4_id)),
    (SELECT GROUP_CONCAT(CONCAT(k.SKU_NAME, ' x ', CASE k.SKU_ID WHEN t.Samples1_id THEN t.Samples1_qty WHEN t.Samples2_id THEN t.Samples2_qty
        WHEN t.Samples3_id THEN t.Samples3_qty ELSE t.Samples4_qty END) SEPARATOR ', ') FROM NH_CRM.SKU k
      WHERE k.SKU_ID IN (t.Samples1_id, t.Samples2_id, t.Samples3_id, t.Samples4_id))
  FROM NH_CRM.TEMP_DCR_DOCTOR t JOIN NH_CRM.DOCTOR doc ON doc.DOCTOR_SL_NO = t.Doctor_Sl_No
  WHERE t.DcrDoctor_ID = DCRDOCTOR_SLNO AND NOT EXISTS (SELECT 1 FROM NH_CRM.DCR_DOCTOR m JOIN NH_CRM.DCR md ON md.DCR_SLNO = m.DCR_SLNO
    WHERE m.DcrDoctor_ID = t.DcrDoctor_ID AND md.EMPLOYEE_ID = t.Employee_id);
END //

-- One hospital ("chemist") call, by the app's call id.
CREATE OR REPLACE PROCEDURE SPChemistVisit(IN DCRCHEMIST_SLNO VARCHAR(500))
BEGIN
  SELECT h.DcrChemist_ID, h.HOSPITALID, n.NH_NAME AS HOSPITALNAME, DATE_FORMAT(d.ACTIVITY_DATE, '%Y-%m-%d') AS ActivityDate,
    CAST(d.ACTIVITY_PERIOD AS CHAR) AS Period, d.EMPLOYEE_ID AS Employee_id, h.DOCTORS, h.TimeOfVisit,
    (SELECT GROUP_CONCAT(CONCAT(k.SKU_NAME, ' x ', p.QTY) SEPARATOR ', ') FROM NH_CRM.DCR_HOSPITAL_PRODUCT p
      JOIN NH_CRM.SKU k ON k.SKU_ID = p.PRODUCTID WHERE p.DCRHOSPITAL_SLNO = h.DCRHOSPITAL_SLNO) AS Samples
  FROM NH_CRM.DCR_HOSPITAL h JOIN NH_CRM.DCR d ON d.DCR_SLNO = h.DCR_SLNO
  LEFT JOIN NH_CRM.NURSING_HOME n ON n.NH_SLNO = h.HOSPITALID
  WHERE h.DcrChemist_ID = DCRCHEMIST_SLNO
  UNION ALL
  SELECT t.DcrChemist_ID, t.HOSPITALID, n.NH_NAME, DATE_FORMAT(t.ACTIVITY_DATE, '%Y-%m-%d'), t.Period, t.Employee_id, t.DOCTORS,
    t.TimeOfVisit, (SELECT GROUP_CONCAT(CONCAT(k.SKU_NAME, ' x ', s.Qty) SEPARATOR ', ') FROM NH_CRM.TEMP_DCR_HOSPITAL_SAMPLE s
      JOIN NH_CRM.SKU k ON k.SKU_ID = s.Sample_id WHERE s.Dcr_ID = t.Dcr_ID AND s.Hospital_ID = t.HOSPITALID AND s.Emp_ID = t.Employee_id)
  FROM NH_CRM.TEMP_DCR_HOSPITAL t LEFT JOIN NH_CRM.NURSING_HOME n ON n.NH_SLNO = t.HOSPITALID
  WHERE t.DcrChemist_ID = DCRCHEMIST_SLNO AND NOT EXISTS (SELECT 1 FROM NH_CRM.DCR_HOSPITAL m JOIN NH_CRM.DCR md ON md.DCR_SLNO = m.DCR_SLNO
    WHERE m.DcrChemist_ID = t.DcrChemist_ID AND md.EMPLOYEE_ID = t.Employee_id);
END //

-- One unlisted-doctor call, by the app's call id.
CREATE OR REPLACE PROCEDURE SPUnlistedDoctorVisit(IN DCRUNLISTEDDOCTOR_SLNO INT)
BEGIN
  DECLARE v_id VARCHAR(100) DEFAULT CAST(DCRUNLISTEDDOCTOR_SLNO AS CHAR);
  SELECT u.DcrUnlistedDoctor_ID, u.Doctor_Name, s.SpecialName, u.Classification, u.HOSPITALNAME,
    DATE_FORMAT(d.ACTIVITY_DATE, '%Y-%m-%d') AS ActivityDate, CAST(d.ACTIVITY_PERIOD AS CHAR) AS Period, d.EMPLOYEE_ID AS Employee_id,
    u.TimeOfVisit, u.Calltype, u.Remarks,
    (SELECT GROUP_CONCAT(b.BRAND_NAME SEPARATOR ', ') FROM NH_CRM.DCR_UNLISTED_DOCTOR_PRODUCT p JOIN NH_CRM.BRAND b ON b.BRANDID = p.BRANDID
      WHERE p.DCRUNLISTEDDOCTOR_SLNO = u.DCRUNLISTEDDOCTOR_SLNO) AS Brands,
    (SELECT GROUP_CONCAT(CONCAT(k.SKU_NAME, ' x ', p.SAMPLE_QTY) SEPARATOR ', ') FROM NH_CRM.DCR_UNLISTED_DOCTOR_PRODUCT p
      JOIN NH_CRM.SKU k ON k.SKU_ID = p.PRODUCTID WHERE p.DCRUNLISTEDDOCTOR_SLNO = u.DCRUNLISTEDDOCTOR_SLNO AND p.SAMPLE_QTY > 0) AS Samples
  FROM NH_CRM.DCR_UNLISTED_DOCTOR u JOIN NH_CRM.DCR d ON d.DCR_SLNO = u.DCR_SLNO
  LEFT JOIN NH_CRM.SPECIALITY s ON s.SPECIALITY_ID = u.Speciality_ID
  WHERE u.DcrUnlistedDoctor_ID = v_id
  UNION ALL
  SELECT t.DcrUnlistedDoctor_ID, t.Doctor_Name, s.SpecialName, t.Classification, t.HOSPITALNAME, DATE_FORMAT(t.ACTIVITY_DATE, '%Y-%m-%d'),
    t.Period, t.Employee_ID, t.TimeOfVisit, t.Calltype, t.Remarks,
    (SELECT GROUP_CONCAT(b.BRAND_NAME SEPARATOR ', ') FROM NH_CRM.BRAND b
      WHERE b.BRANDID IN (t.CurrentBrands1_id, t.CurrentBrands2_id, t.CurrentBrands3_id, t.CurrentBrands4_id)),
    (SELECT GROUP_CONCAT(CONCAT(k.SKU_NAME, ' x ', CASE k.SKU_ID WHEN t.Samples1_id THEN t.Samples1_qty WHEN t.Samples2_id THEN t.Samples2_qty
        WHEN t.Samples3_id THEN t.Samples3_qty ELSE t.Samples4_qty END) SEPARATOR ', ') FROM NH_CRM.SKU k
      WHERE k.SKU_ID IN (t.Samples1_id, t.Samples2_id, t.Samples3_id, t.Samples4_id))
  FROM NH_CRM.TEMP_DCR_UNLISTED_DOCTOR t LEFT JOIN NH_CRM.SPECIALITY s ON s.SPECIALITY_ID = t.Speciality_ID
  WHERE t.DcrUnlistedDoctor_ID = v_id AND NOT EXISTS (SELECT 1 FROM NH_CRM.DCR_UNLISTED_DOCTOR m JOIN NH_CRM.DCR md ON md.DCR_SLNO = m.DCR_SLNO
    WHERE m.DcrUnlistedDoctor_ID = t.DcrUnlistedDoctor_ID AND md.EMPLOYEE_ID = t.Employee_ID);
END //

-- The employee's calls on one doctor in a month (submitted and staged), oldest first.
CREATE OR REPLACE PROCEDURE SPDoctorMothlyVisitDetailsLocalApp11(IN Employee_id INT, IN Doctor_sl_no INT, IN mth INT, IN yr INT)
BEGIN
  DECLARE v_from DATE DEFAULT STR_TO_DATE(CONCAT(yr, '-', mth, '-1'), '%Y-%m-%d');
  SELECT x.DcrDoctor_ID, x.Doctor_Sl_No, DATE_FORMAT(x.ACTIVITY_DATE, '%Y-%m-%d') AS ActivityDate, x.Period, x.ActivityType,
    x.TimeOfVisit, x.RateThisCall, x.Remarks
  FROM (SELECT dd.DcrDoctor_ID, dd.DOCTOR_SL_NO AS Doctor_Sl_No, d.ACTIVITY_DATE, CAST(d.ACTIVITY_PERIOD AS CHAR) AS Period,
          CAST(d.ACTIVITY_TYPE_ID AS CHAR) AS ActivityType, dd.TimeOfVisit, dd.RateThisCall, dd.Remarks
        FROM NH_CRM.DCR_DOCTOR dd JOIN NH_CRM.DCR d ON d.DCR_SLNO = dd.DCR_SLNO
        WHERE d.EMPLOYEE_ID = Employee_id AND dd.DOCTOR_SL_NO = Doctor_sl_no
          AND d.ACTIVITY_DATE >= v_from AND d.ACTIVITY_DATE < v_from + INTERVAL 1 MONTH
        UNION ALL
        SELECT t.DcrDoctor_ID, t.Doctor_Sl_No, t.ACTIVITY_DATE, t.Period, t.ActivityType, t.TimeOfVisit, t.RateThisCall, t.Remarks
        FROM NH_CRM.TEMP_DCR_DOCTOR t
        WHERE t.Employee_id = Employee_id AND t.Doctor_Sl_No = Doctor_sl_no
          AND t.ACTIVITY_DATE >= v_from AND t.ACTIVITY_DATE < v_from + INTERVAL 1 MONTH
          AND NOT EXISTS (SELECT 1 FROM NH_CRM.DCR_DOCTOR m JOIN NH_CRM.DCR md ON md.DCR_SLNO = m.DCR_SLNO
            WHERE m.DcrDoctor_ID = t.DcrDoctor_ID AND md.EMPLOYEE_ID = t.Employee_id)) x
  ORDER BY x.ACTIVITY_DATE, x.Period + 0;
END //

-- The employee's call plan (doctors per day), the entries changed since Date_Modified (all when NULL).
CREATE OR REPLACE PROCEDURE spcallplanlocalapp(IN Employee_id INT, IN Date_Modified DATETIME)
BEGIN
  SELECT c.CALLPLAN_ID, c.DOCTOR_SL_NO AS Doctor_Sl_No, CONCAT_WS(' ', d.FIRST_NAME, d.LAST_NAME) AS DName,
    DATE_FORMAT(c.PLAN_DATE, '%Y-%m-%d') AS PLAN_DATE, c.MONTH, c.YEAR, c.ActivityID, a.ACTIVITY_NAME, c.CategoryID, g.CATEGORY_NAME,
    DATE_FORMAT(c.Date_Modified, '%Y-%m-%d %H:%i:%s') AS Date_Modified
  FROM NH_CRM.CALL_PLAN c JOIN NH_CRM.DOCTOR d ON d.DOCTOR_SL_NO = c.DOCTOR_SL_NO
  LEFT JOIN NH_CRM.CALL_PLAN_ACTIVITY a ON a.ActivityID = c.ActivityID
  LEFT JOIN NH_CRM.CALL_PLAN_CATEGORY g ON g.CategoryID = c.CategoryID
  WHERE c.Employee_id = Employee_id AND (Date_Modified IS NULL OR c.Date_Modified >= Date_Modified)
  ORDER BY c.YEAR, c.MONTH, c.PLAN_DATE, c.CALLPLAN_ID;
END //

DELIMITER ;

DELIMITER //
-- The user's row for the right password (the device's PIN and install flag are recorded); no row otherwise.
CREATE OR REPLACE PROCEDURE PTK_USER_LocalApp(IN pin_UserName VARCHAR(100), IN pin_PasswordText VARCHAR(50), IN pin_no VARCHAR(100), IN apk_install VARCHAR(5), OUT pout_Result INT)
BEGIN
  DECLARE uid INT DEFAULT NULL;
  SELECT EMPLOYEE_ID INTO uid FROM EMPLOYEE
   WHERE username = pin_UserName AND password = pin_PasswordText AND ACTIVE = 1 LIMIT 1;
  SET pout_Result = IF(uid IS NULL, 0, 1);
  UPDATE EMPLOYEE SET pin_no = pin_no, apk_install = apk_install, LAST_LOGIN = NOW() WHERE EMPLOYEE_ID = uid;
  SELECT e.EMPLOYEE_ID AS Employee_id, e.EmpCode, e.FIRSTNAME, e.LastName, e.username, d.Designation, d.DESIG_CODE,
         e.Company_id AS company_ID, e.TEAM_ID AS team_ID, e.REPORTINGTO, e.TERRITORY_ID, e.CITYTOWN_ID, e.MOBILE,
         e.pin_no, e.apk_install
    FROM EMPLOYEE e LEFT JOIN DESIGNATION d ON d.DesigId = e.DesigId
   WHERE e.EMPLOYEE_ID = uid;
END //
DELIMITER ;
