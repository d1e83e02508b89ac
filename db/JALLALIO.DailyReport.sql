-- Procedures called by src/SELNENEX/JALLALIO.DailyReport.cs (MobileInt / MobileDate are in JALLALIO.DoctorCall.sql)
DELIMITER //

-- The other activity of an admin day: one OTHER line of its report, whose header comes with the report's first line
-- (trigger ADMIN_REPORT_LINE_HEADER of JALLALIO.SyncAndHelpers.sql); refused without a known employee or a valid date.
CREATE OR REPLACE PROCEDURE sp_Admin_Report_localapp_OtherActivity(IN DCR_SLNO VARCHAR(100), IN Employee_id VARCHAR(100),
  IN ActivityDate VARCHAR(100), IN Admin_Work VARCHAR(100), IN Admin_WorkWith VARCHAR(100), IN otherActivity VARCHAR(100), IN place VARCHAR(100))
BEGIN
  DECLARE v_emp INT DEFAULT MobileInt(Employee_id);
  DECLARE v_date DATE DEFAULT MobileDate(ActivityDate);
  DECLARE v_id INT DEFAULT (SELECT MAX(h.ADMIN_REPORT_ID) FROM ADMIN_REPORT h
    WHERE h.Employee_id = v_emp AND h.DCR_SLNO = DCR_SLNO AND h.ActivityDate = v_date);
  IF v_date IS NOT NULL AND EXISTS (SELECT 1 FROM EMPLOYEE e WHERE e.EMPLOYEE_ID = v_emp) THEN
    SET @ar_dcr = DCR_SLNO, @ar_date = v_date, @ar_place = place, @ar_work = Admin_Work, @ar_with = Admin_WorkWith;
    INSERT INTO ADMIN_REPORT_LINE (ADMIN_REPORT_ID, LINE_TYPE, otherActivity) VALUES (COALESCE(v_id, -v_emp), 'OTHER', otherActivity);
    SET @ar_dcr = NULL, @ar_date = NULL, @ar_place = NULL, @ar_work = NULL, @ar_with = NULL;
  END IF;
END //

-- Minutes of a meeting held on an admin day; refused without an employee or a valid date.
CREATE OR REPLACE PROCEDURE sp_Minutes_oF_Meeting_OtherActivity(IN DCR_SLNO VARCHAR(100), IN Employee_id VARCHAR(100),
  IN ActivityDate VARCHAR(100), IN MIS_Data VARCHAR(100), IN Other_Activity VARCHAR(100), IN place VARCHAR(100),
  IN Org_Attendee VARCHAR(100), IN No_oF_Attendee VARCHAR(100), IN Objective_Meeting VARCHAR(100), IN MIS_Data_desc VARCHAR(100),
  IN Points_Meeting VARCHAR(100))
BEGIN
  DECLARE v_emp INT DEFAULT MobileInt(Employee_id);
  DECLARE v_date DATE DEFAULT MobileDate(ActivityDate);
  IF v_date IS NOT NULL AND EXISTS (SELECT 1 FROM EMPLOYEE e WHERE e.EMPLOYEE_ID = v_emp) THEN
    INSERT INTO MINUTES_OF_MEETING (DCR_SLNO, Employee_id, ActivityDate, place, Org_Attendee, No_oF_Attendee, Objective_Meeting,
      Points_Meeting, MIS_Data, MIS_Data_desc, Other_Activity, CREATED_DATE)
    VALUES (DCR_SLNO, v_emp, v_date, place, Org_Attendee, No_oF_Attendee, Objective_Meeting, Points_Meeting, MIS_Data,
      MIS_Data_desc, Other_Activity, NOW());
  END IF;
END //

-- One project task from the minutes (employeeid = the assignee; Employee_id = the author); skipped without an author.
CREATE OR REPLACE PROCEDURE sp_Minutes_oF_Meeting_ProjectTask(IN employeeid VARCHAR(100), IN PTPPLAN VARCHAR(100), IN ACTPlan VARCHAR(100),
  IN Deadline VARCHAR(100), IN ResPerson VARCHAR(100), IN CurrentStatus VARCHAR(100), IN otherRemarks VARCHAR(100),
  IN DCR_SLNO VARCHAR(100), IN Employee_id VARCHAR(100), IN ActivityDate VARCHAR(100))
