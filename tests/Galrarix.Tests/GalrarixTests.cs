/*
 * Tests of the Galrarix.WinForm helpers: the Storge key-value store, LocalChannel messaging with a
 * second process started through PeerProcess, zip extraction and the MD5 helpers. Keys, groups and
 * channel names carry a fresh GUID so that runs and processes do not see one another's data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galrarix.WinForm;
using Galrarix.WinForm.Net;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Galrarix.Tests
{
    public class GalrarixTests
    {
        [Fact]
        public void Storge_keeps_plain_typed_and_grouped_values()
        {
            var id = Guid.NewGuid().ToString("N");
            Storge.SetValue("plain" + id, "v1");
            Storge.SetValue("size" + id, new Size(3, 4));
            Assert.Equal("v1", Storge.GetValue("plain" + id));
            Assert.Equal(new Size(3, 4), Storge.GetValue<Size>("size" + id));
            // A key never set reads as null rather than throwing.
            Assert.Null(Storge.GetValue("missing" + id));

            // The keys k0 to k2 repeat across runs, but the group name is unique, so each run
            // works only on its own three entries.
            for (var i = 0; i < 3; i++) Storge.SetValue("k" + i, "value" + i, "group" + id);
            // Grouped writes are saved in the background; reading before IsSaved could miss them.
            Helpers.WaitFor(() => Storge.IsSaved);
            // Newest first, paged.
            Assert.Equal(new[] { "value2", "value1" }, Storge.GetValues("group" + id, 1, 2).Select(x => x.Value));
            var last = Storge.GetValues("group" + id, 2, 2).Single();
            Assert.Equal("k0", last.Key);

            Storge.Remove(last.ID);
            // After k0 is removed by ID and k1 is set to an empty value, only k2 is left in the
            // group.
            Storge.SetValue("k1", "", "group" + id);
            Helpers.WaitFor(() => Storge.IsSaved);
            Assert.Equal(new[] { "k2" }, Storge.GetValues("group" + id).Select(x => x.Key));
        }

        [Fact]
        public void LocalChannel_delivers_back_to_back_messages_to_another_process()
        {
            var channel = "test_" + Guid.NewGuid().ToString("N");
            // A send still waiting for its listener holds up no send to another channel.
            var late = new ManualResetEventSlim();
            // No listener exists on this channel yet; with timeout -1 the send waits until one
            // appears and then calls late.Set.
            LocalChannel.SendMessage(channel + "late", "late", -1, late.Set);
            using (var peer = new PeerProcess("listen", channel))
            {
                Assert.Equal("ready", peer.ReadLine());
                // The async form retries until the listener is up.
                var done = new ManualResetEventSlim();
                LocalChannel.SendMessage(channel, new { code = 7 }, 5000, done.Set);
                Assert.True(done.Wait(10000));
                // The blocking form returns true once the listener has the message; all six must
                // arrive in order behind the first one.
                for (var i = 0; i < 6; i++) Assert.True(LocalChannel.SendMessage(channel, "m" + i));
                var lines = Enumerable.Range(0, 7).Select(_ => peer.ReadLine()).ToList();
                // The peer prints each message as JSON, so strings come back quoted and the
                // anonymous object as {"code":7}.
                Assert.Equal(new[] { "{\"code\":7}", "\"m0\"", "\"m1\"", "\"m2\"", "\"m3\"", "\"m4\"", "\"m5\"" }, lines);
            }
            using (var peer = new PeerProcess("listen", channel + "late"))
            {
                // Starting a listener on the late channel lets the send still waiting from the
                // start complete.
                Assert.True(late.Wait(10000));
            }

            var failed = new ManualResetEventSlim();
            // With no listener and a 200 ms timeout, the fifth argument, the failure callback,
            // fires instead of the success callback.
            LocalChannel.SendMessage(channel + "none", "x", 200, null, failed.Set);
            Assert.True(failed.Wait(5000));
        }

        [Fact]
        public void LocalChannel_listens_for_messages_from_another_process()
        {
            var channel = "test_" + Guid.NewGuid().ToString("N");
            var received = new List<object>();
            // Listen's endless loop runs on TaskScheduler.Current: on a thread of its own Mono can
            // abort it when the test domain unloads; on a pool thread blocked in WaitForConnection
            // the unload (and the runner) hangs.
            Task.Factory.StartNew(() => LocalChannel.Listen(channel, msg => { lock (received) received.Add(msg); }),
                CancellationToken.None, TaskCreationOptions.None, new OwnThreadScheduler()).Wait();
            using (var peer = new PeerProcess("send", channel, "a", "b", "c", "d"))
            {
                // The peer exits with 1 if any SendMessage returns false, so exit code 0 means all
                // four were delivered.
                Assert.True(peer.Process.WaitForExit(15000));
                Assert.Equal(0, peer.Process.ExitCode);
            }
            // Delivery happens on the listening thread, so the test polls for up to about five
            // seconds before comparing.
            for (var i = 0; i < 100 && received.Count < 4; i++) Thread.Sleep(50);
            Assert.Equal(new object[] { "a", "b", "c", "d" }, received);
        }

        [Fact]
        public void ExtractZip_opens_a_password_protected_archive()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var zip = Path.Combine(dir, "a.zip");
            using (var zs = new ZipOutputStream(File.Create(zip)) { Password = "pw" })
            {
                zs.PutNextEntry(new ZipEntry("sub/file.txt"));
                var bytes = System.Text.Encoding.UTF8.GetBytes("hello");
                zs.Write(bytes, 0, bytes.Length);
            }
            // The final true makes ExtractZip delete the archive after extracting it, as the
            // File.Exists check confirms.
            Utility.ExtractZip(zip, Path.Combine(dir, "out"), "pw", true);
            Assert.Equal("hello", File.ReadAllText(Path.Combine(dir, "out", "sub", "file.txt")));
            Assert.False(File.Exists(zip));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void Hashes_are_md5_of_text_and_files()
        {
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Utility.GetMD5Hash("abc"));
            Assert.Equal("kAFQmDzST7DWlj99KOF/cg==", Utility.GetMD5Base64("a", "bc"));
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "abc");
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Utility.GetFileHash(file));
            File.Delete(file);
            // A missing file gives an empty string rather than an exception.
            Assert.Equal("", Utility.GetFileHash(file));
        }
    }
}
