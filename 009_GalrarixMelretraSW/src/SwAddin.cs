/*
 * Registers the add-in with SolidWorks through COM and builds its menus, command group and command
 * tabs from a JSON configuration merged with a fixed list of buttons. LoadMenuConfigs drives the
 * build: GetMenuConfigs supplies the list, CacheMenuConfig numbers every button into SoftConfigs,
 * CreateMenuLogo redraws the icon strips when they are stale, and then LoadMenus and
 * LoadCommandGroup register the entries. A button's Index ties together its CallBack_N method
 * name, its slot in the icon strips and the lookup in CallBackMain, so SoftConfigs must be filled
 * before the later steps run. InitLocalChannel dispatches messages from two local channels and
 * sets ChannelRunning, which FileOpenNotify reads.
 */
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SolidWorks.Interop.swpublished;
using SolidWorksTools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Newtonsoft.Json;
using Galrarix.Melretra.SW.BomCommand;
using Galrarix.Melretra.SW.PropWrite;
using Galrarix.Melretra.SW.Properties;
namespace Galrarix.Melretra.SW
{
    [Guid("3235C0ED-CF78-4E7F-9F41-A996C4C7A8E4")]
    [ComVisible(true)]
    [SwAddin(
        Description = "今日制造",
        Title = "今日制造",
        LoadAtStartup = true
        )]
    public partial class SwAddin : ISwAddin
    {
        #region Local Variables
        /// <summary>
        /// Every menu entry is registered once for each document type in this array, including
        /// swDocNONE for when no document is open. LoadCommandTab starts at position 1, so it
        /// builds tabs only for part, assembly and drawing.
        /// </summary>
        int[] docTypes = new int[] {
            (int)swDocumentTypes_e.swDocNONE,
             (int)swDocumentTypes_e.swDocPART,
             (int)swDocumentTypes_e.swDocASSEMBLY,
             (int)swDocumentTypes_e.swDocDRAWING
        };
        /// <summary>
        /// User ID of the command group. It stays 5 when the host's major version is 19 or more.
        /// Below that, LoadMenuConfigs replaces it with a stored or freshly computed value.
        /// </summary>
        int MainGroupID = 5;
        /// <summary>
        /// Zero-size, borderless form kept off the taskbar. InitLocalChannel shows and hides it
        /// once so it owns a window handle. Its Invoke then runs channel work on the thread that
        /// created that handle.
        /// </summary>
        Form form = new Form
        {
            FormBorderStyle = FormBorderStyle.None,
            ShowInTaskbar = false,
            Width = 0,
            Height = 0
        };
        /// <summary>
        /// Keyed by SoftKey, with one entry per distinct button across all nesting levels. Each
        /// LoadMenuConfigs call replaces it with a fresh dictionary before CacheMenuConfig fills
        /// it.
        /// </summary>
        private Dictionary<string, ConfigIndex> SoftConfigs;
        #endregion

        #region SolidWorks Registration

        /// <summary>
        /// Called during COM registration with the registered type. The SwAddin attribute is looked
        /// up on SwAddin itself. If the attribute is missing, SWattr stays null and its first use
        /// throws the NullReferenceException handled below.
        /// </summary>
        [ComRegisterFunction]
        public static void RegisterFunction(Type p_Type)
        {
            SwAddinAttribute SWattr = null;
            Type ThisType = typeof(SwAddin);
            foreach (var attr in ThisType.GetCustomAttributes(false))
            {
                if (attr is SwAddinAttribute)
                {
                    SWattr = attr as SwAddinAttribute;
                    break;
                }
            }

            try
            {
                // The machine-wide key under HKLM lists the add-in by its GUID in braces. Its
                // default value is 0, and its Description and Title come from the attribute.
                string keyPath = @"SOFTWARE\SolidWorks\Addins\{" + p_Type.GUID.ToString() + @"}";

                Microsoft.Win32.RegistryKey rk =
                    Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyPath);
                rk.SetValue(null, 0);

                rk.SetValue("Description", SWattr.Description);
                rk.SetValue("Title", SWattr.Title);

                // Add the addin key to HKCU - loading at startup is set in HKCU!!!
                string keypath = string.Format(@"Software\SolidWorks\AddInsStartup\{{{0}}}", p_Type.GUID);
                Microsoft.Win32.RegistryKey addinkey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keypath);
                // Convert.ToInt32 turns LoadAtStartup into 1 or 0, which is written as the key's
                // default DWORD.
                addinkey.SetValue(null, Convert.ToInt32(SWattr.LoadAtStartup), Microsoft.Win32.RegistryValueKind.DWord);
            }
            catch (NullReferenceException nl)
            {
                MessageBox.Show("There was a problem registering this dll: SWattr is null.\n\"" + nl.Message + "\"");
            }

