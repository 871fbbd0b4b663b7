// Stand-in for the merged liver/gallbladder report web API (/api/HealthManager/...) that GanZhenBF calls at the
// address and with the basic-authentication sign-in of its jb_datasource row: an HttpListener on 127.0.0.1
// keeping in memory the reports posted to UploadReport (a person's id, report status and merged PDF) and
// answering GetPersonalReportStatus and GetMergedPDF from them. Calls with another sign-in get 401.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WebApi
{
    public class GanZhenApiServer : IDisposable
    {
        class Report { public string Status; public string Pdf; }

        readonly HttpListener listener = new HttpListener();
        readonly string authorization;
        readonly Dictionary<string, Report> reports = new Dictionary<string, Report>();
        readonly object sync = new object();

        /// <param name="address">host:port, e.g. 127.0.0.1:18096</param>
        public GanZhenApiServer(string address, string userName, string password)
        {
            authorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + password));
            listener.Prefixes.Add("http://" + address + "/api/HealthManager/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string action = ctx.Request.Url.AbsolutePath.TrimEnd('/').Split('/').Last().ToLowerInvariant();
                object answer = null;
                if (ctx.Request.Headers["Authorization"] != authorization) ctx.Response.StatusCode = 401;
                else
                {
                    try { lock (sync) answer = Handle(action, body.Trim() == "" ? null : JToken.Parse(body)); }
                    catch (Exception ex) { answer = new { rc = 1, msg = ex.Message }; }
                    if (answer == null) ctx.Response.StatusCode = 404;
                }
                byte[] bytes = Encoding.UTF8.GetBytes(answer == null ? "" : JsonConvert.SerializeObject(answer));
                ctx.Response.ContentType = "application/json;charset=UTF-8";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        object Handle(string action, JToken req)
        {
            switch (action)
            {
                case "uploadreport":
                    string id = (string)req["userId"];
                    if (string.IsNullOrEmpty(id)) return new { rc = 1, msg = "缺少userId" };
                    reports[id] = new Report { Status = (string)req["status"], Pdf = (string)req["pdf"] };
                    return new { rc = 0, msg = "" };
                case "getpersonalreportstatus":
                    var ids = req == null ? new List<string>() : req.Values<string>().ToList();
                    return new { rc = 0, msg = "", data = ids.Where(reports.ContainsKey).Select(i => new { userId = i, status = reports[i].Status }) };
                case "getmergedpdf":
                    string who = req == null ? null : (string)req["userId"];
                    if (who == null || !reports.ContainsKey(who)) return new { rc = 1, msg = "无此人报表" };
                    return new { rc = 0, msg = "", data = reports[who].Pdf };
            }
            return null;
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }
    }
}
