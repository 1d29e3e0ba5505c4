/*
 * Tests relay-based messaging between this process and a peer process started under mono. Login
 * attaches a temporary state handler, initialises NetMessage and logs in. ImPair logs this side
 * in, then starts a peer that logs in to the same relay, and collects this side's group notices.
 * The tests cover text delivery and send results, group calls whose callbacks and notices are
 * checked on both sides, and a relay connection carried through an HTTP CONNECT proxy.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using CCPDemo_CSharp;
using Galrarix.WinForm;
using Galrarix.WinForm.IM;
using Newtonsoft.Json;
using Xunit;

namespace Galrarix.Tests
{
    public class NetMessageTests
    {
        /// <summary>
        /// A static constructor runs once, before any test of this class. That puts the port in
        /// place before the first Login.
        /// </summary>
        static NetMessageTests()
        {
            // The relay of these tests (started by the first login here) gets a port of its own;
            // the peer processes inherit it.
            Environment.SetEnvironmentVariable("CCP_RELAY_PORT", Helpers.FreePort().ToString());
        }

        /// <summary>
        /// Returns the first login state reported within 10 s, or null. The handler is removed
        /// afterwards so later logins do not feed an old collection.
        /// </summary>
        static ECConnectStateCode? Login(string user)
        {
            var states = new BlockingCollection<ECConnectStateCode>();
            LoginStateChangedHander handler = states.Add;
            NetMessage.OnLoginStateChanged += handler;
            // No proxy of another test: Init would hand it to the relay connection.
            Utility.SetProxy(null);
            // Init runs again on every Login, and the proxy is cleared just before it.
            NetMessage.Init("token", "key");
            NetMessage.Login(user);
            var got = states.TryTake(out var state, 10000);
            NetMessage.OnLoginStateChanged -= handler;
            return got ? state : (ECConnectStateCode?)null;
        }

        /// <summary>Runs one group call and waits for its completion: "result group attach".</summary>
        static string Call(Action<GroupCompleteHandler> call)
        {
            // The callback may arrive on another thread, so results go through a
            // BlockingCollection. An empty group or attach still leaves its separating space, as
            // in "1  ".
            var results = new BlockingCollection<string>();
            call((result, group, attach) => results.Add(result + " " + group + " " + attach));
            return results.TryTake(out var text, 10000) ? text : null;
        }

        /// <summary>This process and a peer process, each logged in to the relay.</summary>
        sealed class ImPair : IDisposable
        {
            public readonly string Me = "me" + Guid.NewGuid().ToString("N"), Other = "peer" + Guid.NewGuid().ToString("N");
            public readonly PeerProcess Peer;
            public readonly BlockingCollection<string> Notices = new BlockingCollection<string>();

            /// <summary>
            /// Extra arguments follow "im &lt;name&gt;" on the peer's command line. The proxy test
            /// passes the proxy port this way.
            /// </summary>
            public ImPair(params string[] peerArgs)
            {
                Assert.Equal(ECConnectStateCode.State_ConnectSuccess, Login(Me));
                // Each notice is stored as "<type> <notice as JSON>" so tests can match fields as
                // text.
                NetMessage.OnReceiveGroupNotice += (type, notice) => Notices.Add(type + " " + JsonConvert.SerializeObject(notice));
                Peer = new PeerProcess(new[] { "im", Other }.Concat(peerArgs).ToArray());
                // The peer's first line must report a successful login, or the pair fails at once.
                Assert.Equal("login State_ConnectSuccess", Peer.ReadLine());
            }

            /// <summary>The first peer line starting with the prefix, or null.</summary>
            public string PeerLine(string prefix)
            {
                string line;
                while ((line = Peer.ReadLine()) != null && !line.StartsWith(prefix)) { }
                return line;
            }

            /// <summary>
            /// Sends one command line to the peer's standard input.
            /// </summary>
            public void Tell(string line) => Peer.Process.StandardInput.WriteLine(line);

            /// <summary>
            /// Returns null if no notice arrives within 10 s.
            /// </summary>
            public string Notice() => Notices.TryTake(out var notice, 10000) ? notice : null;

            public void Dispose() => Peer.Dispose();
        }

        [Fact]
        public void Two_processes_exchange_text_and_an_offline_receiver_fails()
        {
            using (var im = new ImPair())
            {
                var results = new BlockingCollection<string>();
                var received = new BlockingCollection<string>();
                NetMessage.OnSendTextMessageResult += (key, result, error) => results.Add(key + " " + result + " " + error);
                NetMessage.OnReceiveTextMessage += (sender, receiver, text) => received.Add(sender + " " + receiver + " " + text);

                // SendText returns 0 and gives back a key. The result event then reports "key 1 ",
                // which is result 1 with an empty error.
                Assert.Equal(0, NetMessage.SendText("hello peer", im.Other, out var key));
                Assert.True(results.TryTake(out var sent, 10000));
                Assert.Equal(key + " 1 ", sent);
                // The peer prints "recv <sender> <text>" for each message it receives.
                Assert.Equal("recv " + im.Me + " hello peer", im.PeerLine("recv "));

                im.Tell("text " + im.Me + " hello back");
                Assert.True(received.TryTake(out var text, 10000));
                // The receive event supplies sender, receiver and text, in that order.
                Assert.Equal(im.Other + " " + im.Me + " hello back", text);
                // The peer also prints its own send result, which must be 1 with no error.
                Assert.Equal("sent 1 ", im.PeerLine("sent "));

                NetMessage.SendText("anyone?", "nobody" + Guid.NewGuid().ToString("N"), out var offlineKey);
                Assert.True(results.TryTake(out sent, 10000));
                // A receiver nobody logged in as yields result 0 with the description of error
                // code "410".
                Assert.Equal(offlineKey + " 0 " + CCErrorCode.ErrorDesc("410"), sent);
            }
        }

        [Fact]
        public void Group_operations_answer_the_caller_and_notify_the_other_member()
        {
            using (var im = new ImPair())
            {
                var created = Call(done => NetMessage.CreateGroup("team", 300, done));
                // Success is 1, and the second word is the new group id, which starts with "g".
                Assert.StartsWith("1 g", created);
                var g = created.Split(' ')[1];

                // The invite callback carries the group id and an empty attach. The peer's notice
                // names this process as Admin.
                Assert.Equal("1 " + g + " ", Call(done => NetMessage.InviteJoinGroup(g, new[] { im.Other }, done)));
                Assert.Contains("\"Admin\":\"" + im.Me + "\"", im.PeerLine("notice InviteJoinGroup {\"GroupID\":\"" + g));

                // The role callback returns empty group and attach, giving "1  ".
                Assert.Equal("1  ", Call(done => NetMessage.SetGroupMemberRole(g, im.Other, 2, done)));
                Assert.Contains("\"Role\":2", im.PeerLine("notice GroupSetRole {\"GroupID\":\"" + g));

                // For a kick, the attach is the removed member's id.
                Assert.Equal("1 " + g + " " + im.Other, Call(done => NetMessage.DeleteGroupMember(g, im.Other, done)));
                Assert.Contains("\"Member\":\"" + im.Other + "\"", im.PeerLine("notice MemberKick {\"GroupID\":\"" + g));

                // Peer command "apply <group> <declared text>". The peer prints its own callback
                // as "done ...", and this side gets a notice with Proposer and Declared.
                im.Tell("apply " + g + " let me in");
                Assert.Equal("done 1 " + g + " ", im.PeerLine("done "));
                Assert.Contains("\"Proposer\":\"" + im.Other + "\",\"Declared\":\"let me in\"", im.Notice());

                // Reply 1 accepts the application, and the peer's notice shows Confirm 1.
                Assert.Equal("1 " + g + " ", Call(done => NetMessage.ReplyRequestJoinGroup(g, im.Other, 1, done)));
                Assert.Contains("\"Confirm\":1", im.PeerLine("notice ReplyApplyJoinGroup {\"GroupID\":\"" + g));

                // When the peer quits, this side receives a MemberQuit notice for the group.
                im.Tell("quit " + g);
                Assert.Equal("done 1 " + g + " ", im.PeerLine("done "));
                Assert.StartsWith("MemberQuit {\"GroupID\":\"" + g, im.Notice());

                // Invites the peer back so that it is a member when the group is dismissed and
                // receives the DismissGroup notice.
                Call(done => NetMessage.InviteJoinGroup(g, new[] { im.Other }, done));
                Assert.Equal("1 " + g + " ", Call(done => NetMessage.DismissGroup(g, done)));
                Assert.NotNull(im.PeerLine("notice DismissGroup {\"GroupID\":\"" + g));
            }
        }

        [Fact]
        public void The_proxy_setting_carries_the_relay_connection()
        {
            // An HTTP proxy that tunnels CONNECT to the relay.
            var proxy = new TcpListener(IPAddress.Loopback, 0);
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint.
            proxy.Start();
            string head = "";
            // Serves exactly one client. It reads the request head byte by byte up to the blank
            // line, connects to the relay port, answers 200, then copies both directions until
            // either copy ends.
            Task.Run(() =>
            {
                using (var client = proxy.AcceptTcpClient())
                using (var relay = new TcpClient())
                {
                    var stream = client.GetStream();
                    while (!head.EndsWith("\r\n\r\n")) head += (char)stream.ReadByte();
                    relay.Connect(IPAddress.Loopback, int.Parse(Environment.GetEnvironmentVariable("CCP_RELAY_PORT")));
                    var ok = Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n");
                    stream.Write(ok, 0, ok.Length);
                    Task.WaitAny(stream.CopyToAsync(relay.GetStream()), relay.GetStream().CopyToAsync(stream));
                }
            });
            try
            {
                // Only the peer receives the proxy port. This process logs in with the proxy
                // cleared, so the CONNECT request the listener reads is the peer's.
                using (var im = new ImPair(((IPEndPoint)proxy.LocalEndpoint).Port.ToString()))
                {
                    // The request line must target the relay's loopback address and port from the
                    // environment variable.
                    Assert.StartsWith("CONNECT 127.0.0.1:" + Environment.GetEnvironmentVariable("CCP_RELAY_PORT") + " ", head);
                    NetMessage.SendText("via proxy", im.Other, out _);
                    // The peer, connected only through the tunnel, must still receive text sent by
                    // this process.
                    Assert.Equal("recv " + im.Me + " via proxy", im.PeerLine("recv "));
                }
            }
            finally
            {
                // Stop runs even when an assertion fails, so the listener port is released.
                proxy.Stop();
            }
        }
    }
}
