// Example host for the SolidWorks add-in 009 (Galrarix.Melretra.SW) on the SolidWorks stand-in: it does the part
// SolidWorks plays (creates the application, loads the add-in with a cookie, opens documents so the file-open event
// fires) and shows the add-in's menus and toolbar buttons. Menu item names typed on standard input run them too;
// "open <path>", "docs", "menus", "pref <id>" (a user preference string) and "quit" are the host's own commands.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Galrarix.Melretra.SW;
using SolidWorks.Interop.sldworks;
using SolidWorks.StandIn;

namespace SwHost
{
    /// <summary>
    /// The add-in is connected before the form exists and disconnected only after Application.Run
    /// returns, that is, after the form closes.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The cookie handed to ConnectToSW; the same value is used for the whole run.
        /// </summary>
        const int Cookie = 1;

        [STAThread]
        static void Main(string[] args)
        {
            var app = new SldWorksClass();
            var addin = new SwAddin();
            // Connecting first means the menus and command managers the add-in registers already
            // exist when the form's constructor first calls RefreshView.
            addin.ConnectToSW(app, Cookie);
            var form = new HostForm(app);
            // Files are opened and the input thread started only once the window is shown, because
            // Invoke and BeginInvoke need the form's handle.
            form.Shown += (s, e) =>
            {
                foreach (var path in args)
                {
                    form.Open(path);
                }
                // As a background thread, a pending ReadLine does not keep the process alive after
                // the form closes.
                var input = new Thread(() => ReadCommands(form)) { IsBackground = true };
                input.Start();
            };
            Application.Run(form);
            addin.DisconnectFromSW();
        }

