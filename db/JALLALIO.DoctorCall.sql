-- Procedures called by src/SELNENEX/JALLALIO.DoctorCall.cs (and sp_Mom_Get_update_Project_plan for JALLALIO.DailyReport.cs too)
-- Mobile DCR rows are staged in TEMP_DCR_* per employee and app id; MoveTempDCRTOMain moves them to the DCR tables.
DELIMITER //

-- App text to INT: NULL unless a whole number.
CREATE OR REPLACE FUNCTION MobileInt(s VARCHAR(500)) RETURNS INT DETERMINISTIC NO SQL
  RETURN IF(TRIM(s) REGEXP '^-?[0-9]{1,9}$', CAST(TRIM(s) AS SIGNED), NULL) //

-- App text to DATE: yyyy-mm-dd or mm/dd/yyyy (a time after it is ignored); NULL otherwise.
CREATE OR REPLACE FUNCTION MobileDate(s VARCHAR(500)) RETURNS DATE DETERMINISTIC NO SQL
BEGIN
  DECLARE d VARCHAR(500) DEFAULT SUBSTRING_INDEX(SUBSTRING_INDEX(TRIM(s), ' ', 1), 'T', 1);
  DECLARE CONTINUE HANDLER FOR SQLWARNING, SQLEXCEPTION RETURN NULL;
  RETURN CASE WHEN d REGEXP '^[0-9]{4}-[0-9]{1,2}-[0-9]{1,2}$' THEN STR_TO_DATE(d, '%Y-%m-%d')
    WHEN d REGEXP '^[0-9]{1,2}/[0-9]{1,2}/[0-9]{4}$' THEN STR_TO_DATE(d, '%m/%d/%Y') END;
END //

-- Samples planned on the employee's call-plan entries, those changed since Date_Modified (all when NULL).
CREATE OR REPLACE PROCEDURE Callplansampleslocal(IN Employee_id INT, IN Date_Modified DATETIME)
BEGIN
  SELECT s.CALLPLAN_SAMPLE_ID, s.CALLPLAN_ID, c.DOCTOR_SL_NO AS Doctor_Sl_No, DATE_FORMAT(c.PLAN_DATE, '%Y-%m-%d') AS PLAN_DATE,
    s.BRANDID, b.BRAND_NAME, s.SKU_ID, k.SKU_NAME, k.Typeid, s.QTY,
    DATE_FORMAT(COALESCE(s.Date_Modified, c.Date_Modified), '%Y-%m-%d %H:%i:%s') AS Date_Modified
  FROM CALL_PLAN_SAMPLE s JOIN CALL_PLAN c ON c.CALLPLAN_ID = s.CALLPLAN_ID
  LEFT JOIN BRAND b ON b.BRANDID = s.BRANDID LEFT JOIN SKU k ON k.SKU_ID = s.SKU_ID
  WHERE c.Employee_id = Employee_id AND (Date_Modified IS NULL OR COALESCE(s.Date_Modified, c.Date_Modified) >= Date_Modified)
  ORDER BY c.YEAR, c.MONTH, c.PLAN_DATE, s.CALLPLAN_ID, s.CALLPLAN_SAMPLE_ID;
END //

