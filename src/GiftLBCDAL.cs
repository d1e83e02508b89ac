/*
 * Backs a promotional dispatch entry flow. It reads a user's details, lists existing entries, and
 * lists the LBC and gift products for a user on a date. It then saves a dispatch header with a
 * remark and saves product lines. Each method maps its arguments to typed stored-procedure
 * parameters and returns SqlHelper.ExecuteDataset's DataSet. The two line-save methods differ only
 * in sending @lbcId or @giftId and in the procedure they run.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public  sealed class GiftLBCDAL
{

    /// <summary>
    /// Connection string for every call in the class, read once from NH_CRMConnStr.
    /// </summary>
    protected static string con = System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString();

    /// <summary>
    /// Looks up one user by employee id through GetUserDetailsSP.
    /// </summary>
    public static DataSet GetUserDetailsDAL(int eId)
    {
        try
        {

            SqlParameter[] paraArray = new SqlParameter[2];


            paraArray[0] = new SqlParameter("@eId", SqlDbType.Int, 4);
            paraArray[0].Value = eId;
           
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "GetUserDetailsSP", paraArray);

        }
        catch
        {
            throw;
        }
    }


    /// <summary>
    /// gl is sent as VarChar(1), so only one character reaches PopulateExistingSP: passing "Gift"
    /// would send "G". Together with the employee id, it determines which existing entries come
    /// back.
    /// </summary>
    public static DataSet PopulateExistingDAL(int eId, string gl)
    {
        try
        {

            SqlParameter[] paraArray = new SqlParameter[2];


            paraArray[0] = new SqlParameter("@eId", SqlDbType.Int, 4);
            paraArray[0].Value = eId;

            paraArray[1] = new SqlParameter("@gl", SqlDbType.VarChar, 1);
            paraArray[1].Value = gl;

            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "PopulateExistingSP", paraArray);

        }
        catch
        {
            throw;
        }
    }


    /// <summary>
    /// Lists LBC product rows for a user on a record date. existing is a one-character value passed
    /// through to PopulateProductLBLTSP.
    /// </summary>
    public static DataSet PopulateLBCDAL(int userId, DateTime recordDate, string existing)
    {
        try
        {

            SqlParameter[] paraArray = new SqlParameter[3];


            paraArray[0] = new SqlParameter("@eId", SqlDbType.Int, 4);
            paraArray[0].Value = userId;

            paraArray[1] = new SqlParameter("@recordDate", SqlDbType.DateTime, 20);
            paraArray[1].Value = recordDate;

            paraArray[2] = new SqlParameter("@existing", SqlDbType.VarChar, 1);
            paraArray[2].Value = existing;


            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "PopulateProductLBLTSP", paraArray);

        }
        catch
        {
            throw;
        }
    }


    /// <summary>
    /// Takes the same inputs as PopulateLBCDAL but runs PopulateProductGiftSP, with the date
    /// parameter declared without a size.
    /// </summary>
    public static DataSet PopulateGiftDAL(int userId, DateTime recordDate, string existing)
    {
        try
        {

            SqlParameter[] paraArray = new SqlParameter[3];


            paraArray[0] = new SqlParameter("@eId", SqlDbType.Int, 4);
            paraArray[0].Value = userId;

            paraArray[1] = new SqlParameter("@recordDate", SqlDbType.DateTime);
            paraArray[1].Value = recordDate;

            paraArray[2] = new SqlParameter("@existing", SqlDbType.VarChar, 1);
            paraArray[2].Value = existing;


            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "PopulateProductGiftSP", paraArray);

        }
        catch
        {
            throw;
        }
    }


    /// <summary>
    /// Saves the dispatch header from the user, the date, the one-character gl code and a remark.
    /// The remark is sent as VarChar(250), so longer remarks are cut to 250 characters before
    /// reaching the procedure.
    /// </summary>
    public static DataSet SavePromotionalDispatchedDAL(int userId, DateTime recordDate, string gl, string remark)
    {
        try
        {

            SqlParameter[] paraArray = new SqlParameter[4];


            paraArray[0] = new SqlParameter("@eId", SqlDbType.Int, 4);
            paraArray[0].Value = userId;

            paraArray[1] = new SqlParameter("@recordDate", SqlDbType.DateTime);
            paraArray[1].Value = recordDate;

            paraArray[2] = new SqlParameter("@gl", SqlDbType.VarChar, 1);
            paraArray[2].Value = gl;

            paraArray[3] = new SqlParameter("@remark", SqlDbType.VarChar, 250);
            paraArray[3].Value = remark;


            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "SavePromotionalDispatchedSP", paraArray);

        }
        catch
        {
            throw;
        }
    }



    /// <summary>
    /// Writes one product line under promotionalId and slno, carrying its LBC item id and two
    /// quantities, fresh and on hand. The returned DataSet is whatever SaveProductLBCSP selects.
    /// </summary>
    public static DataSet SaveProductLBCDAL(int promotionalId, int slno ,int userId, int productId, int lbcId, int freshQty, int handQty)
    {
        try
        {
            SqlParameter[] paraArray = new SqlParameter[7];

            paraArray[0] = new SqlParameter("@promotionalId", SqlDbType.Int, 4);
            paraArray[0].Value = promotionalId;

            paraArray[1] = new SqlParameter("@slno", SqlDbType.Int, 4);
            paraArray[1].Value = slno;

            paraArray[2] = new SqlParameter("@eId", SqlDbType.Int, 4);
            paraArray[2].Value = userId;

            paraArray[3] = new SqlParameter("@productId", SqlDbType.Int, 4);
            paraArray[3].Value = productId;

            paraArray[4] = new SqlParameter("@lbcId", SqlDbType.Int, 4);
            paraArray[4].Value = lbcId;

            paraArray[5] = new SqlParameter("@freshQty", SqlDbType.Int, 4);
            paraArray[5].Value = freshQty;

            paraArray[6] = new SqlParameter("@handQty", SqlDbType.Int, 4);
            paraArray[6].Value = handQty;


            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "SaveProductLBCSP", paraArray);

        }
        catch
        {
            throw;
        }
    }




    public static DataSet SaveProductGiftDAL(int promotionalId, int slno, int userId, int productId, int giftId, int freshQty, int handQty)
    {
        try
        {
            SqlParameter[] paraArray = new SqlParameter[7];

            paraArray[0] = new SqlParameter("@promotionalId", SqlDbType.Int, 4);
            paraArray[0].Value = promotionalId;

            paraArray[1] = new SqlParameter("@slno", SqlDbType.Int, 4);
            paraArray[1].Value = slno;

            paraArray[2] = new SqlParameter("@eId", SqlDbType.Int, 4);
            paraArray[2].Value = userId;

            paraArray[3] = new SqlParameter("@productId", SqlDbType.Int, 4);
            paraArray[3].Value = productId;

            paraArray[4] = new SqlParameter("@giftId", SqlDbType.Int, 4);
            paraArray[4].Value = giftId;

            paraArray[5] = new SqlParameter("@freshQty", SqlDbType.Int, 4);
            paraArray[5].Value = freshQty;

            paraArray[6] = new SqlParameter("@handQty", SqlDbType.Int, 4);
            paraArray[6].Value = handQty;


            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "SaveProductGiftSP", paraArray);

        }
        catch
        {
            throw;
        }
    }
}
