using System;
using System.IO;
using System.Text;

namespace Galrarix.Plugin.SwPropWrite.Core
{
    /// <summary>
    /// 读写文件操作
    /// </summary>
    public class IoHelper
    {
        /// <summary>
        /// 读取文件的内容
        /// </summary>
        /// <param name="filePath">文件路径 </param>
        /// <returns></returns>
        public static string ReadFile(string filePath)
        {
            try
            {
                if (!File.Exists(filePath))
                {
                    // A missing file and a read error both return an empty string, so callers
                    // cannot tell them apart.
                    return "";
                }
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    byte[] content = new byte[fs.Length];
                    // A single Read call is assumed to fill the buffer, and a file over
                    // int.MaxValue bytes would overflow the cast.
                    fs.Read(content, 0, (int)fs.Length);
                    return Encoding.UTF8.GetString(content);
                }
            }
            catch (Exception)
            {
                return "";
            }

        }

        /// <summary>
        /// 写入内容到文件中
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="content">写入的内容</param>
        public static void WriteFile(string filePath, string content)
        {
            try
            {
                // The content is written beside the file first and then takes its place, so a
                // failed write leaves the old file as it was; the error is swallowed.
                string tempPath = filePath + ".tmp";
                File.WriteAllBytes(tempPath, Encoding.UTF8.GetBytes(content));
                //如果文件存在,替换文件
                if (File.Exists(filePath))
                {
                    File.Replace(tempPath, filePath, null);
                }
                else File.Move(tempPath, filePath);
            }
            catch (Exception)
            {
            }
        }
    }
}
