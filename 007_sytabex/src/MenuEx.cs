/*
 * Creates fixed-size menu items and separators and appends them either to a context menu or to a
 * menu item's dropdown. After each addition it resizes the container by summing item heights,
 * because AutoSize is turned off. Every non-separator item routes Click to MenuItem_Click, which
 * raises DropDownItemClickEvent only for items without children. The static width and height set
 * the size of every item built here.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace sytabex
{
    public class MenuEx
    {
        /// <summary>
        /// These are shared by every instance, so changing them affects all menus built afterwards;
        /// HeaderMenu also sizes its context menu and user-info item from MenuItemWidth.
        /// </summary>
        public static Int32 MenuItemWidth = 170;
        public static Int32 MenuItemHeight = 30;

        /// <summary>
        /// Returns the new separator or menu item as object, so callers must cast it. The strip's
        /// height is recomputed after every addition with a 4px offset.
        /// </summary>
        public Object AddMenu(ContextMenuStrip contextMenuStrip, String menu, Bitmap icon = null, Boolean IsToolStripSeparator = false, Object tag = null)
        {
            if (IsToolStripSeparator)
            {
                ToolStripSeparator item = new ToolStripSeparator { BackColor = Color.White, AutoSize = false, Width = MenuItemWidth, Height = 4 };
                contextMenuStrip.Items.Add(item);
                contextMenuStrip.Height = AutoCalculaMenuHeight(contextMenuStrip, 4);
                return item;
            }
            else
            {
                ToolStripMenuItem item = new ToolStripMenuItem { AutoSize = false, Width = MenuItemWidth, Height = MenuItemHeight, Text = menu, Image = icon, ImageScaling = ToolStripItemImageScaling.None, Tag = tag };
                item.Click += MenuItem_Click;
                item.DropDown.TabStop = false;
                item.DropDown.AutoSize = false;
                contextMenuStrip.Items.Add(item);
                contextMenuStrip.Height = AutoCalculaMenuHeight(contextMenuStrip, 4);
                return item;
            }
        }

        public Object AddMenu(ToolStripMenuItem toolStripMenuItem, string menu, Bitmap icon = null, Boolean IsToolStripSeparator = false, Object tag = null)
        {
            if (IsToolStripSeparator)
            {
                ToolStripSeparator item = new ToolStripSeparator { BackColor = Color.White, AutoSize = false, Width = MenuItemWidth, Height = 4 };
                toolStripMenuItem.DropDown.Items.Add(item);
                toolStripMenuItem.DropDown.AutoSize = false;
                toolStripMenuItem.DropDown.Width = MenuItemWidth;
                toolStripMenuItem.DropDown.Height = AutoCalculaMenuHeight(toolStripMenuItem, 4);
                return item;
            }
            else
            {
                ToolStripMenuItem item = new ToolStripMenuItem
                {
                    AutoSize = false,
                    Width = MenuItemWidth,
                    Height = MenuItemHeight,
                    Text = menu,
                    Image = icon,
                    ImageScaling = ToolStripItemImageScaling.None,
                    Tag = tag
                };
                item.Click += MenuItem_Click;
                toolStripMenuItem.DropDown.Items.Add(item);
                toolStripMenuItem.DropDown.AutoSize = false;
                toolStripMenuItem.DropDown.Width = MenuItemWidth;
                // Caps a submenu's size at 80% of the primary screen's working area, for example
                // 832px for a 1040px working area; this cap is set only when a non-separator item
                // is added.
                toolStripMenuItem.DropDown.MaximumSize = new Size(MenuItemWidth, (Int32)(Screen.PrimaryScreen.WorkingArea.Height * 0.8));
                toolStripMenuItem.DropDown.Height = AutoCalculaMenuHeight(toolStripMenuItem, 4);
                return item;
            }
        }

        private void MenuItem_Click(object sender, EventArgs e)
        {
            // Items with children are skipped, so clicking a parent that opens a submenu raises no
            // event.
            if (sender is ToolStripMenuItem item && !item.HasDropDownItems)
            {
                DropDownItemClickEvent?.Invoke(sender, e);
            }
        }

        /// <summary>
        /// Sums the Height of each item in a ContextMenuStrip, or of each dropdown item of a
        /// ToolStripMenuItem, then adds offset; any other object gives just offset. For example,
        /// three 30px items and one 4px separator with offset 4 give 98.
        /// </summary>
        public Int32 AutoCalculaMenuHeight(object menu, Int32 offset = 0)
        {
            Int32 Height = 0;

            if (menu is ContextMenuStrip contextMenu)
            {
                foreach (dynamic item in contextMenu.Items)
                {
                    if (item is UserInfoMenu usertemp) Height += usertemp.Height;
                    else if (item is ToolStripItem temp) Height += temp.Height;
                    else if (item is ToolStripSeparator temp2) Height += temp2.Height;
                }
            }
            else if (menu is ToolStripMenuItem toolStripMenuItem)
            {
                foreach (dynamic item in toolStripMenuItem.DropDownItems)
                {
                    if (item is UserInfoMenu usertemp) Height += usertemp.Height;
                    else if (item is ToolStripItem temp) Height += temp.Height;
                    else if (item is ToolStripSeparator temp2) Height += temp2.Height;
                }
            }
            return Height + offset;
        }

        /// <summary>
        /// Only a MenuStrip is handled, adding one pixel per item, so two 170px items with offset 0
        /// give 342. A ContextMenuStrip is not a MenuStrip, so for it this returns only offset.
        /// </summary>
        public Int32 AutoCalculaMenuWidth(object menu, Int32 offset = 0)
        {
            Int32 Width = 0;
            if (menu is MenuStrip menuStrip)
            {
                foreach (dynamic item in menuStrip.Items)
                {
                    if (item is ToolStripItem temp) Width += temp.Width + 1;
                    else if (item is ToolStripSeparator temp2) Width += temp2.Width + 1;
                }
            }
            return Width + offset;
        }
        /// <summary>
        /// Raised with the clicked item as sender, so subscribers can read its Tag.
        /// </summary>
        public event EventHandler<EventArgs> DropDownItemClickEvent;
    }
}
