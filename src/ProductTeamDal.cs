/*
 * Maintains which products belong to a team. It reads a company's teams, the active products and a
 * team's current products as DataSets. It writes the mapping with SqlHelper.ExecuteNonQuery,
 * returning the count that call reports instead of a DataSet. DeleteTeamProduct takes only a team
 * id, while UpdateProductTeam writes one team–product pair per call with the acting user and
 * company id.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

/// <summary>
/// Summary description for ProductTeamDal
/// </summary>

    public static class ProductTeamDal
    {
        private static readonly string ConString = System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString();

        public static DataSet PopulateTeam(int Cid)
        {
            SqlParameter[] paraArray = new SqlParameter[1];
            string strProc = "PopulateTeam";
            paraArray[0] = new SqlParameter("@compId", SqlDbType.Int, 4);
            paraArray[0].Value = Cid;
            try
            {
                return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, strProc, paraArray);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Active products, read without parameters.
        /// </summary>
        public static DataSet PopulateActiveProduct()
        {
            try
            {
                return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "PopulateActiveProduct");
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// No try block here: database errors propagate directly, as in the two write methods
        /// below.
        /// </summary>
        public static DataSet checkProduct(int TeamId)
        {
            SqlParameter[] paraArray = new SqlParameter[1];
            string strProc = "ChkProduct";
            paraArray[0] = new SqlParameter("@TeamId", SqlDbType.Int, 4);
            paraArray[0].Value = TeamId;
            return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, strProc, paraArray);
        }

        /// <summary>
        /// Removes product links for one team and returns the row count ExecuteNonQuery reports.
        /// </summary>
        public static int DeleteTeamProduct(int Team_Id)
        {
            SqlParameter[] paraArray = new SqlParameter[2];
            paraArray[0] = new SqlParameter("@Team_Id", SqlDbType.Int, 4);
            paraArray[0].Value = Team_Id;

            return SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "DeleteTeamProduct", paraArray);
        }

        /// <summary>
        /// Stores one product against one team, stamped with the acting user and the company id.
        /// </summary>
        public static int UpdateProductTeam(int Team_Id, int Product_Id, int User_Id, int Cid)
        {
            string strProc = "UpdateProductTeam";
            SqlParameter[] paraArray = new SqlParameter[4];
            paraArray[0] = new SqlParameter("@Team_Id", SqlDbType.Int, 4);
            paraArray[0].Value = Team_Id;
            paraArray[1] = new SqlParameter("@Product_Id", SqlDbType.Int, 4);
            paraArray[1].Value = Product_Id;
            paraArray[2] = new SqlParameter("@User_Id", SqlDbType.Int, 4);
            paraArray[2].Value = User_Id;
            paraArray[3] = new SqlParameter("@cid", SqlDbType.Int, 4);
            paraArray[3].Value = Cid;
            return SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, strProc, paraArray);
        }
    }
