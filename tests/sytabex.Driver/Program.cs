// The tray program run in this process for the cross-process tests, driven the way a person drives
// its call panels: testnet answers "ok"; the login page of the account in its address stores a user
// and the account and answers "ok". Each login page address is appended to the file named by
// SYTABEX_DRIVER_LOG as "<pid> <address>". Then lines on stdin:
//   header <item>[/<sub item>]    clicks an item of the chat window's header menu
//   tray <item>                   clicks an item of the tray menu
//   js <object> <function> <json array>   a call of the chat window's page
//   scripts                       prints the scripts the chat window executed, one "js <script>"
//                                 a line, then "end"
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Galrarix.WinForm;
using Newtonsoft.Json;

namespace sytabex.Driver
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            new Thread(Drive) { IsBackground = true }.Start();
            typeof(sytabex.addin.JsUrl).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }

        static T Find<T>(string url) where T : BaseBrowser
        {
            while (true)
            {
                try
                {
                    var found = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Url != null && f.Url.ToString().Contains(url));
                    if (found != null) return found;
                }
                catch (InvalidOperationException) { }
                Thread.Sleep(20);
            }
        }

        static void Drive()
        {
            Find<WindowBrowser>("/testnet.html").GlobalObject.Call("win", "close", "[\"ok\"]");
            var login = Find<WindowBrowser>("/login.html");
            File.AppendAllText(Environment.GetEnvironmentVariable("SYTABEX_DRIVER_LOG"), System.Diagnostics.Process.GetCurrentProcess().Id + " " + login.Url + "\n");
            var acc = login.Url.Query.Substring("?acc=".Length);
            login.GlobalObject.Call("storge", "setValue", JsonConvert.SerializeObject(new[] { "login", "{\"UserID\":\"u2002\",\"UserName\":\"driver\",\"CompID\":\"0\"}", "" }));
            login.GlobalObject.Call("storge", "setValue", JsonConvert.SerializeObject(new[] { acc, "{\"acc\":\"" + acc + "\"}", "logins" }));
            login.GlobalObject.Call("win", "close", "[\"ok\"]");
            var chat = Find<FrameBrowser>("/header.html?type=chat");
            Console.WriteLine("ready");
            for (string line; (line = Console.ReadLine()) != null;)
            {
                var words = line.Split(new[] { ' ' }, 4);
                if (words[0] == "scripts")
                {
                    foreach (var script in chat.WebBrowser.Scripts) Console.WriteLine("js " + script.Replace("\n", " "));
                    Console.WriteLine("end");
                    continue;
                }
                if (words[0] == "js")
                {
                    chat.GlobalObject.Call(words[1], words[2], words[3]);
                    continue;
                }
                var path = words[1].Split('/');
                chat.Invoke(new Action(() =>
                {
                    var items = (words[0] == "tray" ? MelretraTray.tray.ContextMenuStrip : chat.ContextMenuStrip).Items;
                    var item = items.OfType<ToolStripMenuItem>().First(i => i.Text == path[0]);
                    if (path.Length > 1) item = item.DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == path[1]);
                    item.PerformClick();
                }));
            }
        }
    }
}
