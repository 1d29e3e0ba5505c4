/*
 * Exercises LAN messaging between this test process and a peer process run under mono. LanPair
 * brings both sides online and waits until each one lists the other. Each test then drives the
 * peer by writing command lines to its standard input and checks the lines it prints. Every
 * LanMessage call is static, so all tests go through the same process-wide members (Init, Online,
 * Manager, FileTaskManager).
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using Galrarix.WinForm.IM;
using Xunit;

namespace Galrarix.Tests
{
    public class LanMessageTests
    {
        /// <summary>This process and a peer process, each online on the first free port of the range.</summary>
        sealed class LanPair : IDisposable
        {
            /// <summary>
            /// Fresh GUID suffixes keep host names from different tests and runs apart, so a
            /// leftover host is never taken for this test's peer.
            /// </summary>
            public readonly string Me = "me" + Guid.NewGuid().ToString("N"), Other = "peer" + Guid.NewGuid().ToString("N");
            public readonly PeerProcess Peer;
            public readonly int PeerPort;

            public LanPair()
            {
                // The loop body is empty because all the work is in the condition. It tries ports
                // 25255 through 25305 in turn and stops at the first one where Init returns true.
                for (var port = 25255; port <= 25305 && !LanMessage.Init(port); port++) { }
                LanMessage.Online(Me);
                Peer = new PeerProcess("lan", Other);
                // The peer's first line is "ready <port>". For example, "ready 25256" gives
                // PeerPort 25256, which the text test later compares with the sender endpoint of
                // the peer's message.
                PeerPort = int.Parse(Peer.ReadLine().Substring("ready ".Length));
                // Both directions are confirmed before any test runs: first this side must list
                // the peer, then the peer must print that it saw this host.
                Helpers.WaitFor(() => LanMessage.IsOnline(Other));
                Assert.Equal("host " + Me, PeerLine("host " + Me));
            }

            /// <summary>The first peer line starting with the prefix, or null.</summary>
            public string PeerLine(string prefix)
            {
                string line;
                // Lines without the prefix are skipped. The result is null once
                // PeerProcess.ReadLine gives null, which happens after 15 s without output.
                while ((line = Peer.ReadLine()) != null && !line.StartsWith(prefix)) { }
                return line;
            }

            public void Dispose() => Peer.Dispose();
        }

        [Fact]
        public void Two_processes_see_each_other_and_exchange_text_both_ways()
        {
            using (var lan = new LanPair())
            {
                // Sending a second time must return a larger value than the first send. That
                // orders the two calls.
                var first = LanMessage.SendText("hello peer", lan.Other);
                Assert.True(LanMessage.SendText("again", lan.Other) > first);
                // The peer prints "text <sender ip:port> <message>", and the port shown is this
                // process's LanMessage.Port.
                Assert.Equal("text 127.0.0.1:" + LanMessage.Port + " hello peer", lan.PeerLine("text "));

                string text = null;
                IPEndPoint sender = null;
                // The handler is attached only after the outgoing check, and before the peer is
                // told to answer, so it catches only the reply.
                LanMessage.Manager.TextMessageReceived += (s, e) => { sender = e.Message.HostAddr; text = e.Message.NormalMsg; };
                // The peer command is "text <receiver> <message>".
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
                // The "offline" command makes the peer leave the LAN. This side then drops it from
                // its host list.
                lan.Peer.Process.StandardInput.WriteLine("offline");
                Helpers.WaitFor(() => !LanMessage.IsOnline(lan.Other));
                // Sending to a host that is no longer listed throws LibException instead of
                // returning.
                Assert.Throws<LibException>(() => LanMessage.SendText("x", lan.Other));
            }
        }

        [Fact]
        public void SendFile_offers_the_files_and_a_cancel_drops_the_task()
        {
            var big = Path.GetTempFileName();
            // 32 << 20 is 33,554,432 bytes, a zero-filled 32 MiB file. The same size must come
            // back as the task's FileSize.
            File.WriteAllBytes(big, new byte[32 << 20]);
            var received = "";
            try
            {
                using (var lan = new LanPair())
                {
                    // The peer keeps received files under its own port number. The finally block
                    // deletes that folder.
                    received = Path.Combine(Path.GetTempPath(), "IPMessager", lan.PeerPort.ToString());
                    LanMessage.SendFile(new[] { big }, lan.Other);
                    // After one SendFile there is exactly one send task. Its key is what
                    // CancelSendFile takes, and its value lists the offered files.
                    var task = LanMessage.FileTaskManager.SendTask.Single();
                    Assert.Equal(32 << 20, task.Value.Single().FileSize);
                    LanMessage.CancelSendFile(task.Key, lan.Other);
                    Assert.Empty(LanMessage.FileTaskManager.SendTask);
                }
            }
            finally
            {
                // Runs even when an assertion fails, so the 32 MiB temp file never stays behind.
                File.Delete(big);
                // what the peer fetched before the cancel
                if (Directory.Exists(received)) Directory.Delete(received, true);
            }
        }
    }
}
