using SolidWorks.Interop.swconst;
using System;
using System.Collections.Generic;

namespace Galrarix.Melretra.SW
{
    /// <summary>
    /// One node per distinct file and configuration in the model tree; ConfigProps and CustomProps
    /// are null when the requested kind excludes them.
    /// </summary>
    public class Drawing
    {
        /// <summary>
        /// 文件路径
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// 配置名
        /// </summary>
        public string ConfigName { get; set; }

        /// <summary>
        /// 配置属性
        /// </summary>
        public List<DrawingProp> ConfigProps { get; set; }

        /// <summary>
        /// 自定义属性
        /// </summary>
        public List<DrawingProp> CustomProps { get; set; }

        /// <summary>
        /// 子项
        /// </summary>
        public List<Drawing> Childs { get; set; }

        /// <summary>
        /// 图纸的数量
        /// </summary>
        public int Count { get; set; } = 1;

        /// <summary>
        /// 隐藏的数量
        /// </summary>
        public int SuppressedCount { get; set; } = 0;
    }

    public class DrawingProp
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public swCustomInfoType_e Type { get; set; }
    }
}
