/*
 * Two tests run a second instance of the program through ProcessTests.StartDriven and drive it by
 * writing "js" commands to its standard input, while the test process drives its own windows. The
 * first test has the peer start a proxy. It then repeats the local window's lan online call until
 * storage holds a proxycompid and a proxy entry. The second test logs both instances into the im
 * service and checks that text messages reach each registered window once, under its own callback.
 * It also checks that a disposed window leaves the static receive event, and takes a group through
 * create, invite, role, removal, join request, quit and dismiss.
 */
using System.IO;
using System.Linq;
using Galrarix.WinForm;
using Newtonsoft.Json.Linq;
using Xunit;

namespace sytabex.Tests
{
    public class LanImTests
    {
        [Fact]
        public void TwoInstancesFindTheProxyOneOfThemStarts()
        {
            App.Chat.ToString();
            var b = ProcessTests.StartDriven(Path.Combine(Path.GetTempPath(), "sytabex-driver.log"), "lanpeer");
            try
            {
                // The peer is told to start its proxy before this side looks for one.
                b.StandardInput.WriteLine("js lan startProxy [\"userBbbbbbbbbbbbbbbbb2\"]");
                // lan calls back in the latest window
                var page = App.Run(() => { var w = new WindowBrowser(url: "http://local.app.example/web/lan"); w.Show(); return w; });
                // The online call is repeated once a second inside the wait, because the peer's
                // proxy may not be up on the first try; the wait gives up after 20000 ms.
                Helpers.WaitFor(() =>
                {
                    page.Js("lan", "online", "userAaaaaaaaaaaaaaaaa1");
                    System.Threading.Thread.Sleep(1000);
                    return Storge.GetValue("proxycompid", "") == "0";
                }, 20000);
                var proxy = JObject.Parse(Storge.GetValue("proxy", ""));
                // The proxy runs on the same machine, so its stored host must be the loopback
                // address.
                Assert.Equal("127.0.0.1", (string)proxy["host"]);
                page.Js("lan", "searchProxy", "onProxy");
                page.Executed("onProxy(1)");
            }
            finally
            {
                // The peer is killed and the stored proxy entry is emptied even when an assertion
                // fails, so the entry written here does not stay in storage.
                b.Kill();
                Storge.SetValue("proxy", "", "");
            }
        }

        [Fact]
        public void TwoInstancesTalkAndRunAGroupThroughTheCloudIm()
        {
            var chat = App.Chat;
            var b = ProcessTests.StartDriven(Path.Combine(Path.GetTempPath(), "sytabex-driver.log"), "impeer");
            try
            {
                b.StandardInput.WriteLine("js im login [\"imb\",\"onLogin\"]");
                // The three event callbacks are registered before login, so the first message and
                // result already find a handler.
                chat.Js("im", "registerReceiveEvent", "onRecv");
                chat.Js("im", "registerSendMsgResultEvent", "onSent");
                chat.Js("im", "registerGroupNoticeEvent", "onNotice");
                // a second window registered for messages: each gets them once, under its own callback
                var w = App.Run(() => { var f = new WindowBrowser(url: "http://local.app.example/web/im2"); f.Show(); return f; });
                w.Js("im", "registerReceiveEvent", "onRecv2");
                chat.Js("im", "login", "ima", "onLogin");
                chat.Executed("onLogin(1)");
                chat.Executed("onLogin(0)");
                // b sends once logged in
                Helpers.WaitFor(() =>
                {
                    // The send is repeated every 300 ms until the chat page shows the message,
                    // because b may not be logged in yet when the first send goes out.
                    b.StandardInput.WriteLine("js im sendText [\"hi\",\"ima\"]");
                    System.Threading.Thread.Sleep(300);
                    return chat.Scripts().Contains("onRecv(\"imb\",\"ima\",\"hi\")");
                });
                w.Executed("onRecv2(\"imb\",\"ima\",\"hi\")");
                // Each window must get the message only under its own callback name, never under
                // the other window's.
                Assert.DoesNotContain(w.Scripts(), s => s.StartsWith("onRecv("));
                Assert.DoesNotContain(chat.Scripts(), s => s.StartsWith("onRecv2("));
                // closed, its handler leaves the event
                App.Run(() => { w.Dispose(); return 0; });
                // Reads the non-public static OnReceiveTextMessage delegate by reflection; after
                // Dispose, no JsNetMessage handler in its invocation list may still have w as its
                // Owner.
                var handlers = (System.Delegate)typeof(Galrarix.WinForm.IM.NetMessage).GetField("OnReceiveTextMessage", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
                Assert.DoesNotContain(handlers.GetInvocationList(), d => ((sytabex.addin.JsNetMessage)d.Target).Owner == w);
                // sendText returns a uint key, and the page's onSent callback must later receive
                // that same key with status 1.
                var key = (uint)chat.Js("im", "sendText", "你好", "imb");
                chat.Executed("onSent(" + key + ",1,\"\")");

                chat.Js("im", "createGroup", "测试组", 2, "onCreate");
                Helpers.WaitFor(() => chat.Scripts().Any(s => s.StartsWith("onCreate(1,\"")));
                // The group id is the first quoted string in onCreate(1,"..."), so it is the
                // second element after splitting on double quotes.
                var g = chat.Scripts().First(s => s.StartsWith("onCreate(1,\"")).Split('"')[1];
                chat.Js("im", "inviteJoinGroup", g, "[\"imb\"]", "onInvite");
                chat.Executed("onInvite(1,\"" + g + "\", \"\")");
                chat.Js("im", "setGroupMemberRole", g, "imb", 2, "onRole");
                chat.Executed("onRole(1,\"\", \"\")");
                chat.Js("im", "deleteGroupMember", g, "imb", "onKick");
                chat.Executed("onKick(1,\"" + g + "\", \"imb\")");
                b.StandardInput.WriteLine("js im applyJoinGroup [\"" + g + "\",\"让我进\"]");
                // The join request arrives at the page as a group notice whose JSON carries the
                // proposer's id and the text the peer sent.
                Helpers.WaitFor(() => chat.Scripts().Any(s => s.StartsWith("onNotice(") && s.Contains("\"Proposer\":\"imb\",\"Declared\":\"让我进\"")));
                chat.Js("im", "replyRequestJoinGroup", g, "imb", 1, "onReply");
                chat.Executed("onReply(1,\"" + g + "\", \"\")");
                b.StandardInput.WriteLine("js im quitGroup [\"" + g + "\"]");
                // Quitting is seen as a notice that names imb as Member within this group's
                // GroupID.
                Helpers.WaitFor(() => chat.Scripts().Any(s => s.StartsWith("onNotice(") && s.Contains("\"Member\":\"imb\"") && s.Contains("\"GroupID\":\"" + g)));
                chat.Js("im", "dismissGroup", g, "onDismiss");
                chat.Executed("onDismiss(1,\"" + g + "\", \"\")");
            }
            finally
            {
                b.Kill();
            }
        }
    }
}
