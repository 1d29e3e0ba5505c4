/*
 * Download and upload status enums share codes: 0 transferring, 1 complete, 2 stopped, 3 error;
 * plus progress callback signatures.
 */
namespace Galrarix.WinForm.Net
{
    public enum DOWN_STATUS {MD_DOWNLOAD = 0,  MD_COMPLETE, MD_STOP, MD_ERROR}
    public enum UPLOAD_STATUS { MD_UPLOAD = 0, MD_COMPLETE, MD_STOP, MD_ERROR }
   

    public delegate void OnProgressEventHandler(ProgressArgs args);

    public delegate void UploadProgressEventHandler(UploadProgressArgs args);
}
