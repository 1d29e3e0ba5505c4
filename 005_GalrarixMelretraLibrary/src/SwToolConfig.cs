/*
 * Keeps the toolbar menu tree in Plugin\Addin_Config.json under the startup folder and edits it.
 * GetTreeMenus copies an embedded default when the file is missing, loads the user entries and
 * places them among a fixed set of built-in buttons and separators. WriteInConfig and
 * WriteOutConfig load that tree, add, update or remove an entry, and save it through SaveConfig,
 * which writes back only the top-level entries that are neither fixed nor separators.
 * RefreshSwMenu then sends a message on the local channel asking for the menu to be rebuilt. The
 * path helpers lay out plugins as Plugin\softKey\softId\ and logos in Plugin\Logo\.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Galrarix.Melretra.Library
{
    public class SwToolConfig
    {
        /// <summary>
        /// Ends with a backslash, so the helpers below join names by plain concatenation.
        /// </summary>
        public static string PluginMainDirectory { get { return Common.StartupPath + "Plugin\\"; } }
        public static string ConfigPath { get { return Path.Combine(PluginMainDirectory, $"Addin_Config.json"); } }
        public static string PluginDirectory(string softKey) { return PluginMainDirectory + softKey + "\\"; }
        /// <summary>
        /// E.g. softKey "abc" and softId "12" give StartupPath + "Plugin\abc\12\".
        /// </summary>
        public static string PluginVerDirectory(string softKey, string softId) { return PluginMainDirectory + softKey + "\\" + softId + "\\"; }
        /// <summary>
        /// Logo files are named after the softKey: the .jpg original, a .bmp, and a larger .bmp
        /// with the suffix _24.
        /// </summary>
        public static string LogoOriPath(string softKey) { return Path.Combine(PluginMainDirectory + "Logo\\", $"{softKey}.jpg"); }
        public static string LogoPath(string softKey) { return Path.Combine(PluginMainDirectory + "Logo\\", $"{softKey}.bmp"); }
        public static string LogoPath_Big(string softKey) { return Path.Combine(PluginMainDirectory + "Logo\\", $"{softKey}_24.bmp"); }

        /// <summary>
        /// 保存配置文件
        /// </summary>
        public void SaveConfig(List<SwConfigModel> treeMenus)
        {
            // Fixed entries and separators are dropped only at the top level; nested SubItems are
            // written as they are. GetTreeMenus adds the built-ins again when it loads the file.
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(treeMenus.Where(c => c.MenuType != MenuTypeEnum.speator && !c.IsFixed));
            File.WriteAllText(ConfigPath, json, Encoding.UTF8);
        }

        /// <summary>
        /// 获取已安装的sw工具
        /// </summary>
        /// <returns></returns>
        public IEnumerable<SwInstalledToolModel> GetInstalledTools()
        {
            // The tree is flattened depth first before filtering, so buttons nested inside groups
            // are returned while groups, separators and built-ins are not.
            var treeMenus = GetTreeMenus();
            var menus = new List<SwConfigModel>();
            GetMenus(treeMenus, menus);
            return new List<SwInstalledToolModel>(menus.Where(x => x.MenuType == MenuTypeEnum.button && !x.IsFixed).Select(x => new SwInstalledToolModel
            {
                SoftKey = x.SoftKey,
                SoftID = x.SoftID,
                FilePath = x.FilePath,
                LogoPath = x.LogoPath
            }));
        }

        /// <summary>
        /// 获取菜单配置信息
        /// </summary>
        /// <returns></returns>
        public List<SwConfigModel> GetTreeMenus()
        {
            string configPath = ConfigPath;
            if (!File.Exists(configPath))
            {
                // On first run the embedded resource named <namespace>.Addin_Config.json is copied
                // byte for byte to the config path, creating the file.
                using (var stream = new System.IO.BufferedStream(typeof(SwToolConfig).Assembly.GetManifestResourceStream(typeof(SwToolConfig).Namespace + ".Addin_Config.json")))
                {
                    byte[] bufs = new byte[stream.Length];
                    stream.Read(bufs, 0, bufs.Length);  //读取 
                    using (FileStream fs = new FileStream(configPath, FileMode.Create))
                    {
                        fs.Write(bufs, 0, bufs.Length); //写入 
                    }
                }
            }
            var sourceJson = File.ReadAllText(configPath);
            // Top-level separators and fixed entries read from the file are discarded, so the
            // built-in list below is never duplicated.
            var unfixedMenus = Newtonsoft.Json.JsonConvert.DeserializeObject<List<SwConfigModel>>(sourceJson).Where(c => c.MenuType != MenuTypeEnum.speator && !c.IsFixed);
            var menuList = new List<SwConfigModel>
            {
                new SwConfigModel{Name="检入",MenuType=MenuTypeEnum.button,SoftKey="checkin",IsFixed=true,VisibleToolBar=true},
                new SwConfigModel{Name="检出",MenuType=MenuTypeEnum.button,SoftKey="checkout",IsFixed=true,VisibleToolBar=true},
                new SwConfigModel{MenuType=MenuTypeEnum.speator,SoftKey="",IsFixed=true,VisibleToolBar=false},
                new SwConfigModel{Name="外购件",MenuType=MenuTypeEnum.button,SoftKey="prodlib",IsFixed=true,VisibleToolBar=true},
                new SwConfigModel{Name="标准件",MenuType=MenuTypeEnum.button,SoftKey="standardlib",IsFixed=true,VisibleToolBar=true},
                new SwConfigModel{MenuType=MenuTypeEnum.speator,SoftKey="",IsFixed=true,VisibleToolBar=false},
                new SwConfigModel{MenuType=MenuTypeEnum.speator,SoftKey="",IsFixed=true,VisibleToolBar=false},
                new SwConfigModel{Name="更多插件",MenuType=MenuTypeEnum.button,SoftKey="more",IsFixed=true,VisibleToolBar=true},
                new SwConfigModel{Name="分组维护",MenuType=MenuTypeEnum.button,SoftKey="manage",IsFixed=true,VisibleToolBar=false},
            };
            // The list has 9 items, so user entries go in at index 6, between the two adjacent
            // separators, e.g. with U1 and U2: ..., standardlib, separator, U1, U2, separator,
            // more, manage.
            menuList.InsertRange(menuList.Count - 3, unfixedMenus);
            return menuList;
        }

        /// <summary>
        /// 获取所有菜单节点
        /// </summary>
        private void GetMenus(List<SwConfigModel> treeMenus, List<SwConfigModel> menus)
        {
            // Pre-order walk: each node is added before its sub items.
            foreach (var node in treeMenus)
            {
                menus.Add(node);
                GetMenus(node.SubItems, menus);
            }
        }

        /// <summary>
        /// 获取单个菜单节点
        /// </summary>
        private SwConfigModel GetMenu(List<SwConfigModel> treeMenus, string softKey)
        {
            // Returns the first node with the key in depth-first order, or null; an empty softKey
            // finds the first separator, whose SoftKey is "".
            foreach (var node in treeMenus)
            {
                if (node.SoftKey == softKey)
                {
                    return node;
                }
                var menu = GetMenu(node.SubItems, softKey);
                if (menu != null)
                {
                    return menu;
                }
            }
            return null;
        }

        /// <summary>
        /// 写入sw配置
        /// </summary>
        public void WriteInConfig(SwToolEntity entity)
        {
            var treeMenus = GetEditedTreeMenus(entity);
            SaveConfig(treeMenus);
        }

        private List<SwConfigModel> GetEditedTreeMenus(SwToolEntity entity)
        {
            // A JSON round trip copies the same-named properties into a SwConfigModel; SoftID is a
            // long in the entity and a string here, so e.g. 12 becomes "12". The other properties
            // keep their defaults: button, no sub items, not fixed, visible.
            var swConfig = Newtonsoft.Json.JsonConvert.DeserializeObject<SwConfigModel>(Newtonsoft.Json.JsonConvert.SerializeObject(entity));
            var treeMenus = GetTreeMenus();
            var menu = GetMenu(treeMenus, entity.SoftKey);
            if (menu != null)
            {
                // Existing entry: only the entity's own non-null properties overwrite it, so the
                // stored MenuType, SubItems, IsFixed and VisibleToolBar stay.
                EditMenu(treeMenus, entity.SoftKey, swConfig);
                return treeMenus;
            }
            else
            {
                swConfig.VisibleToolBar = true;
                // The last top-level separator from GetTreeMenus is the one before "more", so a
                // new tool lands after all the user entries; with no separator it is appended at
                // the end.
                var lastIndex = treeMenus.FindLastIndex(x => x.MenuType == MenuTypeEnum.speator);
                if (lastIndex >= 0)
                {
                    treeMenus.Insert(lastIndex, swConfig);
                }
                else
                {
                    treeMenus.Add(swConfig);
                }
                return treeMenus;
            }
        }

        /// <summary>
        /// Copies every non-null property that SwToolEntity also has, by name, onto the first node
        /// with this SoftKey; returns whether one was found.
        /// </summary>
        private bool EditMenu(List<SwConfigModel> treeMenus, string softKey, SwConfigModel entity)
        {
            foreach (var node in treeMenus)
            {
                if (node.SoftKey == softKey)
                {
                    foreach (var proThis in node.GetType().GetProperties())
                    {
                        foreach (var proEntity in entity.GetType().GetProperties())
                        {
                            // The SwToolEntity check limits copying to Name, FilePath, SoftKey,
                            // SoftID and LogoPath; null values are skipped, so they never clear a
                            // stored value.
                            if (proThis.Name == proEntity.Name && typeof(SwToolEntity).GetProperty(proEntity.Name) != null)
                            {
                                var val = proEntity.GetValue(entity, null);
                                if (val != null)
                                {
                                    proThis.SetValue(node, val, null);
                                }
                            }
                        }
                    }
                    return true;
                }
                // Searches the sub items recursively and stops at the first node found.
                var found = EditMenu(node.SubItems, softKey, entity);
                if (found)
                {
                    return found;
                }
            }
            return false;
        }

        /// <summary>
        /// 移除sw配置
        /// </summary>
        public void WriteOutConfig(string softKey, string softId)
        {
            // Entries are matched by SoftID alone, at every depth, and fixed entries are kept.
            var treeMenus = GetTreeMenus();
            DeleteMenu(treeMenus, softId);
            SaveConfig(treeMenus);
        }

        private void DeleteMenu(List<SwConfigModel> treeMenus, string softId)
        {
            // Entries whose SoftID equals softId are removed from this level, then from each
            // remaining node's sub items before the walk goes deeper; a null softId removes every
            // non-fixed entry with no SoftID.
            treeMenus.RemoveAll(x => x.SoftID == softId && !x.IsFixed);
            foreach (var node in treeMenus)
            {
                node.SubItems.RemoveAll(x => x.SoftID == softId && !x.IsFixed);
                DeleteMenu(node.SubItems, softId);
            }
        }

        /// <summary>
        /// 刷新sw菜单
        /// </summary>
        public void RefreshSwMenu()
        {
            // Sends only the RefreshMenu prefix, with no payload, on the MelretraToSw channel.
            Galrarix.WinForm.Net.LocalChannel.SendMessage(ChannelName.MelretraToSw, $"{ChannelParamName.RefreshMenu}");
        }
    }
}
