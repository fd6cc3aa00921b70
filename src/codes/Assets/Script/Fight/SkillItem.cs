/*
 * Drives one pet's slot in the fight HUD: its health bar, a charge bar that fills as the skill
 * cools down, and touch input. Init reads the skill's cooldown from the skill CSV and hooks press
 * and drag events on root. Update is then called each frame with the elapsed time. Seats 0–3 hold
 * active pets whose ready skill is selected by a press. Seats 4 and up hold reserve pets that can
 * be dragged onto a front seat to swap. SetUnUse and ResetSkill end a charge cycle and start the
 * timer over.
 */
using UnityEngine;
using GameLogical;
using GameLogical.GameEnitity;
using MuscClip;
using common;
using GameLogical.GameLevel;

/// <summary>
/// 技能行为的脚本
/// </summary>
public class SkillItem
{
    /// <summary>
    /// Slot index used for skill selection and for swapping through the fight scene UI.
    /// </summary>
    public int index;
    /// <summary>
    /// Formation seat: below 4 means an active pet with a selectable skill, 4 or more a reserve
    /// that can be dragged to swap.
    /// </summary>
    public int seat;
    /// <summary>
    /// 技能根节点
    /// </summary>
    public Transform root;

    /// <summary>
    /// 选中技能
    /// </summary>
    public Transform selectSkill;
    /// <summary>
    /// 血量条
    /// </summary>
    public UISliderAnim mBloodBar;
    /// <summary>
    /// 能量条
    /// </summary>
    public UISliderAnim mMpBar;

    /// <summary>
    /// 头像
    /// </summary>
    public UISprite mHeadSprite;

    /// <summary>
    /// 技能
    /// </summary>
    public UISprite skillSprite;

    /// <summary>
    /// 冷却技能
    /// </summary>
    public UISprite m_coolDownSprite;

    /// <summary>
    /// 技能配置ID
    /// </summary>
    public int m_skillConfigId;

    /// <summary>
    /// 技能ID
    /// </summary>
    public int m_skillId;

    /// <summary>
    /// 宠物ID
    /// </summary>
    public  int m_petId;

    /// <summary>
    /// 是否冷去
    /// </summary>
    public bool m_isCoolDown;

    /// <summary>
    /// 冷却时间
    /// </summary>
    public float m_coolDownTime;

    /// <summary>
    /// 冷却时间
    /// </summary>
    public float m_coolDownFullTime;      //满时间

    /// <summary>
    /// 是否能用
    /// </summary>
    public bool m_isCanUse;

    /// <summary>
    /// 战斗数据
    /// </summary>
    public FightCreatureData m_fightData;

    /// <summary>
    /// 效果数据
    /// </summary>
    public EffectData m_effectData;

    /// <summary>
    /// Clamps the stored time to the full cooldown and redraws the charge bar; with a 10 s full
    /// time, setting 4 shows 0.4. Update changes m_coolDownTime directly instead of going through
    /// this.
    /// </summary>
    public float coolDwon
    {
        get { return m_coolDownTime; }
        set
        {
            if (value > m_coolDownFullTime)
            {
                m_coolDownTime = m_coolDownFullTime;
            }
            else
            {
                m_coolDownTime = value;
            }

            if (m_coolDownTime >= m_coolDownFullTime)
            {
                mMpBar.sliderValue = 1f;
            }
            else
            {
                mMpBar.sliderValue = m_coolDownTime / m_coolDownFullTime;
            }
        }
    }

    /// <summary>
    /// 上一次的血量
    /// </summary>
    public int m_blood;

    /// <summary>
    /// 是否可用
    /// </summary>
    public bool m_isEnable;

    /// <summary>
    /// Plain accessors for the skill id and pet id; the pet ids go into EventMessageChangePet
    /// during a swap.
    /// </summary>
    public int SkillID
    {
        get { return m_skillId; }
        set { m_skillId = value;  }
    }

