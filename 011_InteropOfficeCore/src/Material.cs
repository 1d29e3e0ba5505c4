/*
 * Plain record of one material's grade, allowable contact and bending stresses and hardness, with
 * fatigue limits defaulting to 800 and 650 and Row to 1.
 */
namespace Interop.Office.Core
{
    using System.Windows.Forms;
    using Microsoft.Office.Interop.Excel;
using SolidWorks.Interop.sldworks;
using System.Diagnostics.CodeAnalysis;


    internal class Material
    {
        //材料牌号
        internal string strMat;

        //许用接触应力
        internal double dContact;

        //许用弯曲应力
        internal double dBend;

        //布氏硬度
        internal double dHB;

        //疲劳极限应力
        internal double Hlimt = 800;

        //弯曲疲劳极限
        internal double Flimt = 650;

        internal short Row = 1;
    }
}
