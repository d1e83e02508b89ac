/*
 * Runs the lookup queries behind the location and staff filters: zones by company, regions by
 * zone, areas by region, territories by area, then employees, team members and specialities. Each
 * method gets a connection from GetConnection and builds its named SqlParameters. It then runs one
 * stored procedure through SqlHelper and returns the resulting DataSet. Every catch block rethrows
 * unchanged. The methods share no state, so no call depends on an earlier one.
 */
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public class searchZoneDAL
{
    public searchZoneDAL()
	{
		
	}

    #region zone_fetch

    public DataSet SearchZone(int CompID)
    {
        try
        {
            SqlParameter[] param = new SqlParameter[1];

            param[0] = new SqlParameter("@compid", SqlDbType.Int);
            param[0].Value = CompID;

            return SqlHelper.ExecuteDataset(GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString()), CommandType.StoredProcedure, "spselectZone", param);

        }
        catch
        {
            throw;
        }
    }
    

    #endregion

    #region region_fetch

    /// <summary>
    /// zoneid is declared decimal but goes into a parameter typed Int for spselectregion.
    /// </summary>
    public DataSet Searchregion(decimal zoneid)
    {
        try
        {
            SqlConnection cnn = GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());

           
            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter("@Zone_ID", SqlDbType.Int);
            param[0].Value = zoneid;
            return SqlHelper.ExecuteDataset(cnn, CommandType.StoredProcedure, "spselectregion", param);

        }
        catch
        {
            throw;
        }
    }

    #endregion

    #region area_fetch

    public DataSet SearchArea(decimal regionid)
    {
        try
        {
            SqlConnection cnn = GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());

            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter("@Region_ID", SqlDbType.Int);
            param[0].Value = regionid;
            return SqlHelper.ExecuteDataset(cnn, CommandType.StoredProcedure, "spselectarea", param);

        }
        catch
        {
            throw;
        }
    }

    #endregion

    #region HQ_Fetch

    public DataSet SearchHQ(int areaid)
    {
        try
        {
            SqlConnection cnn = GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());
           
            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter("@Territory", SqlDbType.Int);
            param[0].Value = areaid;
            return SqlHelper.ExecuteDataset(cnn, CommandType.StoredProcedure, "spselectTerritory", param);

        }
        catch
        {
            throw;
        }
    }

    #endregion

    #region EmployeeTeam

    public DataSet SearchEmployeeTeam(int territory, int teamid, int empid)
    {
        try
        {
            SqlConnection cnn = GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());
           
            SqlParameter[] param = new SqlParameter[3];
            param[0] = new SqlParameter("@Territory", SqlDbType.Int);
            param[0].Value = territory;
            param[1] = new SqlParameter("@Employee_id", SqlDbType.Int);
            param[1].Value = empid;
            param[2] = new SqlParameter("@teamid", SqlDbType.Int);
            param[2].Value = teamid;
            return SqlHelper.ExecuteDataset(cnn, CommandType.StoredProcedure, "spselectEmployeeTeam", param);

        }
        catch
        {
            throw;
        }
    }

    #endregion

    #region Employee

    /// <summary>
    /// Same as SearchEmployeeTeam without the team filter: territory and employee id go to
    /// spselectEmployee.
    /// </summary>
    public DataSet SearchEmployee(int territory, int empid)
    {
        try
        {
            SqlConnection cnn = GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());
            
           
            SqlParameter[] param = new SqlParameter[2];
            param[0] = new SqlParameter("@Territory", SqlDbType.Int);
            param[0].Value = territory;
            param[1] = new SqlParameter("@Employee_id", SqlDbType.Int);
            param[1].Value = empid;
          
            return SqlHelper.ExecuteDataset(cnn, CommandType.StoredProcedure, "spselectEmployee", param);

        }
        catch
        {
            throw;
        }
    }

    #endregion

    #region Speciality

    public DataSet SearchSpeciality(int empid)
    {
        try
        {
            SqlConnection cnn = GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());
           
            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter("@Employee_id", SqlDbType.Int);
            param[0].Value = empid;
            return SqlHelper.ExecuteDataset(cnn, CommandType.StoredProcedure, "spselectSpeciality", param);

        }
        catch
        {
            throw;
        }
    }

    #endregion

    /// <summary>
    /// The argument goes to the constructor, but the next line replaces ConnectionString with the
    /// NH_CRMConnStr entry, so every method here uses that entry regardless of what it passes. The
    /// connection is returned unopened.
    /// </summary>
    private SqlConnection GetConnection(string connectionstring)
    {
        try
        {
            SqlConnection cnn = new SqlConnection(connectionstring);
            cnn.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString();
            return cnn;
        }
        catch
        {
            throw;
        }

    }
}
