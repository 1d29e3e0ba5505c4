// Stand-in for a SolidWorks document (part, assembly or drawing; one class for all three faces) over the
// JSON content of its file (DocData, see README.md). No geometry: modelling calls append features with their
// parameters, view calls are only recorded.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;

namespace SolidWorks.Interop.sldworks
{
    /// <summary>
    /// Answers the part, assembly and drawing interfaces from one DocData, whose lists are edited
    /// in place under the shared SldWorksClass.Gate lock. Wrap keeps one wrapper per data object,
    /// so repeated calls for the same feature, configuration, component or segment give back the
    /// same instance. Selection is the hub: SelectByID and Select fill it, and suppression,
    /// deletion, sketch editing, helix insertion and SaveToFile2 act on what it holds. Sketching
    /// has state: InsertSketch2 opens a sketch, and segment calls add to it. A second
    /// InsertSketch2, or EndSketch, closes it and names a new sketch with the next free number.
    /// Boxes and mass come only from stored values or sums of them.
    /// </summary>
    public class ModelDoc2Class : ModelDoc2, PartDoc, AssemblyDoc, DrawingDoc
    {
        internal readonly SldWorksClass App;
        internal DocData Data;
        internal readonly int Type;
        internal string PathName;
        internal string Title;
        bool readOnly;
        int bendState;
        internal readonly List<Selected> Selection = new List<Selected>();
        readonly Dictionary<object, object> wrappers = new Dictionary<object, object>();
        readonly Dictionary<int, bool> toggles = new Dictionary<int, bool>();
        readonly ModelDocExtensionClass extension;
        readonly ModelViewClass view = new ModelViewClass();
        FeatureData sketch;
        bool sketchNew;
        SegmentData spline;

        internal ModelDoc2Class(SldWorksClass app, DocData data, int type, string path, string title)
        {
            App = app;
            Data = data;
            Type = type;
            PathName = path;
            Title = title;
            extension = new ModelDocExtensionClass(this);
        }

        internal T Wrap<T>(object data, Func<T> make) where T : class
        {
            lock (wrappers)
            {
                object o;
                if (!wrappers.TryGetValue(data, out o))
                {
                    wrappers[data] = o = make();
                }
                return (T)o;
            }
        }

        #region identity and flags
        int IModelDoc2.GetType() { return Type; }
        public string GetPathName() { return PathName; }
        public string GetTitle() { return Title; }
        /// <summary>Only a new, never-saved document takes a title (as in SolidWorks): false for one with a path.</summary>
        public bool SetTitle2(string NewTitle) { if (PathName != "") { return false; } Title = NewTitle; return true; }
        public bool Visible { get; set; }
        public bool IsOpenedReadOnly() { return readOnly; }
        public bool SetReadOnlyState(bool SetReadOnly) { readOnly = SetReadOnly; return true; }
        public ModelDocExtension Extension { get { return extension; } }
        #endregion

        #region configurations
        internal ConfigData ActiveConfigData
        {
            get { return Data.Configurations.Find(c => c.Name == Data.ActiveConfiguration) ?? Data.Configurations[0]; }
        }

        internal ConfigurationClass Config(ConfigData c)
        {
            return c == null ? null : Wrap(c, () => new ConfigurationClass(this, c));
        }

        public ConfigurationManager ConfigurationManager { get { return Wrap(Data.Configurations, () => new ConfigurationManagerClass(this)); } }
        public object GetActiveConfiguration() { return Config(ActiveConfigData); }
        public Configuration IGetActiveConfiguration() { return Config(ActiveConfigData); }
        public Configuration IGetConfigurationByName(string Name) { return Config(Data.Configurations.Find(c => c.Name == Name)); }
        public int GetConfigurationCount() { return Data.Configurations.Count; }
        public object GetConfigurationNames() { return Data.Configurations.ConvertAll(c => c.Name).ToArray(); }

        public bool ShowConfiguration2(string ConfigurationName)
        {
            lock (SldWorksClass.Gate)
            {
                if (Data.Configurations.Find(c => c.Name == ConfigurationName) == null)
                {
                    return false;
                }
                Data.ActiveConfiguration = ConfigurationName;
                return true;
            }
        }

