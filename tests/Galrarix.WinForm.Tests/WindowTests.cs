/*
 * Drives md and win calls on WindowBrowser and FrameBrowser windows from the test thread, then
 * checks the scripts each window has been asked to run through Scripts(). Windows opened by a call
 * are found by url with Ui.Find, and every read of form state goes through Ui.Run so it happens on
 * the UI thread. Preloaded hidden windows are reached through BaseObject's private static
 * hideWindows dictionary. WebForm.OpenWindow is started with Ui.Post because it only returns once
 * its window closes.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Galrarix.WinForm.Tests
{
    /// <summary>md windows and tabs, $on/$emit, and WebForm.OpenWindow.</summary>
    public class WindowTests
    {
        [Fact]
        public void OpenWindowWithCallbackHandsTheResultToTheOpener()
        {
            var opener = Ui.Show(() => new WindowBrowser(url: "http://t.example/opener"));
            // The arguments are url, title, width, height and the callback name; a callback makes
            // the opener the child's owner.
            opener.Js("md", "openWindow", "http://t.example/child", "子窗口", 300, 200, "onChild");
            var child = Ui.Find<WindowBrowser>("http://t.example/child");
            Assert.Same(opener, Ui.Run(() => child.Owner));
            Assert.Equal("子窗口", Ui.Run(() => child.Text));

            // win.close with "done" runs onChild('done') in the opener and disposes the child.
            child.Js("win", "close", "done");
            Assert.Contains("onChild('done')", opener.Scripts());
            Assert.True(Ui.Run(() => child.IsDisposed));

            // without a callback the window has no owner and its result goes nowhere
            opener.Js("md", "openWindow", "http://t.example/free", "free", 300, 200);
            var free = Ui.Find<WindowBrowser>("http://t.example/free");
            Assert.Null(Ui.Run(() => free.Owner));
            // The script count taken before closing shows that closing an ownerless window sends
            // the opener nothing.
            var sent = opener.Scripts().Length;
            free.Js("win", "close", "x");
            Assert.Equal(sent, opener.Scripts().Length);
            Ui.Close(opener);
        }

        [Fact]
        public void InitWindowPreloadsAHiddenWindowThatOpenWindowShowsAndClosingHides()
        {
            var opener = Ui.Show(() => new WindowBrowser(url: "http://t.example/opener2"));
            // initWindow creates the window at 320 by 240 without showing it.
            opener.Js("md", "initWindow", "http://t.example/viewer", "viewer", 320, 240);
            var viewer = HiddenWindows().Single(w => w.Url.ToString() == "http://t.example/viewer");
            Assert.False(Ui.Run(() => viewer.Visible));

            // Opening the preloaded url with the last argument true shows the existing window, and
            // the 0 by 0 size leaves its width at 320.
            opener.Js("md", "openWindow", "http://t.example/viewer", "viewer", 0, 0, null, true);
            Assert.True(Ui.Run(() => viewer.Visible));
            Assert.Equal(320, Ui.Run(() => viewer.Width));

            // Closing a preloaded window hides it instead of disposing it, so the same instance
            // can be shown again.
            viewer.Js("win", "close");
            Assert.False(Ui.Run(() => viewer.Visible));
            Assert.False(Ui.Run(() => viewer.IsDisposed));
            opener.Js("md", "openWindow", "http://t.example/viewer", "viewer", 0, 0, null, true);
            Assert.True(Ui.Run(() => viewer.Visible));
            Ui.Close(opener);
        }

        static System.Collections.Generic.IEnumerable<WindowBrowser> HiddenWindows()
        {
            // md keeps preloaded windows by url; a hidden form is not in Application.OpenForms
            var field = typeof(BaseObject).GetField("hideWindows", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
            return ((System.Collections.Generic.Dictionary<string, WindowBrowser>)field.GetValue(null)).Values;
        }

        [Fact]
        public void OpenTabOpensTheTabInTheDefaultBrowser()
        {
            FrameBrowser frame = null;
            // The factory runs when md needs the default browser, so frame stays null until then
            // and the test waits for it.
            BrowserSetting.SetDefaultBrowser(() => frame = new FrameBrowser("http://t.example/header", 70));
            var page = Ui.Show(() => new WindowBrowser(url: "http://t.example/page"));
            // The arguments are url, title, icon and key; the tab is created with 1,0 and then
            // activated by key.
            page.Js("md", "openTab", "http://t.example/tools", "工具箱", "icon-sheji", "sheji");
            Helpers.WaitFor(() => frame != null && frame.Scripts().Contains("tab_active('sheji')"));
            Assert.Contains("tab_create('工具箱','icon-sheji','sheji',1,0)", frame.Scripts());
            // a title with a quote stays one string in the header page's call; a tab opened without a key gets one
            page.Js("md", "openTab", "http://t.example/doc", "Tom's 图纸", "icon-doc", "doc", false, 0, true, 1);
            // The quote is escaped as \' inside the single-quoted script argument.
            Assert.Contains("tab_create('Tom\\'s 图纸','icon-doc','doc',1,0)", frame.Scripts());
            // A tab opened without a key gets a generated 32-character key; lazyLoad and active
            // false create no content until the tab is shown.
            Ui.Run(() => frame.TriggerOpenUrl("http://t.example/plain", "plain", lazyLoad: true, active: false));
            Assert.Contains(frame.Scripts(), s => System.Text.RegularExpressions.Regex.IsMatch(s, @"^tab_create\('plain','','\w{32}',1,0\)$"));

            // the header page shows the tab through the frame object
            frame.Js("frame", "show", "sheji");
            // Showing the tab creates one content browser inside a panel of the frame, loaded with
            // the tab's url.
            var content = Contents(frame).Single();
            Assert.Equal("http://t.example/tools", content.Url.ToString());
            Assert.True(Ui.Run(() => content.Visible));

            // Closing the tab removes its content browser from the frame.
            frame.Js("frame", "close", "sheji");
            Assert.Empty(Contents(frame));
            Ui.Close(page, frame);
        }

        static FrameContentBrowser[] Contents(FrameBrowser frame)
            => Ui.Run(() => frame.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<FrameContentBrowser>()).ToArray());

        [Fact]
        public void HeaderReloadRecreatesTheTabButtonsAndLeavesLazyTabsUnloaded()
        {
            var frame = Ui.Show(() => new FrameBrowser("http://t.example/chat", 70,
                new InitUrl("http://t.example/a", "A", "a.png", "a"), new InitUrl("http://t.example/b", "B", "b.png", "b")));
            // Waiting for the last InitUrl's tab ensures both tab buttons exist before the count
            // is taken.
            Helpers.WaitFor(() => frame.Scripts().Contains("tab_create('B','b.png','b',0,0)"));
            var before = frame.Scripts().Length;

            // Reloading the header page sends tab_create with 0,0 again for every InitUrl, yet no
            // content is loaded for them.
            frame.LoadUrl("http://t.example/chat");
            var after = frame.Scripts().Skip(before).ToArray();
            Assert.Contains("tab_create('A','a.png','a',0,0)", after);
            Assert.Contains("tab_create('B','b.png','b',0,0)", after);
            Assert.Empty(Contents(frame));
            Ui.Close(frame);
        }

        [Fact]
        public void EmitReachesTheOtherListeningWindows()
        {
            var a = Ui.Show(() => new WindowBrowser(url: "http://t.example/a1"));
            var b = Ui.Show(() => new WindowBrowser(url: "http://t.example/b1"));
            // Each window must register with $on to receive the event.
            a.Js("md", "$on", "swCheckIn");
            b.Js("md", "$on", "swCheckIn");

            // Without a third argument the sender is skipped; the payload reaches the other window
            // as a JSON string literal, so its quotes are escaped.
            b.Js("md", "$emit", "swCheckIn", "{\"ok\":1}");
            Assert.Contains("swCheckIn(\"{\\\"ok\\\":1}\")", a.Scripts());
            Assert.DoesNotContain(b.Scripts(), s => s.StartsWith("swCheckIn"));

            // Passing true also delivers the event to the sender.
            b.Js("md", "$emit", "swCheckIn", "two", true);
            Assert.Contains("swCheckIn(\"two\")", a.Scripts());
            Assert.Contains("swCheckIn(\"two\")", b.Scripts());

            // a closed window is dropped from the listeners
            Ui.Close(a);
            // The emit after a's disposal still reaches b without failing on the closed listener.
            b.Js("md", "$emit", "swCheckIn", "three", true);
            Assert.Contains("swCheckIn(\"three\")", b.Scripts());
            Ui.Close(b);
        }

        [Fact]
        public void OpenWindowReturnsTheResultThePageGives()
        {
            string result = "unset";
            // OpenWindow does not return until its window closes, so it is posted to the UI thread
            // and the test thread closes the window meanwhile.
            Ui.Post(() => result = WebForm.OpenWindow("http://t.example/testnet.html", "检测网络环境", 220, 80, false));
            var window = Ui.Find<WindowBrowser>("http://t.example/testnet.html");
            window.Js("win", "close", "ok");
            Helpers.WaitFor(() => result == "ok");

            // closed without a result
            Ui.Post(() => result = WebForm.OpenWindow("http://t.example/login.html", "login", 380, 550, false));
            window = Ui.Find<WindowBrowser>("http://t.example/login.html");
            // Closing the form directly, not through win.close, gives a null result.
            Ui.Run(() => { window.Close(); return 0; });
            Helpers.WaitFor(() => result == null);
        }
    }
}
