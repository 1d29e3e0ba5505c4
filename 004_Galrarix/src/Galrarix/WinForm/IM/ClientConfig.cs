/*
 * Subclasses the IPMessagerNet client configuration unchanged and adds no members.
 */
using IPMessagerNet.Config;

namespace Galrarix.WinForm.IM
{
    public class ClientConfig : global::IPMessagerNet.Config.ClientConfig
    {

    }
}
