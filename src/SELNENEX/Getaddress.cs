/*
 * Turns a latitude/longitude pair into a readable address by loading a reverse-geocoding XML
 * response from the base URL in the MapServiceUrl app setting, returning the first formatted
 * address or an empty string.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Data.SqlClient;
using System.Runtime.Serialization.Json;
using System.Xml.Linq;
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
    public class Getaddress
    {

        public static string getAddress(string latitude, string longitude)
        {
            string reverseGeocode_longName = "";

            // The coordinates are inserted unchecked, so "12.9" and "77.6" give latlng=12.9,77.6;
            // XElement.Load fetches and parses the response synchronously.
            var result = XElement.Load(string.Format(System.Configuration.ConfigurationManager.AppSettings["MapServiceUrl"] + "/maps/api/geocode/xml?key=YOUR_API_KEY" +"&latlng=" + latitude + "," + longitude + "&sensor=false"));
            // Any other status leaves the empty default, so callers cannot tell no match from an
            // error.
            if (result.Element("status").Value == "OK")
            {
                reverseGeocode_longName = result.Element("result").Element("formatted_address").Value;
            }



            return reverseGeocode_longName;
        }
    }
}
