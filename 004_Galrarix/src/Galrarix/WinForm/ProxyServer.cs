/*
 * Starts and stops a named proxy through ProxySdk, passing the name and command as ANSI strings in
 * unmanaged memory and returning ProxySdk's ANSI reply as a string. The port overload builds an
 * http command listening on all interfaces. Stop uses the name from the most recent Start.
 */
using System;
using System.Runtime.InteropServices;

namespace Galrarix.WinForm
{
    public static class ProxyServer
    {
        public static IntPtr ProxyName { get; private set; }

        public static string Start(string proxy_name, int port)
        {
            return Start(proxy_name, string.Format("http -t tcp -p 0.0.0.0:{0}", port));
        }

        public static string Start(string proxy_name,string proxy_cmd)
        {
            ProxyName = Marshal.StringToHGlobalAnsi(proxy_name);
            var result = ProxySdk.Start(ProxyName, Marshal.StringToHGlobalAnsi(proxy_cmd));
            return Marshal.PtrToStringAnsi(result);
        }

        public static void Stop()
        {
            ProxySdk.Stop(ProxyName);
        }
    }
}
