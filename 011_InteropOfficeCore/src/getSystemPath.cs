/*
 * Turns a SystemPathName value into a folder path. Fifteen listed values map to
 * Environment.SpecialFolder and are resolved by Environment.GetFolderPath. Any other value is read
 * by its enum name from the current user's Explorer shell folders registry key, which
 * OpenRegistryPath opens one level at a time.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Interop.Office.Core
{
    internal class GetSystemPath
    {
        internal String getPath(SystemPathName spname)
        {
            // The default value is only a placeholder, since every branch that reaches
            // GetFolderPath overwrites it.
            System.Environment.SpecialFolder ver = new System.Environment.SpecialFolder();
            if (spname == SystemPathName.Desktop)
            {
                ver = System.Environment.SpecialFolder.DesktopDirectory;
            }
            else if (spname == SystemPathName.Appdata)
            {
                ver = System.Environment.SpecialFolder.ApplicationData;
            }
            else if (spname == SystemPathName.Cache)
            {
                ver = System.Environment.SpecialFolder.InternetCache;
            }
            else if (spname == SystemPathName.Cookies)
            {
                ver = System.Environment.SpecialFolder.Cookies;
            }
            else if (spname == SystemPathName.Favorites)
            {
                ver = System.Environment.SpecialFolder.Favorites;
            }
            else if (spname == SystemPathName.History)
            {
                ver = System.Environment.SpecialFolder.History;
            }
            else if (spname == SystemPathName.Personal)
            {
                ver = System.Environment.SpecialFolder.Personal;
            }
            else if (spname == SystemPathName.Programs)
            {
                ver = System.Environment.SpecialFolder.Programs;
            }
            else if (spname == SystemPathName.ProgramFiles)
            {
                ver = System.Environment.SpecialFolder.ProgramFiles;
            }
            else if (spname == SystemPathName.Recent)
            {
                ver = System.Environment.SpecialFolder.Recent;
            }
            else if (spname == SystemPathName.Sendto)
            {
                ver = System.Environment.SpecialFolder.SendTo;
            }
            else if (spname == SystemPathName.Startmenu)
            {
                ver = System.Environment.SpecialFolder.StartMenu;
            }
            else if (spname == SystemPathName.Startup)
            {
                ver = System.Environment.SpecialFolder.Startup;
            }
            else if (spname == SystemPathName.System)
            {
                ver = System.Environment.SpecialFolder.System;
            }
            else if (spname == SystemPathName.Templates)
            {
                ver = System.Environment.SpecialFolder.Templates;
            }
            else 
            {
                // The leading backslash is required because OpenRegistryPath strips the first
                // character before splitting.
                RegistryKey rk = this.OpenRegistryPath(Registry.CurrentUser,
                    "\\software\\microsoft\\windows\\currentversion\\explorer\\shell folders");
                // The enum member's name is used as the registry value name, so it must match an
                // entry under that key.
                String pathname = spname.ToString();
                // The using block closes the key after reading. A missing value makes GetValue
                // return null, and ToString then throws.
                using (rk)
                    return rk.GetValue(pathname).ToString();
            }
            return System.Environment.GetFolderPath(ver);
        }

        #region 打开指定的注册表
        /// <summary>
        /// 打开指定的注册表
        /// </summary>
        /// <param name="root"></param>
        /// <param name="s"></param>
        /// <returns></returns>
        private RegistryKey OpenRegistryPath(RegistryKey root, string s)
        {
            // For example, "\a\b" becomes "a\b\", and the loop then opens "a", then "b", leaving
            // an empty string that ends it.
            s = s.Remove(0, 1) + "\\";
            while (s.IndexOf("\\") != -1)
            {
                // OpenSubKey returns null for a missing key, and the next pass or the caller then
                // throws. Each key passed is closed (a root key ignores Close).
                RegistryKey parent = root;
                root = root.OpenSubKey(s.Substring(0, s.IndexOf("\\")));
                parent.Close();
                // Drops the segment just opened together with its trailing backslash.
                s = s.Remove(0, s.IndexOf("\\") + 1);
            }
            // The last key opened is returned open, and the caller owns and must close it.
            return root;
        }
        #endregion

    }
}
