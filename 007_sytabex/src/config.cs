using Galrarix.Melretra;
using Galrarix.WinForm;
using sytabex.addin;
using Newtonsoft.Json;
using Utility = Galrarix.Melretra.Utility;

namespace sytabex
{
    /// <summary>
    /// Static holder for app-wide settings, the chat window and the chat service credentials.
    /// </summary>
    class Config
    {
        /// <summary>
        /// 是否开启im测试环境
        /// </summary>
        public static bool IsImTestEnv { get; set; } = false;
        /// <summary>
        /// 今日制造
        /// </summary>
        public static string ApplicationName { get; set; } = "今日制造";
        public static bool IsIMOnline { get; set; }
        public static FrameBrowser frmChat { get; set; }

        /// <summary>
        /// The token and key are chosen on every read, so toggling IsImTestEnv takes effect without
        /// a restart.
        /// </summary>
        public static string ImAppToken => IsImTestEnv ? "TEST_IM_APP_TOKEN" : "IM_APP_TOKEN";
        public static string ImAppKey => IsImTestEnv ? "TEST_IM_APP_KEY" : "IM_APP_KEY";

        /// <summary>
        /// 刷新配置
        /// </summary>
        public static void RefreshConfig()
        {
            // Settings are stored per user under "melretra_config_" plus the user ID; an empty result
            // leaves the current settings untouched.
            string config = Storge.GetValue("melretra_config_" + Utility.GetLoginInfo().UserID, "");
            if (!string.IsNullOrEmpty(config))
            {
                dynamic configQuery = JsonConvert.DeserializeObject<dynamic>(config);
                // A missing activeNewTab key defaults to true.
                BrowserSetting.ActiveNewTab = (bool)(configQuery?.activeNewTab ?? true);
                BrowserSetting.GetConfig(typeof(WatchFile), configQuery);
                BrowserSetting.GetVoiceConfig(typeof(JsMelretra), configQuery);
            }
        }
    }
}