BEGIN
  DECLARE v_emp INT DEFAULT MobileInt(Employee_id);
  IF v_emp IS NOT NULL THEN
    INSERT INTO MOM_PROJECT_TASK (employeeid, PTPPLAN, ACTPlan, Deadline, ResPerson, CurrentStatus, otherRemarks, DCR_SLNO,
      Employee_id, ActivityDate, CREATED_DATE)
    VALUES (MobileInt(employeeid), PTPPLAN, ACTPlan, Deadline, ResPerson, CurrentStatus, otherRemarks, DCR_SLNO, v_emp,
      MobileDate(ActivityDate), NOW());
  END IF;
END //

-- The day's report header, staged once per employee, day and period (a resend replaces it); refused for an unknown
-- employee, no DCR id or no valid date. Employee_IDs: the manager's joint-work employees.
CREATE OR REPLACE PROCEDURE MobileDailyReportSave(IN Employee_id VARCHAR(100), IN Employee_IDs VARCHAR(500), IN team_ID VARCHAR(100),
  IN company_ID VARCHAR(100), IN DCRID VARCHAR(100), IN DCRDate VARCHAR(200), IN Period VARCHAR(50), IN ActivityType VARCHAR(50),
  IN Description VARCHAR(500), IN CreatedDate VARCHAR(200), IN listedCount INT, IN unlistedCount INT, IN stockistCount INT,
  IN hospitalPOBCount INT, IN placeOfWorkId INT, IN appversion VARCHAR(50))
BEGIN
  DECLARE v_emp INT DEFAULT MobileInt(Employee_id);
  DECLARE v_date DATE DEFAULT MobileDate(DCRDate);
  IF v_date IS NOT NULL AND IFNULL(DCRID, '') <> '' AND EXISTS (SELECT 1 FROM EMPLOYEE e WHERE e.EMPLOYEE_ID = v_emp) THEN
    IF EXISTS (SELECT 1 FROM TEMP_DCR t WHERE t.Employee_id = v_emp AND t.ACTIVITY_DATE = v_date AND t.Period <=> Period) THEN
      UPDATE TEMP_DCR t SET t.Dcr_ID = DCRID, t.Employee_IDs = Employee_IDs, t.team_ID = MobileInt(team_ID),
        t.company_ID = MobileInt(company_ID), t.DCRDate = DCRDate, t.ActivityType = ActivityType, t.Description = Description,
        t.CreatedDate = CreatedDate, t.listedCount = listedCount, t.unlistedCount = unlistedCount, t.stockistCount = stockistCount,
        t.hospitalPOBCount = hospitalPOBCount, t.placeOfWorkId = placeOfWorkId, t.appversion = appversion, t.CREATED_DATE = NOW()
      WHERE t.Employee_id = v_emp AND t.ACTIVITY_DATE = v_date AND t.Period <=> Period;
    ELSE
      INSERT INTO TEMP_DCR (Dcr_ID, Employee_id, Employee_IDs, team_ID, company_ID, DCRDate, ACTIVITY_DATE, Period, ActivityType,
        Description, CreatedDate, listedCount, unlistedCount, stockistCount, hospitalPOBCount, placeOfWorkId, appversion, CREATED_DATE)
      VALUES (DCRID, v_emp, Employee_IDs, MobileInt(team_ID), MobileInt(company_ID), DCRDate, v_date, Period, ActivityType,
        Description, CreatedDate, listedCount, unlistedCount, stockistCount, hospitalPOBCount, placeOfWorkId, appversion, NOW());
    END IF;
  END IF;
END //

