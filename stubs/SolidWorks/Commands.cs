// Stand-in for the SolidWorks add-in UI: command manager, command groups and items, command tabs and menu
// entries are only recorded, so a host program can show them and run their callbacks (SldWorksClass.RunCallback).
using System.Collections.Generic;
using SolidWorks.StandIn;

namespace SolidWorks.StandIn
{
    /// <summary>A menu (AddMenu) or menu item (AddMenuItem4); Path is "Name@Parent@…".</summary>
    public class MenuEntry
    {
        public int DocType { get; set; }
        public int Cookie { get; set; }
        public string Path { get; set; }
        public int Position { get; set; }
        public bool IsMenu { get; set; }
        /// <summary>The method name run on the add-in's callbacks object; "-" for a separator.</summary>
        public string Callback { get; set; }
        public string EnableMethod { get; set; }
        public string Hint { get; set; }
        public string Bitmap { get; set; }
        public string Name { get { return Path.Split('@')[0]; } }
        public string Parent { get { return Path.Contains("@") ? Path.Substring(Path.IndexOf('@') + 1) : ""; } }
        public bool IsSeparator { get { return Callback == "-"; } }
    }

    /// <summary>An item of a command group (AddCommandItem2).</summary>
    public class CommandItemEntry
    {
        public string Name { get; set; }
        public int Position { get; set; }
        public string Hint { get; set; }
        public string ToolTip { get; set; }
        public int ImageIndex { get; set; }
        public string Callback { get; set; }
        public string EnableMethod { get; set; }
        public int UserID { get; set; }
        public int MenuTBOption { get; set; }
        /// <summary>Given by CommandGroup.Activate.</summary>
        public int CommandID { get; set; }
    }
}

namespace SolidWorks.Interop.sldworks
{
    public class CommandManagerClass : CommandManager
    {
        static int nextCommandId = 1;
        public int Cookie { get; private set; }
        public List<CommandGroupClass> Groups { get; private set; }
        public List<CommandTabClass> Tabs { get; private set; }

        internal CommandManagerClass(int cookie)
        {
            Cookie = cookie;
            Groups = new List<CommandGroupClass>();
            Tabs = new List<CommandTabClass>();
        }

        internal static int NextCommandId()
        {
            return nextCommandId++;
        }

        /// <summary>
        /// Here IgnorePreviousVersion is ignored and Errors is always set to 0; in SolidWorks the
        /// flag is used and Errors can report why the group could not be created.
        /// </summary>
        public CommandGroup CreateCommandGroup2(int UserID, string Title, string ToolTip, string Hint, int Position, bool IgnorePreviousVersion, ref int Errors)
        {
            Errors = 0;
            return CreateCommandGroup(UserID, Title, ToolTip, Hint, Position);
        }

        public CommandGroup CreateCommandGroup(int UserID, string Title, string ToolTip, string Hint, int Position)
        {
            lock (SldWorksClass.Gate)
            {
                Groups.RemoveAll(g => g.UserID == UserID);
                CommandGroupClass group = new CommandGroupClass { UserID = UserID, Title = Title, ToolTip = ToolTip, Hint = Hint, Position = Position };
                Groups.Add(group);
                return group;
            }
        }

        public CommandTab GetCommandTab(int DocumentType, string TabName)
        {
            lock (SldWorksClass.Gate)
            {
                return Tabs.Find(t => t.DocumentType == DocumentType && t.Name == TabName);
            }
        }

        public bool RemoveCommandTab(CommandTab TabToRemove)
        {
            lock (SldWorksClass.Gate)
            {
                return Tabs.Remove(TabToRemove as CommandTabClass);
            }
        }

        public CommandTab AddCommandTab(int DocumentType, string TabName)
        {
            lock (SldWorksClass.Gate)
            {
                CommandTabClass tab = new CommandTabClass { DocumentType = DocumentType, Name = TabName };
                Tabs.Add(tab);
                return tab;
            }
        }

        public bool RemoveCommandGroup(int UserID)
        {
            lock (SldWorksClass.Gate)
            {
                return Groups.RemoveAll(g => g.UserID == UserID) > 0;
            }
        }
    }

    public class CommandGroupClass : CommandGroup
    {
        public int UserID { get; set; }
        public string Title { get; set; }
        public string ToolTip { get; set; }
        public string Hint { get; set; }
        public int Position { get; set; }
        public string LargeIconList { get; set; }
        public string SmallIconList { get; set; }
        public bool HasToolbar { get; set; }
        public bool HasMenu { get; set; }
        public bool Activated { get; private set; }
        public List<CommandItemEntry> Items { get; private set; }

        public CommandGroupClass()
        {
            Items = new List<CommandItemEntry>();
        }

        public int AddCommandItem2(string Name, int Position, string HintString, string ToolTip, int ImageListIndex, string CallbackFunction, string EnableMethod, int UserID, int MenuTBOption)
        {
            lock (SldWorksClass.Gate)
            {
                Items.Add(new CommandItemEntry { Name = Name, Position = Position, Hint = HintString, ToolTip = ToolTip, ImageIndex = ImageListIndex, Callback = CallbackFunction, EnableMethod = EnableMethod, UserID = UserID, MenuTBOption = MenuTBOption });
                return Items.Count - 1;
            }
        }

        public bool Activate()
        {
            lock (SldWorksClass.Gate)
            {
                foreach (CommandItemEntry item in Items)
                {
                    item.CommandID = CommandManagerClass.NextCommandId();
                }
                Activated = true;
                return true;
            }
        }

        public int get_CommandID(int CommandIndex)
        {
            return Items[CommandIndex].CommandID;
        }
    }

    public class CommandTabClass : CommandTab
    {
        public int DocumentType { get; set; }
        public string Name { get; set; }
        public List<CommandTabBoxClass> Boxes { get; private set; }

        public CommandTabClass()
        {
            Boxes = new List<CommandTabBoxClass>();
        }

        public CommandTabBox AddCommandTabBox()
        {
            lock (SldWorksClass.Gate)
            {
                CommandTabBoxClass box = new CommandTabBoxClass();
                Boxes.Add(box);
                return box;
            }
        }
    }

    public class CommandTabBoxClass : CommandTabBox
    {
        public List<int> CommandIDs { get; private set; }
        public List<int> TextDisplayStyles { get; private set; }

        public CommandTabBoxClass()
        {
            CommandIDs = new List<int>();
            TextDisplayStyles = new List<int>();
        }

        public bool AddCommands(object CommandIDs, object TextDisplayStyles)
        {
            lock (SldWorksClass.Gate)
            {
                this.CommandIDs.AddRange((int[])CommandIDs);
                this.TextDisplayStyles.AddRange((int[])TextDisplayStyles);
                return true;
            }
        }
    }
}
