/*
 * Creates one shared T per type argument on the first GetInstance call and returns it after that.
 */
namespace AppUtility
{
    /// <summary>
    /// 单例：第一次取用时创建
    /// </summary>
    public class Singleton<T> where T : new()
    {
        private static T s_instance;

        public static T GetInstance()
        {
            if (s_instance == null)
            {
                s_instance = new T();
            }
            return s_instance;
        }
    }
}
