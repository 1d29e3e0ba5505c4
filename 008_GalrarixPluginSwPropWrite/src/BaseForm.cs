using System.Windows.Forms;

namespace Galrarix.Plugin.SwPropWrite
{
    /// <summary>
    /// 窗体基类
    /// </summary>
    public class BaseForm : Form
    {
    }
}
