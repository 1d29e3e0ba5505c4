using System.IO;
using System.Reflection;
using sytabex.addin;
using Xunit;

namespace sytabex.Tests
{
    /// <summary>The $url object: the addresses, read from urlconfig.json beside the program, writable by pages.</summary>
    public class UrlTests
    {
        [Fact]
        public void UrlsComeFromUrlconfigJsonAndPagesSetThem()
        {
            var chat = App.Chat;
            Assert.Equal("https://worker.caldalio.example", chat.Js("$url", "worker"));
            var kept = JsUrl.instance;
            var file = Path.Combine(App.Dir, "urlconfig.json");
            var testEnv = typeof(JsUrl).Assembly.GetType("sytabex.Config").GetProperty("IsImTestEnv", BindingFlags.Static | BindingFlags.Public);
            File.WriteAllText(file, "{\"melretra\":\"http://127.0.0.1:8080/m\",\"uc\":\"http://127.0.0.1:8080/uc\"}");
            try
            {
                JsUrl.instance = null;
                var url = JsUrl.Instance();
                Assert.Equal("http://127.0.0.1:8080/m", url.melretra);
                Assert.Equal("http://127.0.0.1:8080/uc", url.uc);
                Assert.Equal("https://pdm.caldalio.example", url.pdm);
                Assert.True((bool)testEnv.GetValue(null));
            }
            finally
            {
                JsUrl.instance = kept;
                testEnv.SetValue(null, false);
                File.Delete(file);
            }

            chat.Js("$url", "img", "http://127.0.0.1:9/img");
            Assert.Equal("http://127.0.0.1:9/img", JsUrl.Instance().img);
            Assert.Equal("http://127.0.0.1:9/img", chat.Js("$url", "img"));
            chat.Js("$url", "img", "https://img.caldalio.example");
        }
    }
}