-- A representative's day report header (AddDailyReport's parameters).
CREATE OR REPLACE PROCEDURE DAILYRPORTSPLOCALAPP(IN Employee_id VARCHAR(100), IN team_ID VARCHAR(100), IN company_ID VARCHAR(100),
  IN DCRID VARCHAR(100), IN DCRDate VARCHAR(200), IN Period VARCHAR(50), IN ActivityType VARCHAR(50), IN Description VARCHAR(500),
  IN CreatedDate VARCHAR(200), IN listedCount INT, IN unlistedCount INT, IN stockistCount INT, IN hospitalPOBCount INT,
  IN placeOfWorkId INT, IN appversion VARCHAR(50))
BEGIN
  CALL MobileDailyReportSave(Employee_id, NULL, team_ID, company_ID, DCRID, DCRDate, Period, ActivityType, Description, CreatedDate,
    listedCount, unlistedCount, stockistCount, hospitalPOBCount, placeOfWorkId, appversion);
END //

-- A manager's day report header with the employees he worked with.
CREATE OR REPLACE PROCEDURE DAILYRPORTSPLOCALAPPMGR(IN Employee_id VARCHAR(100), IN Employee_IDs VARCHAR(500), IN team_ID VARCHAR(100),
  IN company_ID VARCHAR(100), IN DCRID VARCHAR(100), IN DCRDate VARCHAR(200), IN Period VARCHAR(50), IN ActivityType VARCHAR(50),
  IN Description VARCHAR(500), IN CreatedDate VARCHAR(200), IN listedCount INT, IN unlistedCount INT, IN stockistCount INT,
  IN hospitalPOBCount INT, IN placeOfWorkId INT, IN appversion VARCHAR(50))
BEGIN
  CALL MobileDailyReportSave(Employee_id, Employee_IDs, team_ID, company_ID, DCRID, DCRDate, Period, ActivityType, Description,
    CreatedDate, listedCount, unlistedCount, stockistCount, hospitalPOBCount, placeOfWorkId, appversion);
END //

-- A sample line (batch, requested quantity) of a doctor call, keyed by the app's call id; the same product and batch again
-- replaces it; refused without a call id, a product and a quantity.
CREATE OR REPLACE PROCEDURE sampledetails_sp(IN DCRDOCTOR_SLNO VARCHAR(500), IN PRODUCTCODE_ID VARCHAR(500), IN QUANTITY VARCHAR(500),
  IN Batch_Number VARCHAR(500), IN RequestQuantity VARCHAR(500), IN Typeid VARCHAR(500))
BEGIN
  DECLARE v_prod INT DEFAULT MobileInt(PRODUCTCODE_ID);
  DECLARE v_qty INT DEFAULT MobileInt(QUANTITY);
  DECLARE v_batch VARCHAR(50) DEFAULT NULLIF(TRIM(Batch_Number), '');
  IF IFNULL(TRIM(DCRDOCTOR_SLNO), '') <> '' AND v_prod IS NOT NULL AND v_qty IS NOT NULL THEN
    IF EXISTS (SELECT 1 FROM TEMP_DCR_SAMPLEDETAILS s WHERE s.DCRDOCTOR_SLNO = DCRDOCTOR_SLNO AND s.PRODUCTCODE_ID = v_prod
        AND s.Batch_Number <=> v_batch) THEN
      UPDATE TEMP_DCR_SAMPLEDETAILS s SET s.QUANTITY = v_qty, s.RequestQuantity = MobileInt(RequestQuantity),
        s.Typeid = MobileInt(Typeid), s.CREATED_DATE = NOW()
      WHERE s.DCRDOCTOR_SLNO = DCRDOCTOR_SLNO AND s.PRODUCTCODE_ID = v_prod AND s.Batch_Number <=> v_batch;
    ELSE
      INSERT INTO TEMP_DCR_SAMPLEDETAILS (DCRDOCTOR_SLNO, PRODUCTCODE_ID, QUANTITY, Batch_Number, RequestQuantity, Typeid, CREATED_DATE)
      VALUES (DCRDOCTOR_SLNO, v_prod, v_qty, v_batch, MobileInt(RequestQuantity), MobileInt(Typeid), NOW());
    END IF;
  END IF;
END //

