/*
 * Adds one static flag to the worm design form, shared by every instance and starting false.
 */
using System;
using System.Windows.Forms;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using Excel = Microsoft.Office.Interop.Excel;
namespace Interop.Office.Core
{
    internal partial class frmExpert_Worm : Form
    {
        private static Boolean _tip = false;
    }
}
