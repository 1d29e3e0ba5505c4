using System;
using System.IO;
using System.Linq;

namespace AsmNameChanged.Public
{
    /// <summary>
    /// 公用方法：日志、数字判断、文件名合法性
    /// </summary>
    public static class Commom
    {
        // Characters Windows does not allow in a file name (Mono's own list holds only '\0' and '/').
        private static readonly char[] InvalidFileChars = "\"<>|:*?\\/".ToCharArray()
            .Concat(Enumerable.Range(0, 32).Select(i => (char)i)).Concat(Path.GetInvalidFileNameChars()).ToArray();

        /// <summary>
        /// 写日志：enabled 为 true 时在 dir 下的 AsmNameChanged.log 追加一行
        /// </summary>
        public static void WriteLog(string dir, string text, bool enabled)
        {
            if (!enabled)
                return;
            File.AppendAllText(Path.Combine(dir, "AsmNameChanged.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text + Environment.NewLine);
        }

        /// <summary>
        /// 是否全为数字 0-9
        /// </summary>
        public static bool IsNumber(string str)
        {
            return str.Length > 0 && str.All(c => c >= '0' && c <= '9');
        }

        /// <summary>
        /// 返回文件名中的非法字符，合法时返回 ""
        /// </summary>
        public static string FindInvalidFileNameChars(string fileName)
        {
            return new string(fileName.Where(c => InvalidFileChars.Contains(c)).Distinct().ToArray());
        }

        /// <summary>
        /// 返回文件夹名中的非法字符（目录分隔符除外），合法时返回 ""
        /// </summary>
        public static string FindInvalidPathNameChars(string pathName)
        {
            return new string(pathName.Where(c => c != Path.DirectorySeparatorChar && InvalidFileChars.Contains(c)).Distinct().ToArray());
        }
    }
}
