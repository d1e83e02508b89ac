/*
 * Supplies the lookup lists and doctor records that doctor edit screens bind to, plus per-user
 * screen permissions. Each method runs one stored procedure through SqlHelper.ExecuteDataset using
 * the shared con string. Every method first calls GetConnection, but the SqlConnection it returns
 * is discarded, so queries run on the connection SqlHelper builds from con. Parameterised methods
 * send int keys typed as SqlDbType.Int.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

public static class DoctorEditDeleteDAL
{
    /// <summary>
    /// Shared by every query in the class; read once from NH_CRMConnStr when the class initialises.
    /// </summary>
    static string con = System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString();
    /// <summary>
    /// Builds a SqlConnection from the argument, then overwrites its ConnectionString with the
    /// configured NH_CRMConnStr value. As a result the returned connection targets the configured
    /// database whatever string is passed in. The connection is not opened here, and the catch only
    /// rethrows.
    /// </summary>
    private static SqlConnection GetConnection(string connectionstring)
    {
        try
        {
            

            string ConStr = System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString();
            return new SqlConnection(connectionstring) { ConnectionString = ConStr };
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Runs spselectstate without parameters; errors propagate unchanged.
    /// </summary>
    public static DataSet GetState()
    {
        try
        {
            GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "spselectstate");
        }
        catch
        {
            throw;
        }

    }
    public static DataSet GetCity(int stateid)
    {
        GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());
        SqlParameter[] para = new SqlParameter[1];
        para[0] = new SqlParameter("@State_ID", SqlDbType.Int);
        para[0].Value = stateid;
        return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "spselectcity", para);

    }
    public static DataSet GetproductGroup()
    {
        GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());
        return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "spselectprd");

    }
    public static DataSet GetQualification()
    {
        GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());
        return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "spselectqal");

    }
    /// <summary>
    /// Specialities are looked up by employee id, not by doctor.
    /// </summary>
    public static DataSet GetSpeciality(int empid)
    {
        GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());
        SqlParameter[] para = new SqlParameter[1];
        para[0] = new SqlParameter("@Employee_ID", SqlDbType.Int);
        para[0].Value = empid;
        return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "spselectspl",para);

    }
    /// <summary>
    /// This method and GetDocDetails2 both take the doctor serial number. They differ only in the
    /// procedure they run, spdoctorselect versus spselectdoctoorinfo, and so in the columns
    /// returned.
    /// </summary>
    public static DataSet GetDoctorDetails(int docno)
    {
        GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());
        SqlParameter[] para = new SqlParameter[1];
        para[0] = new SqlParameter("@Doctor_Sl_No", SqlDbType.Int);
        para[0].Value = docno;
        return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "spdoctorselect", para);

    }
    /// <summary>
    /// Market areas for one territory id, from spselectmkt.
    /// </summary>
    public static DataSet GetMarketarea(int tid)
    {
        GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());
        SqlParameter[] para = new SqlParameter[1];
        para[0] = new SqlParameter("@Territory_Id", SqlDbType.Int);
        para[0].Value = tid;
        return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "spselectmkt", para);

    }
    public static DataSet GetDocDetails2(int docno)
    {
        GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());
        SqlParameter[] para = new SqlParameter[1];
        para[0] = new SqlParameter("@DOCTOR_SL_NO", SqlDbType.Int);
        para[0].Value = docno;
        return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "spselectdoctoorinfo", para);

    }


    /// <summary>
    /// Returns what spViewScreen yields for one user and one screen. An empty result is left for
    /// the caller to interpret.
    /// </summary>
    public static DataSet GetScreenPermissions(int userid, int screenid)
    {
        try
        {
            GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());
            SqlParameter[] paramArray = new SqlParameter[2];
            paramArray[0] = new SqlParameter("@User_ID", SqlDbType.Int);
            paramArray[0].Value = userid;
            paramArray[1] = new SqlParameter("@Screen_ID", SqlDbType.Int);
            paramArray[1].Value = screenid;
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "spViewScreen", paramArray);
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Reads the rows spadminsettings returns, with no parameters.
    /// </summary>
    public static DataSet GetApprovalPermissions()
    {
        try
        {
            GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "spadminsettings");
        }
        catch
        {
            throw;
        }

    }
}
