/*
 * Wraps the stored procedures for doctor records: it reads lookup result sets, inserts a doctor
 * and a clinic or residential address, updates both, and changes a doctor's deleted flag and
 * status. Each public method builds a fresh SqlConnection through GetConnection, fills a
 * SqlParameter array whose names must match the target procedure, and hands both to SqlHelper.
 * Every ExecuteDataset call stores its result in the ds field, so each such call replaces the
 * result left by the previous one on the same instance. The address methods run the 'C' procedure
 * for type 'C' and the 'R' procedure for any other character.
 */
using System;
using System.Web;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;

public class ADDDELETEINSERT
{
    /// <summary>
    /// Holds the most recent DataSet from any ExecuteDataset call in this class; each such call
    /// replaces the reference, and the methods that return a DataSet hand back this same object.
    /// </summary>
    DataSet ds = new DataSet();
    public ADDDELETEINSERT()
    {

    }
 
    /// <summary>
    /// Creates a SqlConnection without opening it; every caller passes it to SqlHelper in that
    /// unopened state.
    /// </summary>
    SqlConnection GetConnection(string connectionstring)
    {

        try
        {
            //Creating Connection To Database

            SqlConnection con = new SqlConnection(connectionstring);
            // Replaces the string given to the constructor with the NH_CRMConnStr entry, so the
            // connectionstring argument has no lasting effect and every connection uses that
            // entry.
            con.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString();

            return con;
        }
        catch
        {
            // Rethrows the caught exception unchanged, so the caller sees the original error from
            // building the connection.
            throw;
        }
    }

    /// <summary>
    /// for insert
    /// </summary>
    public DataSet getMaxDRno()
    {
        // The argument reads the same NH_CRMConnStr entry that GetConnection applies again; if the
        // entry is missing, ToString on the null entry throws NullReferenceException here, before
        // GetConnection runs.
        SqlConnection conn = GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());
       
