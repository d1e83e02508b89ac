-- Procedures called by src/GiftLBCDAL.cs
DELIMITER //
-- Header of the dispatch form: the employee, his designation, HQ and team
CREATE OR REPLACE PROCEDURE GetUserDetailsSP(IN eId INT)
BEGIN
  SELECT e.EMPLOYEE_ID, e.EmpCode, CONCAT_WS(' ', e.FIRSTNAME, e.LastName) AS EMPLOYEE_NAME, d.Designation,
         e.TERRITORY_ID, t.territory_name, e.TEAM_ID, tm.TEAM_NAME
    FROM EMPLOYEE e LEFT JOIN DESIGNATION d ON d.DesigId = e.DesigId
    LEFT JOIN TERRITORY t ON t.TERRITORY_ID = e.TERRITORY_ID LEFT JOIN TEAM tm ON tm.TEAM_ID = e.TEAM_ID
   WHERE e.EMPLOYEE_ID = eId;
END //

-- The employee's saved dispatches of gifts (gl G) or literature (gl L), latest first
CREATE OR REPLACE PROCEDURE PopulateExistingSP(IN eId INT, IN gl VARCHAR(1))
BEGIN
  SELECT p.promotionalId, p.recordDate, p.gl, p.remark,
         (SELECT COUNT(*) FROM PROMOTIONAL_DISPATCH_DETAIL x WHERE x.promotionalId = p.promotionalId) AS LINE_COUNT
    FROM PROMOTIONAL_DISPATCH p WHERE p.eId = eId AND p.gl = gl ORDER BY p.recordDate DESC;
END //

-- The grid of a date: every live item (kind G gift / L literature) of the employee's company and team products,
-- with the quantities saved that day when existing = 'Y', else none fresh and the month's balance in hand
CREATE OR REPLACE PROCEDURE PD_Grid(IN kind CHAR(1), IN eId INT, IN recordDate DATETIME, IN existing VARCHAR(1))
BEGIN
  SELECT pd.promotionalId, dd.slno, i.PRODUCTID AS productId, pr.PRODUCT_NAME, IF(kind = 'G', i.ID, NULL) AS giftId,
         IF(kind = 'L', i.ID, NULL) AS lbcId, i.CODE AS ITEM_CODE, i.NAME AS ITEM_NAME,
         COALESCE(dd.freshQty, 0) AS freshQty, COALESCE(dd.handQty, i.BALANCE, 0) AS handQty
    FROM EMPLOYEE e
    JOIN (SELECT 'G' AS KIND, g.GIFTID AS ID, g.GIFTCODE AS CODE, g.GIFTNAME AS NAME, g.PRODUCTID, g.Company_id,
                 (SELECT b.BALANCE FROM EMPLOYEE_GIFT_BALANCE b WHERE b.EMPLOYEE_ID = eId AND b.YEAR = YEAR(recordDate)
                     AND b.MONTH = MONTH(recordDate) AND b.GIFTID = g.GIFTID AND b.PRODUCTID = COALESCE(g.PRODUCTID, 0)) AS BALANCE
            FROM GIFT g WHERE g.DELETED = 0
          UNION ALL
          SELECT 'L', l.LBCID, NULL, l.LBCName, l.PRODUCTID, l.Company_id,
                 (SELECT b.BALANCE FROM EMPLOYEE_LBC_BALANCE b WHERE b.EMPLOYEE_ID = eId AND b.YEAR = YEAR(recordDate)
                     AND b.MONTH = MONTH(recordDate) AND b.LBCID = l.LBCID AND b.PRODUCTID = COALESCE(l.PRODUCTID, 0))
            FROM LBC l WHERE l.DELETED = 0) i
      ON i.KIND = kind AND (i.Company_id IS NULL OR i.Company_id = e.Company_id)
     AND (i.PRODUCTID IS NULL OR i.PRODUCTID IN (SELECT tp.Product_Id FROM TEAM_PRODUCT tp WHERE tp.Team_Id = e.TEAM_ID))
    LEFT JOIN PRODUCT pr ON pr.PRODUCTID = i.PRODUCTID
    LEFT JOIN PROMOTIONAL_DISPATCH pd ON UPPER(existing) = 'Y' AND pd.eId = e.EMPLOYEE_ID AND pd.gl = kind
         AND DATE(pd.recordDate) = DATE(recordDate)
    LEFT JOIN PROMOTIONAL_DISPATCH_DETAIL dd ON dd.promotionalId = pd.promotionalId
         AND COALESCE(IF(kind = 'G', dd.giftId, dd.lbcId), 0) = i.ID AND COALESCE(dd.productId, 0) = COALESCE(i.PRODUCTID, 0)
   WHERE e.EMPLOYEE_ID = eId ORDER BY pr.PRODUCT_NAME, i.NAME;
