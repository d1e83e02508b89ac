/*
 * Service methods that read and write field-activity records through SQL Server stored procedures.
 * Each method builds a SqlParameter array from string arguments and runs one procedure through
 * SqlHelper against ConString. Read methods return the first result table flattened by
 * Util.ConvertTOString. Write methods either return "true"/"false" from the affected-row count, or
 * loop over delimited strings and issue one procedure call per entry. AddDoctorCall depends on
 * class fields (WorkedN, BrandN, Key, SKU, POB, type), which it resets and then fills through
 * GETWorked, GETBArray and GETSArray before reading them. Errors are either wrapped in
 * FaultException<MyFaultException>, logged and turned into a return string, or left to reach the
 * caller.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Data;
using System.Data.SqlClient;
namespace SELNENEX
{
    public partial class JALLALIO : IJALLALIO
    {
        /// <summary>
        /// Returns call-plan sample rows for an employee from Callplansampleslocal, optionally
        /// limited by a modification date, as the string Util.ConvertTOString makes of the first
        /// result table.
        /// </summary>
        public string GetCallPlanSamples(string Employee_id, string Date_Modified)
        {
            try
            {
                SqlParameter[] spParams = new SqlParameter[4];

                // The id arrives as a string and goes into an Int parameter, so ADO.NET converts
                // it when the command runs; a non-numeric id fails at that point and is caught
                // below.
                spParams[0] = new SqlParameter("@Employee_id", SqlDbType.Int, 4);
                spParams[0].Value = Employee_id;

                spParams[1] = new SqlParameter("@Date_Modified", SqlDbType.DateTime);
                // An empty or null date leaves the parameter's Value unset here, whereas the
                // insert helpers further down assign DBNull.Value explicitly.
                if (!string.IsNullOrEmpty(Date_Modified))
                {
                    // Convert.ToDateTime parses with the current culture; an unparseable string
                    // throws FormatException, which the catch turns into a fault.
                    spParams[1].Value = Convert.ToDateTime(Date_Modified);
                }

                // Only Tables[0] of the returned DataSet is used; any further result sets the
                // procedure produces are ignored.
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "Callplansampleslocal", spParams).Tables[0]);
            }
            catch (Exception ex)
            {
                // Every failure, including parse and conversion errors, reaches the client as a
                // typed SOAP fault whose Reason is "Some Error " followed by the original message.
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }

        public string Getsalestarget(string Employee_id, string EffectiveDate)
        {
            try
            {
                SqlParameter[] spParams = new SqlParameter[2];

                spParams[0] = new SqlParameter("@Employee_id", SqlDbType.Int, 4);
                spParams[0].Value = Employee_id;

                spParams[1] = new SqlParameter("@Last_Updated_Date", SqlDbType.DateTime);
                // As above, an empty EffectiveDate leaves the date parameter's Value unset rather
                // than parsing it.
                if (!string.IsNullOrEmpty(EffectiveDate))
                {
                    spParams[1].Value = Convert.ToDateTime(EffectiveDate);
                }

                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "SPSalesLocalApp", spParams).Tables[0]);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }

        /// <summary>
        /// Writes one InserDCRPROMOLOCAL row per brand entry. Brand holds '$'-separated entries,
        /// each made of seven '|'-separated fields in this order: brand id, potential, yield, pob,
        /// detailed, category id, activity id. For example "12|3|4|0|1|5|9$15|2|2|1|0|5|9" produces
        /// two calls, both sharing the same Dcr_ID, Doctor_Sl_No, date and employee.
        /// </summary>
        private void InsertintoDCRLocalBrand(string Brand, string Dcr_ID, string Doctor_Sl_No, string DCRDate, string Employee_ID)
        {
            foreach (string entry in Brand.Split('$'))
            {
                // Each entry must split into at least seven fields; a shorter entry, including the
                // single empty entry an empty Brand yields, throws IndexOutOfRangeException, which
                // this method does not catch.
                string[] fields = entry.Split('|');

                SqlParameter[] spParams = new SqlParameter[11];

                spParams[0] = new SqlParameter("@Dcr_ID", SqlDbType.Int, 4);
                spParams[0].Value = Dcr_ID;

                spParams[1] = new SqlParameter("@Doctor_Sl_No", SqlDbType.Int, 4);
                spParams[1].Value = Doctor_Sl_No;

                spParams[2] = new SqlParameter("@Brand_id", SqlDbType.Int, 4);
                // Field values are passed as strings into Int parameters and converted when the
                // procedure runs, so non-numeric text fails only at execution.
                spParams[2].Value = fields[0];

                spParams[3] = new SqlParameter("@Potential", SqlDbType.Int, 4);
                spParams[3].Value = fields[1];

                spParams[4] = new SqlParameter("@yield", SqlDbType.Int, 4);
                spParams[4].Value = fields[2];

                spParams[5] = new SqlParameter("@pob", SqlDbType.Int, 4);
                spParams[5].Value = fields[3];

                spParams[6] = new SqlParameter("@detailed", SqlDbType.Int);
                spParams[6].Value = fields[4];

                spParams[7] = new SqlParameter("@Activity_Date", SqlDbType.DateTime);
                // The date is re-parsed for every entry but is the same for all rows; an empty
                // DCRDate sends NULL.
                if (!string.IsNullOrEmpty(DCRDate))
                {
                    spParams[7].Value = Convert.ToDateTime(DCRDate);
                }
                else
                {
                    spParams[7].Value = System.DBNull.Value;
                }

                spParams[8] = new SqlParameter("@Emp_ID", SqlDbType.Int);
                spParams[8].Value = Employee_ID;

                spParams[9] = new SqlParameter("@CategoryID", SqlDbType.Int);
                spParams[9].Value = fields[5];

                spParams[10] = new SqlParameter("@ActivityID", SqlDbType.Int);
                spParams[10].Value = fields[6];
                // Each entry is its own ExecuteNonQuery call and nothing here wraps the loop in a
                // transaction, so rows written before a failing entry are not undone by this
                // method.
                SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "InserDCRPROMOLOCAL", spParams);
            }
        }

        /// <summary>
        /// Writes one InserDCRSamplelocal row per sample entry for a doctor. Sample holds
        /// '$'-separated "id|qty" pairs; an empty id or qty is sent as NULL. For example "5|10$7|"
        /// produces two rows, the second with a NULL quantity. An entry with no '|' (such as "5")
        /// has only one field, so reading fields[1] throws.
        /// </summary>
        private void InsertintoDCRLocalSample(string Sample, string Dcr_ID, string Doctor_Sl_No, string DCRDate, string Employee_ID)
        {
            foreach (string entry in Sample.Split('$'))
            {
                string[] fields = entry.Split('|');

                SqlParameter[] spParams = new SqlParameter[6];

                spParams[0] = new SqlParameter("@Dcr_ID", SqlDbType.Int, 4);
                spParams[0].Value = Dcr_ID;

                spParams[1] = new SqlParameter("@Doctor_Sl_No", SqlDbType.Int, 4);
                spParams[1].Value = Doctor_Sl_No;

                spParams[2] = new SqlParameter("@Sample_id", SqlDbType.Int, 4);
                if (string.IsNullOrEmpty(fields[0]))
                {
                    spParams[2].Value = DBNull.Value;
                }
                else
                {
                    spParams[2].Value = fields[0];
                }

                spParams[3] = new SqlParameter("@Qty", SqlDbType.Int, 4);
                if (string.IsNullOrEmpty(fields[1]))
                {
                    spParams[3].Value = DBNull.Value;
                }
                else
                {
                    spParams[3].Value = fields[1];
                }

                // An empty DCRDate sends NULL for the activity date instead of attempting a parse.
                spParams[4] = new SqlParameter("@Activity_Date", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(DCRDate))
                {
                    spParams[4].Value = Convert.ToDateTime(DCRDate);
                }
                else
                {
                    spParams[4].Value = System.DBNull.Value;
                }

                spParams[5] = new SqlParameter("@Emp_ID", SqlDbType.Int);
                spParams[5].Value = Employee_ID;



                // One procedure call per entry; exceptions propagate to the caller uncaught.
                SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "InserDCRSamplelocal", spParams);
            }
        }

        /// <summary>
        /// Same entry format and NULL handling as InsertintoDCRLocalSample, but keyed by
        /// Hospital_ID and written through InserHospitalSamplelocal.
        /// </summary>
        private void InsertintoHospitalLocalSample(string Sample, string Dcr_ID, string Hospital_ID, string DCRDate, string Employee_ID)
        {
            foreach (string entry in Sample.Split('$'))
            {
                string[] fields = entry.Split('|');

                SqlParameter[] spParams = new SqlParameter[6];

                spParams[0] = new SqlParameter("@Dcr_ID", SqlDbType.Int, 4);
                spParams[0].Value = Dcr_ID;

                spParams[1] = new SqlParameter("@Hospital_ID", SqlDbType.Int, 4);
                spParams[1].Value = Hospital_ID;

                spParams[2] = new SqlParameter("@Sample_id", SqlDbType.Int, 4);
                if (string.IsNullOrEmpty(fields[0]))
                {
                    spParams[2].Value = DBNull.Value;
                }
                else
                {
                    spParams[2].Value = fields[0];
                }

                spParams[3] = new SqlParameter("@Qty", SqlDbType.Int, 4);
                if (string.IsNullOrEmpty(fields[1]))
                {
                    spParams[3].Value = DBNull.Value;
                }
                else
                {
                    spParams[3].Value = fields[1];
                }

                spParams[4] = new SqlParameter("@Activity_Date", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(DCRDate))
                {
                    spParams[4].Value = Convert.ToDateTime(DCRDate);
                }
                else
                {
                    spParams[4].Value = System.DBNull.Value;
                }

                spParams[5] = new SqlParameter("@Emp_ID", SqlDbType.Int);
                spParams[5].Value = Employee_ID;



                // One call per entry, with no catch, so a failure stops the loop and reaches the
                // caller.
                SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "InserHospitalSamplelocal", spParams);
            }
        }

        /// <summary>
        /// Stockist variant of the sample insert, keyed by DcrStockist_ID and written through
        /// InserstockistSamplelocal. It logs the raw Sample string before doing any work, so the
        /// input is recorded even when parsing fails.
        /// </summary>
        private void InsertintoStockistLocalSample(string Sample, string Dcr_ID, string DcrStockist_ID, string DCRDate, string Employee_ID)
        {
            Log.logData(DateTime.Now.ToString() + "Insertintostockistlocalsample" + Sample);
            try
            {
                // Entries follow the same "id|qty" format separated by '$', with empty parts sent
                // as NULL.
                foreach (string entry in Sample.Split('$'))
                {
                    string[] fields = entry.Split('|');

                    SqlParameter[] spParams = new SqlParameter[6];

                    spParams[0] = new SqlParameter("@Dcr_ID", SqlDbType.Int, 4);
                    spParams[0].Value = Dcr_ID;

                    spParams[1] = new SqlParameter("@STOKIST_ID", SqlDbType.Int, 4);
                    spParams[1].Value = DcrStockist_ID;

                    spParams[2] = new SqlParameter("@Sample_id", SqlDbType.Int, 4);
                    if (string.IsNullOrEmpty(fields[0]))
                    {
                        spParams[2].Value = DBNull.Value;
                    }
                    else
                    {
                        spParams[2].Value = fields[0];
                    }

                    spParams[3] = new SqlParameter("@Qty", SqlDbType.Int, 4);
                    if (string.IsNullOrEmpty(fields[1]))
                    {
                        spParams[3].Value = DBNull.Value;
                    }
                    else
                    {
                        spParams[3].Value = fields[1];
                    }

                    spParams[4] = new SqlParameter("@Activity_Date", SqlDbType.DateTime);
                    if (!string.IsNullOrEmpty(DCRDate))
                    {
                        spParams[4].Value = Convert.ToDateTime(DCRDate);
                    }
                    else
                    {
                        spParams[4].Value = System.DBNull.Value;
                    }

                    spParams[5] = new SqlParameter("@Emp_ID", SqlDbType.Int);
                    spParams[5].Value = Employee_ID;

                    SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "InserstockistSamplelocal", spParams);
                }
            }
            catch (Exception ex)
            {
                // The error is logged with the procedure name before being passed on.
                Log.logData(DateTime.Now.ToString() + "AddStockist call sp:InserstockistSamplelocal" + ex.Message);
                // A bare throw rethrows the original exception with its stack trace intact, so the
                // caller sees the real failure rather than a wrapped one.
                throw;
            }
        }


        public void InsertintoCAMPAIGNDCR(string Campaign, string Dcr_ID, string Doctor_Sl_No, string DCRDate, string Employee_ID, string Type)
        {
            try
            {
                string[] campaignIds = Campaign.Split(',');
                for (int i = 0; i < campaignIds.Length; i++)
                {
                    SqlParameter[] spParams = new SqlParameter[6];

                    // In this method Dcr_ID travels as VarChar(100) and Doctor_Sl_No as Decimal,
                    // while the brand and sample helpers send both as Int.
                    spParams[0] = new SqlParameter("@Dcr_ID", SqlDbType.VarChar, 100);
                    spParams[0].Value = Dcr_ID;

                    spParams[1] = new SqlParameter("@Doctor_Sl_No", SqlDbType.Decimal);
                    spParams[1].Value = Doctor_Sl_No;

                    spParams[2] = new SqlParameter("@Event_ID", SqlDbType.Int, 4);
                    if (string.IsNullOrEmpty(campaignIds[i]))
                    {
                        spParams[2].Value = DBNull.Value;
                    }
                    else
                    {
                        spParams[2].Value = campaignIds[i];
                    }

                    spParams[3] = new SqlParameter("@Activity_Date", SqlDbType.DateTime);
                    // As in the sample helpers, an empty DCRDate becomes NULL, and the parsed date
                    // is shared by every campaign row.
                    if (!string.IsNullOrEmpty(DCRDate))
                    {
                        spParams[3].Value = Convert.ToDateTime(DCRDate);
                    }
                    else
                    {
                        spParams[3].Value = System.DBNull.Value;
                    }

                    spParams[4] = new SqlParameter("@Emp_ID", SqlDbType.Int);
                    spParams[4].Value = Employee_ID;

                    // No size is given, so ADO.NET infers the VarChar length from the assigned
                    // string.
                    spParams[5] = new SqlParameter("@TYPE", SqlDbType.VarChar);
                    spParams[5].Value = Type;

                    SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "InserDCRCampaignlocal", spParams);
                }
            }
            catch (Exception ex)
            {
                // Logs with both the service and procedure names, then wraps the error as a fault,
                // unlike the private helpers that let exceptions through.
                Log.logData(DateTime.Now.ToString() + "ws:InsertintoCAMPAIGNDCR,sp:InserDCRCampaignlocal" + ex.Message);
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }

        /// <summary>
        /// Updates the daily report through updateDailyReportLocalApp and reports the outcome as
        /// the string "true" or "false".
        /// </summary>
        public string UpdateDCRTable(string Employee_ID, string Dcr_ID, string DCRDate, string Period, string ActivityType)
        {
            try
            {
                SqlParameter[] spParams = new SqlParameter[5];

                spParams[0] = new SqlParameter("@EmployeeId", SqlDbType.Int);
                spParams[0].Value = Employee_ID;

                spParams[1] = new SqlParameter("@DCRID", SqlDbType.Int);
                spParams[1].Value = Dcr_ID;

                // DCRDate is sent as text (VarChar 250) and is not parsed here, unlike the insert
                // helpers that convert it to DateTime.
                spParams[2] = new SqlParameter("@DCRDate", SqlDbType.VarChar, 250);
                spParams[2].Value = DCRDate;

                spParams[3] = new SqlParameter("@Period", SqlDbType.Int);
                spParams[3].Value = Period;

                spParams[4] = new SqlParameter("@ActivityType", SqlDbType.Int);
                spParams[4].Value = ActivityType;

                // "true" only when the reported affected-row count is exactly 1; a count of 0 or
                // of more than 1 both yield "false".
                if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "updateDailyReportLocalApp", spParams) == 1)
                {
                    return "true";

                }
                else
                {
                    return "false";
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and reported as "false", so the caller cannot tell a failure
                // apart from an update that matched no row.
                Log.logData(DateTime.Now.ToString() + ex.Message);
                return "false";
            }
        }


        /// <summary>
        /// Updates a sample balance through sp_update_balance, passing all five arguments as
        /// VarChar(100) text, and returns "true" only for exactly one affected row.
        /// </summary>
        public string UpdateSampleBalance(string Employee_id, string accountYear, string accountMonth, string balance, string sample)
        {
            try
            {
                SqlParameter[] spParams = new SqlParameter[5];

                spParams[0] = new SqlParameter("@Employee_id", SqlDbType.VarChar, 100);
                spParams[0].Value = Employee_id;

                spParams[1] = new SqlParameter("@accountYear", SqlDbType.VarChar, 100);
                spParams[1].Value = accountYear;

                spParams[2] = new SqlParameter("@accountMonth", SqlDbType.VarChar, 100);
                spParams[2].Value = accountMonth;

                spParams[3] = new SqlParameter("@balance", SqlDbType.VarChar, 100);
                spParams[3].Value = balance;

                spParams[4] = new SqlParameter("@sample", SqlDbType.VarChar, 100);
                spParams[4].Value = sample;
                if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "sp_update_balance", spParams) == 1)
                {
                    return "true";

                }
                else
                {
                    return "false";
                }
            }
            catch (Exception ex)
            {
                // As in UpdateDCRTable, exceptions are logged and returned as "false".
                Log.logData(DateTime.Now.ToString() + ex.Message);
                return "false";
            }
        }



        /// <summary>
        /// Saves one doctor call through DOCTORSPlocalApp. It first decodes Worked, Brand and
        /// Sample into class-level arrays, then maps fixed array positions onto numbered procedure
        /// parameters, with up to four brands and four samples. It returns "true" or "false" from
        /// the affected-row count, or the exception message on error. Several arguments, such as
        /// HOSPITALID, are accepted but not passed to the procedure here.
        /// </summary>
        public string AddDoctorCall(string Employee_ID, string MR_ID, string team_ID, string company_ID, string DcrDoctor_ID, string Dcr_ID, string Doctor_Sl_No, string Time, string Worked, string workedWithText, string Brand, string Sample, string DCRDate, string Period, string ActivityType, string CreationDateTime, string Objection, string ObjectionCategory, string Request, string RequestByDate, string RateThisCall, string Remarks, string HOSPITALID, string CAMPAIGN, string Birthday, string TIMEOFVISIT, string calltype, string durations, string calltime)
        {
            try
            {
                // GETWorked must run before the parameter block below, which reads WorkedN at
                // indexes 0 to 7.
                GETWorked(Worked);

                // BrandN and Key are instance fields, so they are reset on both branches; this way
                // an empty Brand never reuses arrays left over from an earlier call on the same
                // instance.
                if (string.IsNullOrEmpty(Brand))
                {
                    BrandN = new int[0];
                    Key = new string[0];
                }

                else
                {
                    BrandN = new int[0];
                    Key = new string[0];
                    GETBArray(Brand);
                }

                // SKU, POB and type are reset the same way before GETSArray refills them, so a
                // call with no Sample sends NULL for every sample slot.
                if (string.IsNullOrEmpty(Sample))
                {
                    SKU = new int[0];
                    POB = new int[0];
                    type = new int[0];

                }

                else
                {
                    SKU = new int[0];
                    POB = new int[0];
                    type = new int[0];
                    GETSArray(Sample);

                }
                // Slots are addressed by fixed index and are not filled in order; for example,
                // index 44 (Expert) is set between 15 and 16.
                SqlParameter[] spParams = new SqlParameter[60];

                spParams[0] = new SqlParameter("@Employee_id", SqlDbType.VarChar, 100);
                spParams[0].Value = Employee_ID;

                spParams[1] = new SqlParameter("@MR_ID", SqlDbType.VarChar, 100);
                spParams[1].Value = MR_ID;

                spParams[2] = new SqlParameter("@team_ID", SqlDbType.VarChar, 100);
                spParams[2].Value = team_ID;

                spParams[3] = new SqlParameter("@company_ID", SqlDbType.VarChar, 100);
                spParams[3].Value = company_ID;

                spParams[4] = new SqlParameter("@DcrDoctor_ID", SqlDbType.VarChar, 100);
                spParams[4].Value = DcrDoctor_ID;

                spParams[5] = new SqlParameter("@Dcr_ID", SqlDbType.VarChar, 100);
                spParams[5].Value = Dcr_ID;

                spParams[6] = new SqlParameter("@Doctor_Sl_No", SqlDbType.VarChar, 100);
                spParams[6].Value = Doctor_Sl_No;

                spParams[7] = new SqlParameter("@Time", SqlDbType.VarChar, 50);
                spParams[7].Value = Time;

                Log.logData(DateTime.Now.ToString() + "Adddoctorcall: Worked:" + Worked);
                // WorkedN positions map to roles out of order: 0 is RM, 1 is SM, 2 is ZM, 3 is HO,
                // 4 is PMT, 5 is TRG, 6 is Expert and 7 is SELF.
                spParams[8] = new SqlParameter("@Workedwith_RM", SqlDbType.VarChar, 200);
                spParams[8].Value = WorkedN[0];


                spParams[9] = new SqlParameter("@Workedwith_ZM", SqlDbType.VarChar, 200);
                spParams[9].Value = WorkedN[2];

                spParams[10] = new SqlParameter("@Workedwith_SM", SqlDbType.VarChar, 200);
                spParams[10].Value = WorkedN[1];


                spParams[11] = new SqlParameter("@Workedwith_HO", SqlDbType.VarChar, 200);
                spParams[11].Value = WorkedN[3];

                spParams[12] = new SqlParameter("@Workedwith_SELF", SqlDbType.VarChar, 200);
                spParams[12].Value = WorkedN[7];

                spParams[13] = new SqlParameter("@Workedwith_PMT", SqlDbType.VarChar, 200);
                spParams[13].Value = WorkedN[4];

                spParams[14] = new SqlParameter("@Workedwith_FSE", SqlDbType.VarChar, 200);
                // The FSE flag is always sent as "N", whatever Worked contains.
                spParams[14].Value = "N";

                spParams[15] = new SqlParameter("@Workedwith_TRG", SqlDbType.VarChar, 200);
                spParams[15].Value = WorkedN[5];

                spParams[44] = new SqlParameter("@Workedwith_Expert", SqlDbType.VarChar, 200);
                spParams[44].Value = WorkedN[6];

                spParams[16] = new SqlParameter("@DCRDate", SqlDbType.VarChar, 200);
                spParams[16].Value = DCRDate;

                spParams[17] = new SqlParameter("@Period", SqlDbType.VarChar, 50);
                spParams[17].Value = Period;

                spParams[18] = new SqlParameter("@ActivityType", SqlDbType.VarChar, 50);
                spParams[18].Value = ActivityType;

                spParams[19] = new SqlParameter("@CreationDateTime", SqlDbType.VarChar, 200);
                spParams[19].Value = CreationDateTime;

                spParams[20] = new SqlParameter("@Objection", SqlDbType.VarChar, 500);
                spParams[20].Value = Objection;

                spParams[21] = new SqlParameter("@ObjectionCategory", SqlDbType.VarChar, 50);
                spParams[21].Value = ObjectionCategory;

                spParams[22] = new SqlParameter("@Request", SqlDbType.VarChar, 500);
                spParams[22].Value = Request;

                spParams[23] = new SqlParameter("@RequestByDate", SqlDbType.VarChar, 200);
                spParams[23].Value = RequestByDate;

                spParams[24] = new SqlParameter("@RateThisCall", SqlDbType.VarChar, 100);
                spParams[24].Value = RateThisCall;

                spParams[25] = new SqlParameter("@Remarks", SqlDbType.VarChar, 500);
                spParams[25].Value = Remarks;


                // All brand slots (26–33) and sample slots (34–41, 47–50) start as DBNull, so
                // slots the branches below don't overwrite go to the procedure as NULL.
                spParams[26] = new SqlParameter("@CurrentBrands1_id", SqlDbType.VarChar, 500);
                spParams[26].Value = DBNull.Value;

                spParams[27] = new SqlParameter("@CurrentBrands2_id", SqlDbType.VarChar, 500);
                spParams[27].Value = DBNull.Value;

                spParams[28] = new SqlParameter("@CurrentBrands3_id", SqlDbType.VarChar, 500);
                spParams[28].Value = DBNull.Value;

                spParams[29] = new SqlParameter("@CurrentBrands4_id", SqlDbType.VarChar, 500);
                spParams[29].Value = DBNull.Value;

                spParams[30] = new SqlParameter("@CompetitiveBrands1", SqlDbType.VarChar, 500);
                spParams[30].Value = DBNull.Value;

                spParams[31] = new SqlParameter("@CompetitiveBrands2", SqlDbType.VarChar, 500);
                spParams[31].Value = DBNull.Value;

                spParams[32] = new SqlParameter("@CompetitiveBrands3", SqlDbType.VarChar, 500);
                spParams[32].Value = DBNull.Value;

                spParams[33] = new SqlParameter("@CompetitiveBrands4", SqlDbType.VarChar, 500);
                spParams[33].Value = DBNull.Value;

                spParams[34] = new SqlParameter("@Samples1_id", SqlDbType.VarChar, 500);
                spParams[34].Value = DBNull.Value;

                spParams[35] = new SqlParameter("@Samples1_qty", SqlDbType.VarChar, 500);
                spParams[35].Value = DBNull.Value;

                spParams[36] = new SqlParameter("@Samples2_id", SqlDbType.VarChar, 500);
                spParams[36].Value = DBNull.Value;

                spParams[37] = new SqlParameter("@Samples2_qty", SqlDbType.VarChar, 500);
                spParams[37].Value = DBNull.Value;

                spParams[38] = new SqlParameter("@Samples3_id", SqlDbType.VarChar, 500);
                spParams[38].Value = DBNull.Value;

                spParams[39] = new SqlParameter("@Samples3_qty", SqlDbType.VarChar, 500);
                spParams[39].Value = DBNull.Value;

                spParams[40] = new SqlParameter("@Samples4_id", SqlDbType.VarChar, 500);
                spParams[40].Value = DBNull.Value;

                spParams[41] = new SqlParameter("@Samples4_qty", SqlDbType.VarChar, 500);
                spParams[41].Value = DBNull.Value;

                spParams[42] = new SqlParameter("@CAMPAIGN_ID", SqlDbType.VarChar, 500);
                spParams[42].Value = CAMPAIGN;

                spParams[43] = new SqlParameter("@Birthday", SqlDbType.Int);
                spParams[43].Value = Birthday;

                spParams[45] = new SqlParameter("@Workedwith_desigantion", SqlDbType.VarChar, 500);
                spParams[45].Value = workedWithText;

                spParams[46] = new SqlParameter("@TimeOfVisit", SqlDbType.VarChar, 500);
                spParams[46].Value = TIMEOFVISIT;



                spParams[47] = new SqlParameter("@Samples1_type", SqlDbType.VarChar, 500);
                spParams[47].Value = DBNull.Value;

                spParams[48] = new SqlParameter("@Samples2_type", SqlDbType.VarChar, 500);
                spParams[48].Value = DBNull.Value;

                spParams[49] = new SqlParameter("@Samples3_type", SqlDbType.VarChar, 500);
                spParams[49].Value = DBNull.Value;

                spParams[50] = new SqlParameter("@Samples4_type", SqlDbType.VarChar, 500);
                spParams[50].Value = DBNull.Value;

                Log.logData(DateTime.Now.ToString() + "Errorlog part: ws: AddDoctorCall sp: DOCTORSPlocalApp @TimeOfVisit" + TIMEOFVISIT);

                // Brand i goes to CurrentBrands(i+1) (index 26+i) and Key[i] to
                // CompetitiveBrands(i+1) (index 30+i). For example, two brands fill 26, 27, 30 and
                // 31, leaving 28, 29, 32 and 33 NULL. Key is read at the same positions as BrandN,
                // so it must be at least as long as BrandN.
                if (BrandN.Length == 1)
                {
                    spParams[26].Value = BrandN[0];
                    spParams[30].Value = Key[0];
                }

                else if (BrandN.Length == 2)
                {
                    spParams[26].Value = BrandN[0];
                    spParams[27].Value = BrandN[1];
                    spParams[30].Value = Key[0];
                    spParams[31].Value = Key[1];

                }

                else if (BrandN.Length == 3)
                {
                    spParams[26].Value = BrandN[0];
                    spParams[27].Value = BrandN[1];
                    spParams[28].Value = BrandN[2];
                    spParams[30].Value = Key[0];
                    spParams[31].Value = Key[1];
                    spParams[32].Value = Key[2];
                }

                else if (BrandN.Length == 4 || BrandN.Length > 4)
                {
                    // With four or more brands, only the first four are sent and any extras are
                    // dropped.
                    spParams[26].Value = BrandN[0];
                    spParams[27].Value = BrandN[1];
                    spParams[28].Value = BrandN[2];
                    spParams[29].Value = BrandN[3];
                    spParams[30].Value = Key[0];
                    spParams[31].Value = Key[1];
                    spParams[32].Value = Key[2];
                    spParams[33].Value = Key[3];

                }

                // Sample i fills a triple: SKU to 34+2i, POB to 35+2i and type to 47+i. For
                // example, one sample fills 34, 35 and 47. POB and type are read at the same
                // positions as SKU, so they must be at least as long.
                if (SKU.Length == 1)
                {
                    spParams[34].Value = SKU[0];
                    spParams[35].Value = POB[0];
                    spParams[47].Value = type[0];

                }

                else if (SKU.Length == 2)
                {
                    spParams[34].Value = SKU[0];
                    spParams[35].Value = POB[0];
                    spParams[47].Value = type[0];
                    spParams[36].Value = SKU[1];
                    spParams[37].Value = POB[1];
                    spParams[48].Value = type[1];
                }

                else if (SKU.Length == 3)
                {
                    spParams[34].Value = SKU[0];
                    spParams[35].Value = POB[0];
                    spParams[47].Value = type[0];
                    spParams[36].Value = SKU[1];
                    spParams[37].Value = POB[1];
                    spParams[48].Value = type[1];
                    spParams[38].Value = SKU[2];
                    spParams[39].Value = POB[2];
                    spParams[49].Value = type[2];
                }

                else if (SKU.Length == 4 || SKU.Length > 4)
                {
                    // Five or more samples behave like four: only the first four triples are sent.
                    spParams[34].Value = SKU[0];
                    spParams[35].Value = POB[0];
                    spParams[47].Value = type[0];
                    spParams[36].Value = SKU[1];
                    spParams[37].Value = POB[1];
                    spParams[48].Value = type[1];
                    spParams[38].Value = SKU[2];
                    spParams[39].Value = POB[2];
                    spParams[49].Value = type[2];
                    spParams[40].Value = SKU[3];
                    spParams[41].Value = POB[3];
                    spParams[50].Value = type[3];
                }

                // "true" only when the procedure reports exactly one affected row.
                if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "DOCTORSPlocalApp", spParams) == 1)
                {
                    return "true";
                }
                else
                {
                    return "false";
                }
            }
            catch (Exception ex)
            {
                Log.logData(DateTime.Now.ToString() + "Errorlog part: ws: AddDoctorCall sp: DOCTORSPlocalApp " + ex.Message);
                // The exception message is returned in place of "false", so callers must treat any
                // result other than "true" or "false" as error text.
                return ex.Message;
            }
        }



        /// <summary>
        /// Returns the employee list from DashBoardEmployeelist for the given employee id, as the
        /// string made of the first result table.
        /// </summary>
        public string DashBoardReportees(string Employeeid)
        {
            try
            {
                SqlParameter[] spParams = new SqlParameter[2];

                spParams[0] = new SqlParameter("@Employee_ID", SqlDbType.Int, 4);
                spParams[0].Value = Employeeid;
                // Only index 0 of the array is assigned before the call.
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "DashBoardEmployeelist", spParams).Tables[0]);
            }
            catch (Exception ex)
            {
                // On failure the exception message is returned as the result string, so it arrives
                // in the same shape as data.
                return ex.Message;
            }
        }

        /// <summary>
        /// Passes six text arguments to sp_Mom_Get_update_Project_plan and returns its first result
        /// table as a string; what flag selects is decided by the procedure.
        /// </summary>
        public string Meeting_Get_update(string employee_id, string flag, string slno, string status, string otherRemarks,string date= null)
        {
            try
            {
                SqlParameter[] spParams = new SqlParameter[6];

                spParams[0] = new SqlParameter("@employee_id", SqlDbType.VarChar, 100);
                spParams[0].Value = employee_id;

                spParams[1] = new SqlParameter("@flag", SqlDbType.VarChar, 100);
                spParams[1].Value = flag;

                spParams[2] = new SqlParameter("@slno", SqlDbType.VarChar, 100);
                spParams[2].Value = slno;

                spParams[3] = new SqlParameter("@status", SqlDbType.VarChar, 100);
                spParams[3].Value = status;

                spParams[4] = new SqlParameter("@date", SqlDbType.VarChar, 100);
                // date defaults to null when the caller omits it, and it is assigned to the
                // parameter without conversion.
                spParams[4].Value = date;

                spParams[5] = new SqlParameter("@otherRemarks", SqlDbType.VarChar, 100);
                spParams[5].Value = otherRemarks;
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "sp_Mom_Get_update_Project_plan", spParams).Tables[0]);
            }
            catch (Exception ex)
            {
                // Failures are wrapped as a typed fault with the "Some Error " prefix, matching
                // GetCallPlanSamples.
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }
    }
}
