/*
 * A name and value pair; ucPropInfo.GetDefaultValue looks up the last value by Name.
 */
namespace Galrarix.Plugin.SwPropWrite.Model
{
    /// <summary>
    /// 上次写入的值
    /// </summary>
    public class LastValueModel
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