END //

CREATE OR REPLACE PROCEDURE PopulateProductLBLTSP(IN eId INT, IN recordDate DATETIME, IN existing VARCHAR(1))
BEGIN
  CALL PD_Grid('L', eId, recordDate, existing);
END //

CREATE OR REPLACE PROCEDURE PopulateProductGiftSP(IN eId INT, IN recordDate DATETIME, IN existing VARCHAR(1))
BEGIN
  CALL PD_Grid('G', eId, recordDate, existing);
END //

-- The dispatch header of the employee, date and kind: made once, its remark replaced on a later save; returns its id
CREATE OR REPLACE PROCEDURE SavePromotionalDispatchedSP(IN eId INT, IN recordDate DATETIME, IN gl VARCHAR(1), IN remark VARCHAR(250))
BEGIN
  DECLARE pid INT;
  IF UPPER(gl) IN ('G', 'L') AND EXISTS (SELECT 1 FROM EMPLOYEE e WHERE e.EMPLOYEE_ID = eId AND e.ACTIVE = 1) THEN
    SET pid = (SELECT p.promotionalId FROM PROMOTIONAL_DISPATCH p
                WHERE p.eId = eId AND p.gl = gl AND DATE(p.recordDate) = DATE(recordDate) LIMIT 1);
    IF pid IS NULL THEN
      INSERT INTO PROMOTIONAL_DISPATCH (eId, recordDate, gl, remark, userId) VALUES (eId, recordDate, UPPER(gl), remark, eId);
      SET pid = LAST_INSERT_ID();
    ELSE
      UPDATE PROMOTIONAL_DISPATCH p SET p.remark = remark WHERE p.promotionalId = pid;
    END IF;
  END IF;
  SELECT p.promotionalId, p.eId, p.recordDate, p.gl, p.remark FROM PROMOTIONAL_DISPATCH p WHERE p.promotionalId = pid;
END //

-- One line of a dispatch of the employee's (kind G gift / L literature): saved or replaced per item and product,
-- then the month's received quantity and balance of that item recounted from all his dispatches; returns the line
CREATE OR REPLACE PROCEDURE PD_SaveLine(IN kind CHAR(1), IN promotionalId INT, IN slno INT, IN eId INT, IN productId INT,
    IN itemId INT, IN freshQty INT, IN handQty INT)
