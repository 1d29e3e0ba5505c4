// Copy of 009's TreeModel (same member names and defaults: it travels as JSON in Result.Data).
using System.Collections.Generic;

namespace Galrarix.WinForm.BomTool
{
    /// <summary>
    /// A tree node whose children are nested TreeModel objects in subModel.
    /// </summary>
    public class TreeModel
    {
        /// <summary>
        /// Index and RefCount start at 1, not 0, so a JSON payload that omits them still yields 1.
        /// </summary>
        public int Index { get; set; } = 1;
        public string Key { get; set; }
        public string ParentKey { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string ConfigName { get; set; }
        public string FilePath { get; set; }
        public int Level { get; set; }
        public int RefCount { get; set; } = 1;
        
        public Dictionary<string ,string> PropList { get; set; }

        /// <summary>
        /// A leaf node has an empty child list rather than null, so a walk down the tree can
        /// iterate it without a check.
        /// </summary>
        public List<TreeModel> subModel { get; set; } = new List<TreeModel>();

        public TreeModel()
        {
            // A new node always starts with an empty property dictionary; it is null only if
            // something sets it to null.
            PropList = new Dictionary<string, string>();
        }

        public bool IsAssembly { get; set; }
        public bool IsMirrorPart { get; set; }
        public bool IsZipPart { get; set;}
        public bool IsNotInDetail { get; set; } //是否过滤
        public bool IsSpeedPak { get; set; }
        public bool IsHidden { get; set; }  //是否被隐藏
        public bool IsEnveloped { get; set; }
        public bool IsStandardPart { get; set; } //是否是标准件
    }
}
