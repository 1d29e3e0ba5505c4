using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace sytabex.Tests
{
    /// <summary>md.download from a page of the program: its progress calls reach the page.</summary>
    public class TransferTests
    {
        [Fact]
        public void DownloadProgressReachesThePage()
        {
            var chat = App.Chat;
            var content = Enumerable.Range(0, 200 * 1024).Select(i => (byte)i).ToArray();
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var site = new HttpListener();
            site.Prefixes.Add("http://127.0.0.1:" + port + "/");
            site.Start();
            new Thread(() =>
            {
                try
                {
                    var context = site.GetContext();
                    context.Response.ContentLength64 = content.Length;
                    for (var at = 0; at < content.Length; at += 50 * 1024)
                    {
                        context.Response.OutputStream.Write(content, at, 50 * 1024);
                        Thread.Sleep(150);
                    }
                    context.Response.Close();
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            var target = Path.Combine(App.Dir, "downloaded.bin");
            File.Delete(target);
            try
            {
                var id = (string)chat.Js("md", "download", "http://127.0.0.1:" + port + "/model.bin", target, "onProgress", "d1");
                App.WaitFor(() => chat.Scripts().Any(s => s.StartsWith("onProgress('" + id + "',100,") && s.Contains("'MD_COMPLETE'")), 20000);
                Assert.Contains(chat.Scripts(), s => s.StartsWith("onProgress('" + id + "',") && s.Contains("'MD_DOWNLOAD'"));
                Assert.Equal(content, File.ReadAllBytes(target));
            }
            finally
            {
                site.Close();
                File.Delete(target);
            }
        }
    }
}
