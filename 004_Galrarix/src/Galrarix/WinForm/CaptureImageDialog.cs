/*
 * Callback signature that receives a single file path string when invoked.
 */
namespace Galrarix.WinForm
{
    public delegate void CaptureImageCompleteHandler(string filepath);
}