-- Active call types of the employee's company and the common ones.
CREATE OR REPLACE PROCEDURE SP_DCR_calltype(IN Employee_id INT)
BEGIN
  SELECT c.CALLTYPE_ID, c.CALLTYPE_NAME
  FROM CALL_TYPE c JOIN EMPLOYEE e ON e.EMPLOYEE_ID = Employee_id
  WHERE c.ACTIVE = 1 AND (c.Company_id IS NULL OR c.Company_id = e.Company_id)
  ORDER BY c.CALLTYPE_NAME;
END //

-- One stockist call, staged per employee, app DCR id and app call id (a resend replaces it); refused without the ids or a valid DCRDate.
CREATE OR REPLACE PROCEDURE STOCKISTSPlocalApp(IN Employee_id VARCHAR(100), IN MR_ID VARCHAR(50), IN team_ID VARCHAR(100),
  IN company_ID VARCHAR(100), IN DcrStockist_ID VARCHAR(100), IN Dcr_ID VARCHAR(200), IN Stockiest_Sl_No VARCHAR(50), IN Time VARCHAR(50),
  IN Workedwith_RM VARCHAR(200), IN Workedwith_ZM VARCHAR(200), IN Workedwith_SM VARCHAR(200), IN Workedwith_HO VARCHAR(200),
  IN Workedwith_SELF VARCHAR(200), IN Workedwith_PMT VARCHAR(200), IN Workedwith_FSE VARCHAR(200), IN Workedwith_TRG VARCHAR(200),
  IN Workedwith_Expert VARCHAR(200), IN Dob VARCHAR(200), IN DCRDate VARCHAR(200), IN Period VARCHAR(50), IN ActivityType VARCHAR(50),
  IN CreationDateTime VARCHAR(200), IN Workedwith_desigantion VARCHAR(500), IN TimeOfVisit VARCHAR(50), IN Call_type VARCHAR(100),
  IN Duration VARCHAR(100), IN Remarks VARCHAR(100), IN calltime VARCHAR(100))
BEGIN
  DECLARE v_emp INT DEFAULT MobileInt(Employee_id);
  DECLARE v_stk INT DEFAULT MobileInt(Stockiest_Sl_No);
  DECLARE v_date DATE DEFAULT MobileDate(DCRDate);
  IF v_emp IS NOT NULL AND v_stk IS NOT NULL AND v_date IS NOT NULL AND IFNULL(DcrStockist_ID, '') <> '' AND IFNULL(Dcr_ID, '') <> '' THEN
    IF EXISTS (SELECT 1 FROM TEMP_DCR_STOCKIST t WHERE t.Employee_id = v_emp AND t.Dcr_ID = Dcr_ID AND t.DcrStockist_ID = DcrStockist_ID) THEN
      UPDATE TEMP_DCR_STOCKIST t SET t.MR_ID = MR_ID, t.team_ID = MobileInt(team_ID), t.company_ID = MobileInt(company_ID),
        t.Stockiest_Sl_No = v_stk, t.Time = Time, t.Workedwith_RM = Workedwith_RM, t.Workedwith_ZM = Workedwith_ZM,
        t.Workedwith_SM = Workedwith_SM, t.Workedwith_HO = Workedwith_HO, t.Workedwith_SELF = Workedwith_SELF,
        t.Workedwith_PMT = Workedwith_PMT, t.Workedwith_FSE = Workedwith_FSE, t.Workedwith_TRG = Workedwith_TRG,
        t.Workedwith_Expert = Workedwith_Expert, t.Workedwith_desigantion = Workedwith_desigantion, t.Dob = Dob, t.DCRDate = DCRDate,
        t.ACTIVITY_DATE = v_date, t.Period = Period, t.ActivityType = ActivityType, t.CreationDateTime = CreationDateTime,
        t.TimeOfVisit = TimeOfVisit, t.Call_type = Call_type, t.Duration = Duration, t.Remarks = Remarks, t.calltime = calltime,
        t.CREATED_DATE = NOW()
      WHERE t.Employee_id = v_emp AND t.Dcr_ID = Dcr_ID AND t.DcrStockist_ID = DcrStockist_ID;
    ELSE
      INSERT INTO TEMP_DCR_STOCKIST (DcrStockist_ID, Dcr_ID, Employee_id, MR_ID, team_ID, company_ID, Stockiest_Sl_No, Time,
        Workedwith_RM, Workedwith_ZM, Workedwith_SM, Workedwith_HO, Workedwith_SELF, Workedwith_PMT, Workedwith_FSE, Workedwith_TRG,
        Workedwith_Expert, Workedwith_desigantion, Dob, DCRDate, ACTIVITY_DATE, Period, ActivityType, CreationDateTime, TimeOfVisit,
        Call_type, Duration, Remarks, calltime, CREATED_DATE)
      VALUES (DcrStockist_ID, Dcr_ID, v_emp, MR_ID, MobileInt(team_ID), MobileInt(company_ID), v_stk, Time,
        Workedwith_RM, Workedwith_ZM, Workedwith_SM, Workedwith_HO, Workedwith_SELF, Workedwith_PMT, Workedwith_FSE, Workedwith_TRG,
        Workedwith_Expert, Workedwith_desigantion, Dob, DCRDate, v_date, Period, ActivityType, CreationDateTime, TimeOfVisit,
        Call_type, Duration, Remarks, calltime, NOW());
    END IF;
  END IF;
