/*
 * Declares a WCF contract for a JSON-over-HTTP service. Each operation is called with an HTTP POST
 * whose body is a single JSON object, with one member per parameter named exactly as the parameter
 * is spelled here, and it answers with a JSON body that is not wrapped. No UriTemplate is set, so
 * each method name becomes the path segment after the endpoint address. Renaming a method or a
 * parameter therefore changes what clients must send. Every parameter is a string, so dates,
 * counts, flags and IDs all travel as JSON strings, and the contract itself checks none of their
 * formats. Many operations declare MyFaultException as a typed fault, and the rest declare no
 * fault type.
 */
using System;
using System.Collections.Generic;

using System.ServiceModel;
using System.ServiceModel.Web;

namespace SELNENEX
{
    /// <summary>
    /// The ServiceContract attribute makes this interface the WCF contract. Only members that also
    /// carry OperationContract become callable operations. The implementing class must still
    /// provide every member declared here, whether or not it is exposed, so adding a member means
    /// writing its implementation before the service compiles.
    /// </summary>
    [ServiceContract]
    public interface IJALLALIO
    {
        /// <summary>
        /// A request body looks like
        /// {"UserName":"u1","Password":"p1","PinNo":"1234","Installed":"1"}. The result is a plain
        /// string, and with Json ResponseFormat WCF writes it as a JSON string literal. If the
        /// string itself holds JSON text, the client receives that text escaped inside quotes and
        /// has to parse it a second time. The same holds for every string-returning operation
        /// below.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
                 BodyStyle = WebMessageBodyStyle.WrappedRequest,
                 ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetEmployeeId(string UserName, string Password, string PinNo, string Installed);
        /// <summary>
        /// Opens the (EmployeeID, EffectiveDate) pair that many lookups below share. Wrapped
        /// parameters bind by exact member name. A body that sends "Employee_id" here, or any other
        /// spelling, leaves EmployeeID null in the implementation rather than raising an error.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
                BodyStyle = WebMessageBodyStyle.WrappedRequest,
                ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetDCRDoctorDetails(string EmployeeID, string EffectiveDate);
        /// <summary>
        /// Returns void but is not one-way. The caller still waits until the call finishes, gets an
        /// empty response body, and can still receive MyFaultException as a fault. Updatelocation
        /// behaves differently.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
                 BodyStyle = WebMessageBodyStyle.WrappedRequest,
                 ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        void InsertintoCAMPAIGNDCR(string Campaign, string Dcr_ID, string Doctor_Sl_No, string DCRDate, string Employee_ID, string Type);
        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetDCRChemistDetails(string EmployeeID, string EffectiveDate);
        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetDCRStockistDetails(string EmployeeID, string EffectiveDate);
        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetCity(string EmployeeID, string EffectiveDate);

        /// <summary>
        /// The employee parameter here is spelled Employee_id, not EmployeeID as in GetCity just
        /// above. A client that reuses one request builder for both calls must switch the member
        /// name, or this parameter arrives as null.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string getStayCity(string Employee_id, string EffectiveDate);

        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetEmployee(string EmployeeID, string EffectiveDate);

        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetMarketarea(string EmployeeID, string EffectiveDate);

        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetSpeciality(string EmployeeID, string EffectiveDate);

        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string spGetKeyMessage(string EmployeeID, string EffectiveDate);
        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string spGetProduct(string EmployeeID, string EffectiveDate);

        /// <summary>
        /// Unlike the lookups around it, this takes no employee ID. It is keyed by DCRDOCTOR_SLNO
        /// and PRODUCTCODE_ID. QUANTITY and RequestQuantity are strings like everything else, so
        /// "5" and "05" both reach the implementation as they were sent.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string Sampledetails(string DCRDOCTOR_SLNO, string PRODUCTCODE_ID, string QUANTITY, string Batch_Number, string RequestQuantity, string Typeid);
        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string spGetProductGroup(string EmployeeID, string EffectiveDate);

        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetActivity(string EmployeeID, string EffectiveDate);

        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetClassification(string EmployeeID, string EffectiveDate);

