/*
 * Builds the header's context menu: a custom user-info item at the top, then change password, a
 * switch-account submenu filled from stored logins, and quit. The constructor builds the menu
 * through LoadMenu, which creates the strip itself and then adds all items on the Config.frmChat
 * UI thread. MenuItemModel lists describe the entries, and AddMenu_One and AddMenu_Two turn them
 * into items through a shared MenuEx. Each item keeps its model in Tag. A click on a leaf item
 * comes back through MenuEx.DropDownItemClickEvent and is dispatched on that model's menuType.
 */
using sytabex.addin;
using Galrarix.Melretra;
using Galrarix.Melretra.Library;
using Galrarix.WinForm;
using Galrarix.WinForm.IM;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Utility = Galrarix.Melretra.Utility;

namespace sytabex
{
    public class HeaderMenu
    {
        /// <summary>
        /// One instance builds the entries and separators for every level of this menu and raises
        /// DropDownItemClickEvent for leaf clicks.
        /// </summary>
        private MenuEx menuEx = new MenuEx();
        public HeaderMenu()
        {
            LoadMenu();
        }

        public ContextMenuStrip contextMenu;
        public UserInfoMenu menuItemUserInfo;

        public void LoadMenu()
        {
            // This guard makes LoadMenu build the menu once; a second call keeps the existing menu
            // and adds no duplicate entries.
            if (contextMenu != null) return;
            contextMenu = new ContextMenuStrip
            {
                AutoSize = false,
                Width = MenuEx.MenuItemWidth + 3,
                RenderMode = ToolStripRenderMode.Professional,
                Renderer = new ToolStripMenuItemColors(),
                BackColor = Color.White,
                TabStop = false,
                Font = new System.Drawing.Font(new FontFamily("宋体"), 12, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134))),
                AutoClose = true
            };
            // Removing the handler before adding it keeps exactly one subscription if this code
            // runs again on the same menu.
            contextMenu.Closing -= ContextMenu_Closing;
            contextMenu.Closing += ContextMenu_Closing;

