// Stand-in for SolidWorks documents: the JSON content of a stand-in document file (.SLDPRT/.SLDASM/.SLDDRW and
// the templates .prtdot/.asmdot/.drwdot) and reading/writing it. The format is described in README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SolidWorks.Interop.sldworks
{
    internal class DocData
    {
        public string ActiveConfiguration;
        public List<ConfigData> Configurations = new List<ConfigData>();
        public List<PropData> Properties = new List<PropData>();
        public SummaryData Summary;
        public List<FeatureData> Features = new List<FeatureData>();
        public List<DimData> Dimensions = new List<DimData>();
        public List<string> Equations = new List<string>();
        public MassData Mass;
        public double[] Box;
        public bool Weldment;
        public List<CompData> Components = new List<CompData>();
        public List<string> ExternalReferences = new List<string>();
        public List<SheetData> Sheets = new List<SheetData>();
        public List<OleData> OleObjects = new List<OleData>();

        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new Resolver(),
            NullValueHandling = NullValueHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.Ignore,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Formatting = Formatting.Indented,
        };

        /// <summary>Type from the extension: part 1, assembly 2, drawing 3, else 0.</summary>
        public static int TypeOf(string path)
        {
            string ext = Path.GetExtension(Names.FileName(path)).ToLowerInvariant();
            switch (ext)
            {
                case ".sldprt": case ".prtdot": return 1;
                case ".sldasm": case ".asmdot": return 2;
                case ".slddrw": case ".drwdot": return 3;
                default: return 0;
            }
        }

        public static DocData Read(string path)
        {
            DocData d = JsonConvert.DeserializeObject<DocData>(File.ReadAllText(Names.Io(path), Encoding.UTF8), Settings) ?? new DocData();
            if (d.Configurations.Count == 0)
            {
                d.Configurations.Add(new ConfigData { Name = "默认" });
            }
            if (d.ActiveConfiguration == null || d.Configurations.Find(c => c.Name == d.ActiveConfiguration) == null)
            {
                d.ActiveConfiguration = d.Configurations[0].Name;
            }
            return d;
        }

        public void Write(string path)
        {
            File.WriteAllText(Names.Io(path), JsonConvert.SerializeObject(this, Settings), new UTF8Encoding(false));
        }

        public DocData Copy()
        {
            return JsonConvert.DeserializeObject<DocData>(JsonConvert.SerializeObject(this, Settings), Settings);
        }

        /// <summary>Every reference to another document: components, drawing views, external references.</summary>
        public List<string> References()
        {
            List<string> refs = new List<string>();
            foreach (CompData c in Components) refs.Add(c.Path);
            foreach (SheetData s in Sheets) foreach (ViewData v in s.Views) if (!string.IsNullOrEmpty(v.Document)) refs.Add(v.Document);
            refs.AddRange(ExternalReferences);
            return refs;
        }

        /// <summary>Replaces every reference equal to oldPath (normalised) by newPath verbatim; true if any.</summary>
        public bool ReplaceReference(string oldPath, string newPath)
        {
            bool done = false;
            string key = Names.Key(oldPath);
            string oldBase = Path.GetFileNameWithoutExtension(Names.FileName(oldPath)) + "-", newBase = Path.GetFileNameWithoutExtension(Names.FileName(newPath)) + "-";
            foreach (CompData c in Components)
            {
                if (Names.Key(c.Path) == key)
                {
                    // Instance names follow the file name ("Old-1" becomes "New-1").
                    if (c.Name != null && c.Name.StartsWith(oldBase, StringComparison.OrdinalIgnoreCase))
                    {
                        c.Name = newBase + c.Name.Substring(oldBase.Length);
                    }
                    c.Path = newPath;
                    done = true;
                }
            }
            foreach (SheetData s in Sheets) foreach (ViewData v in s.Views) if (v.Document != null && Names.Key(v.Document) == key) { v.Document = newPath; done = true; }
            for (int i = 0; i < ExternalReferences.Count; i++) if (Names.Key(ExternalReferences[i]) == key) { ExternalReferences[i] = newPath; done = true; }
            return done;
        }

        /// <summary>camelCase names; empty lists are left out.</summary>
        class Resolver : DefaultContractResolver
        {
            public Resolver() { NamingStrategy = new CamelCaseNamingStrategy(); }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                if (typeof(ICollection).IsAssignableFrom(p.PropertyType) && !p.PropertyType.IsArray)
                {
                    p.ShouldSerialize = o => { ICollection c = p.ValueProvider.GetValue(o) as ICollection; return c != null && c.Count > 0; };
                }
                return p;
            }
        }
    }

    internal class ConfigData
    {
        public string Name;
        public List<PropData> Properties = new List<PropData>();
        public MaterialData Material;
        public bool SpeedPak;
    }

    internal class MaterialData
    {
        public string Database;
        public string Name;
    }

    internal class PropData
    {
        public string Name;
        public int Type;
        public string Value;
        public string Resolved;
    }

    internal class SummaryData
    {
        public string Title;
        public string Author;
        public string CreateDate;
        public string SaveDate;
    }

    internal class FeatureData
    {
        public string Name;
        public string Type;
        public bool Suppressed;
        public List<FeatureData> Features = new List<FeatureData>();
        public List<string> Bodies = new List<string>();
        public List<PropData> Properties = new List<PropData>();
        public List<SegmentData> Segments = new List<SegmentData>();
        public Dictionary<string, object> Parameters = new Dictionary<string, object>();
    }

    internal class SegmentData
    {
        public string Name;
        public bool Construction;
        public List<double> Points = new List<double>();
    }

    internal class DimData
    {
        public string Name;
        public int Type;
        public double Value;
    }

    internal class MassData
    {
        public double Mass;
        public double Volume;
        public double Density;
        public double SurfaceArea;
    }

    internal class CompData
    {
        public string Name;
        public string Path;
        public string Configuration;
        [DefaultValue(2)]
        public int Suppression = 2;
        public bool Hidden;
        public bool Envelope;
        public bool Mirrored;
        public bool ExcludeFromBOM;
    }

    internal class SheetData
    {
        public string Name;
        public int PaperSize;
        public double Width;
        public double Height;
        public List<ViewData> Views = new List<ViewData>();
    }

    internal class ViewData
    {
        public string Name;
        public string Document;
        public string Configuration;
    }

    internal class OleData
    {
        public string Name;
        public string File;
    }

    /// <summary>Path and name helpers: lookups compare case-insensitively with '\' = '/'; stored strings stay verbatim.</summary>
    internal static class Names
    {
        public static string Key(string path)
        {
            return (path ?? "").Replace('\\', '/').ToLowerInvariant();
        }

        public static string FileName(string path)
        {
            string p = (path ?? "").Replace('\\', '/');
            return p.Substring(p.LastIndexOf('/') + 1);
        }

        /// <summary>The path for System.IO calls on this platform; when no file has that exact name, the file whose name differs only in case (as on Windows).</summary>
        public static string Io(string path)
        {
            string p = Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
            string dir = Path.GetDirectoryName(p);
            if (File.Exists(p) || string.IsNullOrEmpty(dir) || !Directory.Exists(dir))
            {
                return p;
            }
            return Array.Find(Directory.GetFiles(dir), f => string.Equals(Path.GetFileName(f), Path.GetFileName(p), StringComparison.OrdinalIgnoreCase)) ?? p;
        }
    }
}