            catch (Exception e)
            {
                MessageBox.Show("There was a problem registering the function: \n\"" + e.Message + "\"");
            }

        }

        /// <summary>
        /// Removes the HKLM and HKCU keys written by RegisterFunction. Each deletion has its own
        /// try, so if the first fails, for example because DeleteSubKey throws on an absent key,
        /// the second is still attempted. Errors are only shown in a message box.
        /// </summary>
        [ComUnregisterFunction]
        public static void UnregisterFunction(Type p_Type)
        {
            try
            {
                string keyPath = @"SOFTWARE\SolidWorks\Addins\{" + p_Type.GUID.ToString() + @"}";
                Microsoft.Win32.Registry.LocalMachine.DeleteSubKey(keyPath);
            }

            catch (NullReferenceException nl)
            {
                MessageBox.Show("There was a problem unregistering this dll: \n\"" + nl.Message + "\"");
            }

            catch (Exception e)
            {
                MessageBox.Show("There was a problem unregistering this dll: \n\"" + e.Message + "\"");
            }

            // Delete the HKCU addin key
            try
            {
                string keypath = string.Format(@"Software\SolidWorks\AddInsStartup\{{{0}}}", p_Type.GUID);
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(keypath);
            }
            catch (NullReferenceException nl)
            {
                MessageBox.Show("There was a problem unregistering this dll: \n\"" + nl.Message + "\"");
            }

            catch (Exception e)
            {
                MessageBox.Show("There was a problem unregistering this dll: \n\"" + e.Message + "\"");
            }
        }
        #endregion

        #region UI方法

        /// <summary>
        /// Rebuilds SoftConfigs, compares file times to decide whether the icon strips and the menu
        /// layout must be regenerated, and then registers menus and the command group. The config
        /// file's write time is checked against the 16-pixel strip for icons and against the saved
        /// AppRefreshTime for menus. For example, editing the config after the last refresh sets
        /// menuIsModified.
        /// </summary>
        private void LoadMenuConfigs()
        {
            var defaultConfigList = this.GetMenuConfigs();
            SoftConfigs = new Dictionary<string, ConfigIndex>();
            CacheMenuConfig(defaultConfigList);
            var lastRefreshTime = Settings.Default.AppRefreshTime;
            var configLastModifiedTime = new FileInfo(SwToolConfig.ConfigPath).LastWriteTime;
            var toolBar16Path = SwToolConfig.ToolBarBmp(16);
            var toolBar24Path = SwToolConfig.ToolBarBmp(24);
            //是否自动更新按钮
            var logoHasModified = !(File.Exists(toolBar16Path) && File.Exists(toolBar24Path)) || 
                                  configLastModifiedTime > new FileInfo(toolBar16Path).LastWriteTime;
            //菜单是否自动更新
            var menuIsModified = lastRefreshTime < configLastModifiedTime;
            // The Logo folder holds incoming jpg icons. If a fixed button's SoftKey matches a jpg
            // file name, such as checkin.jpg, both flags are forced true, so the image is
            // converted and the toolbar rebuilt.
            var logoFiles = Directory.GetFiles(SwToolConfig.PluginMainDirectory + "Logo\\", "*.jpg");
            var loadModelPlugins = defaultConfigList.Where(x => x.MenuType == MenuTypeEnum.button && x.IsFixed).Select(x => x.SoftKey)
                .Intersect(logoFiles.Select(f => Path.GetFileNameWithoutExtension(f)));
            if (loadModelPlugins.Any())
            {
                logoHasModified = menuIsModified = true;
            }
            if (logoHasModified)
            {
                this.CreateMenuLogo();
            }
            if (menuIsModified)
            {
                // Below major version 19, the group gets a new ID each time the menu changes: the
                // minutes elapsed since a fixed reference time. For example, 10 days after the
                // reference the ID is 14400. The ID is saved so unchanged starts reuse it. From
                // version 19 on, the changed flag goes to CreateCommandGroup2 instead.
                if (SwAddinGlobal.Version < 19)
                {
                    MainGroupID = (int)(System.DateTime.Now - DateTime.Parse("2019-01-01")).TotalMinutes;
                    Settings.Default.MainGroupID = MainGroupID;
                }
                // Recording the refresh time means the next start sees menuIsModified as false
                // until the config file is written again.
                Settings.Default.AppRefreshTime = DateTime.Now;
                Settings.Default.Save();
            }
            else
            {
                // The assignment inside the condition loads the saved ID only for versions below
                // 19. If nothing was saved (zero or less), a new ID is computed but not stored.
                if (SwAddinGlobal.Version < 19 && (MainGroupID = Settings.Default.MainGroupID) <= 0)
                {
                    MainGroupID = (int)(System.DateTime.Now - DateTime.Parse("2019-01-01")).TotalMinutes;
                }
            }
            // LoadMenus runs before the command group is built; both read SoftConfigs for each
            // button's Index.
            LoadMenus(defaultConfigList);
            LoadCommandGroup(defaultConfigList, menuIsModified);
        }

        //获取工具栏菜单配置
        private List<SwConfigModel> GetMenuConfigs()
        {
            // On first run, the embedded Addin_Config.json resource is copied to ConfigPath, so
            // later edits to that file drive the menus.
            var configPath = SwToolConfig.ConfigPath;
            if (!File.Exists(configPath))
            {
                var initConfig = Assembly.GetExecutingAssembly().GetManifestResourceStream(typeof(SwAddin).Namespace + ".Addin_Config.json");
                var bufferedStream = new BufferedStream(initConfig);
                var buffer = new byte[bufferedStream.Length];
                bufferedStream.Read(buffer, 0, buffer.Length);
                using (var fileStream = new FileStream(configPath, FileMode.Create))
                {
                    fileStream.Write(buffer, 0, buffer.Length);
                }
            }
            // Only top-level entries from the file that are neither speator nor IsFixed are kept.
            // The fixed buttons always come from the list below, whatever the file says about
            // them.
            var pluginList = JsonConvert.DeserializeObject<List<SwConfigModel>>(File.ReadAllText(configPath)).Where(c => c.MenuType != MenuTypeEnum.speator
            && !c.IsFixed);
            var configList = new List<SwConfigModel>()
            {
                new SwConfigModel{Name="检入",MenuType=MenuTypeEnum.button,SoftKey="checkin",IsFixed=true,VisibleToolBar=true},
                new SwConfigModel{Name="检出",MenuType=MenuTypeEnum.button,SoftKey="checkout",IsFixed=true,VisibleToolBar=true},
                new SwConfigModel{MenuType=MenuTypeEnum.speator,SoftKey="",IsFixed=true,VisibleToolBar=false},
                new SwConfigModel{Name="外购件",MenuType=MenuTypeEnum.button,SoftKey="prodlib",IsFixed=true,VisibleToolBar=true},
                new SwConfigModel{Name="标准件",MenuType=MenuTypeEnum.button,SoftKey="standardlib",IsFixed=true,VisibleToolBar=true},
                new SwConfigModel{MenuType=MenuTypeEnum.speator,SoftKey="",IsFixed=true,VisibleToolBar=false},
                new SwConfigModel{MenuType=MenuTypeEnum.speator,SoftKey="",IsFixed=true,VisibleToolBar=false},
                new SwConfigModel{Name="更多插件",MenuType=MenuTypeEnum.button,SoftKey="more",IsFixed=true,VisibleToolBar=true},
                //分组维护按钮暂不显示
                new SwConfigModel{Name="分组维护",MenuType=MenuTypeEnum.button,SoftKey="manage",IsFixed=true,VisibleToolBar=false},
            };
            // The fixed list has 9 entries, so Count - 3 is 6 and the plugins land between the two
            // adjacent speator entries. The result is checkin, checkout, speator, prodlib,
            // standardlib, speator, plugins, speator, more, manage. With no plugins, the two
            // separators stay adjacent.
            configList.InsertRange(configList.Count - 3, pluginList);
            return configList;
        }

        /// <summary>
        /// Walks the tree depth-first into the shared SoftConfigs. Speator entries and groups
        /// without sub-items add nothing.
        /// </summary>
        private void CacheMenuConfig(List<SwConfigModel> configList)
        {
            foreach (var config in configList)
            {
                if (config.MenuType == MenuTypeEnum.button)
                {
                    // Index is the count before insert, so buttons are numbered 0, 1, 2 in
                    // depth-first order. A repeated SoftKey overwrites its entry but keeps its
                    // index, so Index stays the entry's position in the dictionary.
                    SoftConfigs[config.SoftKey] = new ConfigIndex
                    {
                        Index = SoftConfigs.TryGetValue(config.SoftKey, out var known) ? known.Index : SoftConfigs.Count,
                        FilePath = config.FilePath,
                        SoftKey = config.SoftKey
                    };

                }
                else
                {
                    if (config.MenuType == MenuTypeEnum.group && config.SubItems?.Any() == true)
                    {
                        CacheMenuConfig(config.SubItems);
                    }
                }
            }
        }

        //生成菜单logo
        private void CreateMenuLogo()
        {
            //创建img对象
            var imgToolBar16 = new Bitmap(SoftConfigs.Count * 16, 16);
            // Each strip is one row of square icons with one slot per SoftConfigs entry. For 3
            // buttons the small strip is 48 by 16, and the button with Index 2 is drawn at x = 32
            // (x = 48 in the 24-pixel strip).
            var imgToolBar24 = new Bitmap(SoftConfigs.Count * 24, 24);
            //创建笔刷对象
            var gToolBar16 = System.Drawing.Graphics.FromImage(imgToolBar16);
            var gToolBar24 = System.Drawing.Graphics.FromImage(imgToolBar24);
            foreach (var cfg in SoftConfigs.Values)
            {
                // A source image at LogoOriPath is scaled to 16 and 24 pixels and saved as the
                // per-button bmp files, which later runs read instead. When there is no source
                // image, the existing bmp files are loaded.
                var orgLogo = SwToolConfig.LogoOriPath(cfg.SoftKey);
                Image logo16 = null;
                Image logo24 = null;
                try
                {
                    if (File.Exists(orgLogo))
                    {
                        using (var srcLogo = Image.FromFile(orgLogo))
                        {
                            //创建16x16的小图
                            var tempLogo16 = new Bitmap(srcLogo, 16, 16);
                            logo16 = tempLogo16;
                            tempLogo16.Save(SwToolConfig.LogoPath(cfg.SoftKey), System.Drawing.Imaging.ImageFormat.Bmp);
                            var tempLogo24 = new Bitmap(srcLogo, 24, 24);
                            logo24 = tempLogo24;
                            tempLogo24.Save(SwToolConfig.LogoPath_Big(cfg.SoftKey), System.Drawing.Imaging.ImageFormat.Bmp);

                        }
                        // The delete comes after the using block because Image.FromFile keeps the
                        // file open until the image is disposed. A failed delete is ignored, and
                        // the source is then converted again next time.
                        try
                        {
                            File.Delete(orgLogo);
                        }
                        catch { }
                    }
                    else
                    {
                        // With neither the jpg nor the bmp present, FromFile throws and the
                        // button's slot in the strip stays blank.
                        logo16 = Image.FromFile(SwToolConfig.LogoPath(cfg.SoftKey));
                        logo24 = Image.FromFile(SwToolConfig.LogoPath_Big(cfg.SoftKey));
                    }
                    //复制图片至笔刷上
                    gToolBar16.DrawImage(logo16, cfg.Index * 16, 0, 16, 16);
                    gToolBar24.DrawImage(logo24, cfg.Index * 24, 0, 24, 24);
                }
                catch (FileNotFoundException)
                {
                }
                finally
                {
                    // The scaled images have already been drawn into the strips, so they are
                    // disposed here whether drawing succeeded or threw.
                    logo16?.Dispose();
                    logo24?.Dispose();
                }
            }
            // Saving the strips updates their write time, so the next LoadMenuConfigs finds the
            // 16-pixel strip newer than the config and skips this step. These two files are the
            // icon lists the command group uses.
            imgToolBar16.Save(SwToolConfig.ToolBarBmp(16), System.Drawing.Imaging.ImageFormat.Bmp);
            imgToolBar24.Save(SwToolConfig.ToolBarBmp(24), System.Drawing.Imaging.ImageFormat.Bmp);
        }

        //动态生成菜单
        private void LoadMenus(List<SwConfigModel> configList, string parentNamePath = "今日制造")
        {
            // Menu paths are built as Name@parent. A button inside top-level group G gets Name@G@
            // followed by the root path, and recursion extends the path one level at a time.
            foreach (var config in configList)
            {
                if (config.MenuType == MenuTypeEnum.button)
                {
                    var index = SoftConfigs[config.SoftKey];
                    foreach (var docType in docTypes)
                    {
                        // The callback name CallBack_{Index} must match one of the public methods
                        // at the end of the class, which the host calls by name. For example,
                        // Index 3 calls CallBack_3.
                        SwAddinGlobal.SldWorksApp.AddMenuItem4(docType, SwAddinGlobal.Cookie, config.Name
                            + "@" + parentNamePath, -1, $"CallBack_{index.Index}", "", config.Name
                            , SwToolConfig.LogoPath(config.SoftKey));
                    }
                }
                else
                {
                    if (config.MenuType == MenuTypeEnum.group)
                    {
                        // A group first registers its submenu for every document type, and its
                        // children are then added under the extended path.
                        foreach (var docType in docTypes)
                        {
                            SwAddinGlobal.SldWorksApp.AddMenu(docType, config.Name + "@" + parentNamePath, -1);
                        }

                        if (config.SubItems?.Any() == true)
                        {
                            LoadMenus(config.SubItems, config.Name + "@" + parentNamePath);
                        }
                    }
                    else
                    {
                        foreach (var docType in docTypes)
                        {
                            // Entries that are neither button nor group are speator entries. They
                            // are added with an empty item name under the parent path and '-' in
                            // the callback argument.
                            SwAddinGlobal.SldWorksApp.AddMenuItem4(docType, SwAddinGlobal.Cookie, "@" + parentNamePath, -1, "-", "", "", "");
                        }
                    }
                }
            }
        }

        //动态生成工具栏
        private void LoadCommandGroup(List<SwConfigModel> configList, bool menuIsModified)
        {
            CommandGroup cmdGroup;
            // CreateCommandGroup2 takes menuIsModified as its ignore-previous-version flag. The
            // older CreateCommandGroup has no such flag, so older versions rely on a changed
            // MainGroupID instead.
            if (SwAddinGlobal.Version >= 19)
            {
                int cmdGrpErr = 0;
                cmdGroup = SwAddinGlobal.cmdMgr.CreateCommandGroup2(MainGroupID, "今日制造",
                "今日制造", "今日制造", -1, menuIsModified, ref cmdGrpErr);
            }
            else
            {
                cmdGroup = SwAddinGlobal.cmdMgr.CreateCommandGroup(MainGroupID, "今日制造",
                "今日制造", "今日制造", -1);
            }
            // Both icon lists are the strips from CreateMenuLogo, so the image index passed for
            // each item (the button's Index) picks its slot.
            cmdGroup.LargeIconList = SwToolConfig.ToolBarBmp(24);
            cmdGroup.SmallIconList = SwToolConfig.ToolBarBmp(16);
            cmdGroup.HasToolbar = true;
            // Menus come from LoadMenus, so this group supplies only the toolbar.
            cmdGroup.HasMenu = false;
            var cmdIndexArray = new List<int>();
            // All items are added before Activate. Tab boxes are built afterwards from the
            // collected boundaries, and only when the menu changed.
            LoadCommandGroup(configList, cmdGroup, cmdIndexArray);
            cmdGroup.Activate();
            if (menuIsModified)
            {
                LoadCommandTab(cmdIndexArray, cmdGroup);
            }
        }
        //动态生成工具栏
        private void LoadCommandGroup(List<SwConfigModel> configList, CommandGroup cmdGroup, List<int> cmdIndexArray)
        {
            // Adds the visible buttons of one level, records that level's boundary, then recurses
            // into each child group in order. Toolbar positions therefore run as a level's own
            // buttons followed by each child subtree. For example, 5 visible top-level buttons
            // take positions 0 to 4 and record 5, and a child group with 2 buttons then takes 5
            // and 6 and records 7.
            var childrenGroups = new List<SwConfigModel>();
            // Starts at the last item of the previous level, so a level without visible buttons
            // records the previous boundary again.
            int cmdIndex = cmdIndexArray.LastOrDefault() - 1;
            foreach (var config in configList)
            {
                if (config.MenuType == MenuTypeEnum.button)
                {
                    // Buttons with VisibleToolBar false, such as manage, keep their Index and menu
                    // entry but get no toolbar item. Toolbar position and Index can therefore
                    // differ.
                    if (config.VisibleToolBar)
                    {
                        var index = SoftConfigs[config.SoftKey];
                        // AddCommandItem2 returns the item's position in the group, which becomes
                        // the running last position.
                        cmdIndex = cmdGroup.AddCommandItem2(config.Name, -1, String.Empty, config.Name, index.Index, $"CallBack_{index.Index}", String.Empty, 0, (int)swCommandItemType_e.swToolbarItem);
                    }
                }
                else
                {
                    if (config.MenuType == MenuTypeEnum.group && config.SubItems?.Any() == true)
                    {
                        childrenGroups.Add(config);
                    }
                }
            }
            // Each level records one past its last toolbar item index, which marks the end of that
            // level's tab box. A level with no visible button gets an empty box.
            cmdIndexArray.Add(cmdIndex + 1);
            foreach (var group in childrenGroups)
            {
                LoadCommandGroup(group.SubItems, cmdGroup, cmdIndexArray);
            }
        }
        //动态生成工具栏
        private void LoadCommandTab(List<int> cmdIndexArray, CommandGroup cmdGroup)
        {
            // Each tab is removed and re-added for part, assembly and drawing. Then each boundary
            // in cmdIndexArray becomes one box holding the command IDs from the previous boundary
            // up to it. For [5, 7], the boxes hold positions 0 to 4 and 5 to 6. Two equal
            // neighbouring values give an empty box.
            int lastIndex = 0;
            for (int docIndex = 1; docIndex < docTypes.Length; docIndex++)
            {
                CommandTab cmdTab;
                cmdTab = SwAddinGlobal.cmdMgr.GetCommandTab(docTypes[docIndex], "今日制造");
                if (cmdTab != null)
                {
                    SwAddinGlobal.cmdMgr.RemoveCommandTab(cmdTab);
                }

                cmdTab = SwAddinGlobal.cmdMgr.AddCommandTab(docTypes[docIndex], "今日制造");
            }

            for (int i = 0; i < cmdIndexArray.Count; i++)
            {
                int nextMaxIndex = cmdIndexArray[i];
                int[] ids = new int[nextMaxIndex - lastIndex];
                int[] txts = new int[nextMaxIndex - lastIndex];

                for (int j = lastIndex; j < nextMaxIndex; j++)
                {
                    // get_CommandID maps a toolbar position to the ID the group assigned it, which
                    // is the value a tab box takes.
                    ids[j - lastIndex] = cmdGroup.get_CommandID(j);
                    txts[j - lastIndex] = (int)swCommandItemType_e.swToolbarItem;
                }

                for (int j = 1; j < docTypes.Length; j++)
                {
                    // The tab fetched here is the one added in the first loop.
                    var cmdTab = SwAddinGlobal.cmdMgr.GetCommandTab(docTypes[j], "今日制造");

                    var cmdBox = cmdTab.AddCommandTabBox();
                    cmdBox.AddCommands(ids, txts);
                }

                lastIndex = nextMaxIndex;
            }

        }
        #endregion

        #region 本地通信
        private void InitLocalChannel()
        {
            //由于系统消息必须有一个消息窗口消费，故强行用一个窗口垫背，否则invoke方法报错
            form.Show();
            form.Hide();
            // Messages arrive as text 'Key:content' split at the first colon, with the colon kept
            // in key. 'DriveStep:abc:def' gives key 'DriveStep:' and content 'abc:def'. Text
            // without a colon gives an empty key, which matches no case and is ignored.
            LocalChannel.Listen("md_melretra_to_sw", arg =>
            {
                var dataStr = arg.ToString();
                var key = dataStr.Substring(0, dataStr.IndexOf(":") + 1);
                var content = dataStr.Substring(key.Length);
                try
                {
                    // ChannelRunning stays true while a command runs, so FileOpenNotify skips
                    // PDM.CheckDrawingState for files this handler opens. The finally block clears
                    // the flag even when a command throws, and any exception is swallowed.
                    ChannelRunning = true;
                    switch (key)
                    {
                        case "MountMDFileTemplate:":
                            var libMount = new SwLibMount((SolidWorks.Interop.sldworks.SldWorks)SwAddinGlobal.SldWorksApp);
                            libMount.MountMdFileTemplate();
                            break;
                        case "MountHJLKLib:":
                            var weldProfileMount = new SwLibMount((SolidWorks.Interop.sldworks.SldWorks)SwAddinGlobal.SldWorksApp);
                            weldProfileMount.MountHJLKLib();
                            break;
                        case "MountMDMaterialLib:":
                            var libMaterialMount = new SwLibMount((SolidWorks.Interop.sldworks.SldWorks)SwAddinGlobal.SldWorksApp);
                            libMaterialMount.MountMdMaterialLib();
                            break;
                        case "DriveModel:":
                            var drive = JsonConvert.DeserializeObject<DriveModelEntity>(content);
                            var swModel = new SwModel();
                            swModel.DriveModel(drive);
                            break;
                        case "DriveStep:":
                            // Blank or whitespace content is skipped. Otherwise the whole content
                            // is passed to LoadFile as one path.
                            if (!string.IsNullOrWhiteSpace(content))
                            {
                                SwAddinGlobal.SldWorksApp.LoadFile(content);
                            }
                            break;
                        case "SetModelSuppressState:":
                            var supp = JsonConvert.DeserializeObject<SuppressModelEntity>(content);
                            var suppressModel = new SwModel();
                            suppressModel.SetModelSuppressState(supp);
                            break;
                        case "CloseModel:":
                            // Content is a JSON array of paths, and each is closed in turn.
                            var modelPaths = JsonConvert.DeserializeObject<IEnumerable<string>>(content);
                            foreach (var modelPath in modelPaths)
                            {
                                SwAddinGlobal.SldWorksApp.CloseDoc(modelPath);
                            }
                            break;
                        case "SetReadOnlyState:":
                            var drawReadOnly = JsonConvert.DeserializeObject<DrawingReadOnlyEntity>(content);
                            // The null-conditional call turns a null result from the lookup into a
                            // no-op.
                            var readOnlyDoc = SwApi.GetOpenedDoc(drawReadOnly.Path);
                            readOnlyDoc?.SetReadOnlyState(drawReadOnly.ReadOnly);
                            break;
                        case "CloseDrawing:":
                            SwAddinGlobal.SldWorksApp.CloseDoc(content);
                            break;
                        case "PropWriteChannel:":
                            // Only PropWriteChannel and RefreshMenu are marshalled to the form's
                            // thread with Invoke; the other cases run directly in the listener
                            // callback. The key reaches Core without its colon.
                            form.Invoke(new Action(() =>
                            {
                                Core.ReceiveChannelMsg(key.TrimEnd(':'), content);
                            }));
                            break;
                        case "RewardTool:":
                            // RewardTool forwards the whole message, key included, not just the
                            // content.
                            SwUtility.OpenMdYunClient(dataStr);
                            break;
                        case "RefreshMenu:":
                            form.Invoke(new Action(RefreshMenus));
                            break;
                    }
                }
                catch { }
                finally
                {
                    ChannelRunning = false;
                }
            });
            // Every BOM message is handled on the form's thread through Invoke. DealBomCommand has
            // no try of its own.
            LocalChannel.Listen("BomServerChannel", data =>
            {
                form.Invoke(new Action(() =>
                {
                    DealBomCommand(data);
                }));
            });
        }

        /// <summary>
        /// Round-trips data through JSON: it is read once as ICommand only for CommandType, then
        /// again as the concrete command class for that case. Every handled type replies on
        /// BomClientChannel with a matching ResultType. An unlisted CommandType gets no reply.
        /// </summary>
        private static void DealBomCommand(object data)
        {
            var cmdObj = JsonConvert.DeserializeObject<ICommand>(JsonConvert.SerializeObject(data));
            switch (cmdObj.CommandType)
            {
                case CommandType.Init:
                    var initCmd = JsonConvert.DeserializeObject<InitCommand>(JsonConvert.SerializeObject(data));
                    var initData = BomImport.RefreshData(initCmd.LoadConfig);
                    LocalChannel.SendMessage("BomClientChannel", new Result { ResultType = ResultType.InitResult, Data = initData });
                    break;
                case CommandType.Open:
                    var openCmd = JsonConvert.DeserializeObject<OpenCommand>(JsonConvert.SerializeObject(data));
                    var openData = BomImport.GetDataByMenu(openCmd);
                    LocalChannel.SendMessage("BomClientChannel", new Result { ResultType = ResultType.OpenResult, Data = openData });
                    break;
                case CommandType.OpenSingle:
                    var openSingleCmd = JsonConvert.DeserializeObject<OpenSingleCommand>(JsonConvert.SerializeObject(data));
                    BomImport.OpenSwFile(openSingleCmd.FilePath);
                    LocalChannel.SendMessage("BomClientChannel", new Result { ResultType = ResultType.FinishResult });
                    break;
                case CommandType.LoadResource:
                    var resourceData = BomImport.LoadResource();
                    LocalChannel.SendMessage("BomClientChannel", new Result { ResultType = ResultType.StartResult, Data = resourceData });
                    break;
                case CommandType.WriteDrawSize:
                    var drawSizeCmd = JsonConvert.DeserializeObject<WriteDrawSizeCommand>(JsonConvert.SerializeObject(data));
                    var drawSizeCount = BomImport.WriteCommand(drawSizeCmd);
                    LocalChannel.SendMessage("BomClientChannel", new Result { ResultType = ResultType.FinishResult , SucccessMessage= $"成功写入{drawSizeCount}个零部件！" });
                    break;
                case CommandType.WriteProperties:
                    var propCmd = JsonConvert.DeserializeObject<WritePropCommand>(JsonConvert.SerializeObject(data));
                    var propCount = BomImport.WriteProperties(propCmd);
                    LocalChannel.SendMessage("BomClientChannel", new Result { ResultType = ResultType.FinishResult, SucccessMessage = $"成功写入{propCount}个零部件！" });
                    break;
                case CommandType.ScreenShot:
                    var shotCmd = JsonConvert.DeserializeObject<ScreenShotCommand>(JsonConvert.SerializeObject(data));
                    var shotData = BomImport.ReShotScreen(shotCmd);
                    LocalChannel.SendMessage("BomClientChannel", new Result { ResultType = ResultType.ScreenShotResult, Data = shotData });
                    break;
            }
        }

        #endregion

        #region Callback
        /// <summary>
        /// Reads the static ChannelRunning flag set by the channel listener, so drawing checks run
        /// only for files opened outside a channel command. It returns 1 either way.
        /// </summary>
        public static int FileOpenNotify(string p_FileName)
        {
            if (!ChannelRunning)
            {
                PDM.CheckDrawingState();
            }
            return 1;
        }
        static bool ChannelRunning = false;

        /// <summary>
        /// Per-button record in SoftConfigs. FilePath is handed to SwToolFunc.RunPlugin for buttons
        /// that are not fixed functions.
        /// </summary>
        class ConfigIndex
        {
            //唯一索引
            public int Index { get; set; }
            public string FilePath { get; set; }
            public string SoftKey { get; set; }
        }

        /// <summary>
        /// SoftKeys that parse as FixedFuncName are handled in-process. checkin and checkout call
        /// PDM, while the library, more and manage keys send 'OpenModule' + key + ':' to the
        /// client, for example 'OpenModuleprodlib:'. Anything else, including a parsed name without
        /// a case, runs as a plugin. An out-of-range funcNum makes ElementAt throw, and that is
        /// swallowed like every other error.
        /// </summary>
        private void CallBackMain(int funcNum)
        {
            try
            {
                // funcNum is a position in the dictionary's enumeration order, which matches Index
                // because an overwritten key keeps its index and no key is removed.
                var softConfig = SoftConfigs.ElementAt(funcNum).Value;
                if (Enum.TryParse<FixedFuncName>(softConfig.SoftKey, out var fixFunc))
                {
                    switch (fixFunc)
                    {
                        case FixedFuncName.checkin:
                            PDM.CheckIn();
                            return;
                        case FixedFuncName.checkout:
                            PDM.CheckOut();
                            return;
                        case FixedFuncName.prodlib:
                        case FixedFuncName.pluginlib:
                        case FixedFuncName.standardlib:
                        case FixedFuncName.more:
                        case FixedFuncName.manage:
                            SwUtility.OpenMdYunClient("OpenModule" + softConfig.SoftKey + ":");
                            return;
                    }
                }
                SwToolFunc.RunPlugin(softConfig.SoftKey, softConfig.FilePath, String.Empty);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Menu and toolbar callbacks are looked up by these names, so only Index values 0 to 50
        /// have a method to reach. Each one forwards its own number to CallBackMain.
        /// </summary>
        public void CallBack_0() { CallBackMain(0); }
        public void CallBack_1() { CallBackMain(1); }
        public void CallBack_2() { CallBackMain(2); }
        public void CallBack_3() { CallBackMain(3); }
        public void CallBack_4() { CallBackMain(4); }
        public void CallBack_5() { CallBackMain(5); }
        public void CallBack_6() { CallBackMain(6); }
        public void CallBack_7() { CallBackMain(7); }
        public void CallBack_8() { CallBackMain(8); }
        public void CallBack_9() { CallBackMain(9); }
        public void CallBack_10() { CallBackMain(10); }
        public void CallBack_11() { CallBackMain(11); }
        public void CallBack_12() { CallBackMain(12); }
        public void CallBack_13() { CallBackMain(13); }
        public void CallBack_14() { CallBackMain(14); }
        public void CallBack_15() { CallBackMain(15); }
        public void CallBack_16() { CallBackMain(16); }
        public void CallBack_17() { CallBackMain(17); }
        public void CallBack_18() { CallBackMain(18); }
        public void CallBack_19() { CallBackMain(19); }
        public void CallBack_20() { CallBackMain(20); }
        public void CallBack_21() { CallBackMain(21); }
        public void CallBack_22() { CallBackMain(22); }
        public void CallBack_23() { CallBackMain(23); }
        public void CallBack_24() { CallBackMain(24); }
        public void CallBack_25() { CallBackMain(25); }
        public void CallBack_26() { CallBackMain(26); }
        public void CallBack_27() { CallBackMain(27); }
        public void CallBack_28() { CallBackMain(28); }
        public void CallBack_29() { CallBackMain(29); }
        public void CallBack_30() { CallBackMain(30); }
        public void CallBack_31() { CallBackMain(31); }
        public void CallBack_32() { CallBackMain(32); }
        public void CallBack_33() { CallBackMain(33); }
        public void CallBack_34() { CallBackMain(34); }
        public void CallBack_35() { CallBackMain(35); }
        public void CallBack_36() { CallBackMain(36); }
        public void CallBack_37() { CallBackMain(37); }
        public void CallBack_38() { CallBackMain(38); }
        public void CallBack_39() { CallBackMain(39); }
        public void CallBack_40() { CallBackMain(40); }
        public void CallBack_41() { CallBackMain(41); }
        public void CallBack_42() { CallBackMain(42); }
        public void CallBack_43() { CallBackMain(43); }
        public void CallBack_44() { CallBackMain(44); }
        public void CallBack_45() { CallBackMain(45); }
        public void CallBack_46() { CallBackMain(46); }
        public void CallBack_47() { CallBackMain(47); }
        public void CallBack_48() { CallBackMain(48); }
        public void CallBack_49() { CallBackMain(49); }
        public void CallBack_50() { CallBackMain(50); }


        #endregion

    }
}
