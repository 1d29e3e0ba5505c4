/*
 * Sends a JSON HTTP request and deserializes the JSON reply into the caller's type. Get and Post
 * differ only in the method they pass to one static helper, which puts GET data in the query
 * string and POST data in a UTF-8 body.
 */
using Newtonsoft.Json;
using System.IO;
using System.Net;

namespace Galrarix.WinForm.Net
{
    public class HttpRequest
    {
        public T Get<T>(string url, string data = null, string token = null)
        {
            return HttpRequestInternal<T>(url, MethodType.GET, data, token);
        }
        public T Post<T>(string url, string data = null, string token = null)
        {
            return HttpRequestInternal<T>(url, MethodType.POST, data, token);
        }
        private static T HttpRequestInternal<T>(string url, MethodType method = MethodType.GET, string data = null, string token = null)
        {
            // A GET carries its data in the query string: a GET request takes no body.
            if (method == MethodType.GET && !string.IsNullOrEmpty(data))
                url += (url.Contains("?") ? "&" : "?") + data;
            var request = (HttpWebRequest)WebRequest.Create(url);
            // Any method value other than GET is sent as post.
            request.Method =(method==MethodType.GET)?"get":"post";
            request.Accept = "application/json";
            request.ContentType = "application/json";
            // The timeout is in milliseconds, so the request gives up after 10 seconds; a timeout
            // or a non-success status makes GetResponse throw, and nothing here catches it.
            request.Timeout = 10000;
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Add("Token", token);
            }
            if (method == MethodType.POST && !string.IsNullOrEmpty(data))
            {
                var buffer = System.Text.Encoding.UTF8.GetBytes(data);
                // Set to the byte count, not the string length, since one UTF-8 character can take
                // several bytes (for example "é" takes 2).
                request.ContentLength = buffer.Length;
                using (var requestStream = request.GetRequestStream())
                {
                    requestStream.Write(buffer, 0, buffer.Length);
                }
            }
            var response = (HttpWebResponse)request.GetResponse();
            // The reply is decoded as UTF-8 whatever charset the server names.
            using (var reader = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8))
            {
                string content = reader.ReadToEnd();
                return JsonConvert.DeserializeObject<T>(content);
            }
        }
    }
}
