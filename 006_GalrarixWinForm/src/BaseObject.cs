/*
 * Exposes desktop functions to page script as the JS object "md": opening windows and tabs, native
 * file dialogs, file queries, clipboard, downloads, uploads and cross-window events. Each instance
 * is bound to one browser form (Owner), and UI work is routed through that form with
 * RequireUIThread or Invoke. Dialog and query results come back to script as plain strings, JSON
 * text or the marker "failed". Two static dictionaries are shared by every instance: one keeps
 * preloaded windows by URL, the other keeps event subscribers by event name. Paths beginning with
 * a slash are resolved against the assembly folder by RelativePath.
 */
using NetDimension.NanUI;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using NetDimension.WinForm;
using Newtonsoft.Json;
using System.Dynamic;
using Galrarix.WinForm.Net;
using System.Threading.Tasks;
using System.Text.RegularExpressions;

namespace Galrarix.WinForm
{
    /// <summary>
    /// 与JS通信对象
    /// </summary>
    [JSObject(JSName = "md")]
    public class BaseObject
    {
        /// <summary>
        /// Windows created ahead of time, keyed by URL. InitWindow and OpenWindow with isBackground
        /// add to it, and OpenWindow reuses an entry for the same URL instead of building a new
        /// window. It is static, so a window preloaded from one form can be opened from another.
        /// </summary>
        static Dictionary<string, WindowBrowser> hideWindows = new Dictionary<string, WindowBrowser>();

        /// <summary>
        /// Event name to the forms that subscribed with $on. It is static so that $emit from any
        /// window reaches listeners in every window; disposed forms are removed lazily during
        /// $emit.
        /// </summary>
        private static Dictionary<string, List<BaseBrowser>> listenForms = new Dictionary<string, List<BaseBrowser>>();


        /// <summary>
        /// The form that hosts the page; it is the parent for dialogs and the target of marshalled
        /// UI calls.
        /// </summary>
        internal BaseBrowser Owner { get; }

        public BaseObject(BaseBrowser owner)
        {
            this.Owner = owner;
        }
        #region 窗口管理

