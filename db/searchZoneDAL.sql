-- Procedures called by src/searchZoneDAL.cs (drill-down search: zone > region > area > HQ > employee)
DELIMITER //
CREATE OR REPLACE PROCEDURE spselectZone(IN compid INT)
BEGIN
  SELECT z.ZID, z.ZONENAME FROM ZONE z WHERE z.CID = compid AND z.DELETED = 0 ORDER BY z.ZONENAME;
END //

CREATE OR REPLACE PROCEDURE spselectregion(IN Zone_ID INT)
BEGIN
  SELECT r.REGION_ID, r.REGION FROM REGION r WHERE r.ZID = Zone_ID AND r.DELETED = 0 ORDER BY r.REGION;
END //

CREATE OR REPLACE PROCEDURE spselectarea(IN Region_ID INT)
BEGIN
  SELECT a.AREA_ID, a.AREA_NAME FROM AREA a WHERE a.REGION_ID = Region_ID AND a.DELETED = 0 ORDER BY a.AREA_NAME;
END //

-- HQs (territories) of an area; the area id comes as @Territory
CREATE OR REPLACE PROCEDURE spselectTerritory(IN Territory INT)
BEGIN
  SELECT t.TERRITORY_ID, t.territory_name AS TERRITORY_NAME, t.territory_code
    FROM TERRITORY t WHERE t.area_id = Territory AND t.DELETED = 0 ORDER BY t.territory_name;
END //

-- Active employees placed in territory @Territory (all when 0) and team @teamid (all when 0), that
-- @Employee_id may see: himself and those reporting to him at any depth, or everyone for an admin or global user
CREATE OR REPLACE PROCEDURE spselectEmployeeTeam(IN Territory INT, IN Employee_id INT, IN teamid INT)
BEGIN
  WITH RECURSIVE below AS (
    SELECT e.EMPLOYEE_ID FROM EMPLOYEE e WHERE e.EMPLOYEE_ID = Employee_id
    UNION SELECT e.EMPLOYEE_ID FROM EMPLOYEE e JOIN below b ON e.REPORTINGTO = b.EMPLOYEE_ID)
  SELECT e.EMPLOYEE_ID, CONCAT_WS(' ', e.FIRSTNAME, e.LastName) AS EMPLOYEE_NAME, e.EmpCode, e.DesigId, d.Designation,
         e.TEAM_ID, e.TERRITORY_ID, t.territory_name AS TERRITORY_NAME
    FROM EMPLOYEE e LEFT JOIN DESIGNATION d ON d.DesigId = e.DesigId LEFT JOIN TERRITORY t ON t.TERRITORY_ID = e.TERRITORY_ID
   WHERE e.ACTIVE = 1
     AND (COALESCE(Territory, 0) = 0 OR e.TERRITORY_ID = Territory OR EXISTS (SELECT 1 FROM EMPLOYEE_TERRITORY et
          WHERE et.EMPLOYEE_ID = e.EMPLOYEE_ID AND et.TERRITORY_ID = Territory AND et.ACTIVE = 1))
     AND (COALESCE(teamid, 0) = 0 OR e.TEAM_ID = teamid)
     AND (e.EMPLOYEE_ID IN (SELECT b.EMPLOYEE_ID FROM below b) OR EXISTS (SELECT 1 FROM EMPLOYEE v
          WHERE v.EMPLOYEE_ID = Employee_id AND (v.IS_ADMIN = 1 OR v.IsGlobalUser = 1)))
   ORDER BY EMPLOYEE_NAME;
END //

CREATE OR REPLACE PROCEDURE spselectEmployee(IN Territory INT, IN Employee_id INT)
BEGIN
  CALL spselectEmployeeTeam(Territory, Employee_id, NULL);
END //

-- Specialities of the employee's company (and those common to all companies)
CREATE OR REPLACE PROCEDURE spselectSpeciality(IN Employee_id INT)
BEGIN
  SELECT s.SPECIALITY_ID, s.SpecialCode, s.SpecialName
    FROM SPECIALITY s JOIN EMPLOYEE e ON e.EMPLOYEE_ID = Employee_id
   WHERE s.DELETED = 0 AND (s.Company_id IS NULL OR s.Company_id = e.Company_id)
   ORDER BY s.SpecialName;
END //
DELIMITER ;
