-- Procedures called by src/CheckUserLoginDAL.cs (the user's data scope after login)
DELIMITER //
CREATE OR REPLACE PROCEDURE Chk_GlobalUser_SP(IN UserId INT)
BEGIN
  DECLARE g INT DEFAULT 0;
  SELECT IsGlobalUser INTO g FROM EMPLOYEE WHERE EMPLOYEE_ID = UserId;
  SELECT g;
END //

CREATE OR REPLACE PROCEDURE spselectAdministrators(IN user_id INT)
BEGIN
  SELECT EMPLOYEE_ID, username, FIRSTNAME, LastName, Company_id FROM EMPLOYEE
   WHERE EMPLOYEE_ID = user_id AND IS_ADMIN = 1 AND ACTIVE = 1;
END //

CREATE OR REPLACE PROCEDURE spselectDataEntryScope(IN user_id INT)
BEGIN
  SELECT s.SCOPE_ID, s.user_id, s.Company_id, s.ZID, s.REGION_ID, s.AREA_ID, s.TERRITORY_ID
    FROM DATA_ENTRY_SCOPE s WHERE s.user_id = user_id;
END //

CREATE OR REPLACE PROCEDURE spselectEmployeeMaster(IN user_id INT)
BEGIN
  SELECT e.EMPLOYEE_ID, e.EmpCode, e.FIRSTNAME, e.LastName, e.username, e.DesigId, d.Designation,
         e.Company_id, c.Name AS CompanyName, e.TEAM_ID, e.REPORTINGTO, e.AreaRange, e.TERRITORY_ID,
         e.CITYTOWN_ID, e.MOBILE, e.EMAIL_ID, e.EMP_TYPE
    FROM EMPLOYEE e LEFT JOIN DESIGNATION d ON d.DesigId = e.DesigId
    LEFT JOIN COMPANY c ON c.Company_id = e.Company_id
   WHERE e.EMPLOYEE_ID = user_id;
END //
DELIMITER ;
