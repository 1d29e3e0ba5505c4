/*
 * Reads once, on first use, the working area of the screen holding point (0,0) and the horizontal
 * DPI relative to 96, e.g. 144 DPI gives 1.5.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galrarix.WinForm
{
    public static class Screen
    {
        static Screen()
        {
            var rect = System.Windows.Forms.Screen.GetWorkingArea(Point.Empty);
            Width = rect.Width;
            Height= rect.Height;
            //DPI系数
            DpiRate = Graphics.FromHwnd(IntPtr.Zero).DpiX/96;
        }

        public static int Width  { get; set; }
        public static int Height { get; set; }
        public static float DpiRate { get; set; }
    }
}
