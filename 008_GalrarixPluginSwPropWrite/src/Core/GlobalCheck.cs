/*
 * Keeps the global check settings as JSON in checkconfig.json under Common.ConfigFolder. The first
 * time the path is asked for and the file is missing, a default GlobalCheckModel is written.
 * GetCheckModel and SaveCheckModel both go through GlobalCheckPath, so a read never finds the file
 * missing.
 */
using Galrarix.Plugin.SwPropWrite.Model;
using Newtonsoft.Json;
using System;

namespace Galrarix.Plugin.SwPropWrite.Core
{
    public class GlobalCheck
    {
        private static string _GlobalCheckPath;
        /// <summary>
        /// 全局检查设置配置文件路径
        /// </summary>
        public static string GlobalCheckPath
        {
            get
            {
                // The path is built once and cached, and later reads reuse it.
                if (string.IsNullOrEmpty(_GlobalCheckPath))
                {
                    _GlobalCheckPath = System.IO.Path.Combine( Common.ConfigFolder,"checkconfig.json");
                }
                // This check runs on every access, so a deleted file is rewritten with defaults on
                // the next read or save.
                if (!System.IO.File.Exists(_GlobalCheckPath))
                {
                    //创建默认数据
                    IoHelper.WriteFile(_GlobalCheckPath, JsonConvert.SerializeObject(new GlobalCheckModel()));
                }
                return _GlobalCheckPath;
            }
        }

        /// <summary>
        /// 获取检查设置配置信息
        /// </summary>
        /// <returns></returns>
        public static GlobalCheckModel GetCheckModel()
        {
            try
            {
                return JsonConvert.DeserializeObject<GlobalCheckModel>(IoHelper.ReadFile(GlobalCheckPath));
            }
            catch (Exception)
            {
                // Any read or parse failure gives default settings instead of an error.
                return new GlobalCheckModel();
            }
        }

        /// <summary>
        /// 保存检查设置
        /// </summary>
        /// <param name="checkModel">检查设置数据</param>
        public static void SaveCheckModel(GlobalCheckModel checkModel)
        {
            try
            {
                IoHelper.WriteFile(GlobalCheckPath, JsonConvert.SerializeObject(checkModel));
            }
            catch (Exception)
            {
            }
        }

    }
}
