/*
 * Drives the app's reporting endpoints through Service.Post and checks what they answer and what
 * they stage in the TEMP_DCR tables, the admin and meeting tables, and the sales and sample
 * tables. The constructor wipes the 40000–49999 id range and reseeds two companies, two
 * designations, a territory, four employees, a brand and two SKUs. Tests may then add their own
 * rows in the same range. Most tests post a form, read the stored row back and join its columns
 * with "|", so one expected string checks many fields at once. Answers are plain strings: "true",
 * "false", "", row data, or the text of an exception.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;

/// <summary>Calls, the day's report, admin days and meetings reported from the app (JALLALIO.DoctorCall.cs and JALLALIO.DailyReport.cs).</summary>
public class MobileCallReportingTests
{
    public MobileCallReportingTests()
    {
        foreach (string sql in new[]
        {
            "DELETE FROM TEMP_DCR WHERE Employee_id BETWEEN 40000 AND 49999",
            "DELETE FROM TEMP_DCR_DOCTOR WHERE Employee_id BETWEEN 40000 AND 49999",
            "DELETE FROM TEMP_DCR_SAMPLEDETAILS WHERE DCRDOCTOR_SLNO REGEXP '^4[0-9]{4}$'",
            "DELETE FROM TEMP_DCR_CAMPAIGN WHERE Emp_ID BETWEEN 40000 AND 49999",
            "DELETE FROM TEMP_DCR_STOCKIST WHERE Employee_id BETWEEN 40000 AND 49999",
            "DELETE FROM TEMP_DCR_STOCKIST_SAMPLE WHERE Emp_ID BETWEEN 40000 AND 49999",
            "DELETE FROM TEMP_DCR_HOSPITAL WHERE Employee_id BETWEEN 40000 AND 49999",
            "DELETE FROM TEMP_DCR_HOSPITAL_SAMPLE WHERE Emp_ID BETWEEN 40000 AND 49999",
            "DELETE l FROM ADMIN_REPORT_LINE l JOIN ADMIN_REPORT a ON a.ADMIN_REPORT_ID = l.ADMIN_REPORT_ID WHERE a.Employee_id BETWEEN 40000 AND 49999",
            "DELETE FROM ADMIN_REPORT WHERE Employee_id BETWEEN 40000 AND 49999",
            "DELETE FROM MINUTES_OF_MEETING WHERE Employee_id BETWEEN 40000 AND 49999",
            "DELETE FROM MOM_PROJECT_TASK WHERE Employee_id BETWEEN 40000 AND 49999",
            "DELETE FROM EMPLOYEE_SAMPLE_BALANCE WHERE EMPLOYEE_ID BETWEEN 40000 AND 49999",
            "DELETE FROM CALL_PLAN WHERE CALLPLAN_ID BETWEEN 40000 AND 49999",
            "DELETE FROM CALL_PLAN_SAMPLE WHERE CALLPLAN_SAMPLE_ID BETWEEN 40000 AND 49999",
            "DELETE FROM SALES_TARGET WHERE SALES_TARGET_ID BETWEEN 40000 AND 49999",
            "DELETE FROM PRIMARY_SALES WHERE PRIMARY_SALES_ID BETWEEN 40000 AND 49999",
            "DELETE FROM CALL_TYPE WHERE CALLTYPE_ID BETWEEN 40000 AND 49999",
            "DELETE FROM EMPLOYEE WHERE EMPLOYEE_ID BETWEEN 40000 AND 49999",
            "DELETE FROM DESIGNATION WHERE DesigId BETWEEN 40000 AND 49999",
            "DELETE FROM TERRITORY WHERE TERRITORY_ID BETWEEN 40000 AND 49999",
            "DELETE FROM BRAND WHERE BRANDID BETWEEN 40000 AND 49999",
            "DELETE FROM SKU WHERE SKU_ID BETWEEN 40000 AND 49999",
            "DELETE FROM COMPANY WHERE Company_id BETWEEN 40000 AND 49999",
            "INSERT INTO COMPANY (Company_id, Name) VALUES (40001, 'Acme'), (40002, 'Other')",
            "INSERT INTO DESIGNATION (DesigId, Designation, DESIG_CODE, LEVEL_NO) VALUES (40001, 'Medical Rep', 'MR', 1), (40002, 'Zonal Manager', 'ZM', 3)",
            "INSERT INTO TERRITORY (TERRITORY_ID, territory_name) VALUES (40001, 'Kochi HQ')",
            "INSERT INTO EMPLOYEE (EMPLOYEE_ID, FIRSTNAME, username, DesigId, Company_id, REPORTINGTO, TERRITORY_ID, ACTIVE) VALUES " +
            "(40001, 'Asha', 'u40001', 40001, 40001, 40002, 40001, 1), (40002, 'Ravi', 'u40002', 40002, 40001, NULL, NULL, 1), " +
            "(40003, 'Manu', 'u40003', 40001, 40001, 40001, 40001, 1), (40004, 'Gone', 'u40004', 40001, 40001, 40002, NULL, 0)",
            "INSERT INTO BRAND (BRANDID, BRAND_NAME) VALUES (40001, 'Cardiox')",
            "INSERT INTO SKU (SKU_ID, SKU_NAME, BRANDID, Typeid) VALUES (40001, 'Cardiox 10', 40001, 1), (40002, 'Cardiox 20', 40001, 1)",
        })
            Db.Exec(sql);
    }

    /// <summary>
    /// Builds a complete doctor-call form for rep 40001 and then applies overrides. The changes are
    /// read as key/value pairs, so DoctorCall("Remarks", "resent") replaces one field. An odd
    /// number of arguments would fail on changes[i + 1].
    /// </summary>
    private static Dictionary<string, string> DoctorCall(params string[] changes)
    {
        var call = new Dictionary<string, string>
        {
            { "Employee_ID", "40001" }, { "MR_ID", "40001" }, { "team_ID", "" }, { "company_ID", "40001" }, { "DcrDoctor_ID", "40011" },
            { "Dcr_ID", "40010" }, { "Doctor_Sl_No", "40021" }, { "Time", "10:25" }, { "Worked", "1,0,1,0,0,0,0,1" },
            { "workedWithText", "ZM" }, { "Brand", "40001|Lowers BP$40002|" }, { "Sample", "40001|2|1" }, { "DCRDate", "2026-12-10" },
            { "Period", "1" }, { "ActivityType", "1" }, { "CreationDateTime", "2026-12-10 10:40" }, { "Objection", "Price" },
            { "ObjectionCategory", "Cost" }, { "Request", "CME" }, { "RequestByDate", "2026-12-31" }, { "RateThisCall", "4" },
            { "Remarks", "good" }, { "HOSPITALID", "" }, { "CAMPAIGN", "40031" }, { "Birthday", "0" }, { "TIMEOFVISIT", "10:30" },
            { "calltype", "1" }, { "durations", "5" }, { "calltime", "10:30" },
        };
        // Later pairs win when a key repeats, and a key not in the defaults is added to the form.
        for (int i = 0; i < changes.Length; i += 2)
            call[changes[i]] = changes[i + 1];
        return call;
    }

    [Fact]
    public void DoctorCallIsStagedWithWorkedWithBrandsSamplesCampaignsAndBatchLines()
    {
        Db.Exec("INSERT INTO CALL_PLAN (CALLPLAN_ID, Employee_id, DOCTOR_SL_NO, PLAN_DATE, MONTH, YEAR, Date_Modified) VALUES (40001, 40001, 40021, '2026-12-10', 12, 2026, '2026-12-01')");
        Db.Exec("INSERT INTO CALL_PLAN_SAMPLE (CALLPLAN_SAMPLE_ID, CALLPLAN_ID, BRANDID, SKU_ID, QTY, Date_Modified) VALUES (40001, 40001, 40001, 40002, 3, '2026-12-01')");
        var planned = Service.Rows(Service.Post("GetCallPlanSamples", new { Employee_id = "40001", Date_Modified = "" }));
        // With an empty Date_Modified, the planned sample is returned with its SKU, quantity and
        // the plan's doctor. A date later than the rows' Date_Modified gives an empty answer.
        Assert.Equal("40002|3|40021", string.Join("|", planned.Select(r => r["SKU_ID"] + "|" + r["QTY"] + "|" + r["Doctor_Sl_No"])));
        Assert.Equal("", Service.Post("GetCallPlanSamples", new { Employee_id = "40001", Date_Modified = "2026-12-02" }));

        Assert.Equal("true", Service.Post("AddDoctorCall", DoctorCall()));
        DataRow row = Db.Query("SELECT * FROM TEMP_DCR_DOCTOR WHERE Employee_id = 40001").Rows[0];
        // Brand and Sample are lists separated by "$". Brand entries are id|competitor text, so
        // "40002|" leaves CompetitiveBrands2 empty. Sample entries are id|qty|type, so "40001|2|1"
        // fills Samples1_id, Samples1_qty and Samples1_type.
        Assert.Equal("Y|Y|N|Y|N|40001|Lowers BP|40002||40001|2|1|10:25|10:30|2026-12-10", string.Join("|", new[]
        {
            row["Workedwith_RM"], row["Workedwith_ZM"], row["Workedwith_SM"], row["Workedwith_SELF"], row["Workedwith_FSE"],
            row["CurrentBrands1_id"], row["CompetitiveBrands1"], row["CurrentBrands2_id"], row["CompetitiveBrands2"],
            row["Samples1_id"], row["Samples1_qty"], row["Samples1_type"], row["Time"], row["TimeOfVisit"],
            ((System.DateTime)row["ACTIVITY_DATE"]).ToString("yyyy-MM-dd"),
        }));

        Assert.Equal("true", Service.Post("AddDoctorCall", DoctorCall("Remarks", "resent")));
        // GROUP_CONCAT returning only "resent" shows that posting the same DcrDoctor_ID again
        // leaves one row holding the new values, not two.
        Assert.Equal("resent", Db.Scalar("SELECT GROUP_CONCAT(Remarks) FROM TEMP_DCR_DOCTOR WHERE Employee_id = 40001"));
        // Of five samples, the first four are kept.
        Assert.Equal("true", Service.Post("AddDoctorCall", DoctorCall("Sample", "40001|2|1$40002|1|1$40001|3|2$40002|4|2$40001|5|1")));
        // Slot 4 holds the fourth entry's id 40002 and quantity 4. The fifth entry, 40001|5|1, has
        // no slot.
        Assert.Equal("40001|2|40002|4", string.Join("|", Db.Query("SELECT Samples1_id, Samples1_qty, Samples4_id, Samples4_qty FROM TEMP_DCR_DOCTOR WHERE Employee_id = 40001").Rows[0].ItemArray));

        Assert.Equal("true", Service.Post("Sampledetails", new { DCRDOCTOR_SLNO = "40011", PRODUCTCODE_ID = "40001", QUANTITY = "2", Batch_Number = "B7", RequestQuantity = "4", Typeid = "1" }));
        Assert.Equal("2|B7|4", string.Join("|", Db.Query("SELECT QUANTITY, Batch_Number, RequestQuantity FROM TEMP_DCR_SAMPLEDETAILS WHERE DCRDOCTOR_SLNO = '40011'").Rows[0].ItemArray));
        // A sample line with an empty quantity and type is answered "false".
        Assert.Equal("false", Service.Post("Sampledetails", new { DCRDOCTOR_SLNO = "40011", PRODUCTCODE_ID = "40001", QUANTITY = "", Batch_Number = "B8", RequestQuantity = "", Typeid = "" }));

        // The answer is not checked here; the campaign rows are. The empty item between the two
        // commas yields no row, so only 40031 and 40032 are staged.
        Service.Post("InsertintoCAMPAIGNDCR", new { Campaign = "40031,,40032", Dcr_ID = "40010", Doctor_Sl_No = "40021", DCRDate = "2026-12-10", Employee_ID = "40001", Type = "D" });
        Assert.Equal("40031,40032", Db.Scalar("SELECT GROUP_CONCAT(Event_ID ORDER BY Event_ID) FROM TEMP_DCR_CAMPAIGN WHERE Emp_ID = 40001 AND Dcr_ID = '40010'"));
    }

    [Fact]
    public void DoctorCallMistakesGetTheCodesAnswerAndStageNothing()
    {
        // A Worked list shorter than the form expects, and an empty Birthday, are answered with
        // the bare exception message. A date that cannot be read is answered "false". None of the
        // three leaves a staged row.
        Assert.Equal("Index was outside the bounds of the array.", Service.Post("AddDoctorCall", DoctorCall("Worked", "1,0,1")));
        Assert.Equal("Input string was not in a correct format.", Service.Post("AddDoctorCall", DoctorCall("Birthday", "")));
        Assert.Equal("false", Service.Post("AddDoctorCall", DoctorCall("DCRDate", "someday")));
        Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM TEMP_DCR_DOCTOR WHERE Employee_id = 40001"));
    }

    [Fact]
    public void StockistCallIsStagedWithItsSampleLines()
    {
        var call = new
        {
            Employee_ID = "40001", MR_ID = "40001", team_ID = "", company_ID = "40001", DcrStockist_ID = "40041", Dcr_ID = "40010",
            Stockiest_Sl_No = "40051", Time = "11:00", Worked = "0,1,0,0,0,0,0,1", workedWithText = "SM", Dob = "40001|5$40002|",
            DCRDate = "2026-12-10", Period = "1", ActivityType = "1", CreationDateTime = "2026-12-10 11:20", TIMEOFVISIT = "11:05",
            Call_type = "2", Duration = "15", calltime = "11:05", Remarks = "order next week",
        };
        Assert.Equal("true", Service.Post("AddStockiestCall", call));
        // Dob is stored as posted in the stockist row and is also split into sample lines.
        Assert.Equal("N|Y|11:05|2|15|40001|5$40002|", string.Join("|", Db.Query("SELECT Workedwith_RM, Workedwith_SM, TimeOfVisit, Call_type, Duration, Dob FROM TEMP_DCR_STOCKIST WHERE Employee_id = 40001 AND DcrStockist_ID = '40041'").Rows[0].ItemArray));
        // IFNULL makes a missing quantity show as an empty string. So the second Dob entry,
        // "40002|", is expected as a sample line without a quantity.
        Assert.Equal("40001:5,40002:", Db.Scalar("SELECT GROUP_CONCAT(CONCAT(Sample_id, ':', IFNULL(Qty, '')) ORDER BY Sample_id) FROM TEMP_DCR_STOCKIST_SAMPLE WHERE Emp_ID = 40001 AND STOKIST_ID = '40041'"));
    }

    [Fact]
    public void HospitalCallIsStagedWithItsSamplesAndABrokenSampleListStopsIt()
    {
        var call = new Dictionary<string, string>
        {
            { "Employee_ID", "40001" }, { "MR_ID", "40001" }, { "team_ID", "" }, { "company_ID", "40001" }, { "DcrChemist_ID", "40061" },
            { "Dcr_ID", "40010" }, { "HOSPITALID", "40071" }, { "DOCTORS", "40021,40022" }, { "Sample", "40001|4" }, { "DCRDate", "2026-12-10" },
            { "Period", "1" }, { "ActivityType", "1" }, { "CreationDateTime", "2026-12-10 12:00" }, { "TIMEOFVISIT", "11:45" },
        };
        Assert.Equal("true", Service.Post("AddChemistCall", call));
        // DOCTORS is stored as the comma list it was posted as.
        Assert.Equal("40071|40021,40022|11:45", string.Join("|", Db.Query("SELECT HOSPITALID, DOCTORS, TimeOfVisit FROM TEMP_DCR_HOSPITAL WHERE Employee_id = 40001").Rows[0].ItemArray));
        Assert.Equal(4, Db.Scalar("SELECT Qty FROM TEMP_DCR_HOSPITAL_SAMPLE WHERE Emp_ID = 40001 AND Hospital_ID = 40071 AND Sample_id = 40001"));

        call["DcrChemist_ID"] = "40062";
        // The trailing "$" leaves an empty last entry. This call answers with text that starts
        // with the exception's type name, not just its message, and no hospital row is staged for
        // 40062.
        call["Sample"] = "40002|1$";
        Assert.StartsWith("System.IndexOutOfRangeException", Service.Post("AddChemistCall", call));
        Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM TEMP_DCR_HOSPITAL WHERE DcrChemist_ID = '40062'"));
    }

    [Fact]
    public void DailyReportHeaderIsStagedOncePerDayForRepAndManager()
    {
        // DCRDate uses the slash form with the month first. The stored ACTIVITY_DATE must come
        // back with the same month and day.
        var report = new Dictionary<string, string>
        {
            { "Employee_ID", "40001" }, { "DCRID", "40010" }, { "DCRDate", "12/10/2026" }, { "Period", "1" }, { "ActivityType", "1" },
            { "Description", "field work" }, { "CreatedDate", "2026-12-10 19:00" }, { "team_ID", "" }, { "company_ID", "40001" },
            { "listedCount", "1" }, { "unlistedCount", "0" }, { "stockistCount", "1" }, { "hospitalPOBCount", "1" },
            { "PlaceOfWorkId", "40081" }, { "appversion", "3.2" },
        };
        Assert.Equal("true", Service.Post("AddDailyReport", report));
        report["listedCount"] = "5";
        Assert.Equal("true", Service.Post("AddDailyReport", report));
        // Joining all matching rows would add a second group if a second header existed. Getting
        // exactly one group with listedCount 5 shows that the second post updated the day's header
        // rather than adding one.
        Assert.Equal("40010|2026-12-10|5|40081|3.2", string.Join("|", Db.Query("SELECT Dcr_ID, DATE_FORMAT(ACTIVITY_DATE, '%Y-%m-%d'), listedCount, placeOfWorkId, appversion FROM TEMP_DCR WHERE Employee_id = 40001").Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray))));

        report["Employee_ID"] = "40002";
        report["DCRID"] = "40012";
        report["Employee_IDs"] = "40001,40003";
        // The manager form is the rep form plus Employee_IDs, which is stored as the posted comma
        // list.
        Assert.Equal("true", Service.Post("AddDailyReportMGR", report));
        Assert.Equal("40001,40003", Db.Scalar("SELECT Employee_IDs FROM TEMP_DCR WHERE Employee_id = 40002 AND Dcr_ID = '40012'"));

        report["listedCount"] = "";
        // With listedCount emptied, the manager call is read through Service.Fault. The check only
        // requires that its text does not contain "no fault".
        Assert.DoesNotContain("no fault", Service.Fault("AddDailyReportMGR", report));
        report["listedCount"] = "1";
        report.Remove("Employee_IDs");
        // 49999 falls in the cleaned range but is never seeded, and posting a report for it is
        // answered "false".
        report["Employee_ID"] = "49999";
        Assert.Equal("false", Service.Post("AddDailyReport", report));

        Db.Exec("INSERT INTO CALL_TYPE (CALLTYPE_ID, CALLTYPE_NAME, Company_id) VALUES (40001, 'In person', 40001), (40002, 'Other firm', 40002), (40003, 'Video', 40001)");
        // Employee 40001 belongs to company 40001, so call types 40001 and 40003 are expected and
        // 40002, owned by company 40002, is not. Filtering to five-digit ids starting with 4
        // ignores call types already in the database.
        Assert.Equal(new[] { "40001", "40003" }, Service.Rows(Service.Post("GetDCRcalltype", new { EmployeeID = "40001" })).Select(r => r["CALLTYPE_ID"]).Where(id => id.Length == 5 && id.StartsWith("4")).ToArray());
    }

    [Fact]
    public void AdminDayAndMinutesOfMeetingAreRecordedAndTheirTasksFollowedUp()
    {
        Assert.Equal("true", Service.Post("Admin_Report_Insert_otherActivity", new { DCR_SLNO = "40090", Employee_id = "40002", place = "Office", ActivityDate = "2026-12-11", Admin_Work = "Review", Admin_WorkWith = "40001", OtherActvity = "Stock audit" }));
        // The free-text activity is stored as a report line with LINE_TYPE OTHER, linked to the
        // admin report by ADMIN_REPORT_ID.
        Assert.Equal("Office|Review|OTHER|Stock audit", string.Join("|", Db.Query("SELECT a.place, a.Admin_Work, l.LINE_TYPE, l.otherActivity FROM ADMIN_REPORT a JOIN ADMIN_REPORT_LINE l ON l.ADMIN_REPORT_ID = a.ADMIN_REPORT_ID WHERE a.Employee_id = 40002 AND a.DCR_SLNO = '40090'").Rows[0].ItemArray));
        // An empty ActivityDate is answered "false".
        Assert.Equal("false", Service.Post("Admin_Report_Insert_otherActivity", new { DCR_SLNO = "40091", Employee_id = "40002", place = "Office", ActivityDate = "", Admin_Work = "Review", Admin_WorkWith = "", OtherActvity = "x" }));

        // ProjectTask holds tasks separated by "$", each with seven "|" fields. The first field is
        // the employee the task goes to: Plan A goes to 40003 and Plan B to 40001.
        var mom = new Dictionary<string, string>
        {
            { "DCR_SLNO", "40090" }, { "Employee_id", "40002" }, { "ActivityDate", "2026-12-11" }, { "place", "Office" }, { "Org_Attendee", "Team" },
            { "No_oF_Attendee", "6" }, { "Objective_Meeting", "Q4 review" }, { "Points_Meeting", "Targets" }, { "MIS_Data", "Y" },
            { "MIS_Data_desc", "Sales" }, { "Other_Activity", "" }, { "flag", "plan" },
            { "ProjectTask", "40003|Plan A|Visit 10 KOLs|2026-12-31|Manu|Open|-$40001|Plan B|CME|2027-01-15|Asha|Open|-" },
        };
        Assert.Equal("true", Service.Post("MoMeeting", mom));
        Assert.Equal("Q4 review", Db.Scalar("SELECT Objective_Meeting FROM MINUTES_OF_MEETING WHERE Employee_id = 40002"));

        // With flag get, 40003 sees only the task assigned to them. The slno from that row is what
        // the update call names.
        var mine = Service.Rows(Service.Post("Meeting_Get_update", new { employee_id = "40003", flag = "get", slno = "", status = "", otherRemarks = "" }));
        Assert.Equal("Plan A", Assert.Single(mine)["PTPPLAN"]);
        // With flag update, the new status, remarks and date are stored, and the updated row is
        // returned.
        var done = Service.Rows(Service.Post("Meeting_Get_update", new { employee_id = "40003", flag = "update", slno = mine[0]["slno"], status = "Done", otherRemarks = "met 10", date = "2026-12-20" }));
        Assert.Equal("Done|met 10|2026-12-20", done[0]["CurrentStatus"] + "|" + done[0]["otherRemarks"] + "|" + done[0]["status_date"]);
        // 40001 naming 40003's task gets an empty answer. The status check below still sees Done,
        // so that status was not applied.
        Assert.Equal("", Service.Post("Meeting_Get_update", new { employee_id = "40001", flag = "update", slno = mine[0]["slno"], status = "Hijack", otherRemarks = "" }));

        // The meeting's owner, 40002, sees both tasks' current statuses. They are sorted so that
        // row order does not matter.
        Assert.Equal(new[] { "Done", "Open" }, Service.Rows(Service.Post("MomReport_Update", new { Employee_id = "40002" })).Select(r => r["CurrentStatus"]).OrderBy(s => s).ToArray());

        mom["ProjectTask"] = "40003|Plan C";
        // A task with only two fields is answered with the index message, and the meeting count
        // staying at one shows that this meeting was not stored either.
        Assert.Equal("Index was outside the bounds of the array.", Service.Post("MoMeeting", mom));
        Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM MINUTES_OF_MEETING WHERE Employee_id = 40002"));
    }

    [Fact]
    public void SalesAgainstTargetSampleBalanceAndReporteesDashboard()
    {
        Db.Exec("INSERT INTO SALES_TARGET (SALES_TARGET_ID, EMPLOYEE_ID, TERRITORY_ID, BRANDID, MONTH, YEAR, TARGET_QTY, TARGET_VALUE, Last_Updated_Date) VALUES (40001, 40001, NULL, 40001, 11, 2026, 100, 2000, '2026-12-01')");
        Db.Exec("INSERT INTO PRIMARY_SALES (PRIMARY_SALES_ID, TERRITORY_ID, SKU_ID, MONTH, YEAR, QTY, VALUE) VALUES (40001, 40001, 40001, 11, 2026, 30, 600), (40002, 40001, 40002, 11, 2026, 20, 900), (40003, 40001, 40002, 10, 2026, 99, 999)");
        var sales = Assert.Single(Service.Rows(Service.Post("Getsalestarget", new { Employee_id = "40001", EffectiveDate = "" })));
        // Primary sales are summed for the employee's territory and the target brand's SKUs in
        // month 11 only. Quantities give 30 + 20 = 50 and values 600 + 900 = 1500, while the
        // month-10 row is left out. The achieved percentage follows value: 1500 / 2000 × 100 =
        // 75.00, whereas quantity would give 50.
        Assert.Equal("50.00|1500.00|75.00", sales["SALES_QTY"] + "|" + sales["SALES_VALUE"] + "|" + sales["ACHIEVED_PERCENT"]);
        // An EffectiveDate later than the target's Last_Updated_Date gives an empty answer.
        Assert.Equal("", Service.Post("Getsalestarget", new { Employee_id = "40001", EffectiveDate = "2026-12-05" }));

        Assert.Equal("true", Service.Post("UpdateSampleBalance", new { Employee_id = "40001", accountYear = "2026", accountMonth = "12", balance = "8", sample = "40001" }));
        Assert.Equal("true", Service.Post("UpdateSampleBalance", new { Employee_id = "40001", accountYear = "2026", accountMonth = "12", balance = "6", sample = "40001" }));
        // The second post for the same employee, month and product overwrites the balance, so 6 is
        // read back as a single value.
        Assert.Equal(6, Db.Scalar("SELECT BALANCE FROM EMPLOYEE_SAMPLE_BALANCE WHERE EMPLOYEE_ID = 40001 AND YEAR = 2026 AND MONTH = 12 AND PRODUCTID = 40001"));
        Assert.Equal("false", Service.Post("UpdateSampleBalance", new { Employee_id = "40001", accountYear = "2026", accountMonth = "12", balance = "", sample = "40001" }));

        Db.Exec("INSERT INTO TEMP_DCR (Dcr_ID, Employee_id, ACTIVITY_DATE, Period) VALUES ('40010', 40003, '2026-12-09', '1')");
        var team = Service.Rows(Service.Post("DashBoardReportees", new { Employeeid = "40002" }));
        // The reportees of 40002 are expected to include 40003, who reports through 40001, and to
        // exclude 40004, who is inactive. The staged report row gives 40003 its LastReportedDate.
        Assert.Equal("40001,40003:2026-12-09", string.Join(",", team.Select(r => r["EMPLOYEE_ID"]).OrderBy(s => s)) + ":" + team.Single(r => r["EMPLOYEE_ID"] == "40003")["LastReportedDate"]);
    }
}
