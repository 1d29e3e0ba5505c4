/*
 * Builds a Drawing tree from the active SolidWorks document through SwAddinGlobal.SldWorksApp. The
 * root records its path, active configuration and, depending on the DrawingPropKind flags,
 * configuration-specific and file-level custom properties. Assemblies are walked one level at a
 * time by GetComponents, which recurses into sub-assemblies and merges sibling components with the
 * same path and configuration into one node with a higher Count. Parts get at most one child
 * holding the path of their external reference file. Suppressed or lightweight components are
 * resolved while they are read, then set back to their earlier state.
 */
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galrarix.Melretra.SW
{
    class SwApi
    {
        /// <summary>
        /// 获取打开的根文档
        /// </summary>
        public static IModelDoc2 GetRootDoc()
        {
            return (dynamic)SwAddinGlobal.SldWorksApp.ActiveDoc;
        }

        /// <summary>
        /// 获取已经打开的文档
        /// </summary>
        /// <param name="path">路径</param>
        /// <returns></returns>
        public static IModelDoc2 GetOpenedDoc(string path)
        {
            return SwAddinGlobal.SldWorksApp.IGetOpenDocumentByName2(path);
        }

        /// <summary>
        /// 获取激活的图纸
        /// </summary>
        /// <param name="kind">属性类型</param>
        /// <returns></returns>
        public static Drawing GetActiveDrawing(DrawingPropKind kind = DrawingPropKind.Config)
        {
            return GetActiveDrawing(out IModelDoc2 temp, kind);
        }

        /// <summary>
        /// 获取激活的图纸
        /// </summary>
        /// <param name="root">输出根文档</param>
        /// <param name="kind">属性类型</param>
        /// <returns></returns>
        public static Drawing GetActiveDrawing(out IModelDoc2 root, DrawingPropKind kind = DrawingPropKind.Config)
        {
            root = (dynamic)SwAddinGlobal.SldWorksApp.ActiveDoc;
            // The active configuration name serves both as the node's ConfigName and as the key
            // for reading its configuration properties.
            string configName = root.IGetActiveConfiguration().Name;
            Drawing drawing = new Drawing()
            {
                Path = root.GetPathName(),
                ConfigName = configName,
                ConfigProps = (kind & DrawingPropKind.Config) == DrawingPropKind.Config ? GetDrawingProps(root, configName) : null,
                CustomProps = (kind & DrawingPropKind.Custom) == DrawingPropKind.Custom ? GetDrawingProps(root) : null,
            };

            // IModelDoc2.GetType returns the SolidWorks document type as an int; document types
            // other than assembly or part leave Childs null.
            if (root.GetType() == (int)swDocumentTypes_e.swDocASSEMBLY)
            {
                GetComponents(root, drawing, kind);
            }
            else if(root.GetType() == (int)swDocumentTypes_e.swDocPART)
            {
                GetExternalReference(root, drawing);
            }

            return drawing;
        }

        /// <summary>
        /// 获取图纸属性
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="config_name"></param>
        /// <returns></returns>
        public static List<DrawingProp> GetDrawingProps(IModelDoc2 doc, string config_name = "")
        {
            // The indexer selects the property manager for a configuration; the default empty name
            // gives the file-level custom properties.
            CustomPropertyManager pro_Mgr = doc.Extension[config_name];
            // GetNames returns an untyped array, or null when there are no properties, in which
            // case an empty list is returned rather than null.
            var names = (dynamic)pro_Mgr.GetNames();
            if (names != null)
            {
                List<DrawingProp> props = new List<DrawingProp>(names.Length);
                foreach (var name in names)
                {
                    props.Add(new DrawingProp()
                    {
                        Name = name,
                        Value = pro_Mgr.Get(name),
                        Type = (swCustomInfoType_e)pro_Mgr.GetType2(name),
                    });
                }

                return props;
            }
            else
            {
                return new List<DrawingProp>();
            }
        }

        /// <summary>
        /// 获取并添加外部装配体到父装配体
        /// </summary>
        /// <param name="parent">父装配</param>
        /// <param name="parent_drawing">父图纸实体</param>
        private static void GetComponents(IModelDoc2 parent, Drawing parent_drawing, DrawingPropKind kind)
        {
            // Passing true returns only top-level components, so deeper levels are reached through
            // the recursive call for each sub-assembly.
            var components = (object[])((AssemblyDoc)parent).GetComponents(true);

            // A null or empty component array still produces an empty Childs list, so an assembly
            // node never keeps a null Childs.
            if (components?.Length > 0)
            {
                parent_drawing.Childs = new List<Drawing>(components.Length);
                foreach (Component2 component in components)
                {
                    string child_path = component.GetPathName();
                    string child_config = component.ReferencedConfiguration;

                    // Duplicates are looked for only among this parent's children, by path and
                    // configuration, ignoring case. For example, three instances of bolt.sldprt in
                    // configuration Default give one child with Count 3. Later instances only
                    // raise Count, and their own subtree is not read again.
                    Drawing child_drawing = parent_drawing.Childs.FirstOrDefault(x => x.Path.Equals(child_path, StringComparison.CurrentCultureIgnoreCase) && x.ConfigName.Equals(child_config, StringComparison.CurrentCultureIgnoreCase));

                    if (child_drawing == null)
                    {
                        swComponentSuppressionState_e suppressedState = (swComponentSuppressionState_e)component.GetSuppression();
                        bool isNeedRestoreState = false;
                        // A suppressed or lightweight component is switched to fully resolved
                        // before its model document is read, and the flag records that its
                        // original state must be put back.
                        if (suppressedState == swComponentSuppressionState_e.swComponentSuppressed ||
                            suppressedState == swComponentSuppressionState_e.swComponentLightweight ||
                            suppressedState == swComponentSuppressionState_e.swComponentFullyLightweight
                        )
                        {
                            isNeedRestoreState = true;
                            component.SetSuppression((int)swComponentSuppressionState_e.swComponentFullyResolved);
                        }

                        var child_doc = component.IGetModelDoc();
                        child_drawing = new Drawing()
                        {
                            Path = child_path,
                            ConfigName = child_config,
                            ConfigProps = (kind & DrawingPropKind.Config) == DrawingPropKind.Config ? GetDrawingProps(child_doc, child_config) : null,
                            CustomProps = (kind & DrawingPropKind.Custom) == DrawingPropKind.Custom ? GetDrawingProps(child_doc) : null,
                        };
                        parent_drawing.Childs.Add(child_drawing);
                        // Recursion depth follows the nesting depth of sub-assemblies. Part
                        // children get their external reference instead.
                        if (child_doc.GetType() == (int)swDocumentTypes_e.swDocASSEMBLY)
                        {
                            GetComponents(child_doc, child_drawing, kind);
                        }
                        else if (child_doc.GetType() == (int)swDocumentTypes_e.swDocPART)
                        {
                            GetExternalReference(child_doc, child_drawing);
                        }

                        // The original suppression state is put back once the component and its
                        // children have been read, before the next component is read.
                        if (isNeedRestoreState)
                        {
                            component.SetSuppression((int)suppressedState);
                        }
                    }
                    else
                    {
                        // Count starts at 1 when a node is created, so this counts each extra
                        // instance.
                        child_drawing.Count++;
                    }
                }
            }
            else
            {
                parent_drawing.Childs = new List<Drawing>();
            }
        }

        /// <summary>
        /// 获取外部引用
        /// </summary>
        /// <param name="doc">文档</param>
        /// <param name="drawing">父图纸实体</param>
        private static void GetExternalReference(IModelDoc2 doc, Drawing drawing)
        {
            // Nothing is added when the document lists no external references.
            int refCount = doc.ListExternalFileReferencesCount2();
            if (refCount == 0)
            {
            }
            else
            {
                string refName = doc.GetExternalReferenceName();
                if (System.IO.File.Exists(refName))
                {
                    // Only one reference name is read, and only if that file exists on disk. The
                    // child node has just its Path set, and any earlier Childs value is replaced.
                    drawing.Childs = new List<Drawing>() { new Drawing() { Path = refName } };
                }
            }
        }
    }
}
