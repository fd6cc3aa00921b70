/*
 * Plays two pop-up effects over the 2D UI, one for level-up and one for power-up. Each
 * AnimationShow finds the UI panel by path, clones the named prefab from the resource pool under
 * it, plays the effect animation on its creature child and plays the strengthen sound. The
 * PowerUpshow overload with a callback also hands that callback to the LVUp component on the same
 * child.
 */
using UnityEngine;
/********************************************************
 * 
 * 
 * 宠物升级的动画实现
 * 
 * 
 * ****************************************************/
namespace LeveUp
{
    /***************************
     * 
     * 
     * 升级显示动画
     * 
     * 
     * *************************/
    class LevelUpShow : AppUtility.Singleton<LevelUpShow>
    { //升级动画

        /// <summary>
        /// Reassigned on every call, so they only refer to the latest effect. Each call adds a new
        /// instance under the panel.
        /// </summary>
        private Transform m_parent;
        private Transform m_temp;
        private Transform m_effect;
        public void AnimationShow()
        {
            m_parent = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel").transform; //找到UI挂载的父节点
            m_temp = RescourseMgr.GetInstance().GetGameObjectResource("LevelUp").transform; //获取资源池中的动画资源
            m_effect = (Transform)Object.Instantiate(m_temp);
            m_effect.parent = m_parent;
            // Local position and scale are set after parenting because assigning Transform.parent
            // keeps the world transform.
            m_effect.localPosition = new Vector3(0, 0, -2);
            m_effect.localScale = Vector3.one;
            m_effect.FindChild("creature").gameObject.animation.Play("effect");
            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips("UI_strengthen");
        }
    }
    /***************************
     * 
     * 
     * 计算力量上升动画
     * 
     * 
     * *************************/
    class  PowerUpshow : AppUtility.Singleton<PowerUpshow>
    { //计算力量上升
        /// <summary>
        /// Same per-call fields as in LevelUpShow. Both overloads below overwrite them.
        /// </summary>
        private Transform m_parent;
        private Transform m_temp;
        private Transform m_effect;

        public void AnimationShow()
        {
            m_parent = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel").transform; //找到UI挂载的父节点
            m_temp = RescourseMgr.GetInstance().GetGameObjectResource("PowerUp").transform; //获取资源池中的动画资源
            m_effect = (Transform)Object.Instantiate(m_temp);
            m_effect.parent = m_parent;
            m_effect.localPosition = new Vector3(0, 0, -2);
            m_effect.localScale = Vector3.one;
            m_effect.FindChild("creature").gameObject.animation.Play("effect");
            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips("UI_strengthen");
        }
        public void AnimationShow(LVUp.CallBaskAction callbackAction)
        {
            m_parent = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel").transform; //找到UI挂载的父节点
            m_temp = RescourseMgr.GetInstance().GetGameObjectResource("PowerUp").transform; //获取资源池中的动画资源
            m_effect = (Transform)Object.Instantiate(m_temp);
            m_effect.parent = m_parent;
            m_effect.localPosition = new Vector3(0, 0, -2);
            m_effect.localScale = Vector3.one;
            m_effect.FindChild("creature").gameObject.animation.Play("effect");
            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips("UI_strengthen");
            // The callback is attached after the animation has already started, on the same
            // creature child that plays it.
            m_effect.FindChild("creature").GetComponent<LVUp>().callbackAction = callbackAction;
        }
    }
}
