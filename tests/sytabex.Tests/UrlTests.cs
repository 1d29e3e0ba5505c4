using System.IO;
using sytabex.addin;
using Xunit;

namespace sytabex.Tests
{
    public class UrlTests
    {
        [Fact]
        public void UrlsComeFromUrlconfigJsonAndPagesSetThem()
        {
            var chat = App.Chat;
            Assert.Equal("https://worker.caldalio.example", chat.Js("$url", "worker"));
            var kept = JsUrl.instance;
            var file = Path.Combine(App.Dir, "urlconfig.json");
            File.WriteAllText(file, "{\"melretra\":\"http://127.0.0.1:8080/melretra\"}");
            JsUrl.instance = null;
            var url = JsUrl.Instance();
            JsUrl.instance = kept;
            File.Delete(file);
            Assert.Equal("http://127.0.0.1:8080/melretra", url.melretra);
            Assert.Equal("https://pdm.caldalio.example", url.pdm);
            chat.Js("$url", "img", "http://127.0.0.1:9/img");
            Assert.Equal("http://127.0.0.1:9/img", JsUrl.Instance().img);
            chat.Js("$url", "img", "https://img.caldalio.example");
        }
    }
}
