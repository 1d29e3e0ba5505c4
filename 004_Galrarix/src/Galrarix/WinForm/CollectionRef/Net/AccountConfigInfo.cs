/*
 * Carries login settings: token, key and user name are set by callers, while the auth type is
 * always normal auth and the password always empty.
 */
using CCPDemo_CSharp;

namespace Galrarix.WinForm.CollectionRef.Net
{
    public class AccountConfigInfo
    {
        string _userName;
        public string appToken { get; set; }
        public string appKey { get; set; }
        public string userName { get { return _userName; } set { _userName = value; } }
        public CCPDemo_CSharp.LoginAuthType authType { get { return LoginAuthType.LoginAuthType_NormalAuth; } }
        public string password { get { return ""; } }
    }
}
