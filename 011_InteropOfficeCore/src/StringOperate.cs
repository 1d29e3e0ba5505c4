using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace Interop.Office.Core
{
    /// <summary>
    /// Messages and the text conversions of the forms.
    /// </summary>
    internal static class StringOperate
    {
        /// <summary>Shows the message modally.</summary>
        internal static void Alert(string message)
        {
            MessageBox.Show(message, "提示");
        }

        /// <summary>True when the user interface is in Traditional Chinese.</summary>
        private static bool TraditionalUI
        {
            get
            {
                string name = CultureInfo.CurrentUICulture.Name;
                return name == "zh-TW" || name == "zh-HK" || name == "zh-MO" || name.StartsWith("zh-Hant");
            }
        }

        /// <summary>
        /// Simplified Chinese text in Traditional characters under a Traditional-Chinese UI, else
        /// unchanged. The conversion is the Windows one; where the platform has none (Mono), the
        /// text stays as it is.
        /// </summary>
        internal static string Big5Convert(string text)
        {
            if (!TraditionalUI || string.IsNullOrEmpty(text))
                return text;
            try
            {
                return Strings.StrConv(text, VbStrConv.TraditionalChinese, 0x0804);
            }
            catch (PlatformNotSupportedException)
            {
                return text;
            }
        }

        /// <summary>Converts every text cell of the table.</summary>
        internal static DataTable Big5Convert(DataTable dt)
        {
            foreach (DataRow row in dt.Rows)
                for (int i = 0; i < dt.Columns.Count; i++)
                    if (row[i] is string)
                        row[i] = Big5Convert((string)row[i]);
            return dt;
        }

        /// <summary>Converts the texts of the form's controls.</summary>
        internal static void Big5Convert(Control ctl)
        {
            if (!TraditionalUI || ctl == null)
                return;
            ctl.Text = Big5Convert(ctl.Text);
            foreach (Control c in ctl.Controls)
                Big5Convert(c);
        }

        /// <summary>
        /// A default SolidWorks name given in Chinese ("*正视于", "螺旋线/涡状线1", ...) as the
        /// host names it. The host here runs in Chinese, so the name stays as it is.
        /// </summary>
        internal static string CEN(string name)
        {
            return name;
        }
    }
}
