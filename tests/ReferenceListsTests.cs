/*
 * Integration tests that drive RolesPrivilegesDal, GiftLBCDAL and TravelDal against the database
 * the code itself uses, through the Db helper. Each test asserts return codes, DataSet rows or
 * values read back with plain SQL. The constructor first clears leftovers and then seeds a shared
 * set of rows with ids from 10000 and names starting with RL10. Dispose runs the same cleanup
 * after each test, because xUnit builds a fresh instance per test. Tests then add the extra rows
 * they need, so no test depends on another's data.
 */
using System;
using System.Data;
using Xunit;

/// <summary>Screen permissions, reference lists, gift and literature dispatch, distance chart, called as the web pages call them.</summary>
public class ReferenceListsTests : IDisposable
{
    /// <summary>
    /// SQL suffix that limits each cleanup delete to the 10000–19999 id range these tests own. Its
    /// leading space lets it be appended straight after a column name, giving for example "DELETE
    /// FROM TEAM WHERE TEAM_ID BETWEEN 10000 AND 19999".
    /// </summary>
    const string Mine = " BETWEEN 10000 AND 19999";
    /// <summary>
    /// Fixed dispatch date for the gift and literature test; the balance query there reads its YEAR
    /// and MONTH columns from this value.
    /// </summary>
    static readonly DateTime Day = new DateTime(2031, 3, 5);

    // Rows the code adds take the next id of their list, which may lie outside this range: they go by name.
    static readonly string[] Clean = {
        "DELETE FROM SCREEN_PERMISSION WHERE PERMISSION_ID" + Mine, "DELETE FROM SCREEN WHERE ScreenID" + Mine,
        "DELETE FROM USER_ROLES WHERE EMPLOYEE_ID" + Mine, "DELETE FROM ROLES WHERE ROLE_ID" + Mine,
        "DELETE FROM EMPLOYEE WHERE EMPLOYEE_ID" + Mine, "DELETE FROM COMPANY WHERE Company_id" + Mine,
        "DELETE FROM TEAM WHERE TEAM_ID" + Mine, "DELETE FROM PRODUCT WHERE PRODUCTID" + Mine,
        "DELETE FROM TEAM_PRODUCT WHERE Team_Id" + Mine, "DELETE FROM TERRITORY WHERE TERRITORY_ID" + Mine,
        "DELETE FROM DESIGNATION WHERE DesigId" + Mine, "DELETE FROM CONFERENCE WHERE ConfId" + Mine,
        "DELETE FROM MODE_OF_PAYMENT WHERE ModId" + Mine, "DELETE FROM CITY WHERE CITY_ID" + Mine,
        "DELETE FROM STATE WHERE STATE_ID" + Mine + " OR StateName LIKE 'RL10%'",
        "DELETE FROM SPECIALITY WHERE SPECIALITY_ID" + Mine + " OR SpecialName LIKE 'RL10%'",
        "DELETE FROM QUALIFICATION WHERE QualId" + Mine + " OR QualName LIKE 'RL10%'",
        "DELETE FROM MAGAZINE WHERE MagId" + Mine + " OR MagName LIKE 'RL10%'",
        "DELETE FROM LBC WHERE LBCID" + Mine + " OR LBCName LIKE 'RL10%'",
        "DELETE FROM GIFT WHERE GIFTID" + Mine + " OR GIFTNAME LIKE 'RL10%'",
        "DELETE FROM REMARKS WHERE RemarkId" + Mine + " OR REMARK_CATEGORY LIKE 'RL10%'",
        "DELETE FROM DOCTOR WHERE DOCTOR_SL_NO" + Mine, "DELETE FROM DOCTOR_ADDRESS WHERE ADDRESS_ID" + Mine,
        "DELETE FROM CITY_TOWN WHERE CITYTOWN_ID" + Mine + " OR TERRITORY_ID" + Mine,
        "DELETE FROM TRAVEL_CLAIM_DAY WHERE daywiseid" + Mine + " OR userId" + Mine,
        "DELETE FROM PROMOTIONAL_DISPATCH_DETAIL WHERE eId" + Mine, "DELETE FROM PROMOTIONAL_DISPATCH WHERE eId" + Mine,
        "DELETE FROM EMPLOYEE_GIFT_BALANCE WHERE EMPLOYEE_ID" + Mine, "DELETE FROM EMPLOYEE_LBC_BALANCE WHERE EMPLOYEE_ID" + Mine };

