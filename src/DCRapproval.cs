/*
 * Wraps two stored procedures on the database named by the NH_CRMConnStr connection string, each
 * returning the resulting DataSet. One is called with a user id alone, and the other with a record
 * number, subset, decision code, user id and remark.
 */
using System;
using System.Data;
using System.Web;
using System.Configuration;
using System.Data.SqlClient;


/// <summary>
/// Summary description for DCRapproval
/// </summary>
public class DCRapproval
{
    /// <summary>
    /// Read once when the class is first used. If the connection string is missing from
    /// configuration, ToString on null fails and the type cannot initialize.
    /// </summary>
    private static readonly string ConString = ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString();
    public static DataSet DCRApprovalRejection(int slno, int subset, int apprej, int userid, string remark)
    {
        DataSet ds;
        string proc = "SPUpdateDCR";
        SqlParameter[] sqlparams = new SqlParameter[5];
        sqlparams[0] = new SqlParameter("@slno", SqlDbType.Int, 4);
        sqlparams[0].Value = slno;
        sqlparams[1] = new SqlParameter("@subset", SqlDbType.Int, 4);
        sqlparams[1].Value = subset;
        sqlparams[2] = new SqlParameter("@apprej", SqlDbType.Int, 4);
        sqlparams[2].Value = apprej;
        sqlparams[3] = new SqlParameter("@userId", SqlDbType.Int, 4);
        sqlparams[3].Value = userid;
        // The remark is sent as VarChar with size 250, and the parameter cuts longer text to that
        // size.
        sqlparams[4] = new SqlParameter("@remark", SqlDbType.VarChar, 250);
        sqlparams[4].Value = remark;
        try
        {
            ds = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, proc, sqlparams);
        }
        catch (Exception)
        {
            // Rethrows with the original stack, so database errors reach the caller unchanged.
            throw;
        }
        return ds;
    }
    public static DataSet DCRApprovals(int userid)
    {
        DataSet ds;
        string proc = "SPGetDCR";
        SqlParameter[] sqlparams = new SqlParameter[1];
        sqlparams[0] = new SqlParameter("@userId", SqlDbType.Int, 4);
        sqlparams[0].Value = userid;
        try
        {
            ds = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, proc, sqlparams);
        }
        catch (Exception)
        {
            throw;
        }
        return ds;
    }




}
