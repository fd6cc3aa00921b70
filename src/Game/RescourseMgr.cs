/*
 * Keeps one static instance and two caches keyed by name, one for prefabs and one for audio clips,
 * each filled from Resources on first request. Awake publishes the instance; Init publishes it
 * again and empties both caches.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源池：按名字取预设和声音，取过的留在池中
/// </summary>
public class RescourseMgr : MonoBehaviour
{
    private static RescourseMgr s_instance;
    private Dictionary<string, GameObject> m_objectList = new Dictionary<string, GameObject>();
    private Dictionary<string, AudioClip> m_audioList = new Dictionary<string, AudioClip>();

    public static RescourseMgr GetInstance()
    {
        return s_instance;
    }

    void Awake()
    {
        s_instance = this;
    }

    public void Init()
    {
        s_instance = this;
        m_objectList.Clear();
        m_audioList.Clear();
        gameGlobal.FinishFirstLoad();
    }

    public GameObject GetGameObjectResource(string name)
    {
        GameObject obj;
        // A cached entry that now compares equal to null, as a destroyed or unloaded Unity object
        // does, is loaded again instead of returned.
        if (!m_objectList.TryGetValue(name, out obj) || obj == null)
        {
            obj = Resources.Load(name, typeof(GameObject)) as GameObject;
            // Failed loads are not cached, so every later call with the same name tries again and
            // logs again.
            if (obj == null)
            {
                Debug.LogError("can not find resource: " + name);
                return null;
            }
            m_objectList[name] = obj;
        }
        return obj;
    }

    public AudioClip GetAudioClip(string name)
    {
        AudioClip clip;
        if (!m_audioList.TryGetValue(name, out clip) || clip == null)
        {
            clip = Resources.Load(name, typeof(AudioClip)) as AudioClip;
            if (clip == null)
            {
                Debug.LogError("can not find audio: " + name);
                return null;
            }
            m_audioList[name] = clip;
        }
        return clip;
    }
}
