/*
 * A snapshot of the current model: its file type, path, configuration and measured values as
 * strings, plus its property list. ucPropInfo matches its rows against Props by name and reads a
 * null Props as having no properties.
 */
using System.Collections.Generic;

namespace Galrarix.Plugin.SwPropWrite.Model
{
    /// <summary>
    /// 当前模型信息
    /// </summary>
    public class ModelInfo
    {
        public FileType FileType { get; set; }
        public List<PropInfoModel> Props { get; set; }
        public string Name { get; set; }
        public string FullPath { get; set; }
        public string ConfigName { get; set; }
        public string SWMass { get; set; }
        public string SWMaterial { get; set; }
        public string SWVolume { get; set; }
        public string SWSurfaceArea { get; set; }
        public string BLCC { get; set; }
        public string DwgSize { get; set; }
        public bool IsAsmsSelectProp { get; set; }
    }
}
