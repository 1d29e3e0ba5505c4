// Stand-in for the SolidWorks objects reached from a document (extension, configurations, custom property
// managers, components, features, dimensions, selection, windows, sheets, views), each over the document's
// JSON content (DocData, see README.md).
using System;
using System.Collections.Generic;

namespace SolidWorks.Interop.sldworks
{
    public class ModelDocExtensionClass : ModelDocExtension
    {
        readonly ModelDoc2Class doc;
        internal ModelDocExtensionClass(ModelDoc2Class doc) { this.doc = doc; }

        /// <summary>
        /// The coordinates, Callout and SelectOption are ignored and only the name is looked up,
        /// whereas SolidWorks uses X, Y and Z to pick an entity at that point when Name is empty.
        /// </summary>
        public bool SelectByID2(string Name, string Type, double X, double Y, double Z, bool Append, int Mark, Callout Callout, int SelectOption)
        {
            return doc.SelectByID(Name, Type, Append, Mark);
        }

        public CustomPropertyManagerIndexer CustomPropertyManager { get { return new PropertyManagerIndexer(doc); } }
        public CustomPropertyManager get_CustomPropertyManager(string ConfigName) { return doc.Properties(ConfigName); }
        public CustomPropertyManager this[string ConfigName] { get { return doc.Properties(ConfigName); } }

        /// <summary>
        /// The values are copied from the document's stored mass data rather than computed from the
        /// model geometry as SolidWorks does, so they change only when that data changes.
        /// </summary>
        public MassProperty CreateMassProperty()
        {
            MassData m = doc.Mass(0);
            return new MassPropertyClass { Mass = m.Mass, Volume = m.Volume, Density = m.Density, SurfaceArea = m.SurfaceArea };
        }
    }

    internal class PropertyManagerIndexer : CustomPropertyManagerIndexer
    {
        readonly ModelDoc2Class doc;
        public PropertyManagerIndexer(ModelDoc2Class doc) { this.doc = doc; }
        public CustomPropertyManager this[string ConfigName] { get { return doc.Properties(ConfigName); } }
    }

    internal class SummaryInfoClass : SummaryInfoIndexer
    {
        readonly SummaryData data;
        public SummaryInfoClass(SummaryData data) { this.data = data ?? new SummaryData(); }

        /// <summary>0 title, 2 author, 6 create date, 7 save date; "" otherwise.</summary>
        public string this[int FieldId]
        {
            get
            {
                // Only these four fields have values in this stub; SolidWorks also returns the
                // subject, keywords, comment, saved-by and the other date fields, which give ""
                // here.
                string v = FieldId == 0 ? data.Title : FieldId == 2 ? data.Author : FieldId == 6 ? data.CreateDate : FieldId == 7 ? data.SaveDate : null;
                return v ?? "";
            }
        }
    }

    public class MassPropertyClass : MassProperty
    {
        public double Mass { get; internal set; }
        public double Volume { get; internal set; }
        public double Density { get; internal set; }
        public double SurfaceArea { get; internal set; }
    }

    public class ConfigurationClass : Configuration
    {
        readonly ModelDoc2Class doc;
        readonly ConfigData data;
        internal ConfigurationClass(ModelDoc2Class doc, ConfigData data) { this.doc = doc; this.data = data; }

        public string Name { get { return data.Name; } }
        /// <summary>The assembly's root component (one component set for all configurations); null for parts and drawings.</summary>
        public Component2 GetRootComponent() { return doc.Root; }
        /// <summary>
        /// Resolve is ignored here; in SolidWorks, true makes lightweight components resolved
        /// before the root component is returned.
        /// </summary>
        public Component2 GetRootComponent3(bool Resolve) { return doc.Root; }
        public Component2 IGetRootComponent2() { return doc.Root; }
        public CustomPropertyManager CustomPropertyManager { get { return new CustomPropertyManagerClass(data.Properties); } }
        public bool IsSpeedPak() { return data.SpeedPak; }
    }

    public class ConfigurationManagerClass : ConfigurationManager
    {
        readonly ModelDoc2Class doc;
        internal ConfigurationManagerClass(ModelDoc2Class doc) { this.doc = doc; }
        public Configuration ActiveConfiguration { get { return doc.IGetActiveConfiguration(); } }
    }

