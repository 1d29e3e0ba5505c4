/*
 * A settings window with three tabs, each built by its own page method. The page methods assign
 * the control fields that the event handlers use later. The 属性列表 tab moves rows between a grid and
 * PropInfo's stored list for each PropType. The 命名规则 tab saves one text rule through NameRule. The
 * 材料 tab maps MaterialModel trees to TreeView nodes and back, and keeps each node's NodeType in
 * its Tag. ShowInstance keeps at most one live window.
 */
using Galrarix.Plugin.SwPropWrite.Core;
using Galrarix.Plugin.SwPropWrite.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Galrarix.Plugin.SwPropWrite
{
    /// <summary>
    /// 属性卡设置: property lists per file type, the Save As name rule, the material list
    /// </summary>
    public class Setting : BaseForm
    {
        /// <summary>
        /// The last window ShowInstance opened; it is replaced once it is disposed, which happens
        /// when a modeless form is closed.
        /// </summary>
        private static Setting instance;

        private ComboBox cmbPropType;
        private Label lblPropFile;
        private DataGridView gridProps;
        private TextBox txtNameRule;
        private TreeView treeMaterial;

        /// <summary>
        /// 打开设置窗口 (one window at a time)
        /// </summary>
        public static void ShowInstance()
        {
            if (instance == null || instance.IsDisposed)
                instance = new Setting();
            instance.Show();
            // For a window that is already open, Activate brings it to the front instead of
            // opening a second one.
            instance.Activate();
        }

        public Setting()
        {
            Text = "属性卡设置";
            ClientSize = new Size(520, 420);
            StartPosition = FormStartPosition.CenterScreen;
            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            tabs.TabPages.Add(PropListPage());
            tabs.TabPages.Add(NameRulePage());
            tabs.TabPages.Add(MaterialPage());
            Controls.Add(tabs);
            // This must come after the tabs are built. Changing the index from -1 fires
            // SelectedIndexChanged, so LoadProps fills the grid with the 通用 list once lblPropFile
            // and gridProps exist.
            cmbPropType.SelectedIndex = 0;
        }

        /// <summary>
        /// Every button goes on one row at y=6 with a fixed 90x24 size, and callers step x by about
        /// 94 to 96. The button is returned so a caller can move it.
        /// </summary>
        private static Button AddButton(Control parent, string text, int x, EventHandler click)
        {
            Button button = new Button { Text = text, Location = new Point(x, 6), Size = new Size(90, 24) };
            button.Click += click;
            parent.Controls.Add(button);
            return button;
        }

        #region 属性列表
        private PropType SelectedPropType
        {
            // The item index is cast straight to PropType, so the combo items must stay in the
            // enum's order.
            get { return (PropType)cmbPropType.SelectedIndex; }
        }

        private TabPage PropListPage()
        {
            TabPage page = new TabPage("属性列表");
            Panel top = new Panel { Dock = DockStyle.Top, Height = 66 };
            cmbPropType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(6, 7), Size = new Size(100, 20) };
            cmbPropType.Items.AddRange(new object[] { "通用", "零件/装配体", "工程图" });
            cmbPropType.SelectedIndexChanged += (s, e) => LoadProps();
            top.Controls.Add(cmbPropType);
            AddButton(top, "保存", 112, (s, e) => SaveProps());
            // Copy and delete change the stored list for the selected type, and LoadProps then
            // redraws the grid from storage.
            AddButton(top, "从通用复制", 208, (s, e) => { PropInfo.CopyFromUniversal(SelectedPropType); LoadProps(); });
            AddButton(top, "删除列表", 304, (s, e) => { PropInfo.DeletePropFile(SelectedPropType); LoadProps(); });
            lblPropFile = new Label { Location = new Point(6, 40), Size = new Size(480, 20) };
            top.Controls.Add(lblPropFile);
            // AllowUserToAddRows leaves a blank new row at the end, which SaveProps skips.
            gridProps = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = true, RowHeadersWidth = 24 };
            gridProps.Columns.Add(new DataGridViewTextBoxColumn { Name = "Name", HeaderText = "属性名称" });
            gridProps.Columns.Add(new DataGridViewTextBoxColumn { Name = "DefaultValue", HeaderText = "默认值" });
            gridProps.Columns.Add(new DataGridViewTextBoxColumn { Name = "SelectVal", HeaderText = "下拉选项(，分隔)", Width = 160 });
            gridProps.Columns.Add(new DataGridViewCheckBoxColumn { Name = "IsWriteCustom", HeaderText = "自定义属性" });
            // The Fill grid is added before the Top panel, so the panel takes its strip first and
            // the grid fills the rest.
            page.Controls.Add(gridProps);
            page.Controls.Add(top);
            return page;
        }

        /// <summary>
        /// 加载所选类型的属性列表; a type without its own list shows the 通用 list it falls back to
        /// </summary>
        private void LoadProps()
        {
            bool exists = PropInfo.PropsFileExists(SelectedPropType);
            // The 通用 type always reads as having its own list, even when PropsFileExists is false.
            lblPropFile.Text = exists || SelectedPropType == PropType.Universal ? "此类型使用自己的属性列表" : "此类型没有自己的属性列表, 使用通用列表; 保存后使用自己的列表";
            // The grid is cleared so that reloading does not duplicate rows. A null list from
            // GetPropInfos shows as an empty grid.
            gridProps.Rows.Clear();
            (PropInfo.GetPropInfos(SelectedPropType, true) ?? new List<PropInfoModel>()).ForEach(prop =>
            {
                gridProps.Rows.Add(prop.Name, prop.DefaultValue, prop.SelectVal, prop.IsWriteCustom);
            });
        }

        private void SaveProps()
        {
            // EndEdit commits the cell still being typed in; without it, that cell's text would be
            // missing from its Value.
            gridProps.EndEdit();
            // Rows with an empty name are dropped, and empty cells are saved as "". A checkbox
            // that was never touched has a null Value, so the pattern match makes IsWriteCustom
            // false.
            List<PropInfoModel> props = gridProps.Rows.Cast<DataGridViewRow>().Where(row => !row.IsNewRow && !string.IsNullOrEmpty(row.Cells["Name"].Value?.ToString())).Select(row => new PropInfoModel
            {
                Name = row.Cells["Name"].Value.ToString(),
                DefaultValue = row.Cells["DefaultValue"].Value?.ToString() ?? "",
                SelectVal = row.Cells["SelectVal"].Value?.ToString() ?? "",
                IsWriteCustom = row.Cells["IsWriteCustom"].Value is bool custom && custom
            }).ToList();
            PropInfo.SavePropInfos(SelectedPropType, props);
            // Reloading after the save switches the label to "own list" for a type that was
            // falling back to 通用.
            LoadProps();
        }
        #endregion

        #region 命名规则
        private TabPage NameRulePage()
        {
            TabPage page = new TabPage("命名规则");
            page.Controls.Add(new Label { Location = new Point(6, 10), Size = new Size(490, 36), Text = "写入后另存的文件名: {属性名称} 取该属性的值, {$文件名} 取当前文件名, 例如 {图号}-{$文件名}" });
            // The rule is read once, when the tab is built; a null model or null rule shows an
            // empty box.
            txtNameRule = new TextBox { Location = new Point(6, 50), Size = new Size(390, 20), Text = NameRule.GetNameRule()?.NameRule ?? "" };
            page.Controls.Add(txtNameRule);
            Button save = AddButton(page, "保存", 404, (s, e) => SaveNameRule());
            // The button is moved from y=6 down to 48 so it lines up with the text box at y=50.
            save.Top = 48;
            return page;
        }

        private void SaveNameRule()
        {
            // The text is saved as typed, even when it is empty.
            NameRule.SaveNameRule(new NameRuleModel { NameRule = txtNameRule.Text });
            MessageBox.Show(this, "命名规则已保存", "命名规则", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

        #region 材料
        private TabPage MaterialPage()
        {
            TabPage page = new TabPage("材料");
            Panel top = new Panel { Dock = DockStyle.Top, Height = 36 };
            AddButton(top, "添加材料", 6, (s, e) => AddMaterial());
            // This removes the node and its children from the tree only; storage changes only on
            // 保存.
            AddButton(top, "删除", 100, (s, e) => treeMaterial.SelectedNode?.Remove());
            AddButton(top, "保存", 194, (s, e) => Material.SaveMaterials(TreeToMaterials(treeMaterial.Nodes)));
            AddButton(top, "导入材质库", 288, (s, e) => ImportMaterialLib());
            // The tree shows whatever list RecoverDefault returns.
            AddButton(top, "恢复默认", 382, (s, e) => LoadMaterials(Material.RecoverDefault()));
            treeMaterial = new TreeView { Dock = DockStyle.Fill, LabelEdit = true, HideSelection = false };
            page.Controls.Add(treeMaterial);
            page.Controls.Add(top);
            // The tree is filled while the tab is built, before the window is shown.
            LoadMaterials(Material.GetMaterials());
            return page;
        }

        private void LoadMaterials(List<MaterialModel> materials)
        {
            treeMaterial.Nodes.Clear();
            MaterialsToTree(materials, treeMaterial.Nodes);
            treeMaterial.ExpandAll();
        }

        private static void MaterialsToTree(List<MaterialModel> materials, TreeNodeCollection nodes)
        {
            materials?.ForEach(material =>
            {
                TreeNode node = nodes.Add(material.Name);
                // Tag holds the NodeType so that TreeToMaterials can cast it back. Every node
                // needs one, which is why AddMaterial sets it on new nodes.
                node.Tag = material.NodeType;
                MaterialsToTree(material.Childs, node.Nodes);
            });
        }

        private static List<MaterialModel> TreeToMaterials(TreeNodeCollection nodes)
        {
            // node.Text includes any label edits. The cast of Tag to NodeType requires every node
            // to carry a NodeType.
            return nodes.Cast<TreeNode>().Select(node => new MaterialModel { Name = node.Text, NodeType = (NodeType)node.Tag, Childs = TreeToMaterials(node.Nodes) }).ToList();
        }

        /// <summary>
        /// 在所选文件夹或分类下(或所选材料旁)添加材料, then edit its name
        /// </summary>
        private void AddMaterial()
        {
            TreeNode selected = treeMaterial.SelectedNode;
            // With no node selected, nothing is added.
            if (selected == null)
                return;
            // A selected material gets a sibling, or a root node when it sits at the top level.
            // Any other node type gets a child.
            TreeNodeCollection nodes = (NodeType)selected.Tag == NodeType.Material ? (selected.Parent?.Nodes ?? treeMaterial.Nodes) : selected.Nodes;
            TreeNode node = nodes.Add("新材料");
            node.Tag = NodeType.Material;
            treeMaterial.SelectedNode = node;
            // BeginEdit opens the name for editing because the tree has LabelEdit set to true.
            node.BeginEdit();
        }

        private void ImportMaterialLib()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Title = "导入材质库", Filter = "材质库(*.sldmat)|*.sldmat" })
            {
                // After a successful import, the tree is reloaded from Material.GetMaterials(),
                // which replaces any unsaved edits in the tree.
                if (dialog.ShowDialog(this) == DialogResult.OK && Material.GetMaterialsByMaterialLib(dialog.FileName) != null)
                    LoadMaterials(Material.GetMaterials());
            }
        }
        #endregion
    }
}
