using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Xunit;

namespace sytabex.Tests
{
    /// <summary>The add-in's codes on md_sw_to_melretra, sent from another process.</summary>
    public class ChannelTests
    {
        static void Send(params string[] messages)
        {
            using (var peer = App.Spawn("Galrarix.Peer.exe", "send md_sw_to_melretra " + string.Join(" ", messages.Select(m => "\"" + m.Replace("\"", "\\\"") + "\""))))
            {
                Assert.True(peer.WaitForExit(20000));
                Assert.Equal(0, peer.ExitCode);
            }
        }

        [Fact]
        public void EachCodeReachesItsTabOrEvent()
        {
            var chat = App.Chat;
            foreach (var e in new[] { "RewardTool", "swCheckUpdate", "swCheckIn" }) chat.Js("md", "$on", e);
            var part = Path.Combine(App.Dir, "channel part.SLDPRT");
            File.WriteAllText(part, "part");
            var model = JsonConvert.SerializeObject(new { Path = part, ConfigName = "默认", Count = 2 });

            App.Run(() => { chat.Hide(); return 0; });
            Send("OpenModulemanage:", "OpenModulemore:", "OpenModuleprodlib:", "OpenModulestandardlib:", "RewardTool:12", "ActiveBrowser:",
                "OpenDrawingStart:a.SLDPRT", "OpenDrawingEnd:" + model, "CheckIn:" + model, "CheckOut:" + model);

            App.WaitFor(() => chat.Scripts().Any(s => s.StartsWith("tab_create('分组维护','menu_config','")));
            chat.Executed("tab_create('工具箱','icon-sheji','sheji',1,0)");
            chat.Executed("tab_create('外购件','icon-moxing','moxing',1,0)");
            chat.Executed("tab_create('标准件','icon-biaozhunjian','biaozhunjian',1,0)");
            chat.Executed("RewardTool(\"12\")");
            Assert.True(App.Run(() => chat.Visible));
            chat.Executed("swCheckUpdate(\"OpenDrawingStart:a.SLDPRT\")");
            App.WaitFor(() => chat.Scripts().Count(s => s.StartsWith("swCheckUpdate(\"OpenDrawingEnd:{") || s.StartsWith("swCheckUpdate(\"CheckOut:{")) == 2);
            var checkIn = chat.Scripts().Single(s => s.StartsWith("swCheckIn("));
            var result = Newtonsoft.Json.Linq.JObject.Parse(JsonConvert.DeserializeObject<string>(checkIn.Substring(10, checkIn.Length - 11)));
            Assert.Equal(part, (string)result["FilePath"]);
            Assert.Equal(4L, (long)result["FileSize"]);
            Assert.Equal(2, (int)result["Count"]);
        }
    }
}
