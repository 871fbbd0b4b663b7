// Stand-in for the queueing web API server (/api/v1/queue/...) that PaiDuiBF calls by address: an
// HttpListener on 127.0.0.1 keeping the departments' queues in memory. Examinees join the department
// with the shortest queue among those they have not been through, are called in, examined and sent on.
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
    public class QueueApiServer : IDisposable
    {
        class Entry { public string Barcode; public int Number; public string Status = "等待"; }

        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<int, string> departments;
        readonly Dictionary<int, List<Entry>> queues = new Dictionary<int, List<Entry>>();
        readonly Dictionary<int, int> lastNumber = new Dictionary<int, int>();
        readonly Dictionary<string, HashSet<int>> done = new Dictionary<string, HashSet<int>>();
        readonly object sync = new object();

        /// <param name="address">host:port, e.g. 127.0.0.1:18085</param>
        /// <param name="departments">the queueing departments: id and name</param>
        public QueueApiServer(string address, IDictionary<int, string> departments)
        {
            this.departments = new Dictionary<int, string>(departments);
            foreach (int id in departments.Keys) { queues[id] = new List<Entry>(); lastNumber[id] = 0; }
            listener.Prefixes.Add("http://" + address + "/api/v1/queue/");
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
                object answer;
                lock (sync) answer = Handle(action, body.Trim() == "" ? new JObject() : JObject.Parse(body));
                if (answer == null) ctx.Response.StatusCode = 404;
                byte[] bytes = Encoding.UTF8.GetBytes(answer == null ? "" : JsonConvert.SerializeObject(answer));
                ctx.Response.ContentType = "application/json;charset=UTF-8";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        object Handle(string action, JObject req)
        {
            string barcode = (string)req["barcode"];
            int depa = (int?)req["depa_id"] ?? 0;
            switch (action)
            {
                case "getdepartmentlist":
                    return Ok("", departments.Select(d => new { depa_id = d.Key, depa_name = d.Value, waiting = queues[d.Key].Count }));
                case "getqueuelist":
                    if (!queues.ContainsKey(depa)) return Fail("4", "科室不存在");
                    return Ok(departments[depa], queues[depa].Select(e => new { barcode = e.Barcode, dispose_num = e.Number, status = e.Status }));
                case "joindepartment":
                    if (Where(barcode) != 0) return Fail("1", "已在排队中");
                    return Join(barcode);
                case "isqueue":
                    return Where(barcode) == 0 ? Fail("6", "未排队") : Ok(departments[Where(barcode)]);
                case "getmessage":
                    int at = Where(barcode);
                    if (at == 0) return Fail("6", "未排队");
                    return Ok(departments[at] + "排在第" + (queues[at].FindIndex(e => e.Barcode == barcode) + 1) + "位");
                case "enterdepartment":
                    Entry entry = Find(depa, barcode);
                    if (entry == null) return Fail("2", "不在该科室排队");
                    entry.Status = "检查中";
                    return Ok(departments[depa]);
                case "callnext":
                    Entry next = queues.ContainsKey(depa) ? queues[depa].FirstOrDefault(e => e.Status == "等待") : null;
                    if (next == null) return Fail("3", "没有等待的体检者");
                    next.Status = "请进";
                    return Ok(next.Barcode);
                case "nextdepartment":
                    Entry current = Find(depa, barcode);
                    if (current == null) return Fail("2", "不在该科室排队");
                    queues[depa].Remove(current);
                    Done(barcode).Add(depa);
                    if (departments.Keys.All(d => Done(barcode).Contains(d))) return Ok("体检完成");
                    return Join(barcode);
                case "stopqueue":
                    int removed = queues.Values.Sum(q => q.RemoveAll(e => e.Barcode == barcode));
                    done.Remove(barcode ?? "");
                    return removed > 0 ? Ok("") : Fail("6", "未排队");
            }
            return null;
        }

        object Join(string barcode)
        {
            int depa = departments.Keys.Where(d => !Done(barcode).Contains(d))
                .OrderBy(d => queues[d].Count).ThenBy(d => d).FirstOrDefault();
            if (depa == 0) return Fail("5", "没有可排队的科室");
            queues[depa].Add(new Entry { Barcode = barcode, Number = ++lastNumber[depa] });
            return Ok("请您去下一体检科室：" + departments[depa]);
        }

        int Where(string barcode)
        {
            return queues.Where(q => q.Value.Any(e => e.Barcode == barcode)).Select(q => q.Key).FirstOrDefault();
        }

        Entry Find(int depa, string barcode)
        {
            return queues.ContainsKey(depa) ? queues[depa].FirstOrDefault(e => e.Barcode == barcode) : null;
        }

        HashSet<int> Done(string barcode)
        {
            if (!done.ContainsKey(barcode ?? "")) done[barcode ?? ""] = new HashSet<int>();
            return done[barcode ?? ""];
        }

        static object Ok(string message, object data = null) { return new { success = true, code = "0", message, data }; }
        static object Fail(string code, string message) { return new { success = false, code, message }; }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
