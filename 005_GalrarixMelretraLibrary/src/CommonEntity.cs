/*
 * Plain data types with no logic: a model to drive with its list of dimension parameters, a
 * drawing path with a read-only flag, an assembly path with a suppress state for some
 * sub-components, and a hotkey combination. HotKeyManage is shared static state, a number and a
 * map from integer id to action, which callers read and change directly.
 */
using System;
using System.Collections.Generic;

namespace Galrarix.Melretra.Library
{
    /// <summary>
    /// 驱动模型实体
    /// </summary>
    public class DriveModelEntity
    {
        /// <summary>
        /// 尺寸参数
        /// </summary>
        public List<DimensionParamEntity> DimensionParams
        {
            get;
            set;
        } = new List<DimensionParamEntity>();

        /// <summary>
        /// 模型路径
        /// </summary>
        public string ModelPath
        {
            get;
            set;
        }

        /// <summary>
        /// 主模型路径
        /// </summary>
        public string MainModelPath
        {
            get;
            set;
        }

        /// <summary>
        /// 模型名称
        /// </summary>
        public string ModelName
        {
            get;
            set;
        }
        /// <summary>
        /// 保存路径
        /// </summary>
        public string SavePath
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 尺寸参数
    /// </summary>
    public class DimensionParamEntity
    {
        /// <summary>
        /// 参数名
        /// </summary>
        public string N
        {
            get;
            set;
        }
        /// <summary>
        /// 参数值
        /// </summary>
        public string V
        {
            // Held as a string, so callers must convert it to a number themselves.
            get;
            set;
        }
        /// <summary>
        /// 参数类型（1：线性 2：角度）
        /// </summary>
        public string T
        {
            // The type code is text, so it compares as "1" or "2", not as the numbers 1 and 2.
            get;
            set;
        }
    }

    /// <summary>
    /// 工程图只读状态
    /// </summary>
    public class DrawingReadOnlyEntity
    {
        /// <summary>
        /// 工程图路径
        /// </summary>
        public string Path
        {
            get;
            set;
        }
        /// <summary>
        /// 只读状态
        /// </summary>
        public bool ReadOnly
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 零部件压缩状态
    /// </summary>
    public class SuppressModelEntity
    {
        /// <summary>
        /// 装配体路径
        /// </summary>
        public string AssemblyPath
        {
            get;
            set;
        }
        /// <summary>
        /// 压缩状态(0:激活 1:压缩)
        /// </summary>
        public int State
        {
            // An int, not an enum, so any value can be set; the existing comment gives meaning
            // only to 0 and 1.
            get;
            set;
        }
        /// <summary>
        /// 受影响的子零部件
        /// </summary>
        public IEnumerable<string> SubPaths
        {
            // Has no initializer, so it is null until set.
            get;
            set;
        }
    }

    /// <summary>
    /// Static and shared by every caller; neither member is synchronized, so callers on several
    /// threads must coordinate.
    /// </summary>
    public static class HotKeyManage
    {
        /// <summary>
        /// A plain public field: the code here never increments it, so callers that take ids from
        /// it must update it.
        /// </summary>
        public static int keyid = 10;
        /// <summary>
        /// Maps an integer id to the action to run; adding an id that is already present throws.
        /// </summary>
        public static Dictionary<int, Action> keyActions = new Dictionary<int, Action>();
    }

    /// <summary>
    /// One key combination: three modifier flags plus the key itself as a string.
    /// </summary>
    public class HotKeyObj
    {
        public bool shiftKey
        {
            get;
            set;
        }
        public bool altKey
        {
            get;
            set;
        }
        public bool ctrlKey
        {
            get;
            set;
        }
        public string key
        {
            get;
            set;
        }
    }
}