END //

-- One hospital ("chemist") call with the doctors met, staged like the other calls.
CREATE OR REPLACE PROCEDURE HospitalSPlocalApp(IN Employee_id VARCHAR(100), IN MR_ID VARCHAR(50), IN team_ID VARCHAR(200),
  IN company_ID VARCHAR(100), IN DcrChemist_ID VARCHAR(100), IN Dcr_ID VARCHAR(200), IN HOSPITALID VARCHAR(100), IN DCRDate VARCHAR(200),
  IN Period VARCHAR(50), IN ActivityType VARCHAR(50), IN CreationDateTime VARCHAR(200), IN DOCTORS VARCHAR(500), IN TimeOfVisit VARCHAR(50))
BEGIN
  DECLARE v_emp INT DEFAULT MobileInt(Employee_id);
  DECLARE v_hosp INT DEFAULT MobileInt(HOSPITALID);
  DECLARE v_date DATE DEFAULT MobileDate(DCRDate);
  IF v_emp IS NOT NULL AND v_hosp IS NOT NULL AND v_date IS NOT NULL AND IFNULL(DcrChemist_ID, '') <> '' AND IFNULL(Dcr_ID, '') <> '' THEN
    IF EXISTS (SELECT 1 FROM TEMP_DCR_HOSPITAL t WHERE t.Employee_id = v_emp AND t.Dcr_ID = Dcr_ID AND t.DcrChemist_ID = DcrChemist_ID) THEN
      UPDATE TEMP_DCR_HOSPITAL t SET t.MR_ID = MR_ID, t.team_ID = MobileInt(team_ID), t.company_ID = MobileInt(company_ID),
        t.HOSPITALID = v_hosp, t.DCRDate = DCRDate, t.ACTIVITY_DATE = v_date, t.Period = Period, t.ActivityType = ActivityType,
        t.CreationDateTime = CreationDateTime, t.DOCTORS = DOCTORS, t.TimeOfVisit = TimeOfVisit, t.CREATED_DATE = NOW()
      WHERE t.Employee_id = v_emp AND t.Dcr_ID = Dcr_ID AND t.DcrChemist_ID = DcrChemist_ID;
    ELSE
      INSERT INTO TEMP_DCR_HOSPITAL (DcrChemist_ID, Dcr_ID, Employee_id, MR_ID, team_ID, company_ID, HOSPITALID, DCRDate, ACTIVITY_DATE,
        Period, ActivityType, CreationDateTime, DOCTORS, TimeOfVisit, CREATED_DATE)
      VALUES (DcrChemist_ID, Dcr_ID, v_emp, MR_ID, MobileInt(team_ID), MobileInt(company_ID), v_hosp, DCRDate, v_date,
        Period, ActivityType, CreationDateTime, DOCTORS, TimeOfVisit, NOW());
    END IF;
  END IF;
END //

DELIMITER ;
