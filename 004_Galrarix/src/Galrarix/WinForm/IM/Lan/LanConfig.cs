/*
 * Builds the default messenger client configuration from the static LanPort, which must be set
 * first, with the Windows user name as nickname and an empty group name.
 */
using System;
using IPMessagerNet.Config;

namespace Galrarix.WinForm.IM.Lan
{
    public static class LanConfig
    {
        public static int LanPort { get; set; }

        public static ClientConfig GetDefaultConfig()
        {
            return new ClientConfig
            {
                IPMClientConfig = new FSLib.IPMessager.Entity.Config
                {
                    Port = LanPort,
                    NickName = Environment.UserName,
                    GroupName = ""
                }
            };
        }
    }
}
