/*
 * Holds a form's width, height, left and top positions as four integers, with no logic of its own.
 */
namespace Galrarix.Plugin.SwPropWrite.Model
{
    /// <summary>
    /// 窗口位置和大小
    /// </summary>
    public class ConfigModel
    {
        public int FormWidth { get; set; }
        public int FormHeigth { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
    }
}
