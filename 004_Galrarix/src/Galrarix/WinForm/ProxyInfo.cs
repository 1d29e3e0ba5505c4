/*
 * Proxy settings that NetFile.SetProxy copies field by field into the XLSdk proxy structure.
 */
namespace Galrarix.WinForm
{
    public class ProxyInfo
    {
        public string userId { get; set; }
        public string password { get; set; }
        public string host { get; set; }
        public int port { get; set; }
        public ProxyType proxyType { get; set; } = ProxyType.HTTP;
    }
}
