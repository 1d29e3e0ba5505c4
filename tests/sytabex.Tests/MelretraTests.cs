/*
 * Exercises the melretra script object on the chat window: app name and version, config refresh
 * from storage, showing and shaking the window, tab activation, tray blinking, screen capture by
 * call and by hot key, the image viewer hand-off, and saving a base64 image. Non-public fields and
 * methods are reached by reflection through the Hidden flags. Form state is read and changed
 * inside App.Run. A screenshot needs a drag over the capture form, which DragOverCapture produces
 * by invoking that form's protected mouse handlers.
 */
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
    public class MelretraTests
    {
        /// <summary>
        /// Covers both static and instance non-public members, so Field and Call can use the same
        /// flags.
        /// </summary>
        const BindingFlags Hidden = BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>
        /// Reads static fields only, because GetValue is passed null as the target.
        /// </summary>
        static object Field(Type type, string name) => type.GetField(name, Hidden).GetValue(null);

        /// <summary>
        /// Selects the overload whose parameter types match the arguments' runtime types exactly
        /// and invokes it inside App.Run; a null argument would throw on GetType.
        /// </summary>
        static void Call(object target, string method, params object[] args) => App.Run(() => target.GetType().GetMethod(method, Hidden, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(target, args));

        [Fact]
        public void AppNameVersionAndConfigRefresh()
        {
            var chat = App.Chat;
            chat.Js("melretra", "setAppName", "测试");
            Assert.Equal("测试", chat.Js("melretra", "getAppName"));
            // Sets the name back to the value that the workbench title in MenuTests expects.
            chat.Js("melretra", "setAppName", "今日制造");
            Assert.Equal("1.0.0", chat.Js("melretra", "getAppVersion"));

            // Stores a config for u1001 with both flags false; refreshConfig must then carry them
            // into BrowserSetting.ActiveNewTab and the private isImBeep field.
            chat.Js("storge", "setValue", "melretra_config_u1001", "{\"activeNewTab\":false,\"isImBeep\":false}", "");
            chat.Js("melretra", "refreshConfig");
            Assert.False(BrowserSetting.ActiveNewTab);
            Assert.False((bool)Field(typeof(sytabex.addin.JsMelretra), "isImBeep"));
            // An empty config is stored and refreshed afterwards, so later tests do not run with
            // these flags.
            chat.Js("storge", "setValue", "melretra_config_u1001", "{}", "");
            chat.Js("melretra", "refreshConfig");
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
            var left = App.Run(() => { chat.LocationChanged += moved; return chat.Left; });
            chat.Js("melretra", "shake");
            App.Run(() => { chat.LocationChanged -= moved; return 0; });
            // shake must move the window exactly ten times and leave it at the Left it started
            // from; the handler counts moves only while shake runs.
            Assert.Equal(10, moves);
            Assert.Equal(left, App.Run(() => chat.Left));

            chat.Js("melretra", "openTabInChat", "sessionFiles");
            Assert.Equal("tab_active('sessionFiles')", chat.Scripts().Last());
        }

        [Fact]
        public void NotifyBlinksTheTrayUntilStopped()
        {
            var icon = (Icon)Field(typeof(MelretraTray), "icon");
            App.Chat.Js("melretra", "notify", true);
            // Waits up to 3 s for the blank icon and then for the original icon, which proves at
            // least one full blink.
            Helpers.WaitFor(() => App.Run(() => MelretraTray.tray.Icon) == Field(typeof(MelretraTray), "blankIcon"), 3000);
            Helpers.WaitFor(() => App.Run(() => MelretraTray.tray.Icon) == icon, 3000);
            App.Chat.Js("melretra", "notify", false);
            // After blinking stops, the tray must show the original icon again and not be left on
            // the blank one.
            System.Threading.Thread.Sleep(700);
            Assert.Same(icon, App.Run(() => MelretraTray.tray.Icon));
        }

        /// <summary>A drag over the open capture form.</summary>
        static void DragOverCapture()
        {
            _SCREEN_CAPTURE.FrmCapture capture = null;
            // The open forms are polled until the capture form appears, because it may open after
            // the screenshot call returns.
            Helpers.WaitFor(() => (capture = App.Run(() => Application.OpenForms.OfType<_SCREEN_CAPTURE.FrmCapture>().FirstOrDefault())) != null);
            // A press at (10,10) and a release at (50,40) select a 40 by 30 pixel region.
            Call(capture, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            Call(capture, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 50, 40, 0));
        }

        [Fact]
        public void ScreenshotAndTheHotKeyGiveThePageTheCapturedRegion()
        {
            var chat = App.Chat;
            Func<int> shots = () => chat.Scripts().Count(s => s.StartsWith("onShot(\"data:image/png;base64,"));
            chat.Js("melretra", "screenshot", "onShot");
            DragOverCapture();
            Helpers.WaitFor(() => shots() == 1);

            // ctrl+alt+1: its action runs when the window gets WM_HOTKEY with its id
            var id = HotKeyManage.keyid;
            chat.Js("melretra", "registHotKey", "{\"ctrlKey\":true,\"altKey\":true,\"shiftKey\":false,\"key\":\"1\"}", "ScreenShot");
            Assert.True(HotKeyManage.keyActions.ContainsKey(id));
            App.Run(() => typeof(Control).GetMethod("WndProc", Hidden).Invoke(chat, new object[] { Message.Create(chat.Handle, 0x0312, (IntPtr)id, IntPtr.Zero) }));
            DragOverCapture();
            Helpers.WaitFor(() => shots() == 2);
        }

        [Fact]
        public void ViewImgHandsTheImagesToTheViewerAndShowsIt()
        {
            var chat = App.Chat;
            // as the header page does: the viewer preloaded, listening
            var url = "http://local.app.example/web/imgviewer.html";
            chat.Js("md", "initWindow", url, "图片浏览", 800, 600);
            // The preloaded viewer is taken from BaseObject's non-public hideWindows dictionary,
            // which is keyed by the viewer's URL.
            var viewer = App.Run(() => ((System.Collections.Generic.Dictionary<string, WindowBrowser>)Field(typeof(BaseObject), "hideWindows"))[url]);
            viewer.Js("md", "$on", "preview_img");

            chat.Js("melretra", "viewImg", "[\"https://img.caldalio.example/a.png\"]", 640, 480);
            // The image list reaches the viewer's event as a JSON string, so its quotes are
            // escaped one more time.
            viewer.Executed("preview_img(\"[\\\"https://img.caldalio.example/a.png\\\"]\")");
            Assert.True(App.Run(() => viewer.Visible));
            App.Run(() => { viewer.Hide(); return 0; });
        }

        [Fact]
        public void DownloadBase64SavesTheImageInItsFormat()
        {
            var file = Path.Combine(App.Dir, "saved.jpg");
            // Any old file is deleted first, so the wait below only succeeds on a file written by
            // this call.
            File.Delete(file);
            App.Chat.Js("melretra", "downloadBase64", "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAYAAACddGYaAAAAEUlEQVR4nGMQUDD4D8MMyBwAYnUIO+N1X2oAAAAASUVORK5CYII=", "/saved.jpg");
            Helpers.WaitFor(() => File.Exists(file) && new FileInfo(file).Length > 0);
            // A short pause after the file has bytes gives the write time to finish before
            // Image.FromFile opens it.
            System.Threading.Thread.Sleep(200);
            using (var img = Image.FromFile(file))
            {
                // The data URI is PNG, but the saved file must be JPEG because of its .jpg name,
                // and 3 pixels wide.
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg, img.RawFormat);
                Assert.Equal(3, img.Width);
            }
            File.Delete(file);
        }
    }
}
