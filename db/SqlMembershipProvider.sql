-- Procedures called by src/SqlMembershipProvider.cs (the web login)
DELIMITER //
-- The user row SetUserTicket reads, then the user's role names; pout_Result 1 on a match, else 0.
CREATE OR REPLACE PROCEDURE PTK_USER_AUTHENTICATE(IN pin_UserName VARCHAR(100), IN pin_PasswordText VARCHAR(50), OUT pout_Result INT)
BEGIN
  DECLARE uid INT DEFAULT NULL;
  SELECT EMPLOYEE_ID INTO uid FROM EMPLOYEE
   WHERE username = pin_UserName AND password = pin_PasswordText AND ACTIVE = 1 LIMIT 1;
  SET pout_Result = IF(uid IS NULL, 0, 1);
  SELECT e.EMPLOYEE_ID, e.username, e.EmpCode, e.FIRSTNAME, e.LastName, d.Designation, e.Company_id,
         c.Name, c.Contact_person, e.AreaRange, e.REPORTINGTO
    FROM EMPLOYEE e LEFT JOIN DESIGNATION d ON d.DesigId = e.DesigId
    LEFT JOIN COMPANY c ON c.Company_id = e.Company_id
   WHERE e.EMPLOYEE_ID = uid;
  SELECT r.ROLE_NAME FROM USER_ROLES ur JOIN ROLES r ON r.ROLE_ID = ur.ROLE_ID
   WHERE ur.EMPLOYEE_ID = uid ORDER BY r.ROLE_NAME;
END //

-- Records a successful login.
CREATE OR REPLACE PROCEDURE PTK_USER_track(IN pin_UserName VARCHAR(100), IN pin_PasswordText VARCHAR(50))
BEGIN
  INSERT INTO LOGIN_TRACK (username, EMPLOYEE_ID, LOGIN_DATE, SUCCESS)
  SELECT pin_UserName, EMPLOYEE_ID, NOW(), 1 FROM EMPLOYEE WHERE username = pin_UserName AND password = pin_PasswordText;
  UPDATE EMPLOYEE SET LAST_LOGIN = NOW() WHERE username = pin_UserName AND password = pin_PasswordText;
END //

-- One row: 1 for a global (all-company) user, else 0.
CREATE OR REPLACE PROCEDURE IsGlobalUser(IN UID INT)
BEGIN
  DECLARE g INT DEFAULT 0;
  SELECT IsGlobalUser INTO g FROM EMPLOYEE WHERE EMPLOYEE_ID = UID;
  SELECT g AS IsGlobalUser;
END //
DELIMITER ;
