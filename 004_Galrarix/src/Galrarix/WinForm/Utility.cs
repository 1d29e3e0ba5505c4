/*
 * Shared helpers. It keeps the proxy settings NetFile uses when initialising downloads, runs a
 * screen capture that hands back a temporary image path, and extracts zips with SharpZipLib's
 * FastZip. It also hashes with MD5, giving lowercase hex for strings and files and Base64 for
 * salted strings and byte arrays; NetFile's upload and download IDs come from GetMD5Hash.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using _SCREEN_CAPTURE;
using ICSharpCode.SharpZipLib.Zip;


namespace Galrarix.WinForm
{
    /// <summary>
    /// 工具库
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// 代理地址
        /// </summary>
        public static ProxyInfo Proxy { get;private set; }

        /// <summary>
        /// 设置代理地址
        /// </summary>
        /// <param name="proxy"></param>
        public static void SetProxy(ProxyInfo proxy)
        {
            // Only stored; NetFile reads it when initialising downloads.
            Proxy = proxy;
        }
        

        /// <summary>
        /// 截图
        /// </summary>
        /// <param name="complete">截图完成后回调图片保存路径</param>
        public static void CaptureImage(CaptureImageCompleteHandler complete)
        {
            //开启截图窗体
            var form = new FrmCapture { TopMost = true };
            // Shown modeless, owned by the active form if there is one; this method returns at
            // once, and complete runs later from FormClosed.
            form.Show(Form.ActiveForm);
            //截图完成后保存
            form.FormClosed += (sender, e) =>
            {
                // Only an OK result calls complete, so a cancelled capture never calls back. The
                // image comes from the clipboard, so the capture form has to leave a Bitmap there.
                if (form.DialogResult == DialogResult.OK)
                {
                    IDataObject iData = Clipboard.GetDataObject();        // 将图片保存到本地
                    // GetTempFileName creates an empty unique file, which Save then overwrites.
                    string filePath = Path.GetTempFileName();
                    using (var bmp = (System.Drawing.Bitmap)iData.GetData(typeof(System.Drawing.Bitmap)))
                    {
                        bmp.Save(filePath);
                    }
                    complete.Invoke(filePath);
                }
            };
        }


        public static void ExtractZip(string zipPath, string outputPath, string psw = "", bool isDeleteZip = false)
        {
            if (!Directory.Exists(outputPath)) Directory.CreateDirectory(outputPath);

            FastZip fast = new FastZip();
            // An empty or null password leaves FastZip without one.
            if (!string.IsNullOrEmpty(psw))
                fast.Password = psw;
            fast.ExtractZip(zipPath, outputPath, "");

            if (isDeleteZip)
            {
                try
                {
                    // Only when asked; a failed delete is swallowed and the extracted files stay.
                    File.Delete(zipPath);
                }
                catch (Exception)
                {
                }
            }
            return;
        }

        /// <summary>
        /// 获取字符串的MD5
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static string GetMD5Hash(string content)
        {
            MD5 md5 = MD5.Create();               
            byte[] s = md5.ComputeHash(Encoding.UTF8.GetBytes(content));       
           
            md5.Clear();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                // "x2" gives two lowercase hex digits per byte, so the 16-byte digest becomes 32
                // characters.
                sb.Append(s[i].ToString("x2"));

            }

            return sb.ToString();
        }

        /// <summary>
        /// 获取字符串加盐后的MD5（Base64格式）
        /// </summary>
        /// <param name="content"></param>
        /// <param name="salt"></param>
        /// <returns></returns>
        public static string GetMD5Base64(string content,string salt="")
        {
            // The salt is appended before UTF-8 encoding, e.g. content "ab" with salt "c" hashes
            // "abc"; the 16-byte digest gives 24 Base64 characters.
            return GetMD5Base64(Encoding.UTF8.GetBytes(content+salt));
        }

        public static string GetMD5Base64(byte[] buffer)
        {
            return Convert.ToBase64String(new MD5CryptoServiceProvider().ComputeHash(buffer));
        }
        /// <summary>
        /// 获取文件的hash值hex格式
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetFileHash(string fileName)
        {
            string hash = string.Empty;
            // A missing file gives the empty string rather than an exception.
            if (File.Exists(fileName))
            {

                // FileShare.ReadWrite lets a file that another process still has open for writing
                // be hashed.
                using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) 
                {
                    MD5 md5 = MD5.Create();                    //实例化一个md5对像
                                                               
                    // ComputeHash - returns byte array  
                    byte[] s = md5.ComputeHash(stream);
                                                                  
                    md5.Clear();
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < s.Length; i++)
                    {
                        sb.Append(s[i].ToString("x2"));
                        
                    }
                    hash = sb.ToString();
                }
            }
            return hash;
        }
    }
}
