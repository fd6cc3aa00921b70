using UnityEngine;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 战斗中生物动作事件的接收脚本(挂在生物的 root/creature 节点上)；
    /// 阵容界面展示生物时换成 FormationAnimationEventFun。打中、死亡等时机由 AI 计时给出。
    /// </summary>
    public class AnimationEventFun : MonoBehaviour
    {
    }
}
