using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Galrarix.Melretra.Library;
using Galrarix.WinForm;
using Newtonsoft.Json;
using Xunit;

namespace sytabex.Tests
{
    /// <summary>
    /// The program itself, started once in this process as "sytabex.exe tester" (its Main on an
    /// STA thread); the test thread plays the pages: testnet answers "ok", login stores the user
    /// and the account and answers "ok", the way the call panel would.
    /// </summary>
    static class App
    {
        public const string User = "{\"UserID\":\"u1001\",\"UserMdt\":\"13800000000\",\"NickName\":\"小张\",\"UserName\":\"张工\",\"UserLogo\":\"\",\"CompID\":\"88\",\"CompName\":\"测试机械厂\",\"CompLogo\":\"\",\"Token\":\"t\"}";
        public static readonly FrameBrowser Chat;
        public static readonly string Dir = Path.GetDirectoryName(typeof(App).Assembly.Location);

        static App()
        {
            // the debug switch: Galrarix.Melretra.RunDb.dll beside the program
            // a relay port of these tests for the cloud IM stand-in, also for the processes they start
            Environment.SetEnvironmentVariable("CCP_RELAY_PORT", "25431");
            var runDb = Path.Combine(Dir, "Galrarix.Melretra.RunDb.dll");
            File.WriteAllText(runDb, "");
            var main = new Thread(() => typeof(sytabex.addin.JsUrl).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "tester" } })) { IsBackground = true };
            main.SetApartmentState(ApartmentState.STA);
            main.Start();
            Find<WindowBrowser>("/testnet.html?ver=1.0.0").Js("win", "close", "ok");
            var login = Find<WindowBrowser>("/login.html?acc=tester");
            login.Js("storge", "setValue", "login", User, "");
            login.Js("storge", "setValue", "tester", "{\"acc\":\"tester\"}", "logins");
            login.Js("win", "close", "ok");
            // the UI thread must not touch App's statics before this constructor ends
            var chat = Find<FrameBrowser>("/header.html?type=chat");
            WaitFor(() => (bool)chat.Invoke(new Func<bool>(() => chat.Visible)) && chat.Scripts().Any(s => s.StartsWith("tab_active")));
            Chat = chat;
            File.Delete(runDb);
        }

        public static void Start() { }

        public static T Run<T>(Func<T> func) => (T)Chat.Invoke(func);

        /// <summary>An open window of type T whose page address ends with url.</summary>
        public static T Find<T>(string url) where T : BaseBrowser
        {
            T found = null;
            WaitFor(() =>
            {
                try { found = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Url != null && f.Url.ToString().EndsWith(url)); }
                catch (InvalidOperationException) { }
                return found != null;
            });
            return found;
        }

        public static void WaitFor(Func<bool> condition, int milliseconds = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < milliseconds, "timed out");
                Thread.Sleep(20);
            }
        }

        /// <summary>A page's call of objectName.function(args...).</summary>
        public static object Js(this BaseBrowser browser, string objectName, string function, params object[] args)
            => browser.GlobalObject.Call(objectName, function, JsonConvert.SerializeObject(args));

        public static string[] Scripts(this BaseBrowser browser) => browser.WebBrowser.Scripts;

        /// <summary>Waits until the window has executed the script.</summary>
        public static void Executed(this BaseBrowser browser, string script) => WaitFor(() => browser.Scripts().Contains(script));

        /// <summary>Runs another program of the test folder (mono exe args) and returns it.</summary>
        public static Process Spawn(string exe, string args)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, exe) + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = Dir,
            };
            return Process.Start(info);
        }
    }
}