    /// <summary>
    /// Runs the cleanup statements in list order, each on its own connection through Db.Exec. One
    /// that throws stops the ones after it.
    /// </summary>
    public void Dispose()
    {
        foreach (string sql in Clean)
            Db.Exec(sql);
    }

    public ReferenceListsTests()
    {
        // Cleans up before seeding, so rows left by an interrupted run cannot clash with the fixed
        // ids inserted below.
        Dispose();
        // Seeded rows carry the cases the tests rely on. Designation 10001 has no employees, so it
        // can be deleted. Employee 10001 has a NULL last name and no roles. Speciality 10001 and
        // city 10001 are used by the doctor and its address, which makes them in use. State 10000
        // owns both cities.
        foreach (string sql in new[] {
            "INSERT INTO COMPANY (Company_id, Name) VALUES (10000, 'RL10 Pharma')",
            "INSERT INTO TEAM (TEAM_ID, Company_id, TEAM_NAME) VALUES (10000, 10000, 'RL10 Cardio')",
            "INSERT INTO TERRITORY (TERRITORY_ID, territory_name, Company_id) VALUES (10000, 'RL10 Pune', 10000)",
            "INSERT INTO DESIGNATION (DesigId, Designation) VALUES (10000, 'RL10 MR'), (10001, 'RL10 Spare')",
            "INSERT INTO EMPLOYEE (EMPLOYEE_ID, FIRSTNAME, LastName, username, DesigId, Company_id, TEAM_ID, TERRITORY_ID) VALUES " +
            "(10000, 'Asha', 'Rao', 'rl10_10000', 10000, 10000, 10000, 10000), (10001, 'Vik', NULL, 'rl10_10001', 10000, 10000, 10000, 10000)",
            "INSERT INTO STATE (STATE_ID, StateName) VALUES (10000, 'RL10 Goa'), (10001, 'RL10 Assam')",
            "INSERT INTO CITY (CITY_ID, CITY_NAME, STATE_ID) VALUES (10000, 'RL10 Panaji', 10000), (10001, 'RL10 Margao', 10000)",
            "INSERT INTO SPECIALITY (SPECIALITY_ID, SpecialCode, SpecialName) VALUES (10000, 'RL10N', 'RL10 Neuro'), (10001, 'RL10O', 'RL10 Ortho')",
            "INSERT INTO DOCTOR (DOCTOR_SL_NO, FIRST_NAME, SPECIALITY_ID) VALUES (10000, 'Dr RL', 10001)",
            "INSERT INTO DOCTOR_ADDRESS (ADDRESS_ID, DOCTOR_SL_NO, ADDRESS_TYPE, CITY_ID) VALUES (10000, 10000, 'C', 10001)",
            "INSERT INTO PRODUCT (PRODUCTID, PRODUCT_NAME, Company_id) VALUES (10000, 'RL10 Cardizem', 10000)",
            "INSERT INTO TEAM_PRODUCT (Team_Id, Product_Id) VALUES (10000, 10000)",
            "INSERT INTO GIFT (GIFTID, GIFTCODE, GIFTNAME, DOCTOR_CLASSIFICATION, PRODUCTID, Company_id) VALUES (10000, 'RL10G', 'RL10 Pen', 'A', 10000, 10000)",
            "INSERT INTO LBC (LBCID, LBCName, PRODUCTID, Company_id) VALUES (10000, 'RL10 Leaflet', 10000, 10000)",
        })
            Db.Exec(sql);
    }

    /// <summary>
    /// Reads one scalar and converts it to int, so a long from COUNT(*) or any other numeric column
    /// type compares with int literals.
    /// </summary>
    static int Id(string sql, params object[] args)
    {
        return Convert.ToInt32(Db.Scalar(sql, args));
    }

