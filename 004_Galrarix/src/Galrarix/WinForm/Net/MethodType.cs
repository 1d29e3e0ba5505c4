/*
 * HTTP request methods; GET is 0 and POST is 1 implicitly.
 */
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;


namespace Galrarix.WinForm.Net
{
    public enum MethodType
    {
        GET,
        POST
    }
}
