/*
 * Provides the lookup lists nursing-home screens bind to, such as geography, doctors, surgery
 * types and market areas. Each method runs one stored procedure through SqlHelper.ExecuteDataset
 * and returns its DataSet as is. The only shared state is the connection string, so calls may come
 * in any order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

 public static class NursingHomeDAL
    {

        private static readonly string ConString = System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString(); 

        #region  Methods for NursingHome

        public static DataSet GetCities(int ist_id)
        {
            try
            {
                SqlParameter[] para = new SqlParameter[1];
                para[0] = new SqlParameter("@st_ID", SqlDbType.Int, 4);
                para[0].Value = ist_id;
                return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "NH_City", para);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Takes no parameters; errors thrown by the query propagate to the caller.
        /// </summary>
        public static DataSet GetStates()
        {

            try
            {
                return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "NH_State");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public static DataSet GetDoctors(int empid)
        {

            try
            {
                SqlParameter[] parameter = new SqlParameter[1];
                parameter[0] = new SqlParameter("@empid", SqlDbType.Int, 4);
                parameter[0].Value = empid;
                return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "NH_DoctorsList", parameter);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs Nh_Surgery_type without parameters.
        /// </summary>
        public static DataSet GetSurgeryType()
        {

            try
            {
                return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "Nh_Surgery_type");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Market areas for a territory id, from GetMarketAreaByTerritory.
        /// </summary>
        public static DataSet GetMarketarea(int Tid)
        {
            try
            {
                SqlParameter[] parameter = new SqlParameter[1];
                parameter[0] = new SqlParameter("@Tid", SqlDbType.Int, 4);
                parameter[0].Value = Tid;
                return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "GetMarketAreaByTerritory", parameter);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static DataSet GetMarketareaOfNH(int NHId,int Emplid)
        {
            try
            {
                SqlParameter[] parameter = new SqlParameter[2];
                parameter[0] = new SqlParameter("@NH_SlNo", SqlDbType.Int, 4);
                parameter[0].Value = NHId;
                parameter[1] = new SqlParameter("@Emplid", SqlDbType.Int, 4);
                parameter[1].Value = Emplid;
                return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "GetMarketareaOfNH", parameter);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