    [Fact]
    public void UserPermissionJoinsTheUsersAndHisRolesGrantsOnTheScreen()
    {
        Db.Exec("INSERT INTO SCREEN (ScreenID, SCREEN_NAME) VALUES (10000, 'RL10 Gifts')");
        Db.Exec("INSERT INTO ROLES (ROLE_ID, ROLE_NAME) VALUES (10000, 'RL10 Admin')");
        Db.Exec("INSERT INTO USER_ROLES (EMPLOYEE_ID, ROLE_ID) VALUES (10000, 10000)");
        // The user's own grant allows only view, and his role's grant allows only edit, both on
        // the same screen.
        Db.Exec("INSERT INTO SCREEN_PERMISSION (PERMISSION_ID, USERID, ROLE_ID, Screen_ID, CAN_VIEW, CAN_EDIT) VALUES (10000, 10000, NULL, 10000, 1, 0), (10001, NULL, 10000, 10000, 0, 1)");

        DataRow r = RolesPrivilegesDal.UserPermission(10000, 10000).Tables[0].Rows[0];
        // "1|0|1|0" shows the direct and role grants merged flag by flag, with the view from the
        // user and the edit from the role.
        Assert.Equal("1|0|1|0", string.Join("|", r["CAN_VIEW"], r["CAN_ADD"], r["CAN_EDIT"], r["CAN_DELETE"]));
        // Employee 10001 has neither a direct grant nor a role, so no row comes back.
        Assert.Equal(0, RolesPrivilegesDal.UserPermission(10001, 10000).Tables[0].Rows.Count);
    }

    [Fact]
    public void ReferenceListsCitiesOfAStateAndOneItemsCodeAndDescriptionAreRead()
    {
        // Adds a qualification and a remark so GetCodeDescription can be checked for every list
        // kind it takes.
        Db.Exec("INSERT INTO QUALIFICATION (QualId, QualCode, QualName) VALUES (10000, 'RL10M', 'RL10 MBBS')");
        Db.Exec("INSERT INTO REMARKS (RemarkId, REMARK_CATEGORY, EMAIL_ID) VALUES (10000, 'RL10 Late', 'rl10@x.in')");

        // Filters by name because the reference lists also hold rows outside the test range.
        Assert.Single(RolesPrivilegesDal.GetCategory("State").Tables[0].Select("StateName = 'RL10 Goa'"));
        Assert.Single(RolesPrivilegesDal.LoadData("Speciality", "spGetData").Tables[0].Select("SpecialCode = 'RL10N'"));
        // Select() with no filter keeps table order, so this checks that the cities of state 10000
        // come back sorted by name, Margao before Panaji.
        Assert.Equal(new[] { "RL10 Margao", "RL10 Panaji" }, Array.ConvertAll(RolesPrivilegesDal.GetCity("10000").Tables[0].Select(), r => (string)r["CITY_NAME"]));
        // The second argument picks the list. Each kind returns its fields joined by commas: gifts
        // add the doctor class, and remarks give category and e-mail instead of code and name.
        Assert.Equal("RL10N,RL10 Neuro", RolesPrivilegesDal.GetCodeDescription("10000", "Spec"));
        Assert.Equal("RL10M,RL10 MBBS", RolesPrivilegesDal.GetCodeDescription("10000", "Qual"));
        Assert.Equal("RL10G,RL10 Pen,A", RolesPrivilegesDal.GetCodeDescription("10000", "Gif"));
        Assert.Equal("RL10 Late,rl10@x.in", RolesPrivilegesDal.GetCodeDescription("10000", "Rem"));
    }