        /// <summary>
        /// 初始化窗口(js主动打开窗口前调用，目的是隐藏后台初始化)
        /// </summary>
        /// <param name="url"></param>
        /// <param name="title"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        [JSFunction(JSName = "initWindow")]
        public virtual void InitWindow(string url, string title, int width, int height, int position = 0)
        {
            Owner.RequireUIThread(() =>
           {
               // A URL that is already preloaded is left untouched, so calling initWindow twice
               // neither replaces the window nor changes its size or title.
               if (!hideWindows.ContainsKey(url))
               {
                   var bw = new WindowBrowser(url: url, title: title)
                   {
                       Width = width,
                       Height = height,
                       IsBackground = true,
                   };
                   hideWindows.Add(url, bw);
                   // Positive position places the window with SetPosition, hides it from the
                   // taskbar and keeps it on top; negative only makes the border resizable; zero
                   // keeps the defaults. DoEvents lets pending messages run before the taskbar and
                   // topmost flags are changed.
                   if (position > 0)
                   {
                       WebForm.SetPosition(bw, position);
                       Application.DoEvents();
                       bw.ShowInTaskbar = false;
                       bw.TopMost = true;
                   }
                   else if (position < 0)
                   {
                       bw.FormBorderStyle = FormBorderStyle.Sizable;
                   }
               }
           });
        }
        /// <summary>
        /// 打开窗口
        /// </summary>
        /// <param name="url"></param>
        /// <param name="title"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="callback"></param>
        [JSFunction(JSName = "openWindow")]
        public virtual void OpenWindow(string url, string title, int width, int height,string callback = null,bool isBackground=false,int position = 0)
        {
            Owner.RequireUIThread(() =>
           {
               var _owner = string.IsNullOrWhiteSpace(callback)?null:this.Owner;//callback为空时，自动启用win7的任务栏区域显示
               WindowBrowser bw;
               // Background mode reuses a window from InitWindow when the URL matches; otherwise
               // the window is created and stored so later calls with that URL find it.
               if (isBackground)//设置背景窗口，可用于预加载
               {
                   if (!hideWindows.TryGetValue(url, out bw))
                   {
                       bw = new WindowBrowser(_owner, url: url, title: title, jsCallback: callback)
                       {
                           Width = width,
                           Height = height,
                           IsBackground = true,
                       };
                       hideWindows.Add(url, bw);
                   }
                   else
                   {
                       // Size is changed only when both values are positive, so passing 0 keeps
                       // the size chosen at preload time. Owner and callback are always replaced
                       // by the current call's values.
                       if (width > 0 && height > 0)
                       {
                           bw.Width = width;
                           bw.Height = height;
                       }
                       bw.Owner = _owner;
                       bw.JsCallback = callback;
                   }
               }
               else
               {
                   // Foreground windows are never stored in the dictionary, so each call creates a
                   // new window even for the same URL.
                   bw = new WindowBrowser(_owner, url: url, title: title, jsCallback: callback)
                   {
                       Width = width,
                       Height = height,
                   };
               }
               //设置窗口坐标
               if (position > 0)
               {
                   WebForm.SetPosition(bw, position);
                   Application.DoEvents();
                   bw.ShowInTaskbar = false;
                   bw.TopMost = true;
               }
               else if (position < 0)
               {
                   // Unlike InitWindow, a negative position here also calls SetPosition with the
                   // value 5 before making the border resizable.
                   WebForm.SetPosition(bw, 5);
                   bw.FormBorderStyle = FormBorderStyle.Sizable;
               }
               // Show is called only for a hidden window; a preloaded window that is already
               // visible is just activated. A window is shown modeless with the host as owner only
               // when it is not background and a callback is given.
               if (!bw.Visible)
               {
                   if (isBackground || string.IsNullOrWhiteSpace(callback))
                   {
                       bw.Show();
                   }
                   else
                   {
                       bw.Show(_owner);
                   }
               }
               bw.Activate();
           });

        }

        /// <summary>
        /// 打开Tab
        /// </summary>
        /// <param name="url"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        [JSFunction(JSName = "openTab")]
        public virtual void OpenTab(string url, string title = null, string icon = null, string tabId = null, bool notAllowClose = false, int width = 0, bool lazyLoad = false, int active = 0)
        {
            // The id is generated before marshalling so each call has a fixed value, 32 hex digits
            // with no dashes.
            if (string.IsNullOrEmpty(tabId))
            {
                tabId = Guid.NewGuid().ToString("N");
            }
            Owner.RequireUIThread(() =>
           {
               bool? activeTab = null;
               // active maps to a tri-state: 2 activates, 1 does not, 0 activates only when a
               // title is given, and any other value leaves it null. For example active 0 with
               // title "Home" gives true, while active 0 with no title gives null.
               if (active == 2 || (active == 0 && !string.IsNullOrEmpty(title))) activeTab = true;
               else if (active == 1) activeTab = false;
               // notAllowClose is inverted because the called method takes whether the tab may be
               // closed.
               BrowserSetting.DefaultBrowser.TriggerOpenUrl(url, title, icon, tabId, !notAllowClose, width, lazyLoad, null, activeTab);
           });
        }



