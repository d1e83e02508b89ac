/*
 * Records an audit-trail entry pairing a user ID with a screen ID through the AuditTrailInsert
 * procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

public static class AuditTrailDal
{
    /// <summary>
    /// Read once, when the class is first used; a missing NH_CRMConnStr entry fails the type
    /// initializer, so every call then throws TypeInitializationException.
    /// </summary>
    static readonly string sConString = System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString();

    public static void InsertAuditTrail(int iUserID, int iScreenID)
    {
        try
        {
            SqlParameter[] oParam ={ new SqlParameter("@UserID", SqlDbType.Int, 4), 
                       new SqlParameter("@ScreenID", SqlDbType.Int, 4)};
            oParam[0].Value = iUserID;
            oParam[1].Value = iScreenID;

            SqlHelper.ExecuteNonQuery(sConString, "AuditTrailInsert", oParam);
        }
        catch (Exception ex)
        {
            throw (ex);
        }
    }
}
