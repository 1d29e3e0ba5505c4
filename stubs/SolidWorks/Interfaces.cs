// Stand-in for the SolidWorks interop (SolidWorks.Interop.sldworks): the interfaces the project's code
// calls, with only the members it uses. SolidWorks cannot run here; the classes in this folder implement
// these interfaces over JSON document files (see README.md).
namespace SolidWorks.Interop.sldworks
{
    public delegate int DSldWorksEvents_FileOpenPostNotifyEventHandler(string FileName);

    public interface ISldWorks
    {
        ModelDoc2 ActiveDoc { get; }
        ModelDoc2 IActiveDoc2 { get; }
        bool Visible { get; set; }
        ModelDoc2 OpenDoc6(string FileName, int Type, int Options, string Configuration, ref int Errors, ref int Warnings);
        ModelDoc2 IGetOpenDocumentByName2(string DocumentName);
        object ActivateDoc(string Name);
        object ActivateDoc2(string Name, bool Silent, ref int Errors);
        void CloseDoc(string Name);
        bool CloseAllDocuments(bool IncludeUnsaved);
        Frame Frame();
        string GetExecutablePath();
        string RevisionNumber();
        int AddMenuItem4(int DocumentType, int Cookie, string MenuItem, int Position, string MenuCallback, string MenuEnableMethod, string HintString, string BitmapFilePath);
        int AddMenu(int DocType, string Menu, int Position);
        bool RemoveMenu(int DocType, string MenuItemString, string CallbackFcnAndModule);
        bool LoadFile(string FileName);
        string GetUserPreferenceStringValue(int UserPreference);
        bool SetUserPreferenceStringValue(int UserPreference, string Value);
        void SetUserPreferenceToggle(int UserPreferenceValue, bool OnFlag);
        object[] GetDocumentDependencies2(string Document, bool Traverseflag, bool Searchflag, bool AddReadOnlyInfo);
        bool ReplaceReferencedDocument(string ReferencingDocument, string ReferencedDocument, string NewReference);
        bool SetAddinCallbackInfo2(long ModuleHandle, object AddinCallbacks, int Cookie);
        CommandManager GetCommandManager(int Cookie);
        object NewDocument(string TemplateName, int PaperSize, double Width, double Height);
        event DSldWorksEvents_FileOpenPostNotifyEventHandler FileOpenPostNotify;
    }
    public interface SldWorks : ISldWorks { }

    public interface IFrame
    {
        int GetModelWindowCount();
        object[] ModelWindows { get; }
    }
    public interface Frame : IFrame { }

    public interface IModelWindow
    {
        ModelDoc2 ModelDoc { get; }
    }
    public interface ModelWindow : IModelWindow { }

    public interface IModelDoc2
    {
        int GetType();
        string GetPathName();
        string GetTitle();
        bool SetTitle2(string NewTitle);
        bool Visible { get; set; }
        bool IsOpenedReadOnly();
        bool SetReadOnlyState(bool SetReadOnly);
        ModelDocExtension Extension { get; }
        ConfigurationManager ConfigurationManager { get; }
        object GetActiveConfiguration();
        Configuration IGetActiveConfiguration();
        Configuration IGetConfigurationByName(string Name);
        int GetConfigurationCount();
        object GetConfigurationNames();
        bool ShowConfiguration2(string ConfigurationName);
        bool EditConfiguration3(string Name, string NewName, string Comment, string AlternateName, int Options);
        object SelectionManager { get; }
        SelectionMgr ISelectionManager { get; }
        FeatureManager FeatureManager { get; }
        object FeatureByPositionReverse(int Num);
        object FirstFeature();
        int GetFeatureCount();
        object Parameter(string StringIn);
        EquationMgr GetEquationMgr();
        void Save();
        bool SaveAs(string NewName);
        int SaveAs2(string NewName, int SaveAsVersion, bool SaveAsCopy, bool Silent);
        void Rebuild(int Options);
        bool EditRebuild3();
        void ClearSelection();
        void ClearSelection2(bool All);
        bool EditSuppress2();
        bool EditUnsuppress2();
        void EditDelete();
        void EditSketch();
        bool SetUserPreferenceToggle(int UserPreferenceValue, bool OnFlag);
        void ShowNamedView2(string VName, int ViewId);
        void ViewZoomtofit2();
        void ViewZoomTo2(double X1, double Y1, double Z1, double X2, double Y2, double Z2);
        void ViewDisplayShaded();
        void ViewDisplayHiddengreyed();
        void ViewDisplayHiddenremoved();
        void ViewDisplayWireframe();
        object ActiveView { get; }
        int SetBendState(int BendState);
        int ListExternalFileReferencesCount2();
        string GetExternalReferenceName();
        int GetCustomInfoCount();
        object[] GetCustomInfoNames();
        string GetCustomInfoValue(string Configuration, string FieldName);
        SummaryInfoIndexer SummaryInfo { get; }
        void InsertSketch2(bool UpdateEditRebuild);
        object CreateLine2(double P1x, double P1y, double P1z, double P2x, double P2y, double P2z);
        void SketchSpline(int MorePts, double X, double Y, double Z);
        void CreateArcVB(double P1x, double P1y, double P1z, double P2x, double P2y, double P2z, double P3x, double P3y, double P3z, short Dir);
        void SketchMirror();
        void InsertHelix(bool Reversed, bool Clockwised, bool Tapered, bool Outward, int Helixdef, double Height, double Pitch, double Revolution, double TaperAngle, double Startangle);
        bool InsertObjectFromFile(string FilePath, bool CreateLink, double Xx, double Yy, double Zz);
    }
    public interface ModelDoc2 : IModelDoc2 { }

