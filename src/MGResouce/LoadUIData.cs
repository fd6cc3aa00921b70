/*
 * Request objects passed to BundleMgr. Each one names a resource by pack and name, and carries the
 * callback that receives the loaded object.
 */
using UnityEngine;

namespace MGResouce
{
    /// <summary>
    /// 界面资源加载请求：包名、资源名、界面脚本名，加载完成后回调
    /// </summary>
    public class LoadUIData
    {
        public delegate void LoadUIObj(LoadUIData data);

        public string name;             // 资源名
        public string packName;         // 资源包名
        public string scriptName;       // 界面脚本名（预制体上挂的脚本）
        /// <summary>
        /// The defaults give a cached, disposable GameObject load. LoadStatic clears isDispose
        /// before loading.
        /// </summary>
        public bool isCaching = true;   // 加载后留在缓存里
        public bool isMask = true;      // 加载时显示遮罩
        public bool isDispose = true;   // DisposeAssets 时释放
        public System.Type type;        // 资源类型，空为 GameObject
        public WWW www;                 // 下载资源包的 WWW（没有资源包时为空）
        /// <summary>
        /// BundleMgr sets this just before LoadUICallBack runs. It is null if the load failed.
        /// </summary>
        public Object ob;               // 加载到的资源
        public LoadUIObj LoadUICallBack;

        public LoadUIData()
        {
        }

        /// <summary>
        /// Leaves type null and the flags at their defaults.
        /// </summary>
        public LoadUIData(string packName, string name, string scriptName, LoadUIObj callBack)
        {
            this.packName = packName;
            this.name = name;
            this.scriptName = scriptName;
            this.LoadUICallBack = callBack;
        }
    }

    /// <summary>
    /// 角色（宠物、怪物）形象加载请求
    /// </summary>
    public class LoadCreatureData
    {
        public delegate void LoadCreatureCallBack(Object ob, LoadCreatureData data);

        public string name;
        public string packName;
        public LoadCreatureCallBack fun;
    }

    /// <summary>
    /// 战斗特效加载请求：加载后放到 parent 下或 pos 处
    /// </summary>
    public class LoadEffectData
    {
        public delegate void LoadEffectCallBack(Object ob, LoadEffectData data);

        public string name;
        public string packName;
        /// <summary>
        /// BundleMgr only loads the effect. Placing it under parent or at pos is left to fun.
        /// </summary>
        public Transform parent;
        public Vector3 pos;
        public LoadEffectCallBack fun;
    }
}
