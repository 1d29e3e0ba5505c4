/*
 * Holds three integer values and two string values as a plain data record with no behavior of its
 * own.
 */
namespace Interop.Office.Core
{
    using System.Windows.Forms;
    using Microsoft.Office.Interop.Excel;
using SolidWorks.Interop.sldworks;
using System.Diagnostics.CodeAnalysis;


 //蜗轮可能的设计齿数
    internal class GearT 
    {
        internal int dT1;
        internal int dT2;
        internal int dT3;
        internal string dDd;
        internal string dDu;
    }
}
