-- Procedures called by src/SELNENEX/JALLALIO.UnlistedCallAndDaySubmit.cs (app date texts read by MobileDate of JALLALIO.DoctorCall.sql)
DELIMITER //
-- Stages one unlisted-doctor call of the app's day report (once per app call id)
CREATE OR REPLACE PROCEDURE UnlistedDoctorSPlocalApp(IN Employee_ID VARCHAR(100), IN team_ID VARCHAR(100), IN company_ID VARCHAR(100),
  IN DcrUnlistedDoctor_ID VARCHAR(100), IN Dcr_ID VARCHAR(200), IN Doctor_Name VARCHAR(50), IN Speciality_ID VARCHAR(50),
  IN Classification VARCHAR(200), IN `Time` VARCHAR(200), IN Workedwith_RM VARCHAR(200), IN Workedwith_ZM VARCHAR(200),
  IN Workedwith_SM VARCHAR(200), IN Workedwith_HO VARCHAR(200), IN Workedwith_SELF VARCHAR(200), IN Workedwith_PMT VARCHAR(200),
  IN Workedwith_FSE VARCHAR(200), IN Workedwith_TRG VARCHAR(200), IN Workedwith_Expert VARCHAR(200), IN DCRDate VARCHAR(50),
  IN Period VARCHAR(50), IN ActivityType VARCHAR(50), IN CreationDateTime VARCHAR(200),
  IN CurrentBrands1_id VARCHAR(500), IN CurrentBrands2_id VARCHAR(500), IN CurrentBrands3_id VARCHAR(500), IN CurrentBrands4_id VARCHAR(500),
  IN CompetitiveBrands1 VARCHAR(500), IN CompetitiveBrands2 VARCHAR(500), IN CompetitiveBrands3 VARCHAR(500), IN CompetitiveBrands4 VARCHAR(500),
  IN Samples1_id VARCHAR(500), IN Samples1_qty VARCHAR(500), IN Samples2_id VARCHAR(500), IN Samples2_qty VARCHAR(500),
  IN Samples3_id VARCHAR(500), IN Samples3_qty VARCHAR(500), IN Samples4_id VARCHAR(500), IN Samples4_qty VARCHAR(500),
  IN HOSPITALID INT, IN HOSPITALNAME VARCHAR(500), IN Birthday INT, IN Workedwith_desigantion VARCHAR(500), IN TimeOfVisit VARCHAR(50),
  IN sample1type VARCHAR(50), IN sample2type VARCHAR(50), IN sample3type VARCHAR(50), IN sample4type VARCHAR(50),
  IN Remarks VARCHAR(500), IN Calltype VARCHAR(50), IN cityid VARCHAR(50))
BEGIN
  INSERT INTO TEMP_DCR_UNLISTED_DOCTOR (DcrUnlistedDoctor_ID, Dcr_ID, Employee_ID, team_ID, company_ID, Doctor_Name, Speciality_ID,
    Classification, HOSPITALID, HOSPITALNAME, cityid, Birthday, `Time`, TimeOfVisit, Calltype, Remarks, Workedwith_RM, Workedwith_ZM,
    Workedwith_SM, Workedwith_HO, Workedwith_SELF, Workedwith_PMT, Workedwith_FSE, Workedwith_TRG, Workedwith_Expert,
    Workedwith_desigantion, DCRDate, ACTIVITY_DATE, Period, ActivityType, CreationDateTime, CurrentBrands1_id, CurrentBrands2_id,
    CurrentBrands3_id, CurrentBrands4_id, CompetitiveBrands1, CompetitiveBrands2, CompetitiveBrands3, CompetitiveBrands4,
    Samples1_id, Samples1_qty, sample1type, Samples2_id, Samples2_qty, sample2type, Samples3_id, Samples3_qty, sample3type,
    Samples4_id, Samples4_qty, sample4type, CREATED_DATE)
  SELECT DcrUnlistedDoctor_ID, Dcr_ID, e.EMPLOYEE_ID, NULLIF(team_ID, ''), NULLIF(company_ID, ''), Doctor_Name, NULLIF(Speciality_ID, ''),
    Classification, HOSPITALID, HOSPITALNAME, NULLIF(cityid, ''), Birthday, `Time`, TimeOfVisit, Calltype, Remarks, Workedwith_RM, Workedwith_ZM,
    Workedwith_SM, Workedwith_HO, Workedwith_SELF, Workedwith_PMT, Workedwith_FSE, Workedwith_TRG, Workedwith_Expert,
    Workedwith_desigantion, DCRDate, MobileDate(DCRDate), Period, ActivityType, CreationDateTime, CurrentBrands1_id, CurrentBrands2_id,
    CurrentBrands3_id, CurrentBrands4_id, CompetitiveBrands1, CompetitiveBrands2, CompetitiveBrands3, CompetitiveBrands4,
    Samples1_id, Samples1_qty, sample1type, Samples2_id, Samples2_qty, sample2type, Samples3_id, Samples3_qty, sample3type,
    Samples4_id, Samples4_qty, sample4type, NOW()
  FROM EMPLOYEE e
  WHERE CAST(e.EMPLOYEE_ID AS CHAR) = TRIM(Employee_ID)
    AND NOT EXISTS (SELECT 1 FROM TEMP_DCR_UNLISTED_DOCTOR t WHERE t.Employee_ID = e.EMPLOYEE_ID AND t.DcrUnlistedDoctor_ID = DcrUnlistedDoctor_ID);
END //

