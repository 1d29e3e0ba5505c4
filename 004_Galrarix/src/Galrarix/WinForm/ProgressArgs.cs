/*
 * Progress snapshots given to download and upload callbacks. For downloads, one ProgressArgs per
 * download is refilled on every poll, so a handler that keeps the reference sees later values.
 * DownloadTask is internal and ties the snapshot to its task. Percent is 0–100, and StatusDesc
 * holds the SDK fail code or exception message on error.
 */
namespace Galrarix.WinForm
{
    public class ProgressArgs
    {
        internal Net.DownloadTask DownloadTask { get; set; }

        public string DownloadID { get; set; }

        public int Percent { get; set; }

        /// <summary>
        /// 下载速度，KB/S
        /// </summary>
        public int Speed { get; set; }

        /// <summary>
        /// 总大小
        /// </summary>
        public long TotalSize { get; set; }

        public Net.DOWN_STATUS Status { get; set; }

        public string StatusDesc { get; set; }
    }

    public class UploadProgressArgs
    {
        public string UploadID { get; set; }

        public int Percent { get; set; }

        /// <summary>
        /// 上传速度，KB/S
        /// </summary>
        public long Speed { get; set; }

        /// <summary>
        /// 总大小
        /// </summary>
        public long TotalSize { get; set; }

        public Net.UPLOAD_STATUS Status { get; set; }

        public string StatusDesc { get; set; }
    }
}
