/*
 * Puts the application's icon in the notification area after login. The icon has a tooltip built
 * from the logged-in user and a right-click menu to open the chat window, open settings or quit,
 * and a left click restores and activates the chat window. Alerts come in two forms. TwinkleNotify
 * starts or stops a 500 ms timer whose ticks swap the icon with a blank one until the chat window
 * is in the foreground, and FlashWindow flashes the chat window once. Both run on the thread of
 * Config.frmChat, so that form must already have a handle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NetDimension.Windows.Imports;
using sytabex.addin;

namespace sytabex
{
    public class MelretraTray
    {
        /// <summary>
        /// Shared with Program, which hides this icon when the chat window closes during
        /// application exit.
        /// </summary>
        public static NotifyIcon tray = new NotifyIcon();
        /// <summary>
        /// Created on first use by TwinkleNotify and kept afterwards, so its Tick handler is
        /// attached only once.
        /// </summary>
        static Timer msgtimer = null;
        static Icon icon;
        static Icon blankIcon;
        /// <summary>
        /// Tells the tick handler which of icon and blankIcon is showing, so each tick shows the
        /// other.
        /// </summary>
        static bool isBlankIconShown = false;
        [DllImport("user32")]
        static extern long FlashWindow(IntPtr handle, bool bInvert);
        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        public static extern IntPtr GetForegroundWindow();


        /// <summary>
        /// Must run after login, because the tooltip reads the login info, and only once, because
        /// each call adds another MouseClick handler to the shared tray. Both icons are embedded
        /// resources looked up by this class's namespace plus a file name.
        /// </summary>
        public static void InitializeNotify()
        {
            Assembly ass = typeof(MelretraTray).Assembly;
            var iconStream = ass.GetManifestResourceStream(typeof(MelretraTray).Namespace + ".mdyun.ico");
            icon = new Icon(iconStream);
            var blankIconStream = ass.GetManifestResourceStream(typeof(MelretraTray).Namespace + ".null.ico");
            blankIcon = new Icon(blankIconStream);
            tray.Icon = icon;
            tray.Text = GetText();
            tray.Visible = true;
            ContextMenu();
        }

        private static string GetText()
        {
            // The tooltip has three lines: the application name, the user name (or the nick name
            // when it is empty), and the company, cut to the 63 characters NotifyIcon.Text accepts.
            var user = Galrarix.Melretra.Utility.GetLoginInfo();
            var userName = user.UserName;
            if (string.IsNullOrEmpty(userName))
                userName = user.NickName;
            var compName = Convert.ToInt64(user.CompID) > 0 ? user.CompName : "个人用户";
            var text = Config.ApplicationName + Environment.NewLine + userName + Environment.NewLine + compName;
            return text.Length > 63 ? text.Substring(0, 63) : text;
        }

        /// <summary>
        /// 上下文菜单
        /// </summary>
        static void ContextMenu()
        {
            int menuWidth = 130;
            int menuHeight = 30;

            // Entries are kept in display order; IsSplit entries become separators and the others
            // become clickable items.
            var ls = new List<TrayMenuModel>();
            ls.Add(new TrayMenuModel()
            {
                Name = "主窗口",
                _menuType = TrayMenuType.Main
            });
            ls.Add(new TrayMenuModel()
            {
                IsSplit = true
            });
            ls.Add(new TrayMenuModel()
            {
                Name = "设置",
                _menuType = TrayMenuType.Set
            });
            ls.Add(new TrayMenuModel()
            {
                IsSplit = true
            });
            ls.Add(new TrayMenuModel()
            {
                Name = "退出",
                _menuType = TrayMenuType.Quit
            });
            // The height is 3 * 30 + 13 = 103 pixels, of which the three items take 90 and the two
            // 5-pixel separators take 10; AutoSize is off on the menu and every entry, so these
            // fixed sizes hold.
            ContextMenuStrip contextMenu = new ContextMenuStrip()
            {
                AutoSize = false,
                RenderMode = ToolStripRenderMode.Professional,
                Renderer = new ToolStripMenuItemColors() { SelectedItemBrush = System.Drawing.Color.FromArgb(226, 226, 226) },
                BackColor = System.Drawing.Color.White,
                TabStop = false,
                Height = 3 * menuHeight + 13,
                Width = menuWidth,
                Font = new System.Drawing.Font(new System.Drawing.FontFamily("宋体"), 12, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134),
            };


            foreach (var item in ls)
            {
                if (!item.IsSplit)
                {
                    // The menu type goes into Tag so the one shared MenuItemClick handler can tell
                    // the items apart.
                    ToolStripMenuItem menuItem = new ToolStripMenuItem(item.Name, null, MenuItemClick)
                    {
                        Tag = item._menuType,
                        Height = menuHeight,
                        Alignment = ToolStripItemAlignment.Left,
                        AutoSize = false,
                        Width = menuWidth
                    };
                    contextMenu.Items.Add(menuItem);
                }
                else
                {
                    var menuItem = new ToolStripSeparator()
                    {
                        BackColor = System.Drawing.Color.White,
                        AutoSize = false,
                        Width = menuWidth,
                        Height = 5
                    };
                    contextMenu.Items.Add(menuItem);
                }
            }

            // Only the left button is handled here; the right button opens the ContextMenuStrip
            // assigned below.
            tray.MouseClick += (object s, MouseEventArgs e) =>
            {
                if (e.Button == MouseButtons.Left)
                {
                    // A minimized window stays minimized after Show, so its state is restored
                    // first.
                    if (Config.frmChat.WindowState == FormWindowState.Minimized)
                        Config.frmChat.WindowState = FormWindowState.Normal;
                    Config.frmChat.Show();
                    Config.frmChat.Activate();
                }
            };

            tray.ContextMenuStrip = contextMenu;
        }

        static void MenuItemClick(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            // Tag holds a TrayMenuType value; it is turned into its name and parsed back to the
            // enum.
            switch ((TrayMenuType)(Enum.Parse(typeof(TrayMenuType), menuItem.Tag.ToString())))
            {
                case TrayMenuType.Main:
                    Config.frmChat.ShowActive();
                    break;
                case TrayMenuType.Desk:
                    Galrarix.WinForm.BrowserSetting.DefaultBrowser.ShowActive();
                    break;
                case TrayMenuType.Set:
                    Galrarix.WinForm.WebForm.OpenTab(Config.frmChat, Url.ServerFormat(JsUrl.Instance().melretra, "/views/setting.html"), title: "设置", iconclass: "setting");
                    break;
                // Both messaging channels sign out before any form closes. Application.Exit raises
                // FormClosing with ApplicationExitCall, which Program.FormClosing lets through,
                // and Kill then ends the process at once.
                case TrayMenuType.Quit:
                    Galrarix.WinForm.IM.NetMessage.Logout();
                    Galrarix.WinForm.IM.LanMessage.OffLine();
                    Application.Exit();
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 闪烁通知
        /// </summary>
        /// <param name="isTwinkle"></param>
        public static void TwinkleNotify(bool isTwinkle)
        {
            // Invoke runs the body on the chat form's thread, so other threads can call this, and
            // the WinForms Timer it creates ticks on that thread.
            Config.frmChat.Invoke(new Action(() =>
            {
                if (isTwinkle)
                {
                    if (msgtimer == null)
                    {
                        msgtimer = new Timer();
                        //设置触发事件间隔（执行的时间间隔，单位为毫秒 - 此处为0.5秒）
                        msgtimer.Interval = 500;
                        msgtimer.Tick += Msgtimer_Tick;
                    }
                    // Calling again while already flashing leaves the running timer alone.
                    if (!msgtimer.Enabled)
                    {
                        //开启定时器
                        msgtimer.Start();
                    }
                }
                else
                {
                    if (msgtimer != null)
                    {
                        // Stopping puts back the normal icon. isBlankIconShown is not reset, so the
                        // next flash may start on either icon.
                        msgtimer.Stop();
                        tray.Icon = icon;
                    }
                }

            }));
        }
        /// <summary>
        /// 定时提醒事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void Msgtimer_Tick(object sender, EventArgs e)
        {
            //判断当前窗口是否处于激活状态
            if (GetForegroundWindow() != Config.frmChat.Handle)
            {
                //托盘图标闪动

                if (isBlankIconShown)
                {
                    // While the chat window is not in front, each 500 ms tick swaps the two icons,
                    // so the icon blinks once per second.
                    tray.Icon = icon;
                    isBlankIconShown = false;
                }
                else
                {
                    tray.Icon = blankIcon;
                    isBlankIconShown = true;
                }
            }
            else
            {
                // Once the user brings the chat window to the front, flashing stops and the normal
                // icon comes back.
                TwinkleNotify(false);
            }
        }

        /// <summary>
        /// Flashes the chat window's title and taskbar button once by inverting its state, and only
        /// when that window is not already in the foreground.
        /// </summary>
        public static void FlashWindow()
        {
            Config.frmChat.Invoke(new Action(() =>
            {
                var handle = Config.frmChat.Handle;
                if (GetForegroundWindow() != handle)
                {
                    FlashWindow(handle, true);
                }
            }));
        }
    }

    /// <summary>
    /// One tray menu entry as ContextMenu reads it: a separator when IsSplit is set, otherwise a
    /// named item whose _menuType becomes the item's Tag.
    /// </summary>
    class TrayMenuModel
    {
        public string Name { get; set; }

        public TrayMenuType _menuType { get; set; }

        public bool IsSplit { get; set; }
    }
}
