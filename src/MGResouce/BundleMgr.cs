/*
 * Serves resources by "pack/name" keys from Resources and defers every load to a later frame. Each
 * public load queues a closure and makes sure a hidden BundleLoader object exists. That object's
 * Update drains the queue, loads or reuses the cached asset and calls the caller's callback.
 * Cached keys marked as disposable are dropped by DisposeAssets, while static loads stay cached.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MGResouce
{
    /// <summary>
    /// 资源包管理：按包名和资源名加载界面、角色、特效资源，加载完成后在下一帧回调。
    /// 游戏里没有打包的资源包，资源都从 Resources 下按 "包名/资源名" 取。
    /// </summary>
    public class BundleMgr
    {
        private static BundleMgr m_instance;
        /// <summary>
        /// The instance is created on first access and kept for the life of the process.
        /// </summary>
        public static BundleMgr Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new BundleMgr();
                }
                return m_instance;
            }
        }

        // 已加载并缓存的资源，键为 "包名/资源名"
        private Dictionary<string, Object> m_assetList = new Dictionary<string, Object>();
        // 切换场景时可以释放的资源
        private List<string> m_disposeList = new List<string>();
        // 等待回调的加载请求
        private List<System.Action> m_waitList = new List<System.Action>();
        private BundleLoader m_loader;

        /// <summary>
        /// 加载界面资源，带脚本名的界面预制体上挂好该脚本
        /// </summary>
        public void LoadUI(LoadUIData data)
        {
            // Nothing loads here. The closure runs on a later frame, when BundleLoader's Update
            // drains the queue, so the callback never fires inside this call.
            AddWait(delegate
            {
                data.ob = LoadAsset(data.packName, data.name, data.type, data.isCaching, data.isDispose);
                GameObject prefab = data.ob as GameObject;
                if (prefab != null && !string.IsNullOrEmpty(data.scriptName))
                {
                    prefab.GetComponent(data.scriptName);
                }
                if (data.LoadUICallBack != null)
                {
                    data.LoadUICallBack(data);
                }
            });
        }

        /// <summary>
        /// 加载常驻资源（公共图集、图标等），不随 DisposeAssets 释放
        /// </summary>
        public void LoadStatic(LoadUIData data)
        {
            // Removes the disposable flag, so DisposeAssets keeps the asset. The asset is still
            // cached only when isCaching is true.
            data.isDispose = false;
            LoadUI(data);
        }

        /// <summary>
        /// 加载角色形象
        /// </summary>
        public void LoadCharcter(LoadCreatureData data)
        {
            AddWait(delegate
            {
                // Character models and effects are always cached, always disposable, and always
                // loaded as GameObject.
                Object ob = LoadAsset(data.packName, data.name, null, true, true);
                if (data.fun != null)
                {
                    data.fun(ob, data);
                }
            });
        }

        /// <summary>
        /// 加载战斗特效
        /// </summary>
        public void LoadFightEffect(LoadEffectData data)
        {
            AddWait(delegate
            {
                Object ob = LoadAsset(data.packName, data.name, null, true, true);
                if (data.fun != null)
                {
                    data.fun(ob, data);
                }
            });
        }

        /// <summary>
        /// 卸载一个资源
        /// </summary>
        public void UnloadBundle(string packName, string name)
        {
            string key = packName + "/" + name;
            // Both Remove calls ignore a key that is absent.
            m_assetList.Remove(key);
            m_disposeList.Remove(key);
        }

        /// <summary>
        /// 释放所有可释放的资源（进入战斗前调用）
        /// </summary>
        public void DisposeAssets()
        {
            // Only keys in the dispose list are dropped, so static entries stay cached. Dropping a
            // key removes only the cache's reference to the asset.
            foreach (string key in m_disposeList)
            {
                m_assetList.Remove(key);
            }
            m_disposeList.Clear();
        }

        private Object LoadAsset(string packName, string name, System.Type type, bool isCaching, bool isDispose)
        {
            string key = packName + "/" + name;
            Object ob;
            // A cached entry that Unity has destroyed compares equal to null, so it falls through
            // and is loaded again.
            if (m_assetList.TryGetValue(key, out ob) && ob != null)
            {
                return ob;
            }
            // The key doubles as the Resources path. A null type loads the asset as GameObject.
            ob = Resources.Load(key, type == null ? typeof(GameObject) : type);
            if (ob == null)
            {
                Debug.LogError("BundleMgr: can not load " + key);
                return null;
            }
            // With isCaching false, the asset is neither cached nor listed for disposal, so every
            // request loads it again.
            if (isCaching)
            {
                m_assetList[key] = ob;
                if (isDispose && !m_disposeList.Contains(key))
                {
                    m_disposeList.Add(key);
                }
            }
            return ob;
        }

        private void AddWait(System.Action action)
        {
            m_waitList.Add(action);
            // The loader object is made once, on the first queued request, and DontDestroyOnLoad
            // keeps it across scene changes.
            if (m_loader == null)
            {
                GameObject go = new GameObject("BundleMgr");
                Object.DontDestroyOnLoad(go);
                m_loader = go.AddComponent<BundleLoader>();
            }
        }

        /// <summary>
        /// 下一帧执行等待中的加载，回调里新发起的加载也在这一帧里完成
        /// </summary>
        internal void Update()
        {
            // The loop runs until the queue is empty, so loads queued from inside a callback also
            // run this frame. Each action is removed before it runs, so if it throws, it stays
            // removed and the rest of the queue waits for the next frame.
            while (m_waitList.Count > 0)
            {
                System.Action action = m_waitList[0];
                m_waitList.RemoveAt(0);
                action();
            }
        }
    }

    /// <summary>
    /// 驱动 BundleMgr 每帧完成加载的组件
    /// </summary>
    public class BundleLoader : MonoBehaviour
    {
        void Update()
        {
            BundleMgr.Instance.Update();
        }
    }
}
