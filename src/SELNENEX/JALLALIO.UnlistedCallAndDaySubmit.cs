/*
 * Service operations for field reporting. Each one turns string arguments into a typed
 * SqlParameter array, runs one stored procedure through SqlHelper on ConString, and returns a
 * string. That string is "true"/"false" for writes, judged by the affected-row count, or a table
 * serialized by Util.ConvertTOString for reads. AddUnlistedDoctorCall parses comma lists into the
 * instance fields WorkedN, BrandN, Key, SKU, POB and type, then copies them into numbered slots.
 * GetMainTable moves a day's report and may send SMS messages. Errors are returned as text,
 * wrapped in FaultException<MyFaultException>, or allowed to propagate.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Data;
using System.Data.SqlClient;

namespace SELNENEX
{
    public partial class JALLALIO : IJALLALIO
    {
        /// <summary>
        /// Saves one call on a doctor who is not on the list, from a single flat set of strings,
        /// and returns "true" only when the procedure reports exactly one affected row. Any
        /// exception, from parsing or from the database, is caught and its Message is returned in
        /// place of "true"/"false". Callers therefore have to tell a failure apart from a "false"
        /// by content. The method depends on instance fields filled by the GET* helpers, so they
        /// must run before any parameter is packed.
        /// </summary>
        public string AddUnlistedDoctorCall(string Employee_ID, string team_ID, string company_ID, string DcrUnlistedDoctor_ID, string Dcr_ID, string Doctor_Name, string Speciality_ID, string Classification, string Time, string Worked, string workedWithText, string Brand, string Sample, string DCRDate, string Period, string ActivityType, string CreationDateTime, string HospitalID, string HospitalName, string Birthday, string TIMEOFVISIT, string cityid, string Remarks, string calltype)
        {
            try
            {
                // Fills WorkedN from the Worked string. The packing below reads WorkedN[0] through
                // WorkedN[7], so it needs at least eight entries. With fewer, an
                // IndexOutOfRangeException is raised and its message is what the method returns.
                GETWorked(Worked);
                // An empty or null Brand list leaves BrandN and Key as zero-length arrays. None of
                // the length branches below then matches, and every brand parameter stays DBNull.
                if (string.IsNullOrEmpty(Brand))
                {
                    BrandN = new int[0];
                    Key = new string[0];
                }
                else
                {
                    GETBArray(Brand);
                }
                if (string.IsNullOrEmpty(Sample))
                {
                    SKU = new int[0];
                    POB = new int[0];
                    type = new int[0];
                }
                else
                {
                    // The three sample arrays are emptied before GETSArray runs, so no array from
                    // an earlier call on this instance stays in place when parsing starts.
                    SKU = new int[0];
                    POB = new int[0];
                    type = new int[0];
                    GETSArray(Sample);
                }
                // Fifty-five slots are allocated, and the code below assigns indices 0 through 49.
                // Index 37 is set out of sequence, next to the other worked-with flags.
                SqlParameter[] p = new SqlParameter[55];
                p[0] = new SqlParameter("@Employee_ID", SqlDbType.VarChar, 100);
                p[0].Value = Employee_ID;
                p[1] = new SqlParameter("@team_ID", SqlDbType.VarChar, 100);
                p[1].Value = team_ID;
                p[2] = new SqlParameter("@company_ID", SqlDbType.VarChar, 100);
                p[2].Value = company_ID;
                p[3] = new SqlParameter("@DcrUnlistedDoctor_ID", SqlDbType.VarChar, 100);
                p[3].Value = DcrUnlistedDoctor_ID;
                p[4] = new SqlParameter("@Dcr_ID", SqlDbType.VarChar, 200);
                p[4].Value = Dcr_ID;
                // With a VarChar size of 50, a longer doctor name is cut to 50 characters when the
                // value is sent.
                p[5] = new SqlParameter("@Doctor_Name", SqlDbType.VarChar, 50);
                p[5].Value = Doctor_Name;
                p[6] = new SqlParameter("@Speciality_ID", SqlDbType.VarChar, 50);
                p[6].Value = Speciality_ID;
                p[7] = new SqlParameter("@Classification", SqlDbType.VarChar, 200);
                p[7].Value = Classification;
                p[8] = new SqlParameter("@Time", SqlDbType.VarChar, 200);
                p[8].Value = Time;

                // The loop creates a new @Workedwith_RM parameter for each comma-separated entry
                // in Worked. Only the object from the last pass remains in p[9] and receives the
                // value on the following line.
                foreach (string str in Worked.Split(new char[] { ',' }))
                {
                    p[9] = new SqlParameter("@Workedwith_RM", SqlDbType.VarChar, 200);
                }
                // WorkedN is read by position. Index 0 goes to RM, 2 to ZM, 1 to SM, 3 to HO, 7 to
                // SELF, 4 to PMT, 5 to TRG and 6 to Expert. The order of entries that GETWorked
                // produces must match this mapping.
                p[9].Value = WorkedN[0];
                p[10] = new SqlParameter("@Workedwith_ZM", SqlDbType.VarChar, 200);
                p[10].Value = WorkedN[2];
                p[11] = new SqlParameter("@Workedwith_SM", SqlDbType.VarChar, 200);
                p[11].Value = WorkedN[1];
                p[12] = new SqlParameter("@Workedwith_HO", SqlDbType.VarChar, 200);
                p[12].Value = WorkedN[3];
                p[13] = new SqlParameter("@Workedwith_SELF", SqlDbType.VarChar, 200);
                p[13].Value = WorkedN[7];
                p[14] = new SqlParameter("@Workedwith_PMT", SqlDbType.VarChar, 200);
                p[14].Value = WorkedN[4];
                p[15] = new SqlParameter("@Workedwith_FSE", SqlDbType.VarChar, 200);
                // FSE is always sent as the constant "N", whatever Worked contains.
                p[15].Value = "N";
                p[16] = new SqlParameter("@Workedwith_TRG", SqlDbType.VarChar, 200);
                p[16].Value = WorkedN[5];
                p[37] = new SqlParameter("@Workedwith_Expert", SqlDbType.VarChar, 200);
                p[37].Value = WorkedN[6];
                p[17] = new SqlParameter("@DCRDate", SqlDbType.VarChar, 50);
                p[17].Value = DCRDate;
                p[18] = new SqlParameter("@Period", SqlDbType.VarChar, 50);
                p[18].Value = Period;
                p[19] = new SqlParameter("@ActivityType", SqlDbType.VarChar, 50);
                p[19].Value = ActivityType;
                p[20] = new SqlParameter("@CreationDateTime", SqlDbType.VarChar, 200);
                p[20].Value = CreationDateTime;
                // All brand, competitor and sample slots start as DBNull. The length branches
                // further down overwrite only the positions that have data, and the rest go to the
                // procedure as SQL NULL.
                p[21] = new SqlParameter("@CurrentBrands1_id", SqlDbType.VarChar, 500);
                p[21].Value = DBNull.Value;
                p[22] = new SqlParameter("@CurrentBrands2_id", SqlDbType.VarChar, 500);
                p[22].Value = DBNull.Value;
                p[23] = new SqlParameter("@CurrentBrands3_id", SqlDbType.VarChar, 500);
                p[23].Value = DBNull.Value;
                p[24] = new SqlParameter("@CurrentBrands4_id", SqlDbType.VarChar, 500);
                p[24].Value = DBNull.Value;
                p[25] = new SqlParameter("@CompetitiveBrands1", SqlDbType.VarChar, 500);
                p[25].Value = DBNull.Value;
                p[26] = new SqlParameter("@CompetitiveBrands2", SqlDbType.VarChar, 500);
                p[26].Value = DBNull.Value;
                p[27] = new SqlParameter("@CompetitiveBrands3", SqlDbType.VarChar, 500);
                p[27].Value = DBNull.Value;
                p[28] = new SqlParameter("@CompetitiveBrands4", SqlDbType.VarChar, 500);
                p[28].Value = DBNull.Value;
                p[29] = new SqlParameter("@Samples1_id", SqlDbType.VarChar, 500);
                p[29].Value = DBNull.Value;
                p[30] = new SqlParameter("@Samples1_qty", SqlDbType.VarChar, 500);
                p[30].Value = DBNull.Value;
                p[31] = new SqlParameter("@Samples2_id", SqlDbType.VarChar, 500);
                p[31].Value = DBNull.Value;
                p[32] = new SqlParameter("@Samples2_qty", SqlDbType.VarChar, 500);
                p[32].Value = DBNull.Value;
                p[33] = new SqlParameter("@Samples3_id", SqlDbType.VarChar, 500);
                p[33].Value = DBNull.Value;
                p[34] = new SqlParameter("@Samples3_qty", SqlDbType.VarChar, 500);
                p[34].Value = DBNull.Value;
                p[35] = new SqlParameter("@Samples4_id", SqlDbType.VarChar, 500);
                p[35].Value = DBNull.Value;
                p[36] = new SqlParameter("@Samples4_qty", SqlDbType.VarChar, 500);
                p[36].Value = DBNull.Value;
                // HospitalID and Birthday are declared Int but given string values. They are
                // converted when the command runs, so a non-numeric value fails there and its
                // message is returned.
                p[38] = new SqlParameter("@HOSPITALID", SqlDbType.Int);
                p[38].Value = HospitalID;
                p[39] = new SqlParameter("@HOSPITALNAME", SqlDbType.VarChar, 500);
                p[39].Value = HospitalName;
                p[40] = new SqlParameter("@Birthday", SqlDbType.Int);
                p[40].Value = Birthday;
                p[41] = new SqlParameter("@Workedwith_desigantion", SqlDbType.VarChar, 500);
                p[41].Value = workedWithText;
                p[42] = new SqlParameter("@TimeOfVisit", SqlDbType.VarChar, 50);
                p[42].Value = TIMEOFVISIT;
                p[43] = new SqlParameter("@sample1type", SqlDbType.VarChar, 50);
                p[43].Value = DBNull.Value;
                p[44] = new SqlParameter("@sample2type", SqlDbType.VarChar, 50);
                p[44].Value = DBNull.Value;
                p[45] = new SqlParameter("@sample3type", SqlDbType.VarChar, 50);
                p[45].Value = DBNull.Value;
                p[46] = new SqlParameter("@sample4type", SqlDbType.VarChar, 50);
                p[46].Value = DBNull.Value;
                p[47] = new SqlParameter("@Remarks", SqlDbType.VarChar, 500);
                p[47].Value = Remarks;
                p[48] = new SqlParameter("@Calltype", SqlDbType.VarChar, 50);
                p[48].Value = calltype;
                p[49] = new SqlParameter("@cityid", SqlDbType.VarChar, 50);
                p[49].Value = cityid;

                // BrandN entries fill @CurrentBrandsN_id and the Key entry at the same index fills
                // @CompetitiveBrandsN, up to four pairs. For example, BrandN of length 2 sets
                // slots 21, 25, 22 and 26 and leaves 23, 24, 27 and 28 as DBNull. Key must be at
                // least as long as BrandN. A length of 5 or more matches no branch, so no brand is
                // stored at all.
                if (BrandN.Length == 1)
                {
                    p[21].Value = BrandN[0];
                    p[25].Value = Key[0];
                }
                else if (BrandN.Length == 2)
                {
                    p[21].Value = BrandN[0];
                    p[25].Value = Key[0];
                    p[22].Value = BrandN[1];
                    p[26].Value = Key[1];
                }
                else if (BrandN.Length == 3)
                {
                    p[21].Value = BrandN[0];
                    p[25].Value = Key[0];
                    p[22].Value = BrandN[1];
                    p[26].Value = Key[1];
                    p[23].Value = BrandN[2];
                    p[27].Value = Key[2];
                }
                else if (BrandN.Length == 4)
                {
                    p[21].Value = BrandN[0];
                    p[25].Value = Key[0];
                    p[22].Value = BrandN[1];
                    p[26].Value = Key[1];
                    p[23].Value = BrandN[2];
                    p[27].Value = Key[2];
                    p[24].Value = BrandN[3];
                    p[28].Value = Key[3];
                }

                // SKU, POB and type are read in parallel. Entry i fills Samples(i+1)_id,
                // Samples(i+1)_qty and sample(i+1)type, up to four samples. For example, three
                // samples set slots 29–34 and 43–45. Like the brands, five or more samples match
                // no branch and all sample slots stay NULL. POB and type need at least as many
                // entries as SKU.
                if (SKU.Length == 1)
                {
                    p[29].Value = SKU[0];
                    p[30].Value = POB[0];
                    p[43].Value = type[0];
                }
                else if (SKU.Length == 2)
                {
                    p[29].Value = SKU[0];
                    p[30].Value = POB[0];
                    p[43].Value = type[0];
                    p[31].Value = SKU[1];
                    p[32].Value = POB[1];
                    p[44].Value = type[1];
                }
                else if (SKU.Length == 3)
                {
                    p[29].Value = SKU[0];
                    p[30].Value = POB[0];
                    p[43].Value = type[0];
                    p[31].Value = SKU[1];
                    p[32].Value = POB[1];
                    p[44].Value = type[1];
                    p[33].Value = SKU[2];
                    p[34].Value = POB[2];
                    p[45].Value = type[2];
                }
                else if (SKU.Length == 4)
                {
                    p[29].Value = SKU[0];
                    p[30].Value = POB[0];
                    p[43].Value = type[0];
                    p[31].Value = SKU[1];
                    p[32].Value = POB[1];
                    p[44].Value = type[1];
                    p[33].Value = SKU[2];
                    p[34].Value = POB[2];
                    p[45].Value = type[2];
                    p[35].Value = SKU[3];
                    p[36].Value = POB[3];
                    p[46].Value = type[3];
                }

                return SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "UnlistedDoctorSPlocalApp", p) == 1 ? "true" : "false";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Returns the parameter rows for one employee as a serialized first result table.
        /// Employee_id is sent as Int, so a non-numeric id fails at execution. Any failure reaches
        /// the client as a FaultException whose Reason starts with "Some Error ".
        /// </summary>
        public string GetParameter(string Employee_id)
        {
            try
            {
                SqlParameter[] p = new SqlParameter[1];
                p[0] = new SqlParameter("@EmployeeId", SqlDbType.Int, 4);
                p[0].Value = Employee_id;
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "SPPARAMETERLOCALAPP", p).Tables[0]);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException
                {
                    Reason = "Some Error " + ex.Message
                });
            }
        }

        /// <summary>
        /// Updates the parameter record identified by employee and SlNo. It returns "true" only for
        /// exactly one affected row. With no try block, database or conversion errors propagate to
        /// the caller unwrapped.
        /// </summary>
        public string GetParameterUpdate(string Employee_id, string SlNo)
        {
            SqlParameter[] p = new SqlParameter[2];
            p[0] = new SqlParameter("@EmployeeId", SqlDbType.Int, 4);
            p[0].Value = Employee_id;
            p[1] = new SqlParameter("@Slno", SqlDbType.Int, 4);
            p[1].Value = SlNo;
            if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "SPPARAMETERUpdateLOCALAPP", p) == 1)
            {
                return "true";
            }
            else
            {
                return "false";
            }
        }

        /// <summary>
        /// Returns the report view for an employee. When EffectiveDate is null or empty the date
        /// parameter's Value is never set, so no date is supplied. Otherwise the text is parsed by
        /// Convert.ToDateTime with the current culture, and an unparsable string raises a
        /// FormatException that ends up inside the fault.
        /// </summary>
        public string GetDCRView(string Employee_id, string EffectiveDate)
        {
            try
            {
                SqlParameter[] p = new SqlParameter[2];
                p[0] = new SqlParameter("@Employee_id", SqlDbType.Int, 4);
                p[0].Value = Employee_id;
                p[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(EffectiveDate))
                {
                    p[1].Value = Convert.ToDateTime(EffectiveDate);
                }
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "DCRViewSPLocalApp", p).Tables[0]);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException
                {
                    Reason = "Some Error " + ex.Message
                });
            }
        }

        /// <summary>
        /// Same pattern as GetDCRView with an extra Condition string. Condition is declared
        /// VarChar(4), so only its first four characters reach the procedure.
        /// </summary>
        public string GetReportView(string Employee_id, string ActivityDate, string Condition)
        {
            try
            {
                SqlParameter[] p = new SqlParameter[3];
                p[0] = new SqlParameter("@Employee_id", SqlDbType.Int, 4);
                p[0].Value = Employee_id;
                p[1] = new SqlParameter("@ActivityDate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(ActivityDate))
                {
                    p[1].Value = Convert.ToDateTime(ActivityDate);
                }
                p[2] = new SqlParameter("@Condition", SqlDbType.VarChar, 4);
                p[2].Value = Condition;
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "ReportViewSPLocalApp", p).Tables[0]);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException
                {
                    Reason = "Some Error " + ex.Message
                });
            }
        }

        /// <summary>
        /// Copies an employee's temporary report for one date and period into the main tables. Type
        /// "1" additionally sends SMS notifications. The result is "true" when MoveTempDCRTOMain
        /// affects at least one row and "false" when it affects none. If the move or parameter
        /// setup throws, the full ex.ToString() text, including the stack trace, is returned
        /// instead.
        /// </summary>
        public string GetMainTable(string Employee_id, string ActivityDate, string ActivityPeriod, string Type)
        {
            string flag;
            try
            {
                // Two separate parameter arrays are built because the two procedures use different
                // parameter names for the same three values, for example @EMP_ID versus
                // @employeeId.
                SqlParameter[] m = new SqlParameter[3];
                m[0] = new SqlParameter("@EMP_ID", SqlDbType.Int, 4);
                m[0].Value = Employee_id;
                m[1] = new SqlParameter("@activitydate", SqlDbType.VarChar, 12);
                m[1].Value = ActivityDate;
                m[2] = new SqlParameter("@PERIOD", SqlDbType.VarChar, 4);
                m[2].Value = ActivityPeriod;
                SqlParameter[] a = new SqlParameter[3];
                a[0] = new SqlParameter("@employeeId", SqlDbType.Int, 4);
                a[0].Value = Employee_id;
                a[1] = new SqlParameter("@activitydate", SqlDbType.VarChar, 12);
                a[1].Value = ActivityDate;
                a[2] = new SqlParameter("@activityperiod", SqlDbType.VarChar, 4);
                a[2].Value = ActivityPeriod;
                if (Type == "1")
                {
                    // The notification step runs only after a successful move, so a move that
                    // affects no rows sends no messages.
                    if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "MoveTempDCRTOMain", m) > 0)
                    {
                        flag = "true";
                        // This inner try keeps SMS problems from changing the result. Any
                        // exception here is logged and flag remains "true". Because the loop sits
                        // inside this try, a failure on one row also skips every later row.
                        try
                        {
                            DataSet dataSet = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "getdoctorlistforsms", a);
                            if (dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
                            {
                                foreach (DataRow row in dataSet.Tables[0].Rows)
                                {
                                    // Each row returned by getdoctorlistforsms produces one
                                    // blocking HTTP GET through a new WebClient. The URL is the
                                    // SmsGatewayUrl app setting followed by a fixed path. The
                                    // message is built from the row's DName, DOCTOR_SL_NO,
                                    // ACTDATE, Objection, Request, REQUESTDATE, MARKETAREA and
                                    // ENAME columns, and the recipient comes from MOBILE. The
                                    // response body is ignored.
                                    new System.Net.WebClient().DownloadString(new Uri(System.Configuration.ConfigurationManager.AppSettings["SmsGatewayUrl"] + "/rest/services/sendSMS/sendGroupSms?AUTH_KEY=YOUR_SMS_AUTH_KEY&message=Dr Name : " + row["DName"].ToString() + "\nSL NO : " + row["DOCTOR_SL_NO"].ToString() + "\nAct Date: " + row["ACTDATE"].ToString() + "\nObjection : " + row["Objection"].ToString() + "\nReq :" + row["Request"].ToString() + "\nReq Date :" + row["REQUESTDATE"].ToString() + "\nAREA :" + row["MARKETAREA"].ToString() + "\nEmp Name :" + row["ENAME"].ToString() + "&senderId=KEAAPT&routeId=1&mobileNos=" + row["MOBILE"].ToString() + "&smsContentType=english"));
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.logData(DateTime.Now.ToString() + "GetMainTable sms " + ex.Message);
                        }
                    }
                    else
                    {
                        flag = "false";
                    }
                }
                else
                {
                    // Any Type other than "1", including null, performs only the move, with the
                    // same success rule of more than zero affected rows.
                    flag = SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "MoveTempDCRTOMain", m) <= 0 ? "false" : "true";
                }
            }
            catch (Exception ex)
            {
                flag = ex.ToString();
            }
            return flag;
        }

        /// <summary>
        /// Marks the update status for one employee and returns "true" only for exactly one
        /// affected row. Failures are wrapped in the same fault as GetParameter.
        /// </summary>
        public string GetldbUpdateStatus(string Employee_id)
        {
            try
            {
                SqlParameter[] p = new SqlParameter[1];
                p[0] = new SqlParameter("@EmployeeID", SqlDbType.Int, 4);
                p[0].Value = Employee_id;
                return SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "ldbupdatestatusLocalApp", p) == 1 ? "true" : "false";
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException
                {
                    Reason = "Some Error " + ex.Message
                });
            }
        }

        /// <summary>
        /// Returns all messages for an employee as the serialized first table. It has no error
        /// handling, so exceptions reach the caller directly. If the procedure returns no result
        /// set, Tables[0] throws.
        /// </summary>
        public string Getmessages(string Employee_id)
        {
            SqlParameter[] p = new SqlParameter[1];
            p[0] = new SqlParameter("@EMPLOYEE_ID", SqlDbType.Int, 4);
            p[0].Value = Employee_id;
            return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "SPGetAllMessages1", p).Tables[0]);
        }

        /// <summary>
        /// Records one message against an employee by CommunicationID. Both ids are sent as Int,
        /// and the method returns "true" only when exactly one row is affected.
        /// </summary>
        public string Addmessage(string Employee_id, string CommunicationID)
        {
            SqlParameter[] p = new SqlParameter[2];
            p[0] = new SqlParameter("@Employee_id", SqlDbType.Int, 4);
            p[0].Value = Employee_id;
            p[1] = new SqlParameter("@CommunicationID", SqlDbType.Int, 4);
            p[1].Value = CommunicationID;
            if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "spinsertmessage", p) == 1)
            {
                return "true";
            }
            else
            {
                return "false";
            }
        }

        /// <summary>
        /// Reads communication-pad entries for an employee since lastexecuteddate. An empty
        /// EffectiveDate leaves that date unset. The serialized text is trimmed of surrounding
        /// whitespace before it is returned, unlike the other readers.
        /// </summary>
        public string GetCommunicationPad(string Employee_id, string EffectiveDate)
        {
            SqlParameter[] p = new SqlParameter[2];
            p[0] = new SqlParameter("@employeeid", SqlDbType.Int, 4);
            p[0].Value = Employee_id;
            p[1] = new SqlParameter("@lastexecuteddate", SqlDbType.DateTime);
            if (!string.IsNullOrEmpty(EffectiveDate))
            {
                p[1].Value = Convert.ToDateTime(EffectiveDate);
            }
            return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "proc_communicationpad_home_localapp", p).Tables[0]).Trim();
        }

        /// <summary>
        /// Returns the employee list for an employee and optional effective date from a
        /// schema-qualified procedure. Date handling is the same as in GetCommunicationPad, and
        /// there is no try block.
        /// </summary>
        public string GetEmployeeList(string Employee_id, string EffectiveDate)
        {
            SqlParameter[] p = new SqlParameter[2];
            p[0] = new SqlParameter("@EmployeeId", SqlDbType.Int, 4);
            p[0].Value = Employee_id;
            p[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime);
            if (!string.IsNullOrEmpty(EffectiveDate))
            {
                p[1].Value = Convert.ToDateTime(EffectiveDate);
            }
            return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "Diservices.GetEmployeeList", p).Tables[0]);
        }

        /// <summary>
        /// Returns the rating-parameter master. It takes only an optional effective date, which is
        /// left unset when empty.
        /// </summary>
        public string GetRatingMaster(string EffectiveDate)
        {
            SqlParameter[] p = new SqlParameter[1];
            p[0] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime);
            if (!string.IsNullOrEmpty(EffectiveDate))
            {
                p[0].Value = Convert.ToDateTime(EffectiveDate);
            }
            return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "sp_RatingParameter", p).Tables[0]);
        }

        /// <summary>
        /// Stores one rating against a daily-report serial number and parameter, returning "true"
        /// for exactly one affected row. CREATEDDATE is passed as a raw string into a DateTime
        /// parameter, so it is converted only when the command executes. An unconvertible value
        /// throws to the caller, since nothing here catches it.
        /// </summary>
        public string ADD_DCR_MR_RATING(string Employee_ID, string DAILYREPORT_SLNO, string PARAMETER_ID, string RATING_ID, string REMARKS, string CREATEDDATE)
        {
            SqlParameter[] p = new SqlParameter[6];
            p[0] = new SqlParameter("@Employee_ID", SqlDbType.Int, 4);
            p[0].Value = Employee_ID;
            p[1] = new SqlParameter("@DAILYREPORT_SLNO", SqlDbType.Int, 4);
            p[1].Value = DAILYREPORT_SLNO;
            p[2] = new SqlParameter("@PARAMETER_ID", SqlDbType.Int, 4);
            p[2].Value = PARAMETER_ID;
            p[3] = new SqlParameter("@RATING_ID", SqlDbType.Int, 4);
            p[3].Value = RATING_ID;
            p[4] = new SqlParameter("@REMARKS", SqlDbType.VarChar, 250);
            p[4].Value = REMARKS;
            p[5] = new SqlParameter("@CREATEDDATE", SqlDbType.DateTime);
            p[5].Value = CREATEDDATE;
            if (SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "SP_DCRMRRATING", p) == 1)
            {
                return "true";
            }
            else
            {
                return "false";
            }
        }

        /// <summary>
        /// Inserts or updates one stock-and-sales master record and returns "true" only for exactly
        /// one affected row. The status strings go into Bit parameters and the date strings into
        /// DateTime parameters, both converted at execution. Any failure is wrapped in a
        /// FaultException with the "Some Error " prefix.
        /// </summary>
        public string ADD_STOCK_SALES_MASTER(string SSS_ID, string STOCKIST_ID, string CREATED_DATE, string YEAR, string MONTH, string SUBMITTED_STATUS, string SYNCH_STATUS, string SUBMITTED_DATE, string SSS_CUTOFDATE)
        {
            try
            {
                SqlParameter[] p = new SqlParameter[9];
                p[0] = new SqlParameter("@SSS_ID", SqlDbType.Int, 4);
                p[0].Value = SSS_ID;
                // A size of 2 on an Int parameter has no effect, because Size is ignored for
                // fixed-length types.
                p[1] = new SqlParameter("@STOCKIST_ID", SqlDbType.Int, 2);
                p[1].Value = STOCKIST_ID;
                p[2] = new SqlParameter("@CREATED_DATE", SqlDbType.DateTime);
                p[2].Value = CREATED_DATE;
                p[3] = new SqlParameter("@YEAR", SqlDbType.Int, 4);
                p[3].Value = YEAR;
                p[4] = new SqlParameter("@MONTH", SqlDbType.Int, 4);
                p[4].Value = MONTH;
                p[5] = new SqlParameter("@SUBMITTED_STATUS", SqlDbType.Bit);
                p[5].Value = SUBMITTED_STATUS;
                p[6] = new SqlParameter("@SYNCH_STATUS", SqlDbType.Bit);
                p[6].Value = SYNCH_STATUS;
                p[7] = new SqlParameter("@SUBMITTED_DATE", SqlDbType.DateTime);
                p[7].Value = SUBMITTED_DATE;
                p[8] = new SqlParameter("@SSS_CUTOFDATE", SqlDbType.Int, 4);
                p[8].Value = SSS_CUTOFDATE;
                return SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "SP_STOCK_SALES_MASTER", p) == 1 ? "true" : "false";
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException
                {
                    Reason = "Some Error " + ex.Message
                });
            }
        }

        /// <summary>
        /// Returns the city list for an employee and optional date. Unlike most readers here, it
        /// checks for a result set first and returns an empty string when the procedure yields
        /// none.
        /// </summary>
        public string GetCityMaster(string EmployeeID, string EffectiveDate)
        {
            try
            {
                SqlParameter[] sp = new SqlParameter[2];
                sp[0] = new SqlParameter("@EmployeeID", SqlDbType.Int, 4);
                sp[0].Value = EmployeeID;
                sp[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime);
                if (!string.IsNullOrEmpty(EffectiveDate))
                {
                    sp[1].Value = Convert.ToDateTime(EffectiveDate);
                }
                DataSet ds = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "DCR_City1", sp);
                return ds.Tables.Count > 0 ? Util.ConvertTOString(ds.Tables[0]) : "";
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException
                {
                    Reason = "Some Error " + ex.Message
                });
            }
        }

        /// <summary>
        /// Returns material master rows for an employee and optional effective date. It uses the
        /// same date handling as the other readers but has no try block, so errors and a missing
        /// result table propagate to the caller.
        /// </summary>
        public string GetMaterial(string EmployeeID, string EffectiveDate)
        {
            SqlParameter[] sp = new SqlParameter[2];
            sp[0] = new SqlParameter("@EmployeeID", SqlDbType.Int, 4);
            sp[0].Value = EmployeeID;
            sp[1] = new SqlParameter("@EffectiveDate", SqlDbType.DateTime);
            if (!string.IsNullOrEmpty(EffectiveDate))
            {
                sp[1].Value = Convert.ToDateTime(EffectiveDate);
            }
            return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "sales.sp_material_master", sp).Tables[0]);
        }
    }
}
