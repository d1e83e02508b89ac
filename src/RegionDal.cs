/*
 * Reads and maintains a zone, division, region and area hierarchy, each operation being one stored
 * procedure through SqlHelper.ExecuteDataset. Add_Region serves both insert and update, chosen by
 * ADD_UP. It also carries the old zone and region ids alongside the new ones. Zero ids passed to
 * Add_Region mean "no value" and are sent without a value.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

/// <summary>
/// Summary description for RegionDal
/// </summary>
public  class RegionDal
{
    private static readonly string ConString = System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString();

	
    /// <summary>
    /// Zones for one company id, through sp_LoadZone.
    /// </summary>
    public static DataSet Zone_list(int Cid)
    {
        string strProc = "sp_LoadZone";
        SqlParameter[] paraArray = new SqlParameter[2];
        paraArray[0] = new SqlParameter("@CID", SqlDbType.VarChar, 50);
        paraArray[0].Value = Cid;

        return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, strProc, paraArray);

    }

    /// <summary>
    /// Divisions are selected by a category string of up to 50 characters, through
    /// GetRegionByZOneID_SP.
    /// </summary>
    public static DataSet DivisionList(string category)
    {
        string strProc = "GetRegionByZOneID_SP";

        SqlParameter[] paraArray = new SqlParameter[1];
        
        paraArray[0] = new SqlParameter("@category", SqlDbType.VarChar, 50);
        paraArray[0].Value = category;

        return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, strProc, paraArray);


    }
    /// <summary>
    /// Passes a single SqlParameter instead of an array, relying on SqlHelper's params overload.
    /// </summary>
    public static DataSet AreaList(int DIVISION_ID)
    {
        SqlParameter para = new SqlParameter("@DIVISION_ID", SqlDbType.Int, 2);
        para.Value = DIVISION_ID;
        return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "GETAREA", para);
    }
    
    /// <summary>
    /// ADD_UP picks insert or update inside INSERTREGION. Region, division, user and zone ids are
    /// typed SmallInt, so they must fit between -32768 and 32767.
    /// </summary>
    public static DataSet Add_Region(int ADD_UP, int REG_ID, string REGION, int DIVID, int UID, int ZID, int OLDZID, int OLDRID)
    {
        string strProc = "INSERTREGION";
        SqlParameter[] paraArray = new SqlParameter[8];

        paraArray[0] = new SqlParameter("@ADD_UP", SqlDbType.Int, 2);
        paraArray[0].Value = ADD_UP;
        paraArray[1] = new SqlParameter("@REG_ID", SqlDbType.SmallInt, 2);
        paraArray[1].Value = REG_ID;
        paraArray[2] = new SqlParameter("@REGION", SqlDbType.VarChar, 50);
        paraArray[2].Value = REGION;
        paraArray[3] = new SqlParameter("@DIVID", SqlDbType.SmallInt, 2);
        paraArray[3].Value = DIVID;
        paraArray[4] = new SqlParameter("@UID", SqlDbType.SmallInt, 2);
        paraArray[4].Value = UID;
        paraArray[5] = new SqlParameter("@ZID", SqlDbType.SmallInt, 2);
        // A zero zone id means no new zone. The whole @ZID slot is then replaced by null rather
        // than given a null Value.
        if (ZID != 0)
        {
            paraArray[5].Value = ZID;
        }
        else
        {
            paraArray[5] = null;
        }
        paraArray[6] = new SqlParameter("@zidold", SqlDbType.SmallInt, 2);
        // For the old zone and region ids, zero keeps the parameter in the array but leaves its
        // Value null.
        if (OLDZID != 0)
        {
            paraArray[6].Value = OLDZID;
        }
        else
        {
            paraArray[6].Value = null;
        }
        paraArray[7] = new SqlParameter("@ridold", SqlDbType.SmallInt, 2);
        if (OLDRID != 0)
        {
            paraArray[7].Value = OLDRID;
        }
        else
        {
            paraArray[7].Value = null;
        }

       return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, strProc, paraArray);
    }
    public static DataSet Delete_Region(int RID)
    {
        string strProc = "DELETEREGION";
        SqlParameter para = new SqlParameter("@RID", SqlDbType.SmallInt, 2);
        para.Value = RID;

        return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, strProc, para);

    }
    
    }
