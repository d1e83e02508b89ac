/*
 * Writes a field employee's daily-report entries to SQL Server through stored procedures, and
 * reads back two lists. The entries are the day's report header (single and manager forms), admin
 * activities, meeting minutes with their project-task rows, product sample lines, stockist calls
 * and hospital calls. Each method builds a SqlParameter array from its string arguments and passes
 * it to SqlHelper with ConString. Write methods answer "true" only when the procedure reports
 * exactly one affected row, and "false" for any other count. On failure, some methods return the
 * exception text and others log and throw a FaultException<MyFaultException>, so callers must
 * handle both a non-boolean string and a fault.
 */
using System;
using System.ServiceModel;
using System.Net.Mail;
using System.Data;
using System.Data.SqlClient;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using System.Web.ApplicationServices;


namespace SELNENEX
{
    public partial class JALLALIO : IJALLALIO
    {
        /// <summary>
        /// Saves one admin or other-activity entry for a report. The array has fifteen slots, but
        /// only indexes 0 to 6 are set, and the rest stay null.
        /// </summary>
        public string Admin_Report_Insert_otherActivity(string DCR_SLNO, string Employee_id, string place, string ActivityDate, string Admin_Work, string Admin_WorkWith, string OtherActvity)
        {
            try
            {
                SqlParameter[] parammaster = new SqlParameter[15];
                parammaster[0] = new SqlParameter("@DCR_SLNO", SqlDbType.VarChar, 100);
                parammaster[0].Value = DCR_SLNO;
                parammaster[1] = new SqlParameter("@Employee_id", SqlDbType.VarChar, 100);
                parammaster[1].Value = Employee_id;
                parammaster[2] = new SqlParameter("@ActivityDate", SqlDbType.VarChar, 100);
                parammaster[2].Value = ActivityDate;
                parammaster[3] = new SqlParameter("@Admin_Work", SqlDbType.VarChar, 100);
                parammaster[3].Value = Admin_Work;
                parammaster[4] = new SqlParameter("@Admin_WorkWith", SqlDbType.VarChar, 100);
                parammaster[4].Value = Admin_WorkWith;
                parammaster[5] = new SqlParameter("@otherActivity", SqlDbType.VarChar, 100);
                parammaster[5].Value = OtherActvity;
                parammaster[6] = new SqlParameter("@place", SqlDbType.VarChar, 100);
                parammaster[6].Value = place;
                // The affected-row count is compared with 1. A procedure that inserts one row
                // yields "true", while one that touches no rows, or inserts two, yields "false".
                return SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "sp_Admin_Report_localapp_OtherActivity", parammaster) == 1 ? "true" : "false";
            }
            catch (Exception ex)
            {
                // Errors come back as the plain message string, not as a fault. The return value
                // is therefore "true", "false" or arbitrary error text, so checking only for
                // "false" misses errors.
                return ex.Message;
            }
        }
        /// <summary>
        /// Saves a minutes-of-meeting entry. When flag is "plan", the packed ProjectTask rows are
        /// written first through MomProjectspilit, and only then is the meeting row inserted. For
        /// any other flag, ProjectTask is ignored.
        /// </summary>
        public string MoMeeting(string DCR_SLNO, string Employee_id, string ActivityDate, string place, string Org_Attendee, string No_oF_Attendee, string Objective_Meeting, string Points_Meeting, string MIS_Data, string MIS_Data_desc, string ProjectTask, string Other_Activity, string flag)
        {
            try
            {
                SqlParameter[] parammaster = new SqlParameter[13];
                parammaster[0] = new SqlParameter("@DCR_SLNO", SqlDbType.VarChar, 100);
                parammaster[0].Value = DCR_SLNO;
                parammaster[1] = new SqlParameter("@Employee_id", SqlDbType.VarChar, 100);
                parammaster[1].Value = Employee_id;
                parammaster[2] = new SqlParameter("@ActivityDate", SqlDbType.VarChar, 100);
                parammaster[2].Value = ActivityDate;
                parammaster[3] = new SqlParameter("@MIS_Data", SqlDbType.VarChar, 100);
                parammaster[3].Value = MIS_Data;
                parammaster[4] = new SqlParameter("@Other_Activity", SqlDbType.VarChar, 100);
                parammaster[4].Value = Other_Activity;
                parammaster[5] = new SqlParameter("@place", SqlDbType.VarChar, 100);
                parammaster[5].Value = place;
                parammaster[6] = new SqlParameter("@Org_Attendee", SqlDbType.VarChar, 100);
                parammaster[6].Value = Org_Attendee;
                parammaster[7] = new SqlParameter("@No_oF_Attendee", SqlDbType.VarChar, 100);
                parammaster[7].Value = No_oF_Attendee;
                parammaster[8] = new SqlParameter("@Objective_Meeting", SqlDbType.VarChar, 100);
                parammaster[8].Value = Objective_Meeting;
                parammaster[9] = new SqlParameter("@MIS_Data_desc", SqlDbType.VarChar, 100);
                parammaster[9].Value = MIS_Data_desc;
                parammaster[10] = new SqlParameter("@Points_Meeting", SqlDbType.VarChar, 100);
                parammaster[10].Value = Points_Meeting;
                // The comparison is ordinal and case-sensitive, so "Plan" or "PLAN" skip the
                // project rows. This call sits inside the try, so if any project row fails to
                // parse or insert, the meeting insert below never runs and the exception message
                // is returned. Rows sent by earlier iterations have already gone out in their own
                // calls.
                if (flag== "plan")
                {
                    MomProjectspilit(DCR_SLNO, Employee_id, ActivityDate, ProjectTask);
                }
              
                // This is the meeting insert, with eleven of its thirteen slots filled.
                return SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "sp_Minutes_oF_Meeting_OtherActivity", parammaster) == 1 ? "true" : "false";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        public string MomReport_Update(string Employee_id)
        {
            try
            {
                SqlParameter[] parammaster = new SqlParameter[]{new SqlParameter("@employee_id", SqlDbType.Int, 4)
            ,null,null,null};
                // @employee_id is typed Int while the argument is a string, so the value is
                // converted when the command runs. A non-numeric or empty string such as "abc"
                // fails there, and the exception message is returned from the catch.
                parammaster[0].Value = Employee_id;
                parammaster[1] = new SqlParameter("@flag", SqlDbType.VarChar, 100);
                parammaster[1].Value = DBNull.Value;
                parammaster[2] = new SqlParameter("@slno", SqlDbType.VarChar, 100);
                parammaster[2].Value = DBNull.Value;
                parammaster[3] = new SqlParameter("@status", SqlDbType.VarChar, 100);
                parammaster[3].Value = DBNull.Value;
                // Tables[0] needs the procedure to return at least one result set. If it returns
                // none, the indexer throws and its message is returned.
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "sp_Mom_Get_update_Project_plan", parammaster).Tables[0]);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Splits a packed ProjectTask string into rows on '$' and each row into fields on '|'. It
        /// then inserts one project-task row per entry, each tagged with the meeting's DCR_SLNO,
        /// Employee_id and ActivityDate. Example: "5|P1|A1|D1|R1|S1|ok$6|P2|A2|D2|R2|S2|" gives two
        /// calls, and the second row's trailing empty remark is sent as "". There is no try here,
        /// so any exception goes to the caller.
        /// </summary>
        void MomProjectspilit(string DCR_SLNO, string Employee_id, string ActivityDate, string ProjectTask)
        {
            
            // RemoveEmptyEntries drops empty rows, so a leading, trailing or doubled '$' adds no
            // call. An empty ProjectTask makes no calls, while a null one throws a
            // NullReferenceException.
            foreach (var row in ProjectTask.Split(new[] { '$' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Each row needs at least seven fields, indexes 0 through 6. A row with fewer,
                // such as "5|P1|A1", throws IndexOutOfRangeException when fields[3] is read.
                // Fields past the seventh are ignored, and empty fields are kept because this
                // split does not remove them.
                var fields = row.Split('|');
                // fields[0] goes to @employeeid, separately from the meeting's own Employee_id
                // sent as @Employee_id in slot 9. Slot 2 and slots 11 to 14 stay null.
                SqlParameter[] parammaster = new SqlParameter[15];
                parammaster[0] = new SqlParameter("@employeeid", SqlDbType.VarChar, 100);
                parammaster[0].Value = fields[0];
                parammaster[1] = new SqlParameter("@PTPPLAN", SqlDbType.VarChar, 100);
                parammaster[1].Value = fields[1];
                parammaster[3] = new SqlParameter("@ACTPlan", SqlDbType.VarChar, 100);
                parammaster[3].Value = fields[2];
                parammaster[4] = new SqlParameter("@Deadline", SqlDbType.VarChar, 100);
                parammaster[4].Value = fields[3];
                parammaster[5] = new SqlParameter("@ResPerson", SqlDbType.VarChar, 100);
                parammaster[5].Value = fields[4];
                parammaster[6] = new SqlParameter("@CurrentStatus", SqlDbType.VarChar, 100);
                parammaster[6].Value = fields[5];
                parammaster[7] = new SqlParameter("@otherRemarks", SqlDbType.VarChar, 100);
                parammaster[7].Value = fields[6];
                parammaster[8] = new SqlParameter("@DCR_SLNO", SqlDbType.VarChar, 100);
                parammaster[8].Value = DCR_SLNO;
                parammaster[9] = new SqlParameter("@Employee_id", SqlDbType.VarChar, 100);
                parammaster[9].Value = Employee_id;
                parammaster[10] = new SqlParameter("@ActivityDate", SqlDbType.VarChar, 100);
                parammaster[10].Value = ActivityDate;
                // The affected-row count is discarded, so nothing per row is reported back; only
                // an exception stops the loop.
                SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "sp_Minutes_oF_Meeting_ProjectTask", parammaster) ;

            }
        }
        /// <summary>
        /// Inserts the day's report header for one employee, with visit counts and place of work.
        /// It logs failures and raises a SOAP fault, so a caller receives either "true"/"false" or
        /// a FaultException&lt;MyFaultException&gt;, never error text.
        /// </summary>
        public string AddDailyReport(string Employee_ID, string DCRID, string DCRDate, string Period, string ActivityType, string Description, string CreatedDate, string team_ID, string company_ID, string listedCount, string unlistedCount, string stockistCount, string hospitalPOBCount, string PlaceOfWorkId, string appversion)
        {
            try
            {
                SqlParameter[] spDReport = new SqlParameter[20];
                spDReport[0] = new SqlParameter("@Employee_id", SqlDbType.VarChar, 100);
                spDReport[0].Value = Employee_ID;
                spDReport[1] = new SqlParameter("@team_ID", SqlDbType.VarChar, 100);
                spDReport[1].Value = team_ID;
                spDReport[2] = new SqlParameter("@company_ID", SqlDbType.VarChar, 100);
                spDReport[2].Value = company_ID;
                spDReport[3] = new SqlParameter("@DCRID", SqlDbType.VarChar, 100);
                spDReport[3].Value = DCRID;
                spDReport[4] = new SqlParameter("@DCRDate", SqlDbType.VarChar, 200);
                spDReport[4].Value = DCRDate;
                spDReport[5] = new SqlParameter("@Period", SqlDbType.VarChar, 50);
                spDReport[5].Value = Period;
                spDReport[6] = new SqlParameter("@ActivityType", SqlDbType.VarChar, 50);
                spDReport[6].Value = ActivityType;
                spDReport[7] = new SqlParameter("@Description", SqlDbType.VarChar, 500);
                spDReport[7].Value = Description;
                spDReport[8] = new SqlParameter("@CreatedDate", SqlDbType.VarChar, 200);
                spDReport[8].Value = CreatedDate;
                // The four counts and placeOfWorkId are Int parameters fed strings, and they are
                // converted at execution. "12" is sent as 12, while "" or "12a" fail and end in
                // the catch as a fault.
                spDReport[9] = new SqlParameter("@listedCount", SqlDbType.Int);
                spDReport[9].Value = listedCount;
                spDReport[10] = new SqlParameter("@unlistedCount", SqlDbType.Int);
                spDReport[10].Value = unlistedCount;
                spDReport[11] = new SqlParameter("@stockistCount", SqlDbType.Int);
                spDReport[11].Value = stockistCount;
                spDReport[12] = new SqlParameter("@hospitalPOBCount", SqlDbType.Int);
                spDReport[12].Value = hospitalPOBCount;
                spDReport[13] = new SqlParameter("@placeOfWorkId", SqlDbType.Int);
                spDReport[13].Value = PlaceOfWorkId;
                spDReport[14] = new SqlParameter("@appversion", SqlDbType.VarChar, 50);
                spDReport[14].Value = appversion;
                // This line is logged on every call, not only on failure, with the app version
                // appended.
                Log.logData(DateTime.Now.ToString() + "Errorlog part: ws: AddDailyReport sp: DAILYRPORTSPLOCALAPP " + appversion);
                return SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "DAILYRPORTSPLOCALAPP", spDReport) == 1 ? "true" : "false";


            }
            catch (Exception e)
            {
                Log.logData(DateTime.Now.ToString() + "Errorlog part: ws: AddDailyReport sp: DAILYRPORTSPLOCALAPP " + e.Message + appversion);
                // Only Reason is set on the fault detail: "Some Error " followed by the original
                // message. The original exception object is not attached.
                throw new FaultException<MyFaultException>(new MyFaultException { Reason = "Some Error " + e.Message });
            }

        }


        /// <summary>
        /// Manager form of the report header: the same fields plus Employee_IDs, declared
        /// VarChar(500), sent to DAILYRPORTSPLOCALAPPMGR. The argument order differs from
        /// AddDailyReport, because team_ID and company_ID come right after the IDs, before DCRID.
        /// Positional callers must not reuse the other method's order.
        /// </summary>
        public string AddDailyReportMGR(string Employee_ID,string Employee_IDs, string team_ID, string company_ID, string DCRID, string DCRDate, string Period, string ActivityType, string Description, string CreatedDate, string listedCount, string unlistedCount, string stockistCount, string hospitalPOBCount, string PlaceOfWorkId, string appversion)
        {
            try
            {
                SqlParameter[] spDReport = new SqlParameter[20];
                spDReport[0] = new SqlParameter("@Employee_id", SqlDbType.VarChar, 100);
                spDReport[0].Value = Employee_ID;
                spDReport[1] = new SqlParameter("@team_ID", SqlDbType.VarChar, 100);
                spDReport[1].Value = team_ID;
                spDReport[2] = new SqlParameter("@company_ID", SqlDbType.VarChar, 100);
                spDReport[2].Value = company_ID;
                spDReport[3] = new SqlParameter("@DCRID", SqlDbType.VarChar, 100);
                spDReport[3].Value = DCRID;
                spDReport[4] = new SqlParameter("@DCRDate", SqlDbType.VarChar, 200);
                spDReport[4].Value = DCRDate;
                spDReport[5] = new SqlParameter("@Period", SqlDbType.VarChar, 50);
                spDReport[5].Value = Period;
                spDReport[6] = new SqlParameter("@ActivityType", SqlDbType.VarChar, 50);
                spDReport[6].Value = ActivityType;
                spDReport[7] = new SqlParameter("@Description", SqlDbType.VarChar, 500);
                spDReport[7].Value = Description;
                spDReport[8] = new SqlParameter("@CreatedDate", SqlDbType.VarChar, 200);
                spDReport[8].Value = CreatedDate;
                spDReport[9] = new SqlParameter("@Employee_IDs", SqlDbType.VarChar, 500);
                spDReport[9].Value = Employee_IDs;
                spDReport[10] = new SqlParameter("@listedCount", SqlDbType.Int);
                spDReport[10].Value = listedCount;
                spDReport[11] = new SqlParameter("@unlistedCount", SqlDbType.Int);
                spDReport[11].Value = unlistedCount;
                spDReport[12] = new SqlParameter("@stockistCount", SqlDbType.Int);
                spDReport[12].Value = stockistCount;
                spDReport[13] = new SqlParameter("@hospitalPOBCount", SqlDbType.Int);
                spDReport[13].Value = hospitalPOBCount;
                spDReport[14] = new SqlParameter("@placeOfWorkId", SqlDbType.Int);
                spDReport[14].Value = PlaceOfWorkId;
                // @appversion is given no size here, so SqlClient infers it from the string's
                // length, instead of the declared 50 used in AddDailyReport.
                spDReport[15] = new SqlParameter("@appversion", SqlDbType.VarChar);
                spDReport[15].Value = appversion;


                return SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "DAILYRPORTSPLOCALAPPMGR", spDReport) == 1 ? "true" : "false";


            }
            catch (Exception e)
            {
                // Only failures are logged here, and without the app version, whereas
                // AddDailyReport logs every call.
                Log.logData(DateTime.Now.ToString() + "AddDailyReportMGR:sp-->DAILYRPORTSPLOCALAPPMGR" + e.Message);
                throw new FaultException<MyFaultException>(new MyFaultException { Reason = "Some Error " + e.Message });
            }

        }
        /// <summary>
        /// Saves one product sample line against the doctor call identified by DCRDOCTOR_SLNO. All
        /// six values are sent as VarChar(500) strings, so no numeric check on quantities happens
        /// on this side.
        /// </summary>
        public string Sampledetails(string DCRDOCTOR_SLNO, string PRODUCTCODE_ID, string QUANTITY, string Batch_Number, string RequestQuantity, string Typeid)
        {
            try
            {
                SqlParameter[] spSample = new SqlParameter[9];
                spSample[0] = new SqlParameter("@DCRDOCTOR_SLNO", SqlDbType.VarChar, 500);
                spSample[0].Value = DCRDOCTOR_SLNO;
                spSample[1] = new SqlParameter("@PRODUCTCODE_ID", SqlDbType.VarChar, 500);
                spSample[1].Value = PRODUCTCODE_ID;
                spSample[2] = new SqlParameter("@QUANTITY", SqlDbType.VarChar, 500);
                spSample[2].Value = QUANTITY;
                spSample[3] = new SqlParameter("@Batch_Number", SqlDbType.VarChar, 500);
                spSample[3].Value = Batch_Number;
                spSample[4] = new SqlParameter("@RequestQuantity", SqlDbType.VarChar, 500);
                spSample[4].Value = RequestQuantity;
                spSample[5] = new SqlParameter("@Typeid", SqlDbType.VarChar, 500);
                spSample[5].Value = Typeid;

                return SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "sampledetails_sp", spSample) == 1 ? "true" : "false";

            }
            catch (Exception e)
            {
                // The log line includes DCRDOCTOR_SLNO alongside the message, and the caller then
                // receives a fault.
                Log.logData(DateTime.Now.ToString() + "DCRDOCTOR_SLNO:" + DCRDOCTOR_SLNO + "Exceptionalmessage" + e.Message);
                throw new FaultException<MyFaultException>(new MyFaultException { Reason = "Some Error " + e.Message });
            }

        }
        public string GetDCRcalltype(string EmployeeID)
        {
            try
            {
                SqlParameter[] spCallType = new SqlParameter[]{new SqlParameter("@Employee_id", SqlDbType.Int)
            ,null};
                // The value is Int-typed, so a non-numeric EmployeeID fails at execution. That
                // failure is logged without a timestamp, and its message is returned as an
                // ordinary string result.
                spCallType[0].Value = EmployeeID;
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "SP_DCR_calltype", spCallType).Tables[0]);
            }
            catch (Exception e)
            {
                Log.logData(e.Message);
                return e.Message;
            }

        }

        /// <summary>
        /// Records one stockist call. GETWorked(Worked) runs first, ahead of the reads of the
        /// WorkedN field below. When Dob is non-empty, its data is saved through
        /// InsertintoStockistLocalSample, and the call row is inserted only if neither step throws.
        /// </summary>
        public string AddStockiestCall(string Employee_ID, string MR_ID, string team_ID, string company_ID, string DcrStockist_ID, string Dcr_ID, string Stockiest_Sl_No, string Time, string Worked, string workedWithText, string Dob, string DCRDate, string Period, string ActivityType, string CreationDateTime, string TIMEOFVISIT, string Call_type, string Duration, string calltime, string Remarks)
        {
            try
            {
                GETWorked(Worked);
                // An empty or null Dob skips the sample insert but is still passed as @Dob below.
                // An exception from the sample insert returns its message and leaves the stockist
                // call unsaved.
                if (!string.IsNullOrEmpty(Dob))
                {
                    InsertintoStockistLocalSample(Dob, Dcr_ID, DcrStockist_ID, DCRDate, Employee_ID);
                }
                SqlParameter[] spStock = new SqlParameter[45];
                spStock[0] = new SqlParameter("@Employee_id", SqlDbType.VarChar, 100);
                spStock[0].Value = Employee_ID;
                spStock[1] = new SqlParameter("@MR_ID", SqlDbType.VarChar, 50);
                spStock[1].Value = MR_ID;
                spStock[2] = new SqlParameter("@team_ID", SqlDbType.VarChar, 100);
                spStock[2].Value = team_ID;
                spStock[3] = new SqlParameter("@company_ID", SqlDbType.VarChar, 100);
                spStock[3].Value = company_ID;
                spStock[4] = new SqlParameter("@DcrStockist_ID", SqlDbType.VarChar, 100);
                spStock[4].Value = DcrStockist_ID;
                spStock[5] = new SqlParameter("@Dcr_ID", SqlDbType.VarChar, 200);
                spStock[5].Value = Dcr_ID;
                spStock[6] = new SqlParameter("@Stockiest_Sl_No", SqlDbType.VarChar, 50);
                spStock[6].Value = Stockiest_Sl_No;
                spStock[7] = new SqlParameter("@Time", SqlDbType.VarChar, 50);
                spStock[7].Value = Time;
                // WorkedN is read out of order: RM from index 0, SM from 1, ZM from 2, HO from 3,
                // PMT from 4, TRG from 5, Expert from 6 and SELF from 7. Reading index 7 needs at
                // least eight entries; otherwise the indexer throws and its message is returned.
                spStock[8] = new SqlParameter("@Workedwith_RM", SqlDbType.VarChar, 200);
                spStock[8].Value = WorkedN[0];
                spStock[9] = new SqlParameter("@Workedwith_ZM", SqlDbType.VarChar, 200);
                spStock[9].Value = WorkedN[2];
                spStock[10] = new SqlParameter("@Workedwith_SM", SqlDbType.VarChar, 200);
                spStock[10].Value = WorkedN[1];
                spStock[11] = new SqlParameter("@Workedwith_HO", SqlDbType.VarChar, 200);
                spStock[11].Value = WorkedN[3];
                spStock[12] = new SqlParameter("@Workedwith_SELF", SqlDbType.VarChar, 200);
                spStock[12].Value = WorkedN[7];
                spStock[13] = new SqlParameter("@Workedwith_PMT", SqlDbType.VarChar, 200);
                spStock[13].Value = WorkedN[4];
                // FSE is always sent as "N", whatever Worked holds.
                spStock[14] = new SqlParameter("@Workedwith_FSE", SqlDbType.VarChar, 200);
                spStock[14].Value = "N";
                spStock[15] = new SqlParameter("@Workedwith_TRG", SqlDbType.VarChar, 200);
                spStock[15].Value = WorkedN[5];
                // Expert sits in the last slot, 44, of the 45-slot array; slot 21 and slots 28 to
                // 43 stay null.
                spStock[44] = new SqlParameter("@Workedwith_Expert", SqlDbType.VarChar, 200);
                spStock[44].Value = WorkedN[6];
                spStock[16] = new SqlParameter("@Dob", SqlDbType.VarChar, 200);
                spStock[16].Value = Dob;
                spStock[17] = new SqlParameter("@DCRDate", SqlDbType.VarChar, 200);
                spStock[17].Value = DCRDate;
                spStock[18] = new SqlParameter("@Period", SqlDbType.VarChar, 50);
                spStock[18].Value = Period;
                spStock[19] = new SqlParameter("@ActivityType", SqlDbType.VarChar, 50);
                spStock[19].Value = ActivityType;
                spStock[20] = new SqlParameter("@CreationDateTime", SqlDbType.VarChar, 200);
                spStock[20].Value = CreationDateTime;
                spStock[22] = new SqlParameter("@Workedwith_desigantion", SqlDbType.VarChar, 500);
                spStock[22].Value = workedWithText;
                spStock[23] = new SqlParameter("@TimeOfVisit", SqlDbType.VarChar, 50);
                spStock[23].Value = TIMEOFVISIT;
                spStock[24] = new SqlParameter("@Call_type", SqlDbType.VarChar, 100);
                spStock[24].Value = Call_type;
                spStock[27] = new SqlParameter("@calltime", SqlDbType.VarChar, 100);
                spStock[27].Value = calltime;
                spStock[25] = new SqlParameter("@Duration", SqlDbType.VarChar, 100);
                spStock[25].Value = Duration;
                spStock[26] = new SqlParameter("@Remarks", SqlDbType.VarChar, 100);
                spStock[26].Value = Remarks;

                return SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "STOCKISTSPlocalApp", spStock) == 1 ? "true" : "false";
            }
            catch (Exception e)
            {
                // Errors are returned as the message text without being logged.
                return e.Message;
            }

        }

        /// <summary>
        /// Records one hospital call. When Sample is non-empty, its data is saved first through
        /// InsertintoHospitalLocalSample, keyed by Dcr_ID and HOSPITALID. If that throws, the call
        /// row is not inserted. DOCTORS is passed as a single VarChar(500) string.
        /// </summary>
        public string AddChemistCall(string Employee_ID, string MR_ID, string team_ID, string company_ID, string DcrChemist_ID, string Dcr_ID, string HOSPITALID, string DOCTORS, string Sample, string DCRDate, string Period, string ActivityType, string CreationDateTime, string TIMEOFVISIT)
        {
            try
            {
              
                if (!string.IsNullOrEmpty(Sample))
                {
                    InsertintoHospitalLocalSample(Sample, Dcr_ID, HOSPITALID, DCRDate, Employee_ID);
                }

                SqlParameter[] spChemist = new SqlParameter[15];
                spChemist[0] = new SqlParameter("@Employee_id", SqlDbType.VarChar, 100);
                spChemist[0].Value = Employee_ID;
                spChemist[1] = new SqlParameter("@MR_ID", SqlDbType.VarChar, 50);
                spChemist[1].Value = MR_ID;
                spChemist[2] = new SqlParameter("@team_ID", SqlDbType.VarChar, 200);
                spChemist[2].Value = team_ID;
                spChemist[3] = new SqlParameter("@company_ID", SqlDbType.VarChar, 100);
                spChemist[3].Value = company_ID;
                spChemist[4] = new SqlParameter("@DcrChemist_ID", SqlDbType.VarChar, 100);
                spChemist[4].Value = DcrChemist_ID;
                spChemist[5] = new SqlParameter("@Dcr_ID", SqlDbType.VarChar, 200);
                spChemist[5].Value = Dcr_ID;
                spChemist[6] = new SqlParameter("@HOSPITALID", SqlDbType.VarChar, 100);
                spChemist[6].Value = HOSPITALID;
                spChemist[7] = new SqlParameter("@DCRDate", SqlDbType.VarChar, 200);
                spChemist[7].Value = DCRDate;
                spChemist[8] = new SqlParameter("@Period", SqlDbType.VarChar, 50);
                spChemist[8].Value = Period;
                spChemist[9] = new SqlParameter("@ActivityType", SqlDbType.VarChar, 50);
                spChemist[9].Value = ActivityType;
                spChemist[10] = new SqlParameter("@CreationDateTime", SqlDbType.VarChar, 200);
                spChemist[10].Value = CreationDateTime;
                spChemist[11] = new SqlParameter("@DOCTORS", SqlDbType.VarChar, 500);
                spChemist[11].Value = DOCTORS;
                spChemist[12] = new SqlParameter("@TimeOfVisit", SqlDbType.VarChar, 50);
                spChemist[12].Value = TIMEOFVISIT;

                return SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "HospitalSPlocalApp", spChemist) == 1 ? "true" : "false";
            }
            catch (Exception e)
            {
                Log.logData(DateTime.Now.ToString() + "ws: AddChemistCall sp: HospitalSPlocalApp " + e.Message);
                // This returns e.ToString() rather than e.Message, so the text includes the
                // exception type and stack trace.
                return e.ToString();
            }

        }
    }
}
