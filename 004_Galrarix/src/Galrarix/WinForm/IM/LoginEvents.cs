/*
 * Forwards SDK connection success and connection errors to NetMessage's login-state event as a
 * state code.
 */
using Net;
using CCPDemo_CSharp;

namespace Galrarix.WinForm.IM
{
    public class LoginEvents : ILoginInterface
    {
        public void onConnected() => NetMessage.RaiseLoginStateChangedEvent(ECConnectStateCode.State_ConnectSuccess);
        public void onConnectError(ECConnectState reason) => NetMessage.RaiseLoginStateChangedEvent(reason.code);
    }
}
