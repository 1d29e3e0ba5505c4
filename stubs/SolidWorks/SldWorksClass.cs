// Stand-in for the SolidWorks application object (the interop's coclass SldWorksClass): keeps the loaded and
// open documents (JSON files, see README.md), user preferences, menus, command managers and the add-in
// callbacks object; the members under "host side" let a host program show and run what add-ins registered.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using SolidWorks.StandIn;

namespace SolidWorks.Interop.sldworks
{
    public class SldWorksClass : SldWorks
    {
        /// <summary>One lock for the whole model: documents are touched from several threads.</summary>
        internal static readonly object Gate = new object();

        readonly Dictionary<string, ModelDoc2Class> loaded = new Dictionary<string, ModelDoc2Class>();
        readonly List<ModelDoc2Class> open = new List<ModelDoc2Class>();
        ModelDoc2Class active;
        readonly int[] untitled = new int[4];
        readonly Dictionary<int, string> prefStrings = new Dictionary<int, string>();
        readonly Dictionary<int, bool> prefToggles = new Dictionary<int, bool>();
        readonly Dictionary<int, object> callbacks = new Dictionary<int, object>();
        readonly Dictionary<int, CommandManagerClass> managers = new Dictionary<int, CommandManagerClass>();
        readonly List<MenuEntry> menus = new List<MenuEntry>();

        public event DSldWorksEvents_FileOpenPostNotifyEventHandler FileOpenPostNotify;

        public ModelDoc2 ActiveDoc { get { return active; } }
        public ModelDoc2 IActiveDoc2 { get { return active; } }
        public bool Visible { get; set; }

        /// <summary>The loaded instance of a document file, read from disk when not loaded yet; null when missing or not a stand-in document.</summary>
        internal ModelDoc2Class Load(string path)
        {
            int errors;
            return Load(path, out errors);
        }

        ModelDoc2Class Load(string path, out int errors)
        {
            errors = 0;
            lock (Gate)
            {
                ModelDoc2Class doc;
                if (string.IsNullOrEmpty(path))
                {
                    errors = 2;
                    return null;
                }
                if (loaded.TryGetValue(Names.Key(path), out doc))
                {
                    return doc;
                }
                int type = DocData.TypeOf(path);
                if (!File.Exists(Names.Io(path)))
                {
                    errors = 2;
                    return null;
                }
                try
                {
                    doc = new ModelDoc2Class(this, DocData.Read(path), type == 0 ? 1 : type, path, Names.FileName(path));
                }
                catch (Exception)
                {
                    errors = 1;
                    return null;
                }
                loaded[Names.Key(path)] = doc;
                return doc;
            }
        }

        void Show(ModelDoc2Class doc)
        {
            if (!open.Contains(doc))
            {
                open.Add(doc);
            }
            active = doc;
        }

        /// <summary>
        /// Type and Options are ignored (the type comes from the file itself, and read-only or
        /// silent options change nothing), and Warnings is never set, unlike SolidWorks.
        /// </summary>
        public ModelDoc2 OpenDoc6(string FileName, int Type, int Options, string Configuration, ref int Errors, ref int Warnings)
        {
            lock (Gate)
            {
                int errors;
                ModelDoc2Class doc = Load(FileName, out errors);
                Errors = errors;
                if (doc == null)
                {
                    return null;
                }
                Show(doc);
                if (!string.IsNullOrEmpty(Configuration))
                {
                    doc.ShowConfiguration2(Configuration);
                }
                return doc;
            }
        }

        /// <summary>An open document by path, file name or title.</summary>
        ModelDoc2Class FindOpen(string name)
        {
            string key = Names.Key(name);
            return open.Find(d => Names.Key(d.PathName) == key && d.PathName != "")
                ?? open.Find(d => Names.Key(d.Title) == key)
                ?? open.Find(d => Names.Key(Names.FileName(d.PathName)) == key && d.PathName != "");
        }

        public ModelDoc2 IGetOpenDocumentByName2(string DocumentName)
        {
            lock (Gate)
            {
                ModelDoc2Class doc;
                return loaded.TryGetValue(Names.Key(DocumentName), out doc) ? doc : FindOpen(DocumentName);
            }
        }

