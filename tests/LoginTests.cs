/*
 * Exercises login and access rules against a shared database. The constructor rebuilds a small
 * fixture in the 20000–20999 id range, and each test then calls the app service, the membership
 * provider, the data-access classes or the audit call and checks the answers against that fixture.
 * Employee 20001 is an ordinary rep with the Field and Reports roles who reports to 20002.
 * Employee 20002 is a global administrator with no roles. The web login test swaps process-wide
 * state, the HttpContext and the configuration system, and restores both in a finally block so
 * that later tests start from the state they expect.
 */
using System;
using System.Configuration;
using System.Data;
using System.Reflection;
using System.IO;
using System.Threading;
using System.Web;
using Common;
using Xunit;

/// <summary>Logging in from the app and from the web site, scope checks, menus, audit trail.</summary>
public class LoginTests
{
    public LoginTests()
    {
        // xUnit builds a new instance for each test, so these deletes run before every test. They
        // clear rows left by earlier runs or by a failed test, which keeps the fixed ids used by
        // the inserts below free.
        Db.Exec("DELETE FROM EMPLOYEE WHERE EMPLOYEE_ID BETWEEN 20000 AND 20999");
        Db.Exec("DELETE FROM COMPANY WHERE Company_id BETWEEN 20000 AND 20999");
        Db.Exec("DELETE FROM DESIGNATION WHERE DesigId BETWEEN 20000 AND 20999");
        Db.Exec("DELETE FROM ROLES WHERE ROLE_ID BETWEEN 20000 AND 20999");
        Db.Exec("DELETE FROM USER_ROLES WHERE EMPLOYEE_ID BETWEEN 20000 AND 20999");
        // Menu rows are picked out by the T2 prefix of menuId rather than by a number range, and
        // the Ids helper filters on the same prefix.
        Db.Exec("DELETE FROM MENU WHERE menuId LIKE 'T2%'");
        Db.Exec("DELETE FROM MENU_ROLE WHERE menuId LIKE 'T2%'");
        Db.Exec("DELETE FROM DATA_ENTRY_SCOPE WHERE user_id BETWEEN 20000 AND 20999");
        Db.Exec("DELETE FROM AUDIT_TRAIL WHERE UserID BETWEEN 20000 AND 20999");
        Db.Exec("INSERT INTO COMPANY (Company_id, Name, Contact_person) VALUES (20001, 'Acme Pharma', 'R. Rao')");
        Db.Exec("INSERT INTO DESIGNATION (DesigId, Designation, DESIG_CODE) VALUES (20001, 'Medical Rep', 'MR')");
        // The two employees differ in the fields the scope tests read. 20001 has IsGlobalUser 0
        // and IS_ADMIN 0, while 20002 has both set to 1.
        Db.Exec("INSERT INTO EMPLOYEE (EMPLOYEE_ID, EmpCode, FIRSTNAME, LastName, username, password, DesigId, Company_id, REPORTINGTO, AreaRange, IsGlobalUser, IS_ADMIN) VALUES " +
                "(20001, 'E201', 'Asha', 'Nair', 'asha20001', 'pw1', 20001, 20001, 20002, 'T:5', 0, 0), " +
                "(20002, 'E202', 'Ravi', 'Menon', 'ravi20002', 'pw2', 20001, 20001, NULL, 'Z:1', 1, 1)");
        Db.Exec("INSERT INTO ROLES (ROLE_ID, ROLE_NAME) VALUES (20001, 'Field'), (20002, 'Reports')");
        // Only 20001 gets roles. The cookie test expects them back as the string Field|Reports.
        Db.Exec("INSERT INTO USER_ROLES (EMPLOYEE_ID, ROLE_ID) VALUES (20001, 20001), (20001, 20002)");
    }

    [Fact]
    public void MobileLoginGivesTheUsersRowForTheRightPasswordOnly()
    {
        var rows = Service.Rows(Service.Post("GetEmployeeId", new { UserName = "asha20001", Password = "pw1", PinNo = "9911", Installed = "1" }));
        Assert.Single(rows);
        Assert.Equal("20001", rows[0]["Employee_id"]);
        // A login from the app that carries PinNo also stores that pin on the employee's row.
        Assert.Equal("9911", Db.Scalar("SELECT pin_no FROM EMPLOYEE WHERE EMPLOYEE_ID = 20001"));

        // A wrong password gives an empty answer, not an empty row list.
        Assert.Equal("", Service.Post("GetEmployeeId", new { UserName = "asha20001", Password = "wrong", PinNo = "9911", Installed = "1" }));

        var details = Service.Rows(Service.Post("GETPassword", new { EmployeeID = "20001" }));
        Assert.Equal("asha20001", details[0]["username"]);
    }

