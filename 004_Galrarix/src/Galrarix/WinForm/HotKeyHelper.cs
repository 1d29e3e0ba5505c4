using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Galrarix.WinForm
{
    public static class HotKeyHelper
    {
        /// <summary>
        /// Windows posts WM_HOTKEY to hWnd when a registered combination is pressed.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool RegisterHotKey(
     System.IntPtr hWnd, //要定义热键的窗口的句柄
     int id,             //定义热键ID（不能与其它ID重复）
     int modifiers,      //标识热键是否在按Alt、Ctrl、Shift、Win等键时才会生效
     Keys vk             //定义热键的内容
     );
        [DllImport("user32.dll")]
        private static extern bool UnregisterHotKey(
     System.IntPtr hWnd,//要取消热键的窗口的句柄
     int id             //要取消热键的ID
     );

        /// <summary>
        /// 注册热键
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="modifiers"></param>
        /// <param name="vk"></param>
        /// <param name="id"></param>
        public static bool Regist(System.IntPtr hWnd, int modifiers, Keys vk, int id)
        {
            // False when Windows refuses the registration, for example when the combination is
            // already registered.
            return RegisterHotKey(hWnd, id, modifiers, vk);
        }

        /// <summary>
        /// 销毁热键
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="id"></param>
        public static void UnRegist(System.IntPtr hWnd, int id)
        {
            // The result is ignored, so unregistering an unknown id passes silently.
            UnregisterHotKey(hWnd, id);
        }
    }
}
