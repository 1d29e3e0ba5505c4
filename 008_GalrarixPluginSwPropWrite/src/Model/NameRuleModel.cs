namespace Galrarix.Plugin.SwPropWrite.Model
{
    /// <summary>
    /// 另存命名规则, 例如 "{图号}-{$文件名}"
    /// </summary>
    public class NameRuleModel
    {
        public string NameRule { get; set; }
    }
}
