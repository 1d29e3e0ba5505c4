/*
 * Drives SolidWorks models from a list of named parameters: dimension values, feature or component
 * suppression, configuration renames and component configuration choices. It then rebuilds each
 * model and saves it under a new path. A part file goes straight through DrivePartModel. For an
 * assembly, ArrayPart first splits the list by name pattern into per-part groups, and ArrayAsm
 * then puts what remains into one assembly group, which empties entity.DimensionParams, so
 * ArrayPart must run first. SelectAsmList and SelectPartList drop entries made moot by
 * assembly-level OffFeature entries. The assembly is driven and saved, then each part, and the
 * saved assembly is then reopened for component configuration switches and saved again, with every
 * file opened through OpenDoc6 on SwAddinGlobal.SldWorksApp.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SolidWorks.Interop.swconst;

namespace Galrarix.Melretra.SW
{
    /// <summary>
    /// Static helpers with no fields; each method takes its document or path as an argument, and
    /// files are reopened by path through OpenDoc6 rather than held between calls.
    /// </summary>
    public class SldHelper
    {
        /// <summary>
        /// 修改参数重建后另存为
        /// </summary>
        /// <param name="modelPath"></param>
        /// <param name="entity"></param>
        public static void DriveModelFile(string modelPath, DriveModelEntity entity)
        {
            // Only a null or empty path is rejected here; a path to a file that does not exist is
            // passed on to OpenDoc6.
            if (string.IsNullOrEmpty(modelPath))
            {
                throw new Exception("打开驱动文件失败，请确认模型是否存在！");
            }

            // Any extension other than .sldasm, compared without case, goes down the part path.
            if (GetDocumentType(modelPath) == (int)swDocumentTypes_e.swDocPART)
            {
                // A part uses the parameter list as given, with no name splitting, and is written
                // straight to entity.SavePath.
                DrivePartModel(modelPath, entity.DimensionParams, entity.SavePath);
            }
            else
            {
                DriveAsmModel(modelPath, entity);
            }
        }

        public static SolidWorks.Interop.sldworks.IModelDoc2 OpenDoc6(string modelPath)
        {
            // OpenDoc6 fills the error and warning codes but they are never inspected, and the
            // Silent option suppresses dialogs, so a failed open only shows up through the
            // returned value.
            int m_IntError = 0;
            int m_IntWarning = 0;
            int m_IntDocumentType = GetDocumentType(modelPath);
            return SwAddinGlobal.SldWorksApp.OpenDoc6(modelPath, m_IntDocumentType, (int)swOpenDocOptions_e.swOpenDocOptions_Silent, "", ref m_IntError, ref m_IntWarning);
        }

        public static int GetDocumentType(string modelPath)
        {
            // Path.GetExtension keeps the leading dot, so 'Frame.SLDASM' maps to an assembly while
            // 'Frame.slddrw' or a name with no extension maps to a part.
            if (Path.GetExtension(modelPath).ToLower().Equals(".sldasm"))
            {
                return (int)swDocumentTypes_e.swDocASSEMBLY;
            }
            else
            {
                return (int)swDocumentTypes_e.swDocPART;
            }
        }

        public static void DrivePartModel(string modelPath, List<DimensionParamEntity> dimensionParams, string savePath)
        {
            SolidWorks.Interop.sldworks.IModelDoc2 m_IModelDoc = OpenDoc6(modelPath);
            // Parameters are applied by kind in a fixed order: suppress, unsuppress, configuration
            // rename, then dimensions, so a name listed as both OffFeature and OnFeature ends up
            // unsuppressed.
            var offFeatures = dimensionParams.Where(x => x.T == DimensionParamType.OffFeature.ToString()).ToArray();
            foreach (var offFeature in offFeatures)
            {
                OffFeature(m_IModelDoc, offFeature.N);
            }
            var onFeatures = dimensionParams.Where(x => x.T == DimensionParamType.OnFeature.ToString()).ToArray();
            foreach (var onFeature in onFeatures)
            {
                OnFeature(m_IModelDoc, onFeature.N);
            }
            var configNames = dimensionParams.Where(x => x.T == DimensionParamType.ConfigName.ToString()).ToArray();
            foreach (var configName in configNames)
            {
                // EditConfiguration3 renames the active configuration to V; the active name is
                // read again on each pass, so several ConfigName entries rename in turn and the
                // last V is the name left.
                string activeConfigName = m_IModelDoc.ConfigurationManager.ActiveConfiguration.Name;
                m_IModelDoc.EditConfiguration3(activeConfigName, configName.V, "", "", 32);
            }
            var dimensions = dimensionParams.Where(x => x.T == DimensionParamType.Dimension.ToString()).ToArray();
            foreach (var dimension in dimensions)
            {
                // Names are looked up as given, e.g. 'D1@Sketch1'; unknown names and empty values
                // are skipped inside SetDimension.
                SetDimension(m_IModelDoc, dimension.N, dimension.V);
            }
            // A normal rebuild, a forced full rebuild and EditRebuild3 run back to back before the
            // equations are removed.
            m_IModelDoc.Rebuild((int)swRebuildOptions_e.swRebuildAll);
            m_IModelDoc.Rebuild((int)swRebuildOptions_e.swForceRebuildAll);
            m_IModelDoc.EditRebuild3();
            // DeleteEquation also calls Save, so the file at modelPath is itself written with the
            // changed values before SaveAs writes the copy to savePath.
            DeleteEquation(m_IModelDoc);
            m_IModelDoc.SaveAs(savePath);
        }

        /// <summary>
        /// 删除方程式
        /// </summary>
        /// <param name="p_IModelDoc2"></param>
        public static void DeleteEquation(SolidWorks.Interop.sldworks.IModelDoc2 p_IModelDoc2)
        {
            try
            {
                // Deleting index 0 until the count reaches zero removes every equation however the
                // indices shift after each delete.
                SolidWorks.Interop.sldworks.IEquationMgr m_IEquationMgr = p_IModelDoc2.GetEquationMgr();
                while (m_IEquationMgr.GetCount() > 0)
                {
                    m_IEquationMgr.Delete(0);
                }
                p_IModelDoc2.Save();
            }
            catch (Exception ex)
            {
                // Any error is rethrown as a plain Exception whose message is the Chinese prefix
                // followed by the inner message; the original exception is not attached as
                // InnerException.
                throw new Exception("删除模型方程式过程中出现异常!" + ex.Message);
            }
        }

        /// <summary>
        /// 特征没有抑制
        /// </summary>
        /// <param name="p_IModelDoc2"></param>
        /// <param name="p_ParamName"></param>
        private static void OnFeature(SolidWorks.Interop.sldworks.IModelDoc2 p_IModelDoc2, string p_ParamName)
        {
            // Features are walked with FeatureByPositionReverse from 0 up to the feature count,
            // and only the first feature whose name matches exactly is changed; if no name
            // matches, nothing happens.
            int m_IntFeaCount = p_IModelDoc2.GetFeatureCount();
            for (int i = 0; i < m_IntFeaCount; i++)
            {
                SolidWorks.Interop.sldworks.Feature m_Feature = (SolidWorks.Interop.sldworks.Feature)p_IModelDoc2.FeatureByPositionReverse(i);
                if (m_Feature.Name == p_ParamName)
                {
                    // A feature folder is unsuppressed by selecting it and calling
                    // EditUnsuppress2, which acts on the current selection, so the selection is
                    // cleared afterwards; other features call SetSuppression directly.
                    if (m_Feature.GetTypeName().ToLower() == "ftrfolder")
                    {
                        p_IModelDoc2.Extension.SelectByID2(p_ParamName, "FTRFOLDER", 0, 0, 0, false, 0, null, 0);
                        p_IModelDoc2.EditUnsuppress2();
                        p_IModelDoc2.ClearSelection2(true);
                    }
                    else
                    {
                        m_Feature.SetSuppression((int)swFeatureSuppressionAction_e.swUnSuppressFeature);
                        p_IModelDoc2.ClearSelection2(true);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// 抑制特征
        /// </summary>
        /// <param name="p_IModelDoc2"></param>
        /// <param name="p_ParamName"></param>
        private static void OffFeature(SolidWorks.Interop.sldworks.IModelDoc2 p_IModelDoc2, string p_ParamName)
        {
            // Same reverse walk, first-match rule and folder special case as OnFeature, but it
            // suppresses instead of unsuppressing.
            int m_IntFeaCount = p_IModelDoc2.GetFeatureCount();
            for (int i = 0; i < m_IntFeaCount; i++)
            {
                SolidWorks.Interop.sldworks.Feature m_Feature = (SolidWorks.Interop.sldworks.Feature)p_IModelDoc2.FeatureByPositionReverse(i);
                if (m_Feature.Name == p_ParamName)
                {
                    if (m_Feature.GetTypeName().ToLower() == "ftrfolder")
                    {
                        p_IModelDoc2.Extension.SelectByID2(p_ParamName, "FTRFOLDER", 0, 0, 0, false, 0, null, 0);
                        p_IModelDoc2.EditSuppress2();
                        p_IModelDoc2.ClearSelection2(true);
                    }
                    else
                    {
                        m_Feature.SetSuppression((int)swFeatureSuppressionAction_e.swSuppressFeature);
                        p_IModelDoc2.ClearSelection2(true);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// 选择要修改尺寸
        /// </summary>
        /// <param name="m_IModelDoc"></param>
        /// <param name="m_DimName"></param>
        /// <param name="m_DimValue"></param>
        private static void SetDimension(SolidWorks.Interop.sldworks.IModelDoc2 m_IModelDoc, string m_DimName, string m_DimValue)
        {
            // Parameter takes a full dimension name such as 'D1@Sketch1'; a null result or an
            // empty value string leaves the model unchanged.
            SolidWorks.Interop.sldworks.Dimension m_IDimension = (SolidWorks.Interop.sldworks.Dimension)m_IModelDoc.Parameter(m_DimName);
            if (m_IDimension == null || m_DimValue == "")
            {
                return;
            }
            int m_IntDimType = ((SolidWorks.Interop.sldworks.IDimension)m_IDimension).GetType();
            double m_DoubleOutputValue = Convert.ToDouble(m_DimValue);
            // Linear values come in millimetres and SetSystemValue2 takes metres, so 250 becomes
            // 0.25.
            if (m_IntDimType == (int)swDimensionParamType_e.swDimensionParamTypeDoubleLinear)
            {
                m_DoubleOutputValue /= 1000;
            }
            else if (m_IntDimType == (int)swDimensionParamType_e.swDimensionParamTypeDoubleAngular)
            {
                // Angular values come in degrees and are turned into radians, e.g. 90 becomes 90 ×
                // π / 180 ≈ 1.5708.
                m_DoubleOutputValue = m_DoubleOutputValue * Math.PI / 180;
            }
            else
            {
                // Every other dimension type is scaled the same way as a linear one, so 50 becomes
                // 0.05.
                m_DoubleOutputValue = m_DoubleOutputValue / 1000;
            }
            // The value is written only to the active configuration, so other configurations keep
            // their own values.
            m_IDimension.SetSystemValue2(m_DoubleOutputValue, (int)swSetValueInConfiguration_e.swSetValue_InThisConfiguration);
        }

        /// <summary>
        /// 装配体驱动
        /// </summary>
        /// <param name="modelPath"></param>
        /// <param name="entity"></param>
        public static void DriveAsmModel(string modelPath, DriveModelEntity entity)
        {
            // All output goes into the folder of entity.SavePath, which is created if absent; the
            // file name in SavePath is not used here, and the assembly name comes from ModelName.
            string m_savepath = Path.GetDirectoryName(entity.SavePath);
            if (!Directory.Exists(m_savepath))
            {
                Directory.CreateDirectory(m_savepath);
            }
            // ArrayPart fills listGroupPrt and removes the entries it keeps from
            // entity.DimensionParams; ArrayAsm then moves every remaining entry into the assembly
            // group, so the order of the two calls decides which entries count as part-level.
            List<PartGroup> listGroupAsm = new List<PartGroup>();
            List<PartGroup> listGroupPrt = new List<PartGroup>();
            List<string> list = new List<string>();

            //零件分组
            ArrayPart(ref listGroupPrt, entity);
            //装配体分组
            ArrayAsm(modelPath, ref listGroupAsm, entity);

            //装配体压缩特征
            DimensionParamEntity[] offFeaturesAsm = null;
            if (listGroupAsm.Count > 0)
            {
                // These are the OffFeature entries ArrayPart left behind, e.g. 'Bolt<1>', or
                // 'Sub<1>@Top<1>' that ArrayPart cut to 'Sub<1>'; they name components to delete.
                offFeaturesAsm = listGroupAsm[0].PartParams.Where(x => x.T == "OffFeature").ToArray();
            }

            foreach (var item in listGroupPrt)
            {
                list.Add(item.PartName.Remove(item.PartName.LastIndexOf('<')));
            }
            //从装配体中删除重边的零件

            SelectAsmList(ref listGroupAsm, offFeaturesAsm);
            //从零件中删除重边的零件
            SelectPartList(ref listGroupPrt, offFeaturesAsm);

            // After SelectPartList strips the instance suffix, 'Bolt<1>' and 'Bolt<2>' both become
            // 'Bolt'; only the first group with each name is kept, so each part file is driven
            // once, with the first instance's parameters.
            List<PartGroup> newListGroup = new List<PartGroup>();
            foreach (PartGroup item in listGroupPrt)
            {
                if (!newListGroup.Exists(x => x.PartName == item.PartName))
                {
                    newListGroup.Add(item);
                }
            }

            SolidWorks.Interop.sldworks.IModelDoc2 p_IModelDoc2 = OpenDoc6(modelPath);
            // Target assembly path, e.g. folder 'out' and ModelName 'Frame' give
            // 'out\Frame.sldasm'.
            string dstPath = m_savepath + "\\" + entity.ModelName + ".sldasm";

            // 装配体驱动获取模型Old
            if (listGroupAsm.Count > 0)
            {
                // The assembly-level parameters are applied to the already open source assembly,
                // and the result is saved to dstPath before any part is driven.
                ReplyModelAsm(p_IModelDoc2.GetPathName(), listGroupAsm[0].PartParams, dstPath);
            }

            //根据配置驱动零件
            string m_AsmBaseDir = new FileInfo(modelPath).DirectoryName + "\\";
            // The assembly's component files, at every level, so a part kept in another folder is
            // found where the assembly references it.
            string[] m_CompPaths = ((object[])((SolidWorks.Interop.sldworks.AssemblyDoc)p_IModelDoc2).GetComponents(false) ?? new object[0]).Select(x => ((SolidWorks.Interop.sldworks.Component2)x).GetPathName()).ToArray();
            foreach (PartGroup item in newListGroup)
            {
                // A part file is taken from the component with that file name, else looked for next
                // to the source assembly; it is saved into the target folder under the same name.
                string prtsrcPath = m_CompPaths.FirstOrDefault(x => string.Equals(Path.GetFileName(x.Replace('\\', '/')), item.PartName + ".sldprt", StringComparison.OrdinalIgnoreCase)) ?? m_AsmBaseDir + item.PartName + ".sldprt";
                p_IModelDoc2 = OpenDoc6(prtsrcPath);
                // DrivePartModel reopens that path, applies the part's own parameters and saves to
                // the target folder, e.g. 'out\Bolt.sldprt'.
                DrivePartModel(p_IModelDoc2.GetPathName(), item.PartParams, m_savepath + "\\" + item.PartName + ".sldprt");
            }

            // The assembly saved by ReplyModelAsm is reopened when there were assembly parameters;
            // otherwise the source assembly is opened, and its copy is written to dstPath at the
            // end.
            if (listGroupAsm.Count > 0)
            {
                p_IModelDoc2 = OpenDoc6(dstPath);
            }
            else
            {
                p_IModelDoc2 = OpenDoc6(modelPath);
            }

            //轻化模型
            p_IModelDoc2.SetUserPreferenceToggle(198, true);
            //修改装配体驱动配置切换
            if (listGroupAsm.Count > 0)
            {
                // ConfigSel entries name a top-level component in N and the configuration it
                // should use in V.
                var tmp = listGroupAsm[0].PartParams.Where(x => x.T == "ConfigSel");
                foreach (var item in tmp)
                {
                    // Turns 'Bolt<1>' into the Name2 form 'Bolt-1' by dropping the final character
                    // and replacing '<' with '-'; every '<' in the name is replaced.
                    string name = item.N.Substring(0, item.N.Length - 1);
                    name = name.Replace("<", "-");
                    SolidWorks.Interop.sldworks.Configuration Config = (SolidWorks.Interop.sldworks.Configuration)p_IModelDoc2.GetActiveConfiguration();
                    SolidWorks.Interop.sldworks.Component2 m_Component = Config.GetRootComponent3(true);
                    // Only direct children of the root component in the active configuration are
                    // compared, so components inside subassemblies are never switched.
                    int i = m_Component.IGetChildrenCount();
                    object[] vChild = (object[])m_Component.GetChildren();
                    for (int j = 0; j < i; j++)
                    {
                        SolidWorks.Interop.sldworks.Component2 childComp = (SolidWorks.Interop.sldworks.Component2)vChild[j];
                        if (childComp.Name2 == name)
                        {
                            // Every child whose Name2 matches exactly is set to the configuration
                            // named in V.
                            childComp.ReferencedConfiguration = item.V;
                        }
                    }
                }
            }
            // The assembly is rebuilt the same three ways as a part and saved to dstPath,
            // replacing the copy ReplyModelAsm wrote when there was one.
            p_IModelDoc2.Rebuild((int)swRebuildOptions_e.swRebuildAll);
            p_IModelDoc2.Rebuild((int)swRebuildOptions_e.swForceRebuildAll);
            p_IModelDoc2.EditRebuild3();
            p_IModelDoc2.SaveAs(dstPath);
        }
        #region 驱动模型
        /// <summary>
        /// 将尺寸按零件分组
        /// </summary>
        /// <param name="listGroupPrt"></param>
        /// <param name="dimValue"></param>
        public static void ArrayPart(ref List<PartGroup> listGroupPrt, DriveModelEntity dimValue)
        {
            // The loop is index-based because entries are removed from DimensionParams as it goes;
            // each RemoveAt is paired with index-- so the next entry is not skipped.
            for (int index = 0; index < dimValue.DimensionParams.Count; index++)
            {
                DimensionParamEntity item = dimValue.DimensionParams[index];
                bool createGroup=true;
                //为零件尺寸
                if (item.N.EndsWith(">") && item.N.Contains("@"))
                {
                    string[] strs = item.N.Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries);
                    string partName = strs[strs.Length - 1];

                    PartGroup group = listGroupPrt.FirstOrDefault(x => x.PartName == partName);

                    int m_IntIndex = item.N.LastIndexOf("@");
                    int m_IntFIndex = item.N.IndexOf("@");
                    if (group != null)
                    {
                        group.PartParams.Add(item);//将Param加如已有的sldworks中
                        // A dimension keeps everything before the last '@': 'D1@Sketch1@Bolt<1>'
                        // becomes 'D1@Sketch1', the full name SetDimension looks up in the part.
                        if (item.T == DimensionParamType.Dimension.ToString())//尺寸去掉@框架
                        {
                            if (m_IntIndex >= 0)
                            {
                                group.PartParams.Last().N = item.N.Remove(item.N.LastIndexOf("@"));
                            }
                            else
                            {
                                group.PartParams.Last().N = item.N;
                            }
                        }
                        else if (item.T == DimensionParamType.OffFeature.ToString() || item.T == DimensionParamType.OnFeature.ToString())
                        {
                            if (m_IntFIndex >= 0)
                            {
                                group.PartParams.Last().N = item.N.Remove(item.N.IndexOf("@"));
                            }
                            else
                            {
                                group.PartParams.Last().N = item.N;
                            }
                            // If the shortened name still ends in '>', e.g. 'Sub<1>@Top<1>' giving
                            // 'Sub<1>', it names a component rather than a part feature; the entry
                            // leaves the group and stays in DimensionParams under the shorter
                            // name.
                            if(item.N.EndsWith(">"))
                                createGroup = false;
                        }
                        if(!createGroup)
                            group.PartParams.Remove(item);
                    }
                    else
                    {
                        PartGroup groups = new PartGroup(partName);
                        groups.PartParams.Add(item);
                        if (item.T == DimensionParamType.Dimension.ToString())//尺寸去掉@框架
                        {
                            if (m_IntIndex >= 0)
                            {
                                groups.PartParams.Last().N = item.N.Remove(item.N.LastIndexOf("@"));
                            }
                            else
                            {
                                groups.PartParams.Last().N = item.N;
                            }
                        }
                        else if (item.T == DimensionParamType.OffFeature.ToString() || item.T == DimensionParamType.OnFeature.ToString())
                        {
                            if (m_IntFIndex >= 0)
                            {
                                groups.PartParams.Last().N = item.N.Remove(item.N.IndexOf("@"));
                            }
                            else
                            {
                                groups.PartParams.Last().N = item.N;
                            }
                            if(item.N.EndsWith(">"))
                                createGroup = false;

                        }
                        // A new group is registered only when its first entry stays in it;
                        // otherwise the group object is dropped.
                        if (createGroup)
                            listGroupPrt.Add(groups);
                    }
                    // Entries kept by a part group leave DimensionParams, while entries handed
                    // back stay for ArrayAsm. Other kinds written with '@', such as ConfigName or
                    // ConfigSel, keep their full name and are grouped, because createGroup stays
                    // true for them.
                    if(createGroup)
                    {
                        dimValue.DimensionParams.RemoveAt(index);
                        index--;
                    }
                    
                }//如果在装配体下的零件则一定没有@符号只有零件名<*>
                // A name ending in '>' with no '@', e.g. 'Bolt<1>', moves into that part's group
                // only for ConfigName, so DrivePartModel later renames that part's active
                // configuration; any other kind with such a name stays for the assembly.
                if(item.N.EndsWith(">")&&!item.N.Contains("@"))
                {
                    string partName = item.N;
                    if (item.T==DimensionParamType.ConfigName.ToString())
                    {
                        PartGroup group = listGroupPrt.FirstOrDefault(x => x.PartName == partName);
                        if(group!=null)
                        {
                            group.PartParams.Add(item);//将Param加如已有的sldworks中
                        }
                        else
                        {
                            PartGroup groups=new PartGroup(partName);
                            groups.PartParams.Add(item);
                            listGroupPrt.Add(groups);
                        }
                        dimValue.DimensionParams.RemoveAt(index);
                        index--;
                    }
                }
            }
            // From what is left, later entries with the same name and kind are removed and the
            // first is kept, e.g. two OffFeature 'Bolt<1>' entries collapse to one.
            for (int i = 0; i < dimValue.DimensionParams.Count; i++)
            {
                DimensionParamEntity item1 = dimValue.DimensionParams[i];//获取装配体或单独的零件下的驱动值
                for (int j = i + 1; j < dimValue.DimensionParams.Count; j++)
                {
                    DimensionParamEntity item2 = dimValue.DimensionParams[j];

                    if (item1.N.Equals(item2.N) && item1.T.Equals(item2.T))
                    {
                        dimValue.DimensionParams.Remove(dimValue.DimensionParams[j]);
                        j--;
                    }
                }
            }
        }

        /// <summary>
        /// 将装配体驱动参数分组
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="listGroupAsm"></param>
        /// <param name="dimValue"></param>
        public static void ArrayAsm(string fileName, ref List<PartGroup> listGroupAsm, DriveModelEntity dimValue)
        {
            // partName stays the empty string, so the first pass creates one group named '' and
            // every later entry joins it; all remaining entries move over and DimensionParams ends
            // empty.
            string partName = "";
            for (int index = 0; index < dimValue.DimensionParams.Count; index++)
            {
                DimensionParamEntity item = dimValue.DimensionParams[index];
                PartGroup group = listGroupAsm.FirstOrDefault(x => x.PartName == partName);
                if (group != null)
                {
                    group.PartParams.Add(item);//将Param加如已有的sldworks中
                }
                else
                {
                    PartGroup groups = new PartGroup(partName);
                    groups.PartParams.Add(item);
                    listGroupAsm.Add(groups);
                }
                dimValue.DimensionParams.RemoveAt(index);
                index--;

            }
        }

        /// <summary>
        /// 装配体尺寸分组后，抛除装配体中重复零件尺寸
        /// </summary>
        /// <param name="listGroupAsm"></param>
        /// <param name="offFeaturesAsm"></param>
        public static void SelectAsmList(ref List<PartGroup> listGroupAsm, DimensionParamEntity[] offFeaturesAsm)
        {
            // Nothing is done without an assembly group or without assembly OffFeature entries.
            if (listGroupAsm == null || listGroupAsm.Count == 0 || offFeaturesAsm == null)
                return;
            // A non-feature entry in the assembly group whose name equals a component to be
            // deleted is dropped, e.g. a ConfigSel for 'Bolt<1>' when 'Bolt<1>' is OffFeature;
            // feature entries are kept.
            foreach (var item in offFeaturesAsm)
            {
                for (int i = 0; i < listGroupAsm[0].PartParams.Count; i++)
                {
                    DimensionParamEntity item1 = listGroupAsm[0].PartParams[i];
                    if (item1.T != "OffFeature" && item1.T != "OnFeature")
                    {
                        if (item1.N == item.N)
                        {
                            listGroupAsm[0].PartParams.RemoveAt(i);
                            i--;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 将零件分离后，抛除在装配体中的零件
        /// </summary>
        /// <param name="listGroupPrt"></param>
        /// <param name="offFeaturesAsm"></param>
        public static void SelectPartList(ref List<PartGroup> listGroupPrt, DimensionParamEntity[] offFeaturesAsm)
        {
            if (listGroupPrt == null)
                return;
            // A part group named exactly like an assembly OffFeature entry, e.g. 'Bolt<1>', is
            // removed whole; the break removes one group per entry, and ArrayPart builds at most
            // one group per name.
            if (offFeaturesAsm != null)
            {
                foreach (DimensionParamEntity item in offFeaturesAsm)
                {
                    for (int i = 0; i < listGroupPrt.Count; i++)
                    {
                        PartGroup item1 = listGroupPrt[i];
                        if (item1.PartName == item.N)
                        {
                            listGroupPrt.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
            foreach (PartGroup item in listGroupPrt)
            {
                // Inside a part, a non-feature entry whose text after the last '@' equals one of
                // that part's OffFeature names is dropped, e.g. 'D1@Cut1' when 'Cut1' is
                // suppressed; a name with no '@', or with '@' only at the start, is never matched.
                DimensionParamEntity[] offFeature = item.PartParams.Where(x => x.T == "OffFeature").ToArray();
                if (offFeature != null)
                {
                    foreach (DimensionParamEntity item4 in offFeature)
                    {
                        for (int i = 0; i < item.PartParams.Count; i++)
                        {
                            DimensionParamEntity item5 = item.PartParams[i];
                            int tempIndex = item5.N.LastIndexOf("@");
                            if (tempIndex > 0)
                            {
                                if (item4.N == item5.N.Substring(tempIndex + 1))
                                {
                                    if (item5.T != "OffFeature" && item5.T != "OnFeature")
                                    {
                                        item.PartParams.RemoveAt(i);
                                        i--;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            foreach (var item in listGroupPrt)
            {
                // Strips the instance suffix for the file lookup, so 'Bolt<1>' becomes 'Bolt';
                // every group name must contain '<', since Remove(-1) throws
                // ArgumentOutOfRangeException.
                item.PartName = item.PartName.Remove(item.PartName.LastIndexOf('<'));
            }
        }

        /// <summary>
        /// 装配体驱动多配置
        /// </summary>
        /// <param name="modelPath"></param>
        /// <param name="dimensionParams"></param>
        /// <param name="savePath"></param>
        public static void ReplyModelAsm(string modelPath, List<DimensionParamEntity> dimensionParams, string savePath)
        {
            // Runs in the same order as DrivePartModel, but suppression and unsuppression act on
            // components in every configuration, and equations are not deleted.
            SolidWorks.Interop.sldworks.IModelDoc2 m_IModelDoc2 = OpenDoc6(modelPath);
            var offFeatures = dimensionParams.Where(x => x.T == DimensionParamType.OffFeature.ToString()).ToArray();
            AsmOffFeature(m_IModelDoc2, offFeatures);
            var onFeatures = dimensionParams.Where(x => x.T == DimensionParamType.OnFeature.ToString()).ToArray();
            AsmOnFeature(m_IModelDoc2, onFeatures);
            var configNames = dimensionParams.Where(x => x.T == DimensionParamType.ConfigName.ToString()).ToArray();
            foreach (var configName in configNames)
            {
                string activeConfigName = m_IModelDoc2.ConfigurationManager.ActiveConfiguration.Name;
                m_IModelDoc2.EditConfiguration3(activeConfigName, configName.V, "", "", 32);
            }
            var dimensions = dimensionParams.Where(x => x.T == DimensionParamType.Dimension.ToString()).ToArray();
            foreach (var dimension in dimensions)
            {
                SetDimension(m_IModelDoc2, dimension.N, dimension.V);
            }
            // Only the forced rebuild and EditRebuild3 run here before the copy is saved to
            // savePath.
            m_IModelDoc2.Rebuild((int)swRebuildOptions_e.swForceRebuildAll);
            m_IModelDoc2.EditRebuild3();
            m_IModelDoc2.SaveAs(savePath);
        }
        /// <summary>
        /// 装配体删除规格下的特征
        /// </summary>
        /// <param name="part"></param>
        /// <param name="offFeatures"></param>
        private static void AsmOffFeature(SolidWorks.Interop.sldworks.IModelDoc2 part, DimensionParamEntity[] offFeatures)
        {
            SolidWorks.Interop.sldworks.Configuration Config = (SolidWorks.Interop.sldworks.Configuration)part.GetActiveConfiguration();

            SolidWorks.Interop.sldworks.SelectionMgr mgr = (SolidWorks.Interop.sldworks.SelectionMgr)part.SelectionManager;
            SolidWorks.Interop.sldworks.SelectData data = null;
            data = mgr.CreateSelectData();
            data.Mark = 0;
            int confcount = part.GetConfigurationCount();
            string[] names = (string[])part.GetConfigurationNames();
            // Every configuration is visited, so a listed component is deleted wherever it appears
            // among the root component's direct children.
            foreach (string name in names)
            {

                Config = part.IGetConfigurationByName(name);
                SolidWorks.Interop.sldworks.Component2 m_Component = Config.IGetRootComponent2();
                object[] vchild = (object[])m_Component.GetChildren();
                foreach (object child in vchild)
                {
                    SolidWorks.Interop.sldworks.Component2 m_child = (SolidWorks.Interop.sldworks.Component2)child;
                    string compName = m_child.Name2;
                    // Turns the Name2 'Bolt-1' into 'Bolt<1>' to match parameter names; suffixes
                    // -0 to -99 are tried, and the loop stops once the name ends in '>', e.g.
                    // 'Bolt-12' converts when i reaches 12. A larger or missing numeric suffix
                    // leaves the name unchanged.
                    for (int i = 0; i < 100; i++)
                    {
                        string dashSuffix = "-" + i.ToString();
                        string bracketSuffix = "<" + i.ToString() + ">";
                        if (compName.EndsWith(dashSuffix))
                        {
                            compName = compName.Remove(compName.Length - dashSuffix.Length);
                            compName = compName + bracketSuffix;
                        }
                        if (compName.EndsWith(">"))
                        {
                            break;
                        }
                    }
                    var off = offFeatures.Where(x => x.N == compName).ToArray();
                    foreach (var item in off)
                    {
                        // The component is suppressed, then selected on its own and deleted with
                        // EditDelete; the selection is cleared before and after, so only this
                        // component is in the selection when EditDelete runs.
                        m_child.SetSuppression2((int)swComponentSuppressionState_e.swComponentSuppressed);
                        part.ClearSelection2(true);
                        m_child.Select4(true, data, false);
                        part.EditDelete();
                        part.ClearSelection2(true);
                    }
                }
            }
        }

        /// <summary>
        /// 装配体配置遍历打开对应的隐藏配置的特征
        /// </summary>
        /// <param name="part"></param>
        /// <param name="onFeatures"></param>
        public static void AsmOnFeature(SolidWorks.Interop.sldworks.IModelDoc2 part, DimensionParamEntity[] onFeatures)
        {
            SolidWorks.Interop.sldworks.Configuration Config = (SolidWorks.Interop.sldworks.Configuration)part.GetActiveConfiguration();

            int confcount = part.GetConfigurationCount();
            string[] names = (string[])part.GetConfigurationNames();
            foreach (string name in names)
            {

                Config = part.IGetConfigurationByName(name);
                SolidWorks.Interop.sldworks.Component2 m_Component = Config.IGetRootComponent2();
                object[] vchild = (object[])m_Component.GetChildren();
                foreach (object child in vchild)
                {
                    SolidWorks.Interop.sldworks.Component2 m_child = (SolidWorks.Interop.sldworks.Component2)child;
                    string compName = m_child.Name2;
                    // Same conversion from 'name-n' to 'name<n>' as in AsmOffFeature.
                    for (int i = 0; i < 100; i++)
                    {
                        string dashSuffix = "-" + i.ToString();
                        string bracketSuffix = "<" + i.ToString() + ">";
                        if (compName.EndsWith(dashSuffix))
                        {
                            compName = compName.Remove(compName.Length - dashSuffix.Length);
                            compName = compName + bracketSuffix;
                        }
                        if (compName.EndsWith(">"))
                        {
                            break;
                        }
                    }
                    var on = onFeatures.Where(x => x.N == compName).ToArray();
                    foreach (var item in on)
                    {
                        // The component is set to fully resolved in each configuration where it is
                        // found; nothing is deleted.
                        m_child.SetSuppression2((int)swComponentSuppressionState_e.swComponentFullyResolved);
                    }
                }
            }
        }
        #endregion
    }
}
