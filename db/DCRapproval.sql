-- Procedures called by src/DCRapproval.cs
DELIMITER //

-- Submitted DCRs of the approver's direct reportees still waiting for approval
CREATE OR REPLACE PROCEDURE SPGetDCR(IN userId INT)
SELECT d.DCR_SLNO AS slno, d.SUBSET_NO AS subset, d.EMPLOYEE_ID, e.EmpCode, CONCAT_WS(' ', e.FIRSTNAME, e.LastName) AS EMPLOYEE_NAME,
       d.ACTIVITY_DATE, d.ACTIVITY_PERIOD, a.ACTIVITY_NAME, d.LEAVE_TYPE, t.territory_name, c.CITY_TOWN, d.DESCRIPTION,
       d.TOUR_PLAN_DEVIATED, d.REASON_DEVIATED, d.NO_OF_NURSINHOME, d.NO_OF_DOCTORS, d.NO_OF_ADMINSTAFF, d.NO_OF_CHEMIST,
       d.NO_OF_STOCKIST, d.FEEDBACK, d.CREATED_DATE
FROM DCR d JOIN EMPLOYEE e ON e.EMPLOYEE_ID = d.EMPLOYEE_ID LEFT JOIN ACTIVITY_TYPE a ON a.ACTIVITY_TYPE_ID = d.ACTIVITY_TYPE_ID
LEFT JOIN TERRITORY t ON t.TERRITORY_ID = d.TERRITORY_ID LEFT JOIN CITY_TOWN c ON c.CITYTOWN_ID = d.CITYTOWN_ID
WHERE e.REPORTINGTO = userId AND d.STATUS = 1 AND d.APPROVAL_STATUS IS NULL
ORDER BY d.ACTIVITY_DATE, EMPLOYEE_NAME, d.ACTIVITY_PERIOD //

-- apprej 1 approves, any other value rejects (the employee then enters the day again as the next subset).
-- Only the reportee's manager, and only a submitted DCR still pending; RESULT 1 done, 0 refused.
CREATE OR REPLACE PROCEDURE SPUpdateDCR(IN slno INT, IN subset INT, IN apprej INT, IN userId INT, IN remark VARCHAR(4000))
BEGIN
  DECLARE v INT DEFAULT 0;
  UPDATE DCR d JOIN EMPLOYEE e ON e.EMPLOYEE_ID = d.EMPLOYEE_ID
  SET d.APPROVAL_STATUS = apprej, d.APPROVED_BY = userId, d.APPROVAL_REMARK = LEFT(remark, 250), d.APPROVED_DATE = NOW()
  WHERE d.DCR_SLNO = slno AND d.SUBSET_NO = subset AND e.REPORTINGTO = userId AND d.STATUS = 1
    AND d.APPROVAL_STATUS IS NULL AND apprej IS NOT NULL;
  SET v = ROW_COUNT();
  SELECT v AS RESULT, CASE WHEN v = 0 THEN 'DCR not pending for this approver' WHEN apprej = 1 THEN 'Approved' ELSE 'Rejected' END AS MESSAGE;
END //

DELIMITER ;
