/*
 * Exercises the field-work operations by posting to the running service: secondary sales, RCPA,
 * leave rules, DCR unlock requests, geo-tagging, e-detailing, manager joint work and
 * notifications. The constructor, which xUnit runs before every test, deletes each row keyed
 * 60000–69999 in the listed tables and inserts one company with a manager and two reps, so tests
 * do not see each other's writes. Rows and Emp shorten the common request, and the geo-tag test
 * starts the ExternalHosts process through MapStandIn when the map endpoint does not answer,
 * killing it afterwards only if it started it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using Xunit;

/// <summary>The field-work operations of JALLALIO.SalesRcpaLeave.cs and JALLALIO.GeoTagAndEDetailing.cs, posted to the started service.</summary>
public class MobileFieldWorkTests
{
    /// <summary>
    /// Range suffix shared by every cleanup delete, keeping this file's rows apart from other test
    /// files'.
    /// </summary>
    const string Mine = " BETWEEN 60000 AND 69999";
    // 60001 manager (HQ 60003); 60002 rep (HQ 60001, company 60001); 60003 rep (HQ 60002)
    static readonly string Rep = "60002";

    /// <summary>
    /// Cleanup runs before the inserts, so rows a previous test wrote, including staged and
    /// committed sales, RCPA and lock rows, never leak into the next test.
    /// </summary>
    public MobileFieldWorkTests()
    {
        // Entries are "TABLE KEY_COLUMN"; the space becomes " WHERE " below. Some tables are keyed
        // by employee rather than by their own id, so that rows the service created for the rep
        // are cleared too.
        string[] keys = { "EMPLOYEE EMPLOYEE_ID", "EMPLOYEE_TERRITORY EMPLOYEE_ID", "TERRITORY TERRITORY_ID", "STOCKIST STOCKIST_ID",
            "SKU SKU_ID", "BRAND BRANDID", "CHEMIST CHEMIST_ID", "CHEMIST_DOCTOR CHEMIST_ID", "DOCTOR DOCTOR_SL_NO",
            "EMPLOYEE_DOCTOR EMPLOYEE_ID", "MARKET_INTELLIGENCE MRKTINTELIGENCEID", "tblPicklist_MASTER TID", "tblPicklist_VALUE PID",
            "tblLeaveMaster employee_id", "LEAVE_BALANCE EMPLOYEE_ID", "LEAVE_APPLICATION Emp_Id", "HOLIDAY HOLIDAY_ID",
            "NOTIFICATION EmployeeId", "NURSING_HOME NH_SLNO", "NURSING_HOME_DOCTOR NH_SLNO", "CALL_PLAN_ACTIVITY ActivityID",
            "CALL_PLAN_CATEGORY CategoryID", "CAMPAIGN Event_ID", "SPECIALITY_BRAND BRANDID", "EDETAIL_GROUP GROUPID",
            "EDETAIL_DETAILING_TO DETAILINGTOID", "EDETAIL_FILETYPE FILETYPEID", "EDETAIL_CONTENT CONTENTID", "EDETAIL_FEEDBACK FEEDBCKID",
            "EMPLOYEE_SAMPLE_BALANCE EMPLOYEE_ID", "PRIMARY_SALES PRIMARY_SALES_ID", "SS_PARAMETER SS_PARAMETER_ID",
            "TEMP_SECONDARY_SALES Employee_ID", "TEMP_SECONDARY_SALES_PRODUCT Employee_ID", "SECONDARY_SALES Employee_ID",
            "SECONDARY_SALES_PRODUCT Employee_ID", "TEMP_RCPA Employee_ID", "RCPA Employee_ID", "RCPA_MRKT_INTELLIGENCE Employee_ID",
            "DCR_LOCK EMPLOYEE_ID", "LOCATION_INFO Employee_ID", "DCR_EDETAIL Employee_ID" };
        foreach (string k in keys)
            Db.Exec("DELETE FROM " + k.Replace(" ", " WHERE ") + Mine);
        // All inserts run as one batch joined with semicolons. Rep 60002 reports to manager 60001
        // and sits in territory 60001, and rep 60003 sits in territory 60002, which the territory
        // filters below rely on.
        Db.Exec(string.Join(";", new[] {
            "INSERT INTO EMPLOYEE (EMPLOYEE_ID, FIRSTNAME, LastName, username, Company_id, TEAM_ID, REPORTINGTO, TERRITORY_ID, STATE_ID) VALUES " +
            "(60001, 'Mani', 'Iyer', 'mc_60001', 60001, 60001, NULL, 60003, 60001), (60002, 'Ravi', 'Nair', 'mc_60002', 60001, 60001, 60001, 60001, 60001), " +
            "(60003, 'Sita', 'Das', 'mc_60003', 60001, 60001, 60001, 60002, 60001)",
            "INSERT INTO TERRITORY (TERRITORY_ID, territory_name) VALUES (60001, 'MC Pune'), (60002, 'MC Nashik'), (60003, 'MC West')",
            "INSERT INTO STOCKIST (STOCKIST_ID, STOCKIST_NAME, TERRITORY_ID) VALUES (60001, 'MC Agency', 60001)",
            "INSERT INTO SKU (SKU_ID, SKU_NAME) VALUES (60001, 'MC Statin 10'), (60002, 'MC Statin 20')",
            "INSERT INTO SS_PARAMETER (SS_PARAMETER_ID, Company_id, FIELD_NAME, SSS_CUTOFDATE) VALUES (60001, 60001, 'Receipt', 10)",
            "INSERT INTO PRIMARY_SALES (PRIMARY_SALES_ID, TERRITORY_ID, SKU_ID, MONTH, YEAR, QTY, VALUE) VALUES " +
            "(60001, 60001, 60001, 12, 2026, 10, 100), (60002, 60001, 60001, 12, 2026, 5, 50), (60003, 60002, 60001, 12, 2026, 7, 70)",
            "INSERT INTO BRAND (BRANDID, BRAND_NAME, Company_id, IS_COMPETITOR, OWN_BRANDID, Molecule) VALUES " +
            "(60001, 'MC Statin', 60001, 0, NULL, 'Atorvastatin'), (60002, 'Rival Statin', NULL, 1, 60001, 'Atorvastatin')",
            "INSERT INTO CHEMIST (CHEMIST_ID, CHEMIST_NAME, TERRITORY_ID) VALUES (60001, 'MC Meds', 60001)",
            "INSERT INTO DOCTOR (DOCTOR_SL_NO, FIRST_NAME, POTENTIAL, NH_SLNO) VALUES (60001, 'Asha', 'High', NULL), (60002, 'Ben', 'Low', 60001)",
            "INSERT INTO EMPLOYEE_DOCTOR (EMPLOYEE_ID, DOCTOR_SL_NO) VALUES (60002, 60001), (60002, 60002)",
            "INSERT INTO CHEMIST_DOCTOR (CHEMIST_ID, DOCTOR_SL_NO) VALUES (60001, 60001)",
            "INSERT INTO MARKET_INTELLIGENCE (MRKTINTELIGENCEID, MRKTINTELIGENCE) VALUES (60001, 'Competitor schemes')",
            "INSERT INTO tblPicklist_MASTER (TID, PICKLIST_NAME, COMPANY_ID) VALUES (60001, 'LEAVE_TYPE', 60001)",
            "INSERT INTO tblPicklist_VALUE (PID, TID, VALUE, SORT_ORDER) VALUES (60001, 60001, 'Casual Leave', 2), (60002, 60001, 'Sick Leave', 1)",
            "INSERT INTO tblLeaveMaster (LEAVE_MASTER_ID, employee_id, leave_type, periodicity) VALUES (60001, 60002, 60001, 'Yearly')",
            "INSERT INTO LEAVE_BALANCE (EMPLOYEE_ID, LEAVE_TYPE, YEAR, OPENING, CREDITED) VALUES (60002, 60001, 2026, 2, 10)",
            "INSERT INTO LEAVE_APPLICATION (LEAVE_ID, Emp_Id, Leave_Type, FDate, TDate, FPreiod, TPeriod, Duration, STATUS) VALUES " +
            "(60001, 60002, 60001, '2026-12-01', '2026-12-02', 'FH', 'FH', 1.5, 'A'), (60002, 60002, 60001, '2026-12-14', '2026-12-14', 'FH', 'SH', 1, 'R')",
            "INSERT INTO HOLIDAY (HOLIDAY_ID, HOLIDAY_DATE, HOLIDAY_NAME, Company_id) VALUES (60001, '2026-12-25', 'Christmas', 60001)",
            "INSERT INTO NOTIFICATION (NotificationId, EmployeeId, NOTIFICATION_TEXT, CREATED_DATE) VALUES " +
            "(60001, 60002, 'Submit DCR', NOW()), (60002, 60002, 'Tour plan approved', NOW())",
            "INSERT INTO NURSING_HOME (NH_SLNO, NH_NAME, TERRITORY_ID) VALUES (60001, 'MC Care', 60001), (60002, 'MC Far', 60002)",
            "INSERT INTO NURSING_HOME_DOCTOR (NH_SLNO, DOCTOR_SL_NO) VALUES (60001, 60001)",
            "INSERT INTO CALL_PLAN_ACTIVITY (ActivityID, ACTIVITY_NAME) VALUES (60001, 'MC Detailing')",
            "INSERT INTO CALL_PLAN_CATEGORY (CategoryID, CATEGORY_NAME) VALUES (60001, 'MC Core')",
            "INSERT INTO CAMPAIGN (Event_ID, CAMPAIGN_NAME, BRANDID, Company_id, StartDate, endDate) VALUES " +
            "(60001, 'MC Heart Month', 60001, 60001, '2026-01-01', '2099-12-31'), (60002, 'MC Old', 60001, 60001, '2020-01-01', '2020-12-31')",
            "INSERT INTO SPECIALITY_BRAND (SPECIALITY_ID, BRANDID) VALUES (60001, 60001), (60001, 60002)",
            "INSERT INTO EDETAIL_GROUP (GROUPID, GROUP_NAME) VALUES (60001, 'MC Cardio')",
            "INSERT INTO EDETAIL_DETAILING_TO (DETAILINGTOID, DETAILING_TO) VALUES (60001, 'MC Physician')",
            "INSERT INTO EDETAIL_FILETYPE (FILETYPEID, FILE_TYPE) VALUES (60001, 'MC pdf')",
            "INSERT INTO EDETAIL_FEEDBACK (FEEDBCKID, FEEDBACK) VALUES (60001, 'MC Convinced')",
            "INSERT INTO EDETAIL_CONTENT (CONTENTID, CONTENT_NAME, GROUPID, FILETYPEID, BRANDID, SPECIALITY_ID, Company_id, MODIFIED_DATE) VALUES " +
            "(60001, 'MC Statin deck', 60001, 60001, 60001, 60001, 60001, '2026-11-01'), (60002, 'MC Statin video', 60001, 60001, 60001, NULL, 60001, '2026-12-01')",
            "INSERT INTO EMPLOYEE_SAMPLE_BALANCE (EMPLOYEE_ID, YEAR, MONTH, PRODUCTID, Batch_Number, BALANCE) VALUES " +
            "(60002, 2026, 11, 60001, 'B0', 3), (60002, 2026, 12, 60001, 'B1', 25)" }));
    }

    /// <summary>
    /// Posts an operation and parses the reply into rows keyed by column name.
    /// </summary>
    static List<Dictionary<string, string>> Rows(string op, object members)
    {
        return Service.Rows(Service.Post(op, members));
    }

    /// <summary>
    /// The member shape most master downloads read; an empty EffectiveDate asks for all rows.
    /// </summary>
    static object Emp(string id)
    {
        return new { EmployeeID = id, EffectiveDate = "" };
    }

    /// <summary>
    /// Uses the current year and month, since the sales entry is made for the period the rep is
    /// working in.
    /// </summary>
    [Fact]
    public void SecondarySalesAreEnteredSubmittedAndReviewed()
    {
        string y = DateTime.Today.Year.ToString(), m = DateTime.Today.Month.ToString();
        // The SS parameter is looked up through the rep's company.
        Assert.Equal("Receipt", Rows("GetSSParameter", Emp(Rep))[0]["FIELD_NAME"]);
        // Creates the sales header for stockist 60001. The detail lines below hang off the same
        // SS_ID.
        Assert.Equal("true", Service.Post("SecondarySalesMaster", new { Employee_ID = Rep, SS_ID = "60001", Stockist_ID = "60001", Created_Date = "2026-12-05", Year = y, Month = m }));
        // One SKU line; an empty Purchase_Return is accepted. Closing 16 = opening 10 + receipt 20
        // − sales 15 + return 1.
        Assert.Equal("true", Service.Post("SecondarySalesMasterDetails", new { Employee_ID = Rep, SS_ID = "60001", SKU_ID = "60001", Opening_Stock = "10",
            Receipt = "20", Purchase_Return = "", Secondary_Sales = "15", Sales_Return = "1", Closing_Stock = "16" }));
        // Before final submit the last entry reads as a draft.
        Assert.Equal("Draft", Rows("GetSecondarySalesLastEntry", new { EmployeeID = Rep })[0]["STATUS"]);
        // Final submit turns the draft into the submitted entry that the reports below read.
        Assert.Equal("true", Service.Post("SecondarySalesFinalSubmit", new { Employee_ID = Rep, SS_ID = "60001", Stockist_ID = "60001", Year = y, Month = m }));

        Dictionary<string, string> line = Rows("SecondarySockSalesForMonth", new { Employee_ID = Rep, Stockist_ID = "60001", Year = y, Month = m })[0];
        Assert.Equal("MC Statin 10", line["SKU_NAME"]);
        Assert.Equal("16", line["Closing_Stock"]);
        // Year_Type "1" gives the yearly total; with one line, the 15 units come back unchanged.
        Assert.Equal("15", Rows("SecondarySockSalesForYEar", new { Employee_ID = Rep, Stockist_ID = "60001", Year_Type = "1" })[0]["Secondary_Sales"]);
        Assert.Equal("16", Rows("GetClosingStock", Emp(Rep))[0]["Closing_Stock"]);
        Assert.Equal("Submitted", Rows("GetSecondarySalesLastEntry", new { EmployeeID = Rep })[0]["STATUS"]);
        // Primary sales are summed for the rep's HQ territory only: rows 60001 and 60002 give 100
        // + 50 = 150.00, and territory 60002's row is left out.
        List<Dictionary<string, string>> hq = Rows("PrimarysalesSummary", new { Employee_ID = Rep, Month = "12", Year = "2026" });
        Assert.Single(hq);
        Assert.Equal("150.00", hq[0]["VALUE"]);
    }

    /// <summary>
    /// Both refusals come back as "false" rather than a fault.
    /// </summary>
    [Fact]
    public void SecondarySalesSubmitWithNothingEnteredIsRefused()
    {
        // SS 60009 has no header and no lines, so there is nothing to submit.
        Assert.Equal("false", Service.Post("SecondarySalesFinalSubmit", new { Employee_ID = Rep, SS_ID = "60009", Stockist_ID = "60001", Year = "2026", Month = "12" }));
        // A header without a stockist is refused.
        Assert.Equal("false", Service.Post("SecondarySalesMaster", new { Employee_ID = Rep, SS_ID = "60009", Stockist_ID = "", Created_Date = "2026-12-05", Year = "2026", Month = "12" }));
    }

    /// <summary>
    /// RCPA lines are staged, optional market-intelligence notes are attached by RCPA id, and
    /// MapptomainRCPA commits them for a chemist and date.
    /// </summary>
    [Fact]
    public void RcpaIsRecordedAtAChemistAndCommitted()
    {
        // The chemist–doctor link seeded for the rep's territory chemist.
        Assert.Equal("60001", Rows("GetChemistDoctorMap", Emp(Rep))[0]["DoctorID"]);
        // Rival brand 60002 is a competitor whose OWN_BRANDID points at the rep's brand 60001.
        Assert.Equal("60002", Rows("GetCompitatorBrandmapping", Emp(Rep))[0]["CompetID"]);
        Assert.Contains(Rows("GetMarketInteligence", Emp(Rep)), r => r["MRKTINTELIGENCE"] == "Competitor schemes");
        object month = new { EmployeeID = Rep, Month = "12", Year = "2026" };
        // Nothing is committed for the month yet, so the reply is empty.
        Assert.Equal("", Service.Post("checkRcpaEntry", month));

        // CompetID2 "undefined" and empty competitor slots are accepted; only competitor 1 carries
        // numbers.
        Assert.Equal("true", Service.Post("RCPAEntrytoLocal", new { EmployeeID = Rep, RCPA_ID = "60001", ChemistID = "60001", Activity_Date = "2026-12-10",
            Remarks = "busy", DoctorID = "60001", TotalRX = "30", CBrandID = "60001", Molecule = "Atorvastatin", MRX = "12", CompetID1 = "60002",
            CompetEX1 = "8", CompetID2 = "undefined", CompetEX2 = "", CompetID3 = "", CompetEX3 = "", CompetPTH1 = "5", CompetPTH2 = "", CompetPTH3 = "" }));
        // Ties the intelligence note to the staged RCPA through RCPAID.
        Assert.Equal("true", Service.Post("InserttoMarketInteligence", new { EmployeeID = Rep, MRTKINTELIGENCEID = "60001", Remarks = "Rival gives 10+1", RCPAID = "60001" }));
        object commit = new { EmployeeID = Rep, ChemistID = "60001", Activity_Date = "2026-12-10", RCPAID = "60001" };
        // The commit needs the same chemist, date and RCPA id used when staging.
        Assert.Equal("true", Service.Post("MapptomainRCPA", commit));

        // After commit the month shows one RCPA line at the rep's chemist.
        Dictionary<string, string> done = Rows("checkRcpaEntry", month)[0];
        Assert.Equal("MC Meds", done["CHEMIST_NAME"]);
        Assert.Equal("1", done["RCPA_LINES"]);
        // The attached intelligence row is no longer flagged temporary.
        Assert.Equal(0, Convert.ToInt32(Db.Scalar("SELECT IS_TEMP FROM RCPA_MRKT_INTELLIGENCE WHERE Employee_ID = 60002")));
        // A second commit finds nothing staged and answers "false".
        Assert.Equal("false", Service.Post("MapptomainRCPA", commit));
    }

    [Fact]
    public void LeaveRulesGiveTypesBalanceOverlapAndDays()
    {
        // Leave types come back in SORT_ORDER: Sick Leave has 1 and Casual Leave has 2.
        List<Dictionary<string, string>> types = Rows("GETLEAVETYPEMaster", new { Company_ID = "60001" });
        Assert.Equal(new[] { "Sick Leave", "Casual Leave" }, types.ConvertAll(r => r["VALUE"]).ToArray());
        Assert.Equal("Yearly", Rows("getEmployeePeriodicity", new { EmployeeID = Rep, leave_type = "60001" })[0]["periodicity"]);
        // Balance = opening 2 + credited 10 − approved 1.5 = 10.5. The rejected ('R') application
        // does not count.
        Assert.Equal("10.50", Rows("GetleaveBalance", new { EmployeeID = Rep, Period = "2026", Type = "60001", Date = "2026-12-20" })[0]["BALANCE"]);
        // Period must be a year. A periodicity word faults instead of returning an empty reply.
        Assert.Equal("InternalServerError", Service.Fault("GetleaveBalance", new { EmployeeID = Rep, Period = "Yearly", Type = "60001", Date = "2026-12-20" }));

        // The approved leave ends in the first half of its last day. A request starting that same
        // day in the first half overlaps it, so its LEAVE_ID is returned.
        Assert.Equal("60001", Rows("CheckExistingDate", new { EmployeeID = Rep, Leave_Type = "60001", fromdate = "2026-12-02", todate = "2026-12-03",
            fperiod = "FH", tperiod = "SH" })[0]["LEAVE_ID"]);
        // Starting that day in the second half does not overlap, so the reply is empty.
        Assert.Equal("", Service.Post("CheckExistingDate", new { EmployeeID = Rep, Leave_Type = "60001", fromdate = "2026-12-02", todate = "2026-12-03",
            fperiod = "SH", tperiod = "SH" }));

        Assert.Equal("2026-12-25", Rows("getHolidayMaster", new { employeeId = Rep })[0]["HOLIDAY_DATE"]);
        // 24 Thu, 25 holiday, 26 Sat, 27 Sunday (weekly off), 28 Mon first half only
        Assert.Equal("2.5", Rows("Calculateleave", new { fromdate = "2026-12-24", todate = "2026-12-28", fromtime = "FH", totime = "FH", EmployeeID = Rep })[0]["NoOfDays"]);
    }

    /// <summary>
    /// The rep asks for a lock record for a late date; the date shows as unlocked only once the
    /// lock row is marked granted.
    /// </summary>
    [Fact]
    public void LateDcrDateUnlockIsAskedForAndSeenOnceGranted()
    {
        object day = new { EmployeeID = Rep, ActivityDate = "2026-12-07", Company_ID = "60001" };
        // Creates the lock request for the date.
        Assert.Equal("true", Service.Post("InsertDCRLockRecord", day));
        // The request is not granted yet, so nothing is unlocked.
        Assert.Equal("", Service.Post("GETDCRUNLOCKED", day));
        // Grants the unlock directly in the table, as the manager's approval would.
        Db.Exec("UPDATE DCR_LOCK SET STATUS = 1, UNLOCKED_BY = 60001, UNLOCK_DATE = NOW() WHERE EMPLOYEE_ID = 60002");
        Assert.Equal("2026-12-07", Rows("GETDCRUNLOCKED", day)[0]["ACTIVITY_DATE"]);
        // An empty date is refused with "false".
        Assert.Equal("false", Service.Post("InsertDCRLockRecord", new { EmployeeID = Rep, ActivityDate = "", Company_ID = "60001" }));
    }

    /// <summary>Starts the map service's stand-in (stubs/ExternalHosts) unless it already answers; returns the process it started.</summary>
    static Process MapStandIn()
    {
        // If the map endpoint already answers, nothing is started and null is returned, so the
        // finally block kills nothing it did not start.
        try { new WebClient().DownloadString("http://127.0.0.1:8091/maps/api/geocode/xml?latlng=1,2"); return null; }
        catch (WebException) { }
        // The executable path is relative, so the search starts from the test binaries' directory.
        string dir = AppDomain.CurrentDomain.BaseDirectory, exe = "stubs/ExternalHosts/bin/ExternalHosts.exe";
        // Walks up parent directories until the relative executable path exists under one of them.
        while (!File.Exists(Path.Combine(dir, exe)))
            dir = Path.GetDirectoryName(dir);
        // Runs the executable under mono, with the found directory as the working directory, so
        // the relative path resolves.
        Process p = Process.Start(new ProcessStartInfo("mono", exe) { WorkingDirectory = dir, UseShellExecute = false });
        // A fixed pause gives the process time to start listening before the test posts.
        Thread.Sleep(2000);
        // The caller must kill this process when done.
        return p;
    }

    [Fact]
    public void GeoTaggedCallGetsItsAddress()
    {
        // The map service finds nothing for the first tag; the next one still gets its address.
        Assert.Equal("true", Service.Post("Location_INFO_Add", new { Employee_ID = Rep, DCR_SLNO = "60001", LCALL_ID = "60000", Document_ID = "1",
            LAT = "95", LONG = "73.8567", Activity_Date = "", Document_To = "Doctor" }));
        // The first tag's latitude 95 is outside ±90 but is still stored ("true"). This tag has
        // valid coordinates, and the test later expects its address to be filled.
        Assert.Equal("true", Service.Post("Location_INFO_Add", new { Employee_ID = Rep, DCR_SLNO = "60001", LCALL_ID = "60001", Document_ID = "1",
            LAT = "18.5204", LONG = "73.8567", Activity_Date = "", Document_To = "Doctor" }));
        // An empty latitude is refused.
        Assert.Equal("false", Service.Post("Location_INFO_Add", new { Employee_ID = Rep, DCR_SLNO = "60001", LCALL_ID = "60002", Document_ID = "1",
            LAT = "", LONG = "73.8567", Activity_Date = "2026-12-10", Document_To = "Doctor" }));
        // The map endpoint must answer before Updatelocation asks it for addresses.
        Process standIn = MapStandIn();
        try
        {
            // Asks the service to fill in addresses for the rep's tagged calls.
            Service.Post("Updatelocation", new { Employee_ID = Rep });
            object address = null;
            // The address may appear after the reply, so the loop polls up to 40 × 250 ms = 10 s
            // while the column is still null.
            for (int i = 0; i < 40 && (address == null || address is DBNull); i++, Thread.Sleep(250))
                address = Db.Scalar("SELECT LocationInfo FROM LOCATION_INFO WHERE Employee_ID = 60002 AND LCALL_ID = 60001");
            // The stored coordinates come back from the column with eight decimals, which shows in
            // the address text.
            Assert.Equal("Near 18.52040000 N, 73.85670000 E", address);
            // Called directly, the lookup echoes the coordinates exactly as passed.
            Assert.Equal("Near 18.5204 N, 73.8567 E", SELNENEX.Getaddress.getAddress("18.5204", "73.8567"));
        }
        finally
        {
            // Only a process this test started is killed.
            if (standIn != null)
                standIn.Kill();
        }
    }

    [Fact]
    public void DoctorHospitalCallPlanCampaignAndProductMastersAreDownloaded()
    {
        // Potentials for the rep's two doctors, in doctor order.
        Assert.Equal(new[] { "High", "Low" }, Rows("GETDoctorPotenial", Emp(Rep)).ConvertAll(r => r["POTENTIAL"]).ToArray());
        // Both of the rep's doctors come back in the doctor–hospital download.
        Assert.Equal(2, Rows("GetDOCTORHOSPITAL", Emp(Rep)).Count);
        List<Dictionary<string, string>> hospitals = Rows("spGetHospital", Emp(Rep));
        // Only the nursing home in the rep's territory is listed; the one in territory 60002 is
        // not.
        Assert.Equal("MC Care", Assert.Single(hospitals)["HOSPITALNAME"]);
        Assert.Contains(Rows("GetCallPlanActivity", Emp(Rep)), r => r["ACTIVITY_NAME"] == "MC Detailing");
        Assert.Contains(Rows("GetCallPlanCategory", Emp(Rep)), r => r["CATEGORY_NAME"] == "MC Core");
        // The campaign whose end date has passed is filtered out.
        Assert.Equal("MC Heart Month", Assert.Single(Rows("GetCampaignPlanningList", Emp(Rep)))["CAMPAIGN_NAME"]);
        // The competitor brand mapped to the same speciality is left out.
        Assert.Equal("MC Statin", Assert.Single(Rows("GetSpecialityBrandMapping", new { Employee_id = Rep }))["BRAND_NAME"]);
        // The balance comes from the latest month's row: 25, not the earlier month's 3.
        Assert.Equal("25", Assert.Single(Rows("validateProduct", Emp(Rep)))["BALANCE"]);
    }

    [Fact]
    public void EdetailingContentIsDownloadedAndItsShowingRecorded()
    {
        Assert.Equal("MC Cardio", Rows("GetEdetailGroups", Emp(Rep))[0]["GROUP_NAME"]);
        Assert.Contains(Rows("GetEdetailDetailingTo", Emp(Rep)), r => r["DETAILING_TO"] == "MC Physician");
        Assert.Contains(Rows("GetEdetailFILETYPE", Emp(Rep)), r => r["FILE_TYPE"] == "MC pdf");
        Assert.Contains(Rows("GetFEEDBACKINFO", Emp(Rep)), r => r["FEEDBACK"] == "MC Convinced");
        // Only content 60001 has a SPECIALITY_ID, so only it appears in the speciality mapping.
        Assert.Equal("60001", Assert.Single(Rows("GetEdetailSpecialityMapping", Emp(Rep)))["CONTENTID"]);
        // Both contents carry brand 60001.
        Assert.Equal(2, Rows("GetEdetailBrandMapping", Emp(Rep)).Count);
        // Only the content modified after the effective date is returned.
        Assert.Equal("MC Statin video", Assert.Single(Rows("GetEdetailContentsLocal", new { EmployeeID = Rep, EffectiveDate = "2026-11-15" }))["CONTENT_NAME"]);
        // The "All" variant ignores the date and returns both contents.
        Assert.Equal(2, Rows("GetEdetailContentsLocalAll", new { EmployeeID = Rep, EffectiveDate = "2026-11-15" }).Count);

        // Records how long content was shown to a doctor during a call, with the feedback chosen.
        Assert.Equal("true", Service.Post("INSERTEDETAILEDDATA", new { Employee_ID = Rep, DCR_SLNO = "60001", DOCTOR_SL_NO = "60001", DCRDOCTOR_SLNO = "60001",
            BRANDID = "60001", TIME = "95", Activity_Date = "2026-12-10", CONTENTID = "60001", FEEDBCKID = "60001" }));
        // TIME is stored as given.
        Assert.Equal(95, Convert.ToInt32(Db.Scalar("SELECT TIME FROM DCR_EDETAIL WHERE Employee_ID = 60002")));
        // An all-empty request must not report success.
        Assert.NotEqual("true", Service.Post("INSERTEDETAILEDDATA", new { Employee_ID = "", DCR_SLNO = "", DOCTOR_SL_NO = "", DCRDOCTOR_SLNO = "",
            BRANDID = "", TIME = "", Activity_Date = "", CONTENTID = "", FEEDBCKID = "" }));
    }

    [Fact]
    public void ManagerPicksTerritoriesAndColleaguesForJointWork()
    {
        // The manager sees his own HQ plus his reports' HQs, sorted by territory name.
        Assert.Equal(new[] { "MC Nashik", "MC Pune", "MC West" },
            Rows("GetTerritoryEmployeeWiseMGR", new { EmployeeID = "60001" }).ConvertAll(r => r["territory_name"]).ToArray());
        // TERRITORY_ID takes a comma-separated list. The manager is excluded, and names are first
        // and last name joined by a space.
        Assert.Equal(new[] { "Ravi Nair", "Sita Das" }, Rows("GetEmployeesTerritoryWiseMGR", new { TERRITORY_ID = "60001, 60002", Employee_Id = "60001" })
            .ConvertAll(r => r["EMPLOYEE_NAME"]).ToArray());
    }

    [Fact]
    public void NotificationsAreCountedListedAndAcknowledged()
    {
        object me = new { Employee_id = Rep };
        // Both seeded notifications count until acknowledged.
        Assert.Equal("2", Rows("GetNotificationCount", me)[0]["NotificationCount"]);
        Assert.Equal(2, Rows("GetNotificationdetails", me).Count);
        // Acknowledging one notification lowers the count to 1.
        Assert.Equal("true", Service.Post("UpdateNotificationacknowledge", new { NotificationId = "60001" }));
        Assert.Equal("1", Rows("GetNotificationCount", me)[0]["NotificationCount"]);
        // An unknown notification id answers "false".
        Assert.Equal("false", Service.Post("UpdateNotificationacknowledge", new { NotificationId = "69999" }));
    }
}
