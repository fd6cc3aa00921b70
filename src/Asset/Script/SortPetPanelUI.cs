/*
 * Lets the player filter the pet list by star level and camp and returns the result through a
 * callback. Toggle clicks keep two bit masks, one nibble per star level or camp, in
 * m_stratSortType and m_campSortType. On OK, Sort keeps pets whose star and camp nibbles are both
 * set, orders them and hands the list to the callback stored in GameDataCenter. While the panel is
 * open it can hide another transform, which hide shows again.
 */
using System.Collections.Generic;
using UnityEngine;
using GameMessgeHandle;
using GameLogical;
using common;
using AppUtility;
using GameLogical.GameEnitity;

public class SortPetPanelUI : UIBass
{
    
    /// <summary>
    /// Star mask: the nibbles 0x0000F through 0xF0000 stand for star levels 1 to 5.
    /// </summary>
    public int m_stratSortType = 0;
    /// <summary>
    /// Camp mask: the nibbles 0x000F through 0xF000 stand for camps 1 to 4.
    /// </summary>
    public int m_campSortType = 0;
    private Transform m_startSortParent;  
    private Transform m_professtionSortParent;
    private Transform m_hideTran;
    

    /// <summary>
    /// Receives the filtered and ordered pets when OK is pressed.
    /// </summary>
    public delegate void CallBack(List<PetBaseInfoDto> petList);

    public  void show(Transform hideTran, ExperienceSortType experienceSortType, CallBack fun)
    {
        // Runs the handlers for both "1" toggles, so their current state is added to or taken from
        // the masks before the panel opens.
        StartSortOnClick(m_startSortParent.FindChild("1").gameObject);
        ProfessionOnClick(m_professtionSortParent.FindChild("1").gameObject);
        // Passing null keeps any transform set earlier through SetHideGameObject.
        if (hideTran != null)
        {
            
            m_hideTran = hideTran;
            m_hideTran.gameObject.SetActive(false);
        }
        // The callback lives in GameDataCenter, so only one callback is held at a time.
        GameDataCenter.GetInstance().m_callBackFun = fun;
        base.show();
        
    }
    public override void LoadObject()
    {
        // Init registers the click handlers and zeroes both masks before show reads the toggles.
        Init();
        show();
    }
    public override void show()
    {
        StartSortOnClick(m_startSortParent.FindChild("1").gameObject);
        ProfessionOnClick(m_professtionSortParent.FindChild("1").gameObject);
        if (m_hideTran != null)
        {
            m_hideTran.gameObject.SetActive(false);
        }
        base.gameObject.SetActive(true);
    }
    public override void hide()
    {
        // After the base hide, the hidden transform is shown again and both the callback and the
        // hide target are cleared, so the next open must supply them again.
        base.hide();
        if (m_hideTran != null)
        {
            m_hideTran.gameObject.SetActive(true);
        }      
        GameDataCenter.GetInstance().m_callBackFun = null;
        m_hideTran = null;
    }

    public void Init()
    {
        m_startSortParent = this.transform.FindChild("starCheckBoxPanel");
        UIEventListener.Get(this.transform.FindChild("starCheckBoxPanel/1").gameObject).onClick += StartSortOnClick;
        UIEventListener.Get(this.transform.FindChild("starCheckBoxPanel/2").gameObject).onClick += StartSortOnClick;
        UIEventListener.Get(this.transform.FindChild("starCheckBoxPanel/3").gameObject).onClick += StartSortOnClick;
        UIEventListener.Get(this.transform.FindChild("starCheckBoxPanel/4").gameObject).onClick += StartSortOnClick;
        UIEventListener.Get(this.transform.FindChild("starCheckBoxPanel/5").gameObject).onClick += StartSortOnClick;
        UIEventListener.Get(this.transform.FindChild("starCheckBoxPanel/6").gameObject).onClick += StartSortOnClick;

        m_professtionSortParent = this.transform.FindChild("pofessionCheckBoxPanel");
        UIEventListener.Get(this.transform.FindChild("pofessionCheckBoxPanel/1").gameObject).onClick += ProfessionOnClick;
        UIEventListener.Get(this.transform.FindChild("pofessionCheckBoxPanel/2").gameObject).onClick += ProfessionOnClick;
        UIEventListener.Get(this.transform.FindChild("pofessionCheckBoxPanel/3").gameObject).onClick += ProfessionOnClick;
        UIEventListener.Get(this.transform.FindChild("pofessionCheckBoxPanel/4").gameObject).onClick += ProfessionOnClick;
        UIEventListener.Get(this.transform.FindChild("pofessionCheckBoxPanel/5").gameObject).onClick += ProfessionOnClick;

        UIEventListener.Get(this.transform.FindChild("cancleButton").gameObject).onClick += OnClickButton;
        UIEventListener.Get(this.transform.FindChild("okButton").gameObject).onClick += OnClickButton;

        // Both masks start empty; show then adds the "1" toggles' masks if those toggles are on.
        m_stratSortType = 0;
        m_campSortType = 0;
    }