    [Fact]
    public void ASpecialityIsAddedEditedRefusedWhenItsNameIsTakenAndDeletedUnlessInUse()
    {
        // Return codes as these calls show them: 1 added, 2 edited, 3 deleted, 5 code or name
        // already used, 6 still in use.
        Assert.Equal(1, RolesPrivilegesDal.InsertSpeciality(10000, "", "RL10C", "RL10 Cardiology", "Add New"));
        // The new row's id is assigned by the code, so it is found by its code.
        int id = Id("SELECT SPECIALITY_ID FROM SPECIALITY WHERE SpecialCode = 'RL10C'");
        // The name "RL10 Neuro" belongs to speciality 10000, so the add is refused even with a
        // fresh code.
        Assert.Equal(5, RolesPrivilegesDal.InsertSpeciality(10000, "", "RL10X", "RL10 Neuro", "Add New"));
        Assert.Equal(2, RolesPrivilegesDal.InsertSpeciality(10000, id.ToString(), "RL10C", "RL10 Cardiac", "Edit"));
        // Editing onto another row's code "RL10N" is refused too; the next line confirms the
        // earlier edit stayed.
        Assert.Equal(5, RolesPrivilegesDal.InsertSpeciality(10000, id.ToString(), "RL10N", "RL10 Cardiac", "Edit"));
        Assert.Equal("RL10C,RL10 Cardiac", RolesPrivilegesDal.GetCodeDescription(id.ToString(), "Spec"));

        // Speciality 10001 belongs to the seeded doctor, so it is reported in use.
        Assert.Equal(6, RolesPrivilegesDal.DeleteSpeciality("10001"));
        Assert.Equal(3, RolesPrivilegesDal.DeleteSpeciality(id.ToString()));
        // The deleted speciality's row is still there with DELETED set to 1.
        Assert.Equal(1, Id("SELECT DELETED FROM SPECIALITY WHERE SPECIALITY_ID = @p0", id));
    }

    [Fact]
    public void AStateKeepsItsOwnNameOnEditButNotAnothers()
    {
        // States report a taken name as 4, not the 5 specialities use.
        Assert.Equal(4, RolesPrivilegesDal.InsertState(10000, "", "RL10 Goa", "Add New"));
        // "RL10 GOA" differs from the row's own name only in case, and the edit of that same row
        // is accepted.
        Assert.Equal(2, RolesPrivilegesDal.InsertState(10000, "10000", "RL10 GOA", "Edit"));
        // "RL10 Assam" belongs to state 10001, so renaming 10000 to it is refused.
        Assert.Equal(4, RolesPrivilegesDal.InsertState(10000, "10000", "RL10 Assam", "Edit"));
        // State 10000 owns the seeded cities, so it is in use.
        Assert.Equal(6, RolesPrivilegesDal.DeleteState("10000"));
    }

    [Fact]
    public void AGiftNameIsTakenOnlyWithinItsDoctorClassAndAGiftInADispatchStays()
    {
        // "RL10 Pen" already exists in class A, but class B accepts the same name.
        Assert.Equal(1, RolesPrivilegesDal.InsertGift(10000, "Add New", "RL10H", "RL10 Pen", "B"));
        Assert.Equal(5, RolesPrivilegesDal.InsertGift(10000, "Add New", "RL10I", "RL10 Pen", "A"));
        // A gift code alone is enough to refuse: "RL10G" is taken although the name differs.
        Assert.Equal(5, RolesPrivilegesDal.InsertGift(10000, "Add New", "RL10G", "RL10 Mug", "A"));
        int id = Id("SELECT GIFTID FROM GIFT WHERE GIFTCODE = 'RL10H'");
        // For gifts the id comes second. Moving the class-B gift into class A clashes with the
        // seeded "RL10 Pen".
        Assert.Equal(5, RolesPrivilegesDal.InsertGift(10000, id.ToString(), "RL10H", "RL10 Pen", "A"));
        Assert.Equal(2, RolesPrivilegesDal.InsertGift(10000, id.ToString(), "RL10H", "RL10 Pen", "C"));

        // A dispatch detail row that points at gift 10000 makes that gift in use.
        Db.Exec("INSERT INTO PROMOTIONAL_DISPATCH_DETAIL (promotionalId, eId, giftId) VALUES (0, 10000, 10000)");
        Assert.Equal(6, RolesPrivilegesDal.DeleteGifts("10000"));
        Assert.Equal(3, RolesPrivilegesDal.DeleteGifts(id.ToString()));
    }

