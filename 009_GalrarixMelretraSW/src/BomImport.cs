/*
 * Builds flat lists of TreeModel rows from the open SolidWorks model for a bill of materials, and
 * writes property values back into model files. GetDataByMenu opens each requested file and calls
 * RefreshData, which reads the active document through GetData, GetChildData and the component
 * overload of GetTreeModel. Properties come from GetAttributes and cut-list rows from
 * LoadSheetMetal; the rows are then filtered, and LoopTree merges repeats. Rows are linked by Key
 * and ParentKey rather than nested. LoadResource is a separate reader that nests subModel lists
 * and flattens them into the shared startResult, and the write methods open each row's file
 * through SwHelper before changing it.
 */
using Galrarix.Melretra.SW.BomCommand;
using Newtonsoft.Json;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Galrarix.Melretra.SW
{
    /// <summary>
    /// Has only static members, so every caller shares startResult and the document that
    /// SwAddinGlobal.SldWorksApp has active, which GetData and GetActiveModel read as their
    /// starting model.
    /// </summary>
    public class BomImport
    {
        /// <summary>
        /// Output buffer of LoadResource. It is cleared and refilled on each call, and the same
        /// list instance is returned. A list that a caller kept from an earlier call therefore
        /// changes when LoadResource runs again.
        /// </summary>
        static List<TreeModel> startResult = new List<TreeModel>();


        /// <summary>
        /// 获取带有钣金信息的树状结构集合
        /// </summary>
        /// <returns></returns>
        public static List<TreeModel> GetDataByMenu(OpenCommand openCommand)
        {
            // Collects the rows of every file in FilePath order. A skipped file, or one whose read
            // failed, contributes no rows, so the list can be empty but is never null.
            List<TreeModel> result = new List<TreeModel>();
            ISldWorks app = SwAddinGlobal.SldWorksApp;
            // Files are handled one at a time. Each becomes the active document before its rows
            // are read and is left open afterwards.
            for (int i = 0; i < openCommand.FilePath.Count; i++)
            {
                List<TreeModel> treeModels = new List<TreeModel>();
                //打开当前的文件
                OpenSwFile(openCommand.FilePath[i]);
                //执行相应的
                IModelDoc2 doc = app.IActiveDoc2;
                // A file that is missing or did not open leaves another document active; it is
                // skipped, so that document's tree is not read again.
                if (doc == null || doc != app.IGetOpenDocumentByName2(openCommand.FilePath[i]))
                {
                    continue;
                }
                // Applies the requested display style to the opened document before its data is
                // read. ShadeWithEdge and any unlisted value both set DisplayMode directly on the
                // active ModelView; the other styles call the matching IModelDoc2 display method.
                switch (openCommand.LoadConfig.DisplayStyle)
                {
                    case DisplayStyle.ShadeWithEdge:
                        ModelView modelView = (ModelView)doc.ActiveView;
                        modelView.DisplayMode = (int)swViewDisplayMode_e.swViewDisplayMode_ShadedWithEdges;
                        break;
                    case DisplayStyle.Shade:
                        doc.ViewDisplayShaded();
                        break;
                    case DisplayStyle.HiddenLineVisible:
                        doc.ViewDisplayHiddengreyed();
                        break;
                    case DisplayStyle.HiddenLineRemoved:
                        doc.ViewDisplayHiddenremoved();
                        break;
                    case DisplayStyle.WireFrame:
                        doc.ViewDisplayWireframe();
                        break;
                    default:
                        ModelView mView = (ModelView)doc.ActiveView;
                        mView.DisplayMode = (int)swViewDisplayMode_e.swViewDisplayMode_ShadedWithEdges;
                        break;
                }
                
                // The whole list from RefreshData is appended for each opened file, so result
                // holds one tree per file in FilePath order; a file whose read failed (null) adds
                // nothing.
                treeModels.Clear();
                // RefreshData takes no file argument and reads whatever document is active. That
                // is why OpenSwFile must activate the file first, and why the check above must
                // confirm that the active document is this file.
                treeModels = BomImport.RefreshData(openCommand.LoadConfig);
                if (treeModels != null)
                {
                    foreach (var item in treeModels)
                    {
                        result.Add(item);
                    }
                }

            }
            return result;
        }

        /// <summary>
        /// 图纸大小写入模型属性
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        static int DrawSizeToModel(WriteDrawSizeCommand drawCommand)
        {
            // A missing command, property name or node list writes nothing and reports 0.
            if (drawCommand == null || drawCommand.PropertyName == null || drawCommand.Nodes == null)
            {
                return 0;
            }

            ISldWorks iApp = SwAddinGlobal.SldWorksApp;
            IModelDoc2 doc = iApp.IActiveDoc2;

            if (iApp == null)
            {
                return 0;
            }
            // Maps each node's model path to the sheet size read from its drawing. Nodes without a
            // drawing beside them are absent, so only those models are written.
            Dictionary<string, string> drawSizes = GetDrawSize(iApp, drawCommand.Nodes);
            if (drawSizes == null)
            {
                return 0;
            }

            foreach (var item in drawSizes)
            {
                // Each key is a model file path. Custom writes the size as a document-level custom
                // property. The other branch, reached here through WriteCommand only for
                // ConfigurationSpecific, writes to the configuration active in that document, not
                // to the node's ConfigName.
                var swDoc = SwHelper.OpenDoc6(iApp, item.Key);
                if (drawCommand.PropType == PropType.Custom)
                {
                    SwHelper.AddCusProps(swDoc, drawCommand.PropertyName, item.Value);
                }
                else
                {
                    SwHelper.AddAttribute(swDoc, swDoc.IGetActiveConfiguration().Name, drawCommand.PropertyName,
                        item.Value);
                }
            }
            // The loop opened other files, so the document that was active on entry is made
            // visible and activated again by its title.
            int error = 0;
            doc.Visible = true;
            iApp.ActivateDoc2(doc.GetTitle(), false, ref error);
            // Reports the number of distinct models that had a drawing, not the number of nodes;
            // two nodes for the same file in different configurations count once.
            return drawSizes.Count;
        }

        /// <summary>
        /// 获得图纸大小
        /// </summary>
        /// <param name="sldWorks"></param>
        /// <param name="modelList"></param>
        /// <returns></returns>
        static Dictionary<string, string> GetDrawSize(ISldWorks sldWorks, List<TreeModel> modelList)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            // Documents already shown in model windows before this method runs. A drawing found in
            // this list is left open afterwards; any other drawing opened here is closed again.
            List<IModelDoc2> list = new List<IModelDoc2>();
            IFrame frame = sldWorks.Frame();
            int winCount = frame.GetModelWindowCount();
            object[] wins = frame.ModelWindows;
            foreach (ModelWindow win in wins)
            {
                list.Add((IModelDoc2)win.ModelDoc);
            }
            foreach (TreeModel item in modelList)
            {
                // The drawing is expected beside the model with the same name; for example,
                // C:\p\a.sldprt maps to C:\p\a.slddrw, whatever the case of the names (as on Windows). Entries
                // without both files are skipped.
                string draw = item.FilePath.Replace(Path.GetExtension(item.FilePath), ".slddrw");
                // Besides testing, the condition replaces draw with the path found by scanning the
                // folder, so the drawing is opened under its real casing. For example, a.slddrw
                // stored as A.SLDDRW is opened as A.SLDDRW.
                if (!File.Exists(item.FilePath) || (draw = Directory.GetFiles(Path.GetDirectoryName(draw)).FirstOrDefault(x => Path.GetFileName(x).Equals(Path.GetFileName(draw), StringComparison.OrdinalIgnoreCase))) == null)
                {
                    continue;
                }
                // The same model can appear in several nodes, for example in two configurations.
                // Only the first is read, because the key is the model path.
                if (result.ContainsKey(item.FilePath))
                {
                    continue;
                }
                // Opens the drawing, reads its sheet size through GetDwgSize and stores it under
                // the model path rather than the drawing path.
                var doc = SwHelper.OpenDoc6(sldWorks, draw);
                string size = SwHelper.GetDwgSize(doc);
                result.Add(item.FilePath, size);
                if (!list.Contains(doc))
                {
                    sldWorks.CloseDoc(draw);
                }
                
            }
            return result;
        }

        

        /// <summary>
        /// 写入数据
        /// </summary>
        /// <param name="writeCommand"></param>
        /// <returns></returns>
        public static int WriteCommand(WriteDrawSizeCommand writeCommand)
        {
            int count = 0;
            // Chooses the writer by property type. Custom and ConfigurationSpecific go to
            // DrawSizeToModel, which writes each model's drawing sheet size under PropertyName.
            // Any other type goes to BatchModifyProps, which writes the value each node already
            // carries in its PropList. The count returned is whatever the chosen writer reports.
            if (writeCommand.PropType != PropType.Custom && writeCommand.PropType != PropType.ConfigurationSpecific)
            {
                count = BatchModifyProps(writeCommand);
            }
            else
            {
                count = DrawSizeToModel(writeCommand);
            }
            return count;
        }

        /// <summary>
        /// 更改属性
        /// </summary>
        /// <param name="writeCommand"></param>
        /// <returns></returns>
        static int BatchModifyProps(WriteDrawSizeCommand writeCommand)
        {
            // Same guard as DrawSizeToModel: nothing is written and 0 is returned.
            if (writeCommand == null || writeCommand.PropertyName == null || writeCommand.Nodes == null)
            {
                return 0;
            }
            int result = 0;
            foreach (var item in writeCommand.Nodes)
            {
                ISldWorks iApp = SwAddinGlobal.SldWorksApp;
                IModelDoc2 doc = SwHelper.OpenDoc6(iApp, item.FilePath);
                // Chooses where the value goes. When the property is found with an empty
                // configuration name but not under the node's ConfigName, it is written as a
                // custom property. In every other case, including a property found nowhere, it
                // goes to the node's configuration. Each node's PropList must hold PropertyName,
                // or the dictionary indexer throws KeyNotFoundException.
                if (SwHelper.ContainsProp(doc, writeCommand.PropertyName, "")
                    && !SwHelper.ContainsProp(doc, writeCommand.PropertyName, item.ConfigName))
                {
                    SwHelper.AddCusProps(doc, writeCommand.PropertyName, item.PropList[writeCommand.PropertyName]);
                }
                else
                {
                    SwHelper.AddAttribute(doc, item.ConfigName, writeCommand.PropertyName,
                        item.PropList[writeCommand.PropertyName]);
                }
                // Counts every node in the list, one write per node, even when several nodes share
                // a file.
                result++;
            }
            return result;
        }

        /// <summary>
        /// 写入属性
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="selectValue"></param>
        /// <param name="propValue"></param>
        /// <returns></returns>
        public static int WriteProperties(WritePropCommand propCommand)
        {
            int result = 0;
            // With no node list there is nothing to write, so 0 is returned.
            if (propCommand.Nodes == null)
            {
                return result;
            }
            // Without a source property, the typed InputValue is written unchanged to every node,
            // and the count is simply the number of nodes.
            if (string.IsNullOrWhiteSpace(propCommand.SelectValue))
            {
                foreach (var item in propCommand.Nodes)
                {
                    InsertProps(propCommand.PropertyName, propCommand.InputValue, item, propCommand.PropType);
                }
                result = propCommand.Nodes.Count;
                return result;
            }
            else
            {
                // With a source property, each node's own value is copied when its PropList holds
                // a nonblank entry under SelectValue; otherwise GetWriteProp derives one. Both
                // branches count the node, so the result equals Nodes.Count. For example, if a
                // node's PropList lacks SelectValue "$路径", GetWriteProp returns that node's
                // FilePath.
                foreach (var item in propCommand.Nodes)
                {
                    if (item.PropList.ContainsKey(propCommand.SelectValue)
                        && !string.IsNullOrWhiteSpace(item.PropList[propCommand.SelectValue]))
                    {
                        InsertProps(propCommand.PropertyName, item.PropList[propCommand.SelectValue], item, propCommand.PropType);
                        result++;
                    }
                    else
                    {
                        string prop = GetWriteProp(propCommand.SelectValue, item);
                        InsertProps(propCommand.PropertyName, prop, item, propCommand.PropType);
                        result++;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// 属性插入
        /// </summary>
        /// <param name="propKey"></param>
        /// <param name="propValue"></param>
        /// <param name="treeModel"></param>
        /// <param name="type"></param>
        static void InsertProps(string propKey, string propValue, TreeModel treeModel, PropType type)
        {
            ISldWorks iApp = SwAddinGlobal.SldWorksApp;
            IModelDoc2 doc = iApp.IActiveDoc2;
            if (iApp == null)
            {
                return;
            }
            // Opens the node's own file. Custom writes a document-level custom property; any other
            // type writes to the node's ConfigName configuration.
            IModelDoc2 modelDoc = SwHelper.OpenDoc6(iApp, treeModel.FilePath);
            if (type == PropType.Custom)
            {
                SwHelper.AddCusProps(modelDoc, propKey, propValue);
            }
            else
            {
                SwHelper.AddAttribute(modelDoc, treeModel.ConfigName, propKey, propValue);
            }
        }

        /// <summary>
        /// GetWriteProp
        /// </summary>
        /// <param name="key"></param>
        /// <param name="treeModel"></param>
        /// <returns></returns>
        static string GetWriteProp(string key, TreeModel treeModel)
        {
            ISldWorks iApp = SwAddinGlobal.SldWorksApp;
            IModelDoc2 doc = iApp.IActiveDoc2;
            string val = "";
            // Derives a value from the selection name. Keys that need geometry or summary data
            // open the node's file first; keys answered from the node itself do not. Any key not
            // listed, as well as "$总重" and "$数量小计", yields an empty string.
            switch (key)
            {
                case "文件名中的代号":
                    // The pattern matches runs of characters that are neither in the range 一 to 龥
                    // nor parentheses; GetRexString applies it to the node's Name.
                    val = RegularTools.GetRexString(treeModel.Name, "[^(一-龥)]+");
                    break;
                case "文件名中的名称":
                    // The first alternative matches a leading run of characters in 一 to 龥. The
                    // second matches a run of non-space characters that ends at the last character
                    // of the name.
                    val = RegularTools.GetRexString(treeModel.Name, "(^[一-龥]+)|[(一-龥)+\\S+]+.$");
                    break;
                case "单重":
                    doc = SwHelper.OpenDoc6(iApp, treeModel.FilePath);
                    val = SwHelper.GetModelMass(doc).ToString();
                    break;
                case "材料":
                    doc = SwHelper.OpenDoc6(iApp, treeModel.FilePath);
                    val = SwHelper.GetModelMaterial(doc, treeModel.ConfigName).ToString();
                    break;
                case "密度":
                    doc = SwHelper.OpenDoc6(iApp, treeModel.FilePath);
                    val = SwHelper.GetModelDensity(doc).ToString();
                    break;
                case "体积":
                    doc = SwHelper.OpenDoc6(iApp, treeModel.FilePath);
                    val = SwHelper.GetModelVolume(doc).ToString();
                    break;
                case "表面积":
                    doc = SwHelper.OpenDoc6(iApp, treeModel.FilePath);
                    val = SwHelper.GetModelSurfaceArea(doc).ToString();
                    break;
                case "配置名":
                    val = treeModel.ConfigName;
                    break;
                case "短日期":
                    // Uses the current date at write time, formatted with the current culture's
                    // short date pattern, not any date stored in the file.
                    val = System.DateTime.Now.ToShortDateString();
                    break;
                case "作者":
                    doc = SwHelper.OpenDoc6(iApp, treeModel.FilePath);
                    val = doc.SummaryInfo[(int)swSummInfoField_e.swSumInfoAuthor];
                    break;
                case "标题":
                    doc = SwHelper.OpenDoc6(iApp, treeModel.FilePath);
                    val = doc.SummaryInfo[(int)swSummInfoField_e.swSumInfoTitle];
                    break;
                case "创建时间":
                    doc = SwHelper.OpenDoc6(iApp, treeModel.FilePath);
                    val = doc.SummaryInfo[(int)swSummInfoField_e.swSumInfoCreateDate];
                    break;
                case "最后修改时间":
                    doc = SwHelper.OpenDoc6(iApp, treeModel.FilePath);
                    val = doc.SummaryInfo[(int)swSummInfoField_e.swSumInfoSaveDate];
                    break;
                case "$单重":
                    doc = SwHelper.OpenDoc6(iApp, treeModel.FilePath);
                    val = SwHelper.GetModelMass(doc).ToString();
                    break;
                case "$总重":
                    val = "";
                    break;
                case "$数量小计":
                    val = "";
                    break;
                case "$包络尺寸":
                    doc = SwHelper.OpenDoc6(iApp, treeModel.FilePath);
                    double[] box = SwHelper.GetModelBox(doc);
                    // Writes the three box values in the order GetModelBox returns them, joined by
                    // x. For example, {0.2, 0.05, 0.1} gives 0.2x0.05x0.1. Unlike GetAttributes
                    // without XIsLenth, this path never sorts them.
                    val = string.Format("{0}x{1}x{2}", box[0], box[1], box[2]);
                    break;
                case "$路径":
                    val = treeModel.FilePath;
                    break;
                case "$文件名":
                    val = treeModel.Name;
                    break;
                case "$材质":
                    doc = SwHelper.OpenDoc6(iApp, treeModel.FilePath);
                    val = SwHelper.GetModelMaterial(doc, treeModel.ConfigName).ToString();
                    break;

            }
            return val;
        }

        /// <summary>
        /// 打开一个模型
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static void OpenSwFile(string filePath)
        {
            // A missing file is ignored silently and nothing is activated; GetDataByMenu then skips
            // the file.
            if (!File.Exists(filePath))
            {
                return;
            }
            ISldWorks iApp = SwAddinGlobal.SldWorksApp;
            if (iApp == null)
            {
                // Without a running SolidWorks instance the call fails with an exception, unlike a
                // missing file, which returns quietly.
                throw new Exception("当前没有正在运行的SolidWorks进程，无法打开指定的文件！");
            }

            IModelDoc2 doc = SwHelper.OpenDoc6(iApp, filePath);
            int error = 0;
            // When the file cannot be opened nothing is activated, so GetDataByMenu sees another
            // active document and skips this file.
            if (doc == null)
            {
                return;
            }
            doc.Visible = true;
            // Makes the opened document visible and active by title, so the next read of
            // IActiveDoc2 by the caller returns it.
            iApp.ActivateDoc2(doc.GetTitle(), false, ref error);
            // Drawings keep their current sheet view. Parts and assemblies are turned to the named
            // view "*等轴测" with swIsometricView and zoomed to fit.
            if (doc != null && (doc.GetType() != (int)swDocumentTypes_e.swDocDRAWING))
            {
                doc.ShowNamedView2("*等轴测", (int)swStandardViews_e.swIsometricView);
                doc.ViewZoomtofit2();
            }
        }

        /// <summary>
        /// 获取装配体中的数据
        /// </summary>
        /// <returns></returns>
        public static List<TreeModel> LoadResource()
        {
            //获取当前打开的模型
            var mainModel = GetActiveModel();
            //完成后按层级顺序写入树控件的数据集中
            startResult.Clear();
            // Flattens the tree in depth-first order, so each node is followed by its whole
            // subtree. The root gets Index 1, Level 0 and an empty ParentKey.
            GetTreeModel(mainModel, 1, 0);
            return startResult;
        }

        /// <summary>
        /// 获得当前打开的模型
        /// </summary>
        /// <returns></returns>
        public static TreeModel GetActiveModel()
        {
            // Reads ActiveDoc directly, so a document must be open. The root node carries that
            // document's path and active configuration.
            IModelDoc2 model = SwAddinGlobal.SldWorksApp.ActiveDoc;
            string configName = model.IGetActiveConfiguration().Name;
            TreeModel treeModel = new TreeModel
            {
                FilePath = model.GetPathName(),
                ConfigName = configName,
            };
            if (model.GetType() == (int)swDocumentTypes_e.swDocASSEMBLY)
            {
                // Turns off the resolve-quickly-and-silently user preference. Then, when at least
                // one component is lightweight, it resolves them all at once before the components
                // are scanned.
                SwAddinGlobal.SldWorksApp.SetUserPreferenceToggle((int)swUserPreferenceToggle_e.swResolveQuicklyAndSilently, false);
                AssemblyDoc ass_model = (AssemblyDoc)model;
                if (ass_model.GetLightWeightComponentCount() != 0)
                {
                    ass_model.ResolveAllLightWeightComponents(false);
                }

                // Only assemblies get children. A part returns with subModel null, which ends
                // GetTreeModel's recursion at the root.
                GetModelComponents(model, treeModel);
            }
            return treeModel;
        }

        /// <summary>
        /// 获取父级模型下的所有子级模型
        /// 禁用各种模式
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="parentModel"></param>
        static void GetModelComponents(IModelDoc2 parent, TreeModel parentModel)
        {
            // The true argument limits the scan to direct children. Deeper levels come from the
            // recursion in AddComponentNode.
            object[] components = ((AssemblyDoc)parent).GetComponents(true);
            // Starts an empty child list sized for the direct components. AddComponentNode merges
            // repeated instances into one entry, so the final count can be smaller.
            parentModel.subModel = new List<TreeModel>(components.Length);
            foreach (Component2 component in components)
            {
                // Lightweight, suppressed and fully lightweight components are set to fully
                // resolved before AddComponentNode reads their model document and children.
                // Components in any other state are read as they are.
                var suppressed_state = (swComponentSuppressionState_e)component.GetSuppression();
                bool loaded = false;
                if (suppressed_state == swComponentSuppressionState_e.swComponentLightweight
                    || suppressed_state == swComponentSuppressionState_e.swComponentSuppressed
                    || suppressed_state == swComponentSuppressionState_e.swComponentFullyLightweight)
                {
                    loaded = true;
                    component.SetSuppression((int)swComponentSuppressionState_e.swComponentFullyResolved);

                    AddComponentNode(component, parentModel);
                }
                else
                {
                    AddComponentNode(component, parentModel);
                }
                if (loaded)
                {
                    // The component was forced to fully resolved only so its data could be read.
                    // The state captured before that change is put back now that it has been read.
                    component.SetSuppression((int)suppressed_state);
                }
            }
        }

        /// <summary>
        /// 初始化组件
        /// </summary>
        static void AddComponentNode(Component2 component, TreeModel parentModel)
        {
            var modelDoc = (ModelDoc2)component.IGetModelDoc();
            var child_path = component.GetPathName();
            var child_config = component.ReferencedConfiguration;
            // Siblings with the same file path and referenced configuration, compared ignoring
            // case, collapse into one entry. For example, three instances of bolt.sldprt in
            // configuration Default under one assembly give one child whose RefCount is raised
            // twice.
            var childModel = parentModel.subModel.FirstOrDefault(x =>
        x.FilePath.Equals(child_path, StringComparison.CurrentCultureIgnoreCase)
        && x.ConfigName.Equals(child_config, StringComparison.CurrentCultureIgnoreCase));
            if (childModel == null)
            {
                childModel = new TreeModel
                {
                    FilePath = child_path,
                    ConfigName = child_config
                };
                parentModel.subModel.Add(childModel);
                // Only a newly created assembly entry is scanned, so a repeated subassembly's
                // children are read once, from its first instance. A null model document leaves
                // the entry without children.
                if (modelDoc != null && modelDoc.GetType() == (int)swDocumentTypes_e.swDocASSEMBLY)
                {
                    GetModelComponents(modelDoc, childModel);
                }
            }
            else
            {
                // A repeat only raises the count; its own children are not scanned again.
                childModel.RefCount++;
            }
        }

        /// <summary>
        /// 获取集合结果
        /// </summary>
        /// <param name="drawModel"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        static void GetTreeModel(TreeModel drawModel, int index, int level, string parentKey = "")
        {
            if (drawModel == null)
            {
                return;
            }
            TreeModel treeModel = new TreeModel();
            // Each flattened node gets a fresh GUID Key, and its children receive it as ParentKey,
            // so the flat list can be regrouped without the nested subModel lists.
            treeModel.Key = Guid.NewGuid().ToString();
            treeModel.ParentKey = parentKey;
            treeModel.Index = index;
            treeModel.Name = Path.GetFileNameWithoutExtension(drawModel.FilePath);
            treeModel.Type = Path.GetExtension(drawModel.FilePath);
            treeModel.ConfigName = drawModel.ConfigName;
            treeModel.RefCount = drawModel.RefCount;
            treeModel.FilePath = drawModel.FilePath;
            treeModel.Level = level;
            // Seeds PropList with the configuration, file name and path under the same "$" names
            // that GetAttributes uses, so these rows carry them without reading any document.
            treeModel.PropList.Add("$配置名", treeModel.ConfigName);
            treeModel.PropList.Add("$文件名", Path.GetFileNameWithoutExtension(drawModel.FilePath));
            treeModel.PropList.Add("$路径", drawModel.FilePath);
            startResult.Add(treeModel);

            if (drawModel.subModel == null)
            {
                return;
            }
            // Children are one level deeper and numbered from 1 in subModel order, whatever the
            // parent's own Index is.
            level += 1;
            index = 1;
            foreach (var item in drawModel.subModel)
            {
                GetTreeModel(item, index, level, treeModel.Key);

                index += 1;
            }
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns></returns>
        public static List<TreeModel> RefreshData(LoadConfig config)
        {
            try
            {
                //api加载数据
                List<TreeModel> data = GetData(config);
                //导出过滤级别
                if (config.IsIgnoreAssembly)
                {
                    // Each filter removes only the flagged rows. Their children keep a ParentKey
                    // that no longer matches any Key, so GetRoots later treats them as roots. With
                    // IsIgnoreAssembly, for example, the root assembly and every subassembly are
                    // removed and their parts become roots. LoopTree merges those only when name,
                    // configuration and former ParentKey all match.
                    data = data.Where(c => c.IsAssembly == false).ToList();
                }
                if (config.IsIgnoreMirrorPart)
                {
                    data = data.Where(c => c.IsMirrorPart == false).ToList();
                }
                if (config.IsIgnoreZipPart)
                {
                    data = data.Where(c => c.IsZipPart == false).ToList();
                }
                if (config.IsIgnoreNotInDetail)
                {
                    data = data.Where(c => c.IsNotInDetail == false).ToList();
                }
                if (config.IsIgnoreSpeedPak)
                {
                    data = data.Where(c => c.IsSpeedPak == false).ToList();
                }
                if (config.IsIgnoreHidden)
                {
                    data = data.Where(c => c.IsHidden == false).ToList();
                }
                if (config.IsIgnoreEnveloped)
                {
                    data = data.Where(c => c.IsEnveloped == false).ToList();
                }
                if (config.IsIgnoreStandardPart)
                {
                    // Standard parts are the rows whose file name contains GB, as set by the
                    // component overload of GetTreeModel.
                    data = data.Where(c => c.IsStandardPart == false).ToList();
                } //过滤掉标准件
                List<TreeModel> result = new List<TreeModel>();
                // Rebuilds the list from the roots down, merging siblings with the same name and
                // configuration and adding to their RefCount. The result holds the row objects
                // from data itself, so the Index changes below apply to them.
                LoopTree(result, "", data);
                // Filtering and merging leave gaps in Index, so each group of siblings sharing a
                // ParentKey is renumbered from 1 in list order. For example, children numbered 1,
                // 2, 3 with 2 removed become 1 and 2.
                List<string> lstParent = result.Select(c => c.ParentKey).Distinct().ToList();
                lstParent.ForEach(c =>
                {
                    List<TreeModel> lstTms = result.Where(d => d.ParentKey == c).ToList();
                    int index = 1;
                    lstTms.ForEach(d =>
                    {
                        d.Index = index;
                        index++;
                    });
                });
                return result;
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported as null, which GetDataByMenu treats as no
                // rows. This includes a null list from GetData reaching the filters or LoopTree.
                AddLog(ex);
                return null;
            }
        }

        /// <summary>
        /// 加载所有开启部件数据
        /// </summary>
        static List<TreeModel> GetData(LoadConfig config)
        {
            try
            {
                List<TreeModel> result = new List<TreeModel>();
                var modelDoc2 = (IModelDoc2)SwAddinGlobal.SldWorksApp.ActiveDoc;
                // When a drawing is active, its rows describe the model it shows. The second entry
                // of the first sheet's view list is taken as a view, and the document it
                // references replaces the drawing.
                if (modelDoc2.GetType() == (int)swDocumentTypes_e.swDocDRAWING)
                {
                    var swDrawDoc = (IDrawingDoc)modelDoc2;
                    object[] allViews = swDrawDoc.GetViews();
                    object[] oneSheetView = (object[])allViews[0];
                    View SwView = (View)oneSheetView[1];
                    modelDoc2 = SwView.ReferencedDocument;
                }
                // The null-conditional calls leave the configuration name and path null when no
                // model was found, instead of throwing here.
                var configName = modelDoc2?.ConfigurationManager.ActiveConfiguration.Name;
                TreeModel treeModel = new TreeModel();
                treeModel.ConfigName = configName;
                treeModel.FilePath = modelDoc2?.GetPathName();
                treeModel.Index = 1;
                treeModel.IsAssembly = false;
                treeModel.Name = Path.GetFileNameWithoutExtension(treeModel.FilePath);
                treeModel.Key = Guid.NewGuid().ToString("D");
                // The root row has Index 1 and an empty ParentKey. GetRoots recognises it as a
                // root because no row's Key is empty.
                treeModel.ParentKey = "";
                treeModel.PropList = GetAttributes(modelDoc2, configName, config);
                result.Add(treeModel);
                // A part is one row unless it has cut lists. Without cut lists, "$是否钣金件" is set to
                // 否. With cut lists and IsReadWedPartProp, it is set to 是 and one row is added per
                // cut list. With cut lists but without that option, PropList gets no "$是否钣金件"
                // entry, since GetAttributes does not compute that name.
                if (modelDoc2 == null || modelDoc2.GetType() != (int)swDocumentTypes_e.swDocASSEMBLY)
                {
                    if (SwHelper.GetCutLists(modelDoc2) == null || SwHelper.GetCutLists(modelDoc2).Count == 0)
                    {
                        if (config.Properties.Contains("$是否钣金件"))
                        {
                            treeModel.PropList["$是否钣金件"] = "否";
                        }
                    }
                    else if (SwHelper.GetCutLists(modelDoc2).Count > 0)
                    {
                        // 是钣金件
                        if (config.IsReadWedPartProp)
                        {
                            if (config.Properties.Contains("$是否钣金件"))
                            {
                                treeModel.PropList["$是否钣金件"] = "是";
                            }
                            LoadSheetMetal(modelDoc2, config, treeModel, result);
                        }
                    }
                    return result;
                }
                // Assemblies are marked as not sheet metal. Lightweight components are resolved
                // before GetChildData walks the components level by level, starting at Level 1.
                treeModel.IsAssembly = true;
                if (config.Properties.Contains("$是否钣金件"))
                {
                    treeModel.PropList["$是否钣金件"] = "否";
                }
                SwAddinGlobal.SldWorksApp.SetUserPreferenceToggle((int)swUserPreferenceToggle_e.swResolveQuicklyAndSilently, false);
                AssemblyDoc ass_model = (AssemblyDoc)modelDoc2;
                if (ass_model.GetLightWeightComponentCount() != 0)
                {
                    ass_model.ResolveAllLightWeightComponents(false);
                }
                GetChildData(result, treeModel, modelDoc2, 1, config);
                return result;
            }
            catch (System.Exception ex)
            {
                AddLog(ex);
                return null;
            }
        }

        /// <summary>
        /// 获取子级数据
        /// </summary>
        /// <param name="result"></param>
        /// <param name="parent"></param>
        /// <param name="parentDoc"></param>
        static void GetChildData(List<TreeModel> result, TreeModel parent, IModelDoc2 parentDoc, int level, LoadConfig config)
        {
            try
            {
                // Direct components only. GetChildData calls itself for each child assembly with
                // level + 1, so a component's row is added before the rows of its descendants.
                object[] components = ((AssemblyDoc)parentDoc).GetComponents(true);
                if (components == null) return;
                // Index counts siblings under this parent only, starting at 1, in the order
                // GetComponents returns them.
                int index = 1;
                foreach (Component2 component in components)
                {
                    var suppressed_state = (swComponentSuppressionState_e)component.GetSuppression();
                    bool loaded = false;
                    if (suppressed_state == swComponentSuppressionState_e.swComponentLightweight
                                    || suppressed_state == swComponentSuppressionState_e.swComponentSuppressed
                                    || suppressed_state == swComponentSuppressionState_e.swComponentFullyLightweight)
                    {
                        loaded = true;
                        component.SetSuppression((int)swComponentSuppressionState_e.swComponentFullyResolved);
                        // GetTreeModel appends this component's cut-list rows to result before it
                        // returns, so those rows come before the component's own row. LoopTree
                        // later regroups them by ParentKey.
                        TreeModel compTreeModel = GetTreeModel(component, parent.Key, index, level,
                            config, result);
                        // Only the suppressed state counts here. A component that was lightweight
                        // or fully lightweight on entry gets IsZipPart false.
                        compTreeModel.IsZipPart = suppressed_state == swComponentSuppressionState_e.swComponentSuppressed;
                        result.Add(compTreeModel);
                        index++;
                        if (compTreeModel.IsAssembly)
                        {
                            if (config.Properties.Contains("$是否钣金件"))
                            {
                                compTreeModel.PropList["$是否钣金件"] = "否";
                            }
                            // The recursion reads the child's own document. Its rows are appended
                            // after the child's row and before the next sibling's.
                            GetChildData(result, compTreeModel, component.IGetModelDoc(), level + 1, config);
                        }
                    }
                    else
                    {
                        component.SetSuppression((int)swComponentSuppressionState_e.swComponentFullyResolved);
                        TreeModel compTreeModel =
                            GetTreeModel(component, parent.Key, index, level, config, result);
                        result.Add(compTreeModel);
                        index++;
                        if (compTreeModel.IsAssembly)
                        {
                            if (config.Properties.Contains("$是否钣金件"))
                            {
                                compTreeModel.PropList["$是否钣金件"] = "否";
                            }
                            GetChildData(result, compTreeModel, component.IGetModelDoc(), level + 1, config);
                        }
                    }
                    if (loaded)
                    {
                        // This restore runs only for components that were lightweight or
                        // suppressed on entry, once they have been read. Components already
                        // resolved keep the fully resolved state set above.
                        component.SetSuppression((int)suppressed_state);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the scan of this parent's remaining components. Rows already
                // added stay in result, and the calling level continues with its next component.
                AddLog(ex);
                return;
            }
        }

        static TreeModel GetTreeModel(Component2 component, string parentKey, int index, int level, LoadConfig config, List<TreeModel> modelList)
        {
            // Builds one row per component instance with RefCount 1; LoopTree later adds up
            // repeats. A component whose model document is null gets no SpeedPak flag or
            // properties from it.
            ModelDoc2 modelDoc2 = (ModelDoc2)component.IGetModelDoc();
            string configName = component.ReferencedConfiguration;
            TreeModel model = new TreeModel();
            model.ConfigName = configName;
            model.FilePath = component.GetPathName();
            model.Index = index;
            model.Level = level;
            model.IsAssembly = modelDoc2 != null && modelDoc2.GetType() == (int)swDocumentTypes_e.swDocASSEMBLY;
            // The filter flags used by RefreshData are read from this component instance, so two
            // instances of one file can differ, for example one hidden and one shown.
            model.IsEnveloped = component.IsEnvelope();
            model.IsHidden = component.IsHidden(true);
            model.IsMirrorPart = component.IsMirrored();
            model.IsNotInDetail = component.ExcludeFromBOM;
            // Standard parts are recognised only by name: the upper-cased file name must contain
            // GB, so gb5783-m8x20 counts as one.
            model.IsStandardPart = Path.GetFileNameWithoutExtension(component.GetPathName()).ToUpper().Contains("GB");
            // IsZipPart mirrors the component's suppressed state; GetChildData sets it from the
            // state before it resolved the component.
            model.IsZipPart = component.IsSuppressed();
            model.Key = Guid.NewGuid().ToString("D");
            model.ParentKey = parentKey;
            model.Name = Path.GetFileNameWithoutExtension(component.GetPathName());
            model.RefCount = 1;
            if (modelDoc2 != null)
            {
                // SpeedPak is read from the active configuration of the component's document,
                // while properties are read for the referenced configuration.
                model.IsSpeedPak = modelDoc2.IGetActiveConfiguration().IsSpeedPak();
                model.PropList = GetAttributes(modelDoc2, configName, config);
            }

            // Cut-list rows are added only for non-assemblies with cut lists, and only when
            // IsReadWedPartProp is set. They are appended to modelList, the caller's result list,
            // and point to this row by its Key.
            if (modelDoc2 == null || modelDoc2.GetType() != (int)swDocumentTypes_e.swDocASSEMBLY)
            {
                if (SwHelper.GetCutLists(modelDoc2) == null || SwHelper.GetCutLists(modelDoc2).Count == 0)
                {
                    if (config.Properties.Contains("$是否钣金件"))
                    {
                        model.PropList["$是否钣金件"] = "否";
                    }
                }
                else if (SwHelper.GetCutLists(modelDoc2).Count > 0 && config.IsReadWedPartProp)
                {
                    if (config.Properties.Contains("$是否钣金件"))
                    {
                        model.PropList["$是否钣金件"] = "是";
                    }
                    LoadSheetMetal(modelDoc2, config, model, modelList);
                }
            }
            return model;
        }
        /// <summary>
        /// 树结构转平结构
        /// </summary>
        /// <param name="result"></param>
        /// <param name="ParentKey"></param>
        /// <param name="data"></param>
        static void LoopTree(List<TreeModel> result, string ParentKey, List<TreeModel> data)
        {

            List<TreeModel> lstChildTms;
            if (ParentKey == "")
            {
                // GetRoots returns the top row plus any rows whose parent was filtered out.
                lstChildTms = GetRoots(data);
                // With more than one root, the roots are merged by name, configuration and parent
                // key, then the children of each kept root are added as below.
                if (lstChildTms.Count > 1)
                {
                    lstChildTms.ForEach(item =>
                    {
                        if (result.Any(d => d.ConfigName == item.ConfigName && d.ParentKey == item.ParentKey && d.Name == item.Name))
                        {
                            TreeModel treeModel = result.First(d => d.ConfigName == item.ConfigName && d.ParentKey == item.ParentKey && d.Name == item.Name);
                            treeModel.RefCount++;
                        }
                        else
                        {
                            result.Add(item);
                        }
                    });
                    // Takes a snapshot with ToList, because the recursive calls append to result
                    // while it is being walked. At this point result holds only the kept roots.
                    result.ToList().ForEach(p => LoopTree(result, p.Key, data));
                    return;
                }
            }
            else
            {
                // Children are found by the parent's Key among all rows in data, wherever they sit
                // in that list.
                lstChildTms = data.Where(c => c.ParentKey == ParentKey).ToList();
            }

            lstChildTms.ForEach(c =>
            {
                // A sibling with the same ParentKey, ConfigName and Name as a row already kept is
                // dropped and adds one to that row's RefCount. Its own children are never visited,
                // because only kept rows are expanded below. For example, two instances of
                // sub.sldasm in Default become one row with RefCount 2, listing the first
                // instance's children once.
                if (result.Any(d => d.ParentKey == ParentKey && d.ConfigName == c.ConfigName && d.Name == c.Name))
                {
                    TreeModel treeModel = result.First(d => d.ParentKey == ParentKey && d.ConfigName == c.ConfigName && d.Name == c.Name);
                    treeModel.RefCount++;
                }
                else
                {
                    result.Add(c);
                }
            });

            // All siblings are appended before any of their descendants, and then each kept
            // sibling is expanded in turn. The final list therefore keeps siblings together
            // instead of following depth-first order.
            List<TreeModel> lst = result.Where(c => c.ParentKey == ParentKey).ToList();
            lst.ForEach(p =>
            {
                LoopTree(result, p.Key, data);
            });

        }

        /// <summary>
        /// 获取父级数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        static List<TreeModel> GetRoots(List<TreeModel> data)
        {
            List<TreeModel> result = new List<TreeModel>();
            data.ForEach(c =>
            {
                // A row is a root when no row in data has a Key equal to its ParentKey, for
                // example the top row with ParentKey "" or a row whose parent was removed by a
                // filter. The check compares every pair of rows, so its cost grows with the square
                // of the row count.
                if (data.All(d => d.Key != c.ParentKey)) result.Add(c);
            });
            return result;
        }

        /// <summary>
        /// 根据选项加载属性内容
        /// </summary>
        /// <param name="doc2"></param>
        /// <param name="configName"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        private static Dictionary<string, string> GetAttributes(IModelDoc2 doc2, string configName, LoadConfig config)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            // Values are first read according to ReadType. List matches none of these three
            // branches, so in that mode the dictionary is still empty when the configured names
            // are processed.
            if (config.ReadType == ReadPropType.ConfigurationSpecific)
            {
                Dictionary<string, string> configProps = SwHelper.GetAttribute(doc2, configName);
                if (configProps != null)
                {
                    foreach (var item in configProps)
                    {
                        if (!result.Keys.Contains(item.Key))
                        {
                            result.Add(item.Key, item.Value);
                        }
                    }
                }
            }
            if (config.ReadType == ReadPropType.Custom)
            {
                Dictionary<string, string> customProps = SwHelper.GetCustomProp(doc2);
                // As in the Both branch, a model without custom properties (null) adds none.
                foreach (var item in customProps ?? new Dictionary<string, string>())
                {
                    if (!result.Keys.Contains(item.Key))
                    {
                        result.Add(item.Key, item.Value);
                    }
                }
            }
            // Both reads the configuration-specific properties first. When a name exists in both
            // places, the configuration value is kept and the custom one is skipped.
            if (config.ReadType == ReadPropType.Both)
            {
                Dictionary<string, string> configProps = SwHelper.GetAttribute(doc2, configName);
                if (configProps != null)
                {
                    foreach (var item in configProps)
                    {
                        if (!result.Keys.Contains(item.Key))
                        {
                            result.Add(item.Key, item.Value);
                        }
                    }
                }
                Dictionary<string, string> customProps = SwHelper.GetCustomProp(doc2);
                if (customProps != null)
                {
                    foreach (var item in customProps)
                    {
                        if (!result.Keys.Contains(item.Key))
                        {
                            result.Add(item.Key, item.Value);
                        }
                    }
                }
            }

            // Each configured name is then filled in. A name without "$" is a file property; a
            // name with "$" is computed from the model, and unknown "$" names add nothing. A name
            // listed twice, or a "$" name that already came back as a file property, makes Add
            // throw; the exception reaches the caller's catch.
            config.Properties.ForEach(c =>
            {
                if (!c.StartsWith("$"))
                {
                    // Both only makes sure the name exists, using an empty value when neither
                    // store had it.
                    if (config.ReadType == ReadPropType.Both)
                    {
                        if (!result.Keys.Contains(c))
                        {
                            result.Add(c, "");
                        }
                    }
                    else if (config.ReadType == ReadPropType.ConfigurationSpecific)
                    {
                        // ConfigurationSpecific keeps a value already read. Otherwise it falls
                        // back to GetPropValue without a configuration and stores empty text when
                        // that gives null.
                        if (result.Keys.Contains(c))
                        {
                            return;
                        }

                        var propValue = SwHelper.GetPropValue(doc2, c);
                        result.Add(c, propValue ?? "");

                    }
                    else if (config.ReadType == ReadPropType.Custom)
                    {
                        // Custom looks the name up with the configuration name and lets a
                        // non-empty result overwrite the value read above. An empty result leaves
                        // the earlier value, or no entry at all.
                        var propValue = SwHelper.GetPropValue(doc2, c, configName);
                        if (!string.IsNullOrEmpty(propValue))
                        {
                            if (result.Keys.Contains(c))
                            {
                                result[c] = propValue;
                            }
                            else
                            {
                                result.Add(c, propValue);
                            }
                        }
                    }
                    else if (config.ReadType == ReadPropType.List)
                    {
                        // List tries the lookup with the configuration name first and falls back
                        // to the lookup without it only on null. An empty string from the first
                        // lookup is kept.
                        var propValue = SwHelper.GetPropValue(doc2, c, configName);
                        if (propValue != null)
                        {
                            result.Add(c, propValue);
                        }
                        else
                        {
                            propValue = SwHelper.GetPropValue(doc2, c);
                            result.Add(c, propValue ?? "");
                        }
                    }
                }

                else
                {
                    var temp = new Dictionary<string, string>();

                    // The bounding box is read for every "$" name. modelBox holds the same three
                    // values sorted from largest to smallest, so {0.05, 0.2, 0.1} becomes {0.2,
                    // 0.1, 0.05}. XIsLenth keeps the order GetModelBox returns; otherwise the
                    // sorted order is reported.
                    double[] box = SwHelper.GetModelBox(doc2);
                    double[] modelBox = box?.ToList().OrderByDescending(s => s).ToArray();
                    switch (c)
                    {
                        case "$文件名":
                            result.Add(c, Path.GetFileNameWithoutExtension(doc2.GetPathName()));
                            break;
                        case "$文件名中的代号":
                            // Same pattern as in GetWriteProp, applied here to the file name
                            // without its extension.
                            result.Add(c, RegularTools.GetRexString(Path.GetFileNameWithoutExtension(doc2.GetPathName()), "[^(一-龥)]+"));
                            break;
                        case "$文件名中的名称":
                            result.Add(c, RegularTools.GetRexString(Path.GetFileNameWithoutExtension(doc2.GetPathName()), "(^[一-龥]+)|[(一-龥)+\\S+]+.$"));
                            break;
                        case "$路径":
                            result.Add(c, doc2.GetPathName());
                            break;
                        case "$配置名":
                            result.Add(c, configName);
                            break;
                        case "$材质":
                            result.Add(c, SwHelper.GetModelMaterial(doc2, configName));
                            break;
                        case "$单重":
                            result.Add(c, SwHelper.GetModelMass(doc2).ToString());
                            break;
                        case "$表面积":
                            result.Add(c, SwHelper.GetModelSurfaceArea(doc2).ToString());
                            break;
                        case "$体积":
                            result.Add(c, SwHelper.GetModelVolume(doc2).ToString());
                            break;
                        case "$包络尺寸":
                            // A null box gives empty values here and in the length, width and
                            // height cases.
                            if (box == null)
                            {
                                result.Add(c, "");
                            }
                            else
                            {
                                if (config.XIsLenth)
                                {
                                    result.Add(c, $"{box[0]}x{box[1]}x{box[2]}");
                                }
                                else
                                {
                                    result.Add(c, $"{modelBox[0]}x{modelBox[1]}x{modelBox[2]}");
                                }
                            }
                            break;
                        // "$长", "$宽" and "$高" are entries 0, 1 and 2 of the chosen array. Without
                        // XIsLenth they are the largest, middle and smallest values.
                        case "$长":
                            if (config.XIsLenth)
                            {
                                result.Add(c, box?[0].ToString() ?? "");
                            }
                            else
                            {
                                result.Add(c, modelBox?[0].ToString() ?? "");
                            }
                            break;
                        case "$宽":
                            if (config.XIsLenth)
                            {
                                result.Add(c, box?[1].ToString() ?? "");
                            }
                            else
                            {
                                result.Add(c, modelBox?[1].ToString() ?? "");
                            }
                            break;
                        case "$高":
                            if (config.XIsLenth)
                            {
                                result.Add(c, box?[2].ToString() ?? "");
                            }
                            else
                            {
                                result.Add(c, modelBox?[2].ToString() ?? "");
                            }
                            break;
                        case "$纸张大小":
                            // The drawing path is the model's folder and name with .SLDDRW. The
                            // drawing is opened to read its sheet size and then closed, unless the
                            // user already had it open.
                            string dwgFilePath = System.IO.Path.GetDirectoryName(doc2.GetPathName()) + "\\" + System.IO.Path.GetFileNameWithoutExtension(doc2.GetPathName()) + ".SLDDRW";

                            //获得图纸纸张大小
                            if (File.Exists(dwgFilePath))
                            {
                                var sld = (SldWorks)SwAddinGlobal.SldWorksApp;
                                // The lookup must come before OpenDoc6, because after the drawing
                                // is opened it would always be found open.
                                var openedDoc = sld.IGetOpenDocumentByName2(dwgFilePath);
                                var drawModelDoc = SwHelper.OpenDoc6(sld, dwgFilePath);
                                result.Add(c, SwHelper.GetDwgSize(drawModelDoc));
                                if (openedDoc == null)
                                {
                                    sld.CloseDoc(dwgFilePath);
                                }
                            }
                            else
                            {
                                // With no drawing beside the model, the size is empty text rather
                                // than a missing entry.
                                result.Add(c, "");
                            }
                            break;
                        case "$三维截图":
                        case "$正视图":
                        case "$前视图":
                        case "$后视图":
                        case "$左视图":
                        case "$右视图":
                        case "$上视图":
                        case "$下视图":
                            // The row stores the string that ScreenShot returns for this view
                            // name.
                            string key = doc2.GetPathName() + "-" + c;
                            if (!temp.Keys.Contains(key)) temp.Add(key, ScreenShot(doc2, c, config));
                            result.Add(c, temp[key]);
                            break;
                        default: break;
                    }
                }
            });
            return result;
        }
        private static string GetCompPic(IModelDoc2 doc, string propName, string picDirectory)
        {
            string str = "";
            // Maps each screenshot property name to its SwHelper capture method and returns that
            // method's string. Any other name returns an empty string.
            switch (propName)
            {
                case "$三维截图":
                    str = SwHelper.PanoramaShot(doc, picDirectory);
                    break;
                case "$正视图":
                    str = SwHelper.VerticalShot(doc, picDirectory);
                    break;
                case "$前视图":
                    str = SwHelper.FrontShot(doc, picDirectory);
                    break;
                case "$后视图":
                    str = SwHelper.BackShot(doc, picDirectory);
                    break;
                case "$左视图":
                    str = SwHelper.LeftShot(doc, picDirectory);
                    break;
                case "$右视图":
                    str = SwHelper.RightShot(doc, picDirectory);
                    break;
                case "$上视图":
                    str = SwHelper.UpperShot(doc, picDirectory);
                    break;
                case "$下视图":
                    str = SwHelper.LowerShot(doc, picDirectory);
                    break;
            }
            return str;
        }


        /// <summary>
        /// 零件的截图
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="prop"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        private static string ScreenShot(IModelDoc2 doc, string prop, LoadConfig config)
        {
            // config.FilePath is changed on the shared LoadConfig. When it is not an existing
            // folder, the model's folder plus IMG is created and used, and later models in the
            // same load find it existing. For example, a first model at C:\p\a.sldprt sends every
            // later shot to C:\p\IMG.
            if (!Directory.Exists(config.FilePath))
            {
                config.FilePath = System.IO.Path.GetDirectoryName(doc.GetPathName()) + "\\IMG";
                Directory.CreateDirectory(config.FilePath);
            }

            return GetCompPic(doc, prop, config.FilePath);
        }

        /// <summary>
        /// 获取钣金件下的相关信息
        /// </summary>
        /// <param name="modelDoc2"></param>
        /// <param name="config"></param>
        /// <param name="parentModel"></param>
        /// <param name="modelList"></param>
        static void LoadSheetMetal(IModelDoc2 modelDoc2, LoadConfig config, TreeModel parentModel, List<TreeModel> modelList)
        {
            if (modelDoc2 == null)
            {
                return;
            }

            try
            {
                // Each cut-list feature becomes a child row of the part with the same path, type
                // and configuration, one level deeper. RefCount is the number of bodies in that
                // folder, so 4 identical plates give RefCount 4.
                List<IFeature> cutLists = SwHelper.GetCutLists(modelDoc2);
                int index = 1;
                foreach (IFeature feature in cutLists)
                {
                    TreeModel model = new TreeModel
                    {
                        Key = Guid.NewGuid().ToString(),
                        ParentKey = parentModel.Key,
                        Index = index,
                        Name = feature.Name,
                        Type = parentModel.Type,
                        ConfigName = parentModel.ConfigName,
                        RefCount = ((BodyFolder)feature.GetSpecificFeature2()).GetBodyCount(),
                        Level = parentModel.Level + 1,
                        FilePath = parentModel.FilePath,
                        PropList = GetSheetMetalInfo(feature, config, parentModel),
                    };
                    modelList.Add(model);
                    // With IsSaveSubPart, each cut list is also saved as its own part in a folder
                    // named after the model, such as C:\p\a for C:\p\a.sldprt, created when
                    // needed.
                    if (config.IsSaveSubPart)
                    {
                        string fileDir = Path.GetDirectoryName(modelDoc2.GetPathName()) + "\\" + Path.GetFileNameWithoutExtension(modelDoc2.GetPathName());
                        if (!Directory.Exists(fileDir))
                        {
                            Directory.CreateDirectory(fileDir);
                        }
                        ISldWorks iSldWorks = SwAddinGlobal.SldWorksApp;
                        SwHelper.SaveWeldPart(iSldWorks, modelDoc2, fileDir, feature);
                        // The document active right after SaveWeldPart is taken as the saved body
                        // part. When IsWeldPartScreenShot is set, it is captured into
                        // config.FilePath, and then the file named after the feature in fileDir is
                        // closed.
                        var model2 = iSldWorks.IActiveDoc2;
                        if (config.IsWeldPartScreenShot)
                        {
                            model.PropList["$三维截图"] = SwHelper.PanoramaShot(model2, config.FilePath);
                        }
                        iSldWorks.CloseDoc(fileDir + "\\" + feature.Name + ".SLDPRT");
                    }
                }
            }
            catch (System.Exception ex)
            {

                // A failure stops the remaining cut lists of this part. Rows already added stay in
                // modelList, and the caller still adds the part's own row.
                AddLog(ex);
            }
        }

        /// <summary>
        /// 获取钣金数据
        /// </summary>
        /// <param name="feature"></param>
        /// <param name="config"></param>
        /// <param name="parentModel"></param>
        /// <returns></returns>
        static Dictionary<string, string> GetSheetMetalInfo(IFeature feature, LoadConfig config, TreeModel parentModel)
        {
            var model = new Dictionary<string, string>();
            // Without a configuration, no properties are produced.
            if (config == null)
            {
                return model;
            }

            // Every configured name starts with an empty value. Names not handled below, and
            // cut-list properties that are missing, therefore still appear with empty text.
            foreach (var item in config.Properties)
            {
                model.Add(item, "");
            }
            // Cut-list properties are looked up without the "$", so "$钣金厚度" reads "钣金厚度". The
            // combined "$钣金展开长宽高" is set only when length, width and thickness are all present, as
            // length x width x thickness.
            Dictionary<string, string> props = SwHelper.GetCutListProp(feature);

            foreach (var item in config.Properties)
            {
                switch (item)
                {
                    case "$钣金厚度":
                        if (props.ContainsKey(item.Replace("$", "")))
                        {
                            model[item] = props[item.Replace("$", "")];
                        }
                        break;
                    case "$钣金展开长":
                        if (props.ContainsKey("边界框长度"))
                        {
                            model[item] = props["边界框长度"];
                        }
                        break;
                    case "$钣金展开宽":
                        if (props.ContainsKey("边界框宽度"))
                        {
                            model[item] = props["边界框宽度"];
                        }
                        break;
                    case "$钣金展开长宽高":
                        if (props.ContainsKey("边界框长度") && props.ContainsKey("钣金厚度") &&
                            props.ContainsKey("边界框宽度"))
                        {
                            model[item] = props["边界框长度"] + "x" + props["边界框宽度"] + "x" + props["钣金厚度"];
                        }
                        break;
                    case "$外部切割长度":
                        if (props.ContainsKey("切割长度-外部"))
                        {
                            model[item] = props["切割长度-外部"];
                        }
                        break;
                    case "$内部切割长度":
                        if (props.ContainsKey("切割长度-内部"))
                        {
                            model[item] = props["切割长度-内部"];
                        }
                        break;
                    case "$钣金孔数量":
                        if (props.ContainsKey("切除"))
                        {
                            model[item] = props["切除"];
                        }
                        break;
                    case "$折弯半径":
                        if (props.ContainsKey("折弯半径"))
                        {
                            model[item] = props["折弯半径"];
                        }
                        break;
                    case "$折弯系数":
                        if (props.ContainsKey(item.Replace("$", "")))
                        {
                            model[item] = props[item.Replace("$", "")];
                        }
                        break;
                    case "$边界框区域-空白":
                        if (props.ContainsKey(item.Replace("$", "")))
                        {
                            model[item] = props[item.Replace("$", "")];
                        }
                        break;
                    case "$是否钣金件":
                        // Every cut-list row is marked as sheet metal, whatever the part row
                        // holds.
                        model[item] = "是";
                        break;
                    case "$文件名":
                        // Model-level names are copied from the part row. GetAttributes built that
                        // row's PropList from the same Properties list, so these keys are present,
                        // because LoadSheetMetal runs only for a non-null document.
                        model[item] = parentModel.PropList[item];
                        break;
                    case "$文件名中的代号":
                        model[item] = parentModel.PropList[item];
                        break;
                    case "$文件名中的名称":
                        model[item] = parentModel.PropList[item];
                        break;
                    case "$路径":
                        model[item] = parentModel.PropList[item];
                        break;
                    case "$配置名":
                        model[item] = parentModel.PropList[item];
                        break;
                    case "$材质":
                        model[item] = parentModel.PropList[item];
                        break;
                    case "$单重":
                        model[item] = parentModel.PropList[item];
                        break;
                    case "$表面积":
                        model[item] = parentModel.PropList[item];
                        break;
                    case "$体积":
                        model[item] = parentModel.PropList[item];
                        break;
                    case "$包络尺寸":
                        model[item] = parentModel.PropList[item];
                        break;
                    case "$长":
                        model[item] = parentModel.PropList[item];
                        break;
                    case "$宽":
                        model[item] = parentModel.PropList[item];
                        break;
                    case "$高":
                        model[item] = parentModel.PropList[item];
                        break;
                    case "$纸张大小":
                        model[item] = parentModel.PropList[item];
                        break;
                }
            }
            return model;
        }


        /// <summary>
        /// 手动截取模型图片
        /// </summary>
        /// <param name="shotCommand"></param>
        public static List<TreeModel> ReShotScreen(ScreenShotCommand shotCommand)
        {
            // Without a command, file list or property list, nothing is captured and null is
            // returned.
            if (shotCommand == null || shotCommand.FilePath == null || shotCommand.Props == null)
            {
                return null;
            }
            // A missing output folder is replaced by the first file's folder, and CreateDirectory
            // on that existing folder changes nothing. The new path stays on the shared
            // LoadConfig.
            if (!Directory.Exists(shotCommand.LoadConfig.FilePath))
            {
                shotCommand.LoadConfig.FilePath = Path.GetDirectoryName(shotCommand.FilePath[0]);
                Directory.CreateDirectory(shotCommand.LoadConfig.FilePath);
            }
            List<TreeModel> result = new List<TreeModel>();
            // The active document and the already-open documents are captured first. Files opened
            // here can then be closed, and the original document is reactivated at the end.
            IModelDoc2 sldDoc = SwAddinGlobal.SldWorksApp.IActiveDoc2;
            List<IModelDoc2> lstDocs = SwHelper.GetOpenedModel(SwAddinGlobal.SldWorksApp);
            foreach (var item in shotCommand.FilePath)
            {
                TreeModel model = new TreeModel();
                // A path that does not exist still yields a row with its path and name but no
                // pictures, so the rows match FilePath one to one.
                if (!File.Exists(item))
                {
                    model.FilePath = item;
                    model.Name = Path.GetFileNameWithoutExtension(item);
                }
                else
                {
                    model.FilePath = item;
                    model.Name = Path.GetFileNameWithoutExtension(item);
                    IModelDoc2 doc = SwHelper.OpenDoc6(SwAddinGlobal.SldWorksApp, item);
                    foreach (var itemprop in shotCommand.Props)
                    {
                        // One picture per requested property, keyed by the property name. A name
                        // GetCompPic does not know stores an empty string.
                        model.PropList.Add(itemprop, GetCompPic(doc, itemprop, shotCommand.LoadConfig.FilePath));
                    }
                    if (!lstDocs.Contains(doc))
                    {
                        SwAddinGlobal.SldWorksApp.CloseDoc(item);
                    }
                }
                result.Add(model);
            }


            int error = 0;
            sldDoc.Visible = true;
            SwAddinGlobal.SldWorksApp.ActivateDoc2(sldDoc.GetTitle(), false, ref error);
            return result;
        }
        /// <summary>
        /// 记录日志
        /// </summary>
        /// <param name="ex"></param>
        private static void AddLog(Exception ex)
        {
            try
            {
                // Appends a separator line with the local time and the exception's stack trace,
                // but not its message, to error.txt in the BomLog folder under the add-in's
                // startup path. The folder is created when needed.
                string file = System.IO.Path.Combine(SwAddinConst.StartupPath, "BomLog");
                if (!Directory.Exists(file)) Directory.CreateDirectory(file);
                file = System.IO.Path.Combine(file, "error.txt");
                File.AppendAllText(file, Environment.NewLine + "========" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "==========" + Environment.NewLine + ex.StackTrace);
            }
            catch (Exception exc)
            {
                // A failure while logging is only written to debug output, so AddLog does not
                // throw back into the catch blocks that call it.
                System.Diagnostics.Debug.WriteLine(exc);
            }
        }
    }
}