-- Sales against target month by month: the employee's own targets and his HQ's, sales of the target's territory (or his HQ),
-- by SKU or by brand; targets updated since Last_Updated_Date (all when NULL).
CREATE OR REPLACE PROCEDURE SPSalesLocalApp(IN Employee_id INT, IN Last_Updated_Date DATETIME)
BEGIN
  SELECT x.*, ROUND(100 * x.SALES_VALUE / NULLIF(x.TARGET_VALUE, 0), 2) AS ACHIEVED_PERCENT
  FROM (SELECT t.YEAR, t.MONTH, t.BRANDID, b.BRAND_NAME, t.SKU_ID, k.SKU_NAME, t.TARGET_QTY, t.TARGET_VALUE,
      (SELECT COALESCE(SUM(p.QTY), 0) FROM PRIMARY_SALES p LEFT JOIN SKU ps ON ps.SKU_ID = p.SKU_ID
        WHERE p.TERRITORY_ID = COALESCE(t.TERRITORY_ID, e.TERRITORY_ID) AND p.YEAR = t.YEAR AND p.MONTH = t.MONTH
          AND (p.SKU_ID = t.SKU_ID OR (t.SKU_ID IS NULL AND (t.BRANDID IS NULL OR ps.BRANDID = t.BRANDID)))) AS SALES_QTY,
      (SELECT COALESCE(SUM(p.VALUE), 0) FROM PRIMARY_SALES p LEFT JOIN SKU ps ON ps.SKU_ID = p.SKU_ID
        WHERE p.TERRITORY_ID = COALESCE(t.TERRITORY_ID, e.TERRITORY_ID) AND p.YEAR = t.YEAR AND p.MONTH = t.MONTH
          AND (p.SKU_ID = t.SKU_ID OR (t.SKU_ID IS NULL AND (t.BRANDID IS NULL OR ps.BRANDID = t.BRANDID)))) AS SALES_VALUE,
      DATE_FORMAT(t.Last_Updated_Date, '%Y-%m-%d %H:%i:%s') AS Last_Updated_Date
    FROM SALES_TARGET t JOIN EMPLOYEE e ON e.EMPLOYEE_ID = Employee_id
    LEFT JOIN BRAND b ON b.BRANDID = t.BRANDID LEFT JOIN SKU k ON k.SKU_ID = t.SKU_ID
    WHERE (t.EMPLOYEE_ID = e.EMPLOYEE_ID OR (t.EMPLOYEE_ID IS NULL AND t.TERRITORY_ID = e.TERRITORY_ID))
      AND (Last_Updated_Date IS NULL OR t.Last_Updated_Date >= Last_Updated_Date)) x
  ORDER BY x.YEAR DESC, x.MONTH DESC, x.BRAND_NAME, x.SKU_NAME;
END //

-- A sample given on a hospital call (the same sample again sets its quantity); a line without a sample is skipped.
CREATE OR REPLACE PROCEDURE InserHospitalSamplelocal(IN Dcr_ID INT, IN Hospital_ID INT, IN Sample_id INT, IN Qty INT,
  IN Activity_Date DATETIME, IN Emp_ID INT)
BEGIN
  IF Dcr_ID IS NOT NULL AND Hospital_ID IS NOT NULL AND Sample_id IS NOT NULL AND Emp_ID IS NOT NULL THEN
    DELETE s FROM TEMP_DCR_HOSPITAL_SAMPLE s
    WHERE s.Emp_ID = Emp_ID AND s.Dcr_ID = CAST(Dcr_ID AS CHAR) AND s.Hospital_ID = Hospital_ID AND s.Sample_id = Sample_id;
    INSERT INTO TEMP_DCR_HOSPITAL_SAMPLE (Dcr_ID, Hospital_ID, Sample_id, Qty, Activity_Date, Emp_ID)
    VALUES (Dcr_ID, Hospital_ID, Sample_id, Qty, Activity_Date, Emp_ID);
  END IF;
END //

