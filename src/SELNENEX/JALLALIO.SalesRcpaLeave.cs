/*
 * Wraps database calls for secondary sales, RCPA entries, market intelligence, leave queries and a
 * DCR lock record, mostly through stored procedures and in two places inline SQL text. Each method
 * copies its string arguments into a SqlParameter array, runs it through SqlHelper against
 * ConString, and returns either "true"/"false" from the affected-row count or the first result
 * table passed through Util.ConvertTOString. The methods share no state beyond ConString and keep
 * nothing between calls, so any ordering between related calls is left to the caller and the
 * procedures. Errors are reported in different ways: some methods throw a WCF
 * FaultException<MyFaultException>, some return the exception text as the result, some log and
 * return an empty string, and some let the exception propagate.
 */
using System;
using System.Linq;
using System.Web;
using System.ServiceModel;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Net.Mail;

namespace SELNENEX
{
    public partial class JALLALIO : IJALLALIO
    {
        /// <summary>
        /// Sends one stockist's monthly header to Sales.secondarysalesmlocalapp and returns "true"
        /// only when at least one row is affected. All six inputs must be non-empty; otherwise no
        /// database call is made and "false" is returned. The numeric arguments stay strings and
        /// are converted to their declared SQL types when the command executes, so a non-numeric
        /// value throws out of this method rather than producing "false".
        /// </summary>
        public string SecondarySalesMaster(string Employee_ID, string SS_ID, string Stockist_ID, string Created_Date, string Year, string Month)
        {
            string success = "false";

            int Count = 0;
            if (!string.IsNullOrEmpty(Employee_ID) && !string.IsNullOrEmpty(SS_ID) && !string.IsNullOrEmpty(Stockist_ID) && !string.IsNullOrEmpty(Created_Date) && !string.IsNullOrEmpty(Year) && !string.IsNullOrEmpty(Month))
            {
                // The array size of 6 matches the indices 0 to 5 filled below, so no empty slot
                // reaches SqlHelper.
                SqlParameter[] Parameters = new SqlParameter[6];
                Parameters[0] = new SqlParameter("@EMployee_ID", System.Data.SqlDbType.Int);
                Parameters[0].Value = Employee_ID;
                Parameters[1] = new SqlParameter("@SS_ID", System.Data.SqlDbType.Int);
                Parameters[1].Value = SS_ID;
                Parameters[2] = new SqlParameter("@Stockist_ID", System.Data.SqlDbType.Int);
                Parameters[2].Value = Stockist_ID;
                Parameters[3] = new SqlParameter("@Month", System.Data.SqlDbType.SmallInt);
                Parameters[3].Value = Month;
                Parameters[4] = new SqlParameter("@Year", System.Data.SqlDbType.Int);
                Parameters[4].Value = Year;
                Parameters[5] = new SqlParameter("@Created_Date", System.Data.SqlDbType.DateTime);
                // Convert.ToDateTime parses with the current culture, so an unparseable date
                // throws a FormatException here, before the procedure runs.
                Parameters[5].Value = Convert.ToDateTime(Created_Date);
                Count = SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "Sales.secondarysalesmlocalapp", Parameters);
                // Count <= 0 covers both zero rows and the -1 that ExecuteNonQuery returns when
                // the procedure suppresses row counts; for example, a count of 2 gives "true" and
                // a count of -1 gives "false".
                if (Count <= 0)
                {
                    success ="false";
                }
                else
                {
                    success="true";
                }

            }

            return success;
        }

