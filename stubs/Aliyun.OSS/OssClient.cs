// Replacement of the object-storage SDK Aliyun.OSS: only the members 004's HttpUploadHelper calls.
using System;
using System.IO;
using System.Net;

namespace Aliyun.OSS
{
    public class OssClient
    {
        private readonly string endpoint, accessKeyId, accessKeySecret, securityToken;

        public OssClient(string endpoint, string accessKeyId, string accessKeySecret, string securityToken)
        {
            this.endpoint = endpoint;
            this.accessKeyId = accessKeyId;
            this.accessKeySecret = accessKeySecret;
            this.securityToken = securityToken;
        }

        public PutObjectResult PutObject(PutObjectRequest request)
        {
            throw new WebException("no object storage");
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
    }

    public class ObjectMetadata
    {
        public string ContentType { get; set; }
    }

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