        public bool EditConfiguration3(string Name, string NewName, string Comment, string AlternateName, int Options)
        {
            lock (SldWorksClass.Gate)
            {
                ConfigData c = Data.Configurations.Find(x => x.Name == Name);
                if (c == null)
                {
                    return false;
                }
                if (!string.IsNullOrEmpty(NewName))
                {
                    if (Data.ActiveConfiguration == c.Name)
                    {
                        Data.ActiveConfiguration = NewName;
                    }
                    c.Name = NewName;
                }
                return true;
            }
        }
        #endregion

        #region custom properties and summary
        /// <summary>"" = the file-level set, a configuration name = its set, any other name = an empty set.</summary>
        internal CustomPropertyManagerClass Properties(string configName)
        {
            if (string.IsNullOrEmpty(configName))
            {
                return new CustomPropertyManagerClass(Data.Properties);
            }
            ConfigData c = Data.Configurations.Find(x => x.Name == configName);
            return new CustomPropertyManagerClass(c == null ? new List<PropData>() : c.Properties);
        }

        public int GetCustomInfoCount() { return Data.Properties.Count; }
        public object[] GetCustomInfoNames() { return Data.Properties.ConvertAll(p => (object)p.Name).ToArray(); }
        public string GetCustomInfoValue(string Configuration, string FieldName) { return Properties(Configuration).Get(FieldName); }
        public SummaryInfoIndexer SummaryInfo { get { return new SummaryInfoClass(Data.Summary); } }
        #endregion

        #region features, dimensions, equations
        internal FeatureClass Feature(FeatureData f, List<FeatureData> owner)
        {
            return Wrap(f, () => new FeatureClass(this, f, owner));
        }

        internal IEnumerable<KeyValuePair<FeatureData, List<FeatureData>>> AllFeatures()
        {
            Stack<List<FeatureData>> lists = new Stack<List<FeatureData>>();
            lists.Push(Data.Features);
            while (lists.Count > 0)
            {
                List<FeatureData> list = lists.Pop();
                foreach (FeatureData f in list.ToArray())
                {
                    yield return new KeyValuePair<FeatureData, List<FeatureData>>(f, list);
                    lists.Push(f.Features);
                }
            }
        }

        /// <summary>prefix + (highest number already used after prefix + 1).</summary>
        internal string NextName(string prefix)
        {
            int n = 0;
            foreach (KeyValuePair<FeatureData, List<FeatureData>> f in AllFeatures())
            {
                Match m = Regex.Match(f.Key.Name ?? "", "^" + Regex.Escape(prefix) + "([0-9]+)$");
                if (m.Success)
                {
                    n = Math.Max(n, int.Parse(m.Groups[1].Value));
                }
            }
            return prefix + (n + 1);
        }

        internal FeatureClass AppendFeature(string prefix, string type, Dictionary<string, object> parameters)
        {
            lock (SldWorksClass.Gate)
            {
                FeatureData f = new FeatureData { Name = NextName(prefix), Type = type, Parameters = parameters };
                Data.Features.Add(f);
                return Feature(f, Data.Features);
            }
        }

        public object FeatureByPositionReverse(int Num)
        {
            int i = Data.Features.Count - 1 - Num;
            return i >= 0 && i < Data.Features.Count ? Feature(Data.Features[i], Data.Features) : null;
        }

        public object FirstFeature() { return Data.Features.Count > 0 ? Feature(Data.Features[0], Data.Features) : null; }
        public int GetFeatureCount() { return Data.Features.Count; }
        public FeatureManager FeatureManager { get { return Wrap(Data.Features, () => new FeatureManagerClass(this)); } }

        public object Parameter(string StringIn)
        {
            DimData d = Data.Dimensions.Find(x => x.Name == StringIn);
            return d == null ? null : Wrap(d, () => new DimensionClass(d));
        }

        public EquationMgr GetEquationMgr() { return new EquationMgrClass(Data.Equations); }

        public bool EditSuppress2() { return SetSelectedSuppression(true); }
        public bool EditUnsuppress2() { return SetSelectedSuppression(false); }

        bool SetSelectedSuppression(bool suppress)
        {
            lock (SldWorksClass.Gate)
            {
                bool any = false;
                foreach (Selected s in Selection)
                {
                    if (s.Object is FeatureClass)
                    {
                        ((FeatureClass)s.Object).Data.Suppressed = suppress;
                        any = true;
                    }
                    else if (s.Object is Component2Class && ((Component2Class)s.Object).Data != null)
                    {
                        ((Component2Class)s.Object).Data.Suppression = suppress ? 0 : 2;
                        any = true;
                    }
                }
                return any;
            }
        }

