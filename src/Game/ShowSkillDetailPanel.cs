/*
 * Wraps a skill detail view. The constructor looks up five labels by child name under the given
 * parent once, callers then set their text directly, and SetActive shows or hides the whole
 * parent.
 */
using UnityEngine;

/// <summary>
/// 技能详情面板：技能名、等级、冷却、元素和描述
/// </summary>
public class ShowSkillDetailPanel
{
    public Transform parent;

    public readonly UILabel SkillName;
    public readonly UILabel SkillLevel;
    public readonly UILabel CD;
    public readonly UILabel Element;
    public readonly UILabel Detail;

    public ShowSkillDetailPanel(Transform parent)
    {
        this.parent = parent;
        SkillName = parent.FindChild("SkillName").GetComponent<UILabel>();
        SkillLevel = parent.FindChild("SkillLevel").GetComponent<UILabel>();
        CD = parent.FindChild("CD").GetComponent<UILabel>();
        Element = parent.FindChild("Element").GetComponent<UILabel>();
        Detail = parent.FindChild("Detail").GetComponent<UILabel>();
    }

    public void SetActive(bool active)
    {
        parent.gameObject.SetActive(active);
    }
}
