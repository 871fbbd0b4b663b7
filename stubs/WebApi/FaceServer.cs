// Stand-in for the face recognition server that FaceBF calls at the address of system parameter 70001:
// an HttpListener on 127.0.0.1 with login (/api/v1/auth/login, token in the Authorization header),
// adding face samples to a library (/api/v1/library/sample/add) and searching libraries for the
// samples like a posted image (/api/v1/library/search). Likeness: both images shrunk to 16×16 grey
// levels, 1 minus their mean difference.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WebApi
{
    public class FaceServer : IDisposable
    {
        class Sample { public string Card, Name; public double[] Grey; }

        readonly HttpListener listener = new HttpListener();
        readonly string account, password;
        readonly HashSet<string> tokens = new HashSet<string>();
        readonly Dictionary<string, List<Sample>> libraries = new Dictionary<string, List<Sample>>();
        readonly object sync = new object();

        /// <param name="url">http://host:port of the server</param>
        public FaceServer(string url, string account, string password)
        {
            this.account = account;
            this.password = password;
            listener.Prefixes.Add(url.TrimEnd('/') + "/api/v1/");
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
                string path = ctx.Request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant();
                object answer;
                lock (sync)
                {
                    try { answer = Handle(path, JObject.Parse(body), ctx); }
                    catch (Exception ex) { answer = Fail("500", ex.Message); }
                }
                byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                ctx.Response.ContentType = "application/json;charset=UTF-8";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        object Handle(string path, JObject req, HttpListenerContext ctx)
        {
            if (path.EndsWith("/auth/login"))
            {
                if ((string)req["accountName"] != account || (string)req["password"] != password)
                    return Fail("401", "账号或密码错误");
                string token = Guid.NewGuid().ToString("N");
                tokens.Add(token);
                ctx.Response.AddHeader("Authorization", token);
                return new { code = "0", message = "", success = true };
            }
            if (!tokens.Contains(ctx.Request.Headers["Authorization"] ?? "")) return Fail("401", "未登录");
            if (path.EndsWith("/library/sample/add"))
            {
                string lib = (string)req["libId"], card = (string)req["idCard"];
                if (!libraries.ContainsKey(lib)) libraries[lib] = new List<Sample>();
                libraries[lib].RemoveAll(s => s.Card == card);
                libraries[lib].Add(new Sample { Card = card, Name = (string)req["imageName"], Grey = Grey((string)req["imageBase64"]) });
                return new { code = "0", message = "", success = true };
            }
            if (path.EndsWith("/library/search"))
            {
                double[] grey = Grey((string)req["imageBase64"]);
                double least = double.Parse((string)req["score"] ?? "0", System.Globalization.CultureInfo.InvariantCulture);
                int limit = int.Parse((string)req["limit"] ?? "10");
                var rows = req["libInfoList"].Select(l => (string)l["libId"])
                    .SelectMany(lib => (libraries.ContainsKey(lib) ? libraries[lib] : new List<Sample>()).Select(s => new { lib, s, score = Likeness(grey, s.Grey) }))
                    .Where(x => x.score >= least).OrderByDescending(x => x.score).Take(limit)
                    .Select(x => new { id = x.s.Card, searchScore = x.score.ToString("0.000"), card = x.s.Card, path = x.s.Name, libId = int.Parse(x.lib) })
                    .ToList();
                return new { code = 0, message = "", success = true, result = new { total = rows.Count, rows } };
            }
            return Fail("404", "无此接口");
        }

        static object Fail(string code, string message)
        {
            return new { code, message, success = false };
        }

        static double[] Grey(string base64)
        {
            using (var image = new Bitmap(new MemoryStream(Convert.FromBase64String(base64))))
            using (var small = new Bitmap(image, 16, 16))
            {
                var grey = new double[256];
                for (int y = 0; y < 16; y++)
                    for (int x = 0; x < 16; x++)
                    {
                        Color c = small.GetPixel(x, y);
                        grey[y * 16 + x] = (c.R * 0.299 + c.G * 0.587 + c.B * 0.114) / 255;
                    }
                return grey;
            }
        }

        static double Likeness(double[] a, double[] b)
        {
            return 1 - a.Zip(b, (x, y) => Math.Abs(x - y)).Average();
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }
    }
}
