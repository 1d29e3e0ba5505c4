/*
 * Delegate types for JS actions, hot-key callbacks by id, and window-message handlers.
 */
using NetDimension.Windows.Imports;

namespace Galrarix.WinForm
{
    public delegate object JsAction();

    public delegate void HotKeyCallbackHandler(int id);

    public delegate void BrowserMessageHandler(WindowsMessages message);
}
