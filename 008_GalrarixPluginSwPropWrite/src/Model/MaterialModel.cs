/*
 * One node of the material tree: a name, a NodeType that defaults to Material, and child nodes. A
 * plain string converts implicitly into a childless Material node with that name.
 */
using System.Collections.Generic;

namespace Galrarix.Plugin.SwPropWrite.Model
{
    /// <summary>
    /// 材料树节点
    /// </summary>
    public class MaterialModel
    {
        public MaterialModel()
        {
            Childs = new List<MaterialModel>();
        }

        public string Name { get; set; }
        public NodeType NodeType { get; set; } = NodeType.Material;
        public List<MaterialModel> Childs { get; set; }

        /// <summary>
        /// 材料名直接作为材料节点
        /// </summary>
        public static implicit operator MaterialModel(string name)
        {
            return new MaterialModel { Name = name };
        }
    }
}
