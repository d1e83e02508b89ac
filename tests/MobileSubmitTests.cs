/*
 * Drives the mobile reporting service end to end and checks its effects in the shared database, on
 * the web folder and on the captured SMS texts. Every test except the image upload calls Seed
 * first, which wipes all rows keyed 50000–59999 and rebuilds one company, one territory, one
 * market area, a doctor, a stockist, a nursing home, a brand with one SKU and three employees.
 * Requests go out as anonymous objects through Service.Post, whose string result is compared with
 * "true", "false", "" or an exception message. Service.Rows and Service.Column turn a JSON answer
 * into rows or one column's values. Service.Fault returns the HTTP status name of a failed call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using Xunit;

/// <summary>JALLALIO.UnlistedCallAndDaySubmit.cs and JALLALIO.SyncAndHelpers.cs through the started service (the SMS texts through the
/// stand-in of stubs/ExternalHosts on 127.0.0.1:8091). Rep 50001 and 50003 report to regional manager 50002.</summary>
public class MobileSubmitTests
{
    /// <summary>
    /// Each entry is "TABLE.COLUMN". Seed turns it into a range delete by replacing the dot, so
    /// "COMPANY.Company_id" becomes "DELETE FROM COMPANY WHERE Company_id BETWEEN 50000 AND 59999";
    /// the deletes run in this list's order.
    /// </summary>
    private static readonly string[] Keys =
    {
        "COMPANY.Company_id", "TEAM.TEAM_ID", "DESIGNATION.DesigId", "TERRITORY.TERRITORY_ID", "EMPLOYEE.EMPLOYEE_ID",
        "CITY_TOWN.CITYTOWN_ID", "MARKET_AREA.MARKETAREA_ID", "EMPLOYEE_MARKETAREA.EMPLOYEE_ID", "DOCTOR.DOCTOR_SL_NO",
        "STOCKIST.STOCKIST_ID", "NURSING_HOME.NH_SLNO", "BRAND.BRANDID", "SKU.SKU_ID", "SAMPLE_TYPE.Typeid", "BRAND_ORDER.BRAND_ORDER_ID",
        "REQUEST_TYPE.REQUEST_TYPE_ID", "APP_VERSION.VERSION_ID", "APP_SYNC_PARAMETER.Slno", "COMMUNICATION.CommunicationID",
        "COMMUNICATION_READ.Employee_id", "RATING_PARAMETER.PARAMETER_ID", "RATING_MASTER.RATING_ID", "DCR_MR_RATING.Employee_ID",
        "SECONDARY_SALES.Stockist_ID", "SFE_KPI.KPI_ID", "LEAVE_APPLICATION.LEAVE_ID", "HOLIDAY.HOLIDAY_ID", "TOUR_PLAN.TP_ID",
        "TOUR_PLAN_MARKETAREA.TP_ID", "GUIDELINE.GUIDELINE_ID", "DCR_JSON.Employee_ID", "TEMP_DCR.Employee_id",
        "TEMP_DCR_DOCTOR.Employee_id", "TEMP_DCR_UNLISTED_DOCTOR.Employee_ID", "TEMP_DCR_STOCKIST.Employee_id",
        "TEMP_DCR_STOCKIST_SAMPLE.Emp_ID", "TEMP_DCR_HOSPITAL.Employee_id"
    };

    /// <summary>
    /// Makes every test start from the same rows whatever earlier runs left behind, and confines
    /// its deletes to ids 50000–59999.
    /// </summary>
    private static void Seed()
    {
        // Product rows carry no employee, so they are reached through their call row and then the
        // DCR header. They must go before the call rows, or the join would find nothing and the
        // product rows would stay.
        foreach (string t in new[] { "DCR_DOCTOR_PRODUCT p JOIN DCR_DOCTOR c ON c.DCRDOCTOR_SLNO = p.DCRDOCTOR_SLNO", "DCR_UNLISTED_DOCTOR_PRODUCT p JOIN DCR_UNLISTED_DOCTOR c ON c.DCRUNLISTEDDOCTOR_SLNO = p.DCRUNLISTEDDOCTOR_SLNO",
            "DCR_STOCKIST_PRODUCT p JOIN DCR_STOCKIST c ON c.DCRSTOCKIST_SLNO = p.DCRSTOCKIST_SLNO", "DCR_HOSPITAL_PRODUCT p JOIN DCR_HOSPITAL c ON c.DCRHOSPITAL_SLNO = p.DCRHOSPITAL_SLNO" })
            Db.Exec("DELETE p FROM " + t + " JOIN DCR d ON d.DCR_SLNO = c.DCR_SLNO WHERE d.EMPLOYEE_ID BETWEEN 50000 AND 59999");
        // Call-level rows are removed next, still joined to DCR by employee range, before DCR
        // itself is deleted.
        foreach (string t in new[] { "DCR_DOCTOR", "DCR_UNLISTED_DOCTOR", "DCR_STOCKIST", "DCR_HOSPITAL", "DCR_MARKETAREA", "DCR_WORKEDWITH", "DCR_SUPPORTSTAFF", "DCR_DOCTOR_CAMPAIGN" })
            Db.Exec("DELETE c FROM " + t + " c JOIN DCR d ON d.DCR_SLNO = c.DCR_SLNO WHERE d.EMPLOYEE_ID BETWEEN 50000 AND 59999");
        // Admin report lines are found through their header, so they are deleted before
        // ADMIN_REPORT.
        Db.Exec(@"DELETE FROM DCR WHERE EMPLOYEE_ID BETWEEN 50000 AND 59999;
DELETE l FROM ADMIN_REPORT_LINE l JOIN ADMIN_REPORT h ON h.ADMIN_REPORT_ID = l.ADMIN_REPORT_ID WHERE h.Employee_id BETWEEN 50000 AND 59999;
DELETE FROM ADMIN_REPORT WHERE Employee_id BETWEEN 50000 AND 59999;");
        // Runs only after the joined deletes above, because those need the DCR and header rows
        // this loop may remove.
        foreach (string key in Keys)
            Db.Exec("DELETE FROM " + key.Replace(".", " WHERE ") + " BETWEEN 50000 AND 59999");
        // Employees 50001 and 50003 share designation 50001 and report to 50002, which has no
        // territory. Only 50001 starts with LDB_UPDATE 1 and a market-area mapping, and 50003 has
        // a NULL last name.
        Db.Exec(@"INSERT INTO COMPANY (Company_id, Name) VALUES (50001, 'MobSub Pharma');
INSERT INTO TEAM (TEAM_ID, Company_id, TEAM_NAME) VALUES (50001, 50001, 'Neuro');
INSERT INTO DESIGNATION (DesigId, Designation, DESIG_CODE, LEVEL_NO) VALUES (50001, 'Medical Rep', 'MR', 1), (50002, 'Regional Manager', 'RM', 2);
INSERT INTO TERRITORY (TERRITORY_ID, territory_name, Company_id) VALUES (50001, 'Nagpur HQ', 50001);
INSERT INTO EMPLOYEE (EMPLOYEE_ID, FIRSTNAME, LastName, username, DesigId, Company_id, TEAM_ID, REPORTINGTO, TERRITORY_ID, MOBILE, LDB_UPDATE) VALUES
 (50001, 'Asha', 'Rao', 'mobsub50001', 50001, 50001, 50001, 50002, 50001, '9850001', 1), (50002, 'Vikram', 'Das', 'mobsub50002', 50002, 50001, 50001, NULL, NULL, '9850002', 0),
 (50003, 'Kiran', NULL, 'mobsub50003', 50001, 50001, 50001, 50002, 50001, '9850003', 0);
INSERT INTO CITY_TOWN (CITYTOWN_ID, CITY_TOWN, TERRITORY_ID) VALUES (50001, 'Nagpur', 50001);
INSERT INTO MARKET_AREA (MARKETAREA_ID, MARKETAREA, CITYTOWN_ID, TERRITORY_ID) VALUES (50001, 'Sitabuldi', 50001, 50001);
INSERT INTO EMPLOYEE_MARKETAREA (EMPLOYEE_ID, MARKETAREA_ID) VALUES (50001, 50001);
INSERT INTO DOCTOR (DOCTOR_SL_NO, FIRST_NAME, LAST_NAME, CLASSIFICATION, MARKETAREA_ID) VALUES (50001, 'Meera', 'Joshi', 'A', 50001);
INSERT INTO STOCKIST (STOCKIST_ID, STOCKIST_NAME, TERRITORY_ID) VALUES (50001, 'Nagpur Dist', 50001);
INSERT INTO NURSING_HOME (NH_SLNO, NH_NAME, MARKETAREA_ID) VALUES (50001, 'City Care', 50001);
INSERT INTO BRAND (BRANDID, BRAND_NAME, Company_id) VALUES (50001, 'Neurofix', 50001);
INSERT INTO SKU (SKU_ID, SKU_NAME, BRANDID, Company_id) VALUES (50001, 'Neurofix 10mg', 50001, 50001);");
    }

    /// <summary>
    /// Builds an unlisted-doctor call for employee 50001 in which only the call id, the
    /// comma-separated worked-with flags and the '$'-separated "id|text" brand list vary.
    /// </summary>
    private static object Unlisted(string id, string worked, string brand)
    {
        // Sample packs id, quantity and type as "50001|2|1". The first test expects them in
        // Samples1_id, Samples1_qty and sample1type.
        return new { Employee_ID = "50001", team_ID = "50001", company_ID = "50001", DcrUnlistedDoctor_ID = id, Dcr_ID = "M50001", Doctor_Name = "Dr New Face",
            Speciality_ID = "", Classification = "B", Time = "10:30", Worked = worked, workedWithText = "RM", Brand = brand, Sample = "50001|2|1",
            DCRDate = "2026-03-10", Period = "1", ActivityType = "FW", CreationDateTime = "2026-03-10 10:35", HospitalID = "50001", HospitalName = "City Care",
            Birthday = "0", TIMEOFVISIT = "10:30", cityid = "50001", Remarks = "Met at clinic", calltype = "Physical" };
    }

    [Fact]
    public void UnlistedDoctorCallIsStagedOnceWithItsBrands()
    {
        // The call ids are the keys being checked, so the staging tables must be empty of them
        // first.
        Seed();
        // Four brand entries are sent, so the fourth pair "50004|d" is expected in slot 4 of the
        // current and competitive brand columns.
        Assert.Equal("true", Service.Post("AddUnlistedDoctorCall", Unlisted("U50001", "1,0,0,1,0,0,0,1", "50001|a$50002|b$50003|c$50004|d")));
        // Resending the same call id is answered "false" and does not add a second staged row. The
        // Single() below confirms this.
        Assert.Equal("false", Service.Post("AddUnlistedDoctorCall", Unlisted("U50001", "1,0,0,1,0,0,0,1", "50001|a")));
        var row = Db.Query("SELECT * FROM TEMP_DCR_UNLISTED_DOCTOR WHERE Employee_ID = 50001").Rows.Cast<System.Data.DataRow>().Single();
        // Eight flags "1,0,0,1,0,0,0,1" yield RM=Y, HO=Y, PMT=N, SELF=Y, so these four columns do
        // not take the first four flags in order.
        Assert.Equal("Y|Y|N|Y", row["Workedwith_RM"] + "|" + row["Workedwith_HO"] + "|" + row["Workedwith_PMT"] + "|" + row["Workedwith_SELF"]);
        Assert.Equal("50004|d|50001|2|1", row["CurrentBrands4_id"] + "|" + row["CompetitiveBrands4"] + "|" + row["Samples1_id"] + "|" + row["Samples1_qty"] + "|" + row["sample1type"]);
        Assert.Equal(new DateTime(2026, 3, 10), row["ACTIVITY_DATE"]);
        // With only two worked-with flags the service answers with the array-index exception text
        // instead of "true" or "false".
        Assert.Equal("Index was outside the bounds of the array.", Service.Post("AddUnlistedDoctorCall", Unlisted("U50002", "1,0", "")));
    }

    [Fact]
    public void SubmittingTheDayMovesItIntoTheMainTablesAndTextsTheObjections()
    {
        Seed();
        // Eight random hex characters make this run's objection text unique, so the SMS check
        // below cannot match a text captured by an earlier run.
        string token = Guid.NewGuid().ToString("N").Substring(0, 8);
        // Stages one full field day: one listed doctor with a brand and a sample, one unlisted
        // doctor, one stockist with 20 units and one hospital. The second argument is bound to @p0
        // as the objection text.
        Db.Exec(@"INSERT INTO TEMP_DCR (Dcr_ID, Employee_id, team_ID, company_ID, DCRDate, ACTIVITY_DATE, Period, ActivityType, placeOfWorkId, listedCount)
 VALUES ('M50001', 50001, 50001, 50001, '2026-03-10', '2026-03-10', '1', 'FW', 50001, 1);
INSERT INTO TEMP_DCR_DOCTOR (DcrDoctor_ID, Dcr_ID, Employee_id, Doctor_Sl_No, TimeOfVisit, Workedwith_RM, Workedwith_PMT, ACTIVITY_DATE, Period, Objection, Request,
 RequestByDate, CurrentBrands1_id, CompetitiveBrands1, Samples1_id, Samples1_qty) VALUES ('D50001', 'M50001', 50001, 50001, '10:00', 'Y', 'N', '2026-03-10', '1',
 @p0, 'More samples', '2026-03-20', '50001', 'Works fast', '50001', '3');
INSERT INTO TEMP_DCR_UNLISTED_DOCTOR (DcrUnlistedDoctor_ID, Dcr_ID, Employee_ID, Doctor_Name, ACTIVITY_DATE, Period, Samples1_id, Samples1_qty)
 VALUES ('U50001', 'M50001', 50001, 'Dr New Face', '2026-03-10', '1', '50001', '1');
INSERT INTO TEMP_DCR_STOCKIST (DcrStockist_ID, Dcr_ID, Employee_id, Stockiest_Sl_No, ACTIVITY_DATE, Period) VALUES ('S50001', 'M50001', 50001, 50001, '2026-03-10', '1');
INSERT INTO TEMP_DCR_STOCKIST_SAMPLE (Dcr_ID, STOKIST_ID, Sample_id, Qty, Emp_ID) VALUES ('M50001', 'S50001', 50001, 20, 50001);
INSERT INTO TEMP_DCR_HOSPITAL (DcrChemist_ID, Dcr_ID, Employee_id, HOSPITALID, ACTIVITY_DATE, Period, DOCTORS) VALUES ('H50001', 'M50001', 50001, 50001, '2026-03-10', '1', 'Dr Rao');",
            "Price too high " + token);
        // Type "1" asks the service to move the staged day into the DCR tables.
        Assert.Equal("true", Service.Post("GetMainTable", new { Employee_id = "50001", ActivityDate = "2026-03-10", ActivityPeriod = "1", Type = "1" }));
        // Expected fields: 1 doctor, 1 unlisted doctor, 1 stockist, 1 nursing home and 2 doctor
        // product lines (one brand plus one sample). The stockist quantity sums to 20. The
        // doctor's RM flag appears as worked-with id 50002, the manager, and the worked market is
        // 50001.
        Assert.Equal("1|1|1|1|2|20|50002|50001", Db.Scalar(@"SELECT CONCAT_WS('|', d.NO_OF_DOCTORS, (SELECT COUNT(*) FROM DCR_UNLISTED_DOCTOR x WHERE x.DCR_SLNO = d.DCR_SLNO),
 d.NO_OF_STOCKIST, d.NO_OF_NURSINHOME, (SELECT COUNT(*) FROM DCR_DOCTOR_PRODUCT p JOIN DCR_DOCTOR c ON c.DCRDOCTOR_SLNO = p.DCRDOCTOR_SLNO WHERE c.DCR_SLNO = d.DCR_SLNO),
 (SELECT SUM(p.QTY) FROM DCR_STOCKIST_PRODUCT p JOIN DCR_STOCKIST c ON c.DCRSTOCKIST_SLNO = p.DCRSTOCKIST_SLNO WHERE c.DCR_SLNO = d.DCR_SLNO),
 (SELECT GROUP_CONCAT(w.WORKED_WITH_ID) FROM DCR_WORKEDWITH w WHERE w.DCR_SLNO = d.DCR_SLNO), (SELECT GROUP_CONCAT(m.MARKET_ID) FROM DCR_MARKETAREA m WHERE m.DCR_SLNO = d.DCR_SLNO))
 FROM DCR d WHERE d.EMPLOYEE_ID = 50001 AND d.ACTIVITY_DATE = '2026-03-10' AND d.ACTIVITY_PERIOD = 1"));
        // Staged doctor rows are removed once the day has been moved.
        Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM TEMP_DCR_DOCTOR WHERE Employee_id = 50001"));
        // Reads the moved day back through the data layer directly, bypassing the service, to
        // confirm the doctor link survived the move.
        Assert.Equal("50001", DCR_DAL.Get_DCR_Doctors_Added(50001, "2026-03-10", 1).Tables[0].Rows[0]["DOCTOR_SL_NO"].ToString());
        // The captured SMS log is read as one string, so the check below is a substring match
        // across all texts logged so far.
        string texts = new WebClient().DownloadString("http://127.0.0.1:8091/sms");
        // The objection text goes to the manager's mobile. It names the doctor, the market area
        // and the employee, with dates written day-month-year and lines separated by "\n".
        Assert.Contains("To: 9850002\nDr Name : Meera Joshi\nSL NO : 50001\nAct Date: 10-03-2026\nObjection : Price too high " + token + "\nReq :More samples\nReq Date :20-03-2026\nAREA :Sitabuldi\nEmp Name :Asha Rao", texts);
        // The same day and period with Type "0" is answered "false" once the move above has
        // happened.
        Assert.Equal("false", Service.Post("GetMainTable", new { Employee_id = "50001", ActivityDate = "2026-03-10", ActivityPeriod = "1", Type = "0" }));
    }

    [Fact]
    public void RawDayReportJsonIsKeptForAKnownEmployee()
    {
        Seed();
        // The JSON body is stored unchanged in DCR_JSON, as the next assertion reads it back byte
        // for byte.
        Assert.Equal("true", Service.Post("sendDcrJsonData", new { Employee_ID = "50001", ActivityDate = "2026-03-10", SubmitedDate = "2026-03-10 19:00", JsonDcr = "{\"calls\":[1,2]}" }));
        Assert.Equal("{\"calls\":[1,2]}", Db.Scalar("SELECT JsonDcr FROM DCR_JSON WHERE Employee_ID = 50001"));
        // 59999 is inside the wiped range but never seeded, so an unknown employee is answered
        // "false".
        Assert.Equal("false", Service.Post("sendDcrJsonData", new { Employee_ID = "59999", ActivityDate = "2026-03-10", SubmitedDate = "", JsonDcr = "{}" }));
    }

    [Fact]
    public void PastReportsListAndOneDaysCalls()
    {
        Seed();
        // Inserts one posted day directly with one doctor call and one stockist call.
        Db.Exec(@"INSERT INTO DCR (DCR_SLNO, EMPLOYEE_ID, ACTIVITY_DATE, ACTIVITY_PERIOD, STATUS, CITYTOWN_ID, CREATED_DATE) VALUES (50001, 50001, '2026-03-09', 1, 1, 50001, '2026-03-09 20:00');
INSERT INTO DCR_DOCTOR (DCR_SLNO, DOCTOR_SL_NO, TimeOfVisit, Objection) VALUES (50001, 50001, '11:00', 'None');
INSERT INTO DCR_STOCKIST (DCR_SLNO, STOCKIST_ID, TimeOfVisit) VALUES (50001, 50001, '16:00');");
        // A report one day before the requested day is listed, with the place taken from its city
        // and one listed and one stockist call counted.
        var view = Service.Rows(Service.Post("GetDCRView", new { Employee_id = "50001", EffectiveDate = "2026-03-01" })).Single();
        Assert.Equal("50001|2026-03-09|Nagpur|1|1", view["DAILYREPORT_SLNO"] + "|" + view["ActivityDate"] + "|" + view["PlaceOfWork"] + "|" + view["listedCount"] + "|" + view["stockistCount"]);
        // No reports from the requested day onward, so the view comes back as an empty string
        // rather than an empty list.
        Assert.Equal("", Service.Post("GetDCRView", new { Employee_id = "50001", EffectiveDate = "2026-03-10" }));
        // An empty condition returns both call kinds, doctor first and then stockist.
        Assert.Equal(new[] { "D", "S" }, Service.Column(Service.Post("GetReportView", new { Employee_id = "50001", ActivityDate = "2026-03-09", Condition = "" }), "CallType"));
        // Condition "D" keeps doctor calls only, with the name joined from DOCTOR's first and last
        // name.
        Assert.Equal(new[] { "Meera Joshi" }, Service.Column(Service.Post("GetReportView", new { Employee_id = "50001", ActivityDate = "2026-03-09", Condition = "D" }), "Name"));
        // A date that cannot be parsed fails the whole request with HTTP 500 instead of a "false"
        // body.
        Assert.Equal("InternalServerError", Service.Fault("GetReportView", new { Employee_id = "50001", ActivityDate = "9th March", Condition = "D" }));
    }

    [Fact]
    public void SyncInstructionsAreConsumedOnceAndVersionIsTheLatest()
    {
        Seed();
        // One sync instruction per rep, and two versions: one released now and one dated thirty
        // days ahead.
        Db.Exec(@"INSERT INTO APP_SYNC_PARAMETER (Slno, EmployeeId, PARAMETER_NAME) VALUES (50001, 50001, 'DOCTORS'), (50002, 50003, 'STOCKISTS');
INSERT INTO APP_VERSION (VERSION_ID, appversion, RELEASE_DATE) VALUES (50001, '9.5.1', NOW()), (50002, '9.6.0', NOW() + INTERVAL 30 DAY);");
        // Only the caller's own instruction row is returned.
        Assert.Equal(new[] { "50001" }, Service.Column(Service.Post("GetParameter", new { Employee_id = "50001" }), "Slno"));
        // Slno 50002 belongs to employee 50003, so marking it from 50001 is answered "false".
        Assert.Equal("false", Service.Post("GetParameterUpdate", new { Employee_id = "50001", SlNo = "50002" }));
        Assert.Equal("true", Service.Post("GetParameterUpdate", new { Employee_id = "50001", SlNo = "50001" }));
        // A consumed instruction is no longer offered, leaving an empty string.
        Assert.Equal("", Service.Post("GetParameter", new { Employee_id = "50001" }));
        // The seeded LDB_UPDATE of 1 is reported as "true" and reset to 0 by the same call, as the
        // next assertion shows.
        Assert.Equal("true", Service.Post("GetldbUpdateStatus", new { Employee_id = "50001" }));
        Assert.Equal(0, Convert.ToInt32(Db.Scalar("SELECT LDB_UPDATE FROM EMPLOYEE WHERE EMPLOYEE_ID = 50001")));
        Assert.Equal("false", Service.Post("GetldbUpdateStatus", new { Employee_id = "59999" }));
        // The first version row is the one released now, not the one dated in the future.
        Assert.Equal("9.5.1", Service.Rows(Service.Post("syncVersion", new { }))[0]["appversion"]);
    }

    [Fact]
    public void MessagesAreReadOnceAndThePadShowsNewOnes()
    {
        Seed();
        // Message 50002 has no employee and so is addressed company-wide. 50001 is older and
        // addressed to 50001, and 50003 is addressed to 50003 only.
        Db.Exec(@"INSERT INTO COMMUNICATION (CommunicationID, SUBJECT, MESSAGE, Company_id, EMPLOYEE_ID, CREATED_DATE) VALUES
 (50001, 'Target', 'Meet your target', 50001, 50001, '2025-12-01'), (50002, 'Circular', 'New launch', 50001, NULL, '2026-02-01'),
 (50003, 'Private', 'For Kiran', 50001, 50003, '2026-02-01');");
        // Newest first, and another employee's private message is left out.
        Assert.Equal(new[] { "50002", "50001" }, Service.Column(Service.Post("Getmessages", new { Employee_id = "50001" }), "CommunicationID"));
        Assert.Equal("true", Service.Post("Addmessage", new { Employee_id = "50001", CommunicationID = "50001" }));
        // A second read mark for the same message is answered "false".
        Assert.Equal("false", Service.Post("Addmessage", new { Employee_id = "50001", CommunicationID = "50001" }));
        // Marking another employee's private message as read is refused.
        Assert.Equal("false", Service.Post("Addmessage", new { Employee_id = "50001", CommunicationID = "50003" }));
        // Read flags follow the same newest-first order, so only the older, now-read message shows
        // 1.
        Assert.Equal(new[] { "0", "1" }, Service.Column(Service.Post("Getmessages", new { Employee_id = "50001" }), "IsRead"));
        // The pad keeps only messages created after the effective date that reach this employee,
        // which leaves the company-wide one.
        Assert.Equal(new[] { "New launch" }, Service.Column(Service.Post("GetCommunicationPad", new { Employee_id = "50001", EffectiveDate = "2026-01-01" }), "MESSAGE"));
    }

    [Fact]
    public void ManagerRatesATeamMembersReport()
    {
        Seed();
        // A DCR header is inserted without other columns so that the rating has an existing report
        // number to point at.
        Db.Exec(@"INSERT INTO RATING_PARAMETER (PARAMETER_ID, PARAMETER_NAME) VALUES (50001, 'Call quality');
INSERT INTO RATING_MASTER (RATING_ID, RATING_NAME, RATING_VALUE) VALUES (50001, 'Good', 4);
INSERT INTO DCR (DCR_SLNO, EMPLOYEE_ID, ACTIVITY_DATE) VALUES (50001, 50001, '2026-03-09');");
        Assert.Contains("Call quality", Service.Column(Service.Post("GetRatingMaster", new { EffectiveDate = "" }), "PARAMETER_NAME"));
        // The manager's list holds both reps whose REPORTINGTO is 50002.
        Assert.Equal(new[] { "50001", "50003" }, Service.Column(Service.Post("GetEmployeeList", new { Employee_id = "50002", EffectiveDate = "" }), "EMPLOYEE_ID"));
        // Both employees are asked for but only 50001 has a market-area mapping, so one area comes
        // back.
        Assert.Equal(new[] { "Sitabuldi" }, Service.Column(Service.Post("GetMarketAreaEmployees", new { EmployeeIds = "50001,50003", EffectiveDate = "2026-03-10" }), "MARKETAREA"));
        // An empty effective date is not tolerated here, and the body is the DateTime parse
        // message.
        Assert.Equal("String was not recognized as a valid DateTime.", Service.Post("GetMarketAreaEmployees", new { EmployeeIds = "50001", EffectiveDate = "" }));
        var rating = new { Employee_ID = "50002", DAILYREPORT_SLNO = "50001", PARAMETER_ID = "50001", RATING_ID = "50001", REMARKS = "Good coverage", CREATEDDATE = "2026-03-11" };
        Assert.Equal("true", Service.Post("ADD_DCR_MR_RATING", rating));
        Assert.Equal("Good coverage", Db.Scalar("SELECT REMARKS FROM DCR_MR_RATING WHERE Employee_ID = 50002 AND DAILYREPORT_SLNO = 50001"));
        // Report 59999 does not exist, so the rating is refused with "false".
        Assert.Equal("false", Service.Post("ADD_DCR_MR_RATING", new { Employee_ID = "50002", DAILYREPORT_SLNO = "59999", PARAMETER_ID = "50001", RATING_ID = "50001", REMARKS = "", CREATEDDATE = "2026-03-11" }));
    }

    [Fact]
    public void StockAndSalesStatementHeaderIsWrittenPerStockistAndMonth()
    {
        Seed();
        // Every call uses the same SSS_ID, year and month. Only the stockist and the submitted
        // flag vary.
        Func<string, string, string> add = (stockist, submitted) => Service.Post("ADD_STOCK_SALES_MASTER", new { SSS_ID = "50001", STOCKIST_ID = stockist,
            CREATED_DATE = "2026-03-01", YEAR = "2026", MONTH = "2", SUBMITTED_STATUS = submitted, SYNCH_STATUS = "True", SUBMITTED_DATE = "2026-03-05", SSS_CUTOFDATE = "10" });
        Assert.Equal("true", add("50001", "False"));
        // Posting the same stockist and month again is accepted and updates the header instead of
        // adding a row.
        Assert.Equal("true", add("50001", "True"));
        // One header row remains, with the later submitted status stored as 1. The employee is
        // 50001 although the request carries none, and the cut-off day is kept.
        Assert.Equal("1|50001|1|10", Db.Scalar("SELECT CONCAT_WS('|', COUNT(*), MAX(Employee_ID), MAX(SUBMITTED_STATUS), MAX(SSS_CUTOFDATE)) FROM SECONDARY_SALES WHERE Stockist_ID = 50001 AND Year = 2026 AND Month = 2"));
        // An unseeded stockist is answered "false".
        Assert.Equal("false", add("59999", "True"));
        // The boolean fields must be written as "True" or "False". Passing "1" makes the request
        // fail with HTTP 500.
        Assert.Equal("InternalServerError", Service.Fault("ADD_STOCK_SALES_MASTER", new { SSS_ID = "50001", STOCKIST_ID = "50001", CREATED_DATE = "2026-03-01", YEAR = "2026", MONTH = "2", SUBMITTED_STATUS = "1", SYNCH_STATUS = "1", SUBMITTED_DATE = "2026-03-05", SSS_CUTOFDATE = "10" }));
    }

    [Fact]
    public void MastersAndKpisForTheEmployee()
    {
        Seed();
        // Two KPI rows are seeded: a recent month with 30 of 40 achieved and an older month.
        Db.Exec(@"INSERT INTO SAMPLE_TYPE (Typeid, TYPE_NAME) VALUES (50001, 'Physician sample');
INSERT INTO REQUEST_TYPE (REQUEST_TYPE_ID, REQUEST_TYPE) VALUES (50001, 'Literature request');
INSERT INTO BRAND_ORDER (BRAND_ORDER_ID, TEAM_ID, BRANDID, SEQ_NO) VALUES (50001, 50001, 50001, 1);
INSERT INTO SFE_KPI (KPI_ID, EMPLOYEE_ID, YEAR, MONTH, KPI_NAME, TARGET, ACHIEVED) VALUES (50001, 50001, 2026, 2, 'Doctor coverage', 40, 30), (50002, 50001, 2025, 12, 'Old', 1, 1);");
        // City and material lookups are reached through the employee's territory, with an empty
        // effective date accepted.
        Assert.Equal(new[] { "Nagpur" }, Service.Column(Service.Post("GetCityMaster", new { EmployeeID = "50001", EffectiveDate = "" }), "CITY_TOWN"));
        Assert.Contains("Neurofix 10mg", Service.Column(Service.Post("GetMaterial", new { EmployeeID = "50001", EffectiveDate = "" }), "SKU_NAME"));
        Assert.Equal(new[] { "Neurofix" }, Service.Column(Service.Post("GetBrandOrderMapping", new { Employee_id = "50001" }), "BRAND_NAME"));
        // A non-numeric employee id is answered "false" rather than failing.
        Assert.Equal("false", Service.Post("GetBrandOrderMapping", new { Employee_id = "Asha" }));
        Assert.Contains("Literature request", Service.Column(Service.Post("GetRequestType", new { }), "REQUEST_TYPE"));
        Assert.Contains("Physician sample", Service.Column(Service.Post("sampletype", new { }), "TYPE_NAME"));
        // Only the recent KPI row is returned, and its percent is 30 / 40 × 100 with two decimals,
        // giving 75.00.
        Assert.Equal(new[] { "Doctor coverage|75.00" }, Service.Rows(Service.Post("GETspGetKpiData_Localapp", new { EmployeeID = "50001" })).Select(r => r["KPI_NAME"] + "|" + r["ACHIEVED_PERCENT"]));
    }

    [Fact]
    public void LeaveAndHolidayCloseADate()
    {
        Seed();
        // Leave 50001 is approved ('A') across two days. Leave 50002 has status 'R' for a single
        // day, and one company holiday is seeded.
        Db.Exec(@"INSERT INTO LEAVE_APPLICATION (LEAVE_ID, Emp_Id, Leave_Type, FDate, TDate, STATUS) VALUES (50001, 50001, 1, '2026-03-16', '2026-03-17', 'A'), (50002, 50001, 1, '2026-03-19', '2026-03-19', 'R');
INSERT INTO HOLIDAY (HOLIDAY_ID, HOLIDAY_DATE, HOLIDAY_NAME, Company_id) VALUES (50001, '2026-03-20', 'Gudi Padwa', 50001);");
        // A date inside the approved leave range returns that leave.
        Assert.Equal(new[] { "50001" }, Service.Column(Service.Post("checkleavestatus", new { EmployeeID = "50001", EffectiveDate = "2026-03-17" }), "LEAVE_ID"));
        // The day covered only by the 'R' leave returns nothing.
        Assert.Equal("", Service.Post("checkleavestatus", new { EmployeeID = "50001", EffectiveDate = "2026-03-19" }));
        Assert.Equal(new[] { "Gudi Padwa" }, Service.Column(Service.Post("checkholidaystatus", new { EmployeeID = "50001", EffectiveDate = "2026-03-20" }), "HOLIDAY_NAME"));
        Assert.Equal("", Service.Post("checkholidaystatus", new { EmployeeID = "50001", EffectiveDate = "2026-03-18" }));
        // An unparseable date fails with HTTP 500.
        Assert.Equal("InternalServerError", Service.Fault("checkholidaystatus", new { EmployeeID = "50001", EffectiveDate = "someday" }));
    }

    [Fact]
    public void TourPlanDaysChangedSinceTheLastDownload()
    {
        Seed();
        // The plan day was last modified before the first cut-off below and before the second.
        Db.Exec(@"INSERT INTO TOUR_PLAN (TP_ID, EMPLOYEE_ID, TP_DATE, DAY, MONTH, YEAR, CITYTOWN_ID, STATUS, Date_Modified) VALUES (50001, 50001, '2026-03-10', 10, 3, 2026, 50001, 2, '2026-02-25');
INSERT INTO TOUR_PLAN_MARKETAREA (TP_ID, MARKET_ID) VALUES (50001, 50001);");
        // Rows changed after Date_Modified are returned with the city name and the market ids
        // joined into one string.
        var day = Service.Rows(Service.Post("GetTourPlan", new { Employee_id = "50001", Date_Modified = "2026-02-01" })).Single();
        Assert.Equal("2026-03-10|Nagpur|50001", day["TP_DATE"] + "|" + day["CITY_TOWN"] + "|" + day["MARKET_IDS"]);
        // A cut-off after the last change returns an empty string.
        Assert.Equal("", Service.Post("GetTourPlan", new { Employee_id = "50001", Date_Modified = "2026-03-01" }));
    }

    /// <summary>
    /// Walks up from the test binaries until a folder holds web/JALLALIO.svc and returns that web
    /// folder. If no folder matches, the walk ends at a null directory and Path.Combine throws.
    /// </summary>
    private static string WebRoot()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        // The trailing '/' is trimmed first because GetDirectoryName of a path ending in a
        // separator returns the same folder, which would loop forever.
        while (!File.Exists(Path.Combine(dir, "web", "JALLALIO.svc")))
            dir = Path.GetDirectoryName(dir.TrimEnd('/'));
        return Path.Combine(dir, "web");
    }

    [Fact]
    public void GuidelinesJoinTheInstructionsOfTheirXmlFile()
    {
        Seed();
        // Only 50001's guideline file is written below. 50003's guideline names mobsub50002, for
        // which no file is created.
        Db.Exec("INSERT INTO GUIDELINE (GUIDELINE_ID, XMLContentName, Need_Acceptance, EMPLOYEE_ID) VALUES (50001, 'mobsub50001', 'Y', 50001), (50002, 'mobsub50002', 'N', 50003)");
        Directory.CreateDirectory(Path.Combine(WebRoot(), "UCPMP"));
        File.WriteAllText(Path.Combine(WebRoot(), "UCPMP", "mobsub50001.xml"), "<Guide><Instructions><i>Carry samples</i><i>Log calls</i></Instructions><Instructions><i>Submit daily</i></Instructions></Guide>");
        // Posts raw JSON and deserializes the list itself instead of using Service.Post, then
        // reads each guideline as a dictionary.
        Func<string, List<Dictionary<string, object>>> get = emp =>
        {
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                return new JavaScriptSerializer().Deserialize<List<Dictionary<string, object>>>(client.UploadString(Service.Url + "GetGuidliness", "{\"Employee_id\":\"" + emp + "\"}"));
            }
        };
        var mine = get("50001").Single();
        // Every <i> from every Instructions element is joined with commas in document order, and
        // the Need_Acceptance flag is passed through.
        Assert.Equal("mobsub50001|Carry samples,Log calls,Submit daily|Y", mine["guidelineId"] + "|" + mine["guidelineMsg"] + "|" + mine["needAcceptance"]);
        // A guideline whose XML file is not written here comes back with guidelineId "exp".
        Assert.Equal("exp", get("50003").Single()["guidelineId"]);
        // The file is removed so later runs start without it. If an assertion above fails first,
        // this line never runs.
        File.Delete(Path.Combine(WebRoot(), "UCPMP", "mobsub50001.xml"));
    }

    [Fact]
    public void UploadedImageLandsInTheCustomerImagesFolder()
    {
        // No Seed here, since this test touches only the CustomerImages folder.
        string file = Path.Combine(WebRoot(), "CustomerImages", "mobsub50001.jpg");
        // Removes any file left by an earlier run so the read below proves this upload wrote it.
        // File.Delete does not throw when the file is absent.
        File.Delete(file);
        // The body is base64 and the service writes the decoded bytes to documentname.ext.
        Assert.Equal("true", Service.Post("imageupload", new { UPLOAD = Convert.ToBase64String(Encoding.UTF8.GetBytes("photo bytes")), ext = "jpg", documentname = "mobsub50001" }));
        Assert.Equal("photo bytes", File.ReadAllText(file));
        File.Delete(file);
        // Text that is not base64 is answered with a message instead of "true" and is not written.
        Assert.StartsWith("Re uploaded document Or check file", Service.Post("imageupload", new { UPLOAD = "not base64!", ext = "jpg", documentname = "mobsub50001" }));
        // A file that is not an image is not written.
        Assert.StartsWith("Re uploaded document Or check file", Service.Post("imageupload", new { UPLOAD = Convert.ToBase64String(Encoding.UTF8.GetBytes("notes")), ext = "txt", documentname = "mobsub50001" }));
        // Checks that the refused text upload left no file behind.
        Assert.False(File.Exists(Path.Combine(WebRoot(), "CustomerImages", "mobsub50001.txt")));
    }

    [Fact]
    public void AdminDayLinesShareOneReport()
    {
        Seed();
        // Each operation sends the same report number, employee, place, date, work and
        // worked-with. Only the operation name and its line field vary, and the line field holds
        // "$"-separated "text|text" pairs.
        Func<string, string, string, string> post = (op, member, lines) => Service.Post(op, new Dictionary<string, string> { { "DCR_SLNO", "A50001" },
            { "Employee_id", "50001" }, { "place", "Nagpur office" }, { "ActivityDate", "2026-03-12" }, { "Admin_Work", "Review" }, { "Admin_WorkWith", "Vikram" }, { member, lines } });
        // Two pairs produce two EMAIL lines.
        Assert.Equal("true", post("Admin_Report_Insert_Email_TO", "Email_TO", "Head office|Sent figures$HR|Leave plan"));
        Assert.Equal("true", post("Admin_Report_MIS_spilit", "MIS_Data", "Sales MIS|Updated"));
        Assert.Equal("true", post("Admin_Report_Activity_Name", "Activity_Name", "Stock audit|Done"));
        // All three operations add lines to one header, and the lines appear in insert order: two
        // EMAIL lines, then MIS, then ACTIVITY.
        Assert.Equal("1|EMAIL,EMAIL,MIS,ACTIVITY|Nagpur office", Db.Scalar(@"SELECT CONCAT_WS('|', COUNT(DISTINCT h.ADMIN_REPORT_ID), GROUP_CONCAT(l.LINE_TYPE ORDER BY l.ADMIN_REPORT_LINE_ID), MAX(h.place))
 FROM ADMIN_REPORT h JOIN ADMIN_REPORT_LINE l ON l.ADMIN_REPORT_ID = h.ADMIN_REPORT_ID WHERE h.Employee_id = 50001"));
        // A line value without '|' is answered with the array-index exception text.
        Assert.Equal("Index was outside the bounds of the array.", post("Admin_Report_MIS_spilit", "MIS_Data", "No remarks"));
    }
}
