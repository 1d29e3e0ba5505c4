/*
 * Unpacks a plugin's newest package into its own version folder, then removes the older packages
 * and version folders. Install and update do the same work, both through ToolFileHandle.
 */
using System;
using System.IO;
using System.Linq;

namespace Galrarix.Melretra.Library
{
    public class SwToolFile
    {
        /// <summary>
        /// 安装插件
        /// </summary>
        public static void ToolInstall(string softKey)
        {
            ToolFileHandle(softKey);
        }

        /// <summary>
        /// 更新插件
        /// </summary>
        public static void ToolUpdate(string softKey)
        {
            ToolFileHandle(softKey);
        }

        /// <summary>
        /// 解压最新的插件包，并清理旧的插件包和旧版本目录
        /// </summary>
        private static void ToolFileHandle(string softKey)
        {
            var pluginDir = new DirectoryInfo(SwToolConfig.PluginDirectory(softKey));
            // No plugin folder means no package either; the tool is started as it is.
            if (!pluginDir.Exists) return;
            // Packages are the *.md files in Plugin\softKey\; the newest by creation time wins,
            // e.g. 3.md created after 2.md is unpacked into the version folder 3\.
            var packages = pluginDir.GetFiles("*.md").OrderByDescending(p => p.CreationTime);
            if (!packages.Any()) return;
            var latest = packages.First();
            string newSoftId = latest.Name.Replace(".md", "");
            string verDirectory = SwToolConfig.PluginVerDirectory(softKey, newSoftId);
            Galrarix.WinForm.Utility.ExtractZip(latest.FullName, verDirectory, "", true);
            // Every package, including the one just unpacked, is deleted; failed deletes are
            // ignored.
            packages.ToList().ForEach(p =>
            {
                if (!File.Exists(p.FullName)) return;
                try
                {
                    File.Delete(p.FullName);
                }
                catch
                {
                }
            });
            // Every subfolder except the new version folder is deleted with all its contents.
            var oldDirs = pluginDir.GetDirectories().Where(d => d.Name != newSoftId);
            oldDirs.ToList().ForEach(d =>
            {
                Directory.Delete(d.FullName, true);
            });
        }
    }
}
