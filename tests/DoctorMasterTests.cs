/*
 * Exercises the doctor master data layer, the doctor-form and nursing-home look-ups, the bulk
 * approval report and the visit reports against the database, passing the arguments the pages
 * pass. The constructor clears every row keyed 80000 to 89999 and rebuilds one fixed organisation:
 * a company, team and territory chain, three employees (Anil 80001 and Biju 80002 report to Rema
 * 80000), permissions, approval settings and one approved doctor, 80010, visited by Anil. Tests
 * add doctors through Add and Update, read them back through Doctor and Column, and check what the
 * mobile service offers through Mobile.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;

/// <summary>Doctor master, nursing-home look-ups and doctor reports, called as the web pages call them.</summary>
public class DoctorMasterTests
{
    /// <summary>
    /// Appended after a column name to make a range condition, so the clean-up removes only rows in
    /// this class's key range and leaves the 90000 range of the hierarchy tests alone.
    /// </summary>
    const string Mine = " BETWEEN 80000 AND 89999";
    readonly ADDDELETEINSERT dal = new ADDDELETEINSERT();

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test: the deletes
    /// remove whatever an earlier test added or changed in the range, then the inserts restore the
    /// same rows, so fixed keys never meet left-over copies.
    /// </summary>
    public DoctorMasterTests()
    {
        // Facts the tests rely on: Rema holds role 80000 through USER_ROLES and gets that role's
        // permission row, while Anil has a row of his own; all three admin settings are '1';
        // speciality 80001 belongs to company 1, not 80000; doctor 80010 has calls on 6 October
        // and 10 November 2025, and only the first has a product and a worked-with colleague.
        foreach (string sql in new[] {
            "DELETE FROM DOCTOR_ADDRESS WHERE DOCTOR_SL_NO" + Mine + " OR ADDRESS_ID" + Mine,
            "DELETE FROM EMPLOYEE_DOCTOR WHERE EMPLOYEE_ID" + Mine + " OR DOCTOR_SL_NO" + Mine,
            "DELETE FROM DOCTOR WHERE DOCTOR_SL_NO" + Mine, "DELETE FROM DCR_DOCTOR_PRODUCT WHERE DCR_DOCTOR_PRODUCT_ID" + Mine,
            "DELETE FROM DCR_WORKEDWITH WHERE DCR_WORKEDWITH_ID" + Mine, "DELETE FROM DCR_DOCTOR WHERE DCRDOCTOR_SLNO" + Mine,
            "DELETE FROM DCR WHERE DCR_SLNO" + Mine + " OR EMPLOYEE_ID" + Mine, "DELETE FROM EMPLOYEE WHERE EMPLOYEE_ID" + Mine,
            "DELETE FROM COMPANY WHERE Company_id" + Mine, "DELETE FROM TEAM WHERE TEAM_ID" + Mine, "DELETE FROM ZONE WHERE ZID" + Mine,
            "DELETE FROM REGION WHERE REGION_ID" + Mine, "DELETE FROM AREA WHERE AREA_ID" + Mine,
            "DELETE FROM TERRITORY WHERE TERRITORY_ID" + Mine, "DELETE FROM STATE WHERE STATE_ID" + Mine,
            "DELETE FROM CITY WHERE CITY_ID" + Mine, "DELETE FROM CITY_TOWN WHERE CITYTOWN_ID" + Mine,
            "DELETE FROM MARKET_AREA WHERE MARKETAREA_ID" + Mine, "DELETE FROM SPECIALITY WHERE SPECIALITY_ID" + Mine,
            "DELETE FROM QUALIFICATION WHERE QualId" + Mine, "DELETE FROM BRAND WHERE BRANDID" + Mine,
            "DELETE FROM ACTIVITY_TYPE WHERE ACTIVITY_TYPE_ID" + Mine, "DELETE FROM SCREEN_PERMISSION WHERE PERMISSION_ID" + Mine,
            "DELETE FROM USER_ROLES WHERE EMPLOYEE_ID" + Mine, "DELETE FROM ROLES WHERE ROLE_ID" + Mine,
            "DELETE FROM ADMIN_SETTINGS WHERE SETTING_ID" + Mine, "DELETE FROM DOCTOR_CLASS_VISITS WHERE CID" + Mine,
            "DELETE FROM NURSING_HOME WHERE NH_SLNO" + Mine, "DELETE FROM SURGERY_TYPE WHERE SURGERY_TYPE_ID" + Mine,
            "INSERT INTO COMPANY (Company_id, Name) VALUES (80000, 'H8 Pharma')",
            "INSERT INTO TEAM (TEAM_ID, Company_id, TEAM_NAME) VALUES (80000, 80000, 'H8 Cardio')",
            "INSERT INTO ZONE (ZID, CID, ZONENAME) VALUES (80000, 80000, 'H8 South')",
            "INSERT INTO REGION (REGION_ID, REGION, ZID) VALUES (80000, 'H8 Kerala', 80000)",
            "INSERT INTO AREA (AREA_ID, AREA_NAME, REGION_ID, ZID) VALUES (80000, 'H8 Central', 80000, 80000)",
            "INSERT INTO TERRITORY (TERRITORY_ID, territory_name, area_id, Company_id) VALUES (80000, 'H8 Kochi HQ', 80000, 80000), (80001, 'H8 Kollam HQ', 80000, 80000)",
            "INSERT INTO EMPLOYEE (EMPLOYEE_ID, FIRSTNAME, username, Company_id, TEAM_ID, REPORTINGTO, TERRITORY_ID) VALUES " +
            "(80000, 'Rema', 'h8_80000', 80000, 80000, NULL, NULL), (80001, 'Anil', 'h8_80001', 80000, 80000, 80000, 80000), (80002, 'Biju', 'h8_80002', 80000, 80000, 80000, 80001)",
            "INSERT INTO STATE (STATE_ID, StateName) VALUES (80000, 'H8 Kerala')",
            "INSERT INTO CITY (CITY_ID, CITY_NAME, STATE_ID) VALUES (80000, 'H8 Kochi', 80000)",
            "INSERT INTO MARKET_AREA (MARKETAREA_ID, MARKETAREA, TERRITORY_ID) VALUES (80000, 'H8 Fort', 80000), (80001, 'H8 Marine Drive', 80000)",
            "INSERT INTO SPECIALITY (SPECIALITY_ID, SpecialName, Company_id) VALUES (80000, 'H8 Cardiology', 80000), (80001, 'H8 Elsewhere', 1)",
            "INSERT INTO QUALIFICATION (QualId, QualName) VALUES (80000, 'H8 MBBS')",
            "INSERT INTO BRAND (BRANDID, BRAND_NAME) VALUES (80000, 'H8 Cardimax')",
            "INSERT INTO ROLES (ROLE_ID, ROLE_NAME) VALUES (80000, 'H8 Approver')", "INSERT INTO USER_ROLES VALUES (80000, 80000)",
            "INSERT INTO SCREEN_PERMISSION (PERMISSION_ID, USERID, ROLE_ID, Screen_ID, CAN_VIEW, CAN_ADD, CAN_EDIT, CAN_DELETE) VALUES " +
            "(80000, 80001, NULL, 80000, 1, 1, 0, 0), (80001, NULL, 80000, 80000, 1, 0, 1, 1)",
            "INSERT INTO ADMIN_SETTINGS (SETTING_ID, SETTING_NAME, SETTING_VALUE) VALUES (80000, 'DOCTOR_ADDITION_APPROVAL', '1'), " +
            "(80001, 'DOCTOR_DELETION_APPROVAL', '1'), (80002, 'ENABLE_DOCTOR_DELETION', '1')",
            "INSERT INTO NURSING_HOME (NH_SLNO, NH_NAME, TERRITORY_ID, MARKETAREA_ID) VALUES (80000, 'H8 Lakeshore', 80000, 80001)",
            "INSERT INTO SURGERY_TYPE (SURGERY_TYPE_ID, SURGERY_TYPE) VALUES (80000, 'H8 Cardiac')",
            // a listed doctor of Anil's with two calls in October and November 2025
            "INSERT INTO DOCTOR (DOCTOR_SL_NO, FIRST_NAME, CLASSIFICATION, SPECIALITY_ID, STATUS) VALUES (80010, 'Listed', 'A', 80000, 'A')",
            "INSERT INTO EMPLOYEE_DOCTOR (EMPLOYEE_ID, DOCTOR_SL_NO, MCLNO, STATUS) VALUES (80001, 80010, 1, 'A')",
            "INSERT INTO ACTIVITY_TYPE (ACTIVITY_TYPE_ID, ACTIVITY_NAME) VALUES (80000, 'H8 Field work')",
            "INSERT INTO CITY_TOWN (CITYTOWN_ID, CITY_TOWN) VALUES (80000, 'H8 Kochi town')",
            "INSERT INTO DCR (DCR_SLNO, EMPLOYEE_ID, ACTIVITY_DATE, ACTIVITY_TYPE_ID, CITYTOWN_ID) VALUES " +
            "(80000, 80001, '2025-10-06', 80000, 80000), (80001, 80001, '2025-11-10', 80000, 80000)",
            "INSERT INTO DCR_DOCTOR (DCRDOCTOR_SLNO, DCR_SLNO, DOCTOR_SL_NO) VALUES (80000, 80000, 80010), (80001, 80001, 80010)",
            "INSERT INTO DCR_DOCTOR_PRODUCT (DCR_DOCTOR_PRODUCT_ID, DCRDOCTOR_SLNO, BRANDID) VALUES (80000, 80000, 80000)",
            "INSERT INTO DCR_WORKEDWITH (DCR_WORKEDWITH_ID, DCR_SLNO, WORKED_WITH_ID) VALUES (80000, 80000, 80000)",
        })
            Db.Exec(sql);
    }

    /// <summary>
    /// Adds doctor no for Anil with fixed personal details. MCLNO is the serial minus 80000, so
    /// 80020 gets 20; qual2 and the argument after it default to 0, which the zero-qualification
    /// test reads back as NULL.
    /// </summary>
    int Add(int no, char status, int qual2 = 0)
    {
        return dal.Insert_DoctorInfo(no, no - 80000, "Asha", "Nair", "K", "B", "GP", "H8 General", null, null, 'F', "9800080000",
            "asha@h8.test", new DateTime(1980, 5, 1), new DateTime(2005, 2, 1), 80000, 80000, qual2, 0, 80001, status, 0, 80001, 1);
    }

    /// <summary>
    /// Rewrites doctor no with last name Menon, MCLNO 7 and the given status and reason; it returns
    /// 2 for an existing doctor and 0 for an unknown one.
    /// </summary>
    int Update(int no, char status, string reason)
    {
        return dal.UpdateDoctorInfo(80001, 7, "Asha", "K", "Menon", "A", 'S', "H8 General", null, null, 'F', "9800080001",
            "asha@h8.test", new DateTime(1980, 5, 1), new DateTime(2005, 2, 1), 80000, 80000, 0, 0, 80000, status, 0, reason, no);
    }

    /// <summary>
    /// Asks the web service for the employee's downloadable doctor list with an empty effective
    /// date and keeps only the serial numbers, as strings.
    /// </summary>
    static List<string> Mobile(string emp)
    {
        return Service.Rows(Service.Post("GetDCRDoctorDetails", new { EmployeeID = emp, EffectiveDate = "" })).Select(r => r["Doctor_Sl_No"]).ToList();
    }

    /// <summary>
    /// EMPLOYEE_DOCTOR.STATUS is aliased ED_STATUS so both statuses can be checked; Rows[0] throws
    /// when no joined row exists.
    /// </summary>
    static DataRow Doctor(int no)
    {
        return Db.Query("SELECT d.*, ed.MCLNO, ed.cnfvalue, ed.STATUS AS ED_STATUS FROM DOCTOR d JOIN EMPLOYEE_DOCTOR ed ON ed.DOCTOR_SL_NO = d.DOCTOR_SL_NO WHERE d.DOCTOR_SL_NO = @p0", no).Rows[0];
    }

    /// <summary>
    /// Turns one column into strings so numeric keys compare as text ("80010"); Convert.ToString
    /// gives an empty string for DBNull, which the brand check relies on.
    /// </summary>
    static string[] Column(DataSet ds, string name, int table = 0)
    {
        return ds.Tables[table].Rows.Cast<DataRow>().Select(r => Convert.ToString(r[name])).ToArray();
    }

    [Fact]
    public void AddDoctorWithClinicAndResidenceSendsItForApproval()
    {
        // Next serials are the current maximum plus one; for addresses an empty table counts as
        // maximum 0, so the first ID is 1.
        Assert.Equal(Convert.ToInt32(Db.Scalar("SELECT MAX(DOCTOR_SL_NO) + 1 FROM DOCTOR")), dal.getMaxDRno().Tables[0].Rows[0]["DOCTOR_SL_NO"]);
        Assert.Equal(Convert.ToInt32(Db.Scalar("SELECT COALESCE(MAX(ADDRESS_ID), 0) + 1 FROM DOCTOR_ADDRESS")), dal.getMaxaddressID().Tables[0].Rows[0]["ADDRESS_ID"]);
        Assert.Equal(2, Add(80020, 'P'));
        dal.InsertClinic_ResidentialAddress(80020, 80020, 'C', "12 MG Road", "Fort", 80000, 80000, 80000, "682001", "0484-1");
        dal.InsertClinic_ResidentialAddress(80021, 80020, 'R', "4 Lake View", null, 0, 80000, 80000, "682002", "0484-2");
        DataRow d = Doctor(80020);
        // A pending doctor has P in both status columns, MCLNO 20 from its serial and cnfvalue 1.
        Assert.Equal(new object[] { "P", "P", 20, 1, 80000, 80000, 80000 }, new[] { d["STATUS"], d["ED_STATUS"], d["MCLNO"], d["cnfvalue"], d["MARKETAREA_ID"], d["TERRITORY_ID"], d["QUALIFICATION_ID1"] });
        // The residence was given market area 0, which reads back empty through COALESCE, i.e.
        // NULL, hence "R:".
        Assert.Equal("C:80000,R:", string.Join(",", Db.Query("SELECT CONCAT(ADDRESS_TYPE, ':', COALESCE(MARKETAREA_ID, '')) FROM DOCTOR_ADDRESS WHERE DOCTOR_SL_NO = 80020 ORDER BY 1").Rows.Cast<DataRow>().Select(r => r[0])));
        Assert.DoesNotContain("80020", Mobile("80001"));
    }

    [Fact]
    public void ApprovedDoctorReachesTheMobileDownloadAndARejectedOneKeepsItsReason()
    {
        Add(80020, 'P');
        Add(80021, 'P');
        dal.InsertClinic_ResidentialAddress(80020, 80020, 'C', "12 MG Road", null, 80000, 80000, 80000, "682001", null);
        Assert.Equal(2, Update(80020, 'A', ""));
        Assert.Equal(2, Update(80021, 'R', "Not in territory"));
        // Editing the clinic address also moves the doctor's own MARKETAREA_ID to the value
        // passed, 80001, as the row read next shows.
        Assert.Equal(2, dal.updateClini_Residentialaddress('C', "14 MG Road", null, 80000, 80000, "682001", null, 80001, 80020));
        DataRow d = Doctor(80020);
        Assert.Equal(new object[] { "Menon", "A", "A", 7, 80001 }, new[] { d["LAST_NAME"], d["STATUS"], d["ED_STATUS"], d["MCLNO"], d["MARKETAREA_ID"] });
        Assert.Equal("Not in territory", Doctor(80021)["UNAPPROVED_REASON"]);
        // Only the approved doctor reaches the download; the rejected one keeps its reason but is
        // not offered.
        List<string> mobile = Mobile("80001");
        Assert.Contains("80020", mobile);
        Assert.DoesNotContain("80021", mobile);
    }

    [Fact]
    public void AskingForADoctorsDeletionFlagsItForApproval()
    {
        // The settings come back as one row with a column per setting.
        DataRow setting = dal.doctordeletionaprroval().Tables[0].Rows[0];
        Assert.Equal(new object[] { 1, 1 }, new[] { setting["ENABLE_DOCTOR_DELETION"], setting["DOCTOR_DELETION_APPROVAL"] });
        // Of the two fixture calls, the later, 10 November, is the latest date.
        Assert.Equal(new DateTime(2025, 11, 10), dal.MaxActivityDate(80001, 80010).Tables[0].Rows[0]["ACTIVITY_DATE"]);
        // A deletion request only marks both statuses D and records who asked; DELETED stays 0
        // until the report approves it in bulk.
        dal.Deletetedoctor(0, 'D', 80001, 80010);
        DataRow d = Doctor(80010);
        Assert.Equal(new object[] { "D", "D", 0, 80001 }, new[] { d["STATUS"], d["ED_STATUS"], d["DELETED"], d["UPDATED_BY"] });
    }

    [Fact]
    public void DoctorFormLookupsOneDoctorAndTheUsersRights()
    {
        Add(80020, 'P');
        dal.InsertClinic_ResidentialAddress(80020, 80020, 'C', "12 MG Road", null, 80000, 80000, 80000, "682001", null);
        Assert.Contains("H8 Kerala", Column(DoctorEditDeleteDAL.GetState(), "StateName"));
        Assert.Equal(new[] { "H8 Kochi" }, Column(DoctorEditDeleteDAL.GetCity(80000), "CITY_NAME"));
        Assert.Contains("H8 Cardimax", Column(DoctorEditDeleteDAL.GetproductGroup(), "BRAND_NAME"));
        Assert.Contains("H8 MBBS", Column(DoctorEditDeleteDAL.GetQualification(), "QualName"));
        // Given 80001, the list holds the company-80000 speciality but not the one filed under
        // company 1.
        string[] specialities = Column(DoctorEditDeleteDAL.GetSpeciality(80001), "SpecialName");
        Assert.True(specialities.Contains("H8 Cardiology") && !specialities.Contains("H8 Elsewhere"));
        Assert.Equal(new[] { "H8 Fort", "H8 Marine Drive" }, Column(DoctorEditDeleteDAL.GetMarketarea(80000), "MARKETAREA"));
        // Two tables: the doctor with its employee, then its addresses with market-area names.
        DataSet one = DoctorEditDeleteDAL.GetDoctorDetails(80020);
        Assert.Equal(new object[] { "Asha", 80001, "H8 Fort" }, new[] { one.Tables[0].Rows[0]["FIRST_NAME"], one.Tables[0].Rows[0]["EMPLOYEE_ID"], one.Tables[1].Rows[0]["MARKETAREA"] });
        DataRow info = DoctorEditDeleteDAL.GetDocDetails2(80020).Tables[0].Rows[0];
        // DName joins first, middle and last names, and status P reads "Awaiting addition
        // approval".
        Assert.Equal(new object[] { "Asha K Nair", "Awaiting addition approval", "Anil" }, new[] { info["DName"], info["STATUS_TEXT"], info["EMPLOYEE_NAME"] });
        // Anil's rights come from his own row; Rema has none and gets role 80000's row through
        // USER_ROLES, so they differ on add, edit and delete.
        DataRow mr = DoctorEditDeleteDAL.GetScreenPermissions(80001, 80000).Tables[0].Rows[0], rm = DoctorEditDeleteDAL.GetScreenPermissions(80000, 80000).Tables[0].Rows[0];
        Assert.Equal(new object[] { 1, 1, 0, 0, 1, 0, 1, 1 }, new[] { mr["CAN_VIEW"], mr["CAN_ADD"], mr["CAN_EDIT"], mr["CAN_DELETE"], rm["CAN_VIEW"], rm["CAN_ADD"], rm["CAN_EDIT"], rm["CAN_DELETE"] });
        Assert.Equal(1, DoctorEditDeleteDAL.GetApprovalPermissions().Tables[0].Rows[0]["DOCTOR_ADDITION_APPROVAL"]);
    }

    [Fact]
    public void DoctorListAndMonthlyVisitsPerClass()
    {
        Add(80020, 'P');
        string[] all = Column(DoctorDal.GetDoctors(), "DOCTOR_SL_NO");
        Assert.True(all.Contains("80010") && !all.Contains("80020"));
        // The sixth argument chooses add (1) or update (2); the update changes the A and B norms
        // to 5 and 3.
        Assert.Equal(1, DoctorDal.InsertUpdateDocClassification(80000, 4, 2, 1, 80000, 1, 80000).Tables[0].Rows[0]["Result"]);
        Assert.Equal(1, DoctorDal.InsertUpdateDocClassification(80000, 5, 3, 1, 80000, 2, 80000).Tables[0].Rows[0]["Result"]);
        DataRow norms = DoctorDal.DisplayClassification(80000, 80000).Tables[0].Rows[0];
        Assert.Equal(new object[] { "H8 Cardio", 5, 3, 1 }, new[] { norms["TEAM_NAME"], norms["A_Visits"], norms["B_Visits"], norms["C_Visits"] });
        Assert.Equal(80000, DoctorDal.CheckCompanyId(80000).Tables[0].Rows[0]["CID"]);
    }

    [Fact]
    public void NursingHomeLookups()
    {
        Assert.Contains("H8 Kerala", Column(NursingHomeDAL.GetStates(), "StateName"));
        Assert.Equal(new[] { "H8 Kochi" }, Column(NursingHomeDAL.GetCities(80000), "CITY_NAME"));
        Assert.Equal(new[] { "80010" }, Column(NursingHomeDAL.GetDoctors(80001), "DOCTOR_SL_NO"));
        Assert.Contains("H8 Cardiac", Column(NursingHomeDAL.GetSurgeryType(), "SURGERY_TYPE"));
        Assert.Equal(new[] { "H8 Fort", "H8 Marine Drive" }, Column(NursingHomeDAL.GetMarketarea(80000), "MARKETAREA"));
        // Rows follow the territory's market areas, Fort then Marine Drive, and only the nursing
        // home's own, Marine Drive (80001), is flagged Y.
        Assert.Equal(new[] { "N", "Y" }, Column(NursingHomeDAL.GetMarketareaOfNH(80000, 80001), "SELECTED"));
        Assert.Empty(Column(NursingHomeDAL.GetMarketareaOfNH(80000, 80002), "SELECTED"));
    }

    [Fact]
    public void DoctorListReportApprovesAdditionsAndDeletionsInBulk()
    {
        RPT_DoctorDetailDAL rpt = new RPT_DoctorDetailDAL();
        // One pending addition (80020) and one deletion request (80010) give the report one
        // request of each kind.
        Add(80020, 'P');
        dal.Deletetedoctor(0, 'D', 80001, 80010);
        Assert.Equal(new[] { "80010", "80020" }, Column(rpt.fillDoactorDetails(80000, 80000, 80000, 80000, 0, 0, null, true, true, true), "DOCTOR_SL_NO").OrderBy(s => s));
        // With only the first flag set, the pending addition is listed and the deletion request is
        // not.
        Assert.Equal(new[] { "80020" }, Column(rpt.fillDoactorDetails(80000, 0, 0, 0, 80001, 0, "", true, false, false), "DOCTOR_SL_NO"));
        Assert.Equal(new[] { "80010" }, Column(rpt.fillDoactorDetails(0, 0, 0, 0, 80001, 80000, "A", true, true, true), "DOCTOR_SL_NO"));
        Assert.Empty(Column(rpt.fillDoactorDetails(0, 0, 0, 80001, 0, 0, null, true, true, true), "DOCTOR_SL_NO"));
        Assert.Equal(new object[] { 0, 1 }, new[] { rpt.checkDeletePermission(80001, 80000).Tables[0].Rows[0]["CAN_DELETE"], rpt.checkDeletePermission(80000, 80000).Tables[0].Rows[0]["CAN_DELETE"] });
        Assert.Equal(1, rpt.checkEnableDoctorDeletion().Tables[0].Rows[0]["ENABLE_DOCTOR_DELETION"]);
        // Approves a comma-separated list of serials in one call: the addition becomes A with
        // DELETED 0, while the deletion request keeps status D and gets DELETED 1.
        rpt.updateDoctorinfo('A', 80000, "80020,80010");
        Assert.Equal(new object[] { "A", 0, "D", 1 }, new[] { Doctor(80020)["STATUS"], Doctor(80020)["DELETED"], Doctor(80010)["STATUS"], Doctor(80010)["DELETED"] });
        Assert.Equal(new[] { "80020" }, Column(rpt.fillDoactorDetails(0, 0, 0, 0, 80001, 0, null, true, true, true), "DOCTOR_SL_NO"));
        Assert.Equal(new[] { "80020" }, Mobile("80001"));
    }

    [Fact]
    public void DoctorReports()
    {
        // Quarter 3 of 2025-2026 runs October to December 2025: M1 and M2 count the October and
        // November calls, M3 the empty December, so Met; quarter 4 has no calls, so Missed. Counts
        // are long, hence 1L, since a boxed int would not equal them.
        DataRow q3 = ReportDoctors.GetDoctorMonthlyWise(2025, 2026, 80001, 3).Tables[0].Rows[0];
        Assert.Equal(new object[] { "October", 1L, 1L, 0L, "Met" }, new[] { q3["MONTH1"], q3["M1"], q3["M2"], q3["M3"], q3["MET_MISSED"] });
        Assert.Equal("Missed", ReportDoctors.GetDoctorMonthlyWise(2025, 2026, 80001, 4).Tables[0].Rows[0]["MET_MISSED"]);
        // Zeros after the company leave the levels unfiltered; with every level 80000 only Anil
        // remains.
        Assert.Equal(new[] { "Anil", "Biju", "Rema" }, Column(ReportDoctors.GetEmployeeDetails(80000, 0, 0, 0, 0), "EMPLOYEE_NAME").OrderBy(s => s));
        Assert.Equal(new[] { "Anil" }, Column(ReportDoctors.GetEmployeeDetails(80000, 80000, 80000, 80000, 80000), "EMPLOYEE_NAME"));
        // Coverage is met over listed doctors as a percentage with two decimals: 1 of 1 gives
        // 100.00; the visit count, 2, takes in both calls.
        DataRow cover = ReportDoctors.GetSpecialityCoverage(2025, 2026, 80001).Tables[0].Rows[0];
        Assert.Equal(new object[] { "H8 Cardiology", "1", "1", "100.00" }, new object[] { cover["SpecialName"], cover["LISTED"].ToString(), cover["MET"].ToString(), cover["COVERAGE"].ToString() });
        Assert.Equal("2", ReportDoctors.GetSpeciality_SV_Coverage(2025, 2026, 80001).Tables[0].Rows[0]["VISITS"].ToString());
        // One row per day of October, so 31; index 5 is 6 October, the day of the call.
        DataTable days = ReportDoctors.Get_Day_Wise_fieldAnalysis(80001, 10, 2025).Tables[0];
        Assert.Equal(31, days.Rows.Count);
        Assert.Equal(new object[] { "H8 Field work", "H8 Kochi town", "1" }, new object[] { days.Rows[5]["ACTIVITY"], days.Rows[5]["PLACE"], days.Rows[5]["DOCTOR_CALLS"].ToString() });
        // The worked day's call was on a class-A doctor, with Rema.
        DataRow day = ReportDoctors.Get_Day_Wise_fieldAnalysis_II(80001, 10, 2025).Tables[0].Rows.Cast<DataRow>().Single();
        Assert.Equal(new object[] { 1L, "Rema" }, new[] { day["A_CALLS"], day["WORKED_WITH"] });
        // VISIT_DAYS holds the day of the month as text: the November call was on the 10th.
        Assert.Equal("10", ReportDoctors.PopulateDWVReport(80001, 11, 2025).Tables[0].Rows[0]["VISIT_DAYS"]);
        // The October call carried Cardimax and the November one none, which Column turns into an
        // empty string.
        Assert.Equal(new[] { "H8 Cardimax", "" }, Column(ReportDoctors.PopulateDWVReportNEW(80001, 80010, 10, 11, 2025), "BRANDS"));
    }

    [Fact]
    public void ZeroQualificationsAndAnyNonClinicTypeAreStoredAsTheCodeMeansThem()
    {
        // Qualifications passed as 0 are stored as NULL, and an address type other than C is
        // stored as R.
        Add(80020, 'P', 0);
        dal.InsertClinic_ResidentialAddress(80022, 80020, 'X', "4 Lake View", null, 0, 80000, 80000, "682002", null);
        DataRow d = Doctor(80020);
        Assert.True(d["QUALIFICATION_ID2"] is DBNull && d["QUALIFICATION_ID3"] is DBNull);
        Assert.Equal("R", Db.Scalar("SELECT ADDRESS_TYPE FROM DOCTOR_ADDRESS WHERE DOCTOR_SL_NO = 80020"));
        // Type X reaches the residence row and reports 1; type C finds no clinic for this doctor
        // and reports 0.
        Assert.Equal(1, dal.updateClini_Residentialaddress('X', "5 Lake View", null, 80000, 80000, "682002", null, 0, 80020));
        Assert.Equal(0, dal.updateClini_Residentialaddress('C', "No clinic", null, 80000, 80000, "682002", null, 0, 80020));
    }

    [Fact]
    public void VisitsAlreadySetForATeamAreNotAddedTwiceAndAnUnknownTeamGivesNoCompany()
    {
        DoctorDal.InsertUpdateDocClassification(80000, 4, 2, 1, 80000, 1, 80000);
        // A second add for the same team is refused with a message and leaves the earlier norms in
        // place.
        DataRow again = DoctorDal.InsertUpdateDocClassification(80000, 9, 9, 9, 80000, 1, 80000).Tables[0].Rows[0];
        Assert.Equal(new object[] { 0, "Visits already set for this team" }, new[] { again["Result"], again["Message"] });
        Assert.Equal(4, DoctorDal.DisplayClassification(80000, 80000).Tables[0].Rows[0]["A_Visits"]);
        Assert.Equal(0, DoctorDal.CheckCompanyId(89999).Tables[0].Rows.Count);
    }

    [Fact]
    public void AnUnknownDoctorOrQuarterChangesAndListsNothing()
    {
        // An unknown doctor updates nothing; quarter 5 and month 13 give empty results rather than
        // errors.
        Assert.Equal(0, Update(89999, 'A', ""));
        Assert.Empty(ReportDoctors.GetDoctorMonthlyWise(2025, 2026, 80001, 5).Tables[0].Rows.Cast<DataRow>());
        Assert.Empty(ReportDoctors.Get_Day_Wise_fieldAnalysis(80001, 13, 2025).Tables[0].Rows.Cast<DataRow>());
        // For a doctor with no calls the query still returns one row with ACTIVITY_DATE NULL, as a
        // SQL aggregate over no rows does.
        Assert.True(dal.MaxActivityDate(80001, 89999).Tables[0].Rows[0]["ACTIVITY_DATE"] is DBNull);
    }
}
