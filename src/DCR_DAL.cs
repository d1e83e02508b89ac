/*
 * Wraps the stored procedures behind the DCR screens, one static method per procedure, so callers
 * never build SQL commands themselves. The only shared state is the connection string in con,
 * which is read once and used by every method. Each method copies its arguments into a
 * SqlParameter array and hands that array to SqlHelper. Read-style methods call ExecuteDataset and
 * return its DataSet, and write-style methods call ExecuteNonQuery and return its integer. Along
 * the way, empty date strings are turned into null and other date strings are parsed or passed
 * through as raw text. InsertDCR alone chains several procedures inside one TransactionScope;
 * every other method is a single independent call, so any order between calls is left to the
 * caller.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

/// <summary>
/// Summary description for DCR_DAL
/// </summary>
public sealed class DCR_DAL
{

    /// <summary>
    /// Static field initialised the first time the class is used, from the NH_CRMConnStr entry in
    /// the configuration file. If that entry is missing, the indexer yields null and ToString
    /// throws, so the first call to any method fails with a type initialization error instead of a
    /// database error. Every method passes this same string to SqlHelper.
    /// </summary>
    protected static string con = System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString();

    public static DataSet GetAreaRangeForUser(int Uid)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[1];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = Uid;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "Sp_GetAreaRangeForUser", sqlParams);
        }
        catch
        {
            // A bare throw rethrows the caught exception with its original stack trace. Callers
            // therefore see exactly what SqlHelper or the data provider raised; the same
            // catch-and-rethrow shape repeats throughout the class.
            throw;
        }
    }
    /// <summary>
    /// Runs IS_USER_OTHERS_SP for one employee id and returns its DataSet. What counts as an
    /// "others" user is decided inside the procedure; this method only forwards the id.
    /// </summary>
    public static DataSet Check_User_Is_Others(int _empid)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[1];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empid;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "IS_USER_OTHERS_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    public static DataSet GetCityTownByTerritoryID(int TerrId, int EmpID)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[2];
            sqlParams[0] = new SqlParameter("@TERRITORY_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = TerrId;
            sqlParams[1] = new SqlParameter("@EmpID", System.Data.SqlDbType.Int, 4);
            sqlParams[1].Value = EmpID;
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GETCITYTOWN", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Executes CLEAR_DCR_LOCK_SP for one employee and returns the integer from
    /// SqlHelper.ExecuteNonQuery unchanged. It is the write-side counterpart of Insert_DCR_Lock:
    /// one removes what the other records, keyed only by employee id.
    /// </summary>
    public static int Clear_DCR_Lock(int _empID)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[1];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;

            return SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "CLEAR_DCR_LOCK_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Returns the DataSet from OTHERS_LINK_EMPLOYEE_SP for the given employee id, with no shaping
    /// of the rows on this side.
    /// </summary>
    public static DataSet Get_Others_Employee_Link(int _empid)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[1];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", SqlDbType.Int, 4);
            sqlParams[0].Value = _empid;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "OTHERS_LINK_EMPLOYEE_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Records a lock entry through DCR_LOCK from five values. Both date arguments arrive as
    /// strings and are converted here, so a caller can pass an empty string to mean no date.
    /// </summary>
    public static int Insert_DCR_Lock(string _activityDate, int _empID, string _accessDate, char _type, int _status)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[5];
            sqlParams[0] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 8);
            sqlParams[1] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[2] = new SqlParameter("@ACCESS_DATE", System.Data.SqlDbType.DateTime, 8);
            sqlParams[3] = new SqlParameter("@TYPE", System.Data.SqlDbType.Char, 1);
            sqlParams[4] = new SqlParameter("@STATUS", System.Data.SqlDbType.Bit, 1);

            // A null or empty activity date leaves the parameter value null instead of attempting
            // a parse. Any other text goes to DateTime.Parse.
            if (_activityDate == null || _activityDate == "")
            {
                sqlParams[0].Value = null;
            }
            else
            {
                // DateTime.Parse uses the current thread culture, so the same text can read as a
                // different day on a server with another culture. Text that is not a date throws
                // FormatException before the procedure runs.
                sqlParams[0].Value = DateTime.Parse(_activityDate);
            }


            sqlParams[1].Value = _empID;

            // Same null-or-empty rule as the activity date, applied independently. One date can be
            // null while the other is parsed.
            if (_accessDate == null || _accessDate == "")
            {
                sqlParams[2].Value = null;
            }
            else
            {
                sqlParams[2].Value = DateTime.Parse(_accessDate);
            }


            // The single char is bound to a Char(1) parameter, and the int status to a Bit
            // parameter. Both values are forwarded without any range check here.
            sqlParams[3].Value = _type;
            sqlParams[4].Value = _status;

            return SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "DCR_LOCK", sqlParams);
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Reads lock status for an employee, optionally narrowed by an activity date, through
    /// DCR_LOCK_STATUS_SP. An empty or null date string sends a null date instead of being parsed.
    /// </summary>
    public static DataSet Get_DCR_Lock_Status(int _empid, string _activityDate)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[2];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", SqlDbType.Int, 4);
            // The parameter name @ACTIVIY_DATE is matched against the procedure by text. Renaming
            // it here without changing the procedure would make the call fail.
            sqlParams[1] = new SqlParameter("@ACTIVIY_DATE", System.Data.SqlDbType.DateTime, 8);
            sqlParams[0].Value = _empid;

            if (_activityDate == null || _activityDate == "")
            {
                sqlParams[1].Value = null;
            }
            else
            {
                sqlParams[1].Value = DateTime.Parse(_activityDate);
            }

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "DCR_LOCK_STATUS_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Runs DCR_LOCK_DETAILS with only the employee id and returns the DataSet. The lock records
    /// themselves are written by Insert_DCR_Lock and cleared by Clear_DCR_Lock.
    /// </summary>
    public static DataSet Get_DCR_Lock_Details(int _empid)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[1];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", SqlDbType.Int, 8);
            sqlParams[0].Value = _empid;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "DCR_LOCK_DETAILS", sqlParams);
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// One-argument overload that calls DCR_EDIT_LOCK_DETAILS with just the employee id. The
    /// two-argument overload below calls the same procedure with a date added.
    /// </summary>
    public static DataSet Get_DCR_Edit_Details(int _empid)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[1];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empid;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "DCR_EDIT_LOCK_DETAILS", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    public static DataSet Get_DCR_Edit_Details(int _empid, string _activityDate)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[2];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACITVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[0].Value = _empid;
            if (_activityDate == null || _activityDate == "")
            {
                sqlParams[1].Value = null;
            }
            else
            {
                sqlParams[1].Value = DateTime.Parse(_activityDate);
            }

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "DCR_EDIT_LOCK_DETAILS", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Calls DCR_GET_ROW_COUNT with an employee and an optional date. The count comes back inside a
    /// DataSet instead of as an int, so callers read it from the first table.
    /// </summary>
    public static DataSet GET_DCR_COUNT(int _empId, string _activityDate)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[2];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[0].Value = _empId;
            if (_activityDate == null || _activityDate == "")
            {
                sqlParams[1].Value = null;
            }
            else
            {
                sqlParams[1].Value = DateTime.Parse(_activityDate);
            }

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "DCR_GET_ROW_COUNT", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Returns the rows from GET_DCR_INCOMPLETE for one employee; the rule for what counts as
    /// incomplete lives in the procedure.
    /// </summary>
    public static DataSet Get_DCR_Incomplete_Details(int _empid)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[1];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empid;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GET_DCR_INCOMPLETE", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Takes the date as three separate ints instead of a DateTime, so no calendar check happens
    /// here. For example, a day of 31 with a month of 2 is passed through as it stands.
    /// </summary>
    public static DataSet Get_TourPlan_status(int _empID, int _day, int _month, int _year)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[4];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@DAY", System.Data.SqlDbType.Int, 4);
            sqlParams[2] = new SqlParameter("@MONTH", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@YEAR", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;
            sqlParams[1].Value = _day;
            sqlParams[2].Value = _month;
            sqlParams[3].Value = _year;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "TOURPLAN_STATUS_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }


    /// <summary>
    /// Same day, month and year split as Get_TourPlan_status and the same four parameter names, but
    /// it calls GET_TP_DETAILS_SP to fetch the plan rows instead of a status.
    /// </summary>
    public static DataSet Get_TourPlan_Details(int _empid, int _day, int _month, int _year)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[4];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@DAY", System.Data.SqlDbType.Int, 4);
            sqlParams[2] = new SqlParameter("@MONTH", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@YEAR", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empid;
            sqlParams[1].Value = _day;
            sqlParams[2].Value = _month;
            sqlParams[3].Value = _year;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GET_TP_DETAILS_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }



    public static DataSet Get_Expense_status(int _empID, int _month, int _year)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[3];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@REPORT_MONTH", System.Data.SqlDbType.Int, 4);
            sqlParams[2] = new SqlParameter("@REPORT_YEAR", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;
            sqlParams[1].Value = _month;
            sqlParams[2].Value = _year;
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "EXPENSE_STATEMENT_STATUS_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// The parameters are built before the try block, so only the database call sits inside it.
    /// Since the catch just rethrows, the visible behaviour matches the methods that build inside
    /// the try.
    /// </summary>
    public static DataSet WorkedWith(int _empid, int _territoryID)
    {
        SqlParameter[] sqlParams = new SqlParameter[2];
        sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
        sqlParams[1] = new SqlParameter("@TERRITORY_ID", System.Data.SqlDbType.Int, 4);
        sqlParams[0].Value = _empid;
        sqlParams[1].Value = _territoryID;
        try
        {
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "WORKEDWITH_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    public static DataSet Get_TP_WorkedWith(int _empid, int _day, int _month, int _year, int _activityPeriod)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[5];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@DAY", System.Data.SqlDbType.Int, 4);
            sqlParams[2] = new SqlParameter("@MONTH", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@YEAR", System.Data.SqlDbType.Int, 4);
            sqlParams[4] = new SqlParameter("@ACTIVITY_PERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empid;
            sqlParams[1].Value = _day;
            sqlParams[2].Value = _month;
            sqlParams[3].Value = _year;
            sqlParams[4].Value = _activityPeriod;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GET_TP_WORKEDWITH_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }

    public static DataSet Get_WorkedWithDeviation(int _empid, int _day, int _month, int _year, int _activityPeriod, int _workwithid)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[6];
            sqlParams[0] = new SqlParameter("@employee_id", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@tpday", System.Data.SqlDbType.Int, 4);
            sqlParams[2] = new SqlParameter("@month", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@year", System.Data.SqlDbType.Int, 4);
            sqlParams[4] = new SqlParameter("@actvtperiod", System.Data.SqlDbType.Int, 4);
            sqlParams[5] = new SqlParameter("@wrkwithid", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empid;
            sqlParams[1].Value = _day;
            sqlParams[2].Value = _month;
            sqlParams[3].Value = _year;
            sqlParams[4].Value = _activityPeriod;
            sqlParams[5].Value = _workwithid;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "Chkexistence_of_workedwithID", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Fetches GET_LAST_DCR_DETAILS for one employee; only the employee id is sent, so which record
    /// is last is chosen by the procedure.
    /// </summary>
    public static DataSet Get_Last_DCR(int _empid)
    {
        SqlParameter[] sqlParams = new SqlParameter[1];
        sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
        sqlParams[0].Value = _empid;
        try
        {
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GET_LAST_DCR_DETAILS", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Runs CHECK_BEFORE_DCR_ENTRY_SP for an employee and returns its DataSet. Callers inspect the
    /// returned rows to decide whether entry may proceed; this method applies no rule of its own.
    /// </summary>
    public static DataSet CHECK_BEFORE_DCR_ENTRY(int _empid)
    {
        SqlParameter[] sqlParams = new SqlParameter[1];
        sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
        sqlParams[0].Value = _empid;
        try
        {
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "CHECK_BEFORE_DCR_ENTRY_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }


    public static DataSet GetMaketAreaByTerrId(int _terrid)
    {
        SqlParameter[] sqlParams = new SqlParameter[1];
        sqlParams[0] = new SqlParameter("@TID", System.Data.SqlDbType.Int, 4);
        sqlParams[0].Value = _terrid;
        try
        {
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GetMarketAreaTerritory", sqlParams);
        }
        catch
        {
            throw;
        }
    }



    public static DataSet GetMaketAreaByCityTownId(int _citytownId, int Empid)
    {
        SqlParameter[] sqlParams = new SqlParameter[2];
        sqlParams[0] = new SqlParameter("@CITYTOWN_ID", System.Data.SqlDbType.Int, 4);
        sqlParams[0].Value = _citytownId;
        sqlParams[1] = new SqlParameter("@Empid", System.Data.SqlDbType.Int, 4);
        sqlParams[1].Value = Empid;
        try
        {
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GetMarketAreaByCityTown", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Returns the GETACTIVITY rows for the given employee id.
    /// </summary>
    public static DataSet GetActivity(int _empid)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[1];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empid;
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GETACTIVITY", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Two-argument overload that calls CHECK_CATEGORY_DCR_SP with an employee and an optional
    /// date. The single-argument overload below calls a different procedure entirely, so the
    /// overloads are not interchangeable.
    /// </summary>
    public static DataSet GetCategory(int _empid, string _activityDate)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[2];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 8);
            sqlParams[0].Value = _empid;
            // An empty or null date becomes a null parameter value; other text is parsed with the
            // current culture and throws FormatException if it is not a date.
            if (_activityDate == null || _activityDate == "")
            {
                sqlParams[1].Value = null;
            }
            else
            {
                sqlParams[1].Value = DateTime.Parse(_activityDate);
            }
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "CHECK_CATEGORY_DCR_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Looks up categories by city/town id through GET_CATEGORY_BY_CTID, with no employee or date
    /// involved.
    /// </summary>
    public static DataSet GetCategory(int _citytownId)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[1];
            sqlParams[0] = new SqlParameter("@CITY_TOWN_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _citytownId;
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GET_CATEGORY_BY_CTID", sqlParams);
        }
        catch
        {
            throw;
        }
    }


    /// <summary>
    /// Records a meeting-type activity. Any exception, including a database or size error, is
    /// passed to the caller. Otherwise the caller gets back a new, empty DataSet.
    /// </summary>
    public static DataSet InsertDCR_MDA(string ActivityDate, int Empid, int Activity_Type_ID, string Place, string Topic, string Speaker, int No_of_Invitations, int No_of_Attendees, string Remarks)
    {
        // The array is declared outside the try, but every slot is filled inside it. An exception
        // while building a parameter goes to the same rethrowing catch as a database error.
        SqlParameter[] sqlParams = new SqlParameter[9];
        try
        {
            // Unlike most methods here, the activity date goes to the procedure as VarChar(20)
            // text, not as a DateTime. No parsing or culture conversion happens on this side.
            sqlParams[0] = new SqlParameter("@ActivityDate", System.Data.SqlDbType.VarChar, 20);
            sqlParams[0].Value = ActivityDate;

            sqlParams[1] = new SqlParameter("@Empid", System.Data.SqlDbType.Int, 4);
            sqlParams[1].Value = Empid;

            sqlParams[2] = new SqlParameter("@Activity_Type_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[2].Value = Activity_Type_ID;

            sqlParams[3] = new SqlParameter("@Place", System.Data.SqlDbType.VarChar, 100);
            sqlParams[3].Value = Place;

            sqlParams[4] = new SqlParameter("@Topic", System.Data.SqlDbType.VarChar, 100);
            sqlParams[4].Value = Topic;

            sqlParams[5] = new SqlParameter("@Speaker", System.Data.SqlDbType.VarChar, 100);
            sqlParams[5].Value = Speaker;

            sqlParams[6] = new SqlParameter("@No_of_Invitations", System.Data.SqlDbType.Int, 4);
            sqlParams[6].Value = No_of_Invitations;

            sqlParams[7] = new SqlParameter("@No_of_Attendees", System.Data.SqlDbType.Int, 4);
            sqlParams[7].Value = No_of_Attendees;

            sqlParams[8] = new SqlParameter("@Remarks", System.Data.SqlDbType.VarChar, 100);
            sqlParams[8].Value = Remarks;

            // The integer returned by ExecuteNonQuery is ignored, so a call that affects zero rows
            // still reaches the return below.
            SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "SPDailyReport_MDA_Activity", sqlParams);

        }
        catch
        {
            throw;
        }
        // The returned DataSet is newly created and carries nothing from the database. It only
        // signals that the insert call completed without throwing.
        return new DataSet();
    }
    /// <summary>
    /// Inserts the main report row, then, only if that insert affected at least one row, adds
    /// market areas, worked-with people and support staff. All the calls share one transaction,
    /// so if a later call throws, nothing of the report is kept. The method
    /// returns 1 whenever it finishes without an exception, even when the main insert affected no
    /// rows and no child rows were written.
    /// </summary>
    public static int InsertDCR(string Activity_date, int Employee_Id, int Territory_ID, int CityTownId,
       int Activity_period, int Activity_Type_id, string Leave_Type, string Description, bool TP_Deviated,
           string Deviated_Reason, int Status, string Created_Date, int Created_By, int action,
           string[] WorkedWith, string[] WWSupportStaff, string[] Marketarea)
    {

        try
        {
            // Database connections opened inside this scope enlist in its ambient transaction.
            // Nothing commits unless scope.Complete is reached; leaving the using block any other
            // way, including through an exception, rolls every enlisted call back.
            using (System.Transactions.TransactionScope scope = new System.Transactions.TransactionScope())
            {
            // Fourteen parameters for the main report row. @OWERWRITE_INSERT_OR_UPDATE receives
            // the action argument, so the same call can serve insert or overwrite depending on
            // what the caller passes.
            SqlParameter[] sqlParams = new SqlParameter[14];
            sqlParams[0] = new System.Data.SqlClient.SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 8);
            sqlParams[1] = new System.Data.SqlClient.SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[2] = new System.Data.SqlClient.SqlParameter("@TERRITORY_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new System.Data.SqlClient.SqlParameter("@CITYTOWN_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[4] = new System.Data.SqlClient.SqlParameter("@ACTIVITY_PERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[5] = new System.Data.SqlClient.SqlParameter("@ACTIVITY_TYPE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[6] = new System.Data.SqlClient.SqlParameter("@LEAVE_TYPE", System.Data.SqlDbType.VarChar, 2);
            sqlParams[7] = new System.Data.SqlClient.SqlParameter("@DESCRIPTION", System.Data.SqlDbType.VarChar, 50);
            sqlParams[8] = new System.Data.SqlClient.SqlParameter("@TOUR_PLAN_DEVIATED", System.Data.SqlDbType.Bit, 1);
            sqlParams[9] = new System.Data.SqlClient.SqlParameter("@REASON_DEVIATED", System.Data.SqlDbType.VarChar, 50);
            sqlParams[10] = new System.Data.SqlClient.SqlParameter("@STATUS", System.Data.SqlDbType.Int, 4);
            sqlParams[11] = new System.Data.SqlClient.SqlParameter("@CREATED_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[12] = new System.Data.SqlClient.SqlParameter("@CREATED_BY", System.Data.SqlDbType.Int, 4);
            sqlParams[13] = new System.Data.SqlClient.SqlParameter("@OWERWRITE_INSERT_OR_UPDATE", System.Data.SqlDbType.Int, 4);

            // The activity date is assigned as the raw string and is not parsed here. The same
            // string is reused for the child rows below, so the main row and its children carry
            // the same date text.
            sqlParams[0].Value = Activity_date;
            sqlParams[1].Value = Employee_Id;

            // Zero means "none" for both territory and city/town: 0 is sent as null, and any other
            // value, for example 12, is sent unchanged.
            if (Territory_ID == 0)
                sqlParams[2].Value = null;
            else
                sqlParams[2].Value = Territory_ID;

            if (CityTownId == 0)
                sqlParams[3].Value = null;
            else
                sqlParams[3].Value = CityTownId;

            sqlParams[4].Value = Activity_period;
            sqlParams[5].Value = Activity_Type_id;

            // Only the exact empty string is mapped to null. A null Leave_Type also ends up null,
            // because it fails the comparison and is assigned as is.
            if (Leave_Type == "")
                sqlParams[6].Value = null;
            else
                sqlParams[6].Value = Leave_Type;

            sqlParams[7].Value = Description;
            sqlParams[8].Value = TP_Deviated;
            sqlParams[9].Value = Deviated_Reason;
            sqlParams[10].Value = Status;
            // Created_Date is also a string bound to a DateTime parameter, with no parse on this
            // side.
            sqlParams[11].Value = Created_Date;
            sqlParams[12].Value = Created_By;
            sqlParams[13].Value = action;

            // The row count returned by DCR_INSERT_SP gates all child inserts. A result of 0 skips
            // them, but scope.Complete still runs after this block, so whatever the procedure did
            // is committed.
            if (SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "DCR_INSERT_SP", sqlParams) > 0)
            {
                //DCR_MarketArea 


                if (Marketarea != null && Marketarea.Length != 0)
                {
                    // One DCR_ADD_MARKETAREA call per entry, in array order, each keyed by the
                    // same employee, date and period as the main row.
                    for (int i = 0; i < Marketarea.Length; i++)
                    {
                        SqlParameter[] mktParam = new SqlParameter[4];
                        mktParam[0] = new SqlParameter("@EMPLOYEE_ID", SqlDbType.Int);
                        mktParam[0].Value = Employee_Id;

                        mktParam[1] = new SqlParameter("@ACTIVITY_DATE", SqlDbType.DateTime);
                        mktParam[1].Value = Activity_date;

                        mktParam[2] = new SqlParameter("@ACTIVITY_PERIOD", SqlDbType.Int);
                        mktParam[2].Value = Activity_period;

                        mktParam[3] = new SqlParameter("@MARKET_ID", SqlDbType.Int);
                        if (Marketarea[i].ToString() != null)
                        {
                            // int.Parse throws on an empty or non-numeric entry. That aborts the
                            // rest of the loop and the later worked-with and support-staff
                            // inserts, and the main row and earlier market areas are rolled back.
                            mktParam[3].Value = int.Parse(Marketarea[i]);
                        }
                        else
                        {
                            mktParam[3].Value = null;
                        }
                        SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "DCR_ADD_MARKETAREA", mktParam);
                    }
                }


                // Each non-empty entry becomes one DCR_INSERT_WORKEDWITH_SP call. For example, an
                // array of three entries, one empty and two numeric, results in two calls.
                if (WorkedWith != null && WorkedWith.Length != 0)
                {
                    for (int i = 0; i <= WorkedWith.Length - 1; i++)
                    {
                        // Empty entries are skipped instead of failing. Every other entry must
                        // parse as an int, or int.Parse throws and the whole transaction rolls
                        // back.
                        if (WorkedWith[i].ToString() != "")
                        {
                            SqlParameter[] sqlParams2 = new SqlParameter[4];
                            sqlParams2[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
                            sqlParams2[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 8);
                            sqlParams2[2] = new SqlParameter("@ACTIVITY_PERIOD", System.Data.SqlDbType.Int, 4);
                            sqlParams2[3] = new System.Data.SqlClient.SqlParameter("@WORKED_WITH_ID", System.Data.SqlDbType.Int, 4);

                            sqlParams2[0].Value = Employee_Id;
                            sqlParams2[1].Value = Activity_date;
                            sqlParams2[2].Value = Activity_period;
                            sqlParams2[3].Value = int.Parse(WorkedWith[i]);



                            SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "DCR_INSERT_WORKEDWITH_SP", sqlParams2);
                        }
                    }
                }

                // At most one support-staff row is written per report, whatever the array holds.
                // Its two bit flags are derived from the array's length and content.
                if (WWSupportStaff != null && WWSupportStaff.Length != 0)
                {
                    // Both flags start at 0, so any shape not matched below, such as three entries
                    // or one unrecognised number, still writes a row with both flags off.
                    int _pmt = 0, _trngMgr = 0;

                    // With two entries, both flags are set to 1 without looking at the entry
                    // values.
                    if (WWSupportStaff.Length == 2)
                    {
                        _pmt = 1;
                        _trngMgr = 1;
                    }
                    else if (WWSupportStaff.Length == 1 && WWSupportStaff[0].ToString() != "")
                    {
                        // A single non-numeric entry throws here, and the main row and the
                        // earlier child rows are rolled back.
                        int spcvalue = int.Parse(WWSupportStaff[0]);
                        // The sentinel -10 sets only @PMT, giving flags (1, 0). The next check
                        // maps -20 to (0, 1), and any other number leaves both flags at 0.
                        if (spcvalue == -10)
                        {
                            _pmt = 1; _trngMgr = 0;
                        }
                        if (spcvalue == -20)
                        {
                            _pmt = 0; _trngMgr = 1;
                        }
                    }


                    // The row is written even when both flags are 0. For example, a single empty
                    // entry skips the parse but still inserts a row with (0, 0).
                    SqlParameter[] sqlParam3 = new SqlParameter[5];
                    sqlParam3[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
                    sqlParam3[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 8);
                    sqlParam3[2] = new SqlParameter("@ACTIVITY_PERIOD", System.Data.SqlDbType.Int, 4);
                    sqlParam3[3] = new System.Data.SqlClient.SqlParameter("@PMT", System.Data.SqlDbType.Bit, 1);
                    sqlParam3[4] = new System.Data.SqlClient.SqlParameter("@TRNG_MGR", System.Data.SqlDbType.Bit, 1);

                    sqlParam3[0].Value = Employee_Id;
                    sqlParam3[1].Value = Activity_date;
                    sqlParam3[2].Value = Activity_period;
                    sqlParam3[3].Value = _pmt;
                    sqlParam3[4].Value = _trngMgr;


                    SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "DCR_INSERT_SUPPORTSTAFF_SP", sqlParam3);
                }

            }
            // Complete sits after the child-insert block but inside the using. Reaching it commits
            // every call made in the scope; an exception anywhere above skips it, and disposal
            // then rolls everything back.
            scope.Complete();
            }
            return 1;
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Returns GET_EMPLOYEE_INFO_SP rows for the given employee id.
    /// </summary>
    public static DataSet GetEmpInfo(int _empID)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[1];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GET_EMPLOYEE_INFO_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    public static DataSet GetMarketAreaByCityTown(int _cityTown)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[1];
            sqlParams[0] = new SqlParameter("@CITYTOWN_ID", SqlDbType.Int, 4);
            sqlParams[0].Value = _cityTown;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GetMarketAreaByCityTown", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Lists doctors for a nursing-home serial number through DOCTOR_BY_NH_SP, together with the
    /// employee id so the procedure can limit rows per employee.
    /// </summary>
    public static DataSet GetDoctorByNH(int _nhSlno, int _employeeID)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[2];
            sqlParams[0] = new SqlParameter("@NH_SLNO", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _nhSlno;
            sqlParams[1].Value = _employeeID;
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "DOCTOR_BY_NH_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Fetches one doctor's details by serial number through DOCTORINFO_BY_DRSLNO_SP.
    /// </summary>
    public static DataSet GetDoctorInfoBy_DrSlNo(int _drslno)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[1];
            sqlParams[0] = new SqlParameter("@DRSLNO", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _drslno;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "DOCTORINFO_BY_DRSLNO_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    public static DataSet GetChemistInfoBy_ChemID(int _chemistID)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[1];
            sqlParams[0] = new SqlParameter("@CHEMIST_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _chemistID;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "CHEMISTINFO_BY_DRSLNO_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    public static DataSet GetDoctorInfo(int _svlno, int _NHSlno, int _empID)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[3];
            sqlParams[0] = new SqlParameter("@SVLNO", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@NH_SLNO", System.Data.SqlDbType.Int, 4);
            sqlParams[2] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _svlno;
            sqlParams[1].Value = _NHSlno;
            sqlParams[2].Value = _empID;
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GET_DOCTOR_INFO_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    public static DataSet GetChemistInfo(int _sclno, int _marketId, int _empID)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[3];
            sqlParams[0] = new SqlParameter("@SCLNO", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@MARKETAREA_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[2] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _sclno;
            sqlParams[1].Value = _marketId;
            sqlParams[2].Value = _empID;
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GET_CHEMIST_INFO_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Month-and-year lookup for an employee through LBC_EMPLOYEE_SP, with the same three-int shape
    /// used by the gift and product lookups below.
    /// </summary>
    public static DataSet Get_LBC_Employee(int _empID, int _month, int _year)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[3];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@MONTH", System.Data.SqlDbType.Int, 4);
            sqlParams[2] = new SqlParameter("@YEAR", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;
            sqlParams[1].Value = _month;
            sqlParams[2].Value = _year;
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "LBC_EMPLOYEE_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Same employee, month and year triple as Get_LBC_Employee, sent to GIFT_EMPLOYEE_SP instead.
    /// </summary>
    public static DataSet Get_Gift_Employee(int _empID, int _month, int _year)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[3];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@MONTH", System.Data.SqlDbType.Int, 4);
            sqlParams[2] = new SqlParameter("@YEAR", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;
            sqlParams[1].Value = _month;
            sqlParams[2].Value = _year;
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GIFT_EMPLOYEE_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Same triple again, sent to PRODUCTS_EMPLOYEE_SP. Its rows pair with the product inserts such
    /// as AddDCR_Doctors_Products.
    /// </summary>
    public static DataSet Get_Product_Employee(int _empID, int _month, int _year)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[3];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@MONTH", System.Data.SqlDbType.Int, 4);
            sqlParams[2] = new SqlParameter("@YEAR", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;
            sqlParams[1].Value = _month;
            sqlParams[2].Value = _year;
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "PRODUCTS_EMPLOYEE_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }



    /// <summary>
    /// Counts doctors entered for one employee, date and period through DCR_DOCTOR_COUNT. The
    /// result comes back as a DataSet, not as an int.
    /// </summary>
    public static DataSet Get_DCR_Doctor_Count(int _empID, string _activityDate, int _activityPeriod)
    {

        try
        {


            SqlParameter[] sqlParams = new SqlParameter[3];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[2] = new SqlParameter("@ACTIVITYPERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;
            // The date string is assigned as is, with no empty-string check, so an empty string is
            // not turned into null here, unlike the Add methods. Conversion to DateTime is left to
            // the data provider when the command runs.
            sqlParams[1].Value = _activityDate;
            sqlParams[2].Value = _activityPeriod;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "DCR_DOCTOR_COUNT", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    public static DataSet Get_DCR_AdminStaff_Count(int _empID, string _activityDate, int _activityPeriod)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[3];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[2] = new SqlParameter("@ACTIVITYPERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;
            sqlParams[1].Value = _activityDate;
            sqlParams[2].Value = _activityPeriod;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "DCR_ADMINSTAFF_COUNT", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Same shape as the other count methods, calling DCR_CHEMIST_COUNT.
    /// </summary>
    public static DataSet Get_DCR_Chemist_Count(int _empID, string _activityDate, int _activityPeriod)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[3];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[2] = new SqlParameter("@ACTIVITYPERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;
            sqlParams[1].Value = _activityDate;
            sqlParams[2].Value = _activityPeriod;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "DCR_CHEMIST_COUNT", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Same shape, calling DCR_UNLISTEDCHEMIST_COUNT for the chemists added by name through
    /// AddDCR_UnlistedChemist.
    /// </summary>
    public static DataSet Get_DCR_UnlistedChemist_Count(int _empID, string _activityDate, int _activityPeriod)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[3];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[2] = new SqlParameter("@ACTIVITYPERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;
            sqlParams[1].Value = _activityDate;
            sqlParams[2].Value = _activityPeriod;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "DCR_UNLISTEDCHEMIST_COUNT", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Same shape, calling DCR_STOCKIST_COUNT.
    /// </summary>
    public static DataSet Get_DCR_Stockist_Count(int _empID, string _activityDate, int _activityPeriod)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[3];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[2] = new SqlParameter("@ACTIVITYPERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;
            sqlParams[1].Value = _activityDate;
            sqlParams[2].Value = _activityPeriod;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "DCR_STOCKIST_COUNT", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    public static DataSet Get_DCR_NursingHome_Count(int _empID, string _activityDate, int _activityPeriod)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[3];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[2] = new SqlParameter("@ACTIVITYPERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;
            sqlParams[1].Value = _activityDate;
            sqlParams[2].Value = _activityPeriod;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "DCR_NURSING_COUNT", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Adds a doctor visit through DCR_ADD_DOCTOR and returns a DataSet instead of a row count, so
    /// callers can read any rows the procedure selects after inserting.
    /// </summary>
    public static DataSet AddDCR_Doctors(int _empID, string _activityDate, int _activityPeriod, int _DRslno, string _classification, char _MetAt)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[6];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 8);
            sqlParams[2] = new SqlParameter("@ACTIVITY_PERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@DOC_SLNO", System.Data.SqlDbType.Int, 4);
            sqlParams[4] = new SqlParameter("@CLASSIFICATION", System.Data.SqlDbType.Char, 10);
            sqlParams[5] = new SqlParameter("@METAT", System.Data.SqlDbType.Char, 4);
            sqlParams[0].Value = _empID;

            // A null or empty date is sent as null; other text is parsed with DateTime.Parse,
            // which throws on text that is not a date.
            if (_activityDate == null || _activityDate == "")
            {
                sqlParams[1].Value = null;
            }
            else
            {
                sqlParams[1].Value = DateTime.Parse(_activityDate);
            }


            sqlParams[2].Value = _activityPeriod;
            sqlParams[3].Value = _DRslno;
            sqlParams[4].Value = _classification;
            // The char _MetAt and the string _classification are bound to fixed-length Char
            // parameters of sizes 4 and 10, with no length check on this side.
            sqlParams[5].Value = _MetAt;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "DCR_ADD_DOCTOR", sqlParams);
        }
        catch
        {
            throw;
        }
    }


    /// <summary>
    /// Adds one product line to a doctor visit. It is keyed by employee, date and period, so it
    /// links to the visit created by AddDCR_Doctors through those values rather than through a
    /// returned id.
    /// </summary>
    public static int AddDCR_Doctors_Products(int _empID, string _activityDate, int _activityPeriod, int _productID, decimal _POBQty, int _detailed, int _SampleIssued)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[7];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITYDATE", System.Data.SqlDbType.DateTime, 8);
            sqlParams[2] = new SqlParameter("@ACTIVITYPERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@PRODUCTID", System.Data.SqlDbType.Int, 4);
            sqlParams[4] = new SqlParameter("@POB_QTY", System.Data.SqlDbType.Decimal, 9);
            sqlParams[5] = new SqlParameter("@PROMOTED", System.Data.SqlDbType.Bit, 1);
            sqlParams[6] = new SqlParameter("@SAMPLE_QTY", System.Data.SqlDbType.Int, 4);

            sqlParams[0].Value = _empID;

            if (_activityDate == null || _activityDate == "")
            {
                sqlParams[1].Value = null;
            }
            else
            {
                sqlParams[1].Value = DateTime.Parse(_activityDate);
            }



            sqlParams[2].Value = _activityPeriod;
            sqlParams[3].Value = _productID;
            sqlParams[4].Value = _POBQty;
            // The int named _detailed goes into the Bit parameter @PROMOTED, and _SampleIssued
            // into @SAMPLE_QTY.
            sqlParams[5].Value = _detailed;
            sqlParams[6].Value = _SampleIssued;

            return SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "DCR_DOC_ADD_PRODUCT_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    public static int AddDCR_AdminStaff_Products(int _empID, string _activityDate, int _activityPeriod, int _productID, decimal _pobQty, int _promoted)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[6];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITYDATE", System.Data.SqlDbType.DateTime, 8);
            sqlParams[2] = new SqlParameter("@ACTIVITYPERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@PRODUCTID", System.Data.SqlDbType.Int, 4);
            sqlParams[4] = new SqlParameter("@POB_QTY", System.Data.SqlDbType.Decimal, 8);
            sqlParams[5] = new SqlParameter("@PROMOTED", System.Data.SqlDbType.Bit, 1);
            sqlParams[0].Value = _empID;

            if (_activityDate == null || _activityDate == "")
            {
                sqlParams[1].Value = null;
            }
            else
            {
                sqlParams[1].Value = DateTime.Parse(_activityDate);
            }


            sqlParams[2].Value = _activityPeriod;
            sqlParams[3].Value = _productID;
            sqlParams[4].Value = _pobQty;
            sqlParams[5].Value = _promoted;

            return SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "DCR_ADMSTAFF_ADD_PRODUCT_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }


    /// <summary>
    /// Records an item quantity against a doctor visit via DCR_ADD_DOCTOR_LBC_SP. The date follows
    /// the same null-or-parse rule used by the other Add methods.
    /// </summary>
    public static int AddDCR_Doctors_LBC(int _empID, string _activityDate, int _activityPeriod, int _lbcID, int _productID, int _qty)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[6];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITYDATE", System.Data.SqlDbType.DateTime, 8);
            sqlParams[2] = new SqlParameter("@ACTIVITYPERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@LBCID", System.Data.SqlDbType.Int, 4);
            sqlParams[4] = new SqlParameter("@PRODUCTID", System.Data.SqlDbType.Int, 4);
            sqlParams[5] = new SqlParameter("@QTY", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;

            if (_activityDate == null || _activityDate == "")
            {
                sqlParams[1].Value = null;
            }
            else
            {
                sqlParams[1].Value = DateTime.Parse(_activityDate);
            }


            sqlParams[2].Value = _activityPeriod;
            sqlParams[3].Value = _lbcID;
            sqlParams[4].Value = _productID;
            sqlParams[5].Value = _qty;

            return SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "DCR_ADD_DOCTOR_LBC_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    public static int AddDCR_Doctors_Gift(int _empID, string _activityDate, int _activityPeriod, int _GiftID, int _productID, int _qty)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[6];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITYDATE", System.Data.SqlDbType.DateTime, 8);
            sqlParams[2] = new SqlParameter("@ACTIVITYPERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@GIFTID", System.Data.SqlDbType.Int, 4);
            sqlParams[4] = new SqlParameter("@PRODUCTID", System.Data.SqlDbType.Int, 4);
            sqlParams[5] = new SqlParameter("@QTY", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;

            if (_activityDate == null || _activityDate == "")
            {
                sqlParams[1].Value = null;
            }
            else
            {
                sqlParams[1].Value = DateTime.Parse(_activityDate);
            }


            sqlParams[2].Value = _activityPeriod;
            sqlParams[3].Value = _GiftID;
            sqlParams[4].Value = _productID;
            sqlParams[5].Value = _qty;

            return SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "DCR_ADD_DOCTOR_GIFT_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Takes no parameters and has no try block. It is the one method here that calls the
    /// three-argument SqlHelper.ExecuteDataset form, and any exception propagates the same way.
    /// </summary>
    public static DataSet Get_Speciality()
    {
        return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "SPSELECTSPL");
    }




    /// <summary>
    /// Links an administrative-staff id to the employee's date and period through
    /// DCR_ADD_NHADMINSTAFF_SP. Delete_DCR_AdminStaff removes such an entry using the same three
    /// keys plus the staff id.
    /// </summary>
    public static int AddDCR_NHAdminStaff(int _empID, string _activityDate, int _activityPeriod, int _AdminStaffId)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[4];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 8);
            sqlParams[2] = new SqlParameter("@ACTIVITY_PERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@ADMINSTAFF_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;

            if (_activityDate == null || _activityDate == "")
            {
                sqlParams[1].Value = null;
            }
            else
            {
                sqlParams[1].Value = DateTime.Parse(_activityDate);
            }


            sqlParams[2].Value = _activityPeriod;
            sqlParams[3].Value = _AdminStaffId;

            return SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "DCR_ADD_NHADMINSTAFF_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Adds a listed chemist visit and returns the DCR_ADD_CHEMIST_SP DataSet. Only the first four
    /// slots of the parameter array are filled.
    /// </summary>
    public static DataSet AddDCR_Chemist(int _empID, string _activityDate, int _activityPeriod, int _chemistID)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[5];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 8);
            sqlParams[2] = new SqlParameter("@ACTIVITY_PERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@CHEMIST_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;

            if (_activityDate == null || _activityDate == "")
            {
                sqlParams[1].Value = null;
            }
            else
            {
                sqlParams[1].Value = DateTime.Parse(_activityDate);
            }

            sqlParams[2].Value = _activityPeriod;
            sqlParams[3].Value = _chemistID;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "DCR_ADD_CHEMIST_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Records a chemist by free-text name instead of by id, in a VarChar(50) parameter; the name
    /// is not trimmed or checked for length here.
    /// </summary>
    public static int AddDCR_UnlistedChemist(int _empID, string _activityDate, int _activityPeriod, string _chemistName)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[5];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 8);
            sqlParams[2] = new SqlParameter("@ACTIVITY_PERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@CHEMIST_NAME", System.Data.SqlDbType.VarChar, 50);
            sqlParams[0].Value = _empID;

            if (_activityDate == null || _activityDate == "")
            {
                sqlParams[1].Value = null;
            }
            else
            {
                sqlParams[1].Value = DateTime.Parse(_activityDate);
            }
            sqlParams[2].Value = _activityPeriod;
            sqlParams[3].Value = _chemistName;

            return SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "DCR_ADD_UNLISTED_CHEMIST_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }

    public static int AddDCR_Chemist_Products(int _empID, string _activityDate, int _activityPeriod, int _productID, decimal _DOB)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[5];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITYDATE", System.Data.SqlDbType.DateTime, 8);
            sqlParams[2] = new SqlParameter("@ACTIVITYPERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@PRODUCTID", System.Data.SqlDbType.Int, 4);
            sqlParams[4] = new SqlParameter("@DOB", System.Data.SqlDbType.Decimal, 9);
            sqlParams[0].Value = _empID;

            if (_activityDate == null || _activityDate == "")
            {
                sqlParams[1].Value = null;
            }
            else
            {
                sqlParams[1].Value = DateTime.Parse(_activityDate);
            }

            sqlParams[2].Value = _activityPeriod;
            sqlParams[3].Value = _productID;
            sqlParams[4].Value = _DOB;

            return SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "DCR_ADD_CHEMIST_PRODUCT_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }

    public static int AddDCR_UnlistedChemist_Products(int _empID, string _activityDate, int _activityPeriod, int _productID, int _prdtQty)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[5];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITYDATE", System.Data.SqlDbType.DateTime, 8);
            sqlParams[2] = new SqlParameter("@ACTIVITYPERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@PRODUCTID", System.Data.SqlDbType.Int, 4);
            sqlParams[4] = new SqlParameter("@PRODUCT_QTY", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;

            if (_activityDate == null || _activityDate == "")
            {
                sqlParams[1].Value = null;
            }
            else
            {
                sqlParams[1].Value = DateTime.Parse(_activityDate);
            }


            sqlParams[2].Value = _activityPeriod;
            sqlParams[3].Value = _productID;
            sqlParams[4].Value = _prdtQty;

            return SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "DCR_ADD_UNLISTEDCHEMIST_PRODUCT_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Lists chemists for a nursing-home serial number and employee through GET_DCR_CHEMIST. The
    /// parameters are built before the try block.
    /// </summary>
    public static DataSet Get_Chemist(int _NHSlno, int _empID)
    {
        SqlParameter[] sqlParams = new SqlParameter[2];
        sqlParams[0] = new SqlParameter("@NH_SLNO", System.Data.SqlDbType.Int, 4);
        sqlParams[1] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
        sqlParams[0].Value = _NHSlno;
        sqlParams[1].Value = _empID;

        try
        {
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GET_DCR_CHEMIST", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    public static DataSet Get_Stockist(int _marketAreaID, int _empID)
    {
        SqlParameter[] sqlParams = new SqlParameter[2];
        sqlParams[0] = new SqlParameter("@TERRITORY_ID", System.Data.SqlDbType.Int, 4);
        sqlParams[1] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
        sqlParams[0].Value = _marketAreaID;
        sqlParams[1].Value = _empID;

        try
        {
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GET_DCR_STOCKIST", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// The market-area argument is a string in a VarChar(500) parameter, not an int. It is passed
    /// unchanged, so whatever text format the procedure expects must be built by the caller.
    /// </summary>
    public static DataSet Get_NursingHome(int _territoryID, int _empID, string _MarketArea)
    {
        SqlParameter[] sqlParams = new SqlParameter[3];
        sqlParams[0] = new SqlParameter("@TERRITORY_ID", System.Data.SqlDbType.Int, 4);
        sqlParams[1] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
        sqlParams[2] = new SqlParameter("@MARKET_ID", System.Data.SqlDbType.VarChar, 500);
        sqlParams[0].Value = _territoryID;
        sqlParams[1].Value = _empID;
        sqlParams[2].Value = _MarketArea;
        try
        {
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GET_DCR_NURSING", sqlParams);
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Returns the DCR_GET_ACTIVEPRODUCTS rows for an employee; this is the product list the
    /// product-insert methods draw their ids from.
    /// </summary>
    public static DataSet Get_ActiveProducts(int _Empid)
    {
        SqlParameter[] sqlParams = new SqlParameter[1];
        sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
        sqlParams[0].Value = _Empid;
        try
        {
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "DCR_GET_ACTIVEPRODUCTS", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Adds a stockist visit and returns a DataSet, following the same date rule as the other Add
    /// methods.
    /// </summary>
    public static DataSet AddDCR_Stockist(int _empID, string _activityDate, int _activityPeriod, int _StockistID)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[4];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 8);
            sqlParams[2] = new SqlParameter("@ACTIVITY_PERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@STOCKIST_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;

            if (_activityDate == null || _activityDate == "")
            {
                sqlParams[1].Value = null;
            }
            else
            {
                sqlParams[1].Value = DateTime.Parse(_activityDate);
            }


            sqlParams[2].Value = _activityPeriod;
            sqlParams[3].Value = _StockistID;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "DCR_ADD_STOCKIST_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Adds a nursing-home visit with a visit time and a worked-with flag. It returns the
    /// DCR_ADD_NURSINGHOME_SP DataSet.
    /// </summary>
    public static DataSet AddDCR_NursingHome(int _empID, string _activityDate, int _activityPeriod, int _NursingHomeSlno, string _VisitTime, bool _Wrkwith)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[6];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 8);
            sqlParams[2] = new SqlParameter("@ACTIVITY_PERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@NURSINGHOMESLNO", System.Data.SqlDbType.Int, 4);
            sqlParams[4] = new SqlParameter("@VISIT_TIME", System.Data.SqlDbType.VarChar, 25);
            sqlParams[5] = new SqlParameter("@WRKWITH", System.Data.SqlDbType.Bit);
            sqlParams[0].Value = _empID;

            if (_activityDate == null || _activityDate == "")
            {
                sqlParams[1].Value = null;
            }
            else
            {
                sqlParams[1].Value = DateTime.Parse(_activityDate);
            }


            sqlParams[2].Value = _activityPeriod;
            sqlParams[3].Value = _NursingHomeSlno;
            // A null visit time is sent as an empty string, not as null. This differs from the
            // date handling in the same method, where empty becomes null.
            if (_VisitTime == null || _VisitTime == "")
            {
                sqlParams[4].Value = "";
            }
            else
            {
                sqlParams[4].Value = _VisitTime;
            }
            // The bool goes into a Bit parameter declared without a size.
            sqlParams[5].Value = _Wrkwith;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "DCR_ADD_NURSINGHOME_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Here the product id arrives as a string. The exact empty string becomes a null parameter
    /// value; any other text, including a null string, goes to int.Parse and must be a valid
    /// integer or the call throws before the procedure runs.
    /// </summary>
    public static int AddDCR_Stockist_Products(int _empID, string _activityDate, int _activityPeriod, string _productID, decimal _DOBVal)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[5];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITYDATE", System.Data.SqlDbType.DateTime, 8);
            sqlParams[2] = new SqlParameter("@ACTIVITYPERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@PRODUCTID", System.Data.SqlDbType.Int, 4);
            sqlParams[4] = new SqlParameter("@DOB_VAL", System.Data.SqlDbType.Decimal, 9);
            sqlParams[0].Value = _empID;

            if (_activityDate == null || _activityDate == "")
            {
                sqlParams[1].Value = null;
            }
            else
            {
                sqlParams[1].Value = DateTime.Parse(_activityDate);
            }


            sqlParams[2].Value = _activityPeriod;
            if (_productID == string.Empty)
            {
                sqlParams[3].Value = null;
            }
            else
            {
                sqlParams[3].Value = int.Parse(_productID);
            }
            sqlParams[4].Value = _DOBVal;

            return SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "DCR_ADD_STOCKIST_PRODUCT_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Nursing-home product lines carry an integer quantity; the procedure is
    /// DCR_ADD_NURSINGHOME_PRODUCT_SP.
    /// </summary>
    public static int AddDCR_Nursing_Products(int _empID, string _activityDate, int _activityPeriod, int _productID, int _prdtQty)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[5];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITYDATE", System.Data.SqlDbType.DateTime, 8);
            sqlParams[2] = new SqlParameter("@ACTIVITYPERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@PRODUCTID", System.Data.SqlDbType.Int, 4);
            sqlParams[4] = new SqlParameter("@PRODUCT_QTY", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;

            if (_activityDate == null || _activityDate == "")
            {
                sqlParams[1].Value = null;
            }
            else
            {
                sqlParams[1].Value = DateTime.Parse(_activityDate);
            }


            sqlParams[2].Value = _activityPeriod;
            sqlParams[3].Value = _productID;
            sqlParams[4].Value = _prdtQty;

            return SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "DCR_ADD_NURSINGHOME_PRODUCT_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }


    /// <summary>
    /// Checks a record's state against an allowed serial and subset number, values that
    /// GetAllowedDCR_Sl_AND_SubsetNO returns for the same employee, date and period. The date
    /// string is passed raw.
    /// </summary>
    public static DataSet CheckDCR_Existance(int _empID, string _activityDate, int _activityPeriod, int _allowedSLNo, int _allowedSubsetNo)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[5];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[2] = new SqlParameter("@ACTIVITY_PERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@ALLOWED_DCR_SLNO", System.Data.SqlDbType.Int, 4);
            sqlParams[4] = new SqlParameter("@ALLOWED_DCR_SUBSETNO", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;
            sqlParams[1].Value = _activityDate;
            sqlParams[2].Value = _activityPeriod;
            sqlParams[3].Value = _allowedSLNo;
            sqlParams[4].Value = _allowedSubsetNo;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "DCR_CHECK_STATUSONE", sqlParams);
        }
        catch
        {
            throw;
        }
    }


    /// <summary>
    /// Lists the doctors already added for an employee, date and period through
    /// GET_DCR_DOCTORS_ADDED.
    /// </summary>
    public static DataSet Get_DCR_Doctors_Added(int _empID, string _activityDate, int _activityPeriod)
    {
        try
        {

            SqlParameter[] sqlParams = new SqlParameter[3];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[2] = new SqlParameter("@ACTIVITYPERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;
            // This raw assignment is replaced by the branch just below, so the value actually sent
            // is either null or the parsed DateTime.
            sqlParams[1].Value = _activityDate;

            if (_activityDate == null || _activityDate == "")
            {
                sqlParams[1].Value = null;
            }
            else
            {
                sqlParams[1].Value = DateTime.Parse(_activityDate);
            }


            sqlParams[2].Value = _activityPeriod;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GET_DCR_DOCTORS_ADDED", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Lists the admin staff added for the date and period. Unlike Get_DCR_Doctors_Added, the date
    /// string is sent without parsing.
    /// </summary>
    public static DataSet GET_DCR_ADMINSTAFF_ADDED(int _empID, string _activityDate, int _activityPeriod)
    {
        try
        {

            SqlParameter[] sqlParams = new SqlParameter[3];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[2] = new SqlParameter("@ACTIVITYPERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;
            sqlParams[1].Value = _activityDate;
            sqlParams[2].Value = _activityPeriod;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GET_DCR_ADMINSTAFF_ADDED", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Lists the unlisted chemists added for the date and period; the date string is passed raw.
    /// </summary>
    public static DataSet Get_DCR_UnlistedChemist_Added(int _empID, string _activityDate, int _activityPeriod)
    {
        try
        {

            SqlParameter[] sqlParams = new SqlParameter[3];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[2] = new SqlParameter("@ACTIVITYPERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;
            sqlParams[1].Value = _activityDate;
            sqlParams[2].Value = _activityPeriod;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GET_DCR_UNLISTEDCHEMIST_ADDED", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Lists the chemists added for the date and period through GET_DCR_CHEMIST_ADDED; the date
    /// string is passed raw.
    /// </summary>
    public static DataSet Get_DCR_Chemist_Added(int _empID, string _activityDate, int _activityPeriod)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[3];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[2] = new SqlParameter("@ACTIVITYPERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;
            sqlParams[1].Value = _activityDate;
            sqlParams[2].Value = _activityPeriod;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GET_DCR_CHEMIST_ADDED", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Lists the stockists added for the date and period; the date string is passed raw.
    /// </summary>
    public static DataSet Get_DCR_Stockist_Added(int _empID, string _activityDate, int _activityPeriod)
    {
        try
        {

            SqlParameter[] sqlParams = new SqlParameter[3];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[2] = new SqlParameter("@ACTIVITYPERIOD", System.Data.SqlDbType.Int, 4);


            sqlParams[0].Value = _empID;
            sqlParams[1].Value = _activityDate;
            sqlParams[2].Value = _activityPeriod;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GET_DCR_STOCKIST_ADDED", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Lists the nursing homes added for the date and period; the date string is passed raw.
    /// </summary>
    public static DataSet Get_DCR_NursingHome_Added(int _empID, string _activityDate, int _activityPeriod)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[3];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[2] = new SqlParameter("@ACTIVITYPERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;
            sqlParams[1].Value = _activityDate;
            sqlParams[2].Value = _activityPeriod;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GET_DCR_NURSINGHOME_ADDED", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Stores the per-period totals (nursing homes, doctors, admin staff, chemists, stockists) and
    /// a feedback text of up to 250 characters. The counts come from the caller and are not
    /// recomputed here, for example from the count methods above.
    /// </summary>
    public static int Insert_FieldSummary(int _empID, string _activityDate, int _activityPeriod, int _noOfNursingHome, int _noOfDoctors, int _noofAdminStaff, int _noOfChemist, int _noOfStockist, string _Feedback)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[9];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[2] = new SqlParameter("@ACTIVITY_PERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@NO_OF_NURSINHOME", System.Data.SqlDbType.Int, 4);
            sqlParams[4] = new SqlParameter("@NO_OF_DOCTORS", System.Data.SqlDbType.Int, 4);
            sqlParams[5] = new SqlParameter("@NO_OF_ADMINSTAFF", System.Data.SqlDbType.Int, 4);
            sqlParams[6] = new SqlParameter("@NO_OF_CHEMIST", System.Data.SqlDbType.Int, 4);
            sqlParams[7] = new SqlParameter("@NO_OF_STOCKIST", System.Data.SqlDbType.Int, 4);
            sqlParams[8] = new SqlParameter("@FEEDBACK", System.Data.SqlDbType.VarChar, 250);
            sqlParams[0].Value = _empID;
            sqlParams[1].Value = _activityDate;
            sqlParams[2].Value = _activityPeriod;
            sqlParams[3].Value = _noOfNursingHome;
            sqlParams[4].Value = _noOfDoctors;
            sqlParams[5].Value = _noofAdminStaff;
            sqlParams[6].Value = _noOfChemist;
            sqlParams[7].Value = _noOfStockist;
            sqlParams[8].Value = _Feedback;
            return SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "DCR_INSERT_FIELDSUMMARY_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Removes one doctor from a record, identified by employee, date, period and doctor serial
    /// number. The integer result from ExecuteNonQuery is returned unchanged.
    /// </summary>
    public static int Delete_DCR_Doctor(int _empId, string _activityDate, int _activityPeriod, int _docSLNO)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[4];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[2] = new SqlParameter("@ACTIVITY_PERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@DOC_SLNO", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empId;
            sqlParams[1].Value = _activityDate;
            sqlParams[2].Value = _activityPeriod;
            sqlParams[3].Value = _docSLNO;

            return SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "DCR_DEL_DOCTOR", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    public static int Delete_DCR_AdminStaff(int _empId, string _activityDate, int _activityPeriod, int _AdminStaffId)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[4];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[2] = new SqlParameter("@ACTIVITY_PERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@NH_ADMINSTAFFID", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empId;
            sqlParams[1].Value = _activityDate;
            sqlParams[2].Value = _activityPeriod;
            sqlParams[3].Value = _AdminStaffId;

            return SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "DCR_DEL_ADMINSTAFF", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Removes one chemist by id through DCR_DEL_CHEMIST.
    /// </summary>
    public static int Delete_DCR_Chemist(int _empId, string _activityDate, int _activityPeriod, int _chemistID)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[4];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[2] = new SqlParameter("@ACTIVITY_PERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@CHEMIST_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empId;
            sqlParams[1].Value = _activityDate;
            sqlParams[2].Value = _activityPeriod;
            sqlParams[3].Value = _chemistID;

            return SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "DCR_DEL_CHEMIST", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    public static int Delete_DCR_UnlistedChemist(int _empId, string _activityDate, int _activityPeriod, int _unchemistslno)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[4];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[2] = new SqlParameter("@ACTIVITY_PERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@UNCHEMIST_SLNO", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empId;
            sqlParams[1].Value = _activityDate;
            sqlParams[2].Value = _activityPeriod;
            sqlParams[3].Value = _unchemistslno;

            return SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "DCR_DEL_UNLISTED_CHEMIST", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Removes one stockist by id through DCR_DEL_STOCKIST.
    /// </summary>
    public static int Delete_DCR_Stockist(int _empId, string _activityDate, int _activityPeriod, int _stockistID)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[4];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[2] = new SqlParameter("@ACTIVITY_PERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@STOCKIST_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empId;
            sqlParams[1].Value = _activityDate;
            sqlParams[2].Value = _activityPeriod;
            sqlParams[3].Value = _stockistID;

            return SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "DCR_DEL_STOCKIST", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Removes one nursing home by id through DCR_DEL_NURSINGHOME.
    /// </summary>
    public static int Delete_DCR_NursingHome(int _empId, string _activityDate, int _activityPeriod, int _nursingID)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[4];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[2] = new SqlParameter("@ACTIVITY_PERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[3] = new SqlParameter("@NURSING_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empId;
            sqlParams[1].Value = _activityDate;
            sqlParams[2].Value = _activityPeriod;
            sqlParams[3].Value = _nursingID;

            return SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "DCR_DEL_NURSINGHOME", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Fetches the allowed serial and subset numbers for a date and period. Callers pass these on
    /// to CheckDCR_Existance.
    /// </summary>
    public static DataSet GetAllowedDCR_Sl_AND_SubsetNO(int _empID, string _activityDate, int _activityPeriod)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[3];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[2] = new SqlParameter("@ACTIVITYPERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;
            sqlParams[1].Value = _activityDate;
            sqlParams[2].Value = _activityPeriod;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GET_DCR_ALLOWED_SLNO_SUBSET", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    public static DataSet GetAreaInformationByEmpId(int _empId)
    {
        SqlParameter[] sqlParams = new SqlParameter[1];
        sqlParams[0] = new SqlParameter("@EMPID", System.Data.SqlDbType.Int, 4);
        sqlParams[0].Value = _empId;
        try
        {
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GetAreaRangeByEmpId", sqlParams);
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Returns the worked-with rows stored for a date and period, the ones written by InsertDCR
    /// through DCR_INSERT_WORKEDWITH_SP.
    /// </summary>
    public static DataSet Get_WorkedWithDetails(int _empID, string _activityDate, int _activityPeriod)
    {
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[3];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[2] = new SqlParameter("@ACTIVITY_PERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empID;
            sqlParams[1].Value = _activityDate;
            sqlParams[2].Value = _activityPeriod;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GET_WORKEDWITH_DETAILS_SP", sqlParams);
        }
        catch
        {
            throw;
        }
    }

    public static int SampleBalanceUpdation(int _empId, string _activityDate)
    {

        try
        {
            SqlParameter[] sqlParams = new SqlParameter[2];
            sqlParams[0] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1] = new SqlParameter("@ACITVITY_DATE", System.Data.SqlDbType.DateTime, 4);
            sqlParams[0].Value = _empId;
            sqlParams[1].Value = _activityDate;


            return SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "DCR_OPENINGBALANCE", sqlParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// The result is stored in a local and returned after the try. This compiles because the catch
    /// always rethrows, so the return is reached only after a successful assignment.
    /// </summary>
    public static DataSet GET_NH_ADMINSTAFFS(int _nhslno, int _empid)
    {
        DataSet DsNH;
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[2];
            sqlParams[0] = new SqlParameter("@NURSING_SLNO", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _nhslno;
            sqlParams[1] = new SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[1].Value = _empid;
            DsNH = SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GET_NH_ADMINSTAFFS", sqlParams);
        }
        catch (Exception)
        {
            throw;
        }
        return DsNH;
    }

    /// <summary>
    /// Same local-then-return shape as GET_NH_ADMINSTAFFS. The date string is bound to an 8-byte
    /// DateTime parameter without parsing.
    /// </summary>
    public static DataSet GetPrvNhSelected(int _empid, string _actvtdate, int _actvtperiod)
    {
        DataSet DsPrvNhList;
        try
        {
            SqlParameter[] sqlParams = new SqlParameter[3];
            sqlParams[0] = new System.Data.SqlClient.SqlParameter("@EMPLOYEE_ID", System.Data.SqlDbType.Int, 4);
            sqlParams[0].Value = _empid;
            sqlParams[1] = new System.Data.SqlClient.SqlParameter("@ACTIVITY_DATE", System.Data.SqlDbType.DateTime, 8);
            sqlParams[1].Value = _actvtdate;
            sqlParams[2] = new System.Data.SqlClient.SqlParameter("@ACTIVITY_PERIOD", System.Data.SqlDbType.Int, 4);
            sqlParams[2].Value = _actvtperiod;
            DsPrvNhList = SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GET_PRVNH_DETAILS", sqlParams);
        }
        catch
        {
            throw;
        }
        return DsPrvNhList;
    }

    /// <summary>
    /// The procedure name is held in a local and the single parameter is declared without a size.
    /// Otherwise this follows the same forward-and-return pattern.
    /// </summary>
    public static DataSet GetReportingTo(int EMPLID)
    {
        string proc = "GETREPORTINGTO_EMP";
        SqlParameter[] args1 = new SqlParameter[1];
        args1[0] = new SqlParameter("@EMPLID", SqlDbType.Int);
        args1[0].Value = EMPLID;

        DataSet ds;
        try
        {
            ds = SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, proc, args1);

        }
        catch (Exception)
        {
            throw;
        }
        return ds;
    }
    public static DataSet GetTerritoryByRegionID(int Zoneid)
    {
        SqlParameter[] args1 = new SqlParameter[3];
        args1[0] = new SqlParameter("@category", SqlDbType.Int, 4);
        args1[0].Value = null;
        args1[1] = new SqlParameter("@region_Id", SqlDbType.Int, 4);
        args1[1].Value = Zoneid;
        args1[2] = new SqlParameter("@area_id", SqlDbType.Int, 4);
        args1[2].Value = null;
        try
        {
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "SPGETEMPTERRITORY", args1);
        }
        catch
        {
            throw;
        }
    }
    public static DataSet DCR_DaysAfterweek_end(int Cid)
    {

        try
        {
            SqlParameter[] ArrayParam = new SqlParameter[1];
            ArrayParam[0] = new SqlParameter("@Cid", System.Data.SqlDbType.Int, 4);
            ArrayParam[0].Value = Cid;
            return SqlHelper.ExecuteDataset(con, System.Data.CommandType.StoredProcedure, "DCR_DaysAfterweek_end_sp", ArrayParam);
        }
        catch
        {
            throw;
        }
    }



    public static DataSet GetWorkedWithABM(int emid, string date, int actvtprd, int actvttype)
    {
        SqlParameter[] arrprm = new SqlParameter[4];
        arrprm[0] = new SqlParameter("@EmployeeId", SqlDbType.Int);
        arrprm[0].Value = emid;
        arrprm[1] = new SqlParameter("@ActvtDate", SqlDbType.DateTime);
        arrprm[1].Value = date;
        arrprm[2] = new SqlParameter("@Actvtperiod", SqlDbType.Int);
        arrprm[2].Value = actvtprd;
        arrprm[3] = new SqlParameter("@ActvtTypeId", SqlDbType.Int);
        arrprm[3].Value = actvttype;
        try
        {
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GetWorkedwith_ABM", arrprm);
        }
        catch
        {
            throw;
        }
    }


    /// <summary>
    /// Reads the market areas stored for a date and period, the rows InsertDCR writes through
    /// DCR_ADD_MARKETAREA.
    /// </summary>
    public static DataSet GetDCRMarketAreaEntered(int employeeid, string activitydate, int activityperiod)
    {
        SqlParameter[] arrprm = new SqlParameter[3];
        arrprm[0] = new SqlParameter("@EMPLOYEE_ID", SqlDbType.Int);
        arrprm[0].Value = employeeid;
        arrprm[1] = new SqlParameter("@ACTIVITY_DATE", SqlDbType.DateTime);
        arrprm[1].Value = activitydate;
        arrprm[2] = new SqlParameter("@ACTIVITY_PERIOD", SqlDbType.Int);
        arrprm[2].Value = activityperiod;
        try
        {
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GET_DCRMarketAreaEntered_SP", arrprm);
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Tour-plan counterpart of GetDCRMarketAreaEntered. It takes the day, month and year as
    /// separate ints plus the period, like the other tour-plan methods.
    /// </summary>
    public static DataSet Get_TP_MarketArea(int emplid, int day, int month, int year, int period)
    {
        SqlParameter[] arrprm = new SqlParameter[5];
        arrprm[0] = new SqlParameter("@EMPLOYEE_ID", SqlDbType.Int);
        arrprm[0].Value = emplid;
        arrprm[1] = new SqlParameter("@DAY", SqlDbType.Int);
        arrprm[1].Value = day;
        arrprm[2] = new SqlParameter("@MONTH", SqlDbType.Int);
        arrprm[2].Value = month;
        arrprm[3] = new SqlParameter("@YEAR", SqlDbType.Int);
        arrprm[3].Value = year;
        arrprm[4] = new SqlParameter("@ACTIVITY_PERIOD", SqlDbType.Int);
        arrprm[4].Value = period;
        try
        {
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GET_TP_MARKETAREA_SP", arrprm);
        }
        catch
        {
            throw;
        }
    }



    /// <summary>
    /// The result always comes from the procedure, or an exception is thrown.
    /// </summary>
    public static DataSet GetDealerCategory(int dealerid)
    {
        // The stockist id is sent as @stockist_id, and Check_Dealer_Category receives it under the
        // parameter name dealerid maps to.
        SqlParameter[] args = new SqlParameter[1];
        args[0] = new SqlParameter("@stockist_id", SqlDbType.Int);
        args[0].Value = dealerid;
        try
        {
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "Check_Dealer_Category", args);
        }
        catch
        {
            throw;
        }

    }


}
