/*
 * Before a plugin starts, unpacks the newest .md package in its folder into a version folder named
 * after it, then deletes every package and every other version folder, leaving one unpacked
 * version. ToolUpdate only forwards to ToolFileHandle.
 */
using System;
using System.IO;
using System.Linq;

namespace Galrarix.Melretra.SW
{
    /// <summary>
    /// 文件及系统操作
    /// </summary>
    public class SwToolFile
    {
        /// <summary>
        /// 更新：外部调用
        /// </summary>
        public static void ToolUpdate(string softKey)
        {
            ToolFileHandle(softKey);
        }

        /// <summary>
        /// 文件处理
        /// </summary>
        /// <param name="softKey">工具key</param>
        private static void ToolFileHandle(string softKey)
        {
            DirectoryInfo rootD = new DirectoryInfo(SwToolConfig.PluginDirectory(softKey));
            // No plugin folder means no package either; the tool is started as it is.
            if (!rootD.Exists) return;
            //获取最新的：md包
            var mdFiles = rootD.GetFiles("*.md").OrderByDescending(p => p.CreationTime);
            // Without a package, existing version folders are kept as they are.
            if (!mdFiles.Any()) return;
            // Newest by creation time wins; e.g. v2.md unpacks into folder v2 under the plugin's
            // key folder.
            var mdFile = mdFiles.First();
            //最新的包的文件名
            string newSoftId = mdFile.Name.Replace(".md", "");
            //新文件夹
            string newSoftIdDirectory = SwToolConfig.PluginVerDirectory(softKey, newSoftId);
            //解压
            SwUtility.ExtractZip(mdFile.FullName, newSoftIdDirectory, "", true);
            //删除md文件
            mdFiles.ToList().ForEach(p =>
            {
                // ExtractZip has already deleted the newest package, so this check skips it; other
                // failed deletes are ignored.
                if (!File.Exists(p.FullName)) return;
                try
                {
                    File.Delete(p.FullName);
                }
                catch
                {
                }
            });

            //删除旧文件夹
            var oldDirectorys = rootD.GetDirectories().Where(d => d.Name != newSoftId);
            // Unlike the package deletes, failures here are not caught and reach the caller.
            oldDirectorys.ToList().ForEach(d =>
            {
                Directory.Delete(d.FullName, true);
            });
        }
    }
}
