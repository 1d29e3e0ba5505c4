/*
 * WinForms main window for the property-writing plugin. The constructor builds the controls,
 * applies the saved position, registers the form as Core.Common.MainForm and calls AddMdbMaterial.
 * When the window is first shown it runs LoadMenuCheck, ChannelReceive and LoadPropOnLoad. When it
 * closes, it saves its current size and position through Core.Config. Clicking an item in the
 * settings drop-down does not close that drop-down.
 */
using Galrarix.Plugin.SwPropWrite.Core;
using Galrarix.Plugin.SwPropWrite.Core.DBFile;
using Galrarix.Plugin.SwPropWrite.Core.Slasm;
using Galrarix.Plugin.SwPropWrite.Core.Sldprt;
using Galrarix.Plugin.SwPropWrite.Core.SolidWorksObj;
using System;
using System.Windows.Forms;

namespace Galrarix.Plugin.SwPropWrite
{
    public partial class Main : BaseForm
    {
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem stripMenuSet;
        private System.Windows.Forms.ToolStripMenuItem menuRefresh;
        private System.Windows.Forms.ToolStripMenuItem menuWriteProp;
        private System.Windows.Forms.ToolStripMenuItem menu_propListSet;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menu_clearModelProp;
        private System.Windows.Forms.ToolStripMenuItem menu_readHasAllProp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem menu_setMaterial;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem menu_aferWriteClose;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem menu_noExistLoadRecommend;
        private System.Windows.Forms.ToolStripMenuItem menu_nullAsNoExist;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem menu_saveAsNameRule;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem menu_defaultReadHasProp;
        private System.Windows.Forms.ToolStripMenuItem menu_defaultReadSetListProp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem menu_readSlasmSelctedProp;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panelProp;
        private System.Windows.Forms.ToolStripMenuItem menuAsmSelect;
        private System.Windows.Forms.Label LblDS;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Starts as null and is not assigned in the constructor.
        /// </summary>
        Model.GlobalCheckModel GlobalCheckModel = null;
        public Main()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the saved position overrides the designer's layout
            // values.
            Core.Config.SetPositin(this);
            Shown += Main_Shown;
            // Lets several settings items be clicked in one visit without the menu closing each
            // time.
            stripMenuSet.DropDown.Closing += DropDown_Closing;
            // Publishes this instance so other code can reach the form through Core.Common.
            Core.Common.MainForm = this;

            AddMdbMaterial();
        }

        /// <summary>
        /// 关闭下拉菜单
        /// </summary>
        private void DropDown_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Only item clicks are cancelled, so clicking elsewhere or pressing Escape still
            // closes the menu.
            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
                e.Cancel = true;
        }
        /// <summary>
        /// Needed because item clicks no longer close the menu; Close() reports CloseCalled as the
        /// reason, so the Closing handler lets it through.
        /// </summary>
        private void CloseDropDown()
        {
            stripMenuSet.DropDown.Close();
        }

        private void Main_Shown(object sender, EventArgs e)
        {
            // Runs on Shown rather than in the constructor, so these calls happen once the window
            // is visible.
            LoadMenuCheck();
            ChannelReceive();
            LoadPropOnLoad();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Saves width, height, left and top before the base handler runs, whether or not
            // closing is later cancelled.
            Core.Config.SaveConfig(new Model.ConfigModel() { FormWidth=this.Width,FormHeigth=this.Height,Left=this.Left,Top=this.Top});
            base.OnClosing(e);
        }

        private void menuAsmSelect_Click(object sender, EventArgs e)
        {
            // The message tells the user that the properties shown belong to the item selected in
            // the feature tree.
            MessageBox.Show(this, "当前是特征树中选中项的属性", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
