/*
 * Restores and saves a form's bounds as JSON in formconfig.json under the plugin's config folder,
 * reading and writing the file through IoHelper.
 */
using Galrarix.Plugin.SwPropWrite.Model;
using Newtonsoft.Json;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Galrarix.Plugin.SwPropWrite.Core
{
    /// <summary>
    /// 窗口位置和大小 (formconfig.json)
    /// </summary>
    public class Config
    {
        public static string ConfigPath
        {
            get { return Path.Combine(Common.ConfigFolder, "formconfig.json"); }
        }

        /// <summary>
        /// 恢复保存的窗口位置和大小
        /// </summary>
        public static void SetPositin(Form form)
        {
            ConfigModel config = JsonConvert.DeserializeObject<ConfigModel>(IoHelper.ReadFile(ConfigPath));
            // Nothing is applied when the stored text deserializes to null, such as empty text,
            // and the form keeps its designer start position.
            if (config == null)
                return;
            // Manual is required so the saved Left and Top survive when the form is shown.
            form.StartPosition = FormStartPosition.Manual;
            form.Bounds = new Rectangle(config.Left, config.Top, config.FormWidth, config.FormHeigth);
        }

        /// <summary>
        /// 保存窗口位置和大小
        /// </summary>
        public static void SaveConfig(ConfigModel config)
        {
            IoHelper.WriteFile(ConfigPath, JsonConvert.SerializeObject(config));
        }
    }
}
