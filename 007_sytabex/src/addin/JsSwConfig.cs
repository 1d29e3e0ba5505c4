/*
 * Bridges page script in an embedded browser to local tool installation and to a separately
 * running CAD process. Each script-callable method parses a JSON argument with Newtonsoft.Json,
 * acts on the tool configuration or the file system, and either returns a string ("success",
 * "failed" or JSON) or reports later by running the named callback function in the owner browser.
 * Commands for the CAD side go as text messages on one local channel, each prefixed with a verb
 * such as "DriveModel:". Several methods first check that a process named SLDWORKS exists. In the
 * model methods, paths from script are joined to Common.StartupPath and checked with
 * IsUnderStartupPath before anything is extracted.
 */
using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Collections.Generic;
using Galrarix.WinForm;
using Galrarix.Melretra.Library;
using NetDimension.NanUI;
using Newtonsoft.Json;
using Galrarix.WinForm.Net;

namespace sytabex.addin
{
    /// <summary>
    /// Exposed to page script under the name "tools"; each JSFunction attribute gives the name
    /// script uses to call that method.
    /// </summary>
    [JSObject(JSName = "tools")]
    public class JsSwConfig : IAddin
    {
        /// <summary>
        /// Static, so install and upgrade calls are serialized across every instance, not just
        /// within one browser.
        /// </summary>
        static object lock_tools = new object();

        public BaseBrowser Owner { get; set; }

        /// <summary>
        /// A fresh instance is made for each owner browser, so Owner differs per instance while
        /// lock_tools stays shared.
        /// </summary>
        public IAddin GetInstance(BaseBrowser owner)
        {
            return new JsSwConfig { Owner = owner };
        }

        [JSFunction(JSName = "getInstalledTools")]
        public string GetInstalledTools()
        {
            try
            {
                var tools = new SwToolConfig().GetInstalledTools();
                // Projects each tool to an object with the camelCase names softKey, softId and
                // softFilePath; any exception yields the plain string "failed" instead of JSON, so
                // script has to test for it.
                return JsonConvert.SerializeObject(tools.Select(x => new { softKey = x.SoftKey, softId = x.SoftID, softFilePath = x.FilePath }));
            }
            catch
            {
                return "failed";
            }
        }

        [JSFunction(JSName = "install")]
        public string Install(string contents)
        {
            // The work runs on a pool task, but task.Result blocks this thread until it ends, so
            // the script call still waits for the result.
            var task = Task.Factory.StartNew(() =>
            {
                try
                {
                    lock (lock_tools)
                    {
                        var tool = JsonConvert.DeserializeObject<SwToolEntity>(contents);
                        // ToolInstall runs first; the directory lookup and config write happen
                        // only if it returns without throwing.
                        SwToolFile.ToolInstall(tool.SoftKey);
                        var initialDir = SwToolConfig.PluginVerDirectory(tool.SoftKey, tool.SoftID.ToString());
                        // Joined by plain concatenation with no separator added, so if the
                        // directory ends in a separator, "bin\t.exe" becomes that directory
                        // followed by "bin\t.exe".
                        tool.FilePath = initialDir + tool.FilePath;
                        new SwToolConfig().WriteInConfig(tool);
                        // The menu is rebuilt only after the config is written, so it picks up the
                        // new entry.
                        new SwToolConfig().RefreshSwMenu();
                        // Returns the entity with its prefixed FilePath, or "failed" if any step
                        // above threw.
                        return JsonConvert.SerializeObject(tool);
                    }
                }
                catch
                {
                    return "failed";
                }
            });
            return task.Result;
        }

        [JSFunction(JSName = "upgrade")]
        public string Upgrade(string contents)
        {
            var task = Task.Factory.StartNew(() =>
            {
                try
                {
                    lock (lock_tools)
                    {
                        // Same steps as Install except that ToolInstall is not called: only the
                        // config entry and the menu change.
                        var tool = JsonConvert.DeserializeObject<SwToolEntity>(contents);
                        var initialDir = SwToolConfig.PluginVerDirectory(tool.SoftKey, tool.SoftID.ToString());
                        tool.FilePath = initialDir + tool.FilePath;
                        new SwToolConfig().WriteInConfig(tool);
                        new SwToolConfig().RefreshSwMenu();
                        return JsonConvert.SerializeObject(tool);
                    }
                }
                catch
                {
                    return "failed";
                }
            });
            return task.Result;
        }

