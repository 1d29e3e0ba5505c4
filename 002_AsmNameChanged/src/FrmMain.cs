/*
 * Main window of a batch renaming tool for the components of a SolidWorks assembly. Choosing an
 * .SLDASM file starts ReadAssemblyData on a worker thread. That method loads a ComponentInfo array
 * into _component through ComData, then posts OpenAssem back to the UI thread to fill the tree and
 * the drop-down lists. Each tab has a rule method (BatchReplace, AddAffix, SplitsInfo, Increment,
 * Property) that computes NewName for a selection; the result either goes through FrmPreview first
 * or straight to TempToComponent, which copies names into _component by OldName and flags them
 * Modify. ModifyAssembly then runs thModifyAssembly on another thread, and UpdateAssem rebuilds
 * the tree and reports errors on the UI thread. The worker threads share _component and ComData
 * and take _lockObj so only one runs at a time.
 */
using System;
using System.Windows.Forms;
using AssemTreeData.Interface;
using AssemTreeData.Entity;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using SolidWorks.Interop.sldworks;
using AsmNameChanged.Dialog;
using MD_SW_ConnectSW;
using CommonTools;
using AsmNameChanged.Public;
using System.Text;
using System.Diagnostics;
using System.Drawing;

namespace AsmNameChanged
{
    public partial class FrmMain : Form
    {
        #region 定义ListView的顺序
        /// <summary>
        /// Column indexes of a tree row. They must follow the order of the five columns added to
        /// tvAsmTree in the designer (old name, drawing, new name, status, path), since
        /// CompConvertObj and node[...] index rows with them.
        /// </summary>
        private const int OLDNAME = 0;
        private const int PICTURE = 1;
        private const int NEWNAME = 2;
        private const int REMAK = 3;
        private const int COMPATH = 4;
        /// <summary>
        /// Delimiters of the placeholders in the Increment and Property templates.
        /// </summary>
        private const char LBRACE = '{';//左大括号
        private const char RBRACE = '}';//右大括号
        private const int COMPID = 0;
        private const int PARTID = 1;
        #endregion
        /// <summary>
        /// Flat list of every node in the same order as the array passed to FillTreeData, so index
        /// k holds the node of comp[k] and a ParentID can be used directly as an index.
        /// </summary>
        private List<Node> _allNodes = new List<Node>();
        private NodeCollection _collection;//treeView的节点集合
        /// <summary>
        /// Shared by the UI thread and the worker threads. It is null until the first assembly has
        /// been read, and many handlers return early while it is null.
        /// </summary>
        private ComponentInfo[] _component = null;//读取后的数组，修改过程中所有组件操作均由此产生
        private AssemTreeData.Entity.ComData _cd;//装配体类
        /// <summary>
        /// Name chosen in cbProp. It is written on the UI thread before GetPropInfo starts and read
        /// by that worker.
        /// </summary>
        private string _propText = string.Empty;//属性栏的文本内容
        /// <summary>
        /// Application base directory, passed to Commom.WriteLog.
        /// </summary>
        private string _exePath = string.Empty;//应用程序启动路径
        /// <summary>
        /// Drawing icon put in the picture column of components whose IsPicture is set.
        /// </summary>
        private readonly Image _dwgImage;
        /// <summary>
        /// Hooks AssemBarStep into ComData so ComData can report progress to the bar at the bottom.
        /// </summary>
        public FrmMain()
        {
            InitializeComponent();
            _collection = tvAsmTree.Nodes;//获取treeView中的集合
            _cd = new ComData();
            _cd.AssemBar = AssemBarStep;
            // Clearing the designer text raises TextChanged, which enables tmHit.
            lblHit.Text = "";
            _exePath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            // The resource bitmap is passed through an ImageList, so the image kept is scaled to
            // that list's ImageSize (16x16 unless changed).
            ImageList imageList = new ImageList();
            imageList.Images.Add(Properties.Resources.dwg);
            _dwgImage = imageList.Images[0];
        }
        /// <summary>
        /// Static lock taken by ReadAssemblyData, thModifyAssembly and GetPropInfo, so a read, a
        /// rename run and a property query never use _component and ComData at the same time.
        /// </summary>
        private static object _lockObj = new object();
        #region  进度条
        /// <summary>
        /// 进度条步进
        /// </summary>
        /// <param name="imaxCnt">进度条最大值</param>
        /// <param name="iStep">步进值</param>
        private void AssemBarStep(int imaxCnt, int iStep)
        {
            //引用委托
            AssemProgress aspg = new AssemProgress(pbBarStep);
            // AssemBarStep may be called from a worker thread; BeginInvoke posts pbBarStep to the
            // UI thread without waiting for it.
            this.BeginInvoke(aspg, imaxCnt, iStep);
        }
        /// <summary>
        /// 显示进度条值
        /// </summary>
        /// <param name="imaxValue"></param>
        /// <param name="istep"></param>
        private void pbBarStep(int imaxValue, int istep)
        {
            // Maximum is set before Value so that a step above the old maximum fits the new range
            // instead of being rejected.
            pbAssem.Maximum = imaxValue;
            pbAssem.Value = istep;
            // Integer percentage: Maximum 40 and Value 10 give 10*100/40 = 25%.
            lblBar.Text = (pbAssem.Value * 100 / pbAssem.Maximum).ToString() + "%";
        }
        /// <summary>
        /// 进度条委托
        /// </summary>
        /// <param name="imaxValue">总数</param>
        /// <param name="istep">步进值</param>
        private delegate void AssemProgress(int imaxValue, int istep);
        #endregion

