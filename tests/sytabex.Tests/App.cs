using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Galrarix.WinForm;
using Newtonsoft.Json;

namespace sytabex.Tests
{
    /// <summary>The program, started once here as "sytabex.exe tester"; the test thread answers its pages.</summary>
    static class App
    {
        public static readonly FrameBrowser Chat;
        public static readonly string Dir = Path.GetDirectoryName(typeof(App).Assembly.Location);

        static App()
        {
            // the cloud IM relay's port for this run
            Environment.SetEnvironmentVariable("CCP_RELAY_PORT", Helpers.FreePort().ToString());
            // the debug switch: Galrarix.Melretra.RunDb.dll beside the program
            var runDb = Path.Combine(Dir, "Galrarix.Melretra.RunDb.dll");
            File.WriteAllText(runDb, "");
            // an account saved by an earlier login, for the header menu
            Storge.SetValue("earlier", "{\"acc\":\"earlier\"}", "logins");
            Helpers.WaitFor(() => Storge.IsSaved);
            // Main runs as a task on a thread of its own, and so do the tasks it starts (TaskScheduler.Current):
            // the channel listener's endless loop on a pool thread would hang the test domain's unload.
            Task.Factory.StartNew(() => typeof(MelretraTray).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "tester" } }),
                CancellationToken.None, TaskCreationOptions.None, new OwnThreadScheduler());
            Find<WindowBrowser>("/testnet.html?ver=1.0.0").Js("win", "close", "ok");
            var login = Find<WindowBrowser>("/login.html?acc=tester");
            login.Js("storge", "setValue", "login", "{\"UserID\":\"u1001\",\"NickName\":\"小张\",\"UserName\":\"张工\",\"CompID\":\"88\",\"CompName\":\"测试机械厂\"}", "");
            login.Js("storge", "setValue", "tester", "{\"acc\":\"tester\"}", "logins");
            login.Js("win", "close", "ok");
            // the UI thread must not use App's statics before this ends
            var chat = Find<FrameBrowser>("/header.html?type=chat");
            Helpers.WaitFor(() => (bool)chat.Invoke(new Func<bool>(() => chat.Visible)) && chat.Scripts().Any(s => s.StartsWith("tab_active")));
            Chat = chat;
            File.Delete(runDb);
            // the domain's unload cannot abort the UI thread while it waits in the message loop's native poll
            AppDomain.CurrentDomain.DomainUnload += (s, e) => Chat.Invoke(new Action(Application.Exit));
        }

        public static T Run<T>(Func<T> func) => (T)Chat.Invoke(func);

        public static T Find<T>(string url) where T : BaseBrowser
        {
            T found = null;
            Helpers.WaitFor(() =>
            {
                try { found = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Url != null && f.Url.ToString().EndsWith(url)); }
                catch (InvalidOperationException) { }
                return found != null;
            });
            return found;
        }

        public static void Executed(this BaseBrowser browser, string script) => Helpers.WaitFor(() => browser.Scripts().Contains(script));

        /// <summary>mono exe args in the test folder; env "K=V".</summary>
        public static Process Spawn(string exe, string args, params string[] env)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, exe) + "\" " + args)
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = Dir };
            foreach (var pair in env) info.EnvironmentVariables[pair.Split('=')[0]] = pair.Substring(pair.IndexOf('=') + 1);
            return Process.Start(info);
        }
    }
}
