/*
 * Drives the call lines of one DCR through DCR_DAL as the entry pages do: nursing homes with admin
 * staff, doctors with samples, gifts and literature, listed and unlisted chemists, and stockists.
 * xUnit builds a new instance for each test, so the constructor runs before every test. It first
 * deletes everything owned by employees 75000–79999 and then seeds one employee with one DCR and
 * the lookups the calls need. Each test then adds calls, reads them back through the Added and
 * Count queries, and deletes them. The row counts that the deletes return show how many child rows
 * went with each call.
 */
using System.Data;
using Xunit;

/// <summary>The call lines of a DCR, called as the DCR entry pages call DCR_DAL.</summary>
public class DcrCallsTests
{
    /// <summary>
    /// Mine is appended after a column name to limit every delete to this class's employee range.
    /// Day is the ACTIVITY_DATE of the seeded DCR.
    /// </summary>
    const string Mine = " BETWEEN 75000 AND 79999", Day = "2026-03-10";
    const int Emp = 75001;

    public DcrCallsTests()
    {
        // Each row lists a call table, the key column its child tables share, and then those child
        // tables.
        string[][] lines = {
            new[] { "DCR_DOCTOR", "DCRDOCTOR_SLNO", "DCR_DOCTOR_PRODUCT", "DCR_DOCTOR_GIFT", "DCR_DOCTOR_LBC" },
            new[] { "DCR_NURSINGHOME", "DCRNURSINGHOME_SLNO", "DCR_NURSINGHOME_PRODUCT" },
            new[] { "DCR_ADMINSTAFF", "DCRADMINSTAFF_SLNO", "DCR_ADMINSTAFF_PRODUCT" },
            new[] { "DCR_CHEMIST", "DCRCHEMIST_SLNO", "DCR_CHEMIST_PRODUCT" },
            new[] { "DCR_UNLISTED_CHEMIST", "UNCHEMIST_SLNO", "DCR_UNLISTED_CHEMIST_PRODUCT" },
            new[] { "DCR_STOCKIST", "DCRSTOCKIST_SLNO", "DCR_STOCKIST_PRODUCT" } };
        // Call tables reach the employee only through their DCR header, so every delete joins to
        // DCR. For DCR_CHEMIST this builds: DELETE x FROM DCR_CHEMIST_PRODUCT x JOIN DCR_CHEMIST c
        // ON c.DCRCHEMIST_SLNO = x.DCRCHEMIST_SLNO JOIN DCR h ... WHERE h.EMPLOYEE_ID BETWEEN
        // 75000 AND 79999.
        string mine = " JOIN DCR h ON h.DCR_SLNO = c.DCR_SLNO WHERE h.EMPLOYEE_ID" + Mine;
        foreach (string[] l in lines)
        {
            // Child rows go first because they are found through their parent call row; deleting
            // the parent first would leave them unreachable by this join.
            for (int i = 2; i < l.Length; i++)
                Db.Exec("DELETE x FROM " + l[i] + " x JOIN " + l[0] + " c ON c." + l[1] + " = x." + l[1] + mine);
            Db.Exec("DELETE c FROM " + l[0] + " c" + mine);
        }
        // Each entry is a table and a column; the Replace below turns "DCR EMPLOYEE_ID" into
        // "DELETE FROM DCR WHERE EMPLOYEE_ID BETWEEN 75000 AND 79999". DCR comes first, after the
        // call lines that join to it are already gone.
        string[] keys = { "DCR EMPLOYEE_ID", "EMPLOYEE EMPLOYEE_ID", "EMPLOYEE_DOCTOR EMPLOYEE_ID", "NURSING_HOME NH_SLNO",
            "NH_ADMINSTAFF ADMINSTAFF_ID", "NURSING_HOME_DOCTOR NH_SLNO", "DOCTOR DOCTOR_SL_NO", "CHEMIST CHEMIST_ID",
            "STOCKIST STOCKIST_ID", "PRODUCT PRODUCTID", "TEAM_PRODUCT Team_Id", "GIFT GIFTID", "LBC LBCID",
            "EMPLOYEE_SAMPLE_BALANCE EMPLOYEE_ID", "EMPLOYEE_GIFT_BALANCE EMPLOYEE_ID", "EMPLOYEE_LBC_BALANCE EMPLOYEE_ID",
            "MARKET_AREA MARKETAREA_ID", "SPECIALITY SPECIALITY_ID" };
        foreach (string k in keys)
            Db.Exec("DELETE FROM " + k.Replace(" ", " WHERE ") + Mine);
        // Nursing home 75003, both doctors and stockist 75002 are seeded outside territory 75001.
        // Only doctor 75001 is linked to the employee, only product 75001 is on the team, and the
        // balances are for month 3 of 2026.
        foreach (string sql in new[] {
            "INSERT INTO EMPLOYEE (EMPLOYEE_ID, FIRSTNAME, username, TEAM_ID, TERRITORY_ID) VALUES (75001, 'Ravi', 'dc_75001', 75001, 75001)",
            "INSERT INTO DCR (DCR_SLNO, EMPLOYEE_ID, ACTIVITY_DATE, ACTIVITY_PERIOD, ACTIVITY_TYPE_ID) VALUES (75001, 75001, '2026-03-10', 1, 1)",
            "INSERT INTO MARKET_AREA (MARKETAREA_ID, MARKETAREA, TERRITORY_ID) VALUES (75001, 'DC Bazaar', 75001), (75002, 'DC Fort', 75001)",
            "INSERT INTO NURSING_HOME (NH_SLNO, NH_NAME, MARKETAREA_ID, TERRITORY_ID) VALUES (75001, 'DC Care', 75001, 75001), " +
            "(75002, 'DC Fort Clinic', 75002, 75001), (75003, 'DC Far', 75001, 75999)",
            "INSERT INTO NH_ADMINSTAFF (ADMINSTAFF_ID, NURSING_SLNO, STAFF_NAME) VALUES (75001, 75001, 'DC Purchase')",
            "INSERT INTO SPECIALITY (SPECIALITY_ID, SpecialName) VALUES (75001, 'DC Cardio')",
            "INSERT INTO DOCTOR (DOCTOR_SL_NO, FIRST_NAME, LAST_NAME, CLASSIFICATION, SPECIALITY_ID, TERRITORY_ID) VALUES " +
            "(75001, 'Asha', 'Rao', 'A', 75001, 75999), (75002, 'Ben', 'Roy', 'B', 75001, 75999)",
            "INSERT INTO EMPLOYEE_DOCTOR (EMPLOYEE_ID, DOCTOR_SL_NO) VALUES (75001, 75001)",
            "INSERT INTO NURSING_HOME_DOCTOR (NH_SLNO, DOCTOR_SL_NO) VALUES (75001, 75001), (75001, 75002)",
            "INSERT INTO CHEMIST (CHEMIST_ID, CHEMIST_NAME, MARKETAREA_ID, TERRITORY_ID, NH_SLNO) VALUES (75001, 'DC Meds', 75001, 75001, 75001)",
            "INSERT INTO STOCKIST (STOCKIST_ID, STOCKIST_NAME, CATEGORY, TERRITORY_ID) VALUES (75001, 'DC Agency', 'A', 75001), (75002, 'DC Away', 'B', 75999)",
            "INSERT INTO PRODUCT (PRODUCTID, PRODUCT_NAME) VALUES (75001, 'DC Cardiol'), (75002, 'DC Gastro')",
            "INSERT INTO TEAM_PRODUCT (Team_Id, Product_Id) VALUES (75001, 75001)",
            "INSERT INTO GIFT (GIFTID, GIFTNAME, PRODUCTID) VALUES (75001, 'DC Pen', 75001)",
            "INSERT INTO LBC (LBCID, LBCName, PRODUCTID) VALUES (75001, 'DC Leaflet', 75001)",
            "INSERT INTO EMPLOYEE_SAMPLE_BALANCE (EMPLOYEE_ID, YEAR, MONTH, PRODUCTID, BALANCE) VALUES (75001, 2026, 3, 75001, 40)",
            "INSERT INTO EMPLOYEE_GIFT_BALANCE (EMPLOYEE_ID, YEAR, MONTH, GIFTID, PRODUCTID, BALANCE) VALUES (75001, 2026, 3, 75001, 75001, 9)",
            "INSERT INTO EMPLOYEE_LBC_BALANCE (EMPLOYEE_ID, YEAR, MONTH, LBCID, PRODUCTID, BALANCE) VALUES (75001, 2026, 3, 75001, 75001, 7)" })
            Db.Exec(sql);
    }

