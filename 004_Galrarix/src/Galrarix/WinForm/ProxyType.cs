/*
 * Proxy kinds with explicit codes 1 and 3; no value 2 exists.
 */
namespace Galrarix.WinForm
{
    public enum ProxyType
    {
        HTTP = 1,
        SOCK5 = 3
    }
}
