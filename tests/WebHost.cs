using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyControlsNew.Tests
{
    /// <summary>
    /// Serves the test page class named like the file, or else compiles the .aspx file (web.config maps *.aspx here).
    /// </summary>
    public class PageFactory : IHttpHandlerFactory
    {
        public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
        {
            Type page = Type.GetType("MyControlsNew.Tests." + Path.GetFileNameWithoutExtension(url));
            if (page == null)
            {
                return PageParser.GetCompiledPageInstance(url, pathTranslated, context);
            }
            return (IHttpHandler)Activator.CreateInstance(page);
        }

        public void ReleaseHandler(IHttpHandler handler)
        {
        }
    }

    /// <summary>
    /// A request with a form body and a referrer; SimpleWorkerRequest alone only does GET, here with no referrer.
    /// </summary>
    class PostWorkerRequest : SimpleWorkerRequest
    {
        private readonly byte[] _body;

        public PostWorkerRequest(string page, string query, TextWriter output, string body)
            : base(page, query, output)
        {
            _body = body == null ? null : Encoding.UTF8.GetBytes(body);
        }

        public override string GetHttpVerbName() { return _body == null ? "GET" : "POST"; }
        public override byte[] GetPreloadedEntityBody() { return _body; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }

        public override string GetKnownRequestHeader(int index)
        {
            if (_body != null && index == HeaderContentType) return "application/x-www-form-urlencoded";
            if (_body != null && index == HeaderContentLength) return _body.Length.ToString();
            if (_body != null && index == HeaderReferer) return "http://localhost/Referrer.aspx";
            return base.GetKnownRequestHeader(index);
        }
    }

    /// <summary>
    /// Runs requests through Mono's System.Web in an ASP.NET application domain over a temporary site folder.
    /// </summary>
    public class WebHost : MarshalByRefObject
    {
        /// <summary>What the pages of the current request wrote to it (in the host's domain).</summary>
        public static StringBuilder Log = new StringBuilder();

        private static WebHost _instance;

        public static string SiteDir;

        public static WebHost Instance
        {
            get
            {
                if (_instance == null)
                {
                    SiteDir = Path.Combine(Path.GetTempPath(), "mycontrols-tests-" + Guid.NewGuid().ToString("N"));
                    string bin = Path.Combine(SiteDir, "bin");
                    Directory.CreateDirectory(bin);
                    foreach (string dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                    {
                        File.Copy(dll, Path.Combine(bin, Path.GetFileName(dll)));
                    }
                    File.WriteAllText(Path.Combine(SiteDir, "web.config"),
                        "<configuration><system.web><httpHandlers>" +
                        "<add verb=\"*\" path=\"*.aspx\" type=\"MyControlsNew.Tests.PageFactory, MyControlsNew.Tests\" />" +
                        "</httpHandlers></system.web></configuration>");
                    _instance = (WebHost)ApplicationHost.CreateApplicationHost(typeof(WebHost), "/", SiteDir);
                }
                return _instance;
            }
        }

        /// <summary>
        /// Requests the path (posting the form body when one is given); returns the page's log, then the response.
        /// </summary>
        public string Process(string path, string body)
        {
            Log.Length = 0;
            StringWriter output = new StringWriter();
            string[] parts = path.Split('?');
            HttpRuntime.ProcessRequest(new PostWorkerRequest(parts[0], parts.Length > 1 ? parts[1] : "", output, body));
            return Log + output.ToString();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}

namespace MyControlsNew.Tests
{
    /// <summary>
    /// What a browser does: GET a page, then post its form back with the hidden state fields.
    /// </summary>
    public static class Site
    {
        public static string Get(string path)
        {
            return WebHost.Instance.Process(path, null);
        }

        /// <summary>
        /// Posts the form of <paramref name="html"/> (of a fresh GET when null) with the given "name=value" fields.
        /// </summary>
        public static string Post(string path, string html, params string[] fields)
        {
            html = html ?? Get(path);
            StringBuilder body = new StringBuilder();
            foreach (string hidden in new[] { "__VIEWSTATE", "__EVENTVALIDATION" })
            {
                System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(html, "id=\"" + hidden + "\" value=\"([^\"]*)\"");
                body.Append(hidden).Append('=').Append(Uri.EscapeDataString(m.Groups[1].Value)).Append('&');
            }
            foreach (string field in fields)
            {
                int eq = field.IndexOf('=');
                body.Append(Uri.EscapeDataString(field.Substring(0, eq))).Append('=').Append(Uri.EscapeDataString(field.Substring(eq + 1))).Append('&');
            }
            return WebHost.Instance.Process(path, body.ToString());
        }
    }
}
