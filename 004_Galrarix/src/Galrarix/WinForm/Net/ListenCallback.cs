/*
 * Callback taking one untyped object argument that handlers must cast themselves.
 */
namespace Galrarix.WinForm.Net
{
    public delegate void ListenCallbackHander(object arg);
}
