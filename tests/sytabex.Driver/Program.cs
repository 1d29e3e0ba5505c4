// The tray program for the tests, its pages answered as on the call panel (login: "<pid> <address>"
// appended to $SYTABEX_DRIVER_LOG). Then on stdin: "header <item>[/<sub>]", "tray <item>" (clicks),
// "js <object> <function> <json args>" (a call of the chat window's page).
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Galrarix.WinForm;

namespace sytabex.Driver
{
    static class Program
    {
        /// <summary>
        /// The thread is STA because the tray program's WinForms code runs on it.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // As a background thread, the driver does not keep the process alive once the tray
            // program's Main returns.
            new Thread(Drive) { IsBackground = true }.Start();
            // The tray program runs on this thread with the driver's own arguments.
            typeof(MelretraTray).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }

        static T Find<T>(string url) where T : BaseBrowser
        {
            for (; ; Thread.Sleep(20))
            {
                // Last throws when nothing matches, and reading OpenForms while the UI thread
                // changes it can throw too; the loop retries every 20 ms with no limit.
                try { return Application.OpenForms.OfType<T>().Last(f => f.Url != null && f.Url.ToString().Contains(url)); }
                catch (InvalidOperationException) { }
            }
        }

        static void Drive()
        {
            // The test-network page is closed with "ok" before the login page is awaited.
            Find<WindowBrowser>("/testnet.html").GlobalObject.Call("win", "close", "[\"ok\"]");
            var login = Find<WindowBrowser>("/login.html");
            // The process id and login URL are appended to the file named in SYTABEX_DRIVER_LOG.
            File.AppendAllText(Environment.GetEnvironmentVariable("SYTABEX_DRIVER_LOG"), System.Diagnostics.Process.GetCurrentProcess().Id + " " + login.Url + "\n");
            // Substring(5) drops the five characters of "?acc=" and keeps the account.
            var acc = login.Url.Query.Substring(5);
            // The JSON payload is escaped twice, because the argument list is itself a JSON
            // string.
            login.GlobalObject.Call("storge", "setValue", "[\"login\",\"{\\\"UserID\\\":\\\"u2002\\\",\\\"UserName\\\":\\\"driver\\\",\\\"CompID\\\":\\\"0\\\"}\",\"\"]");
            login.GlobalObject.Call("storge", "setValue", "[\"" + acc + "\",\"{\\\"acc\\\":\\\"" + acc + "\\\"}\",\"logins\"]");
            login.GlobalObject.Call("win", "close", "[\"ok\"]");
            var chat = Find<FrameBrowser>("/header.html?type=chat");
            // "ready" on stdout tells the reader that the chat window is up and commands may be
            // sent.
            Console.WriteLine("ready");
            for (string line; (line = Console.ReadLine()) != null;)
            {
                // The split stops at four parts, so the JSON arguments of a js command keep their
                // spaces.
                var words = line.Split(new[] { ' ' }, 4);
                // js calls go straight to the page object, while menu clicks are run on the UI
                // thread through chat.Invoke.
                if (words[0] == "js") chat.GlobalObject.Call(words[1], words[2], words[3]);
                else chat.Invoke(new Action(() =>
                {
                    var path = words[1].Split('/');
                    // "tray" uses the tray icon's menu and "header" uses the chat window's menu;
                    // items are matched by exact text, and a name after / picks a submenu item.
                    var item = (words[0] == "tray" ? MelretraTray.tray.ContextMenuStrip : chat.ContextMenuStrip).Items.OfType<ToolStripMenuItem>().First(i => i.Text == path[0]);
                    (path.Length > 1 ? item.DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == path[1]) : item).PerformClick();
                }));
            }
        }
    }
}
