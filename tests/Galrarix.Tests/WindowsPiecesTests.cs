/*
 * Exercises two Windows pieces directly: the proxy server's start and stop on real sockets, and
 * the screen-capture form. The capture form gets no real input; instead the test calls its
 * protected mouse and key handlers through reflection. The capture test relies on
 * Utility.CaptureImage leaving exactly one FrmCapture open and calling back with the saved file's
 * path.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using _SCREEN_CAPTURE;
using Galrarix.WinForm;
using Xunit;

namespace Galrarix.Tests
{
    public class WindowsPiecesTests
    {
        [Fact]
        public void ProxyServer_start_reports_a_busy_port_and_stop_closes_the_proxy()
        {
            // Port 0 lets the system pick a free port, and the running listener keeps it taken, so
            // ProxyServer.Start must return a non-empty message.
            var busy = new TcpListener(IPAddress.Any, 0);
            busy.Start();
            Assert.False(string.IsNullOrEmpty(ProxyServer.Start("test-busy", ((IPEndPoint)busy.LocalEndpoint).Port)));
            busy.Stop();
            var proxyPort = Helpers.FreePort();
            Assert.True(string.IsNullOrEmpty(ProxyServer.Start("test-proxy", proxyPort)));
            // A successful connect proves the proxy is listening before Stop is called.
            new TcpClient("127.0.0.1", proxyPort).Close();
            ProxyServer.Stop();
            Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", proxyPort));
        }

        static void Drive(Form form, string handler, EventArgs e)
        {
            // Control's protected OnX methods raise the form's handlers as if Windows had
            // delivered the message.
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
            // A drag from (10,20) to (50,45) gives 50-10=40 by 45-20=25, the size checked on the
            // saved image.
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
            // Escape must close the form without calling the callback, so saved stays null.
            Drive(capture, "OnKeyDown", new KeyEventArgs(Keys.Escape));
            Assert.Empty(Application.OpenForms.OfType<FrmCapture>());
            Assert.Null(saved);
        }
    }
}
