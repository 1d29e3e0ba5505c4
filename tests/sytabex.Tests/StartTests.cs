using System;
using System.Linq;
using Galrarix.WinForm;
using Galrarix.WinForm.Net;
using Xunit;

namespace sytabex.Tests
{
    /// <summary>The start path from Main to the chat window and the tray, and the debug switch.</summary>
    public class StartTests
    {
        [Fact]
        public void StartOpensTheChatWindowWithItsTabsTheTrayAndTheLocalChannel()
        {
            var chat = App.Chat;
            Assert.Equal("会话", App.Run(() => chat.Text));
            var scripts = chat.Scripts();
            Assert.Contains("tab_create('会话','./library/img/huihua.png','sessionChat',0,0)", scripts);
            Assert.Contains("tab_create('联系人','./library/img/lianxiren.png','sessionBook',0,0)", scripts);
            Assert.Contains("tab_create('团队','./library/img/tuandui.png','sessionGroup',0,0)", scripts);
            Assert.Contains("tab_create('资料库','./library/img/ziliao.png','sessionFiles',0,0)", scripts);
            Assert.Contains("tab_active('sessionChat')", scripts);
            // the header page is the program's embedded page under the domain it is asked from
            Assert.Equal("http://local.app.example/web/header.html?type=chat", chat.Url.ToString());
            Assert.NotNull(typeof(sytabex.addin.JsUrl).Assembly.GetManifestResourceStream("sytabex.web.header.html"));

            Assert.True(MelretraTray.tray.Visible);
            Assert.Equal("今日制造" + Environment.NewLine + "张工" + Environment.NewLine + "测试机械厂", MelretraTray.tray.Text);
            Assert.True(LocalChannel.SendMessage("md_sw_to_melretra", "check"));
        }

        [Fact]
        public void DebugSwitchGivesF12DevToolsAndF5Reload()
        {
            var chat = App.Chat;
            Assert.True(BrowserSetting.IsDebug);
            var onKeyUp = typeof(System.Windows.Forms.Control).GetMethod("OnKeyUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            App.Run(() => onKeyUp.Invoke(chat.WebBrowser, new object[] { new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.F12) }));
            App.Run(() => onKeyUp.Invoke(chat.WebBrowser, new object[] { new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.F5) }));
            // a reload loads the header again: its tab buttons come back
            App.WaitFor(() => chat.Scripts().Count(s => s == "tab_create('团队','./library/img/tuandui.png','sessionGroup',0,0)") == 2);
        }
    }
}
