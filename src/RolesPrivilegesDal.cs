/*
 * Static data-access layer that sends stored procedure calls to SQL Server through SqlHelper. It
 * covers user screen permissions and the upkeep of lookup lists such as specialities,
 * qualifications, states, cities, magazines, gifts, remarks and LBC entries. Each save method
 * first asks CheckExistance whether the name or code is already taken, then either gets a new id
 * from GetMaxId and inserts, or updates the given id. Each delete method first asks
 * CheckBeforeDelete whether the row may go. Save and delete methods report small integer codes: 0
 * for failure or a caught exception, 1 inserted, 2 updated, 3 deleted, 4 or 5 for a duplicate
 * depending on the method, and 6 for a refused delete. The only shared state is the connection
 * string read from configuration.
 */
#region Namespaces 

using System;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


#endregion

/// <summary>
/// All members are static and share only the connection string field. That field is read from the
/// NH_CRMConnStr entry when the class is first used. If the entry is absent, the lookup yields
/// null, the ToString call throws, and every use of the class fails with a type initialization
/// error.
/// </summary>
public class RolesPrivilegesDal
{

    /// <summary>
    /// The Connection String for DATABASE
    /// </summary>
    static readonly string ConString = ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString();


    #region UsersRoles

    /// <summary>
    /// Runs SPGETUSERPERMISSIONS with the screen id and user id and returns whatever tables it
    /// produces unchanged, so the caller must inspect the rows itself.
    /// </summary>
    public static DataSet UserPermission(int UserID, int ScreenID)
    {
        string SPName = "SPGETUSERPERMISSIONS";

        SqlParameter[] ObjParam = new SqlParameter[2];
        ObjParam[0] = new SqlParameter("@SCREENID", SqlDbType.Int, 4);
        ObjParam[1] = new SqlParameter("@USERID", SqlDbType.Int, 4);

        // Both ids go into 4-byte int parameters, which match the int arguments, so no conversion
        // can fail here.
        ObjParam[0].Value = ScreenID;
        ObjParam[1].Value = UserID;
        return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, SPName, ObjParam);
    }

    public static DataSet LoadData(string category, string SP_Name)
    {

        SqlParameter[] ObjParam = new SqlParameter[1];
        // The parameter is declared varchar(50), so an input longer than 50 characters is cut to
        // the declared size before it reaches the procedure.
        ObjParam[0] = new SqlParameter("@category", SqlDbType.VarChar, 50);
        ObjParam[0].Value = category;

        return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, SP_Name, ObjParam);
    }
    public static DataSet GetCategory(string category)
    {
        return LoadData(category, "spGetData");
    }
    public static DataSet GetCity(string state_id)
    {
        // The state id travels under the parameter name @category, because LoadData always uses
        // that name, so spGetCityOnState receives it there.
        return LoadData(state_id, "spGetCityOnState");
    }

    /// <summary>
    /// Fetches one record through LoadData and joins chosen columns of its first row with commas.
    /// The type argument picks both the procedure and the columns. There is no try block, so if the
    /// procedure returns no table or no row, the indexing throws and the exception reaches the
    /// caller.
    /// </summary>
    public static string GetCodeDescription(string category, string type)
    {
        DataSet ds;
        string res = "";
        // The type strings are matched exactly and case-sensitively. Any other value skips every
        // branch and returns the empty string without querying the database.
        if (type == "Spec")
        {
            ds = LoadData(category, "GetSpecOnId");
            // Spec and Qual read columns by position: ItemArray[1] and ItemArray[2] are the second
            // and third columns. A row whose items are (id, A, B) gives "A,B", so reordering the
            // procedure's columns changes this output.
            res = ds.Tables[0].Rows[0].ItemArray[1].ToString()+","+ds.Tables[0].Rows[0].ItemArray[2].ToString();
        }
        else if (type == "Qual")
        {
            ds = LoadData(category, "GetQualOnId");
            res = ds.Tables[0].Rows[0].ItemArray[1].ToString() + "," + ds.Tables[0].Rows[0].ItemArray[2].ToString();
        }
        else if (type == "Gif")
        {
            ds = LoadData(category, "GetGiftById");
            // Gif reads three columns by name. Code X, name Y and classification Z give "X,Y,Z",
            // and a value that itself contains a comma cannot be split back apart by the caller.
            res = ds.Tables[0].Rows[0]["GIFTCODE"].ToString() + "," + ds.Tables[0].Rows[0]["GIFTNAME"].ToString() + "," + ds.Tables[0].Rows[0]["DOCTOR_CLASSIFICATION"].ToString();
        }
        else if (type == "Rem")
        {
            ds = LoadData(category, "GetRemarkById");
            // Rem joins the remark category and the email address into a two-part string such as
            // "C,E".
            res = ds.Tables[0].Rows[0]["REMARK_CATEGORY"].ToString() + "," + ds.Tables[0].Rows[0]["EMAIL_ID"].ToString();
        }
        // Returns the empty string if the type matched none of the four branches.
        return res;
    }
    
    /// <summary>
    /// Reports whether a value is already taken: 4 when the chosen procedure returns at least one
    /// row in its first table, 5 when it returns none. InsOrUp selects the procedure. The state
    /// argument is a free slot whose meaning depends on the caller: most save methods pass the
    /// record id there, while InsertGift passes its doctor-type value.
    /// </summary>
    public static int CheckExistance(string category, string name, string state, string InsOrUp)
    {
        DataSet ds;
        SqlParameter[] ObjParam = new SqlParameter[3];
        ObjParam[0] = new SqlParameter("@category", SqlDbType.VarChar, 50);
        ObjParam[1] = new SqlParameter("@name", SqlDbType.VarChar, 50);
        ObjParam[2] = new SqlParameter("@state", SqlDbType.VarChar, 50);

        ObjParam[0].Value = category;
        ObjParam[1].Value = name;
        ObjParam[2].Value = state;

        // Only the exact text "Add New" selects the insert check. Any other value, including a
        // differently cased "add new", takes the update branch.
        if (InsOrUp == "Add New")
        {
            ds = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "spCheckExistance", ObjParam);
        }
        else
        {
            // For the two gift categories, the @state slot is overwritten with InsOrUp. In update
            // mode this holds the gift id from InsertGift, so the procedure receives that id
            // instead of the doctor-type value.
            if (category == "Gift Code" || category == "Gift Name")
            {
                ObjParam[2].Value = InsOrUp;
            }
            ds = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "spCheckExistanceForUpdate", ObjParam);
            // For Gift Name, the result of the query above is thrown away and replaced by
            // ChkGiftNameExistanceForUpdate. That procedure takes the gift id, the name and, as
            // @DocType, the value passed in state, and only its result decides the return code.
            if (category == "Gift Name")
            {
                SqlParameter[] ObjParam1 = new SqlParameter[3];
                ObjParam1[0] = new SqlParameter("@GiftId", SqlDbType.Int, 4);
                ObjParam1[1] = new SqlParameter("@GiftName", SqlDbType.VarChar, 50);
                ObjParam1[2] = new SqlParameter("@DocType", SqlDbType.Char, 10);
                // InsOrUp is a string placed in an Int parameter. It is converted when the command
                // runs, and non-numeric text fails there; this method does not catch that failure.
                ObjParam1[0].Value = InsOrUp;
                ObjParam1[1].Value = name;
                ObjParam1[2].Value = state;
                ds = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "ChkGiftNameExistanceForUpdate", ObjParam1);
            }

        }
        // Only the row count is used, not the row content. For example, one returned row gives 4
        // and an empty first table gives 5. If the procedure returns no table at all, Tables[0]
        // throws.
        if (ds.Tables[0].Rows.Count <= 0)
        {
            return 5; //Result Ok
        }
        else
        {
            return 4; //Name Exists
        }

    }
    /// <summary>
    /// Saves a speciality: the code and the name are both checked for duplicates, then NewOrOld
    /// chooses between inserting under a new id and updating SpecialId. Returns 5 if either value
    /// is taken, 1 or 2 when exactly one row is affected, and 0 otherwise.
    /// </summary>
    public static int InsertSpeciality(int userid,string SpecialId, string SpecialCode, string SpecialName, string NewOrOld)
    {
        try
        {
            SqlParameter[] ObjParam = new SqlParameter[5];
            ObjParam[0] = new SqlParameter("@SpecialId", SqlDbType.Int, 4);
            ObjParam[1] = new SqlParameter("@SpecialCode", SqlDbType.VarChar, 50);
            ObjParam[2] = new SqlParameter("@SpecialName", SqlDbType.VarChar, 50);
            ObjParam[3] = new SqlParameter("@createdby", SqlDbType.Int, 4);
            ObjParam[4] = new SqlParameter("@datecreated", SqlDbType.DateTime, 8);

            // Both checks run before either result is examined, so two queries are made even when
            // the code alone already clashes.
            int msg = CheckExistance("SpecialityCode", SpecialCode, SpecialId, NewOrOld);
            int msg1 = CheckExistance("SpecialityDesc", SpecialName, SpecialId, NewOrOld);
            // A duplicate here returns 5, not the 4 that CheckExistance itself uses. Callers of
            // this method must test for 5.
            if (msg == 4)
                return 5;
            if (msg1 == 4)
                return 5;

            if (NewOrOld == "Add New")
            {
                // In add mode, SpecialId is ignored and the new id comes from GetMaxId with the
                // category "Speciality".
                ObjParam[0].Value = GetMaxId("Speciality");
                ObjParam[1].Value = SpecialCode;
                ObjParam[2].Value = SpecialName;
                ObjParam[3].Value = userid;
                // The creation date is sent as text holding only day, abbreviated month and year,
                // with no time of day. The month abbreviation follows the current culture, and the
                // DateTime parameter converts the text when the command runs.
                ObjParam[4].Value = DateTime.Now.ToString("dd-MMM-yyyy");

                // Success means exactly one affected row. A count of zero, or of more than one,
                // both fall through to 0.
                if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "spInsertSpeciality", ObjParam) == 1)
                    return 1;
                return 0;
            }
            // Update mode builds a second parameter array. It carries @Updatedby and @DateUpdated
            // in place of the creation pair.
            SqlParameter[] ObjParam1 = new SqlParameter[5];
            ObjParam1[0] = new SqlParameter("@SpecialId", SqlDbType.Int, 4);
            ObjParam1[1] = new SqlParameter("@SpecialCode", SqlDbType.VarChar, 50);
            ObjParam1[2] = new SqlParameter("@SpecialName", SqlDbType.VarChar, 50);
            ObjParam1[3] = new SqlParameter("@Updatedby", SqlDbType.Int, 4);
            ObjParam1[4] = new SqlParameter("@DateUpdated", SqlDbType.DateTime, 8);

            // SpecialId stays a string and is converted to int by the parameter at execution. A
            // non-numeric id throws there, and the catch below turns that into 0.
            ObjParam1[0].Value = SpecialId;
            ObjParam1[1].Value = SpecialCode;
            ObjParam1[2].Value = SpecialName;
            ObjParam1[3].Value = userid;
            ObjParam1[4].Value = DateTime.Now.ToString("dd-MMM-yyyy");

            if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "spUpdateSpeciality", ObjParam1) == 1)
                return 2;
            return 0;
        }
        catch (Exception)
        {
            // Any exception is swallowed and reported as 0, including those raised inside
            // CheckExistance or GetMaxId.
            return 0;
        }
    }

    /// <summary>
    /// Returns the id for a new row of the given category. The category string goes to spGetMaxId
    /// through SqlHelper's parameter-value overload, without a named SqlParameter.
    /// </summary>
    private static int GetMaxId(string category)
    {
        DataSet ds = SqlHelper.ExecuteDataset(ConString, "spGetMaxId", category);
        // Parses the maxid column of the first row. An empty result or non-numeric text throws.
        // Every save method calls this inside its try block, so the failure becomes 0.
        return int.Parse(ds.Tables[0].Rows[0]["maxid"].ToString());
    }
    /// <summary>
    /// Same check-then-save flow as the other save methods, with a single name check. A duplicate
    /// returns 4, not 5.
    /// </summary>
    public static int InsertState(int userid, string StateId, string StateName, string NewOrOld)
    {
        try
        {
            SqlParameter[] ObjParam = new SqlParameter[4];
            ObjParam[0] = new SqlParameter("@StateId", SqlDbType.Int, 4);
            ObjParam[1] = new SqlParameter("@StateName", SqlDbType.VarChar, 50);
            ObjParam[2] = new SqlParameter("@createdby", SqlDbType.Int, 4);
            ObjParam[3] = new SqlParameter("@datecreated", SqlDbType.DateTime, 8);

            int msg = CheckExistance("State", StateName, StateId, NewOrOld);
            // The 4 from CheckExistance is passed straight through, so this method shares the
            // duplicate code of CheckExistance.
            if (msg == 4)
                return 4;
            if (NewOrOld == "Add New")
            {
                ObjParam[0].Value = GetMaxId("State");
                ObjParam[1].Value = StateName;
                ObjParam[2].Value = userid;
                ObjParam[3].Value = DateTime.Now.ToString("dd-MMM-yyyy");
                if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "spInsertState", ObjParam) == 1)
                    return 1;
                return 0;
            }
            // The update sends only the id and the name, so spUpdateState receives no updater and
            // no update date.
            SqlParameter[] ObjParam1 = new SqlParameter[2];
            ObjParam1[0] = new SqlParameter("@StateId", SqlDbType.Int, 4);
            ObjParam1[1] = new SqlParameter("@StateName", SqlDbType.VarChar, 50);

            ObjParam1[0].Value = StateId;
            ObjParam1[1].Value = StateName;

            if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "spUpdateState", ObjParam1) == 1)
                return 2;
            return 0;
        }
        catch (Exception)
        {
            return 0;
        }
    }
    /// <summary>
    /// Same add-or-update flow for magazines, with a single name check whose duplicate result is
    /// returned as 4.
    /// </summary>
    public static int InsertMagazines(int userid, string MagId, string MagName, string NewOrOld)
    {
        try
        {
            SqlParameter[] ObjParam = new SqlParameter[4];
            ObjParam[0] = new SqlParameter("@MagId", SqlDbType.Int, 4);
            ObjParam[1] = new SqlParameter("@MagName", SqlDbType.VarChar, 50);
            ObjParam[2] = new SqlParameter("@createdby", SqlDbType.Int, 4);
            ObjParam[3] = new SqlParameter("@datecreated", SqlDbType.DateTime, 8);

            // MagId fills the state slot of CheckExistance, as the record id does in the other
            // save methods.
            int msg = CheckExistance("Magazines", MagName, MagId, NewOrOld);
            if (msg == 4)
                return 4;
            if (NewOrOld == "Add New")
            {
                ObjParam[0].Value = GetMaxId("Magazines");
                ObjParam[1].Value = MagName;
                ObjParam[2].Value = userid;
                ObjParam[3].Value = DateTime.Now.ToString("dd-MMM-yyyy");

                if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "spInsertMagazine", ObjParam) == 1)
                    return 1;
                return 0;
            }
            // Update mode uses its own four parameters, with audit names @Updatedby and
            // @DateUpdated.
            SqlParameter[] ObjParam1 = new SqlParameter[4];
            ObjParam1[0] = new SqlParameter("@MagId", SqlDbType.Int, 4);
            ObjParam1[1] = new SqlParameter("@MagName", SqlDbType.VarChar, 50);
            ObjParam1[2] = new SqlParameter("@Updatedby", SqlDbType.Int, 4);
            ObjParam1[3] = new SqlParameter("@DateUpdated", SqlDbType.DateTime, 8);

            ObjParam1[0].Value = MagId;
            ObjParam1[1].Value = MagName;
            ObjParam1[2].Value = userid;
            ObjParam1[3].Value = DateTime.Now.ToString("dd-MMM-yyyy");

            if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "spUpdateMagazine", ObjParam1) == 1)
                return 2;
            return 0;
        }
        catch (Exception)
        {
            return 0;
        }
    }
    /// <summary>
    /// Mirrors InsertSpeciality for qualifications. The code and the name are both checked, either
    /// clash returns 5, and then the method inserts under a GetMaxId("Qualification") id or updates
    /// QualId.
    /// </summary>
    public static int InsertQualification(int userid, string QualId, string QualCode, string QualName, string NewOrOld)
    {
        try
        {
            SqlParameter[] ObjParam = new SqlParameter[5];
            ObjParam[0] = new SqlParameter("@QualId", SqlDbType.Int, 4);
            ObjParam[1] = new SqlParameter("@QualCode", SqlDbType.VarChar, 50);
            ObjParam[2] = new SqlParameter("@QualName", SqlDbType.VarChar, 50);
            ObjParam[3] = new SqlParameter("@createdby", SqlDbType.Int, 4);
            ObjParam[4] = new SqlParameter("@datecreated", SqlDbType.DateTime, 8);

            // Like the speciality checks, both queries run before either result is tested.
            int msg = CheckExistance("QualificationCode", QualCode, QualId, NewOrOld);
            int msg1 = CheckExistance("QualificationDesc", QualName, QualId, NewOrOld);
            if (msg == 4)
                return 5;
            if (msg1 == 4)
                return 5;

            if (NewOrOld == "Add New")
            {
                ObjParam[0].Value = GetMaxId("Qualification");
                ObjParam[1].Value = QualCode;
                ObjParam[2].Value = QualName;
                ObjParam[3].Value = userid;
                ObjParam[4].Value = DateTime.Now.ToString("dd-MMM-yyyy");

                if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "spInsertQualification", ObjParam) == 1)
                    return 1;
                return 0;
            }
            SqlParameter[] ObjParam1 = new SqlParameter[5];
            ObjParam1[0] = new SqlParameter("@QualId", SqlDbType.Int, 4);
            ObjParam1[1] = new SqlParameter("@QualCode", SqlDbType.VarChar, 50);
            ObjParam1[2] = new SqlParameter("@QualName", SqlDbType.VarChar, 50);
            ObjParam1[3] = new SqlParameter("@Updatedby", SqlDbType.Int, 4);
            ObjParam1[4] = new SqlParameter("@DateUpdated", SqlDbType.DateTime, 8);

            ObjParam1[0].Value = QualId;
            ObjParam1[1].Value = QualCode;
            ObjParam1[2].Value = QualName;
            ObjParam1[3].Value = userid;
            ObjParam1[4].Value = DateTime.Now.ToString("dd-MMM-yyyy");
            if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "spUpdateQualification", ObjParam1) == 1)
                return 2;
            return 0;
        }
        catch (Exception)
        {
            return 0;
        }
    }
    /// <summary>
    /// Deletes a qualification unless the check refuses it. Returns 6 when CheckBeforeDelete gives
    /// 4, 3 when exactly one row is removed, and 0 otherwise. For example, "12" is parsed to 12 for
    /// the check, but the delete procedure still receives the original string.
    /// </summary>
    public static int DeleteQualification(string QualId)
    {
        try
        {
            // Parsing rejects non-numeric or empty text with an exception before any query runs,
            // and the catch reports that as 0.
            int id = int.Parse(QualId);
            int msg = CheckBeforeDelete("Qualification", id);
            if (msg == 4)
                return 6;
            SqlParameter[] ObjParam = new SqlParameter[1];
            ObjParam[0] = new SqlParameter("@QualId", SqlDbType.Int, 4);
            // The parameter is typed Int, so the string value is converted when the delete
            // executes.
            ObjParam[0].Value = QualId;
            if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "spDeleteQualification", ObjParam) == 1)
                return 3;
            return 0;
        }
        catch (Exception)
        {
            return 0;
        }
    }
    /// <summary>
    /// Same add-or-update flow for LBC entries with one name check. The inline comments give the
    /// meaning of the codes 4, 1 and 2.
    /// </summary>
    public static int InsertLBC(int userid, string LBCID, string LBCName, string NewOrOld)
    {
        try
        {
            SqlParameter[] ObjParam = new SqlParameter[4];
            ObjParam[0] = new SqlParameter("@LBCId", SqlDbType.Int, 4);
            ObjParam[1] = new SqlParameter("@LBCName", SqlDbType.VarChar, 50);
            ObjParam[2] = new SqlParameter("@createdby", SqlDbType.Int, 4);
            ObjParam[3] = new SqlParameter("@datecreated", SqlDbType.DateTime, 8);

            // LBCID fills the state slot of CheckExistance, like the record id in the sibling
            // methods.
            int msg = CheckExistance("LBC", LBCName, LBCID, NewOrOld);
            if (msg == 4)
                return 4; //Already Exist
            if (NewOrOld == "Add New")
            {
                ObjParam[0].Value = GetMaxId("LBC");
                ObjParam[1].Value = LBCName;
                ObjParam[2].Value = userid;
                ObjParam[3].Value = DateTime.Now.ToString("dd-MMM-yyyy");

                if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "LBC_Insert_SP", ObjParam) == 1)
                    return 1; //Insert
                return 0;
            }
            SqlParameter[] ObjParam1 = new SqlParameter[4];
            ObjParam1[0] = new SqlParameter("@LBCId", SqlDbType.Int, 4);
            ObjParam1[1] = new SqlParameter("@LBCName", SqlDbType.VarChar, 50);
            ObjParam1[2] = new SqlParameter("@Updatedby", SqlDbType.Int, 4);
            ObjParam1[3] = new SqlParameter("@DateUpdated", SqlDbType.DateTime, 8);

            ObjParam1[0].Value = LBCID;
            ObjParam1[1].Value = LBCName;
            ObjParam1[2].Value = userid;
            ObjParam1[3].Value = DateTime.Now.ToString("dd-MMM-yyyy");

            if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "LBC_Update_SP", ObjParam1) == 1)
                return 2; //Update
            return 0;
        }
        catch (Exception)
        {
            return 0;
        }
    }
    /// <summary>
    /// Saves a gift, but its last two string arguments play different roles from the sibling
    /// methods. GiftId is compared with "Add New" to choose insert or update, and NewOrOld supplies
    /// the doctor-type value. For example, InsertGift(7, "12", "G1", "N1", "AB") runs the update
    /// checks with gift id 12 and doctor type "AB".
    /// </summary>
    public static int InsertGift(int userid, string GiftId, string GiftCode, string GiftName, string NewOrOld)
    {
        try
        {
            SqlParameter[] ObjParam = new SqlParameter[6];
            ObjParam[0] = new SqlParameter("@GiftId", SqlDbType.Int, 4);
            ObjParam[1] = new SqlParameter("@GiftCode", SqlDbType.VarChar, 50);
            ObjParam[2] = new SqlParameter("@GiftName", SqlDbType.VarChar, 50);
            // The doctor type is varchar(3) on insert, so longer text is cut to three characters
            // there. The update sends it as char(10) under the name @DocType.
            ObjParam[3] = new SqlParameter("@DoctorType", SqlDbType.VarChar, 3);
            ObjParam[4] = new SqlParameter("@createdby", SqlDbType.Int, 4);
            ObjParam[5] = new SqlParameter("@datecreated", SqlDbType.DateTime, 8);

            // Both checks pass NewOrOld as the state slot and GiftId as the mode. In update mode,
            // CheckExistance therefore replaces @state with the gift id and, for the name, runs
            // ChkGiftNameExistanceForUpdate.
            int msg = CheckExistance("Gift Code", GiftCode, NewOrOld, GiftId);
            int msg1 = CheckExistance("Gift Name", GiftName, NewOrOld, GiftId);
            if (msg == 4)
                return 5; //Already Exist
            if (msg1 == 4)
                return 5; //Already Exist


            // In add mode the incoming GiftId is the literal "Add New", so the real id comes from
            // GetMaxId with the category "Gift".
            if (GiftId == "Add New")
            {
                ObjParam[0].Value = GetMaxId("Gift");
                ObjParam[1].Value = GiftCode;
                ObjParam[2].Value = GiftName;
                // NewOrOld is stored here as the gift's doctor type.
                ObjParam[3].Value = NewOrOld;
                ObjParam[4].Value = userid;
                ObjParam[5].Value = DateTime.Now.ToString("dd-MMM-yyyy");

                if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "Gift_Insert_SP", ObjParam) == 1)
                    return 1; //Insert
                return 0;
            }
            // The update parameters mirror the insert ones, except for the doctor-type name and
            // size and the two audit names.
            SqlParameter[] ObjParam1 = new SqlParameter[6];
            ObjParam1[0] = new SqlParameter("@GiftId", SqlDbType.Int, 4);
            ObjParam1[1] = new SqlParameter("@GiftCode", SqlDbType.VarChar, 50);
            ObjParam1[2] = new SqlParameter("@GiftName", SqlDbType.VarChar, 50);
            ObjParam1[3] = new SqlParameter("@DocType", SqlDbType.Char, 10);
            ObjParam1[4] = new SqlParameter("@Updatedby", SqlDbType.Int, 4);
            ObjParam1[5] = new SqlParameter("@DateUpdated", SqlDbType.DateTime, 8);

            ObjParam1[0].Value = GiftId;
            ObjParam1[1].Value = GiftCode;
            ObjParam1[2].Value = GiftName;
            ObjParam1[3].Value = NewOrOld;
            ObjParam1[4].Value = userid;
            ObjParam1[5].Value = DateTime.Now.ToString("dd-MMM-yyyy");

            if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "Gift_Update_SP", ObjParam1) == 1)
                return 2; //Update
            return 0;
        }
        catch (Exception)
        {
            return 0;
        }
    }
    /// <summary>
    /// Same flow as InsertSpeciality for remarks. The remark code and the email are checked
    /// separately, and either clash returns 5.
    /// </summary>
    public static int InsertRemark(int userid, string RemarkId, string RemarkCode, string RemarkEmail, string NewOrOld)
    {
        try
        {
            SqlParameter[] ObjParam = new SqlParameter[5];
            ObjParam[0] = new SqlParameter("@RemarkId", SqlDbType.Int, 4);
            ObjParam[1] = new SqlParameter("@RemarkCode", SqlDbType.VarChar, 50);
            ObjParam[2] = new SqlParameter("@RemarkEmail", SqlDbType.VarChar, 50);
            ObjParam[3] = new SqlParameter("@createdby", SqlDbType.Int, 4);
            ObjParam[4] = new SqlParameter("@datecreated", SqlDbType.DateTime, 8);

            // RemarkId fills the state slot of both checks.
            int msg = CheckExistance("RemarkCode", RemarkCode, RemarkId, NewOrOld);
            int msg1 = CheckExistance("RemarkEmail", RemarkEmail, RemarkId, NewOrOld);
            if (msg == 4)
                return 5; //Already Exist
            if (msg1 == 4)
                return 5; //Already Exist


            if (NewOrOld == "Add New")
            {
                ObjParam[0].Value = GetMaxId("Remarks");
                ObjParam[1].Value = RemarkCode;
                ObjParam[2].Value = RemarkEmail;
                ObjParam[3].Value = userid;
                ObjParam[4].Value = DateTime.Now.ToString("dd-MMM-yyyy");

                if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "Remarks_Insert_Sp", ObjParam) == 1)
                    return 1; //Insert
                return 0;
            }
            SqlParameter[] ObjParam1 = new SqlParameter[5];
            ObjParam1[0] = new SqlParameter("@RemarkId", SqlDbType.Int, 4);
            ObjParam1[1] = new SqlParameter("@RemarkCode", SqlDbType.VarChar, 50);
            ObjParam1[2] = new SqlParameter("@RemarkEmail", SqlDbType.VarChar, 50);
            ObjParam1[3] = new SqlParameter("@Updatedby", SqlDbType.Int, 4);
            ObjParam1[4] = new SqlParameter("@DateUpdated", SqlDbType.DateTime, 8);

            ObjParam1[0].Value = RemarkId;
            ObjParam1[1].Value = RemarkCode;
            ObjParam1[2].Value = RemarkEmail;
            ObjParam1[3].Value = userid;
            ObjParam1[4].Value = DateTime.Now.ToString("dd-MMM-yyyy");

            if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "Remarks_Update_Sp", ObjParam1) == 1)
                return 2; //Update
            return 0;
        }
        catch (Exception)
        {
            return 0;
        }
    }
    /// <summary>
    /// Same check-then-delete flow as DeleteQualification, using the category "City". It returns 6,
    /// 3 or 0 in the same way.
    /// </summary>
    public static int DeleteCity(string cityid)
    {
        try
        {
            int id = int.Parse(cityid);
            int msg = CheckBeforeDelete("City", id);
            if (msg == 4)
                return 6;
            SqlParameter[] ObjParam = new SqlParameter[1];
            ObjParam[0] = new SqlParameter("@cityid", SqlDbType.Int, 4);
            ObjParam[0].Value = cityid;
            if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "spDeleteCity", ObjParam) == 1)
                return 3;
            return 0;
        }
        catch (Exception)
        {
            return 0;
        }
    }

    /// <summary>
    /// Same flow, using the category "Conferences" for the check.
    /// </summary>
    public static int DeleteConference(string ConfId)
    {
        try
        {
            int id = int.Parse(ConfId);
            int msg = CheckBeforeDelete("Conferences", id);
            if (msg == 4)
                return 6;
            SqlParameter[] ObjParam = new SqlParameter[1];
            ObjParam[0] = new SqlParameter("@ConfId", SqlDbType.Int, 4);
            ObjParam[0].Value = ConfId;
            if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "spDeleteConference", ObjParam) == 1)
                return 3;
            return 0;
        }
        catch (Exception)
        {
            return 0;
        }
    }
    /// <summary>
    /// Same flow, using the category "Designation" for the check.
    /// </summary>
    public static int DeleteDesignation(string DesigId)
    {
        try
        {
            int id = int.Parse(DesigId);
            int msg = CheckBeforeDelete("Designation", id);
            if (msg == 4)
                return 6;
            SqlParameter[] ObjParam = new SqlParameter[1];
            ObjParam[0] = new SqlParameter("@DesigId", SqlDbType.Int, 4);
            ObjParam[0].Value = DesigId;
            // Unlike the other delete methods, success here is any positive row count. A procedure
            // that removes several rows therefore still returns 3.
            if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "spDeleteDesignation", ObjParam) > 0)
                return 3;
            return 0;
        }
        catch (Exception)
        {
            return 0;
        }
    }
    public static int DeleteSpeciality(string SpecialId)
    {
        try
        {
            int id = int.Parse(SpecialId);
            int msg = CheckBeforeDelete("Speciality", id);
            if (msg == 4)
                return 6;
            SqlParameter[] ObjParam = new SqlParameter[1];
            ObjParam[0] = new SqlParameter("@SpecialId", SqlDbType.Int, 4);
            ObjParam[0].Value = SpecialId;
            if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "spDeleteSpeciality", ObjParam) == 1)
                return 3;
            return 0;
        }
        catch (Exception)
        {
            return 0;
        }
    }
    /// <summary>
    /// Same flow, using the category "State" for the check.
    /// </summary>
    public static int DeleteState(string StateId)
    {
        try
        {
            int id = int.Parse(StateId);
            int msg = CheckBeforeDelete("State", id);
            if (msg == 4)
                return 6;
            SqlParameter[] ObjParam = new SqlParameter[1];
            ObjParam[0] = new SqlParameter("@StateId", SqlDbType.Int, 4);
            ObjParam[0].Value = StateId;
            if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "spDeleteState", ObjParam) == 1)
                return 3;
            return 0;
        }
        catch (Exception)
        {
            return 0;
        }
    }
    /// <summary>
    /// Same flow, using the category "Magazines". The delete runs spDeleteMagazine.
    /// </summary>
    public static int DeleteMagazines(string MagId)
    {
        try
        {
            int id = int.Parse(MagId);
            int msg = CheckBeforeDelete("Magazines", id);
            if (msg == 4)
                return 6;
            SqlParameter[] ObjParam = new SqlParameter[1];
            ObjParam[0] = new SqlParameter("@MagId", SqlDbType.Int, 4);
            ObjParam[0].Value = MagId;
            if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "spDeleteMagazine", ObjParam) == 1)
                return 3;
            return 0;
        }
        catch (Exception)
        {
            return 0;
        }
    }
    /// <summary>
    /// Same flow. The category text sent to the check is "Mode Of Payment", spaces included.
    /// </summary>
    public static int DeleteModeOfPayment(string ModId)
    {
        try
        {
            int id = int.Parse(ModId);
            int msg = CheckBeforeDelete("Mode Of Payment", id);
            if (msg == 4)
                return 6;
            SqlParameter[] ObjParam = new SqlParameter[1];
            ObjParam[0] = new SqlParameter("@ModId", SqlDbType.Int, 4);
            ObjParam[0].Value = ModId;
            if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "spDeleteModeOfPayment", ObjParam) == 1)
                return 3;
            return 0;
        }
        catch (Exception)
        {
            return 0;
        }
    }
    /// <summary>
    /// Same flow, using the category "Gift". The delete runs Delete_Gift_SP.
    /// </summary>
    public static int DeleteGifts(string GiftId)
    {
        try
        {
            int id = int.Parse(GiftId);
            int msg = CheckBeforeDelete("Gift", id);
            if (msg == 4)
                return 6;
            SqlParameter[] ObjParam = new SqlParameter[1];
            ObjParam[0] = new SqlParameter("@GiftId", SqlDbType.Int, 4);
            ObjParam[0].Value = GiftId;
            if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "Delete_Gift_SP", ObjParam) == 1)
                return 3;
            return 0;
        }
        catch (Exception)
        {
            return 0;
        }
    }
    /// <summary>
    /// Same flow, using the category "LBC". The delete runs Delete_LBC_SP.
    /// </summary>
    public static int DeleteLBC(string LbcId)
    {
        try
        {
            int id = int.Parse(LbcId);
            int msg = CheckBeforeDelete("LBC", id);
            if (msg == 4)
                return 6;
            SqlParameter[] ObjParam = new SqlParameter[1];
            ObjParam[0] = new SqlParameter("@LbcId", SqlDbType.Int, 4);
            ObjParam[0].Value = LbcId;
            if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "Delete_LBC_SP", ObjParam) == 1)
                return 3;
            return 0;
        }
        catch (Exception)
        {
            return 0;
        }
    }

    private static int CheckBeforeDelete(string category, int id)
    {
        SqlParameter[] ObjParam = new SqlParameter[3];
        ObjParam[0] = new SqlParameter("@category", SqlDbType.VarChar, 50);
        ObjParam[1] = new SqlParameter("@id", SqlDbType.Int, 4);
        ObjParam[2] = new SqlParameter("@statusout", SqlDbType.Int, 4);
        // The parameter must be marked Output, or the procedure's status would not be returned
        // into Value.
        ObjParam[2].Direction = ParameterDirection.Output;

        ObjParam[0].Value = category;
        ObjParam[1].Value = id;
        SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "spBeforeDelete", ObjParam);

        // For example, statusout 1 gives 4, so the delete method returns 6 without deleting, while
        // statusout 0 gives 5 and the delete runs. A null output makes the int cast throw, and
        // each delete method reports that as 0.
        if ((int)ObjParam[2].Value == 1)
            return 4;
        return 5;
    }
    public static int DeleteRemarks(string Remarks_id)
    {
        try
        {
            int id = int.Parse(Remarks_id);
            int msg = CheckBeforeDelete("Remarks", id);
            if (msg == 4)
                return 6;
            SqlParameter[] ObjParam = new SqlParameter[1];
            ObjParam[0] = new SqlParameter("@RemarkId", SqlDbType.Int, 4);
            ObjParam[0].Value = Remarks_id;
            if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "Delete_Remarks_SP", ObjParam) == 1)
                return 3;
            return 0;
        }
        catch (Exception)
        {
            return 0;
        }
    }

    #endregion
}
