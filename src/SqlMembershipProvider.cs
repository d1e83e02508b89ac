/*
 * Authenticates users against SQL Server stored procedures and turns a successful login into a
 * custom principal. AuthenticateUser transforms the password according to the configured format
 * and calls PTK_USER_AUTHENTICATE. On result 1 it hands the returned data set to SetUserTicket and
 * then records the login through trackUser. SetUserTicket builds the identity from the first
 * result table and the roles from the second, attaches the principal to the thread and the HTTP
 * context, and writes a cookie. isGlobalUser is a separate static lookup that uses the same shared
 * connection string.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Security.Principal;
using System.Threading;
using Common;
using System.Configuration;

public class SqlMembershipProvider : MembershipProvider
{
    /// <summary>
    /// Read once, when the type is first used. If the named connection string is missing from
    /// configuration, the indexer returns null, ToString throws, and the whole type fails to
    /// initialize.
    /// </summary>
    protected static String ConString = ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString();
    #region SqlMembershipProvider members
    private String m_sAppName;
    private bool m_bEnablePasswordReset;
    private bool m_bEnablePasswordRetrieval;
    private int m_iMaxInvalidPasswordAttempts;
    private int m_iMinRequiredNonalphanumericCharacters;
    private int m_iMinRequiredPasswordLength;
    private int m_iPasswordAttemptWindow;
    /// <summary>
    /// Decides how passwords are transformed before they reach the database. Encrypted and Hashed
    /// both go through Secure.PasswordEncrypt, and any other value sends the password as typed.
    /// </summary>
    private MembershipPasswordFormat m_ePasswordFormat;
    private String m_sPasswordStrengthRegularExpression;
    private bool m_bRequiresQuestionAndAnswer;
    private bool m_bRequiresUniqueEmail;

    /// <summary>
    /// Runs the same authentication procedure as AuthenticateUser and returns its raw data set. It
    /// does not read the output result, issue a ticket or record the login.
    /// </summary>
    public DataSet GetEmployeeId(string UserName, string Password)
    {
        string PasswordText = Password;

        if (this.m_ePasswordFormat == MembershipPasswordFormat.Encrypted)
        {
            PasswordText = Secure.PasswordEncrypt(PasswordText);
        }
        else if (this.m_ePasswordFormat == MembershipPasswordFormat.Hashed)
        {
            PasswordText = Secure.PasswordEncrypt(PasswordText);
        }

        // The password parameter has a size of 50, so SqlParameter truncates a transformed value
        // longer than 50 characters before sending it.
        SqlParameter[] paramArray = new SqlParameter[]
		{
			new SqlParameter("@pin_UserName", SqlDbType.VarChar, 100),
			new SqlParameter("@pin_PasswordText", SqlDbType.VarChar, 50),
			new SqlParameter("@pout_Result", SqlDbType.Int, 4)
		};
        paramArray[0].Value = UserName;
        paramArray[1].Value = PasswordText;
        // Declared as output so the procedure can report the outcome apart from the rows it
        // returns.
        paramArray[2].Direction = ParameterDirection.Output;
        paramArray[2].Value = null;

        return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "PTK_USER_AUTHENTICATE", paramArray);
    }
    #endregion

    #region MembershipProvider implementation
    public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
    {
        status = MembershipCreateStatus.Success;
        return null;
    }
    public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords)
    {
        MembershipUserCollection mbc = new MembershipUserCollection();
        totalRecords = 0;
        return mbc;
    }
    public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords)
    {
        MembershipUserCollection mbc = new MembershipUserCollection();
        totalRecords = 0;
        return mbc;
    }
    public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords)
    {
        MembershipUserCollection mbc = new MembershipUserCollection();
        totalRecords = 0;
        return mbc;
    }
    public override string ApplicationName
    {
        get { return m_sAppName; }
        set { m_sAppName = value; }
    }
    public override bool EnablePasswordReset
    {
        get { return m_bEnablePasswordReset; }
    }
    public override bool EnablePasswordRetrieval
    {
        get { return m_bEnablePasswordRetrieval; }
    }
    public override int MaxInvalidPasswordAttempts
    {
        get { return m_iMaxInvalidPasswordAttempts; }
    }
    public override int MinRequiredNonAlphanumericCharacters
    {
        get { return m_iMinRequiredNonalphanumericCharacters; }
    }
    public override int MinRequiredPasswordLength
    {
        get { return m_iMinRequiredPasswordLength; }
    }
    public override int PasswordAttemptWindow
    {
        get { return m_iPasswordAttemptWindow; }
    }
    public override MembershipPasswordFormat PasswordFormat
    {
        get { return m_ePasswordFormat; }
    }
    public override string PasswordStrengthRegularExpression
    {
        get { return m_sPasswordStrengthRegularExpression; }
    }
    public override bool RequiresQuestionAndAnswer
    {
        get { return m_bRequiresQuestionAndAnswer; }
    }
    public override bool RequiresUniqueEmail
    {
        get { return m_bRequiresUniqueEmail; }
    }
    public override bool ChangePassword(string UserName, string OldPassword, string NewPassword)
    {
        return false;
    }
    public override bool ChangePasswordQuestionAndAnswer(string UserName, string Password, string NewPasswordQuestion, string newPasswordAnswer)
    {
        return false;
    }
    public override bool DeleteUser(string UserName, bool DeleteAllRelatedData)
    {
        return false;
    }
    public override int GetNumberOfUsersOnline()
    {
        return 0;
    }
    public override string GetPassword(string UserName, string PasswordAnswer)
    {
        return string.Empty;
    }
    public override MembershipUser GetUser(object ProviderUserKey, bool UserIsOnline)
    {
        return null;
    }
    public override MembershipUser GetUser(string UserName, bool UserIsOnline)
    {
        return null;
    }
    public override string GetUserNameByEmail(string Email)
    {
        return string.Empty;
    }
    public override string ResetPassword(string UserName, string PasswordAnswer)
    {
        return string.Empty;
    }
    public override bool UnlockUser(string UserName)
    {
        return false;
    }
    public override void UpdateUser(MembershipUser User)
    {
    }
    public override bool ValidateUser(string UserName, string Password)
    {
        return false;
    }

    #endregion

    /// <summary>
    /// Returns the procedure's result code. Only the value 1 sets up a session, and every other
    /// code goes back to the caller unchanged.
    /// </summary>
    public int AuthenticateUser(string UserName, string Password)
    {
        string PasswordText = Password;

        if (this.m_ePasswordFormat == MembershipPasswordFormat.Encrypted)
        {
            PasswordText = Secure.PasswordEncrypt(PasswordText);
        }
        else if (this.m_ePasswordFormat == MembershipPasswordFormat.Hashed)
        {
            PasswordText = Secure.PasswordEncrypt(PasswordText);
        }

        SqlParameter[] paramArray = new SqlParameter[]
		{
			new SqlParameter("@pin_UserName", SqlDbType.VarChar, 100),
			new SqlParameter("@pin_PasswordText", SqlDbType.VarChar, 50),
			new SqlParameter("@pout_Result", SqlDbType.Int, 4)
		};
        paramArray[0].Value = UserName;
        paramArray[1].Value = PasswordText;
        paramArray[2].Direction = ParameterDirection.Output;
        paramArray[2].Value = null;

        // The data set must carry the user row in its first table and the role rows in its second,
        // because SetUserTicket reads both.
        DataSet dsAuth = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "PTK_USER_AUTHENTICATE", paramArray);
        // Read after the call completes. If the procedure leaves the output as NULL, the value is
        // DBNull and this cast throws InvalidCastException.
        int iResult = (int)paramArray[2].Value;
        if (iResult == 1)
        {
            SetUserTicket(dsAuth);
            // The raw password is passed rather than PasswordText because trackUser applies the
            // format transformation itself. Passing the transformed value would transform it
            // twice.
            trackUser(UserName, Password);
        }
        return iResult;
    }



    /// <summary>
    /// Returns true only when the first column of the first row from IsGlobalUser renders as the
    /// string "1", for example an int 1 or the text "1". A value of 0, "true" or anything else
    /// gives false.
    /// </summary>
    public static bool isGlobalUser(int iuserId)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[]
           {      
                new SqlParameter("@UID",SqlDbType.Int,4)
           };



            sqlParams[0].Value = iuserId;


            DataSet ds = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "IsGlobalUser", sqlParams);



            bool bVal = false;
            if (ds != null)
            {
                // If the first table is empty, Rows[0] throws IndexOutOfRangeException, and the
                // catch passes it on to the caller.
                if (ds.Tables[0].Rows[0][0].ToString() == "1")
                {
                    bVal = true;
                }
            }

            return bVal;
        }
        catch (Exception ex)
        {
            throw ex;
        }

    }




    /// <summary>
    /// Builds the signed-in user from an authentication data set: identity fields come from the
    /// first row of table 0 and roles from table 1.
    /// </summary>
    public void SetUserTicket(DataSet dsAuthenticate)
    {
        // Retrieve the first row found in the dataset
        DataRow row = dsAuthenticate.Tables[0].Rows[0];

        //Populate Identity with database values
        int iUserID = (int)row["EMPLOYEE_ID"];
        // Columns are read by name, so a missing column throws ArgumentException. EMPLOYEE_ID
        // above is cast directly and must come back as an int, while Company_id goes through
        // Convert and accepts any convertible numeric type.
        string UserName = row["username"].ToString();
        string EmpCode = row["EmpCode"].ToString();
        string fName = row["FIRSTNAME"].ToString();
        string lName = row["LastName"].ToString();

        // Joined with a single space, so a first name with an empty last name leaves a trailing
        // space.
        string DisplayName = fName + " " + lName;

        string Designation = row["Designation"].ToString();
        int Company_id = Convert.ToInt32(row["Company_id"]);
        string companyname = row["Name"].ToString();
        string contactperson = row["Contact_person"].ToString();


        string AreaRange = row["AreaRange"].ToString();



        int iReportingTo = 0;
        // REPORTINGTO may be NULL. In that case it stays 0 instead of failing the int cast.
        if (row["REPORTINGTO"] != System.DBNull.Value)
        {
            iReportingTo = (int)row["REPORTINGTO"];
        }

        //Populate Principal with roles of current user
        ArrayList roleList = new ArrayList();
        Common.Helper.AddDataToArrayList(ref roleList, dsAuthenticate.Tables[1]);
        // GetRange over the whole list passes a copy of every role to the helper, with '|' as the
        // separator.
        string allRoles = Common.Helper.GetStringFromArrayList(roleList.GetRange(0, roleList.Count), '|');

        string sExpiration = AppSetting.Expiration;

        //Determines when authentication should expire
        System.DateTime IssueDate = System.DateTime.Now;
        // The expiration setting is a number of minutes added to the issue time. A setting of "30"
        // with an issue time of 10:00 gives 10:30, and a non-numeric setting makes int.Parse throw
        // FormatException.
        System.DateTime ExpirationDate = IssueDate.AddMinutes(int.Parse(sExpiration));

        //Populate user information
        CustomIdentity identity = new CustomIdentity(iUserID.ToString(), true, UserName, DisplayName, EmpCode, iReportingTo, allRoles, IssueDate, ExpirationDate, false, Designation, Company_id, companyname, contactperson, AreaRange);




        // The principal receives the role list, while the identity separately carries the joined
        // role string.
        CustomPrincipal principal = new CustomPrincipal(identity, roleList);

        //Set current thread user to CustomPrincipal
        Thread.CurrentPrincipal = principal;

        //Set current HTTP user to CustomPrincipal
        HttpContext.Current.User = principal;
        // HttpContext.Current is null outside a web request, so the assignment above throws there
        // before the cookie is written.
        Secure.SetCookie(identity);
    }

    /// <summary>
    /// Records a successful login through PTK_USER_track. It expects the untransformed password and
    /// applies the same format rule as AuthenticateUser, so the value sent matches the one used to
    /// authenticate.
    /// </summary>
    public void trackUser(string UserName, string Password)
    {
        string PasswordText = Password;

        if (this.m_ePasswordFormat == MembershipPasswordFormat.Encrypted)
        {
            PasswordText = Secure.PasswordEncrypt(PasswordText);
        }
        else if (this.m_ePasswordFormat == MembershipPasswordFormat.Hashed)
        {
            PasswordText = Secure.PasswordEncrypt(PasswordText);
        }


        SqlParameter[] paramArray = new SqlParameter[]
		{
			new SqlParameter("@pin_UserName", SqlDbType.VarChar, 100),
			new SqlParameter("@pin_PasswordText", SqlDbType.VarChar, 50)
		};
        paramArray[0].Value = UserName;
        paramArray[1].Value = PasswordText;


        // The returned data set is discarded; only the procedure call itself matters here.
        SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "PTK_USER_track", paramArray);

    }




}