    [Fact]
    public void CitiesConferencesDesignationsAndModesOfPaymentAreDeletedUnlessInUse()
    {
        Db.Exec("INSERT INTO CONFERENCE (ConfId, ConfName) VALUES (10000, 'RL10 CME')");
        Db.Exec("INSERT INTO MODE_OF_PAYMENT (ModId, ModName) VALUES (10000, 'RL10 Cheque')");

        // City 10001 holds the doctor's address, so it is in use; city 10000 has nothing pointing
        // at it.
        Assert.Equal(6, RolesPrivilegesDal.DeleteCity("10001"));
        Assert.Equal(3, RolesPrivilegesDal.DeleteCity("10000"));
        // A second delete of the same city returns 0, so a city already deleted is not deleted
        // again.
        Assert.Equal(0, RolesPrivilegesDal.DeleteCity("10000"));
        Assert.Equal(3, RolesPrivilegesDal.DeleteConference("10000"));
        // Both seeded employees hold designation 10000.
        Assert.Equal(6, RolesPrivilegesDal.DeleteDesignation("10000"));
        Assert.Equal(3, RolesPrivilegesDal.DeleteDesignation("10001"));
        Assert.Equal(3, RolesPrivilegesDal.DeleteModeOfPayment("10000"));
        // Of the seeded cities, only 10001 is left undeleted.
        Assert.Equal(1, Id("SELECT COUNT(*) FROM CITY WHERE CITY_ID" + Mine + " AND DELETED = 0"));
    }

    [Fact]
    public void GiftsAndLiteratureAreDispatchedToAnEmployeeAndAddToHisMonthsBalance()
    {
        // The employee name is first and last name joined by a space.
        Assert.Equal("Asha Rao", GiftLBCDAL.GetUserDetailsDAL(10000).Tables[0].Rows[0]["EMPLOYEE_NAME"]);
        // With "N", every gift is listed with zero quantities and its product's name, taken from
        // the gift's PRODUCTID.
        DataRow blank = GiftLBCDAL.PopulateGiftDAL(10000, Day, "N").Tables[0].Select("giftId = 10000")[0];
        Assert.Equal("0|0|RL10 Cardizem", string.Join("|", blank["freshQty"], blank["handQty"], blank["PRODUCT_NAME"]));

        // Creates the gift ("G") dispatch header and returns its id.
        int pid = (int)GiftLBCDAL.SavePromotionalDispatchedDAL(10000, Day, "G", "March").Tables[0].Rows[0]["promotionalId"];
        Assert.Single(GiftLBCDAL.SaveProductGiftDAL(pid, 1, 10000, 10000, 10000, 5, 2).Tables[0].Rows);
        // Saving the same gift again replaces its quantities instead of adding a line: the later
        // reads show 7|2, not 12.
        Assert.Single(GiftLBCDAL.SaveProductGiftDAL(pid, 1, 10000, 10000, 10000, 7, 2).Tables[0].Rows);
        Assert.Empty(GiftLBCDAL.SaveProductLBCDAL(pid, 2, 10000, 10000, 10000, 3, 0).Tables[0].Rows);
        // The same employee, date and type reuse the header and only update its remark, as the
        // read below confirms.
        Assert.Equal(pid, GiftLBCDAL.SavePromotionalDispatchedDAL(10000, Day, "G", "March 2").Tables[0].Rows[0]["promotionalId"]);

        Assert.Equal("March 2", GiftLBCDAL.PopulateExistingDAL(10000, "G").Tables[0].Rows[0]["remark"]);
        DataRow saved = GiftLBCDAL.PopulateGiftDAL(10000, Day, "Y").Tables[0].Select("giftId = 10000")[0];
        Assert.Equal("7|2", saved["freshQty"] + "|" + saved["handQty"]);
        // The month's balance equals the last fresh quantity, 7, not 5 + 7.
        Assert.Equal(7, Id("SELECT BALANCE FROM EMPLOYEE_GIFT_BALANCE WHERE EMPLOYEE_ID = 10000 AND GIFTID = 10000 AND YEAR = 2031 AND MONTH = 3"));

        // Literature ("L") dispatches get their own header, and an empty remark is accepted.
        int lid = (int)GiftLBCDAL.SavePromotionalDispatchedDAL(10000, Day, "L", "").Tables[0].Rows[0]["promotionalId"];
        GiftLBCDAL.SaveProductLBCDAL(lid, 1, 10000, 10000, 10000, 20, 4);
        Assert.Equal(20, GiftLBCDAL.PopulateLBCDAL(10000, Day, "Y").Tables[0].Select("lbcId = 10000")[0]["freshQty"]);
        // A later day read with "N" shows the saved fresh quantity of 20 as the quantity in hand.
        Assert.Equal(20, GiftLBCDAL.PopulateLBCDAL(10000, Day.AddDays(1), "N").Tables[0].Select("lbcId = 10000")[0]["handQty"]);
    }

