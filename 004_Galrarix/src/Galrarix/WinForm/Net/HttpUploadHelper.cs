/*
 * Uploads a file on disk or a base64 data URI to object storage, either through the AWS S3 SDK or
 * through Aliyun OSS, with temporary credentials, a bucket and a key parsed from a JSON signature.
 * The constructor picks the client from the signature's mode. Upload then streams the content
 * through a CancelableStream and reports progress, completion and errors by raising one shared
 * UploadProgressArgs object through the optional callback. Cancel sets a flag that the stream
 * checks on each read, so a canceled put fails and is reported as stopped rather than as an error.
 */
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using Aliyun.OSS;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net.Security;
using System.Net;
using System.Text.RegularExpressions;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace Galrarix.WinForm.Net
{
    /// <summary>
    /// One instance serves one target: bucket, key and client are fixed at construction, and the
    /// same progress-args object is changed and raised again on every event, so a handler that
    /// keeps a reference sees later changes.
    /// </summary>
    internal class HttpUploadHelper
    {
        UploadProgressArgs _uploadProgressArgs;
        /// <summary>
        /// Stays null when the signature cannot be parsed; true selects the S3 client, false the
        /// OSS client.
        /// </summary>
        bool? isAws;
        readonly string bucket;
        readonly string key;
        AmazonS3Client awsClient;
        OssClient aliClient;
        private event UploadProgressEventHandler UploadProgressEvent;
        /// <summary>
        /// Parses the signature JSON; if that throws, it raises MD_ERROR with a fixed message
        /// through the callback and returns at once, leaving bucket, key and both clients unset.
        /// The callback runs on the constructing thread.
        /// </summary>
        internal HttpUploadHelper(string uploadId, string signatureStr,UploadProgressEventHandler progress=null)
        {
            _uploadProgressArgs = new UploadProgressArgs();
            _uploadProgressArgs.UploadID = uploadId;
            this.UploadProgressEvent = progress;

            DataModel putFileSts;
            try { 
                putFileSts = JsonConvert.DeserializeObject<DataModel>(signatureStr);
            }catch {
                _uploadProgressArgs.Status = UPLOAD_STATUS.MD_ERROR;
                _uploadProgressArgs.StatusDesc = "获取签名失败";
                UploadProgressEvent?.Invoke(_uploadProgressArgs);
                return;
            }
            var data = putFileSts.Signature;
            bucket = data.Options.Bucket;
            key = data.Options.Key;
            // Only the exact mode string "STSToken:Aws" selects S3; every other mode, including an
            // empty or null one, goes to Aliyun OSS.
            if (putFileSts.Mode == "STSToken:Aws")
            {
                isAws = true;
                // ServiceURL points the S3 client at the endpoint from the signature, so
                // S3-compatible services work too; path style puts the bucket in the URL path
                // instead of the host name.
                var config = new AmazonS3Config()
                {
                    ServiceURL = data.Init.endpoint,
                    SignatureVersion = data.Init.signatureVersion,
                    ForcePathStyle = data.Init.s3ForcePathStyle
                };
                // The session token goes with the key when there is one.
                awsClient = string.IsNullOrEmpty(data.Init.sessionToken)
                    ? new AmazonS3Client(data.Init.accessKeyId, data.Init.secretAccessKey, config)
                    : new AmazonS3Client(data.Init.accessKeyId, data.Init.secretAccessKey, data.Init.sessionToken, config);
            }
            else {
                isAws = false;
                aliClient = new OssClient(data.Init.endpoint, data.Init.accessKeyId, data.Init.secretAccessKey, data.Init.sessionToken);
            }
        }
        /// <summary>
        /// Fetches a signature reply with a bearer Authorization header and decodes it in the
        /// charset the server names, falling back to UTF-8 when it names none. Its Data field has
        /// the DataModel shape the constructor parses.
        /// </summary>
        private static RetModel GetPutSTS()
        {
            string AUTHROIZATION_HEADER_VALUE = "Bearer YOUR_ACCESS_TOKEN";
            string filePutSTSAPIUrl = "https://pdmapi.example/oss/signature/putsts?category=pdm&key=YOUR_API_KEY&priv=true";
            var httpRequest = InitWebRequest(filePutSTSAPIUrl, "GET", AUTHROIZATION_HEADER_VALUE);
            using (HttpWebResponse response = (HttpWebResponse)httpRequest.GetResponse())
            {
                string charset = response.CharacterSet;
                if (string.IsNullOrEmpty(charset))
                {
                    charset = "utf-8";
                }
                using (StreamReader streamReader = new StreamReader(response.GetResponseStream(), System.Text.Encoding.GetEncoding(charset)))
                {
                    string content = streamReader.ReadToEnd();
                    return JsonConvert.DeserializeObject<RetModel>(content);
                }
            }
        }
        /// <summary>
        /// Runs on the calling thread until the put ends. filePath is either a path or a data URI
        /// such as "data:text/plain;base64,SGk=", recognised by the pattern anywhere in the string.
        /// Ends by raising MD_COMPLETE at 100 percent on HTTP 200, MD_ERROR with the status name on
        /// another status, or from the catch MD_STOP after Cancel and MD_ERROR otherwise.
        /// </summary>
        internal void Upload(string filePath, string contentType="application/octet-stream")
        {
            bool isBase64 = Regex.IsMatch(filePath, "data:[^;]+;base64,");
            try
            {
                using (Stream stream = GetStream(filePath, isBase64))
                {
                    if (isAws.Value)
                    {
                        Amazon.S3.Model.PutObjectRequest putObjectRequest = new Amazon.S3.Model.PutObjectRequest()
                        {
                            BucketName = bucket,
                            ContentType = contentType,
                            Key = key,
                            InputStream = stream,
                        };
                        // Intermediate MD_UPLOAD events come from this handler while PutObject
                        // runs; the final event below overwrites their status.
                        putObjectRequest.StreamTransferProgress += AwsStreamTransferProgress;
                        PutObjectResponse response = awsClient.PutObject(putObjectRequest);
                        // Only 200 counts as success; another returned status is reported by its
                        // enum name, for example 403 gives "Forbidden".
                        if (response.HttpStatusCode == System.Net.HttpStatusCode.OK)
                        {
                            _uploadProgressArgs.Percent = 100;
                            _uploadProgressArgs.Status = UPLOAD_STATUS.MD_COMPLETE;
                            _uploadProgressArgs.StatusDesc = "";
                        }
                        else
                        {
                            _uploadProgressArgs.Status = UPLOAD_STATUS.MD_ERROR;
                            _uploadProgressArgs.StatusDesc = response.HttpStatusCode.ToString();
                        }
                        UploadProgressEvent?.Invoke(_uploadProgressArgs);
                    }
                    else
                    {
                        Aliyun.OSS.PutObjectRequest req = new Aliyun.OSS.PutObjectRequest(bucket, key, stream);
                        // OSS takes the content type through object metadata, where the S3 request
                        // takes it as a direct field.
                        req.Metadata = new ObjectMetadata();
                        req.Metadata.ContentType = contentType;
                        req.StreamTransferProgress += AliStreamTransferProgress;
                        var result = aliClient.PutObject(req);

                        if (result.HttpStatusCode == System.Net.HttpStatusCode.OK)
                        {
                            _uploadProgressArgs.Percent = 100;
                            _uploadProgressArgs.Status = UPLOAD_STATUS.MD_COMPLETE;
                            _uploadProgressArgs.StatusDesc = "";
                        }
                        else
                        {
                            _uploadProgressArgs.Status = UPLOAD_STATUS.MD_ERROR;
                            _uploadProgressArgs.StatusDesc = result.HttpStatusCode.ToString();
                        }
                        UploadProgressEvent?.Invoke(_uploadProgressArgs);
                    }
                }
            }
            catch{
                // The catch looks only at the flag, not at the exception, so any failure after
                // Cancel is reported as MD_STOP with an empty description.
                _uploadProgressArgs.Status = isCanceled ? UPLOAD_STATUS.MD_STOP : UPLOAD_STATUS.MD_ERROR;
                _uploadProgressArgs.StatusDesc = isCanceled ? "" : "上传失败,请确认文件是否被占用";
                UploadProgressEvent?.Invoke(_uploadProgressArgs);
            }
        }

        /// <summary>
        /// volatile so that a write from Cancel on another thread is seen by the stream's read on
        /// the upload thread without a lock; once set it stays set, so every later read on this
        /// instance throws.
        /// </summary>
        volatile bool isCanceled;

        /// <summary>
        /// Stops the running upload: the next read of its stream throws.
        /// </summary>
        internal void Cancel()
        {
            isCanceled = true;
        }

        /// <summary>
        /// Speed receives the bytes sent since the previous event, not a rate per second: a
        /// 1000-byte chunk gives 1000 however long it took.
        /// </summary>
        void AwsStreamTransferProgress(object sender, Amazon.Runtime.StreamTransferProgressArgs e)
        {
            _uploadProgressArgs.Percent = e.PercentDone;
            _uploadProgressArgs.TotalSize = e.TotalBytes;
            _uploadProgressArgs.Speed = e.IncrementTransferred;
            _uploadProgressArgs.Status = UPLOAD_STATUS.MD_UPLOAD;
            _uploadProgressArgs.StatusDesc = "";
            UploadProgressEvent?.Invoke(_uploadProgressArgs);
        }
        /// <summary>
        /// Same mapping as the AWS handler; there are two because each SDK defines its own args
        /// type.
        /// </summary>
        void AliStreamTransferProgress(object sender, Aliyun.OSS.StreamTransferProgressArgs e)
        {
            _uploadProgressArgs.Percent = e.PercentDone;
            _uploadProgressArgs.TotalSize = e.TotalBytes;
            _uploadProgressArgs.Speed = e.IncrementTransferred;
            _uploadProgressArgs.Status = UPLOAD_STATUS.MD_UPLOAD;
            _uploadProgressArgs.StatusDesc = "";
            UploadProgressEvent?.Invoke(_uploadProgressArgs);
        }
        /// <summary>
        /// Builds a request without sending it. For an https URL it replaces the process-wide
        /// certificate callback, which then applies to every later HttpWebRequest in the process,
        /// and uses HTTP/1.0. A configured Utility proxy is applied, with credentials when a user
        /// ID is set. Method names other than PUT, POST or GET, in any case, leave the default GET.
        /// The default timeout is infinite.
        /// </summary>
        private static HttpWebRequest InitWebRequest(string url, string method = "GET", string token = null, int timeOut = Timeout.Infinite)
        {
            HttpWebRequest httpWebRequest;
            if (url.ToLower().StartsWith("https"))
            {
                ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
                httpWebRequest = WebRequest.Create(url) as HttpWebRequest;
                httpWebRequest.ProtocolVersion = HttpVersion.Version10;
            }
            else {
                httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            }
            if (Utility.Proxy != null)
            {
                WebProxy webProxy = new WebProxy(Utility.Proxy.host, (Utility.Proxy.port));
                if (!string.IsNullOrEmpty(Utility.Proxy.userId))
                {
                    webProxy.Credentials = new NetworkCredential(Utility.Proxy.userId, Utility.Proxy.password);
                    httpWebRequest.UseDefaultCredentials = true;
                }
                httpWebRequest.Proxy = webProxy;
            }
            if (method.ToUpper() == "PUT")
                httpWebRequest.Method = "PUT";
            else if (method.ToUpper() == "POST")
                httpWebRequest.Method = "POST";
            else if (method.ToUpper() == "GET")
                httpWebRequest.Method = "GET";

            httpWebRequest.Timeout = timeOut;
            httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
            httpWebRequest.Referer = url;
            if (!string.IsNullOrEmpty(token))
                httpWebRequest.Headers.Add("Authorization", token);
            return httpWebRequest;
        }
        /// <summary>
        /// Accepts a server certificate only when the platform reports no policy errors.
        /// </summary>
        private static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
        /// <summary>
        /// For a data URI, everything after the first ";base64," is decoded into memory (the
        /// IndexOf result plus 8, the marker's length): "data:text/plain;base64,SGk=" yields the
        /// two bytes of "Hi". Files open read-only with ReadWrite sharing, so a file another
        /// process still has open for writing can be read. Either way the stream is wrapped so
        /// Cancel takes effect at the next read.
        /// </summary>
        private Stream GetStream(string filePath, bool isBase64)
        {
            if (isBase64)
                filePath = filePath.Substring(filePath.IndexOf(";base64,") + 8);
            Stream stream;
            if (!isBase64)
                stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            else
                stream = new MemoryStream(Convert.FromBase64String(filePath));
            return new CancelableStream(stream, () => isCanceled);
        }
    }

    /// <summary>
    /// Reads through to the wrapped stream, keeping its length and seeking (both SDKs need them),
    /// until the canceled test says otherwise.
    /// </summary>
    class CancelableStream : Stream
    {
        readonly Stream inner;
        readonly Func<bool> canceled;
        public CancelableStream(Stream inner, Func<bool> canceled) { this.inner = inner; this.canceled = canceled; }
        public override bool CanRead => inner.CanRead;
        public override bool CanSeek => inner.CanSeek;
        public override bool CanWrite => false;
        public override long Length => inner.Length;
        public override long Position { get => inner.Position; set => inner.Position = value; }
        public override void Flush() { }
        public override int Read(byte[] buffer, int offset, int count)
        {
            // Checked before each read, so a cancel takes effect at the next chunk the SDK asks
            // for, not during a read already running; the put then fails and Upload's catch
            // reports MD_STOP.
            if (canceled()) throw new OperationCanceledException();
            return inner.Read(buffer, offset, count);
        }
        public override long Seek(long offset, SeekOrigin origin) => inner.Seek(offset, origin);
        public override void SetLength(long value) => throw new NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        /// <summary>
        /// Disposes the wrapped stream as well, so Upload's using also closes the file handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }
    /// <summary>
    /// Envelope of a signature reply: State beside the DataModel, the same shape the constructor
    /// takes as its JSON input.
    /// </summary>
    class RetModel
    {
        public DataModel Data
        {
            get;
            set;
        }
        public int State
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Mode chooses the storage client in the constructor; Signature carries the credentials and
    /// the target.
    /// </summary>
    class DataModel
    {

        public string Mode
        {
            get;
            set;
        }
        public SignatureModel Signature
        {
            get;
            set;
        }
    }
    class SignatureModel
    {
        public SignatureInitModel Init
        {
            get;
            set;
        }
        public SignatureOptionsModel Options
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Names match the lower camel case JSON keys; Json.NET also matches property names without
    /// regard to case when deserializing.
    /// </summary>
    class SignatureInitModel
    {
        public bool s3ForcePathStyle { get; set; }
        public string signatureVersion { get; set; }
        public string endpoint { get; set; }
        public string accessKeyId { get; set; }
        public string secretAccessKey { get; set; }
        public string sessionToken { get; set; }
    }
    /// <summary>
    /// Name the single object each helper instance writes.
    /// </summary>
    class SignatureOptionsModel
    {
        public string Bucket
        {
            get;
            set;
        }
        public string Key
        {
            get;
            set;
        }
    }
}
