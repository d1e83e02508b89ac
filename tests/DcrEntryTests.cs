/*
 * Runs the DCR entry flow the pages use: checks before entry, day locks and edit grants, header
 * lookups and InsertDCR, meetings, finishing the day with its sample balance update, and manager
 * approval. Every test starts from the constructor, which clears rows keyed 70000–74999 and seeds
 * one company, two cities, two market areas, one field-work activity and three employees. In that
 * seed 70001 reports to 70002, and 70003 is of type 'O' with no territory. Header fixes employee
 * 70001 and its lookups, so each test varies only the date, period, status, action and lists.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

/// <summary>DCR entry checks, locks, header, meeting, finishing the day and approval, called as the pages call them.</summary>
public class DcrEntryTests
{
    const string Mine = " BETWEEN 70000 AND 74999";
    /// <summary>
    /// Selects this class's DCR rows for tables keyed by DCR_SLNO. It has to run before the DCR
    /// delete in the list below, or these rows can no longer be found.
    /// </summary>
    const string MyDcrs = " IN (SELECT DCR_SLNO FROM DCR WHERE EMPLOYEE_ID" + Mine + ")";

    public DcrEntryTests()
    {
        // The statements run in order: child and link rows first, then DCR, EMPLOYEE and the
        // lookups, then the inserts.
        foreach (string sql in new[] {
            "DELETE FROM DCR_MARKETAREA WHERE DCR_SLNO" + MyDcrs, "DELETE FROM DCR_WORKEDWITH WHERE DCR_SLNO" + MyDcrs,
            "DELETE FROM DCR_SUPPORTSTAFF WHERE DCR_SLNO" + MyDcrs, "DELETE FROM DCR_DOCTOR_PRODUCT WHERE DCRDOCTOR_SLNO" + Mine,
            "DELETE FROM DCR_DOCTOR WHERE DCRDOCTOR_SLNO" + Mine, "DELETE FROM DCR WHERE EMPLOYEE_ID" + Mine,
            "DELETE FROM DCR_LOCK WHERE EMPLOYEE_ID" + Mine, "DELETE FROM DCR_MDA_ACTIVITY WHERE Empid" + Mine,
            "DELETE FROM TOUR_PLAN_WORKEDWITH WHERE TP_ID" + Mine, "DELETE FROM TOUR_PLAN WHERE TP_ID" + Mine,
            "DELETE FROM EXPENSE_STATEMENT WHERE EXPENSE_ID" + Mine, "DELETE FROM EMPLOYEE_SAMPLE_BALANCE WHERE EMPLOYEE_ID" + Mine,
            "DELETE FROM OTHERS_EMPLOYEE_LINK WHERE EMPLOYEE_ID" + Mine, "DELETE FROM EMPLOYEE WHERE EMPLOYEE_ID" + Mine,
            "DELETE FROM COMPANY WHERE Company_id" + Mine, "DELETE FROM DESIGNATION WHERE DesigId" + Mine,
            "DELETE FROM TERRITORY WHERE TERRITORY_ID" + Mine, "DELETE FROM CITY_TOWN WHERE CITYTOWN_ID" + Mine,
            "DELETE FROM MARKET_AREA WHERE MARKETAREA_ID" + Mine, "DELETE FROM ACTIVITY_TYPE WHERE ACTIVITY_TYPE_ID" + Mine,
            "INSERT INTO COMPANY (Company_id, Name, DAYS_AFTER_WEEKEND) VALUES (70000, 'D7 Pharma', 3)",
            "INSERT INTO DESIGNATION (DesigId, Designation) VALUES (70000, 'D7 MR'), (70001, 'D7 ABM')",
            "INSERT INTO TERRITORY (TERRITORY_ID, territory_name, Company_id) VALUES (70000, 'D7 Andheri', 70000)",
            "INSERT INTO CITY_TOWN (CITYTOWN_ID, CITY_TOWN, CATEGORY, TERRITORY_ID) VALUES (70000, 'D7 Andheri', 'HQ', 70000), (70001, 'D7 Thane', 'EX', 70000)",
            "INSERT INTO MARKET_AREA (MARKETAREA_ID, MARKETAREA, CITYTOWN_ID, TERRITORY_ID) VALUES (70000, 'D7 Market A', 70000, 70000), (70001, 'D7 Market B', 70000, 70000)",
            "INSERT INTO ACTIVITY_TYPE (ACTIVITY_TYPE_ID, ACTIVITY_NAME, Company_id, IS_FIELD_WORK) VALUES (70000, 'D7 Field work', 70000, 1)",
            "INSERT INTO EMPLOYEE (EMPLOYEE_ID, FIRSTNAME, username, DesigId, Company_id, REPORTINGTO, TERRITORY_ID, EMP_TYPE) VALUES " +
            "(70002, 'Ravi', 'd7_70002', 70001, 70000, NULL, NULL, NULL), (70001, 'Asha', 'd7_70001', 70000, 70000, 70002, 70000, NULL), " +
            "(70003, 'Omar', 'd7_70003', 70001, 70000, NULL, NULL, 'O')",
        })
            Db.Exec(sql);
    }

    /// <summary>
    /// Reads column values through Convert.ToInt32, whatever numeric type the column comes back as.
    /// </summary>
    static int Int(DataSet ds, string column, int table = 0)
    {
        return Convert.ToInt32(ds.Tables[table].Rows[0][column]);
    }

    static int[] Ids(DataSet ds, string column)
    {
        return ds.Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[column])).ToArray();
    }

    /// <summary>
    /// Passes status and action through unchanged. The test at the end treats status 1 as submitted
    /// for approval, and action 0 inserts while 1 overwrites. The result is 1 when a header is
    /// written.
    /// </summary>
    static int Header(string date, int period, int status, int action, string[] workedWith, string[] support, string[] markets)
    {
        return DCR_DAL.InsertDCR(date, 70001, 70000, 70000, period, 70000, "", "Field work", false, "", status, date, 70001, action,
            workedWith, support, markets);
    }

    [Fact]
    public void EntryChecksSeeTheDaysIncompleteDcrTourPlanAndExpenseStatement()
    {
        // The seed gives one incomplete DCR (STATUS 0), a tour plan with STATUS 2 naming 70002, an
        // expense statement for month 2 with STATUS 1, and a link from 70003 to 70001.
        Db.Exec("INSERT INTO DCR (DCR_SLNO, EMPLOYEE_ID, ACTIVITY_DATE, ACTIVITY_TYPE_ID, STATUS) VALUES (70000, 70001, '2026-03-09', 70000, 0)");
        Db.Exec("INSERT INTO TOUR_PLAN (TP_ID, EMPLOYEE_ID, TP_DATE, DAY, MONTH, YEAR, STATUS) VALUES (70000, 70001, '2026-03-09', 9, 3, 2026, 2)");
        Db.Exec("INSERT INTO TOUR_PLAN_WORKEDWITH (TP_ID, WORKED_WITH_ID) VALUES (70000, 70002)");
        Db.Exec("INSERT INTO EXPENSE_STATEMENT (EXPENSE_ID, EMPLOYEE_ID, REPORT_MONTH, REPORT_YEAR, STATUS) VALUES (70000, 70001, 2, 2026, 1)");
        Db.Exec("INSERT INTO OTHERS_EMPLOYEE_LINK (EMPLOYEE_ID, LINKED_EMPLOYEE_ID) VALUES (70003, 70001)");

        DataSet check = DCR_DAL.CHECK_BEFORE_DCR_ENTRY(70001);
        Assert.Equal(new DateTime(2026, 3, 9), check.Tables[0].Rows[0]["LAST_DCR_DATE"]);
        Assert.Equal(1, Int(check, "INCOMPLETE_DCR"));
        Assert.Equal(0, Int(check, "LOCKED"));
        Assert.Equal(3, Int(DCR_DAL.DCR_DaysAfterweek_end(70000), "DAYS_AFTER_WEEKEND"));
        Assert.Equal(70000, Int(DCR_DAL.Get_Last_DCR(70001), "DCR_SLNO"));
        Assert.Equal(new[] { 70000 }, Ids(DCR_DAL.Get_DCR_Incomplete_Details(70001), "DCR_SLNO"));
        Assert.Equal(1, Int(DCR_DAL.GET_DCR_COUNT(70001, "2026-03-09"), "DCR_COUNT"));

        DataSet allowed = DCR_DAL.GetAllowedDCR_Sl_AND_SubsetNO(70001, "2026-03-09", 1);
        // While the DCR is incomplete its own number is the one allowed. After STATUS becomes 1
        // the allowed number is 0, and CheckDCR_Existance then finds it.
        Assert.Equal(70000, Int(allowed, "ALLOWED_DCR_SLNO"));
        Assert.Empty(DCR_DAL.CheckDCR_Existance(70001, "2026-03-09", 1, 70000, 1).Tables[0].Rows);
        Db.Exec("UPDATE DCR SET STATUS = 1 WHERE DCR_SLNO = 70000");
        Assert.Equal(0, Int(DCR_DAL.GetAllowedDCR_Sl_AND_SubsetNO(70001, "2026-03-09", 1), "ALLOWED_DCR_SLNO"));
        Assert.Equal(new[] { 70000 }, Ids(DCR_DAL.CheckDCR_Existance(70001, "2026-03-09", 1, 0, 0), "DCR_SLNO"));

        // The seeded tour plan with STATUS 2 reads as approved. A day without a plan gives a
        // TP_COUNT of 0.
        Assert.Equal(1, Int(DCR_DAL.Get_TourPlan_status(70001, 9, 3, 2026), "TP_APPROVED"));
        Assert.Equal(0, Int(DCR_DAL.Get_TourPlan_status(70001, 10, 3, 2026), "TP_COUNT"));
        // One row when the worked-with employee is in that day's tour plan (70002), and none for
        // 70003.
        Assert.Single(DCR_DAL.Get_WorkedWithDeviation(70001, 9, 3, 2026, 1, 70002).Tables[0].Rows);
        Assert.Empty(DCR_DAL.Get_WorkedWithDeviation(70001, 9, 3, 2026, 1, 70003).Tables[0].Rows);
        Assert.Equal(1, Int(DCR_DAL.Get_Expense_status(70001, 2, 2026), "STATUS"));
        Assert.Equal(0, Int(DCR_DAL.Get_Expense_status(70001, 3, 2026), "STATUS"));

        // 70003 is the employee seeded with EMP_TYPE 'O'.
        Assert.Equal(0, Int(DCR_DAL.Check_User_Is_Others(70001), "IS_OTHERS"));
        Assert.Equal(1, Int(DCR_DAL.Check_User_Is_Others(70003), "IS_OTHERS"));
        Assert.Equal(new[] { 70001 }, Ids(DCR_DAL.Get_Others_Employee_Link(70003), "EMPLOYEE_ID"));
    }

    [Fact]
    public void ALockedDayStaysLockedUntilClearedAndAnEditGrantIsListed()
    {
        // An 'L' row locks one date only: the next day reads 0, and the entry check now reports
        // LOCKED.
        Assert.Equal(1, DCR_DAL.Insert_DCR_Lock("2026-03-02", 70001, "", 'L', 1));
        Assert.Equal(1, Int(DCR_DAL.Get_DCR_Lock_Status(70001, "2026-03-02"), "LOCK_STATUS"));
        Assert.Equal(0, Int(DCR_DAL.Get_DCR_Lock_Status(70001, "2026-03-03"), "LOCK_STATUS"));
        Assert.Equal(1, Int(DCR_DAL.CHECK_BEFORE_DCR_ENTRY(70001), "LOCKED"));

        // An 'E' row with a far-future end date is an edit grant; filtering by another date lists
        // none.
        Assert.Equal(1, DCR_DAL.Insert_DCR_Lock("2026-03-02", 70001, "2099-01-01", 'E', 1));
        Assert.Single(DCR_DAL.Get_DCR_Edit_Details(70001).Tables[0].Rows);
        Assert.Empty(DCR_DAL.Get_DCR_Edit_Details(70001, "2026-03-03").Tables[0].Rows);

        // After clearing, the date reads unlocked, yet both the lock row and the grant row still
        // appear in the details.
        Assert.Equal(1, DCR_DAL.Clear_DCR_Lock(70001));
        Assert.Equal(0, Int(DCR_DAL.Get_DCR_Lock_Status(70001, "2026-03-02"), "LOCK_STATUS"));
        Assert.Equal(2, DCR_DAL.Get_DCR_Lock_Details(70001).Tables[0].Rows.Count);
        // An unknown employee gets no lock row.
        Assert.Equal(0, DCR_DAL.Insert_DCR_Lock("2026-03-02", 74999, "", 'L', 1));
    }

    [Fact]
    public void AHeaderEnteredWithItsLookupsReadsBackItsMarketAreasAndWorkedWith()
    {
        // 70003 has no territory, so its lookup is empty.
        Assert.Equal(2, DCR_DAL.GetCityTownByTerritoryID(70000, 70001).Tables[0].Rows.Count);
        Assert.Empty(DCR_DAL.GetCityTownByTerritoryID(70000, 70003).Tables[0].Rows);
        Assert.Equal("EX", DCR_DAL.GetCategory(70001).Tables[0].Rows[0]["CATEGORY"]);
        Assert.Equal(new[] { 70000, 70001 }, Ids(DCR_DAL.GetMaketAreaByCityTownId(70000, 70001), "MARKET_ID"));
        Assert.Equal(new[] { 70000, 70001 }, Ids(DCR_DAL.GetMaketAreaByTerrId(70000), "MARKET_ID"));
        Assert.Contains(70000, Ids(DCR_DAL.GetActivity(70001), "ACTIVITY_TYPE_ID"));
        Assert.Equal(new[] { 70002 }, Ids(DCR_DAL.WorkedWith(70001, 70000), "EMPLOYEE_ID"));
        Assert.Equal(new[] { 70002 }, Ids(DCR_DAL.GetReportingTo(70001), "EMPLOYEE_ID"));
        Assert.Equal("D7 Andheri", DCR_DAL.GetEmpInfo(70001).Tables[0].Rows[0]["territory_name"]);

        // A blank worked-with entry is skipped; -10 alone marks PMT.
        Assert.Equal(1, Header("2026-03-10", 1, 0, 0, new[] { "70002", "" }, new[] { "-10" }, new[] { "70000", "70001" }));
        Assert.Equal(new[] { 70000, 70001 }, Ids(DCR_DAL.GetDCRMarketAreaEntered(70001, "2026-03-10", 1), "MARKET_ID"));
        DataSet ww = DCR_DAL.Get_WorkedWithDetails(70001, "2026-03-10", 1);
        Assert.Equal(new[] { 70002 }, Ids(ww, "WORKED_WITH_ID"));
        // Table 1 holds the support flags: "-10" among the support entries sets PMT and leaves
        // TRNG_MGR at 0.
        Assert.Equal(1, Int(ww, "PMT", 1));
        Assert.Equal(0, Int(ww, "TRNG_MGR", 1));
        // With a date the category comes from that DCR's market areas, both in the HQ city.
        Assert.Equal("HQ", DCR_DAL.GetCategory(70001, "2026-03-10").Tables[0].Rows[0]["CATEGORY"]);

        // A blank market area after a good one fails the header, and nothing of it is kept.
        Assert.Throws<FormatException>(() => Header("2026-03-11", 1, 0, 0, new[] { "70002" }, null, new[] { "70000", "" }));
        // The header that failed on its blank market area left no DCR for that date.
        Assert.Equal(0, Int(DCR_DAL.GET_DCR_COUNT(70001, "2026-03-11"), "DCR_COUNT"));

        // Insert (0) over an existing header changes nothing; overwrite (1) replaces its market areas.
        Header("2026-03-10", 1, 0, 0, new string[0], new string[0], new[] { "70001" });
        Assert.Equal(2, DCR_DAL.GetDCRMarketAreaEntered(70001, "2026-03-10", 1).Tables[0].Rows.Count);
        Header("2026-03-10", 1, 0, 1, new string[0], new string[0], new[] { "70001" });
        Assert.Equal(new[] { 70001 }, Ids(DCR_DAL.GetDCRMarketAreaEntered(70001, "2026-03-10", 1), "MARKET_ID"));
        // Neither call made a second DCR for the date.
        Assert.Equal(1, Int(DCR_DAL.GET_DCR_COUNT(70001, "2026-03-10"), "DCR_COUNT"));

        // The manager's own DCR naming her shows him as the ABM she worked with.
        DCR_DAL.InsertDCR("2026-03-10", 70002, 0, 0, 1, 70000, "", "", false, "", 1, "2026-03-10", 70002, 0, new[] { "70001" }, null, null);
        // Header for the manager 70002 naming 70001 in its worked-with list.
        Assert.Equal(new[] { 70002 }, Ids(DCR_DAL.GetWorkedWithABM(70001, "2026-03-10", 1, 70000), "EMPLOYEE_ID"));
    }

    [Fact]
    public void AMeetingIsRecordedAndABadDateFails()
    {
        // The date is given month first; the call returns a data set with no tables.
        Assert.Empty(DCR_DAL.InsertDCR_MDA("03/11/2026", 70001, 70000, "Hotel Sea", "CME", "Dr Rao", 40, 35, "ok").Tables);
        DataTable rows = Db.Query("SELECT ActivityDate, Topic, No_of_Attendees FROM DCR_MDA_ACTIVITY WHERE Empid = 70001");
        Assert.Equal(new DateTime(2026, 3, 11), rows.Rows[0]["ActivityDate"]);
        // 35 is the second count passed, stored as No_of_Attendees.
        Assert.Equal(35, Convert.ToInt32(rows.Rows[0]["No_of_Attendees"]));

        Assert.ThrowsAny<Exception>(() => DCR_DAL.InsertDCR_MDA("31/31/2026", 70001, 70000, "x", "y", "z", 1, 1, ""));
        // The bad date throws before anything is stored; the count stays at the one earlier
        // meeting.
        Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM DCR_MDA_ACTIVITY WHERE Empid = 70001"));
    }

    [Fact]
    public void FinishingTheDaySubmitsTheDcrAndUpdatesTheSampleBalance()
    {
        Header("2026-03-12", 1, 0, 0, null, null, null);
        // Sets the DCR's STATUS to 1 and NO_OF_DOCTORS to 5; a date with no DCR returns 0.
        Assert.Equal(1, DCR_DAL.Insert_FieldSummary(70001, "2026-03-12", 1, 0, 5, 0, 2, 1, "Good day"));
        DataTable dcr = Db.Query("SELECT DCR_SLNO, STATUS, NO_OF_DOCTORS FROM DCR WHERE EMPLOYEE_ID = 70001");
        Assert.Equal(1, Convert.ToInt32(dcr.Rows[0]["STATUS"]));
        Assert.Equal(5, Convert.ToInt32(dcr.Rows[0]["NO_OF_DOCTORS"]));
        Assert.Equal(0, DCR_DAL.Insert_FieldSummary(70001, "2026-03-13", 1, 0, 5, 0, 2, 1, "No DCR that day"));

        // Product 70000 has 15 in the current month. Product 70001 has only a balance of 4 from
        // the month before.
        Db.Exec("INSERT INTO EMPLOYEE_SAMPLE_BALANCE (EMPLOYEE_ID, YEAR, MONTH, PRODUCTID, OPENING_QTY, RECEIVED_QTY, BALANCE) VALUES " +
            "(70001, 2026, 3, 70000, 10, 5, 15), (70001, 2026, 2, 70001, 0, 4, 4)");
        // @p0 takes the DCR_SLNO read back above, so the doctor call hangs on the header just
        // finished.
        Db.Exec("INSERT INTO DCR_DOCTOR (DCRDOCTOR_SLNO, DCR_SLNO, DOCTOR_SL_NO) VALUES (70000, @p0, 70000)", dcr.Rows[0]["DCR_SLNO"]);
        Db.Exec("INSERT INTO DCR_DOCTOR_PRODUCT (DCR_DOCTOR_PRODUCT_ID, DCRDOCTOR_SLNO, PRODUCTID, SAMPLE_QTY) VALUES (70000, 70000, 70000, 3)");
        Assert.True(DCR_DAL.SampleBalanceUpdation(70001, "2026-03-12") > 0);
        DataTable bal = Db.Query("SELECT PRODUCTID, OPENING_QTY, ISSUED_QTY, BALANCE FROM EMPLOYEE_SAMPLE_BALANCE " +
            "WHERE EMPLOYEE_ID = 70001 AND YEAR = 2026 AND MONTH = 3 ORDER BY PRODUCTID");
        // The 3 samples from the doctor call become ISSUED_QTY, and the balance falls from 15 to
        // 15 − 3 = 12.
        Assert.Equal(new[] { 3, 12 }, new[] { bal.Rows[0]["ISSUED_QTY"], bal.Rows[0]["BALANCE"] }.Select(Convert.ToInt32));
        // Product 70001 now has a row for month 3 whose opening quantity is the previous month's
        // balance of 4.
        Assert.Equal(4, Convert.ToInt32(bal.Rows[1]["OPENING_QTY"]));
    }

    [Fact]
    public void ASubmittedDcrWaitsForTheManagersApprovalOnly()
    {
        Header("2026-03-13", 1, 1, 0, null, null, null);
        // The manager sees 70001's submitted day, while 70003, to whom nobody reports, sees
        // nothing.
        DataRow pending = DCRapproval.DCRApprovals(70002).Tables[0].Select("EMPLOYEE_ID = 70001").Single();
        int slno = Convert.ToInt32(pending["slno"]), subset = Convert.ToInt32(pending["subset"]);
        Assert.Empty(DCRapproval.DCRApprovals(70003).Tables[0].Rows);

        // An approval from anyone other than the manager returns RESULT 0 and changes nothing; the
        // manager's returns 1 and clears the entry from the list.
        Assert.Equal(0, Int(DCRapproval.DCRApprovalRejection(slno, subset, 1, 70003, "not mine"), "RESULT"));
        Assert.Equal(1, Int(DCRapproval.DCRApprovalRejection(slno, subset, 1, 70002, "fine"), "RESULT"));
        Assert.Empty(DCRapproval.DCRApprovals(70002).Tables[0].Select("EMPLOYEE_ID = 70001"));

        // A rejected day is entered again as the next subset and waits again.
        Header("2026-03-14", 1, 1, 0, null, null, null);
        pending = DCRapproval.DCRApprovals(70002).Tables[0].Rows[0];
        // Action 2 rejects subset 1; entering the day again creates subset 2, which waits for
        // approval again.
        Assert.Equal(1, Int(DCRapproval.DCRApprovalRejection(Convert.ToInt32(pending["slno"]), 1, 2, 70002, "redo"), "RESULT"));
        Header("2026-03-14", 1, 1, 0, null, null, null);
        Assert.Equal(2, Convert.ToInt32(DCRapproval.DCRApprovals(70002).Tables[0].Rows[0]["subset"]));
    }
}
