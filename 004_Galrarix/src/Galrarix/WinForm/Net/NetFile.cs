/*
 * Starts, tracks and stops background file transfers under string IDs. An upload creates an
 * HttpUploadHelper, keeps it in uploads and runs Upload on a thread-pool task. A download creates
 * an XLSdk task and keeps it in downloads. A background thread polls that task every 500 ms, hands
 * a ProgressArgs to the caller's callback and, once the status leaves MD_DOWNLOAD, stops the task
 * through StopDownloadTask. Pause and cancel use that same method, which removes the entry,
 * records whether temporary files go and asks the SDK to stop. The first download applies
 * Utility.Proxy and initialises the SDK.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Galrarix.WinForm.Net
{
    /// <summary>
    /// 网络文件包装
    /// </summary>
    public static class NetFile
    {

        /// <summary>
        /// Running uploads keyed by upload ID; an entry is removed once its Upload call returns or
        /// throws. Locked, since the upload's own task removes it.
        /// </summary>
        static readonly Dictionary<string, HttpUploadHelper> uploads = new Dictionary<string, HttpUploadHelper>();
        
        /// <summary>
        /// 设置代理
        /// </summary>
        /// <param name="proxy"></param>
        internal static void SetProxy(ProxyInfo proxy)
        {

            // A null proxy leaves the SDK's proxy settings as they are; proxyType reaches the SDK
            // enum by a plain cast, so it maps by numeric value.
            if (proxy != null)
            {
                XLSdk.XL_SetProxy(new XLSdk.DOWN_PROXY_INFO()
                {
                    bProxy = true,
                    bIEProxy = false,
                    szHost = proxy.host,
                    nPort = proxy.port,
                    szUser = proxy.userId,
                    szPwd = proxy.password,
                    stPType = (XLSdk.DOWN_PROXY_TYPE)proxy.proxyType
                });
            }

        }

       

        /// <summary>
        /// 开始上传文件，返回上传ID
        /// </summary>
        /// <param name="filepath"></param>
        /// <param name="signatureStr"></param>
        /// <param name="progress"></param>
        /// <returns>上传ID</returns>
        public static string StartUpload(string filepath,string signatureStr,string contentType="application/octet-stream", UploadProgressEventHandler progress = null,string uploadId=null)
        {
            //转为绝对路径判断
            // Where "/" is the root of absolute paths (Linux), only "\\" leads a relative one.
            if (filepath.StartsWith("\\") || filepath.StartsWith("/") && Path.DirectorySeparatorChar == '\\')
            {
                filepath = Path.GetDirectoryName(System.Reflection.Assembly.GetAssembly(typeof(Net.NetFile)).Location) + filepath;
            }

            if (string.IsNullOrEmpty(uploadId))
            {
                // The default ID is the MD5 hex of "[signature][path]". A repeated call with the
                // same signature and file gets the same ID and so joins the running upload.
                uploadId = Utility.GetMD5Hash(string.Format("[{0}][{1}]", signatureStr , filepath));
            }
            lock (uploads)
            {
                // When the ID is already running, nothing new starts and this call's progress
                // handler is not used.
                if(!uploads.TryGetValue(uploadId,out HttpUploadHelper helper))
                {
                    helper = new HttpUploadHelper(uploadId,signatureStr, progress);
                    uploads[uploadId] = helper;
                    // Whether Upload returns or throws, the finally removes the entry, and
                    // CancelUpload can no longer reach it.
                    System.Threading.Tasks.Task.Factory.StartNew(() => {
                        try
                        {
                            helper.Upload(filepath, contentType);
                        }
                        finally
                        {
                            lock (uploads) uploads.Remove(uploadId);
                        }
                    });
                      
                }
            }
            // The ID comes back at once, before the upload has finished and possibly before it has
            // started.
            return uploadId;
        }

        /// <summary>
        /// 取消上传任务
        /// </summary>
        /// <param name="uploadId"></param>
        public static void CancelUpload(string uploadId)
        {
            // Only uploads still in the dictionary can be cancelled; an unknown or finished ID is
            // silently ignored.
            lock (uploads)
            {
                if(uploads.TryGetValue(uploadId,out HttpUploadHelper helper))
                {
                    helper.Cancel();
                }
            }
        }

        /// <summary>
        /// Entries leave this map only through StopDownloadTask, called by pause, by cancel or by
        /// the poller when polling ends.
        /// </summary>
        static readonly Dictionary<string, DownloadTask> downloads = new Dictionary<string, DownloadTask>();
        /// <summary>
        /// Set only after XL_Init succeeds, so a failed init throws LibException("init-failed") and
        /// the next call tries initialising again.
        /// </summary>
        static bool isDownloadInited = false;
        /// <summary>
        /// 开始下载，返回下载ID
        /// </summary>
        /// <param name="downUrl">下载URL</param>
        /// <param name="saveTo">保存位置</param>
        /// <param name="progress"></param>
        /// <returns></returns>
        public static string StartDownload(string downUrl, string saveTo, OnProgressEventHandler progress = null, string downloadId = null,bool overwrite=true)
        {
            if (!isDownloadInited)
            {
                // The proxy goes to the SDK before init, and on this path only on the first
                // download; later Utility.SetProxy calls don't reach it here.
                SetProxy(Utility.Proxy);
                if(!XLSdk.XL_Init())
                    throw new LibException("init-failed");
                isDownloadInited = true;
            }

            

            //转为绝对路径判断
            if (saveTo.StartsWith("\\") || saveTo.StartsWith("/") && Path.DirectorySeparatorChar == '\\')
            {
                saveTo = Path.GetDirectoryName(System.Reflection.Assembly.GetAssembly(typeof(Net.NetFile)).Location) + saveTo;
            }

            // A new directory is created when missing; an existing file can only be present, and
            // so renamed, when the directory already existed.
            var saveDirectory = Path.GetDirectoryName(saveTo);
            if (!Directory.Exists(saveDirectory))
            {
                Directory.CreateDirectory(saveDirectory);
            }
            else 
            {
                if (overwrite && File.Exists(saveTo))
                {
                    try
                    {
                        // The old file is moved aside with a 14-digit yyyyMMddHHmmss suffix. If
                        // the move fails, an empty string is returned and no task is created. With
                        // overwrite false, the file is left where it is and the download goes
                        // ahead.
                        File.Move(saveTo, saveTo + "." + DateTime.Now.ToString("yyyyMMddHHmmss"));
                    }
                    catch
                    {
                        return string.Empty;
                    }
                }
            }
            //创建task info
            var taskParam = new XLSdk.DownTaskParam
            {
                szTaskUrl = downUrl,
                szFilename = Path.GetFileName(saveTo),
                szSavePath = saveDirectory,
            };


            if (string.IsNullOrEmpty(downloadId))
            {
                // The default ID is the MD5 hex of "[url][saveTo]", taken after saveTo has been
                // made absolute, so the same URL and target always give the same ID.
                downloadId = Utility.GetMD5Hash(string.Format("[{0}][{1}]", downUrl, saveTo));
            }
            // An ID already tracked is returned without creating a second task. The lock is the one
            // the stops (and so the poller's removal) take.
            lock (downloads)
            {
                // The rename and directory steps above run before this check, so repeating a call
                // for a running download still moves an existing file aside.
                if (!downloads.TryGetValue(downloadId,out DownloadTask task))
                {
                    //创建下载任务
                    task = downloads[downloadId] = new DownloadTask()
                    {
                        Handle = XLSdk.XL_CreateTask(taskParam),
                        TaskParam = taskParam,
                        Progress = progress,
                        SaveTo = saveTo                 
                    };

                    // The poller starts before XL_StartTask; its first query only comes after the
                    // first 500 ms sleep.
                    StartDownloadProgress(downloadId, task);

                    XLSdk.XL_StartTask(task.Handle);
                }
            }

            //返回下载任务
            return downloadId;
        }


        /// <summary>
        /// pause download task
        /// </summary>
        /// <param name="downloadId"></param>
        public static void PauseDownload(string downloadId)
        {
            // Pausing is a stop that keeps temporary files; the entry is removed, so continuing
            // takes a new StartDownload call.
            StopDownloadTask(downloadId, false);
        }
        /// <summary>
        /// cancel download task
        /// </summary>
        /// <param name="downloadId"></param>
        /// <param name="deleteTemFile">if (true) need delete temporary files,not download complete.</param>
        public static void CancelDownload(string downloadId, bool deleteTemFile = false)
        {
            StopDownloadTask(downloadId, deleteTemFile);
        }

        /// <summary>
        /// Locking the downloads serialises stops with each other and with StartDownload; removing
        /// the entry first makes a second stop do nothing.
        /// </summary>
        private static void StopDownloadTask(string downloadId, bool deleteTemFile = false)
        {
            //增加锁
            lock (downloads)
            {
                if (downloads.TryGetValue(downloadId, out DownloadTask task))
                {
                    downloads.Remove(downloadId);
                    // Set before XL_StopTask so the poller, on seeing TSC_PAUSE, knows whether to
                    // delete the temporary file.
                    task.NeedDeleteTempFileForDownloadEnded = deleteTemFile;
                    XLSdk.XL_StopTask(task.Handle);
                }
            }
        }

        private static void StartDownloadProgress(string downloadId, DownloadTask task)
        {
            // One thread per download; it reuses a single ProgressArgs, so every callback for this
            // download receives the same object with updated fields.
            var thread = new System.Threading.Thread(obj => {

                var status = DOWN_STATUS.MD_DOWNLOAD;
                var args = (ProgressArgs)obj;
                //返回结果以及下载进度
                while (status == DOWN_STATUS.MD_DOWNLOAD)
                {
                    // Polls every 500 ms until the status leaves MD_DOWNLOAD; a query that throws
                    // ends polling as an error, which is reported.
                    System.Threading.Thread.Sleep(500);
                    try
                    {
                        // A progress handler that throws also lands in the catch below, turning
                        // the download into MD_ERROR with the handler's message and ending
                        // polling.
                        status = QueryDownloadProgress(args, args.DownloadTask);
                    }
                    catch (Exception e)
                    {
                        status = args.Status = DOWN_STATUS.MD_ERROR;
                        args.StatusDesc = e.Message;
                        try { args.DownloadTask.Progress?.Invoke(args); } catch (Exception) { }
                    }
                }

                //关闭下载任务，回收资源
                StopDownloadTask(downloadId, true);
            });
            // A background thread doesn't keep the process alive after the last foreground thread
            // ends.
            thread.IsBackground = true;
            // Ending after a pause or cancel, the stop below finds no entry and does nothing.
            // Ending on completion or error, it removes the entry and stops the SDK task with the
            // temp-delete flag set.
            thread.Start(new ProgressArgs() { DownloadID = downloadId , DownloadTask=task});
            
        }
        

        /// <summary>
        /// query download task progress
        /// </summary>
        /// <param name="args"></param>
        /// <param name="task"></param>
        /// <returns></returns>
        private static DOWN_STATUS QueryDownloadProgress(ProgressArgs args, DownloadTask task)
        {
            // When the query fails, no callback runs and the status stored by the previous poll is
            // returned.
            if (XLSdk.XL_QueryTaskInfoEx(task.Handle, task.TaskInfo))
            {
                switch (task.TaskInfo.stat)
                {
                    // After a stop the SDK reports pause. The task is deleted here and MD_STOP
                    // ends polling; the temp file goes only if the stop asked for it.
                    case XLSdk.DOWN_TASK_STATUS.TSC_PAUSE://暂停
                        //修复：暂停任务必须删除任务重新创建任务
                        XLSdk.XL_DeleteTask(task.Handle);
                        if (task.NeedDeleteTempFileForDownloadEnded)
                        {
                            //删除临时文件
                            XLSdk.XL_DelTempFile(task.TaskParam);
                        }
                        args.Status = DOWN_STATUS.MD_STOP;
                        break;
                    // A stop still pending also counts as MD_STOP, which ends polling without
                    // XL_DeleteTask.
                    case XLSdk.DOWN_TASK_STATUS.TSC_STOPPENDING:
                        args.Status = DOWN_STATUS.MD_STOP;
                        break;
                    case XLSdk.DOWN_TASK_STATUS.TSC_ERROR:
                        args.Status = DOWN_STATUS.MD_ERROR;
                        break;
                    case XLSdk.DOWN_TASK_STATUS.TSC_COMPLETE:
                        // The SDK can report completion before the file exists at SaveTo; until it
                        // does, the download counts as running and polling goes on.
                        if (!File.Exists(task.SaveTo))
                        {
                            args.Status = DOWN_STATUS.MD_DOWNLOAD;
                        }
                        else
                        {
                            args.Status = DOWN_STATUS.MD_COMPLETE;
                        }
                        break;
                        // Any other SDK state is treated as still downloading.
                        default:
                        args.Status = DOWN_STATUS.MD_DOWNLOAD;
                        break;
                }
                args.StatusDesc = args.Status == DOWN_STATUS.MD_ERROR? task.TaskInfo.fail_code.ToString():"";
                // The fraction becomes a whole percent by truncation, e.g. fPercent 0.456 gives
                // 45.
                args.Percent = (int)(task.TaskInfo.fPercent * 100);
                args.Speed = task.TaskInfo.nSpeed;
                args.TotalSize = task.TaskInfo.nTotalSize;
                // The callback runs on the polling thread, not the UI thread.
                task.Progress?.Invoke(args);
            }
            


            return args.Status;

        }

      

       
    }
    
    /// <summary>
    /// 下载任务
    /// </summary>
    class DownloadTask
    {
        /// <summary>
        /// The SDK handle from XL_CreateTask, used for start, query, stop and delete.
        /// </summary>
        public IntPtr Handle { get; set; }
        public XLSdk.DownTaskParam TaskParam { get; set; }
        /// <summary>
        /// One buffer that each XL_QueryTaskInfoEx call fills again.
        /// </summary>
        public XLSdk.DownTaskInfo TaskInfo { get; set; } = new XLSdk.DownTaskInfo();
        public string SaveTo { get; set; }

        public OnProgressEventHandler Progress;

        /// <summary>
        /// Written by StopDownloadTask under the downloads lock and read by the poller when the SDK
        /// reports pause.
        /// </summary>
        public bool NeedDeleteTempFileForDownloadEnded = false;
    }

   
}