    [Fact]
    public void WebLoginSetsPrincipalAndCookieThatDecryptsToTheIdentity()
    {
        // Under Mono, a request outside a host switches configuration reads to the web root's
        // configuration: the settings are read (AppSetting keeps them) before it, and the
        // process's configuration is put back after it.
        AppDomain.CurrentDomain.SetData(".appPath", Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../web/")));
        AppDomain.CurrentDomain.SetData(".appVPath", "/");
        // The private static configSystem field is read by reflection so that the finally block
        // can put the process's configuration back.
        FieldInfo configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
        object savedConfigSystem = configSystem.GetValue(null);
        SqlMembershipProvider provider = new SqlMembershipProvider();
        string settings = AppSetting.Expiration + AppSetting.CookieName + AppSetting.KeyPhrase;
        HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/Login.aspx", ""), new HttpResponse(new StringWriter()));
        try
        {

        Assert.Equal(1, provider.AuthenticateUser("asha20001", "pw1"));
        Assert.Equal(20001, Secure.UserID());
        Assert.Equal(20002, Secure.ReportingTo());
        Assert.Equal("Acme Pharma", Secure.CompanyName());
        Assert.Equal("Medical Rep", Secure.GetDesig());
        Assert.True(Secure.IsInRole("Reports"));
        Assert.False(Secure.IsInRole("Admin"));
        // The pattern match passes only when COUNT(*) comes back as a long greater than zero, that
        // is, when at least one login has been recorded in the last minute.
        Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM LOGIN_TRACK WHERE EMPLOYEE_ID = 20001 AND LOGIN_DATE > NOW() - INTERVAL 1 MINUTE") is long n && n > 0 ? 1L : 0L);

        // The login writes the NHCRMAUTH cookie to the response. Decrypting its value must give
        // back the same user id, login name and roles.
        HttpCookie cookie = HttpContext.Current.Response.Cookies["NHCRMAUTH"];
        CustomIdentity identity = Secure.Decrypt(cookie.Value);
        Assert.Equal(20001, identity.UserID);
        Assert.Equal("asha20001", identity.LoginName);
        Assert.Equal("Field|Reports", identity.UserRoles);

        // This clears the principal left by the successful login, so the zero expected from
        // Secure.UserID comes from the failed attempt alone.
        Thread.CurrentPrincipal = null;
        Assert.Equal(0, provider.AuthenticateUser("asha20001", "wrong"));
        Assert.Equal(0, Secure.UserID());
        Assert.Equal(0, provider.GetEmployeeId("asha20001", "wrong").Tables[0].Rows.Count);
        }
        finally
        {
            HttpContext.Current = null;
            configSystem.SetValue(null, savedConfigSystem);
        }
    }

    [Fact]
    public void ScopeChecksTellGlobalUsersAdministratorsAndDataEntryScope()
    {
        Db.Exec("INSERT INTO DATA_ENTRY_SCOPE (user_id, Company_id, TERRITORY_ID) VALUES (20001, 20001, 20005)");
        CheckUserLoginDAL dal = new CheckUserLoginDAL();

        Assert.True(SqlMembershipProvider.isGlobalUser(20002));
        Assert.False(SqlMembershipProvider.isGlobalUser(20001));
        Assert.Equal(1, dal.CheckGlobaluser(20002));
        Assert.Equal(0, dal.CheckGlobaluser(20001));
        Assert.Equal(1, dal.checkAdministrator(20002).Tables[0].Rows.Count);
        Assert.Equal(0, dal.checkAdministrator(20001).Tables[0].Rows.Count);
        Assert.Equal(20005, dal.checkDataEntryoperator(20001).Tables[0].Rows[0]["TERRITORY_ID"]);
        Assert.Equal("E201", dal.getEmployeedetails(20001).Tables[0].Rows[0]["EmpCode"]);
    }

    [Fact]
    public void MenusShowOnlyWhatTheUsersRolesOrDesignationMaySee()
    {
        Db.Exec("INSERT INTO MENU (menuId, PARENT_MENU_ID, CAPTION, SORT_ORDER) VALUES ('T2A', NULL, 'Reports', 1), ('T2B', NULL, 'Admin', 2), " +
                "('T2A1', 'T2A', 'DCR', 1), ('T2A11', 'T2A1', 'Daily', 1), ('T2A2', 'T2A', 'Hidden', 2)");
        // T2A is granted to role 20002, which 20001 holds, and T2B to role 29999, which nobody
        // holds. T2A1 is granted by designation 20001 and T2A11 by role 20001, while T2A2 has no
        // grant. So 20001 sees T2A, then T2A1 under it, then T2A11 under that. 20002 has the same
        // designation but no roles, and since no top-level menu is granted by designation, 20002
        // sees none.
        Db.Exec("INSERT INTO MENU_ROLE (menuId, ROLE_ID, DesigId) VALUES ('T2A', 20002, NULL), ('T2B', 29999, NULL), ('T2A1', NULL, 20001), ('T2A11', 20001, NULL)");

        DataTable top = MenuClassDAL.dsMenu1(20001).Tables[0];
        Assert.Equal(new[] { "T2A" }, Ids(top));
        Assert.Equal(new[] { "T2A1" }, Ids(MenuClassDAL.dsMenu3(20001, "T2A").Tables[0]));
        Assert.Equal(new[] { "T2A11" }, Ids(MenuClassDAL.dsMenu3(20001, "T2A1").Tables[0]));
        Assert.Empty(Ids(MenuClassDAL.dsMenu1(20002).Tables[0]));
    }

    [Fact]
    public void ScreenVisitIsRecordedInTheAuditTrail()
    {
        AuditTrailDal.InsertAuditTrail(20001, 7);
        Assert.Equal(7, Db.Scalar("SELECT ScreenID FROM AUDIT_TRAIL WHERE UserID = 20001"));
    }

    /// <summary>
    /// Keeps only menuId values with the T2 prefix, in row order, so menus already in the shared
    /// database don't change the result.
    /// </summary>
    private static string[] Ids(DataTable table)
    {
        var ids = new System.Collections.Generic.List<string>();
        foreach (DataRow row in table.Rows)
            if (((string)row["menuId"]).StartsWith("T2"))
                ids.Add((string)row["menuId"]);
        return ids.ToArray();
    }
}