    /// <summary>A list of custom properties (file level, a configuration's, or a cut-list folder's).</summary>
    public class CustomPropertyManagerClass : CustomPropertyManager
    {
        readonly List<PropData> props;
        internal CustomPropertyManagerClass(List<PropData> props) { this.props = props; }

        PropData Find(string name)
        {
            return props.Find(p => p.Name == name);
        }

        public string[] GetNames()
        {
            lock (SldWorksClass.Gate)
            {
                return props.Count == 0 ? null : props.ConvertAll(p => p.Name).ToArray();
            }
        }

        public string Get(string FieldName)
        {
            lock (SldWorksClass.Gate)
            {
                PropData p = Find(FieldName);
                return p == null ? "" : p.Value ?? "";
            }
        }

        public void Get2(string FieldName, out string ValOut, out string ResolvedValOut)
        {
            Get3(FieldName, false, out ValOut, out ResolvedValOut);
        }

        public bool Get3(string FieldName, bool UseCached, out string ValOut, out string ResolvedValOut)
        {
            lock (SldWorksClass.Gate)
            {
                PropData p = Find(FieldName);
                ValOut = p == null ? "" : p.Value ?? "";
                ResolvedValOut = p == null ? "" : p.Resolved ?? ValOut;
                return p != null;
            }
        }

        public int GetType2(string FieldName)
        {
            lock (SldWorksClass.Gate)
            {
                PropData p = Find(FieldName);
                return p == null ? 0 : p.Type;
            }
        }

        /// <summary>Appends the property (1); an existing name is left unchanged (-1).</summary>
        public int Add2(string FieldName, int FieldType, string FieldValue)
        {
            lock (SldWorksClass.Gate)
            {
                if (string.IsNullOrEmpty(FieldName) || Find(FieldName) != null)
                {
                    return -1;
                }
                props.Add(new PropData { Name = FieldName, Type = FieldType, Value = FieldValue ?? "" });
                return 1;
            }
        }

        /// <summary>0 when removed, 1 when there was no such property.</summary>
        public int Delete(string FieldName)
        {
            lock (SldWorksClass.Gate)
            {
                return props.RemoveAll(p => p.Name == FieldName) > 0 ? 0 : 1;
            }
        }

        public int GetAll(ref object PropNames, ref object PropTypes, ref object PropValues)
        {
            lock (SldWorksClass.Gate)
            {
                PropNames = props.ConvertAll(p => (object)p.Name).ToArray();
                PropTypes = props.ConvertAll(p => p.Type).ToArray();
                PropValues = props.ConvertAll(p => (object)(p.Value ?? "")).ToArray();
                return props.Count;
            }
        }

        public int Count { get { lock (SldWorksClass.Gate) { return props.Count; } } }
    }

    /// <summary>A component of an assembly (Data null = the root component of Owner).</summary>
    public class Component2Class : Component2
    {
        /// <summary>The document whose tree this component was reached from (selection goes there).</summary>
        internal readonly ModelDoc2Class Top;
        /// <summary>The assembly whose file holds the component.</summary>
        internal readonly ModelDoc2Class Owner;
        internal readonly CompData Data;
        readonly Component2Class parent;
        readonly Dictionary<CompData, Component2Class> children = new Dictionary<CompData, Component2Class>();

        internal Component2Class(ModelDoc2Class top, ModelDoc2Class owner, CompData data, Component2Class parent)
        {
            Top = top;
            Owner = owner;
            Data = data;
            this.parent = parent;
        }

        /// <summary>"Bolt-1"; below a sub-assembly "Sub-1/Bolt-1".</summary>
        public string Name2 { get { return Data == null ? "" : parent == null || parent.Data == null ? Data.Name : parent.Name2 + "/" + Data.Name; } }
        public string GetPathName() { return Data == null ? Owner.PathName : Data.Path; }

        public string ReferencedConfiguration
        {
            get { return Data == null ? Owner.ActiveConfigData.Name : Data.Configuration ?? ""; }
            set { lock (SldWorksClass.Gate) { if (Data != null) Data.Configuration = value; } }
        }

