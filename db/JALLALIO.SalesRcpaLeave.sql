-- Procedures called by src/SELNENEX/JALLALIO.SalesRcpaLeave.cs
DELIMITER //

-- Secondary sales: stage the statement header (app's SS_ID) for stockist, month and year
CREATE OR REPLACE PROCEDURE Sales.secondarysalesmlocalapp(IN EMployee_ID INT, IN SS_ID INT, IN Stockist_ID INT, IN Month SMALLINT, IN Year INT, IN Created_Date DATETIME)
BEGIN
  IF EXISTS (SELECT 1 FROM NH_CRM.TEMP_SECONDARY_SALES t WHERE t.Employee_ID = EMployee_ID AND t.SS_ID = SS_ID) THEN
    UPDATE NH_CRM.TEMP_SECONDARY_SALES t SET t.Stockist_ID = Stockist_ID, t.Month = Month, t.Year = Year, t.Created_Date = Created_Date
     WHERE t.Employee_ID = EMployee_ID AND t.SS_ID = SS_ID;
  ELSE
    INSERT INTO NH_CRM.TEMP_SECONDARY_SALES (SS_ID, Employee_ID, Stockist_ID, Month, Year, Created_Date)
    VALUES (SS_ID, EMployee_ID, Stockist_ID, Month, Year, Created_Date);
  END IF;
END //

-- Secondary sales: stage one SKU line of the statement
CREATE OR REPLACE PROCEDURE Sales.secondarysales_productwisemlocalapp(IN EMployee_ID INT, IN SS_ID INT, IN SKU_ID INT, IN Opening_Stock INT, IN Receipt INT, IN Purchase_Return INT, IN Secondary_Sales INT, IN Sales_Return INT, IN Closing_Stock INT)
BEGIN
  IF EXISTS (SELECT 1 FROM NH_CRM.TEMP_SECONDARY_SALES_PRODUCT p WHERE p.Employee_ID = EMployee_ID AND p.SS_ID = SS_ID AND p.SKU_ID = SKU_ID) THEN
    UPDATE NH_CRM.TEMP_SECONDARY_SALES_PRODUCT p SET p.Opening_Stock = Opening_Stock, p.Receipt = Receipt, p.Purchase_Return = Purchase_Return,
      p.Secondary_Sales = Secondary_Sales, p.Sales_Return = Sales_Return, p.Closing_Stock = Closing_Stock
     WHERE p.Employee_ID = EMployee_ID AND p.SS_ID = SS_ID AND p.SKU_ID = SKU_ID;
  ELSE
    INSERT INTO NH_CRM.TEMP_SECONDARY_SALES_PRODUCT (SS_ID, Employee_ID, SKU_ID, Opening_Stock, Receipt, Purchase_Return, Secondary_Sales, Sales_Return, Closing_Stock)
    VALUES (SS_ID, EMployee_ID, SKU_ID, Opening_Stock, Receipt, Purchase_Return, Secondary_Sales, Sales_Return, Closing_Stock);
  END IF;
END //

CREATE OR REPLACE PROCEDURE Sales.getSSparameter(IN Employee_ID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT p.SS_PARAMETER_ID, p.FIELD_NAME, p.SHOW_FIELD, p.SSS_CUTOFDATE
    FROM NH_CRM.SS_PARAMETER p JOIN NH_CRM.EMPLOYEE e ON e.Company_id = p.Company_id
   WHERE e.EMPLOYEE_ID = Employee_ID ORDER BY p.SS_PARAMETER_ID;
END //

-- Final submit: the staged statement replaces the stockist's month in the main tables, then leaves staging
CREATE OR REPLACE PROCEDURE Sales.SecondarySalesTempUpdation(IN EMployee_ID INT, IN SS_ID INT, IN Stockist_ID INT, IN Month SMALLINT, IN Year INT)
BEGIN
  DECLARE v_id INT;
  IF EXISTS (SELECT 1 FROM NH_CRM.TEMP_SECONDARY_SALES t WHERE t.Employee_ID = EMployee_ID AND t.SS_ID = SS_ID
              AND t.Stockist_ID = Stockist_ID AND t.Month = Month AND t.Year = Year) THEN
    SELECT MAX(s.SS_ID) INTO v_id FROM NH_CRM.SECONDARY_SALES s
     WHERE s.Employee_ID = EMployee_ID AND s.Stockist_ID = Stockist_ID AND s.Month = Month AND s.Year = Year;
    IF v_id IS NULL THEN
      INSERT INTO NH_CRM.SECONDARY_SALES (Employee_ID, Stockist_ID, Month, Year, Created_Date, SUBMITTED_STATUS, SUBMITTED_DATE)
      SELECT t.Employee_ID, t.Stockist_ID, t.Month, t.Year, t.Created_Date, 1, NOW() FROM NH_CRM.TEMP_SECONDARY_SALES t
       WHERE t.Employee_ID = EMployee_ID AND t.SS_ID = SS_ID LIMIT 1;
      SET v_id = LAST_INSERT_ID();
    ELSE
      UPDATE NH_CRM.SECONDARY_SALES s SET s.SUBMITTED_STATUS = 1, s.SUBMITTED_DATE = NOW() WHERE s.SS_ID = v_id;
      DELETE p FROM NH_CRM.SECONDARY_SALES_PRODUCT p WHERE p.SS_ID = v_id;
    END IF;
    INSERT INTO NH_CRM.SECONDARY_SALES_PRODUCT (SS_ID, Employee_ID, SKU_ID, Opening_Stock, Receipt, Purchase_Return, Secondary_Sales, Sales_Return, Closing_Stock)
    SELECT v_id, p.Employee_ID, p.SKU_ID, p.Opening_Stock, p.Receipt, p.Purchase_Return, p.Secondary_Sales, p.Sales_Return, p.Closing_Stock
      FROM NH_CRM.TEMP_SECONDARY_SALES_PRODUCT p WHERE p.Employee_ID = EMployee_ID AND p.SS_ID = SS_ID;
    DELETE p FROM NH_CRM.TEMP_SECONDARY_SALES_PRODUCT p WHERE p.Employee_ID = EMployee_ID AND p.SS_ID = SS_ID;
    DELETE t FROM NH_CRM.TEMP_SECONDARY_SALES t WHERE t.Employee_ID = EMployee_ID AND t.SS_ID = SS_ID;
  END IF;
END //

CREATE OR REPLACE PROCEDURE Sales.getStockiestSecondarysalesformonth(IN Employee_ID INT, IN Stockist_ID INT, IN Month SMALLINT, IN Year INT)
BEGIN
  SELECT s.SS_ID, s.Stockist_ID, s.Month, s.Year, p.SKU_ID, k.SKU_NAME, p.Opening_Stock, p.Receipt, p.Purchase_Return,
         p.Secondary_Sales, p.Sales_Return, p.Closing_Stock
    FROM NH_CRM.SECONDARY_SALES s JOIN NH_CRM.SECONDARY_SALES_PRODUCT p ON p.SS_ID = s.SS_ID LEFT JOIN NH_CRM.SKU k ON k.SKU_ID = p.SKU_ID
   WHERE s.Employee_ID = Employee_ID AND s.Stockist_ID = Stockist_ID AND s.Month = Month AND s.Year = Year AND s.SUBMITTED_STATUS = 1
   ORDER BY k.SKU_NAME, p.SKU_ID;
END //

-- Month totals of a financial year (April-March): Y_Type 1 = the current one, 2 = the one before, ...
CREATE OR REPLACE PROCEDURE Sales.getStockiestSecondarysalesForYear(IN Employee_ID INT, IN Stockist_ID INT, IN Y_Type INT)
BEGIN
  DECLARE v_from INT DEFAULT (YEAR(CURDATE()) - (MONTH(CURDATE()) < 4) - (Y_Type - 1)) * 100 + 4;
  SELECT s.Year, s.Month, SUM(p.Opening_Stock) AS Opening_Stock, SUM(p.Receipt) AS Receipt, SUM(p.Purchase_Return) AS Purchase_Return,
         SUM(p.Secondary_Sales) AS Secondary_Sales, SUM(p.Sales_Return) AS Sales_Return, SUM(p.Closing_Stock) AS Closing_Stock
    FROM NH_CRM.SECONDARY_SALES s JOIN NH_CRM.SECONDARY_SALES_PRODUCT p ON p.SS_ID = s.SS_ID
   WHERE s.Employee_ID = Employee_ID AND s.Stockist_ID = Stockist_ID AND s.SUBMITTED_STATUS = 1
     AND s.Year * 100 + s.Month BETWEEN v_from AND v_from + 99
   GROUP BY s.Year, s.Month ORDER BY s.Year, s.Month;
END //

-- Primary sales of the employee's HQs (own territory and mapped territories) for a month, per SKU
CREATE OR REPLACE PROCEDURE Sales.GetHQprimarysalessummary(IN Employee_ID INT, IN Month INT, IN Year INT)
BEGIN
  SELECT ps.TERRITORY_ID, t.territory_name, ps.SKU_ID, k.SKU_NAME, SUM(ps.QTY) AS QTY, SUM(ps.VALUE) AS VALUE
    FROM NH_CRM.PRIMARY_SALES ps LEFT JOIN NH_CRM.TERRITORY t ON t.TERRITORY_ID = ps.TERRITORY_ID LEFT JOIN NH_CRM.SKU k ON k.SKU_ID = ps.SKU_ID
   WHERE ps.MONTH = Month AND ps.YEAR = Year
     AND ps.TERRITORY_ID IN (SELECT e.TERRITORY_ID FROM NH_CRM.EMPLOYEE e WHERE e.EMPLOYEE_ID = Employee_ID
                             UNION SELECT et.TERRITORY_ID FROM NH_CRM.EMPLOYEE_TERRITORY et WHERE et.EMPLOYEE_ID = Employee_ID AND et.ACTIVE = 1)
   GROUP BY ps.TERRITORY_ID, t.territory_name, ps.SKU_ID, k.SKU_NAME ORDER BY t.territory_name, k.SKU_NAME;
END //

-- RCPA masters
CREATE OR REPLACE PROCEDURE Rcpa.getchemistdoctormap(IN Employee_ID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT cd.CHEMIST_ID AS ChemistID, cd.DOCTOR_SL_NO AS DoctorID
    FROM NH_CRM.CHEMIST_DOCTOR cd JOIN NH_CRM.CHEMIST c ON c.CHEMIST_ID = cd.CHEMIST_ID
   WHERE c.ACTIVE = 1
     AND c.TERRITORY_ID IN (SELECT e.TERRITORY_ID FROM NH_CRM.EMPLOYEE e WHERE e.EMPLOYEE_ID = Employee_ID
                            UNION SELECT et.TERRITORY_ID FROM NH_CRM.EMPLOYEE_TERRITORY et WHERE et.EMPLOYEE_ID = Employee_ID AND et.ACTIVE = 1)
   ORDER BY cd.CHEMIST_ID, cd.DOCTOR_SL_NO;
END //

CREATE OR REPLACE PROCEDURE Rcpa.getCompitatorbrandmapping(IN Employee_ID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT o.BRANDID AS CBrandID, o.BRAND_NAME, b.BRANDID AS CompetID, b.BRAND_NAME AS COMPET_BRAND_NAME, b.Molecule, b.COMPETITOR_COMPANY
    FROM NH_CRM.BRAND b JOIN NH_CRM.BRAND o ON o.BRANDID = b.OWN_BRANDID JOIN NH_CRM.EMPLOYEE e ON e.EMPLOYEE_ID = Employee_ID
   WHERE b.IS_COMPETITOR = 1 AND b.ACTIVE = 1 AND o.Company_id = e.Company_id
     AND (EffectiveDate IS NULL OR b.MODIFIED_DATE >= EffectiveDate)
   ORDER BY o.BRAND_NAME, b.BRAND_NAME;
END //

CREATE OR REPLACE PROCEDURE Rcpa.getMrktInteligenceMobile(IN Employee_ID INT, IN EffectiveDate DATETIME)
BEGIN
  SELECT m.MRKTINTELIGENCEID, m.MRKTINTELIGENCE FROM NH_CRM.MARKET_INTELLIGENCE m
   WHERE m.ACTIVE = 1 AND (EffectiveDate IS NULL OR m.MODIFIED_DATE >= EffectiveDate) ORDER BY m.MRKTINTELIGENCEID;
END //

-- RCPA entry: stage one doctor x brand line (a resent line replaces itself)
CREATE OR REPLACE PROCEDURE Rcpa.tempentry(IN RCPA_ID INT, IN ChemistID INT, IN Activity_Date DATETIME, IN Remarks VARCHAR(500), IN DoctorID INT,
  IN TotalRX VARCHAR(50), IN CBrandID INT, IN Molecule VARCHAR(200), IN MRX INT, IN CompetID1 INT, IN CompetEX1 INT, IN CompetID2 INT,
  IN CompetEX2 INT, IN CompetID3 INT, IN CompetEX3 INT, IN PTH1 INT, IN PTH2 INT, IN PTH3 INT, IN Employee_ID INT)
BEGIN
  DELETE t FROM NH_CRM.TEMP_RCPA t WHERE t.Employee_ID = Employee_ID AND t.RCPA_ID = RCPA_ID AND t.ChemistID = ChemistID
     AND t.DoctorID <=> DoctorID AND t.CBrandID = CBrandID;
  INSERT INTO NH_CRM.TEMP_RCPA (RCPA_ID, Employee_ID, ChemistID, Activity_Date, Remarks, DoctorID, TotalRX, CBrandID, Molecule, MRX,
    CompetID1, CompetEX1, PTH1, CompetID2, CompetEX2, PTH2, CompetID3, CompetEX3, PTH3)
  VALUES (RCPA_ID, Employee_ID, ChemistID, Activity_Date, Remarks, DoctorID, TotalRX, CBrandID, Molecule, MRX,
    CompetID1, CompetEX1, PTH1, CompetID2, CompetEX2, PTH2, CompetID3, CompetEX3, PTH3);
END //

CREATE OR REPLACE PROCEDURE Rcpa.Insertotempmrktinteligence(IN RCPAID INT, IN MRKTINTELIGENCEID INT, IN Remark VARCHAR(500), IN Employee_ID INT)
BEGIN
  DELETE m FROM NH_CRM.RCPA_MRKT_INTELLIGENCE m WHERE m.Employee_ID = Employee_ID AND m.RCPAID = RCPAID
     AND m.MRKTINTELIGENCEID = MRKTINTELIGENCEID AND m.IS_TEMP = 1;
  INSERT INTO NH_CRM.RCPA_MRKT_INTELLIGENCE (RCPAID, MRKTINTELIGENCEID, Remark, Employee_ID, IS_TEMP, CREATED_DATE)
  VALUES (RCPAID, MRKTINTELIGENCEID, Remark, Employee_ID, 1, NOW());
END //

-- Commit a staged RCPA (chemist, app's RCPA id, date) and its market-intelligence remarks to the main tables
CREATE OR REPLACE PROCEDURE Rcpa.MovefromtemptoMain(IN Chemist_ID INT, IN ID INT, IN ActivityDate DATETIME, IN Employee_ID INT)
BEGIN
  INSERT INTO NH_CRM.RCPA (RCPA_ID, Employee_ID, ChemistID, Activity_Date, Remarks, DoctorID, TotalRX, CBrandID, Molecule, MRX,
    CompetID1, CompetEX1, PTH1, CompetID2, CompetEX2, PTH2, CompetID3, CompetEX3, PTH3, CREATED_DATE)
  SELECT t.RCPA_ID, t.Employee_ID, t.ChemistID, t.Activity_Date, t.Remarks, t.DoctorID, t.TotalRX, t.CBrandID, t.Molecule, t.MRX,
    t.CompetID1, t.CompetEX1, t.PTH1, t.CompetID2, t.CompetEX2, t.PTH2, t.CompetID3, t.CompetEX3, t.PTH3, NOW()
    FROM NH_CRM.TEMP_RCPA t WHERE t.RCPA_ID = ID AND t.ChemistID = Chemist_ID AND DATE(t.Activity_Date) = DATE(ActivityDate)
     AND (Employee_ID IS NULL OR t.Employee_ID = Employee_ID);
  IF ROW_COUNT() > 0 THEN
    UPDATE NH_CRM.RCPA_MRKT_INTELLIGENCE m SET m.IS_TEMP = 0 WHERE m.RCPAID = ID AND m.IS_TEMP = 1
       AND m.Employee_ID IN (SELECT t.Employee_ID FROM NH_CRM.TEMP_RCPA t WHERE t.RCPA_ID = ID AND t.ChemistID = Chemist_ID
                             AND DATE(t.Activity_Date) = DATE(ActivityDate) AND (Employee_ID IS NULL OR t.Employee_ID = Employee_ID));
    DELETE t FROM NH_CRM.TEMP_RCPA t WHERE t.RCPA_ID = ID AND t.ChemistID = Chemist_ID AND DATE(t.Activity_Date) = DATE(ActivityDate)
       AND (Employee_ID IS NULL OR t.Employee_ID = Employee_ID);
  END IF;
END //

-- Leave balance of a year (year, else the year of Leave_from), by the rule of LEAVE_AVAILABLE
CREATE OR REPLACE PROCEDURE getleavebalance(IN emp_id INT, IN year INT, IN leave_type INT, IN Leave_from DATETIME)
BEGIN
  DECLARE v_year INT DEFAULT COALESCE(year, YEAR(Leave_from), YEAR(CURDATE()));
  SELECT b.LEAVE_TYPE, b.YEAR, b.OPENING, b.CREDITED, b.AVAILED, b.BALANCE
    FROM NH_CRM.LEAVE_AVAILABLE b
   WHERE b.EMPLOYEE_ID = emp_id AND (leave_type IS NULL OR b.LEAVE_TYPE = leave_type) AND b.YEAR = v_year
   ORDER BY b.LEAVE_TYPE;
END //

-- Leave applications (not rejected) that overlap the requested range, to the half day (FH/AM first half, SH/PM second half)
CREATE OR REPLACE PROCEDURE CheckDateExists_LocalApp(IN empId INT, IN Leave_Type INT, IN fdate DATETIME, IN tdate DATETIME, IN fperiod VARCHAR(20), IN tperiod VARCHAR(20))
BEGIN
  DECLARE v_s INT DEFAULT TO_DAYS(fdate) * 2 + (COALESCE(UPPER(fperiod), '') IN ('SH', 'PM', 'SECOND HALF'));
  DECLARE v_e INT DEFAULT TO_DAYS(tdate) * 2 + (COALESCE(UPPER(tperiod), '') NOT IN ('FH', 'AM', 'FIRST HALF'));
  SELECT l.LEAVE_ID, l.Leave_Type, DATE_FORMAT(l.FDate, '%Y-%m-%d') AS FDate, DATE_FORMAT(l.TDate, '%Y-%m-%d') AS TDate,
         l.FPreiod, l.TPeriod, l.STATUS
    FROM NH_CRM.LEAVE_APPLICATION l
   WHERE l.Emp_Id = empId AND l.STATUS <> 'R'
     AND TO_DAYS(l.FDate) * 2 + (COALESCE(UPPER(l.FPreiod), '') IN ('SH', 'PM', 'SECOND HALF')) <= v_e
     AND TO_DAYS(l.TDate) * 2 + (COALESCE(UPPER(l.TPeriod), '') NOT IN ('FH', 'AM', 'FIRST HALF')) >= v_s
   ORDER BY l.FDate;
END //

-- Holidays of the employee's company, for all states or the employee's state, all territories or the employee's
CREATE OR REPLACE PROCEDURE getHolidayMaster(IN Employee_id INT)
BEGIN
  SELECT h.HOLIDAY_ID, DATE_FORMAT(h.HOLIDAY_DATE, '%Y-%m-%d') AS HOLIDAY_DATE, h.HOLIDAY_NAME
    FROM NH_CRM.HOLIDAY h JOIN NH_CRM.EMPLOYEE e ON e.EMPLOYEE_ID = Employee_id
   WHERE h.Company_id = e.Company_id AND (h.STATE_ID IS NULL OR h.STATE_ID = e.STATE_ID)
     AND (h.TERRITORY_ID IS NULL OR h.TERRITORY_ID = e.TERRITORY_ID)
   ORDER BY h.HOLIDAY_DATE;
END //

-- Leave days without weekly offs (workingdays = appSetting Holiday, day names comma-separated) and holidays; SH/PM start or FH/AM end = half day
CREATE OR REPLACE PROCEDURE Getnoofworkingdaysnew(IN StartDate DATETIME, IN endDate DATETIME, IN starttime VARCHAR(20), IN endtime VARCHAR(20), IN workingdays VARCHAR(100), IN emp_id INT)
BEGIN
  DECLARE d DATE DEFAULT DATE(StartDate);
  DECLARE n DECIMAL(10,1) DEFAULT 0;
  WHILE d <= DATE(endDate) DO
    IF FIND_IN_SET(DAYNAME(d), REPLACE(COALESCE(workingdays, ''), ' ', '')) = 0
       AND NOT EXISTS (SELECT 1 FROM NH_CRM.HOLIDAY h JOIN NH_CRM.EMPLOYEE e ON e.EMPLOYEE_ID = emp_id
                        WHERE h.HOLIDAY_DATE = d AND h.Company_id = e.Company_id AND (h.STATE_ID IS NULL OR h.STATE_ID = e.STATE_ID)
                          AND (h.TERRITORY_ID IS NULL OR h.TERRITORY_ID = e.TERRITORY_ID)) THEN
      SET n = n + 1 - 0.5 * (d = DATE(StartDate) AND COALESCE(UPPER(starttime), '') IN ('SH', 'PM', 'SECOND HALF'))
                    - 0.5 * (d = DATE(endDate) AND COALESCE(UPPER(endtime), '') IN ('FH', 'AM', 'FIRST HALF'));
    END IF;
    SET d = d + INTERVAL 1 DAY;
  END WHILE;
  SELECT n AS NoOfDays;
END //

-- Ask for the unlock of a late DCR date: one pending request (TYPE U, STATUS 0) per employee and date
CREATE OR REPLACE PROCEDURE MRDCR_CHECK_UNLOCKDCRLOCALAPP(IN Empid INT, IN Division_id INT, IN Activitydate DATETIME)
BEGIN
  IF EXISTS (SELECT 1 FROM NH_CRM.DCR_LOCK l WHERE l.EMPLOYEE_ID = Empid AND l.ACTIVITY_DATE = DATE(Activitydate) AND l.TYPE = 'U') THEN
    UPDATE NH_CRM.DCR_LOCK l SET l.REQUEST_DATE = NOW(), l.Division_id = COALESCE(Division_id, l.Division_id)
     WHERE l.EMPLOYEE_ID = Empid AND l.ACTIVITY_DATE = DATE(Activitydate) AND l.TYPE = 'U';
  ELSEIF Activitydate IS NOT NULL AND EXISTS (SELECT 1 FROM NH_CRM.EMPLOYEE e WHERE e.EMPLOYEE_ID = Empid) THEN
    INSERT INTO NH_CRM.DCR_LOCK (EMPLOYEE_ID, Division_id, ACTIVITY_DATE, TYPE, STATUS, REQUEST_DATE)
    VALUES (Empid, Division_id, DATE(Activitydate), 'U', 0, NOW());
  END IF;
END //

DELIMITER ;
