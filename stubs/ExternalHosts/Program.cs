// Stand-in for the two outside hosts the service calls, which can't be reached from here.
// - The SMS gateway that GetMainTable texts through (GET /rest/services/sendSMS/sendGroupSms?...&message=..&mobileNos=..):
//   each text is appended to a log file; GET /sms lists every text received so far.
// - The internet map service that Updatelocation and Getaddress.getAddress ask for an address
//   (GET /maps/api/geocode/xml?latlng=LAT,LNG): it answers in the geocoding reply shape (GeocodeResponse/status,
//   result/formatted_address) with an address made from the coordinates, and INVALID_REQUEST with no result for
//   coordinates that are not a latitude and a longitude.
// Usage: mono ExternalHosts.exe [listen prefix, default http://127.0.0.1:8091/] [log file, default external-hosts-sms.log in the temp folder]
// Built by its own ExternalHosts.csproj; start.sh builds and starts it.
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security;
using System.Text;

static class ExternalHosts
{
    static void Main(string[] args)
    {
        string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8091/";
        string log = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "external-hosts-sms.log");
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        Console.WriteLine("SMS gateway and map service stand-in on " + prefix + "; texts go to " + log);
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            string type = "text/plain";
            string reply;
            try
            {
                string path = context.Request.Url.AbsolutePath.ToLowerInvariant();
                NameValueCollection query = context.Request.QueryString;
                if (path.EndsWith("/sendsms/sendgroupsms"))
                {
                    File.AppendAllText(log, "To: " + query["mobileNos"] + "\n" + query["message"] + "\n----\n");
                    type = "application/json";
                    reply = "{\"responseCode\":\"3001\",\"response\":\"Message sent\"}";
                }
                else if (path == "/sms")
                {
                    reply = File.Exists(log) ? File.ReadAllText(log) : "";
                }
                else if (path == "/maps/api/geocode/xml")
                {
                    string[] latlng = (query["latlng"] ?? "").Split(',');
                    double lat = 0, lng = 0;
                    bool ok = latlng.Length == 2 && double.TryParse(latlng[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
                        && double.TryParse(latlng[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out lng)
                        && Math.Abs(lat) <= 90 && Math.Abs(lng) <= 180;
                    type = "application/xml";
                    reply = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<GeocodeResponse><status>" + (ok ? "OK" : "INVALID_REQUEST") + "</status>"
                        + (ok ? "<result><type>street_address</type><formatted_address>" + SecurityElement.Escape("Near " + latlng[0].Trim() + " N, "
                        + latlng[1].Trim() + " E") + "</formatted_address></result>" : "") + "</GeocodeResponse>";
                }
                else
                {
                    context.Response.StatusCode = 404;
                    reply = "Not found";
                }
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 500;
                reply = ex.Message;
            }
            byte[] body = Encoding.UTF8.GetBytes(reply);
            context.Response.ContentType = type + "; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
