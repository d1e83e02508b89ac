/*
 * Passes a user's ID to stored procedures to answer questions about that user: one scalar check
 * returns an integer, and the others return each procedure's rows as a DataSet. Every call builds
 * its own SqlConnection through GetConnection and hands it to SqlHelper unopened.
 */
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

public class CheckUserLoginDAL
{
	public CheckUserLoginDAL()
	{
		
	}
    public int CheckGlobaluser(int empid)
    {
        SqlConnection conn = GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());

        SqlParameter[] par = new SqlParameter[1];

        par[0] = new SqlParameter("@UserId", SqlDbType.Int);
        par[0].Value = empid;



        // The scalar is turned into text and parsed, so a result of 1 returns 1; a null scalar
        // makes ToString throw NullReferenceException, and DBNull or non-numeric text makes
        // int.Parse throw FormatException.
        return int.Parse(SqlHelper.ExecuteScalar(conn, CommandType.StoredProcedure, "Chk_GlobalUser_SP", par ).ToString());
       
    }
    public DataSet checkAdministrator(int userid)
    {
        SqlConnection conn = GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());

        SqlParameter[] parms = new SqlParameter[1];
        parms[0] = new SqlParameter("@user_id", SqlDbType.Int);
        parms[0].Value = userid;

        return SqlHelper.ExecuteDataset(conn, CommandType.StoredProcedure, "spselectAdministrators", parms);
    }
    
    public DataSet checkDataEntryoperator(int userid)
    {
        SqlConnection conn = GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());
        
        SqlParameter[] parms = new SqlParameter[1];
        parms[0] = new SqlParameter("@user_id", SqlDbType.Int);
        parms[0].Value = userid;

        return SqlHelper.ExecuteDataset(conn, CommandType.StoredProcedure, "spselectDataEntryScope", parms);
    }
      public DataSet getEmployeedetails(int userid)
    {
        SqlConnection conn = GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());
        
        SqlParameter[] parms = new SqlParameter[1];
        parms[0] = new SqlParameter("@user_id", SqlDbType.Int);
        parms[0].Value = userid;

        return SqlHelper.ExecuteDataset(conn, CommandType.StoredProcedure, "spselectEmployeeMaster", parms);
    }

    /// <summary>
    /// The connectionstring argument is replaced by the NH_CRMConnStr entry, and the connection is
    /// returned unopened, as in the doctor data class.
    /// </summary>
    SqlConnection GetConnection(string connectionstring)
    {

        try
        {
            //Creating Connection To Database
            SqlConnection con = new SqlConnection(connectionstring);
            con.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString();

            return con;
        }
        catch
        {
            throw;
        }
    }



}
