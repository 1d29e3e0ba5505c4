/*
 * Sends a batch of messages on the md_sw_to_melretra channel from a separate Galrarix.Peer.exe
 * process, then checks what the chat page is told to run for each one: tabs created, page events
 * raised by name, and the window shown again. The page first subscribes to three event names
 * through md $on, so those messages have a listener. A real part file is written so that its size
 * can come back in the check-in payload.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Xunit;

namespace sytabex.Tests
{
    public class ChannelTests
    {
        [Fact]
        public void EachCodeReachesItsTabOrEvent()
        {
            var chat = App.Chat;
            foreach (var e in new[] { "RewardTool", "swCheckUpdate", "swCheckIn" }) chat.Js("md", "$on", e);
            var part = Path.Combine(App.Dir, "channel part.SLDPRT");
            File.WriteAllText(part, "part");
            var model = JsonConvert.SerializeObject(new { Path = part, Count = 2 });
            // The window is hidden first, so the later Visible assertion shows that one of the
            // messages brought it back.
            App.Run(() => { chat.Hide(); return 0; });
            var messages = new[] { "OpenModulemanage:", "OpenModulemore:", "OpenModuleprodlib:", "OpenModulestandardlib:", "RewardTool:12", "ActiveBrowser:",
                "OpenDrawingStart:a.SLDPRT", "OpenDrawingEnd:" + model, "CheckIn:" + model, "CheckOut:" + model };
            // Each message is wrapped in quotes with its inner quotes escaped, so every JSON
            // payload reaches the peer as a single argument.
            var peer = App.Spawn("Galrarix.Peer.exe", "send md_sw_to_melretra " + string.Join(" ", messages.Select(m => "\"" + m.Replace("\"", "\\\"") + "\"")));
            Assert.True(peer.WaitForExit(20000));

            Helpers.WaitFor(() => chat.Scripts().Any(s => s.StartsWith("tab_create('分组维护','menu_config','")));
            chat.Executed("tab_create('工具箱','icon-sheji','sheji',1,0)");
            chat.Executed("tab_create('外购件','icon-moxing','moxing',1,0)");
            chat.Executed("tab_create('标准件','icon-biaozhunjian','biaozhunjian',1,0)");
            chat.Executed("RewardTool(\"12\")");
            Assert.True(App.Run(() => chat.Visible));
            chat.Executed("swCheckUpdate(\"OpenDrawingStart:a.SLDPRT\")");
            Helpers.WaitFor(() => chat.Scripts().Count(s => s.StartsWith("swCheckUpdate(\"OpenDrawingEnd:{") || s.StartsWith("swCheckUpdate(\"CheckOut:{")) == 2);
            // The part file holds the four characters "part", so the check-in call must report
            // FileSize 4 inside its escaped JSON.
            Assert.Contains("\\\"FileSize\\\":4,", chat.Scripts().Single(s => s.StartsWith("swCheckIn(")));
            File.Delete(part);
        }
    }
}