    public int PetID
    {
        get { return m_petId; }
        set { m_petId = value; }
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void Init()
    {
        m_isEnable = true;
        m_isCanUse = false;
        SkillMoudleData skillData = fileMgr.GetInstance().GetData( m_skillConfigId, CsvType.CSV_TYPE_SKILL) as SkillMoudleData;
        m_coolDownFullTime = skillData.coolDown * 0.001f;

        mBloodBar.sliderValue = 1f;
        mMpBar.sliderValue = 0f;

        UIEventListener.Get(root.gameObject).onPress += SelectSkill;
        UIEventListener.Get(root.gameObject).onDrag += DragSkill;
    }

    /// <summary>
    /// 刷新指令
    /// </summary>
    /// <param name="delteTime"></param>
    public void Update( float delteTime )
    {
        if( !m_isEnable)
        {
            return;
        }

        if( m_blood != m_fightData.blood )
        {
            // hpPercent scales both current and max health, and hpMax adds only to the max. With
            // max 1000, hpPercent 20, hpMax 100 and blood 500, the bar shows 600/1300 ≈ 0.46.
            float maxBlood = m_fightData.maxBlood + m_fightData.maxBlood * m_effectData.hpPercent * 0.01f + m_effectData.hpMax;
            mBloodBar.sliderValue = (m_fightData.blood +  m_fightData.blood * m_effectData.hpPercent * 0.01f ) / maxBlood ;
            m_blood = m_fightData.blood;

			// Zero blood greys the slot and disables it, so later Updates return at the top.
			if( m_blood == 0 )
			{
				SetUnUse(false);
				return;
			}
        }
				

		 // 主动技能

        if (seat < 4 )
        {
            if (m_isCanUse)
            {
                return;
            }

		    m_coolDownTime += delteTime;

            // cutCoolDownTime is a percentage reduction of the full cooldown: 10 s with 20 gives 8
            // s.
            float addCoolDown = 0;
            if( m_effectData.cutCoolDownTime != 0 )
            {
                addCoolDown = m_coolDownFullTime * ( 1- m_effectData.cutCoolDownTime * 0.01f );
            }
            else
            {
                addCoolDown = m_coolDownFullTime;
            }
		    // On becoming ready, an active slot plays the star effect at root's world position. It
		    // then replaces any previous overlay with a fresh "selectSkillOk" child centred on
		    // root.
		    if( m_coolDownTime >= addCoolDown)
		    {
				mMpBar.sliderValue = 1f;
                m_isCanUse = true;
                // 播放技能动画
                GameObject effect = GameObject.Instantiate( gameGlobal.g_curPage.m_objList["skillStarEffect"] ) as GameObject;
                effect.transform.parent = null;
                effect.transform.position = root.position;
                effect.transform.FindChild("creature").animation.Play("effect");

                if( selectSkill != null )
                {
                    GameObject.Destroy( selectSkill.gameObject );
                }
                selectSkill = null;
                effect = GameObject.Instantiate(gameGlobal.g_curPage.m_objList["selectSkillOk"]) as GameObject;
                selectSkill =  effect.transform;
                selectSkill.parent = root;
                effect.transform.localPosition = Vector3.zero;


                SkillMoudleData skillData = fileMgr.GetInstance().GetData(m_skillConfigId, CsvType.CSV_TYPE_SKILL) as SkillMoudleData;

                // useObject 1 and 2 each pick their own overlay sprite; any other value keeps the
                // prefab's sprite.
                if (skillData.useObject == 1)
                {
                    selectSkill.GetComponent<UISprite>().spriteName = "UI_zhandou_043";
                }
                else if (skillData.useObject == 2)
                {
                    selectSkill.GetComponent<UISprite>().spriteName = "UI_zhandou_047";
                }
		    }
		    else
		    {
                mMpBar.sliderValue = m_coolDownTime / addCoolDown;
		    }
        }
        else if (seat >= 4)
        {
            // Reserve seats charge with the same reduced threshold but only fill the bar, with no
            // effect or overlay.
            float addCoolDown = 0;
            if (m_effectData.cutCoolDownTime != 0)
            {
                addCoolDown = m_coolDownFullTime * (1 - m_effectData.cutCoolDownTime * 0.01f);
            }
            else
            {
                addCoolDown = m_coolDownFullTime;
            }

            if (m_isCanUse)
            {
                return;
            }

            m_coolDownTime += delteTime;
            if (m_coolDownTime >= addCoolDown)
            {
                mMpBar.sliderValue = 1f;
                m_isCanUse = true;
            }
            else
            {
                mMpBar.sliderValue = m_coolDownTime / addCoolDown;
            }
        }

    }

    /// <summary>
    /// 选中技能
    /// </summary>
    public void SelectSkill( GameObject ob, bool isPress )
    {
        if( isPress)
        {
            if( !m_isEnable )
            {
                return;
            }
        }

        if ( isPress)
        {
            
            if (m_isCanUse && seat < 4 )
            {
                GameDataCenter.GetInstance().m_curSelectSkillIndex = index;
                MusicClipMgr.GetInstance().MusicClips("UI034");
            }
            else if (seat > 3)
            {
                GameDataCenter.GetInstance().m_curSelectSkillIndex = -1;
            }
        }
        else
        {
            // On release of a reserve slot, if no target front seat was marked during the drag,
            // the icon snaps back to its rest position.
            if (seat > 3)
            {
                if (GameDataCenter.GetInstance().mChangeSelectPetIndex == -1)
                {
                    root.localPosition = Vector3.zero;
                }
                else
                {
                    // In PVP the release ends here without swapping.
                    if (GameLevelMgr.GetInstance().m_levelType == LevelType.LEVEL_TYPE_PVP)
                    {
                        return;
                    }
                    // Swaps the UI slots, then notifies the entity manager with both pet ids. The
                    // message is sent only when the target slot exists, and the target marker is
                    // reset to -1 either way.
                    gameGlobal.g_fightSceneUI.ChangePet(index, GameDataCenter.GetInstance().mChangeSelectPetIndex);
                    GameLogical.GameEnitity.EventMessageChangePet info = new GameLogical.GameEnitity.EventMessageChangePet();
                    info.scrIndex = PetID;
                    SkillItem temp = gameGlobal.g_fightSceneUI.GetSkill(GameDataCenter.GetInstance().mChangeSelectPetIndex);
                    if (temp != null)
                    {
                        info.destIndex = temp.PetID;
                        EnitityMgr.GetInstance().OnMessage(info);
                    }
                    GameDataCenter.GetInstance().mChangeSelectPetIndex = -1;
                }
            }
        }
    }

    /// <summary>
    /// Only reserve slots move, and only when the game isn't paused (deltaTime 0), the slot is
    /// enabled, and m_staticScene is not above 0. The drag delta is scaled by scalFit into world
    /// movement.
    /// </summary>
    public void DragSkill( GameObject ob, Vector2 vec )
    {
        if( Time.deltaTime == 0 )
        {
            return;
        }

        if( !m_isEnable )
        {
            return;
        }

        if (EnitityMgr.GetInstance().m_staticScene > 0)
        {
            return;
        }

        if ( seat > 3)
        {
            float x = common.common.scalFit * vec.x;
            float y = common.common.scalFit * vec.y;
            ob.transform.position += new Vector3( x, y, 0);


            // A ray cast 10 units back from the dragged icon looks for colliders named with a
            // number below 4; the last such hit becomes the target. At least two hits are needed
            // before any name is checked, and no match leaves the target at -1.
            RaycastHit[] hits = Physics.RaycastAll(ob.transform.position, Vector3.back, 10);
            int curIndex = -1;
            if( hits.Length > 1 )
            {
                foreach( RaycastHit item in hits )
                {
                    int tempIndex;
                    bool parsed = int.TryParse( item.collider.gameObject.name, out tempIndex );
                    if( parsed && tempIndex < 4  )
                    {
                        curIndex = tempIndex;
                    }
                }
            }

            if (GameLevelMgr.GetInstance().m_levelType == LevelType.LEVEL_TYPE_PVP)
            {
                return;
            }

            // Also sent when the target is -1, which clears any previously marked seat.
            gameGlobal.g_fightSceneUI.SetSelectChangePet( curIndex );
        }
    }

    /// <summary>
    /// Always greys the head sprite, whatever isUse is, and sets m_isEnable to isUse before
    /// restarting the charge through ResetSkill.
    /// </summary>
    public void SetUnUse(bool isUse)
    {
        m_isEnable = isUse;
        mHeadSprite.color = new Color( 0.3f, 0.3f, 0.3f );
        m_isCanUse = false;
		ResetSkill();
    }

	/// <summary>
	/// Removes the ready overlay, plays the star effect at root, and zeroes the timer, so the next
	/// Update starts charging again and redraws the bar from zero.
	/// </summary>
	public void ResetSkill()
	{
		if ( selectSkill != null)
        {
            GameObject.Destroy(selectSkill.gameObject);
            selectSkill = null;
        }
        m_isCanUse = false;

        GameObject effect = GameObject.Instantiate(gameGlobal.g_curPage.m_objList["skillStarEffect"]) as GameObject;
        effect.transform.parent = null;
        effect.transform.position = root.position;
        effect.transform.FindChild("creature").animation.Play("effect");

		m_coolDownTime = 0;
	}

 
}