        public int GetSuppression() { return Data == null ? 2 : Data.Suppression; }
        public int SetSuppression(int State) { lock (SldWorksClass.Gate) { if (Data != null) Data.Suppression = State; } return 0; }
        public int SetSuppression2(int State) { return SetSuppression(State); }
        public bool IsSuppressed() { return Data != null && Data.Suppression == 0; }

        /// <summary>The components inside: of the root, the assembly's top level; of a sub-assembly, those in its file (none while suppressed).</summary>
        public object GetChildren()
        {
            lock (SldWorksClass.Gate)
            {
                if (Data == null)
                {
                    return Owner.Data.Components.ConvertAll(c => (object)Owner.Component(c)).ToArray();
                }
                ModelDoc2Class sub = Data.Suppression == 0 || DocData.TypeOf(Data.Path) != 2 ? null : Owner.App.Load(Data.Path);
                if (sub == null)
                {
                    return new object[0];
                }
                return sub.Data.Components.ConvertAll(c =>
                {
                    Component2Class child;
                    if (!children.TryGetValue(c, out child))
                    {
                        children[c] = child = new Component2Class(Top, sub, c, this);
                    }
                    return (object)child;
                }).ToArray();
            }
        }

        internal void AddDescendants(List<object> all)
        {
            foreach (Component2Class c in (object[])GetChildren())
            {
                all.Add(c);
                c.AddDescendants(all);
            }
        }

        public int IGetChildrenCount() { return ((object[])GetChildren()).Length; }

        /// <summary>The component's document (the loaded instance) when resolved (2/3); null when suppressed or lightweight.</summary>
        public ModelDoc2 IGetModelDoc()
        {
            if (Data == null)
            {
                return Owner;
            }
            return Data.Suppression == 2 || Data.Suppression == 3 ? Owner.App.Load(Data.Path) : null;
        }

        public bool Select4(bool Append, SelectData Data, bool ShowPopup)
        {
            Top.Select(this, Append, Data == null ? 0 : Data.Mark);
            return true;
        }

        public bool IsEnvelope() { return Data != null && Data.Envelope; }
        public bool IsHidden(bool ConsiderSuppressed) { return Data != null && (Data.Hidden || ConsiderSuppressed && Data.Suppression == 0); }
        public bool IsMirrored() { return Data != null && Data.Mirrored; }
        public bool ExcludeFromBOM { get { return Data != null && Data.ExcludeFromBOM; } }
    }

    public class FeatureClass : Feature
    {
        readonly ModelDoc2Class doc;
        internal readonly FeatureData Data;
        /// <summary>The list holding this feature (the top level or a parent's sub-features).</summary>
        internal readonly List<FeatureData> Owner;

        internal FeatureClass(ModelDoc2Class doc, FeatureData data, List<FeatureData> owner)
        {
            this.doc = doc;
            Data = data;
            Owner = owner;
        }

        public string Name { get { return Data.Name; } }
        public string GetTypeName() { return Data.Type ?? ""; }
        public string GetTypeName2() { return Data.Type ?? ""; }
        /// <summary>0 suppresses, 1 unsuppresses.</summary>
        public bool SetSuppression(int SuppressState) { lock (SldWorksClass.Gate) { Data.Suppressed = SuppressState == 0; } return true; }
        public object GetFirstSubFeature() { return Data.Features.Count > 0 ? doc.Feature(Data.Features[0], Data.Features) : null; }
        public object GetNextSubFeature() { return Next(); }
        public object GetNextFeature() { return Next(); }

        object Next()
        {
            int i = Owner.IndexOf(Data);
            return i >= 0 && i + 1 < Owner.Count ? doc.Feature(Owner[i + 1], Owner) : null;
        }

        /// <summary>A cut-list folder gives its BodyFolder; other features null.</summary>
        public object GetSpecificFeature2() { return Data.Type == "CutListFolder" || Data.Type == "SubWeldFolder" ? new BodyFolderClass(Data) : null; }
        public CustomPropertyManager CustomPropertyManager { get { return new CustomPropertyManagerClass(Data.Properties); } }
    }

    /// <summary>Modelling calls: each appends a feature with its parameters (no geometry).</summary>
    public class FeatureManagerClass : FeatureManager
    {
        readonly ModelDoc2Class doc;
        internal FeatureManagerClass(ModelDoc2Class doc) { this.doc = doc; }

