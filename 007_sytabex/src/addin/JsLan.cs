/*
 * Exposes LAN messaging to page script as lan. Constructing it binds the messenger to a free port
 * in 25255–25305 and attaches a static handler that reads proxy announcements from incoming text.
 * searchProxy broadcasts presence notes across that range until a reply sets the shared
 * proxy_port, then reports 1 or 0 to a script callback. startProxy starts a local proxy and
 * answers each host that comes online with the announcement the search side parses.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Galrarix.Melretra;
using Galrarix.WinForm;
using Galrarix.WinForm.IM;
using Newtonsoft.Json;
using NetDimension.NanUI;
using System.Threading;
using FSLib.IPMessager.Entity;
using Utility = Galrarix.Melretra.Utility;

namespace sytabex.addin
{
    [JSObject(JSName = "lan")]
    public class JsLan : IAddin
    {
        /// <summary>
        /// Shared by every instance and both static handlers. -1 means no proxy is known, and the
        /// search loops stop once it becomes 0 or more.
        /// </summary>
        private static int proxy_port = -1;

        /// <summary>
        /// 获取或设置当前插件相关联的浏览器实例
        /// </summary>
        public BaseBrowser Owner { get; set; }

        /// <summary>
        /// 获取当前插件的实例
        /// </summary>
        /// <param name="owner">插件关联的浏览器窗体实例</param>
        /// <returns></returns>
        public IAddin GetInstance(BaseBrowser owner)
        {
            this.Owner = owner;
            return this;
        }

        public JsLan()
        {
            // Ports already held by a local endpoint are skipped, and the loop stops at the first
            // port where Init succeeds. With 25255 busy and 25256 free, the messenger binds 25256.
            var usedipports = Utility.GetUsedIPEndPoint();
            for (int port = 25255; port <= 25305; port++)
            {
                //25255-25305
                if (usedipports.Any(ip => ip.Port == port)) continue;
                if (LanMessage.Init(port)) break;
            }
            LanMessage.Manager.TextMessageReceived += Manager_TextMessageReceived;
        }

        [JSFunction(JSName = "searchProxy")]
        public void SearchProxyServer(string searchComplete)
        {
            new Thread(() =>
            {
                //搜索代理服务器
                for (int i = 1; i <= 5 && proxy_port < 0; i++)
                {
                    for (int port = 25255; port <= 25305 && proxy_port < 0; port++)
                    {
                        // Sends this client's own port to every port in the range. A reply sets
                        // proxy_port through the handler below, which ends both loops within about
                        // five one-second rounds.
                        LanMessage.SendText(string.Format("<online:{0}>", LanMessage.Port), port);
                    }
                    Thread.Sleep(1000);
                }

                try
                {
                    // The callback is skipped when Owner is null or disposed, and any script error
                    // is swallowed.
                    if (!Owner?.IsDisposed ?? false)
                        Owner.ExecuteJavascript(string.Format("{0}({1})", searchComplete, proxy_port < 0 ? 0 : 1));
                }
                catch (Exception) { }
            }).Start();
        }

        private static void Manager_TextMessageReceived(object sender, MessageEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Message.NormalMsg)) return;
            // Matches the text built in LivedHost_HostOnline, e.g.
            // <proxyserver:808><proxycomp:12>. The sender's address and the port are stored as the
            // proxy, and the company id is stored separately.
            var match = Regex.Match(e.Message.NormalMsg, @"<proxyserver:(?<port>\d+)?><proxycomp:(?<comp_id>\d+)?>");
            if (match.Success)
            {
                Storge.SetValue("proxy", new ProxyInfo
                {
                    host = e.Message.HostAddr.Address.ToString(),
                    port = proxy_port = int.Parse(match.Groups["port"].Value)
                }, "");
                Storge.SetValue("proxycompid", match.Groups["comp_id"].Value);
            }
        }

        [JSFunction(JSName = "startProxy")]
        public void StartProxyServer(string userId)
        {
            //已有代理服务器在运行,不再启动
            if (LanMessage.IsOnline(userId)) return;

            // Ports 808–818 are tried in order, and an empty string from Start counts as success.
            // If every port fails, proxy_port keeps its old value.
            for (int port = 808; port <= 818; port++)
            {
                try
                {
                    if (string.IsNullOrEmpty(ProxyServer.Start("caldalio_proxy", port)))
                    {
                        proxy_port = port;
                        break;
                    }
                }
                catch (Exception) { }
            }

            LanMessage.OffLine();
            LanMessage.Online(userId);
            LanMessage.Manager.LivedHost.HostOnline += LivedHost_HostOnline;
        }

        private static void LivedHost_HostOnline(object sender, OnlineHost.HostEventArgs e)
        {
            // Replies only while this process has a proxy port and the host's group name contains
            // 22 letters or digits in a row. The pattern is unanchored, so longer names also
            // match.
            if (proxy_port > 0 && Regex.IsMatch(e.Host.GroupName, @"[a-zA-Z0-9]{22}"))
            {
                LanMessage.SendText(string.Format("<proxyserver:{0}><proxycomp:{1}>", proxy_port, Utility.GetLoginInfo().CompID), e.Host);
            }
        }

        [JSFunction(JSName = "online")]
        public void Online(string userId)
        {
            LanMessage.Online(userId);
        }
    }
}
