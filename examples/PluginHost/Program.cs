/*
 * Loads every DLL in a folder and creates one instance of each public, non-abstract IPlugin type
 * it finds, then prints one console line per plug-in. With a second argument it runs the plug-in
 * with that GUID; otherwise it shows a list window whose Run button or double-click runs the
 * selected plug-in. Both paths run the instances Scan created through RunPlugin. The exit code is
 * 1 only when the GUID matches no plug-in.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Galrarix.Plugin;

namespace PluginHost
{
    /// <summary>
    /// Example plug-in host: scans a folder for IPlugin types, lists them and runs the chosen one.
    /// Usage: PluginHost.exe [folder] [GUID]. Without a GUID the list is shown in a window.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            // A relative folder argument is made absolute. Without an argument, the host's own
            // directory is scanned.
            string folder = args.Length > 0 ? Path.GetFullPath(args[0]) : AppDomain.CurrentDomain.BaseDirectory;
            // Assemblies the plug-ins name by type string (e.g. a resource reader) are found in their folder.
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string file = Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll");
                // Returning null lets the load fail as it would without the handler.
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            List<IPlugin> plugins = Scan(folder);
            foreach (IPlugin p in plugins)
                Console.WriteLine(p.Name + "\t" + p.Version + "\t" + p.GUID + "\t" + p.Description + "\ticon: " + (p.Icon != null ? "yes" : "no"));
            Application.EnableVisualStyles();
            if (args.Length > 1)
            {
                // When GUIDs repeat, the first plug-in found wins.
                IPlugin chosen = plugins.Find(p => p.GUID == args[1]);
                if (chosen == null) { Console.WriteLine("no plugin with GUID " + args[1]); return 1; }
                RunPlugin(chosen);
                return 0;
            }
            Application.Run(new HostForm(plugins));
            return 0;
        }

        static List<IPlugin> Scan(string folder)
        {
            var found = new List<IPlugin>();
            foreach (string dll in Directory.GetFiles(folder, "*.dll"))
            {
                try
                {
                    Type[] types;
                    // When some types cannot load, e.Types still holds the ones that did, with
                    // null in place of the others, hence the null test below.
                    try { types = Assembly.LoadFrom(dll).GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (Type t in types)
                        if (t != null && t.IsPublic && !t.IsAbstract && typeof(IPlugin).IsAssignableFrom(t))
                            found.Add((IPlugin)Activator.CreateInstance(t));
                }
                catch (Exception e)
                {
                    Console.WriteLine("skipped " + Path.GetFileName(dll) + ": " + e.Message);
                }
            }
            return found;
        }

        internal static void RunPlugin(IPlugin plugin)
        {
            // Always Load, Run and UnLoad on the same instance, so running a plug-in twice reuses
            // it.
            plugin.Load();
            plugin.Run();
            plugin.UnLoad();
        }
    }

    class HostForm : Form
    {
        readonly ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };

        internal HostForm(List<IPlugin> plugins)
        {
            Text = "PluginHost";
            Size = new Size(720, 300);
            list.SmallImageList = new ImageList { ImageSize = new Size(16, 16) };
            foreach (string c in new[] { "Name", "Version", "GUID", "Description" })
                list.Columns.Add(c, c == "Description" ? 420 : 90);
            foreach (IPlugin p in plugins)
            {
                // The icon is keyed by GUID, and the item below names that key; an item without an
                // icon gets the empty key and shows no image.
                if (p.Icon != null) list.SmallImageList.Images.Add(p.GUID, p.Icon);
                var item = new ListViewItem(new[] { p.Name, p.Version, p.GUID, p.Description }, p.Icon != null ? p.GUID : "") { Tag = p };
                list.Items.Add(item);
            }
            // Preselects the first row so Run works without a click.
            if (list.Items.Count > 0) list.Items[0].Selected = true;
            var run = new Button { Text = "Run", Dock = DockStyle.Bottom };
            run.Click += (s, e) => RunSelected();
            list.DoubleClick += (s, e) => RunSelected();
            Controls.Add(list);
            Controls.Add(run);
        }

        void RunSelected()
        {
            // MultiSelect is off, so this is false only when nothing is selected.
            if (list.SelectedItems.Count == 1)
                Program.RunPlugin((IPlugin)list.SelectedItems[0].Tag);
        }
    }
}
