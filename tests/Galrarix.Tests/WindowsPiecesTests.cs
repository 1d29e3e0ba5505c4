using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using _SCREEN_CAPTURE;
using Galrarix.Melretra.Library;
using Galrarix.WinForm;
using Xunit;

namespace Galrarix.Tests
{
    public class WindowsPiecesTests
    {
        static string Exchange(Stream stream, string request)
        {
            var bytes = Encoding.ASCII.GetBytes(request);
            stream.Write(bytes, 0, bytes.Length);
            if (!request.StartsWith("CONNECT")) return new StreamReader(stream, Encoding.ASCII).ReadToEnd();
            var head = new StringBuilder();
            while (!head.ToString().EndsWith("\r\n\r\n")) head.Append((char)stream.ReadByte());
            return head.ToString();
        }

        [Fact]
        public void ProxyServer_forwards_requests_and_tunnels_until_stopped()
        {
            var sitePort = Helpers.FreePort();
            var site = new HttpListener();
            site.Prefixes.Add($"http://127.0.0.1:{sitePort}/");
            site.Start();
            site.BeginGetContext(Serve, site);
            var busy = new TcpListener(IPAddress.Any, 0);
            busy.Start();
            Assert.False(string.IsNullOrEmpty(ProxyServer.Start("test-busy", ((IPEndPoint)busy.LocalEndpoint).Port)));
            busy.Stop();
            var proxyPort = Helpers.FreePort();
            Assert.True(string.IsNullOrEmpty(ProxyServer.Start("test-proxy", proxyPort)));

            using (var client = new TcpClient("127.0.0.1", proxyPort))
            {
                var reply = Exchange(client.GetStream(), $"GET http://127.0.0.1:{sitePort}/page HTTP/1.0\r\nHost: 127.0.0.1\r\n\r\n");
                Assert.StartsWith("HTTP/1.", reply);
                Assert.EndsWith("served /page", reply);
            }
            using (var client = new TcpClient("127.0.0.1", proxyPort))
            {
                var stream = client.GetStream();
                Assert.Contains(" 200 ", Exchange(stream, $"CONNECT 127.0.0.1:{sitePort} HTTP/1.1\r\n\r\n"));
                Assert.EndsWith("served /tunnel", Exchange(stream, "GET /tunnel HTTP/1.0\r\nHost: 127.0.0.1\r\n\r\n"));
            }

            ProxyServer.Stop();
            Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", proxyPort));
            site.Stop();
        }

        static void Serve(IAsyncResult ar)
        {
            var site = (HttpListener)ar.AsyncState;
            try
            {
                var context = site.EndGetContext(ar);
                site.BeginGetContext(Serve, site);
                var body = Encoding.ASCII.GetBytes("served " + context.Request.Url.AbsolutePath);
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception) { }
        }

        [Fact]
        public void User32_calls_return_without_exceptions()
        {
            using (var form = new Form())
            {
                Assert.True(HotKeyHelper.Regist(form.Handle, (int)HotkeyModifiers.Control, Keys.F1, 7));
                HotKeyHelper.UnRegist(form.Handle, 7);
                SwToolFunc.SetForegroundWindow(form.Handle);
                var showWindowAsync = typeof(SwToolFunc).GetMethod("ShowWindowAsync", BindingFlags.NonPublic | BindingFlags.Static);
                Assert.True((bool)showWindowAsync.Invoke(null, new object[] { form.Handle, 1 }));
            }
        }

        static void Drive(Form form, string handler, EventArgs e)
        {
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { e });
        }

        [Fact]
        public void CaptureImage_saves_the_dragged_region_and_escape_cancels()
        {
            string saved = null;
            Utility.CaptureImage(path => saved = path);
            var capture = Application.OpenForms.OfType<FrmCapture>().Single();
            Drive(capture, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 20, 0));
            Drive(capture, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 30, 40, 0));
            Drive(capture, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 50, 45, 0));
            Assert.NotNull(saved);
            using (var image = Image.FromFile(saved))
            {
                Assert.Equal(new Size(40, 25), image.Size);
            }
            File.Delete(saved);

            saved = null;
            Utility.CaptureImage(path => saved = path);
            capture = Application.OpenForms.OfType<FrmCapture>().Single();
            Drive(capture, "OnKeyDown", new KeyEventArgs(Keys.Escape));
            Assert.Empty(Application.OpenForms.OfType<FrmCapture>());
            Assert.Null(saved);
        }
    }
}
