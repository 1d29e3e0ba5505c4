/*
 * Lists the SOLIDWORKS document kinds, with None as the default value.
 */
namespace Galrarix.Plugin.SwPropWrite.Model
{
    /// <summary>
    /// 当前SOLIDWORKS的文件类型
    /// </summary>
    public enum FileType
    {
        None,
        Prt,
        Asm,
        Dwg
    }
}
