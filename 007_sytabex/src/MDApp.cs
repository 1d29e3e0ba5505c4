/*
 * Declares three enums with explicit values: tray menu entries, account menu entries and watch
 * states, where Ignore is -1.
 */
using System.Windows.Forms;
using System.Security.Cryptography;
using Galrarix.WinForm;
using Galrarix.Melretra.Library;
using Newtonsoft.Json;
using Galrarix.WinForm.Net;

namespace sytabex
{
    enum TrayMenuType { Main = 0, Desk = 1, Quit = 2, Set = 3 }
    public enum MenuType { Separator = 0, SwichUser = 1, OtherUser = 2, Quit = 3, ChangePassword = 4 }
    enum WatchState { Ignore = -1, Edit = 1, Upload = 2 };
}