        public string SecondarySalesMasterDetails(string Employee_ID, string SS_ID, string SKU_ID, string Opening_Stock, string Receipt, string Purchase_Return, string Secondary_Sales, string Sales_Return, string Closing_Stock)
        {
            string success = "false";
            int Count = 0;
            if (!string.IsNullOrEmpty(Employee_ID) && !string.IsNullOrEmpty(SS_ID) && !string.IsNullOrEmpty(SKU_ID))
            {


              // Every index from 0 to 8 is assigned in one branch or the other below, so adding a
              // field means enlarging this array and giving the new entry its own index.
              SqlParameter[] Parameters = new SqlParameter[9];
                Parameters[0] = new SqlParameter("@EMployee_ID", System.Data.SqlDbType.Int);
                Parameters[0].Value = Employee_ID;
                Parameters[1] = new SqlParameter("@SS_ID", System.Data.SqlDbType.Int);
                Parameters[1].Value = SS_ID;
                Parameters[2] = new SqlParameter("@SKU_ID", System.Data.SqlDbType.Int);
                Parameters[2].Value = SKU_ID;

                // Both branches build the same Int parameter and differ only in the value,
                // DBNull.Value or the raw string. A non-numeric string is not caught here and
                // fails when the command executes.
                if (string.IsNullOrEmpty(Opening_Stock))
                {
                    Parameters[3] = new SqlParameter("@Opening_Stock", System.Data.SqlDbType.Int);
                    Parameters[3].Value = System.DBNull.Value;
                }
                else
                {
                    Parameters[3] = new SqlParameter("@Opening_Stock", System.Data.SqlDbType.Int);
                    Parameters[3].Value = Opening_Stock;
                }

                if (string.IsNullOrEmpty(Receipt))
                {
                    Parameters[4] = new SqlParameter("@Receipt", System.Data.SqlDbType.Int);
                    Parameters[4].Value = System.DBNull.Value;
                }
                else
                {
                    Parameters[4] = new SqlParameter("@Receipt", System.Data.SqlDbType.Int);
                    Parameters[4].Value = Receipt;

                }

                if (string.IsNullOrEmpty(Purchase_Return))
                {
                    Parameters[5] = new SqlParameter("@Purchase_Return", System.Data.SqlDbType.Int);
                    Parameters[5].Value = System.DBNull.Value;
                }
                else
                {
                    Parameters[5] = new SqlParameter("@Purchase_Return", System.Data.SqlDbType.Int);
                    Parameters[5].Value = Purchase_Return;
                }
                if (string.IsNullOrEmpty(Secondary_Sales))
                {
                    Parameters[6] = new SqlParameter("@Secondary_Sales", System.Data.SqlDbType.Int);
                    Parameters[6].Value = System.DBNull.Value;
                }
                else
                {
                    Parameters[6] = new SqlParameter("@Secondary_Sales", System.Data.SqlDbType.Int);
                    Parameters[6].Value = Secondary_Sales;
                }

                if (string.IsNullOrEmpty(Sales_Return))
                {
                    Parameters[7] = new SqlParameter("@Sales_Return", System.Data.SqlDbType.Int);
                    Parameters[7].Value = System.DBNull.Value;
                }
                else
                {
                    Parameters[7] = new SqlParameter("@Sales_Return", System.Data.SqlDbType.Int);
                    Parameters[7].Value = Sales_Return;
                }
                if (string.IsNullOrEmpty(Closing_Stock))
                {
                    Parameters[8] = new SqlParameter("@Closing_Stock", System.Data.SqlDbType.Int);
                    Parameters[8].Value = System.DBNull.Value;
                }
                else
                {
                    Parameters[8] = new SqlParameter("@Closing_Stock", System.Data.SqlDbType.Int);
                    Parameters[8].Value = Closing_Stock;
                }
               
                // The procedure is called with CommandType.StoredProcedure, so SqlClient binds
                // these parameters by name rather than by their position in the array.
                Count = SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "Sales.secondarysales_productwisemlocalapp", Parameters);
                if (Count <= 0)
                {
                    success = "false";
                }
                else
                {
                    success = "true";
                }

            }

