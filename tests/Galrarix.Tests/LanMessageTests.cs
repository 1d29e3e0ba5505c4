using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Galrarix.WinForm.IM;
using Xunit;

namespace Galrarix.Tests
{
    public class LanMessageTests
    {
        /// <summary>This process and a peer process, each online on the first free port of the range.</summary>
        sealed class LanPair : IDisposable
        {
            public readonly string Me = "me" + Guid.NewGuid().ToString("N"), Other = "peer" + Guid.NewGuid().ToString("N");
            public readonly PeerProcess Peer;
            public readonly int PeerPort;

            public LanPair()
            {
                for (var port = 25255; port <= 25305 && !LanMessage.Init(port); port++) { }
                LanMessage.Online(Me);
                Peer = new PeerProcess("lan", Other);
                PeerPort = int.Parse(Peer.ReadLine().Substring("ready ".Length));
                Helpers.WaitFor(() => LanMessage.IsOnline(Other));
                Assert.Equal("host " + Me, PeerLine("host " + Me));
            }

            /// <summary>The first peer line starting with the prefix, or null.</summary>
            public string PeerLine(string prefix)
            {
                string line;
                while ((line = Peer.ReadLine()) != null && !line.StartsWith(prefix)) { }
                return line;
            }

            public void Dispose() => Peer.Dispose();
        }

        static string Received(int peerPort, string name) => Path.Combine(Path.GetTempPath(), "IPMessager", peerPort.ToString(), name);

        [Fact]
        public void Two_processes_see_each_other_and_exchange_text_both_ways()
        {
            using (var lan = new LanPair())
            {
                var first = LanMessage.SendText("hello peer", lan.Other);
                Assert.True(LanMessage.SendText("again", lan.Other) > first);
                Assert.Equal("text 127.0.0.1:" + LanMessage.Port + " hello peer", lan.PeerLine("text "));

                string text = null;
                IPEndPoint sender = null;
                LanMessage.Manager.TextMessageReceived += (s, e) => { sender = e.Message.HostAddr; text = e.Message.NormalMsg; };
                lan.Peer.Process.StandardInput.WriteLine("text " + lan.Me + " hello back");
                Helpers.WaitFor(() => text != null);
                Assert.Equal("hello back", text);
                Assert.Equal(lan.PeerPort, sender.Port);
            }
        }

        [Fact]
        public void OffLine_removes_the_host_on_the_other_side()
        {
            using (var lan = new LanPair())
            {
                lan.Peer.Process.StandardInput.WriteLine("offline");
                Helpers.WaitFor(() => !LanMessage.IsOnline(lan.Other));
                Assert.Throws<LibException>(() => LanMessage.SendText("x", lan.Other));
            }
        }

        [Fact]
        public void SendFile_reaches_the_peer_intact_and_a_cancelled_one_does_not()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var small = Path.Combine(dir, "small.bin");
            var big = Path.Combine(dir, "big.bin");
            var bytes = new byte[300000];
            new Random(1).NextBytes(bytes);
            File.WriteAllBytes(small, bytes);
            File.WriteAllBytes(big, new byte[32 << 20]);
            try
            {
                using (var lan = new LanPair())
                {
                    LanMessage.SendFile(new[] { big }, lan.Other);
                    LanMessage.CancelSendFile(LanMessage.FileTaskManager.SendTask.Keys.Single(), lan.Other);

                    LanMessage.SendFile(new[] { small }, lan.Other);
                    Helpers.WaitFor(() => File.Exists(Received(lan.PeerPort, "small.bin")));
                    Assert.Equal(bytes, File.ReadAllBytes(Received(lan.PeerPort, "small.bin")));
                    Helpers.WaitFor(() => LanMessage.FileTaskManager.SendTask.Count == 0);
                    Thread.Sleep(500);
                    Assert.False(File.Exists(Received(lan.PeerPort, "big.bin")));
                    Assert.False(File.Exists(Received(lan.PeerPort, "big.bin.ipmpart")));
                    Directory.Delete(Received(lan.PeerPort, ""), true);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Init_on_a_taken_port_reports_false_and_throws_nothing()
        {
            using (var taken = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                Assert.False(LanMessage.Init(((IPEndPoint)taken.Client.LocalEndPoint).Port));
                Assert.NotNull(LanMessage.Manager);
                LanMessage.Online("nobody");
                LanMessage.OffLine();
            }
        }
    }
}
