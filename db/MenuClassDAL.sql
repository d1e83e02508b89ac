-- Procedures called by src/MenuClassDAL.cs: the menus a user sees through his roles or designation
DELIMITER //
CREATE OR REPLACE PROCEDURE HorizontalMenu1SP(IN userId INT)
BEGIN
  CALL HorizontalMenuChildSP(userId, NULL);
END //

CREATE OR REPLACE PROCEDURE HorizontalMenu2SP(IN userId INT, IN menuId CHAR(10))
BEGIN
  CALL HorizontalMenuChildSP(userId, menuId);
END //

-- Children of menuid (top level when NULL) that one of the user's roles, or his designation, may see.
CREATE OR REPLACE PROCEDURE HorizontalMenuChildSP(IN userId INT, IN menuid VARCHAR(10))
BEGIN
  SELECT m.menuId, m.CAPTION, m.URL, m.PARENT_MENU_ID, m.MENU_LEVEL, m.SORT_ORDER
    FROM MENU m
   WHERE m.ACTIVE = 1 AND (m.PARENT_MENU_ID = TRIM(menuid) OR (menuid IS NULL AND m.PARENT_MENU_ID IS NULL))
     AND EXISTS (SELECT 1 FROM MENU_ROLE r JOIN EMPLOYEE e ON e.EMPLOYEE_ID = userId
                  WHERE r.menuId = m.menuId
                    AND (r.DesigId = e.DesigId OR r.ROLE_ID IN (SELECT ROLE_ID FROM USER_ROLES WHERE EMPLOYEE_ID = userId)))
   ORDER BY m.SORT_ORDER, m.menuId;
END //
DELIMITER ;
