/*
 * Three host comparers: by IPv4 bytes then port, by nickname through culture-sensitive
 * String.Compare, and by absence mode, which puts present hosts before absent ones in an ascending
 * sort.
 */
using FSLib.IPMessager.Entity;
using System;
using System.Collections.Generic;

namespace IPMessagerNet.Utility
{
    class HostSortComarer_IP : IComparer<Host>
    {
        public int Compare(Host x, Host y)
        {
            // Byte by byte, then by port, so ...9 sorts before ...10.
            var xb = x.HostSub.Ipv4Address.Address.GetAddressBytes();
            var yb = y.HostSub.Ipv4Address.Address.GetAddressBytes();
            for (var i = 0; i < xb.Length && i < yb.Length; i++)
                if (xb[i] != yb[i]) return xb[i] - yb[i];
            return x.HostSub.Ipv4Address.Port - y.HostSub.Ipv4Address.Port;
        }
    }
    class HostSortComarer_Name : IComparer<Host>
    {
        public int Compare(Host x, Host y)
        {
            return String.Compare(x.NickName, y.NickName);
        }
    }

    class HostSortComarer_Status : IComparer<Host>
    {
        public int Compare(Host x, Host y)
        {
            int isAbsent_x = x.IsInAbsenceMode ? 1:0;
            int isAbsent_y = y.IsInAbsenceMode ? 1 : 0;
            // Equal modes give 0; an absent x against a present y gives 1.
            return isAbsent_x - isAbsent_y;
        }
    }
}