    static DataRowCollection Rows(DataSet ds, int table = 0)
    {
        return ds.Tables[table].Rows;
    }

    /// <summary>
    /// The Add calls for call headers return their outcome as STATUS in the first row: 1 when
    /// written, 0 for a repeat, −1 when the DCR for that date and period is missing.
    /// </summary>
    static int Status(DataSet ds)
    {
        return (int)Rows(ds)[0]["STATUS"];
    }

    [Fact]
    public void NursingHomeVisitWithProductsAndAdminStaffIsRecordedListedAndDeleted()
    {
        // Of the two ids passed, only 75001 comes back; 75003 is the one seeded in territory
        // 75999.
        DataRowCollection homes = Rows(DCR_DAL.Get_NursingHome(75001, Emp, "75001,75003"));
        Assert.Single(homes);
        Assert.Equal("DC Care", homes[0]["NH_NAME"]);
        // Adds the call first; the product line at the next step returns an affected-row count of
        // 1.
        Assert.Equal(1, Status(DCR_DAL.AddDCR_NursingHome(Emp, Day, 1, 75001, "10:30", true)));
        Assert.Equal(1, DCR_DAL.AddDCR_Nursing_Products(Emp, Day, 1, 75001, 3));
        Assert.Equal("DC Care", Rows(DCR_DAL.GetPrvNhSelected(Emp, Day, 1))[0]["NH_NAME"]);
        Assert.Equal("DC Purchase", Rows(DCR_DAL.GET_NH_ADMINSTAFFS(75001, Emp))[0]["STAFF_NAME"]);
        Assert.Equal(1, DCR_DAL.AddDCR_NHAdminStaff(Emp, Day, 1, 75001));
        Assert.Equal(1, DCR_DAL.AddDCR_AdminStaff_Products(Emp, Day, 1, 75002, 2.5m, 1));

        // Table 0 holds the visit and table 1 its products.
        DataSet added = DCR_DAL.Get_DCR_NursingHome_Added(Emp, Day, 1);
        Assert.Equal("10:30", Rows(added)[0]["VISIT_TIME"]);
        Assert.Equal(3, Rows(added, 1)[0]["PRODUCT_QTY"]);
        added = DCR_DAL.GET_DCR_ADMINSTAFF_ADDED(Emp, Day, 1);
        Assert.Equal("DC Care", Rows(added)[0]["NH_NAME"]);
        Assert.Equal(2.5m, Rows(added, 1)[0]["POB_QTY"]);
        Assert.Equal(1, Rows(DCR_DAL.Get_DCR_NursingHome_Count(Emp, Day, 1))[0]["NO_OF_NURSINHOME"]);
        Assert.Equal(1, Rows(DCR_DAL.Get_DCR_AdminStaff_Count(Emp, Day, 1))[0]["NO_OF_ADMINSTAFF"]);

        // The 2 is the admin staff row plus its one product row. The nursing home delete below
        // also returns 2: the home row and its product.
        Assert.Equal(2, DCR_DAL.Delete_DCR_AdminStaff(Emp, Day, 1, 75001));
        Assert.Equal(0, Rows(DCR_DAL.Get_DCR_AdminStaff_Count(Emp, Day, 1))[0]["NO_OF_ADMINSTAFF"]);
        Assert.Equal(2, DCR_DAL.Delete_DCR_NursingHome(Emp, Day, 1, 75001));
        Assert.Empty(Rows(DCR_DAL.GetPrvNhSelected(Emp, Day, 1)));
    }

