-- Procedures called by src/ProductTeamDal.cs (product-team mapping)
DELIMITER //
CREATE OR REPLACE PROCEDURE PopulateTeam(IN compId INT)
BEGIN
  SELECT t.TEAM_ID, t.TEAM_NAME FROM TEAM t WHERE t.Company_id = compId AND t.ACTIVE = 1 ORDER BY t.TEAM_NAME;
END //

CREATE OR REPLACE PROCEDURE PopulateActiveProduct()
BEGIN
  SELECT p.PRODUCTID AS Product_Id, p.PRODUCT_NAME, p.PRODUCT_CODE FROM PRODUCT p WHERE p.ACTIVE = 1 ORDER BY p.PRODUCT_NAME;
END //

-- Products already mapped to the team
CREATE OR REPLACE PROCEDURE ChkProduct(IN TeamId INT)
BEGIN
  SELECT tp.Team_Id, tp.Product_Id, p.PRODUCT_NAME
    FROM TEAM_PRODUCT tp JOIN PRODUCT p ON p.PRODUCTID = tp.Product_Id WHERE tp.Team_Id = TeamId ORDER BY p.PRODUCT_NAME;
END //

CREATE OR REPLACE PROCEDURE DeleteTeamProduct(IN Team_Id INT)
BEGIN
  DELETE tp FROM TEAM_PRODUCT tp WHERE tp.Team_Id = Team_Id;
END //

-- Maps one active product to a team of company @cid (1 row); an inactive product, another company's team or a
-- product already mapped writes nothing (0)
CREATE OR REPLACE PROCEDURE UpdateProductTeam(IN Team_Id INT, IN Product_Id INT, IN User_Id INT, IN cid INT)
BEGIN
  INSERT INTO TEAM_PRODUCT (Team_Id, Product_Id, cid, User_Id)
  SELECT t.TEAM_ID, p.PRODUCTID, cid, User_Id FROM TEAM t JOIN PRODUCT p ON p.PRODUCTID = Product_Id AND p.ACTIVE = 1
   WHERE t.TEAM_ID = Team_Id AND t.Company_id = cid AND t.ACTIVE = 1
     AND NOT EXISTS (SELECT 1 FROM TEAM_PRODUCT x WHERE x.Team_Id = Team_Id AND x.Product_Id = Product_Id);
END //
DELIMITER ;
