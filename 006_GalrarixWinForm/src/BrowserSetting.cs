/*
 * Holds process-wide settings shared by every browser window: the new-tab activation flag, the
 * debug flag and the addins added to each BaseBrowser. It also keeps a default FrameBrowser that
 * is rebuilt on demand from a factory. InitBrowser has to run and succeed before browsers are
 * created, because it loads Chromium through Bootstrap. SetDefaultBrowser has to come before
 * DefaultBrowser is read.
 */
using Chromium;
using NetDimension.NanUI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;

namespace Galrarix.WinForm
{
    public static class BrowserSetting
    {
        static FrameBrowser _default;
        static Func<FrameBrowser> _default_func;

        public static bool ActiveNewTab { get; set; } = true;
        public static List<IAddin> Addins { get; } = new List<IAddin>();

        public static bool IsDebug { get; set; } = false;
        /// <summary>
        /// Builds the window from the factory and shows it when there is none yet or the last one
        /// was disposed. With no factory set, Invoke throws NullReferenceException.
        /// </summary>
        public static FrameBrowser DefaultBrowser
        {
            get
            {
                if (_default == null || _default.IsDisposed)
                {
                    _default = _default_func.Invoke();
                    _default.ShowActive();
                }
                return _default;
            }
        }
        public static void SetDefaultBrowser(Func<FrameBrowser> _default_func)
        {
            BrowserSetting._default_func = _default_func;
        }
        public static bool InitBrowser(Assembly assembly)
        {
            return LoadNanUIRes(assembly);
        }
        private static bool LoadNanUIRes(Assembly assembly)
        {
            // Sets the UI culture only on the calling thread.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-CN");
            Bootstrap.ApplicationCacheDirectory = Path.GetDirectoryName(typeof(BrowserSetting).Assembly.Location) + @"\fx\cache";
            string errMsg = null;

            // Returns false when Chromium fails to load; the error message is not passed on.
            if (Bootstrap.Load(
                ref errMsg,
                settings =>
                {
                    settings.AcceptLanguageList = "zh-CN; en-US";
                    settings.LogSeverity = Chromium.CfxLogSeverity.Disable;
                    settings.UserAgent = $"Mozilla/5.0 (Windows NT 6.2; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/47.0.2526.80 Safari/537.36 Caldalio";
                }, 
                commandline => {
                    // A fixed scale factor of 1 keeps pages from scaling with the display DPI.
                    commandline.AppendSwitchWithValue("--force-device-scale-factor", "1");
                    commandline.AppendSwitchWithValue("enable-webgl", "1");
                    commandline.AppendSwitchWithValue("ignore-gpu-blacklist", "1");
                }) == false)
            {
                return false;
            }

            // Makes the given assembly's embedded resources reachable under the registered domain.
            Bootstrap.RegisterAssemblyResources(assembly, null, "local.app.example");

            return true;
        }

        /// <summary>
        /// 将配置交给指定类型的静态方法 GetConfig(dynamic config)
        /// </summary>
        public static void GetConfig(Type type, dynamic config)
        {
            // Looks up a static method of any visibility by name. If there is none, GetMethod
            // returns null and the call throws NullReferenceException; if there are several
            // overloads, it throws AmbiguousMatchException.
            type.GetMethod("GetConfig", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, new object[] { config });
        }

        /// <summary>
        /// 将配置交给指定类型的静态方法 GetVoiceConfig(dynamic config)
        /// </summary>
        public static void GetVoiceConfig(Type type, dynamic config)
        {
            type.GetMethod("GetVoiceConfig", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, new object[] { config });
        }
    }
}
