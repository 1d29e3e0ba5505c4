/*
 * Wraps SolidWorks API calls for opening documents, reading and writing custom properties, reading
 * mass, material and bounding-box data, walking weldment cut lists, and saving view images as JPEG
 * files. Most methods take an IModelDoc2 and return null, an empty string or zero when the
 * document is null or of the wrong type. The property helpers all go through a
 * CustomPropertyManager: the empty configuration name selects the document-level properties, and
 * any other name selects one configuration. The image methods share one sequence: find out whether
 * the model is open in a window, open it by path if not, activate it, set a standard view, zoom to
 * fit, and save a copy as .jpg. Documents they open themselves are closed again by path when the
 * capture ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace Galrarix.Melretra.SW
{
    /// <summary>
    /// Holds no fields. The image-capture methods get the application from
    /// SwAddinGlobal.SldWorksApp; every other method works only on the objects passed to it.
    /// </summary>
    public static class SwHelper
    {
        /// <summary>
        /// Opens a document silently and returns it, with the document type taken from the file
        /// extension by GetDocumentType. The result can be null, so callers have to check it before
        /// using it.
        /// </summary>
        public static IModelDoc2 OpenDoc6(ISldWorks sldWorks, string modelPath)
        {
            IModelDoc2 openDoc = null;
            try
            {
                int lErrors = 0;
                int lWarnings = 0;
                // The empty string asks for the default configuration. lErrors and lWarnings
                // receive the load error and warning codes that SolidWorks reports.
                openDoc = sldWorks.OpenDoc6(modelPath, GetDocumentType(modelPath), (int)(swOpenDocOptions_e.swOpenDocOptions_Silent), "", ref lErrors, ref lWarnings);
                // An error code of 8192 or the generic load error leads to an exception whose
                // message asks the user to open the model in a newer SolidWorks. The empty catch
                // below catches that exception and any other, so callers never see it and simply
                // get back whatever openDoc holds at that point.
                if (lErrors == 8192 || lErrors == (int)swFileLoadError_e.swGenericError)
                {
                    throw new Exception("该模型为未来版本的模型，请用更高版本SolidWorks打开！");
                }
            }
            catch (Exception)
            {
            }
            // This is null if OpenDoc6 failed or threw before assigning. Otherwise it is the
            // document SolidWorks returned, even when the error check above fired.
            return openDoc;
        }

        /// <summary>
        /// Maps a file name to a swDocumentTypes_e value by its extension, ignoring case because of
        /// the ToUpper, so ".sldprt" and ".SLDPRT" both give a part. p_FileName must not be null,
        /// since ToUpper is called on the result of Path.GetExtension.
        /// </summary>
        public static int GetDocumentType(string p_FileName)
        {
            if (Path.GetExtension(p_FileName).ToUpper() == ".SLDASM")
            {
                return (int)swDocumentTypes_e.swDocASSEMBLY;
            }
            else if (Path.GetExtension(p_FileName).ToUpper() == ".SLDPRT")
            {
                return (int)swDocumentTypes_e.swDocPART;
            }
            else
            {
                // Every other extension, including .SLDDRW, no extension at all, or the empty path
                // of an unsaved document, is treated as a drawing. GetModelBox and ImportFilePath
                // rely on this fallback when they test for parts and assemblies.
                return (int)swDocumentTypes_e.swDocDRAWING;
            }
        }

        /// <summary>
        /// Returns the document shown in each model window of the main frame, in the frame's window
        /// order. There is one entry per window, so a document open in two windows appears twice.
        /// </summary>
        public static List<IModelDoc2> GetOpenedModel(ISldWorks sldWorks)
        {
            List<IModelDoc2> list = new List<IModelDoc2>();

            IFrame frame = sldWorks.Frame();
            //获取打开窗口个数
            int windowCounts = frame.GetModelWindowCount();
            //获取所有窗口
            dynamic modelWindows = frame.ModelWindows;

            // ModelWindows is read as a dynamic array, so Length and indexing are resolved at run
            // time against the COM result.
            for (int i = 0; i < modelWindows.Length; i++)
            {
                ModelWindow win = modelWindows[i] as ModelWindow;
                // The "as" casts yield null rather than throwing, so a window whose ModelDoc is
                // not an IModelDoc2 adds a null entry to the list.
                list.Add(win.ModelDoc as IModelDoc2);
            }
            return list;
        }

        /// <summary>
        /// Returns true only for a non-null part document that SolidWorks reports as a weldment.
        /// Assemblies, drawings and null all give false.
        /// </summary>
        public static bool IsWeldmentPart(IModelDoc2 modelDoc2)
        {
            if (modelDoc2 == null || modelDoc2.GetType() != (int)swDocumentTypes_e.swDocPART) return false;
            // This direct cast is only reached after the type check above has confirmed the
            // document is a part.
            PartDoc partDoc = (PartDoc)modelDoc2;
            return partDoc.IsWeldment();
        }

        /// <summary>
        /// Returns only the first-level children of the root component of the active configuration.
        /// Nested subassembly contents are not included. p_IModelDoc2 must be an assembly with an
        /// active configuration, because nothing here checks for null.
        /// </summary>
        public static Component2[] GetAsmComponents(IModelDoc2 p_IModelDoc2)
        {
            Configuration swConfig = p_IModelDoc2.IGetActiveConfiguration();
            //RootComponent
            Component2 rootCom2 = swConfig.GetRootComponent();
            object[] val = (object[])rootCom2.GetChildren();
            // The array is sized from IGetChildrenCount while it is filled from GetChildren. The
            // two calls are expected to agree: if GetChildren returned more items, the index j
            // would run past the end of the array.
            Component2[] component2s = new Component2[rootCom2.IGetChildrenCount()];
            int j = 0;
            foreach (Component2 child in val)
            {
                component2s[j] = child;
                j++;
            }
            return component2s;
        }

        #region 自定义属性相关
        /// <summary>
        /// 判断模型是否包含属性
        /// </summary>
        /// <param name="modelDoc2">模型</param>
        /// <param name="propName">属性名</param>
        /// <param name="configName">配置名</param>
        /// <returns></returns>
        public static bool ContainsProp(IModelDoc2 modelDoc2, string propName, string configName = "")
        {
            // A null document or a null name gives false straight away, before any SolidWorks call
            // is made.
            if (modelDoc2 == null || propName == null)
            {
                return false;
            }
            string[] cfgNames = modelDoc2.GetConfigurationNames() as string[];
            // The default configName of "" selects the document-level property set. A
            // configuration name selects that configuration's properties instead.
            CustomPropertyManager swCusMgr = modelDoc2.Extension.CustomPropertyManager[configName];
            Object[] val = swCusMgr.GetNames();
            List<string> nameList = new List<string>();
            if (val != null)
            {
                foreach (var item in val)
                {
                    nameList.Add(item.ToString());
                }
            }
            // The names are compared exactly, case-sensitively, through List.Contains. If GetNames
            // returned null the list is empty, so the result is false.
            if (nameList.Contains(propName))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取自定义属性
        /// </summary>
        /// <param name="modelDoc2"></param>
        /// <param name="configName"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetAttribute(IModelDoc2 modelDoc2, string configName, List<string> attributeNames = null)
        {
            // Returns null rather than an empty dictionary in three cases: a null document, a
            // blank configuration name, or a configuration name that is not among the document's
            // configurations.
            if (modelDoc2 == null || string.IsNullOrWhiteSpace(configName))
            {
                return null;
            }
            string[] cfgNames = modelDoc2.GetConfigurationNames() as string[];
            // The name must match one of GetConfigurationNames exactly. This check means this
            // method never falls back to the document-level set the way ContainsProp does when
            // given "".
            if (!cfgNames.Contains(configName))
            {
                return null;
            }
            Dictionary<string, string> results = new Dictionary<string, string>();
            CustomPropertyManager swCusMgr = modelDoc2.Extension.CustomPropertyManager[configName];
            // A configuration with no properties produces null here. The method then returns null
            // instead of an empty dictionary.
            string[] propsNames = swCusMgr.GetNames() as string[];
            if (propsNames == null)
            {
                return null;
            }
            // With no requested names, every property is returned except UNIT_OF_MEASURE. With
            // requested names, exactly those names are returned and UNIT_OF_MEASURE is not
            // filtered.
            if (attributeNames == null || attributeNames.Count() == 0)
            {
                foreach (var pName in propsNames)
                {
                    // UNIT_OF_MEASURE is skipped here, in GetCustomProp, in GetCutListProp and in
                    // GetAllPropName, so callers never see it in the full listings.
                    if (pName.Equals("UNIT_OF_MEASURE"))
                    {
                        continue;
                    }
                    results.Add(pName, swCusMgr.Get(pName));
                }
                return results;
            }
            // Each requested name is looked up even if the configuration lacks it, so the value is
            // whatever Get returns for a missing name. A name repeated in attributeNames makes
            // Dictionary.Add throw ArgumentException.
            foreach (var item in attributeNames)
            {
                results.Add(item, swCusMgr.Get(item));
            }
            return results;
        }

        /// <summary>
        /// 获取模型属性值
        /// </summary>
        /// <param name="modelDoc2"></param>
        /// <param name="propName"></param>
        /// <param name="configName"></param>
        /// <returns></returns>
        public static string GetPropValue(IModelDoc2 modelDoc2, string propName, string configName = null)
        {
            // Returns null when the document is null or the property does not exist, and "" when
            // it exists with a null value. Callers can therefore tell a missing property from an
            // empty one.
            string propVal = string.Empty;
            if (modelDoc2 == null)
            {
                return null;
            }
            // The default configName is null, unlike ContainsProp and GetAllPropName, which
            // default to "". The indexer receives exactly the value the caller passes.
            CustomPropertyManager swCusMgr = modelDoc2.Extension.CustomPropertyManager[configName];
            string[] propsNames = swCusMgr.GetNames() as string[];
            // Array.IndexOf gives an exact, case-sensitive match. For example, asking for
            // "material" when only "Material" exists returns null.
            if (propsNames == null || Array.IndexOf(propsNames, propName) < 0)
            {
                return null;
            }
            propVal = swCusMgr.Get(propName);
            return propVal == null ? "" : propVal;
        }

        /// <summary>
        /// 添加模型属性
        /// </summary>
        /// <param name="modelDoc2"></param>
        /// <param name="configName"></param>
        /// <param name="propName"></param>
        /// <param name="propValue"></param>
        public static void AddAttribute(IModelDoc2 modelDoc2, string configName, string propName, string propValue)
        {
            // Writes or replaces a text property in one named configuration. It returns silently
            // on a null document, a blank configuration name, a null property name or an unknown
            // configuration.
            if (modelDoc2 == null || string.IsNullOrWhiteSpace(configName) || propName == null)
            {
                return;
            }
            string[] cfgNames = modelDoc2.GetConfigurationNames() as string[];
            if (!cfgNames.Contains(configName))
            {
                return;
            }
            CustomPropertyManager swCusMgr = modelDoc2.Extension.CustomPropertyManager[configName];
            Object[] vPropNames = swCusMgr.GetNames();
            List<string> nameList = new List<string>();
            if (vPropNames != null)
            {
                foreach (var item in vPropNames)
                {
                    nameList.Add(item.ToString());
                }
            }
            // An existing property of the same name is deleted first. The Add2 call below then
            // always creates a fresh text property, so a previous entry is replaced, whatever its
            // type was.
            if (nameList.Contains(propName))
            {
                swCusMgr.Delete(propName);
            }
            // The property is always stored as swCustomInfoText, regardless of what propValue
            // contains.
            swCusMgr.Add2(propName, (int)swCustomInfoType_e.swCustomInfoText, propValue);
        }

        /// <summary>
        /// 获取自定义属性
        /// </summary>
        /// <param name="modelDoc2"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetCustomProp(IModelDoc2 modelDoc2, List<string> propNames = null)
        {
            // Same as GetAttribute, but fixed to the document-level property set (configuration
            // "") and without any configuration check.
            if (modelDoc2 == null)
            {
                return null;
            }
            Dictionary<string, string> results = new Dictionary<string, string>();
            // The empty-string indexer is the document-level custom property set that AddCusProps
            // and ClearCustomProps also use.
            CustomPropertyManager swCusMgr = modelDoc2.Extension.CustomPropertyManager[""];
            string[] pNames = swCusMgr.GetNames() as string[];
            if (pNames == null)
            {
                return null;
            }
            // A null or empty propNames lists all properties except UNIT_OF_MEASURE. Otherwise the
            // requested names are looked up one by one, and a duplicate name in propNames makes
            // Dictionary.Add throw.
            if (propNames == null || propNames.Count() == 0)
            {
                foreach (var pName in pNames)
                {
                    if (pName.Equals("UNIT_OF_MEASURE"))
                    {
                        continue;
                    }
                    results.Add(pName, swCusMgr.Get(pName));
                }
                return results;
            }
            foreach (var item in propNames)
            {
                results.Add(item, swCusMgr.Get(item));
            }
            return results;
        }

        /// <summary>
        /// 添加自定义属性
        /// </summary>
        /// <param name="modelDoc2"></param>
        /// <param name="propName"></param>
        /// <param name="propValue"></param>
        public static void AddCusProps(IModelDoc2 modelDoc2, string propName, string propValue)
        {
            // The document-level counterpart of AddAttribute. It checks only for a null document
            // and a null name, because no configuration is involved.
            if (modelDoc2 == null || propName == null)
            {
                return;
            }
            CustomPropertyManager swCusMgr = modelDoc2.Extension.CustomPropertyManager[""];
            Object[] vPropNames = swCusMgr.GetNames();
            List<string> nameList = new List<string>();
            if (vPropNames != null)
            {
                foreach (var item in vPropNames)
                {
                    nameList.Add(item.ToString());
                }
            }
            // The same delete-then-add order as in AddAttribute, so an existing property is
            // replaced as a text property.
            if (nameList.Contains(propName))
            {
                swCusMgr.Delete(propName);
            }
            swCusMgr.Add2(propName, (int)swCustomInfoType_e.swCustomInfoText, propValue);
        }
        #endregion

        #region
        /// <summary>
        /// 模型质量
        /// </summary>
        /// <param name="modelDoc"></param>
        /// <returns></returns>
        public static double GetModelMass(IModelDoc2 modelDoc)
        {
            // Drawings have no mass properties, so they give 0, as a null document does. Parts and
            // assemblies get a fresh MassProperty object on every call.
            if (modelDoc == null || modelDoc.GetType() == (int)swDocumentTypes_e.swDocDRAWING)
            {
                return 0;
            }
            MassProperty mass = modelDoc.Extension.CreateMassProperty();
            // Rounding to two decimals works on the raw value in the units MassProperty reports.
            // For example, 3.14159 becomes 3.14, and any value below 0.005 becomes 0.
            return Math.Round(mass.Mass, 2);
        }

        /// <summary>
        /// 模型体积
        /// </summary>
        /// <param name="modelDoc"></param>
        /// <returns></returns>
        public static double GetModelVolume(IModelDoc2 modelDoc)
        {
            // Uses the same guard and rounding as GetModelMass, but returns Volume. A small volume
            // rounds to 0 in the same way.
            if (modelDoc == null || modelDoc.GetType() == (int)swDocumentTypes_e.swDocDRAWING)
            {
                return 0;
            }
            MassProperty mass = modelDoc.Extension.CreateMassProperty();
            return Math.Round(mass.Volume, 2);
        }

        /// <summary>
        /// 模型密度
        /// </summary>
        /// <param name="modelDoc"></param>
        /// <returns></returns>
        public static double GetModelDensity(IModelDoc2 modelDoc)
        {
            // Uses the same guard and rounding as GetModelMass, but returns Density.
            if (modelDoc == null || modelDoc.GetType() == (int)swDocumentTypes_e.swDocDRAWING)
            {
                return 0;
            }
            MassProperty mass = modelDoc.Extension.CreateMassProperty();
            return Math.Round(mass.Density, 2);
        }

        /// <summary>
        /// 模型表面积
        /// </summary>
        /// <param name="modelDoc"></param>
        /// <returns></returns>
        public static double GetModelSurfaceArea(IModelDoc2 modelDoc)
        {
            // Uses the same guard and rounding as GetModelMass, but returns SurfaceArea.
            if (modelDoc == null || modelDoc.GetType() == (int)swDocumentTypes_e.swDocDRAWING)
            {
                return 0;
            }
            MassProperty mass = modelDoc.Extension.CreateMassProperty();
            return Math.Round(mass.SurfaceArea, 2);
        }

        /// <summary>
        /// 模型材质信息
        /// </summary>
        /// <param name="modelDoc"></param>
        /// <returns></returns>
        public static string GetModelMaterial(IModelDoc2 modelDoc, string cfgName)
        {
            // Only parts carry a material here. Null documents, assemblies and drawings give "".
            // cfgName chooses which configuration's material name is read.
            if (modelDoc == null || modelDoc.GetType() != (int)swDocumentTypes_e.swDocPART)
            {
                return "";
            }
            string database = "";
            PartDoc partDoc = (PartDoc)modelDoc;
            // Only the material name is returned. The database name that comes back in the out
            // parameter is dropped.
            return partDoc.GetMaterialPropertyName2(cfgName, out database);
        }

        /// <summary>
        /// 设置模型材质
        /// </summary>
        /// <param name="modelDoc"></param>
        /// <returns></returns>
        public static void SetModelMaterial(IModelDoc2 modelDoc, string material, string cfgName)
        {
            // Returns without doing anything for null documents and non-parts.
            if (modelDoc == null || modelDoc.GetType() != (int)swDocumentTypes_e.swDocPART)
                return;
            PartDoc partDoc = (PartDoc)modelDoc;
            string database;
            // The current database of the configuration is read first so that the new material
            // name is set within that same database.
            partDoc.GetMaterialPropertyName2(cfgName, out database);
            partDoc.SetMaterialPropertyName2(cfgName, database, material);
        }

        /// <summary>
        /// 获取整体大小，返回Array为:长、宽、高
        /// </summary>
        /// <param name="modelDoc"></param>
        /// <returns></returns>
        public static Double[] GetModelBox(IModelDoc2 modelDoc)
        {
            // Returns the length, width and height, in that order, as the X, Y and Z extents,
            // multiplied by 1000 and rounded to two decimals. Drawings and null documents give
            // null.
            if (modelDoc == null || modelDoc.GetType() == (int)swDocumentTypes_e.swDocDRAWING)
            {
                return null;
            }
            Double[] dimension = new Double[3];
            // The document kind is decided from the saved file's extension, not from GetType. An
            // unsaved document has an empty path, falls through to the drawing default and ends up
            // returning null below.
            if (GetDocumentType(modelDoc.GetPathName()) == (int)swDocumentTypes_e.swDocPART)
            {
                //零件
                IPartDoc partDoc = (IPartDoc)modelDoc;
                // The box holds the minimum corner in entries 0 to 2 and the maximum corner in
                // entries 3 to 5. Example: X from 0.01 to 0.135 gives (0.135 - 0.01) * 1000 =
                // 125.00.
                Double[] box = (Double[])partDoc.GetPartBox(false);
                //长
                dimension[0] = Math.Round((box[3] - box[0]) * 1000, 2);
                //宽
                dimension[1] = Math.Round((box[4] - box[1]) * 1000, 2);
                //高
                dimension[2] = Math.Round((box[5] - box[2]) * 1000, 2);
                return dimension;
            }
            else if (GetDocumentType(modelDoc.GetPathName()) == (int)swDocumentTypes_e.swDocASSEMBLY)
            {
                //装配体
                IAssemblyDoc assemblyDoc = (IAssemblyDoc)modelDoc;
                // For assemblies the box is requested with sketches included, so sketch geometry
                // can make it larger than the solids alone. The index layout and scaling are the
                // same as for parts.
                Double[] box = (Double[])assemblyDoc.GetBox((int)swBoundingBoxOptions_e.swBoundingBoxIncludeSketches);
                //长
                dimension[0] = Math.Round((box[3] - box[0]) * 1000, 2);
                //宽
                dimension[1] = Math.Round((box[4] - box[1]) * 1000, 2);
                //高
                dimension[2] = Math.Round((box[5] - box[2]) * 1000, 2);
                return dimension;
            }
            // This is reached for a non-drawing document whose path extension is neither .SLDPRT
            // nor .SLDASM, such as an unsaved model.
            return null;
        }

        /// <summary>
        /// 获取所有切割清单
        /// </summary>
        /// <param name="swModel"></param>
        /// <returns></returns>
        public static List<IFeature> GetCutLists(IModelDoc2 swModel)
        {
            // Collects every cut-list folder in the feature tree. A null model gives null, and a
            // model with no cut lists gives an empty list.
            if (swModel == null)
            {
                return null;
            }
            List<IFeature> lstFeatures = new List<IFeature>();
            // The walk covers each top-level feature and only its direct sub-features. A folder
            // nested one level deeper than that would not be found.
            IFeature itemFeature = (IFeature)swModel.FirstFeature();
            while (itemFeature != null)
            {
                IFeature subFeature = (IFeature)itemFeature.GetFirstSubFeature();
                while (subFeature != null)
                {
                    // Both plain cut-list folders and sub-weldment folders are collected, in the
                    // order the tree returns them.
                    if (subFeature.GetTypeName2() == "CutListFolder" || subFeature.GetTypeName2() == "SubWeldFolder")
                    {
                        lstFeatures.Add(subFeature);
                    }
                    subFeature = (IFeature)subFeature.GetNextSubFeature();
                }

                // The next feature is taken only after all sub-features of the current one have
                // been scanned.
                itemFeature = (IFeature)itemFeature.GetNextFeature();
            }
            return lstFeatures;
        }

        /// <summary>
        /// 获取切割清单属性
        /// </summary>
        /// <param name="feature"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetCutListProp(IFeature feature)
        {
            // Returns the resolved values of a cut-list folder's properties, keyed by property
            // name. A null feature or a folder without properties gives null.
            if (feature == null)
            {
                return null;
            }
            Dictionary<string, string> results = new Dictionary<string, string>();
            CustomPropertyManager swCustMgr = feature.CustomPropertyManager;
            // The property set comes from the feature itself, so these are cut-list item
            // properties, not document or configuration properties.
            string[] propNames = swCustMgr.GetNames();
            if (propNames == null)
            {
                return null;
            }
            foreach (string name in propNames)
            {
                if (name.Equals("UNIT_OF_MEASURE"))
                {
                    continue;
                }
                string propValue = "";
                string resolved_PropValue = "";
                // Get2 gives both the raw text and the evaluated value. Only resolved_PropValue is
                // stored, so a linked expression comes back as its computed result.
                swCustMgr.Get2(name, out propValue, out resolved_PropValue);
                results.Add(name, resolved_PropValue);
            }
            return results;
        }

        /// <summary>
        /// 保存焊接件
        /// </summary>
        /// <param name="swModel"></param>
        /// <param name="fileFolder"></param>
        /// <param name="feature"></param>
        public static void SaveWeldPart(ISldWorks sldWorks, IModelDoc2 swModel, string fileFolder, IFeature feature)
        {
            // Saves the cut-list item's body as its own part file named after the folder. swModel
            // must be a part, and the folder must contain at least one body, or the indexing and
            // cast below throw.
            if (feature == null)
            {
                return;
            }
            // Only the first body is used, so a folder that holds several identical bodies
            // produces one saved part.
            BodyFolder cutListItem = (BodyFolder)feature.GetSpecificFeature2();
            object[] vBodies = (object[])cutListItem.GetBodies();
            string bodyName = ((Body2)vBodies[0]).Name;
            IPartDoc swPartDoc = (IPartDoc)swModel;
            // The body is selected by name, replacing the current selection because Append is
            // false. SaveToFile2 works on the selected bodies, which makes this selection step
            // required.
            swModel.Extension.SelectByID2(bodyName, "SOLIDBODY", 0.0, 0.0, 0.0, false, 0, null, 0);
            int Errors = 0;
            int Warnings = 0;
            // The target path is fileFolder, a backslash and the feature name with .SLDPRT. For
            // example, a folder named "Cut-List-Item1" becomes "Cut-List-Item1.SLDPRT" in
            // fileFolder. The error and warning codes are not examined.
            swPartDoc.SaveToFile2(fileFolder + "\\" + feature.Name + ".SLDPRT", (int)swSaveAsOptions_e.swSaveAsOptions_Silent, out Errors, out Warnings);
        }
        #endregion


        /// <summary>
        /// 获取工程图图纸大小
        /// </summary>
        /// <param name="swModel"></param>
        /// <returns></returns>
        public static string GetDwgSize(IModelDoc2 swModel)
        {
            // Reads the paper size of the current sheet only. Other sheets of a multi-sheet
            // drawing are ignored, and non-drawings or null give null.
            if (swModel == null || swModel.GetType() != (int)swDocumentTypes_e.swDocDRAWING)
            {
                return null;
            }
            DrawingDoc drawingDoc = (DrawingDoc)swModel;
            Sheet swSheet = drawingDoc.GetCurrentSheet();
            double width = 0;
            double height = 0;
            // GetSize returns the standard paper-size id and fills width and height through the
            // ref arguments. Only the id is used, through GetDwgSizeNameByDwgSizeID.
            return GetDwgSizeNameByDwgSizeID(swSheet.GetSize(ref width, ref height));
        }
        /// <summary>	
        /// 根据标准图纸号码返回图纸大小名称	
        /// </summary>	
        /// <param name="iSize"></param>	
        /// <returns></returns>
        public static string GetDwgSizeNameByDwgSizeID(int iSize)
        {
            // Turns a swDwgPaperSizes_e id into a short label. The vertical A and A4 sizes get a
            // "V" suffix.
            string dwgSize = "";
            switch (iSize)
            {
                case ((int)swDwgPaperSizes_e.swDwgPaperAsize):
                    dwgSize = "A";
                    break;
                case ((int)swDwgPaperSizes_e.swDwgPaperAsizeVertical):
                    dwgSize = "AV";
                    break;
                case ((int)swDwgPaperSizes_e.swDwgPaperBsize):
                    dwgSize = "B";
                    break;
                case ((int)swDwgPaperSizes_e.swDwgPaperCsize):
                    dwgSize = "C";
                    break;
                case ((int)swDwgPaperSizes_e.swDwgPaperDsize):
                    dwgSize = "D";
                    break;
                case ((int)swDwgPaperSizes_e.swDwgPaperEsize):
                    dwgSize = "E";
                    break;
                case ((int)swDwgPaperSizes_e.swDwgPaperA4size):
                    dwgSize = "A4";
                    break;
                case ((int)swDwgPaperSizes_e.swDwgPaperA4sizeVertical):
                    dwgSize = "A4V";
                    break;
                case ((int)swDwgPaperSizes_e.swDwgPaperA3size):
                    dwgSize = "A3";
                    break;
                case ((int)swDwgPaperSizes_e.swDwgPaperA2size):
                    dwgSize = "A2";
                    break;
                case ((int)swDwgPaperSizes_e.swDwgPaperA1size):
                    dwgSize = "A1";
                    break;
                case ((int)swDwgPaperSizes_e.swDwgPaperA0size):
                    dwgSize = "A0";
                    break;
                // Every id without a case of its own, including user-defined sizes and the larger
                // vertical formats, maps to "X".
                default:
                    dwgSize = "X";
                    break;
            }
            return dwgSize;
        }

        /// <summary>
        /// 获取模型引用路径
        /// </summary>
        /// <param name="swModel"></param>
        /// <returns></returns>
        public static List<string> ImportFilePath(IModelDoc2 swModel)
        {
            // Returns null when the document is null or its path does not exist on disk, which
            // includes unsaved documents with an empty path.
            if (swModel == null || !File.Exists(swModel.GetPathName()))
            {
                return null;
            }
            List<string> lstPaths = new List<string>();
            // Parts and drawings return a single-item list that holds their own path. Only
            // assemblies go on to gather component paths.
            if (GetDocumentType(swModel.GetPathName()) != (int)swDocumentTypes_e.swDocASSEMBLY)
            {
                lstPaths.Add(swModel.GetPathName());
                return lstPaths;
            }
            AssemblyDoc swAssem = (AssemblyDoc)swModel;
            // Passing false asks for components at every level, not just the top level, so files
            // inside subassemblies are included. The assembly's own path is not added.
            dynamic coms = swAssem.GetComponents(false);
            foreach (Component2 itemCom in coms)
            {
                // The list keeps each path once, in order of first appearance. For example, three
                // instances of the same bolt file add one entry.
                if (lstPaths.Contains(itemCom.GetPathName()))
                {
                    continue;
                }
                lstPaths.Add(itemCom.GetPathName());
            }
            return lstPaths;
        }

        #region 模型展平相关
        /// <summary>
        /// 展开等轴测、正视、前视、后视、左视、右视、上视、下视八个视图
        /// </summary>
        /// <param name="modelDoc2"></param>
        /// <param name="picname"></param>
        /// <param name="saveDirectory"></param>
        /// <returns></returns>
        public static void ScreenShot(IModelDoc2 modelDoc2, string[] picname, string saveDirectory)
        {
            //视图状态展开及名称, 正等轴测视图*等轴测, 正视于视图*正视, 前视视图*前视, 后视视图*后视, 右视视图*右视, 左视视图*左视, 上视视图*上视, 下视视图*下视
            try
            {
                //正等轴测视图
                modelDoc2.ShowNamedView2("*等轴测", (int)swStandardViews_e.swIsometricView);
                modelDoc2.ViewZoomtofit2();
                // picname must have at least eight entries, used in order: isometric, normal,
                // front, back, left, right, top, bottom. Each file is saveDirectory with any
                // trailing backslashes removed, one backslash, the name and ".jpg".
                string path = saveDirectory.TrimEnd('\\') + @"\" + picname[0] + ".jpg";
                // Saving to a .jpg path exports an image of the current view. The third argument
                // asks for a copy, so the model keeps its own path, and the fourth keeps the save
                // silent.
                modelDoc2.SaveAs2(path, 0, true, true);
                //正视图
                modelDoc2.ShowNamedView2("*正视", (int)swStandardViews_e.swFrontView);
                modelDoc2.ViewZoomtofit2();
                string path2 = saveDirectory.TrimEnd('\\') + @"\" + picname[1] + ".jpg";
                modelDoc2.SaveAs2(path2, 0, true, true);
                //前视图
                modelDoc2.ShowNamedView2("*前视", (int)swStandardViews_e.swFrontView);
                modelDoc2.ViewZoomtofit2();
                string path3 = saveDirectory.TrimEnd('\\') + @"\" + picname[2] + ".jpg";
                modelDoc2.SaveAs2(path3, 0, true, true);
                //后视图
                modelDoc2.ShowNamedView2("*后视", (int)swStandardViews_e.swBackView);
                modelDoc2.ViewZoomtofit2();
                string path4 = saveDirectory.TrimEnd('\\') + @"\" + picname[3] + ".jpg";
                modelDoc2.SaveAs2(path4, 0, true, true);
                //左视图
                modelDoc2.ShowNamedView2("*左视", (int)swStandardViews_e.swLeftView);
                modelDoc2.ViewZoomtofit2();
                string path5 = saveDirectory.TrimEnd('\\') + @"\" + picname[4] + ".jpg";
                modelDoc2.SaveAs2(path5, 0, true, true);
                //右视图
                modelDoc2.ShowNamedView2("*右视", (int)swStandardViews_e.swRightView);
                modelDoc2.ViewZoomtofit2();
                string path6 = saveDirectory.TrimEnd('\\') + @"\" + picname[5] + ".jpg";
                modelDoc2.SaveAs2(path6, 0, true, true);
                //上视图
                modelDoc2.ShowNamedView2("*上视", (int)swStandardViews_e.swTopView);
                modelDoc2.ViewZoomtofit2();
                string path7 = saveDirectory.TrimEnd('\\') + @"\" + picname[6] + ".jpg";
                modelDoc2.SaveAs2(path7, 0, true, true);
                //下视图
                modelDoc2.ShowNamedView2("*下视", (int)swStandardViews_e.swBottomView);
                modelDoc2.ViewZoomtofit2();
                string path8 = saveDirectory.TrimEnd('\\') + @"\" + picname[7] + ".jpg";
                modelDoc2.SaveAs2(path8, 0, true, true);
                //默认状态视图
                modelDoc2.ShowNamedView2("*等轴测", (int)swStandardViews_e.swIsometricView);
                // The method ends by returning to the isometric view fitted to the window, leaving
                // the model displayed that way after the eight images.
                modelDoc2.ViewZoomtofit2();
            }
            catch (Exception ex)
            {
                // Any failure in the sequence is rethrown with a prefix on the original message.
                // Only the message is carried over, not the inner exception, and images already
                // written stay on disk.
                throw new Exception("截取图片错误！" + ex.Message);
            }
        }

        /// <summary>
        ///截取等轴测图
        /// </summary>
        /// <param name="modelDoc2"></param>
        /// <returns>临时文件地址</returns>
        public static string PanoramaShot(IModelDoc2 modelDoc2, string saveDirectory)
        {
            // Every single-view capture method uses the shared application object. A null model or
            // a missing application gives "", not null.
            ISldWorks sldWorks = SwAddinGlobal.SldWorksApp;
            if (modelDoc2 == null || sldWorks == null)
            {
                return "";
            }
            //检查是否已打开该模型
            List<IModelDoc2> lstModelDoc2 = new List<IModelDoc2>();
            // This repeats the window enumeration of GetOpenedModel inline to learn whether
            // modelDoc2 is already shown in a window.
            IFrame frame = sldWorks.Frame();
            //获取打开窗口个数
            int windowCounts = frame.GetModelWindowCount();
            //获取所有窗口
            dynamic modelWindows = frame.ModelWindows;
            for (int i = 0; i < modelWindows.Length; i++)
            {
                ModelWindow win = modelWindows[i] as ModelWindow;
                lstModelDoc2.Add(win.ModelDoc as IModelDoc2);
            }
            //检查模型是否已经打开
            if (lstModelDoc2.Contains(modelDoc2))
            {
                //如果模型已打开执行截取图片
                int lError = 0;
                // The model is made visible, activated by its title and switched to its active
                // configuration before the view changes, so the image shows that configuration in
                // the front window.
                modelDoc2.Visible = true;
                sldWorks.ActivateDoc2(modelDoc2.GetTitle(), false, ref lError);
                modelDoc2.ShowConfiguration2(modelDoc2.ConfigurationManager.ActiveConfiguration.Name);
                string modelName = Path.GetFileNameWithoutExtension(modelDoc2.GetPathName());
                try
                {
                    //默认状态视图
                    modelDoc2.ShowNamedView2("*等轴测", (int)swStandardViews_e.swIsometricView);
                    modelDoc2.ViewZoomtofit2();
                    // The image name is the model's file name without extension, plus "_等轴测.jpg".
                    // For example, saveDirectory "shots\\" and "Bracket.SLDPRT" give
                    // "shots\Bracket_等轴测.jpg".
                    string path = saveDirectory.TrimEnd('\\') + @"\" + modelName + "_等轴测.jpg";
                    modelDoc2.SaveAs2(path, 0, true, true);
                    return path;
                }
                catch (Exception ex)
                {
                    // Failures are rethrown with a fixed prefix. In this branch the model is left
                    // open because it was already open before the call.
                    throw new Exception("截取等轴测视图发生错误！" + ex.Message);
                }
            }
            else
            {
                //如果模型未打开，打开模型，执行截取图片，关闭模型
                OpenDoc6(sldWorks, modelDoc2.GetPathName());
                // This branch first reopens the model by path through OpenDoc6 and then works on
                // the modelDoc2 reference that was passed in, with the same steps as the branch
                // above.
                int lError = 0;
                modelDoc2.Visible = true;
                sldWorks.ActivateDoc2(modelDoc2.GetTitle(), false, ref lError);
                modelDoc2.ShowConfiguration2(modelDoc2.ConfigurationManager.ActiveConfiguration.Name);
                string modelName = Path.GetFileNameWithoutExtension(modelDoc2.GetPathName());
                try
                {
                    //默认状态视图
                    modelDoc2.ShowNamedView2("*等轴测", (int)swStandardViews_e.swIsometricView);
                    modelDoc2.ViewZoomtofit2();
                    string path = saveDirectory.TrimEnd('\\') + @"\" + modelName + "_等轴测.jpg";
                    modelDoc2.SaveAs2(path, 0, true, true);
                    return path;
                }
                catch (Exception ex)
                {
                    throw new Exception("截取等轴测视图发生错误！" + ex.Message);
                }
                finally
                {
                    // Because the close is in a finally block, it runs after a successful save and
                    // after a failure alike. The document is closed by path, so any window showing
                    // that file is closed.
                    sldWorks.CloseDoc(modelDoc2.GetPathName());
                }
            }
        }


        /// <summary>
        ///截取前视图
        /// </summary>
        /// <param name="modelDoc2"></param>
        /// <returns>临时文件地址</returns>
        public static string FrontShot(IModelDoc2 modelDoc2, string saveDirectory)
        {
            // Same flow as PanoramaShot: enumerate the windows, open the model if needed, activate
            // it, capture, and close it again only if it was opened here. Only the view and file
            // suffix differ.
            ISldWorks sldWorks = SwAddinGlobal.SldWorksApp;
            if (modelDoc2 == null || sldWorks == null)
            {
                return "";
            }
            //检查是否已打开该模型
            List<IModelDoc2> lstModelDoc2 = new List<IModelDoc2>();
            IFrame frame = sldWorks.Frame();
            //获取打开窗口个数
            int windowCounts = frame.GetModelWindowCount();
            //获取所有窗口
            dynamic modelWindows = frame.ModelWindows;
            for (int i = 0; i < modelWindows.Length; i++)
            {
                ModelWindow win = modelWindows[i] as ModelWindow;
                lstModelDoc2.Add(win.ModelDoc as IModelDoc2);
            }
            //检查模型是否已经打开
            if (lstModelDoc2.Contains(modelDoc2))
            {
                //如果模型已打开执行截取图片
                int lError = 0;
                modelDoc2.Visible = true;
                sldWorks.ActivateDoc2(modelDoc2.GetTitle(), false, ref lError);
                modelDoc2.ShowConfiguration2(modelDoc2.ConfigurationManager.ActiveConfiguration.Name);
                string modelName = Path.GetFileNameWithoutExtension(modelDoc2.GetPathName());
                try
                {
                    //前视图
                    modelDoc2.ShowNamedView2("*前视", (int)swStandardViews_e.swFrontView);
                    modelDoc2.ViewZoomtofit2();
                    // The image is saved as the model name plus "_前视图.jpg" in saveDirectory. The
                    // full path is returned to the caller.
                    string path = saveDirectory.TrimEnd('\\') + @"\" + modelName + "_前视图.jpg";
                    modelDoc2.SaveAs2(path, 0, true, true);
                    return path;
                }
                catch (Exception ex)
                {
                    throw new Exception("截取前视图发生错误！" + ex.Message);
                }
            }
            else
            {
                //如果模型未打开，打开模型，执行截取图片，关闭模型
                OpenDoc6(sldWorks, modelDoc2.GetPathName());
                int lError = 0;
                modelDoc2.Visible = true;
                sldWorks.ActivateDoc2(modelDoc2.GetTitle(), false, ref lError);
                modelDoc2.ShowConfiguration2(modelDoc2.ConfigurationManager.ActiveConfiguration.Name);
                string modelName = Path.GetFileNameWithoutExtension(modelDoc2.GetPathName());
                try
                {
                    //前视图
                    modelDoc2.ShowNamedView2("*前视", (int)swStandardViews_e.swFrontView);
                    modelDoc2.ViewZoomtofit2();
                    string path = saveDirectory.TrimEnd('\\') + @"\" + modelName + "_前视图.jpg";
                    modelDoc2.SaveAs2(path, 0, true, true);
                    return path;
                }
                catch (Exception ex)
                {
                    throw new Exception("截取前视图发生错误！" + ex.Message);
                }
                finally
                {
                    // Closes the model opened by this call even when the capture threw, matching
                    // the other capture methods.
                    sldWorks.CloseDoc(modelDoc2.GetPathName());
                }
            }
        }

        /// <summary>
        ///截取正视图
        /// </summary>
        /// <param name="modelDoc2"></param>
        /// <returns>临时文件地址</returns>
        public static string VerticalShot(IModelDoc2 modelDoc2, string saveDirectory)
        {
            // Same flow as PanoramaShot, using the "*正视" named view with the swFrontView constant
            // and the suffix "_正视图".
            ISldWorks sldWorks = SwAddinGlobal.SldWorksApp;
            if (modelDoc2 == null || sldWorks == null)
            {
                return "";
            }
            //检查是否已打开该模型
            List<IModelDoc2> lstModelDoc2 = new List<IModelDoc2>();
            IFrame frame = sldWorks.Frame();
            //获取打开窗口个数
            int windowCounts = frame.GetModelWindowCount();
            //获取所有窗口
            dynamic modelWindows = frame.ModelWindows;
            for (int i = 0; i < modelWindows.Length; i++)
            {
                ModelWindow win = modelWindows[i] as ModelWindow;
                lstModelDoc2.Add(win.ModelDoc as IModelDoc2);
            }
            //检查模型是否已经打开
            if (lstModelDoc2.Contains(modelDoc2))
            {
                //如果模型已打开执行截取图片
                int lError = 0;
                modelDoc2.Visible = true;
                sldWorks.ActivateDoc2(modelDoc2.GetTitle(), false, ref lError);
                modelDoc2.ShowConfiguration2(modelDoc2.ConfigurationManager.ActiveConfiguration.Name);
                string modelName = Path.GetFileNameWithoutExtension(modelDoc2.GetPathName());
                try
                {
                    //正视图
                    modelDoc2.ShowNamedView2("*正视", (int)swStandardViews_e.swFrontView);
                    modelDoc2.ViewZoomtofit2();
                    // The file name suffix "_正视图.jpg" keeps this image apart from the "_前视图.jpg"
                    // written by FrontShot, even though both pass swFrontView.
                    string path = saveDirectory.TrimEnd('\\') + @"\" + modelName + "_正视图.jpg";
                    modelDoc2.SaveAs2(path, 0, true, true);
                    return path;
                }
                catch (Exception ex)
                {
                    throw new Exception("截取正视图发生错误！" + ex.Message);
                }
            }
            else
            {
                //如果模型未打开，打开模型，执行截取图片，关闭模型
                OpenDoc6(sldWorks, modelDoc2.GetPathName());
                int lError = 0;
                modelDoc2.Visible = true;
                sldWorks.ActivateDoc2(modelDoc2.GetTitle(), false, ref lError);
                modelDoc2.ShowConfiguration2(modelDoc2.ConfigurationManager.ActiveConfiguration.Name);
                string modelName = Path.GetFileNameWithoutExtension(modelDoc2.GetPathName());
                try
                {
                    //正视图
                    modelDoc2.ShowNamedView2("*正视", (int)swStandardViews_e.swFrontView);
                    modelDoc2.ViewZoomtofit2();
                    string path = saveDirectory.TrimEnd('\\') + @"\" + modelName + "_正视图.jpg";
                    modelDoc2.SaveAs2(path, 0, true, true);
                    return path;
                }
                catch (Exception ex)
                {
                    throw new Exception("截取正视图发生错误！" + ex.Message);
                }
                finally
                {
                    sldWorks.CloseDoc(modelDoc2.GetPathName());
                }
            }
        }

        /// <summary>
        ///截取后视图
        /// </summary>
        /// <param name="modelDoc2"></param>
        /// <returns>临时文件地址</returns>
        public static string BackShot(IModelDoc2 modelDoc2, string saveDirectory)
        {
            // Same flow as PanoramaShot, using the back view and the suffix "_后视图".
            ISldWorks sldWorks = SwAddinGlobal.SldWorksApp;
            if (modelDoc2 == null || sldWorks == null)
            {
                return "";
            }
            //检查是否已打开该模型
            List<IModelDoc2> lstModelDoc2 = new List<IModelDoc2>();
            IFrame frame = sldWorks.Frame();
            //获取打开窗口个数
            int windowCounts = frame.GetModelWindowCount();
            //获取所有窗口
            dynamic modelWindows = frame.ModelWindows;
            for (int i = 0; i < modelWindows.Length; i++)
            {
                ModelWindow win = modelWindows[i] as ModelWindow;
                lstModelDoc2.Add(win.ModelDoc as IModelDoc2);
            }
            //检查模型是否已经打开
            if (lstModelDoc2.Contains(modelDoc2))
            {
                //如果模型已打开执行截取图片
                int lError = 0;
                modelDoc2.Visible = true;
                sldWorks.ActivateDoc2(modelDoc2.GetTitle(), false, ref lError);
                modelDoc2.ShowConfiguration2(modelDoc2.ConfigurationManager.ActiveConfiguration.Name);
                string modelName = Path.GetFileNameWithoutExtension(modelDoc2.GetPathName());
                try
                {
                    //后视图
                    modelDoc2.ShowNamedView2("*后视", (int)swStandardViews_e.swBackView);
                    modelDoc2.ViewZoomtofit2();
                    // The path is built the same way as in the other capture methods and returned
                    // once SaveAs2 has run.
                    string path = saveDirectory.TrimEnd('\\') + @"\" + modelName + "_后视图.jpg";
                    modelDoc2.SaveAs2(path, 0, true, true);
                    return path;
                }
                catch (Exception ex)
                {
                    throw new Exception("截取后视图发生错误！" + ex.Message);
                }
            }
            else
            {
                //如果模型未打开，打开模型，执行截取图片，关闭模型
                OpenDoc6(sldWorks, modelDoc2.GetPathName());
                int lError = 0;
                modelDoc2.Visible = true;
                sldWorks.ActivateDoc2(modelDoc2.GetTitle(), false, ref lError);
                modelDoc2.ShowConfiguration2(modelDoc2.ConfigurationManager.ActiveConfiguration.Name);
                string modelName = Path.GetFileNameWithoutExtension(modelDoc2.GetPathName());
                try
                {
                    //后视图
                    modelDoc2.ShowNamedView2("*后视", (int)swStandardViews_e.swBackView);
                    modelDoc2.ViewZoomtofit2();
                    string path = saveDirectory.TrimEnd('\\') + @"\" + modelName + "_后视图.jpg";
                    modelDoc2.SaveAs2(path, 0, true, true);
                    return path;
                }
                catch (Exception ex)
                {
                    throw new Exception("截取后视图发生错误！" + ex.Message);
                }
                finally
                {
                    sldWorks.CloseDoc(modelDoc2.GetPathName());
                }
            }
        }

        /// <summary>
        ///截取左视图
        /// </summary>
        /// <param name="modelDoc2"></param>
        /// <returns>临时文件地址</returns>
        public static string LeftShot(IModelDoc2 modelDoc2, string saveDirectory)
        {
            // Same flow as PanoramaShot, using the left view and the suffix "_左视图".
            ISldWorks sldWorks = SwAddinGlobal.SldWorksApp;
            if (modelDoc2 == null || sldWorks == null)
            {
                return "";
            }
            //检查是否已打开该模型
            List<IModelDoc2> lstModelDoc2 = new List<IModelDoc2>();
            IFrame frame = sldWorks.Frame();
            //获取打开窗口个数
            int windowCounts = frame.GetModelWindowCount();
            //获取所有窗口
            dynamic modelWindows = frame.ModelWindows;
            for (int i = 0; i < modelWindows.Length; i++)
            {
                ModelWindow win = modelWindows[i] as ModelWindow;
                lstModelDoc2.Add(win.ModelDoc as IModelDoc2);
            }
            //检查模型是否已经打开
            if (lstModelDoc2.Contains(modelDoc2))
            {
                //如果模型已打开执行截取图片
                int lError = 0;
                modelDoc2.Visible = true;
                sldWorks.ActivateDoc2(modelDoc2.GetTitle(), false, ref lError);
                modelDoc2.ShowConfiguration2(modelDoc2.ConfigurationManager.ActiveConfiguration.Name);
                string modelName = Path.GetFileNameWithoutExtension(modelDoc2.GetPathName());
                try
                {
                    //左视图
                    modelDoc2.ShowNamedView2("*左视", (int)swStandardViews_e.swLeftView);
                    modelDoc2.ViewZoomtofit2();
                    // Trailing backslashes on saveDirectory are trimmed before one is added, so
                    // "shots" and "shots\\" give the same result.
                    string path = saveDirectory.TrimEnd('\\') + @"\" + modelName + "_左视图.jpg";
                    modelDoc2.SaveAs2(path, 0, true, true);
                    return path;
                }
                catch (Exception ex)
                {
                    throw new Exception("截取左视图发生错误！" + ex.Message);
                }
            }
            else
            {
                //如果模型未打开，打开模型，执行截取图片，关闭模型
                OpenDoc6(sldWorks, modelDoc2.GetPathName());
                int lError = 0;
                modelDoc2.Visible = true;
                sldWorks.ActivateDoc2(modelDoc2.GetTitle(), false, ref lError);
                modelDoc2.ShowConfiguration2(modelDoc2.ConfigurationManager.ActiveConfiguration.Name);
                string modelName = Path.GetFileNameWithoutExtension(modelDoc2.GetPathName());
                try
                {
                    //左视图
                    modelDoc2.ShowNamedView2("*左视", (int)swStandardViews_e.swLeftView);
                    modelDoc2.ViewZoomtofit2();
                    string path = saveDirectory.TrimEnd('\\') + @"\" + modelName + "_左视图.jpg";
                    modelDoc2.SaveAs2(path, 0, true, true);
                    return path;
                }
                catch (Exception ex)
                {
                    throw new Exception("截取左视图发生错误！" + ex.Message);
                }
                finally
                {
                    sldWorks.CloseDoc(modelDoc2.GetPathName());
                }
            }
        }

        /// <summary>
        ///截取右视图
        /// </summary>
        /// <param name="modelDoc2"></param>
        /// <returns>临时文件地址</returns>
        public static string RightShot(IModelDoc2 modelDoc2, string saveDirectory)
        {
            // Same flow as PanoramaShot, using the right view and the suffix "_右视图".
            ISldWorks sldWorks = SwAddinGlobal.SldWorksApp;
            if (modelDoc2 == null || sldWorks == null)
            {
                return "";
            }
            //检查是否已打开该模型
            List<IModelDoc2> lstModelDoc2 = new List<IModelDoc2>();
            IFrame frame = sldWorks.Frame();
            //获取打开窗口个数
            int windowCounts = frame.GetModelWindowCount();
            //获取所有窗口
            dynamic modelWindows = frame.ModelWindows;
            for (int i = 0; i < modelWindows.Length; i++)
            {
                ModelWindow win = modelWindows[i] as ModelWindow;
                lstModelDoc2.Add(win.ModelDoc as IModelDoc2);
            }
            //检查模型是否已经打开
            if (lstModelDoc2.Contains(modelDoc2))
            {
                //如果模型已打开执行截取图片
                int lError = 0;
                modelDoc2.Visible = true;
                sldWorks.ActivateDoc2(modelDoc2.GetTitle(), false, ref lError);
                modelDoc2.ShowConfiguration2(modelDoc2.ConfigurationManager.ActiveConfiguration.Name);
                string modelName = Path.GetFileNameWithoutExtension(modelDoc2.GetPathName());
                try
                {
                    //右视图
                    modelDoc2.ShowNamedView2("*右视", (int)swStandardViews_e.swRightView);
                    modelDoc2.ViewZoomtofit2();
                    // The returned path points to the JPEG just written, so callers can use it
                    // directly.
                    string path = saveDirectory.TrimEnd('\\') + @"\" + modelName + "_右视图.jpg";
                    modelDoc2.SaveAs2(path, 0, true, true);
                    return path;
                }
                catch (Exception ex)
                {
                    throw new Exception("截取右视图发生错误！" + ex.Message);
                }
            }
            else
            {
                //如果模型未打开，打开模型，执行截取图片，关闭模型
                OpenDoc6(sldWorks, modelDoc2.GetPathName());
                int lError = 0;
                modelDoc2.Visible = true;
                sldWorks.ActivateDoc2(modelDoc2.GetTitle(), false, ref lError);
                modelDoc2.ShowConfiguration2(modelDoc2.ConfigurationManager.ActiveConfiguration.Name);
                string modelName = Path.GetFileNameWithoutExtension(modelDoc2.GetPathName());
                try
                {
                    //右视图
                    modelDoc2.ShowNamedView2("*右视", (int)swStandardViews_e.swRightView);
                    modelDoc2.ViewZoomtofit2();
                    string path = saveDirectory.TrimEnd('\\') + @"\" + modelName + "_右视图.jpg";
                    modelDoc2.SaveAs2(path, 0, true, true);
                    return path;
                }
                catch (Exception ex)
                {
                    throw new Exception("截取右视图发生错误！" + ex.Message);
                }
                finally
                {
                    sldWorks.CloseDoc(modelDoc2.GetPathName());
                }
            }
        }

        /// <summary>
        ///截取上视图
        /// </summary>
        /// <param name="modelDoc2"></param>
        /// <returns>临时文件地址</returns>
        public static string UpperShot(IModelDoc2 modelDoc2, string saveDirectory)
        {
            // Same flow as PanoramaShot, using the top view and the suffix "_上视图".
            ISldWorks sldWorks = SwAddinGlobal.SldWorksApp;
            if (modelDoc2 == null || sldWorks == null)
            {
                return "";
            }
            //检查是否已打开该模型
            List<IModelDoc2> lstModelDoc2 = new List<IModelDoc2>();
            IFrame frame = sldWorks.Frame();
            //获取打开窗口个数
            int windowCounts = frame.GetModelWindowCount();
            //获取所有窗口
            dynamic modelWindows = frame.ModelWindows;
            for (int i = 0; i < modelWindows.Length; i++)
            {
                ModelWindow win = modelWindows[i] as ModelWindow;
                lstModelDoc2.Add(win.ModelDoc as IModelDoc2);
            }
            //检查模型是否已经打开
            if (lstModelDoc2.Contains(modelDoc2))
            {
                //如果模型已打开执行截取图片
                int lError = 0;
                modelDoc2.Visible = true;
                sldWorks.ActivateDoc2(modelDoc2.GetTitle(), false, ref lError);
                modelDoc2.ShowConfiguration2(modelDoc2.ConfigurationManager.ActiveConfiguration.Name);
                string modelName = Path.GetFileNameWithoutExtension(modelDoc2.GetPathName());
                try
                {
                    //上视图
                    modelDoc2.ShowNamedView2("*上视", (int)swStandardViews_e.swTopView);
                    modelDoc2.ViewZoomtofit2();
                    // An existing file of the same name in saveDirectory is overwritten by the
                    // silent SaveAs2.
                    string path = saveDirectory.TrimEnd('\\') + @"\" + modelName + "_上视图.jpg";
                    modelDoc2.SaveAs2(path, 0, true, true);
                    return path;
                }
                catch (Exception ex)
                {
                    throw new Exception("截取上视图发生错误！" + ex.Message);
                }
            }
            else
            {
                //如果模型未打开，打开模型，执行截取图片，关闭模型
                OpenDoc6(sldWorks, modelDoc2.GetPathName());
                int lError = 0;
                modelDoc2.Visible = true;
                sldWorks.ActivateDoc2(modelDoc2.GetTitle(), false, ref lError);
                modelDoc2.ShowConfiguration2(modelDoc2.ConfigurationManager.ActiveConfiguration.Name);
                string modelName = Path.GetFileNameWithoutExtension(modelDoc2.GetPathName());
                try
                {
                    //上视图
                    modelDoc2.ShowNamedView2("*上视", (int)swStandardViews_e.swTopView);
                    modelDoc2.ViewZoomtofit2();
                    string path = saveDirectory.TrimEnd('\\') + @"\" + modelName + "_上视图.jpg";
                    modelDoc2.SaveAs2(path, 0, true, true);
                    return path;
                }
                catch (Exception ex)
                {
                    throw new Exception("截取上视图发生错误！" + ex.Message);
                }
                finally
                {
                    sldWorks.CloseDoc(modelDoc2.GetPathName());
                }
            }
        }

        /// <summary>
        ///截取下视图
        /// </summary>
        /// <param name="modelDoc2"></param>
        /// <returns>临时文件地址</returns>
        public static string LowerShot(IModelDoc2 modelDoc2, string saveDirectory)
        {
            // Same flow as PanoramaShot, using the bottom view and the suffix "_下视图".
            ISldWorks sldWorks = SwAddinGlobal.SldWorksApp;
            if (modelDoc2 == null || sldWorks == null)
            {
                return "";
            }
            //检查是否已打开该模型
            List<IModelDoc2> lstModelDoc2 = new List<IModelDoc2>();
            IFrame frame = sldWorks.Frame();
            //获取打开窗口个数
            int windowCounts = frame.GetModelWindowCount();
            //获取所有窗口
            dynamic modelWindows = frame.ModelWindows;
            for (int i = 0; i < modelWindows.Length; i++)
            {
                ModelWindow win = modelWindows[i] as ModelWindow;
                lstModelDoc2.Add(win.ModelDoc as IModelDoc2);
            }
            //检查模型是否已经打开
            if (lstModelDoc2.Contains(modelDoc2))
            {
                //如果模型已打开执行截取图片
                int lError = 0;
                modelDoc2.Visible = true;
                sldWorks.ActivateDoc2(modelDoc2.GetTitle(), false, ref lError);
                modelDoc2.ShowConfiguration2(modelDoc2.ConfigurationManager.ActiveConfiguration.Name);
                string modelName = Path.GetFileNameWithoutExtension(modelDoc2.GetPathName());
                try
                {
                    //下视图
                    modelDoc2.ShowNamedView2("*下视", (int)swStandardViews_e.swBottomView);
                    modelDoc2.ViewZoomtofit2();
                    // This is the last of the single-view capture methods. Each one differs from
                    // the others only in its named view, view constant, file suffix and error
                    // prefix.
                    string path = saveDirectory.TrimEnd('\\') + @"\" + modelName + "_下视图.jpg";
                    modelDoc2.SaveAs2(path, 0, true, true);
                    return path;
                }
                catch (Exception ex)
                {
                    throw new Exception("截取下视图发生错误！" + ex.Message);
                }
            }
            else
            {
                //如果模型未打开，打开模型，执行截取图片，关闭模型
                OpenDoc6(sldWorks, modelDoc2.GetPathName());
                int lError = 0;
                modelDoc2.Visible = true;
                sldWorks.ActivateDoc2(modelDoc2.GetTitle(), false, ref lError);
                modelDoc2.ShowConfiguration2(modelDoc2.ConfigurationManager.ActiveConfiguration.Name);
                string modelName = Path.GetFileNameWithoutExtension(modelDoc2.GetPathName());
                try
                {
                    //下视图
                    modelDoc2.ShowNamedView2("*下视", (int)swStandardViews_e.swBottomView);
                    modelDoc2.ViewZoomtofit2();
                    string path = saveDirectory.TrimEnd('\\') + @"\" + modelName + "_下视图.jpg";
                    modelDoc2.SaveAs2(path, 0, true, true);
                    return path;
                }
                catch (Exception ex)
                {
                    throw new Exception("截取下视图发生错误！" + ex.Message);
                }
                finally
                {
                    sldWorks.CloseDoc(modelDoc2.GetPathName());
                }
            }
        }
        /// <summary>
        /// 截取展开焊接件图片
        /// </summary>
        /// <param name="modelDoc2"></param>
        /// <param name="fileFolder"></param>
        /// <returns></returns>
        public static Dictionary<string, string> ScreenShotUnFold(IModelDoc2 modelDoc2, string fileFolder)
        {
            // Saves one flattened front-view image for each cut-list folder of a part and returns
            // a map from "model_folder" to the image path. A null model or application gives null.
            ISldWorks sldWorks = SwAddinGlobal.SldWorksApp;
            if (modelDoc2 == null || sldWorks == null)
            {
                return null;
            }
            //先打开文件
            OpenDoc6(sldWorks, modelDoc2.GetPathName());
            // The model is reopened by path before the cut lists are read. This method does not
            // close it afterwards.
            List<IFeature> cutLists = GetCutLists(modelDoc2);
            // A model with no cut-list folders gives null instead of an empty dictionary.
            if (cutLists == null || cutLists.Count() == 0)
            {
                return null;
            }
            Dictionary<string, string> results = new Dictionary<string, string>();
            string modelName = Path.GetFileNameWithoutExtension(modelDoc2.GetPathName());
            try
            {
                foreach (IFeature cutListFeature in cutLists)
                {
                    // Each folder must contain at least one body. The first body's name is used
                    // for the selection below.
                    BodyFolder cutListItem = (BodyFolder)cutListFeature.GetSpecificFeature2();
                    object[] vBodies = (object[])cutListItem.GetBodies();
                    string bodyName = ((Body2)vBodies[0]).Name;
                    //生成展平态视图图片
                    IPartDoc swPartDoc = (IPartDoc)modelDoc2;
                    // The body is selected, then the feature named "平板型式1" is selected, and both
                    // selections are cleared right after, before the bend state changes.
                    modelDoc2.Extension.SelectByID2(bodyName, "SOLIDBODY", 0.0, 0.0, 0.0, false, 0, null, 0);
                    modelDoc2.Extension.SelectByID2("平板型式1", "BODYFEATURE", 0.0, 0.0, 0.0, false, 0, null, 0);
                    modelDoc2.ClearSelection2(true);
                    // The part is flattened and rebuilt so that the image shows the flat state.
                    // The front view is then zoomed to fit before saving.
                    modelDoc2.SetBendState((int)swSMBendState_e.swSMBendStateFlattened);
                    modelDoc2.EditRebuild3();
                    modelDoc2.ShowNamedView2(@"*正视视", (int)swStandardViews_e.swFrontView);
                    modelDoc2.ViewZoomtofit2();
                    // The image name joins the model name and folder name with an underscore. For
                    // example, model "Frame" and folder "Cut-List-Item2" give
                    // "Frame_Cut-List-Item2.jpg" in fileFolder.
                    string path = fileFolder.TrimEnd('\\') + @"\" + modelName + "_" + cutListFeature.Name + ".jpg";
                    modelDoc2.SaveAs2(path, 0, true, true);
                    //设置弯曲状态
                    modelDoc2.Extension.SelectByID2("平板型式1", "SOLIDBODY", 0.0, 0.0, 0.0, false, 0, null, 0);
                    modelDoc2.Extension.SelectByID2("平板型式1", "BODYFEATURE", 0.0, 0.0, 0.0, false, 0, null, 0);
                    modelDoc2.ClearSelection2(true);
                    // After each image the part is set back to folded and rebuilt, so every loop
                    // pass starts from the folded state.
                    modelDoc2.SetBendState((int)swSMBendState_e.swSMBendStateFolded);
                    modelDoc2.EditRebuild3();
                    //将结果保存到字典集合中
                    results.Add(modelName + "_" + cutListFeature.Name, path);
                }
                // Keys match the image file names without ".jpg". Two folders with the same name
                // would make results.Add throw.
                return results;
            }
            catch (Exception ex)
            {
                // Any failure is rethrown with only the original message. Images saved before the
                // failure stay on disk, and the part may be left flattened.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 截取展开主体图片
        /// </summary>
        /// <param name="modelDoc2"></param>
        /// <param name="feature"></param>
        /// <param name="fileFolder"></param>
        /// <returns></returns>
        public static string ScreenCutList(IModelDoc2 modelDoc2, IFeature feature, string fileFolder)
        {
            // Single-folder version of the loop body in ScreenShotUnFold, with no null checks.
            // modelDoc2, feature and fileFolder must all be non-null, and the folder must hold at
            // least one body.
            string path = string.Empty;
            string modelName = Path.GetFileNameWithoutExtension(modelDoc2.GetPathName());
            BodyFolder cutListItem = (BodyFolder)feature.GetSpecificFeature2();
            object[] vBodies = (object[])cutListItem.GetBodies();
            // Only the first body's name is used, and only to select it before the flatten step.
            string bodyName = ((Body2)vBodies[0]).Name;
            //生成展平态视图图片
            modelDoc2.Extension.SelectByID2(bodyName, "SOLIDBODY", 0.0, 0.0, 0.0, false, 0, null, 0);
            modelDoc2.Extension.SelectByID2("平板型式1", "BODYFEATURE", 0.0, 0.0, 0.0, false, 0, null, 0);
            modelDoc2.ClearSelection2(true);


            // The flattened state is shown and rebuilt before the front view is fitted and saved,
            // so the image shows the flat pattern.
            modelDoc2.SetBendState((int)swSMBendState_e.swSMBendStateFlattened);
            modelDoc2.EditRebuild3();
            modelDoc2.ShowNamedView2(@"*正视视", (int)swStandardViews_e.swFrontView);
            modelDoc2.ViewZoomtofit2();
            // The path is fileFolder without trailing backslashes, then a backslash, the model
            // name, "_", the feature name and ".jpg".
            path = fileFolder.TrimEnd('\\') + @"\" + modelName + "_" + feature.Name + ".jpg";
            modelDoc2.SaveAs2(path, 0, true, true);
            //设置弯曲状态
            modelDoc2.Extension.SelectByID2("平板型式1", "SOLIDBODY", 0.0, 0.0, 0.0, false, 0, null, 0);
            modelDoc2.Extension.SelectByID2("平板型式1", "BODYFEATURE", 0.0, 0.0, 0.0, false, 0, null, 0);
            modelDoc2.ClearSelection2(true);
            modelDoc2.SetBendState((int)swSMBendState_e.swSMBendStateFolded);
            modelDoc2.EditRebuild3();
            // The document is closed by path through the shared application after the fold-back
            // rebuild, so modelDoc2 must not be used after this call. An exception in an earlier
            // step skips this close.
            SwAddinGlobal.SldWorksApp.CloseDoc(modelDoc2.GetPathName());
            return path;
        }
        #endregion

        #region 删除自定义属性信息
        /// <summary>
        /// 删除自定义属性
        /// </summary>
        /// <param name="modelDoc2"></param>
        /// <param name="propName"></param>
        public static void ClearCustomProps(IModelDoc2 modelDoc2, string propName = "")
        {
            // Works on the document-level property set. With the default empty propName, every
            // property there is deleted.
            if (modelDoc2 == null)
            {
                return;
            }
            // The empty-string indexer targets the document-level properties, the same set written
            // by AddCusProps.
            DeleteProps(modelDoc2.Extension.CustomPropertyManager[""], propName);
        }

        /// <summary>
        /// 删除配置文件属性
        /// </summary>
        /// <param name="modelDoc2"></param>
        /// <param name="propName"></param>
        public static void ClearConfigProps(IModelDoc2 modelDoc2, string configName, string propName = "")
        {
            // Works on one configuration's properties. A null or empty configName returns without
            // any change, so this cannot reach the document-level set.
            if (modelDoc2 == null || string.IsNullOrEmpty(configName))
            {
                return;
            }
            DeleteProps(modelDoc2.Extension.CustomPropertyManager[configName], propName);
        }

        /// <summary>
        /// Deletes either every property of the given manager (propName null or empty) or only
        /// those whose name matches propName exactly.
        /// </summary>
        private static void DeleteProps(CustomPropertyManager swCusMgr, string propName = "")
        {
            swCusMgr.Delete("");
            object[] propNames = swCusMgr.GetNames();
            if (propNames != null)
            {
                // A null or empty propName means "all", so passing "" deletes every property
                // rather than none.
                if (string.IsNullOrEmpty(propName))
                {
                    (propNames.ToList()).ForEach(name => swCusMgr.Delete(name.ToString()));
                }
                else
                {
                    (propNames.ToList()).ForEach(name =>
                    {
                        // Names are compared with an exact, case-sensitive string match after
                        // ToString.
                        if (name.ToString() == propName)
                        {
                            swCusMgr.Delete(name.ToString());
                        }
                    });
                }
            }
            return;
        }
        #endregion

        /// <summary>
        /// 获取模型自定义属性值，并解析
        /// </summary>
        /// <param name="modelDoc2"></param>
        /// <param name="propName">属性名</param>
        /// <param name="value">原值</param>
        /// <param name="resolveValue">解析值</param>
        /// <param name="configName">配置名</param>
        public static void GetPropValueAndResolve(IModelDoc2 modelDoc2, string propName, out string value, out string resolveValue, string configName = "")
        {
            // Reads a property's raw text into value and its evaluated form into resolveValue.
            // modelDoc2 must not be null, because it is used before any check.
            CustomPropertyManager swCusMgr = modelDoc2.Extension.CustomPropertyManager[configName];
            // When no property manager is returned, both outputs are set to "" so that the out
            // parameters are always assigned.
            if (swCusMgr == null)
            {
                value = "";
                resolveValue = "";
                return;
            }
            // Get2 fills both outputs. For a linked or expression property, value holds the
            // expression text and resolveValue holds the computed result.
            swCusMgr.Get2(propName, out value, out resolveValue);
        }

        /// <summary>
        /// 获取自定义属性的所有属性名
        /// </summary>
        /// <param name="modelDoc2"></param>
        /// <param name="configName"></param> 
        /// <param name="listPropName"></param> 
        public static void GetAllPropName(IModelDoc2 modelDoc2, out List<string> listPropName, string configName = "")
        {
            // listPropName is assigned before anything else, so callers always get a list, which
            // is empty when there are no properties.
            listPropName = new List<string>();
            CustomPropertyManager swCusMgr = modelDoc2.Extension.CustomPropertyManager[configName];
            string[] propNames = swCusMgr.GetNames() as string[];
            // Both a null and an empty name array leave the list empty.
            if (propNames != null && propNames.Length > 0)
            {
                listPropName = propNames.ToList();
                // Only the first UNIT_OF_MEASURE entry is removed, matching the filtering in
                // GetAttribute and GetCustomProp.
                var item = listPropName.Find(x => x == "UNIT_OF_MEASURE");
                if (item != null)
                    listPropName.Remove(item);
            }

        }


    }
}