        /// <summary>
        /// Takes only EffectiveDate with no employee parameter, so every caller passes the same
        /// shape of request. GetRate below does the same.
        /// </summary>
        [WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetObjection(string EffectiveDate);

        [WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetRate(string EffectiveDate);
        /// <summary>
        /// Receives the Employee_ID, Dcr_ID, DCRDate, Period and ActivityType set that
        /// AddDoctorCall and the other call-entry methods also carry. Changing how any of those
        /// values is written affects all of these methods together.
        /// </summary>
        [WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string UpdateDCRTable(string Employee_ID, string Dcr_ID, string DCRDate, string Period, string ActivityType);

        /// <summary>
        /// Carries 29 string parameters. Each is bound by its JSON member name, and a member the
        /// client leaves out comes through as null. Adding, removing or renaming one changes the
        /// signature that every implementation of this interface must match. Note the lowercase
        /// calltype, durations and calltime at the end; AddStockiestCall uses different spellings.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string AddDoctorCall(string Employee_ID, string MR_ID, string team_ID, string company_ID, string DcrDoctor_ID, string Dcr_ID, string Doctor_Sl_No, string Time, string Worked, string workedWithText, string Brand, string Sample, string DCRDate, string Period, string ActivityType, string CreationDateTime, string Objection, string ObjectionCategory, string Request, string RequestByDate, string RateThisCall, string Remarks, string HOSPITALID, string CAMPAIGN, string Birthday, string TIMEOFVISIT, string calltype,string durations,string calltime);

        /// <summary>
        /// This operation lists no FaultContract, so MyFaultException is not part of its published
        /// contract. The default of null on date only applies to C# code that calls through this
        /// interface. A JSON caller that omits the date member also gets null, but that comes from
        /// wrapped binding, not from the default value.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
                 BodyStyle = WebMessageBodyStyle.WrappedRequest,
                 ResponseFormat = WebMessageFormat.Json)]

        string Meeting_Get_update(string employee_id, string flag, string slno, string status, string otherRemarks, string date = null);

        /// <summary>
        /// Takes 13 parameters, with ActivityDate before place. The Admin_Report operations below
        /// put place before ActivityDate. Name binding hides the difference for JSON callers, but
        /// it matters to anyone calling the interface positionally in C#.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string MoMeeting(string DCR_SLNO, string Employee_id, string ActivityDate, string place, string Org_Attendee, string No_oF_Attendee, string Objective_Meeting, string Points_Meeting, string MIS_Data, string MIS_Data_desc, string ProjectTask, string Other_Activity, string flag);

        /// <summary>
        /// This and the three Admin_Report operations that follow share the same first six
        /// parameters (DCR_SLNO, Employee_id, place, ActivityDate, Admin_Work, Admin_WorkWith).
        /// Each differs only in its last member: Email_TO, MIS_Data, Activity_Name or OtherActvity.
        /// A client must send the one that matches the path it posts to.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string Admin_Report_Insert_Email_TO(string DCR_SLNO, string Employee_id, string place, string ActivityDate, string Admin_Work, string Admin_WorkWith, string Email_TO);

        /// <summary>
        /// accountYear, accountMonth, balance and sample are separate strings. A value such as
        /// balance "12.5" is passed through untouched, and nothing in the contract limits its
        /// range.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string UpdateSampleBalance(string Employee_id, string accountYear, string accountMonth, string balance, string sample);



        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string Admin_Report_MIS_spilit(string DCR_SLNO, string Employee_id, string place, string ActivityDate, string Admin_Work, string Admin_WorkWith, string MIS_Data);

        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string Admin_Report_Activity_Name(string DCR_SLNO, string Employee_id, string place, string ActivityDate, string Admin_Work, string Admin_WorkWith, string Activity_Name);

        /// <summary>
        /// The last parameter is spelled OtherActvity, and the JSON member must use that exact
        /// spelling to bind.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string Admin_Report_Insert_otherActivity(string DCR_SLNO, string Employee_id, string place, string ActivityDate, string Admin_Work, string Admin_WorkWith, string OtherActvity);

        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string MomReport_Update(string Employee_id);

        /// <summary>
        /// The uploaded content arrives as the single string UPLOAD, together with ext and
        /// documentname. The whole upload therefore travels as text inside one JSON request body,
        /// not as a stream.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string imageupload(string UPLOAD, string ext, string documentname);

        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string DashBoardReportees(string Employeeid);


        /// <summary>
        /// Takes no parameters, so the wrapped request body has no members to bind. syncVersion and
        /// sampletype further down have the same shape.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
                BodyStyle = WebMessageBodyStyle.WrappedRequest,
                ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetRequestType();

        /// <summary>
        /// Takes 15 parameters. The four count fields (listedCount, unlistedCount, stockistCount,
        /// hospitalPOBCount) are strings, so a client sends "3" rather than 3.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
              BodyStyle = WebMessageBodyStyle.WrappedRequest,
              ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string AddDailyReport(string Employee_ID, string DCRID, string DCRDate, string Period, string ActivityType, string Description, string CreatedDate, string team_ID, string company_ID, string listedCount, string unlistedCount, string stockistCount,string hospitalPOBCount,string PlaceOfWorkId,string appversion);

        /// <summary>
        /// Extends AddDailyReport with Employee_IDs and moves team_ID and company_ID ahead of
        /// DCRID. JSON callers only need the extra member, while C# callers must follow the new
        /// positional order.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
              BodyStyle = WebMessageBodyStyle.WrappedRequest,
              ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string AddDailyReportMGR(string Employee_ID, string Employee_IDs, string team_ID, string company_ID, string DCRID, string DCRDate, string Period, string ActivityType, string Description, string CreatedDate, string listedCount, string unlistedCount, string stockistCount, string hospitalPOBCount, string PlaceOfWorkId, string appversion);

        /// <summary>
        /// Spells its fields Call_type and Duration, where AddDoctorCall uses calltype and
        /// durations. Remarks comes last here but sits mid-list in AddDoctorCall. Code that builds
        /// bodies for both operations cannot share member names for these fields.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
              BodyStyle = WebMessageBodyStyle.WrappedRequest,
              ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string AddStockiestCall(string Employee_ID, string MR_ID, string team_ID, string company_ID, string DcrStockist_ID, string Dcr_ID, string Stockiest_Sl_No, string Time, string Worked, string workedWithText, string Dob, string DCRDate, string Period, string ActivityType, string CreationDateTime, string TIMEOFVISIT, string Call_type, string Duration, string calltime,string Remarks);

       /// <summary>
       /// DOCTORS and Sample are each one string. Whatever list of doctors or samples the client
       /// sends must be packed into that single value.
       /// </summary>
       [OperationContract, WebInvoke(Method = "POST",
              BodyStyle = WebMessageBodyStyle.WrappedRequest,
              ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string AddChemistCall(string Employee_ID, string MR_ID, string team_ID, string company_ID, string DcrChemist_ID, string Dcr_ID, string HOSPITALID, string DOCTORS, string Sample, string DCRDate, string Period, string ActivityType, string CreationDateTime, string TIMEOFVISIT);

        /// <summary>
        /// Takes 24 parameters and has no MR_ID, unlike AddDoctorCall. The doctor is identified by
        /// name and speciality rather than by Doctor_Sl_No. The hospital key is spelled HospitalID
        /// here but HOSPITALID in AddDoctorCall.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
              BodyStyle = WebMessageBodyStyle.WrappedRequest,
              ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string AddUnlistedDoctorCall(string Employee_ID, string team_ID, string company_ID, string DcrUnlistedDoctor_ID, string Dcr_ID, string Doctor_Name, string Speciality_ID, string Classification, string Time, string Worked, string workedWithText, string Brand, string Sample, string DCRDate, string Period, string ActivityType, string CreationDateTime, string HospitalID, string HospitalName, string Birthday, string TIMEOFVISIT, string cityid,string Remarks,string calltype);
        [OperationContract, WebInvoke(Method = "POST",
             BodyStyle = WebMessageBodyStyle.WrappedRequest,
             ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetBrandOrderMapping(string Employee_id);
        /// <summary>
        /// Declares no FaultContract, so MyFaultException is not part of this operation's published
        /// contract.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
                 BodyStyle = WebMessageBodyStyle.WrappedRequest,
                 ResponseFormat = WebMessageFormat.Json)]

        string GETPassword(string EmployeeID);
        [OperationContract, WebInvoke(Method = "POST",
             BodyStyle = WebMessageBodyStyle.WrappedRequest,
             ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GETspGetKpiData_Localapp(string EmployeeID);
        /// <summary>
        /// This and the next two notification operations declare no fault type. Both lookups take
        /// the same Employee_id. The acknowledgement is keyed only by NotificationId, so
        /// acknowledging needs the ID that an earlier details response supplied.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
                 BodyStyle = WebMessageBodyStyle.WrappedRequest,
                 ResponseFormat = WebMessageFormat.Json)]
        string GetNotificationCount(string Employee_id);
        [OperationContract, WebInvoke(Method = "POST",
                 BodyStyle = WebMessageBodyStyle.WrappedRequest,
                 ResponseFormat = WebMessageFormat.Json)]
        string GetNotificationdetails(string Employee_id);
        [OperationContract, WebInvoke(Method = "POST",
                 BodyStyle = WebMessageBodyStyle.WrappedRequest,
                 ResponseFormat = WebMessageFormat.Json)]
        string UpdateNotificationacknowledge(string NotificationId);
        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetSpecialityBrandMapping(string Employee_id);
        [OperationContract, WebInvoke(Method = "POST",
             BodyStyle = WebMessageBodyStyle.WrappedRequest,
             ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetLeaveType(string Employee_ID, string EffectiveDate);
        [OperationContract, WebInvoke(Method = "POST",
                 BodyStyle = WebMessageBodyStyle.WrappedRequest,
                 ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetKPI(string Employee_id, string EffectiveDate);
        /// <summary>
        /// This and the next two visit lookups each take one row key with a different name:
        /// Doctor_slno, DCRCHEMIST_SLNO and DCRUNLISTEDDOCTOR_SLNO. A generic client has to map
        /// each path to its own member name.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
               BodyStyle = WebMessageBodyStyle.WrappedRequest,
               ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetDoctorVisit(string Doctor_slno);
        [OperationContract, WebInvoke(Method = "POST",
              BodyStyle = WebMessageBodyStyle.WrappedRequest,
              ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetChemistVisit(string DCRCHEMIST_SLNO);

        [OperationContract, WebInvoke(Method = "POST",
             BodyStyle = WebMessageBodyStyle.WrappedRequest,
             ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetUnlistedDoctorVisit(string DCRUNLISTEDDOCTOR_SLNO);
        /// <summary>
        /// Month and Year are separate strings, for example "3" and "2024", instead of one date
        /// value like the EffectiveDate lookups use.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
             BodyStyle = WebMessageBodyStyle.WrappedRequest,
             ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetDoctorMonthlyVisit(string Employee_id, string Doctor_sl_no, string Month, string Year);
        /// <summary>
        /// Uses Date_Modified in place of EffectiveDate. GetCallPlanSamples and GetTourPlan use the
        /// same name, so those requests carry a different member than the EffectiveDate-based
        /// lookups.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
             BodyStyle = WebMessageBodyStyle.WrappedRequest,
             ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetCallPlan(string Employee_id, string Date_Modified);
        [OperationContract, WebInvoke(Method = "POST",
           BodyStyle = WebMessageBodyStyle.WrappedRequest,
           ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string Getsalestarget(string Employee_id, string EffectiveDate);
        [OperationContract, WebInvoke(Method = "POST",
          BodyStyle = WebMessageBodyStyle.WrappedRequest,
          ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetParameter(string Employee_id);
        /// <summary>
        /// Pairs Employee_id with SlNo, the row number returned by GetParameter, so it depends on a
        /// value the client got from that earlier call.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
         BodyStyle = WebMessageBodyStyle.WrappedRequest,
         ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetParameterUpdate(string Employee_id, string SlNo);
        [OperationContract, WebInvoke(Method = "POST",
        BodyStyle = WebMessageBodyStyle.WrappedRequest,
        ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetDCRView(string Employee_id, string EffectiveDate);
        /// <summary>
        /// Condition is a free string passed alongside the employee and ActivityDate. The contract
        /// does not restrict which values it can hold.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
       BodyStyle = WebMessageBodyStyle.WrappedRequest,
       ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetReportView(string Employee_id, string ActivityDate, string Condition);
      /// <summary>
      /// Adds ActivityPeriod and Type to the employee and date. All four members must be present
      /// for the implementation to receive non-null values.
      /// </summary>
      [OperationContract, WebInvoke(Method = "POST",
       BodyStyle = WebMessageBodyStyle.WrappedRequest,
       ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetMainTable(string Employee_id, string ActivityDate, string ActivityPeriod, string Type);
        [OperationContract, WebInvoke(Method = "POST",
     BodyStyle = WebMessageBodyStyle.WrappedRequest,
     ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetldbUpdateStatus(string Employee_id);
        /// <summary>
        /// Takes 10 strings. FromPeriod and ToPeriod are spelled out here, while CheckExistingDate
        /// uses fperiod and tperiod for the same pair. Duration and LeaveAvailable are strings.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
     BodyStyle = WebMessageBodyStyle.WrappedRequest,
     ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string ADDLEAVEDETAILS(string Employee_ID, string Leave_Type, string Reason, string LeaveAvailable, string FromDate, string ToDate, string FromPeriod, string ToPeriod, string Duration, string PASS);
        [OperationContract, WebInvoke(Method = "POST",
     BodyStyle = WebMessageBodyStyle.WrappedRequest,
     ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetLatestActivity(string Employee_ID);
        [OperationContract, WebInvoke(Method = "POST",
     BodyStyle = WebMessageBodyStyle.WrappedRequest,
     ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string Getmessages(string Employee_id);
        [OperationContract, WebInvoke(Method = "POST",
    BodyStyle = WebMessageBodyStyle.WrappedRequest,
    ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string Addmessage(string Employee_id, string CommunicationID);
        [OperationContract, WebInvoke(Method = "POST",
    BodyStyle = WebMessageBodyStyle.WrappedRequest,
    ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetCommunicationPad(string Employee_id, string EffectiveDate);
        [OperationContract, WebInvoke(Method = "POST",
    BodyStyle = WebMessageBodyStyle.WrappedRequest,
    ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetEmployeeList(string Employee_id, string EffectiveDate);
        [OperationContract, WebInvoke(Method = "POST",
    BodyStyle = WebMessageBodyStyle.WrappedRequest,
    ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetRatingMaster(string EffectiveDate);
        /// <summary>
        /// DAILYREPORT_SLNO links the rating to a submitted daily report. PARAMETER_ID and
        /// RATING_ID come from the lists returned by GetParameter and GetRatingMaster.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
    BodyStyle = WebMessageBodyStyle.WrappedRequest,
    ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string ADD_DCR_MR_RATING(string Employee_ID, string DAILYREPORT_SLNO, string PARAMETER_ID, string RATING_ID, string REMARKS, string CREATEDDATE);
        /// <summary>
        /// Takes no employee ID. The record is identified by SSS_ID and STOCKIST_ID with YEAR and
        /// MONTH, and the statuses and dates are all passed as strings.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
    BodyStyle = WebMessageBodyStyle.WrappedRequest,
    ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string ADD_STOCK_SALES_MASTER(string SSS_ID, string STOCKIST_ID, string CREATED_DATE, string YEAR, string MONTH, string SUBMITTED_STATUS, string SYNCH_STATUS, string SUBMITTED_DATE, string SSS_CUTOFDATE);
        [OperationContract, WebInvoke(Method = "POST",
    BodyStyle = WebMessageBodyStyle.WrappedRequest,
    ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetCityMaster(string EmployeeID, string EffectiveDate);
        [OperationContract, WebInvoke(Method = "POST",
    BodyStyle = WebMessageBodyStyle.WrappedRequest,
    ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string GetMaterial(string EmployeeID, string EffectiveDate);
        [OperationContract, WebInvoke(Method = "POST",
    BodyStyle = WebMessageBodyStyle.WrappedRequest,
    ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(MyFaultException))]
        string validateProduct(string EmployeeID, string EffectiveDate);
        /// <summary>
        /// From here to the end of the contract, no operation declares a FaultContract. This
        /// operation, SecondarySalesMasterDetails and SecondarySalesFinalSubmit all carry
        /// Employee_ID with SS_ID, which ties a details row or a final submit to the master record.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
    BodyStyle = WebMessageBodyStyle.WrappedRequest,
    ResponseFormat = WebMessageFormat.Json)]
        string SecondarySalesMaster(string Employee_ID, string SS_ID, string Stockist_ID, string Created_Date, string Year, string Month);
        /// <summary>
        /// Opening_Stock, Receipt, Purchase_Return, Secondary_Sales, Sales_Return and Closing_Stock
        /// travel as independent strings. Nothing in the contract ties Closing_Stock to the other
        /// five figures.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
    BodyStyle = WebMessageBodyStyle.WrappedRequest,
    ResponseFormat = WebMessageFormat.Json)]
        string SecondarySalesMasterDetails(string Employee_ID, string SS_ID, string SKU_ID, string Opening_Stock, string Receipt, string Purchase_Return, string Secondary_Sales, string Sales_Return, string Closing_Stock);

        [OperationContract, WebInvoke(Method = "POST",
    BodyStyle = WebMessageBodyStyle.WrappedRequest,
    ResponseFormat = WebMessageFormat.Json)]
        string GetSSParameter(string EmployeeID, string EffectiveDate);
        [OperationContract, WebInvoke(Method = "POST",
    BodyStyle = WebMessageBodyStyle.WrappedRequest,
    ResponseFormat = WebMessageFormat.Json)]
        string SecondarySalesFinalSubmit(string Employee_ID, string SS_ID, string Stockist_ID, string Year, string Month);
        /// <summary>
        /// The monthly form takes Year and Month. The yearly form below takes a single Year_Type
        /// instead, so the two requests are not interchangeable.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
    BodyStyle = WebMessageBodyStyle.WrappedRequest,
    ResponseFormat = WebMessageFormat.Json)]
        string SecondarySockSalesForMonth(string Employee_ID, string Stockist_ID, string Year, string Month);
        [OperationContract, WebInvoke(Method = "POST",
    BodyStyle = WebMessageBodyStyle.WrappedRequest,
    ResponseFormat = WebMessageFormat.Json)]
        string SecondarySockSalesForYEar(string Employee_ID, string Stockist_ID, string Year_Type);
        [OperationContract, WebInvoke(Method = "POST",
    BodyStyle = WebMessageBodyStyle.WrappedRequest,
    ResponseFormat = WebMessageFormat.Json)]
        string PrimarysalesSummary(string Employee_ID, string Month, string Year);
        [OperationContract, WebInvoke(Method = "POST",
    BodyStyle = WebMessageBodyStyle.WrappedRequest,
    ResponseFormat = WebMessageFormat.Json)]
        string GetChemistDoctorMap(string EmployeeID, string EffectiveDate);
        [OperationContract, WebInvoke(Method = "POST",
    BodyStyle = WebMessageBodyStyle.WrappedRequest,
    ResponseFormat = WebMessageFormat.Json)]
        string GetCompitatorBrandmapping(string EmployeeID, string EffectiveDate);
        /// <summary>
        /// Takes 19 parameters. Competitor data comes in three fixed slots (CompetID1–3,
        /// CompetEX1–3, CompetPTH1–3), so a fourth competitor would need new parameters and a new
        /// signature.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
    BodyStyle = WebMessageBodyStyle.WrappedRequest,
    ResponseFormat = WebMessageFormat.Json)]
        string RCPAEntrytoLocal(string EmployeeID, string RCPA_ID, string ChemistID, string Activity_Date, string Remarks, string DoctorID, string TotalRX, string CBrandID, string Molecule, string MRX, string CompetID1, string CompetEX1, string CompetID2, string CompetEX2, string CompetID3, string CompetEX3, string CompetPTH1, string CompetPTH2, string CompetPTH3);
        /// <summary>
        /// The key is spelled RCPAID here but RCPA_ID in RCPAEntrytoLocal.
        /// InserttoMarketInteligence also uses RCPAID, so a client must send that spelling to both
        /// of them.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
    BodyStyle = WebMessageBodyStyle.WrappedRequest,
    ResponseFormat = WebMessageFormat.Json)]
        string MapptomainRCPA(string EmployeeID, string ChemistID, string Activity_Date, string RCPAID);
        [OperationContract, WebInvoke(Method = "POST",
    BodyStyle = WebMessageBodyStyle.WrappedRequest,
    ResponseFormat = WebMessageFormat.Json)]
        string GetMarketInteligence(string EmployeeID, string EffectiveDate);
        [OperationContract, WebInvoke(Method = "POST",
            BodyStyle = WebMessageBodyStyle.WrappedRequest,
            ResponseFormat = WebMessageFormat.Json)]
        string InserttoMarketInteligence(string EmployeeID, string MRTKINTELIGENCEID, string Remarks, string RCPAID);
        /// <summary>
        /// Keyed by Company_ID rather than an employee, unlike the other leave operations here.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
           BodyStyle = WebMessageBodyStyle.WrappedRequest,
           ResponseFormat = WebMessageFormat.Json)]
        string GETLEAVETYPEMaster(string Company_ID);

        [OperationContract, WebInvoke(Method = "POST",
           BodyStyle = WebMessageBodyStyle.WrappedRequest,
           ResponseFormat = WebMessageFormat.Json)]
        string getEmployeePeriodicity(string EmployeeID, string leave_type);

        [OperationContract, WebInvoke(Method = "POST",
           BodyStyle = WebMessageBodyStyle.WrappedRequest,
           ResponseFormat = WebMessageFormat.Json)]
        string GetleaveBalance(string EmployeeID, string Period, string Type, string Date);

        /// <summary>
        /// All five parameter names are in lowercase except EmployeeID. Members such as "FromDate"
        /// from ADDLEAVEDETAILS will not bind here.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
           BodyStyle = WebMessageBodyStyle.WrappedRequest,
           ResponseFormat = WebMessageFormat.Json)]
        string Calculateleave(string fromdate, string todate, string fromtime, string totime, string EmployeeID);

        /// <summary>
        /// Uses fperiod and tperiod for the period pair that ADDLEAVEDETAILS calls FromPeriod and
        /// ToPeriod.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
           BodyStyle = WebMessageBodyStyle.WrappedRequest,
           ResponseFormat = WebMessageFormat.Json)]
        string CheckExistingDate(string EmployeeID, string Leave_Type, string fromdate, string todate, string fperiod, string tperiod);

        /// <summary>
        /// Takes the same three parameters as GETDCRUNLOCKED below (EmployeeID, ActivityDate,
        /// Company_ID), so one request body can be posted to either path.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
           BodyStyle = WebMessageBodyStyle.WrappedRequest,
           ResponseFormat = WebMessageFormat.Json)]
        string InsertDCRLockRecord(string EmployeeID, string ActivityDate, string Company_ID);

        [OperationContract, WebInvoke(Method = "POST",
           BodyStyle = WebMessageBodyStyle.WrappedRequest,
           ResponseFormat = WebMessageFormat.Json)]
        string getHolidayMaster(string employeeId);


        [OperationContract, WebInvoke(Method = "POST",
          BodyStyle = WebMessageBodyStyle.WrappedRequest,
          ResponseFormat = WebMessageFormat.Json)]
        string GETDCRUNLOCKED(string EmployeeID, string ActivityDate, string Company_ID);
		/// <summary>
		/// LAT and LONG are strings, so coordinates keep whatever precision and format the client
		/// writes. LONG is a legal parameter name because C# keywords are lowercase.
		/// </summary>
		[OperationContract, WebInvoke(Method = "POST",
          BodyStyle = WebMessageBodyStyle.WrappedRequest,
          ResponseFormat = WebMessageFormat.Json)]
        string Location_INFO_Add(string Employee_ID,string DCR_SLNO,string LCALL_ID,string Document_ID,string LAT,string LONG,string Activity_Date,string Document_To );

        [OperationContract, WebInvoke(Method = "POST",
          BodyStyle = WebMessageBodyStyle.WrappedRequest,
          ResponseFormat = WebMessageFormat.Json)]
        string GetDOCTORHOSPITAL(string EmployeeID, string EffectiveDate);

        [OperationContract, WebInvoke(Method = "POST",
          BodyStyle = WebMessageBodyStyle.WrappedRequest,
          ResponseFormat = WebMessageFormat.Json)]
        string GETDoctorPotenial(string EmployeeID, string EffectiveDate);

        [OperationContract, WebInvoke(Method = "POST",
              BodyStyle = WebMessageBodyStyle.WrappedRequest,
              ResponseFormat = WebMessageFormat.Json)]
        string GetCallPlanActivity(string EmployeeID, string EffectiveDate);
        [OperationContract, WebInvoke(Method = "POST",
             BodyStyle = WebMessageBodyStyle.WrappedRequest,
             ResponseFormat = WebMessageFormat.Json)]
        string GetCallPlanCategory(string EmployeeID, string EffectiveDate);

        [OperationContract, WebInvoke(Method = "POST",
             BodyStyle = WebMessageBodyStyle.WrappedRequest,
             ResponseFormat = WebMessageFormat.Json)]
        string GetCallPlanSamples(string Employee_id, string Date_Modified);

        /// <summary>
        /// Marked one-way, so the caller does not wait for processing and gets no response body.
        /// Any exception raised while handling it cannot reach the caller as a fault, which is why
        /// it returns void and sets no ResponseFormat.
        /// </summary>
        [OperationContract(IsOneWay = true), WebInvoke(Method = "POST",
            BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        void Updatelocation(string Employee_ID);

        [OperationContract, WebInvoke(Method = "POST",
            BodyStyle = WebMessageBodyStyle.WrappedRequest,
            ResponseFormat = WebMessageFormat.Json)]
        string GetCampaignPlanningList(string EmployeeID, string EffectiveDate);
        [OperationContract, WebInvoke(Method = "POST",
          BodyStyle = WebMessageBodyStyle.WrappedRequest,
          ResponseFormat = WebMessageFormat.Json)]
        string GetEdetailGroups(string EmployeeID, string EffectiveDate);
        [OperationContract, WebInvoke(Method = "POST",
       BodyStyle = WebMessageBodyStyle.WrappedRequest,
       ResponseFormat = WebMessageFormat.Json)]
        string GetEdetailDetailingTo(string EmployeeID, string EffectiveDate);
        [OperationContract, WebInvoke(Method = "POST",
       BodyStyle = WebMessageBodyStyle.WrappedRequest,
       ResponseFormat = WebMessageFormat.Json)]
        string GetEdetailFILETYPE(string EmployeeID, string EffectiveDate);
        [OperationContract, WebInvoke(Method = "POST",
       BodyStyle = WebMessageBodyStyle.WrappedRequest,
       ResponseFormat = WebMessageFormat.Json)]
        string GetEdetailSpecialityMapping(string EmployeeID, string EffectiveDate);
        [OperationContract, WebInvoke(Method = "POST",
       BodyStyle = WebMessageBodyStyle.WrappedRequest,
       ResponseFormat = WebMessageFormat.Json)]
        string GetEdetailBrandMapping(string EmployeeID, string EffectiveDate);
        [OperationContract, WebInvoke(Method = "POST",
       BodyStyle = WebMessageBodyStyle.WrappedRequest,
       ResponseFormat = WebMessageFormat.Json)]
        string GetEdetailContentsLocal(string EmployeeID, string EffectiveDate);
        [OperationContract, WebInvoke(Method = "POST",
       BodyStyle = WebMessageBodyStyle.WrappedRequest,
       ResponseFormat = WebMessageFormat.Json)]
        string GetFEEDBACKINFO(string EmployeeID, string EffectiveDate);
        /// <summary>
        /// Links the entry to DCR_SLNO, DOCTOR_SL_NO and DCRDOCTOR_SLNO at once, together with
        /// BRANDID, CONTENTID and FEEDBCKID. All of these keys must come from earlier responses for
        /// the row to line up.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
     BodyStyle = WebMessageBodyStyle.WrappedRequest,
     ResponseFormat = WebMessageFormat.Json)]
        string INSERTEDETAILEDDATA(string Employee_ID, string DCR_SLNO, string DOCTOR_SL_NO, string DCRDOCTOR_SLNO, string BRANDID, string TIME, string Activity_Date, string CONTENTID, string FEEDBCKID);
        [OperationContract, WebInvoke(Method = "POST",
     BodyStyle = WebMessageBodyStyle.WrappedRequest,
     ResponseFormat = WebMessageFormat.Json)]
        string GetClosingStock(string EmployeeID, string EffectiveDate);
        [OperationContract, WebInvoke(Method = "POST",
     BodyStyle = WebMessageBodyStyle.WrappedRequest,
     ResponseFormat = WebMessageFormat.Json)]
        string GetSecondarySalesLastEntry(string EmployeeID);
         [OperationContract, WebInvoke(Method = "POST",
     BodyStyle = WebMessageBodyStyle.WrappedRequest,
     ResponseFormat = WebMessageFormat.Json)]
        string spGetHospital(string EmployeeID, string EffectiveDate);
         [OperationContract, WebInvoke(Method = "POST",
     BodyStyle = WebMessageBodyStyle.WrappedRequest,
     ResponseFormat = WebMessageFormat.Json)]
        string checkRcpaEntry(string EmployeeID,string Month,string Year);
        [OperationContract, WebInvoke(Method = "POST",
     BodyStyle = WebMessageBodyStyle.WrappedRequest,
     ResponseFormat = WebMessageFormat.Json)]
        string GetTerritoryEmployeeWiseMGR(string EmployeeID);
        [OperationContract, WebInvoke(Method = "POST",
     BodyStyle = WebMessageBodyStyle.WrappedRequest,
     ResponseFormat = WebMessageFormat.Json)]
        string GetEmployeesTerritoryWiseMGR(string TERRITORY_ID,string Employee_Id);
        /// <summary>
        /// EmployeeIds is one string carrying several IDs. How they are separated is agreed between
        /// client and implementation, not in the contract.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
     BodyStyle = WebMessageBodyStyle.WrappedRequest,
     ResponseFormat = WebMessageFormat.Json)]
        string GetMarketAreaEmployees(string EmployeeIds, string EffectiveDate);
        [OperationContract, WebInvoke(Method = "POST",
     BodyStyle = WebMessageBodyStyle.WrappedRequest,
     ResponseFormat = WebMessageFormat.Json)]
        string checkleavestatus(string EmployeeID, string EffectiveDate);
        [OperationContract, WebInvoke(Method = "POST",
     BodyStyle = WebMessageBodyStyle.WrappedRequest,
     ResponseFormat = WebMessageFormat.Json)]
        string checkholidaystatus(string EmployeeID, string EffectiveDate);
        /// <summary>
        /// JsonDcr holds JSON text inside a JSON string member. The client must escape its quotes
        /// so that the outer body stays valid JSON, for example "JsonDcr":"{\"a\":1}".
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
     BodyStyle = WebMessageBodyStyle.WrappedRequest,
     ResponseFormat = WebMessageFormat.Json)]
        string sendDcrJsonData(string Employee_ID, string ActivityDate, string SubmitedDate,string JsonDcr);
        [OperationContract, WebInvoke(Method = "POST",
     BodyStyle = WebMessageBodyStyle.WrappedRequest,
     ResponseFormat = WebMessageFormat.Json)]
        string GetTourPlan(string Employee_id, string Date_Modified);
        /// <summary>
        /// Takes no parameters, like sampletype below, so the same empty request shape serves both.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
     BodyStyle = WebMessageBodyStyle.WrappedRequest,
     ResponseFormat = WebMessageFormat.Json)]
        string syncVersion();
        [OperationContract, WebInvoke(Method = "POST",
     BodyStyle = WebMessageBodyStyle.WrappedRequest,
     ResponseFormat = WebMessageFormat.Json)]
        string sampletype();
        [OperationContract, WebInvoke(Method = "POST",
     BodyStyle = WebMessageBodyStyle.WrappedRequest,
     ResponseFormat = WebMessageFormat.Json)]
        string GetDCRcalltype(string EmployeeID);
        [OperationContract, WebInvoke(Method = "POST",
     BodyStyle = WebMessageBodyStyle.WrappedRequest,
     ResponseFormat = WebMessageFormat.Json)]
        string GetEdetailContentsLocalAll(string EmployeeID, string EffectiveDate);

        /// <summary>
        /// The only operation that returns a typed object instead of a string or void. WCF
        /// serializes the List&lt;Guidlines&gt; itself as a JSON array, so clients parse it once,
        /// unlike the string results above.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
     BodyStyle = WebMessageBodyStyle.WrappedRequest,
     ResponseFormat = WebMessageFormat.Json)]
        List<Guidlines> GetGuidliness(string Employee_id);
    }
}
