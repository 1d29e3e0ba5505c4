/*
 * Lets the user tick screenshot view options and passes the ticked ones to a handler set by the
 * caller. Each checkbox's Tag is its key. CheckChanged_Event adds or removes that key in props,
 * and the Load handler pre-ticks the boxes whose tags appear in
 * LoadConfig.Instance.Value.Properties. On OK, props goes to ReScreenShotEvent, and the form
 * closes only when that handler returns true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Galrarix.WinForm.BomTool
{
    public partial class ReShotForm : CCWin.Skin_DevExpress
    {
        /// <summary>
        /// Holds the Tag strings of the currently checked boxes; the Contains guards keep each tag
        /// in it at most once.
        /// </summary>
        List<string> props = new List<string>();
        /// <summary>
        /// 重新截图事件
        /// </summary>
        public ReScreenShotEventHandler ReScreenShotEvent { get; set; }

        /// <summary>
        /// 重新截图窗体
        /// </summary>
        public ReShotForm()
        {
            InitializeComponent();
            this.TitleCenter = false;
            this.BackColor = Color.AliceBlue;
        }

        /// <summary>
        /// 点击确认按钮执行截图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {

            // With nothing selected, a warning is shown and the handler is never called.
            if (props.Count == 0)
            {
                MessageBox.Show("请选择截图属性!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // If no handler is set, the null-conditional call gives null and ?? false keeps the
            // form open; a handler returning false also leaves it open.
            if (ReScreenShotEvent?.Invoke(props) ?? false)
            {
                this.Close();
            }
        }


        /// <summary>
        /// checkbox选中状态改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckChanged_Event(object sender, EventArgs e)
        {
            CheckBox check = sender as CheckBox;
            // Tag, not Text, is the key, so checkBox14's label can carry an extra suffix that its
            // stored tag lacks.
            string propName = check.Tag.ToString();

            if (check.Checked)
            {
                if (props.Contains(propName)) return;
                props.Add(propName);
            }
            else
            {
                if (!props.Contains(propName)) return;
                props.Remove(propName);
            }
        }

        /// <summary>
        /// 窗体加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReShotForm_Load(object sender, EventArgs e)
        {
            //加载属性
            foreach (CheckBox control in gbProps.Controls)
            {
                // The foreach casts every child of gbProps to CheckBox, so the group box must hold
                // only checkboxes.
                if (LoadConfig.Instance.Value.Properties.Contains(control.Tag.ToString()))
                {
                    // Setting Checked raises CheckStateChanged, which already adds the tag through
                    // CheckChanged_Event; the Contains test below stops a second copy.
                    control.Checked = true;
                    if (!props.Contains(control.Tag.ToString()))
                        props.Add(control.Tag.ToString());
                }
            }
        }

        private IContainer components;
        private GroupBox gbProps;
        private CheckBox checkBox20;
        private CheckBox checkBox21;
        private CheckBox checkBox18;
        private CheckBox checkBox19;
        private CheckBox checkBox17;
        private CheckBox checkBox15;
        private CheckBox checkBox16;
        private CheckBox checkBox14;
        private Button btnOK;
    }
}