        #region 初始化
        /// <summary>
        /// 初始化下拉菜单
        /// </summary>
        private void ControlInit()
        {
            // Rebuilds the four template combos from scratch after every load or reload.
            cbOldRep.Items.Clear();
            cbAffixName.Items.Clear();
            cbIncr.Items.Clear();
            cbProp.Items.Clear();
            // One entry per distinct NewName, keeping the first component in array order, so
            // repeated instances of a file appear once.
            ComponentInfo[] nm = _component
                .GroupBy(x => x.NewName)
                .Select(x => x.First()).ToArray();
            // The leading empty entry lets AddAffix apply to every component, as the tab's hint
            // says.
            cbAffixName.Items.Add("");
            foreach (ComponentInfo temp in nm)
            {
                cbOldRep.Items.Add(temp.NewName);
                cbAffixName.Items.Add(temp.NewName);
                cbIncr.Items.Add(temp.NewName);
                cbProp.Items.Add(temp.NewName);
            }
        }
        #endregion
        /// <summary>
        /// 组件信息类转object
        /// </summary>
        /// <param name="comp"></param>
        /// <returns></returns>
        private object[] CompConvertObj(ComponentInfo comp)
        {
            // Builds a row in column order for a tree node. The picture cell holds either the
            // drawing image or an empty string.
            object[] obj = new object[5];

            obj[OLDNAME] = comp.OldName;
            if (comp.IsPicture) 
            {
                obj[PICTURE] = _dwgImage;
            }
            else     
            {
                obj[PICTURE] = string.Empty; 
            }
            obj[NEWNAME] = comp.NewName;
            obj[REMAK] = comp.Remark;
            obj[COMPATH] = comp.ComPath;
            return obj;
        }
        /// <summary>
        ///  object转组件信息类
        /// </summary>
        /// <param name="obj"></param>
        private void ObjConvertComp(object[] obj)
        {
            // Receives a row edited in the tree: the NEWNAME cell has the edited text and OLDNAME
            // identifies the file.
            int n = _component.Length;
            for (int i = 0; i <= n - 1; i++)
            {
                // Matching is by OldName, so every instance of the same file gets the new name and
                // is marked Modify.
                if (_component[i].OldName == (string)obj[OLDNAME])
                {
                    _component[i].NewName = (string)obj[NEWNAME];
                    _component[i].psStaus = partStatus.Modify;
                }
            }
        }

        #region 填充treeView
        /// <summary>
        /// Adds root nodes to the tree and child nodes under _allNodes[ParentID]. A parent must
        /// come earlier in the array than its children, because its node has to be in _allNodes
        /// already.
        /// </summary>
        private void FillTreeData(ComponentInfo[] comp)
        {
            int cnt = comp.Length;
            _collection.Clear();
            _allNodes.Clear();
            // Only child nodes step the bar, so with a single root it ends at Maximum: 5
            // components give Maximum 4 and four steps, 100%.
            pbAssem.Maximum = cnt - 1;
            pbAssem.Value = 0;
            for (int i = 0; i <= cnt - 1; i++)
            {
                Node parentNode = new Node(CompConvertObj(comp[i]));
                // ImageId picks from the list set up in FrmMain_Load: 0 is the assembly image, 1
                // the part image.
                if (comp[i].ptType == partType.Component)
                {
                    parentNode.ImageId = 0;//树的最上层节点
                }
                else
                {
                    parentNode.ImageId = 1;
                }
                if (!(comp[i].ParentID.HasValue))
                {
                    _collection.Add(parentNode);
                    _allNodes.Add(parentNode);
                }
                else
                {
                    int cid = (int)comp[i].ParentID;
                    _allNodes[cid].Nodes.Add(parentNode);
                    // Each parent is expanded as children arrive, so the whole tree starts open.
                    _allNodes[cid].Expand();
                    _allNodes.Add(parentNode);
                    pbAssem.Value += 1;
                    lblBar.Text = (pbAssem.Value * 100 / pbAssem.Maximum).ToString() + "%";
                }
            }
        }
        #endregion

        /// <summary>
        /// 刷新
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Refresh redraws the tree and lists from the data already in memory; it does not read
            // the assembly file again.
            if (_component == null)
                return;
            OpenAssem(string.Empty);
            lblHit.Text = "刷新成功";
        }

