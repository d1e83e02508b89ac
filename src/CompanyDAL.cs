/*
 * Provides static access to company records and to the state and city lists through stored
 * procedures, passing the connection string held in ConString to SqlHelper instead of building a
 * connection. Every method returns the procedure's result as a DataSet, including the insert and
 * delete calls. Caught exceptions are rethrown, so callers receive the original exception object.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

public static class CompanyDAL
    {
    /// <summary>
    /// Evaluated when the class is first used; a missing NH_CRMConnStr entry fails the type
    /// initializer, and every later call throws TypeInitializationException.
    /// </summary>
    static readonly string ConString = System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString();

    public static DataSet GetCompanies()
    {
        try
        {
            return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "sp_CompanyList");
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    public static DataSet DataInitialize(string SPName, string Flag, int hir_ID)
    {
        try
        {
            SqlParameter[] sqlparams = { new SqlParameter("@category", SqlDbType.Char),
                                new SqlParameter("@id", SqlDbType.Int)};
            sqlparams[0].Value = Flag;
            sqlparams[1].Value = hir_ID;
            return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, SPName, sqlparams);
        }
        catch (Exception ex)
        {
            throw ex;
        }
     }
    public static DataSet PopulateStates()
    {
        DataSet dsstates;
        string strSQL = "sp_PopulateState";
        try
        {

            dsstates = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, strSQL);
        }
        catch (Exception)
        {
            throw;
        }
        return dsstates;
    }
    public static DataSet PopulateCity(int State_id)
    {
        DataSet dscity;
        string strSQL = "sp_Populatecity";
        SqlParameter[] sqlparam ={ new SqlParameter("@State_Id", SqlDbType.Int, 4)  

                            };
        sqlparam[0].Value = State_id;
        try
        {

            dscity = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, strSQL, sqlparam);
        }
        catch (Exception)
        {
            throw;
        }
        return dscity;
    }
    public static DataSet InsertUpdateCompany(string Name,string ContactPerson,string Address1,string Address2,string State_Id,string City_Id,DateTime DOJ,int CID,int userId)
    {
        string strSQL = "sp_insertCompany";
        SqlParameter[] sqlparams ={ new SqlParameter("@Name", SqlDbType.VarChar, 50),                                    
                                    new SqlParameter("@Contact_Person", SqlDbType.VarChar, 50),
                                    new SqlParameter("@Address1", SqlDbType.VarChar, 50),
                                    new SqlParameter("@Address2", SqlDbType.VarChar, 50),
                                    new SqlParameter("@State", SqlDbType.VarChar, 50),
                                    new SqlParameter("@City", SqlDbType.VarChar, 50),
                                    new SqlParameter("@DOJ", SqlDbType.DateTime),
                                    new SqlParameter("@CID", SqlDbType.Int, 4),
                                    new SqlParameter("@userId", SqlDbType.Int, 4)
                            };
        

        sqlparams[0].Value = Name;
        sqlparams[1].Value = ContactPerson;
        sqlparams[2].Value = Address1;
        sqlparams[3].Value = Address2;
        sqlparams[4].Value = State_Id;
        // An empty City_Id is sent as 0 and anything else as the text given, so "" becomes 0 and
        // "14" stays "14"; a null City_Id throws NullReferenceException at ToString before any
        // database call.
        if (City_Id.ToString()=="")
        {
            sqlparams[5].Value = 0;
        }
        else
        {
            sqlparams[5].Value = City_Id;
        }
        
        sqlparams[6].Value = DOJ;
        sqlparams[7].Value = CID;
        sqlparams[8].Value = userId;
        try
        {
            return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, strSQL, sqlparams);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Exceptions are rethrown, so the caller sees a failed delete.
    /// </summary>
    public static DataSet DeleteCompany(int CID)
    {
        string strSQL = "sp_DeleteCompany";
        SqlParameter[] sqlparams ={ new SqlParameter("@CID", SqlDbType.Int, 4)
                            };
        sqlparams[0].Value = CID;
        try
        {
            return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, strSQL, sqlparams);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    public static DataSet PopulateCompanies()
    {
        string strSQL = "Sp_ViewCompany";
        DataSet ds;
        try
        {
            ds = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, strSQL);
        }
        catch (Exception)
        {
            throw;
        }
        return ds;
    }
    /// <summary>
    /// Fetches one company's details by CID through sp_CollectCompanyDetails and returns the
    /// DataSet exactly as SqlHelper produced it.
    /// </summary>
    public static DataSet CollectCompanyDetails(int CID)
    {
        DataSet ds;
        string strSQL = "sp_CollectCompanyDetails";
        SqlParameter[] sqlparams ={ new SqlParameter("@CID", SqlDbType.Int, 4)

                            };
        sqlparams[0].Value = CID;
        try
        {
            ds = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, strSQL, sqlparams);
        }
        catch (Exception)
        {
            throw;
        }
        return ds;
    }
}
