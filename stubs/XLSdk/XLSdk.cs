// Replacement of the native download engine behind the XLSdk wrapper (only the wrapper's static
// members that 004's NetFile calls): an HTTP download through the stored proxy into a temp file
// "<name>.xltd" beside the target, renamed to the target on completion. A stopped task keeps its
// temp file, and a new task for the same target resumes it with a Range request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

public static class XLSdk
{
    public enum DOWN_PROXY_TYPE { HTTP = 1, SOCK5 = 3 }

    public struct DOWN_PROXY_INFO
    {
        public bool bProxy;
        public bool bIEProxy;
        public string szHost;
        public int nPort;
        public string szUser;
        public string szPwd;
        public DOWN_PROXY_TYPE stPType;
    }

    public enum DOWN_TASK_STATUS { TSC_ERROR, TSC_PAUSE, TSC_DOWNLOAD, TSC_COMPLETE, TSC_STOPPENDING }

    public class DownTaskParam
    {
        public string szTaskUrl;
        public string szFilename;
        public string szSavePath;
    }

    public class DownTaskInfo
    {
        public DOWN_TASK_STATUS stat;
        public int fail_code;
        public float fPercent;
        public int nSpeed;
        public long nTotalSize;
    }

    class Task
    {
        public DownTaskParam Param;
        public DownTaskInfo Info = new DownTaskInfo { stat = DOWN_TASK_STATUS.TSC_DOWNLOAD };
        public volatile bool Stopping;
        public HttpWebRequest Request;
        public Thread Thread;
    }

    static readonly Dictionary<IntPtr, Task> tasks = new Dictionary<IntPtr, Task>();
    static int lastHandle;
    static WebProxy proxy;

    static string TempFile(DownTaskParam param) => Path.Combine(param.szSavePath, param.szFilename + ".xltd");

    public static bool XL_Init() => true;

    /// <summary>
    /// HTTP proxies only; a SOCKS proxy is refused.
    /// </summary>
    public static bool XL_SetProxy(DOWN_PROXY_INFO info)
    {
        if (!info.bProxy || info.stPType != DOWN_PROXY_TYPE.HTTP) return false;
        proxy = new WebProxy(info.szHost, info.nPort);
        if (!string.IsNullOrEmpty(info.szUser)) proxy.Credentials = new NetworkCredential(info.szUser, info.szPwd);
        return true;
    }

    public static IntPtr XL_CreateTask(DownTaskParam param)
    {
        var handle = new IntPtr(Interlocked.Increment(ref lastHandle));
        lock (tasks) tasks[handle] = new Task { Param = param };
        return handle;
    }

    static Task Find(IntPtr handle)
    {
        lock (tasks) return tasks.TryGetValue(handle, out var task) ? task : null;
    }

    public static bool XL_StartTask(IntPtr handle)
    {
        var task = Find(handle);
        if (task == null) return false;
        task.Thread = new Thread(() => Download(task)) { IsBackground = true };
        task.Thread.Start();
        return true;
    }

    static void Download(Task task)
    {
        var temp = TempFile(task.Param);
        try
        {
            long have = File.Exists(temp) ? new FileInfo(temp).Length : 0;
            var request = task.Request = (HttpWebRequest)WebRequest.Create(task.Param.szTaskUrl);
            if (proxy != null) request.Proxy = proxy;
            if (have > 0) request.AddRange(have);
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                if (response.StatusCode != HttpStatusCode.PartialContent) have = 0;
                task.Info.nTotalSize = response.ContentLength < 0 ? -1 : have + response.ContentLength;
                using (var input = response.GetResponseStream())
                using (var output = new FileStream(temp, have > 0 ? FileMode.Append : FileMode.Create))
                {
                    var buffer = new byte[65536];
                    long done = have, counted = have;
                    var since = DateTime.Now;
                    int read;
                    while (!task.Stopping && (read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        done += read;
                        if (task.Info.nTotalSize > 0) task.Info.fPercent = (float)done / task.Info.nTotalSize;
                        var seconds = (DateTime.Now - since).TotalSeconds;
                        if (seconds >= 0.5)
                        {
                            task.Info.nSpeed = (int)((done - counted) / 1024 / seconds);
                            counted = done;
                            since = DateTime.Now;
                        }
                    }
                }
            }
            if (task.Stopping)
            {
                task.Info.stat = DOWN_TASK_STATUS.TSC_PAUSE;
                return;
            }
            var target = Path.Combine(task.Param.szSavePath, task.Param.szFilename);
            File.Move(temp, target);
            task.Info.fPercent = 1;
            task.Info.stat = DOWN_TASK_STATUS.TSC_COMPLETE;
        }
        catch (WebException e) when (e.Response is HttpWebResponse failed && !task.Stopping)
        {
            task.Info.fail_code = (int)failed.StatusCode;
            task.Info.stat = DOWN_TASK_STATUS.TSC_ERROR;
        }
        catch (Exception)
        {
            task.Info.fail_code = -1;
            task.Info.stat = task.Stopping ? DOWN_TASK_STATUS.TSC_PAUSE : DOWN_TASK_STATUS.TSC_ERROR;
        }
    }

    /// <summary>
    /// Stops the transfer and returns once the temp file is closed and the task reports TSC_PAUSE.
    /// </summary>
    public static bool XL_StopTask(IntPtr handle)
    {
        var task = Find(handle);
        if (task == null) return false;
        if (task.Info.stat == DOWN_TASK_STATUS.TSC_DOWNLOAD)
        {
            task.Stopping = true;
            task.Request?.Abort();
            task.Thread?.Join(10000);
        }
        return true;
    }

    public static bool XL_DeleteTask(IntPtr handle)
    {
        lock (tasks) return tasks.Remove(handle);
    }

    public static bool XL_DelTempFile(DownTaskParam param)
    {
        var temp = TempFile(param);
        if (!File.Exists(temp)) return false;
        File.Delete(temp);
        return true;
    }

    public static bool XL_QueryTaskInfoEx(IntPtr handle, DownTaskInfo info)
    {
        var task = Find(handle);
        if (task == null) return false;
        info.stat = task.Info.stat;
        info.fail_code = task.Info.fail_code;
        info.fPercent = task.Info.fPercent;
        info.nSpeed = task.Info.nSpeed;
        info.nTotalSize = task.Info.nTotalSize;
        return true;
    }
}
