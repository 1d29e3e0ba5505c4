using System;
using System.Collections.Generic;

namespace Galrarix.Melretra.Library
{
    /// <summary>
    /// Input tree sent from the add-in; each node names one model file and its configuration.
    /// </summary>
    public class SwCheckModel
    {
        /// <summary>
        /// 路径
        /// </summary>
        public string Path { get; set; }
        /// <summary>
        /// 子模型
        /// </summary>
        public List<SwCheckModel> Childs { get; set; }

        /// <summary>
        /// 配置名
        /// </summary>
        public string ConfigName { get; set; }
        /// <summary>
        /// 配置自定义参数
        /// </summary>
        public List<DrawingPropModel> ConfigProps { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int Count { get; set; }
    }

    /// <summary>
    /// Output tree mirroring SwCheckModel, with file size, hash, date and token added.
    /// </summary>
    public class SwCheckReturnModel
    {
        /// <summary>
        /// 文件hash
        /// </summary>
        public string FileHash { get; set; }
        /// <summary>
        /// 最近修改时间
        /// </summary>
        public string LastModifyDate { get; set; }
        /// <summary>
        /// 文件的唯一ID
        /// </summary>
        public string LifeToken { get; set; }

        /// <summary>
        /// 零件名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 零件扩展名
        /// </summary>
        public string FileExt { get; set; }
        /// <summary>
        /// 零件大小
        /// </summary>
        public long FileSize { get; set; }
        /// <summary>
        /// 零件路径
        /// </summary>
        public string FilePath { get; set; }
        /// <summary>
        /// 子零部件
        /// </summary>
        public List<SwCheckReturnModel> Children { get; set; }
        /// <summary>
        /// Configuration name copied unchanged from the input node.
        /// </summary>
        public string ConfigName { get; set; }
        /// <summary>
        /// 配置自定义参数
        /// </summary>
        public List<DrawingPropModel> Params { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public int Count { get; set; }
    }

    /// <summary>
    /// 自定义属性
    /// </summary>
    public class DrawingPropModel
    {
        /// <summary>
        /// 属性名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 属性值
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// 属性类型
        /// </summary>
        public int Type { get; set; }
    }
}
