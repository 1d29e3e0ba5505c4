/*
 * A JS object named storge that forwards page calls to the Storge store through one shared
 * Instance. A null group id becomes an empty string before a get or set, and GetValues returns its
 * page of results serialized as JSON.
 */
using Newtonsoft.Json;
using NetDimension.NanUI;

namespace Galrarix.WinForm
{
    /// <summary>
    /// 页面使用的个人化键值存储(Storge)
    /// </summary>
    [JSObject(JSName = "storge")]
    public class StorgeObject
    {
        public static StorgeObject Instance { get; } = new StorgeObject();

        [JSFunction(JSName = "setValue")]
        public void SetValue(string key, string value, string groupId = "")
        {
            Storge.SetValue(key, value, groupId ?? "");
        }

        [JSFunction(JSName = "getValue")]
        public string GetValue(string key, string groupId = "")
        {
            return Storge.GetValue(key, groupId ?? "");
        }

        /// <summary>
        /// 分组中的值 [{ID,Key,Value}], 新的在前
        /// </summary>
        [JSFunction(JSName = "getValues")]
        public string GetValues(string groupId, int page = 1, int count = 20)
        {
            // page and count fall back to 1 and 20 when the page leaves them out.
            return JsonConvert.SerializeObject(Storge.GetValues(groupId, page, count));
        }

        [JSFunction(JSName = "remove")]
        public void Remove(int id)
        {
            Storge.Remove(id);
        }
    }
}
