/*
 * Tests NetFile downloads and uploads, and HttpRequest, against local servers. LocalSite serves a
 * fixed byte pattern slowly, so progress, pause and cancel happen mid-transfer, and it echoes JSON
 * requests. Uploads go to an ObjectStore.exe process under mono, reached through a signature JSON
 * that points at its port. Progress callbacks arrive on other threads: tests copy each event into
 * a list under a lock and poll it with WaitFor. xUnit builds a new TransferTests per test, so each
 * test gets its own site and temp directory, both removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Galrarix.WinForm;
using Galrarix.WinForm.Net;
using Newtonsoft.Json;
using Xunit;

namespace Galrarix.Tests
{
    /// <summary>
    /// A local web site: /file/* serves Content slowly (with Range support), /json answers JSON.
    /// </summary>
    public sealed class LocalSite : IDisposable
    {
        /// <summary>
        /// 409,600 bytes where byte i is i * 7 truncated to 8 bits, so index 40 holds 280 - 256 =
        /// 24. Misplaced or repeated ranges therefore fail the byte comparison.
        /// </summary>
        public static readonly byte[] Content = Enumerable.Range(0, 400 * 1024).Select(i => (byte)(i * 7)).ToArray();
        readonly HttpListener listener = new HttpListener();
        public int Port { get; } = Helpers.FreePort();

        public LocalSite()
        {
            listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
            listener.Start();
            // The accept loop runs on a background thread. Once Dispose closes the listener,
            // GetContext throws and the catch ends the loop.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var context = listener.GetContext();
                        // The count rises before the request is queued, so Dispose waits for it
                        // even if Serve has not started yet.
                        Interlocked.Increment(ref serving);
                        ThreadPool.QueueUserWorkItem(_ => Serve(context));
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        void Serve(HttpListenerContext context)
        {
            try
            {
                var response = context.Response;
                // /json echoes method, Token header, body and query string. A Token of "bad" gets
                // status 401.
                if (context.Request.Url.AbsolutePath == "/json")
                {
                    var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    var token = context.Request.Headers["Token"];
                    response.StatusCode = token == "bad" ? 401 : 200;
                    var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { method = context.Request.HttpMethod, token, body, query = context.Request.Url.Query }));
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                else
                {
                    var from = 0;
                    var range = context.Request.Headers["Range"];
                    if (range != null)
                    {
                        // Handles only the open-ended form "bytes=N-". Substring(6) drops "bytes="
                        // and the trailing '-' is trimmed, so "bytes=65536-" resumes at 65536 with
                        // status 206.
                        from = int.Parse(range.Substring(6).TrimEnd('-'));
                        response.StatusCode = 206;
                    }
                    // The length is what remains from the start offset, for example 409,600 -
                    // 65,536 = 344,064.
                    response.ContentLength64 = Content.Length - from;
                    // Writes 32 KiB chunks with a 120 ms pause after each. A full answer is 13
                    // chunks, about 1.6 s, long enough to pause or cancel mid-way.
                    for (var at = from; at < Content.Length; at += 32 * 1024)
                    {
                        response.OutputStream.Write(Content, at, Math.Min(32 * 1024, Content.Length - at));
                        Thread.Sleep(120);
                    }
                }
                response.Close();
            }
            catch (Exception) { }
            // Placed after the catch so the count drops even when the client left mid-answer.
            Interlocked.Decrement(ref serving);
        }

        int serving;

        /// <summary>
        /// Waits for the answers still being written, so no thread is left behind.
        /// </summary>
        public void Dispose()
        {
            // Waits at most 100 times 50 ms, 5 s, for open answers before closing.
            for (var i = 0; i < 100 && serving > 0; i++) Thread.Sleep(50);
            listener.Close();
        }
    }

    public class TransferTests : IDisposable
    {
        readonly LocalSite site = new LocalSite();
        readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public TransferTests() => Directory.CreateDirectory(dir);

        public void Dispose()
        {
            site.Dispose();
            Directory.Delete(dir, true);
        }

        static ProgressArgs WaitFor(List<ProgressArgs> seen, DOWN_STATUS status) => WaitFor(seen, a => a.Status == status);
        static UploadProgressArgs WaitFor(List<UploadProgressArgs> seen, UPLOAD_STATUS status) => WaitFor(seen, a => a.Status == status);

        /// <summary>
        /// Polls up to 300 times every 50 ms, 15 s in all. It locks the list because callbacks add
        /// to it from other threads, and it throws TimeoutException if nothing matches.
        /// </summary>
        static T WaitFor<T>(List<T> seen, Func<T, bool> match)
        {
            for (var i = 0; i < 300; i++)
            {
                lock (seen)
                {
                    var found = seen.FirstOrDefault(match);
                    if (found != null) return found;
                }
                Thread.Sleep(50);
            }
            throw new TimeoutException();
        }

        static void Record(List<ProgressArgs> seen, ProgressArgs a)
        {
            // Stores a new ProgressArgs holding the four fields instead of the passed object.
            lock (seen) seen.Add(new ProgressArgs { Percent = a.Percent, TotalSize = a.TotalSize, Status = a.Status, StatusDesc = a.StatusDesc });
        }

        [Fact]
        public void Download_reports_progress_and_completes_with_the_bytes()
        {
            var seen = new List<ProgressArgs>();
            var target = Path.Combine(dir, "a.bin");
            NetFile.StartDownload($"http://127.0.0.1:{site.Port}/file/a", target, a => Record(seen, a));
            // Completion must report 100 percent and the full content length, after at least one
            // in-between progress event.
            var done = WaitFor(seen, DOWN_STATUS.MD_COMPLETE);
            Assert.Equal(100, done.Percent);
            Assert.Equal(LocalSite.Content.Length, done.TotalSize);
            Assert.Contains(seen, a => a.Status == DOWN_STATUS.MD_DOWNLOAD && a.Percent > 0 && a.Percent < 100);
            Assert.Equal(LocalSite.Content, File.ReadAllBytes(target));
        }

        [Fact]
        public void Paused_download_resumes_and_cancelled_one_leaves_no_temp_file()
        {
            var seen = new List<ProgressArgs>();
            var target = Path.Combine(dir, "b.bin");
            var url = $"http://127.0.0.1:{site.Port}/file/b";
            var id = NetFile.StartDownload(url, target, a => Record(seen, a));
            // Pauses only after the first progress event, so part of the file exists. The
            // unfinished download stays as target + ".xltd".
            WaitFor(seen, DOWN_STATUS.MD_DOWNLOAD);
            NetFile.PauseDownload(id);
            WaitFor(seen, DOWN_STATUS.MD_STOP);
            Assert.True(File.Exists(target + ".xltd"));
            Thread.Sleep(600); // the paused task's poller lets go of the id

            seen.Clear();
            // Starting the same URL and target again must end complete, with the file
            // byte-for-byte equal to Content.
            NetFile.StartDownload(url, target, a => Record(seen, a));
            WaitFor(seen, DOWN_STATUS.MD_COMPLETE);
            Assert.Equal(LocalSite.Content, File.ReadAllBytes(target));

            seen.Clear();
            var other = Path.Combine(dir, "c.bin");
            id = NetFile.StartDownload(url, other, a => Record(seen, a));
            WaitFor(seen, DOWN_STATUS.MD_DOWNLOAD);
            // Cancelling with true must leave no file starting with "c.bin", neither the target
            // nor a temp file.
            NetFile.CancelDownload(id, true);
            WaitFor(seen, DOWN_STATUS.MD_STOP);
            Assert.Empty(Directory.GetFiles(dir, "c.bin*"));
        }

        [Fact]
        public void Download_whose_progress_handler_throws_ends_as_an_error()
        {
            var seen = new List<ProgressArgs>();
            // The handler records and then throws on every call. The download must still end with
            // an MD_ERROR report.
            NetFile.StartDownload($"http://127.0.0.1:{site.Port}/file/d", Path.Combine(dir, "d.bin"), a => { Record(seen, a); throw new InvalidOperationException(); });
            WaitFor(seen, DOWN_STATUS.MD_ERROR);
        }

        [Fact]
        public void Upload_that_throws_lets_go_of_its_id()
        {
            var errors = 0;
            // The endpoint is a free port with no server behind it, and the source file does not
            // exist.
            var signature = Signature("STSToken:Aws", Helpers.FreePort(), "secret", "k");
            for (var i = 1; i <= 2; i++)
            {
                // Runs twice. Each run must reach its own MD_ERROR, counted as errors == i, even
                // though the handler throws every time.
                NetFile.StartUpload(Path.Combine(dir, "missing.bin"), signature, "application/octet-stream", a =>
                {
                    if (a.Status == UPLOAD_STATUS.MD_ERROR) Interlocked.Increment(ref errors);
                    throw new InvalidOperationException();
                });
                Helpers.WaitFor(() => errors == i);
                Thread.Sleep(200);
            }
        }

        [Fact]
        public void HttpRequest_gets_and_posts_json()
        {
            var url = $"http://127.0.0.1:{site.Port}/json";
            // Arguments are URL, query and token. A null query still sends the token header.
            var got = new HttpRequest().Get<Dictionary<string, string>>(url, null, "t1");
            Assert.Equal("GET", got["method"]);
            Assert.Equal("t1", got["token"]);
            Assert.Equal("?a=1", new HttpRequest().Get<Dictionary<string, string>>(url, "a=1")["query"]);
            var posted = new HttpRequest().Post<Dictionary<string, string>>(url, "{\"a\":1}");
            Assert.Equal("POST", posted["method"]);
            Assert.Equal("{\"a\":1}", posted["body"]);
            // The 401 answer for token "bad" surfaces as a WebException.
            Assert.Throws<WebException>(() => new HttpRequest().Get<object>(url, null, "bad"));
        }


        /// <summary>
        /// Builds the upload signature: Mode picks the upload style, Init holds path-style S3
        /// client settings pointing at the local store, and Options give bucket and key. The key
        /// becomes the path under folder/bucket.
        /// </summary>
        static string Signature(string mode, int port, string secret, string key) => JsonConvert.SerializeObject(new
        {
            Mode = mode,
            Signature = new
            {
                Init = new { s3ForcePathStyle = true, signatureVersion = "4", endpoint = $"http://127.0.0.1:{port}", accessKeyId = "AKID", secretAccessKey = secret, sessionToken = "token" },
                Options = new { Bucket = "bucket", Key = key }
            }
        });

        /// <summary>
        /// Returns the list at once, and callbacks fill it later. With cancelOnProgress set, the
        /// first MD_UPLOAD event cancels that upload by its id.
        /// </summary>
        List<UploadProgressArgs> Upload(string source, string signature, bool cancelOnProgress = false)
        {
            var seen = new List<UploadProgressArgs>();
            NetFile.StartUpload(source, signature, "application/octet-stream", a =>
            {
                lock (seen) seen.Add(new UploadProgressArgs { Percent = a.Percent, Status = a.Status, StatusDesc = a.StatusDesc });
                if (cancelOnProgress && a.Status == UPLOAD_STATUS.MD_UPLOAD) NetFile.CancelUpload(a.UploadID);
            });
            return seen;
        }

        Process StartObjectStore(int port, string folder)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ObjectStore.exe");
            // The store takes port, folder and "AKID:secret". These match accessKeyId and the
            // "secret" passed to Signature, so a signature made with "wrong" fails.
            var store = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {port} \"{folder}\" AKID:secret") { UseShellExecute = false, RedirectStandardOutput = true });
            // Waits for the store's first output line before any upload is sent.
            store.StandardOutput.ReadLine();
            return store;
        }

        [Fact]
        public void Uploads_of_files_and_data_uris_land_in_the_object_store_in_both_modes()
        {
            var port = Helpers.FreePort();
            var folder = Path.Combine(dir, "store");
            var file = Path.Combine(dir, "up.bin");
            File.WriteAllBytes(file, LocalSite.Content);
            using (var store = StartObjectStore(port, folder))
            {
                try
                {
                    foreach (var mode in new[] { "STSToken:Aws", "STSToken:Oss" })
                    {
                        var seen = Upload(file, Signature(mode, port, "secret", mode + "/file.bin"));
                        Assert.Equal(100, WaitFor(seen, UPLOAD_STATUS.MD_COMPLETE).Percent);
                        Assert.Contains(seen, a => a.Status == UPLOAD_STATUS.MD_UPLOAD);
                        // The object lands at folder/bucket/<mode>/file.bin and must equal
                        // Content.
                        Assert.Equal(LocalSite.Content, File.ReadAllBytes(Path.Combine(folder, "bucket", mode, "file.bin")));

                        // A data URI works as the upload source. Its decoded text must arrive as
                        // "hello".
                        WaitFor(Upload("data:text/plain;base64,aGVsbG8=", Signature(mode, port, "secret", mode + "/text.txt")), UPLOAD_STATUS.MD_COMPLETE);
                        Assert.Equal("hello", File.ReadAllText(Path.Combine(folder, "bucket", mode, "text.txt")));
                    }
                }
                finally
                {
                    // Kill runs even when an assertion fails, so the store process does not
                    // outlive the test.
                    store.Kill();
                }
            }
        }

        [Fact]
        public void Cancelled_upload_stops_and_a_bad_signature_reports_an_error()
        {
            var port = Helpers.FreePort();
            var folder = Path.Combine(dir, "store");
            var file = Path.Combine(dir, "big.bin");
            File.WriteAllBytes(file, new byte[4 * 1024 * 1024]);
            using (var store = StartObjectStore(port, folder))
            {
                try
                {
                    foreach (var mode in new[] { "STSToken:Aws", "STSToken:Oss" })
                    {
                        // Cancelling at the first progress event must end with MD_STOP.
                        WaitFor(Upload(file, Signature(mode, port, "secret", mode + "/big.bin"), true), UPLOAD_STATUS.MD_STOP);
                        // Gives the store time to settle before checking that no object was
                        // written.
                        Thread.Sleep(300);
                        Assert.False(File.Exists(Path.Combine(folder, "bucket", mode, "big.bin")));
                        // A signature built with the wrong secret must end with MD_ERROR and store
                        // nothing.
                        WaitFor(Upload("data:text/plain;base64,aGVsbG8=", Signature(mode, port, "wrong", mode + "/bad.txt")), UPLOAD_STATUS.MD_ERROR);
                        Assert.False(File.Exists(Path.Combine(folder, "bucket", mode, "bad.txt")));
                    }
                    // A signature that is not JSON must end with MD_ERROR.
                    WaitFor(Upload(file, "not json"), UPLOAD_STATUS.MD_ERROR);
                }
                finally
                {
                    store.Kill();
                }
            }
        }
    }
}