        [JSFunction(JSName = "uninstall")]
        public string Uninstall(string softKey, string softId)
        {
            // Rejects empty names, "." and "..", and any character Path.GetInvalidFileNameChars
            // lists, which includes '/', so neither name can climb out of the plugin directory
            // when used as a path part.
            if (!IsPlainName(softKey) || !IsPlainName(softId)) return "failed";
            try
            {
                // The config entry is removed and the menu refreshed before any files are deleted;
                // if a later delete throws, the entry stays removed but "failed" is returned.
                new SwToolConfig().WriteOutConfig(softKey, softId);
                new SwToolConfig().RefreshSwMenu();
                if (Directory.Exists(SwToolConfig.PluginVerDirectory(softKey, softId))) Directory.Delete(SwToolConfig.PluginVerDirectory(softKey, softId), true);
                // The logo path is keyed by softKey alone.
                if (File.Exists(SwToolConfig.LogoPath(softKey))) File.Delete(SwToolConfig.LogoPath(softKey));
                return "success";
            }
            catch
            {
                return "failed";
            }
        }

        [JSFunction(JSName = "getConfig")]
        public string GetConfig()
        {
            try
            {
                return JsonConvert.SerializeObject(new SwToolConfig().GetTreeMenus());
            }
            catch
            {
                return "failed";
            }
        }

        [JSFunction(JSName = "saveConfig")]
        public string SaveConfig(string contents)
        {
            try
            {
                // The whole list from script is handed to SaveConfig, then the menu is rebuilt
                // from the saved config.
                var configList = JsonConvert.DeserializeObject<List<SwConfigModel>>(contents);
                new SwToolConfig().SaveConfig(configList);
                new SwToolConfig().RefreshSwMenu();
                return "success";
            }
            catch
            {
                return "failed";
            }
        }

        [JSFunction(JSName = "open")]
        public string OpenTool(string softKey, string softFilePath)
        {
            try
            {
                // Launched with an empty third argument; any exception while launching returns
                // "failed".
                SwToolFunc.RunPlugin(softKey, softFilePath, "");
                return "success";
            }
            catch
            {
                return "failed";
            }
        }
        [JSFunction(JSName = "registerSwTool")]
        public void RegisterSwTool()
        {
            SwToolFunc.RegisterSwTool();
        }

