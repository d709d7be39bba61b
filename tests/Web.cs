using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Minovia.Tests
{
    internal class Reply
    {
        public int Status { set; get; }
        public string Location { set; get; }
        public string Body { set; get; }
    }

    // Drives the sites that run.sh starts as a browser would, redirects one at a time.
    internal static class Web
    {
        public const string StandIn = "http://127.0.0.1:8081/";
        public const string Shop = "http://127.0.0.1:8082/";

        // Points both web references at the stand-in. Mono reads a class library's settings from the config
        // of the entry assembly, and tests run without one, so they are set here.
        public static void UseStandIn()
        {
            var settings = (ApplicationSettingsBase)typeof(SantanderCommunication.Facade.ProdService).Assembly
                .GetType("Minovia.SantanderCommunication.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["Minovia_SantanderCommunication_OFS_OFS"] = settings["Minovia_GECommunication_OFSTest_OFS"] = StandIn + "OFS.asmx";
        }

        public static Reply Get(string url)
        {
            return Send(url, null);
        }

        // Posts the form of the page at url back with its hidden fields and the given names and values.
        public static Reply PostBack(string url, params string[] fields)
        {
            var form = new StringBuilder();
            // The pattern needs type, name and value in that order. Values are HTML-decoded from
            // the page and URL-encoded for the post, so the page's hidden state comes back
            // unchanged.
            foreach (Match hidden in Regex.Matches(Get(url).Body, "<input type=\"hidden\" name=\"([^\"]*)\"[^>]* value=\"([^\"]*)\""))
                form.Append(hidden.Groups[1].Value + "=" + WebUtility.UrlEncode(WebUtility.HtmlDecode(hidden.Groups[2].Value)) + "&");
            // Fields come in name, value pairs. An odd count throws on the missing value.
            for (var i = 0; i < fields.Length; i += 2)
                form.Append(WebUtility.UrlEncode(fields[i]) + "=" + WebUtility.UrlEncode(fields[i + 1]) + "&");
            return Send(url, form.ToString());
        }

        // The applicant at the stand-in's EC page: "Sign" or "Cancel".
        public static Reply Apply(string ecUrl, string button)
        {
            // The clicked button is posted with its label as both name and value, the way a
            // browser submits it.
            return PostBack(ecUrl, "SSN", "198001011234", "FirstName", "Anna", "LastName", "Svensson", "Address", "Storgatan 1", "PostCode", "11122", "City", "Stockholm", button, button);
        }

        private static Reply Send(string url, string form)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            // Redirects are not followed, so tests can assert the 302 and its Location and take
            // each hop themselves.
            request.AllowAutoRedirect = false;
            if (form != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                using (var writer = new StreamWriter(request.GetRequestStream()))
                    writer.Write(form);
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException error) when (error.Response != null)
            {
                response = (HttpWebResponse)error.Response;
            }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
                return new Reply { Status = (int)response.StatusCode, Location = response.Headers["Location"], Body = reader.ReadToEnd() };
        }
    }
}
