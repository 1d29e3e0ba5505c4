// Replacement of PresentationControls.CheckBoxComboBox (outside control, not served by a
// registry): a combo box whose drop-down items carry check boxes. Picking an item toggles its
// check; the text shows the checked items. CheckBoxItems[i] always belongs to Items[i].
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PresentationControls
{
    public class CheckBoxProperties
    {
        public Color ForeColor { get; set; } = SystemColors.ControlText;
    }

    public class CheckBoxComboBoxItem
    {
        internal object Item;
        public bool Checked { get; set; }
        public string Text { get { return Convert.ToString(Item); } }
    }

    public class CheckBoxComboBoxItemList
    {
        private readonly ComboBox _owner;
        private List<CheckBoxComboBoxItem> _list = new List<CheckBoxComboBoxItem>();

        internal CheckBoxComboBoxItemList(ComboBox owner)
        {
            _owner = owner;
        }

        public CheckBoxComboBoxItem this[int index] { get { Sync(); return _list[index]; } }

        public int Count { get { Sync(); return _list.Count; } }

        internal IEnumerable<CheckBoxComboBoxItem> All { get { Sync(); return _list; } }

        internal void Clear()
        {
            _list.Clear();
        }

        // Items can be changed directly on the combo box: one entry per item, in the same order,
        // keeping the check of an item that stays.
        private void Sync()
        {
            var old = new List<CheckBoxComboBoxItem>(_list);
            var list = new List<CheckBoxComboBoxItem>();
            foreach (object item in _owner.Items)
            {
                CheckBoxComboBoxItem found = old.FirstOrDefault(x => Equals(x.Item, item));
                if (found != null)
                    old.Remove(found);
                list.Add(found ?? new CheckBoxComboBoxItem { Item = item });
            }
            _list = list;
        }
    }

    public class CheckBoxComboBox : ComboBox
    {
        public CheckBoxComboBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            CheckBoxItems = new CheckBoxComboBoxItemList(this);
        }

        public CheckBoxProperties CheckBoxProperties { get; set; } = new CheckBoxProperties();

        public string DisplayMemberSingleItem { get; set; } = "";

        public CheckBoxComboBoxItemList CheckBoxItems { get; private set; }

        public void Clear()
        {
            Items.Clear();
            CheckBoxItems.Clear();
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0 || e.Index >= Items.Count)
                return;
            int size = Math.Min(13, e.Bounds.Height - 2);
            var box = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + (e.Bounds.Height - size) / 2, size, size);
            ControlPaint.DrawCheckBox(e.Graphics, box, CheckBoxItems[e.Index].Checked ? ButtonState.Checked : ButtonState.Normal);
            using (var brush = new SolidBrush(CheckBoxProperties.ForeColor))
                e.Graphics.DrawString(CheckBoxItems[e.Index].Text, e.Font, brush, box.Right + 3, e.Bounds.Y + 1);
        }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            if (SelectedIndex >= 0)
                CheckBoxItems[SelectedIndex].Checked = !CheckBoxItems[SelectedIndex].Checked;
            base.OnSelectionChangeCommitted(e);
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(ShowChecked));
            else
                ShowChecked();
        }

        private void ShowChecked()
        {
            SelectedIndex = -1;
            Text = string.Join(", ", CheckBoxItems.All.Where(x => x.Checked).Select(x => x.Text));
        }
    }
}