        /// <summary>Deletes the selected components (from the assembly file that holds them) and features.</summary>
        public void EditDelete()
        {
            lock (SldWorksClass.Gate)
            {
                foreach (Selected s in Selection)
                {
                    Component2Class c = s.Object as Component2Class;
                    if (c != null && c.Data != null)
                    {
                        c.Owner.Data.Components.Remove(c.Data);
                    }
                    FeatureClass f = s.Object as FeatureClass;
                    if (f != null)
                    {
                        f.Owner.Remove(f.Data);
                    }
                }
                Selection.Clear();
            }
        }
        #endregion

        #region selection
        internal void Select(object o, bool append, int mark)
        {
            lock (SldWorksClass.Gate)
            {
                if (!append)
                {
                    Selection.Clear();
                }
                Selection.Add(new Selected { Object = o, Mark = mark });
            }
        }

        /// <summary>SelectByID2: features by name, SOLIDBODY = cut-list bodies, SKETCHSEGMENT = segments of the sketch being edited, OLEITEM = inserted objects.</summary>
        internal bool SelectByID(string name, string type, bool append, int mark)
        {
            lock (SldWorksClass.Gate)
            {
                object found = null;
                switch ((type ?? "").ToUpperInvariant())
                {
                    case "SKETCHSEGMENT":
                        SegmentData seg = sketch == null ? null : sketch.Segments.Find(x => x.Name == name);
                        found = seg == null ? null : Wrap(seg, () => new SketchSegmentClass(seg));
                        break;
                    case "SOLIDBODY":
                        foreach (KeyValuePair<FeatureData, List<FeatureData>> f in AllFeatures())
                        {
                            if (found == null && f.Key.Bodies.Contains(name))
                            {
                                found = new Body2Class(name, f.Key);
                            }
                        }
                        break;
                    case "OLEITEM":
                        found = Data.OleObjects.Find(x => x.Name == name);
                        break;
                    default:
                        foreach (KeyValuePair<FeatureData, List<FeatureData>> f in AllFeatures())
                        {
                            if (found == null && f.Key.Name == name)
                            {
                                found = Feature(f.Key, f.Value);
                            }
                        }
                        break;
                }
                if (found == null)
                {
                    return false;
                }
                Select(found, append, mark);
                return true;
            }
        }

        public object SelectionManager { get { return Wrap(Selection, () => new SelectionMgrClass(this)); } }
        public SelectionMgr ISelectionManager { get { return (SelectionMgr)SelectionManager; } }
        public void ClearSelection() { lock (SldWorksClass.Gate) { Selection.Clear(); } }
        public void ClearSelection2(bool All) { ClearSelection(); }

        internal FeatureClass SelectedFeature(int mark)
        {
            Selected s = Selection.Find(x => x.Object is FeatureClass && (mark < 0 || x.Mark == mark));
            return s == null ? null : (FeatureClass)s.Object;
        }
        #endregion

        #region saving
        public void Save()
        {
            lock (SldWorksClass.Gate)
            {
                if (PathName != "" && !readOnly)
                {
                    Data.Write(PathName);
                }
            }
        }

        static bool FolderExists(string path)
        {
            string dir = Path.GetDirectoryName(Names.Io(path));
            return string.IsNullOrEmpty(dir) || Directory.Exists(dir);
        }

        public bool SaveAs(string NewName)
        {
            lock (SldWorksClass.Gate)
            {
                if (!FolderExists(NewName))
                {
                    return false;
                }
                Data.Write(NewName);
                string old = PathName;
                PathName = NewName;
                Title = Names.FileName(NewName);
                App.Renamed(this, old);
                return true;
            }
        }