    void Update()
    {
       
    }

    #region 事件

    public void StartSortOnClick(GameObject ob)
    {
        // Each case adds the option's mask when its toggle reads on and subtracts it when off. The
        // compound assignment inside the ternary leaves the same sum as a plain add or subtract.
        UIToggle isTrue = ob.GetComponent("UIToggle") as UIToggle;
        switch (ob.name)
        {
                
            case "1":
                // 1048575 is 0xFFFFF, every star nibble, so toggle "1" means all stars. Toggles
                // "2" to "6" add 0xF, 0xF0, 0xF00, 0xF000 and 0xF0000 for stars 1 to 5.
                m_stratSortType = isTrue.value ? m_stratSortType += 1048575 : m_stratSortType -= 1048575;
                break;
            case "2":              
                m_stratSortType = isTrue.value ? m_stratSortType += 15 : m_stratSortType -= 15;
                break;
            case "3":
                m_stratSortType = isTrue.value ? m_stratSortType += 240 : m_stratSortType -= 240;
                break;
            case "4":
                m_stratSortType = isTrue.value ? m_stratSortType += 3840 : m_stratSortType -= 3840;
                break;
            case "5":
                m_stratSortType = isTrue.value ? m_stratSortType += 61440 : m_stratSortType -= 61440;
                break;
            case "6":
                m_stratSortType = isTrue.value ? m_stratSortType += 983040 : m_stratSortType -= 983040;
                break;
        }
    }

    public void ProfessionOnClick(GameObject ob)
    {
        // Works like StartSortOnClick, with four camp nibbles.
        UIToggle isTrue = ob.GetComponent("UIToggle") as UIToggle;
        switch (ob.name)
        {
            case "1":
                // 65535 is 0xFFFF, all four camp nibbles; toggles "2" to "5" map to camps 1 to 4.
                // Checking "2" and "4" gives 15 + 3840 = 0xF0F, which passes camps 1 and 3.
                m_campSortType = isTrue.value ? m_campSortType += 65535 : m_campSortType -= 65535;
                break;
            case "2":
                m_campSortType = isTrue.value ? m_campSortType += 15 : m_campSortType -= 15;
                break;
            case "3":
                m_campSortType = isTrue.value ? m_campSortType += 240 : m_campSortType -= 240;
                break;
            case "4":
                m_campSortType = isTrue.value ? m_campSortType += 3840 : m_campSortType -= 3840;
                break;
            case "5":
                m_campSortType = isTrue.value ? m_campSortType += 61440 : m_campSortType -= 61440;
                break;
        }
    }

