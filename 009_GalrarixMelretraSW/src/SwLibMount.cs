/*
 * Adds a folder under the add-in's startup directory to one of SolidWorks' file-location lists:
 * document templates, weldment profiles or material databases. The constructor stores the
 * application and makes it visible. When no application was passed in, each public mount method
 * shows a message with manual setup steps. Otherwise it calls MountMain, which merges the folder
 * into the semicolon-separated preference value. MountMain then writes back the default part,
 * assembly and drawing template settings it read before the change.
 */
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Galrarix.Melretra.SW
{
    /// <summary>
    /// SolidWorks库挂载类
    /// </summary>
    public class SwLibMount
    {
        /// <summary>
        /// 文件模板
        /// </summary>
        const string PathFileTemp = "迈迪模板";

        /// <summary>
        /// 焊件轮廓库
        /// </summary>
        const string PathHJLKLib = "WeldProfiles";

        /// <summary>
        /// 材料库
        /// </summary>
        const string PathMaterialLib = "迈迪材质";

        /// <summary>
        /// Stays null when the constructor receives null, and each mount method checks for that
        /// before calling MountMain.
        /// </summary>
        ISldWorks swApp = null;//SolidWorks应用程序

        public SwLibMount(SldWorks sldWorks)
        {
            if (sldWorks == null) return;
            swApp = sldWorks;
            if (swApp != null && !swApp.Visible) swApp.Visible = true;
        }

        /// <summary>
        /// 挂载文件模板
        /// </summary>
        public void MountMdFileTemplate()
        {
            if (swApp == null)
            {
                MessageBox.Show("未检测到SolidWorks, 设置失败, 请打开SolidWorks尝试按如下步骤手工设置:\n\n工具》选项》文件位置》下拉选择【文件模板】》添加文件夹【" + SwAddinConst.StartupPath + "迈迪模板】完成设置。");
                return;
            }
            MountMain(swUserPreferenceStringValue_e.swFileLocationsDocumentTemplates, PathFileTemp);
        }

        /// <summary>
        /// 挂载焊件轮廓
        /// </summary>
        public void MountHJLKLib()
        {
            if (swApp == null)
            {
                MessageBox.Show("未检测到SolidWorks, 设置失败, 请打开SolidWorks尝试按如下步骤手工设置:\n\n工具》选项》文件位置》下拉选择【焊件轮廓】》添加文件夹【" + SwAddinConst.StartupPath + "WeldProfiles】完成设置。");
                return;
            }
            MountMain(swUserPreferenceStringValue_e.swFileLocationsWeldmentProfiles, PathHJLKLib);
        }

        /// <summary>
        /// 挂载材料库
        /// </summary>
        public void MountMdMaterialLib()
        {
            if (swApp == null)
            {
                MessageBox.Show("未检测到SolidWorks, 设置失败, 请打开SolidWorks尝试按如下步骤手工设置:\n\n工具》选项》文件位置》下拉选择【材质数据库】》添加文件夹【" + SwAddinConst.StartupPath + "迈迪材质】完成设置。");
                return;
            }
            MountMain(swUserPreferenceStringValue_e.swFileLocationsMaterialDatabases, PathMaterialLib);
        }

        #region 挂载主过程

        private void MountMain(swUserPreferenceStringValue_e swConstEnum, string mountPath)
        {
            // The three default template values are read before the location list changes and
            // written back afterwards, so they end as they were; an empty value is not written
            // back.
            string partTemplateBackup = swApp.GetUserPreferenceStringValue((int)swUserPreferenceStringValue_e.swDefaultTemplatePart);
            string assemblyTemplateBackup = swApp.GetUserPreferenceStringValue((int)swUserPreferenceStringValue_e.swDefaultTemplateAssembly);
            string drawingTemplateBackup = swApp.GetUserPreferenceStringValue((int)swUserPreferenceStringValue_e.swDefaultTemplateDrawing);
            string libraryPath = swApp.GetUserPreferenceStringValue((int)swConstEnum);
            string libraryPathSave = string.Empty;
            //获取路径
            string mountPathNew = SwAddinConst.StartupPath + mountPath;
            List<string> libraryPathList = libraryPath.Split(new char[] { ';' }).ToList();
            // Existing entries are matched by the folder name alone, anywhere in the entry and
            // case-sensitively, so the first match is replaced rather than duplicated. For
            // example, with StartupPath C:\App\, the list D:\Old\WeldProfiles;C:\Std becomes
            // C:\App\WeldProfiles;C:\Std.
            int index = libraryPathList.FindIndex(p => p.IndexOf(mountPath) != -1);  //查找已经挂载的路径
            if (index == -1) libraryPathList.Add(mountPathNew);
            else libraryPathList[index] = mountPathNew;   //添加文件挂载路径
            // An empty preference splits into one empty entry, so adding to it gives
            // ";C:\App\WeldProfiles", and trimming removes that leading separator. Empty entries
            // in the middle of the list are kept.
            libraryPathSave = string.Join(";", libraryPathList).TrimStart(';').TrimEnd(';');
            swApp.SetUserPreferenceStringValue((int)swConstEnum, libraryPathSave);
            if (partTemplateBackup.Length > 0) swApp.SetUserPreferenceStringValue((int)swUserPreferenceStringValue_e.swDefaultTemplatePart, partTemplateBackup);
            if (assemblyTemplateBackup.Length > 0) swApp.SetUserPreferenceStringValue((int)swUserPreferenceStringValue_e.swDefaultTemplateAssembly, assemblyTemplateBackup);
            if (drawingTemplateBackup.Length > 0) swApp.SetUserPreferenceStringValue((int)swUserPreferenceStringValue_e.swDefaultTemplateDrawing, drawingTemplateBackup);
        }
        #endregion
    }
}
