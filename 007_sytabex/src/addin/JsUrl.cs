/*
 * Holds the service base addresses that script reads as $url properties and that Url uses on the
 * C# side. Instance lazily builds one shared object from urlconfig.json in the startup folder. It
 * falls back to the built-in defaults when the file is missing or unreadable as JSON, then sets
 * Config.IsImTestEnv from the result.
 */
using Newtonsoft.Json;
using Galrarix.Melretra.Library;
using Galrarix.WinForm;
using NetDimension.NanUI;
using System.IO;

namespace sytabex.addin
{
    [JSObject(JSName = "$url")]
    public class JsUrl : IAddin
    {
        public static JsUrl instance;
        [JSProperty(JSName = "img")]
        public string img { get; set; } = "https://img.caldalio.example";
        [JSProperty(JSName = "rs")]
        public string rs { get; set; } = "https://rs.caldalio.example";
        [JSProperty(JSName = "downs3")]
        public string downs3 { get; set; } = "https://downs3.caldalio.example";
        [JSProperty(JSName = "pdmapi")]
        public string pdmapi { get; set; } = "https://pdmapi.caldalio.example";
        [JSProperty(JSName = "melretra")]
        public string melretra { get; set; } = "https://melretra.caldalio.example";
        [JSProperty(JSName = "pdm")]
        public string pdm { get; set; } = "https://pdm.caldalio.example";
        [JSProperty(JSName = "worker")]
        public string worker { get; set; } = "https://worker.caldalio.example";
        [JSProperty(JSName = "uc")]
        public string uc { get; set; } = "https://uc.caldalio.example";
        [JSProperty(JSName = "local")]
        public string local { get; set; } = "http://local.app.example/web";

        private JsUrl() { }

        /// <summary>
        /// 获取url的配置实例
        /// </summary>
        /// <returns></returns>
        public static JsUrl Instance()
        {
            // Only the first call reads the file, and later calls return the cached object.
            if (instance == null)
            {
                string filename = Path.Combine(Common.StartupPath, "urlconfig.json");
                if (File.Exists(filename))
                {
                    // A parse failure leaves instance null, which the check below replaces with
                    // defaults.
                    try { instance = JsonConvert.DeserializeObject<JsUrl>(File.ReadAllText(filename)); }
                    catch { }
                }
                else
                {
                    instance = new JsUrl();
                }
                if (instance == null) instance = new JsUrl();
                // The test environment is chosen when the melretra address does not contain the
                // text "melretra".
                Config.IsImTestEnv = !instance.melretra.Contains("melretra");
            }
            return instance;
        }

        /// <summary>
        /// 插件所属浏览器窗体实例
        /// </summary>
        public BaseBrowser Owner { get; set; }

        /// <summary>
        /// 获取当前插件的实例
        /// </summary>
        /// <param name="owner">插件关联的浏览器窗体实例</param>
        /// <returns></returns>
        public IAddin GetInstance(BaseBrowser owner)
        {
            // Returns this object for every browser and leaves Owner unset.
            return this;
        }
    }

    class Url
    {
        private const string Local = "{0}/{1}.html{2}";
        private const string Server = "{0}{1}";
        #region 帮助方法

        /// <summary>
        /// LocalFormat("login", "?id=1") gives &lt;local&gt;/login.html?id=1, so the query must
        /// bring its own leading ?.
        /// </summary>
        public static string LocalFormat(string url_name, string url_query = "")
        {
            return string.Format(Local, JsUrl.Instance().local, url_name, url_query);
        }

        public static string ServerFormat(string sub_domain, string url_subfix = "")
        {
            // Plain concatenation with no separator, so any needed / must be in the suffix.
            return string.Format(Server, sub_domain, url_subfix);
        }

        #endregion
    }
}
