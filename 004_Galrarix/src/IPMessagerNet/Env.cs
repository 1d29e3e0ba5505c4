using FSLib.IPMessager;
using IPMessagerNet.Config;

namespace IPMessagerNet
{
    /// <summary>
    /// The process-wide messenger client and the configuration it is built from.
    /// </summary>
    public static class Env
    {
        public static ClientConfig ClientConfig { get; set; }
        public static bool IsRunning { get; set; }
        public static IPMClient IPMClient { get; set; }

        public static void Init()
        {
            if (IPMClient == null && ClientConfig != null && !IsRunning)
            {
                IPMClient = new IPMClient(ClientConfig.IPMClientConfig);
            }
            IsRunning = true;
        }
    }
}
