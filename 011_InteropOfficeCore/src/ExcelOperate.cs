using System.Collections;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Interop.Office.Core
{
    /// <summary>Settings of the parameter sheet.</summary>
    internal static class PSetUp
    {
        /// <summary>File extension of the parameter sheet.</summary>
        internal static string ExcelExtension = ".xls";
    }

    /// <summary>
    /// Writes a DataTable as a spreadsheet file with NPOI, so no Excel installation is needed.
    /// </summary>
    internal class ExcelOperate
    {
        /// <summary>Non-zero: a spreadsheet writer is available.</summary>
        internal int bHasSetUpExcel2()
        {
            return 1;
        }

        /// <summary>True: a spreadsheet writer is available.</summary>
        internal bool bHasSetUpExcel()
        {
            return true;
        }

        /// <summary>
        /// Writes the column names as the first row and then the rows of dt to path (.xls or
        /// .xlsx by its extension). The callers pass no column list; the two flags are not used.
        /// </summary>
        internal void SetExcelFromTableCOM(DataTable dt, string path, ArrayList columns, bool visible, bool autoFit)
        {
            IWorkbook book = path.EndsWith(".xlsx") ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            IRow head = sheet.CreateRow(0);
            for (int c = 0; c < dt.Columns.Count; c++)
                head.CreateCell(c).SetCellValue(dt.Columns[c].ColumnName);
            for (int r = 0; r < dt.Rows.Count; r++)
            {
                IRow row = sheet.CreateRow(r + 1);
                for (int c = 0; c < dt.Columns.Count; c++)
                    row.CreateCell(c).SetCellValue(dt.Rows[r][c].ToString());
            }
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                book.Write(fs);
        }
    }
}
