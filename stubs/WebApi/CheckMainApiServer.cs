// Stand-in for the check-main, check-image and photo web APIs (/api/CheckMain/..., /api/CheckImage/GetImages,
// /api/Photo/...) that WebBF and ImageHelper call at the address and basic-authentication sign-in their caller passes:
// an HttpListener on 127.0.0.1 keeping in memory the main checks posted to SaveCheckMainDate (stamped with the time
// they were saved) and the pictures posted to SavePhoto, and answering the other routes from them: the checks in a
// state, a check by its fid, a change of its state, each doctor's count of checks saved in a period, a customer's
// other checks, rechecks and their pictures, and a picture by its FileGuid. A saved picture is also served, with no
// sign-in, at /photo/<FileGuid>.jpg. Calls of /api/ with another sign-in get 401.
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
    public class CheckMainApiServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string authorization;
        readonly Dictionary<int, JObject> checks = new Dictionary<int, JObject>();
        readonly Dictionary<string, JObject> photos = new Dictionary<string, JObject>();
        readonly object sync = new object();

        /// <param name="address">host:port, e.g. 127.0.0.1:18131</param>
        public CheckMainApiServer(string address, string userName, string password)
        {
            authorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + password));
            listener.Prefixes.Add("http://" + address + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                string route = ctx.Request.Url.AbsolutePath.ToLowerInvariant();
                byte[] bytes = null;
                if (route.StartsWith("/photo/"))
                {
                    JObject photo;
                    lock (sync) photos.TryGetValue(Path.GetFileNameWithoutExtension(ctx.Request.Url.AbsolutePath), out photo);
                    if (photo != null) bytes = Convert.FromBase64String((string)photo["FileBytes"]);
                    ctx.Response.ContentType = "image/jpeg";
                }
                else if (ctx.Request.Headers["Authorization"] != authorization) ctx.Response.StatusCode = 401;
                else
                {
                    string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    lock (sync)
                    {
                        object answer = Handle(route, body.Trim() == "" ? new JObject() : JObject.Parse(body));
                        if (answer != null) bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                    }
                    ctx.Response.ContentType = "application/json;charset=UTF-8";
                }
                if (bytes == null && ctx.Response.StatusCode == 200) ctx.Response.StatusCode = 404;
                if (bytes != null) ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        object Handle(string route, JObject req)
        {
            int fid = (int?)req["fid"] ?? 0;
            switch (route)
            {
                case "/api/checkmain/savecheckmaindate":
                    if (fid == 0) return Result(false, "缺少体检号");
                    req["check_date"] = DateTime.Now;
                    checks[fid] = req;
                    return Result(true, "");
                case "/api/checkmain/chanagecheckmainstate":
                    if (!checks.ContainsKey(fid)) return Result(false, "无此体检");
                    checks[fid]["check_state"] = req["check_state"];
                    return Result(true, "");
                case "/api/checkmain/getcheckdate":
                    return Body(checks.Values.Where(c => (int?)c["check_state"] == (int?)req["check_state"]));
                case "/api/checkmain/getcheckdatebyfid":
                    return checks.ContainsKey(fid) ? Body(new[] { checks[fid] }) : Body(new JObject[0], "无此体检");
                case "/api/checkmain/queryworkload":
                    DateTime from = (DateTime)req["begin_date"], to = (DateTime)req["end_date"];
                    return Body(checks.Values.Where(c => (DateTime)c["check_date"] >= from && (DateTime)c["check_date"] < to)
                        .GroupBy(c => (string)c["check_doctor"]).Select(g => new { check_doctor = g.Key, work_num = g.Count() }));
                case "/api/checkmain/getmaincheckhistory":
                case "/api/checkmain/getcheckhistory":
                    return Body(History(req).Where(c => route.EndsWith("/getmaincheckhistory") || (bool?)c["is_recheck"] == true)
                        .Select(c => new { fid = c["fid"], check_date = c["check_date"], main_check_result = c["main_check_result"] }));
                case "/api/checkmain/getcheckphysicalimageshistory":
                    return Body(History(req).SelectMany(c => photos.Values.Where(p => (int?)p["fid"] == (int)c["fid"])
                        .Select(p => new { fid = c["fid"], check_date = c["check_date"], FileGuid = p["FileGuid"] })));
                case "/api/checkimage/getimages":
                    return Body(photos.Values.Where(p => (string)p["FileGuid"] == (string)req["FileGuid"]));
                case "/api/photo/savephoto":
                    string guid = (string)req["FileGuid"];
                    if (string.IsNullOrEmpty(guid) || req["FileBytes"] == null || req["FileBytes"].Type != JTokenType.String) return Opt(false, "缺少图片");
                    photos[guid] = req;
                    return Opt(true, "");
                case "/api/photo/getphoto":
                    JObject photo;
                    if (!photos.TryGetValue((string)req["FileGuid"] ?? "", out photo)) return new { opt_resultP = Opt(false, "无此图片") };
                    return new { opt_resultP = Opt(true, ""), fileServiceBE = photo };
            }
            return null;
        }

        // The customer's checks other than the one asked from, newest first.
        IEnumerable<JObject> History(JObject req)
        {
            return checks.Values.Where(c => (int?)c["customer_fid"] == (int?)req["customer_fid"] && (int?)c["fid"] != (int?)req["fid"])
                .OrderByDescending(c => (DateTime)c["check_date"]);
        }

        static object Result(bool ok, string desc) { return new { result = ok ? "true" : "false", rtnCode = ok ? "0" : "1", retDesc = desc }; }
        static object Body(IEnumerable<object> list, string desc = "") { return new { operationResult = Result(desc == "", desc), data = new { list } }; }
        static object Opt(bool ok, string message) { return new { IsSucess = ok, RetCode = ok ? "0" : "1", RetMessage = message }; }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }
    }
}