    [Fact]
    public void DoctorCallWithProductSampleGiftAndLiteratureIsRecordedListedAndDeleted()
    {
        // Both doctors are linked to nursing home 75001, but only 75001 is in EMPLOYEE_DOCTOR for
        // this employee. DName comes back as the first and last name together.
        DataRowCollection doctors = Rows(DCR_DAL.GetDoctorByNH(75001, Emp));
        Assert.Equal(1, doctors.Count);
        Assert.Equal("Asha Rao", doctors[0]["DName"]);
        Assert.Equal("A", Rows(DCR_DAL.GetDoctorInfo(75001, 75001, Emp))[0]["CLASSIFICATION"]);
        Assert.Equal("DC Cardio", Rows(DCR_DAL.GetDoctorInfoBy_DrSlNo(75002))[0]["SpecialName"]);
        Assert.Equal("DC Cardiol", Rows(DCR_DAL.Get_ActiveProducts(Emp))[0]["PRODUCT_NAME"]);
        // Month 3 of 2026 matches the seeded balance rows: 40 samples, gift balance 9, literature
        // balance 7.
        Assert.Equal(40, Rows(DCR_DAL.Get_Product_Employee(Emp, 3, 2026))[0]["BALANCE"]);
        Assert.Equal("DC Pen", Rows(DCR_DAL.Get_Gift_Employee(Emp, 3, 2026))[0]["GIFTNAME"]);
        Assert.Equal(7, Rows(DCR_DAL.Get_LBC_Employee(Emp, 3, 2026))[0]["BALANCE"]);

        // The 'C' passed here is read back as METAT below.
        Assert.Equal(1, Status(DCR_DAL.AddDCR_Doctors(Emp, Day, 1, 75001, "A", 'C')));
        Assert.Equal(1, DCR_DAL.AddDCR_Doctors_Products(Emp, Day, 1, 75001, 10m, 1, 4));
        Assert.Equal(1, DCR_DAL.AddDCR_Doctors_Gift(Emp, Day, 1, 75001, 75001, 1));
        Assert.Equal(1, DCR_DAL.AddDCR_Doctors_LBC(Emp, Day, 1, 75001, 75001, 2));

        // Four tables: the call, then its products, gifts and literature.
        DataSet added = DCR_DAL.Get_DCR_Doctors_Added(Emp, Day, 1);
        Assert.Equal("C", Rows(added)[0]["METAT"]);
        Assert.Equal(4, Rows(added, 1)[0]["SAMPLE_QTY"]);
        Assert.Equal("DC Pen", Rows(added, 2)[0]["GIFTNAME"]);
        Assert.Equal("DC Leaflet", Rows(added, 3)[0]["LBCName"]);
        Assert.Equal(1, Rows(DCR_DAL.Get_DCR_Doctor_Count(Emp, Day, 1))[0]["NO_OF_DOCTORS"]);

        // 4 is the doctor row plus one product, one gift and one literature row.
        Assert.Equal(4, DCR_DAL.Delete_DCR_Doctor(Emp, Day, 1, 75001));
        Assert.Equal(0, Rows(DCR_DAL.Get_DCR_Doctor_Count(Emp, Day, 1))[0]["NO_OF_DOCTORS"]);
    }

