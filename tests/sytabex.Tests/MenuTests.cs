/*
 * Tests the tray icon, how the chat window behaves on close, the header context menu and the
 * workbench window. Menu items are found by their exact text through Item. Clicks and mouse events
 * are raised with PerformClick or with protected handlers invoked by reflection inside App.Run.
 * The workbench tests close the window, wait for Storge.IsSaved and open it again to check the
 * size and state that were stored.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galrarix.WinForm;
using Xunit;

namespace sytabex.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Single throws when no item, or more than one item, has that text.
        /// </summary>
        static ToolStripMenuItem Item(ToolStripItemCollection items, string text) => items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);

        [Fact]
        public void ChatWindowHidesOnCloseAndTheTrayBringsItBack()
        {
            var chat = App.Chat;
            // Closing must only hide the window, so it stays undisposed and the tray can show it
            // again.
            App.Run(() => { chat.Close(); return 0; });
            Assert.False(App.Run(() => chat.Visible));
            Assert.False(chat.IsDisposed);

            App.Run(() => { Item(MelretraTray.tray.ContextMenuStrip.Items, "主窗口").PerformClick(); return 0; });
            Assert.True(App.Run(() => chat.Visible));

            App.Run(() => { chat.Hide(); return 0; });
            // A left click on the tray icon is raised through NotifyIcon's protected OnMouseClick.
            App.Run(() => typeof(NotifyIcon).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(MelretraTray.tray, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) }));
            Assert.True(App.Run(() => chat.Visible));

            App.Run(() => { Item(MelretraTray.tray.ContextMenuStrip.Items, "设置").PerformClick(); return 0; });
            Helpers.WaitFor(() => chat.Scripts().Any(s => s.StartsWith("tab_create('设置','setting','")));
        }

        [Fact]
        public void HeaderMenuOpensFromThePageAndOpensAccountPagesAndListsSavedAccounts()
        {
            var chat = App.Chat;
            chat.Js("melretra", "openHeaderMenu");
            var menu = chat.ContextMenuStrip;
            Assert.True(App.Run(() => menu.Visible));
            // A second call while the menu is open must close it.
            chat.Js("melretra", "openHeaderMenu");
            Assert.False(App.Run(() => menu.Visible));

            var user = App.Run(() => menu.Items.OfType<UserInfoMenu>().Single());
            // A mouse down on the user info item is expected to open the worker tab, which the
            // page is then told to show.
            App.Run(() => typeof(ToolStripItem).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(user, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) }));
            chat.Executed("tab_create('','','worker',1,0)");
            chat.Js("frame", "show", "worker");
            var worker = App.Find<FrameContentBrowser>("/#/account-message/details");

            App.Run(() => { Item(menu.Items, "修改密码").PerformClick(); return 0; });
            Helpers.WaitFor(() => worker.Url.ToString() == "https://worker.caldalio.example/#/account-message/pwd");

            // The switch-account submenu must list the saved account "earlier" and end with its
            // fixed last entry.
            var accounts = App.Run(() => Item(menu.Items, "切换账号").DropDownItems.OfType<ToolStripMenuItem>().Select(i => i.Text).ToArray());
            Assert.Contains("earlier", accounts);
            Assert.Equal("其他账号", accounts.Last());
        }

        [Fact]
        public void HeaderMenuFromATabPageOpensTheWorkbenchOnTheUiThread()
        {
            // The workbench is closed at 1020x730, and the wait for storage lets the next
            // DefaultBrowser restore that size.
            App.Run(() => { var open = BrowserSetting.DefaultBrowser; open.Size = new Size(1020, 730); open.Close(); return 0; });
            Helpers.WaitFor(() => Storge.IsSaved);
            App.Chat.Js("frame", "show", "sessionChat");
            // The menu is opened from a tab page's browser rather than from the header, and the
            // workbench it opens must then belong to the UI thread, so InvokeRequired is false
            // inside App.Run.
            App.Find<FrameContentBrowser>("/views/message.html").Js("melretra", "openHeaderMenu");
            var bench = App.Run(() => BrowserSetting.DefaultBrowser);
            Assert.False(App.Run(() => bench.InvokeRequired));
            Assert.Equal(new Size(1020, 730), App.Run(() => bench.Size));
            Assert.True(App.Run(() => bench.ContextMenuStrip.Visible));
            App.Run(() => { bench.ContextMenuStrip.Close(); bench.Close(); return 0; });
        }

        [Fact]
        public void WorkbenchRestoresTheSizeAndStateItWasClosedWith()
        {
            var bench = App.Run(() => BrowserSetting.DefaultBrowser);
            Assert.Equal("工作台-今日制造", App.Run(() => bench.Text));
            App.Run(() => { bench.Size = new Size(1010, 720); bench.Close(); return 0; });
            // Waiting for Storge.IsSaved makes sure the size is stored before the window is
            // created again.
            Helpers.WaitFor(() => Storge.IsSaved);

            bench = App.Run(() => BrowserSetting.DefaultBrowser);
            Assert.Equal(new Size(1010, 720), App.Run(() => bench.Size));
            // The window state is stored as a JSON string, which is why the value includes the
            // quotes.
            Assert.Equal("\"normal\"", Storge.GetValue("win_state", ""));
            App.Run(() => { bench.Close(); return 0; });
        }
    }
}