BEGIN
  DECLARE d DATETIME;
  DECLARE pr INT DEFAULT COALESCE(productId, 0);
  DECLARE recv INT;
  DECLARE line INT;
  SET d = (SELECT p.recordDate FROM PROMOTIONAL_DISPATCH p WHERE p.promotionalId = promotionalId AND p.eId = eId AND p.gl = kind);
  IF d IS NOT NULL AND freshQty >= 0 AND handQty >= 0 AND (kind = 'G' AND EXISTS (SELECT 1 FROM GIFT g WHERE g.GIFTID = itemId AND g.DELETED = 0)
      OR kind = 'L' AND EXISTS (SELECT 1 FROM LBC l WHERE l.LBCID = itemId AND l.DELETED = 0)) THEN
    DELETE x FROM PROMOTIONAL_DISPATCH_DETAIL x WHERE x.promotionalId = promotionalId
       AND COALESCE(IF(kind = 'G', x.giftId, x.lbcId), 0) = itemId AND COALESCE(x.productId, 0) = pr;
    INSERT INTO PROMOTIONAL_DISPATCH_DETAIL (promotionalId, slno, eId, productId, giftId, lbcId, freshQty, handQty)
    VALUES (promotionalId, slno, eId, NULLIF(pr, 0), IF(kind = 'G', itemId, NULL), IF(kind = 'L', itemId, NULL), freshQty, handQty);
    SET line = LAST_INSERT_ID();
    SET recv = (SELECT COALESCE(SUM(x.freshQty), 0) FROM PROMOTIONAL_DISPATCH_DETAIL x JOIN PROMOTIONAL_DISPATCH p ON p.promotionalId = x.promotionalId
                 WHERE p.eId = eId AND p.gl = kind AND YEAR(p.recordDate) = YEAR(d) AND MONTH(p.recordDate) = MONTH(d)
                   AND COALESCE(IF(kind = 'G', x.giftId, x.lbcId), 0) = itemId AND COALESCE(x.productId, 0) = pr);
    IF kind = 'G' THEN
      INSERT INTO EMPLOYEE_GIFT_BALANCE (EMPLOYEE_ID, YEAR, MONTH, GIFTID, PRODUCTID, OPENING_QTY, RECEIVED_QTY, BALANCE)
      SELECT eId, YEAR(d), MONTH(d), itemId, pr, o.q, recv, o.q + recv FROM (SELECT COALESCE((SELECT b.BALANCE FROM EMPLOYEE_GIFT_BALANCE b
               WHERE b.EMPLOYEE_ID = eId AND b.GIFTID = itemId AND b.PRODUCTID = pr
                 AND b.YEAR * 12 + b.MONTH = YEAR(d) * 12 + MONTH(d) - 1), 0) AS q) o
      ON DUPLICATE KEY UPDATE RECEIVED_QTY = recv, BALANCE = OPENING_QTY + recv - ISSUED_QTY;
    ELSE
      INSERT INTO EMPLOYEE_LBC_BALANCE (EMPLOYEE_ID, YEAR, MONTH, LBCID, PRODUCTID, OPENING_QTY, RECEIVED_QTY, BALANCE)
      SELECT eId, YEAR(d), MONTH(d), itemId, pr, o.q, recv, o.q + recv FROM (SELECT COALESCE((SELECT b.BALANCE FROM EMPLOYEE_LBC_BALANCE b
               WHERE b.EMPLOYEE_ID = eId AND b.LBCID = itemId AND b.PRODUCTID = pr
                 AND b.YEAR * 12 + b.MONTH = YEAR(d) * 12 + MONTH(d) - 1), 0) AS q) o
      ON DUPLICATE KEY UPDATE RECEIVED_QTY = recv, BALANCE = OPENING_QTY + recv - ISSUED_QTY;
    END IF;
    SELECT x.DETAIL_ID, x.promotionalId, x.slno, x.eId, x.productId, x.giftId, x.lbcId, x.freshQty, x.handQty
      FROM PROMOTIONAL_DISPATCH_DETAIL x WHERE x.DETAIL_ID = line;
  ELSE
    SELECT x.DETAIL_ID, x.promotionalId, x.slno, x.eId, x.productId, x.giftId, x.lbcId, x.freshQty, x.handQty
      FROM PROMOTIONAL_DISPATCH_DETAIL x WHERE FALSE;
  END IF;
END //

CREATE OR REPLACE PROCEDURE SaveProductLBCSP(IN promotionalId INT, IN slno INT, IN eId INT, IN productId INT, IN lbcId INT,
    IN freshQty INT, IN handQty INT)
BEGIN
  CALL PD_SaveLine('L', promotionalId, slno, eId, productId, lbcId, freshQty, handQty);
END //

CREATE OR REPLACE PROCEDURE SaveProductGiftSP(IN promotionalId INT, IN slno INT, IN eId INT, IN productId INT, IN giftId INT,
    IN freshQty INT, IN handQty INT)
BEGIN
  CALL PD_SaveLine('G', promotionalId, slno, eId, productId, giftId, freshQty, handQty);
END //
DELIMITER ;
