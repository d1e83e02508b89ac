/*
 * Loads a per-user horizontal menu in three levels, each from its own stored procedure, and
 * returns the DataSet for the caller to build the menu from. The top level needs only the user id;
 * the second and child levels also take a menu id.
 */
using System;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;

   
    /// <summary>
    /// Summary description for MenuClassDAL
    /// </summary>
    public static class MenuClassDAL
    {
        /// <summary>
        /// Read once from NH_CRMConnStr on first use and shared by the three menu queries.
        /// </summary>
        private static string ConString = System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString();

        public static DataSet dsMenu1(int userId)
        {
            try
            {
                SqlParameter[] paraArray = new SqlParameter[1];
                paraArray[0] = new SqlParameter("@userId", SqlDbType.Int, 4);
                paraArray[0].Value = userId;
                return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "HorizontalMenu1SP", paraArray);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// menuId is a single character sent as a Char parameter. dsMenu3, by contrast, sends a
        /// string as VarChar(10).
        /// </summary>
        public static DataSet dsMenu2(int userId, char menuId)
        {
            try
            {
                SqlParameter[] paraArray = new SqlParameter[2];
                paraArray[0] = new SqlParameter("@userId", SqlDbType.Int, 4);
                paraArray[0].Value = userId;

                paraArray[1] = new SqlParameter("@menuId", SqlDbType.Char, 10);
                paraArray[1].Value = menuId;

                return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "HorizontalMenu2SP", paraArray);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Child items are filtered by a string menu id. Ids longer than 10 characters are cut to
        /// 10 when sent.
        /// </summary>
        public static DataSet dsMenu3(int userId, string menuid)
        {
            try
            {
                SqlParameter[] paraArray = new SqlParameter[2];
                paraArray[0] = new SqlParameter("@userId", SqlDbType.Int, 4);
                paraArray[0].Value = userId;

                paraArray[1] = new SqlParameter("@menuid", SqlDbType.VarChar, 10);
                paraArray[1].Value = menuid;

                return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "HorizontalMenuChildSP", paraArray);
            }
            catch
            {
                throw;
            }
        }
    }
