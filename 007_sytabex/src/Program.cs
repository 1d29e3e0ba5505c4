/*
 * Starts the desktop client. After browser setup, a single-instance check and an upgrade check, it
 * registers script add-ins, runs a network test page and a login page, then builds the chat window
 * and runs the message loop on it. The chat window and every default browser window get the same
 * wiring: closing behaviour, a header context menu, and closing of that menu on browser input. A
 * local channel listener turns text commands from other processes into tabs, events or window
 * activation. The file also holds ToolStripMenuItemColors, the renderer the tray menu uses for its
 * flat white look.
 */
using Galrarix.Melretra;
using NetDimension.NanUI;
using NetDimension.VisualBasic.PowerPacks;
using NetDimension.Windows.Imports;
using System;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Galrarix.Melretra.Library;
using Galrarix.WinForm;
using Galrarix.WinForm.Net;
using Newtonsoft.Json;
using sytabex.addin;
using Galrarix.WinForm.IM;
using System.Drawing;
using System.Collections.Generic;
using Utility = Galrarix.Melretra.Utility;

namespace sytabex
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Visual styles and the text rendering default must be set before any form is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // When browser setup reports failure, Main returns without showing anything.
            if (BrowserSetting.InitBrowser(Assembly.GetExecutingAssembly()))
            {
                // isrun is true only when this call created the named mutex, that is, when no
                // other instance holds it.
                var mutex = new System.Threading.Mutex(true, Common.ProcessName, out bool isrun);
                if (!isrun)
                {
                    // A second start hands over to the running instance: there InitLocalChannel
                    // handles "ActiveBrowser:" and brings its chat window forward, and this
                    // process then ends.
                    LocalChannel.SendMessage("md_sw_to_melretra", "ActiveBrowser:");
                    Process.GetCurrentProcess().Kill();
                    return;
                }

                // Pending upgrade packages take priority: the upgrade program is started and this
                // instance returns before login.
                if (UpgradeMelretraApplication())
                {
                    return;
                }

                BrowserSetting.IsDebug = Utility.IsAllowDebug();
                // Add-ins are registered here, before any browser window below is created.
                BrowserSetting.Addins.AddRange(new IAddin[] {
                        JsUrl.Instance(),
                        new JsLan(),
                        new JsNetMessage(),
                        new JsMelretra(),
                        new JsSwConfig(),
                    });

                // The first command-line argument, if any, goes to the login page as the account,
                // else an empty string. Because of the short-circuit, the login page only opens
                // after the network test returns "ok".
                if (!TestNetEnviroment() || !LoginAndRun(args?.Length > 0 ? args[0] : ""))
                {
                    Application.Exit();
                    return;
                }

                // LoginAndRun blocks in Application.Run, so this keeps the mutex reachable, and
                // held, until the message loop ends.
                GC.KeepAlive(mutex);
            }
        }

        /// <summary>
        /// 升级Sjb应用程序
        /// </summary>
        static bool UpgradeMelretraApplication()
        {
            // Upgrade packages are .zip files in upgrade\melretra\ under the startup folder; a
            // missing folder or no zip means no upgrade.
            var startPath = Application.StartupPath;
            var path = startPath + @"\upgrade\melretra\";//程序升级文件路径
            if (Directory.Exists(path))
            {
                var files = Directory.GetFiles(path, "*.zip");
                if (files?.Length > 0)
                {
                    Utility.RunProcess(startPath + @"\upgrade.exe", true);
                    return true;
                }

            }
            return false;

        }


        /// <summary>
        /// 检查网络环境
        /// </summary>
        static bool TestNetEnviroment()
        {
            // The test page hands back a string; only the exact value "ok" counts as success, and
            // anything else, null included, fails.
            string ret = WebForm.OpenWindow(Url.LocalFormat("testnet", "?ver=" + Application.ProductVersion), "检测网络环境", 220, 80, false);

            if (ret == "ok")
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// 登录并开启
        /// </summary>
        static bool LoginAndRun(string acc = "")
        {
            // As with the network test, only the result "ok" lets startup continue.
            string ret = WebForm.OpenWindow(Url.LocalFormat("login", "?acc=" + acc), Config.ApplicationName, 380, 550, false);

            if (ret != "ok")
            {
                return false;
            }

            // The chat window loads the header page plus four tab pages, each created hidden. It
            // is stored in Config.frmChat, which the tray code and the local-channel listener use.
            Config.frmChat = new FrameBrowser(Url.LocalFormat("header", "?type=chat"), 70, new InitUrl[] {
                         new InitUrl(Url.ServerFormat(JsUrl.Instance().melretra, "/views/message.html"),"会话","./library/img/huihua.png","sessionChat",show:false,btnHeight:90),
                         new InitUrl(Url.ServerFormat(JsUrl.Instance().melretra, "/views/userresource.html"),"联系人","./library/img/lianxiren.png","sessionBook",show:false,btnHeight:90,isCenter:true),
                         new InitUrl(Url.ServerFormat(JsUrl.Instance().melretra, "/views/groupresource.html"),"团队","./library/img/tuandui.png","sessionGroup",show:false, btnHeight:90,isCenter:true),
                         new InitUrl(Url.ServerFormat(JsUrl.Instance().pdm, "/#/resource"),"资料库","./library/img/ziliao.png","sessionFiles",show:false, btnHeight:90,isCenter:true)

                     })
            {
                MinimumSize = new System.Drawing.Size(800, 550),
                Size = new System.Drawing.Size(920, 650),
                Text = "会话",
                StartPosition = FormStartPosition.CenterParent,

            };

          

            // When the user closes the chat window it is only hidden; see FormClosing.
            Config.frmChat.FormClosing += FormClosing;

            // Hot-key ids are looked up in HotKeyManage.keyActions; an unknown id or a null action
            // does nothing.
            Config.frmChat.OnHotKeyPress += (id) =>
            { 
                Action ac; 
                if (HotKeyManage.keyActions.TryGetValue(id, out ac))
                { 
                    ac?.Invoke();
                } 
            };

            // A header menu is attached only when the window has no context menu of its own.
            if (Config.frmChat.ContextMenuStrip == null)
            {
                var headerMenu = new HeaderMenu();
                Config.frmChat.ContextMenuStrip = headerMenu.contextMenu;
                headerMenu.BindMenuCloseEvent(Config.frmChat);
            }
            // While the menu is open, a background erase, mouse activation, left or right button
            // down, resize or move reported by the browser closes it, run on the UI thread through
            // RequireUIThread.
            Config.frmChat.OnBrowserMessage += (message) =>
            {
                Console.WriteLine(message.ToString() + " " + Config.frmChat.ContextMenuStrip.Visible.ToString());
                if (Config.frmChat.ContextMenuStrip.Visible && (message == WindowsMessages.WM_ERASEBKGND || message == WindowsMessages.WM_MOUSEACTIVATE || message == WindowsMessages.WM_LBUTTONDOWN || message == WindowsMessages.WM_RBUTTONDOWN || message == WindowsMessages.WM_SIZE || message == WindowsMessages.WM_MOVE))
                    Config.frmChat.RequireUIThread(() =>
                    {
                        Config.frmChat.ContextMenuStrip.Close();
                    });

            };

            // The factory builds each default browser window: header page, no initial tabs, and
            // the size and state that FormClosing saved.
            BrowserSetting.SetDefaultBrowser(() =>
            {
                var browser = new FrameBrowser(Url.LocalFormat("header", ""), 70, new InitUrl[] {
                     })
                {
                    MinimumSize = new System.Drawing.Size(700, 350),
                    Text = "工作台-" + Config.ApplicationName,
                    StartPosition = FormStartPosition.CenterScreen,

                };
                var winSize = Storge.GetValue<Size>("win_size", "");
                if (winSize.IsEmpty)
                {
                    // With no saved size, width is 80% of the screen but at least 1200, and height
                    // is 85%. On a 1366 x 768 screen that gives 1092, raised to 1200, by 652.
                    int width = (int)(Galrarix.WinForm.Screen.Width * 0.8f);
                    if (width < 1200) width = 1200;
                    winSize = new Size(width, (int)(Galrarix.WinForm.Screen.Height * 0.85f));
                }
                browser.Size = winSize;
                // A window last closed maximized reopens maximized; the saved normal size is still
                // set first.
                if (Storge.GetValue("win_state", "") == "max")
                {
                    browser.WindowState = FormWindowState.Maximized;
                }
                browser.FormClosing += FormClosing;
                if (browser.ContextMenuStrip == null)
                {
                    var headerMenu = new HeaderMenu();
                    browser.ContextMenuStrip = headerMenu.contextMenu;
                    headerMenu.BindMenuCloseEvent(browser);

                }

                browser.OnBrowserMessage += (message) =>
                {
                    if (browser.ContextMenuStrip.Visible && (message == WindowsMessages.WM_ERASEBKGND || message == WindowsMessages.WM_MOUSEACTIVATE || message == WindowsMessages.WM_LBUTTONDOWN || message == WindowsMessages.WM_RBUTTONDOWN || message == WindowsMessages.WM_SIZE || message == WindowsMessages.WM_MOVE))
                        browser.RequireUIThread(() =>
                        {
                            browser.ContextMenuStrip.Close();
                        });
                };
                return browser;
            });

            // Config, the local channel, file watching and the tray are set up only after login
            // succeeds; the tray tooltip reads the login info.
            Config.RefreshConfig();
            InitLocalChannel();
            WatchFile.StartListen();
            MelretraTray.InitializeNotify();
            // Run blocks until Application.Exit, for example from the tray's quit item, since
            // FormClosing turns a user close of the chat window into hiding it.
            Application.Run(Config.frmChat);
            return true;
        }

        /// <summary>
        /// 窗口关闭事件
        /// </summary>
        static void FormClosing(Object sender, FormClosingEventArgs e)
        {
            // Windows are told apart by title: default browsers carry the title prefix set in the
            // factory, and anything else is treated as the chat window.
            var form = (Form)sender;

            if (form.Text.Contains("工作台"))
            {
                //保存窗口尺寸
                if (form.WindowState == FormWindowState.Normal)
                {
                    // Size is saved only in the normal state, so a maximized or minimized size
                    // never overwrites it; a minimized window saves nothing.
                    Storge.SetValue<Size>("win_size", form.Size, "");
                    Storge.SetValue<string>("win_state", "normal", "");
                }
                else if (form.WindowState == FormWindowState.Maximized)
                {
                    Storge.SetValue("win_state", "max", "");
                }
                if (e.CloseReason == CloseReason.ApplicationExitCall)
                {//强制退出等待存储存贮结束
                    // On Application.Exit this loop pumps messages with DoEvents until Storge
                    // reports the values saved, so they are written before shutdown goes on.
                    while (!Storge.IsSaved)
                    {
                        Application.DoEvents();
                    }
                }
            }
            else//会话窗口隐藏
            {
                if (e.CloseReason != CloseReason.ApplicationExitCall)
                {
                    // Cancelling keeps the chat window, and the Config.frmChat reference, alive;
                    // it is hidden and can be brought back from the tray.
                    e.Cancel = true;
                    form.Hide();
                }
                else
                {
                    // On exit the close goes ahead and the shared tray icon is hidden.
                    MelretraTray.tray.Visible = false;
                }
            }
        }

        /// <summary>
        /// 初始化本地通讯方法
        /// </summary>
        static void InitLocalChannel()
        {
            // Messages arrive as "Code:payload", and the action code keeps its colon. For
            // "RewardTool:abc" the first colon is at index 10, so actionCode is "RewardTool:" and
            // actionStr is "abc". Text with no colon gives IndexOf -1, an empty code and the
            // default case.
            LocalChannel.Listen("md_sw_to_melretra", (arg) =>
            {
                string message = arg.ToString();
                var actionCode = message.Substring(0, message.IndexOf(":") + 1);
                var actionStr = message.Substring(actionCode.Length);
                switch (actionCode)
                {
                    case "OpenModulemanage:":
                        WebForm.OpenTab(Config.frmChat, Url.ServerFormat(JsUrl.Instance().melretra, "/views/menu.html"), title: "分组维护", iconclass: "menu_config");
                        break;
                    case "OpenModulemore:":
                        WebForm.OpenTab(Config.frmChat, Url.ServerFormat(JsUrl.Instance().melretra, "/views/tools.html"), "工具箱", "icon-sheji", "sheji");
                        break;
                    case "OpenModuleprodlib:":
                        WebForm.OpenTab(Config.frmChat, Url.ServerFormat(JsUrl.Instance().melretra, "/views/prodlib.html#currency"), "外购件", "icon-moxing", "moxing");
                        break;
                    case "OpenModulestandardlib:":
                        WebForm.OpenTab(Config.frmChat, Url.ServerFormat(JsUrl.Instance().melretra, "/views/prodlib.html#gb"), "标准件", "icon-biaozhunjian", "biaozhunjian");
                        break;
                    case "RewardTool:":
                        new BaseObject(null).EmitEvent("RewardTool", actionStr, false);
                        break;
                    case "ActiveBrowser:":
                        // Answers the second-instance message sent from Main; showing the window
                        // is run on the chat form's thread.
                        Config.frmChat.RequireUIThread(Config.frmChat.ShowActive);
                        break;
                    case "OpenDrawingStart:":
                        // Here the whole message, code included, is forwarded, while the other
                        // cases send only the payload or their own result.
                        new BaseObject(null).EmitEvent("swCheckUpdate", message, false);
                        break;
                    case "OpenDrawingEnd:":
                    case "CheckIn:":
                    case "CheckOut:":
                        // The payload is JSON for SwCheckModel. CheckModel's result goes to
                        // "swCheckIn" for check-in, and for the other two codes to "swCheckUpdate"
                        // with the code prefixed so listeners can tell them apart.
                        var args = JsonConvert.DeserializeObject<SwCheckModel>(actionStr);
                        SwCheckReturnModel eventReturn = new SwCheck().CheckModel(args);
                        if (actionCode == "CheckIn:")
                        {
                            new BaseObject(null).EmitEvent("swCheckIn", JsonConvert.SerializeObject(eventReturn), false);
                        }
                        else
                        {
                            new BaseObject(null).EmitEvent("swCheckUpdate", actionCode + JsonConvert.SerializeObject(eventReturn), false);
                        }
                        break;
                    default:
                        break;
                }

            });
        }

    }

    /// <summary>
    /// Paints ToolStrips flat: white backgrounds and image margin, a fill for a selected enabled
    /// item, a thin border, a centred line for separators and a small filled triangle for submenu
    /// arrows. The colors are public fields a caller may override, as the tray menu does for
    /// SelectedItemBrush.
    /// </summary>
    public class ToolStripMenuItemColors : ToolStripProfessionalRenderer
    {
        /// <summary>
        /// 分割线颜色
        /// </summary>
        public Color SeparatorColor = (Color)new ColorConverter().ConvertFromString("#EAEAEA");

        /// <summary>
        /// 选中时颜色
        /// </summary>
        public Color SelectedItemBrush = (Color)new ColorConverter().ConvertFromString("#f1f1f1");

        /// <summary>
        /// 文字颜色
        /// </summary>
        public Brush StringColor = new SolidBrush(Color.FromArgb(37, 37, 37));

        /// <summary>
        /// 文字是否居中显示
        /// </summary>
        public bool ItemTextIsCenter
        {
            get;
            set;
        } = false;

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            Graphics g = e.Graphics;

            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            ToolStrip toolStrip = e.ToolStrip;

            // Menu bar items get their text centred in the content area; drop-down items are
            // left-aligned from a fixed x.
            if (toolStrip is MenuStrip)
            {
                Rectangle rectangle = e.Item.ContentRectangle;
                Rectangle rect = new Rectangle(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
                g.DrawString(e.Text, e.TextFont, StringColor, rect, new StringFormat()
                {
                    LineAlignment = StringAlignment.Center,
                    Trimming = StringTrimming.EllipsisWord,
                    Alignment = StringAlignment.Center
                });
            }
            else
            {
                Rectangle rectangle = GetItemRect(e.Item);
                // Text starts at x 17, or at 39 when the item has an image, which is drawn at x
                // 15; ItemTextIsCenter moves it 10 pixels left, to 7 or 29.
                Rectangle rect = new Rectangle(e.Item.Image == null ? 17 : 39, rectangle.Y, rectangle.Width, rectangle.Height);
                if (ItemTextIsCenter)
                    rect.X -= 10;
                g.DrawString(e.Text, e.TextFont, StringColor, rect, new StringFormat()
                {
                    LineAlignment = StringAlignment.Center,
                    Trimming = StringTrimming.EllipsisWord,
                });
            }
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            Graphics g = e.Graphics;

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            Rectangle rectangle = GetItemRect(e.Item);

            // Only an item that is both selected and enabled gets the highlight color; all others
            // are painted white.
            using (var brush = new SolidBrush(e.Item.Selected && e.Item.Enabled ? SelectedItemBrush : Color.White))
                g.FillRectangle(brush, rectangle);
        }

        protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
        {
            if (e.Image == null)
                return;

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // The image is drawn at its own size and centred vertically, so a 16-pixel image on a
            // 30-pixel item lands at y 7.
            e.Graphics.DrawImage(e.Image, new Rectangle(15, e.Item.Height / 2 - e.Image.Height / 2, e.Image.Width, e.Image.Height));
        }

        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.FillRectangle(Brushes.White, new Rectangle(0, 0, e.Item.Width, e.Item.Height));
            // The separator line runs across the item's bounds at half its height.
            using (var pen = new Pen(SeparatorColor))
                g.DrawLine(pen, new Point(e.Item.Bounds.Left, e.Item.Bounds.Height / 2), new Point(e.Item.Bounds.Right, e.Item.Bounds.Height / 2));
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            Graphics g = e.Graphics;

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            ToolStrip toolStrip = e.ToolStrip;

            // Width and height are cut by 1 because DrawRectangle draws one pixel past them. Menu
            // bars get a white outline and other strips a gray one.
            if (toolStrip is MenuStrip)
            {
                using (var pen = new Pen(Color.FromArgb(255, 255, 255)))
                    g.DrawRectangle(pen, new Rectangle(e.AffectedBounds.X, e.AffectedBounds.Y, e.AffectedBounds.Width - 1, e.AffectedBounds.Height - 1));
            }
            else
            {
                using (var pen = new Pen(Color.FromArgb(197, 196, 193)))
                    g.DrawRectangle(pen, new Rectangle(e.AffectedBounds.X, e.AffectedBounds.Y, e.AffectedBounds.Width - 1, e.AffectedBounds.Height - 1));
            }
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            Graphics g = e.Graphics;

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            using (SolidBrush sb = new SolidBrush(Color.White))
            {
                g.FillRectangle(sb, e.AffectedBounds);
            }

        }

        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            Graphics g = e.Graphics;

            // The arrow's tip sits 10 pixels in from the item's right edge at the middle of the
            // arrow area, with the other two points 4 pixels left and 4 up or down.
            Point point = new Point(e.Item.Width - 10, e.ArrowRectangle.Y + e.ArrowRectangle.Height / 2);

            SolidBrush sb1 = e.Item.Enabled ? new SolidBrush((Color)new ColorConverter().ConvertFromString("#999999")) : new SolidBrush((Color)new ColorConverter().ConvertFromString("#999999"));

            using (System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath())
            {
                gp.AddLines(new Point[] {
                    new Point(point.X - 4, point.Y - 4),
                    new Point(point.X, point.Y),
                    new Point(point.X - 4, point.Y + 4)
                });

                gp.CloseFigure();
                g.FillPath(sb1, gp);
            }
            sb1.Dispose();
        }

        private Rectangle GetItemRect(ToolStripItem item)
        {
            // The rectangle starts at the item's own origin and is 4 pixels wider and taller than
            // its content area.
            return new Rectangle(0, 0, item.ContentRectangle.Width + 4, item.ContentRectangle.Height + 4);
        }

        protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
        {
            Graphics g = e.Graphics;
            g.FillRectangle(Brushes.White, e.AffectedBounds);
        }
    }
}
