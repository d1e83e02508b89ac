/*
 * Exercises the organisation hierarchy data layer (companies, zones, regions, areas, territories
 * and territory groups) plus travel claims, the search drill-down and product-to-team mapping,
 * calling each as the pages do. The constructor clears the 90000 to 99999 range and rebuilds two
 * companies, two zones, one region with two areas, one territory and three employees: Arun reports
 * to Mona, while Gita, in the same territory, reports to no one. Rows the procedures create get
 * keys from the database, so the clean-up also finds them through their parents or names. Outcomes
 * are read from the RESULT and MESSAGE columns of the first returned row.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

/// <summary>Organisation hierarchy, companies and product teams, called as the web pages call them.</summary>
public class HierarchyTests
{
    /// <summary>
    /// Key range for this class's fixed rows, kept apart from the doctor tests' 80000 range.
    /// </summary>
    const string Mine = " BETWEEN 90000 AND 99999";

    public HierarchyTests()
    {
        // Zones of the range or of a test company: zones added through Insertzone get generated
        // keys, and the regions under them are found through this list. The REGION delete
        // therefore runs while those ZONE rows still exist.
        string myZones = "(SELECT ZID FROM (SELECT ZID FROM ZONE WHERE ZID" + Mine + " OR CID" + Mine + ") z)";
        // Besides range keys, territories and groups are also removed by area, and companies by
        // their 'H9 ' name prefix, since InsertUpdateCompany creates one with a generated key.
        foreach (string sql in new[] {
            "DELETE FROM TEAM_PRODUCT WHERE Team_Id" + Mine, "DELETE FROM TRAVEL_CLAIM_DAY WHERE userId" + Mine,
            "DELETE FROM TRAVEL_CLAIM WHERE userId" + Mine, "DELETE FROM DOCTOR WHERE DOCTOR_SL_NO" + Mine,
            "DELETE FROM EMPLOYEE_DOCTOR WHERE EMPLOYEE_ID" + Mine, "DELETE FROM CHEMIST WHERE CHEMIST_ID" + Mine,
            "DELETE FROM EMPLOYEE WHERE EMPLOYEE_ID" + Mine, "DELETE FROM EMPLOYEE_TERRITORY WHERE EMPLOYEE_ID" + Mine,
            "DELETE FROM TERRITORY WHERE TERRITORY_ID" + Mine + " OR area_id" + Mine,
            "DELETE FROM TERRITORY_GROUP WHERE territory_group_id" + Mine + " OR area_id" + Mine,
            "DELETE FROM AREA WHERE AREA_ID" + Mine, "DELETE FROM REGION WHERE REGION_ID" + Mine + " OR ZID IN " + myZones,
            "DELETE FROM ZONE WHERE ZID" + Mine + " OR CID" + Mine,
            "DELETE FROM COMPANY WHERE Company_id" + Mine + " OR Name LIKE 'H9 %'", "DELETE FROM TEAM WHERE TEAM_ID" + Mine,
            "DELETE FROM PRODUCT WHERE PRODUCTID" + Mine, "DELETE FROM STATE WHERE STATE_ID" + Mine,
            "DELETE FROM CITY WHERE CITY_ID" + Mine, "DELETE FROM CITY_TOWN WHERE CITYTOWN_ID" + Mine,
            "DELETE FROM DESIGNATION WHERE DesigId" + Mine, "DELETE FROM SPECIALITY WHERE SPECIALITY_ID" + Mine,
            "DELETE FROM FARE_CHART WHERE FARE_ID" + Mine,
            "INSERT INTO COMPANY (Company_id, Name) VALUES (90000, 'H9 Pharma'), (90001, 'H9 Other')",
            "INSERT INTO ZONE (ZID, CID, ZONENAME) VALUES (90000, 90000, 'H9 North'), (90001, 90000, 'H9 East')",
            "INSERT INTO REGION (REGION_ID, REGION, ZID) VALUES (90000, 'H9 Delhi', 90000)",
            "INSERT INTO AREA (AREA_ID, AREA_NAME, REGION_ID, ZID) VALUES (90000, 'H9 Central', 90000, 90000), (90001, 'H9 West', 90000, 90000)",
            "INSERT INTO TERRITORY (TERRITORY_ID, territory_name, territory_code, area_id, Company_id) VALUES (90000, 'H9 Karol Bagh', 'KB', 90000, 90000)",
            "INSERT INTO DESIGNATION (DesigId, Designation) VALUES (90000, 'H9 MR'), (90001, 'H9 RM')",
            "INSERT INTO EMPLOYEE (EMPLOYEE_ID, FIRSTNAME, username, DesigId, Company_id, TEAM_ID, REPORTINGTO, TERRITORY_ID) VALUES " +
            "(90000, 'Mona', 'h9_90000', 90001, 90000, 90000, NULL, NULL), (90001, 'Arun', 'h9_90001', 90000, 90000, 90000, 90000, 90000), " +
            "(90002, 'Gita', 'h9_90002', 90000, 90000, 90000, NULL, 90000)",
            "INSERT INTO TEAM (TEAM_ID, Company_id, TEAM_NAME) VALUES (90000, 90000, 'H9 Cardio'), (90001, 90001, 'H9 Derma')",
        })
            Db.Exec(sql);
    }

    /// <summary>
    /// An empty filter makes DataTable.Select return every row; filters use DataColumn expression
    /// syntax, so text values need single quotes.
    /// </summary>
    static DataRow[] Rows(DataSet ds, string filter = "")
    {
        return ds.Tables[0].Select(filter);
    }

    /// <summary>
    /// Checks the success row the save procedures return: MESSAGE Saved with RESULT 1.
    /// </summary>
    static void Saved(DataSet ds)
    {
        Assert.Equal("Saved", ds.Tables[0].Rows[0]["MESSAGE"]);
        Assert.Equal(1, ds.Tables[0].Rows[0]["RESULT"]);
    }

    [Fact]
    public void HomeFiguresCountWhatIsPlacedInAZoneRegionAndTerritoryAddedHere()
    {
        // Builds a fresh chain: zone H9 South, found again by name for its generated ID, a region
        // under it, area 90005, territory H9 Fort and employee Ravi there, reporting to Mona.
        Assert.Equal(1, ZoneDataDal.Insertzone(0, 90000, "H9 South", 90000, 1));
        int zid = (int)Rows(ZoneDataDal.LoadData(90000), "ZONENAME = 'H9 South'")[0]["ZID"];
        int rid = (int)RegionDal.Add_Region(1, 0, "H9 Kerala", 0, 90000, zid, 0, 0).Tables[0].Rows[0]["REGION_ID"];
        Db.Exec("INSERT INTO AREA (AREA_ID, AREA_NAME, REGION_ID, ZID) VALUES (90005, 'H9 Kochi', @p0, @p1)", rid, zid);
        int tid = (int)TerritoryDal.SaveTerritory(-1, "", "", 90005, 90000, 0, "H9 Fort", "FK", 0, 1).Tables[0].Rows[0]["TERRITORY_ID"];
        Db.Exec("INSERT INTO EMPLOYEE (EMPLOYEE_ID, FIRSTNAME, username, Company_id, REPORTINGTO, TERRITORY_ID) VALUES (90003, 'Ravi', 'h9_90003', 90000, 90000, @p0)", tid);
        // Fort gets two live doctors and one with DELETED 1; Karol Bagh, Arun's territory, gets
        // one more.
        Db.Exec("INSERT INTO DOCTOR (DOCTOR_SL_NO, FIRST_NAME, TERRITORY_ID, DELETED) VALUES (90000, 'Dr A', @p0, 0), (90001, 'Dr B', @p0, 0), (90002, 'Dr Gone', @p0, 1), (90003, 'Dr KB', 90000, 0)", tid);
        Db.Exec("INSERT INTO CHEMIST (CHEMIST_ID, CHEMIST_NAME, TERRITORY_ID) VALUES (90000, 'H9 Chem', @p0)", tid);

        // The reader is disposed by using; its row joins Ravi's territory up to the zone.
        using (IDataReader r = TerritoryDal.TerritoryName(90003))
        {
            Assert.True(r.Read());
            Assert.Equal("H9 Fort", r["TERRITORY_NAME"]);
            Assert.Equal("H9 South", r["ZONENAME"]);
        }
        // Ravi's count is 2 because the deleted doctor is left out; Mona's, below, is 3: Fort's
        // two plus Dr KB in Arun's Karol Bagh.
        using (IDataReader r = TerritoryDal.doctorCount(90003)) { r.Read(); Assert.Equal(2, r["DOCTORCOUNT"]); }
        using (IDataReader r = TerritoryDal.chemistCount(90003)) { r.Read(); Assert.Equal(1, r["CHEMISTCOUNT"]); }
        // the manager's figures take in the territories of those reporting to him
        using (IDataReader r = TerritoryDal.doctorCount(90000)) { r.Read(); Assert.Equal(3, r["DOCTORCOUNT"]); }
    }

    [Fact]
    public void ZonesAreAddedRenamedListedAndDeletedPerCompany()
    {
        // Mode 1 with ID 0 adds a zone; mode 2 with its ID renames it.
        Assert.Equal(1, ZoneDataDal.Insertzone(0, 90000, "H9 South", 90000, 1));
        int zid = (int)Rows(ZoneDataDal.LoadData(90000), "ZONENAME = 'H9 South'")[0]["ZID"];
        Assert.Equal(1, ZoneDataDal.Insertzone(zid, 90000, "H9 Deccan", 90000, 2));
        Assert.Equal("H9 Deccan", ZoneDataDal.GetZoneName(zid.ToString()).Tables[0].Rows[0]["ZONENAME"]);
        // The hierarchy view has one row per company, zone and area.
        Assert.Single(Rows(ZoneDataDal.CollectAreaHierarchy(), "CID = 90000 AND ZONENAME = 'H9 North' AND AREA_NAME = 'H9 West'"));

        Assert.Equal(0, ZoneDataDal.Insertzone(0, 90000, "H9 North", 90000, 1));   // name already used
        Assert.Equal(0, ZoneDataDal.Deletezone(90000, 90000));                      // still has a region
        // A zone without regions can be deleted and then drops out of the company's list.
        Assert.Equal(1, ZoneDataDal.Deletezone(zid, 90000));
        Assert.Empty(Rows(ZoneDataDal.LoadData(90000), "ZID = " + zid));
        Assert.Throws<FormatException>(() => ZoneDataDal.GetZoneName("North"));     // parsed before the call
    }

    [Fact]
    public void RegionsAreAddedMovedToAnotherZoneAndDeleted()
    {
        Assert.Equal(2, Rows(RegionDal.Zone_list(90000)).Length);
        DataSet added = RegionDal.Add_Region(1, 0, "H9 Haryana", 0, 90000, 90000, 0, 0);
        Saved(added);
        int rid = (int)added.Tables[0].Rows[0]["REGION_ID"];
        // DivisionList takes the zone ID as text and lists its regions: Delhi and the new Haryana.
        Assert.Equal(2, Rows(RegionDal.DivisionList("90000")).Length);
        // A region name already in use is refused with RESULT 0.
        Assert.Equal(0, RegionDal.Add_Region(1, 0, "H9 Delhi", 0, 90000, 90000, 0, 0).Tables[0].Rows[0]["RESULT"]);

        // Delhi moves to the East zone with its areas; a later rename with ZID 0 (not sent) keeps the zone
        Saved(RegionDal.Add_Region(2, 90000, "H9 Delhi NCR", 0, 90000, 90001, 90000, 90000));
        Saved(RegionDal.Add_Region(2, 90000, "H9 NCR", 0, 90000, 0, 0, 0));
        Assert.Single(Rows(RegionDal.DivisionList("90001"), "REGION = 'H9 NCR'"));
        // The move carried the areas along: the lowest ZID among region 90000's areas is now
        // 90001, so none stayed in 90000.
        Assert.Equal(90001, Db.Scalar("SELECT MIN(ZID) FROM AREA WHERE REGION_ID = 90000"));
        Assert.Equal(2, Rows(RegionDal.AreaList(90000)).Length);

        // A region with areas is refused with a message; the empty Haryana region is deleted.
        Assert.Equal("Region has areas and cannot be deleted", RegionDal.Delete_Region(90000).Tables[0].Rows[0]["MESSAGE"]);
        Assert.Equal(1, RegionDal.Delete_Region(rid).Tables[0].Rows[0]["RESULT"]);
        Assert.Empty(Rows(RegionDal.DivisionList("90000"), "REGION_ID = " + rid));
    }

    [Fact]
    public void TerritoriesAndGroupsAreMaintainedAndReclassifiedInTheAreas()
    {
        // Look-ups for the territory page: company 90000's zones, the fixture region, and its two
        // areas, both for adding and for reclassifying.
        Assert.Single(Rows(TerritoryDal.ZoneName(90000), "ZONENAME = 'H9 North'"));
        Assert.Single(Rows(TerritoryDal.RegionArea(90000)));
        Assert.Equal(2, Rows(TerritoryDal.findArea(90000, 90000)).Length);
        Assert.Equal(2, Rows(TerritoryDal.PopulateAreaReclassify(90000)).Length);

        // Adds group H9 Old City with territory H9 Chandni Chowk in area 90000 and returns both
        // generated IDs.
        DataSet saved = TerritoryDal.SaveTerritory(-1, "H9 Old City", "OC", 90000, 90000, 0, "H9 Chandni Chowk", "CC", 1, 1);
        Saved(saved);
        int gid = (int)saved.Tables[0].Rows[0]["territory_group_id"], tid = (int)saved.Tables[0].Rows[0]["TERRITORY_ID"];
        Assert.Single(Rows(TerritoryDal.PopulateTerritoryGroup(90000), "territory_group = 'H9 Old City'"));
        Assert.Single(Rows(TerritoryDal.PopulateTerritory(90000, gid)));
        // Karol Bagh, inserted with no group, appears in its area's individual-territory list.
        Assert.Single(Rows(TerritoryDal.PopulateIndividualTerritory(90000), "territory_name = 'H9 Karol Bagh'"));
        Assert.Equal("CC", TerritoryDal.GetTerritoryCode(tid).Tables[0].Rows[0]["territory_code"]);
        // A second Karol Bagh in area 90000 is refused with RESULT 0.
        Assert.Equal(0, TerritoryDal.SaveTerritory(gid, "", "", 90000, 90000, 0, "H9 Karol Bagh", "K2", 0, 1).Tables[0].Rows[0]["RESULT"]);

        // Reclassifying moves and renames: the territory goes to area 90001 as H9 Old Delhi, then
        // the group follows as H9 Walled City.
        Saved(TerritoryDal.SaveTerritoryReclassify(0, 90001, "H9 Old Delhi", 90000, tid));
        Assert.Single(Rows(TerritoryDal.PopulateIndividualTerritory(90001), "territory_name = 'H9 Old Delhi'"));
        Saved(TerritoryDal.SaveTerritoryGroupReclassify(90001, "H9 Walled City", 90000, gid));
        Assert.Single(Rows(TerritoryDal.PopulateTerritoryGroup(90001), "territory_group = 'H9 Walled City'"));

        // The group can be deleted; Karol Bagh cannot while Arun and Gita sit in it, but the moved
        // territory can.
        Assert.Equal(1, TerritoryDal.DeleteTerritoryGroup(gid).Tables[0].Rows[0]["RESULT"]);
        Assert.Equal("Territory has employees or doctors and cannot be deleted", TerritoryDal.DeleteTerritory(90000).Tables[0].Rows[0]["MESSAGE"]);
        Assert.Equal(1, TerritoryDal.DeleteTerritory(tid).Tables[0].Rows[0]["RESULT"]);
        Assert.Empty(Rows(TerritoryDal.PopulateTerritory(90001, 0)));
    }

    [Fact]
    public void TravelClaimIsFilledFromThePlacesOfWorkOfTheTerritory()
    {
        // Karol Bagh (HQ) and Sonipat (EX, 40) are places of work of territory 90000, Agra of
        // none. Fares: MR has an EX row for 2026 and an HQ row with no year, RM an HQ row for
        // 2026.
        Db.Exec("INSERT INTO CITY_TOWN (CITYTOWN_ID, CITY_TOWN, CATEGORY, DISTANCE, Metro, TERRITORY_ID) VALUES (90000, 'H9 Karol Bagh', 'HQ', NULL, 1, 90000), (90001, 'H9 Sonipat', 'EX', 40, 0, 90000), (90002, 'H9 Agra', 'OS', 200, 0, NULL)");
        Db.Exec("INSERT INTO FARE_CHART (FARE_ID, DesigId, TYPE, YEAR, DAILY_ALLOWANCE) VALUES (90000, 90000, 'EX', 2026, 300), (90001, 90000, 'HQ', NULL, 150), (90002, 90001, 'HQ', 2026, 400)");
        // Arun is an MR; territory 90000 has two places of work, Agra being outside it; Sonipat's
        // type is EX.
        Assert.Equal("H9 MR", TerritoryDal.getTerritoryDesignation(90001).Tables[0].Rows[0]["Designation"]);
        Assert.Equal(2, Rows(TerritoryDal.getPlaceOfWork(90000)).Length);
        Assert.Equal(2, Rows(TerritoryDal.getPlace(90000)).Length);
        Assert.Equal("EX", TerritoryDal.getType(90001).Tables[0].Rows[0]["TYPE"]);
        // Arun's 2026 chart lists both MR rows, the yearless one included, and not the RM row.
        Assert.Equal(2, Rows(TerritoryDal.viewFareChart(90001, 2026)).Length);

        Saved(TerritoryDal.saveTravelClaims(90001, 2026, 40, 250m));
        // Adds a day to the saved claim; the two -1 arguments are stored as NULL.
        DataSet day = TerritoryDal.addDay(90001, 90000, 2026, 12, 90001, 2, 1, -1, -1, 3, 500m, 650m);
        Saved(day);
        int dw = (int)day.Tables[0].Rows[0]["daywiseid"];
        Assert.Equal(DBNull.Value, Db.Scalar("SELECT p FROM TRAVEL_CLAIM_DAY WHERE daywiseid = @p0", dw));   // -1 is sent as NULL
        // Editing sets the formerly NULL column to 4 and the last amount to 700.
        Saved(TerritoryDal.editDay(dw, 14, 90000, 2, 1, 4, -1, 3, 500m, 700m));
        Assert.Equal(4, Db.Scalar("SELECT p FROM TRAVEL_CLAIM_DAY WHERE daywiseid = @p0", dw));
        // Agra is not a place of work of territory 90000, so that day is refused.
        Assert.Equal("Place is not a place of work of the territory", TerritoryDal.addDay(90001, 90000, 2026, 15, 90002, 1, 0, 0, 0, 0, 1m, 1m).Tables[0].Rows[0]["MESSAGE"]);

        // The status sums the single day: DAYS 1, and EXPECTED_TOTAL 700 from the edited day.
        DataRow status = TerritoryDal.getStatusTravelClaims(2026, 90001).Tables[0].Rows[0];
        Assert.Equal(1, status["DAYS"]);
        Assert.Equal(700m, status["EXPECTED_TOTAL"]);
        // Once the claim's STATUS is 1, saving it again is refused with RESULT 0.
        Db.Exec("UPDATE TRAVEL_CLAIM SET STATUS = 1 WHERE userId = 90001");
        Assert.Equal(0, TerritoryDal.saveTravelClaims(90001, 2026, 45, 260m).Tables[0].Rows[0]["RESULT"]);
    }

    [Fact]
    public void SearchDrillsDownToTheEmployeesTheUserMaySee()
    {
        Db.Exec("INSERT INTO SPECIALITY (SPECIALITY_ID, SpecialName, Company_id) VALUES (90000, 'H9 Cardiology', 90000), (90001, 'H9 Skin', 90001)");
        searchZoneDAL search = new searchZoneDAL();
        // Drill-down: company 90000 has two zones, zone 90000 the Delhi region, region 90000 two
        // areas and area 90000 the Karol Bagh HQ; the region and area searches take decimals.
        Assert.Equal(2, Rows(search.SearchZone(90000)).Length);
        Assert.Equal("H9 Delhi", Rows(search.Searchregion(90000m))[0]["REGION"]);
        Assert.Equal(2, Rows(search.SearchArea(90000m)).Length);
        Assert.Equal("H9 Karol Bagh", Rows(search.SearchHQ(90000))[0]["TERRITORY_NAME"]);

        // Arun reports to Mona; Gita, in the same HQ, does not
        Assert.Equal(new[] { 90001 }, Rows(search.SearchEmployee(90000, 90000)).Select(r => (int)r["EMPLOYEE_ID"]).ToArray());
        // Team 90000, Arun's, keeps him; team 90001, of the other company, gives nothing.
        Assert.Single(Rows(search.SearchEmployeeTeam(90000, 90000, 90000)));
        Assert.Empty(Rows(search.SearchEmployeeTeam(90000, 90001, 90000)));
        // Gita, with no manager, finds herself in the HQ.
        Assert.Equal(90002, Rows(search.SearchEmployee(90000, 90002)).Single()["EMPLOYEE_ID"]);
        Assert.Single(Rows(search.SearchSpeciality(90001), "SpecialName LIKE 'H9 %'"));
    }

    [Fact]
    public void CompaniesAreMaintainedWithStateAndCityAndLoadedByLevel()
    {
        Db.Exec("INSERT INTO STATE (STATE_ID, StateName) VALUES (90000, 'H9 Kerala')");
        Db.Exec("INSERT INTO CITY (CITY_ID, CITY_NAME, STATE_ID) VALUES (90000, 'H9 Kochi', 90000)");
        // States, then the cities of one state.
        Assert.Single(Rows(CompanyDAL.PopulateStates(), "StateName = 'H9 Kerala'"));
        Assert.Single(Rows(CompanyDAL.PopulateCity(90000)));

        // ID 0 adds the company and returns its new key in CID; the same call with that key and a
        // city updates it.
        DataSet added = CompanyDAL.InsertUpdateCompany("H9 Newco", "Ms Iyer", "1 MG Road", "", "90000", "", new DateTime(2026, 1, 5), 0, 90000);
        Saved(added);
        int cid = (int)added.Tables[0].Rows[0]["CID"];
        DataRow co = CompanyDAL.CollectCompanyDetails(cid).Tables[0].Rows[0];
        Assert.Equal("H9 Kerala", co["StateName"]);
        Assert.Equal(DBNull.Value, co["City"]);                 // an empty city is sent as 0: no city
        Saved(CompanyDAL.InsertUpdateCompany("H9 Newco", "Ms Iyer", "1 MG Road", "", "90000", "90000", new DateTime(2026, 1, 5), cid, 90000));
        Assert.Equal("H9 Kochi", Rows(CompanyDAL.PopulateCompanies(), "CID = " + cid)[0]["CityName"]);
        Assert.Single(Rows(CompanyDAL.GetCompanies(), "Name = 'H9 Newco'"));
        Assert.Equal("Company already exists", CompanyDAL.InsertUpdateCompany("H9 Pharma", "", "", "", "", "", DateTime.Today, 0, 90000).Tables[0].Rows[0]["MESSAGE"]);

        Assert.Equal(0, CompanyDAL.DeleteCompany(90000).Tables[0].Rows[0]["RESULT"]);    // has zones
        Assert.Equal(1, CompanyDAL.DeleteCompany(cid).Tables[0].Rows[0]["RESULT"]);

        // DataInitialize runs the named procedure with a level code and company: Z gives the
        // zones, East before North, T the territories; an unknown procedure throws.
        Assert.Equal(new[] { "H9 East", "H9 North" }, Rows(CompanyDAL.DataInitialize("sp_HierarchyList", "Z", 90000)).Select(r => (string)r["NAME"]).ToArray());
        Assert.Equal("H9 Karol Bagh", CompanyDAL.DataInitialize("sp_HierarchyList", "T", 90000).Tables[0].Rows[0]["NAME"]);
        Assert.ThrowsAny<Exception>(() => CompanyDAL.DataInitialize("sp_NoSuchList", "Z", 90000));
    }

    [Fact]
    public void ProductsAreAssignedToATeamOfTheCompany()
    {
        Db.Exec("INSERT INTO PRODUCT (PRODUCTID, PRODUCT_NAME, ACTIVE) VALUES (90000, 'H9 Atorva', 1), (90001, 'H9 Losar', 1), (90002, 'H9 Old', 0)");
        // Only company 90000's team is offered, and only active products, so H9 Old is left out.
        Assert.Equal(new[] { 90000 }, Rows(ProductTeamDal.PopulateTeam(90000)).Select(r => (int)r["TEAM_ID"]).ToArray());
        Assert.Equal(2, Rows(ProductTeamDal.PopulateActiveProduct(), "PRODUCT_NAME LIKE 'H9 %'").Length);

        // Each of two active products maps to team 90000 once and reports 1.
        Assert.Equal(1, ProductTeamDal.UpdateProductTeam(90000, 90000, 90000, 90000));
        Assert.Equal(1, ProductTeamDal.UpdateProductTeam(90000, 90001, 90000, 90000));
        Assert.Equal(0, ProductTeamDal.UpdateProductTeam(90000, 90001, 90000, 90000));   // already mapped
        Assert.Equal(0, ProductTeamDal.UpdateProductTeam(90000, 90002, 90000, 90000));   // inactive product
        Assert.Equal(0, ProductTeamDal.UpdateProductTeam(90001, 90000, 90000, 90000));   // another company's team
        // Both mappings are listed; deleting the team's products reports 2, one per mapping, and
        // leaves none.
        Assert.Equal(2, Rows(ProductTeamDal.checkProduct(90000)).Length);
        Assert.Equal(2, ProductTeamDal.DeleteTeamProduct(90000));
        Assert.Empty(Rows(ProductTeamDal.checkProduct(90000)));
    }
}
