/*
 * Service methods that pass client-supplied values to SQL Server stored procedures through
 * SqlHelper, using one connection string read at type load. Most results go back as delimited text
 * that Util.ConvertTOString builds from the first result table. Methods report failures in
 * different ways: some throw a FaultException carrying MyFaultException, some return the exception
 * text, and some log through Log and return "" or "false". The write methods report success as
 * "true" or "false" from the affected-row count. Log appends to a per-day text file, and
 * GetGuidliness combines a procedure's rows with XML files on disk.
 */
using DataProvider;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net.Mail;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Xml;
using System.Configuration;
using System.Web.UI.WebControls;

namespace SELNENEX
{
    public partial class JALLALIO : IJALLALIO
    {

        /// <summary>
        /// Read once per application domain when the type is first used, then shared by every
        /// method.
        /// </summary>
        protected static string ConString = ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString();

        #region "GETspGetKpiData_Localapp"
        /// <summary>
        /// Runs spGetKpiData_Localapp for one employee and returns the first table as delimited
        /// text, or "" when no table comes back. Any database or conversion error becomes a fault
        /// whose Reason starts with "Some Error ".
        /// </summary>
        public string GETspGetKpiData_Localapp(string EmployeeID)
        {
            DataSet ds;
            try
            {
                SqlParameter[] par = new SqlParameter[4];
                par[0] = new SqlParameter("@employeeid", SqlDbType.Int);
                // The string is assigned to an Int parameter. Text that does not convert to an
                // integer fails when the command executes and is turned into the fault below.
                par[0].Value = EmployeeID;
                ds = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "spGetKpiData_Localapp", par);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
            if (ds.Tables.Count > 0)

                return Util.ConvertTOString(ds.Tables[0]);
            else

                return "";
        }
        #endregion

        #region "GETPassword"
        public string GETPassword(string EmployeeID)
        {
            DataSet ds;
            try
            {
                SqlParameter[] par = new SqlParameter[4];
                par[0] = new SqlParameter("@empid", SqlDbType.Int, 4);
                par[0].Value = EmployeeID;
                ds = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "GetSPuserdetails", par);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
            if (ds.Tables.Count > 0)

                return Util.ConvertTOString(ds.Tables[0]);
            else

                return "";
        }
        #endregion

        #region  "GetBrandOrderMapping"

