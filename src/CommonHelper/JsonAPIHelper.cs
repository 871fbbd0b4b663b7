using System.IO;
using System.Net;
using System.Text;

namespace CommonHelper
{
    /// <summary>
    /// JSON calls of a web API that logs in with a token: the token goes out in the Authorization
    /// header, and a reply carrying a new one in that header replaces it.
    /// </summary>
    public static class JsonAPIHelper
    {
        /// <summary>
        /// Posts json to url and returns the reply body (also the body of an error reply).
        /// </summary>
        public static object HttpPostJsonAPI(string url, string json, ref string token)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/json;charset=UTF-8";
            if (!string.IsNullOrEmpty(token)) request.Headers[HttpRequestHeader.Authorization] = token;
            byte[] body = Encoding.UTF8.GetBytes(json ?? "");
            request.ContentLength = body.Length;
            using (Stream s = request.GetRequestStream()) s.Write(body, 0, body.Length);
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException ex) when (ex.Response != null) { response = (HttpWebResponse)ex.Response; }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                string newToken = response.Headers["Authorization"];
                if (!string.IsNullOrEmpty(newToken)) token = newToken;
                return reader.ReadToEnd();
            }
        }
    }
}