        public object ActivateDoc(string Name)
        {
            int errors = 0;
            return ActivateDoc2(Name, true, ref errors);
        }

        /// <summary>Activates an open document, or a loaded one (it gets a window), by path, file name or title.</summary>
        public object ActivateDoc2(string Name, bool Silent, ref int Errors)
        {
            lock (Gate)
            {
                string key = Names.Key(Name);
                ModelDoc2Class doc = FindOpen(Name);
                foreach (ModelDoc2Class d in loaded.Values)
                {
                    if (doc == null && (Names.Key(d.PathName) == key || Names.Key(d.Title) == key || Names.Key(Names.FileName(d.PathName)) == key))
                    {
                        doc = d;
                    }
                }
                Errors = doc == null ? 1 : 0;
                if (doc != null)
                {
                    Show(doc);
                }
                return doc;
            }
        }

        public void CloseDoc(string Name)
        {
            lock (Gate)
            {
                ModelDoc2Class doc = FindOpen(Name);
                if (doc == null)
                {
                    return;
                }
                open.Remove(doc);
                if (active == doc)
                {
                    active = open.Count > 0 ? open[open.Count - 1] : null;
                }
                Collect();
            }
        }

        /// <summary>Unloads every document that is neither open nor referenced (at any depth) by an open one.</summary>
        void Collect()
        {
            HashSet<string> keep = new HashSet<string>();
            Queue<ModelDoc2Class> todo = new Queue<ModelDoc2Class>(open);
            while (todo.Count > 0)
            {
                ModelDoc2Class doc = todo.Dequeue();
                if (doc.PathName != "" && !keep.Add(Names.Key(doc.PathName)))
                {
                    continue;
                }
                foreach (string r in doc.Data.References())
                {
                    ModelDoc2Class sub;
                    if (loaded.TryGetValue(Names.Key(r), out sub) && !keep.Contains(Names.Key(r)))
                    {
                        todo.Enqueue(sub);
                    }
                }
            }
            foreach (string key in new List<string>(loaded.Keys))
            {
                if (!keep.Contains(key))
                {
                    loaded.Remove(key);
                }
            }
        }

        /// <summary>
        /// IncludeUnsaved is ignored and every document is dropped; SolidWorks, when it is false,
        /// keeps documents that have unsaved changes open.
        /// </summary>
        public bool CloseAllDocuments(bool IncludeUnsaved)
        {
            lock (Gate)
            {
                open.Clear();
                loaded.Clear();
                active = null;
                return true;
            }
        }

        /// <summary>Called by a document saved under a new path: lookups, and the other loaded documents' references to the old path, follow it.</summary>
        internal void Renamed(ModelDoc2Class doc, string oldPath)
        {
            lock (Gate)
            {
                ModelDoc2Class old;
                if (oldPath != "" && loaded.TryGetValue(Names.Key(oldPath), out old) && old == doc)
                {
                    loaded.Remove(Names.Key(oldPath));
                }
                foreach (ModelDoc2Class d in loaded.Values)
                {
                    if (oldPath != "" && d != doc)
                    {
                        d.Data.ReplaceReference(oldPath, doc.PathName);
                    }
                }
                loaded[Names.Key(doc.PathName)] = doc;
            }
        }

        public Frame Frame()
        {
            lock (Gate)
            {
                return new FrameClass(open.ConvertAll(d => (object)new ModelWindowClass(d)).ToArray());
            }
        }

        public string GetExecutablePath()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
        }

        /// <summary>"NN.0.0" with the major version of SLDWORKS.exe in the executable folder (27 when there is none).</summary>
        public string RevisionNumber()
        {
            // The service-pack parts of the string are always 0 here, while SolidWorks reports its
            // installed major, service-pack and minor numbers.
            int major = 27;
            string exe = Path.Combine(GetExecutablePath(), "SLDWORKS.exe");
            if (File.Exists(exe) && FileVersionInfo.GetVersionInfo(exe).ProductMajorPart >= 10)
            {
                major = FileVersionInfo.GetVersionInfo(exe).ProductMajorPart;
            }
            return major.ToString("00") + ".0.0";
        }