        string SelectedName(int mark)
        {
            FeatureClass f = doc.SelectedFeature(mark);
            return f == null ? null : f.Name;
        }

        /// <summary>Needs the profile sketch selected with mark 1 and the path with mark 4; null otherwise.</summary>
        public Feature InsertCutSwept3(bool Propagate, bool Alignment, short TwistCtrlOption, bool KeepTangency, bool BAdvancedSmoothing, short StartMatchingType, short EndMatchingType, bool IsThinBody, double Thickness1, double Thickness2, short ThinType, short PathAlign, bool UseFeatScope, bool UseAutoSelect, double TwistAngle, bool BMergeSmoothFaces)
        {
            lock (SldWorksClass.Gate)
            {
                string profile = SelectedName(1), path = SelectedName(4);
                if (profile == null || path == null)
                {
                    return null;
                }
                return doc.AppendFeature("切除-扫描", "CutSweep", new Dictionary<string, object>
                {
                    { "profile", profile }, { "path", path }, { "alignment", Alignment }, { "twistControl", (int)TwistCtrlOption }, { "thin", IsThinBody }, { "twistAngle", TwistAngle },
                });
            }
        }

        /// <summary>Patterns the features selected with mark 4 around the axis selected with mark 1; adds the dimension D1@阵列(圆周)n = Num.</summary>
        public Feature FeatureCircularPattern2(int Num, double Spacing, bool FlipDir, string DName, bool GeometryPattern)
        {
            lock (SldWorksClass.Gate)
            {
                List<string> seeds = doc.Selection.FindAll(s => s.Mark == 4 && s.Object is FeatureClass).ConvertAll(s => ((FeatureClass)s.Object).Name);
                FeatureClass f = doc.AppendFeature("阵列(圆周)", "CirPattern", new Dictionary<string, object>
                {
                    { "number", Num }, { "spacing", Spacing }, { "flip", FlipDir }, { "seeds", string.Join(",", seeds.ToArray()) }, { "axis", SelectedName(1) ?? "" }, { "geometryPattern", GeometryPattern },
                });
                doc.Data.Dimensions.Add(new DimData { Name = "D1@" + f.Name, Type = 2, Value = Num });
                return f;
            }
        }

        /// <summary>Extrudes the sketch being edited (leaving it) or the selected sketch: appends 凸台-拉伸n.</summary>
        public Feature FeatureExtrusion(bool Sd, bool Flip, bool Dir, int T1, int T2, double D1, double D2, bool Dchk1, bool Dchk2, bool Ddir1, bool Ddir2, double Dang1, double Dang2, bool OffsetReverse1, bool OffsetReverse2, bool TranslateSurface1, bool TranslateSurface2, bool Merge, bool UseFeatScope, bool UseAutoSelect)
        {
            lock (SldWorksClass.Gate)
            {
                FeatureClass sketch = doc.EndSketch() ?? doc.SelectedFeature(-1);
                doc.ClearSelection();
                return doc.AppendFeature("凸台-拉伸", "Extrusion", new Dictionary<string, object>
                {
                    { "sketch", sketch == null ? "" : sketch.Name }, { "singleDirection", Sd }, { "flip", Flip }, { "direction", Dir }, { "endCondition1", T1 }, { "endCondition2", T2 },
                    { "depth1", D1 }, { "depth2", D2 }, { "merge", Merge },
                });
            }
        }
    }

    public class BodyFolderClass : BodyFolder
    {
        readonly FeatureData folder;
        internal BodyFolderClass(FeatureData folder) { this.folder = folder; }
        public object GetBodies() { return folder.Bodies.ConvertAll(b => (object)new Body2Class(b, folder)).ToArray(); }
        public int GetBodyCount() { return folder.Bodies.Count; }
    }

    public class Body2Class : Body2
    {
        internal readonly FeatureData Folder;
        internal Body2Class(string name, FeatureData folder) { Name = name; Folder = folder; }
        public string Name { get; private set; }
    }

    public class SketchSegmentClass : SketchSegment
    {
        internal readonly SegmentData Data;
        internal SketchSegmentClass(SegmentData data) { Data = data; }
        public bool ConstructionGeometry { get { return Data.Construction; } set { Data.Construction = value; } }
    }

