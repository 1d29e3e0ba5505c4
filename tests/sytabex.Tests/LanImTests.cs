using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Galrarix.WinForm;
using Newtonsoft.Json.Linq;
using Xunit;

namespace sytabex.Tests
{
    /// <summary>
    /// lan and im between two instances: this process's and one of tests/sytabex.Driver, whose
    /// pages are driven through its standard input.
    /// </summary>
    public class LanImTests
    {
        static string[] Scripts(Process other)
        {
            other.StandardInput.WriteLine("scripts");
            var lines = new List<string>();
            for (string line; (line = other.StandardOutput.ReadLine()) != "end";) lines.Add(line.Substring(3));
            return lines.ToArray();
        }

        static void Executed(Process other, string script) => App.WaitFor(() => Scripts(other).Contains(script));

        [Fact]
        public void TwoInstancesFindTheProxyOneOfThemStarts()
        {
            const string me = "userAaaaaaaaaaaaaaaaa1", other = "userBbbbbbbbbbbbbbbbb2";
            App.Chat.ToString();
            var log = Path.GetTempFileName();
            using (var b = ProcessTests.StartDriven(log, "lanpeer"))
            {
                try
                {
                    b.StandardInput.WriteLine("js lan startProxy [\"" + other + "\"]");
                    // the shared lan object calls back in the latest window
                    var page = App.Run(() => { var w = new WindowBrowser(url: "http://local.app.example/web/lan"); w.Show(); return w; });
                    // a host coming online with a user id is told the proxy
                    App.WaitFor(() =>
                    {
                        page.Js("lan", "online", me);
                        System.Threading.Thread.Sleep(1000);
                        return Storge.GetValue("proxycompid", "") == "0";
                    }, 20000);
                    var proxy = JObject.Parse(Storge.GetValue("proxy", ""));
                    Assert.Equal("127.0.0.1", (string)proxy["host"]);
                    Assert.InRange((int)proxy["port"], 808, 818);
                    page.Js("lan", "searchProxy", "onProxy");
                    page.Executed("onProxy(1)");
                    App.Run(() => { page.Dispose(); return 0; });
                }
                finally
                {
                    b.Kill();
                    Storge.SetValue("proxy", "", "");
                    File.Delete(log);
                }
            }
        }

        [Fact]
        public void TwoInstancesTalkAndRunAGroupThroughTheCloudIm()
        {
            var chat = App.Chat;
            var log = Path.GetTempFileName();
            using (var b = ProcessTests.StartDriven(log, "impeer"))
            {
                try
                {
                    b.StandardInput.WriteLine("js im registerReceiveEvent [\"onRecv\"]");
                    b.StandardInput.WriteLine("js im registerGroupNoticeEvent [\"onNotice\"]");
                    b.StandardInput.WriteLine("js im login [\"imb\",\"onLogin\"]");
                    chat.Js("im", "registerReceiveEvent", "onRecv");
                    chat.Js("im", "registerSendMsgResultEvent", "onSent");
                    chat.Js("im", "registerGroupNoticeEvent", "onNotice");
                    chat.Js("im", "login", "ima", "onLogin");
                    chat.Executed("onLogin(1)");
                    chat.Executed("onLogin(0)");
                    Executed(b, "onLogin(0)");

                    var key = (uint)chat.Js("im", "sendText", "你好", "imb");
                    Assert.NotEqual(0u, key);
                    chat.Executed("onSent(" + key + ",1,\"\")");
                    Executed(b, "onRecv(\"ima\",\"imb\",\"你好\")");
                    b.StandardInput.WriteLine("js im sendText [\"hi\",\"ima\"]");
                    chat.Executed("onRecv(\"imb\",\"ima\",\"hi\")");

                    chat.Js("im", "createGroup", "测试组", 2, "onCreate");
                    App.WaitFor(() => chat.Scripts().Any(s => s.StartsWith("onCreate(1,\"")));
                    var g = chat.Scripts().First(s => s.StartsWith("onCreate(1,\"")).Split('"')[1];
                    chat.Js("im", "inviteJoinGroup", g, "[\"imb\"]", "onInvite");
                    chat.Executed("onInvite(1,\"" + g + "\", \"\")");
                    App.WaitFor(() => Scripts(b).Any(s => s.StartsWith("onNotice(") && s.Contains("\"GroupID\":\"" + g)));
                    chat.Js("im", "setGroupMemberRole", g, "imb", 2, "onRole");
                    chat.Executed("onRole(1,\"\", \"\")");
                    chat.Js("im", "deleteGroupMember", g, "imb", "onKick");
                    chat.Executed("onKick(1,\"" + g + "\", \"imb\")");

                    b.StandardInput.WriteLine("js im applyJoinGroup [\"" + g + "\",\"让我进\",\"onApply\"]");
                    App.WaitFor(() => chat.Scripts().Any(s => s.StartsWith("onNotice(") && s.Contains("\"Proposer\":\"imb\",\"Declared\":\"让我进\"")));
                    chat.Js("im", "replyRequestJoinGroup", g, "imb", 1, "onReply");
                    chat.Executed("onReply(1,\"" + g + "\", \"\")");
                    b.StandardInput.WriteLine("js im quitGroup [\"" + g + "\",\"onQuit\"]");
                    Executed(b, "onQuit(1,\"" + g + "\", \"\")");
                    chat.Js("im", "dismissGroup", g, "onDismiss");
                    chat.Executed("onDismiss(1,\"" + g + "\", \"\")");
                }
                finally
                {
                    b.Kill();
                    File.Delete(log);
                }
            }
        }
    }
}
