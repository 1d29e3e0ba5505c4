/*
 * Error page that shows the failure message, with one button to retry the removal and one to quit.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Uninstaller.UserControls
{
    public class ucError : UserControl
    {
        private System.Windows.Forms.PictureBox pictureBox1;
        private ButtonEx btnQuit;
        private ButtonEx btnRetry;
        private ViewText viewText1;
        private System.ComponentModel.IContainer components = null;

        public ucError()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Receives the exception message passed along with the Error state.
        /// </summary>
        public void ShowError(string msg)
        {
            viewText1.Text = msg;
        }

        private void btnRetry_Click(object sender, EventArgs e)
        {            
           // Requests the Doing state again; ucMain then brings the progress page forward and
           // calls its Start, which repeats every step from the registry onward.
           Utility.UnInstallerState(UnInstallState.Doing, "");
        }

        private void btnQuit_Click(object sender, EventArgs e)
        {
            // Closes the whole hosting form, not just this page.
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
            this.btnQuit = new ButtonEx();
            this.btnRetry = new ButtonEx();
            this.viewText1 = new ViewText();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = global::Uninstaller.Properties.Resources.error;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(600, 320);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // btnQuit
            // 
            this.btnQuit.BackColor = System.Drawing.Color.Transparent;
            this.btnQuit.BackgroundColor = System.Drawing.Color.FromArgb(42, 183, 242);
            this.btnQuit.BorderColor = System.Drawing.Color.FromArgb(42, 183, 242);
            this.btnQuit.BorderWidth = 1;
            this.btnQuit.Content = "退 出";
            this.btnQuit.ForeColor = System.Drawing.Color.White;
            this.btnQuit.Location = new System.Drawing.Point(513, 278);
            this.btnQuit.Name = "btnQuit";
            this.btnQuit.OverBackgroundColor = System.Drawing.Color.LightGray;
            this.btnQuit.OverFontColor = System.Drawing.Color.Gray;
            this.btnQuit.PressBackgroundColor = System.Drawing.Color.White;
            this.btnQuit.PressFontColor = System.Drawing.Color.Gray;
            this.btnQuit.Radius = 1;
            this.btnQuit.Size = new System.Drawing.Size(71, 22);
            this.btnQuit.TabIndex = 8;
            this.btnQuit.Click += new System.EventHandler(this.btnQuit_Click);
            // 
            // btnRetry
            // 
            this.btnRetry.BackColor = System.Drawing.Color.Transparent;
            this.btnRetry.BackgroundColor = System.Drawing.Color.White;
            this.btnRetry.BorderColor = System.Drawing.Color.Gray;
            this.btnRetry.BorderWidth = 1;
            this.btnRetry.Content = "重 试";
            this.btnRetry.ForeColor = System.Drawing.Color.Gray;
            this.btnRetry.Location = new System.Drawing.Point(422, 278);
            this.btnRetry.Name = "btnRetry";
            this.btnRetry.OverBackgroundColor = System.Drawing.Color.LightGray;
            this.btnRetry.OverFontColor = System.Drawing.Color.Gray;
            this.btnRetry.PressBackgroundColor = System.Drawing.Color.White;
            this.btnRetry.PressFontColor = System.Drawing.Color.Gray;
            this.btnRetry.Radius = 1;
            this.btnRetry.Size = new System.Drawing.Size(71, 22);
            this.btnRetry.TabIndex = 9;
            this.btnRetry.Click += new System.EventHandler(this.btnRetry_Click);
            // 
            // viewText1
            // 
            this.viewText1.BackColor = System.Drawing.Color.White;
            this.viewText1.Location = new System.Drawing.Point(13, 266);
            this.viewText1.Name = "viewText1";
            this.viewText1.Size = new System.Drawing.Size(358, 48);
            this.viewText1.TabIndex = 10;
            // 
            // ucError
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.viewText1);
            this.Controls.Add(this.btnQuit);
            this.Controls.Add(this.btnRetry);
            this.Controls.Add(this.pictureBox1);
            this.Name = "ucError";
            this.Size = new System.Drawing.Size(600, 320);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
