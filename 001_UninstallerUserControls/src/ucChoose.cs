/*
 * Offers the uninstaller's first choice: one radio button starts removal, the other launches the
 * main executable instead. The background picture follows the selection, Next acts on it, and
 * Cancel closes the hosting form. Removal goes forward by passing UnInstallState.Doing to
 * Utility.UnInstallerState, so the removal work itself runs elsewhere.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Uninstaller.BaseForm;
using Uninstaller.Properties;

namespace Uninstaller.UserControls
{
    public class ucChoose : UserControl
    {
        private RadioButtonEx rdoUninstall;
        private RadioButtonEx rdoUpdate;
        private System.Windows.Forms.PictureBox pictureBox1;
        private ButtonEx btnNext;
        private ButtonEx btnCancle;
        private System.ComponentModel.IContainer components = null;

        public ucChoose()
        {
            InitializeComponent();            
        }

        /// <summary>
        /// Both radio buttons share this handler, so it runs for the button losing the check and
        /// again for the one gaining it. Either way the picture ends up matching rdoUpdate, which
        /// starts checked to match the designer image.
        /// </summary>
        private void rdoCheckChanged(object sender, EventArgs e)
        {
            if (rdoUpdate.Checked)
            {
                pictureBox1.Image = global::Uninstaller.Properties.Resources._01;
            }
            else
            {
                pictureBox1.Image = global::Uninstaller.Properties.Resources._02;
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (rdoUninstall.Checked)
            {
                bool confirmed = true;
                // When no main program is running, the question is skipped and removal proceeds at
                // once. Any dialog answer other than OK leaves this page in place.
                if (Utility.IsHasMainExeRunning())
                {
                    if (DialogForm.ShowDialog(this.FindForm(), MsgState.QA, "卸载", "卸载需要关闭正在运行的客户端,是否需要退出？") != DialogResult.OK)
                    {
                        confirmed = false;
                    }
                }
                if (confirmed)
                {
                    Utility.KillMainExe();
                    Utility.UnInstallerState(UnInstallState.Doing, "");
                }
            }
            else
            {
                // The other choice starts the main executable from the startup folder and then
                // ends this application.
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(System.IO.Path.Combine(Utility.StartupPath, Config.MainExeName));
                System.Diagnostics.Process.Start(startInfo);
                Application.Exit();
            }
        }

        private void btnCancle_Click(object sender, EventArgs e)
        {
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
            this.btnCancle = new ButtonEx();
            this.btnNext = new ButtonEx();
            this.rdoUninstall = new RadioButtonEx();
            this.rdoUpdate = new RadioButtonEx();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = global::Uninstaller.Properties.Resources._01;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(600, 320);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // btnCancle
            // 
            this.btnCancle.BackColor = System.Drawing.Color.Transparent;
            this.btnCancle.BackgroundColor = System.Drawing.Color.FromArgb(42, 183, 242);
            this.btnCancle.BorderColor = System.Drawing.Color.FromArgb(42, 183, 242);
            this.btnCancle.BorderWidth = 1;
            this.btnCancle.Content = "取 消";
            this.btnCancle.ForeColor = System.Drawing.Color.White;
            this.btnCancle.Location = new System.Drawing.Point(509, 281);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.OverBackgroundColor = System.Drawing.Color.LightGray;
            this.btnCancle.OverFontColor = System.Drawing.Color.Gray;
            this.btnCancle.PressBackgroundColor = System.Drawing.Color.White;
            this.btnCancle.PressFontColor = System.Drawing.Color.Gray;
            this.btnCancle.Radius = 1;
            this.btnCancle.Size = new System.Drawing.Size(71, 22);
            this.btnCancle.TabIndex = 7;
            this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.Color.Transparent;
            this.btnNext.BackgroundColor = System.Drawing.Color.White;
            this.btnNext.BorderColor = System.Drawing.Color.Gray;
            this.btnNext.BorderWidth = 1;
            this.btnNext.Content = "下一步";
            this.btnNext.ForeColor = System.Drawing.Color.Gray;
            this.btnNext.Location = new System.Drawing.Point(418, 281);
            this.btnNext.Name = "btnNext";
            this.btnNext.OverBackgroundColor = System.Drawing.Color.LightGray;
            this.btnNext.OverFontColor = System.Drawing.Color.Gray;
            this.btnNext.PressBackgroundColor = System.Drawing.Color.White;
            this.btnNext.PressFontColor = System.Drawing.Color.Gray;
            this.btnNext.Radius = 1;
            this.btnNext.Size = new System.Drawing.Size(71, 22);
            this.btnNext.TabIndex = 7;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // rdoUninstall
            // 
            this.rdoUninstall.CircleMargin = new System.Drawing.SizeF(3F, 5F);
            this.rdoUninstall.CirclePointMargin = new System.Drawing.SizeF(6.5F, 8.3F);
            this.rdoUninstall.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rdoUninstall.Font = new System.Drawing.Font("微软雅黑", 17F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.rdoUninstall.ForeColor = System.Drawing.Color.White;
            this.rdoUninstall.HeaderHeight = 18;
            this.rdoUninstall.InnerFontSize = 15F;
            this.rdoUninstall.InnerText = "感谢您的支持，我会一直等着你...";
            this.rdoUninstall.Location = new System.Drawing.Point(19, 133);
            this.rdoUninstall.Name = "rdoUninstall";
            this.rdoUninstall.Size = new System.Drawing.Size(313, 47);
            this.rdoUninstall.TabIndex = 6;
            this.rdoUninstall.Text = "放弃使用，狠心卸载";
            this.rdoUninstall.TopText = "放弃使用，狠心卸载";
            this.rdoUninstall.UnCheckedFontColor = System.Drawing.Color.FromArgb(200, 100, 100, 100);
            this.rdoUninstall.UseVisualStyleBackColor = true;
            this.rdoUninstall.CheckedChanged += new System.EventHandler(this.rdoCheckChanged);
            // 
            // rdoUpdate
            // 
            this.rdoUpdate.Checked = true;
            this.rdoUpdate.CircleMargin = new System.Drawing.SizeF(3F, 5F);
            this.rdoUpdate.CirclePointMargin = new System.Drawing.SizeF(6.5F, 8.3F);
            this.rdoUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rdoUpdate.Font = new System.Drawing.Font("微软雅黑", 17F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.rdoUpdate.ForeColor = System.Drawing.Color.White;
            this.rdoUpdate.HeaderHeight = 18;
            this.rdoUpdate.InnerFontSize = 15F;
            this.rdoUpdate.InnerText = "试试新版本，可能会让您满意哦！";
            this.rdoUpdate.Location = new System.Drawing.Point(19, 73);
            this.rdoUpdate.Margin = new System.Windows.Forms.Padding(0);
            this.rdoUpdate.Name = "rdoUpdate";
            this.rdoUpdate.Size = new System.Drawing.Size(313, 47);
            this.rdoUpdate.TabIndex = 5;
            this.rdoUpdate.TabStop = true;
            this.rdoUpdate.Text = "更新到最新版本";
            this.rdoUpdate.TopText = "更新到最新版本";
            this.rdoUpdate.UnCheckedFontColor = System.Drawing.Color.FromArgb(200, 100, 100, 100);
            this.rdoUpdate.UseVisualStyleBackColor = true;
            this.rdoUpdate.CheckedChanged += new System.EventHandler(this.rdoCheckChanged);
            // 
            // ucChoose
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancle);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.rdoUninstall);
            this.Controls.Add(this.rdoUpdate);
            this.Controls.Add(this.pictureBox1);
            this.Name = "ucChoose";
            this.Size = new System.Drawing.Size(600, 320);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