        public int AddMenuItem4(int DocumentType, int Cookie, string MenuItem, int Position, string MenuCallback, string MenuEnableMethod, string HintString, string BitmapFilePath)
        {
            lock (Gate)
            {
                string parent = MenuItem.Contains("@") ? MenuItem.Substring(MenuItem.IndexOf('@') + 1) : "";
                int position = Position >= 0 ? Position : menus.FindAll(m => m.DocType == DocumentType && !m.IsMenu && m.Parent == parent).Count;
                menus.Add(new MenuEntry { DocType = DocumentType, Cookie = Cookie, Path = MenuItem, Position = position, Callback = MenuCallback, EnableMethod = MenuEnableMethod, Hint = HintString, Bitmap = BitmapFilePath });
                return position;
            }
        }

        public int AddMenu(int DocType, string Menu, int Position)
        {
            lock (Gate)
            {
                menus.Add(new MenuEntry { DocType = DocType, Path = Menu, Position = Position, IsMenu = true });
                return 1;
            }
        }

        /// <summary>Removes the menu or item of that path and every item under it for that document type.</summary>
        public bool RemoveMenu(int DocType, string MenuItemString, string CallbackFcnAndModule)
        {
            lock (Gate)
            {
                string key = MenuItemString.ToLowerInvariant();
                return menus.RemoveAll(m => m.DocType == DocType && (m.Path.ToLowerInvariant() == key || m.Path.ToLowerInvariant().EndsWith("@" + key))) > 0;
            }
        }

        /// <summary>A stand-in document file is opened; any other existing file (e.g. STEP) becomes a new unsaved part titled by its file name.</summary>
        public bool LoadFile(string FileName)
        {
            if (!File.Exists(Names.Io(FileName)))
            {
                return false;
            }
            lock (Gate)
            {
                int errors = 0, warnings = 0;
                if (DocData.TypeOf(FileName) != 0)
                {
                    return OpenDoc6(FileName, DocData.TypeOf(FileName), 0, "", ref errors, ref warnings) != null;
                }
                // No geometry is imported from the file: it becomes an empty part with a single
                // configuration, whereas SolidWorks translates a foreign file's model into the new
                // document.
                DocData data = new DocData();
                data.Configurations.Add(new ConfigData { Name = "默认" });
                data.ActiveConfiguration = "默认";
                Show(new ModelDoc2Class(this, data, 1, "", Names.FileName(FileName)));
                return true;
            }
        }

        public string GetUserPreferenceStringValue(int UserPreference)
        {
            lock (Gate)
            {
                string value;
                return prefStrings.TryGetValue(UserPreference, out value) ? value : "";
            }
        }

        public bool SetUserPreferenceStringValue(int UserPreference, string Value)
        {
            lock (Gate)
            {
                prefStrings[UserPreference] = Value ?? "";
                return true;
            }
        }

        public void SetUserPreferenceToggle(int UserPreferenceValue, bool OnFlag)
        {
            lock (Gate)
            {
                prefToggles[UserPreferenceValue] = OnFlag;
            }
        }

        /// <summary>The documents a file references, read from disk: { fileName0, path0, fileName1, path1, … }, null when none.</summary>
        public object[] GetDocumentDependencies2(string Document, bool Traverseflag, bool Searchflag, bool AddReadOnlyInfo)
        {
            DocData data;
            try
            {
                data = DocData.Read(Document);
            }
            catch (Exception)
            {
                return null;
            }
            // The three flags are ignored, so only the file's direct references are listed;
            // SolidWorks lists nested references when Traverseflag is true and adds read-only
            // information when AddReadOnlyInfo is true.
            List<object> result = new List<object>();
            HashSet<string> seen = new HashSet<string>();
            foreach (string r in data.References())
            {
                if (seen.Add(Names.Key(r)))
                {
                    result.Add(Names.FileName(r));
                    result.Add(r);
                }
            }
            return result.Count > 0 ? result.ToArray() : null;
        }

