using FSLib.IPMessager.Entity;
using System;
using System.Collections.Generic;

namespace IPMessagerNet.Utility
{
    class HostSortComarer_IP : IComparer<Host>
    {
        public int Compare(Host x, Host y)
        {
            return String.Compare(x.HostSub.Ipv4Address.ToString(),y.HostSub.Ipv4Address.ToString());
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
            // Present hosts sort before absent ones; two hosts in the same mode return 0.
            return isAbsent_x - isAbsent_y;
        }
    }
}
