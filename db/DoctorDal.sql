-- Procedures called by src/DoctorDal.cs (doctor list, monthly visits per doctor class)
DELIMITER //
-- Listed doctors (approved, not deleted): those on the employee's list, or all when no employee is given
CREATE OR REPLACE PROCEDURE NH_DoctorsList(IN empid INT)
BEGIN
  SELECT d.DOCTOR_SL_NO, CONCAT_WS(' ', d.FIRST_NAME, d.MIDDLE_NAME, d.LAST_NAME) AS DName, d.CLASSIFICATION,
         d.SPECIALITY_ID, s.SpecialName, d.NH_SLNO, d.MARKETAREA_ID
    FROM DOCTOR d LEFT JOIN SPECIALITY s ON s.SPECIALITY_ID = d.SPECIALITY_ID
   WHERE d.DELETED = 0 AND COALESCE(d.STATUS, 'A') NOT IN ('P', 'R')
     AND (empid IS NULL OR EXISTS (SELECT 1 FROM EMPLOYEE_DOCTOR ed
          WHERE ed.DOCTOR_SL_NO = d.DOCTOR_SL_NO AND ed.EMPLOYEE_ID = empid AND ed.DELETED = 0))
   ORDER BY DName;
END //

-- Flag 1 adds the visits per month for class A/B/C doctors of a company's team, any other flag edits them
CREATE OR REPLACE PROCEDURE SPDoctorClassificationVisits(IN CID INT, IN A_Visits INT, IN B_Visits INT, IN C_Visits INT,
  IN UserId INT, IN Flag INT, IN teamid INT)
BEGIN
  DECLARE v_n INT DEFAULT 0;
  IF Flag = 1 THEN
    INSERT IGNORE INTO DOCTOR_CLASS_VISITS (CID, teamid, A_Visits, B_Visits, C_Visits, UserId, CREATED_DATE)
    VALUES (CID, teamid, A_Visits, B_Visits, C_Visits, UserId, NOW());
  ELSE
    UPDATE DOCTOR_CLASS_VISITS v SET v.A_Visits = A_Visits, v.B_Visits = B_Visits, v.C_Visits = C_Visits, v.UserId = UserId,
      v.UPDATED_DATE = NOW() WHERE v.CID = CID AND v.teamid = teamid;
  END IF;
  SET v_n = ROW_COUNT();
  SELECT v_n AS Result, CASE WHEN v_n > 0 THEN 'Saved' WHEN Flag = 1 THEN 'Visits already set for this team'
    ELSE 'No visits set for this team' END AS Message;
END //

-- Visits per class of a company's team (every team of the company when teamid is 0)
CREATE OR REPLACE PROCEDURE SpDisplayClassification(IN CID INT, IN teamid INT)
BEGIN
  SELECT v.CID, v.teamid, t.TEAM_NAME, v.A_Visits, v.B_Visits, v.C_Visits
    FROM DOCTOR_CLASS_VISITS v LEFT JOIN TEAM t ON t.TEAM_ID = v.teamid
   WHERE v.CID = CID AND (COALESCE(teamid, 0) = 0 OR v.teamid = teamid) ORDER BY t.TEAM_NAME;
END //

-- Company of a team
CREATE OR REPLACE PROCEDURE SpCheckCompanyId(IN teamid INT)
BEGIN
  SELECT t.Company_id AS CID, c.Name AS COMPANY_NAME, t.TEAM_ID, t.TEAM_NAME
    FROM TEAM t LEFT JOIN COMPANY c ON c.Company_id = t.Company_id WHERE t.TEAM_ID = teamid;
END //
DELIMITER ;