        /// <summary>Rewrites the references to ReferencedDocument inside the referencing file (and its loaded instance).</summary>
        public bool ReplaceReferencedDocument(string ReferencingDocument, string ReferencedDocument, string NewReference)
        {
            lock (Gate)
            {
                bool done = false;
                if (File.Exists(Names.Io(ReferencingDocument)))
                {
                    DocData data = DocData.Read(ReferencingDocument);
                    if (data.ReplaceReference(ReferencedDocument, NewReference))
                    {
                        data.Write(ReferencingDocument);
                        done = true;
                    }
                }
                ModelDoc2Class doc;
                if (loaded.TryGetValue(Names.Key(ReferencingDocument), out doc))
                {
                    done |= doc.Data.ReplaceReference(ReferencedDocument, NewReference);
                }
                return done;
            }
        }

        public bool SetAddinCallbackInfo2(long ModuleHandle, object AddinCallbacks, int Cookie)
        {
            lock (Gate)
            {
                callbacks[Cookie] = AddinCallbacks;
                return true;
            }
        }

        public CommandManager GetCommandManager(int Cookie)
        {
            lock (Gate)
            {
                CommandManagerClass mgr;
                if (!managers.TryGetValue(Cookie, out mgr))
                {
                    managers[Cookie] = mgr = new CommandManagerClass(Cookie);
                }
                return mgr;
            }
        }

        /// <summary>A new untitled document from a template file, open and active.</summary>
        public object NewDocument(string TemplateName, int PaperSize, double Width, double Height)
        {
            lock (Gate)
            {
                // PaperSize, Width and Height are ignored, so a new drawing keeps the template's
                // sheet size, where SolidWorks applies them to the new drawing's sheet.
                DocData data;
                try
                {
                    data = DocData.Read(TemplateName);
                }
                catch (Exception)
                {
                    return null;
                }
                int type = DocData.TypeOf(TemplateName);
                type = type == 0 ? 1 : type;
                string title = new[] { "", "零件", "装配体", "工程图" }[type] + (++untitled[type]);
                ModelDoc2Class doc = new ModelDoc2Class(this, data, type, "", title);
                Show(doc);
                return doc;
            }
        }

        #region host side (stand-in only): what add-ins registered, and running it

        /// <summary>The menus and menu items added with AddMenu/AddMenuItem4, in the order added.</summary>
        public List<MenuEntry> Menus
        {
            get { lock (Gate) { return new List<MenuEntry>(menus); } }
        }

        /// <summary>The command managers handed out by GetCommandManager.</summary>
        public List<CommandManagerClass> CommandManagers
        {
            get { lock (Gate) { return new List<CommandManagerClass>(managers.Values); } }
        }

        /// <summary>Invokes the public parameterless method of that name on the registered callbacks objects; false when none has it.</summary>
        public bool RunCallback(string callback)
        {
            List<object> targets;
            lock (Gate)
            {
                targets = new List<object>(callbacks.Values);
            }
            foreach (object target in targets)
            {
                MethodInfo m = target == null ? null : target.GetType().GetMethod(callback ?? "", BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    m.Invoke(target, null);
                    return true;
                }
            }
            return false;
        }

        /// <summary>Opens a document the way a user does (File > Open): OpenDoc6, then the FileOpenPostNotify event.</summary>
        public ModelDoc2 OpenDocument(string path, out int errors)
        {
            int warnings = 0;
            errors = 0;
            ModelDoc2 doc = OpenDoc6(path, DocData.TypeOf(path), 0, "", ref errors, ref warnings);
            DSldWorksEvents_FileOpenPostNotifyEventHandler handler = FileOpenPostNotify;
            if (doc != null && handler != null)
            {
                handler(path);
            }
            return doc;
        }

        /// <summary>The open documents (those with a window), in the order opened.</summary>
        public List<ModelDoc2> OpenDocuments
        {
            get { lock (Gate) { return open.ConvertAll(d => (ModelDoc2)d); } }
        }

        #endregion
    }
}
