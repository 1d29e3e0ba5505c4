// Replacement of the native download engine behind the XLSdk wrapper: only the wrapper's static
// members that 004's NetFile calls.
using System;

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

    public static bool XL_Init() => true;
    public static bool XL_SetProxy(DOWN_PROXY_INFO proxy) => true;
    public static IntPtr XL_CreateTask(DownTaskParam param) => IntPtr.Zero;
    public static bool XL_StartTask(IntPtr task) => false;
    public static bool XL_StopTask(IntPtr task) => true;
    public static bool XL_DeleteTask(IntPtr task) => true;
    public static bool XL_DelTempFile(DownTaskParam param) => true;

    public static bool XL_QueryTaskInfoEx(IntPtr task, DownTaskInfo info)
    {
        info.stat = DOWN_TASK_STATUS.TSC_ERROR;
        return true;
    }
}