        /// <summary>An image extension writes a blank image of that name; otherwise the document is written there (as a copy when SaveAsCopy).</summary>
        public int SaveAs2(string NewName, int SaveAsVersion, bool SaveAsCopy, bool Silent)
        {
            if (!FolderExists(NewName))
            {
                return 1;
            }
            ImageFormat format = ImageFormatOf(NewName);
            if (format != null)
            {
                // The image is a plain 64 by 64 white bitmap, whereas SolidWorks exports a picture
                // of the model. SaveAsVersion and Silent are ignored on every path of this method.
                using (Bitmap bmp = new Bitmap(64, 64))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.Clear(Color.White);
                    }
                    bmp.Save(Names.Io(NewName), format);
                }
                return 0;
            }
            if (!SaveAsCopy)
            {
                return SaveAs(NewName) ? 0 : 1;
            }
            lock (SldWorksClass.Gate)
            {
                Data.Write(NewName);
            }
            return 0;
        }

        static ImageFormat ImageFormatOf(string path)
        {
            switch (Path.GetExtension(Names.FileName(path)).ToLowerInvariant())
            {
                case ".jpg": case ".jpeg": return ImageFormat.Jpeg;
                case ".png": return ImageFormat.Png;
                case ".bmp": return ImageFormat.Bmp;
                case ".gif": return ImageFormat.Gif;
                case ".tif": case ".tiff": return ImageFormat.Tiff;
                default: return null;
            }
        }
        #endregion

        #region view calls (recorded, no geometry)
        /// <summary>
        /// Rebuild does nothing and EditRebuild3 always gives true here, whereas SolidWorks
        /// regenerates the features that need it.
        /// </summary>
        public void Rebuild(int Options) { }
        public bool EditRebuild3() { return true; }
        /// <summary>
        /// The toggle is only kept in a dictionary that nothing else here reads, whereas in
        /// SolidWorks it changes the document's preference.
        /// </summary>
        public bool SetUserPreferenceToggle(int UserPreferenceValue, bool OnFlag) { toggles[UserPreferenceValue] = OnFlag; return true; }
        /// <summary>
        /// These view calls have empty bodies, unlike SolidWorks, where they change the view's
        /// orientation, zoom or display mode.
        /// </summary>
        public void ShowNamedView2(string VName, int ViewId) { }
        public void ViewZoomtofit2() { }
        public void ViewZoomTo2(double X1, double Y1, double Z1, double X2, double Y2, double Z2) { }
        public void ViewDisplayShaded() { }
        public void ViewDisplayHiddengreyed() { }
        public void ViewDisplayHiddenremoved() { }
        public void ViewDisplayWireframe() { }
        public object ActiveView { get { return view; } }
        /// <summary>
        /// Only stores the value and gives 0, with no flattening or folding of the part as
        /// SolidWorks does.
        /// </summary>
        public int SetBendState(int BendState) { bendState = BendState; return 0; }
        #endregion

        #region external references
        public int ListExternalFileReferencesCount2() { return Data.ExternalReferences.Count; }
        public string GetExternalReferenceName() { return Data.ExternalReferences.Count > 0 ? Data.ExternalReferences[0] : ""; }
        #endregion

        #region sketching and modelling
        /// <summary>Enters a new sketch on the selected plane, or leaves the sketch being edited (a new one is appended as 草图n and selected).</summary>
        public void InsertSketch2(bool UpdateEditRebuild)
        {
            lock (SldWorksClass.Gate)
            {
                if (sketch == null)
                {
                    FeatureClass plane = SelectedFeature(-1);
                    sketch = new FeatureData { Type = "ProfileFeature" };
                    sketch.Parameters["plane"] = plane == null ? "" : plane.Name;
                    sketchNew = true;
                    Selection.Clear();
                    return;
                }
                FeatureClass done = EndSketch();
                Select(done, false, 0);
            }
        }

        /// <summary>Leaves the sketch being edited; a new sketch is appended to the feature tree.</summary>
        internal FeatureClass EndSketch()
        {
            FeatureData s = sketch;
            sketch = null;
            spline = null;
            if (s == null)
            {
                return null;
            }
            if (sketchNew)
            {
                s.Name = NextName("草图");
                Data.Features.Add(s);
            }
            foreach (KeyValuePair<FeatureData, List<FeatureData>> f in AllFeatures())
            {
                if (f.Key == s)
                {
                    return Feature(s, f.Value);
                }
            }
            return null;
        }

        /// <summary>Edits the selected sketch.</summary>
        public void EditSketch()
        {
            lock (SldWorksClass.Gate)
            {
                Selected s = Selection.Find(x => x.Object is FeatureClass && ((FeatureClass)x.Object).Data.Type == "ProfileFeature");
                if (s != null)
                {
                    sketch = ((FeatureClass)s.Object).Data;
                    sketchNew = false;
                }
            }
        }

        SketchSegmentClass AddSegment(string prefix, params double[] points)
        {
            lock (SldWorksClass.Gate)
            {
                if (sketch == null)
                {
                    return null;
                }
                int n = 1;
                while (sketch.Segments.Exists(x => x.Name == prefix + n))
                {
                    n++;
                }
                SegmentData seg = new SegmentData { Name = prefix + n, Points = new List<double>(points) };
                sketch.Segments.Add(seg);
                return Wrap(seg, () => new SketchSegmentClass(seg));
            }
        }

        public object CreateLine2(double P1x, double P1y, double P1z, double P2x, double P2y, double P2z)
        {
            return AddSegment("Line", P1x, P1y, P1z, P2x, P2y, P2z);
        }

        /// <summary>Adds a spline point; MorePts = 0 ends the spline (Spline n).</summary>
        public void SketchSpline(int MorePts, double X, double Y, double Z)
        {
            lock (SldWorksClass.Gate)
            {
                if (sketch == null)
                {
                    return;
                }
                if (spline == null)
                {
                    SketchSegmentClass s = AddSegment("Spline");
                    spline = s.Data;
                }
                spline.Points.AddRange(new[] { X, Y, Z });
                if (MorePts == 0)
                {
                    spline = null;
                }
            }
        }

        public void CreateArcVB(double P1x, double P1y, double P1z, double P2x, double P2y, double P2z, double P3x, double P3y, double P3z, short Dir)
        {
            AddSegment("Arc", P1x, P1y, P1z, P2x, P2y, P2z, P3x, P3y, P3z, Dir);
        }

        /// <summary>Records the mirror of the selected segments (the selected line is the axis) in the sketch's parameters.</summary>
        public void SketchMirror()
        {
            lock (SldWorksClass.Gate)
            {
                if (sketch == null)
                {
                    return;
                }
                List<string> names = Selection.FindAll(x => x.Object is SketchSegmentClass).ConvertAll(x => ((SketchSegmentClass)x.Object).Data.Name);
                sketch.Parameters["mirror" + (sketch.Parameters.Count)] = string.Join(",", names.ToArray());
            }
        }

        /// <summary>With a sketch selected: appends 螺旋线/涡状线n (type Helix) and selects it.</summary>
        public void InsertHelix(bool Reversed, bool Clockwised, bool Tapered, bool Outward, int Helixdef, double Height, double Pitch, double Revolution, double TaperAngle, double Startangle)
        {
            lock (SldWorksClass.Gate)
            {
                FeatureClass s = SelectedFeature(-1);
                if (s == null)
                {
                    return;
                }
                FeatureClass helix = AppendFeature("螺旋线/涡状线", "Helix", new Dictionary<string, object>
                {
                    { "sketch", s.Name }, { "reversed", Reversed }, { "clockwise", Clockwised }, { "tapered", Tapered }, { "outward", Outward },
                    { "definedBy", Helixdef }, { "height", Height }, { "pitch", Pitch }, { "revolution", Revolution }, { "taperAngle", TaperAngle }, { "startAngle", Startangle },
                });
                Select(helix, false, 0);
            }
        }

        /// <summary>Records the file as an inserted object (名 工作表 for spreadsheets, else its file name); true if the file exists.</summary>
        public bool InsertObjectFromFile(string FilePath, bool CreateLink, double Xx, double Yy, double Zz)
        {
            if (!File.Exists(Names.Io(FilePath)))
            {
                return false;
            }
            lock (SldWorksClass.Gate)
            {
                string name = Path.GetExtension(Names.FileName(FilePath)).ToLowerInvariant().StartsWith(".xls") ? "工作表" : Path.GetFileNameWithoutExtension(Names.FileName(FilePath));
                Data.OleObjects.Add(new OleData { Name = name, File = FilePath });
                return true;
            }
        }
        #endregion

        #region part
        public bool IsWeldment() { return Data.Weldment; }

        /// <summary>The configuration of that name, else the active one.</summary>
        ConfigData ConfigOrActive(string name)
        {
            return Data.Configurations.Find(c => c.Name == name) ?? ActiveConfigData;
        }

        public string GetMaterialPropertyName2(string ConfigName, out string Database)
        {
            MaterialData m = ConfigOrActive(ConfigName).Material;
            Database = m == null ? "" : m.Database ?? "";
            return m == null ? "" : m.Name ?? "";
        }

        public void SetMaterialPropertyName2(string ConfigName, string Database, string Name)
        {
            lock (SldWorksClass.Gate)
            {
                ConfigOrActive(ConfigName).Material = new MaterialData { Database = Database, Name = Name };
            }
        }

        public object GetPartBox(bool NoConversion) { return Box(); }

        double[] Box()
        {
            return Data.Box != null && Data.Box.Length == 6 ? (double[])Data.Box.Clone() : new double[6];
        }

        /// <summary>Writes a new part file for the selected body with the properties of its cut-list folder.</summary>
        public bool SaveToFile2(string Name, int Options, out int Errors, out int Warnings)
        {
            Warnings = 0;
            lock (SldWorksClass.Gate)
            {
                Selected s = Selection.Find(x => x.Object is Body2Class);
                if (s == null || !FolderExists(Name))
                {
                    Errors = 1;
                    return false;
                }
                Body2Class body = (Body2Class)s.Object;
                DocData part = new DocData();
                part.Configurations.Add(new ConfigData { Name = "默认" });
                part.ActiveConfiguration = "默认";
                part.Properties = new DocData { Properties = body.Folder.Properties }.Copy().Properties;
                part.Features.Add(new FeatureData { Name = body.Name, Type = "BaseBody" });
                part.Write(Name);
                Errors = 0;
                return true;
            }
        }
        #endregion

        #region assembly
        internal Component2Class Component(CompData c)
        {
            return Wrap(c, () => new Component2Class(this, this, c, null));
        }

        internal Component2Class Root
        {
            get { return Type == 2 ? Wrap(Data.Components, () => new Component2Class(this, this, null, null)) : null; }
        }

        public object[] GetComponents(bool ToplevelOnly)
        {
            List<object> all = new List<object>();
            if (Root == null)
            {
                return all.ToArray();
            }
            foreach (Component2Class c in (object[])Root.GetChildren())
            {
                all.Add(c);
                if (!ToplevelOnly)
                {
                    c.AddDescendants(all);
                }
            }
            return all.ToArray();
        }

        public object GetBox(int Options) { return Box(); }

        public int GetLightWeightComponentCount()
        {
            return Data.Components.FindAll(c => c.Suppression == 1 || c.Suppression == 4).Count;
        }

        public int ResolveAllLightWeightComponents(bool WarnUser)
        {
            lock (SldWorksClass.Gate)
            {
                Data.Components.FindAll(c => c.Suppression == 1 || c.Suppression == 4).ForEach(c => c.Suppression = 2);
                return 0;
            }
        }

        /// <summary>Mass properties: stored, or for an assembly without them the sum over its unsuppressed components.</summary>
        internal MassData Mass(int depth)
        {
            if (Data.Mass != null || Type != 2 || depth > 20)
            {
                return Data.Mass ?? new MassData();
            }
            MassData sum = new MassData();
            foreach (CompData c in Data.Components)
            {
                ModelDoc2Class doc = c.Suppression == 0 ? null : App.Load(c.Path);
                if (doc != null)
                {
                    MassData m = doc.Mass(depth + 1);
                    sum.Mass += m.Mass;
                    sum.Volume += m.Volume;
                    sum.SurfaceArea += m.SurfaceArea;
                }
            }
            sum.Density = sum.Volume > 0 ? sum.Mass / sum.Volume : 0;
            return sum;
        }
        #endregion

        #region drawing
        public Sheet GetCurrentSheet()
        {
            // Always the first sheet in the file, whereas SolidWorks returns the sheet that is
            // currently active.
            return Data.Sheets.Count > 0 ? Wrap(Data.Sheets[0], () => new SheetClass(Data.Sheets[0])) : null;
        }

        /// <summary>One object[] per sheet: [0] the sheet's own view, [1..] its model views.</summary>
        public object[] GetViews()
        {
            return Data.Sheets.ConvertAll(s =>
            {
                List<object> views = new List<object> { Wrap(s.Views, () => new ViewClass(App, new ViewData { Name = s.Name })) };
                views.AddRange(s.Views.ConvertAll(v => (object)Wrap(v, () => new ViewClass(App, v))));
                return (object)views.ToArray();
            }).ToArray();
        }
        #endregion
    }

    internal class Selected
    {
        public object Object;
        public int Mark;
    }
}
