using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Interop.Office.Core
{
    /// <summary>
    /// The plain calculation pages (cylindrical, bevel, involute function): rows of a label and
    /// a text box in one panel, and a text report of all rows.
    /// </summary>
    internal class GearPage
    {
        internal readonly Panel Panel = new Panel { Width = 330, AutoScroll = true };
        private readonly List<Label> labels = new List<Label>();
        private readonly List<TextBox> boxes = new List<TextBox>();

        /// <summary>Adds a row; a result row (value null) is read-only.</summary>
        internal TextBox Add(string label, string value)
        {
            int y = 8 + boxes.Count * 26;
            Label l = new Label { Text = label, Location = new Point(8, y + 3), Size = new Size(190, 20) };
            TextBox t = new TextBox { Text = value ?? "", ReadOnly = value == null, Location = new Point(200, y), Size = new Size(110, 20) };
            labels.Add(l);
            boxes.Add(t);
            Panel.Controls.Add(l);
            Panel.Controls.Add(t);
            Panel.Height = y + 36;
            return t;
        }

        internal static double V(TextBox t)
        {
            return Convert.ToDouble(t.Text);
        }

        internal static void Set(TextBox t, double value)
        {
            t.Text = Math.Round(value, 4).ToString();
        }

        /// <summary>Writes every row to StartUpPath\gear\fileName and opens it.</summary>
        internal void Report(string title, string fileName)
        {
            try
            {
                StringBuilder str = new StringBuilder();
                str.AppendLine(title);
                str.AppendLine("");
                for (int i = 0; i < boxes.Count; i++)
                    str.AppendLine(labels[i].Text + "  " + boxes[i].Text);
                str.AppendLine("");
                str.AppendLine("生成日期：" + DateTime.Now.ToShortDateString());
                string path = AllData.StartUpPath + @"\gear\" + fileName;
                new backMethod().WriteTextFileCreate(path, StringOperate.Big5Convert(str.ToString()), Encoding.UTF8);
                System.Diagnostics.Process.Start(path);
            }
            catch (Exception er)
            {
                StringOperate.Alert(er.Message);
            }
        }
    }
}
