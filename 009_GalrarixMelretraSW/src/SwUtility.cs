/*
 * Helpers for the add-in. They talk to the client program through LocalChannel on the
 * "md_sw_to_melretra" channel and start it from the startup folder. They also turn logo images
 * into BMP files and extract zip packages with SharpZipLib's FastZip. The helpers share no state;
 * ToolFileHandle relies on ExtractZip to unpack and remove plugin packages.
 */
using System;
using System.IO;
using System.Diagnostics;
using ICSharpCode.SharpZipLib.Zip;

namespace Galrarix.Melretra.SW
{
    /// <summary>
    /// 插件工具
    /// </summary>
    internal class SwUtility
    {

        /// <summary>
        /// 客户端是否已打开
        /// </summary>
        /// <returns></returns>
        public static bool IsClientOpened()
        {
            // The bool returned by SendMessage is passed straight on as the answer.
            return LocalChannel.SendMessage("md_sw_to_melretra", "check");
        }

        /// <summary>
        /// 打开客户端
        /// </summary>
        public static void OpenClient()
        {
            try
            {
                ProcessStartInfo start = new ProcessStartInfo(Path.Combine(SwAddinConst.StartupPath, SwAddinConst.ExeName));
                // The client executable is launched through the shell rather than as a direct
                // child process.
                start.UseShellExecute = true;
                // A failed start is swallowed, so the caller gets no sign that the client did not
                // open.
                Process.Start(start);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 打开客户端，并传递参数
        /// </summary>
        /// <param name="key"></param>
        internal static void OpenMdYunClient(string key)
        {
            // The callback passed to SendMessage starts the client. It then sends the same key
            // again, with -1 in place of 200.
            LocalChannel.SendMessage("md_sw_to_melretra", key, 200, null, () =>
            {
                ProcessStartInfo start = new ProcessStartInfo(Path.Combine(SwAddinConst.StartupPath, SwAddinConst.ExeName));
                start.UseShellExecute = true;
                try
                {
                    Process.Start(start);
                }
                catch
                {
                }
                LocalChannel.SendMessage("md_sw_to_melretra", key, -1, null, null);
            });
        }


        /// <summary>
        /// 转换图片格式
        /// </summary>
        /// <param name="jpgFilePath">原JPG地址</param>
        /// <param name="bmpFilePath">新BMP地址</param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="isDeleteJpg"></param>
        internal static void TransBmp(string jpgFilePath, string bmpFilePath, int width = 0, int height = 0, bool isDeleteJpg = false)
        {
            //Logo路径
            using (var image = System.Drawing.Image.FromFile(jpgFilePath))
            {
                // Resizing needs both sizes positive; e.g. width 16 with height 0 saves the image
                // at full size.
                if (width > 0 && height > 0)
                {
                    //转成小图
                    using (var newImage = image.GetThumbnailImage(width, height, null, new IntPtr()))
                    {
                        // GetThumbnailImage takes a null abort callback and a zero pointer as its
                        // last two arguments.
                        newImage.Save(bmpFilePath, System.Drawing.Imaging.ImageFormat.Bmp);
                    }
                }
                else
                {
                    image.Save(bmpFilePath, System.Drawing.Imaging.ImageFormat.Bmp);
                }
            }
            // Deletion comes after the using block, because an image loaded with Image.FromFile
            // keeps its file locked until disposed.
            if (isDeleteJpg)
            {
                try
                {
                    File.Delete(jpgFilePath);
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// 解压缩包
        /// </summary>
        /// <param name="zipPath">压缩包文件全路径</param>
        /// <param name="outputPath">解压至文件目录</param>
        /// <param name="psw">解压密钥</param>
        /// <param name="isDeleteZip">是否删除压缩文件</param>
        internal static void ExtractZip(string zipPath, string outputPath, string psw = "", bool isDeleteZip = false)
        {
            if (!Directory.Exists(outputPath))
                Directory.CreateDirectory(outputPath);
            FastZip fastZip = new FastZip();
            // A password is set only when one is given; ToolFileHandle passes an empty string.
            if (!string.IsNullOrEmpty(psw)) fastZip.Password = psw;
            fastZip.ExtractZip(zipPath, outputPath, "");
            if (isDeleteZip)
            {
                try
                {
                    // A failed delete leaves the package in place; ToolFileHandle's own delete
                    // loop then tries again.
                    File.Delete(zipPath);
                }
                catch (Exception) { }
            }
        }
    }
}