    [Fact]
    public void ListedAndUnlistedChemistCallsAreRecordedListedAndDeleted()
    {
        Assert.Equal("DC Meds", Rows(DCR_DAL.Get_Chemist(75001, Emp))[0]["CHEMIST_NAME"]);
        Assert.Single(Rows(DCR_DAL.GetChemistInfo(75001, 75001, Emp)));
        // Differs from the call above only in its second argument, 75002, and finds nothing.
        Assert.Empty(Rows(DCR_DAL.GetChemistInfo(75001, 75002, Emp)));
        Assert.Equal("DC Bazaar", Rows(DCR_DAL.GetChemistInfoBy_ChemID(75001))[0]["MARKETAREA"]);

        Assert.Equal(1, Status(DCR_DAL.AddDCR_Chemist(Emp, Day, 1, 75001)));
        Assert.Equal(1, DCR_DAL.AddDCR_Chemist_Products(Emp, Day, 1, 75001, 1500.75m));
        DataSet added = DCR_DAL.Get_DCR_Chemist_Added(Emp, Day, 1);
        Assert.Equal("DC Meds", Rows(added)[0]["CHEMIST_NAME"]);
        Assert.Equal(1500.75m, Rows(added, 1)[0]["DOB"]);
        Assert.Equal(1, Rows(DCR_DAL.Get_DCR_Chemist_Count(Emp, Day, 1))[0]["NO_OF_CHEMIST"]);
        // 2 is the chemist row plus its product row.
        Assert.Equal(2, DCR_DAL.Delete_DCR_Chemist(Emp, Day, 1, 75001));

        // An unlisted chemist is given by name; its key is created by the insert and read back
        // below as UNCHEMIST_SLNO so that it can be deleted.
        Assert.Equal(1, DCR_DAL.AddDCR_UnlistedChemist(Emp, Day, 1, "Corner Pharmacy"));
        Assert.Equal(1, DCR_DAL.AddDCR_UnlistedChemist_Products(Emp, Day, 1, 75002, 6));
        added = DCR_DAL.Get_DCR_UnlistedChemist_Added(Emp, Day, 1);
        Assert.Equal("Corner Pharmacy", Rows(added)[0]["CHEMIST_NAME"]);
        Assert.Equal("DC Gastro", Rows(added, 1)[0]["PRODUCT_NAME"]);
        Assert.Equal(1, Rows(DCR_DAL.Get_DCR_UnlistedChemist_Count(Emp, Day, 1))[0]["NO_OF_UNLISTEDCHEMIST"]);
        Assert.Equal(2, DCR_DAL.Delete_DCR_UnlistedChemist(Emp, Day, 1, (int)Rows(added)[0]["UNCHEMIST_SLNO"]));
        // The listed chemist deleted earlier still counts 0 after the unlisted one is gone.
        Assert.Equal(0, Rows(DCR_DAL.Get_DCR_Chemist_Count(Emp, Day, 1))[0]["NO_OF_CHEMIST"]);
    }

