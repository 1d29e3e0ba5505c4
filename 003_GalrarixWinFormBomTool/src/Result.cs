using System.Collections.Generic;

namespace Galrarix.WinForm.BomTool
{
    /// <summary>
    /// 函数返回体
    /// </summary>
    public class Result
    {
        /// <summary>
        /// 返回类型
        /// </summary>
        public ResultType ResultType { get; set; }

        /// <summary>
        /// 数据
        /// </summary>
        public List<TreeModel> Data { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// 信息
        /// </summary>
        public string SucccessMessage { get; set; }
    }
}
