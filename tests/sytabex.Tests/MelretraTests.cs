using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galrarix.Melretra.Library;
using Galrarix.WinForm;
using Xunit;

namespace sytabex.Tests
{
    /// <summary>The page functions of the melretra object, called in the chat window.</summary>
    public class MelretraTests
    {
        static object Field(Type type, string name) => type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

        [Fact]
        public void AppNameVersionAndConfigRefresh()
        {
            var chat = App.Chat;
            chat.Js("melretra", "setAppName", "今日制造测试");
            Assert.Equal("今日制造测试", chat.Js("melretra", "getAppName"));
            chat.Js("melretra", "setAppName", "今日制造");
            Assert.Equal("1.0.0", chat.Js("melretra", "getAppVersion"));

            chat.Js("storge", "setValue", "melretra_config_u1001", "{\"activeNewTab\":false,\"isImBeep\":false,\"watchState\":2}", "");
            chat.Js("melretra", "refreshConfig");
            Assert.False(BrowserSetting.ActiveNewTab);
            Assert.False((bool)Field(typeof(sytabex.addin.JsMelretra), "isImBeep"));
            Assert.Equal("Upload", typeof(sytabex.addin.JsMelretra).Assembly.GetType("sytabex.WatchFile").GetProperty("State", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null).ToString());
            chat.Js("storge", "setValue", "melretra_config_u1001", "{\"activeNewTab\":true,\"isImBeep\":true,\"watchState\":-1}", "");
            chat.Js("melretra", "refreshConfig");
            Assert.True(BrowserSetting.ActiveNewTab);
        }

        [Fact]
        public void ActiveChatShakeAndOpenTabInChat()
        {
            var chat = App.Chat;
            App.Run(() => { chat.Hide(); return 0; });
            chat.Js("melretra", "activeChat");
            Assert.True(App.Run(() => chat.Visible));

            var moves = 0;
            EventHandler moved = (s, e) => moves++;
            App.Run(() => { chat.LocationChanged += moved; return 0; });
            var left = App.Run(() => chat.Left);
            chat.Js("melretra", "shake");
            App.Run(() => { chat.LocationChanged -= moved; return 0; });
            Assert.Equal(10, moves);
            Assert.Equal(left, App.Run(() => chat.Left));

            var active = chat.Scripts().Count(s => s == "tab_active('sessionBook')");
            chat.Js("melretra", "openTabInChat", "sessionBook");
            Assert.Equal(active + 1, chat.Scripts().Count(s => s == "tab_active('sessionBook')"));
        }

        [Fact]
        public void NotifyBlinksTheTrayUntilStopped()
        {
            var chat = App.Chat;
            var icon = (Icon)Field(typeof(MelretraTray), "icon");
            var blank = (Icon)Field(typeof(MelretraTray), "icon2");
            chat.Js("melretra", "notify", true);
            App.WaitFor(() => App.Run(() => MelretraTray.tray.Icon) == blank, 3000);
            App.WaitFor(() => App.Run(() => MelretraTray.tray.Icon) == icon, 3000);
            chat.Js("melretra", "notify", false);
            Assert.Same(icon, App.Run(() => MelretraTray.tray.Icon));
            System.Threading.Thread.Sleep(700);
            Assert.Same(icon, App.Run(() => MelretraTray.tray.Icon));
        }

        [Fact]
        public void ScreenshotAndTheHotKeyGiveThePageTheCapturedRegion()
        {
            var chat = App.Chat;
            chat.Js("melretra", "screenshot", "onShot");
            DragOverCapture();
            App.WaitFor(() => chat.Scripts().Any(s => s.StartsWith("onShot(\"data:image/png;base64,")));

            // ctrl+alt+1 for ScreenShot: the action runs when the window gets WM_HOTKEY with its id
            var id = HotKeyManage.keyid;
            chat.Js("melretra", "registHotKey", "{\"ctrlKey\":true,\"altKey\":true,\"shiftKey\":false,\"key\":\"1\"}", "ScreenShot");
            Assert.True(HotKeyManage.keyActions.ContainsKey(id));
            var wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            App.Run(() => { var m = Message.Create(chat.Handle, 0x0312, (IntPtr)id, IntPtr.Zero); wndProc.Invoke(chat, new object[] { m }); return 0; });
            DragOverCapture();
            App.WaitFor(() => chat.Scripts().Count(s => s.StartsWith("onShot(\"data:image/png;base64,")) == 2);
        }

        /// <summary>A drag over the open capture form: its region goes to the page's callback.</summary>
        static void DragOverCapture()
        {
            _SCREEN_CAPTURE.FrmCapture capture = null;
            App.WaitFor(() => { try { capture = Application.OpenForms.OfType<_SCREEN_CAPTURE.FrmCapture>().FirstOrDefault(); } catch (InvalidOperationException) { } return capture != null; });
            var down = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
            var up = typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic);
            App.Run(() =>
            {
                down.Invoke(capture, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0) });
                up.Invoke(capture, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 50, 40, 0) });
                return 0;
            });
        }

        [Fact]
        public void ViewImgHandsTheImagesToTheViewerAndShowsIt()
        {
            var chat = App.Chat;
            // what the header page does at load: the viewer preloaded, listening for preview_img
            chat.Js("md", "initWindow", "http://local.app.example/web/imgviewer.html", "图片浏览", 800, 600);
            var viewer = (WindowBrowser)App.Run(() => ((System.Collections.Generic.Dictionary<string, WindowBrowser>)typeof(BaseObject).GetField("hideWindows", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))["http://local.app.example/web/imgviewer.html"]);
            viewer.Js("md", "$on", "preview_img");

            chat.Js("melretra", "viewImg", "[\"https://img.caldalio.example/a.png\"]", 640, 480);
            viewer.Executed("preview_img(\"[\\\"https://img.caldalio.example/a.png\\\"]\")");
            Assert.True(App.Run(() => viewer.Visible));
            Assert.Equal(640, App.Run(() => viewer.Width));
            App.Run(() => { viewer.Hide(); return 0; });
        }

        [Fact]
        public void DownloadBase64SavesTheImageInItsFormat()
        {
            var chat = App.Chat;
            string b64;
            using (var bmp = new Bitmap(3, 2))
            using (var ms = new MemoryStream())
            {
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                b64 = "data:image/png;base64," + Convert.ToBase64String(ms.ToArray());
            }
            var file = Path.Combine(App.Dir, "saved.jpg");
            File.Delete(file);
            chat.Js("melretra", "downloadBase64", b64, "/saved.jpg");
            App.WaitFor(() => File.Exists(file) && new FileInfo(file).Length > 0);
            System.Threading.Thread.Sleep(200);
            using (var img = Image.FromFile(file))
            {
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg, img.RawFormat);
                Assert.Equal(3, img.Width);
            }
            File.Delete(file);
        }
    }
}