        /// <summary>
        /// Unpacks a model archive under StartupPath, finds its main assembly or part, and asks the
        /// CAD side to open it, reporting 'success' or 'failed' through callback. If the first send
        /// with a 1000 wait fails, runsw.exe is started, and after a 1 s pause the message is sent
        /// again with a 30000 wait, but only if an SLDWORKS process now exists.
        /// </summary>
        [JSFunction(JSName = "driveModel")]
        public void DriveModel(string contents ,string callback)
        {
            var driveModelEntity = JsonConvert.DeserializeObject<DriveModelEntity>(contents);
            // A SavePath starting with '\' or '/' counts as relative to StartupPath, so
            // "\out\pump.sldasm" becomes StartupPath + "\out\pump.sldasm"; any other path is used
            // as given.
            if (driveModelEntity.SavePath.StartsWith("\\") || driveModelEntity.SavePath.StartsWith("/"))
            {
                driveModelEntity.SavePath = Common.StartupPath + driveModelEntity.SavePath;
            }

            // For example "...\out\pump.sldasm" gives ModelName "pump".
            driveModelEntity.ModelName = Path.GetFileNameWithoutExtension(driveModelEntity.SavePath);

            // ModelPath is always joined to StartupPath, and the check below turns away any result
            // that resolves outside it, such as one climbing out with "..".
            var modelPath = Common.StartupPath + driveModelEntity.ModelPath;
            if (!IsUnderStartupPath(modelPath))
            {
                Owner.ExecuteJavascript(callback + "('failed')");
                return;
            }
            // Files are unpacked beside the archive, into its own folder.
            var modelDir = Path.GetDirectoryName(modelPath);
            try
            {
                Utility.ExtractZip(modelPath, modelDir, "PART_ARCHIVE_PASSWORD", false);
            }
            catch
            {
                // the archive stays for another try
                Owner.ExecuteJavascript(callback + "('failed')");
                return;
            }

            try
            {
                // The archive is removed only after a successful extraction; a failed delete is
                // ignored.
                File.Delete(modelPath);
            }
            catch { }

            // Set to "" when the folder holds no assembly and no part.
            driveModelEntity.MainModelPath = GetMainModelPath(modelDir);

            var args = JsonConvert.SerializeObject(driveModelEntity);


            // The first attempt waits only 1000, for the case where the CAD side is already
            // running and listening.
            LocalChannel.SendMessage("md_melretra_to_sw", "DriveModel:" + args, 1000,
                () =>
                {
                    Owner.ExecuteJavascript(callback + "('success')");
                },
                () =>
                {
                    try
                    {
                        ProcessStartSw();
                    }
                    catch { }

                    // The pause gives the started process time to appear before the process check.
                    System.Threading.Thread.Sleep(1000);
                    if (Galrarix.Melretra.Utility.GetProcessesByName("SLDWORKS").Length == 0)
                    {
                        Owner.ExecuteJavascript(callback + "('failed')");
                        return;
                    }

                    // The longer 30000 wait gives the newly started CAD side time to finish
                    // starting and answer.
                    LocalChannel.SendMessage("md_melretra_to_sw", "DriveModel:" + args, 30000,
                        () =>
                        {
                            Owner.ExecuteJavascript(callback + "('success')");
                        },
                        () =>
                        {
                            // On final failure, every file directly in modelDir except .mdprt ones
                            // is deleted, with the extension compared in lower case; each delete
                            // that fails is skipped.
                            var otherFiles = new DirectoryInfo(modelDir).GetFiles().Where(x => !x.Extension.ToLower().Equals(".mdprt"));

                            foreach (var otherFile in otherFiles)
                            {
                                try { otherFile.Delete(); }
                                catch { }
                            }

                            Owner.ExecuteJavascript(callback + "('failed')");
                        }
                    );
                }
            );
        }

        /// <summary>
        /// Unpacks a STEP archive into a folder named after it, copies the first file found to
        /// SavePath, removes the folder and sends the save path to the CAD side; nothing is
        /// reported back to script.
        /// </summary>
        [JSFunction(JSName = "driveStep")]
        public void DriveStep(string contents)
        {
            var driveModelEntity = JsonConvert.DeserializeObject<DriveModelEntity>(contents);
            var modelPath = Common.StartupPath + driveModelEntity.ModelPath;
            // For example StartupPath + "\steps\gear.zip" unpacks into StartupPath +
            // "\steps\gear".
            var modelDir = Path.GetDirectoryName(modelPath) + "\\" + Path.GetFileNameWithoutExtension(modelPath);
            // Both paths must resolve under StartupPath, otherwise the method returns without
            // doing anything.
            if (!IsUnderStartupPath(modelPath) || !IsUnderStartupPath(modelDir)) return;
            try
            {
                // An extraction failure is ignored, and the folder is then read as it stands.
                Utility.ExtractZip(modelPath, modelDir, "STEP_ARCHIVE_PASSWORD", true);
            }
            catch { }
            var dir = new DirectoryInfo(modelDir);
            var files = dir.GetFiles();
            if (files.Length > 0)
            {
                var file = files[0];
                if (driveModelEntity.SavePath.StartsWith("\\") || driveModelEntity.SavePath.StartsWith("/"))
                {
                    driveModelEntity.SavePath = Common.StartupPath + driveModelEntity.SavePath;
                }
                // A file that already exists at SavePath is kept, not overwritten, and the message
                // below is still sent.
                if (!File.Exists(driveModelEntity.SavePath)) { 

                  file.CopyTo(driveModelEntity.SavePath);
                }
            }

            try
            {
                // Removes the extraction folder and everything in it; a failure is ignored.
                dir.Delete(true);
            }
            catch { }
            // Sent with a 1000 wait and no success or failure handlers.
            LocalChannel.SendMessage("md_melretra_to_sw", "DriveStep:" + driveModelEntity.SavePath, 1000);
        }

