/*
 * Reads and writes the naming rule settings as a single NameRuleModel in namerule.json under
 * Common.ConfigFolder. No default file is ever created, so a missing file reads as null and
 * callers must handle that case.
 */
using Galrarix.Plugin.SwPropWrite.Model;
using Newtonsoft.Json;
using System;

namespace Galrarix.Plugin.SwPropWrite.Core
{
    /// <summary>
    /// 名称分析配置
    /// </summary>
    public class NameRule
    {
        private static string _NameRulePath;

        public static string NameRulePath
        {
            get
            {
                // The path is built once from Common.ConfigFolder and cached for later calls.
                if (string.IsNullOrEmpty(_NameRulePath))
                {
                    _NameRulePath = System.IO.Path.Combine(Common.ConfigFolder, "namerule.json");
                }
                return _NameRulePath;
            }
        }

        /// <summary>
        /// 获取首选项规则
        /// </summary>
        /// <returns></returns>
        public static NameRuleModel GetNameRule()
        {

            if (!System.IO.File.Exists(NameRulePath))
            {
                return null;
            }
            else
            {
                try
                {
                    return JsonConvert.DeserializeObject<NameRuleModel>(IoHelper.ReadFile(NameRulePath));
                }
                catch (Exception)
                {
                    // A malformed or unreadable file is treated the same as a missing one and
                    // gives null.
                    return null;
                }
            }
        }

        /// <summary>
        /// 保存首选项规则
        /// </summary>
        /// <param name="ruleModel"></param>
        public static void SaveNameRule(NameRuleModel ruleModel)
        {
            try
            {
                // Serializes the whole model over the existing file, and any write errors are
                // ignored, so the caller cannot tell whether the save succeeded.
                IoHelper.WriteFile(NameRulePath, JsonConvert.SerializeObject(ruleModel));
            }
            catch (Exception)
            {
            }

        }
    }
}