    [Fact]
    public void ATerritorysDistanceChartIsKeptAndATownInAClaimIsNotDeleted()
    {
        Assert.Single(TravelDal.DataInitialize("spTravelTeams").Tables[0].Select("TEAM_ID = 10000"));
        Assert.Single(TravelDal.DataInitialize("spTravelLevelList", "T").Tables[0].Select("ID = 10000"));
        // Id 0 adds a new town; here it is the territory's headquarters, with no parent and zero
        // distance. A return of 1 means saved.
        Assert.Equal(1, TravelDal.DistanceChart_Insertion_Updation(10000, 0, "RL10 Pune", "HQ", 0, 0, 10000, 1, 0, true, 10000));
        // Lists the territory's towns of kind "H" to get the headquarters id.
        int hq = (int)TravelDal.DataInitialize("spTravelTowns", "H", 10000).Tables[0].Rows[0]["CITY_TOWN_ID"];
        Assert.Equal(1, TravelDal.DistanceChart_Insertion_Updation(10000, 0, "RL10 Lonavala", "EX", hq, 60, 10000, 1, 1, false, 10000));
        // Adding "RL10 Lonavala" a second time as a new town returns 0.
        Assert.Equal(0, TravelDal.DistanceChart_Insertion_Updation(10000, 0, "RL10 Lonavala", "OS", hq, 60, 10000, 1, 0, false, 10000));
        int ex = (int)TravelDal.CityChecked(10000, "N", "RL10 Lonavala").Tables[0].Rows[0]["CITY_TOWN_ID"];
        // Passing the existing id updates that town, changing its distance to 65 and its
        // hill-station flag to 1.
        Assert.Equal(1, TravelDal.DistanceChart_Insertion_Updation(10000, ex, "RL10 Lonavala", "EX", hq, 65, 10000, 2, 1, false, 10000));

        DataTable chart = TravelDal.PopulateCTown(10000, 10000).Tables[0];
        Assert.Equal("RL10 Pune|RL10 Lonavala", chart.Rows[0]["CITY_TOWN"] + "|" + chart.Rows[1]["CITY_TOWN"]);
        // HQ_OS shows the parent town's name, not its id.
        Assert.Equal("65.00|RL10 Pune|1", chart.Rows[1]["DISTANCE"] + "|" + chart.Rows[1]["HQ_OS"] + "|" + chart.Rows[1]["Hill_Station"]);

        // A claim day whose place is the town makes the town in use.
        Db.Exec("INSERT INTO TRAVEL_CLAIM_DAY (daywiseid, userId, territoryId, year, day, place) VALUES (10000, 10000, 10000, 2031, 1, @p0)", ex);
        Assert.Single(TravelDal.DistanceChart_DayWiseCheck(ex).Tables[0].Rows);
        // While the claim day exists, the delete returns 0.
        Assert.Equal(0, TravelDal.DistanceChart_Delete(10000, ex));
        Db.Exec("DELETE FROM TRAVEL_CLAIM_DAY WHERE daywiseid = 10000");
        Assert.Equal(1, TravelDal.DistanceChart_Delete(10000, ex));
        // Only the headquarters is left in the chart.
        Assert.Single(TravelDal.PopulateCTown(10000, 10000).Tables[0].Rows);
    }
}