        /// <summary>
        /// Returns the first table of GetBrandOrderMapping as text. Any failure, including a result
        /// with no table, is logged with the employee id and answered with the string "false"
        /// instead of a fault.
        /// </summary>
        public string GetBrandOrderMapping(string Employee_id)
        {

            try
            {
                SqlParameter[] par = new SqlParameter[1];
                par[0] = new SqlParameter("@Employee_id", SqlDbType.Int);
                par[0].Value = Employee_id;

                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "GetBrandOrderMapping", par).Tables[0]);
            }
            catch (Exception ex)
            {
                Log.logData(DateTime.Now.ToString() + "Employee_ID:" + Employee_id + "Exceptionalmessage" + ex.Message);
                return "false";
            }
        }
        #endregion  "GetBrandOrderMapping"

        #region "GetMarketAreadata"
        /// <summary>
        /// Runs DIServices.[GetEmployeemarketarea_mgr] with the id text (up to 100 characters) and
        /// a date. Errors come back as the plain exception message, in the same return string that
        /// otherwise carries data.
        /// </summary>
        public string GetMarketAreaEmployees(string EmployeeIds, string EffectiveDate)
        {
            DataSet ds;

            try
            {

                SqlParameter[] par = new SqlParameter[2];
                par[0] = new SqlParameter("@EmployeeId", SqlDbType.VarChar, 100);
                par[0].Value = EmployeeIds;
                par[1] = new SqlParameter("@activitydate", SqlDbType.DateTime);
                // The date stays a string here and ADO.NET converts it to DateTime at execution,
                // so unparseable text ends up as the returned error message.
                par[1].Value = EffectiveDate;
                ds = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "DIServices.[GetEmployeemarketarea_mgr]", par);
            }
            catch (SqlException ex)
            {
                return ex.Message;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return Util.ConvertTOString(ds.Tables[0]);
        }
        #endregion

        #region "LeaveHolidayStatus"

        /// <summary>
        /// Runs checkdate for an employee and an optional date, logs three times, and returns the
        /// first table as text, or "" when there is none. Errors become a fault.
        /// </summary>
        public string checkleavestatus(string EmployeeID, string EffectiveDate)
        {
            DataSet ds;
            try
            {
                SqlParameter[] par = new SqlParameter[4];
                par[0] = new SqlParameter("@Employee_ID", SqlDbType.Int, 4);
                par[0].Value = EmployeeID;
                par[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime);
                // An empty or null date leaves @EffectiveDate with no value assigned. Otherwise
                // Convert.ToDateTime parses with the server's current culture, and a bad format
                // becomes a fault.
                if (!string.IsNullOrEmpty(EffectiveDate))
                {
                    par[1].Value = Convert.ToDateTime(EffectiveDate);

                }
                ds = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "checkdate", par);
                Log.logData(DateTime.Now.ToString() + "Errorlog part: ws: checkleavestatus sp: checkdate " + ds);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
            Log.logData(DateTime.Now.ToString() + "Errorlog part: ws: checkleavestatus sp: checkdate " + ds);
            string result = ds.Tables.Count > 0 ? Util.ConvertTOString(ds.Tables[0]) : "";
            Log.logData(DateTime.Now.ToString() + "Errorlog part: ws: checkleavestatus sp: checkdate " + result);
            return result;
        }
        /// <summary>
        /// Same flow as checkleavestatus, but runs checkdate_holidaymob and writes matching log
        /// lines that name that procedure.
        /// </summary>
        public string checkholidaystatus(string EmployeeID, string EffectiveDate)
        {
            DataSet ds;
            try
            {
                SqlParameter[] par = new SqlParameter[4];
                par[0] = new SqlParameter("@Employee_ID", SqlDbType.Int, 4);
                par[0].Value = EmployeeID;
                par[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(EffectiveDate))
                {
                    par[1].Value = Convert.ToDateTime(EffectiveDate);

                }
                ds = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "checkdate_holidaymob", par);
                Log.logData(DateTime.Now.ToString() + "Errorlog part: ws: checkholidaystatus sp: checkdate_holidaymob " + ds);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
            Log.logData(DateTime.Now.ToString() + "Errorlog part: ws: checkholidaystatus sp: checkdate_holidaymob " + ds);
            string result = ds.Tables.Count > 0 ? Util.ConvertTOString(ds.Tables[0]) : "";
            Log.logData(DateTime.Now.ToString() + "Errorlog part: ws: checkholidaystatus sp: checkdate_holidaymob " + result);
            return result;
        }
        #endregion

        #region "sendDcrJsonData"
        /// <summary>
        /// Passes the four values as text to spDcrJson and answers "true" only when ExecuteNonQuery
        /// reports exactly one affected row. Errors become a fault.
        /// </summary>
        public string sendDcrJsonData(string Employee_ID, string ActivityDate, string SubmitedDate, string JsonDcr)
        {

            try
            {
                SqlParameter[] par = new SqlParameter[4];
                par[0] = new SqlParameter("@Employee_ID", SqlDbType.VarChar, 500);
                par[0].Value = Employee_ID;
                par[1] = new SqlParameter("@ActivityDate", SqlDbType.VarChar, 500);
                par[1].Value = ActivityDate;
                par[2] = new SqlParameter("@SubmitedDate", SqlDbType.VarChar, 500);
                par[2].Value = SubmitedDate;
                par[3] = new SqlParameter("@JsonDcr", SqlDbType.NVarChar);
                par[3].Value = JsonDcr;

                // A count of 0, a count of 2 or more, or the -1 that ADO.NET returns when the
                // procedure suppresses row counts all give "false".
                return SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "spDcrJson", par) == 1 ? "true" : "false";
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(
                        new MyFaultException()
                        {
                            Reason = "Some Error " + ex.Message
                        });
            }
        }
        #endregion

        #region "GetTourPlan"

        public string GetTourPlan(string Employee_id, string Date_Modified)
        {

            try
            {
                SqlParameter[] par = new SqlParameter[4];
                par[0] = new SqlParameter("@Employee_id", SqlDbType.Int, 4);
                par[0].Value = Employee_id;
                par[1] = new SqlParameter("@Date_Modified", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(Date_Modified))
                {
                    par[1].Value = Convert.ToDateTime(Date_Modified);

                }
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "sptourplanlocalapp_new", par).Tables[0]);
            }
            catch (Exception ex)
            {
                Log.logData(DateTime.Now.ToString() + "GetTourPlan  sp:sptourplanlocalapp_new" + ex.Message);
                return "";
            }
        }

        #endregion

        #region "GetTimestamp"
        /// <summary>
        /// Formats the value as year, month, day, 24-hour hour, minute, second and four fraction
        /// digits with no separators: 4+2+2+2+2+2+4 = 18 digits.
        /// </summary>
        public static string GetTimestamp(DateTime value)
        {
            return value.ToString("yyyyMMddHHmmssffff");
        }
        #endregion "GetTimestamp"

        #region "GetGuidliness"
        /// <summary>
        /// For each row of SPGETGuidelines, loads UCPMP/&lt;XMLContentName&gt;.xml from the
        /// application's physical folder. It then joins the trimmed text of every child of every
        /// Instructions element with commas into one Guidlines entry, together with the row's
        /// Need_Acceptance value.
        /// </summary>
        public List<Guidlines> GetGuidliness(string Employee_id)
        {

            string item = "";
            List<Guidlines> mylist = new List<Guidlines>();
            try
            {
                SqlParameter[] par = new SqlParameter[1];
                par[0] = new SqlParameter("@EmployeeId", SqlDbType.Int, 4);
                par[0].Value = Employee_id;
                DataSet ds = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "SPGETGuidelines", par);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    string name = dr["XMLContentName"].ToString();
                    string Need_Acceptance = dr["Need_Acceptance"].ToString();
                    string MapPath = System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath;
                    XmlDocument doc = new XmlDocument();
                    string path = "UCPMP/" + name + ".xml";
                    string fname = Path.Combine(MapPath, path);
                    doc.Load(fname);
                    XmlNodeList rowcol = doc.GetElementsByTagName("Instructions");
                    // The flag is reset for each file so the first child text gets no leading
                    // comma. Children "A" and "B" give "A,B", and a file without Instructions
                    // gives "".
                    int flag = 0;
                    for (int v = 0; v < rowcol.Count; v++)
                    {
                        foreach (XmlNode col in rowcol.Item(v).ChildNodes)
                        {
                            if (flag == 0)
                            {
                                item = item + col.InnerText.Trim();
                                flag = 1;
                            }
                            else
                            {
                                item = item + "," + col.InnerText.Trim();
                            }
                        }
                    }
                    mylist.Add(new Guidlines(name, item, Need_Acceptance));
                    // Cleared so the next file's text does not append to this one.
                    item = "";
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing XML file, appends an entry named "exp" holding
                // the full exception text after the entries already built, so the caller gets a
                // partial list instead of an error.
                mylist.Add(new Guidlines("exp", ex.ToString(), "0"));
            }
            return mylist;
        }
        #endregion
        #region "GetRequestTypeOfNCPR"
        /// <summary>
        /// Runs spGetRequestType without parameters. On failure it returns ex.ToString(), which
        /// includes the stack trace, in place of the data.
        /// </summary>
        public string GetRequestType()
        {
            DataSet ds;
            try
            {
                ds = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "spGetRequestType");
                return ds.Tables.Count > 0 ? Util.ConvertTOString(ds.Tables[0]) : "";
            }
            catch (Exception ex)
            { return ex.ToString(); }
        }

        #endregion
        #region "imageupload"

        /// <summary>
        /// Decodes base64 image data and writes it to CustomerImages under the application's base
        /// folder as documentname.ext. It returns "true" or, on any failure, a message followed by
        /// the exception text.
        /// </summary>
        public string imageupload(string UPLOAD, string ext, string documentname)
        {
            try
            {
                string RootPath = Path.GetDirectoryName(System.AppDomain.CurrentDomain.BaseDirectory) + "\\CustomerImages";
                string fileName1 = RootPath + "\\" + documentname + "." + ext;
                // The write is refused when the name or extension contains a character not allowed
                // in file names. It is also refused when the lower-cased extension is not jpg,
                // jpeg, png, gif or bmp (so "PNG" passes), or when the resolved file's folder is
                // not exactly the resolved root.
                if ((documentname + ext).IndexOfAny(Path.GetInvalidFileNameChars()) >= 0
                    || Array.IndexOf(new[] { "jpg", "jpeg", "png", "gif", "bmp" }, ext.ToLowerInvariant()) < 0
                    || !string.Equals(Path.GetDirectoryName(Path.GetFullPath(fileName1)), Path.GetFullPath(RootPath), StringComparison.OrdinalIgnoreCase))
                {
                    throw new ArgumentException("Invalid document name or extension");
                }
                if (!(Directory.Exists(RootPath)))
                {
                    Directory.CreateDirectory(RootPath);
                }
                // Text that is not valid base64 throws here, before any file is written. An
                // existing file with the same name is overwritten.
                byte[] bytes = Convert.FromBase64String(UPLOAD);
                File.WriteAllBytes(fileName1, bytes);
                return "true";
            }
            catch (Exception ex)
            {
                return "Re uploaded document Or check file" + ex;
            }
        }
        #endregion

        #region "syncVersion"
        /// <summary>
        /// Returns the first table of syncVersion1 as text, "" when no table comes back, or the
        /// exception message on failure.
        /// </summary>
        public string syncVersion()
        {
            DataSet result;

            try
            {
                result = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "syncVersion1");
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            if (result.Tables.Count > 0)
            {
                return Util.ConvertTOString(result.Tables[0]);
            }
            else
                return "";

        }


        #endregion

        #region "sampletype"
        /// <summary>
        /// Returns the first table of GetSampleType as text. On failure the error is logged and ""
        /// is returned.
        /// </summary>
        public string sampletype()
        {

            try
            {
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "GetSampleType").Tables[0]);
            }
            catch (Exception ex)
            {
                Log.logData(DateTime.Now.ToString() + "sampletype  sp:sampletype" + ex.Message);
                return "";
            }
        }
        #endregion

        #region "Admin_Report_Insert_Email_TO"
        /// <summary>
        /// Email_TO holds entries separated by '$', each written as purpose|remarks, and each entry
        /// gets one procedure call with the shared report fields. For example, "A|x$B|y$" makes two
        /// calls: if both affect one row the result is "true", any other count gives "false", and
        /// an input with no entries gives "".
        /// </summary>
        public string Admin_Report_Insert_Email_TO(string DCR_SLNO, string Employee_id, string place, string ActivityDate, string Admin_Work, string Admin_WorkWith, string Email_TO)
        {
            var ret_value = "";
            foreach (var parametr in Email_TO.Split(new[] { '$' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // An entry without '|' makes ss[1] throw. This method has no catch, so the
                // exception leaves it, and the method does not undo calls already made for earlier
                // entries.
                string[] ss = parametr.Split('|');
                SqlParameter[] pars = new SqlParameter[15];
                pars[0] = new SqlParameter("@DCR_SLNO", SqlDbType.VarChar, 100);
                pars[0].Value = DCR_SLNO;
                pars[1] = new SqlParameter("@Employee_id", SqlDbType.VarChar, 100);
                pars[1].Value = Employee_id;
                pars[2] = new SqlParameter("@ActivityDate", SqlDbType.VarChar, 100);
                pars[2].Value = ActivityDate;
                pars[3] = new SqlParameter("@Admin_Work", SqlDbType.VarChar, 100);
                pars[3].Value = Admin_Work;
                pars[4] = new SqlParameter("@Admin_WorkWith", SqlDbType.VarChar, 100);
                pars[4].Value = Admin_WorkWith;

                pars[5] = new SqlParameter("@Email_To_Purpose", SqlDbType.VarChar, 100);
                pars[5].Value = ss[0];
                pars[6] = new SqlParameter("@Email_To_Remarks", SqlDbType.VarChar, 100);
                pars[6].Value = ss[1];

                pars[7] = new SqlParameter("@place", SqlDbType.VarChar, 100);
                pars[7].Value = place;

                var result = SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "sp_Admin_Report_localapp_Admin_Report_Email_To", pars);
                // Once any call reports a count other than one, ret_value stays "false" for the
                // remaining entries even if they succeed.
                ret_value = result == 1 && ret_value != "false" ? "true" : "false";
            }
            return ret_value;
        }
        #endregion

        #region "Admin_Report_MIS_spilit"
        /// <summary>
        /// Same per-entry pattern as the email method, applied to MIS_Data with the list item and
        /// remark as the two '|' parts. Here any exception, including a missing '|' part, is
        /// returned as its message.
        /// </summary>
        public string Admin_Report_MIS_spilit(string DCR_SLNO, string Employee_id, string place, string ActivityDate, string Admin_Work, string Admin_WorkWith, string MIS_Data)
        {
            try
            {
                var ret_value = "";
                foreach (var parametr in MIS_Data.Split(new[] { '$' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] ss = parametr.Split('|');
                    SqlParameter[] pars = new SqlParameter[15];
                    pars[0] = new SqlParameter("@DCR_SLNO", SqlDbType.VarChar, 100);
                    pars[0].Value = DCR_SLNO;
                    pars[1] = new SqlParameter("@Employee_id", SqlDbType.VarChar, 100);
                    pars[1].Value = Employee_id;
                    pars[2] = new SqlParameter("@ActivityDate", SqlDbType.VarChar, 100);
                    pars[2].Value = ActivityDate;
                    pars[3] = new SqlParameter("@Admin_Work", SqlDbType.VarChar, 100);
                    pars[3].Value = Admin_Work;
                    pars[4] = new SqlParameter("@Admin_WorkWith", SqlDbType.VarChar, 100);
                    pars[4].Value = Admin_WorkWith;

                    pars[5] = new SqlParameter("@MIS_Data_List", SqlDbType.VarChar, 100);
                    pars[5].Value = ss[0];
                    pars[6] = new SqlParameter("@MIS_Data_List_Remarks", SqlDbType.VarChar, 100);
                    pars[6].Value = ss[1];
                    pars[7] = new SqlParameter("@place", SqlDbType.VarChar, 100);
                    pars[7].Value = place;
                    var result = SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "sp_Admin_Report_localapp_Admin_Report_MIS", pars);
                    ret_value = result == 1 && ret_value != "false" ? "true" : "false";
                }
                return ret_value;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        #endregion

        #region "Admin_Report_Activity_Name"
        /// <summary>
        /// Same pattern again for Activity_Name entries against the activity procedure, with errors
        /// returned as the exception message.
        /// </summary>
        public string Admin_Report_Activity_Name(string DCR_SLNO, string Employee_id, string place, string ActivityDate, string Admin_Work, string Admin_WorkWith, string Activity_Name)
        {
            try
            {
                var ret_value = "";
                foreach (var parametr in Activity_Name.Split(new[] { '$' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] ss = parametr.Split('|');
                    SqlParameter[] pars = new SqlParameter[15];
                    pars[0] = new SqlParameter("@DCR_SLNO", SqlDbType.VarChar, 100);
                    pars[0].Value = DCR_SLNO;
                    pars[1] = new SqlParameter("@Employee_id", SqlDbType.VarChar, 100);
                    pars[1].Value = Employee_id;
                    pars[2] = new SqlParameter("@ActivityDate", SqlDbType.VarChar, 100);
                    pars[2].Value = ActivityDate;
                    pars[3] = new SqlParameter("@Admin_Work", SqlDbType.VarChar, 100);
                    pars[3].Value = Admin_Work;
                    pars[4] = new SqlParameter("@Admin_WorkWith", SqlDbType.VarChar, 100);
                    pars[4].Value = Admin_WorkWith;

                    pars[5] = new SqlParameter("@Activity_Name", SqlDbType.VarChar, 100);
                    pars[5].Value = ss[0];
                    pars[6] = new SqlParameter("@Activity_Name_Remarks", SqlDbType.VarChar, 100);
                    pars[6].Value = ss[1];
                    pars[7] = new SqlParameter("@place", SqlDbType.VarChar, 100);
                    pars[7].Value = place;
                    var result = SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "sp_Admin_Report_localapp_Admin_Report_Activity", pars);
                    ret_value = result == 1 && ret_value != "false" ? "true" : "false";
                }
                return ret_value;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        #endregion
    }

    #region  "Log"
    /// <summary>
    /// Appends messages to a text file named for the current day in the DebugDir folder, or in the
    /// C: drive root when that setting is missing or empty.
    /// </summary>
    public class Log
    {
        private static StreamWriter writer = null;
        /// <summary>
        /// True only when DebugLog is exactly the lower-case text "true". It is evaluated once,
        /// when the class is first used.
        /// </summary>
        public static bool DebugLog = ConfigurationManager.AppSettings["DebugLog"] != null && ConfigurationManager.AppSettings["DebugLog"] == "true";

        /// <summary>
        /// Writes only when DebugLog is on, whereas logData itself writes unconditionally.
        /// </summary>
        public static void debugData(string msg)
        {
            if (!DebugLog)
            {
                return;
            }
            logData(msg);
        }
        /// <summary>
        /// Synchronized on a static method locks the type, so concurrent calls take turns opening,
        /// writing and closing the file and using the shared writer field.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static void logData(string msg)
        {
            // Any failure, such as a folder that cannot be created, is swallowed, so logging does
            // not raise errors into the calling service method.
            try
            {

                string DIR = ConfigurationManager.AppSettings["DebugDir"] == null || string.IsNullOrEmpty(ConfigurationManager.AppSettings["DebugDir"]) ? "c:\\" : ConfigurationManager.AppSettings["DebugDir"];
                if (!Directory.Exists(DIR))
                {
                    Directory.CreateDirectory(DIR);
                }

                // The month_day_year name starts a new file each day, and AppendText creates the
                // file if it is absent.
                writer = File.AppendText(DIR + "\\" + DateTime.Now.ToString("MM_dd_yyyy") + ".txt");
                writer.WriteLine(msg);
                writer.Close();
            }
            catch (Exception ex)
            {

            }
        }
    }
    #endregion

    // .. server fault exception => return to client as fault
    [DataContract]
    public class MyFaultException
    {
        private string _reason;

        /// <summary>
        /// Serialized in the fault detail, so the client sees this text. The service methods set it
        /// to "Some Error " plus the exception message.
        /// </summary>
        [DataMember]
        public string Reason
        {
            get { return _reason; }
            set { _reason = value; }
        }


    }

    public class Util
    {
        /// <summary>
        /// Flattens a table into text: each column name followed by '|', then '#', then for every
        /// row each trimmed value followed by '|', with the row closed by '#'. Columns Id, Name
        /// with one row 1, " Ann " give "Id|Name|#1|Ann|#", and a null or row-less table gives "".
        /// </summary>
        internal static string ConvertTOString(DataTable dt)
        {//Columns seperated by | and rows seperated by #
            StringBuilder sb = new StringBuilder();
            if (dt == null)
            {
                return "";
            }
            if (dt.Rows.Count == 0)
            {
                return "";
            }
            foreach (DataColumn dc in dt.Columns)
            {
                sb.Append(dc.ColumnName).Append("|");
            }
            sb.Append("#");
            foreach (DataRow dr in dt.Rows)
            {
                foreach (DataColumn dc in dt.Columns)
                {
                    // Null and DBNull values add nothing, leaving an empty field between the pipes
                    // so column positions stay aligned.
                    if (dr[dc.ColumnName] != null && dr[dc.ColumnName] != DBNull.Value)
                        sb.Append(dr[dc.ColumnName].ToString().Trim());
                    sb.Append("|");
                }
                sb.Append("#");
            }
            return sb.ToString();
        }

    }
}