        // Runs spmaxdrno with no parameters; the result goes into the shared ds field and that
        // same object is returned.
        ds = SqlHelper.ExecuteDataset(conn, CommandType.StoredProcedure, "spmaxdrno");
        return ds;
    }

    public DataSet getMaxaddressID()
    {
        SqlConnection conn = GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());
        ds = SqlHelper.ExecuteDataset(conn, CommandType.StoredProcedure, "spselectdrmaxaddress");
        return ds;
    }

    /// <summary>
    /// Inserts one doctor through spinsert_doctor_info and returns the count that
    /// SqlHelper.ExecuteNonQuery reports. With CommandType.StoredProcedure the parameters bind by
    /// name, so their position in the array need not follow the procedure's declaration order. Nine
    /// slots are always sent as no value, and qualid2 and qualid3 are too when they are 0.
    /// </summary>
    public int Insert_DoctorInfo(int docno, int MCLno, string fname, string lname, string mname, string classification, string category, string hospital1, string hospital2, string hospital3, char sex, string mobno, string email, DateTime dob, DateTime wa, int specialityid, int qualid1, int qualid2, int qualid3, int createdbyuserid, char status, int deleted, int emp_id, int cnfvalue)
    {
        SqlConnection conn = GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());

        // Holds 34 slots, indexes 0 through 33, one per stored procedure argument, and the
        // parameter names must match those of spinsert_doctor_info.
        SqlParameter[] parms = new SqlParameter[34];

        parms[0] = new SqlParameter("@DOCTOR_SL_NO", SqlDbType.Int );
        parms[0].Value = docno;

        parms[1] = new SqlParameter("@FIRST_NAME", SqlDbType.VarChar);
        parms[1].Value = fname;

        parms[2] = new SqlParameter("@LAST_NAME", SqlDbType.VarChar);
        parms[2].Value = lname;


        parms[3] = new SqlParameter("@MIDDLE_NAME", SqlDbType.VarChar);
        parms[3].Value = mname;

        parms[4] = new SqlParameter("@CLASSIFICATION", SqlDbType.VarChar);
        parms[4].Value = classification;

        parms[5] = new SqlParameter("@KEY_OPINION_LEADER ", SqlDbType.Char );
        // A C# null Value, unlike DBNull.Value, tells ADO.NET to use the procedure's own default
        // for this argument; every slot set to null below works the same way.
        parms[5].Value = null;

        parms[6] = new SqlParameter("@DOCTOR_CATEGORY", SqlDbType.VarChar);
        parms[6].Value = category;

        parms[7] = new SqlParameter("@HOSPITAL_ATTACHED1", SqlDbType.VarChar);
        parms[7].Value =hospital1 ;

        parms[8] = new SqlParameter("@HOSPITAL_ATTACHED2", SqlDbType.VarChar);
        parms[8].Value =hospital2 ;

        parms[9] = new SqlParameter("@HOSPITAL_ATTACHED3", SqlDbType.VarChar);
        parms[9].Value =hospital3 ;

        parms[10 ] = new SqlParameter("@SEX", SqlDbType.Char);
        parms[10 ].Value = sex;

        parms[11] = new SqlParameter("@MOBILE_NO", SqlDbType.VarChar);
        parms[11 ].Value = mobno;

        parms[12] = new SqlParameter("@PERSONAL_EMAIL", SqlDbType.VarChar);
        parms[12].Value = email;

        parms[13] = new SqlParameter("@DATE_OF_BIRTH", SqlDbType.DateTime );
        parms[13].Value = dob;

        parms[14] = new SqlParameter("@DATE_OF_MARRIAGE_ANNIVERSARY", SqlDbType.DateTime);
        parms[14].Value = wa;

        parms[15] = new SqlParameter("@NO_OF_CONFERENCES_ATTENDED", SqlDbType.Int);
        parms[15].Value = null;

        parms[16] = new SqlParameter("@PREF_OF_SPEAKER_IN_CME_PROGRAM", SqlDbType.VarChar);
        parms[16].Value = null;
   

        parms[17] = new SqlParameter("@SPECIALITY_ID", SqlDbType.Int );
        parms[17].Value = specialityid;

        parms[18] = new SqlParameter("@MAGAZINE_TITLE_ID", SqlDbType.Int);
        parms[18].Value = null;

        parms[19] = new SqlParameter("@QUALIFICATION_ID1", SqlDbType.Int );
        parms[19].Value = qualid1;


        parms[20] = new SqlParameter("@QUALIFICATION_ID2", SqlDbType.Int);
        // A qualid2 of 0 is sent as no value, so the procedure default applies, while qualid2 = 7
        // sends 7; qualid1 has no such check, so a 0 there is sent as 0.
        if (qualid2 == 0)
         {
             parms[20].Value =null;
        }
        else
        {
           parms[20].Value = qualid2;
         }


        parms[21] = new SqlParameter("@QUALIFICATION_ID3", SqlDbType.Int );
          // Same rule as the second qualification: 0 becomes no value, any other number is passed
          // on.
          if (qualid3 == 0)
         {
             parms[21].Value =null;
        }
        else
        {
           parms[21].Value = qualid3;
         }


        parms[22] = new SqlParameter("@VIDEO_AUDIO_CD_SYSTEM", SqlDbType.Char  );
        parms[22].Value = null;

        parms[23] = new SqlParameter("@AUDIO_CASSETTE_SYSTEM", SqlDbType.Char);
        parms[23].Value = null;

        parms[24] = new SqlParameter("@COMPUTER", SqlDbType.Int );
        parms[24].Value = null;

        parms[25] = new SqlParameter("@OTHERS_NO", SqlDbType.Int );
        parms[25].Value = null;
        
        parms[26] = new SqlParameter("@OTHERS_DESCRIPTION", SqlDbType.VarChar );
        parms[26].Value = null;


        // The int user ID goes into a Decimal parameter; ADO.NET converts it when the command
        // runs.
        parms[27] = new SqlParameter("@CREATED_BY", SqlDbType.Decimal);
        parms[27].Value = createdbyuserid;

        parms[28] = new SqlParameter("@DATE_CREATED", SqlDbType.DateTime);
        // The creation time is taken from the clock of the machine running this code at the moment
        // of the call, not from the database server.
        parms[28].Value = System.DateTime.Now.ToString();

        parms[29] = new SqlParameter("@STATUS", SqlDbType.Char);
        parms[29].Value = status;

        parms[30] = new SqlParameter("@DELETED", SqlDbType.Int);
        parms[30].Value = deleted;

        parms[31] = new SqlParameter("@EMPLOYEE_ID", SqlDbType.Int);
        parms[31].Value = emp_id;
        // MCLno, the second method argument, is sent under the name @newmclno.
        parms[32] = new SqlParameter("@newmclno", SqlDbType.Int);
        parms[32].Value = MCLno;

        parms[33] = new SqlParameter("@cnfvalue", SqlDbType.Int);
        parms[33].Value = cnfvalue;

        // No catch surrounds this call, so a SQL error reaches the caller as an exception.
        return SqlHelper.ExecuteNonQuery(conn, CommandType.StoredProcedure, "spinsert_doctor_info", parms);
    }

    /// <summary>
    /// Inserts one address row for a doctor with the same ten parameters whichever procedure runs;
    /// the result set lands only in the ds field, since the method returns nothing.
    /// </summary>
    public void InsertClinic_ResidentialAddress(int addid, int drno, char addtype, string  add1, string  add2, int marketid, int cityid, int stateid, string  pincode, string phoneno)
    {
        SqlConnection conn = GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());
        SqlParameter[] parms = new SqlParameter[10];

        parms[0] = new SqlParameter("@ADDRESS_ID", SqlDbType.Int );
        parms[0].Value = addid ;

        parms[1] = new SqlParameter("@DOCTOR_SL_NO", SqlDbType.Int );
        parms[1].Value = drno;

        if (addtype == 'C')
        {
            parms[2] = new SqlParameter("@ADDRESS_TYPE", SqlDbType.Char);
            parms[2].Value = addtype;
        }
        else
        {
            parms[2] = new SqlParameter("@ADDRESS_TYPE", SqlDbType.Char);
            parms[2].Value = addtype;
        }

        parms[3] = new SqlParameter("@ADDRESS_LINE1", SqlDbType.VarChar);
        parms[3].Value = add1;

        parms[4] = new SqlParameter("@ADDRESS_LINE2", SqlDbType.VarChar);
        parms[4].Value = add2;

        parms[5] = new SqlParameter("@MARKETAREA_ID", SqlDbType.Int);
        parms[5].Value = marketid;


        parms[6] = new SqlParameter("@CITY_ID", SqlDbType.Int);
        parms[6].Value = cityid;


        parms[7] = new SqlParameter("@STATE_ID", SqlDbType.Int);
        parms[7].Value = stateid;
        // The PIN code travels as text in a VarChar parameter, so a value such as "012345" keeps
        // its leading zero.
        parms[8] = new SqlParameter("@PIN_CODE", SqlDbType.VarChar );
        parms[8].Value = pincode;

        parms[9] = new SqlParameter("@PHONE_NO", SqlDbType.VarChar );
        parms[9].Value = phoneno;

        // The test is on the exact uppercase 'C'; a lowercase 'c' or an 'R' both go to
        // spinsertRaddress.
        if (addtype == 'C')
        {
             ds = SqlHelper.ExecuteDataset(conn, CommandType.StoredProcedure, "spinsertCaddress", parms);
        }
        else
        {
           ds = SqlHelper.ExecuteDataset(conn, CommandType.StoredProcedure, "spinsertRaddress", parms);
        }



    }
 #region
    ///////////////////////////////////////////////////////////giving to DGM for approval//////////////////////////

    public DataSet doctordeletionaprroval()
    {
        // Runs spselectenabledoctordeletion with no parameters and returns the shared ds object
        // holding its rows.
        SqlConnection conn = GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());
        ds = SqlHelper.ExecuteDataset(conn, CommandType.StoredProcedure, "spselectenabledoctordeletion");
        return ds;
    }
