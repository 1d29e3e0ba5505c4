using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Galrarix.WinForm.BomTool
{
    public partial class ReShotForm
    {
        // Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ReShotForm));
            this.gbProps = new GroupBox();
            this.checkBox20 = new CheckBox();
            this.checkBox21 = new CheckBox();
            this.checkBox18 = new CheckBox();
            this.checkBox19 = new CheckBox();
            this.checkBox17 = new CheckBox();
            this.checkBox15 = new CheckBox();
            this.checkBox16 = new CheckBox();
            this.checkBox14 = new CheckBox();
            this.btnOK = new Button();
            this.gbProps.SuspendLayout();
            base.SuspendLayout();
            this.gbProps.Controls.Add(this.checkBox20);
            this.gbProps.Controls.Add(this.checkBox21);
            this.gbProps.Controls.Add(this.checkBox18);
            this.gbProps.Controls.Add(this.checkBox19);
            this.gbProps.Controls.Add(this.checkBox17);
            this.gbProps.Controls.Add(this.checkBox15);
            this.gbProps.Controls.Add(this.checkBox16);
            this.gbProps.Controls.Add(this.checkBox14);
            this.gbProps.Location = new Point(7, 0x2f);
            this.gbProps.Name = "gbProps";
            this.gbProps.Size = new Size(0x191, 0x77);
            this.gbProps.TabIndex = 3;
            this.gbProps.TabStop = false;
            this.gbProps.Text = "截图位置设置";
            this.checkBox20.AutoSize = true;
            this.checkBox20.ForeColor = Color.Blue;
            this.checkBox20.Location = new Point(0x134, 0x38);
            this.checkBox20.Name = "checkBox20";
            this.checkBox20.Size = new Size(0x42, 0x10);
            this.checkBox20.TabIndex = 8;
            this.checkBox20.Tag = "$上视图";
            this.checkBox20.Text = "$上视图";
            this.checkBox20.UseVisualStyleBackColor = true;
            this.checkBox20.CheckStateChanged += new EventHandler(this.CheckChanged_Event);
            this.checkBox21.AutoSize = true;
            this.checkBox21.ForeColor = Color.Blue;
            this.checkBox21.Location = new Point(0x135, 0x56);
            this.checkBox21.Name = "checkBox21";
            this.checkBox21.Size = new Size(0x42, 0x10);
            this.checkBox21.TabIndex = 7;
            this.checkBox21.Tag = "$下视图";
            this.checkBox21.Text = "$下视图";
            this.checkBox21.UseVisualStyleBackColor = true;
            this.checkBox21.CheckStateChanged += new EventHandler(this.CheckChanged_Event);
            this.checkBox18.AutoSize = true;
            this.checkBox18.ForeColor = Color.Blue;
            this.checkBox18.Location = new Point(0xa2, 0x38);
            this.checkBox18.Name = "checkBox18";
            this.checkBox18.Size = new Size(0x42, 0x10);
            this.checkBox18.TabIndex = 6;
            this.checkBox18.Tag = "$左视图";
            this.checkBox18.Text = "$左视图";
            this.checkBox18.UseVisualStyleBackColor = true;
            this.checkBox18.CheckStateChanged += new EventHandler(this.CheckChanged_Event);
            this.checkBox19.AutoSize = true;
            this.checkBox19.ForeColor = Color.Blue;
            this.checkBox19.Location = new Point(0xa3, 0x56);
            this.checkBox19.Name = "checkBox19";
            this.checkBox19.Size = new Size(0x42, 0x10);
            this.checkBox19.TabIndex = 5;
            this.checkBox19.Tag = "$右视图";
            this.checkBox19.Text = "$右视图";
            this.checkBox19.UseVisualStyleBackColor = true;
            this.checkBox19.CheckStateChanged += new EventHandler(this.CheckChanged_Event);
            this.checkBox17.AutoSize = true;
            this.checkBox17.ForeColor = Color.Blue;
            this.checkBox17.Location = new Point(0x13, 0x38);
            this.checkBox17.Name = "checkBox17";
            this.checkBox17.Size = new Size(0x42, 0x10);
            this.checkBox17.TabIndex = 4;
            this.checkBox17.Tag = "$前视图";
            this.checkBox17.Text = "$前视图";
            this.checkBox17.UseVisualStyleBackColor = true;
            this.checkBox17.CheckStateChanged += new EventHandler(this.CheckChanged_Event);
            this.checkBox15.AutoSize = true;
            this.checkBox15.ForeColor = Color.Blue;
            this.checkBox15.Location = new Point(0x13, 0x56);
            this.checkBox15.Name = "checkBox15";
            this.checkBox15.Size = new Size(0x42, 0x10);
            this.checkBox15.TabIndex = 3;
            this.checkBox15.Tag = "$后视图";
            this.checkBox15.Text = "$后视图";
            this.checkBox15.UseVisualStyleBackColor = true;
            this.checkBox15.CheckStateChanged += new EventHandler(this.CheckChanged_Event);
            this.checkBox16.AutoSize = true;
            this.checkBox16.ForeColor = Color.Blue;
            this.checkBox16.Location = new Point(0xa2, 30);
            this.checkBox16.Name = "checkBox16";
            this.checkBox16.Size = new Size(0x42, 0x10);
            this.checkBox16.TabIndex = 2;
            this.checkBox16.Tag = "$正视图";
            this.checkBox16.Text = "$正视图";
            this.checkBox16.UseVisualStyleBackColor = true;
            this.checkBox16.CheckStateChanged += new EventHandler(this.CheckChanged_Event);
            this.checkBox14.AutoSize = true;
            this.checkBox14.ForeColor = Color.Blue;
            this.checkBox14.Location = new Point(0x13, 30);
            this.checkBox14.Name = "checkBox14";
            this.checkBox14.Size = new Size(0x7e, 0x10);
            this.checkBox14.TabIndex = 1;
            this.checkBox14.Tag = "$三维截图";
            this.checkBox14.Text = "$三维截图[等轴测]";
            this.checkBox14.UseVisualStyleBackColor = true;
            this.checkBox14.CheckStateChanged += new EventHandler(this.CheckChanged_Event);
            this.btnOK.BackColor = Color.FromArgb(0, 0xb8, 0x94);
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
            this.btnOK.ForeColor = Color.White;
            this.btnOK.Location = new Point(170, 0xb6);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(0x5b, 0x18);
            this.btnOK.TabIndex = 12;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x19e, 0xe2);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.gbProps);
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "ReShotForm";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "重新截图";
            base.Load += new EventHandler(this.ReShotForm_Load);
            this.gbProps.ResumeLayout(false);
            this.gbProps.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