    [Fact]
    public void StockistCallWithOrderValuesIsRecordedListedAndDeleted()
    {
        // Only stockist 75001 comes back; 75002 is seeded in territory 75999.
        DataRowCollection stockists = Rows(DCR_DAL.Get_Stockist(0, Emp));
        Assert.Single(stockists);
        Assert.Equal("A", Rows(DCR_DAL.GetDealerCategory(75001))[0]["CATEGORY"]);

        Assert.Equal(1, Status(DCR_DAL.AddDCR_Stockist(Emp, Day, 1, 75001)));
        Assert.Equal(1, DCR_DAL.AddDCR_Stockist_Products(Emp, Day, 1, "75001", 2000m));
        // An empty product id is written as NULL, which the second row of table 1 shows.
        Assert.Equal(1, DCR_DAL.AddDCR_Stockist_Products(Emp, Day, 1, "", 500m));
        DataSet added = DCR_DAL.Get_DCR_Stockist_Added(Emp, Day, 1);
        Assert.Equal("DC Agency", Rows(added)[0]["STOCKIST_NAME"]);
        Assert.Equal(2, Rows(added, 1).Count);
        Assert.Equal(System.DBNull.Value, Rows(added, 1)[1]["PRODUCTID"]);
        Assert.Equal(1, Rows(DCR_DAL.Get_DCR_Stockist_Count(Emp, Day, 1))[0]["NO_OF_STOCKIST"]);
        // 3 is the stockist row plus its two product rows.
        Assert.Equal(3, DCR_DAL.Delete_DCR_Stockist(Emp, Day, 1, 75001));
        Assert.Equal(0, Rows(DCR_DAL.Get_DCR_Stockist_Count(Emp, Day, 1))[0]["NO_OF_STOCKIST"]);
    }

    /// <summary>
    /// Covers the cases that write nothing. A second identical doctor call gives 0. An empty date
    /// or period 2, which has no DCR, gives −1. Chemist products without a chemist call and admin
    /// staff 75999, which is not seeded, give 0. A repeated unlisted chemist name gives 0, and
    /// deleting a stockist never added gives 0. The doctor count stays 1 at the end.
    /// </summary>
    [Fact]
    public void RepeatsMissingDcrAndMissingCallLinesWriteNothing()
    {
        Assert.Equal(1, Status(DCR_DAL.AddDCR_Doctors(Emp, Day, 1, 75001, "A", 'C')));
        Assert.Equal(0, Status(DCR_DAL.AddDCR_Doctors(Emp, Day, 1, 75001, "A", 'C')));
        Assert.Equal(-1, Status(DCR_DAL.AddDCR_Stockist(Emp, "", 1, 75001)));
        Assert.Equal(-1, Status(DCR_DAL.AddDCR_Chemist(Emp, Day, 2, 75001)));
        Assert.Equal(0, DCR_DAL.AddDCR_Chemist_Products(Emp, Day, 1, 75001, 10m));
        Assert.Equal(0, DCR_DAL.AddDCR_NHAdminStaff(Emp, Day, 1, 75999));
        Assert.Equal(1, DCR_DAL.AddDCR_UnlistedChemist(Emp, Day, 1, "Corner Pharmacy"));
        Assert.Equal(0, DCR_DAL.AddDCR_UnlistedChemist(Emp, Day, 1, "Corner Pharmacy"));
        Assert.Equal(0, DCR_DAL.Delete_DCR_Stockist(Emp, Day, 1, 75001));
        Assert.Equal(1, Rows(DCR_DAL.Get_DCR_Doctor_Count(Emp, Day, 1))[0]["NO_OF_DOCTORS"]);
    }
}