-- Sync instructions still pending for the employee's app
CREATE OR REPLACE PROCEDURE SPPARAMETERLOCALAPP(IN EmployeeId INT)
BEGIN
  SELECT p.Slno, p.PARAMETER_NAME, p.PARAMETER_VALUE, DATE_FORMAT(p.CREATED_DATE, '%Y-%m-%d %H:%i:%s') AS CREATED_DATE
  FROM APP_SYNC_PARAMETER p WHERE p.EmployeeId = EmployeeId AND p.CONSUMED = 0 ORDER BY p.Slno;
END //

-- The app has carried out sync instruction Slno
CREATE OR REPLACE PROCEDURE SPPARAMETERUpdateLOCALAPP(IN EmployeeId INT, IN Slno INT)
BEGIN
  UPDATE APP_SYNC_PARAMETER p SET p.CONSUMED = 1, p.CONSUMED_DATE = NOW()
  WHERE p.Slno = Slno AND p.EmployeeId = EmployeeId AND p.CONSUMED = 0;
END //

-- The employee's submitted daily reports (changed since EffectiveDate, all when NULL)
CREATE OR REPLACE PROCEDURE DCRViewSPLocalApp(IN Employee_id INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT d.DCR_SLNO AS DAILYREPORT_SLNO, d.Dcr_ID, DATE_FORMAT(d.ACTIVITY_DATE, '%Y-%m-%d') AS ActivityDate, d.ACTIVITY_PERIOD AS Period,
    a.ACTIVITY_NAME AS ActivityType, c.CITY_TOWN AS PlaceOfWork, d.DESCRIPTION,
    (SELECT COUNT(*) FROM DCR_DOCTOR x WHERE x.DCR_SLNO = d.DCR_SLNO) AS listedCount,
    (SELECT COUNT(*) FROM DCR_UNLISTED_DOCTOR x WHERE x.DCR_SLNO = d.DCR_SLNO) AS unlistedCount,
    (SELECT COUNT(*) FROM DCR_STOCKIST x WHERE x.DCR_SLNO = d.DCR_SLNO) AS stockistCount,
    (SELECT COUNT(*) FROM DCR_HOSPITAL x WHERE x.DCR_SLNO = d.DCR_SLNO) AS hospitalCount, d.STATUS, d.APPROVAL_STATUS
  FROM DCR d LEFT JOIN ACTIVITY_TYPE a ON a.ACTIVITY_TYPE_ID = d.ACTIVITY_TYPE_ID LEFT JOIN CITY_TOWN c ON c.CITYTOWN_ID = d.CITYTOWN_ID
  WHERE d.EMPLOYEE_ID = Employee_id AND (EffectiveDate IS NULL OR COALESCE(d.MODIFIED_DATE, d.CREATED_DATE) >= EffectiveDate)
  ORDER BY d.ACTIVITY_DATE DESC, d.ACTIVITY_PERIOD, d.DCR_SLNO;
END //

-- The calls of one day's report; Condition D listed doctors, U unlisted, S stockists, H hospitals, anything else all
CREATE OR REPLACE PROCEDURE ReportViewSPLocalApp(IN Employee_id INT, IN ActivityDate DATETIME, IN `Condition` VARCHAR(4))
BEGIN
  SELECT x.* FROM (
    SELECT d.ACTIVITY_PERIOD AS Period, 'D' AS CallType, c.DOCTOR_SL_NO AS ID, CONCAT_WS(' ', o.FIRST_NAME, o.LAST_NAME) AS Name,
      c.TimeOfVisit, c.Objection, c.Request, c.Remarks, d.DCR_SLNO
    FROM DCR d JOIN DCR_DOCTOR c ON c.DCR_SLNO = d.DCR_SLNO JOIN DOCTOR o ON o.DOCTOR_SL_NO = c.DOCTOR_SL_NO
    WHERE d.EMPLOYEE_ID = Employee_id AND d.ACTIVITY_DATE = DATE(ActivityDate)
    UNION ALL
    SELECT d.ACTIVITY_PERIOD, 'U', u.DCRUNLISTEDDOCTOR_SLNO, u.Doctor_Name, u.TimeOfVisit, NULL, NULL, u.Remarks, d.DCR_SLNO
    FROM DCR d JOIN DCR_UNLISTED_DOCTOR u ON u.DCR_SLNO = d.DCR_SLNO
    WHERE d.EMPLOYEE_ID = Employee_id AND d.ACTIVITY_DATE = DATE(ActivityDate)
    UNION ALL
    SELECT d.ACTIVITY_PERIOD, 'S', s.STOCKIST_ID, k.STOCKIST_NAME, s.TimeOfVisit, NULL, NULL, s.Remarks, d.DCR_SLNO
    FROM DCR d JOIN DCR_STOCKIST s ON s.DCR_SLNO = d.DCR_SLNO JOIN STOCKIST k ON k.STOCKIST_ID = s.STOCKIST_ID
    WHERE d.EMPLOYEE_ID = Employee_id AND d.ACTIVITY_DATE = DATE(ActivityDate)
    UNION ALL
    SELECT d.ACTIVITY_PERIOD, 'H', h.HOSPITALID, n.NH_NAME, h.TimeOfVisit, NULL, NULL, h.DOCTORS, d.DCR_SLNO
    FROM DCR d JOIN DCR_HOSPITAL h ON h.DCR_SLNO = d.DCR_SLNO JOIN NURSING_HOME n ON n.NH_SLNO = h.HOSPITALID
    WHERE d.EMPLOYEE_ID = Employee_id AND d.ACTIVITY_DATE = DATE(ActivityDate)) x
  WHERE COALESCE(`Condition`, '') NOT IN ('D', 'U', 'S', 'H') OR x.CallType = `Condition`
  ORDER BY x.Period, x.CallType, x.Name;
END //

-- Submits the day: moves the staged report of the date and period and its calls into the main DCR tables
CREATE OR REPLACE PROCEDURE MoveTempDCRTOMain(IN EMP_ID INT, IN activitydate VARCHAR(12), IN PERIOD VARCHAR(4))
BEGIN
  DECLARE d DATE DEFAULT MobileDate(activitydate);
  DECLARE v_tid INT;
  DECLARE v_dcr VARCHAR(100);
  DECLARE v_slno INT;
  DECLARE EXIT HANDLER FOR SQLEXCEPTION BEGIN ROLLBACK; RESIGNAL; END;
  SET v_tid = (SELECT MAX(t.TEMP_DCR_ID) FROM TEMP_DCR t WHERE t.Employee_id = EMP_ID AND t.ACTIVITY_DATE = d AND t.Period = PERIOD);
  IF v_tid IS NOT NULL THEN
    SET v_dcr = (SELECT t.Dcr_ID FROM TEMP_DCR t WHERE t.TEMP_DCR_ID = v_tid);
    -- a lock wait fails (and rolls back) well before the client's 30 s timeout would kill the call mid-transaction
    SET SESSION innodb_lock_wait_timeout = 10;
    START TRANSACTION;
    INSERT INTO DCR (SUBSET_NO, EMPLOYEE_ID, ACTIVITY_DATE, ACTIVITY_PERIOD, ACTIVITY_TYPE_ID, TERRITORY_ID, CITYTOWN_ID, DESCRIPTION, STATUS,
      Dcr_ID, team_ID, company_ID, listedCount, unlistedCount, stockistCount, hospitalPOBCount, appversion, SOURCE, CREATED_DATE, CREATED_BY)
    SELECT 1 + COALESCE((SELECT MAX(x.SUBSET_NO) FROM DCR x WHERE x.EMPLOYEE_ID = t.Employee_id AND x.ACTIVITY_DATE = t.ACTIVITY_DATE
        AND x.ACTIVITY_PERIOD = IF(t.Period REGEXP '^[0-9]+$', t.Period, 1)), 0),
      t.Employee_id, t.ACTIVITY_DATE, IF(t.Period REGEXP '^[0-9]+$', t.Period, 1),
      (SELECT MIN(a.ACTIVITY_TYPE_ID) FROM ACTIVITY_TYPE a WHERE CAST(a.ACTIVITY_TYPE_ID AS CHAR) = t.ActivityType
        OR a.ACTIVITY_CODE = t.ActivityType OR a.ACTIVITY_NAME = t.ActivityType),
      e.TERRITORY_ID, t.placeOfWorkId, t.Description, 1, t.Dcr_ID, t.team_ID, t.company_ID, t.listedCount, t.unlistedCount,
      t.stockistCount, t.hospitalPOBCount, t.appversion, 'M', NOW(), t.Employee_id
    FROM TEMP_DCR t LEFT JOIN EMPLOYEE e ON e.EMPLOYEE_ID = t.Employee_id WHERE t.TEMP_DCR_ID = v_tid;
    SET v_slno = LAST_INSERT_ID();

    INSERT INTO DCR_DOCTOR (DCR_SLNO, DOCTOR_SL_NO, CLASSIFICATION, TimeOfVisit, Objection, ObjectionCategory, Request, REQUESTDATE,
      RateThisCall, Remarks, CAMPAIGN_ID, Birthday, Workedwith_RM, Workedwith_ZM, Workedwith_SM, Workedwith_HO, Workedwith_SELF,
      Workedwith_PMT, Workedwith_FSE, Workedwith_TRG, Workedwith_Expert, Workedwith_desigantion, DcrDoctor_ID, CREATED_DATE)
    SELECT v_slno, t.Doctor_Sl_No, o.CLASSIFICATION, t.TimeOfVisit, t.Objection, t.ObjectionCategory, t.Request, MobileDate(t.RequestByDate),
      t.RateThisCall, t.Remarks, t.CAMPAIGN_ID, t.Birthday, t.Workedwith_RM, t.Workedwith_ZM, t.Workedwith_SM, t.Workedwith_HO, t.Workedwith_SELF,
      t.Workedwith_PMT, t.Workedwith_FSE, t.Workedwith_TRG, t.Workedwith_Expert, t.Workedwith_desigantion, t.DcrDoctor_ID, NOW()
    FROM TEMP_DCR_DOCTOR t LEFT JOIN DOCTOR o ON o.DOCTOR_SL_NO = t.Doctor_Sl_No
    WHERE t.Employee_id = EMP_ID AND t.Dcr_ID = v_dcr ORDER BY t.TEMP_DCR_DOCTOR_ID;
    -- brands detailed (n = 1..4), then samples given, then the separate sample lines and campaigns
    INSERT INTO DCR_DOCTOR_PRODUCT (DCRDOCTOR_SLNO, BRANDID, KEY_MESSAGE, PROMOTED)
    SELECT m.DCRDOCTOR_SLNO, ELT(n.n, t.CurrentBrands1_id, t.CurrentBrands2_id, t.CurrentBrands3_id, t.CurrentBrands4_id),
      ELT(n.n, t.CompetitiveBrands1, t.CompetitiveBrands2, t.CompetitiveBrands3, t.CompetitiveBrands4), 1
    FROM TEMP_DCR_DOCTOR t JOIN DCR_DOCTOR m ON m.DCR_SLNO = v_slno AND m.DcrDoctor_ID = t.DcrDoctor_ID
    JOIN (SELECT 1 n UNION SELECT 2 UNION SELECT 3 UNION SELECT 4) n
    WHERE t.Employee_id = EMP_ID AND t.Dcr_ID = v_dcr
      AND NULLIF(ELT(n.n, t.CurrentBrands1_id, t.CurrentBrands2_id, t.CurrentBrands3_id, t.CurrentBrands4_id), '') IS NOT NULL;
    INSERT INTO DCR_DOCTOR_PRODUCT (DCRDOCTOR_SLNO, PRODUCTID, SAMPLE_QTY, Typeid)
    SELECT m.DCRDOCTOR_SLNO, ELT(n.n, t.Samples1_id, t.Samples2_id, t.Samples3_id, t.Samples4_id),
      NULLIF(ELT(n.n, t.Samples1_qty, t.Samples2_qty, t.Samples3_qty, t.Samples4_qty), ''),
      NULLIF(ELT(n.n, t.Samples1_type, t.Samples2_type, t.Samples3_type, t.Samples4_type), '')
    FROM TEMP_DCR_DOCTOR t JOIN DCR_DOCTOR m ON m.DCR_SLNO = v_slno AND m.DcrDoctor_ID = t.DcrDoctor_ID
    JOIN (SELECT 1 n UNION SELECT 2 UNION SELECT 3 UNION SELECT 4) n
    WHERE t.Employee_id = EMP_ID AND t.Dcr_ID = v_dcr
      AND NULLIF(ELT(n.n, t.Samples1_id, t.Samples2_id, t.Samples3_id, t.Samples4_id), '') IS NOT NULL;
    INSERT INTO DCR_DOCTOR_PRODUCT (DCRDOCTOR_SLNO, PRODUCTID, SAMPLE_QTY, Typeid, Batch_Number, RequestQuantity)
    SELECT m.DCRDOCTOR_SLNO, s.PRODUCTCODE_ID, s.QUANTITY, s.Typeid, s.Batch_Number, s.RequestQuantity
    FROM TEMP_DCR_SAMPLEDETAILS s JOIN DCR_DOCTOR m ON m.DCR_SLNO = v_slno AND m.DcrDoctor_ID = s.DCRDOCTOR_SLNO;
    INSERT INTO DCR_DOCTOR_CAMPAIGN (DCRDOCTOR_SLNO, DCR_SLNO, DOCTOR_SL_NO, Event_ID, TYPE)
    SELECT (SELECT MIN(m.DCRDOCTOR_SLNO) FROM DCR_DOCTOR m WHERE m.DCR_SLNO = v_slno AND m.DOCTOR_SL_NO = c.Doctor_Sl_No),
      v_slno, c.Doctor_Sl_No, c.Event_ID, c.TYPE
    FROM TEMP_DCR_CAMPAIGN c WHERE c.Emp_ID = EMP_ID AND c.Dcr_ID = v_dcr AND c.Event_ID IS NOT NULL;

    INSERT INTO DCR_UNLISTED_DOCTOR (DCR_SLNO, Doctor_Name, Speciality_ID, Classification, HOSPITALID, HOSPITALNAME, cityid, Birthday,
      TimeOfVisit, Calltype, Remarks, Workedwith_RM, Workedwith_ZM, Workedwith_SM, Workedwith_HO, Workedwith_SELF, Workedwith_PMT,
      Workedwith_FSE, Workedwith_TRG, Workedwith_Expert, Workedwith_desigantion, DcrUnlistedDoctor_ID, CREATED_DATE)
    SELECT v_slno, t.Doctor_Name, t.Speciality_ID, t.Classification, t.HOSPITALID, t.HOSPITALNAME, t.cityid, t.Birthday,
      t.TimeOfVisit, t.Calltype, t.Remarks, t.Workedwith_RM, t.Workedwith_ZM, t.Workedwith_SM, t.Workedwith_HO, t.Workedwith_SELF, t.Workedwith_PMT,
      t.Workedwith_FSE, t.Workedwith_TRG, t.Workedwith_Expert, t.Workedwith_desigantion, t.DcrUnlistedDoctor_ID, NOW()
    FROM TEMP_DCR_UNLISTED_DOCTOR t WHERE t.Employee_ID = EMP_ID AND t.Dcr_ID = v_dcr ORDER BY t.TEMP_DCR_UNLISTED_DOCTOR_ID;
    INSERT INTO DCR_UNLISTED_DOCTOR_PRODUCT (DCRUNLISTEDDOCTOR_SLNO, BRANDID, KEY_MESSAGE, PRODUCTID, SAMPLE_QTY, Typeid)
    SELECT m.DCRUNLISTEDDOCTOR_SLNO, NULLIF(ELT(n.n, t.CurrentBrands1_id, t.CurrentBrands2_id, t.CurrentBrands3_id, t.CurrentBrands4_id), ''),
      ELT(n.n, t.CompetitiveBrands1, t.CompetitiveBrands2, t.CompetitiveBrands3, t.CompetitiveBrands4),
      NULLIF(ELT(n.n, t.Samples1_id, t.Samples2_id, t.Samples3_id, t.Samples4_id), ''),
      NULLIF(ELT(n.n, t.Samples1_qty, t.Samples2_qty, t.Samples3_qty, t.Samples4_qty), ''),
      NULLIF(ELT(n.n, t.sample1type, t.sample2type, t.sample3type, t.sample4type), '')
    FROM TEMP_DCR_UNLISTED_DOCTOR t JOIN DCR_UNLISTED_DOCTOR m ON m.DCR_SLNO = v_slno AND m.DcrUnlistedDoctor_ID = t.DcrUnlistedDoctor_ID
    JOIN (SELECT 1 n UNION SELECT 2 UNION SELECT 3 UNION SELECT 4) n
    WHERE t.Employee_ID = EMP_ID AND t.Dcr_ID = v_dcr
      AND COALESCE(NULLIF(ELT(n.n, t.CurrentBrands1_id, t.CurrentBrands2_id, t.CurrentBrands3_id, t.CurrentBrands4_id), ''),
        NULLIF(ELT(n.n, t.Samples1_id, t.Samples2_id, t.Samples3_id, t.Samples4_id), '')) IS NOT NULL;

    INSERT INTO DCR_STOCKIST (DCR_SLNO, STOCKIST_ID, TimeOfVisit, Call_type, Duration, Remarks, calltime, Workedwith_RM, Workedwith_ZM,
      Workedwith_SM, Workedwith_HO, Workedwith_SELF, Workedwith_PMT, Workedwith_FSE, Workedwith_TRG, Workedwith_Expert,
      Workedwith_desigantion, DcrStockist_ID, CREATED_DATE)
    SELECT v_slno, t.Stockiest_Sl_No, t.TimeOfVisit, t.Call_type, t.Duration, t.Remarks, t.calltime, t.Workedwith_RM, t.Workedwith_ZM,
      t.Workedwith_SM, t.Workedwith_HO, t.Workedwith_SELF, t.Workedwith_PMT, t.Workedwith_FSE, t.Workedwith_TRG, t.Workedwith_Expert,
      t.Workedwith_desigantion, t.DcrStockist_ID, NOW()
    FROM TEMP_DCR_STOCKIST t WHERE t.Employee_id = EMP_ID AND t.Dcr_ID = v_dcr ORDER BY t.TEMP_DCR_STOCKIST_ID;
    INSERT INTO DCR_STOCKIST_PRODUCT (DCRSTOCKIST_SLNO, PRODUCTID, QTY)
    SELECT m.DCRSTOCKIST_SLNO, s.Sample_id, s.Qty
    FROM TEMP_DCR_STOCKIST_SAMPLE s JOIN DCR_STOCKIST m ON m.DCR_SLNO = v_slno AND m.DcrStockist_ID = s.STOKIST_ID
    WHERE s.Emp_ID = EMP_ID AND s.Dcr_ID = v_dcr;

    INSERT INTO DCR_HOSPITAL (DCR_SLNO, HOSPITALID, DOCTORS, TimeOfVisit, DcrChemist_ID, CREATED_DATE)
    SELECT v_slno, t.HOSPITALID, t.DOCTORS, t.TimeOfVisit, t.DcrChemist_ID, NOW()
    FROM TEMP_DCR_HOSPITAL t WHERE t.Employee_id = EMP_ID AND t.Dcr_ID = v_dcr ORDER BY t.TEMP_DCR_HOSPITAL_ID;
    INSERT INTO DCR_HOSPITAL_PRODUCT (DCRHOSPITAL_SLNO, PRODUCTID, QTY)
    SELECT (SELECT MIN(m.DCRHOSPITAL_SLNO) FROM DCR_HOSPITAL m WHERE m.DCR_SLNO = v_slno AND m.HOSPITALID = s.Hospital_ID), s.Sample_id, s.Qty
    FROM TEMP_DCR_HOSPITAL_SAMPLE s WHERE s.Emp_ID = EMP_ID AND s.Dcr_ID = v_dcr
      AND EXISTS (SELECT 1 FROM DCR_HOSPITAL m WHERE m.DCR_SLNO = v_slno AND m.HOSPITALID = s.Hospital_ID);

    -- market areas of the customers met; people worked with: the manager's list, and the managers whose role a call flags
    INSERT INTO DCR_MARKETAREA (DCR_SLNO, MARKET_ID)
    SELECT v_slno, x.MARKETAREA_ID FROM (
      SELECT o.MARKETAREA_ID FROM DCR_DOCTOR c JOIN DOCTOR o ON o.DOCTOR_SL_NO = c.DOCTOR_SL_NO WHERE c.DCR_SLNO = v_slno
      UNION SELECT n.MARKETAREA_ID FROM DCR_HOSPITAL h JOIN NURSING_HOME n ON n.NH_SLNO = h.HOSPITALID WHERE h.DCR_SLNO = v_slno) x
    WHERE x.MARKETAREA_ID IS NOT NULL;
    INSERT INTO DCR_WORKEDWITH (DCR_SLNO, WORKED_WITH_ID)
    WITH RECURSIVE mgr AS (
      SELECT e.REPORTINGTO AS ID, 1 AS LVL FROM EMPLOYEE e WHERE e.EMPLOYEE_ID = EMP_ID AND e.REPORTINGTO IS NOT NULL
      UNION ALL SELECT e.REPORTINGTO, m.LVL + 1 FROM EMPLOYEE e JOIN mgr m ON e.EMPLOYEE_ID = m.ID WHERE e.REPORTINGTO IS NOT NULL AND m.LVL < 10),
    flags AS (
      SELECT Workedwith_RM RM, Workedwith_ZM ZM, Workedwith_SM SM, Workedwith_HO HO FROM DCR_DOCTOR WHERE DCR_SLNO = v_slno
      UNION ALL SELECT Workedwith_RM, Workedwith_ZM, Workedwith_SM, Workedwith_HO FROM DCR_UNLISTED_DOCTOR WHERE DCR_SLNO = v_slno
      UNION ALL SELECT Workedwith_RM, Workedwith_ZM, Workedwith_SM, Workedwith_HO FROM DCR_STOCKIST WHERE DCR_SLNO = v_slno)
    SELECT v_slno, w.ID FROM (
      SELECT e.EMPLOYEE_ID AS ID FROM TEMP_DCR t JOIN EMPLOYEE e ON FIND_IN_SET(e.EMPLOYEE_ID, REPLACE(t.Employee_IDs, ' ', ''))
      WHERE t.TEMP_DCR_ID = v_tid
      UNION SELECT m.ID FROM mgr m JOIN EMPLOYEE e ON e.EMPLOYEE_ID = m.ID JOIN DESIGNATION g ON g.DesigId = e.DesigId
      WHERE EXISTS (SELECT 1 FROM flags f WHERE (g.DESIG_CODE = 'RM' AND f.RM = 'Y') OR (g.DESIG_CODE = 'ZM' AND f.ZM = 'Y')
        OR (g.DESIG_CODE = 'SM' AND f.SM = 'Y') OR (g.DESIG_CODE = 'HO' AND f.HO = 'Y'))) w;
    INSERT INTO DCR_SUPPORTSTAFF (DCR_SLNO, PMT, TRNG_MGR)
    SELECT v_slno, COALESCE(MAX(f.PMT = 'Y'), 0), COALESCE(MAX(f.TRG = 'Y'), 0) FROM (
      SELECT Workedwith_PMT PMT, Workedwith_TRG TRG FROM DCR_DOCTOR WHERE DCR_SLNO = v_slno
      UNION ALL SELECT Workedwith_PMT, Workedwith_TRG FROM DCR_UNLISTED_DOCTOR WHERE DCR_SLNO = v_slno
      UNION ALL SELECT Workedwith_PMT, Workedwith_TRG FROM DCR_STOCKIST WHERE DCR_SLNO = v_slno) f
    HAVING MAX(f.PMT = 'Y') = 1 OR MAX(f.TRG = 'Y') = 1;
    UPDATE DCR h SET h.NO_OF_DOCTORS = (SELECT COUNT(*) FROM DCR_DOCTOR x WHERE x.DCR_SLNO = v_slno),
      h.NO_OF_STOCKIST = (SELECT COUNT(*) FROM DCR_STOCKIST x WHERE x.DCR_SLNO = v_slno),
      h.NO_OF_NURSINHOME = (SELECT COUNT(*) FROM DCR_HOSPITAL x WHERE x.DCR_SLNO = v_slno)
    WHERE h.DCR_SLNO = v_slno;

    DELETE s FROM TEMP_DCR_SAMPLEDETAILS s JOIN TEMP_DCR_DOCTOR t ON t.DcrDoctor_ID = s.DCRDOCTOR_SLNO
    WHERE t.Employee_id = EMP_ID AND t.Dcr_ID = v_dcr;
    DELETE x FROM TEMP_DCR_CAMPAIGN x WHERE x.Emp_ID = EMP_ID AND x.Dcr_ID = v_dcr;
    DELETE x FROM TEMP_DCR_DOCTOR x WHERE x.Employee_id = EMP_ID AND x.Dcr_ID = v_dcr;
    DELETE x FROM TEMP_DCR_UNLISTED_DOCTOR x WHERE x.Employee_ID = EMP_ID AND x.Dcr_ID = v_dcr;
    DELETE x FROM TEMP_DCR_STOCKIST_SAMPLE x WHERE x.Emp_ID = EMP_ID AND x.Dcr_ID = v_dcr;
    DELETE x FROM TEMP_DCR_STOCKIST x WHERE x.Employee_id = EMP_ID AND x.Dcr_ID = v_dcr;
    DELETE x FROM TEMP_DCR_HOSPITAL_SAMPLE x WHERE x.Emp_ID = EMP_ID AND x.Dcr_ID = v_dcr;
    DELETE x FROM TEMP_DCR_HOSPITAL x WHERE x.Employee_id = EMP_ID AND x.Dcr_ID = v_dcr;
    DELETE x FROM TEMP_DCR x WHERE x.Employee_id = EMP_ID AND x.ACTIVITY_DATE = d AND x.Period = PERIOD;
    COMMIT;
  END IF;
END //

-- Doctors of the submitted day who raised an objection or a request, with the number to text (the manager's, else the employee's)
CREATE OR REPLACE PROCEDURE getdoctorlistforsms(IN employeeId INT, IN activitydate VARCHAR(12), IN activityperiod VARCHAR(4))
BEGIN
  SELECT CONCAT_WS(' ', o.FIRST_NAME, o.LAST_NAME) AS DName, c.DOCTOR_SL_NO, DATE_FORMAT(d.ACTIVITY_DATE, '%d-%m-%Y') AS ACTDATE,
    c.Objection, c.Request, DATE_FORMAT(c.REQUESTDATE, '%d-%m-%Y') AS REQUESTDATE, m.MARKETAREA,
    CONCAT_WS(' ', e.FIRSTNAME, e.LastName) AS ENAME, COALESCE(NULLIF(b.MOBILE, ''), e.MOBILE) AS MOBILE
  FROM DCR d JOIN DCR_DOCTOR c ON c.DCR_SLNO = d.DCR_SLNO JOIN DOCTOR o ON o.DOCTOR_SL_NO = c.DOCTOR_SL_NO
  JOIN EMPLOYEE e ON e.EMPLOYEE_ID = d.EMPLOYEE_ID LEFT JOIN EMPLOYEE b ON b.EMPLOYEE_ID = e.REPORTINGTO
  LEFT JOIN MARKET_AREA m ON m.MARKETAREA_ID = o.MARKETAREA_ID
  WHERE d.DCR_SLNO = (SELECT MAX(x.DCR_SLNO) FROM DCR x WHERE x.EMPLOYEE_ID = employeeId AND x.ACTIVITY_DATE = MobileDate(activitydate)
      AND x.ACTIVITY_PERIOD = IF(activityperiod REGEXP '^[0-9]+$', activityperiod, 1) AND x.SOURCE = 'M')
    AND (NULLIF(TRIM(c.Objection), '') IS NOT NULL OR NULLIF(TRIM(c.Request), '') IS NOT NULL)
  ORDER BY c.DCRDOCTOR_SLNO;
END //

-- The app has refreshed its local database
CREATE OR REPLACE PROCEDURE ldbupdatestatusLocalApp(IN EmployeeID INT)
BEGIN
  UPDATE EMPLOYEE e SET e.LDB_UPDATE = 0 WHERE e.EMPLOYEE_ID = EmployeeID;
END //

-- Messages addressed to the employee (or to everyone of the company), current ones, with a read flag
CREATE OR REPLACE PROCEDURE SPGetAllMessages1(IN EMPLOYEE_ID INT)
BEGIN
  SELECT c.CommunicationID, c.SUBJECT, c.MESSAGE, DATE_FORMAT(c.CREATED_DATE, '%Y-%m-%d %H:%i') AS MessageDate,
    IF(r.CommunicationID IS NULL, 0, 1) AS IsRead
  FROM EMPLOYEE e JOIN COMMUNICATION c ON (c.EMPLOYEE_ID = e.EMPLOYEE_ID OR (c.EMPLOYEE_ID IS NULL AND (c.Company_id IS NULL OR c.Company_id = e.Company_id)))
  LEFT JOIN COMMUNICATION_READ r ON r.Employee_id = e.EMPLOYEE_ID AND r.CommunicationID = c.CommunicationID
  WHERE e.EMPLOYEE_ID = EMPLOYEE_ID AND (c.FROM_DATE IS NULL OR c.FROM_DATE <= NOW()) AND (c.TO_DATE IS NULL OR c.TO_DATE >= CURDATE())
  ORDER BY c.CREATED_DATE DESC, c.CommunicationID DESC;
END //

-- The employee has read message CommunicationID (once; only a message addressed to them)
CREATE OR REPLACE PROCEDURE spinsertmessage(IN Employee_id INT, IN CommunicationID INT)
BEGIN
  INSERT IGNORE INTO COMMUNICATION_READ (Employee_id, CommunicationID, READ_DATE)
  SELECT e.EMPLOYEE_ID, c.CommunicationID, NOW()
  FROM EMPLOYEE e JOIN COMMUNICATION c ON (c.EMPLOYEE_ID = e.EMPLOYEE_ID OR (c.EMPLOYEE_ID IS NULL AND (c.Company_id IS NULL OR c.Company_id = e.Company_id)))
  WHERE e.EMPLOYEE_ID = Employee_id AND c.CommunicationID = CommunicationID;
END //

-- Communication-pad items for the employee posted since the app's last run (all current ones when NULL)
CREATE OR REPLACE PROCEDURE proc_communicationpad_home_localapp(IN employeeid INT, IN lastexecuteddate DATETIME)
BEGIN
  SELECT c.CommunicationID, c.SUBJECT, c.MESSAGE, DATE_FORMAT(c.CREATED_DATE, '%Y-%m-%d %H:%i') AS CREATED_DATE,
    DATE_FORMAT(c.TO_DATE, '%Y-%m-%d') AS TO_DATE
  FROM EMPLOYEE e JOIN COMMUNICATION c ON (c.EMPLOYEE_ID = e.EMPLOYEE_ID OR (c.EMPLOYEE_ID IS NULL AND (c.Company_id IS NULL OR c.Company_id = e.Company_id)))
  WHERE e.EMPLOYEE_ID = employeeid AND (c.TO_DATE IS NULL OR c.TO_DATE >= CURDATE())
    AND (lastexecuteddate IS NULL OR c.CREATED_DATE >= lastexecuteddate)
  ORDER BY c.CREATED_DATE DESC, c.CommunicationID DESC;
END //

-- The employees under the given one in the reporting hierarchy (changed since EffectiveDate, all active when NULL)
CREATE OR REPLACE PROCEDURE DIServices.GetEmployeeList(IN EmployeeId INT, IN EffectiveDate DATETIME)
BEGIN
  WITH RECURSIVE team AS (
    SELECT e.EMPLOYEE_ID, 1 AS LVL FROM NH_CRM.EMPLOYEE e WHERE e.REPORTINGTO = EmployeeId
    UNION ALL SELECT e.EMPLOYEE_ID, t.LVL + 1 FROM NH_CRM.EMPLOYEE e JOIN team t ON e.REPORTINGTO = t.EMPLOYEE_ID WHERE t.LVL < 10)
  SELECT e.EMPLOYEE_ID, CONCAT_WS(' ', e.FIRSTNAME, e.LastName) AS ENAME, g.Designation, g.DESIG_CODE, e.REPORTINGTO,
    e.TERRITORY_ID, r.territory_name, e.MOBILE, t.LVL, e.ACTIVE
  FROM team t JOIN NH_CRM.EMPLOYEE e ON e.EMPLOYEE_ID = t.EMPLOYEE_ID LEFT JOIN NH_CRM.DESIGNATION g ON g.DesigId = e.DesigId
  LEFT JOIN NH_CRM.TERRITORY r ON r.TERRITORY_ID = e.TERRITORY_ID
  WHERE IF(EffectiveDate IS NULL, e.ACTIVE = 1, COALESCE(e.MODIFIED_DATE, e.CREATED_DATE) >= EffectiveDate)
  ORDER BY t.LVL, ENAME;
END //

-- Parameters a manager rates a daily report on (changed since EffectiveDate, all active when NULL)
CREATE OR REPLACE PROCEDURE sp_RatingParameter(IN EffectiveDate DATETIME)
BEGIN
  SELECT p.PARAMETER_ID, p.PARAMETER_NAME, p.ACTIVE FROM RATING_PARAMETER p
  WHERE IF(EffectiveDate IS NULL, p.ACTIVE = 1, p.MODIFIED_DATE >= EffectiveDate) ORDER BY p.PARAMETER_ID;
END //

-- A manager's rating of one parameter of a daily report (a second rating of the same parameter replaces the first)
CREATE OR REPLACE PROCEDURE SP_DCRMRRATING(IN Employee_ID INT, IN DAILYREPORT_SLNO INT, IN PARAMETER_ID INT, IN RATING_ID INT,
  IN REMARKS VARCHAR(250), IN CREATEDDATE DATETIME)
BEGIN
  IF EXISTS (SELECT 1 FROM DCR_MR_RATING r WHERE r.Employee_ID = Employee_ID AND r.DAILYREPORT_SLNO = DAILYREPORT_SLNO AND r.PARAMETER_ID = PARAMETER_ID) THEN
    UPDATE DCR_MR_RATING r SET r.RATING_ID = RATING_ID, r.REMARKS = REMARKS, r.CREATEDDATE = COALESCE(CREATEDDATE, NOW())
    WHERE r.Employee_ID = Employee_ID AND r.DAILYREPORT_SLNO = DAILYREPORT_SLNO AND r.PARAMETER_ID = PARAMETER_ID;
  ELSE
    INSERT INTO DCR_MR_RATING (Employee_ID, DAILYREPORT_SLNO, PARAMETER_ID, RATING_ID, REMARKS, CREATEDDATE)
    SELECT Employee_ID, d.DCR_SLNO, p.PARAMETER_ID, m.RATING_ID, REMARKS, COALESCE(CREATEDDATE, NOW())
    FROM DCR d JOIN RATING_PARAMETER p ON p.PARAMETER_ID = PARAMETER_ID JOIN RATING_MASTER m ON m.RATING_ID = RATING_ID
    WHERE d.DCR_SLNO = DAILYREPORT_SLNO AND d.EMPLOYEE_ID <> Employee_ID;
  END IF;
END //

-- Header of a stockist's monthly stock-and-sales statement: one per stockist and month, kept up to date
CREATE OR REPLACE PROCEDURE SP_STOCK_SALES_MASTER(IN SSS_ID INT, IN STOCKIST_ID INT, IN CREATED_DATE DATETIME, IN `YEAR` INT, IN `MONTH` INT,
  IN SUBMITTED_STATUS TINYINT, IN SYNCH_STATUS TINYINT, IN SUBMITTED_DATE DATETIME, IN SSS_CUTOFDATE INT)
BEGIN
  IF EXISTS (SELECT 1 FROM SECONDARY_SALES s WHERE s.Stockist_ID = STOCKIST_ID AND s.Year = `YEAR` AND s.Month = `MONTH`) THEN
    UPDATE SECONDARY_SALES s SET s.SUBMITTED_STATUS = COALESCE(SUBMITTED_STATUS, 0), s.SYNCH_STATUS = COALESCE(SYNCH_STATUS, 0),
      s.SUBMITTED_DATE = SUBMITTED_DATE, s.SSS_CUTOFDATE = SSS_CUTOFDATE
    WHERE s.Stockist_ID = STOCKIST_ID AND s.Year = `YEAR` AND s.Month = `MONTH`;
  ELSE
    INSERT INTO SECONDARY_SALES (SS_ID, Employee_ID, Stockist_ID, Month, Year, Created_Date, SUBMITTED_STATUS, SUBMITTED_DATE, SYNCH_STATUS, SSS_CUTOFDATE)
    SELECT IF(EXISTS (SELECT 1 FROM SECONDARY_SALES x WHERE x.SS_ID = SSS_ID), NULL, SSS_ID),
      COALESCE((SELECT MIN(e.EMPLOYEE_ID) FROM EMPLOYEE e WHERE e.TERRITORY_ID = k.TERRITORY_ID AND e.ACTIVE = 1), 0),
      k.STOCKIST_ID, `MONTH`, `YEAR`, COALESCE(CREATED_DATE, NOW()), COALESCE(SUBMITTED_STATUS, 0), SUBMITTED_DATE, COALESCE(SYNCH_STATUS, 0), SSS_CUTOFDATE
    FROM STOCKIST k WHERE k.STOCKIST_ID = STOCKIST_ID AND `MONTH` BETWEEN 1 AND 12;
  END IF;
END //

-- Materials (SKUs) of the employee's company (changed since EffectiveDate, all active when NULL)
CREATE OR REPLACE PROCEDURE Sales.sp_material_master(IN EmployeeID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT k.SKU_ID, k.SKU_NAME, k.SKU_CODE, k.BRANDID, b.BRAND_NAME, k.PACK_SIZE, k.Typeid, k.IS_SAMPLE, k.PRICE, k.ACTIVE
  FROM NH_CRM.EMPLOYEE e JOIN NH_CRM.SKU k ON (k.Company_id IS NULL OR k.Company_id = e.Company_id)
  LEFT JOIN NH_CRM.BRAND b ON b.BRANDID = k.BRANDID
  WHERE e.EMPLOYEE_ID = EmployeeID AND IF(EffectiveDate IS NULL, k.ACTIVE = 1, k.MODIFIED_DATE >= EffectiveDate)
  ORDER BY k.SKU_NAME;
END //
DELIMITER ;
