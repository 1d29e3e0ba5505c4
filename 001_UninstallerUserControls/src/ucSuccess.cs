/*
 * Final page shown after removal succeeds; its single button closes the hosting form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Uninstaller.UserControls
{
    public class ucSuccess : UserControl
    {
        private System.Windows.Forms.PictureBox pictureBox1;
        private ButtonEx btnSuccess;
        private System.ComponentModel.IContainer components = null;

        public ucSuccess()
        {
            InitializeComponent();
        }

        private void btnSuccess_Click(object sender, EventArgs e)
        {
            // FindForm returns the form that contains this control, so the whole window closes,
            // not just this page.
            this.FindForm().Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnSuccess = new ButtonEx();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = global::Uninstaller.Properties.Resources._04;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(600, 320);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // btnSuccess
            // 
            this.btnSuccess.BackColor = System.Drawing.Color.Transparent;
            this.btnSuccess.BackgroundColor = System.Drawing.Color.FromArgb(42, 183, 242);
            this.btnSuccess.BorderColor = System.Drawing.Color.FromArgb(42, 183, 242);
            this.btnSuccess.BorderWidth = 1;
            this.btnSuccess.Content = "卸载完成";
            this.btnSuccess.ForeColor = System.Drawing.Color.White;
            this.btnSuccess.Location = new System.Drawing.Point(506, 280);
            this.btnSuccess.Name = "btnSuccess";
            this.btnSuccess.OverBackgroundColor = System.Drawing.Color.LightGray;
            this.btnSuccess.OverFontColor = System.Drawing.Color.Gray;
            this.btnSuccess.PressBackgroundColor = System.Drawing.Color.White;
            this.btnSuccess.PressFontColor = System.Drawing.Color.Gray;
            this.btnSuccess.Radius = 1;
            this.btnSuccess.Size = new System.Drawing.Size(71, 22);
            this.btnSuccess.TabIndex = 8;
            this.btnSuccess.Click += new System.EventHandler(this.btnSuccess_Click);
            // 
            // ucSuccess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnSuccess);
            this.Controls.Add(this.pictureBox1);
            this.Name = "ucSuccess";
            this.Size = new System.Drawing.Size(600, 320);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
