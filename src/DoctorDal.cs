/*
 * Wraps doctor-related stored procedures in the CRM database. Each static method turns its int
 * arguments into typed SqlParameter values and passes them, with the procedure name, to
 * SqlHelper.ExecuteDataset. The resulting DataSet is returned unchanged. All methods share one
 * connection string read from configuration and keep no other state, so they can be called in any
 * order.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;



public class DoctorDal
{
    /// <summary>
    /// Read from the NH_CRMConnStr configuration entry when the class is first used. If that entry
    /// is absent the indexer yields null and ToString throws, so the type fails to initialise.
    /// </summary>
    private static readonly string ConString = System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString();

    #region Fetches DocList

    /// <summary>
    /// Runs NH_DoctorsList without parameters; any database error reaches the caller.
    /// </summary>
    public static DataSet GetDoctors()
    {
        try
        {
            return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "NH_DoctorsList");
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    #endregion

    /// <summary>
    /// Sends a classification id, visit counts for the A, B and C categories, the acting user, a
    /// Flag and a team id to SPDoctorClassificationVisits. What Flag selects is decided inside the
    /// procedure, so this one call covers insert and update. The DataSet holds whatever the
    /// procedure selects.
    /// </summary>
    public static DataSet InsertUpdateDocClassification(int Cid,int A_VISITS, int B_VISITS, int C_VISITS, int UserId, int Flag, int tid)
    {
        DataSet ds;
        string strProc = "SPDoctorClassificationVisits";
        SqlParameter[] para = new SqlParameter[8];
        para[0] = new SqlParameter("@CID", SqlDbType.Int, 4);
        para[0].Value = Cid;
        para[1] = new SqlParameter("@A_Visits", SqlDbType.Int, 4);
        para[1].Value = A_VISITS;
        para[2] = new SqlParameter("@B_Visits", SqlDbType.Int, 4);
        para[2].Value = B_VISITS; 
        para[3] = new SqlParameter("@C_Visits", SqlDbType.Int, 4);
        para[3].Value = C_VISITS;
        para[4] = new SqlParameter("@UserId", SqlDbType.Int, 4);
        para[4].Value = UserId;
        para[5] = new SqlParameter("@Flag", SqlDbType.Int, 4);
        para[5].Value = Flag;
        para[6] = new SqlParameter("@teamid", SqlDbType.Int, 4);
        para[6].Value = tid;

        try
        {
            ds = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, strProc, para);
        }
        catch (Exception)
        {
            throw;
        }
        return ds;
    }
    #region To Display Classification Details
    /// <summary>
    /// Returns the rows SpDisplayClassification selects for one classification id within one team.
    /// </summary>
    public static DataSet DisplayClassification(int CID,int teamid)
    {
        DataSet ds;
        string strProc = "SpDisplayClassification";
        SqlParameter[] para = new SqlParameter[2];

        para[0] = new SqlParameter("@CID", SqlDbType.Int, 4);
        para[0].Value = CID;
        para[1] = new SqlParameter("@teamid", SqlDbType.Int, 4);
        para[1].Value = teamid;
        try
        {
            ds = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, strProc, para);
        }
        catch (Exception)
        {
            throw;
        }
        return ds;
    }
    #endregion

    #region Check Company ID
    /// <summary>
    /// Passes only the team id to SpCheckCompanyId; the caller reads the returned tables to decide
    /// the outcome.
    /// </summary>
    public static DataSet CheckCompanyId(int teamid)
    {
        DataSet ds;
        SqlParameter[] para = new SqlParameter[1];
        para[0] = new SqlParameter("@teamid", SqlDbType.Int, 4);
        para[0].Value = teamid;
        try
        {
            ds = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "SpCheckCompanyId", para);
        }
        catch (Exception)
        {
            throw;
        }
        return ds;
    }
    #endregion
}
