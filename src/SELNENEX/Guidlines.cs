/*
 * Carries one guideline for data-contract serialization: an id, its message text and a string flag
 * for whether acceptance is needed, all set together through the constructor.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Data.SqlClient;
using System.Runtime.Serialization.Json;
using System.Net.Mail;
using System.Xml.Schema;
using System.Net.NetworkInformation;
using System.Web.Http;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.Web.Http.Controllers;
using System.Data.Sql;
using System.ServiceModel.Web;
using RestSharp;
using System.Device.Location;

namespace SELNENEX
{
    /// <summary>
    /// With DataContract, only the three DataMember properties are serialized, under their property
    /// names.
    /// </summary>
    [DataContract]
    public class Guidlines
    {
        [DataMember]
        public string guidelineId { get; set; }
        [DataMember]
        public string guidelineMsg { get; set; }
        [DataMember]
        public string needAcceptance { get; set; }

        /// <summary>
        /// Values are stored exactly as passed, with no null or format checks.
        /// </summary>
        public Guidlines(string id, string msg, string acceptance)
        {
            this.guidelineId = id;
            this.guidelineMsg = msg;
            this.needAcceptance = acceptance;
        }
    }
}
