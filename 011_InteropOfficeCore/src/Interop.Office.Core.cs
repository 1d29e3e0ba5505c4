/*
 * Declares a nested value type in frmExpert_Bevel that holds one point as two double coordinates.
 */
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using WormGearAndWormDesign.Common;
namespace Interop.Office.Core
{
    partial class frmExpert_Bevel : System.Windows.Forms.Form
    {
        #region 继承自己的点类
        internal struct dbPoint
        {
            /// <summary>
            /// Both fields default to zero, so a new dbPoint starts at (0, 0).
            /// </summary>
            internal double x, y;
        }
        #endregion
    }
}