/// <summary>
/// Sets the deleted flag and status of the doctor identified by drno through
/// spupdate_DoctorInfo_status, recording userid and the local time of the call. The procedure runs
/// through ExecuteDataset and the result is kept only in ds, so the caller gets neither a row count
/// nor a result back.
/// </summary>
public void Deletetedoctor(int deleted,char  status,int userid,int  drno)
{
    SqlConnection conn = GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());
    SqlParameter[] parms = new SqlParameter[5];

    parms[0] = new SqlParameter("@Deleted",SqlDbType.Int ) ;
    parms[0].Value=deleted ;

    parms[1] = new SqlParameter("@Status", SqlDbType.Char);
    parms[1].Value = status; 

    parms[2] = new SqlParameter("@UPDATED_BY", SqlDbType.Int);
    parms[2].Value = userid;

    parms[3] = new SqlParameter("@DATE_UPDATED", SqlDbType.DateTime);
    parms[3].Value = System.DateTime.Now.ToString(); 

    parms[4] = new SqlParameter("@doctor_sl_no", SqlDbType.Int);
    parms[4].Value = drno;

      ds =SqlHelper.ExecuteDataset(conn, CommandType.StoredProcedure, "spupdate_DoctorInfo_status", parms);




}
public DataSet MaxActivityDate(int empid,int drno)
{
    SqlConnection conn = GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());
    SqlParameter[] parms = new SqlParameter[2];

    parms [0]=new SqlParameter("@IntEmployee_ID",SqlDbType.Int );
    parms [0].Value =empid;

    parms [1]=new SqlParameter("@IntDoctorSlNo",SqlDbType.Int ); 
    parms [1].Value =drno; 
      ds =SqlHelper.ExecuteDataset(conn, CommandType.StoredProcedure, "spselectmaxactivitydate", parms);
      return ds;

}



   #endregion
    public int UpdateDoctorInfo(int employeeid, int MCLno, string fname,string mname, string lname, string classification, char category, string h1, string h2, string h3, char sex, string mobile, string email, DateTime dob, DateTime wa, int sid, int q1, int q2, int q3, int userid,char status,int deleted,string unapproved_reason,int drno)
{

    SqlConnection conn = GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());

    SqlParameter[] parms = new SqlParameter[34];

    parms[0] = new SqlParameter("@FIRST_NAME", SqlDbType.VarChar );
    parms[0].Value = fname;

    parms[1] = new SqlParameter("@MIDDLE_NAME", SqlDbType.VarChar);
    parms[1].Value = mname;

    parms[2] = new SqlParameter("@LAST_NAME", SqlDbType.VarChar);
    parms[2].Value = lname;

    parms[3] = new SqlParameter("@CLASSIFICATION", SqlDbType.VarChar);
    parms[3].Value = classification;

    parms[4] = new SqlParameter("@KEY_OPINION_LEADER ", SqlDbType.Char);
    parms[4].Value = null;

    parms[5] = new SqlParameter("@DOCTOR_CATEGORY", SqlDbType.VarChar);
    // Here category arrives as a single char, though the parameter is VarChar; the insert method
    // passes a string under the same name.
    parms[5].Value = category;

    parms[6] = new SqlParameter("@HOSPITAL_ATTACHED1", SqlDbType.VarChar);
    parms[6].Value = h1;

    parms[7] = new SqlParameter("@HOSPITAL_ATTACHED2", SqlDbType.VarChar);
    parms[7].Value = h2;

    parms[8] = new SqlParameter("@HOSPITAL_ATTACHED3", SqlDbType.VarChar);
    parms[8].Value = h3;

    parms[9] = new SqlParameter("@SEX", SqlDbType.Char);
    parms[9].Value = sex;

    parms[10] = new SqlParameter("@MOBILE_NO", SqlDbType.VarChar);
    parms[10].Value = mobile;

    parms[11] = new SqlParameter("@PERSONAL_EMAIL", SqlDbType.VarChar);
    parms[11].Value = email;

    parms[12] = new SqlParameter("@DATE_OF_BIRTH", SqlDbType.DateTime);
    parms[12].Value = dob; 

    parms[13] = new SqlParameter("@DATE_OF_MARRIAGE_ANNIVERSARY", SqlDbType.DateTime);
    parms[13].Value = wa;

    parms[14] = new SqlParameter("@NO_OF_CONFERENCES_ATTENDED", SqlDbType.Int );
    parms[14].Value =null;

    parms[15] = new SqlParameter("@PREF_OF_SPEAKER_IN_CME_PROGRAM", SqlDbType.VarChar  );
    parms[15].Value = null;

    parms[16] = new SqlParameter("@SPECIALITY_ID", SqlDbType.Int);
    parms[16].Value = sid;

    parms[17] = new SqlParameter("@QUALIFICATION_ID1", SqlDbType.Int );
    parms[17].Value = q1;


    parms[18] = new SqlParameter("@QUALIFICATION_ID2", SqlDbType.Int);
    // As in the insert, q2 = 0 is sent as no value and any other ID as itself; q3 below follows
    // the same rule.
    if (q2 == 0)
    {
        parms[18].Value = null;
    }
    else
    {
        parms[18].Value = q2;
    }


    parms[19] = new SqlParameter("@QUALIFICATION_ID3", SqlDbType.Int);
    if (q3 == 0)
    {
        parms[19].Value = null;
    }
    else
    {
        parms[19].Value = q3;
    }


    parms[20] = new SqlParameter("@VIDEO_AUDIO_CD_SYSTEM", SqlDbType.Char   );
    parms[20].Value = null;

    parms[21] = new SqlParameter("@AUDIO_CASSETTE_SYSTEM", SqlDbType.Char);
    parms[21].Value = null;

    parms[22] = new SqlParameter("@COMPUTER", SqlDbType.Int );
    parms[22].Value = null;

    parms[23] = new SqlParameter("@OTHERS_NO", SqlDbType.Int );
    parms[23].Value = null;

    parms[24] = new SqlParameter("@OTHERS_DESCRIPTION", SqlDbType.VarChar );
    parms[24].Value = null;


    parms[25] = new SqlParameter("@UPDATED_BY", SqlDbType.Decimal );
    parms[25].Value = userid;

    parms[26 ] = new SqlParameter("@DATE_UPDATED", SqlDbType.DateTime );
    parms[26].Value = System.DateTime.Now.ToString();

    parms[27] = new SqlParameter("@STATUS", SqlDbType.Char );
    parms[27].Value = status;


    parms[28] = new SqlParameter("@DELETED", SqlDbType.Int);
    parms[28].Value =deleted ;

    parms[29] = new SqlParameter("@UNAPPROVED_REASON", SqlDbType.VarChar);
    parms[29].Value = unapproved_reason;

    parms[30]= new SqlParameter("@DOCTOR_SL_NO", SqlDbType.Int);
    parms[30].Value = drno; 

    parms[31] = new SqlParameter("@MCLNO", SqlDbType.Int); 
    parms[31].Value =MCLno ;

    parms[32] = new SqlParameter("@EmployeeId", SqlDbType.Int);
    parms[32].Value = employeeid;



    return SqlHelper.ExecuteNonQuery(conn, CommandType.StoredProcedure, "spupdate_doctorinfo", parms);
}

    /// <summary>
    /// Updates a doctor's clinic address through spupdateCaddress when addtype is 'C', and the
    /// residential one through spupdateRaddress for any other character. No address ID is sent: the
    /// doctor is identified only by drno, and addtype picks the procedure without being passed to
    /// it. Returns the count ExecuteNonQuery reports.
    /// </summary>
    public int updateClini_Residentialaddress(char addtype, string add1,string add2,int cityid,int stateid,string pincode,string phoneno,int marketid,int drno)
    {
        SqlConnection conn = GetConnection(System.Configuration.ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString());
        SqlParameter[] parms = new SqlParameter[8];

        parms[0] = new SqlParameter("@ADDRESS_LINE1", SqlDbType.VarChar );
        parms[0].Value = add1;

        parms[1] = new SqlParameter("@ADDRESS_LINE2", SqlDbType.VarChar );
        parms[1].Value = add2;


        parms[2] = new SqlParameter("@CITY_ID", SqlDbType.Int);
        parms[2].Value = cityid;


        parms[3] = new SqlParameter("@STATE_ID", SqlDbType.Int);
        parms[3].Value = stateid;

        parms[4] = new SqlParameter("@PIN_CODE", SqlDbType.VarChar );
        parms[4].Value = pincode;

        parms[5] = new SqlParameter("@PHONE_NO", SqlDbType.VarChar );
        parms[5].Value = phoneno;



        parms[6] = new SqlParameter("@MARKETAREA_ID", SqlDbType.Int );
        // A marketid of 0 is sent as 0, not as no value, unlike the qualification IDs in the
        // doctor methods.
        if (marketid == 0)
        {
            parms[6].Value = 0;
        }
        else
        {
            parms[6].Value = marketid;
        }



        parms[7] = new SqlParameter("@DOCTOR_SL_NO", SqlDbType.Int);
        parms[7].Value = drno;



        if (addtype=='C')
        {
          return SqlHelper.ExecuteNonQuery(conn, CommandType.StoredProcedure, "spupdateCaddress", parms);
        }
        else
        {
          return SqlHelper.ExecuteNonQuery(conn, CommandType.StoredProcedure, "spupdateRaddress", parms);
        }



    }








}
