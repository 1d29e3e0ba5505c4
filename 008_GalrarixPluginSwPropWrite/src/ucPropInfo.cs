/*
 * One editable property row: a label with the name and a combo box with choices and a starting
 * value. The starting value is the model's Value, or the recommended value when Value is empty.
 * The row subscribes to two static events of Main: CompareModelExistValue resets the text from
 * Common.GlobalModelInfo, and SetMaterialChanged reloads the choices. Both handlers pass their UI
 * work through Common.RequiredInvoke. Because a static event holds its handler, the row
 * unsubscribes when it leaves its parent and again on Dispose.
 */
using Galrarix.Plugin.SwPropWrite.Core;
using Galrarix.Plugin.SwPropWrite.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Galrarix.Plugin.SwPropWrite
{
    /// <summary>
    /// 一行属性: name, editable value (with the choices of SelectVal), and where it is written
    /// </summary>
    public class ucPropInfo : UserControl
    {
        public PropInfoModel propInfoModel;
        private Label lblName;
        private ComboBox cmbValue;

        public ucPropInfo(PropInfoModel propInfo)
        {
            propInfoModel = propInfo;
            lblName = new Label { Location = new System.Drawing.Point(3, 7), Size = new System.Drawing.Size(90, 16), Text = propInfo.Name, AutoEllipsis = true };
            cmbValue = new ComboBox { Location = new System.Drawing.Point(99, 3), Size = new System.Drawing.Size(235, 20), DropDownStyle = ComboBoxStyle.DropDown, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
            Size = new System.Drawing.Size(410, 28);
            Controls.Add(lblName);
            Controls.Add(cmbValue);
            // The choices are loaded before the text is set. An empty or null Value falls back to
            // GetDefaultValue.
            LoadChoices();
            cmbValue.Text = string.IsNullOrEmpty(propInfo.Value) ? GetDefaultValue() : propInfo.Value;

            Main.CompareModelExistValue += Main_CompareModelExistValue;
            Main.SetMaterialChanged += Main_SetMaterialChanged;
            // Removing the row from its container drops the static subscriptions, so rows that are
            // no longer shown stop being called.
            ParentChanged += (s, e) => { if (Parent == null) Unsubscribe(); };
        }

        /// <summary>
        /// 编辑后的值
        /// </summary>
        public string GetValue
        {
            get { return cmbValue.Text; }
        }

        /// <summary>
        /// 下拉选项: the saved choices, or the material list for the material row when 选择材料 is on
        /// </summary>
        private void LoadChoices()
        {
            List<string> choices;
            // The option is read again on every call, so SetMaterialChanged can switch the 材料 or
            // 材质 row between the material names and SelectVal.
            if ((propInfoModel.Name == "材料" || propInfoModel.Name == "材质") && GlobalCheck.GetCheckModel().IsSetMaterial)
                choices = MaterialNames(Material.GetMaterials());
            else
                choices = string.IsNullOrEmpty(propInfoModel.SelectVal) ? new List<string>() : propInfoModel.SelectVal.Split('，').ToList();
            // The typed text is saved before the items are reloaded and restored afterwards, so
            // the reload keeps it.
            string text = cmbValue.Text;
            cmbValue.Items.Clear();
            cmbValue.Items.AddRange(choices.ToArray());
            cmbValue.Text = text;
        }

        /// <summary>
        /// The walk is depth-first. Only Material nodes add their names; other node types add only
        /// their children's names.
        /// </summary>
        private static List<string> MaterialNames(List<MaterialModel> nodes)
        {
            List<string> names = new List<string>();
            nodes?.ForEach(node =>
            {
                if (node.NodeType == NodeType.Material)
                    names.Add(node.Name);
                names.AddRange(MaterialNames(node.Childs));
            });
            return names;
        }

        /// <summary>
        /// 推荐值: DefaultValue, or the value its placeholder names
        /// </summary>
        private string GetDefaultValue()
        {
            // This finds the last value written for this name, or null when there is none.
            string last = LastValue.GetLastValues()?.Find(x => x.Name == propInfoModel.Name)?.Value;
            switch (propInfoModel.DefaultValue)
            {
                case "$上次值":
                    return last;
                case "$上次值+1":
                    // The trailing number goes up by one and keeps its width: "A01" gives "A02".
                    Match match = Regex.Match(last ?? "", @"\d+$");
                    // When the last value has no trailing digits, it is returned unchanged, and a
                    // null last value stays null.
                    if (!match.Success)
                        return last;
                    // A carry can widen the number: "A99" gives 99+1=100, and padding to width 2
                    // leaves it as "A100".
                    string next = (long.Parse(match.Value) + 1).ToString().PadLeft(match.Length, '0');
                    return last.Substring(0, match.Index) + next;
                case "$文件名中的名称":
                    // The name after the last "-" of the file name: "A01-轴.SLDPRT" gives "轴".
                    string fileName = Path.GetFileNameWithoutExtension(Common.GlobalModelInfo.Name ?? "");
                    // With no "-" in the name, LastIndexOf returns -1, so the substring starts at
                    // 0 and the whole name is returned.
                    return fileName.Substring(fileName.LastIndexOf('-') + 1);
                case "$短日期":
                    // The date is formatted in the current culture's short pattern.
                    return DateTime.Now.ToShortDateString();
                default:
                    // Plain text is returned as written, and a null DefaultValue gives null.
                    return propInfoModel.DefaultValue;
            }
        }

        /// <summary>
        /// 与模型已有属性比较: the model's value where it has the property, else the recommended
        /// value when that option is on
        /// </summary>
        private void Main_CompareModelExistValue(object sender, EventArgs e)
        {
            GlobalCheckModel checkModel = GlobalCheck.GetCheckModel();
            PropInfoModel modelProp = Common.GlobalModelInfo.Props?.Find(x => x.Name == propInfoModel.Name);
            // A property present with an empty value counts as missing only when
            // IsSetNoExistNullVal is on.
            bool exists = modelProp != null && !(checkModel.IsSetNoExistNullVal && string.IsNullOrEmpty(modelProp.Value));
            // A missing property with IsLoadRecommandNoExistProp off clears the row to "".
            string value = exists ? modelProp.Value : checkModel.IsLoadRecommandNoExistProp ? GetDefaultValue() : "";
            Common.RequiredInvoke(this, () => { cmbValue.Text = value; });
        }

        private void Main_SetMaterialChanged(object sender, EventArgs e)
        {
            Common.RequiredInvoke(this, LoadChoices);
        }

        private void Unsubscribe()
        {
            Main.CompareModelExistValue -= Main_CompareModelExistValue;
            Main.SetMaterialChanged -= Main_SetMaterialChanged;
        }

        protected override void Dispose(bool disposing)
        {
            // Dispose also unsubscribes, which covers a row disposed while it is still parented.
            Unsubscribe();
            base.Dispose(disposing);
        }
    }
}
