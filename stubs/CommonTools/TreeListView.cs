// Replacement of CommonTools' TreeListView (outside "tree view with columns" control, not served
// by a registry, with the project's EditEnable columns and OnNodeContextAfterChanged event): a
// tree in column 0 (indent, expand/collapse box, icon by ImageId) and further columns showing
// text or an Image, a header, scroll bars, and in-place editing of EditEnable columns
// (double-click; Enter or leaving commits, Escape cancels). An edit stores the text into the
// node before the event is raised.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommonTools
{
    public class TextFormatting
    {
        public Color BackColor { get; set; } = SystemColors.Control;
        public ContentAlignment TextAlignment { get; set; } = ContentAlignment.MiddleLeft;
    }

    public class TreeListColumn
    {
        public TreeListColumn(string fieldName, string caption)
        {
            Fieldname = fieldName;
            Caption = caption;
        }

        public string Fieldname { get; private set; }
        public string Caption { get; set; }
        public int AutoSizeMinSize { get; set; }
        public bool EditEnable { get; set; }
        public int Width { get; set; } = 50;
        public TextFormatting HeaderFormat { get; } = new TextFormatting();
    }

    public class RowSetting
    {
        public int ItemHeight { get; set; } = 18;
    }

    public class ViewSetting
    {
        public int Indent { get; set; } = 16;
    }

    public class TreeListView : Control, ISupportInitialize
    {
        public delegate void NodeContextAfterChanged(Node node, int index, string sContext);
        public event NodeContextAfterChanged OnNodeContextAfterChanged;

        private readonly List<Node> _rows = new List<Node>();
        private readonly VScrollBar _vScroll = new VScrollBar { Dock = DockStyle.Right, Visible = false };
        private readonly HScrollBar _hScroll = new HScrollBar { Dock = DockStyle.Bottom, Visible = false };
        private readonly TextBox _editor = new TextBox { Visible = false, BorderStyle = BorderStyle.FixedSingle };
        private int _updating;
        private Node _editNode;
        private int _editColumn;

        public TreeListView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            Nodes = new NodeCollection(null, this);
            _vScroll.ValueChanged += (s, e) => Invalidate();
            _hScroll.ValueChanged += (s, e) => Invalidate();
            _editor.KeyDown += Editor_KeyDown;
            _editor.LostFocus += (s, e) => EndEdit(true);
            Controls.Add(_vScroll);
            Controls.Add(_hScroll);
            Controls.Add(_editor);
        }

        public List<TreeListColumn> Columns { get; } = new List<TreeListColumn>();
        public NodeCollection Nodes { get; private set; }
        public ImageList Images { get; set; }
        public RowSetting RowOptions { get; } = new RowSetting();
        public ViewSetting ViewOptions { get; } = new ViewSetting();
        public Node FocusedNode { get; private set; }

        public void BeginInit() { BeginUpdate(); }
        public void EndInit() { EndUpdate(); }

        public void BeginUpdate()
        {
            _updating++;
        }

        public void EndUpdate()
        {
            if (_updating > 0) _updating--;
            if (_updating == 0) NodesChanged();
        }

        internal void NodesChanged()
        {
            if (_updating > 0)
                return;
            _rows.Clear();
            AddRows(Nodes);
            if (FocusedNode != null && !_rows.Contains(FocusedNode))
                FocusedNode = null;
            UpdateScrollBars();
            Invalidate();
        }

        private void AddRows(NodeCollection nodes)
        {
            foreach (Node node in nodes)
            {
                _rows.Add(node);
                if (node.Expanded)
                    AddRows(node.Nodes);
            }
        }

        private int RowHeight { get { return Math.Max(8, RowOptions.ItemHeight); } }

        private int VisibleRows { get { return Math.Max(1, (ClientSize.Height - RowHeight - (_hScroll.Visible ? _hScroll.Height : 0)) / RowHeight); } }

        private int TotalWidth
        {
            get
            {
                int w = 0;
                foreach (TreeListColumn c in Columns) w += c.Width;
                return w;
            }
        }

        private void UpdateScrollBars()
        {
            _hScroll.Visible = TotalWidth > ClientSize.Width;
            _hScroll.Maximum = Math.Max(0, TotalWidth - 1);
            _hScroll.LargeChange = Math.Max(1, ClientSize.Width);
            _vScroll.Visible = _rows.Count > VisibleRows;
            _vScroll.Maximum = Math.Max(0, _rows.Count - 1);
            _vScroll.LargeChange = VisibleRows;
            if (!_vScroll.Visible) _vScroll.Value = 0;
            if (!_hScroll.Visible) _hScroll.Value = 0;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScrollBars();
        }

        private Rectangle CellBounds(int row, int column)
        {
            int x = -_hScroll.Value;
            for (int i = 0; i < column; i++) x += Columns[i].Width;
            return new Rectangle(x, RowHeight * (1 + row - _vScroll.Value), Columns[column].Width, RowHeight);
        }

        private void HitTest(Point p, out int row, out int column)
        {
            row = p.Y < RowHeight ? -1 : (p.Y - RowHeight) / RowHeight + _vScroll.Value;
            if (row >= _rows.Count) row = -1;
            column = -1;
            int x = -_hScroll.Value;
            for (int i = 0; i < Columns.Count; i++)
            {
                if (p.X >= x && p.X < x + Columns[i].Width) column = i;
                x += Columns[i].Width;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            var format = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap };
            using (var textBrush = new SolidBrush(ForeColor))
            using (var linePen = new Pen(SystemColors.ControlLight))
            {
                int last = Math.Min(_rows.Count, _vScroll.Value + VisibleRows + 1);
                for (int r = _vScroll.Value; r < last; r++)
                {
                    Node node = _rows[r];
                    Rectangle rowRect = new Rectangle(0, CellBounds(r, 0).Y, ClientSize.Width, RowHeight);
                    if (node == FocusedNode) g.FillRectangle(SystemBrushes.GradientInactiveCaption, rowRect);
                    for (int c = 0; c < Columns.Count; c++)
                    {
                        Rectangle cell = CellBounds(r, c);
                        if (c == 0) cell = PaintTreeCell(g, node, cell);
                        object value = node[c];
                        if (value is Image)
                        {
                            Image img = (Image)value;
                            g.DrawImage(img, cell.X + (cell.Width - img.Width) / 2, cell.Y + (cell.Height - img.Height) / 2, img.Width, img.Height);
                        }
                        else if (value != null)
                        {
                            g.DrawString(value.ToString(), Font, textBrush, new RectangleF(cell.X + 2, cell.Y, Math.Max(0, cell.Width - 4), cell.Height), format);
                        }
                        g.DrawLine(linePen, CellBounds(r, c).Right - 1, cell.Y, CellBounds(r, c).Right - 1, cell.Bottom);
                    }
                    g.DrawLine(linePen, 0, rowRect.Bottom - 1, rowRect.Right, rowRect.Bottom - 1);
                }
                for (int c = 0; c < Columns.Count; c++)
                {
                    Rectangle head = CellBounds(0, c);
                    head.Y = 0;
                    using (var back = new SolidBrush(Columns[c].HeaderFormat.BackColor))
                        g.FillRectangle(back, head);
                    g.DrawRectangle(SystemPens.ControlDark, head.X, head.Y, head.Width - 1, head.Height - 1);
                    var headFormat = new StringFormat(format) { Alignment = HorizontalAlignment(Columns[c].HeaderFormat.TextAlignment) };
                    g.DrawString(Columns[c].Caption, Font, textBrush, new RectangleF(head.X + 2, head.Y, Math.Max(0, head.Width - 4), head.Height), headFormat);
                }
            }
            base.OnPaint(e);
        }

        // Column 0: indent by level, expand box for nodes with children, icon, then the text area.
        private Rectangle PaintTreeCell(Graphics g, Node node, Rectangle cell)
        {
            int x = cell.X + node.Level * ViewOptions.Indent + 2;
            Rectangle box = GlyphBounds(x, cell);
            if (node.Nodes.Count > 0)
            {
                g.FillRectangle(Brushes.White, box);
                g.DrawRectangle(Pens.Gray, box);
                int my = box.Y + box.Height / 2, mx = box.X + box.Width / 2;
                g.DrawLine(Pens.Black, box.X + 2, my, box.Right - 2, my);
                if (!node.Expanded) g.DrawLine(Pens.Black, mx, box.Y + 2, mx, box.Bottom - 2);
            }
            x = box.Right + 4;
            if (Images != null && node.ImageId >= 0 && node.ImageId < Images.Images.Count)
            {
                int size = Math.Min(16, cell.Height - 2);
                g.DrawImage(Images.Images[node.ImageId], x, cell.Y + (cell.Height - size) / 2, size, size);
                x += size + 3;
            }
            return new Rectangle(x, cell.Y, Math.Max(0, cell.Right - x), cell.Height);
        }

        private static Rectangle GlyphBounds(int x, Rectangle cell)
        {
            return new Rectangle(x, cell.Y + (cell.Height - 9) / 2, 9, 9);
        }

        private static StringAlignment HorizontalAlignment(ContentAlignment a)
        {
            if (a == ContentAlignment.TopCenter || a == ContentAlignment.MiddleCenter || a == ContentAlignment.BottomCenter)
                return StringAlignment.Center;
            if (a == ContentAlignment.TopRight || a == ContentAlignment.MiddleRight || a == ContentAlignment.BottomRight)
                return StringAlignment.Far;
            return StringAlignment.Near;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            int row, column;
            HitTest(e.Location, out row, out column);
            if (row < 0)
                return;
            Node node = _rows[row];
            if (column == 0 && node.Nodes.Count > 0)
            {
                Rectangle cell = CellBounds(row, 0);
                Rectangle box = GlyphBounds(cell.X + node.Level * ViewOptions.Indent + 2, cell);
                box.Inflate(3, 3);
                if (box.Contains(e.Location))
                {
                    if (node.Expanded) node.Collapse(); else node.Expand();
                    return;
                }
            }
            FocusedNode = node;
            Invalidate();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            int row, column;
            HitTest(e.Location, out row, out column);
            if (row >= 0 && column >= 0 && Columns[column].EditEnable)
                BeginEdit(row, column);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!_vScroll.Visible)
                return;
            int max = Math.Max(0, _rows.Count - VisibleRows);
            _vScroll.Value = Math.Max(0, Math.Min(max, _vScroll.Value - Math.Sign(e.Delta) * 3));
        }

        private void BeginEdit(int row, int column)
        {
            EndEdit(true);
            _editNode = _rows[row];
            _editColumn = column;
            _editor.Bounds = CellBounds(row, column);
            _editor.Text = _editNode[column] as string ?? string.Empty;
            _editor.Visible = true;
            _editor.BringToFront();
            _editor.Focus();
            _editor.SelectAll();
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
            {
                EndEdit(e.KeyCode == Keys.Enter);
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        private void EndEdit(bool commit)
        {
            Node node = _editNode;
            if (node == null)
                return;
            _editNode = null;
            _editor.Visible = false;
            string text = _editor.Text;
            if (!commit || text == (node[_editColumn] as string ?? string.Empty))
                return;
            node[_editColumn] = text;
            if (OnNodeContextAfterChanged != null)
                OnNodeContextAfterChanged(node, _editColumn, text);
        }
    }
}
