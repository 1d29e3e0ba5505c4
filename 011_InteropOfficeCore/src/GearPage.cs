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
        internal readonly Panel Panel = new Panel { Width = 800, AutoScroll = true };
        private readonly List<Label> labels = new List<Label>();
        private readonly List<TextBox> boxes = new List<TextBox>();
        private int inputs, results;

        /// <summary>Adds a row: inputs in the left column, results (value null, read-only) in the right one.</summary>
        internal TextBox Add(string label, string value)
        {
            int x = value == null ? 344 : 8;
            int y = 8 + (value == null ? results++ : inputs++) * 26;
            Label l = new Label { Text = label, Location = new Point(x, y + 3), Size = new Size(190, 20) };
            TextBox t = new TextBox { Text = value ?? "", ReadOnly = value == null, Location = new Point(x + 192, y), Size = new Size(120, 20) };
            labels.Add(l);
            boxes.Add(t);
            Panel.Controls.Add(l);
            Panel.Controls.Add(t);
            Panel.Height = Math.Max(Panel.Height, y + 36);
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
                new FileMethod().WriteTextFileCreate(path, StringOperate.Big5Convert(str.ToString()), Encoding.UTF8);
                System.Diagnostics.Process.Start(path);
            }
            catch (Exception er)
            {
                StringOperate.Alert(er.Message);
            }
        }
    }
}