    public class DimensionClass : Dimension
    {
        readonly DimData data;
        internal DimensionClass(DimData data) { this.data = data; }
        int IDimension.GetType() { return data.Type; }
        /// <summary>Stores the value (SI units); 0 = done.</summary>
        public int SetSystemValue2(double NewValue, int WhichConfigurations) { lock (SldWorksClass.Gate) { data.Value = NewValue; } return 0; }
        /// <summary>Host side (stand-in only): the stored value.</summary>
        public double SystemValue { get { return data.Value; } }

        /// <summary>The part before '@'; setting it keeps the "@feature" part.</summary>
        public string Name
        {
            get { int at = data.Name.IndexOf('@'); return at < 0 ? data.Name : data.Name.Substring(0, at); }
            set { lock (SldWorksClass.Gate) { int at = data.Name.IndexOf('@'); data.Name = value + (at < 0 ? "" : data.Name.Substring(at)); } }
        }
    }

    public class EquationMgrClass : EquationMgr
    {
        readonly List<string> equations;
        internal EquationMgrClass(List<string> equations) { this.equations = equations; }
        public int GetCount() { return equations.Count; }
        public int Delete(int Index)
        {
            lock (SldWorksClass.Gate)
            {
                if (Index < 0 || Index >= equations.Count)
                {
                    return 1;
                }
                equations.RemoveAt(Index);
                return 0;
            }
        }
    }

    public class SelectionMgrClass : SelectionMgr
    {
        readonly ModelDoc2Class doc;
        internal SelectionMgrClass(ModelDoc2Class doc) { this.doc = doc; }

        List<Selected> Marked(int mark)
        {
            return doc.Selection.FindAll(s => mark == -1 || s.Mark == mark);
        }

        public SelectData CreateSelectData() { return new SelectDataClass(); }

        /// <summary>1-based.</summary>
        public object GetSelectedObject5(int AtIndex)
        {
            lock (SldWorksClass.Gate)
            {
                return AtIndex >= 1 && AtIndex <= doc.Selection.Count ? doc.Selection[AtIndex - 1].Object : null;
            }
        }

        public int GetSelectedObjectCount2(int Mark) { lock (SldWorksClass.Gate) { return Marked(Mark).Count; } }

        /// <summary>
        /// Only an entry that is itself a component is returned; SolidWorks also gives the
        /// component that owns a selected face, edge or other entity, which yields null in this
        /// stub.
        /// </summary>
        public Component2 GetSelectedObjectsComponent3(int Index, int Mark)
        {
            lock (SldWorksClass.Gate)
            {
                List<Selected> marked = Marked(Mark);
                return Index >= 1 && Index <= marked.Count ? marked[Index - 1].Object as Component2 : null;
            }
        }
    }

    public class SelectDataClass : SelectData
    {
        public int Mark { get; set; }
    }

    public class FrameClass : Frame
    {
        readonly object[] windows;
        internal FrameClass(object[] windows) { this.windows = windows; }
        public int GetModelWindowCount() { return windows.Length; }
        public object[] ModelWindows { get { return windows; } }
    }

    public class ModelWindowClass : ModelWindow
    {
        internal ModelWindowClass(ModelDoc2 doc) { ModelDoc = doc; }
        public ModelDoc2 ModelDoc { get; private set; }
    }

    public class ModelViewClass : ModelView
    {
        public int DisplayMode { get; set; }
    }

    public class SheetClass : Sheet
    {
        readonly SheetData data;
        internal SheetClass(SheetData data) { this.data = data; }
        /// <summary>Sets the stored width and height (metres) and returns the stored paper size code.</summary>
        public int GetSize(ref double Width, ref double Height)
        {
            Width = data.Width;
            Height = data.Height;
            return data.PaperSize;
        }
    }

    public class ViewClass : View
    {
        readonly SldWorksClass app;
        readonly ViewData data;
        internal ViewClass(SldWorksClass app, ViewData data) { this.app = app; this.data = data; }
        /// <summary>The loaded instance of the view's model; null for a sheet's own view.</summary>
        public ModelDoc2 ReferencedDocument { get { return string.IsNullOrEmpty(data.Document) ? null : app.Load(data.Document); } }
    }
}
