/*
 * Exposes service operations that read and write an employee's rows through stored procedures.
 * They return either a result table flattened to a string by Util.ConvertTOString or a
 * "true"/"false" flag. Most readers share one path: build SqlParameters from the string arguments,
 * parse an optional date with Convert.ToDateTime, call SqlHelper against the shared ConString,
 * then return table 0, or an empty string when no table came back. Location_INFO_Add stores raw
 * latitude and longitude, and Updatelocation later reads pending rows, resolves each coordinate
 * pair to an address through the geocoding service named by the MapServiceUrl setting, and writes
 * the address back. Methods differ in how failures reach the caller: some return the exception
 * text, some return an empty string or "false", and some throw a FaultException<MyFaultException>.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Data.SqlClient;
using System.Data;
using System.Web.Mail;
using System.Text;
using System.Net;
using System.IO;


namespace SELNENEX
{
    public partial class JALLALIO : IJALLALIO
    {
        /// <summary>
        /// Fetches unlocked DCR records for one employee and division on a given date. Slots are
        /// filled out of array order: slot 2 holds the date and slot 1 the division. Any exception,
        /// such as a non-numeric ID or an unparsable date, is returned as the full exception text
        /// instead of being thrown, so a caller gets either table text or error text from the same
        /// return value.
        /// </summary>
        public string GETDCRUNLOCKED(string EmployeeID, string ActivityDate,string Company_ID)
        {


            DataSet objdataset;

            try
            {
                SqlParameter[] objprm = new SqlParameter[3];
                objprm[0] = new SqlParameter("@Empid", SqlDbType.Int);
                // EmployeeID goes as a string into an Int parameter; SqlClient converts it when
                // the command runs, so a non-numeric value fails at execution and ends in the
                // catch.
                objprm[0].Value = EmployeeID;
                objprm[2] = new SqlParameter("@Activitydate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(ActivityDate))
                {
                    // Convert.ToDateTime parses with the server's current culture, so day/month
                    // order follows that setting; unparsable text throws FormatException.
                    objprm[2].Value = Convert.ToDateTime(ActivityDate);
                }
                objprm[1] = new SqlParameter("@Division_id", SqlDbType.Int);
                objprm[1].Value = Company_ID;


                objdataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "MRDCR_GETUNLOCKRECORD", objprm);
                // Returns "" only when the procedure produced no result set at all; a result set
                // with zero rows still goes through ConvertTOString.
                if(objdataset.Tables.Count>0)
                return Util.ConvertTOString(objdataset.Tables[0]);
				return "";
            }
            catch (Exception e)
            {
                return e.ToString();              
            }
        }




        /// <summary>
        /// Records one geotag for a call. Employee, DCR serial, call ID and both coordinates are
        /// required, while Document_ID, Activity_Date and Document_To are not checked. The result
        /// is the string "true" only when the insert reports at least one affected row. A missing
        /// required field returns "false" without touching the database, and any exception is also
        /// reduced to "false".
        /// </summary>
        public string Location_INFO_Add(string Employee_ID, string DCR_SLNO, string LCALL_ID, string Document_ID, string LAT, string LONG, string Activity_Date,string Document_To)
        {
            string IsInserted = "false";
            try
            {
                // Guard over the five required inputs; if any is null or empty the insert block is
                // skipped and the initial "false" is returned.
                if((!string.IsNullOrEmpty(Employee_ID))&&(!string.IsNullOrEmpty(DCR_SLNO))&&(!string.IsNullOrEmpty(LCALL_ID))&&(!string.IsNullOrEmpty(LAT))&&(!string.IsNullOrEmpty(LONG)))
                {


                SqlParameter[] objprm = new SqlParameter[8];
                objprm[0] = new SqlParameter("@EMployee_ID", SqlDbType.Int);
                objprm[0].Value = Employee_ID;
                objprm[1] = new SqlParameter("@DCR_SLNO", SqlDbType.Int);
                objprm[1].Value = DCR_SLNO;
                objprm[2] = new SqlParameter("@LCALL_ID", SqlDbType.Int);
                objprm[2].Value = LCALL_ID;
                objprm[3] = new SqlParameter("@Document_ID", SqlDbType.Int);
                // Document_ID is outside the guard, so it must still be numeric text: an empty or
                // non-numeric value fails when the Int parameter is converted at execution, and
                // the method returns "false".
                objprm[3].Value = Document_ID;
                // LAT and LONG are sent as strings into Decimal parameters and converted at
                // execution, so a non-numeric coordinate makes the whole call return "false".
                objprm[4] = new SqlParameter("@LAT", SqlDbType.Decimal);
                objprm[4].Value = LAT;
                objprm[5] = new SqlParameter("@LONG", SqlDbType.Decimal);
                objprm[5].Value = LONG;
                objprm[6] = new SqlParameter("@ActivityDate", SqlDbType.DateTime);
                // A blank date is stored as DBNull, giving SQL NULL in the row rather than a parse
                // failure.
                if (!string.IsNullOrEmpty(Activity_Date))
                {
                    objprm[6].Value = Convert.ToDateTime(Activity_Date);
                }
                else
                {
                    objprm[6].Value = System.DBNull.Value;
                }
                objprm[7] = new SqlParameter("@DocumentTo", SqlDbType.VarChar);
                objprm[7].Value = Document_To;


                int val = SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "inserttoLocationinfo", objprm);
                // Maps the affected-row count to the flag; e.g. 1 row gives "true" and 0 rows
                // gives "false". A procedure that suppresses row counts makes ExecuteNonQuery
                // return -1, which also yields "false".
                IsInserted = val > 0 ? "true" : "false";      
                }



            }
            catch (Exception ex)
            {
                // Exception details are discarded here; callers only ever see "true" or "false".
                IsInserted = "false";
            }
            return IsInserted;
        }


        /// <summary>
        /// Back-fills a readable address for an employee's stored coordinates. It loads rows from
        /// getrecordslocationinfo. For each row it requests reverse geocoding from the service at
        /// the MapServiceUrl app setting, takes the formatted_address of the first result, and
        /// writes it through updatelocationinfo keyed by document number, location call ID and
        /// document type. Nothing is returned; because the catch sits outside the loop, a failure
        /// on any row is logged and stops the remaining rows.
        /// </summary>
        public void Updatelocation(string Employee_ID)
        {
            try
            {
                SqlParameter[] objprm = new SqlParameter[1];
                objprm[0] = new SqlParameter("@Employee_ID", SqlDbType.Int);
                objprm[0].Value = Employee_ID;

                DataSet objdataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "getrecordslocationinfo", objprm);
                if (objdataset.Tables.Count > 0)
                {
                    if (objdataset.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objdataset.Tables[0].Rows)
                        {

                            // Builds base URL + geocode path + "lat,long"; e.g. LAT 12.5 and LONG
                            // 77.25 give
                            // ".../maps/api/geocode/xml?latlng=12.5,77.25&sensor=false". The
                            // coordinates come straight from the row's text form.
                            string url = System.Configuration.ConfigurationManager.AppSettings["MapServiceUrl"] + "/maps/api/geocode/xml?latlng=" + dr["LAT"].ToString() + "," + dr["LONG"].ToString() + "&sensor=false";
                            WebRequest request = WebRequest.Create(url);
                            // The using blocks dispose the response and reader on every iteration,
                            // so each request's connection is released before the next row is
                            // processed.
                            using (WebResponse response = request.GetResponse())
                            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                            {

                                DataSet ds = new DataSet();
                                // ReadXml infers tables from element names, so each repeated
                                // result element in the reply becomes a row of a table named
                                // "result".
                                ds.ReadXml(reader);
                                // No result table means the reply carried no address; the row is
                                // skipped and its stored location is not updated.
                                if (ds.Tables["result"] == null)
                                    continue;
                                // Only the first row of the result table is used, even when the
                                // reply lists several addresses.
                                string formattedAddress = ds.Tables["result"].Rows[0]["formatted_address"].ToString();





                                SqlParameter[] objprm1 = new SqlParameter[5];
                                objprm1[0] = new SqlParameter("@Employee_ID", SqlDbType.Int);
                                objprm1[0].Value = Employee_ID;
                                objprm1[1] = new SqlParameter("@Document_Number", SqlDbType.Int);
                                // Key values are read as text and converted with Convert.ToInt32;
                                // a DBNull key prints as an empty string, which throws
                                // FormatException and aborts the rest of the loop.
                                objprm1[1].Value = Convert.ToInt32(dr["Document_Number"].ToString());
                                objprm1[2] = new SqlParameter("@Location_Call_ID", SqlDbType.Int);
                                objprm1[2].Value = Convert.ToInt32(dr["Location_Call_ID"].ToString());
                                objprm1[3] = new SqlParameter("@Document_Type_ID", SqlDbType.Int);
                                objprm1[3].Value = Convert.ToInt32(dr["Document_Type_ID"].ToString());
                                // The address is sent through a VarChar parameter sized at 8000
                                // characters.
                                objprm1[4] = new SqlParameter("@LocationInfo", SqlDbType.VarChar, 8000);
                                objprm1[4].Value = formattedAddress;
                                // Each row is updated with its own call, so rows already written
                                // stay updated if a later row fails.
                                SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "updatelocationinfo", objprm1);
                            }
                        }


                    }
                }


            }
            catch (Exception ex)
            {
                // Only the exception message is logged, prefixed by the current time, with no
                // separator before the method name.
                Log.logData(DateTime.Now.ToString() + "Updatelocation " + ex.Message);
            }
        }
       


        /// <summary>
        /// Reads doctor potential rows for an employee as of an optional date, passing DBNull when
        /// the date is blank. There is no try block, so a bad ID, a bad date or a database error
        /// propagates to the caller. Tables[0] is read without first checking that a table exists.
        /// </summary>
        public string GETDoctorPotenial(string EmployeeID,string EffectiveDate)
        {

            SqlParameter[] objprm = new SqlParameter[2];
            objprm[0] = new SqlParameter("@Employee_ID", SqlDbType.Int, 4);
            objprm[0].Value = EmployeeID;
            objprm[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime, 8);
            if (!string.IsNullOrEmpty(EffectiveDate))
            {
                 objprm[1].Value = Convert.ToDateTime(EffectiveDate);
            }
            else
            {
                objprm[1].Value = System.DBNull.Value;
            }

            DataSet objdataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "getDoctorPotentialDoctorLocalI", objprm);
            return Util.ConvertTOString(objdataset.Tables[0]);
        }

        /// <summary>
        /// Lists doctors by hospital for an employee. Parameter, conversion and database failures
        /// are rethrown as FaultException&lt;MyFaultException&gt;, with the original message
        /// appended to Reason, so the caller receives a typed fault rather than text. A successful
        /// call that returns no result set yields "".
        /// </summary>
        public string GetDOCTORHOSPITAL(string EmployeeID, string EffectiveDate)
        {
            DataSet objdataset;
            try
            {
                SqlParameter[] objprm = new SqlParameter[4];
                objprm[0] = new SqlParameter("@EmployeeID", SqlDbType.Int, 4);
                objprm[0].Value = EmployeeID;
                objprm[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime, 8);
                if (!string.IsNullOrEmpty(EffectiveDate))
                {
                    objprm[1].Value = Convert.ToDateTime(EffectiveDate);
                }


                objdataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "getDoctorListHospital", objprm);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
            // Reached only when the try succeeded, because the catch always throws; that is why
            // objdataset is definitely assigned here.
            if (objdataset.Tables.Count > 0)
            {
                return Util.ConvertTOString(objdataset.Tables[0]);
            }
            else
            {
                return "";
            }
        }
        #region Call activity local
        /// <summary>
        /// Returns the local call-plan activity table for an employee. An empty EmployeeID
        /// short-circuits to "" without a database call. Other failures become a FaultException,
        /// and an absent result set gives "".
        /// </summary>
        public string GetCallPlanActivity(string EmployeeID, string EffectiveDate)
        {
            if (string.IsNullOrEmpty(EmployeeID))
            {
                return "";
            }
            else
            {
                DataSet objdataset;
                try
                {
                    SqlParameter[] objprm = new SqlParameter[4];
                    objprm[0] = new SqlParameter("@EmployeeID", SqlDbType.Int, 4);
                    objprm[0].Value = EmployeeID;
                    objprm[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime, 8);
                    if (!string.IsNullOrEmpty(EffectiveDate))
                    {
                        objprm[1].Value = Convert.ToDateTime(EffectiveDate);
                    }




                    objdataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "getCallPlanActivitylocal", objprm);
                }
                catch (Exception ex)
                {
                    throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
                }
                if (objdataset.Tables.Count > 0)
                {
                    return Util.ConvertTOString(objdataset.Tables[0]);
                }
                else
                {
                    return "";
                }
            }
        }


        #endregion


        #region Call Plan Category
        /// <summary>
        /// Follows the same flow as GetCallPlanActivity but runs getCallPlanCategorylocal: an empty
        /// EmployeeID returns "", a failure throws a FaultException, and a missing result set
        /// returns "".
        /// </summary>
        public string GetCallPlanCategory(string EmployeeID, string EffectiveDate)
        {
            if (string.IsNullOrEmpty(EmployeeID))
            {
                return "";
            }
            else
            {
                DataSet objdataset;
                try
                {
                    SqlParameter[] objprm = new SqlParameter[4];
                    objprm[0] = new SqlParameter("@EmployeeID", SqlDbType.Int, 4);
                    objprm[0].Value = EmployeeID;
                    objprm[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime, 8);
                    if (!string.IsNullOrEmpty(EffectiveDate))
                    {
                        objprm[1].Value = Convert.ToDateTime(EffectiveDate);
                    }




                    objdataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "getCallPlanCategorylocal", objprm);
                }
                catch (Exception ex)
                {
                    throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
                }
                if (objdataset.Tables.Count > 0)
                {
                    return Util.ConvertTOString(objdataset.Tables[0]);
                }
                else
                {
                    return "";
                }
            }
        }
        #endregion


        /// <summary>
        /// Reads the campaigns listed for implementation by the employee as of an optional date.
        /// Errors are swallowed, so the caller cannot tell a failure from an absence of data.
        /// </summary>
        public string GetCampaignPlanningList(string EmployeeID, string EffectiveDate)
        {

            // Starting with an empty DataSet matters: when the catch swallows an exception, the
            // Tables.Count check below sees zero tables and returns "" instead of dereferencing an
            // unassigned result.
            DataSet objdataset = new DataSet();
            try
            {
                SqlParameter[] objprm = new SqlParameter[4];
                objprm[0] = new SqlParameter("@Employee_ID", SqlDbType.Int, 4);
                objprm[0].Value = EmployeeID;
                objprm[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime, 8);
                if (!string.IsNullOrEmpty(EffectiveDate))
                {
                    objprm[1].Value = Convert.ToDateTime(EffectiveDate);
                }

                // The procedure name carries the Campaign schema prefix, so it resolves in that
                // schema rather than the caller's default schema.
                objdataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "Campaign.getCampaignlistForimplement", objprm);
            }
            catch (Exception ex)
            {

            }
            if (objdataset.Tables.Count > 0)
            {
                return Util.ConvertTOString(objdataset.Tables[0]);
            }
            else
            {
                return "";
            }
        }
        #region EDetailing Groups
        /// <summary>
        /// Returns the e-detailing group table for an employee. This and the other EDetailing
        /// readers below use the same swallow-and-return-empty pattern as GetCampaignPlanningList:
        /// any date-parse, conversion or database error yields "".
        /// </summary>
        public string GetEdetailGroups(string EmployeeID, string EffectiveDate)
        {
            DataSet objdataset = new DataSet();
            try
            {
                SqlParameter[] objprm = new SqlParameter[4];
                objprm[0] = new SqlParameter("@Employee_ID", SqlDbType.Int, 4);
                objprm[0].Value = EmployeeID;
                objprm[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime, 8);
                if (!string.IsNullOrEmpty(EffectiveDate))
                {
                    objprm[1].Value = Convert.ToDateTime(EffectiveDate);
                }
                objdataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "EDetailing.GetGROUPS", objprm);
            }
            catch (Exception ex)
            {

            }
            if (objdataset.Tables.Count > 0)
            {
                return Util.ConvertTOString(objdataset.Tables[0]);
            }
            else
            {
                return "";
            }
        }
        #endregion


        #region EDetailing Detailing To
        /// <summary>
        /// Reads the "detailing to" table from EDetailing.GetDetailingToLocal; an error and an
        /// absent result set both return "".
        /// </summary>
        public string GetEdetailDetailingTo(string EmployeeID, string EffectiveDate)
        {
            DataSet objdataset = new DataSet();
            try
            {
                SqlParameter[] objprm = new SqlParameter[4];
                objprm[0] = new SqlParameter("@Employee_ID", SqlDbType.Int, 4);
                objprm[0].Value = EmployeeID;
                objprm[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime, 8);
                if (!string.IsNullOrEmpty(EffectiveDate))
                {
                    objprm[1].Value = Convert.ToDateTime(EffectiveDate);
                }
                objdataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "EDetailing.GetDetailingToLocal", objprm);
            }
            catch (Exception ex)
            {

            }
            if (objdataset.Tables.Count > 0)
            {
                return Util.ConvertTOString(objdataset.Tables[0]);
            }
            else
            {
                return "";
            }
        }
        #endregion


        #region EDetailing Detailing Filetype
        /// <summary>
        /// Reads the e-detailing file type list from EDetailing.GetFILETYPELocal, returning "" on
        /// any failure.
        /// </summary>
        public string GetEdetailFILETYPE(string EmployeeID, string EffectiveDate)
        {
            DataSet objdataset = new DataSet();
            try
            {
                SqlParameter[] objprm = new SqlParameter[4];
                objprm[0] = new SqlParameter("@Employee_ID", SqlDbType.Int, 4);
                objprm[0].Value = EmployeeID;
                objprm[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime, 8);
                if (!string.IsNullOrEmpty(EffectiveDate))
                {
                    objprm[1].Value = Convert.ToDateTime(EffectiveDate);
                }
                objdataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "EDetailing.GetFILETYPELocal", objprm);
            }
            catch (Exception ex)
            {

            }
            if (objdataset.Tables.Count > 0)
            {
                return Util.ConvertTOString(objdataset.Tables[0]);
            }
            else
            {
                return "";
            }
        }
        #endregion

        

        #region EDetailing Speciality Mapping
        /// <summary>
        /// Reads the e-detailing speciality mapping for the employee and date from
        /// EDetailing.GETSpecialityMapping; failures give "".
        /// </summary>
        public string GetEdetailSpecialityMapping(string EmployeeID, string EffectiveDate)
        {
            DataSet objdataset = new DataSet();
            try
            {
                SqlParameter[] objprm = new SqlParameter[4];
                objprm[0] = new SqlParameter("@Employee_ID", SqlDbType.Int, 4);
                objprm[0].Value = EmployeeID;
                objprm[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime, 8);
                if (!string.IsNullOrEmpty(EffectiveDate))
                {
                    objprm[1].Value = Convert.ToDateTime(EffectiveDate);
                }
                objdataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "EDetailing.GETSpecialityMapping", objprm);
            }
            catch (Exception ex)
            {

            }
            if (objdataset.Tables.Count > 0)
            {
                return Util.ConvertTOString(objdataset.Tables[0]);
            }
            else
            {
                return "";
            }
        }
        #endregion


        #region EDetailing brand Mapping
        /// <summary>
        /// Reads the e-detailing brand mapping from EDetailing.GETBrandMapping with the same
        /// parameters and the same "" on failure.
        /// </summary>
        public string GetEdetailBrandMapping(string EmployeeID, string EffectiveDate)
        {
            DataSet objdataset = new DataSet();
            try
            {
                SqlParameter[] objprm = new SqlParameter[4];
                objprm[0] = new SqlParameter("@Employee_ID", SqlDbType.Int, 4);
                objprm[0].Value = EmployeeID;
                objprm[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime, 8);
                if (!string.IsNullOrEmpty(EffectiveDate))
                {
                    objprm[1].Value = Convert.ToDateTime(EffectiveDate);
                }
                objdataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "EDetailing.GETBrandMapping", objprm);
            }
            catch (Exception ex)
            {

            }
            if (objdataset.Tables.Count > 0)
            {
                return Util.ConvertTOString(objdataset.Tables[0]);
            }
            else
            {
                return "";
            }
        }
        #endregion


        #region EDetailing Contents local
        /// <summary>
        /// Reads the employee's local e-detailing contents from EDetailing.GetContentsLocal;
        /// failures give "".
        /// </summary>
        public string GetEdetailContentsLocal(string EmployeeID, string EffectiveDate)
        {
            DataSet objdataset = new DataSet();
            try
            {
                SqlParameter[] objprm = new SqlParameter[4];
                objprm[0] = new SqlParameter("@Employee_ID", SqlDbType.Int, 4);
                objprm[0].Value = EmployeeID;
                objprm[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime, 8);
                if (!string.IsNullOrEmpty(EffectiveDate))
                {
                    objprm[1].Value = Convert.ToDateTime(EffectiveDate);
                }
                objdataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "EDetailing.GetContentsLocal", objprm);
            }
            catch (Exception ex)
            {

            }
            if (objdataset.Tables.Count > 0)
            {
                return Util.ConvertTOString(objdataset.Tables[0]);
            }
            else
            {
                return "";
            }
        }
        #endregion




        #region EDetailing Contents local all
        /// <summary>
        /// Has the same call shape as GetEdetailContentsLocal; the two differ only in running
        /// EDetailing.GetContentsLocalAll.
        /// </summary>
        public string GetEdetailContentsLocalAll(string EmployeeID, string EffectiveDate)
        {
            DataSet objdataset = new DataSet();
            try
            {
                SqlParameter[] objprm = new SqlParameter[4];
                objprm[0] = new SqlParameter("@Employee_ID", SqlDbType.Int, 4);
                objprm[0].Value = EmployeeID;
                objprm[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime, 8);
                if (!string.IsNullOrEmpty(EffectiveDate))
                {
                    objprm[1].Value = Convert.ToDateTime(EffectiveDate);
                }
                objdataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "EDetailing.GetContentsLocalAll", objprm);
            }
            catch (Exception ex)
            {

            }
            if (objdataset.Tables.Count > 0)
            {
                return Util.ConvertTOString(objdataset.Tables[0]);
            }
            else
            {
                return "";
            }
        }
        #endregion


        #region EDetailing FEEDBACK
        /// <summary>
        /// Reads e-detailing feedback entries from EDetailing.GetFEEDBACKLocal for the employee and
        /// date; failures give "".
        /// </summary>
        public string GetFEEDBACKINFO(string EmployeeID, string EffectiveDate)
        {
            DataSet objdataset = new DataSet();
            try
            {
                SqlParameter[] objprm = new SqlParameter[4];
                objprm[0] = new SqlParameter("@Employee_ID", SqlDbType.Int, 4);
                objprm[0].Value = EmployeeID;
                objprm[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime, 8);
                if (!string.IsNullOrEmpty(EffectiveDate))
                {
                    objprm[1].Value = Convert.ToDateTime(EffectiveDate);
                }


                objdataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "EDetailing.GetFEEDBACKLocal", objprm);
            }
            catch (Exception ex)
            {

            }
            if (objdataset.Tables.Count > 0)
            {
                return Util.ConvertTOString(objdataset.Tables[0]);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Writes one e-detailing record for a doctor call: the brand and content shown, TIME as an
        /// integer, and the feedback chosen. Every argument is optional, and an empty value becomes
        /// SQL NULL, leaving the procedure to decide which fields are mandatory. Returns "true"
        /// when at least one row is affected and "false" otherwise. When conversion or the insert
        /// fails, it returns the exception text instead.
        /// </summary>
        public string INSERTEDETAILEDDATA(string Employee_ID,string DCR_SLNO,string DOCTOR_SL_NO,string DCRDOCTOR_SLNO,string BRANDID,string TIME,string Activity_Date,string CONTENTID,string FEEDBCKID)
        {
            try
            {
                SqlParameter[] objprm = new SqlParameter[9];
                objprm[0] = new SqlParameter("@Employee_ID", SqlDbType.Int);
                // Each Int field follows one rule: null or "" maps to DBNull, and anything else is
                // passed as text and converted to int when the command runs, so a value such as
                // "abc" fails at execution and its exception text is returned.
                if (string.IsNullOrEmpty(Employee_ID))
                {
                    objprm[0].Value = System.DBNull.Value;
                }
                else
                {
                    objprm[0].Value = Employee_ID;
                }
                objprm[1] = new SqlParameter("@DCR_SLNO", SqlDbType.Int);
                if (string.IsNullOrEmpty(DCR_SLNO))
                {
                    objprm[1].Value = System.DBNull.Value;
                }
                else
                {
                    objprm[1].Value = DCR_SLNO;
                }
              
                objprm[2] = new SqlParameter("@DOCTOR_SL_NO", SqlDbType.Int);
                if (string.IsNullOrEmpty(DOCTOR_SL_NO))
                {
                    objprm[2].Value = System.DBNull.Value;
                }
                else
                {
                    objprm[2].Value = DOCTOR_SL_NO;
                }


                objprm[3] = new SqlParameter("@DCRDOCTOR_SLNO", SqlDbType.Int);
                if (string.IsNullOrEmpty(DCRDOCTOR_SLNO))
                {
                    objprm[3].Value = System.DBNull.Value;
                }
                else
                {
                    objprm[3].Value = DCRDOCTOR_SLNO;
                }


               
                objprm[4] = new SqlParameter("@BRANDID", SqlDbType.Int);
                if (string.IsNullOrEmpty(BRANDID))
                {
                    objprm[4].Value = System.DBNull.Value;
                }
                else
                {
                    objprm[4].Value = BRANDID;
                }
                
                objprm[5] = new SqlParameter("@TIME", SqlDbType.Int);
                if (string.IsNullOrEmpty(TIME))
                {
                    objprm[5].Value = System.DBNull.Value;
                }
                else
                {
                    objprm[5].Value = TIME;
                }


                
                objprm[6] = new SqlParameter("@Activity_Date", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(Activity_Date))
                {
                    objprm[6].Value = Convert.ToDateTime(Activity_Date);
                }
                else
                {
                    objprm[6].Value = System.DBNull.Value;
                }
                objprm[7] = new SqlParameter("@CONTENTID", SqlDbType.Int);
                if (string.IsNullOrEmpty(CONTENTID))
                {
                    objprm[7].Value = System.DBNull.Value;
                }
                else
                {
                    objprm[7].Value = CONTENTID;
                }
                objprm[8] = new SqlParameter("@FEEDBCKID", SqlDbType.Int);
                if (string.IsNullOrEmpty(FEEDBCKID))
                {
                    objprm[8].Value = System.DBNull.Value;
                }
                else
                {
                    objprm[8].Value = FEEDBCKID;
                }



                int val = SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "EDetailing.insertDCREDetailLocal", objprm);
                // E.g. an insert touching 1 row returns "true", and 0 rows returns "false".
                return val > 0 ? "true" : "false";      

            }

            catch (Exception ex)
            {
                // Returns the full exception text including the stack trace, so the result is not
                // limited to "true"/"false".
                return ex.ToString();
            }
        }
        #endregion


        #region Closing Stock

        /// <summary>
        /// Reads stock rows from sales.getopeninstock for the employee and optional date; errors
        /// are swallowed and give "".
        /// </summary>
        public string GetClosingStock(string EmployeeID, string EffectiveDate)
        {
            DataSet objdataset = new DataSet();
            try
            {
                SqlParameter[] objprm = new SqlParameter[4];
                objprm[0] = new SqlParameter("@Employee_ID", SqlDbType.Int, 4);
                objprm[0].Value = EmployeeID;
                objprm[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime, 8);
                if (!string.IsNullOrEmpty(EffectiveDate))
                {
                    objprm[1].Value = Convert.ToDateTime(EffectiveDate);
                }
               
                objdataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "sales.getopeninstock", objprm);
            }
            catch (Exception ex)
            {

            }
            if (objdataset.Tables.Count > 0)
            {
                return Util.ConvertTOString(objdataset.Tables[0]);
            }
            else
            {
                return "";
            }
        }

        #endregion


        #region Seconday Sales Last Entry

        /// <summary>
        /// Lists the secondary sales entries the employee has already made. No date is passed, and
        /// any error or missing result set returns "".
        /// </summary>
        public string GetSecondarySalesLastEntry(string EmployeeID)
        {
            DataSet objdataset = new DataSet();
            try
            {
                SqlParameter[] objprm = new SqlParameter[4];
                objprm[0] = new SqlParameter("@EmployeeID", SqlDbType.Int, 4);
                objprm[0].Value = EmployeeID;


                objdataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "getSecondarysalesEnteredList", objprm);
            }
            catch (Exception ex)
            {

            }
            if (objdataset.Tables.Count > 0)
            {
                return Util.ConvertTOString(objdataset.Tables[0]);
            }
            else
            {
                return "";
            }
        }

        #endregion



        #region spGetHospital

        /// <summary>
        /// Reads hospitals for an employee through the procedure of the same name. Tables[0] is
        /// read directly inside the try, so a missing result set raises an exception. Like any
        /// other failure, it is rethrown as a FaultException with the message in Reason.
        /// </summary>
        public string spGetHospital(string EmployeeID, string EffectiveDate)
        {


            try
            {
                SqlParameter[] objprm = new SqlParameter[2];
                objprm[0] = new SqlParameter("@EmployeeID", SqlDbType.Int, 4);
                objprm[0].Value = EmployeeID;
                objprm[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime, 8);
                if (!string.IsNullOrEmpty(EffectiveDate))
                {
                    objprm[1].Value = Convert.ToDateTime(EffectiveDate);
                }
                
              
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "spGetHospital", objprm).Tables[0]);

            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }
        #endregion



        #region validateProduct

        /// <summary>
        /// Runs SP_Samples_validate for the employee and optional date and returns its first table.
        /// Every failure, including a missing result set inside the try, is swallowed and returns
        /// "".
        /// </summary>
        public string validateProduct(string EmployeeID, string EffectiveDate)
        {


            try
            {
                SqlParameter[] objprm = new SqlParameter[2];
                objprm[0] = new SqlParameter("@EmployeeID", SqlDbType.Int, 4);
                objprm[0].Value = EmployeeID;
                objprm[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime, 8);
                if (!string.IsNullOrEmpty(EffectiveDate))
                {
                    objprm[1].Value = Convert.ToDateTime(EffectiveDate);
                }


                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "SP_Samples_validate", objprm).Tables[0]);

            }
            catch (Exception ex)
            {
                return "";
            }
        }

        #endregion

        #region checkRcpaEntry  

        /// <summary>
        /// Checks RCPA entries for an employee in a given month and year, all three passed as text
        /// into Int parameters. A failure during execution returns only ex.Message.
        /// </summary>
        public string  checkRcpaEntry(string EmployeeID, string Month, string Year)
        {
            DataSet objdataset;



            try
            {
                SqlParameter[] objprm = new SqlParameter[3];
                objprm[0] = new SqlParameter("@Employee_id", SqlDbType.Int, 4);
                objprm[0].Value = EmployeeID;
                objprm[1] = new SqlParameter("@Month", SqlDbType.Int, 4);
                objprm[1].Value = Month;
                objprm[2] = new SqlParameter("@Year", SqlDbType.Int, 5);
                objprm[2].Value = Year;



                objdataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "Rcpa.SP_checkRcpaEntry ", objprm);
                


            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            // Table 0 is read outside the try with no count check, so a procedure returning no
            // result set throws IndexOutOfRangeException to the caller here.
            return Util.ConvertTOString(objdataset.Tables[0]);     
        }
        #endregion






        #region Joint Work Functions


        /// <summary>
        /// Returns the territories for a manager's daily call report from
        /// DIServices.spgetterritoryfordcrmanager; the brackets quote the procedure name. An
        /// exception during execution returns its message, and table 0 is read outside the try.
        /// </summary>
        public string GetTerritoryEmployeeWiseMGR(string EmployeeID)
        {
            DataSet objdataset;



            try
            {
                SqlParameter[] objprm = new SqlParameter[1];
                objprm[0] = new SqlParameter("@employeeid", SqlDbType.Int, 4);
                objprm[0].Value = EmployeeID;



                objdataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "DIServices.[spgetterritoryfordcrmanager]", objprm);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            return Util.ConvertTOString(objdataset.Tables[0]);     
              

        }



        /// <summary>
        /// Lists employees of the selected territory for joint work with the given employee.
        /// TERRITORY_ID is passed as VarChar text of up to 100 characters, unlike the numeric
        /// employee ID. Execution failures return the exception message.
        /// </summary>
        public string GetEmployeesTerritoryWiseMGR(string TERRITORY_ID, string Employee_Id)
        {

            
            DataSet objdataset;



            try
            {
                SqlParameter[] objprm = new SqlParameter[2];
                objprm[0] = new SqlParameter("@selected_TERRITORY_ID", SqlDbType.VarChar, 100);
                objprm[0].Value = TERRITORY_ID;
                objprm[1] = new SqlParameter("@employee_id", SqlDbType.Int, 4);
                objprm[1].Value = Employee_Id;
                

                objdataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "DIServices.[spgetemployeeterritorywisejointwork]", objprm);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            return Util.ConvertTOString(objdataset.Tables[0]);     
            
        }


        #endregion


        #region GetSpecialityBrand
        /// <summary>
        /// Returns the speciality-to-brand mapping for the employee with no error handling:
        /// conversion, database and missing-table exceptions all reach the caller.
        /// </summary>
        public string GetSpecialityBrandMapping(string Employee_id)
        {
            
            SqlParameter[] objprm = new SqlParameter[1];
            objprm[0] = new SqlParameter("@Employee_id", SqlDbType.Int);
            objprm[0].Value = Employee_id;
            return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "GetSpecialityBrandMapping", objprm).Tables[0]);

        }



        #endregion


        #region GetNotification
        /// <summary>
        /// Returns the notification count table from getNotificationCount. No result set gives "",
        /// and any failure returns the full exception text.
        /// </summary>
        public string GetNotificationCount(string Employee_id)
        {
            DataSet objdataset;
            try
            {
                SqlParameter[] objprm = new SqlParameter[1];
                objprm[0] = new SqlParameter("@EmployeeId", SqlDbType.Int, 4);
                objprm[0].Value = Employee_id;

                objdataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "getNotificationCount", objprm);
                if (objdataset.Tables.Count > 0)
                    return Util.ConvertTOString(objdataset.Tables[0]);
                else
                    return "";

            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }
        #endregion

        #region GetNotificationdetails
        /// <summary>
        /// Has the same shape as GetNotificationCount but returns the notification list from
        /// GetNotifications_app.
        /// </summary>
        public string GetNotificationdetails(string Employee_id)
        {
            DataSet objdataset;
            try
            {
                SqlParameter[] objprm = new SqlParameter[1];
                objprm[0] = new SqlParameter("@EmployeeId", SqlDbType.Int, 4);
                objprm[0].Value = Employee_id;

                objdataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "GetNotifications_app", objprm);
                if (objdataset.Tables.Count > 0)
                    return Util.ConvertTOString(objdataset.Tables[0]);
                else
                    return "";

            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }
        #endregion

        #region UpdateNotificationacknowledge
        /// <summary>
        /// Marks one notification as acknowledged. The flag is "true" only when exactly one row
        /// changes: 1 gives "true", while 0 or 2 both give "false". Failures, including a
        /// non-numeric NotificationId, throw a FaultException with the message in Reason.
        /// </summary>
        public string UpdateNotificationacknowledge(string NotificationId)
        {
            try
            {
                SqlParameter[] objprm = new SqlParameter[1];
                objprm[0] = new SqlParameter("@NotificationId", SqlDbType.Int, 4);
                objprm[0].Value = NotificationId;



                return SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "UpdateNotificationacknowledge", objprm)==1?"true":"false";


            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException { Reason = "Some Error " + ex.Message });
            }
        }



        #endregion


    }

    
}
