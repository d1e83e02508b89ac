/*
 * Static wrappers for zone data that load the area hierarchy and zones, and add or delete a zone.
 * Each runs one stored procedure through SqlHelper with the shared connection string. Reads return
 * a DataSet and writes return the ExecuteNonQuery count. Every method lets database errors
 * propagate to the caller.
 */
using System;

using System.Data;
using System.Configuration;
using System.Data.SqlClient;



public static class ZoneDataDal
{
    private static readonly string ConString = ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString();
    /// <summary>
    /// Runs CollectAreaHierarchy with no parameters and returns its results in a DataSet.
    /// </summary>
    public static DataSet CollectAreaHierarchy()
    {

        try
        {
            return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "CollectAreaHierarchy");
        }
        catch (Exception exc)
        {
            // The caught exception object is thrown again to the caller.
            throw exc;
        }
    }


    /// <summary>
    /// int.Parse runs before the try, so a null or non-numeric Zoneid throws to the caller, as does
    /// a database failure.
    /// </summary>
    public static DataSet GetZoneName(string Zoneid)
    {
        DataSet Dt;
        SqlParameter[] param = new SqlParameter[2];
        // The zone id arrives as a string and is converted below, so "7" becomes 7 for the Int
        // parameter @ZID.
        param[0] = new SqlParameter("@ZID", SqlDbType.Int, 4);
        param[0].Value = int.Parse(Zoneid);


        try
        {
            Dt = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "GetZone", param);
        }
        catch (Exception)
        {
            throw;
        }
        return Dt;
    }


    public static DataSet LoadData(int Cid)
    {
        SqlParameter[] param = new SqlParameter[2];
        param[0] = new SqlParameter("@CID", SqlDbType.VarChar, 50);
        param[0].Value = Cid;
        return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "sp_LoadZone", param);
    }
    /// <summary>
    /// Returns the affected row count. Any exception is passed to the caller.
    /// </summary>
    public static int Insertzone(int ZID, int CID, string ZONENAME, int USER_ID, int flag)
    {
        int iReturn;
        SqlParameter[] param = new SqlParameter[5];
        // ZID, CID, USER_ID and flag are four-byte Int and ZONENAME is VarChar(100). flag is
        // passed through untouched and interpreted only by AddZone.
        param[0] = new SqlParameter("@ZID", SqlDbType.Int, 4);
        param[1] = new SqlParameter("@CID", SqlDbType.Int, 4);
        param[2] = new SqlParameter("@ZONENAME", SqlDbType.VarChar, 100);
        param[3] = new SqlParameter("@USER_ID", SqlDbType.Int, 4);
        param[4] = new SqlParameter("@flag", SqlDbType.Int, 4);

        param[0].Value = ZID;
        param[1].Value = CID;
        param[2].Value = ZONENAME;
        param[3].Value = USER_ID;
        param[4].Value = flag;

        try
        {
            iReturn = SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "AddZone", param);
        }
        catch (Exception)
        {
            throw;
        }
        return iReturn;

    }
    /// <summary>
    /// Same contract as Insertzone: a delete that matched nothing returns 0, and a failure throws.
    /// </summary>
    public static int Deletezone(int ZID, int CID)
    {

        int iReturn;
        SqlParameter[] param = new SqlParameter[2];
        // Both the zone id and CID are sent to spDeleteZone as four-byte Int.
        param[0] = new SqlParameter("@ZID", SqlDbType.Int, 4);
        param[0].Value = ZID;
        param[1] = new SqlParameter("@CID", SqlDbType.Int, 4);
        param[1].Value = CID;
        try
        {
            iReturn = SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "spDeleteZone", param);
        }
        catch (Exception)
        {
            throw;
        }
        return iReturn;

    }
}