    public interface IPartDoc
    {
        bool IsWeldment();
        string GetMaterialPropertyName2(string ConfigName, out string Database);
        void SetMaterialPropertyName2(string ConfigName, string Database, string Name);
        object GetPartBox(bool NoConversion);
        bool SaveToFile2(string Name, int Options, out int Errors, out int Warnings);
    }
    public interface PartDoc : IPartDoc { }

    public interface IAssemblyDoc
    {
        object[] GetComponents(bool ToplevelOnly);
        object GetBox(int Options);
        int GetLightWeightComponentCount();
        int ResolveAllLightWeightComponents(bool WarnUser);
    }
    public interface AssemblyDoc : IAssemblyDoc { }

    public interface IDrawingDoc
    {
        Sheet GetCurrentSheet();
        object[] GetViews();
    }
    public interface DrawingDoc : IDrawingDoc { }

    public interface ISheet
    {
        int GetSize(ref double Width, ref double Height);
    }
    public interface Sheet : ISheet { }

    public interface IView
    {
        ModelDoc2 ReferencedDocument { get; }
    }
    public interface View : IView { }

    public interface IModelView
    {
        int DisplayMode { get; set; }
    }
    public interface ModelView : IModelView { }

    public interface Callout { }

    /// <summary>Stand-in-only type: the indexed property CustomPropertyManager[ConfigName].</summary>
    public interface CustomPropertyManagerIndexer
    {
        CustomPropertyManager this[string ConfigName] { get; }
    }

    /// <summary>Stand-in-only type: the indexed property SummaryInfo[FieldId].</summary>
    public interface SummaryInfoIndexer
    {
        string this[int FieldId] { get; }
    }

    public interface IModelDocExtension
    {
        bool SelectByID2(string Name, string Type, double X, double Y, double Z, bool Append, int Mark, Callout Callout, int SelectOption);
        CustomPropertyManagerIndexer CustomPropertyManager { get; }
        CustomPropertyManager get_CustomPropertyManager(string ConfigName);
        CustomPropertyManager this[string ConfigName] { get; }
        MassProperty CreateMassProperty();
    }
    public interface ModelDocExtension : IModelDocExtension { }

    public interface IMassProperty
    {
        double Mass { get; }
        double Volume { get; }
        double Density { get; }
        double SurfaceArea { get; }
    }
    public interface MassProperty : IMassProperty { }

    public interface IConfiguration
    {
        /// <summary>
        /// Only a getter here, so renaming a configuration through this property is not possible;
        /// in SolidWorks, Configuration.Name can also be set.
        /// </summary>
        string Name { get; }
        Component2 GetRootComponent();
        Component2 GetRootComponent3(bool Resolve);
        Component2 IGetRootComponent2();
        CustomPropertyManager CustomPropertyManager { get; }
        bool IsSpeedPak();
    }
    public interface Configuration : IConfiguration { }

    public interface IConfigurationManager
    {
        Configuration ActiveConfiguration { get; }
    }
    public interface ConfigurationManager : IConfigurationManager { }

    public interface ICustomPropertyManager
    {
        string[] GetNames();
        string Get(string FieldName);
        void Get2(string FieldName, out string ValOut, out string ResolvedValOut);
        bool Get3(string FieldName, bool UseCached, out string ValOut, out string ResolvedValOut);
        int GetType2(string FieldName);
        int Add2(string FieldName, int FieldType, string FieldValue);
        int Delete(string FieldName);
        int GetAll(ref object PropNames, ref object PropTypes, ref object PropValues);
        int Count { get; }
    }
    public interface CustomPropertyManager : ICustomPropertyManager { }