        static void ReadCommands(HostForm form)
        {
            string line;
            // End of input stops reading but leaves the window open.
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                if (line == "quit")
                {
                    // BeginInvoke does not wait for the close, and the thread ends at once.
                    form.BeginInvoke(new Action(form.Close));
                    return;
                }
                // Invoke runs the command on the UI thread and waits for it, so lines are handled
                // one at a time in the order typed.
                form.Invoke(new Action(() => Console.WriteLine(form.Run(line))));
            }
        }
    }

    class HostForm : Form
    {
        readonly SldWorksClass app;
        readonly MenuStrip menuStrip = new MenuStrip();
        readonly ToolStripMenuItem addinMenu = new ToolStripMenuItem("今日制造");
        readonly ToolStrip toolStrip = new ToolStrip();
        readonly ListBox docList = new ListBox { Dock = DockStyle.Fill };
        /// <summary>
        /// Signature of the menu and toolbar last built. Every computed signature starts with the
        /// document type and "|", so it never equals this initial empty value and the first refresh
        /// always builds.
        /// </summary>
        string shown = "";

        public HostForm(SldWorksClass app)
        {
            this.app = app;
            Text = "SLDWORKS (stand-in host)";
            Width = 800;
            Height = 500;
            var fileMenu = new ToolStripMenuItem("文件");
            fileMenu.DropDownItems.Add("打开...", null, (s, e) =>
            {
                using (var dialog = new OpenFileDialog { Filter = "SolidWorks|*.sldprt;*.sldasm;*.slddrw;*.SLDPRT;*.SLDASM;*.SLDDRW|*|*" })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        Open(dialog.FileName);
                    }
                }
            });
            fileMenu.DropDownItems.Add("退出", null, (s, e) => Close());
            menuStrip.Items.Add(fileMenu);
            menuStrip.Items.Add(addinMenu);
            Controls.Add(docList);
            Controls.Add(toolStrip);
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;
            // Polling every 500 ms picks up documents and registrations that change without going
            // through Open or Run.
            var timer = new System.Windows.Forms.Timer { Interval = 500 };
            timer.Tick += (s, e) => RefreshView();
            timer.Start();
            RefreshView();
        }

        int ActiveType()
        {
            var doc = app.ActiveDoc;
            // 0 when no document is active, so Entries then returns the entries registered for
            // type 0.
            return doc == null ? 0 : ((IModelDoc2)doc).GetType();
        }

        /// <summary>The menu entries the add-in recorded for the active document's type.</summary>
        List<MenuEntry> Entries()
        {
            int type = ActiveType();
            return app.Menus.Where(m => m.DocType == type).ToList();
        }

        List<CommandItemEntry> Buttons(out string strip)
        {
            // Only groups with a toolbar count. The first group's SmallIconList serves as the icon
            // strip for the buttons of all these groups.
            var groups = app.CommandManagers.SelectMany(m => m.Groups).Where(g => g.HasToolbar).ToList();
            strip = groups.Select(g => g.SmallIconList).FirstOrDefault();
            return groups.SelectMany(g => g.Items).ToList();
        }

        public void Open(string path)
        {
            int errors;
            var doc = app.OpenDocument(path, out errors);
            Console.WriteLine(doc == null ? "open failed (" + errors + "): " + path : "opened " + path);
            RefreshView();
        }

        /// <summary>Runs one line typed on standard input; returns what to print.</summary>
        public string Run(string line)
        {
            if (line.StartsWith("open "))
            {
                Open(line.Substring(5).Trim());
                return "ok";
            }
            if (line == "docs")
            {
                var active = app.ActiveDoc;
                // The active document's line starts with "*", the others with two spaces.
                return string.Join(Environment.NewLine, app.OpenDocuments.Select(d => DocLine(d, active))) + Environment.NewLine + "ok";
            }
            if (line.StartsWith("pref "))
            {
                // int.Parse throws FormatException on an id that is not a number.
                return app.GetUserPreferenceStringValue(int.Parse(line.Substring(5).Trim()));
            }
            if (line == "menus")
            {
                string strip;
                return string.Join(Environment.NewLine, Entries().Select(m => m.IsSeparator ? "-- @" + m.Parent : m.Path + " -> " + m.Callback)
                    .Concat(Buttons(out strip).Select(b => "[button] " + b.Name + " -> " + b.Callback))) + Environment.NewLine + "ok";
            }
            // Only leaf items of the active document's type can run, matched by name or full path,
            // and the first match wins.
            var entry = Entries().FirstOrDefault(m => !m.IsMenu && !m.IsSeparator && (m.Name == line || m.Path == line));
            if (entry == null)
            {
                return "no such item: " + line;
            }
            app.RunCallback(entry.Callback);
            RefreshView();
            return "ran " + entry.Name;
        }

        static string DocLine(ModelDoc2 doc, ModelDoc2 active)
        {
            var d = (IModelDoc2)doc;
            return (doc == active ? "* " : "  ") + d.GetTitle() + " | " + d.GetPathName() + (d.IsOpenedReadOnly() ? " | read-only" : "");
        }

        void RefreshView()
        {
            var active = app.ActiveDoc;
            var lines = app.OpenDocuments.Select(d => DocLine(d, active)).ToArray();
            // The list is rebuilt only when a line changed, so the 500 ms tick does not clear the
            // selection each time.
            if (!lines.SequenceEqual(docList.Items.Cast<string>()))
            {
                docList.Items.Clear();
                docList.Items.AddRange(lines);
            }
            string strip;
            var entries = Entries();
            var buttons = Buttons(out strip);
            // Any change of document type, menu path, callback or button changes this string, and
            // both the menu and the toolbar are then rebuilt together.
            string now = ActiveType() + "|" + string.Join("|", entries.Select(m => m.Path + m.Callback)) + "|" + string.Join("|", buttons.Select(b => b.Name + b.Callback));
            if (now != shown)
            {
                shown = now;
                BuildMenu(entries);
                BuildToolbar(buttons, strip);
            }
        }

        void BuildMenu(List<MenuEntry> entries)
        {
            addinMenu.DropDownItems.Clear();
            // Maps each menu path to its item so that entries can find their parent; the root name
            // maps to the top-level add-in menu.
            var parents = new Dictionary<string, ToolStripMenuItem> { { "今日制造", addinMenu } };
            foreach (var entry in entries)
            {
                ToolStripMenuItem parent;
                if (!parents.TryGetValue(entry.Parent, out parent))
                {
                    // A submenu must come before its children in the list, or the children are
                    // dropped here.
                    continue;
                }
                if (entry.IsSeparator)
                {
                    parent.DropDownItems.Add(new ToolStripSeparator());
                }
                else if (entry.IsMenu)
                {
                    var sub = new ToolStripMenuItem(entry.Name);
                    parent.DropDownItems.Add(sub);
                    // Registered under its full Path, so later entries whose Parent is that path
                    // nest under it.
                    parents[entry.Path] = sub;
                }
                else
                {
                    // A local copy is captured so that each handler runs its own entry's callback.
                    var callback = entry.Callback;
                    parent.DropDownItems.Add(new ToolStripMenuItem(entry.Name, LoadImage(entry.Bitmap), (s, e) => app.RunCallback(callback)) { ToolTipText = entry.Hint });
                }
            }
        }

        void BuildToolbar(List<CommandItemEntry> buttons, string strip)
        {
            toolStrip.Items.Clear();
            var icons = LoadImage(strip);
            foreach (var button in buttons)
            {
                Image icon = null;
                // The strip is a row of 16×16 icons, and index i starts at x = 16·i. A 64-pixel
                // strip serves indices 0 to 3; index 4 needs 80 ≤ 64 and gets no icon.
                if (icons != null && (button.ImageIndex + 1) * 16 <= icons.Width)
                {
                    icon = ((Bitmap)icons).Clone(new Rectangle(button.ImageIndex * 16, 0, 16, 16), icons.PixelFormat);
                }
                var callback = button.Callback;
                toolStrip.Items.Add(new ToolStripButton(button.Name, icon, (s, e) => app.RunCallback(callback))
                {
                    DisplayStyle = ToolStripItemDisplayStyle.ImageAndText,
                    ToolTipText = button.ToolTip
                });
            }
        }

        static Image LoadImage(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            // The path is looked up with forward slashes.
            path = path.Replace('\\', '/');
            if (!File.Exists(path))
            {
                return null;
            }
            // The image is copied into a new Bitmap and the loaded one disposed, so the file is
            // not left held by Image.FromFile.
            using (var image = Image.FromFile(path))
            {
                return new Bitmap(image);
            }
        }
    }
}
