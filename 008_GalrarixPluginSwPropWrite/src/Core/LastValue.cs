/*
 * Stores the list of earlier used values as JSON in lastvalue.json under Common.ConfigFolder.
 * Unlike the check and material files, no default is written, so callers must handle null.
 */
using Galrarix.Plugin.SwPropWrite.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Galrarix.Plugin.SwPropWrite.Core
{
    public class LastValue
    {
        private static string _LastValuePath;

        public static string LastValuePath
        {
            get
            {
                if (string.IsNullOrEmpty(_LastValuePath))
                {
                    _LastValuePath = System.IO.Path.Combine(Common.ConfigFolder, "lastvalue.json");
                }
                return _LastValuePath;
            }
        }

        /// <summary>
        /// 获取本地曾经使用过的记录数据
        /// </summary>
        /// <returns></returns>
        public static List<LastValueModel> GetLastValues()
        {
            try
            {
                // A missing file means there is no history yet, and it gives null rather than an
                // empty list.
                if (!System.IO.File.Exists(LastValuePath))
                {
                    return null;
                }
                return JsonConvert.DeserializeObject<List<LastValueModel>>(IoHelper.ReadFile(LastValuePath));
            }
            catch (Exception)
            {
                // An unreadable or malformed file is also reported as null.
                return null;
            }

        }

        /// <summary>
        /// 保存记录 
        /// </summary>
        /// <param name="lastValues"></param>

        public static void Save(List<LastValueModel> lastValues)
        {
            try
            {
                // Overwrites the whole file with the given list, and write errors are dropped
                // silently.
                IoHelper.WriteFile(LastValuePath, JsonConvert.SerializeObject(lastValues));
            }
            catch (Exception)
            {
            }

        }
    }
}
