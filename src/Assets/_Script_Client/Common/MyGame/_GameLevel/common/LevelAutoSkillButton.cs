/*
 * Toggles the shared autoSkill flag on each click, then broadcasts an AutoSkillChangeMessage
 * through EventMgr.
 */
using UnityEngine;
using GameLogical;
using GameLevel = GameLogical.GameLevel;
using GameEvent;
/// <summary>
/// 开启自动战斗按钮
/// </summary>
public class LevelAutoSkillButton : MonoBehaviour {

    void OnClick()
    {
        GameDataCenter.GetInstance().autoSkill = !GameDataCenter.GetInstance().autoSkill;

        // The message is sent after the flip, so handlers see the new flag value.
        GameLevel.AutoSkillChangeMessage messa = new GameLevel.AutoSkillChangeMessage();
        EventMgr.GetInstance().OnEventMgr(messa);

    }
}