        /// <summary>
        /// Returns the first .sldasm file, else the first .sldprt file, else ""; extensions are
        /// compared ignoring case and names starting with '~' are skipped.
        /// </summary>
        private string GetMainModelPath(string modelDir)
        {
            var dir = new DirectoryInfo(modelDir);
            var asmFiles = dir.GetFiles().Where(x => x.Extension.Equals(".sldasm", StringComparison.OrdinalIgnoreCase) && !x.Name.StartsWith("~"));
           
            if (asmFiles.Count() > 0)
            {
                return asmFiles.First().FullName;
            }
            else
            {
                var partFiles = dir.GetFiles().Where(x => x.Extension.Equals(".sldprt", StringComparison.OrdinalIgnoreCase) && !x.Name.StartsWith("~"));
                return partFiles.FirstOrDefault()?.FullName ?? "";
            }
        }

        /// <summary>
        /// The root gets exactly one trailing separator, so with root "C:\app\", "C:\app\m\a.zip"
        /// passes, while "C:\app" itself (not longer than root), "C:\apple\x" and "C:\app\..\x"
        /// (normalized to "C:\x") fail; any exception from path resolution also returns false.
        /// </summary>
        private static bool IsUnderStartupPath(string path)
        {
            try
            {
                var root = Path.GetFullPath(string.IsNullOrEmpty(Common.StartupPath) ? "." : Common.StartupPath).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
                var full = Path.GetFullPath(path);
                return full.Length > root.Length && full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        private static bool IsPlainName(string name)
        {
            return !string.IsNullOrEmpty(name) && name != "." && name != ".." && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// Starts runsw.exe from StartupPath through the shell in a hidden window; Process.Start
        /// throws if it cannot start, and DriveModel swallows that.
        /// </summary>
        private void ProcessStartSw()
        {
            var runswPath = Common.StartupPath + "\\runsw.exe";
            var processInfo = new ProcessStartInfo(runswPath)
            {
                UseShellExecute = true,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden
            };
            Process.Start(processInfo);
        }

        /// <summary>
        /// When an SLDWORKS process exists, the command is sent and callback() runs from the
        /// handler given to SendMessage; otherwise callback() runs at once, so script is answered
        /// even with no CAD process.
        /// </summary>
        [JSFunction(JSName = "setModelSuppressState")]
        public void SetModelSuppressState(string model, string callback)
        {
            if (Galrarix.Melretra.Utility.GetProcessesByName("SLDWORKS").Length > 0)
            {
                LocalChannel.SendMessage("md_melretra_to_sw", "SetModelSuppressState:" + model, 1000,
                    () =>
                    {
                        Owner.ExecuteJavascript(callback + "()");
                    }
                );
            }
            else
            {
                Owner.ExecuteJavascript(callback + "()");
            }
        }

        [JSFunction(JSName = "checkFileState")]
        public string CheckFileState(string model)
        {
            try
            {
                // Input is a JSON array of paths, and only the paths in use are returned, so
                // ["a","b"] with only b locked gives [{"FilePath":"b","IsUse":true}]; a missing
                // file counts as not in use.
                var filePaths = JsonConvert.DeserializeObject<IEnumerable<string>>(model);

                var fileStateModels = new List<FileStateModel>();

                foreach (var filePath in filePaths)
                {
                    var fileStateModel = new FileStateModel { FilePath = filePath, IsUse = IsFileInUse(filePath) };
                    if (fileStateModel.IsUse) { fileStateModels.Add(fileStateModel); }
                }

                return JsonConvert.SerializeObject(fileStateModels);
            }
            catch
            {
                return "failed";
            }
        }

        [JSFunction(JSName = "setFileModifyDate")]
        public void SetFileModifyDate(string model)
        {
            // The list itself is parsed outside any try, so malformed JSON throws to the caller,
            // while a failure on one file is skipped and the rest are still set.
            var fileModifyDateModels = JsonConvert.DeserializeObject<IEnumerable<FileModifyDateModel>>(model);
            foreach (var x in fileModifyDateModels)
            {
                try
                {
                    File.SetLastWriteTime(x.FilePath, x.FileModifyDate);
                }
                catch { }
            }
        }

        /// <summary>
        /// Same pattern as setModelSuppressState, with the SetReadOnlyState command.
        /// </summary>
        [JSFunction(JSName = "setModelReadOnly")]
        public void SetModelReadOnly(string model, string callback)
        {
            if (Galrarix.Melretra.Utility.GetProcessesByName("SLDWORKS").Length > 0)
            {
                LocalChannel.SendMessage("md_melretra_to_sw", "SetReadOnlyState:" + model, 1000,
                    () =>
                    {
                        Owner.ExecuteJavascript(callback + "()");
                    }
                );
            }
            else
            {
                Owner.ExecuteJavascript(callback + "()");
            }
        }

        bool IsFileInUse(string path)
        {
            if (!File.Exists(path)) return false;

            try
            {
                // Tries to open the file exclusively; if that throws, the file counts as in use.
                // On Windows a successful open means it is free, while elsewhere other processes'
                // open files are searched as well.
                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    // Off Windows sharing modes hold only inside one process: look among the other processes' open files.
                    return Path.DirectorySeparatorChar != '\\' && IsOpenInOtherProcess(Path.GetFullPath(path));
                }
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// libc readlink writes a symlink's target into buf without a terminating zero and returns
        /// the byte count, or a negative value on error.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("libc")]
        static extern IntPtr readlink(string path, byte[] buf, IntPtr size);

        /// <summary>Whether another process has the file open: a link in its /proc/&lt;pid&gt;/fd names it.</summary>
        static bool IsOpenInOtherProcess(string fullPath)
        {
            var buf = new byte[4096];
            var self = Process.GetCurrentProcess().Id;
            // Numeric /proc entries are process ids; this process is skipped because it holds the
            // file open at that moment, and any fd directory that cannot be read yields no
            // entries.
            return Directory.GetDirectories("/proc").Where(d => int.TryParse(Path.GetFileName(d), out int pid) && pid != self)
                .SelectMany(d => { try { return Directory.GetFiles(d + "/fd"); } catch { return new string[0]; } })
                .Any(fd => { var n = (int)readlink(fd, buf, (IntPtr)buf.Length); return n > 0 && System.Text.Encoding.UTF8.GetString(buf, 0, n) == fullPath; });
        }

        /// <summary>
        /// Same pattern as setModelSuppressState, with the CloseModel command.
        /// </summary>
        [JSFunction(JSName = "closeModel")]
        public void CloseModel(string model, string callback)
        {
            if (Galrarix.Melretra.Utility.GetProcessesByName("SLDWORKS").Length > 0)
            {
                LocalChannel.SendMessage("md_melretra_to_sw", "CloseModel:" + model, 1000,
                    () =>
                    {
                        Owner.ExecuteJavascript(callback + "()");
                    }
                );
            }
            else
            {
                Owner.ExecuteJavascript(callback + "()");
            }
        }

        [JSFunction(JSName = "installMdFileTemplate")]
        public string InstallMdFileTemplate()
        {
            try
            {
                // The two-argument SendMessage returns a bool, mapped to "success" or "failed";
                // the two methods below do the same with their own commands.
                return LocalChannel.SendMessage("md_melretra_to_sw", "MountMDFileTemplate:") ? "success" : "failed";
            }
            catch
            {
                return "failed";
            }
        }

        [JSFunction(JSName = "installHJLKLib")]
        public string InstallHJLKLib()
        {
            try
            {
                return LocalChannel.SendMessage("md_melretra_to_sw", "MountHJLKLib:") ? "success" : "failed";
            }
            catch
            {
                return "failed";
            }
        }

        [JSFunction(JSName = "installMdMaterialLib")]
        public string InstallMdMaterialLib()
        {
            try
            {
                return LocalChannel.SendMessage("md_melretra_to_sw", "MountMDMaterialLib:") ? "success" : "failed";
            }
            catch
            {
                return "failed";
            }
        }
    }

    /// <summary>
    /// One entry in the JSON that checkFileState returns.
    /// </summary>
    class FileStateModel
    {
        public string FilePath { get; set; }

        public bool IsUse { get; set; }
    }

    /// <summary>
    /// One element of the list setFileModifyDate takes; FileModifyDate is applied with
    /// File.SetLastWriteTime, which takes it as local time.
    /// </summary>
    class FileModifyDateModel
    {
        public string FilePath { get; set; }

        public DateTime FileModifyDate { get; set; }
    }
}
