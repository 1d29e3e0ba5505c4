using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;

namespace Galrarix.WinForm.BomTool
{
    /// <summary>
    /// The library's short example: the re-screenshot dialog, then the tree, xls and icon helpers.
    /// Arguments: the view tags to tick at start (default: $三维截图 $正视图).
    /// </summary>
    public static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Console.OutputEncoding = new System.Text.UTF8Encoding(false);
            Application.EnableVisualStyles();

            LoadConfig.Instance.Value.Properties.AddRange(args.Length > 0 ? args : new[] { "$三维截图", "$正视图" });
            Console.WriteLine("Pre-ticked views: " + string.Join(" ", LoadConfig.Instance.Value.Properties));
            using (var form = new ReShotForm())
            {
                form.ReScreenShotEvent = props =>
                {
                    Console.WriteLine("Chosen views: " + string.Join(" ", props));
                    return true;
                };
                Application.Run(form);
            }

            var tree = new TreeView();
            var a = tree.Nodes.Add("a");
            a.Nodes.Add("b").Nodes.Add("c");
            tree.Nodes.Add("d");
            Console.WriteLine("Tree, all nodes: " + string.Join(" ", tree.GetAllNodes().Select(n => n.Text)));
            Console.WriteLine("Tree, level 1: " + string.Join(" ", tree.GetLevelNodes(1).Select(n => n.Text)));
            Console.WriteLine("Tree, below a: " + string.Join(" ", a.GetAllNodes(false).Select(n => n.Text)));

            string xls = Path.Combine(Extensions.GetCurrentPath(), "example.xls");
            int countColumn = Extensions.StringToNumber("B") - 1;
            var book = new HSSFWorkbook();
            var sheet = book.CreateSheet("BOM");
            var style = book.GetDefaultCellStyle();
            var head = sheet.CreateRow(0);
            head.CreateCell(0).SetCellValue("Name");
            head.CreateCell(countColumn).SetCellValue("Count");
            head.GetCell(0).CellStyle = style;
            head.GetCell(countColumn).CellStyle = style;
            object[,] rows = { { "bolt", 12.0 }, { "plate", "3" }, { "shaft", 2.9 } };
            for (int i = 0; i < rows.GetLength(0); i++)
            {
                var row = sheet.CreateRow(i + 1);
                row.CreateMdCell(0).SetCellValue((string)rows[i, 0]);
                var count = row.CreateMdCell(countColumn);
                if (rows[i, 1] is double d) count.SetCellValue(d); else count.SetCellValue((string)rows[i, 1]);
            }
            using (var file = File.Create(xls))
            {
                book.Write(file);
            }
            Console.WriteLine("Wrote " + xls);
            using (var file = File.OpenRead(xls))
            {
                var read = new HSSFWorkbook(file).GetSheetAt(0);
                for (int i = 1; i <= read.LastRowNum; i++)
                {
                    var row = read.GetRow(i);
                    var count = row.GetCell(countColumn);
                    Console.WriteLine($"Row {i}: {row.GetCell(0).GetString()}, count {count.GetString()} -> {count.GetInt()}, centred border: {count.CellStyle.Alignment}/{count.CellStyle.BorderTop}");
                }
            }

            Console.WriteLine("Icon: " + Extensions.GetImage("BOM"));
        }
    }
}
