/*
 * Checks, against the running service, the downloads a mobile rep app makes: master lists, leave
 * types and applications, KPIs, visit history and the call plan. Each test first calls Seed, which
 * clears keys 30000–39999 from the listed tables and inserts two companies with their own
 * territories, masters and reps. That gives every test the same rows and lets it check that only
 * rep 30001's company rows come back. Requests go through Service.Post as anonymous objects whose
 * property names are the members the operation reads, and Service.Rows or Service.Column parse the
 * replies. Db.Exec and Db.Scalar write and read tables directly, and several tests pin the replies
 * on empty results and bad input: an empty string, "true" or "false", or a fault code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>JALLALIO.LoginAndDownloads.cs through the started service: master downloads, leave, KPIs, visit history, call plan.
/// Rep 30001 (company 30001, territory 30001, reports to 30002); 30003 is another company's rep.</summary>
public class MobileDownloadsTests
{
    /// <summary>
    /// Each entry is "TABLE.KEY_COLUMN". Seed turns it into a range delete, so rows another test
    /// file keeps outside 30000–39999 are never touched.
    /// </summary>
    private static readonly string[] Keys =
    {
        "COMPANY.Company_id", "TEAM.TEAM_ID", "DESIGNATION.DesigId", "TERRITORY.TERRITORY_ID", "EMPLOYEE.EMPLOYEE_ID",
        "EMPLOYEE_TERRITORY.EMPLOYEE_ID", "CITY_TOWN.CITYTOWN_ID", "MARKET_AREA.MARKETAREA_ID", "DOCTOR.DOCTOR_SL_NO",
        "EMPLOYEE_DOCTOR.EMPLOYEE_ID", "CHEMIST.CHEMIST_ID", "STOCKIST.STOCKIST_ID", "SPECIALITY.SPECIALITY_ID",
        "CLASSIFICATION.CLASSIFICATION_ID", "ACTIVITY_TYPE.ACTIVITY_TYPE_ID", "BRAND.BRANDID", "SKU.SKU_ID",
        "KEY_MESSAGE.KEYMESSAGE_ID", "NURSING_HOME.NH_SLNO", "DCR.DCR_SLNO", "DCR_DOCTOR.DCRDOCTOR_SLNO",
        "DCR_DOCTOR_PRODUCT.DCR_DOCTOR_PRODUCT_ID", "TEMP_DCR_DOCTOR.TEMP_DCR_DOCTOR_ID", "DCR_HOSPITAL.DCRHOSPITAL_SLNO",
        "DCR_HOSPITAL_PRODUCT.DCR_HOSPITAL_PRODUCT_ID", "DCR_UNLISTED_DOCTOR.DCRUNLISTEDDOCTOR_SLNO", "TEMP_DCR.TEMP_DCR_ID",
        "SFE_KPI.KPI_ID", "CALL_PLAN.CALLPLAN_ID", "tblPicklist_MASTER.TID", "tblPicklist_VALUE.PID",
        "tblLeaveMaster.LEAVE_MASTER_ID", "LEAVE_BALANCE.EMPLOYEE_ID", "LEAVE_APPLICATION.Emp_Id"
    };

    /// <summary>
    /// Resets this file's slice of the database. It must run at the start of every test, because
    /// the tests also write leave, DCR, KPI and call-plan rows that would otherwise change later
    /// answers.
    /// </summary>
    private static void Seed()
    {
        // The dot becomes " WHERE ", so "DOCTOR.DOCTOR_SL_NO" yields "DELETE FROM DOCTOR WHERE
        // DOCTOR_SL_NO BETWEEN 30000 AND 39999".
        foreach (string key in Keys)
            Db.Exec("DELETE FROM " + key.Replace(".", " WHERE ") + " BETWEEN 30000 AND 39999");
        // Two parallel worlds: company 30001 holds rep 30001 and manager 30002, and company 30002
        // holds rep 30003. Doctor 30003, chemist/stockist 30002 and every "30002" master belong to
        // the other side, and the asserts expect them filtered out.
        Db.Exec(@"INSERT INTO COMPANY (Company_id, Name) VALUES (30001, 'MobA Pharma'), (30002, 'Other Pharma');
INSERT INTO TEAM (TEAM_ID, Company_id, TEAM_NAME) VALUES (30001, 30001, 'Cardio');
INSERT INTO DESIGNATION (DesigId, Designation, DESIG_CODE, LEVEL_NO) VALUES (30001, 'Medical Rep', 'MR', 1), (30002, 'Regional Manager', 'RM', 2);
INSERT INTO TERRITORY (TERRITORY_ID, territory_name, Company_id) VALUES (30001, 'Pune HQ', 30001), (30002, 'Delhi HQ', 30002);
INSERT INTO EMPLOYEE (EMPLOYEE_ID, FIRSTNAME, username, DesigId, Company_id, TEAM_ID, REPORTINGTO, TERRITORY_ID) VALUES
 (30001, 'Ravi', 'moba30001', 30001, 30001, 30001, 30002, 30001), (30002, 'Meena', 'moba30002', 30002, 30001, 30001, NULL, NULL),
 (30003, 'Other', 'moba30003', 30001, 30002, NULL, NULL, 30002);
INSERT INTO CITY_TOWN (CITYTOWN_ID, CITY_TOWN, TERRITORY_ID, MODIFIED_DATE) VALUES (30001, 'Pune', 30001, '2026-12-01'), (30002, 'Delhi', 30002, '2026-12-01');
INSERT INTO MARKET_AREA (MARKETAREA_ID, MARKETAREA, TERRITORY_ID) VALUES (30001, 'Kothrud', 30001), (30002, 'Karol Bagh', 30002);
INSERT INTO SPECIALITY (SPECIALITY_ID, SpecialName, Company_id) VALUES (30001, 'Cardiologist', 30001), (30002, 'Dentist', 30002);
INSERT INTO DOCTOR (DOCTOR_SL_NO, FIRST_NAME, SPECIALITY_ID, MARKETAREA_ID, DATE_UPDATED) VALUES
 (30001, 'Old', 30001, 30001, '2025-01-01'), (30002, 'New', 30001, 30001, '2026-06-01'), (30003, 'Far', NULL, 30002, '2026-06-01');
INSERT INTO EMPLOYEE_DOCTOR (EMPLOYEE_ID, DOCTOR_SL_NO) VALUES (30001, 30001), (30001, 30002), (30003, 30003);
INSERT INTO CHEMIST (CHEMIST_ID, CHEMIST_NAME, TERRITORY_ID) VALUES (30001, 'City Chem', 30001), (30002, 'Far Chem', 30002);
INSERT INTO STOCKIST (STOCKIST_ID, STOCKIST_NAME, TERRITORY_ID) VALUES (30001, 'Pune Dist', 30001), (30002, 'Delhi Dist', 30002);
INSERT INTO CLASSIFICATION (CLASSIFICATION_ID, CLASSIFICATION, Company_id) VALUES (30001, 'A', 30001), (30002, 'B', 30002);
INSERT INTO ACTIVITY_TYPE (ACTIVITY_TYPE_ID, ACTIVITY_NAME, Company_id) VALUES (30001, 'Field Work', 30001), (30002, 'Other Work', 30002);
INSERT INTO BRAND (BRANDID, BRAND_NAME, Company_id, TEAM_ID) VALUES (30001, 'Cardiomax', 30001, 30001), (30002, 'Otherol', 30002, NULL);
INSERT INTO SKU (SKU_ID, SKU_NAME, BRANDID, Company_id) VALUES (30001, 'Cardiomax 5mg', 30001, 30001), (30002, 'Otherol 1g', 30002, 30002);
INSERT INTO KEY_MESSAGE (KEYMESSAGE_ID, BRANDID, KEY_MESSAGE) VALUES (30001, 30001, 'Once a day'), (30002, 30002, 'Twice a day');");
    }

    /// <summary>
    /// Downloads run with EffectiveDate empty, which the asserts treat as "everything for this
    /// employee", and then with a date that keeps only rows changed after it.
    /// </summary>
    [Fact]
    public void MastersDownloadGivesTheEmployeesOwnRowsAndChangesSinceADate()
    {
        Seed();
        // Pairs of operation name and the reply column holding the row's id, so one loop can check
        // ownership for every master download.
        var ops = new[]
        {
            new[] { "GetDCRDoctorDetails", "Doctor_Sl_No" }, new[] { "GetDCRChemistDetails", "Chemist_Sl_No" },
            new[] { "GetDCRStockistDetails", "Stockiest_Sl_No" }, new[] { "GetCity", "cityid" },
            new[] { "GetEmployee", "EMPLOYEE_ID" }, new[] { "GetMarketarea", "MARKETAREA_ID" },
            new[] { "GetSpeciality", "Speciality_ID" }, new[] { "spGetKeyMessage", "KEYMESSAGE_ID" },
            new[] { "spGetProduct", "SKU_ID" }, new[] { "spGetProductGroup", "Brand_id" },
            new[] { "GetActivity", "ACTIVITY_TYPE_ID" }, new[] { "GetClassification", "CLASSIFICATION_ID" }
        };
        // Each download must contain one of the rep's own ids and none of the other company's.
        foreach (string[] op in ops)
        {
            // The same member shape serves all twelve operations, so any of them that reads
            // different member names would show up here.
            List<string> ids = Service.Column(Service.Post(op[0], new { EmployeeID = "30001", EffectiveDate = "" }), op[1]);
            // GetEmployee is expected to return the rep's manager 30002 rather than the rep; the
            // others must contain their 30001 row.
            Assert.True(ids.Contains(op[0] == "GetEmployee" ? "30002" : "30001"), op[0]);
            // The && operators bind before ||, so this fails on 30003 anywhere, or on 30002
            // outside GetEmployee and GetDCRDoctorDetails. Doctor 30002 is the rep's own, and
            // employee 30002 is the manager.
            Assert.False(ids.Contains("30003") || ids.Contains("30002") && op[0] != "GetEmployee" && op[0] != "GetDCRDoctorDetails", op[0]);
        }
        // The order is pinned: doctor 30002 has the later DATE_UPDATED, so it comes first. Doctor
        // 30003 is assigned only to rep 30003.
        Assert.Equal(new[] { "30002", "30001" }, Service.Column(Service.Post("GetDCRDoctorDetails", new { EmployeeID = "30001", EffectiveDate = "" }), "Doctor_Sl_No"));
        // With a date between the two doctors' DATE_UPDATED values, only the more recently updated
        // doctor remains.
        Assert.Equal(new[] { "30002" }, Service.Column(Service.Post("GetDCRDoctorDetails", new { EmployeeID = "30001", EffectiveDate = "2026-01-01" }), "Doctor_Sl_No"));
        // The stay city is the city of the rep's territory, and its MODIFIED_DATE is after the
        // given date.
        Assert.Equal("Pune", Service.Rows(Service.Post("getStayCity", new { Employee_id = "30001", EffectiveDate = "2026-11-30" })).Single()["CITY_TOWN"]);
        // The Pune row was modified before this date, so nothing changed since. The service is
        // expected to answer with an empty string, not an empty table.
        Assert.Equal("", Service.Post("GetCity", new { EmployeeID = "30001", EffectiveDate = "2026-12-02" }));
    }

    /// <summary>
    /// Leave rows use the current year through YEAR(CURDATE()), so the balance arithmetic holds
    /// whenever the test runs.
    /// </summary>
    [Fact]
    public void LeaveTypesApplicationAndLatestActivity()
    {
        Seed();
        // Picklist 30001 belongs to company 30001 and 30002 to the other company. The approved
        // application of 3.5 days falls early in this year, and the later DCR date exists only in
        // TEMP_DCR.
        Db.Exec(@"INSERT INTO tblPicklist_MASTER (TID, PICKLIST_NAME, COMPANY_ID) VALUES (30001, 'LEAVE_TYPE', 30001), (30002, 'LEAVE_TYPE', 30002);
INSERT INTO tblPicklist_VALUE (PID, TID, VALUE, SORT_ORDER) VALUES (30001, 30001, 'Casual Leave', 1), (30002, 30001, 'Sick Leave', 2), (30003, 30002, 'Other Leave', 1);
INSERT INTO tblLeaveMaster (LEAVE_MASTER_ID, employee_id, leave_type, periodicity) VALUES (30001, 30001, 30001, 'Yearly');
INSERT INTO LEAVE_BALANCE (EMPLOYEE_ID, LEAVE_TYPE, YEAR, OPENING, CREDITED) VALUES (30001, 30001, YEAR(CURDATE()), 2, 10);
INSERT INTO LEAVE_APPLICATION (Emp_Id, Leave_Type, FDate, TDate, Duration, STATUS) VALUES (30001, 30001, MAKEDATE(YEAR(CURDATE()), 5), MAKEDATE(YEAR(CURDATE()), 8), 3.5, 'A');
INSERT INTO DCR (DCR_SLNO, EMPLOYEE_ID, ACTIVITY_DATE, ACTIVITY_PERIOD, ACTIVITY_TYPE_ID) VALUES (30001, 30001, '2026-12-01', 1, 30001);
INSERT INTO TEMP_DCR (TEMP_DCR_ID, Dcr_ID, Employee_id, ACTIVITY_DATE, Period, ActivityType) VALUES (30001, '30901', 30001, '2026-12-05', '2', '30001');");
        // The Other Leave value is expected to be excluded because its picklist belongs to company
        // 30002. The rest come back in SORT_ORDER.
        var types = Service.Rows(Service.Post("GetLeaveType", new { Employee_ID = "30001", EffectiveDate = "" }));
        Assert.Equal(new[] { "Casual Leave", "Sick Leave" }, types.Select(r => r["LeaveName"]));
        Assert.Equal("Yearly", types[0]["periodicity"]);
        string year = DateTime.Today.Year.ToString();
        // Request shape for GetleaveBalance: Period is the year as a number, and Type is the leave
        // type id.
        var balance = new { EmployeeID = "30001", Period = year, Type = "30001", Date = year + "-12-20" };
        // Available = opening 2 + credited 10 − approved 3.5 = 8.5, formatted with two decimals.
        Assert.Equal("8.50", types[0]["LeaveAvailable"]);
        Assert.Equal("8.50", Service.Rows(Service.Post("GetleaveBalance", balance)).Single()["BALANCE"]);

        // A two-day request, first period of the first day through second period of the last, late
        // in this year so it cannot collide with the seeded approved leave.
        var leave = new { Employee_ID = "30001", Leave_Type = "30001", Reason = "Family function", LeaveAvailable = "8.5", FromDate = year + "-12-21", ToDate = year + "-12-22", FromPeriod = "1", ToPeriod = "2", Duration = "2", PASS = "" };
        // The first submission is accepted.
        Assert.Equal("true", Service.Post("ADDLEAVEDETAILS", leave));
        // Posting the identical dates again is refused with "false" rather than a fault, so
        // overlap with an existing application is checked.
        Assert.Equal("false", Service.Post("ADDLEAVEDETAILS", leave));
        // The new application is stored as pending (status 'P') with the given reason.
        Assert.Equal("Family function", Db.Scalar("SELECT Reason FROM LEAVE_APPLICATION WHERE Emp_Id = 30001 AND FDate = '" + year + "-12-21' AND STATUS = 'P'"));
        // 8.5 − 2 = 6.5, so a pending application already reduces the available balance.
        Assert.Equal("6.50", Service.Rows(Service.Post("GetLeaveType", new { Employee_ID = "30001", EffectiveDate = "" }))[0]["LeaveAvailable"]);
        // GetleaveBalance must agree with GetLeaveType's LeaveAvailable after the new application.
        Assert.Equal("6.50", Service.Rows(Service.Post("GetleaveBalance", balance)).Single()["BALANCE"]);

        // The staged TEMP_DCR row is later than the submitted DCR row, so the latest activity
        // comes from the staging table.
        var latest = Service.Rows(Service.Post("GetLatestActivity", new { Employee_ID = "30001" })).Single();
        // TEMP_DCR stores ActivityType as text, and the reply must still resolve it to the
        // activity type's name.
        Assert.Equal("2026-12-05", latest["ActivityDate"]);
        Assert.Equal("Field Work", latest["ACTIVITY_NAME"]);
    }

    /// <summary>
    /// KPI rows are grouped by quarter of their MONTH and summed per employee.
    /// </summary>
    [Fact]
    public void KpisAreSummedPerQuarter()
    {
        Seed();
        // Months 10 and 11 fall in quarter 4 and month 7 in quarter 3. Row 30004 belongs to the
        // other rep and must not be summed in.
        Db.Exec(@"INSERT INTO SFE_KPI (KPI_ID, EMPLOYEE_ID, YEAR, MONTH, KPI_NAME, TARGET, ACHIEVED, LastProcessedDate) VALUES
 (30001, 30001, 2026, 10, 'Coverage', 100, 80, '2026-12-01'), (30002, 30001, 2026, 11, 'Coverage', 100, 90, '2026-12-01'),
 (30003, 30001, 2026, 7, 'Coverage', 100, 50, '2026-10-01'), (30004, 30003, 2026, 10, 'Coverage', 100, 10, '2026-12-01');");
        // Quarters come back newest first.
        var all = Service.Rows(Service.Post("GetKPI", new { Employee_id = "30001", EffectiveDate = "" }));
        Assert.Equal(new[] { "4", "3" }, all.Select(r => r["QUARTER"]));
        // Quarter 4 achieved = 80 + 90 = 170, against a target of 100 + 100 = 200.
        Assert.Equal("170.00", all[0]["ACHIEVED"]);
        // 170 / 200 × 100 = 85.00 percent.
        Assert.Equal("85.00", all[0]["ACHIEVED_PERCENT"]);
        // The filter is on LastProcessedDate. Only the quarter-4 rows were processed after the
        // given date, so the quarter-3 row drops out.
        Assert.Single(Service.Rows(Service.Post("GetKPI", new { Employee_id = "30001", EffectiveDate = "2026-11-01" })));
    }

    /// <summary>
    /// A doctor visit can be read from the submitted DCR tables or from the TEMP_DCR_DOCTOR staging
    /// row. Both are looked up by the app-side id string (DcrDoctor_ID), not by the numeric serial.
    /// </summary>
    [Fact]
    public void VisitHistoryReadsSubmittedAndStagedCalls()
    {
        Seed();
        // Product row 30001 carries only a brand and row 30002 only a SKU with a sample quantity;
        // the reply must split them into Brands and Samples.
        Db.Exec(@"INSERT INTO NURSING_HOME (NH_SLNO, NH_NAME) VALUES (30001, 'Ruby Hall');
INSERT INTO DCR (DCR_SLNO, EMPLOYEE_ID, ACTIVITY_DATE, ACTIVITY_PERIOD) VALUES (30001, 30001, '2026-12-01', 1);
INSERT INTO DCR_DOCTOR (DCRDOCTOR_SLNO, DCR_SLNO, DOCTOR_SL_NO, DcrDoctor_ID, TimeOfVisit) VALUES (30001, 30001, 30001, '30901', '10:30');
INSERT INTO DCR_DOCTOR_PRODUCT (DCR_DOCTOR_PRODUCT_ID, DCRDOCTOR_SLNO, BRANDID, PRODUCTID, SAMPLE_QTY) VALUES (30001, 30001, 30001, NULL, NULL), (30002, 30001, NULL, 30001, 2);
INSERT INTO TEMP_DCR_DOCTOR (TEMP_DCR_DOCTOR_ID, DcrDoctor_ID, Dcr_ID, Employee_id, Doctor_Sl_No, ACTIVITY_DATE, Period, CurrentBrands1_id, Samples1_id, Samples1_qty)
 VALUES (30001, '30902', '30902', 30001, 30001, '2026-12-05', '1', '30001', '30001', '3');
INSERT INTO DCR_HOSPITAL (DCRHOSPITAL_SLNO, DCR_SLNO, HOSPITALID, DOCTORS, DcrChemist_ID) VALUES (30001, 30001, 30001, 'Dr Old', '30903');
INSERT INTO DCR_HOSPITAL_PRODUCT (DCR_HOSPITAL_PRODUCT_ID, DCRHOSPITAL_SLNO, PRODUCTID, QTY) VALUES (30001, 30001, 30001, 4);
INSERT INTO DCR_UNLISTED_DOCTOR (DCRUNLISTEDDOCTOR_SLNO, DCR_SLNO, Doctor_Name, Speciality_ID, DcrUnlistedDoctor_ID) VALUES (30001, 30001, 'Dr Walkin', 30001, '30904');");
        // 30901 is the DcrDoctor_ID of the submitted visit. Samples is rendered as "SKU name x
        // quantity".
        var call = Service.Rows(Service.Post("GetDoctorVisit", new { Doctor_slno = "30901" })).Single();
        Assert.Equal(new[] { "2026-12-01", "Cardiomax", "Cardiomax 5mg x 2" }, new[] { call["ActivityDate"], call["Brands"], call["Samples"] });
        // 30902 exists only in staging, where the sample comes from the Samples1_id/Samples1_qty
        // columns.
        var staged = Service.Rows(Service.Post("GetDoctorVisit", new { Doctor_slno = "30902" })).Single();
        Assert.Equal("Cardiomax 5mg x 3", staged["Samples"]);

        // The chemist-visit lookup reads DCR_HOSPITAL by DcrChemist_ID and resolves HOSPITALID to
        // the nursing home name.
        var hospital = Service.Rows(Service.Post("GetChemistVisit", new { DCRCHEMIST_SLNO = "30903" })).Single();
        Assert.Equal(new[] { "Ruby Hall", "Cardiomax 5mg x 4" }, new[] { hospital["HOSPITALNAME"], hospital["Samples"] });
        // The unlisted doctor's Speciality_ID is resolved to its name.
        var unlisted = Service.Rows(Service.Post("GetUnlistedDoctorVisit", new { DCRUNLISTEDDOCTOR_SLNO = "30904" })).Single();
        Assert.Equal("Cardiologist", unlisted["SpecialName"]);

        // For doctor 30001 in this month, both the submitted and the staged visit come back,
        // submitted first.
        var month = Service.Post("GetDoctorMonthlyVisit", new { Employee_id = "30001", Doctor_sl_no = "30001", Month = "12", Year = "2026" });
        Assert.Equal(new[] { "30901", "30902" }, Service.Column(month, "DcrDoctor_ID"));
        // No visits in the previous month, so the reply is an empty string.
        Assert.Equal("", Service.Post("GetDoctorMonthlyVisit", new { Employee_id = "30001", Doctor_sl_no = "30001", Month = "11", Year = "2026" }));
    }

    /// <summary>
    /// Date_Modified empty means all of the rep's entries; a date keeps only entries modified after
    /// it.
    /// </summary>
    [Fact]
    public void CallPlanGivesTheEmployeesEntriesChangedSinceADate()
    {
        Seed();
        Db.Exec(@"INSERT INTO CALL_PLAN (CALLPLAN_ID, Employee_id, DOCTOR_SL_NO, PLAN_DATE, MONTH, YEAR, Date_Modified) VALUES
 (30001, 30001, 30001, '2026-12-10', 12, 2026, '2026-12-01'), (30002, 30001, 30002, '2026-12-11', 12, 2026, '2026-10-01'),
 (30003, 30003, 30003, '2026-12-10', 12, 2026, '2026-12-01');");
        // Plan 30003 belongs to rep 30003. The rep's two plans come back in CALLPLAN_ID order.
        Assert.Equal(new[] { "30001", "30002" }, Service.Column(Service.Post("GetCallPlan", new { Employee_id = "30001", Date_Modified = "" }), "CALLPLAN_ID"));
        // Plan 30002 was modified before the filter date, so only 30001 remains. DName carries the
        // planned doctor's first name.
        var changed = Service.Rows(Service.Post("GetCallPlan", new { Employee_id = "30001", Date_Modified = "2026-11-01" })).Single();
        Assert.Equal(new[] { "30001", "Old", "2026-12-10" }, new[] { changed["CALLPLAN_ID"], changed["DName"], changed["PLAN_DATE"] });
    }

    /// <summary>
    /// Pins the answers the service gives on wrong input, so a change to its error handling shows
    /// up here.
    /// </summary>
    [Fact]
    public void HarmlessMistakesGetTheCodesAnswers()
    {
        Seed();
        // An empty employee id gives an empty reply, not a fault.
        Assert.Equal("", Service.Post("GetDCRDoctorDetails", new { EmployeeID = "", EffectiveDate = "" }));
        // An unparseable date gives a fault, reported by Service.Fault as the status name.
        Assert.Equal("InternalServerError", Service.Fault("GetDCRDoctorDetails", new { EmployeeID = "30001", EffectiveDate = "not a date" }));
        Assert.Equal("", Service.Post("getStayCity", new { Employee_id = "", EffectiveDate = "" }));
        // Unlike GetDCRDoctorDetails, an empty employee id here faults.
        Assert.Equal("InternalServerError", Service.Fault("GetSpeciality", new { EmployeeID = "", EffectiveDate = "" }));
        Assert.Equal("InternalServerError", Service.Fault("GetCallPlan", new { Employee_id = "30001", Date_Modified = "13/45/2026" }));
        // An unparseable FromDate yields neither "true" nor "false".
        string reply = Service.Post("ADDLEAVEDETAILS", new { Employee_ID = "30001", Leave_Type = "30001", Reason = "x", LeaveAvailable = "7", FromDate = "someday", ToDate = "2026-12-22", FromPeriod = "1", ToPeriod = "1", Duration = "1", PASS = "" });
        Assert.NotEqual("true", reply);
        Assert.NotEqual("false", reply);
        // Seed cleared the rep's leave applications, so a count of 0 shows the failed request
        // wrote nothing. COUNT(*) comes back as a long.
        Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM LEAVE_APPLICATION WHERE Emp_Id = 30001"));
        // ToDate before FromDate is refused with "false".
        Assert.Equal("false", Service.Post("ADDLEAVEDETAILS", new { Employee_ID = "30001", Leave_Type = "30001", Reason = "x", LeaveAvailable = "7", FromDate = "2026-12-22", ToDate = "2026-12-21", FromPeriod = "1", ToPeriod = "1", Duration = "1", PASS = "" }));
    }
}