        /// <summary>
        /// 查找文件
        /// </summary>
        private void btnBrowser_Click(object sender, EventArgs e)
        {
            string strAssemPath = string.Empty;
            if (txtComponetPath.Text != string.Empty)
            {//用来定位打开上次打开文件的路径，最后一级的路径及右边字符串
                // Passes the folder of the last opened file, without its trailing separator, as
                // the dialog's start folder; for example "D:\work\top.SLDASM" gives "D:\work".
                strAssemPath = SubLastString(txtComponetPath.Text, System.IO.Path.DirectorySeparatorChar.ToString(), false);
            }
            //打开装配体
            OpenFileDialog ofd = new OpenFileDialog
            {
                Title = "请选择装配体",
                InitialDirectory = strAssemPath,
                Filter = "Files (*.SLDASM)|*.SLDASM"
            };
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                txtComponetPath.Text = ofd.FileName;
                // Reading runs on a worker thread, so the warning box below appears while the
                // assembly may still be loading. ReadAssemblyData posts OpenAssem when it is done.
                Thread thOpenAssem = new Thread(new ParameterizedThreadStart (ReadAssemblyData ));
                thOpenAssem.Start(txtComponetPath.Text);
                Commom.WriteLog (_exePath, "打开装配体---" + txtComponetPath.Text,chkLog .Checked );
                MessageBox.Show("操作不可逆，请做好备份工作!");
            }
        }
        /// <summary>
        /// 获取字符串中最后一个某种字符前的子字符串
        /// </summary>
        /// <param name="sSubStr">父字符串</param>
        /// <param name="sSplitStr">需要截取的字符</param>
        /// <param name="bContain">是否包含截取的字符</param>
        /// <returns></returns>
        public string SubLastString(string sSubStr, string sSplitStr, bool bContain)
        {
            // Cuts at the last occurrence of sSplitStr. With bContain the cut moves one character
            // right, so "a\b\c.txt" gives "a\b\" with bContain and "a\b" without it. With
            // bContain, a string without the separator gives "".
            int iPos = sSubStr.LastIndexOf(sSplitStr);
            if (bContain)
                iPos = iPos + 1;

            return sSubStr.Substring(0, iPos);

        }
        /// <summary>
        /// 打开后更新树视图
        /// </summary>
        /// <param name="str1">目录为空时返回的字符串</param>
        private delegate void MyInvoke(string str1);

        /// <summary>
        /// 打开装配体，初始化树结构和下拉选项
        /// </summary>
        /// <param name="sAssemPath">装配体路径</param>
        private void OpenAssem(string sAssemPath)
        {
            // Only an empty argument rebuilds the view. Any other text is the message case from
            // ReadAssemblyData and only shows the prompt.
            try
            {
                if (sAssemPath != string.Empty)
                {
                    lblHit.Text = "请选择需要打开的装配体";
                    return;
                }
                // BeginUpdate/EndUpdate keep the tree from redrawing for every added node.
                tvAsmTree.BeginUpdate();
                FillTreeData(_component);
                ControlInit();
                tvAsmTree.EndUpdate();
                // The drawing-name checkbox becomes usable only after data is shown.
                chkPic.Enabled = true;
            }
            catch (Exception ex)
            {
                // On failure the path box is cleared and the exception is rethrown to the caller.
                chkPic.Enabled = false;
                lblHit.Text = "刷新失败:" + txtComponetPath.Text;
                txtComponetPath.Text = string.Empty;
                throw ex;
            }
        }
        /// <summary>
        /// 多线程读取装配体数据
        /// </summary>
        /// <param name="obj"></param>
        private void ReadAssemblyData(object obj)
        {
            // Runs on the thread started by btnBrowser_Click with the chosen path. Holding
            // _lockObj keeps a rename or property query from using _component while it is
            // replaced.
            lock (_lockObj)
            {
                string str = (string)obj;
                string str1 = string.Empty;
                if (str != string.Empty)
                {
                    _component = _cd.assemblyData(str);
                }
                else if (!(str == string.Empty && txtComponetPath.Text != string.Empty))
                {
                    // With an empty path and an empty path box, this message is passed to
                    // OpenAssem, which then only shows the prompt.
                    str1 = "请选择需要打开的装配体";
                }
                // When nothing has been loaded, or assemblyData returned null, the UI is left as
                // it is.
                if (_component == null)
                    return;
                //委托调用
                MyInvoke dlg = new MyInvoke(OpenAssem);
                // The tree must be filled on the UI thread, so OpenAssem is posted there with
                // BeginInvoke.
                this.BeginInvoke(dlg, str1);
            }

        }
        /// <summary>
        /// 修改名称
        /// </summary>
        /// <param name="node"></param>
        /// <param name="index"></param>
        /// <param name="sContext"></param>
        private void tvAsmTree_OnNodeContextAfterChanged(CommonTools.Node node, int index, string sContext)
        {
            // Called after a cell in the tree is edited; sContext is the new text. An invalid name
            // puts the old name back in the new-name cell and nothing is renamed.
            ComponentInfo[] selected = _component.Where(c => c.OldName == node[OLDNAME].ToString()).ToArray();
            if (!(CheckValidName(sContext)))
            {
                node[NEWNAME] = node[OLDNAME];
                return;
            }
            else
            {
                int sum = selected.Length;
                for (int i = 0; i <= sum - 1; i++)
                {
                    // ObjConvertComp already updates every instance with this OldName, so
                    // repeating it once per instance gives the same result as one call.
                    ObjConvertComp((object[])node.ObjData);
                }
                // A tree edit is applied at once, with no preview.
                ModifyAssembly();
            }
        }
        /// <summary>
        /// 启动改名线程
        /// </summary>
        private void ModifyAssembly()
        {
            // Does nothing before an assembly is loaded. Otherwise the rename runs on a new thread
            // so the window stays responsive.
            if (_component == null)
                return;
            Thread thModifyName = new Thread(thModifyAssembly);
            thModifyName.Start();
        }
        /// <summary>
        /// 修改装配体名称
        /// </summary>
        private void thModifyAssembly()
        {
            lock (_lockObj)
            {
                string errorMessage = string.Empty;
                // ComData works on the pending changes in _component and returns a list of
                // ModifyInfo results; the loop below folds failures into one text.
                List<ModifyInfo> modifyList = _cd.ModifyAssembly(_component);
                foreach (ModifyInfo info in modifyList)
                {
                    // succ adds nothing to the message. Every other listed status adds the name and
                    // error text once per ModifyName, using the Contains check.
                    switch (info.MStatus)
                    {
                        case modifyStatus.succ:
                        case modifyStatus.fail:
                            if (info.MStatus == modifyStatus.fail && !errorMessage.Contains(info.ModifyName))
                                errorMessage += " " + info.ModifyName + " " + info.MErrorInfo;
                            break;
                        case modifyStatus.partFail:
                        case modifyStatus.pictureFail:
                            if (!errorMessage.Contains(info.ModifyName))
                                errorMessage += " " + info.ModifyName + " " + info.MErrorInfo ?? "";
                            break;
                    }
                }
                // An empty result list posts nothing, so the tree is not redrawn and no message
                // appears.
                if (modifyList.Count > 0)
                {
                    //委托调用
                    MyInvoke dlg = new MyInvoke(UpdateAssem);
                    // UpdateAssem gets an empty string when no failure was recorded.
                    this.BeginInvoke(dlg, errorMessage);
                }
            }
        }
        /// <summary>
        /// Runs on the UI thread after a rename. It redraws the tree from _component and shows
        /// either the success text or the collected errors. It then writes that text with
        /// Commom.WriteLog, passing chkLog.Checked, and clears the template combos.
        /// </summary>
        private void UpdateAssem(string str1)
        {
            OpenAssem(string.Empty);
            if (str1 == string.Empty)
                lblHit.Text = "修改成功";
            else
                lblHit.Text = str1;
            Commom.WriteLog(_exePath, lblHit.Text, chkLog.Checked);
            Clear();
        }
        private void Clear()
        {
            // When cbProp had text, clearing it raises TextChanged, which disables the property
            // radio buttons and empties _propText.
            cbOldRep.Text = string.Empty;
            cbAffixName.Text = string.Empty;
            cbIncr.Text = string.Empty;
            cbProp.Text = string.Empty;
        }
        /// <summary>
        /// 字符串批量替换
        /// </summary>
        /// <returns></returns>
        private ComponentInfo[] BatchReplace()
        {

            // Picks one component per OldName among those whose OldName contains the search text,
            // and replaces that text in its NewName; with "-01" to "-02", NewName "Base-01"
            // becomes "Base-02". Returns null when nothing is loaded, when the search text is
            // empty (with a hint), or when the replacement fails CheckValidName.
            if (_component == null)
                return null;
            else if (cbOldRep.Text == string.Empty)
            {
                lblHit.Text = "被替换字符串不能为空";
                return null;
            }
            else if (!CheckValidName(txtNewRep.Text))
            {
                return null;
            }
            else
            {
                ComponentInfo[] selected = _component
                    .Where(c => c.OldName.Contains(cbOldRep.Text))
                    .GroupBy(c => c.OldName)
                    .Select(x=>x.First())
                    .ToArray();
                int sum = selected.Length;
                for (int i = 0; i <= sum - 1; i++)
                {
                    selected[i].NewName = selected[i].NewName.Replace(cbOldRep.Text, txtNewRep.Text);
                }
                return selected;
            }
        }
        /// <summary>
        /// 临时信息转为源信息,赋值newName的值
        /// </summary>
        /// <param name="comp"></param>
        /// <returns></returns>
        private ComponentInfo[] TempToComponent(ComponentInfo[] comp)
        {
            // Copies each NewName to every component with the same OldName and sets it to Modify,
            // comparing every pair (temp count times component count). A null input returns at
            // once, but the Modify handlers still call ModifyAssembly afterwards.
            if (comp == null)
                return null;
            int cnt_temp = comp.Length;
            int cnt_com = _component.Length;
            for (int i = 0; i <= cnt_temp - 1; i++)
            {
                for (int j = 0; j <= cnt_com - 1; j++)
                {
                    if (_component[j].OldName == comp[i].OldName)
                    {
                        // Entries left unchanged are skipped, so their psStaus is not set to Modify.
                        if (comp[i].OldName == comp[i].NewName)
                            continue;
                        _component[j].NewName = comp[i].NewName;
                        _component[j].psStaus = partStatus.Modify;
                    }
                }
            }
            return _component;
        }
        /// <summary>
        /// 批量添加前后缀
        /// </summary>
        /// <returns></returns>
        private ComponentInfo[] AddAffix()
        {
            // At least one of prefix and postfix must be given.
            if (_component == null)
                return null;
            else if (txtPrefix.Text == string.Empty & txtPostfix.Text == string.Empty)
            {
                lblHit.Text = "请输入前缀或后缀";
                return null;
            }
            else
            {
                ComponentInfo[] selected;
                if (cbAffixName.Text=="")
                {
                    // An empty selection takes a copy of _component without removing duplicates, so
                    // every instance gets the affix once the preview is accepted.
                    selected = _component.ToArray();
                }
                else
                {
                    // A chosen name matches components whose OldName equals it, one per file.
                    selected = _component
                   .Where(c => c.OldName == cbAffixName.Text)
                   .GroupBy(c => c.OldName)
                   .Select(x => x.First())
                   .ToArray();
                }
                // New names are built from OldName, not NewName, so a pending change from another
                // rule is replaced; prefix "P-" and postfix "-R" turn OldName "Base" into
                // "P-Base-R". The first invalid name stops the whole batch with null.
                int sum = selected.Length;
                for (int i = 0; i <= sum - 1; i++)
                {
                    selected[i].NewName = txtPrefix.Text + selected[i].OldName + txtPostfix.Text;
                    if (!CheckValidName(selected[i].NewName))
                    {
                        return null;
                    }
                }
                return selected;
            }
        }
        /// <summary>
        /// 字符串去除部分不需要的字符
        /// </summary>
        /// <returns></returns>
        private ComponentInfo[] SplitsInfo()
        {
            if (_component == null)
                return null;
            // Selects one component per OldName containing the marker text, then cuts characters
            // around the marker in NewName. What is cut depends on the radio buttons, the
            // keep-marker box and the count. With an empty marker every component matches and the
            // marker is found at position 0.
            ComponentInfo[] selected = _component
                     .Where(c => c.OldName.Contains(txtSplit.Text))
                     .GroupBy(c => c.OldName)
                     .Select(x => x.First())
                     .ToArray();
            int sum = selected.Length;
            for (int i = 0; i <= sum - 1; i++)
            {
                // The examples below use NewName "ABCD_XYZ" with marker "_" found at 4.
                int iReplace = selected[i].NewName.IndexOf(txtSplit.Text);//获取截取字符串所在字符串中的位置
                if (rbPrev.Checked)//去除字符串之前
                {
                    if (chkReserver.Checked)//保留标记字符串
                    {
                        // Keep marker, before: removes the count characters in front of the
                        // marker, so count 2 gives "AB_XYZ". When the count reaches the start,
                        // everything before the marker goes: count 4 gives "_XYZ".
                        int iPos = iReplace - (int)nudPartRep.Value;
                        if (iPos > 0)
                            selected[i].NewName = selected[i].NewName.Remove(iPos, (int)nudPartRep.Value);
                        else
                            selected[i].NewName = selected[i].NewName.Remove(0, iReplace);
                    }
                    else//不保留标记字符串
                    {
                        // Drop marker, before: removes count minus one characters in front plus
                        // the whole marker, so count 2 removes "D_" and gives "ABCXYZ". When that
                        // reaches the start, everything up to and including the marker goes: count
                        // 5 gives "XYZ".
                        int iPos = iReplace - (int)nudPartRep.Value + 1;
                        if (iPos >0 )
                            selected[i].NewName = selected[i].NewName.Remove(iPos , (int)nudPartRep.Value +txtSplit.Text.Length -1 ); 
                        else
                            selected[i].NewName = selected[i].NewName.Remove(0, iReplace + 1 + (txtSplit.Text.Length) - 1);
                    }
                }
                else if (rbNext.Checked)//去除字符串之后
                {
                    if (chkReserver.Checked)//保留标记字符串
                    {
                        // Keep marker, after: removes the count characters right after the marker,
                        // so count 2 gives "ABCD_Z". When fewer remain, everything after the
                        // marker goes: count 5 gives "ABCD_".
                        int iPos = iReplace + (int)nudPartRep.Value + 1 + (txtSplit.Text.Length) - 1;
                        if (iPos <= selected[i].NewName.Length)
                            selected[i].NewName = selected[i].NewName.Remove(iReplace + (txtSplit.Text.Length) - 1 + 1, (int)nudPartRep.Value);
                        else//去除位数超过了字符串的长度
                        {
                            if ((iReplace + (txtSplit.Text.Length) - 1) < (selected[i].NewName.Length-1))
                                selected[i].NewName = selected[i].NewName.Remove(iReplace + (txtSplit.Text.Length) - 1 + 1, selected[i].NewName.Length - 1 - iReplace - (txtSplit.Text.Length) + 1);
                        }
                    }
                    else//不保留标记字符串
                    {
                        // Drop marker, after: removes the marker and count minus one characters
                        // after it, so count 2 gives "ABCDYZ". When that runs past the end, the
                        // marker and everything after it go, giving "ABCD".
                        int iPos = iReplace + (int)nudPartRep.Value + (txtSplit.Text.Length) - 1;
                        if (iPos <= selected[i].NewName.Length)
                            selected[i].NewName = selected[i].NewName.Remove(iReplace, (int)nudPartRep.Value + (txtSplit.Text.Length) - 1);
                        else
                        {
                            if ((iReplace + (txtSplit.Text.Length) - 1) <= (selected[i].NewName.Length - 1))
                                selected[i].NewName = selected[i].NewName.Remove(iReplace, selected[i].NewName.Length - iReplace);
                        }
                    }
                }
            }
            return selected;
        }
        /// <summary>
        /// 字符串递增
        /// </summary>
        /// <returns></returns>
        private ComponentInfo[] Increment()
        {
            if (_component == null)
                return null;
            // Only the first '{' and the first '}' are used, and the '{' must come first.
            int istart = cbIncr.Text.IndexOf(LBRACE);
            int iend = cbIncr.Text.IndexOf(RBRACE);
            if (istart ==-1 || iend == -1 ||  istart >= iend)
            {
                MessageBox.Show("没有找到需要递增的标志" + LBRACE + RBRACE);
                return null;
            }
            // The template without the brace group is the text to look for; "Part{-}" gives "Part"
            // here and "-" as the brace text.
            string sOriStr = cbIncr.Text.Substring(0, istart) + cbIncr.Text.Substring(iend + 1, cbIncr.Text.Length - iend - 1);
            int iOriStrPos = -1;
            string strIncr = cbIncr.Text.Substring(istart + 1, iend - istart - 1);
            if (!CheckValidName(strIncr))
                return null;
            ComponentInfo[] selected = _component
                 .Where(c => c.OldName.Contains(sOriStr))
                 .GroupBy(c => c.OldName)
                 .Select(x => x.First())
                 .ToArray();
            int sum = selected.Length;
            for (int i = 0; i <= sum - 1; i++)
            {
                iOriStrPos = selected[i].OldName.IndexOf(sOriStr);
                // The i-th match gets start + step*i, appended to the brace text and inserted
                // where the brace stood relative to the match in OldName. With start 1 and step 1,
                // "Part" becomes "Part-1" and the next match "PartB" becomes "Part-2B". Start runs
                // from 0 to 100 (NumericUpDown defaults) and step from 0 to 10000; step 0 gives
                // every match the same number.
                string  sIncrVal = (nudStart.Value + (nudIncr.Value  * i )).ToString ();
                selected[i].NewName = selected[i].NewName.Insert(istart + iOriStrPos, strIncr + sIncrVal);
            }
            return selected;
        }
        /// <summary>
        /// 窗口转换
        /// </summary>
        /// <param name="comp"></param>
        private void PrivewFromCreate(ComponentInfo[] comp)
        {
            // Shows the rule result modally. Only when the user confirms with OK does the dialog's
            // SelectedComp go to TempToComponent and the rename start. A null result shows
            // nothing.
            if (comp == null)
                return;
            FrmPreview frmPreview = new FrmPreview();
            using (frmPreview)
            {
                frmPreview.SetComponent(comp);
                if (frmPreview.ShowDialog() == DialogResult.OK)
                {
                    TempToComponent(frmPreview.SelectedComp);
                    ModifyAssembly ();
                }
            }
        }
        /// <summary>
        /// 属性改名方式
        /// </summary>
        /// <returns></returns>
        private ComponentInfo[] Property()
        {
            // Builds names from property values. Text outside braces in cbProp must occur in
            // OldName, and each "{n}" marks where the value of the n-th checked property in
            // chkcbProp goes.
            if (_component == null)
                return null;
            else if (cbProp.Text == string.Empty)
            {
                lblHit.Text = "请选择原名称";
                return null;
            }
            // Counting via Split: "A{0}{1}" splits into three parts at '{', which means two left
            // braces.
            int iLbraceCnt = cbProp.Text.Split(LBRACE).Length - 1;//左括号的个数
            int iRbraceCnt = cbProp.Text.Split(RBRACE).Length - 1;//右括号的个数
            if (iLbraceCnt != iRbraceCnt)
            {
                MessageBox.Show("大括号未封闭，请检查大括号的个数");
                return null;
            }
            List<PropertyIndex> Prop = new List<PropertyIndex>();
            // Only one brace may be open at a time: a '{' while one is open, or a '}' with none
            // open, fails. Digits inside braces are collected on sCharStack after a '{' marker,
            // and text outside braces builds sOriStr. For "AB{0}C{1}" this gives sOriStr "ABC" and
            // entries (0, 2) and (1, 3).
            var sBraceStack = new Stack(iLbraceCnt);
            int iStrAllLen = cbProp.Text.Length;
            var sCharStack = new Stack(iStrAllLen + iLbraceCnt);
            string sStr = string.Empty;
            string sOriStr = string.Empty;
            int iBraceLenSum = 0;
            for (int i = 0; i < iStrAllLen; i++)
            {
                if (cbProp.Text[i] == LBRACE)//'{'
                {
                    if (!sBraceStack.IsEmpty())
                    {
                        lblHit.Text = "错误的大括号位置";
                        return null;
                    }
                    sBraceStack.Push(i);
                    sCharStack.Push(LBRACE);
                }
                else if (cbProp.Text[i] == RBRACE)//'}'
                {
                    if (sBraceStack.IsEmpty())
                    {
                        lblHit.Text = "错误的大括号位置";
                        return null;
                    }
                    // Popping back to the '{' marker and inserting each character at the front
                    // restores the digits in written order, so "{12}" yields "12".
                    while (!sCharStack.IsEmpty())
                    {
                        string sChar = ((char)sCharStack.Pop()).ToString();
                        if (sChar == LBRACE.ToString())
                        {
                            break;
                        }
                        sStr = sStr.Insert(0, sChar);
                    }
                    int iLbrace = (int)sBraceStack.Pop();
                    // Empty braces "{}" add no entry; iBraceLenSum still counts them.
                    if (sStr != string.Empty)
                    {
                        // iBraceLenSum is the number of template characters used up by earlier brace
                        // groups, so Pos is measured in sOriStr. In "AB{0}C{1}" the second '{' is
                        // at 6, less 3 for "{0}", giving 3.
                        int iPos = iLbrace - iBraceLenSum;
                        Prop.Add(new PropertyIndex
                        {
                            Number = int.Parse(sStr),
                            Pos = iPos,
                        });
                    }
                    iBraceLenSum = i - iLbrace + 1 + iBraceLenSum;
                    sStr = string.Empty;
                }
                else if (!sCharStack.IsEmpty())
                {
                    // Only digits are accepted inside braces, so int.Parse below receives digit
                    // text.
                    if(!(Commom.IsNumber ( cbProp.Text[i].ToString () )))
                    {
                        lblHit.Text = "大括号中不能包含除数字以外的字符";
                        return null;
                    }
                    sCharStack.Push(cbProp.Text[i]);//字符串栈压入数据
                }
                else if (sBraceStack.IsEmpty())
                    sOriStr += cbProp.Text[i];
            }//所有的大括号都指定了位置
            List<string> lsName = new List<string>();
            // Checked property names in list order. A brace number indexes this list, and numbers
            // at or beyond its count are skipped.
            for (int i = 0; i < chkcbProp.Items.Count; i++)//取出全部属性
            {
                if (chkcbProp.CheckBoxItems[i].Checked)
                {
                    lsName.Add(chkcbProp.CheckBoxItems[i].Text);//选中属性名称
                }
            }
            //查找满足原字符的组件
            ComponentInfo[] selected = _component
                .Where(c => c.OldName.Contains(sOriStr))
                .GroupBy(c => c.OldName)
                .Select(x => x.First())
                .ToArray();
            int iSum = selected.Length;
            for (int m = 0; m < iSum; m++)
            {
                // The bar is set directly because Property runs on the UI thread from the button
                // handlers.
                pbBarStep(iSum, m + 1);
                Dictionary<string, string> PropVal;
                StringBuilder sBuilder= new StringBuilder ();
                if (rbDefine.Checked)
                    PropVal = _cd.GetPropertyValue(selected[m], lsName, PropertyType.Define);
                else
                    PropVal = _cd.GetPropertyValue(selected[m], lsName, PropertyType.Configure);
                // A failed property read aborts the whole operation.
                if (PropVal == null)
                    return null;
                // With an empty template outside the braces and neither placement box ticked, a
                // component with any blank selected property keeps its current name.
                List<string> strEmpty = PropVal.Where(x => x.Value.Trim() == "").Select(x => x.Key).ToList();
                if (strEmpty.Count >= 1 && !(chkPostProp.Checked) && !(chkPreProp.Checked) && sOriStr == "")
                    continue;
                // Position of the template text in OldName; with an empty template it is 0.
                int iOriPos = selected[m].OldName.IndexOf(sOriStr);
                int iSumLen = 0;
                foreach (PropertyIndex pindex in Prop)//处理字符串大括号内的属性值
                {
                    if (pindex.Number < lsName.Count)
                    {
                        //选用属性
                        if (chkPreProp.Checked && sOriStr == "")//原始字符为空,属性之前
                        {
                            selected[m].NewName = selected[m].NewName.Insert(iOriPos + pindex.Pos + iSumLen, PropVal[lsName[pindex.Number]]);
                            iSumLen = PropVal[lsName[pindex.Number]].Length + iSumLen;
                        }
                        if (chkPostProp.Checked && sOriStr == "")  //原始字符为空,属性之后
                        {
                            // With "after" ticked, "{0}{1}" on "Name" with values "11" and "22"
                            // gives "Name1122".
                            selected[m].NewName = selected[m].NewName.Insert(selected[m].NewName.Length, PropVal[lsName[pindex.Number]]);
                            iSumLen = PropVal[lsName[pindex.Number]].Length + iSumLen;
                        }
                        if (sOriStr != "") //原始字符不为空
                        {
                            // iSumLen shifts later insert points by the text already inserted.
                            // Template "AB{0}C{1}" on "xABCy" with values "11" and "22" gives
                            // "xAB11Cy", then "xAB11C22y".
                            selected[m].NewName = selected[m].NewName.Insert(iOriPos + pindex.Pos + iSumLen, PropVal[lsName[pindex.Number]]);
                            iSumLen = PropVal[lsName[pindex.Number]].Length + iSumLen;
                        }
                        if (!(chkPostProp.Checked) && !(chkPreProp.Checked)  && sOriStr == "")
                        {
                            // With neither box ticked and an empty template, the values are
                            // concatenated and replace the whole name, e.g. "1122".
                            sBuilder=sBuilder.Append (PropVal[lsName[pindex.Number]]);
                        }
                    }
                    if (sBuilder.Length > 0)
                        selected[m].NewName = sBuilder.ToString();
                }
                //对修改过的组件命名检查
                if (!CheckValidName(selected[m].NewName))
                {
                    // An invalid result is reported in lblHit and the name reset, so the rest of
                    // the batch still goes on; CheckValidName has already shown its message box.
                    lblHit.Text += selected[m].NewName + "包含不能作为文件名的字符!";
                    selected[m].NewName = selected[m].OldName;
                }
            }
            return selected;
        }
        /// <summary>
        /// 多线程获取组件属性
        /// </summary>
        private void GetPropInfo()
        {
            // Runs on a worker thread started from cbProp or rbDefine. Invoke waits, so the
            // property list is emptied on the UI thread before the query. Names come from the
            // first component whose OldName equals _propText and are added back through chkcbInit.
            // No match or a null list leaves the list empty.
            lock (_lockObj)
            {
                MyInvoke myInvoke = new MyInvoke(chkcbClear);
                this.Invoke(myInvoke, string.Empty);
                if (_component == null)
                    return;
                ComponentInfo[] selected = _component
                   .Where(x => x.OldName == _propText)
                   .Select(x => x).ToArray();
                if (selected.Length == 0)
                    return;
                ComponentInfo comp = selected.First();
                List<string> lsStr;
                if (rbDefine.Checked)
                    lsStr = _cd.assemblyProperty(comp, PropertyType.Define);
                else
                    lsStr = _cd.assemblyProperty(comp, PropertyType.Configure);
                if (lsStr == null)
                    return;
                AssemProperty asmPro = new AssemProperty(chkcbInit);
                this.Invoke(asmPro, lsStr);
            }

        }
        private delegate void AssemProperty(List<string> lsStr);
        /// <summary>
        /// Its signature matches MyInvoke so GetPropInfo can call it through that delegate.
        /// </summary>
        private void chkcbClear(string str1)
        {
            this.chkcbProp.Text = string.Empty;
            this.chkcbProp.Clear();
        }
        private void chkcbInit(List<string> lsStr)
        {
            foreach (string str in lsStr)
            {
                this.chkcbProp.Items.Add(str);
            }
            lblHit.Text = "属性加载完毕";
        }
        /// <summary>
        /// 文件名合法性检查
        /// </summary>
        /// <param name="snewName"></param>
        /// <returns></returns>
        private bool CheckValidName(string snewName)
        {//判断文件名是否合法，只对文件名字符串判断
            string sPath = SubLastString(snewName, System.IO.Path.DirectorySeparatorChar.ToString(), true); //获取当前路径
            string sFileName;
            if (sPath == "")//没有路径
                sFileName = snewName;
            else//新名字去掉目录的字符串
                sFileName = snewName.Replace(sPath, "");
            string str1 = Commom.FindInvalidFileNameChars(sFileName);
            if (str1 != "")
            {
                MessageBox.Show("文件名中不能包含字符" + str1);
                return false;
            }
            string str2 = Commom.FindInvalidPathNameChars(sPath);
            if (str2 != "")
            {
                MessageBox.Show("文件夹中不能包含字符" + str2);
                return false;
            }
            return true;
        }

        #region 按键响应
        //字符串批量替换
        private void btnRepPreview_Click(object sender, EventArgs e)
        {
            PrivewFromCreate(BatchReplace());
        }
        /// <summary>
        /// The Modify buttons apply a rule straight away, without preview. When the rule returns
        /// null, TempToComponent changes nothing but ModifyAssembly still runs.
        /// </summary>
        private void btnRepModify_Click(object sender, EventArgs e)
        {
            TempToComponent(BatchReplace());
            ModifyAssembly();
        }
        //批量添加前后缀
        private void btnAffixPreview_Click(object sender, EventArgs e)
        {
            PrivewFromCreate(AddAffix());
        }
        private void btnAffixModify_Click(object sender, EventArgs e)
        {
            TempToComponent(AddAffix());
            ModifyAssembly();
        }
        //去除字符串
        private void btnPartPreview_Click(object sender, EventArgs e)
        {
            PrivewFromCreate(SplitsInfo());
        }
        private void btnPartModify_Click(object sender, EventArgs e)
        {
            TempToComponent(SplitsInfo());
            ModifyAssembly();
        }
        //递增
        private void btnIncrPrivew_Click(object sender, EventArgs e)
        {
            PrivewFromCreate(Increment());
        }
        private void btnIncrModify_Click(object sender, EventArgs e)
        {
            TempToComponent(Increment());
            ModifyAssembly();
        }
        private void tmHit_Tick(object sender, EventArgs e)
        {
            // Text is cleared before the timer is stopped, because clearing raises TextChanged,
            // which enables the timer again.
            lblHit.Text = "";
            tmHit.Enabled = false;
        }
        private void lblHit_TextChanged(object sender, EventArgs e)
        {
            // Any change to the hint text starts the 30-second timer that blanks it.
            tmHit.Enabled = true;
        }
        #endregion
        private void FrmMain_Load(object sender, EventArgs e)
        {
            CheckEnvironment.CheckMethod checkMethod = new CheckEnvironment.CheckMethod();
            // If CheckData fails the form closes. Without a running SolidWorks instance only a
            // message is shown and the tree images are not set.
            if (!checkMethod.CheckData())//验证许可成功继续运行程序
            {
                Close();
            }
            else
            {
                SldWorks swApp = ConnectSW.iSwApp;
                if (swApp == null)
                {
                    MessageBox.Show("请打开SoildWorks!");
                }
                else
                {
                    tvAsmTree.Images = new ImageList();
                    // Order matters: index 0 is the assembly image and 1 the part image, matching
                    // ImageId in FillTreeData.
                    tvAsmTree.Images.Images.Add(Properties.Resources.assem);
                    tvAsmTree.Images.Images.Add(Properties.Resources.part);
                }
            }  
        }
        /// <summary>
        /// 属性修改
        /// </summary>
        private void btnPropPreivew_Click(object sender, EventArgs e)
        {
            PrivewFromCreate(Property());
        }
        private void btnPropModify_Click(object sender, EventArgs e)
        {
            TempToComponent(Property());
            ModifyAssembly();
        }
        private void cbProp_SelectedIndexChanged(object sender, EventArgs e)
        {//每当属性字符串改变的时候，从cad端获取属性
            lblHit.Text = "属性正在加载";
                // _propText is set before the thread starts so the worker reads the selected name.
                _propText = cbProp.Text;
                Thread getProp = new Thread(GetPropInfo);
                getProp.Start();
        }
        private void rbDefine_CheckedChanged(object sender, EventArgs e)
        {//单击配置改变套选择配置的自定义属性
            // CheckedChanged fires on both check and uncheck, so switching between the two radio
            // buttons reloads the list once for the current _propText.
            lblHit.Text = "属性正在加载";
            Thread getProp = new Thread(GetPropInfo);
            getProp.Start();
        }
        private void cbProp_TextChanged(object sender, EventArgs e)
        {
            //未选择不能点击单选按钮
            if (cbProp.Text == string.Empty)
            {
                // Clearing the text also clears _propText, so a later property query finds
                // nothing. Typed text does not update _propText; only a selection does.
                _propText = cbProp.Text;
                rbConfigure.Enabled = false;
                rbDefine.Enabled = false;
            }
            else 
            {
                rbConfigure.Enabled = true;
                rbDefine.Enabled = true;
            }
        }
        /// <summary>
        /// 设置是否修改图纸名
        /// </summary>
        private void chkPic_CheckedChanged(object sender, EventArgs e)
        {
            if (_component == null)
                return;
            // The checkbox state is copied to every loaded component.
            int iMax = _component.Length;
            if (chkPic.Checked)
            {
                for (int i = 0; i < iMax; i++)
                {
                    _component[i].bModPic = true;
                }
            }
            else
            {
                for (int i = 0; i < iMax; i++)
                {
                    _component[i].bModPic = false;
                }
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Modal help window, disposed by the using block when closed.
            FrmHelp frmText = new FrmHelp();
            using (frmText)
            {
                frmText.ShowDialog();
            }
        }

        private void lblHelp_Click(object sender, EventArgs e)
        {
            // Opens the demo video page with Process.Start; any exception is shown as a message.
            string sHttp = @"http://video.example/#/videoDetail/429/3";
            try
            {
                using (Process.Start(sHttp))
                {

                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("错误：" + ex.Message);
            }
        }
    }
}
