/*
 * Pass-through that lets the version code read and write JSON through AppUtility.Json.
 */
namespace JsonApp
{
    /// <summary>
    /// 版本、启动模块用的 JSON 读写（与 AppUtility.Json 同一套规则）
    /// </summary>
    public static class JsonEx
    {
        public static object Deserialize(string json)
        {
            return AppUtility.Json.Deserialize(json);
        }

        public static string Serialize(object obj)
        {
            return AppUtility.Json.Serialize(obj);
        }
    }
}
