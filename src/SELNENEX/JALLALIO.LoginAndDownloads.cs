/*
 * Implements a set of the IJALLALIO service operations by turning string arguments into
 * SqlParameter arrays, running one named stored procedure per call through SqlHelper against
 * ConString, and returning the first result table as the string Util.ConvertTOString makes from
 * it. Most download methods share one shape: an employee ID bound as Int, plus an optional
 * effective date that is parsed only when non-empty, with any failure rethrown as
 * FaultException<MyFaultException>. GETBArray, GETSArray and GETWorked parse delimited strings
 * into the instance arrays, and insertIntoWorkedWithID writes one worked-with row to a procedure
 * picked by a type code. GetEmployeeId and ADDLEAVEDETAILS report failure through their returned
 * strings rather than by throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.ServiceModel.Channels;
using System.Web;
using System.Web.Caching;
using System.Web.Routing;
using System.Web.Security;
using System.Web.SessionState;
using System.Xml.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;


namespace SELNENEX
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public partial class JALLALIO : IJALLALIO
    {
        /// <summary>
        /// BrandN and Key are parallel arrays filled together by GETBArray, so index i in one
        /// matches index i in the other; each call replaces both.
        /// </summary>
        internal int[] BrandN;
        internal string[] Key;
        /// <summary>
        /// SKU, type and POB are parallel arrays filled together by GETSArray, one entry per
        /// '$'-separated segment, and are replaced on every call.
        /// </summary>
        internal int[] SKU;
        internal int[] type;
        internal int[] POB;
        /// <summary>
        /// One "Y" or "N" flag per comma-separated value given to GETWorked.
        /// </summary>
        internal string[] WorkedN;
        string m_sAppName;
        /// <summary>
        /// Membership-style password settings held on the instance; the password format is the one
        /// this file reads, and it starts as Encrypted.
        /// </summary>
        private bool m_bEnablePasswordReset;
        private bool m_bEnablePasswordRetrieval;
        private int m_iMaxInvalidPasswordAttempts;
        private int m_iMinRequiredNonalphanumericCharacters;
        private int m_iMinRequiredPasswordLength;
        private int m_iPasswordAttemptWindow;
        private MembershipPasswordFormat m_ePasswordFormat = MembershipPasswordFormat.Encrypted;
        private string m_sPasswordStrengthRegularExpression;
        private bool m_bRequiresQuestionAndAnswer;
        private bool m_bRequiresUniqueEmail;
        private string resultActivity;
        private string resultmom;
        private byte[] data;
        /// <summary>
        /// Splits on '$' into segments and each segment on '|' into a number and an optional text
        /// key, so "12|abc$7|" gives BrandN = [12, 7] and Key = ["abc", null].
        /// </summary>
        public void GETBArray(string Params)
        {

            // There is no try here: a null Params throws before the arrays are touched, but a bad
            // segment throws after they have been replaced and partly filled.
            string[] Carr = Params.Split('$');

            // Both arrays are sized from the segment count before parsing, so they always have the
            // same length as each other.
            BrandN = new int[Carr.Length];
            Key = new string[Carr.Length];

            for (int i = 0; i < Carr.Length; i++)
            {
                // A segment must contain at least one '|'; "12" alone has no Rarr[1] and throws
                // IndexOutOfRangeException on the next line but one.
                string[] Rarr = Carr[i].Split('|');
                // Convert.ToInt32 throws FormatException on a non-numeric or empty first field
                // such as "|abc".
                BrandN[i] = Convert.ToInt32(Rarr[0]);
                // An empty key becomes null rather than "", so "7|" stores null.
                Key[i] = (!string.IsNullOrEmpty(Rarr[1])) ? Rarr[1] : null;
            }
        }
        /// <summary>
        /// Each '$'-separated segment must carry three '|'-separated integers in the order SKU,
        /// POB, type; "101|5|2$102|0|1" gives SKU = [101, 102], POB = [5, 0], type = [2, 1].
        /// </summary>
        public void GETSArray(string Params)
        {

            string[] Carr = Params.Split('$');

            // All three arrays are replaced up front, so a segment with fewer than three fields or
            // a non-numeric field throws mid-loop and leaves them partly filled.
            SKU = new int[Carr.Length];
            POB = new int[Carr.Length];
            type = new int[Carr.Length];

            for (int i = 0; i < Carr.Length; i++)
            {
                string[] Rarr = Carr[i].Split('|');
                SKU[i] = Convert.ToInt32(Rarr[0]);
                POB[i] = Convert.ToInt32(Rarr[1]);
                type[i] = Convert.ToInt32(Rarr[2]);

            }
        }
        /// <summary>
        /// Turns a comma-separated list of numbers into "Y"/"N" flags, so "1,0,1" gives ["Y", "N",
        /// "Y"]; any value other than 1, such as 2, becomes "N".
        /// </summary>
        public void GETWorked(string Params)
        {
            try
            {
                // The raw input is logged with a timestamp before parsing, so a failing list can
                // still be found in the log.
                Log.logData(System.DateTime.Now.ToString() + "Worked ):" + Params);
                string[] Carr = Params.Split(',');

                // The array is assigned before the loop, so "1,x" leaves WorkedN = ["Y", null]
                // after the FormatException is caught; a null Params fails on Split before this
                // line and leaves the previous WorkedN in place.
                WorkedN = new string[Carr.Length];


                for (int i = 0; i < Carr.Length; i++)
                {

                    // Convert.ToInt16 also rejects values outside -32768..32767 with
                    // OverflowException, which the catch below logs like any other failure.
                    WorkedN[i] = (Convert.ToInt16(Carr[i]) == 1) ? "Y" : "N";
                }
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed, so callers get no signal beyond the state
                // WorkedN is left in.
                Log.logData(System.DateTime.Now.ToString() + "GetWorked " + e.Message);
            }
        }
        /// <summary>
        /// Records one worked-with row. type picks the procedure and the names of the two
        /// serial-number parameters: "D" for doctor, "C" for chemist, "un" for unlisted, and
        /// anything else, including "d", goes to the stockist procedure. A null type throws
        /// NullReferenceException at the first Equals.
        /// </summary>
        void insertIntoWorkedWithID(string Employee_ID, string Activity_date, string DCR_SLNO, string DOCTOR_SL_NO, string DCRDOCTOR_SLNO, string wokedemployeeid, string type)
        {
            // The array slots are filled out of order (0, 5, 3, 4, then 1 and 2 per branch);
            // stored procedure parameters are matched by name, so slot position does not matter.
            SqlParameter[] arrParam = new SqlParameter[6];
            arrParam[0] = new SqlParameter("@DCR_slno", SqlDbType.Int, 4);
            // The string values are bound to Int parameters and converted only when the command
            // runs, so a non-numeric serial fails at execution, not here.
            arrParam[0].Value = DCR_SLNO;

            arrParam[5] = new SqlParameter("@employee_id", SqlDbType.VarChar, 200);
            arrParam[5].Value = Employee_ID;

            arrParam[3] = new SqlParameter("@wokedemployee_id", SqlDbType.VarChar, 200);
            arrParam[3].Value = wokedemployeeid;

            arrParam[4] = new SqlParameter("@Activity_Date", SqlDbType.DateTime);
            // Unlike the download methods below, an empty date is sent explicitly as DBNull.Value.
            if (!string.IsNullOrEmpty(Activity_date))
            {
                arrParam[4].Value = Convert.ToDateTime(Activity_date);
            }
            else
                arrParam[4].Value = System.DBNull.Value;

            // Equals is an ordinal, case-sensitive comparison, so only the exact codes "D", "C"
            // and "un" select the first three branches.
            if (type.Equals("D"))
            {
                arrParam[1] = new SqlParameter("@Doctor_Sl_No", SqlDbType.Int, 4);
                arrParam[1].Value = DOCTOR_SL_NO;

                arrParam[2] = new SqlParameter("@DcrDoctor_ID", SqlDbType.Int, 4);
                arrParam[2].Value = DCRDOCTOR_SLNO;
                SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "Doctorworkedwithidlocal_app", arrParam);
            }
            else if (type.Equals("C"))
            {
                arrParam[1] = new SqlParameter("@Chemist_Sl_No", SqlDbType.Int, 4);
                // DOCTOR_SL_NO and DCRDOCTOR_SLNO carry the chemist, unlisted or stockist serials
                // too; only the parameter names change per branch.
                arrParam[1].Value = DOCTOR_SL_NO;

                arrParam[2] = new SqlParameter("@DcrChemist_ID", SqlDbType.Int, 4);
                arrParam[2].Value = DCRDOCTOR_SLNO;
                SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "chemistworkedwithidlocal_app", arrParam);
            }
            else if (type.Equals("un"))
            {
                arrParam[1] = new SqlParameter("@unlisted_Sl_No", SqlDbType.Int, 4);
                arrParam[1].Value = DOCTOR_SL_NO;

                arrParam[2] = new SqlParameter("@DcrUnlistedDoctor_ID", SqlDbType.Int, 4);
                arrParam[2].Value = DCRDOCTOR_SLNO;
                SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "Unlistedworked", arrParam);

            }
            else
            {
                // Here slot 1 holds the DCR-side ID and slot 2 the master serial, the reverse of
                // the other branches, which is harmless because binding is by name.
                arrParam[1] = new SqlParameter("@DcrStockist_ID", SqlDbType.Int, 4);
                arrParam[1].Value = DCRDOCTOR_SLNO;

                arrParam[2] = new SqlParameter("@Stockiest_Sl_No", SqlDbType.Int, 4);
                arrParam[2].Value = DOCTOR_SL_NO;

                SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "stockistworkedwithidlocal_app", arrParam);
            }
        }
        
        /// <summary>
        /// Runs the same DCR_City1 procedure as GetCity, but binds the employee ID as VarChar, logs
        /// the table count, and lets exceptions propagate unwrapped instead of converting them to
        /// faults.
        /// </summary>
        public string getStayCity(string Employee_id, string EffectiveDate)
        {
            SqlParameter[] arrParam = new SqlParameter[2];
            arrParam[0] = new SqlParameter("@EmployeeID", SqlDbType.VarChar, 100);
            arrParam[0].Value = Employee_id;
            arrParam[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime);
            // With an empty date the parameter is left with no Value set, and the procedure
            // receives it that way.
            if (!string.IsNullOrEmpty(EffectiveDate))
            {
                arrParam[1].Value = Convert.ToDateTime(EffectiveDate);
            }
            DataSet dsAuthenticate = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "DCR_City1", arrParam);
            string returnValue;
            // A dataset with no tables yields "" instead of an exception, so callers cannot tell
            // "no result set" from an empty conversion by the return value alone.
            if (dsAuthenticate.Tables.Count > 0)
            {
                Log.logData("Value of dsAuthenticate.Tables.Count" + dsAuthenticate.Tables.Count.ToString());
                returnValue = Util.ConvertTOString(dsAuthenticate.Tables[0]);
            }
            else
            {
                Log.logData("Value of dsAuthenticate.Tables.Count is empty" + dsAuthenticate.Tables.Count.ToString());
                returnValue = "";
            }
           
            return returnValue;
        }

        /// <summary>
        /// Passes the login fields to PTK_USER_LocalApp and returns the first result table as a
        /// string. A thrown exception is logged and turned into the literal string "false", so
        /// callers must check for "", "false" and a converted table.
        /// </summary>
        public string GetEmployeeId(string UserName, string Password, string PinNo, string Installed)
        {
            try
            {
                if (m_ePasswordFormat == MembershipPasswordFormat.Encrypted)
                {
                   Secure.PasswordEncrypt(Password);

                }
                else if (m_ePasswordFormat == MembershipPasswordFormat.Hashed)
                {
                    Secure.PasswordEncrypt(Password);
                }

                SqlParameter[] arrParam = new SqlParameter[5];
                arrParam[0] = new SqlParameter("@pin_UserName", SqlDbType.VarChar, 100);
                arrParam[0].Value = UserName;

                arrParam[1] = new SqlParameter("@pin_PasswordText", SqlDbType.VarChar, 50);
                arrParam[1].Value = Password;
                arrParam[2] = new SqlParameter("@pin_no", SqlDbType.VarChar, 100);
                arrParam[2].Value = PinNo;
                // The install flag is limited to 5 characters by the parameter size.
                arrParam[3] = new SqlParameter("@apk_install", SqlDbType.VarChar, 5);
                arrParam[3].Value = Installed;
                // @pout_Result is declared as an output parameter; its value is filled by the
                // procedure on the parameter object itself.
                arrParam[4] = new SqlParameter("@pout_Result", SqlDbType.Int, 4);
                arrParam[4].Direction = ParameterDirection.Output;
                arrParam[4].Value = null;

                DataSet dsAuthenticate = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "PTK_USER_LocalApp", arrParam);
                DataTable dtResult = dsAuthenticate.Tables[0];
                return (dsAuthenticate.Tables.Count > 0) ? Util.ConvertTOString(dsAuthenticate.Tables[0]) : "";
            }
            catch (Exception e)
            {
                // The log line carries only the exception message, not the user name or password.
                Log.logData(System.DateTime.Now.ToString() + e.Message);
                return "false";
            }


        }



        /// <summary>
        /// An empty or null EmployeeID short-circuits to "" with no database call; otherwise the
        /// doctor list for that employee and optional date is returned.
        /// </summary>
        public string GetDCRDoctorDetails(string EmployeeID, string EffectiveDate)
        {
            if (string.IsNullOrEmpty(EmployeeID))
            {
                return "";
            }
            else
            {
                DataSet dsDoctors;
                // Only parameter building and the query sit inside the try; the conversion after
                // it can throw a plain exception rather than the typed fault.
                try
                {
                    SqlParameter[] arrParam = new SqlParameter[4];
                    arrParam[0] = new SqlParameter("@EmployeeID", SqlDbType.Int, 4);
                    arrParam[0].Value = EmployeeID;
                    arrParam[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime);
                    if (!string.IsNullOrEmpty(EffectiveDate))
                        arrParam[1].Value = Convert.ToDateTime(EffectiveDate);

                    dsDoctors = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "DIServices.GetDoctors", arrParam);
                }
                catch (Exception ex)
                {
                    // Wrapping in FaultException<MyFaultException> sends a typed fault to the WCF
                    // client, with a Reason built from "Some Error " and the original message.
                    throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
                }
                if (dsDoctors.Tables.Count > 0)
                    return Util.ConvertTOString(dsDoctors.Tables[0]);
                else
                    return "";
            }
        }

        /// <summary>
        /// Same shape as the doctor download but with no empty-ID check and no try, so a bad ID or
        /// date string reaches the client as an unwrapped exception.
        /// </summary>
        public string GetDCRChemistDetails(string EmployeeID, string EffectiveDate)
        {
            SqlParameter[] arrParam = new SqlParameter[2];
            arrParam[0] = new SqlParameter("@EmployeeID", SqlDbType.Int, 4);
            arrParam[0].Value = EmployeeID;
            arrParam[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime);
            if (!string.IsNullOrEmpty(EffectiveDate))
                arrParam[1].Value = Convert.ToDateTime(EffectiveDate);
            DataSet dsChemist = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "DIServices.GetChemists", arrParam);
            if (dsChemist.Tables.Count > 0)
                return Util.ConvertTOString(dsChemist.Tables[0]);
            else
                return "";
        }

        /// <summary>
        /// Returns the stockist master for the employee and optional date, with every failure,
        /// including date parsing, rethrown as a typed fault.
        /// </summary>
        public string GetDCRStockistDetails(string EmployeeID, string EffectiveDate)
        {
            try
            {
                SqlParameter[] arrParam = new SqlParameter[2];
                arrParam[0] = new SqlParameter("@EmployeeID", SqlDbType.Int, 4);
                arrParam[0].Value = EmployeeID;
                arrParam[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(EffectiveDate))
                    arrParam[1].Value = Convert.ToDateTime(EffectiveDate);
                DataSet dsstockist = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "DIServices.GetStockistMaster", arrParam);
                if (dsstockist.Tables.Count > 0)
                    return Util.ConvertTOString(dsstockist.Tables[0]);
                else
                    return "";
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }

        /// <summary>
        /// Shares DCR_City1 with getStayCity but binds the ID as Int, so "42" works here while
        /// "E42" fails at execution and comes back as a typed fault.
        /// </summary>
        public string GetCity(string EmployeeID, string EffectiveDate)
        {
            try
            {
                SqlParameter[] arrParam = new SqlParameter[4];
                arrParam[0] = new SqlParameter("@EmployeeID", SqlDbType.Int, 4);
                arrParam[0].Value = EmployeeID;
                
                arrParam[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(EffectiveDate))
                    arrParam[1].Value = Convert.ToDateTime(EffectiveDate);
                DataSet dsCity = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "DCR_City1", arrParam);
                if (dsCity.Tables.Count > 0)
                    return Util.ConvertTOString(dsCity.Tables[0]);
                else
                    return "";
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }

        /// <summary>
        /// This and the following download methods read Tables[0] directly, so a dataset with no
        /// tables throws IndexOutOfRangeException, which the catch turns into a typed fault instead
        /// of returning "".
        /// </summary>
        public string GetEmployee(string EmployeeID, string EffectiveDate)
        {
            try
            {
                SqlParameter[] arrParam = new SqlParameter[4];
                arrParam[0] = new SqlParameter("@EmployeeID", SqlDbType.Int, 4);
                arrParam[0].Value = EmployeeID;
                
                arrParam[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(EffectiveDate))
                    arrParam[1].Value = Convert.ToDateTime(EffectiveDate);
                // The dataset, conversion and return happen in one expression, so any failure
                // inside the conversion is also wrapped by the catch below.
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "DIServices.GetEmployee", arrParam).Tables[0]);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }
        /// <summary>
        /// Unlike GetEmployee, an empty result set returns "" rather than a fault.
        /// </summary>
        public string GetMarketarea(string EmployeeID, string EffectiveDate)
        {
            try
            {
                SqlParameter[] arrParam = new SqlParameter[2];
                arrParam[0] = new SqlParameter("@EmployeeID", SqlDbType.Int, 4);
                arrParam[0].Value = EmployeeID;
                arrParam[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(EffectiveDate))
                    arrParam[1].Value = Convert.ToDateTime(EffectiveDate);
                DataSet dsMarketArea = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "DIServices.GetMarketarea", arrParam);
                if (dsMarketArea.Tables.Count > 0)
                    return Util.ConvertTOString(dsMarketArea.Tables[0]);
                else
                    return "";
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }

        /// <summary>
        /// Specialities, key messages, products, product groups, activities and classifications all
        /// follow the same employee-plus-optional-date pattern, differing only in the procedure
        /// name.
        /// </summary>
        public string GetSpeciality(string EmployeeID, string EffectiveDate)
        {
            try
            {
                SqlParameter[] arrParam = new SqlParameter[2];
                arrParam[0] = new SqlParameter("@EmployeeID", SqlDbType.Int, 4);
                arrParam[0].Value = EmployeeID;
                arrParam[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(EffectiveDate))
                    arrParam[1].Value = Convert.ToDateTime(EffectiveDate);
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "DIServices.GetSpeciality", arrParam).Tables[0]);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }
        public string spGetKeyMessage(string EmployeeID, string EffectiveDate)
        {
            try
            {
                SqlParameter[] arrParam = new SqlParameter[2];
                arrParam[0] = new SqlParameter("@EmployeeID", SqlDbType.Int, 4);
                arrParam[0].Value = EmployeeID;
                arrParam[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(EffectiveDate))
                    arrParam[1].Value = Convert.ToDateTime(EffectiveDate);
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "DIServices.spGetKeyMessage", arrParam).Tables[0]);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }

        public string spGetProduct(string EmployeeID, string EffectiveDate)
        {
            try
            {
                SqlParameter[] arrParam = new SqlParameter[2];
                arrParam[0] = new SqlParameter("@EmployeeID", SqlDbType.Int, 4);
                arrParam[0].Value = EmployeeID;
                arrParam[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(EffectiveDate))
                    arrParam[1].Value = Convert.ToDateTime(EffectiveDate);
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "DIServices.spGetProduct", arrParam).Tables[0]);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }

        public string spGetProductGroup(string EmployeeID, string EffectiveDate)
        {
            try
            {
                SqlParameter[] arrParam = new SqlParameter[2];
                arrParam[0] = new SqlParameter("@EmployeeID", SqlDbType.Int, 4);
                arrParam[0].Value = EmployeeID;
                arrParam[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(EffectiveDate))
                    arrParam[1].Value = Convert.ToDateTime(EffectiveDate);
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "DIServices.spGetProductGroup", arrParam).Tables[0]);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }

        public string GetActivity(string EmployeeID, string EffectiveDate)
        {
            try
            {
                SqlParameter[] arrParam = new SqlParameter[2];
                arrParam[0] = new SqlParameter("@EmployeeID", SqlDbType.Int, 4);
                arrParam[0].Value = EmployeeID;
                arrParam[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(EffectiveDate))
                    arrParam[1].Value = Convert.ToDateTime(EffectiveDate);
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "DIServices.GetActivity", arrParam).Tables[0]);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }

        public string GetClassification(string EmployeeID, string EffectiveDate)
        {
            try
            {
                SqlParameter[] arrParam = new SqlParameter[4];
                arrParam[0] = new SqlParameter("@EmployeeID", SqlDbType.Int, 4);
                arrParam[0].Value = EmployeeID;
                
                arrParam[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(EffectiveDate))
                    arrParam[1].Value = Convert.ToDateTime(EffectiveDate);
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "DIServices.GetClassification", arrParam).Tables[0]);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }
        /// <summary>
        /// Takes only a date, so the objection list does not depend on any employee.
        /// </summary>
        public string GetObjection(string EffectiveDate)
        {
            try
            {
                SqlParameter[] arrParam = new SqlParameter[1];

                arrParam[0] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(EffectiveDate))
                    arrParam[0].Value = Convert.ToDateTime(EffectiveDate);
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "ObjectionSPLocalApp", arrParam).Tables[0]);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }
        /// <summary>
        /// Like GetObjection, filtered only by the optional effective date.
        /// </summary>
        public string GetRate(string EffectiveDate)
        {
            try
            {
                SqlParameter[] arrParam = new SqlParameter[1];
                
                arrParam[0] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(EffectiveDate))
                    arrParam[0].Value = Convert.ToDateTime(EffectiveDate);
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "RateCallSPLocalApp", arrParam).Tables[0]);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }
        /// <summary>
        /// Has no try, so a non-numeric ID or bad date reaches the client as an unwrapped exception
        /// rather than a MyFaultException fault.
        /// </summary>
        public string GetLeaveType(string Employee_ID, string EffectiveDate)
        {
            SqlParameter[] arrParam = new SqlParameter[2];
            arrParam[0] = new SqlParameter("@Employee_ID", SqlDbType.Int, 4);
            arrParam[0].Value = Employee_ID;
            arrParam[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime);
            if (!string.IsNullOrEmpty(EffectiveDate))
                arrParam[1].Value = Convert.ToDateTime(EffectiveDate);
            return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "LeaveMasterSpLocalApp", arrParam).Tables[0]);
        }

        /// <summary>
        /// Takes no date; the procedure alone decides which activity is latest for the employee.
        /// </summary>
        public string GetLatestActivity(string Employee_ID)
        {
            SqlParameter[] arrParam = new SqlParameter[1];
            arrParam[0] = new SqlParameter("@Employee_id", SqlDbType.Int, 4);
            arrParam[0].Value = Employee_ID;
            
            return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "splatestactivity", arrParam).Tables[0]);
        }

        /// <summary>
        /// Saves one leave request and replies with "true", "false" or an exception message, so it
        /// never throws to the client.
        /// </summary>
        public string ADDLEAVEDETAILS(string Employee_ID, string Leave_Type, string Reason, string LeaveAvailable, String FromDate, String ToDate, String FromPeriod, String ToPeriod, String Duration, String PASS)
        {
            try
            {
                SqlParameter[] arrsavedata = new SqlParameter[10];
                arrsavedata[0] = new SqlParameter("@Emp_Id", SqlDbType.Int, 4);
                arrsavedata[0].Value = Employee_ID;
                arrsavedata[1] = new SqlParameter("@Leave_Type", SqlDbType.Int, 4);
                arrsavedata[1].Value = Leave_Type;
                arrsavedata[2] = new SqlParameter("@Reason", SqlDbType.VarChar, 1000);
                arrsavedata[2].Value = Reason;
                arrsavedata[3] = new SqlParameter("@LeaveAvailable", SqlDbType.Decimal);
                // LeaveAvailable, Duration and the two dates arrive as strings and are converted
                // to decimal and DateTime only when the command runs; a value like "1,5" or
                // "31/13/2020" fails there and its message becomes the reply.
                arrsavedata[3].Value = LeaveAvailable;
                arrsavedata[4] = new SqlParameter("@FDate", SqlDbType.DateTime);
                arrsavedata[4].Value = FromDate;
                arrsavedata[5] = new SqlParameter("@TDate", SqlDbType.DateTime);
                arrsavedata[5].Value = ToDate;
                // The procedure's parameter is spelled @FPreiod, and the name must match it
                // exactly to bind.
                arrsavedata[6] = new SqlParameter("@FPreiod", SqlDbType.VarChar, 10);
                arrsavedata[6].Value = FromPeriod;
                arrsavedata[7] = new SqlParameter("@TPeriod", SqlDbType.VarChar, 10);
                arrsavedata[7].Value = ToPeriod;
                arrsavedata[8] = new SqlParameter("@Duration", SqlDbType.Decimal);
                arrsavedata[8].Value = Duration;
                arrsavedata[9] = new SqlParameter("@PASS", SqlDbType.VarChar, 20);
                arrsavedata[9].Value = PASS;

                // ExecuteNonQuery reports rows affected, so 0 gives "false"; if the procedure
                // suppresses row counts, SQL Server reports -1 and the reply is "false" even when
                // the insert succeeded.
                return (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "SPInsertLeaveMobileApp", arrsavedata) < 1) ? "false" : "true";
            }
            catch (Exception ex)
            {
              
                // The message text goes back in place of "true"/"false", so callers should treat
                // any other string as an error.
                return ex.Message;
            }
        }

        public string GetKPI(string Employee_id, string EffectiveDate)
        {
            try
            {
                SqlParameter[] arrParam = new SqlParameter[2];
                arrParam[0] = new SqlParameter("@Employee_id", SqlDbType.Int, 4);
                arrParam[0].Value = Employee_id;
                arrParam[1] = new SqlParameter("@LastProcessedDate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(EffectiveDate))
                    arrParam[1].Value = Convert.ToDateTime(EffectiveDate);
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "SFEKPIQuarterWiseLOCALAPP", arrParam).Tables[0]);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }

        /// <summary>
        /// The serial is sent as VarChar of up to 500 characters, so it is passed to the procedure
        /// as text without numeric conversion.
        /// </summary>
        public string GetDoctorVisit(string Doctor_slno)
        {
            try
            {
                SqlParameter[] arrParam = new SqlParameter[1];
                arrParam[0] = new SqlParameter("@DCRDOCTOR_SLNO", SqlDbType.VarChar, 500);
                arrParam[0].Value = Doctor_slno;
              
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "SPDoctorVisit", arrParam).Tables[0]);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }

        /// <summary>
        /// Mirrors GetDoctorVisit for chemist visits, again passing the serial through as text.
        /// </summary>
        public string GetChemistVisit(string DCRCHEMIST_SLNO)
        {
            try
            {
                SqlParameter[] arrParam = new SqlParameter[1];
                arrParam[0] = new SqlParameter("@DCRCHEMIST_SLNO", SqlDbType.VarChar, 500);
                arrParam[0].Value = DCRCHEMIST_SLNO;
              
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "SPChemistVisit", arrParam).Tables[0]);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }

        /// <summary>
        /// Unlike the doctor and chemist visit methods, the serial is bound as Int, so non-numeric
        /// text fails at execution and becomes a typed fault.
        /// </summary>
        public string GetUnlistedDoctorVisit(string DCRUNLISTEDDOCTOR_SLNO)
        {
            try
            {
                SqlParameter[] arrParam = new SqlParameter[1];
                arrParam[0] = new SqlParameter("@DCRUNLISTEDDOCTOR_SLNO", SqlDbType.Int, 4);
                arrParam[0].Value = DCRUNLISTEDDOCTOR_SLNO;
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "SPUnlistedDoctorVisit", arrParam).Tables[0]);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }

        /// <summary>
        /// Month and Year are strings bound to Int parameters; "03" and "2021" convert fine, while
        /// "Mar" fails at execution and is rethrown as a fault.
        /// </summary>
        public string GetDoctorMonthlyVisit(string Employee_id, string Doctor_sl_no, string Month, string Year)
        {
            try
            {
                SqlParameter[] arrParam = new SqlParameter[4];
                arrParam[0] = new SqlParameter("@Employee_id", SqlDbType.Int, 4);
                arrParam[0].Value = Employee_id;
                arrParam[1] = new SqlParameter("@Doctor_sl_no", SqlDbType.Int, 4);
                arrParam[1].Value = Doctor_sl_no;
                arrParam[2] = new SqlParameter("@mth", SqlDbType.Int, 4);
                arrParam[2].Value = Month;
                arrParam[3] = new SqlParameter("@yr", SqlDbType.Int, 4);
                arrParam[3].Value = Year;
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "SPDoctorMothlyVisitDetailsLocalApp11", arrParam).Tables[0]);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }

        /// <summary>
        /// Date_Modified is optional like the effective dates elsewhere; an empty string leaves the
        /// parameter with no Value set.
        /// </summary>
        public string GetCallPlan(string Employee_id, string Date_Modified)
        {
            try
            {
                SqlParameter[] arrParam = new SqlParameter[4];
                arrParam[0] = new SqlParameter("@Employee_id", SqlDbType.Int, 4);
                arrParam[0].Value = Employee_id;
                arrParam[1] = new SqlParameter("@Date_Modified", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(Date_Modified))
                    arrParam[1].Value = Convert.ToDateTime(Date_Modified);
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "spcallplanlocalapp", arrParam).Tables[0]);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }

    }



}
