/*
 * Declares hotkey modifier bits and native entry points into proxy-sdk.dll, which take and return
 * raw pointers.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Galrarix.WinForm
{
    /// <summary>
    /// Each modifier is a separate bit, so combinations OR together, e.g. Control | Shift gives 6.
    /// </summary>
    public enum HotkeyModifiers
    {
        Alt = 1,
        Control = 2,
        Shift = 4,
        Win = 8
    }

    /// <summary>
    /// Callers must marshal name and argument strings into native memory themselves.
    /// </summary>
    internal static class ProxySdk
    {
        [DllImport("proxy-sdk.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "Start")]
        public static extern IntPtr Start(IntPtr name, IntPtr args);

        [DllImport("proxy-sdk.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "Stop")]
        public static extern IntPtr Stop(IntPtr name);

        [DllImport("proxy-sdk.dll", EntryPoint = "Version")]
        public static extern IntPtr Version();
    }
}