        /// <summary>
        /// 打开网址
        /// </summary>
        /// <param name="url"></param>
        [JSFunction(JSName = "openUrl")]
        public virtual void OpenUrl(string url)
        {
            Uri uri;
            // Only absolute http or https URLs pass; anything else, including relative paths or
            // file URIs, returns silently without feedback to the caller.
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) return;
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) return;
            Process.Start(uri.AbsoluteUri);
        }

        /// <summary>
        /// 打开文件选择对话框
        /// </summary>
        /// <param name="multi">是否多选</param>
        /// <param name="filter">文件过滤</param>
        /// <param name="defaultPath">初始目录</param>
        /// <returns></returns>
        [JSFunction(JSName = "openFileDlg")]
        public virtual string OpenFileDlg(bool multi = false, string filter = "", string defaultPath = "")
        {
            // The dialog runs inside Owner.Invoke so it is created on the form's thread and can be
            // modal to it; the lambda result is boxed and turned back into a string.
            var result = Owner.Invoke(new JsAction(() =>
           {
               using (var dialog = new OpenFileDialog())
               {
                   dialog.Multiselect = multi;
                   if (!string.IsNullOrWhiteSpace(filter))
                   {
                       dialog.Filter = filter;
                   }
                   if (!string.IsNullOrWhiteSpace(defaultPath))
                   {
                       dialog.InitialDirectory = defaultPath;
                   }
                   if (dialog.ShowDialog(Owner) == DialogResult.OK)
                   {
                       if (multi)
                       {
                           // With multi-select the result is a JSON array of full paths, otherwise
                           // a single path string, so the script must parse according to the flag
                           // it passed. Cancel yields the literal "failed".
                           return JsonConvert.SerializeObject(dialog.FileNames);
                       }
                       return dialog.FileName;
                   }
                   return "failed";
               }
           }));
            return result.ToString();
        }

        /// <summary>
        /// 打开文件夹选择对话框
        /// </summary>
        /// <param name="defaultPath">初始目录</param>
        /// <returns></returns>
        [JSFunction(JSName = "openDirectoryDlg")]
        public virtual string OpenDirectoryDlg(string defaultPath = "")
        {
            // Same pattern as the file dialog: runs on the form's thread and returns the chosen
            // folder or "failed" when cancelled.
            var result = Owner.Invoke(new JsAction(() =>
           {
               using (var dialog = new FolderBrowserDialog())
               {
                   if (!string.IsNullOrWhiteSpace(defaultPath))
                   {
                       dialog.SelectedPath = defaultPath;
                   }
                   if (dialog.ShowDialog(Owner) == DialogResult.OK)
                   {
                       return dialog.SelectedPath;
                   }
                   return "failed";
               }
           }));
            return result.ToString();
        }

        /// <summary>
        /// 打开文件保存对话框
        /// </summary>
        /// <param name="filter">文件过滤</param>
        /// <param name="initialDirectory">初始目录</param>
        /// <param name="fileName">默认文件名</param>
        /// <returns></returns>
        [JSFunction(JSName = "saveFileDlg")]
        public virtual string SaveFileDlg(string filter = "", string initialDirectory = "", string fileName = "")
        {
            // Returns the chosen target path or "failed"; the file itself is not created here.
            var result = Owner.Invoke(new JsAction(() =>
           {
               using (var dialog = new SaveFileDialog())
               {
                   if (!string.IsNullOrWhiteSpace(filter))
                   {
                       dialog.Filter = filter;
                   }
                   if (!string.IsNullOrWhiteSpace(initialDirectory))
                   {
                       dialog.InitialDirectory = initialDirectory;
                   }
                   if (!string.IsNullOrWhiteSpace(fileName))
                   {
                       dialog.FileName = fileName;
                   }
                   if (dialog.ShowDialog(Owner) == DialogResult.OK)
                   {
                       return dialog.FileName;
                   }
                   return "failed";
               }
           }));
            return result.ToString();
        }

        /// <summary>
        /// 获取字符串MD5值
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        [JSFunction(JSName = "getMD5Hash")]
        public virtual string GetMD5Hash(string content)
        {
            // The hash call is wrapped in Owner.Invoke like the dialogs, so it runs on the form's
            // thread and its result is converted with ToString.
            var result = Owner.Invoke(new JsAction(() =>
           {
               return Utility.GetMD5Hash(content);
           }));
            return result.ToString();
        }

        /// <summary>
        /// 对文件或文件夹使用explorer开启
        /// </summary>
        /// <param name="directory"></param>
        /// <returns></returns>
        [JSFunction(JSName = "openDirectory")]
        public string OpenDirectory(string directory)
        {
            // The regex rewrites a leading slash path either at the start of the argument or
            // inside the quoted path after "/select," with an optional "cmd:" prefix. For example
            // /select,"\logs\a.txt" keeps the switch and quotes and only the \logs\a.txt part goes
            // through RelativePath.
            Process.Start("explorer",Regex.Replace(directory, "(^|(?<=^(cmd:)?/select,\\s*\"))[/\\\\][^\",]+((?=\")|$)", m=>RelativePath(m.Value)));
            return "success";
        }

        /// <summary>
        /// 使用explorer打开一个文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        [JSFunction(JSName = "openFile")]
        public string OpenFile(string filePath)
        {
            // Missing files and any exception from resolving or launching both return "failed", so
            // the caller cannot tell them apart.
            try {
                filePath = RelativePath(filePath);
                if (File.Exists(filePath)) {
                    Process.Start(filePath);
                    return "success";
                } else {
                    return "failed";
                }
            } catch {
                return "failed";
            }
        }

        /// <summary>
        /// 验证指定文件是否存在
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        [JSFunction(JSName = "existFile")]
        public bool ExistFile(string filePath)
        {
            try {
                filePath = RelativePath(filePath);
                return File.Exists(filePath);
            } catch {
                return false;
            }
        }

        /// <summary>
        /// 解压ZIP压缩包
        /// </summary>
        /// <param name="zipPath">压缩包路径</param>
        /// <param name="outputPath">输出文件夹</param>
        /// <param name="psw">解压密码</param>
        /// <param name="isDeleteZip">解压后是否删除压缩包</param>
        /// <returns></returns>
        [JSFunction(JSName = "extractZip")]
        public bool ExtractZip(string zipPath, string outputPath, string psw = "", bool isDeleteZip = false)
        {
            try {
                // Both paths are resolved first so a leading slash on either points under the
                // assembly folder; any exception from extraction becomes false.
                zipPath = RelativePath(zipPath);
                outputPath = RelativePath(outputPath);
                Utility.ExtractZip(zipPath, outputPath, psw, isDeleteZip);
                return true;
            } catch {
                return false;
            }
        }

       /// <summary>
       /// 获取本地文件MD5值
       /// </summary>
       /// <param name="filePath"></param>
       /// <returns></returns>
        [JSFunction(JSName = "getFileHash")]
        public string GetFileHash(string filePath)
        {
            // Lowercase hex of the 16-byte MD5, so the result is 32 characters; an empty string
            // means the file is missing or could not be read.
            filePath = RelativePath(filePath);
            if (!File.Exists(filePath)) return string.Empty;
            try {
                string result = "";
                // FileShare.ReadWrite lets the hash be computed while another process still has
                // the file open for writing.
                using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
                    var md5 = MD5.Create();
                    var bytes = md5.ComputeHash(fileStream);
                    md5.Clear();
                    var s = new StringBuilder();
                    for (var i = 0; i < bytes.Length; i++) {
                        s.Append(bytes[i].ToString("x2"));
                    }
                    result = s.ToString();
                }
                return result;
            } catch {
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取图片Base64值
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        [JSFunction(JSName = "getImgBase64")]
        public string GetImgBase64(string filePath)
        {
            filePath = RelativePath(filePath);
            if (!File.Exists(filePath)) return "";
            try {
                using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
                    byte[] arr = new byte[fs.Length];
                    fs.Position = 0;
                    fs.Read(arr, 0, (int)fs.Length);
                    // The media type comes from the extension with dots removed: "a.png" gives
                    // "data:image/png;base64," followed by the encoded bytes.
                    return "data:image/" + Path.GetExtension(filePath).Replace(".", "") + ";base64," + Convert.ToBase64String(arr);
                }
            } catch {
                return "";
            }
        }

        /// <summary>
        /// 获取本地文件大小
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        [JSFunction(JSName = "getFileSize")]
        public string GetFileSize(string filePath)
        {

            // Size is returned as a decimal string, and "0" is used both for a missing file and
            // for an error, so an empty file and a missing one look the same.
            filePath = RelativePath(filePath);
            if (!File.Exists(filePath)) return "0";
            try {
                FileInfo fi = new FileInfo(filePath);
                return fi.Length.ToString();
            } catch {
                return "0";
            }
        }

        /// <summary>
        /// 获取文件版本号(仅支持exe等文件格式)
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        [JSFunction(JSName = "getFileVer")]
        public string GetFileVersion(string filePath)
        {
            filePath = RelativePath(filePath);
            string fileVer = "";
            if (File.Exists(filePath)) {
                // ProductVersion is read, not FileVersion, and it can be null for files without
                // version resources.
                FileVersionInfo FVI = FileVersionInfo.GetVersionInfo(filePath);
                fileVer = FVI.ProductVersion;
            }
            return fileVer;
        }

        /// <summary>
        /// 获取文件详细信息
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        [JSFunction(JSName = "getFileInfo")]
        public string GetFileInfo(string filePath)
        {
            filePath = RelativePath(filePath);
            if (!File.Exists(filePath)) return "";
            FileInfo fi = new FileInfo(filePath);
            var FVI = FileVersionInfo.GetVersionInfo(filePath);
            // Anonymous object serialized to JSON with keys Name, Path, CreateTime, ModifyTime,
            // FileSize, ProductVer and FileVer; times use the local clock.
            var myObj = new
            {
                Name = fi.Name,
                Path = fi.FullName,
                CreateTime = fi.CreationTime,
                ModifyTime = fi.LastWriteTime,
                FileSize = fi.Length,
                ProductVer = FVI.ProductVersion,
                FileVer = FVI.FileVersion
            };
            return JsonConvert.SerializeObject(myObj);
        }

        /// <summary>
        /// 将文件拷贝到剪切板.
        /// </summary>
        /// <param name="filePaths">文件路径数组</param>
        [JSFunction(JSName = "copyFiles")]
        public void CopyFiles(string filePaths)
        {
            // Input is a JSON array of paths. Missing files are skipped and if none remain the
            // clipboard is left unchanged; every failure, including bad JSON, is swallowed.
            Owner.RequireUIThread(() =>
           {
               try {
                   var arrPaths = JsonConvert.DeserializeObject<List<string>>(filePaths);
                   List<string> files = new List<string>();
                   foreach (string path in arrPaths) {
                       var tmpPath = RelativePath(path);
                       if (!File.Exists(tmpPath)) continue;
                       files.Add(tmpPath);
                   }
                   if (!files.Any()) return;
                   var dataObj = new DataObject();
                   var dropList = new StringCollection();
                   dropList.AddRange(files.ToArray());
                   dataObj.SetFileDropList(dropList);//Mono读取FileDrop时只接受StringCollection
                   // The second argument keeps the data on the clipboard after the application
                   // exits.
                   Clipboard.SetDataObject(dataObj, true);
               } catch {
               }
           });
        }

        /// <summary>
        /// 替换相对路径以\ /开头的文件路径
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private string RelativePath(string filePath)
        {
            // Only paths starting with a backslash or slash are prefixed with the assembly's
            // folder; the directory name has no trailing separator, so the path's own leading
            // slash supplies it. For example /data/a.txt becomes the assembly folder followed by
            // /data/a.txt.
            if (filePath.StartsWith("\\") || filePath.StartsWith("/")) filePath = Path.GetDirectoryName(Assembly.GetAssembly(typeof(BaseObject)).Location) + filePath;
            return filePath;
        }

        /// <summary>
        /// 获取拖入窗口的文件或文件夹
        /// </summary>
        [JSFunction(JSName = "getDragFiles")]
        public string GetDragFile()
        {
            // Reads and then clears Owner.ListDragFiles, so each dropped set is returned once and
            // a second call returns "[]" until the next drop.
            var result = Owner.Invoke(new JsAction(() =>
           {
               List<object> fileList = new List<object>();
               if (Owner.ListDragFiles != null && Owner.ListDragFiles.Count > 0)
               {
                   fileList = PathToFileObj(Owner.ListDragFiles);
                   Owner.ListDragFiles.Clear();
               }
               return JsonConvert.SerializeObject(fileList);
           }));
            return result.ToString();
        }

        /// <summary>
        /// 获取剪贴板中的文件或文件夹
        /// </summary>
        [JSFunction(JSName = "getClipboardFiles")]
        public string GetClipboardFile()
        {


            var result = Owner.Invoke(new JsAction(() =>
              {
                  List<object> fileList = new List<object>();
                  // Only file-drop content is read; text or images on the clipboard give an empty
                  // JSON array.
                  StringCollection files = Clipboard.GetFileDropList();
                  if (files != null && files.Count > 0) {
                      fileList = PathToFileObj(files.Cast<string>());
                  }
                  return JsonConvert.SerializeObject(fileList);
              }));
            return result.ToString();
        }

        /// <summary>
        /// Builds objects with Path and FileType, 1 for a file and 2 for a directory. Paths that
        /// are neither are dropped, so the output can be shorter than the input.
        /// </summary>
        public static List<object> PathToFileObj(IEnumerable<string> paths)
        {
            var fileList = new List<object>();
            foreach (var path in paths) {
                dynamic file = new ExpandoObject();
                file.Path = path;
                if (File.Exists(path)) {
                    file.FileType = 1;
                    fileList.Add(file);
                } else if (Directory.Exists(path)) {
                    file.FileType = 2;
                    fileList.Add(file);
                }
            }
            return fileList;
        }

        /// <summary>
        /// 设置下载,上传IEWebProxy代理
        /// </summary>
        /// <param name="proxy"></param>
        [JSFunction(JSName = "setProxy")]
        public void SetProxy(string proxy)
        {
            // The argument is JSON for ProxyInfo; the parsed object is handed to Utility.SetProxy,
            // which the comment above links to download and upload traffic.
            Utility.SetProxy(JsonConvert.DeserializeObject<ProxyInfo>(proxy));
        }

        #endregion

        #region 下载
        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="url">文件url</param>
        /// <param name="filepath">下载地址(不含文件名)</param>
        /// <param name="progress">http进度回调</param>
        /// <returns></returns>
        [JSFunction(JSName = "download")]
        public string DownloadFile(string url, string filepath, string progress = null, string downloadId = null)
        {
            // With a progress function name, each progress event runs script
            // progress('id',percent,speed,'status','desc',totalSize). The description is quoted
            // with single quotes and escaped by JsonConvert.ToString, so a value like it's becomes
            // 'it\'s' and does not break the call.
            if (!string.IsNullOrEmpty(progress)) {
                return Galrarix.WinForm.Net.NetFile.StartDownload(url, filepath, (ProgressArgs args) => {
                    this.Owner.ExecuteJavascript(string.Format("{0}('{1}',{2},{3},'{4}',{5},{6})", progress, args.DownloadID, args.Percent, args.Speed, args.Status, JsonConvert.ToString(args.StatusDesc ?? "", '\''), args.TotalSize));
                }, downloadId:downloadId);
            } else {
                return Galrarix.WinForm.Net.NetFile.StartDownload(url, filepath, downloadId:downloadId);
            }
        }

        /// <summary>
        /// 暂停下载
        /// </summary>
        /// <param name="downloadId"></param>
        [JSFunction(JSName = "pauseDownload")]
        public void PauseDownload(string downloadId)
        {
            // Runs on a pool thread so the script call returns at once; the caller gets no result
            // or error from the pause.
            Task.Factory.StartNew(()=> {
                Galrarix.WinForm.Net.NetFile.PauseDownload(downloadId);
            });
        }

        /// <summary>
        /// 取消下载
        /// </summary>
        /// <param name="downloadId"></param>
        [JSFunction(JSName = "cancelDownload")]
        public void CancelDownload(string downloadId,bool deleteTempFile=false)
        {
            // Also fire-and-forget; deleteTempFile is passed through to control whether the
            // partial file is kept.
            Task.Factory.StartNew(() => {
                Galrarix.WinForm.Net.NetFile.CancelDownload(downloadId, deleteTempFile);
            });
        }
        #endregion

        #region 上传
        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="filepath"></param>
        /// <param name="signatureStr"></param>
        /// <param name="contentType"></param>
        /// <param name="progress"></param>
        /// <returns></returns>
        [JSFunction(JSName = "upload")]
        public string UploadFile(string filepath, string signatureStr, string contentType = "application/octet-stream", string progress = null, string uploadId = null)
        {
            // Same callback format as downloads, with the upload id in the first argument.
            if (!string.IsNullOrEmpty(progress)) {
                return Galrarix.WinForm.Net.NetFile.StartUpload(filepath, signatureStr, contentType, (UploadProgressArgs args) => {
                    this.Owner.ExecuteJavascript(string.Format("{0}('{1}',{2},{3},'{4}',{5},{6})", progress, args.UploadID, args.Percent, args.Speed, args.Status, JsonConvert.ToString(args.StatusDesc ?? "", '\''), args.TotalSize));
                }, uploadId: uploadId);
            } else {
                return Galrarix.WinForm.Net.NetFile.StartUpload(filepath, signatureStr, contentType, uploadId: uploadId);
            }
        }

        /// <summary>
        /// 取消上传
        /// </summary>
        /// <param name="uploadId"></param>
        [JSFunction(JSName = "cancelUpload")]
        public void CancelUpload(string uploadId)
        {
            // Fire-and-forget on a pool thread, so the script is not told whether the cancel
            // succeeded.
            Task.Factory.StartNew(() => {
                Galrarix.WinForm.Net.NetFile.CancelUpload(uploadId);
            });
        }


        #endregion

        #region 当前窗口事件触发其他窗口执行指定的JS
        /// <summary>
        /// Subscribes the current form to an event name; the name is also used as the global script
        /// function called when the event fires.
        /// </summary>
        [JSFunction(JSName = "$on")]
        public void ListenEvent(string @event)
        {
            List<BaseBrowser> list;
            if (!listenForms.TryGetValue(@event, out list))
            {
                // The first subscriber creates the list; the duplicate check keeps one entry per
                // form so an emit runs its handler once.
                listenForms[@event] = list = new List<BaseBrowser>();
                
            }
            else if (list.Contains(Owner))//防止重复
            {
                
                return;
            }
            list.Add(Owner);
        }

        /// <summary>
        /// Runs the event function in every subscribed form, skipping the sender unless
        /// emitCurrentForm is true.
        /// </summary>
        [JSFunction(JSName = "$emit")]
        public void EmitEvent(string @event, string args, bool emitCurrentForm = false)
        {
            List<BaseBrowser> list;
            if (listenForms.TryGetValue(@event, out list))
            {
                // Iterating from the end lets RemoveAt drop disposed forms without skipping the
                // next entry.
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    var bw = list[i];
                    if (bw.IsDisposed)
                    {
                        list.RemoveAt(i);
                        continue;
                    }
                    if (!emitCurrentForm && this.Owner == bw)
                    {
                        continue;
                    }
                    // args is a string, so it is serialized as a JSON string literal: args {"a":1}
                    // for event "refresh" produces refresh("{\"a\":1}"), and the handler receives
                    // text that it must parse itself.
                    bw.ExecuteJavascript(@event + "(" + JsonConvert.SerializeObject(args) + ")");
                }
            }
        }
        #endregion
    }
}
