/*
 * Each public method runs one reporting stored procedure and returns its result sets as a DataSet.
 * Every method builds an array of integer SqlParameters, sets each value from its arguments, and
 * passes the array to SqlHelper.ExecuteDataset along with the shared connection string and the
 * procedure name. The methods share no state other than that connection string, and they can be
 * called in any order. Exceptions from the database call reach the caller unchanged.
 */
using System.Configuration;



using System.Data;
using System.Data.SqlClient;
public sealed class ReportDoctors
{
    /// <summary>
    /// The connection string is read once, when the type is first used. If the "NH_CRMConnStr"
    /// entry is missing, the indexer returns null and ToString throws, so the first call to any
    /// method fails with a TypeInitializationException.
    /// </summary>
    protected static string con = ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString();
    /// <summary>
    /// The parameter names must match the ones the procedure declares. With
    /// CommandType.StoredProcedure, SqlClient binds parameters by name, so their order in the array
    /// does not matter. The size 4 is the byte width of an int.
    /// </summary>
    public static DataSet GetDoctorMonthlyWise(int _fromYear, int _toYear, int _employeeID, int _quarter)
    {
        try
        {
            SqlParameter[] newParams = new SqlParameter[4];

            newParams[0] = new SqlParameter("@FROMYEAR", SqlDbType.Int, 4);
            newParams[1] = new SqlParameter("@TOYEAR", SqlDbType.Int, 4);
            newParams[2] = new SqlParameter("@EMPLOYEE_ID", SqlDbType.Int, 4);
            newParams[3] = new SqlParameter("@qtr", SqlDbType.Int, 4);
            newParams[0].Value = _fromYear;
            newParams[1].Value = _toYear;
            newParams[2].Value = _employeeID;
            newParams[3].Value = _quarter;
            // The procedure decides how the year range and the quarter are used. This method
            // passes the values through unchanged and does no range checks, so a from-year after
            // the to-year still reaches the database.
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "REPORT_DOCTOR_MET_MISSED_SP", newParams);
        }
        catch
        {
            // A bare throw rethrows the original exception with its stack trace intact, so this
            // catch adds no handling of its own.
            throw;
        }
    }

    /// <summary>
    /// All five ids are sent exactly as given, zero included. Any meaning given to a zero or to an
    /// unmatched id depends on employeeDetailsSP, not on this method.
    /// </summary>
    public static System.Data.DataSet GetEmployeeDetails(int _employeeID, int zoneid, int regionid, int aid, int tid)
    {
        try
        {
            SqlParameter[] newParams = new SqlParameter[5];

            newParams[0] = new SqlParameter("@eid", SqlDbType.Int, 4);

            newParams[0].Value = _employeeID;
            newParams[1] = new SqlParameter("@zid", SqlDbType.Int, 4);

            newParams[1].Value = zoneid;

            newParams[2] = new SqlParameter("@rid", SqlDbType.Int, 4);
            newParams[2].Value = regionid;


            newParams[3] = new SqlParameter("@aid", SqlDbType.Int, 4);
            newParams[3].Value = aid;
            newParams[4] = new SqlParameter("@tid", SqlDbType.Int, 4);
            newParams[4].Value = tid;
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "employeeDetailsSP", newParams);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Takes the same three inputs as GetSpeciality_SV_Coverage and fills them the same way. Only
    /// the procedure that runs is different.
    /// </summary>
    public static System.Data.DataSet GetSpecialityCoverage(int _fromYear, int _toYear, int _employeeID)
    {
        try
        {
            SqlParameter[] newParams = new SqlParameter[3];

            newParams[0] = new SqlParameter("@FROMYEAR", SqlDbType.Int, 4);
            newParams[1] = new SqlParameter("@TOYEAR", SqlDbType.Int, 4);
            newParams[2] = new SqlParameter("@EMPLOYEE_ID", SqlDbType.Int, 4);
            newParams[0].Value = _fromYear;
            newParams[1].Value = _toYear;
            newParams[2].Value = _employeeID;
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "spREPORT_SPECIALITY_COVERAGE", newParams);
        }
        catch
        {
            throw;
        }
    }
    public static System.Data.DataSet GetSpeciality_SV_Coverage(int _fromYear, int _toYear, int _employeeID)
    {
        try
        {
            SqlParameter[] newParams = new SqlParameter[3];

            newParams[0] = new SqlParameter("@FROMYEAR", SqlDbType.Int, 4);
            newParams[1] = new SqlParameter("@TOYEAR", SqlDbType.Int, 4);
            newParams[2] = new SqlParameter("@EMPLOYEE_ID", SqlDbType.Int, 4);
            newParams[0].Value = _fromYear;
            newParams[1].Value = _toYear;
            newParams[2].Value = _employeeID;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "REPORT_SPECIALITY_COVERAGE_SV_SP", newParams);
        }
        catch
        {
            throw;
        }
    }
    public static System.Data.DataSet Get_Day_Wise_fieldAnalysis(int _empId,int _month,int _year)
    {
        try
        {
            SqlParameter[] newParams = new SqlParameter[3];

            newParams[0] = new SqlParameter("@Employee_ID", SqlDbType.Int, 4);
            newParams[1] = new SqlParameter("@MONTH", SqlDbType.Int, 4);
            newParams[2] = new SqlParameter("@YEAR", SqlDbType.Int, 4);
            newParams[0].Value = _empId;
            newParams[1].Value = _month;
            newParams[2].Value = _year;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "DAY_WISE_FIELD_ANALYSIS_SP", newParams);
        }
        catch
        {
            throw;
        }
    }
    //Method developed for Day Wise Field Analysis Report
    public static System.Data.DataSet Get_Day_Wise_fieldAnalysis_II(int _empId, int _month, int _year)
    {
        try
        {
            SqlParameter[] newParams = new SqlParameter[3];

            // These parameters are added in a different order from Get_Day_Wise_fieldAnalysis,
            // with month first. That is harmless, because binding is by name. Here the employee
            // parameter is spelled @EMPLOYEE_ID to match the II procedure.
            newParams[0] = new SqlParameter("@MONTH", SqlDbType.Int, 4);
            newParams[1] = new SqlParameter("@YEAR", SqlDbType.Int, 4);
            newParams[2] = new SqlParameter("@EMPLOYEE_ID", SqlDbType.Int, 4);
            newParams[0].Value = _month;
            newParams[1].Value = _year;
            newParams[2].Value = _empId;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "DAY_WISE_FIELD_ANALYSIS_II_SP", newParams);
        }
        catch
        {
            throw;
        }
    }


    public static System.Data.DataSet PopulateDWVReport(int _empId,int _month,int _year)
    {
        try
        {
            SqlParameter[] newParams = new SqlParameter[3];

            newParams[0] = new SqlParameter("@EmpId", SqlDbType.Int, 4);
            newParams[1] = new SqlParameter("@Month", SqlDbType.Int, 4);
            newParams[2] = new SqlParameter("@year", SqlDbType.Int, 4);
            newParams[0].Value = _empId;
            newParams[1].Value = _month;
            newParams[2].Value = _year;
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "DWVSP", newParams);
        }
        catch
        {
            throw;
        }
    }

    public static System.Data.DataSet PopulateDWVReportNEW(int _empId,int doctor_sl_no , int frmonth, int tomonth ,int YEAR)
    {
        try
        {
            SqlParameter[] newParams = new SqlParameter[5];

            newParams[0] = new SqlParameter("@EmpId", SqlDbType.Int, 4);
            newParams[1] = new SqlParameter("@doctor_sl_no", SqlDbType.Int, 4);
            // The start month keeps the name @Month, the same as in PopulateDWVReport, while the
            // end month gets its own name, @TMONTH.
            newParams[2] = new SqlParameter("@Month", SqlDbType.Int, 4);
            newParams[3] = new SqlParameter("@TMONTH", SqlDbType.Int, 4);
            newParams[4] = new SqlParameter("@year", SqlDbType.Int, 4);
            newParams[0].Value = _empId;
            newParams[1].Value = doctor_sl_no;
            newParams[2].Value = frmonth;
            newParams[3].Value = tomonth;
            newParams[4].Value = YEAR;
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "DWVSP_NEW", newParams);
        }
        catch
        {
            throw;
        }
    }
}
