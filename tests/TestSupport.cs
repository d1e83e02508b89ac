using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using MySqlConnector;
using Xunit;

// One test at a time: the web login test swaps the process's configuration while it runs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Inserts and reads the rows a test needs, on the database the code itself uses.</summary>
public static class Db
{
    public static readonly string ConString = ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ConnectionString;

    /// <summary>Runs SQL on NH_CRM; args bind to @p0, @p1, ...</summary>
    public static int Exec(string sql, params object[] args)
    {
        using (MySqlConnection con = new MySqlConnection(ConString))
        {
            con.Open();
            return Command(con, sql, args).ExecuteNonQuery();
        }
    }

    public static DataTable Query(string sql, params object[] args)
    {
        using (MySqlConnection con = new MySqlConnection(ConString))
        {
            con.Open();
            DataTable table = new DataTable();
            new MySqlDataAdapter(Command(con, sql, args)).Fill(table);
            return table;
        }
    }

    public static object Scalar(string sql, params object[] args)
    {
        using (MySqlConnection con = new MySqlConnection(ConString))
        {
            con.Open();
            return Command(con, sql, args).ExecuteScalar();
        }
    }

    private static MySqlCommand Command(MySqlConnection con, string sql, object[] args)
    {
        MySqlCommand cmd = new MySqlCommand(sql, con);
        for (int i = 0; i < args.Length; i++)
            cmd.Parameters.AddWithValue("@p" + i, args[i]);
        return cmd;
    }
}

/// <summary>Calls the service as the mobile app does: a JSON POST to the started host.</summary>
public static class Service
{
    public const string Url = "http://127.0.0.1:8090/JALLALIO.svc/";

    /// <summary>Posts the members as the wrapped JSON body and returns the reply's string.</summary>
    public static string Post(string operation, object members)
    {
        JavaScriptSerializer json = new JavaScriptSerializer();
        using (WebClient client = new WebClient())
        {
            client.Encoding = Encoding.UTF8;
            client.Headers[HttpRequestHeader.ContentType] = "application/json";
            string reply = client.UploadString(Url + operation, json.Serialize(members));
            return reply.Length == 0 ? null : json.Deserialize<string>(reply);
        }
    }

    /// <summary>The HTTP status of an operation that faults, or "no fault: " and its reply.</summary>
    public static string Fault(string operation, object members)
    {
        try
        {
            return "no fault: " + Post(operation, members);
        }
        catch (WebException ex)
        {
            return ((HttpWebResponse)ex.Response).StatusCode.ToString();
        }
    }

    /// <summary>One column of every row of a Util.ConvertTOString reply.</summary>
    public static List<string> Column(string reply, string column)
    {
        return Rows(reply).ConvertAll(r => r[column]);
    }

    /// <summary>Splits a Util.ConvertTOString reply (header row first) into rows of named values.</summary>
    public static List<Dictionary<string, string>> Rows(string reply)
    {
        List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
        if (string.IsNullOrEmpty(reply))
            return rows;
        string[] lines = reply.Split('#');
        string[] header = lines[0].Split('|');
        for (int r = 1; r < lines.Length; r++)
        {
            if (lines[r].Length == 0)
                continue;
            string[] values = lines[r].Split('|');
            Dictionary<string, string> row = new Dictionary<string, string>();
            for (int c = 0; c < header.Length && c < values.Length; c++)
                if (header[c].Length > 0)
                    row[header[c]] = values[c];
            rows.Add(row);
        }
        return rows;
    }
}
