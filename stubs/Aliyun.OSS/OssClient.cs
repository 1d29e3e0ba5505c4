// Replacement of the object-storage SDK Aliyun.OSS (only the members 004's HttpUploadHelper
// calls): PutObject sends an HTTP PUT signed the OSS way ("Authorization: OSS id:signature"),
// to {bucket}.{endpoint}/{key}, or path style {endpoint}/{bucket}/{key} for an IP or localhost
// endpoint, streaming the body in chunks with progress events.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace Aliyun.OSS
{
    public class OssClient
    {
        private readonly Uri endpoint;
        private readonly string accessKeyId, accessKeySecret, securityToken;

        public OssClient(string endpoint, string accessKeyId, string accessKeySecret, string securityToken)
        {
            this.endpoint = new Uri(endpoint.Contains("://") ? endpoint : "http://" + endpoint);
            this.accessKeyId = accessKeyId;
            this.accessKeySecret = accessKeySecret;
            this.securityToken = securityToken;
        }

        public PutObjectResult PutObject(PutObjectRequest request)
        {
            var pathStyle = endpoint.HostNameType == UriHostNameType.IPv4 || endpoint.HostNameType == UriHostNameType.IPv6 || endpoint.IsLoopback;
            var url = pathStyle
                ? $"{endpoint.Scheme}://{endpoint.Authority}/{request.BucketName}/{request.Key}"
                : $"{endpoint.Scheme}://{request.BucketName}.{endpoint.Authority}/{request.Key}";
            var contentType = request.Metadata?.ContentType ?? "application/octet-stream";
            var now = DateTime.UtcNow;
            var date = now.ToString("r");
            var tokenLine = string.IsNullOrEmpty(securityToken) ? "" : $"x-oss-security-token:{securityToken}\n";
            var toSign = $"PUT\n\n{contentType}\n{date}\n{tokenLine}/{request.BucketName}/{request.Key}";
            string signature;
            using (var hmac = new HMACSHA1(Encoding.UTF8.GetBytes(accessKeySecret ?? "")))
            {
                signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(toSign)));
            }

            var http = (HttpWebRequest)WebRequest.Create(url);
            http.Method = "PUT";
            http.ContentType = contentType;
            http.Date = now;
            http.Headers["Authorization"] = $"OSS {accessKeyId}:{signature}";
            if (!string.IsNullOrEmpty(securityToken)) http.Headers["x-oss-security-token"] = securityToken;
            var total = request.Content.Length - request.Content.Position;
            http.ContentLength = total;
            http.AllowWriteStreamBuffering = false;
            var body = http.GetRequestStream();
            try
            {
                var buffer = new byte[65536];
                long sent = 0;
                int read;
                while ((read = request.Content.Read(buffer, 0, buffer.Length)) > 0)
                {
                    body.Write(buffer, 0, read);
                    sent += read;
                    request.OnProgress(new StreamTransferProgressArgs
                    {
                        IncrementTransferred = read,
                        TotalBytes = total,
                        PercentDone = total == 0 ? 100 : (int)(sent * 100 / total)
                    });
                }
                body.Close();
            }
            catch
            {
                // A body cut short cannot be closed; the request is dropped instead.
                http.Abort();
                throw;
            }
            // An error status from the service (HttpWebRequest raises it as a WebException) comes
            // back here as a PutObjectResult carrying that status, whereas the Aliyun.OSS SDK
            // throws an OssException for it.
            try
            {
                using (var response = (HttpWebResponse)http.GetResponse())
                {
                    return new PutObjectResult { HttpStatusCode = response.StatusCode };
                }
            }
            catch (WebException e) when (e.Response is HttpWebResponse response)
            {
                using (response)
                {
                    return new PutObjectResult { HttpStatusCode = response.StatusCode };
                }
            }
        }
    }

    public class PutObjectRequest
    {
        public PutObjectRequest(string bucketName, string key, Stream content)
        {
            BucketName = bucketName;
            Key = key;
            Content = content;
        }

        public string BucketName { get; }
        public string Key { get; }
        public Stream Content { get; }
        public ObjectMetadata Metadata { get; set; }
        public event EventHandler<StreamTransferProgressArgs> StreamTransferProgress;

        internal void OnProgress(StreamTransferProgressArgs e) => StreamTransferProgress?.Invoke(this, e);
    }

    public class ObjectMetadata
    {
        public string ContentType { get; set; }
    }

    /// <summary>
    /// Only the HTTP status is kept here; the SDK's PutObjectResult also carries the object's ETag.
    /// </summary>
    public class PutObjectResult
    {
        public HttpStatusCode HttpStatusCode { get; set; }
    }

    public class StreamTransferProgressArgs : EventArgs
    {
        public int PercentDone { get; set; }
        public long TotalBytes { get; set; }
        public long IncrementTransferred { get; set; }
    }
}
