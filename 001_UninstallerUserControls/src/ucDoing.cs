/*
 * Runs the removal steps on a background task while a UI timer moves the progress bar toward a
 * ceiling that the steps raise. Start resets the bar, replaces the timer and launches the task.
 * The task clears registry entries, deletes the files listed in the install log, removes
 * shortcuts, and then sets the ceiling to 100. Each step sends its status text to the label
 * through the UI thread. When the bar reaches 100 the page reports success after a pause; an
 * exception from a step is reported as an error state with its message.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Uninstaller.UserControls
{
    public class ucDoing : UserControl
    {
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.PictureBox pictureBox1;
        private ProgressBarEx progressBarEx1;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// ShowTip raises this ceiling on the bar (to 20, 70, 90 and 100); Start lowers it to 5
        /// again for a retry.
        /// </summary>
        private int maxVal = 5;
        private System.ComponentModel.IContainer components = null;

        public ucDoing()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Can run again after a retry. The old timer is disposed before a new one is made, so
        /// ticks from an earlier run do not add to this one.
        /// </summary>
        public void Start()
        {
            progressBarEx1.Value = 5;
            maxVal = 5;
            if (timer != null) timer.Dispose();
            timer = new System.Windows.Forms.Timer();
            // At 80 ms per tick and one unit per tick, the bar needs at least 95 ticks (about 7.6
            // seconds) to go from 5 to 100, however fast the steps finish.
            timer.Interval = 80;
            timer.Tick += ShowProgress;
            timer.Enabled = true;
            timer.Start();
            Task.Factory.StartNew(() =>
            {
                try
                {
                    DeleteRegistry();
                    DeleteFile();
                    DeleteShortCut();
                    ShowTip("正在卸载应用信息...", 100);
                }
                catch (Exception ex)
                {
                    // The failure is reported on the UI thread. The timer is not stopped here, so
                    // the bar keeps creeping up to whatever ceiling had been reached.
                    Utility.UIInvokeRequired(this, () =>
                    {
                        Utility.UnInstallerState(UnInstallState.Error, ex.Message);
                    });

                }
            });
        }

        private void DeleteRegistry()
        {
            ShowTip("正在清理注册表...",20);
            UninstallSwTool();
            RegistryIO.DeleteUninstall();
        }

        /// <summary>
        /// 卸载SwTool
        /// </summary>
        private static void UninstallSwTool()
        {
            // The tool sits in the install folder. It is not waited for, and a failure to start it
            // is ignored.
            System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo(System.IO.Path.Combine(Utility.StartupPath, Config.SwUninstallName));
            processStartInfo.CreateNoWindow = true;
            processStartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            processStartInfo.UseShellExecute = true;
            try
            {
                System.Diagnostics.Process.Start(processStartInfo);
            }
            catch
            {
            }
        }

        private void DeleteFile()
        {
            ShowTip("正在清理安装文件...", 70);
            
            // Without a log file this step removes nothing and moves straight on to the shortcuts.
            if (System.IO.File.Exists(InstallerLog.InstallerLogPath))
            {
                using (System.IO.FileStream fs = new System.IO.FileStream(InstallerLog.InstallerLogPath, System.IO.FileMode.Open))
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(fs))
                    {
                        string text = sr.ReadLine();
                        List<string> list = new List<string>();
                        while (text != null)
                        {
                            // Inserting at the front reverses the log, so later entries are
                            // deleted first: for lines "0data" then "1data\a.txt", the file goes
                            // before its folder. Blank lines are skipped, which also keeps
                            // Substring(0, 1) from failing.
                            if (!string.IsNullOrEmpty(text)) list.Insert(0, text);
                            text = sr.ReadLine();
                        }
                        foreach (string entry in list)
                        {
                            // The first character marks the kind: "1" means a file, and any other
                            // character means a folder, which is deleted with everything inside
                            // it.
                            bool isFile = entry.Substring(0, 1) == "1";
                            text = entry.Substring(1);
                            ShowTip(string.Format("正在删除{0}...", text));
                            try
                            {
                                // Entries are relative to the startup folder. A failure on one
                                // entry is swallowed so the remaining entries are still tried.
                                text = System.IO.Path.Combine(Utility.StartupPath, text);
                                if (isFile)
                                {
                                    if (System.IO.File.Exists(text))
                                    {
                                        System.IO.File.Delete(text);
                                    }
                                }
                                else
                                {
                                    if (System.IO.Directory.Exists(text))
                                    {
                                        System.IO.Directory.Delete(text, true);
                                    }
                                }
                                ShowTip(text + "删除成功...");
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                }
                // The log is deleted only after the using blocks have closed the reader and
                // stream.
                System.IO.File.Delete(InstallerLog.InstallerLogPath);
            }
        }

        private void DeleteShortCut()
        {
            ShowTip("正在清理快捷方式...", 90);
            
            // Failures here are not caught locally; they reach the catch in Start, which reports
            // an error.
            string shortcut = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\" + Config.ShortName + ".lnk";
            if (System.IO.File.Exists(shortcut))
            {
                System.IO.File.Delete(shortcut);
            }

            string path = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + @"\" + Config.ProductName + @"\";
            if (System.IO.Directory.Exists(path))
            {
                System.IO.Directory.Delete(path, true);
            }
        }

        /// <summary>
        /// 显示提示文字，在主线程更新
        /// </summary>
        private void ShowTip(string msg,int val=0)
        {
            // The ceiling only rises; calls without a value leave it unchanged.
            if(val>maxVal) maxVal=val;
            Utility.UIInvokeRequired(label1, () =>
            {
                label1.Text = msg;                
            });
        }

        private void ShowProgress(object sender, EventArgs e)
        {
            // Runs on the UI thread each tick and advances by one until the ceiling is reached.
            // The value 100 is reachable only after the ShowTip call with 100 at the end of
            // Start's task.
            if (progressBarEx1.Value < maxVal)
            {
                progressBarEx1.Value+=1;
            }
            if (progressBarEx1.Value == 100)
            {
                timer.Stop();
                // The two-second wait runs on a worker task so the UI stays responsive, and the
                // state change is marshaled back to the UI thread.
                Task.Factory.StartNew(() =>
                {
                    Thread.Sleep(2000);
                    Utility.UIInvokeRequired(this, () =>
                    {
                        Utility.UnInstallerState(UnInstallState.Success, "");
                    });
                });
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
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBarEx1 = new ProgressBarEx();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = global::Uninstaller.Properties.Resources._03;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(600, 320);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.ForeColor = System.Drawing.Color.Gray;
            this.label1.Location = new System.Drawing.Point(16, 269);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "正在卸载...";
            // 
            // progressBarEx1
            // 
            this.progressBarEx1.BackColor = System.Drawing.Color.White;
            this.progressBarEx1.BorderColor = System.Drawing.Color.LightGray;
            this.progressBarEx1.FontColor = System.Drawing.Color.Gray;
            this.progressBarEx1.ForeColor = System.Drawing.SystemColors.InactiveCaption;
            this.progressBarEx1.InnerRadius = 13;
            this.progressBarEx1.Location = new System.Drawing.Point(17, 289);
            this.progressBarEx1.Name = "progressBarEx1";
            this.progressBarEx1.Radius = 20;
            this.progressBarEx1.Size = new System.Drawing.Size(562, 19);
            this.progressBarEx1.TabIndex = 1;
            // 
            // ucDoing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBarEx1);
            this.Controls.Add(this.pictureBox1);
            this.Name = "ucDoing";
            this.Size = new System.Drawing.Size(600, 320);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