    /// <summary>
    /// 取消确定按钮
    /// </summary>
    /// <param name="ob"></param>
    public void OnClickButton(GameObject ob)
    {
        switch (ob.name)
        {
            case "cancleButton":
                Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.BackButtonSound);
                gameGlobal.ClickEffect(ob);
                hide();
                break;
            case "okButton":
                Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
                gameGlobal.ClickEffect(ob);
                // Sort runs before hide because hide clears the callback that Sort calls.
                Sort();
                hide();
                break;
        }
    }


    #endregion



    /// <summary>
    /// 排序
    /// </summary>
    private void Sort()
    {
        List<PetBaseInfoDto> petBaseList = GameDataCenter.GetInstance().petBassList;//宠物列表
        List<PetBaseInfoDto> newPetBaseList = new List<PetBaseInfoDto>();//排序后列表
        bool IsStar = false;
        bool IsProfession = false;
        // When the "1" toggle is on, the star mask is forced to all levels whatever else was
        // summed; the camp line below does the same.
        m_stratSortType = m_stratSortType = transform.FindChild("starCheckBoxPanel/1").GetComponent<UIToggle>().value ? 1048575 : m_stratSortType;//1048575
        m_campSortType = m_campSortType = transform.FindChild("pofessionCheckBoxPanel/1").GetComponent<UIToggle>().value ? 65535 : m_campSortType;//65535
        for (int i = 0; i < petBaseList.Count; i++)
        {
            PetBaseInfoDto pet = petBaseList[i];
            // A pet passes the star test when the nibble for its starLv is non-zero; star levels
            // outside 1 to 5 never pass.
            if ((m_stratSortType & 0x0000000f) > 0)
            {
                if (pet.starLv == 1)
                {
                    IsStar = true;
                }
            }
            if ((m_stratSortType & 0x000000f0) > 0)
            {
                if (pet.starLv == 2)
                {
                    IsStar = true;
                }
            }
            if ((m_stratSortType & 0x00000f00) > 0)
            {
                if (pet.starLv == 3)
                {
                    IsStar = true;
                }
            }
            if ((m_stratSortType & 0x0000f000) > 0)
            {
                if (pet.starLv == 4)
                {
                    IsStar = true;
                }
            }
            if ((m_stratSortType & 0x000f0000) > 0)
            {
                if (pet.starLv == 5)
                {
                    IsStar = true;
                }
            }
            // Same test for camp, where only camps 1 to 4 can pass.
            if ((m_campSortType & 0x0000000f) > 0)
            {
                if (pet.camp == 1)
                {
                    IsProfession = true;
                }
            }

            if ((m_campSortType & 0x000000f0) > 0)
            {
                if (pet.camp == 2)
                {
                    IsProfession = true;
                }
            }
            if ((m_campSortType & 0x00000f00) > 0)
            {
                if (pet.camp == 3)
                {
                    IsProfession = true;
                }
            }
            if ((m_campSortType & 0x0000f000) > 0)
            {
                if (pet.camp == 4)
                {
                    IsProfession = true;
                }
            }
            // A pet is kept only when both tests pass; the flags are then reset for the next pet.
            if (IsStar && IsProfession)
            {
                newPetBaseList.Add(pet);
            }
            IsStar = false;
            IsProfession = false;
        }

        // Bubble sort that carries larger entries toward the front: descending by isFight, then
        // starLv, then quality, then lv. Swaps happen only on a strict less-than, so pets equal on
        // all four keys keep their list order.
        for (int j = 0; j < newPetBaseList.Count; j++)
        {
            for (int k = newPetBaseList.Count - 1; k > j; k--)
            {
                if (newPetBaseList[k - 1].isFight < newPetBaseList[k].isFight)
                {
                    PetBaseInfoDto temp = newPetBaseList[k - 1];
                    newPetBaseList[k - 1] = newPetBaseList[k];
                    newPetBaseList[k] = temp;
                }
                else if (newPetBaseList[k - 1].isFight == newPetBaseList[k].isFight && newPetBaseList[k - 1].starLv < newPetBaseList[k].starLv)
                {
                    PetBaseInfoDto temp = newPetBaseList[k - 1];
                    newPetBaseList[k - 1] = newPetBaseList[k];
                    newPetBaseList[k] = temp;
                }
                else if (newPetBaseList[k - 1].isFight == newPetBaseList[k].isFight && newPetBaseList[k - 1].starLv == newPetBaseList[k].starLv && newPetBaseList[k - 1].quality < newPetBaseList[k].quality)
                {
                    PetBaseInfoDto temp = newPetBaseList[k - 1];
                    newPetBaseList[k - 1] = newPetBaseList[k];
                    newPetBaseList[k] = temp;
                }
                else if (newPetBaseList[k - 1].isFight == newPetBaseList[k].isFight && newPetBaseList[k - 1].starLv == newPetBaseList[k].starLv && newPetBaseList[k - 1].quality == newPetBaseList[k].quality && newPetBaseList[k - 1].lv < newPetBaseList[k].lv)
                {
                    PetBaseInfoDto temp = newPetBaseList[k - 1];
                    newPetBaseList[k - 1] = newPetBaseList[k];
                    newPetBaseList[k] = temp;
                }
            }
        }
        // Needs a callback set by the three-argument show or by SetCallBackFun; the filtered list
        // is passed even when empty.
        GameDataCenter.GetInstance().m_callBackFun(newPetBaseList);
    }

    /// <summary>
    /// 设置回调方法
    /// </summary>
    /// <param name="fun"></param>
    public void SetCallBackFun(CallBack fun)
    {
        // Writes the same shared slot that the three-argument show sets and hide clears.
        GameDataCenter.GetInstance().m_callBackFun = fun;
    }

    /// <summary>
    /// 设置隐藏对象
    /// </summary>
    /// <param name="hideObject"></param>
    public void SetHideGameObject(Transform hideObject)
    {
        // Read by show and hide, and cleared by hide; the three-argument show overwrites it only
        // when given a non-null transform.
        m_hideTran = hideObject;
    }
}
