// Stand-in for the object-storage servers behind 004's uploads (S3 and OSS), which cannot be had
// here: a small server on 127.0.0.1 that takes path-style PUT /{bucket}/{key} in the S3 form
// (signature V4, aws-chunked bodies decoded) and the OSS form, checks the signature against the
// keys it was given, and stores each object as {folder}/{bucket}/{key}.
//   mono ObjectStore.exe PORT FOLDER ACCESSKEYID:SECRET [ACCESSKEYID:SECRET ...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace ObjectStore
{
    public static class Program
    {
        static string folder;
        static readonly Dictionary<string, string> secrets = new Dictionary<string, string>();

        public static void Main(string[] args)
        {
            folder = args[1];
            foreach (var pair in args.Skip(2))
            {
                var at = pair.IndexOf(':');
                secrets[pair.Substring(0, at)] = pair.Substring(at + 1);
            }
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{args[0]}/");
            listener.Start();
            Console.WriteLine($"object store on 127.0.0.1:{args[0]}, folder {folder}");
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    Handle(context);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        static void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath.TrimStart('/');
            var auth = request.Headers["Authorization"] ?? "";
            // Only PUT with both a bucket and a key is accepted; every other request gets 400,
            // whereas S3 and OSS also serve GET, DELETE and listings.
            if (request.HttpMethod != "PUT" || path.IndexOf('/') <= 0)
            {
                context.Response.StatusCode = 400;
                return;
            }
            byte[] body;
            using (var memory = new MemoryStream())
            {
                request.InputStream.CopyTo(memory);
                body = memory.ToArray();
            }
            if (request.ContentLength64 >= 0 && body.Length != request.ContentLength64)
            {
                Console.WriteLine($"PUT /{path}: cut short");
                context.Response.StatusCode = 400;
                return;
            }
            // The request time is not checked against the clock, and a signed payload hash is not
            // compared with the body, whereas S3 rejects skewed requests and mismatched bodies.
            var valid = auth.StartsWith("AWS4-HMAC-SHA256 ") ? CheckAws4(request, auth) : auth.StartsWith("OSS ") && CheckOss(request, auth, path);
            if (!valid)
            {
                Console.WriteLine($"PUT /{path}: bad signature");
                context.Response.StatusCode = 403;
                var error = Encoding.UTF8.GetBytes("<Error><Code>AccessDenied</Code><Message>bad signature</Message></Error>");
                context.Response.ContentType = "application/xml";
                context.Response.OutputStream.Write(error, 0, error.Length);
                return;
            }
            if ((request.Headers["x-amz-content-sha256"] ?? "").StartsWith("STREAMING-")) body = DecodeChunked(body);
            var file = Path.Combine(folder, path.Replace('/', Path.DirectorySeparatorChar));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, body);
            using (var md5 = MD5.Create())
            {
                context.Response.Headers["ETag"] = "\"" + Hex(md5.ComputeHash(body)) + "\"";
            }
            Console.WriteLine($"PUT /{path}: {body.Length} bytes stored");
        }

        /// <summary>
        /// aws-chunked: "{hex size};chunk-signature=...\r\n{data}\r\n" until a chunk of size 0.
        /// </summary>
        static byte[] DecodeChunked(byte[] body)
        {
            var result = new MemoryStream();
            var at = 0;
            while (true)
            {
                var lineEnd = IndexOf(body, at);
                var header = Encoding.ASCII.GetString(body, at, lineEnd - at);
                // Each chunk-signature is skipped unchecked, whereas S3 verifies every chunk's
                // signature in turn.
                var size = Convert.ToInt32(header.Split(';')[0], 16);
                if (size == 0) return result.ToArray();
                result.Write(body, lineEnd + 2, size);
                at = lineEnd + 2 + size + 2;
            }
        }

        static int IndexOf(byte[] data, int from)
        {
            for (var i = from; i < data.Length - 1; i++)
            {
                if (data[i] == '\r' && data[i + 1] == '\n') return i;
            }
            return data.Length;
        }

        static bool CheckOss(HttpListenerRequest request, string auth, string path)
        {
            var idAndSignature = auth.Substring(4).Split(':');
            if (!secrets.TryGetValue(idAndSignature[0], out var secret)) return false;
            var token = request.Headers["x-oss-security-token"];
            var tokenLine = string.IsNullOrEmpty(token) ? "" : $"x-oss-security-token:{token}\n";
            // Only the security token among x-oss- headers enters the string to sign, whereas OSS
            // signs every x-oss- header sent.
            var toSign = $"PUT\n{request.Headers["Content-MD5"]}\n{request.ContentType}\n{request.Headers["Date"]}\n{tokenLine}/{path}";
            using (var hmac = new HMACSHA1(Encoding.UTF8.GetBytes(secret)))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(toSign))) == idAndSignature[1];
            }
        }

        static bool CheckAws4(HttpListenerRequest request, string auth)
        {
            var match = Regex.Match(auth, @"Credential=([^/]+)/([^/]+)/([^/]+)/([^/]+)/aws4_request,\s*SignedHeaders=([^,]+),\s*Signature=([0-9a-f]+)");
            if (!match.Success || !secrets.TryGetValue(match.Groups[1].Value, out var secret)) return false;
            string date = match.Groups[2].Value, region = match.Groups[3].Value, service = match.Groups[4].Value;
            var signedHeaders = match.Groups[5].Value;
            var rawUrl = request.RawUrl;
            var query = rawUrl.Contains("?") ? rawUrl.Substring(rawUrl.IndexOf('?') + 1) : "";
            var canonicalQuery = string.Join("&", query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Contains("=") ? p : p + "=").OrderBy(p => p, StringComparer.Ordinal));
            var headers = signedHeaders.Split(';').Select(h => h + ":" + Regex.Replace((request.Headers[h] ?? "").Trim(), " +", " ") + "\n");
            var canonical = string.Join("\n", request.HttpMethod, rawUrl.Split('?')[0], canonicalQuery,
                string.Concat(headers), signedHeaders, request.Headers["x-amz-content-sha256"]);
            var toSign = string.Join("\n", "AWS4-HMAC-SHA256", request.Headers["x-amz-date"],
                $"{date}/{region}/{service}/aws4_request", Hex(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(canonical))));
            var key = Encoding.UTF8.GetBytes("AWS4" + secret);
            foreach (var part in new[] { date, region, service, "aws4_request", toSign }) key = new HMACSHA256(key).ComputeHash(Encoding.UTF8.GetBytes(part));
            return Hex(key) == match.Groups[6].Value;
        }

        static string Hex(byte[] bytes) => string.Concat(bytes.Select(b => b.ToString("x2")));
    }
}