    public interface IComponent2
    {
        /// <summary>
        /// Only a getter here; in SolidWorks, Name2 can also be set to rename the component.
        /// </summary>
        string Name2 { get; }
        string GetPathName();
        string ReferencedConfiguration { get; set; }
        int GetSuppression();
        int SetSuppression(int State);
        int SetSuppression2(int State);
        bool IsSuppressed();
        object GetChildren();
        int IGetChildrenCount();
        ModelDoc2 IGetModelDoc();
        bool Select4(bool Append, SelectData Data, bool ShowPopup);
        bool IsEnvelope();
        bool IsHidden(bool ConsiderSuppressed);
        bool IsMirrored();
        /// <summary>
        /// Only a getter here; in SolidWorks, ExcludeFromBOM can also be set to change whether the
        /// component appears in bills of materials.
        /// </summary>
        bool ExcludeFromBOM { get; }
    }
    public interface Component2 : IComponent2 { }

    public interface IFeature
    {
        /// <summary>
        /// Only a getter here; in SolidWorks, Feature.Name can also be set to rename the feature.
        /// </summary>
        string Name { get; }
        string GetTypeName();
        string GetTypeName2();
        bool SetSuppression(int SuppressState);
        object GetFirstSubFeature();
        object GetNextSubFeature();
        object GetNextFeature();
        object GetSpecificFeature2();
        CustomPropertyManager CustomPropertyManager { get; }
    }
    public interface Feature : IFeature { }

    public interface IFeatureManager
    {
        Feature InsertCutSwept3(bool Propagate, bool Alignment, short TwistCtrlOption, bool KeepTangency, bool BAdvancedSmoothing, short StartMatchingType, short EndMatchingType, bool IsThinBody, double Thickness1, double Thickness2, short ThinType, short PathAlign, bool UseFeatScope, bool UseAutoSelect, double TwistAngle, bool BMergeSmoothFaces);
        Feature FeatureCircularPattern2(int Num, double Spacing, bool FlipDir, string DName, bool GeometryPattern);
        Feature FeatureExtrusion(bool Sd, bool Flip, bool Dir, int T1, int T2, double D1, double D2, bool Dchk1, bool Dchk2, bool Ddir1, bool Ddir2, double Dang1, double Dang2, bool OffsetReverse1, bool OffsetReverse2, bool TranslateSurface1, bool TranslateSurface2, bool Merge, bool UseFeatScope, bool UseAutoSelect);
    }
    public interface FeatureManager : IFeatureManager { }

    public interface IBodyFolder
    {
        object GetBodies();
        int GetBodyCount();
    }
    public interface BodyFolder : IBodyFolder { }

    public interface IBody2
    {
        string Name { get; }
    }
    public interface Body2 : IBody2 { }

    public interface ISketchSegment
    {
        bool ConstructionGeometry { get; set; }
    }
    public interface SketchSegment : ISketchSegment { }

    public interface IDimension
    {
        int GetType();
        int SetSystemValue2(double NewValue, int WhichConfigurations);
        string Name { get; set; }
    }
    public interface Dimension : IDimension { }

    public interface IEquationMgr
    {
        int GetCount();
        int Delete(int Index);
    }
    public interface EquationMgr : IEquationMgr { }

    public interface ISelectionMgr
    {
        SelectData CreateSelectData();
        object GetSelectedObject5(int AtIndex);
        int GetSelectedObjectCount2(int Mark);
        Component2 GetSelectedObjectsComponent3(int Index, int Mark);
    }
    public interface SelectionMgr : ISelectionMgr { }

    public interface ISelectData
    {
        int Mark { get; set; }
    }
    public interface SelectData : ISelectData { }

    public interface ICommandManager
    {
        CommandGroup CreateCommandGroup2(int UserID, string Title, string ToolTip, string Hint, int Position, bool IgnorePreviousVersion, ref int Errors);
        CommandGroup CreateCommandGroup(int UserID, string Title, string ToolTip, string Hint, int Position);
        CommandTab GetCommandTab(int DocumentType, string TabName);
        bool RemoveCommandTab(CommandTab TabToRemove);
        CommandTab AddCommandTab(int DocumentType, string TabName);
        bool RemoveCommandGroup(int UserID);
    }
    public interface CommandManager : ICommandManager { }

    public interface ICommandGroup
    {
        string LargeIconList { get; set; }
        string SmallIconList { get; set; }
        bool HasToolbar { get; set; }
        bool HasMenu { get; set; }
        int AddCommandItem2(string Name, int Position, string HintString, string ToolTip, int ImageListIndex, string CallbackFunction, string EnableMethod, int UserID, int MenuTBOption);
        bool Activate();
        int get_CommandID(int CommandIndex);
    }
    public interface CommandGroup : ICommandGroup { }

    public interface ICommandTab
    {
        CommandTabBox AddCommandTabBox();
    }
    public interface CommandTab : ICommandTab { }

    public interface ICommandTabBox
    {
        bool AddCommands(object CommandIDs, object TextDisplayStyles);
    }
    public interface CommandTabBox : ICommandTabBox { }
}