            return success;
        }

        public string GetSSParameter(string EmployeeID, string EffectiveDate)
        {

            SqlParameter[] Parameters = new SqlParameter[]{
            new SqlParameter("@Employee_ID",SqlDbType.Int,4),
            new SqlParameter("@EffectiveDate",SqlDbType.DateTime) };
            Parameters[0].Value = EmployeeID;
            if (!string.IsNullOrEmpty(EffectiveDate))
            {
                Parameters[1].Value = Convert.ToDateTime(EffectiveDate);
            }
            DataSet sqlDataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "Sales.getSSparameter", Parameters);
            return Util.ConvertTOString(sqlDataset.Tables[0]);
        }

        /// <summary>
        /// Calls Sales.SecondarySalesTempUpdation with the same keys as SecondarySalesMaster minus
        /// Created_Date. It returns "true" when any row is affected, and "false" when a key is
        /// empty or no rows change.
        /// </summary>
        public string SecondarySalesFinalSubmit(string Employee_ID, string SS_ID, string Stockist_ID, string Year, string Month)
        {
            string success = "false";

            int Count = 0;
            if (!string.IsNullOrEmpty(Employee_ID) && !string.IsNullOrEmpty(SS_ID) && !string.IsNullOrEmpty(Stockist_ID) && !string.IsNullOrEmpty(Year) && !string.IsNullOrEmpty(Month))
            {
                // The parameters are created up front, and the assignments below index into this
                // initializer, so Month must stay at index 3 and Year at index 4 for the values to
                // land on the right names.
                SqlParameter[] Parameters = new SqlParameter[] {
            new SqlParameter("@EMployee_ID",System.Data.SqlDbType.Int),
            new SqlParameter("@SS_ID",System.Data.SqlDbType.Int),
            new SqlParameter("@Stockist_ID",System.Data.SqlDbType.Int),
            new SqlParameter("@Month",System.Data.SqlDbType.SmallInt),
            new SqlParameter("@Year",System.Data.SqlDbType.Int)};
                Parameters[0].Value = Employee_ID;
                Parameters[1].Value = SS_ID;
                Parameters[2].Value = Stockist_ID;
                Parameters[3].Value = Month;
                Parameters[4].Value = Year;
                Count = SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "Sales.SecondarySalesTempUpdation", Parameters);
                if (Count <= 0)
                {
                    success = "false";
                }
                else
                {
                    success = "true";
                }

            }

            return success;


        }

        /// <summary>
        /// Returns one stockist's secondary sales for a month from
        /// Sales.getStockiestSecondarysalesformonth as the converted first table. If any of the
        /// four inputs is empty, the empty string is returned without touching the database.
        /// </summary>
        public string SecondarySockSalesForMonth(string Employee_ID, string Stockist_ID, string Year, string Month)
        {
            string result = "";

            if (!string.IsNullOrEmpty(Employee_ID) && !string.IsNullOrEmpty(Stockist_ID) && !string.IsNullOrEmpty(Year) && !string.IsNullOrEmpty(Month))
            {
                SqlParameter[] Parameters = new SqlParameter[]
            {
                    
                 new SqlParameter("@Employee_ID",System.Data.SqlDbType.Int),
                 new SqlParameter("@Stockist_ID",System.Data.SqlDbType.Int),
                 new SqlParameter("@Month",System.Data.SqlDbType.SmallInt),
            new SqlParameter("@Year",System.Data.SqlDbType.Int)
            
            };

                Parameters[0].Value = Employee_ID;
                Parameters[1].Value = Stockist_ID;
                // Month is declared SmallInt here, as in the other secondary-sales methods, while
                // PrimarysalesSummary declares it Int.
                Parameters[2].Value = Month;
                Parameters[3].Value = Year;


                DataSet sqlDataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "Sales.getStockiestSecondarysalesformonth", Parameters);

                result = Util.ConvertTOString(sqlDataset.Tables[0]);
            }
            return result;
        }
        public string SecondarySockSalesForYEar(string Employee_ID, string Stockist_ID, string Year_Type)
        {
            string result = "";

            if (!string.IsNullOrEmpty(Employee_ID) && !string.IsNullOrEmpty(Stockist_ID) && !string.IsNullOrEmpty(Year_Type))
            {
                SqlParameter[] Parameters = new SqlParameter[]
            {
                    
                 new SqlParameter("@Employee_ID",System.Data.SqlDbType.Int),
                 new SqlParameter("@Stockist_ID",System.Data.SqlDbType.Int),
                 new SqlParameter("@Y_Type",System.Data.SqlDbType.Int)
            };
                Parameters[0].Value = Employee_ID;
                Parameters[1].Value = Stockist_ID;
                Parameters[2].Value = Year_Type;


                DataSet sqlDataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "Sales.getStockiestSecondarysalesForYear", Parameters);

                result = Util.ConvertTOString(sqlDataset.Tables[0]);
            }
            return result;

        }

        /// <summary>
        /// Returns the converted first table of Sales.GetHQprimarysalessummary for an employee,
        /// month and year. An empty input gives "" with no database call.
        /// </summary>
        public string PrimarysalesSummary(string Employee_ID, string Month, string Year)
        {
            string result = "";

            if (!string.IsNullOrEmpty(Employee_ID) && !string.IsNullOrEmpty(Month) && !string.IsNullOrEmpty(Year))
            {
                SqlParameter[] Parameters = new SqlParameter[]
            {
                    
                 new SqlParameter("@Employee_ID",System.Data.SqlDbType.Int),
                 new SqlParameter("@Month",SqlDbType.Int),
                 new SqlParameter("@Year",SqlDbType.Int)
            
            };

                Parameters[0].Value = Employee_ID;
                Parameters[1].Value = Month;
                Parameters[2].Value = Year;
                DataSet sqlDataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "Sales.GetHQprimarysalessummary", Parameters);

                result = Util.ConvertTOString(sqlDataset.Tables[0]);
            }
            return result;

        }



        /// <summary>
        /// Reads the chemist-doctor mapping from Rcpa.getchemistdoctormap for an employee, with an
        /// optional effective date. Any failure, whether in date parsing, execution or conversion,
        /// becomes a typed WCF fault whose Reason is "Some Error " followed by the exception
        /// message, so the client gets a SOAP fault rather than a result string. Because the catch
        /// always throws, the initial "" is never returned.
        /// </summary>
        public string GetChemistDoctorMap(string EmployeeID, string EffectiveDate)
        {
            string result = "";
            try
            {
                SqlParameter[] Parameters = new SqlParameter[]{
            new SqlParameter("@Employee_ID",SqlDbType.Int,4),
            new SqlParameter("@EffectiveDate",SqlDbType.DateTime) };
                Parameters[0].Value = EmployeeID;
                if (!string.IsNullOrEmpty(EffectiveDate))
                {
                    Parameters[1].Value = Convert.ToDateTime(EffectiveDate);
                }
                result = Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "Rcpa.getchemistdoctormap", Parameters).Tables[0]);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
            return result;
        }


        /// <summary>
        /// Reads competitor-brand mappings from Rcpa.getCompitatorbrandmapping, using the same
        /// optional-date handling and fault wrapping as GetChemistDoctorMap.
        /// </summary>
        public string GetCompitatorBrandmapping(string EmployeeID, string EffectiveDate)
        {
            string result = "";
            try
            {
                SqlParameter[] Parameters = new SqlParameter[]{
            new SqlParameter("@Employee_ID",SqlDbType.Int,4),
            new SqlParameter("@EffectiveDate",SqlDbType.DateTime) };
                Parameters[0].Value = EmployeeID;
                if (!string.IsNullOrEmpty(EffectiveDate))
                {
                    Parameters[1].Value = Convert.ToDateTime(EffectiveDate);
                }
                result = Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "Rcpa.getCompitatorbrandmapping", Parameters).Tables[0]);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
            return result;
        }

        /// <summary>
        /// Writes one RCPA row through Rcpa.tempentry. EmployeeID, Activity_Date, RCPA_ID,
        /// ChemistID and CBrandID are required; if any is empty, "false" is returned with no call.
        /// Remarks, DoctorID, TotalRX, Molecule and MRX are passed as given. Any exception, such as
        /// a bad date or a non-numeric id, is caught and its full text is returned instead of
        /// "true"/"false", so callers must treat any other string as an error.
        /// </summary>
        public string RCPAEntrytoLocal(string EmployeeID, string RCPA_ID, string ChemistID, string Activity_Date, string Remarks, string DoctorID, string TotalRX, string CBrandID, string Molecule, string MRX, string CompetID1, string CompetEX1, string CompetID2, string CompetEX2, string CompetID3, string CompetEX3, string CompetPTH1, string CompetPTH2, string CompetPTH3)
        {
            string success = "false";
            try
            {

                int Count = 0;
                if (!string.IsNullOrEmpty(EmployeeID) && !string.IsNullOrEmpty(Activity_Date) && !string.IsNullOrEmpty(RCPA_ID) && !string.IsNullOrEmpty(ChemistID) && !string.IsNullOrEmpty(CBrandID))
                {
                    // There are 19 slots, indices 0 to 18; EmployeeID goes last at index 18 even
                    // though it comes first in the argument list.
                    SqlParameter[] Parameters = new SqlParameter[19];
                    Parameters[0] = new SqlParameter("@RCPA_ID", System.Data.SqlDbType.Int, 4);
                    Parameters[0].Value = RCPA_ID;
                    Parameters[1] = new SqlParameter("@ChemistID", System.Data.SqlDbType.Int);
                    Parameters[1].Value = ChemistID;
                    Parameters[2] = new SqlParameter("@Activity_Date", System.Data.SqlDbType.DateTime);
                    Parameters[2].Value = Convert.ToDateTime(Activity_Date);
                    Parameters[3] = new SqlParameter("@Remarks", System.Data.SqlDbType.VarChar);
                    Parameters[3].Value = Remarks;
                    Parameters[4] = new SqlParameter("@DoctorID", System.Data.SqlDbType.Int);
                    Parameters[4].Value = DoctorID;
                    Parameters[5] = new SqlParameter("@TotalRX", System.Data.SqlDbType.VarChar);
                    Parameters[5].Value = TotalRX;
                    Parameters[6] = new SqlParameter("@CBrandID", System.Data.SqlDbType.Int);
                    Parameters[6].Value = CBrandID;
                    Parameters[7] = new SqlParameter("@Molecule", System.Data.SqlDbType.VarChar);
                    Parameters[7].Value = Molecule;
                    Parameters[8] = new SqlParameter("@MRX", System.Data.SqlDbType.Int);
                    Parameters[8].Value = MRX;
                    Parameters[9] = new SqlParameter("@CompetID1", System.Data.SqlDbType.Int);
                    // The literal text "undefined" is treated the same as empty for every
                    // competitor and PTH field: CompetID1 "undefined" is sent as NULL, while "45"
                    // is sent as 45.
                    if (string.IsNullOrEmpty(CompetID1) || CompetID1 == "undefined")
                    {
                        Parameters[9].Value = System.DBNull.Value;
                    }
                    else
                    {
                        Parameters[9].Value = CompetID1;
                    }

                    Parameters[10] = new SqlParameter("@CompetEX1", System.Data.SqlDbType.Int);
                    if (string.IsNullOrEmpty(CompetEX1) || CompetEX1 == "undefined")
                    {
                        Parameters[10].Value = System.DBNull.Value;
                    }
                    else
                    {
                        Parameters[10].Value = CompetEX1;
                    }
                    Parameters[11] = new SqlParameter("@CompetID2", System.Data.SqlDbType.Int);
                    if (string.IsNullOrEmpty(CompetID2) || CompetID2 == "undefined")
                    {
                        Parameters[11].Value = System.DBNull.Value;
                    }
                    else
                    {
                        Parameters[11].Value = CompetID2;
                    }


                    Parameters[12] = new SqlParameter("@CompetEX2", System.Data.SqlDbType.Int);
                    if (string.IsNullOrEmpty(CompetEX2) || CompetEX2 == "undefined")
                    {
                        Parameters[12].Value = System.DBNull.Value;
                    }
                    else
                    {
                        Parameters[12].Value = CompetEX2;
                    }
                    Parameters[13] = new SqlParameter("@CompetID3", System.Data.SqlDbType.Int);
                    if (string.IsNullOrEmpty(CompetID3) || CompetID3 == "undefined")
                    {
                        Parameters[13].Value = System.DBNull.Value;
                    }
                    else
                    {
                        Parameters[13].Value = CompetID3;
                    }
                    Parameters[14] = new SqlParameter("@CompetEX3", System.Data.SqlDbType.Int);
                    if (string.IsNullOrEmpty(CompetEX3) || CompetEX3 == "undefined")
                    {
                        Parameters[14].Value = System.DBNull.Value;
                    }
                    else
                    {
                        Parameters[14].Value = CompetEX3;
                    }
                    // The parameters are named @PTH1 to @PTH3 even though the arguments are
                    // CompetPTH1 to CompetPTH3; the procedure sees only these names.
                    Parameters[15] = new SqlParameter("@PTH1", System.Data.SqlDbType.Int);
                    if (string.IsNullOrEmpty(CompetPTH1) || CompetPTH1 == "undefined")
                    {
                        Parameters[15].Value = System.DBNull.Value;
                    }
                    else
                    {
                        Parameters[15].Value = CompetPTH1;
                    }

                    Parameters[16] = new SqlParameter("@PTH2", System.Data.SqlDbType.Int);
                    if (string.IsNullOrEmpty(CompetPTH2) || CompetPTH2 == "undefined")
                    {
                        Parameters[16].Value = System.DBNull.Value;
                    }
                    else
                    {
                        Parameters[16].Value = CompetPTH2;
                    }
                    Parameters[17] = new SqlParameter("@PTH3", System.Data.SqlDbType.Int);
                    if (string.IsNullOrEmpty(CompetPTH3) || CompetPTH3 == "undefined")
                    {
                        Parameters[17].Value = System.DBNull.Value;
                    }
                    else
                    {
                        Parameters[17].Value = CompetPTH3;
                    }


                    Parameters[18] = new SqlParameter("@Employee_ID", System.Data.SqlDbType.Int);
                    Parameters[18].Value = EmployeeID;
                    Count = SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "Rcpa.tempentry", Parameters);
                    // The same rule as elsewhere applies: an affected-row count of 0 or -1 yields
                    // "false".
                    if (Count <= 0)
                    {
                        success = "false";
                    }
                    else
                    {
                        success = "true";
                    }


                }
            }
            catch (Exception ex)
            {

                success = ex.ToString();
            }
            return success;
        }


        public string MapptomainRCPA(string EmployeeID, string ChemistID, string Activity_Date, string RCPAID)
        {
            try
            {
                SqlParameter[] Parameters = new SqlParameter[]
                 {
                   new SqlParameter("@Chemist_ID",System.Data.SqlDbType.Int,4),
                   new SqlParameter("@ID",System.Data.SqlDbType.Int,4),
                    new SqlParameter("@ActivityDate",System.Data.SqlDbType.DateTime),
                    new SqlParameter("@Employee_ID",System.Data.SqlDbType.Int,4)

                 };
                Parameters[0].Value = ChemistID;
                Parameters[1].Value = RCPAID;
                Parameters[2].Value = Convert.ToDateTime(Activity_Date);
                Parameters[3].Value = EmployeeID;
                int Count = SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "Rcpa.MovefromtemptoMain", Parameters);
                if (Count <= 0)
                {
                    return "false";
                }
                else
                {
                    return "true";
                }
            }
            catch (Exception ex)
            {

                return ex.ToString();
            }
        }

        /// <summary>
        /// Reads market-intelligence rows from Rcpa.getMrktInteligenceMobile for an employee with
        /// an optional effective date, wrapping any failure in the same typed fault as the other
        /// RCPA readers.
        /// </summary>
        public string GetMarketInteligence(string EmployeeID, string EffectiveDate)
        {
            string result ="";
            try
            {
                SqlParameter[] Parameters = new SqlParameter[]{
            new SqlParameter("@Employee_ID",SqlDbType.Int,4),
            new SqlParameter("@EffectiveDate",SqlDbType.DateTime) };
                Parameters[0].Value = EmployeeID;
                if (!string.IsNullOrEmpty(EffectiveDate))
                {
                    Parameters[1].Value = Convert.ToDateTime(EffectiveDate);
                }
                result = Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "Rcpa.getMrktInteligenceMobile",Parameters).Tables[0]);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
            return result;
        }

        /// <summary>
        /// Inserts one market-intelligence remark for an RCPA id through
        /// RCPA.Insertotempmrktinteligence. Remarks is sent as VarChar without an explicit size, so
        /// SqlClient sizes it from the value. The result is "true", "false" or the exception text.
        /// </summary>
        public string InserttoMarketInteligence(string EmployeeID, string MRTKINTELIGENCEID, string Remarks, string RCPAID)
        {
            try
            {
                SqlParameter[] Parameters = new SqlParameter[]
                 {
                   new SqlParameter("@RCPAID",System.Data.SqlDbType.Int,4),
                   new SqlParameter("@MRKTINTELIGENCEID",System.Data.SqlDbType.Int,4),
                   new SqlParameter("@Remark",System.Data.SqlDbType.VarChar),
                    new SqlParameter("@Employee_ID",System.Data.SqlDbType.Int,4)

                 };
                Parameters[0].Value = RCPAID;
                Parameters[1].Value = MRTKINTELIGENCEID;
                Parameters[2].Value = Remarks;
                Parameters[3].Value = EmployeeID;
                int Count = SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "RCPA.Insertotempmrktinteligence", Parameters);
                if (Count <= 0)
                {
                    return "false";
                }
                else
                {
                    return "true";
                }
            }
            catch (Exception ex)
            {

                return ex.ToString();
            }
        }

        #region LEAVE MODULE.

        public string GETLEAVETYPEMaster(string Company_ID)
        {
            try
            {
                SqlParameter[] sqlParameters = new SqlParameter[] 
                { 
                    new SqlParameter("@CMP_ID",SqlDbType.Int,4),
                    null,
                    null,
                    null
                };
                sqlParameters[0].Value = Company_ID;

                // The company filter sits in the INNER JOIN condition, which for an inner join has
                // the same effect as a WHERE clause; rows come back ordered by SORT_ORDER.
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.Text, "SELECT TV.PID,TV.VALUE FROM tblPicklist_MASTER  TM INNER JOIN tblPicklist_VALUE TV ON TM.TID=TV.TID AND COMPANY_ID=@CMP_ID ORDER BY SORT_ORDER", sqlParameters).Tables[0]);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }
        /// <summary>
        /// Selects the periodicity column from tblLeaveMaster for one employee and leave type
        /// through parameterized inline SQL. Every matching row is returned in the converted table,
        /// and none are returned if no row matches.
        /// </summary>
        public string getEmployeePeriodicity(string EmployeeID, string leave_type)
        {
            try
            {
                SqlParameter[] sqlParameters = new SqlParameter[] 
                { 
                    new SqlParameter("@empId",SqlDbType.Int,4),
                    new SqlParameter("@leave_type",SqlDbType.Int,4),
                    null,
                    null
                };
                sqlParameters[0].Value = EmployeeID;
                sqlParameters[1].Value = leave_type;
                return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.Text, "select periodicity from tblLeaveMaster where employee_id=@empId  and leave_type=@leave_type", sqlParameters).Tables[0]);
            }
            catch (Exception ex)
            {
                throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
            }
        }
        public string GetleaveBalance(string EmployeeID, string Period, string Type, string Date)
        {
            
                try
                {
                    SqlParameter[] sqlParameters = new SqlParameter[] 
                { 
                       new SqlParameter("@emp_id",SqlDbType.Int),
                       new SqlParameter("@year",SqlDbType.Int),
                       new SqlParameter("@leave_type",SqlDbType.Int),
                       new SqlParameter("@Leave_from",SqlDbType.DateTime),
                       null
                };
                    sqlParameters[0].Value = EmployeeID;
                    sqlParameters[1].Value = Period;
                    sqlParameters[2].Value = Type;
                    if (!string.IsNullOrEmpty(Date))
                    {
                        sqlParameters[3].Value = Convert.ToDateTime(Date);
                    }
                    return Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "getleavebalance", sqlParameters).Tables[0]);
                }
                catch (Exception ex)
                {
                    throw new FaultException<MyFaultException>(new MyFaultException() { Reason = "Some Error " + ex.Message });
                }
            
        }
        /// <summary>
        /// Checks through CheckDateExists_LocalApp whether a leave range overlaps existing dates
        /// and returns the converted first table. Unlike the fault-throwing readers, any exception
        /// is logged and "" is returned, so an empty result can mean either failure or no data,
        /// depending on what Util.ConvertTOString produces.
        /// </summary>
        public string CheckExistingDate(string EmployeeID, string Leave_Type, string fromdate, string todate, string fperiod, string tperiod)
        {
            string result ="";
            // The inputs are logged before the try, so this line is written even when the query
            // later fails. They are concatenated without separators: EmployeeID "12" and
            // Leave_Type "3" appear as "123".
            Log.logData(DateTime.Now.ToString()+EmployeeID+Leave_Type+fromdate+todate+fperiod+ tperiod);
            try
            {
                SqlParameter[] sqlParameters = new SqlParameter[] 
                { 
                    new SqlParameter("@empId",SqlDbType.Int),
                    new SqlParameter("@Leave_Type",SqlDbType.Int,4),
                    new SqlParameter("@fdate",SqlDbType.DateTime),
                    new SqlParameter("@tdate",SqlDbType.DateTime),
                    new SqlParameter("@fperiod",SqlDbType.VarChar,10),
                    new SqlParameter("@tperiod",SqlDbType.VarChar,10),
                    null,
                    null,
                    null,
                    null
                };
                sqlParameters[0].Value = EmployeeID;
                sqlParameters[1].Value = Leave_Type;
                if (!string.IsNullOrEmpty(fromdate))
                {
                    sqlParameters[2].Value = Convert.ToDateTime(fromdate);
                }
                if (!string.IsNullOrEmpty(todate))
                {
                    sqlParameters[3].Value = Convert.ToDateTime(todate);
                }
                // With a parameter Size of 10, SqlClient sends at most the first 10 characters of
                // fperiod and tperiod.
                sqlParameters[4].Value = fperiod;
                sqlParameters[5].Value = tperiod;
                result = Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "CheckDateExists_LocalApp", sqlParameters).Tables[0]);
            }
            catch(Exception ex)
            {
                Log.logData(DateTime.Now.ToString()+"CheckExistinigDate : sp:CheckDateExists_LocalApp"+ex.ToString());
            }
            return result;

        }
        /// <summary>
        /// Returns the converted first table of getHolidayMaster for an employee. It returns ""
        /// when the procedure yields no table, and "false" after logging the message when an
        /// exception occurs. The parameter array is built outside the try, but the assignment there
        /// cannot fail, so every database error lands in the catch.
        /// </summary>
        public string getHolidayMaster(string employeeId)
        {
            SqlParameter[] parameters = new SqlParameter[] 
				{
					new SqlParameter("@Employee_id",SqlDbType.Int)
				};

            parameters[0].Value = employeeId;
            string result ="";
            try
            {
                DataSet sqlDataset = SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "getHolidayMaster", parameters);
                if (sqlDataset.Tables.Count > 0)
                {
                    return Util.ConvertTOString(sqlDataset.Tables[0]);
                }
            }
            catch(Exception ex)
            {
                Log.logData(DateTime.Now.ToString() + "getHolidayMaster sp:nameof(getHolidayMaster)"+ex.Message);
                return "false";
            }
                return result;
        }
        public string Calculateleave(string fromdate, string todate, string fromtime, string totime, string EmployeeID)
        {

            // This read happens outside the try: if the "Holiday" key is missing, the indexer
            // yields null, ToString throws, and the exception leaves the method instead of being
            // logged.
            string workingdays = ConfigurationManager.AppSettings["Holiday"].ToString();
            string result = "";
            try
            {
                SqlParameter[] sqlParameters = new SqlParameter[] 
            { 
                     
            new SqlParameter("@StartDate",SqlDbType.DateTime ),
             new SqlParameter("@endDate", SqlDbType.DateTime ),
             new SqlParameter("@starttime",System.Data.SqlDbType.VarChar),
             new SqlParameter("@endtime",System.Data.SqlDbType.VarChar),
             new SqlParameter("@workingdays",System.Data.SqlDbType.VarChar ),
             new SqlParameter("@emp_id",SqlDbType.Int)
               
            };
                // An empty fromdate or todate leaves that parameter with a null Value rather than
                // a date.
                if (!string.IsNullOrEmpty(fromdate))
                {
                    sqlParameters[0].Value = Convert.ToDateTime(fromdate);
                }
                if (!string.IsNullOrEmpty(todate))
                {
                    sqlParameters[1].Value = Convert.ToDateTime(todate);
                }
                sqlParameters[2].Value = fromtime;
                sqlParameters[3].Value = totime;
                sqlParameters[4].Value = workingdays;
                sqlParameters[5].Value = EmployeeID;
                result = Util.ConvertTOString(SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure,"Getnoofworkingdaysnew", sqlParameters).Tables[0]);
            }
            catch(Exception ex)
            {
                // Errors are logged with the full exception text, and the method returns "", the
                // same value as when no conversion took place.
                Log.logData(DateTime.Now.ToString() + "Calculateleave : sp:Getnoofworkingdaysnew" + ex.ToString());
            }
            return result;

        }
        #endregion


      

        public string InsertDCRLockRecord(string EmployeeID, string ActivityDate, string Company_ID)
        {
            try
            {
                SqlParameter[] Parameters = new SqlParameter[]
                 {
                   new SqlParameter("@Empid",System.Data.SqlDbType.Int),
                    new SqlParameter("@Division_id",System.Data.SqlDbType.Int),
                    new SqlParameter("@Activitydate",System.Data.SqlDbType.DateTime)

                 };
                Parameters[0].Value = EmployeeID;
                Parameters[1].Value = Company_ID;
                if (!string.IsNullOrEmpty(ActivityDate))
                {
                    Parameters[2].Value = Convert.ToDateTime(ActivityDate);
                }
                int Count = SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "MRDCR_CHECK_UNLOCKDCRLOCALAPP", Parameters);
               
                    // Count <= 0, including -1 when the procedure suppresses row counts, is
                    // reported as "false".
                    if (Count <= 0)
                    {
                        return "false";
                    }
                    else
                    {
                        return "true";
                    }
               

            }
            catch (Exception ex)
            {

                return ex.ToString();
            }
        }
    }
}
