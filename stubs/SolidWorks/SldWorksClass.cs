// Stand-in for the SolidWorks application object (the interop's coclass SldWorksClass).
using System;
using System.Collections.Generic;

namespace SolidWorks.Interop.sldworks
{
    public class SldWorksClass : SldWorks
    {
        public event DSldWorksEvents_FileOpenPostNotifyEventHandler FileOpenPostNotify;
        public ModelDoc2 ActiveDoc { get { return null; } }
        public ModelDoc2 IActiveDoc2 { get { return null; } }
        public bool Visible { get; set; }
        public ModelDoc2 OpenDoc6(string FileName, int Type, int Options, string Configuration, ref int Errors, ref int Warnings) { Errors = 2; return null; }
        public ModelDoc2 IGetOpenDocumentByName2(string DocumentName) { return null; }
        public object ActivateDoc(string Name) { return null; }
        public object ActivateDoc2(string Name, bool Silent, ref int Errors) { Errors = 1; return null; }
        public void CloseDoc(string Name) { }
        public bool CloseAllDocuments(bool IncludeUnsaved) { return true; }
        public Frame Frame() { return null; }
        public string GetExecutablePath() { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'); }
        public string RevisionNumber() { return "27.0.0"; }
        public int AddMenuItem4(int DocumentType, int Cookie, string MenuItem, int Position, string MenuCallback, string MenuEnableMethod, string HintString, string BitmapFilePath) { return 0; }
        public int AddMenu(int DocType, string Menu, int Position) { return 0; }
        public bool RemoveMenu(int DocType, string MenuItemString, string CallbackFcnAndModule) { return true; }
        public bool LoadFile(string FileName) { return false; }
        public string GetUserPreferenceStringValue(int UserPreference) { return ""; }
        public bool SetUserPreferenceStringValue(int UserPreference, string Value) { return true; }
        public void SetUserPreferenceToggle(int UserPreferenceValue, bool OnFlag) { }
        public object[] GetDocumentDependencies2(string Document, bool Traverseflag, bool Searchflag, bool AddReadOnlyInfo) { return null; }
        public bool ReplaceReferencedDocument(string ReferencingDocument, string ReferencedDocument, string NewReference) { return false; }
        public bool SetAddinCallbackInfo2(long ModuleHandle, object AddinCallbacks, int Cookie) { return true; }
        public CommandManager GetCommandManager(int Cookie) { return null; }
        public object NewDocument(string TemplateName, int PaperSize, double Width, double Height) { return null; }
    }
}
