/*
 * Static helpers for a WinForms tool: they flatten TreeView nodes, convert objects and NPOI
 * spreadsheet cells to numbers or text, style and create cells, turn column letters into numbers,
 * and render text into cached PNG icons. Most helpers stand alone; GetLevelNodes filters the list
 * from GetAllNodes, GetInt passes string cells through ToInt, and GetImage builds its cache folder
 * from GetCurrentPath.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Galrarix.WinForm.BomTool
{
    public static class Extensions
    {
        /// <summary>
        /// Returns every node in the tree in depth-first pre-order, each root followed by all of
        /// its descendants.
        /// </summary>
        public static List<TreeNode> GetAllNodes(this TreeView _self)
        {
            List<TreeNode> res = new List<TreeNode>();
            foreach(TreeNode node in _self.Nodes)
            {
                res.AddRange(node.GetAllNodes());
            }
            return res;
        }
        /// <summary>
        /// 递归得到所有的子节点
        /// </summary>
        public static List<TreeNode> GetAllNodes(this TreeNode _self, bool IncludeSelf=true)
        {
            List<TreeNode> res = new List<TreeNode>();
            if (IncludeSelf)
            {
                res.Add(_self);
            }
            foreach(TreeNode node in _self.Nodes)
            {
                // The recursive call uses the default IncludeSelf=true, so the flag only drops the
                // starting node and every deeper node is still collected.
                res.AddRange(node.GetAllNodes());
            }
            return res;
        }
        /// <summary>
        /// 得到某一层级所有的节点
        /// </summary>
        public static List<TreeNode> GetLevelNodes(this TreeView _self,int level)
        {
            var res = new List<TreeNode>();
            // A negative level matches no node, so an empty list is returned without walking the
            // tree.
            if(level<0)
            {
                return res;
            }
            res = _self.GetAllNodes();
            // TreeNode.Level is zero-based, so level 0 gives the roots and level 1 their direct
            // children.
            return res.Where(c => c.Level == level).ToList();
        }

        /// <summary>
        /// Null gives null, but text that does not parse gives 0 rather than null, because TryParse
        /// leaves 0 in res; for example "12a" becomes 0.
        /// </summary>
        public static int? ToInt(this object obj)
        {
            if(obj==null)
            {
                return null;
            }
            int res;
            int.TryParse(obj.ToString(), out res);
            return res;
        }

        public static NPOI.SS.UserModel.ICellStyle GetDefaultCellStyle(this NPOI.HSSF.UserModel.HSSFWorkbook book)
        {
            // Each call adds a new style to the workbook, so the caller should reuse the returned
            // style.
            var cellStyle = book.CreateCellStyle();
            //水平居中
            cellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            //单元格边框
            cellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
            cellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            cellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            cellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            return cellStyle;
        }

        /// <summary>
        /// Maps column letters to a 1-based number in base 26: "A" gives 1 and "AB" gives
        /// 1*26+2=28. Letters are expected in upper case, and an empty string gives 0.
        /// </summary>
        public static int StringToNumber(string s)
        {
            int v = 0;
            for (int i = 0; i < s.Length; ++i)
            {
                v = v * 26 + (s[i] - 'A' + 1);
            }
            return v;
        }
       
        public static int? GetInt(this NPOI.SS.UserModel.ICell cell)
        {
            if(cell==null)
            {
                return null;
            }
            switch(cell.CellType)
            {
                case NPOI.SS.UserModel.CellType.Numeric:
                    // The cast truncates, so 3.7 becomes 3.
                    return (int)cell.NumericCellValue;
                case NPOI.SS.UserModel.CellType.String:
                    // Text that does not parse comes back as 0 through ToInt, not null.
                    return cell.StringCellValue.ToInt();
            }
         
            // Cells of any other type, such as blank, boolean or formula cells, give null.
            return null;
        }
        public static string  GetString(this NPOI.SS.UserModel.ICell cell)
        {
            if(cell==null)
            {
                return null;
            }
            switch (cell.CellType)
            {
                case NPOI.SS.UserModel.CellType.String:
                    return cell.StringCellValue;
                case NPOI.SS.UserModel.CellType.Numeric:
                    // Numbers are formatted with the current culture's double format, so 5 becomes
                    // "5".
                    return cell.NumericCellValue.ToString();
            }
            return null;

        }
        public static NPOI.SS.UserModel.ICell CreateMdCell(this NPOI.SS.UserModel.IRow row,int cellIndex)
        {
            var cell = row.CreateCell(cellIndex);
            try
            {
                // Copies the style of the same column in the row above. When there is no row or
                // cell above, such as on the first row, the exception is swallowed and the cell
                // keeps its default style.
                cell.CellStyle = row.Sheet.GetRow(row.RowNum - 1).GetCell(cellIndex).CellStyle;
            }catch (Exception)
            {

            }
            return cell;
           
        }

        public static string GetCurrentPath()
        {
            // The folder that holds the assembly that defines Program.
            return System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetAssembly(typeof(Program)).Location);
          
        }

        /// <summary>
        /// Returns the path of icon/&lt;key&gt;.png next to the assembly. It reuses an existing
        /// file, otherwise it draws key in green on white and saves it.
        /// </summary>
        public static string GetImage(string key)
        {
            string path = Path.Combine(GetCurrentPath(), "icon");
            if(!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            path = Path.Combine(path, key + ".png");
            if(File.Exists(path))
            {
                return path;
            }
            // The first pass only measures the text and enlarges the square past 32 pixels if the
            // text is wider or taller than that.
            int imageSize = 32;
            using (Bitmap image = new Bitmap(imageSize, imageSize))
            {

                using Graphics g = Graphics.FromImage(image);
                using Font font = new Font("Verdana", 14, FontStyle.Bold);
                SizeF sizeF = g.MeasureString(key, font);
                if (sizeF.Width > imageSize)
                {
                    imageSize = (int)sizeF.Width;
                }
                if (sizeF.Height > imageSize)
                {
                    imageSize = (int)sizeF.Height;
                }
            }
            using (Bitmap image = new Bitmap(imageSize, imageSize))
            {
                
                using Graphics g = Graphics.FromImage(image);
                using Font font = new Font("Verdana", 14, FontStyle.Bold);
                SizeF sizeF = g.MeasureString(key, font);
                if(sizeF.Width>imageSize)
                {
                    imageSize = (int)sizeF.Width;
                }
                if(sizeF.Height>imageSize)
                {
                    imageSize = (int)sizeF.Height;
                }
                // Centers the text. imageSize/2 uses integer division: with a size of 40 and text
                // 40 by 23, x=(int)(20-20)=0 and y=(int)(20-11.5)=8.
                var x = (int)(imageSize / 2 - sizeF.Width / 2);
                var y = (int)(imageSize / 2 - sizeF.Height / 2);
                using System.Drawing.Drawing2D.LinearGradientBrush lineGrBrush = new System.Drawing.Drawing2D.LinearGradientBrush
                (new Rectangle(0, 0, imageSize, imageSize), Color.White, Color.White, 1.2F);
                g.FillRectangle(lineGrBrush, 0, 0, imageSize, imageSize);

                using SolidBrush brush = new SolidBrush(Color.Green);
                g.DrawString(key, font, brush, x, y);
            
                image.Save(path, System.Drawing.Imaging.ImageFormat.Png);
                return path;
            }
        }
    }
}
