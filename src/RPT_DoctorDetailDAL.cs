/*
 * Data access for the doctor listing and deletion screens. Each public method gets a connection
 * built from the NH_CRMConnStr connection string through GetConnection. It fills an array of named
 * SqlParameters and hands both to SqlHelper to run one stored procedure. The read methods return
 * SqlHelper's DataSet as is, and updateDoctorinfo returns nothing. The class keeps no state
 * between calls, so the methods can be called in any order.
 */
using System;
using System.Web;
using System.Data.SqlClient;
using System.Data;

using System.Configuration;

public class RPT_DoctorDetailDAL
{
	public RPT_DoctorDetailDAL()
	{
	}
    #region check_Display_permission_and_deletion
    /// <summary>
    /// Looks up delete permission for one user on one screen through spselectdeletedata. Both ids
    /// are sent as Int parameters, and the result is returned unchanged as a DataSet.
    /// </summary>
    public DataSet checkDeletePermission(int userid, int screenId)
    {

        SqlConnection con = GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());

        SqlParameter[] param = new SqlParameter[2];

        param[0] = new SqlParameter("@user_id", SqlDbType.Int);
        param[0].Value = userid;
        param[1] = new SqlParameter("@screen_id", SqlDbType.Int);
        param[1].Value = screenId;


        return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "spselectdeletedata", param);

    }
    #endregion

    #region Check_Enable_Doctor_Deletion
    /// <summary>
    /// Has no parameters, so spselectenabledoctordeletion gets only the connection. The catch
    /// rethrows with a bare throw, so the original exception and its stack trace reach the caller
    /// untouched.
    /// </summary>
    public DataSet checkEnableDoctorDeletion()
    {

        try
        {
            return SqlHelper.ExecuteDataset(GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString()), CommandType.StoredProcedure, "spselectenabledoctordeletion");


        }
        catch
        {
            throw;
        }
    }
    #endregion

    #region update_Doctor_info
    
    public void updateDoctorinfo(char stats, int userid, string doctr_sl_noarray)
    {

        SqlConnection con = GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());

        SqlParameter[] param = new SqlParameter[5];

        param[0] = new SqlParameter("@Deleted", SqlDbType.Int);
        param[0].Value = 1;
        param[1] = new SqlParameter("@Status", SqlDbType.Char);
        param[1].Value = stats;
        param[2] = new SqlParameter("@UPDATED_BY", SqlDbType.Int);
        param[2].Value = userid;
        param[3] = new SqlParameter("@DATE_UPDATED", SqlDbType.DateTime);
        // The formatted string carries only day, month name and year, so the time of day is never
        // sent. Two calls on the same day at different hours send the same value.
        param[3].Value = DateTime.Now.ToString("dd/MMM/yyyy");
        param[4] = new SqlParameter("@doctor_sl_no", SqlDbType.VarChar);
        param[4].Value = doctr_sl_noarray;


        SqlHelper.ExecuteNonQuery(con, CommandType.StoredProcedure, "spupdate_DoctorInfo_statusbulk1", param);


    }
    #endregion

    #region Doctors_List

    /// <summary>
    /// Each of the ten filter arguments maps onto one named parameter of DOCTORSDETAILS, and the
    /// procedure's DataSet is returned as is.
    /// </summary>
    public DataSet fillDoactorDetails(int zoneid, int regionid, int areaid, int hqid, int employeeid, int specialityid, string classification, Boolean awaiting, Boolean listed, Boolean deletion)
    {
            try
        {
            SqlConnection con = GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());

            SqlParameter[] param = new SqlParameter[10];

            param[0] = new SqlParameter("@ZoneID", SqlDbType.Int);
            param[0].Value = zoneid;
            param[1] = new SqlParameter("@RegionID", SqlDbType.Int);
            param[1].Value = regionid;
            param[2] = new SqlParameter("@AreaID", SqlDbType.Int);
            param[2].Value = areaid;
            param[3] = new SqlParameter("@HQID", SqlDbType.Int);
            param[3].Value = hqid;
            param[4] = new SqlParameter("@EmployeeID", SqlDbType.Int);
            param[4].Value = employeeid;
            param[5] = new SqlParameter("@SpecialityID", SqlDbType.Int);
            param[5].Value = specialityid;
            param[6] = new SqlParameter("@Classification", SqlDbType.VarChar);
            param[6].Value = classification;
            // Each Boolean flag becomes 1 or 0 for its Bit parameter: true gives 1 and false gives
            // 0. The same pattern is used for @Listed and @AwaitingDeletionApproval below.
            param[7] = new SqlParameter("@AwaitingAdditionApproval", SqlDbType.Bit);
            if (awaiting == true)
            {
                param[7].Value = 1;
            }
            else
            {
                param[7].Value = 0;
            }
            param[8] = new SqlParameter("@Listed", SqlDbType.Bit);
            if (listed == true)
            {
                param[8].Value = 1;
            }
            else
            {
                param[8].Value = 0;
            }
            param[9] = new SqlParameter("@AwaitingDeletionApproval", SqlDbType.Bit);
            if (deletion == true)
            {
                param[9].Value = 1;
            }
            else
            {
                param[9].Value = 0;
            }
            return SqlHelper.ExecuteDataset(con, CommandType.StoredProcedure, "DOCTORSDETAILS", param);
        }


        catch
        {
            throw;
        }
    }

    #endregion
    /// <summary>
    /// Whatever string is passed in, the next line overwrites ConnectionString with the
    /// NH_CRMConnStr entry, so the returned connection always targets that entry. The connection is
    /// only constructed here, not opened.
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
