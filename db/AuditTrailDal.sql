-- Procedures called by src/AuditTrailDal.cs (values come by position: UserID, ScreenID)
DELIMITER //
CREATE OR REPLACE PROCEDURE AuditTrailInsert(IN UserID INT, IN ScreenID INT)
BEGIN
  INSERT INTO AUDIT_TRAIL (UserID, ScreenID, ACCESS_DATE) VALUES (UserID, ScreenID, NOW());
END //
DELIMITER ;
