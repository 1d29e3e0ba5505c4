/*
 * Checks what startup leaves in place: the chat window's title, URL and tabs, the tray icon and
 * its tooltip, and a local channel that accepts a message. It also checks that a long company name
 * is cut to fit the tooltip, and that debug mode makes F5 reload the header page.
 */
using System.Linq;
using System.Windows.Forms;
using Galrarix.WinForm;
using Galrarix.WinForm.Net;
using Xunit;

namespace sytabex.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartOpensTheChatWindowWithItsTabsTheTrayAndTheLocalChannel()
        {
            var chat = App.Chat;
            Assert.Equal("会话", App.Run(() => chat.Text));
            Assert.Contains("tab_create('会话','./library/img/huihua.png','sessionChat',0,0)", chat.Scripts());
            foreach (var key in new[] { "sessionBook", "sessionGroup", "sessionFiles" })
                Assert.Contains(chat.Scripts(), s => s.StartsWith("tab_create(") && s.EndsWith("'" + key + "',0,0)"));
            Assert.Contains("tab_active('sessionChat')", chat.Scripts());
            Assert.Equal("http://local.app.example/web/header.html?type=chat", chat.Url.ToString());

            Assert.True(MelretraTray.tray.Visible);
            // The tooltip joins the app name, the user and the company with newlines.
            Assert.Equal("今日制造\n张工\n测试机械厂", MelretraTray.tray.Text);
            Assert.True(LocalChannel.SendMessage("md_sw_to_melretra", "check"));
        }

        [Fact]
        public void ALongCompanyNameIsCutToTheTrayTooltipLimit()
        {
            var login = Storge.GetValue("login", "");
            Storge.SetValue("login", login.Replace("测试机械厂", "Jiangsu Precision Machinery Manufacturing Co., Ltd. Wuxi Branch"), "");
            try
            {
                App.Run(() => { MelretraTray.InitializeNotify(); return 0; });
                // Worked count: the first two lines and their newlines take 8 characters, and the
                // kept company text "…Ltd. Wux" takes 55, so the tooltip is cut at 63 characters,
                // the NotifyIcon text limit.
                Assert.Equal("今日制造\n张工\nJiangsu Precision Machinery Manufacturing Co., Ltd. Wux", MelretraTray.tray.Text);
            }
            finally
            {
                Storge.SetValue("login", login, "");
                // The stored login is restored and the tray is rebuilt, so later tests see the
                // original tooltip.
                App.Run(() => { MelretraTray.InitializeNotify(); return 0; });
            }
        }

        [Fact]
        public void DebugSwitchTurnsOnTheReloadKey()
        {
            var chat = App.Chat;
            Assert.True(BrowserSetting.IsDebug);
            // F5: the header reloads, its tab buttons come back
            App.Run(() => typeof(Control).GetMethod("OnKeyUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(chat.WebBrowser, new object[] { new KeyEventArgs(Keys.F5) }));
            // The team tab is created once at startup and once more after the reload, so its count
            // must reach 2.
            Helpers.WaitFor(() => chat.Scripts().Count(s => s.StartsWith("tab_create('团队'")) == 2);
        }
    }
}
