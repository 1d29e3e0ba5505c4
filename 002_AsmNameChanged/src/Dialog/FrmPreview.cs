using System;
using System.Linq;
using System.Windows.Forms;
using AssemTreeData.Interface;

namespace AsmNameChanged.Dialog
{
    /// <summary>
    /// 改名预览：列出原名称 → 新名称，勾选的行在确定后返回
    /// </summary>
    public class FrmPreview : Form
    {
        private readonly ListView lvPreview = new ListView();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();
        private ComponentInfo[] _selected = new ComponentInfo[0];

        public FrmPreview()
        {
            Text = "预览";
            ClientSize = new System.Drawing.Size(620, 400);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            lvPreview.Dock = DockStyle.Fill;
            lvPreview.View = View.Details;
            lvPreview.CheckBoxes = true;
            lvPreview.FullRowSelect = true;
            lvPreview.Columns.Add("原名称", 200);
            lvPreview.Columns.Add("新名称", 200);
            lvPreview.Columns.Add("文件路径", 200);

            var pnlBottom = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            btnOK.Text = "确定";
            btnOK.SetBounds(440, 8, 75, 25);
            btnOK.Click += btnOK_Click;
            btnCancel.Text = "取消";
            btnCancel.SetBounds(530, 8, 75, 25);
            btnCancel.DialogResult = DialogResult.Cancel;
            pnlBottom.Controls.Add(btnOK);
            pnlBottom.Controls.Add(btnCancel);

            Controls.Add(lvPreview);
            Controls.Add(pnlBottom);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// 确定时勾选的组件
        /// </summary>
        public ComponentInfo[] SelectedComp
        {
            get { return _selected; }
        }

        public void SetComponent(ComponentInfo[] comp)
        {
            lvPreview.Items.Clear();
            foreach (ComponentInfo info in comp)
            {
                var item = new ListViewItem(new[] { info.OldName, info.NewName, info.ComPath });
                item.Tag = info;
                item.Checked = true;
                lvPreview.Items.Add(item);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            _selected = lvPreview.Items.Cast<ListViewItem>()
                .Where(x => x.Checked)
                .Select(x => (ComponentInfo)x.Tag)
                .ToArray();
            DialogResult = DialogResult.OK;
        }
    }
}