            // Items are created through Invoke on Config.frmChat, so that form must already exist
            // with a handle, and the call waits until its UI thread has finished building.
            Config.frmChat.Invoke(new Action(() =>
            {
                // The user-info item and its separator go in first so they sit at the top. Every
                // later MenuEx.AddMenu call recounts the height over all items, including these
                // two: 60 + 1 + three 30px items + two 4px separators + the 4px offset = 163.
                LoadMenu_UserInfo();
                List<MenuItemModel> swichUsers = LoadMenu_SwichUser();

                //菜单数据
                List<MenuItemModel> MenuList = new List<MenuItemModel>();
                MenuList.Add(new MenuItemModel { menuType = MenuType.ChangePassword, Name = "修改密码" });
                MenuList.Add(new MenuItemModel { menuType = MenuType.Separator });
                // This parent also has MenuType.SwichUser, but it always has children (at least
                // the other-account entry), so MenuEx never reports its click and the switch case
                // only sees account entries.
                MenuList.Add(new MenuItemModel { menuType = MenuType.SwichUser, Name = "切换账号", Child = swichUsers });
                MenuList.Add(new MenuItemModel { menuType = MenuType.Separator });
                MenuList.Add(new MenuItemModel { menuType = MenuType.Quit, Name = "退出系统" });
                AddMenu_One(contextMenu, MenuList);
                menuEx.DropDownItemClickEvent -= MenuEx_DropDownItemClickEvent;
                menuEx.DropDownItemClickEvent += MenuEx_DropDownItemClickEvent;
            }));
        }

        private void LoadMenu_UserInfo()
        {
            UserInfo userinfo = Utility.GetLoginInfo();
            // The name falls back from UserName to NickName to UserMdt only on null; an empty
            // string is kept, and UserInfoMenu then draws no name. A null CompName gives the fixed
            // personal-user text, while an empty one reaches the Resume setter and becomes its
            // blank-signature text.
            menuItemUserInfo = new UserInfoMenu
            {
                AutoSize = false,
                Width = MenuEx.MenuItemWidth,
                Height = 60,
                UserName = userinfo.UserName ?? userinfo.NickName ?? userinfo.UserMdt,
                Enabled = true,
                Resume = userinfo.CompName ?? "个人用户"
            };
            menuItemUserInfo.ItemClick -= MenuItemUserInfo_ItemClick;
            menuItemUserInfo.ItemClick += MenuItemUserInfo_ItemClick;
            ToolStripSeparator separator = new ToolStripSeparator()
            {
                BackColor = Color.White,
                AutoSize = false,
                Width = 150,
                Height = 1
            };
            contextMenu.Items.AddRange(new ToolStripItem[]{
                menuItemUserInfo,separator
            });
        }

        private List<MenuItemModel> LoadMenu_SwichUser()
        {
            // Each stored login value is a JSON object whose acc field becomes the entry text and
            // later the argument passed to the new process.
            List<Galrarix.WinForm.KeyValueObj> logins = Storge.GetValues("logins", 1, 6).ToList();
            List<MenuItemModel> swichUsers = new List<MenuItemModel>();
            logins.ForEach(u =>
            {
                dynamic acc = JsonConvert.DeserializeObject<dynamic>(u.Value);
                swichUsers.Add(new MenuItemModel { Name = acc.acc, menuType = MenuType.SwichUser });
            });
            // The separator is added only when at least one account was found; the other-account
            // entry always comes last, so the list is never empty.
            if (swichUsers.Any()) swichUsers.Add(new MenuItemModel { menuType = MenuType.Separator });
            swichUsers.Add(new MenuItemModel { Name = "其他账号", menuType = MenuType.OtherUser });
            return swichUsers;
        }

        /// <summary>
        /// An entry with a non-empty Child must not be a separator, because the returned object is
        /// cast to ToolStripMenuItem to hold the submenu.
        /// </summary>
        private void AddMenu_One(ContextMenuStrip contextMenu, List<MenuItemModel> menuModelList)
        {
            foreach (MenuItemModel item in menuModelList)
            {
                object menu = menuEx.AddMenu(contextMenu, item.Name, item.Icon, item.menuType == MenuType.Separator ? true : false, item);
                if (item.Child != null && item.Child.Count > 0)
                {
                    AddMenu_Two((ToolStripMenuItem)menu, item.Child);
                }
            }
        }

        /// <summary>
        /// This method calls itself, so child lists can nest to any depth, and every level uses the
        /// submenu overload of MenuEx.AddMenu.
        /// </summary>
        private void AddMenu_Two(ToolStripMenuItem menu, List<MenuItemModel> childList)
        {
            foreach (MenuItemModel item in childList)
            {
                object tempMenu = menuEx.AddMenu(menu, item.Name, item.Icon, item.menuType == MenuType.Separator ? true : false, item);
                if (item.Child != null && item.Child.Count > 0)
                {
                    AddMenu_Two((ToolStripMenuItem)tempMenu, item.Child);
                }
            }
        }

        /// <summary>
        /// Dispatches on the MenuItemModel stored in the clicked item's Tag; a sender that is not a
        /// ToolStripMenuItem, or has no model, is ignored.
        /// </summary>
        private void MenuEx_DropDownItemClickEvent(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = sender is ToolStripMenuItem ? (ToolStripMenuItem)sender : null;
            if (menu != null && menu.Tag is MenuItemModel)
            {
                MenuItemModel menuItem = menu.Tag as MenuItemModel;
                switch (menuItem.menuType)
                {
                    case MenuType.ChangePassword:
                        WebForm.OpenTab(Config.frmChat, Url.ServerFormat(JsUrl.Instance().worker, "/#/account-message/pwd"), "", null, "worker", true, 0, false, null, null, true);
                        break;
                    case MenuType.SwichUser:
                        // Starts the same executable with the chosen account name; the OtherUser
                        // case passes an empty string instead.
                        Utility.RunProcess(Application.ExecutablePath, true, menuItem.Name, Common.ProcessName);
                        break;
                    case MenuType.OtherUser:
                        Utility.RunProcess(Application.ExecutablePath, true, "", Common.ProcessName);
                        break;
                    case MenuType.Quit:
                        // Logs out of both messaging channels before exiting, and Kill follows
                        // Application.Exit so the process ends here even if Exit alone does not
                        // end it.
                        NetMessage.Logout();
                        LanMessage.OffLine();
                        Application.Exit();
                        Process.GetCurrentProcess().Kill();
                        break;
                }
            }
        }

        private void MenuItemUserInfo_ItemClick(object sender, EventArgs e)
        {
            WebForm.OpenTab(Config.frmChat, Url.ServerFormat(JsUrl.Instance().worker, "/#/account-message/details"), "", null, "worker", true, 0, false, null, null, true);
        }

        private void ContextMenu_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
        }

        /// <summary>
        /// Hides whatever ContextMenuStrip is assigned to the form, not necessarily this class's
        /// menu, when the form moves or is shown or hidden. The handlers are lambdas, so they
        /// cannot be removed, and each call adds another pair.
        /// </summary>
        public void BindMenuCloseEvent(Form from)
        {
            from.LocationChanged += (object sender, EventArgs e) =>
            {
                from.ContextMenuStrip?.Hide();
            };
            from.VisibleChanged += (object sender, EventArgs e) =>
            {
                from.ContextMenuStrip?.Hide();
            };
        }
    }

    /// <summary>
    /// One menu entry: Child holds its submenu entries, and the whole object is stored in the
    /// created item's Tag for click dispatch.
    /// </summary>
    public class MenuItemModel
    {
        public string Name { get; set; }
        public MenuType menuType { get; set; }
        public List<MenuItemModel> Child { get; set; }
        public Bitmap Icon { get; set; }
    }
}