-- A POB/sample line of a stockist call (STOKIST_ID = the app's DcrStockist_ID); same rules as the hospital lines.
CREATE OR REPLACE PROCEDURE InserstockistSamplelocal(IN Dcr_ID INT, IN STOKIST_ID INT, IN Sample_id INT, IN Qty INT,
  IN Activity_Date DATETIME, IN Emp_ID INT)
BEGIN
  IF Dcr_ID IS NOT NULL AND STOKIST_ID IS NOT NULL AND Sample_id IS NOT NULL AND Emp_ID IS NOT NULL THEN
    DELETE s FROM TEMP_DCR_STOCKIST_SAMPLE s
    WHERE s.Emp_ID = Emp_ID AND s.Dcr_ID = CAST(Dcr_ID AS CHAR) AND s.STOKIST_ID = CAST(STOKIST_ID AS CHAR) AND s.Sample_id = Sample_id;
    INSERT INTO TEMP_DCR_STOCKIST_SAMPLE (Dcr_ID, STOKIST_ID, Sample_id, Qty, Activity_Date, Emp_ID)
    VALUES (Dcr_ID, STOKIST_ID, Sample_id, Qty, Activity_Date, Emp_ID);
  END IF;
END //

-- A campaign/event covered in a doctor call, once per call; an empty item is skipped.
CREATE OR REPLACE PROCEDURE InserDCRCampaignlocal(IN Dcr_ID VARCHAR(100), IN Doctor_Sl_No DECIMAL(18,2), IN Event_ID INT,
  IN Activity_Date DATETIME, IN Emp_ID INT, IN TYPE VARCHAR(20))
BEGIN
  IF IFNULL(Dcr_ID, '') <> '' AND Doctor_Sl_No IS NOT NULL AND Event_ID IS NOT NULL AND Emp_ID IS NOT NULL
    AND NOT EXISTS (SELECT 1 FROM TEMP_DCR_CAMPAIGN c WHERE c.Emp_ID = Emp_ID AND c.Dcr_ID = Dcr_ID
      AND c.Doctor_Sl_No = Doctor_Sl_No AND c.Event_ID = Event_ID AND c.TYPE <=> TYPE) THEN
    INSERT INTO TEMP_DCR_CAMPAIGN (Dcr_ID, Doctor_Sl_No, Event_ID, Activity_Date, Emp_ID, TYPE)
    VALUES (Dcr_ID, Doctor_Sl_No, Event_ID, Activity_Date, Emp_ID, TYPE);
  END IF;
END //

-- Sets the employee's balance of one sample for an accounting month (its batch-less row); refused for an unknown employee or text that is no number.
CREATE OR REPLACE PROCEDURE sp_update_balance(IN Employee_id VARCHAR(100), IN accountYear VARCHAR(100), IN accountMonth VARCHAR(100),
  IN balance VARCHAR(100), IN sample VARCHAR(100))
BEGIN
  DECLARE v_emp INT DEFAULT MobileInt(Employee_id);
  DECLARE v_year INT DEFAULT MobileInt(accountYear);
  DECLARE v_month INT DEFAULT MobileInt(accountMonth);
  DECLARE v_bal INT DEFAULT MobileInt(balance);
  DECLARE v_sku INT DEFAULT MobileInt(sample);
  IF v_year IS NOT NULL AND v_month BETWEEN 1 AND 12 AND v_bal IS NOT NULL AND v_sku IS NOT NULL
    AND EXISTS (SELECT 1 FROM EMPLOYEE e WHERE e.EMPLOYEE_ID = v_emp) THEN
    IF EXISTS (SELECT 1 FROM EMPLOYEE_SAMPLE_BALANCE b WHERE b.EMPLOYEE_ID = v_emp AND b.YEAR = v_year AND b.MONTH = v_month
        AND b.PRODUCTID = v_sku AND b.Batch_Number = '') THEN
      UPDATE EMPLOYEE_SAMPLE_BALANCE b SET b.BALANCE = v_bal, b.MODIFIED_DATE = NOW()
      WHERE b.EMPLOYEE_ID = v_emp AND b.YEAR = v_year AND b.MONTH = v_month AND b.PRODUCTID = v_sku AND b.Batch_Number = '';
    ELSE
      INSERT INTO EMPLOYEE_SAMPLE_BALANCE (EMPLOYEE_ID, YEAR, MONTH, PRODUCTID, Batch_Number, BALANCE, MODIFIED_DATE)
      VALUES (v_emp, v_year, v_month, v_sku, '', v_bal, NOW());
    END IF;
  END IF;
END //

-- One doctor call, staged per employee, app DCR id and app call id (a resend replaces it); refused without the ids or a valid DCRDate.
CREATE OR REPLACE PROCEDURE DOCTORSPlocalApp(IN Employee_id VARCHAR(100), IN MR_ID VARCHAR(100), IN team_ID VARCHAR(100),
  IN company_ID VARCHAR(100), IN DcrDoctor_ID VARCHAR(100), IN Dcr_ID VARCHAR(100), IN Doctor_Sl_No VARCHAR(100), IN Time VARCHAR(50),
  IN Workedwith_RM VARCHAR(200), IN Workedwith_ZM VARCHAR(200), IN Workedwith_SM VARCHAR(200), IN Workedwith_HO VARCHAR(200),
  IN Workedwith_SELF VARCHAR(200), IN Workedwith_PMT VARCHAR(200), IN Workedwith_FSE VARCHAR(200), IN Workedwith_TRG VARCHAR(200),
  IN Workedwith_Expert VARCHAR(200), IN Workedwith_desigantion VARCHAR(500), IN DCRDate VARCHAR(200), IN Period VARCHAR(50),
  IN ActivityType VARCHAR(50), IN CreationDateTime VARCHAR(200), IN Objection VARCHAR(500), IN ObjectionCategory VARCHAR(50),
  IN Request VARCHAR(500), IN RequestByDate VARCHAR(200), IN RateThisCall VARCHAR(100), IN Remarks VARCHAR(500),
  IN CurrentBrands1_id VARCHAR(500), IN CurrentBrands2_id VARCHAR(500), IN CurrentBrands3_id VARCHAR(500), IN CurrentBrands4_id VARCHAR(500),
  IN CompetitiveBrands1 VARCHAR(500), IN CompetitiveBrands2 VARCHAR(500), IN CompetitiveBrands3 VARCHAR(500), IN CompetitiveBrands4 VARCHAR(500),
  IN Samples1_id VARCHAR(500), IN Samples1_qty VARCHAR(500), IN Samples1_type VARCHAR(500),
  IN Samples2_id VARCHAR(500), IN Samples2_qty VARCHAR(500), IN Samples2_type VARCHAR(500),
  IN Samples3_id VARCHAR(500), IN Samples3_qty VARCHAR(500), IN Samples3_type VARCHAR(500),
  IN Samples4_id VARCHAR(500), IN Samples4_qty VARCHAR(500), IN Samples4_type VARCHAR(500),
  IN CAMPAIGN_ID VARCHAR(500), IN Birthday INT, IN TimeOfVisit VARCHAR(500))
BEGIN
  DECLARE v_emp INT DEFAULT MobileInt(Employee_id);
  DECLARE v_doc INT DEFAULT MobileInt(Doctor_Sl_No);
  DECLARE v_date DATE DEFAULT MobileDate(DCRDate);
  IF v_emp IS NOT NULL AND v_doc IS NOT NULL AND v_date IS NOT NULL AND IFNULL(DcrDoctor_ID, '') <> '' AND IFNULL(Dcr_ID, '') <> '' THEN
    IF EXISTS (SELECT 1 FROM TEMP_DCR_DOCTOR t WHERE t.Employee_id = v_emp AND t.Dcr_ID = Dcr_ID AND t.DcrDoctor_ID = DcrDoctor_ID) THEN
      UPDATE TEMP_DCR_DOCTOR t SET t.MR_ID = MR_ID, t.team_ID = MobileInt(team_ID), t.company_ID = MobileInt(company_ID),
        t.Doctor_Sl_No = v_doc, t.Time = Time, t.TimeOfVisit = TimeOfVisit, t.Workedwith_RM = Workedwith_RM,
        t.Workedwith_ZM = Workedwith_ZM, t.Workedwith_SM = Workedwith_SM, t.Workedwith_HO = Workedwith_HO,
        t.Workedwith_SELF = Workedwith_SELF, t.Workedwith_PMT = Workedwith_PMT, t.Workedwith_FSE = Workedwith_FSE,
        t.Workedwith_TRG = Workedwith_TRG, t.Workedwith_Expert = Workedwith_Expert, t.Workedwith_desigantion = Workedwith_desigantion,
        t.DCRDate = DCRDate, t.ACTIVITY_DATE = v_date, t.Period = Period, t.ActivityType = ActivityType,
        t.CreationDateTime = CreationDateTime, t.Objection = Objection, t.ObjectionCategory = ObjectionCategory, t.Request = Request,
        t.RequestByDate = RequestByDate, t.RateThisCall = RateThisCall, t.Remarks = Remarks,
        t.CurrentBrands1_id = CurrentBrands1_id, t.CurrentBrands2_id = CurrentBrands2_id, t.CurrentBrands3_id = CurrentBrands3_id,
        t.CurrentBrands4_id = CurrentBrands4_id, t.CompetitiveBrands1 = CompetitiveBrands1, t.CompetitiveBrands2 = CompetitiveBrands2,
        t.CompetitiveBrands3 = CompetitiveBrands3, t.CompetitiveBrands4 = CompetitiveBrands4,
        t.Samples1_id = Samples1_id, t.Samples1_qty = Samples1_qty, t.Samples1_type = Samples1_type,
        t.Samples2_id = Samples2_id, t.Samples2_qty = Samples2_qty, t.Samples2_type = Samples2_type,
        t.Samples3_id = Samples3_id, t.Samples3_qty = Samples3_qty, t.Samples3_type = Samples3_type,
        t.Samples4_id = Samples4_id, t.Samples4_qty = Samples4_qty, t.Samples4_type = Samples4_type,
        t.CAMPAIGN_ID = CAMPAIGN_ID, t.Birthday = Birthday, t.CREATED_DATE = NOW()
      WHERE t.Employee_id = v_emp AND t.Dcr_ID = Dcr_ID AND t.DcrDoctor_ID = DcrDoctor_ID;
    ELSE
      INSERT INTO TEMP_DCR_DOCTOR (DcrDoctor_ID, Dcr_ID, Employee_id, MR_ID, team_ID, company_ID, Doctor_Sl_No, Time, TimeOfVisit,
        Workedwith_RM, Workedwith_ZM, Workedwith_SM, Workedwith_HO, Workedwith_SELF, Workedwith_PMT, Workedwith_FSE, Workedwith_TRG,
        Workedwith_Expert, Workedwith_desigantion, DCRDate, ACTIVITY_DATE, Period, ActivityType, CreationDateTime, Objection,
        ObjectionCategory, Request, RequestByDate, RateThisCall, Remarks, CurrentBrands1_id, CurrentBrands2_id, CurrentBrands3_id,
        CurrentBrands4_id, CompetitiveBrands1, CompetitiveBrands2, CompetitiveBrands3, CompetitiveBrands4,
        Samples1_id, Samples1_qty, Samples1_type, Samples2_id, Samples2_qty, Samples2_type, Samples3_id, Samples3_qty, Samples3_type,
        Samples4_id, Samples4_qty, Samples4_type, CAMPAIGN_ID, Birthday, CREATED_DATE)
      VALUES (DcrDoctor_ID, Dcr_ID, v_emp, MR_ID, MobileInt(team_ID), MobileInt(company_ID), v_doc, Time, TimeOfVisit,
        Workedwith_RM, Workedwith_ZM, Workedwith_SM, Workedwith_HO, Workedwith_SELF, Workedwith_PMT, Workedwith_FSE, Workedwith_TRG,
        Workedwith_Expert, Workedwith_desigantion, DCRDate, v_date, Period, ActivityType, CreationDateTime, Objection,
        ObjectionCategory, Request, RequestByDate, RateThisCall, Remarks, CurrentBrands1_id, CurrentBrands2_id, CurrentBrands3_id,
        CurrentBrands4_id, CompetitiveBrands1, CompetitiveBrands2, CompetitiveBrands3, CompetitiveBrands4,
        Samples1_id, Samples1_qty, Samples1_type, Samples2_id, Samples2_qty, Samples2_type, Samples3_id, Samples3_qty, Samples3_type,
        Samples4_id, Samples4_qty, Samples4_type, CAMPAIGN_ID, Birthday, NOW());
    END IF;
  END IF;
END //

-- The manager's active reportees down the tree, with the last day each reported (submitted or staged).
CREATE OR REPLACE PROCEDURE DashBoardEmployeelist(IN Employee_ID INT)
BEGIN
  WITH RECURSIVE down AS (SELECT e.EMPLOYEE_ID AS id, 1 AS lvl FROM EMPLOYEE e WHERE e.REPORTINGTO = Employee_ID
      UNION ALL SELECT e.EMPLOYEE_ID, down.lvl + 1 FROM EMPLOYEE e JOIN down ON e.REPORTINGTO = down.id WHERE down.lvl < 20)
  SELECT e.EMPLOYEE_ID, e.EmpCode, CONCAT_WS(' ', e.FIRSTNAME, e.LastName) AS EmployeeName, g.Designation, e.REPORTINGTO,
    t.territory_name AS Territory, e.MOBILE,
    DATE_FORMAT(NULLIF(GREATEST(COALESCE((SELECT MAX(d.ACTIVITY_DATE) FROM DCR d WHERE d.EMPLOYEE_ID = e.EMPLOYEE_ID), '1000-01-01'),
      COALESCE((SELECT MAX(x.ACTIVITY_DATE) FROM TEMP_DCR x WHERE x.Employee_id = e.EMPLOYEE_ID), '1000-01-01')), '1000-01-01'), '%Y-%m-%d') AS LastReportedDate
  FROM EMPLOYEE e LEFT JOIN DESIGNATION g ON g.DesigId = e.DesigId LEFT JOIN TERRITORY t ON t.TERRITORY_ID = e.TERRITORY_ID
  WHERE e.ACTIVE = 1 AND e.EMPLOYEE_ID IN (SELECT id FROM down)
  ORDER BY g.LEVEL_NO DESC, EmployeeName;
END //

-- MoM project tasks: flag 'update' sets the status, remarks and status date of task slno (the assignee's or the author's) and
-- gives that task back; any other flag lists the employee's tasks (assigned to him or from his meetings).
CREATE OR REPLACE PROCEDURE sp_Mom_Get_update_Project_plan(IN employee_id VARCHAR(100), IN flag VARCHAR(100), IN slno VARCHAR(100),
  IN status VARCHAR(100), IN date VARCHAR(100), IN otherRemarks VARCHAR(100))
BEGIN
  DECLARE v_emp INT DEFAULT MobileInt(employee_id);
  DECLARE v_slno INT DEFAULT IF(LOWER(TRIM(flag)) = 'update', MobileInt(slno), NULL);
  IF v_slno IS NOT NULL THEN
    UPDATE MOM_PROJECT_TASK t SET t.CurrentStatus = status, t.otherRemarks = otherRemarks,
      t.status_date = COALESCE(MobileDate(date), NOW())
    WHERE t.slno = v_slno AND (t.employeeid = v_emp OR t.Employee_id = v_emp);
  END IF;
  SELECT t.slno, t.employeeid, CONCAT_WS(' ', a.FIRSTNAME, a.LastName) AS AssigneeName, t.PTPPLAN, t.ACTPlan, t.Deadline,
    t.ResPerson, t.CurrentStatus, t.otherRemarks, DATE_FORMAT(t.status_date, '%Y-%m-%d') AS status_date, t.DCR_SLNO,
    t.Employee_id, DATE_FORMAT(t.ActivityDate, '%Y-%m-%d') AS ActivityDate
  FROM MOM_PROJECT_TASK t LEFT JOIN EMPLOYEE a ON a.EMPLOYEE_ID = t.employeeid
  WHERE (t.employeeid = v_emp OR t.Employee_id = v_emp) AND (v_slno IS NULL OR t.slno = v_slno)
    AND (v_slno IS NOT NULL OR LOWER(TRIM(flag)) <> 'update' OR flag IS NULL)
  ORDER BY t.ActivityDate DESC, t.slno;
END //

DELIMITER ;
