/*
 * Drives download and upload calls through the page against local servers, then checks both the
 * written bytes and the completion callback. Each test starts its own server on a free port, makes
 * the page call, waits in Completed for a 100 percent call marked MD_COMPLETE, and cleans up in
 * finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Newtonsoft.Json;
using Xunit;

namespace sytabex.Tests
{
    /// <summary>md.download and md.upload from a page of the program: their progress calls reach the page.</summary>
    public class TransferTests
    {
        /// <summary>
        /// 307200 bytes whose values wrap modulo 256 (index 40 gives 280, stored as 24), so an
        /// offset or truncation shows up in the byte comparison.
        /// </summary>
        static readonly byte[] Content = Enumerable.Range(0, 300 * 1024).Select(i => (byte)(i * 7)).ToArray();

        /// <summary>
        /// Matches only a script that starts with callback('id',100, and also contains
        /// 'MD_COMPLETE', so earlier partial-progress calls don't end the wait.
        /// </summary>
        static void Completed(string callback, string id) => Helpers.WaitFor(() => App.Chat.Scripts().Any(s => s.StartsWith(callback + "('" + id + "',100,") && s.Contains("'MD_COMPLETE'")), 20000);

        [Fact]
        public void DownloadProgressReachesThePage()
        {
            var site = new HttpListener();
            var url = "http://127.0.0.1:" + Helpers.FreePort() + "/";
            site.Prefixes.Add(url);
            site.Start();
            new Thread(() =>
            {
                // Closing the listener in finally makes a still-pending GetContext throw, which
                // the empty catch absorbs on this background thread.
                try
                {
                    var context = site.GetContext();
                    // Setting the length sends a Content-Length header instead of chunked
                    // encoding.
                    context.Response.ContentLength64 = Content.Length;
                    context.Response.OutputStream.Write(Content, 0, Content.Length);
                    context.Response.Close();
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            var target = Path.Combine(App.Dir, "downloaded.bin");
            try
            {
                Completed("onDown", (string)App.Chat.Js("md", "download", url + "model.bin", target, "onDown", "d1"));
                Assert.Equal(Content, File.ReadAllBytes(target));
            }
            finally
            {
                site.Close();
                File.Delete(target);
            }
        }

        [Fact]
        public void UploadProgressReachesThePage()
        {
            var port = Helpers.FreePort();
            var folder = Path.Combine(App.Dir, "store");
            var file = Path.Combine(App.Dir, "up.bin");
            File.WriteAllBytes(file, Content);
            var store = App.Spawn("ObjectStore.exe", port + " \"" + folder + "\" AKID:secret");
            try
            {
                // Blocks until the store writes its first line, so the upload starts only after
                // that.
                store.StandardOutput.ReadLine();
                var signature = JsonConvert.SerializeObject(new
                {
                    Mode = "STSToken:Aws",
                    Signature = new
                    {
                        Init = new { s3ForcePathStyle = true, signatureVersion = "4", endpoint = "http://127.0.0.1:" + port, accessKeyId = "AKID", secretAccessKey = "secret", sessionToken = "token" },
                        Options = new { Bucket = "bucket", Key = "up.bin" }
                    }
                });
                Completed("onUp", (string)App.Chat.Js("md", "upload", file, signature, "application/octet-stream", "onUp", "u1"));
                // The expected path joins the store folder with the Bucket and Key from Options.
                Assert.Equal(Content, File.ReadAllBytes(Path.Combine(folder, "bucket", "up.bin")));
            }
            finally
            {
                store.Kill();
                File.Delete(file);
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }
    }
}
