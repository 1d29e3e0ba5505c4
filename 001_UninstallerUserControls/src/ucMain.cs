/*
 * Stacks the four pages at the same position and size and shows one at a time by bringing it to
 * the front when a state arrives through Utility.UnInstallerStateEvent. The choice page is added
 * first and stays on top until a state arrives.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Uninstaller.UserControls
{
    public class ucMain : UserControl
    {
        private ucChoose ucChoose1;
        private ucDoing ucDoing1;
        private ucSuccess ucSuccess1;
        private ucError ucError1;
        private System.ComponentModel.IContainer components = null;

        public ucMain()
        {
            InitializeComponent();                       

            // The handler is attached to a static event, so it runs for state changes raised
            // anywhere in the program.
            Utility.UnInstallerStateEvent += Utility_UnInstallerStateEvent;

        }

        private void Utility_UnInstallerStateEvent(UnInstallState state, string info)
        {         
            switch (state)
            {
                case UnInstallState.Start:
                    break;
                case UnInstallState.Doing:
                    // The page is brought forward before Start so the reset bar is already visible
                    // when the timer begins.
                    ucDoing1.BringToFront();
                    ucDoing1.Start();
                    break;
                case UnInstallState.Success:
                    ucSuccess1.BringToFront();
                    break;
                case UnInstallState.Error:
                    ucError1.BringToFront();
                    ucError1.ShowError(info);
                    break;
            }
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
            this.ucChoose1 = new ucChoose();
            this.ucDoing1 = new ucDoing();
            this.ucSuccess1 = new ucSuccess();
            this.ucError1 = new ucError();
            this.SuspendLayout();
            // 
            // ucChoose1
            // 
            this.ucChoose1.Location = new System.Drawing.Point(0, 0);
            this.ucChoose1.Name = "ucChoose1";
            this.ucChoose1.Size = new System.Drawing.Size(600, 320);
            this.ucChoose1.TabIndex = 0;
            // 
            // ucDoing1
            // 
            this.ucDoing1.Location = new System.Drawing.Point(0, 0);
            this.ucDoing1.Name = "ucDoing1";
            this.ucDoing1.Size = new System.Drawing.Size(600, 320);
            this.ucDoing1.TabIndex = 1;
            // 
            // ucSuccess1
            // 
            this.ucSuccess1.Location = new System.Drawing.Point(0, 0);
            this.ucSuccess1.Name = "ucSuccess1";
            this.ucSuccess1.Size = new System.Drawing.Size(600, 320);
            this.ucSuccess1.TabIndex = 2;
            // 
            // ucError1
            // 
            this.ucError1.Location = new System.Drawing.Point(0, 0);
            this.ucError1.Name = "ucError1";
            this.ucError1.Size = new System.Drawing.Size(600, 320);
            this.ucError1.TabIndex = 3;
            // 
            // ucMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ucChoose1);
            this.Controls.Add(this.ucDoing1);
            this.Controls.Add(this.ucSuccess1);
            this.Controls.Add(this.ucError1);
            this.Name = "ucMain";
            this.Size = new System.Drawing.Size(600, 320);
            this.ResumeLayout(false);
        }
    }
}
