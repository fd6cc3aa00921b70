/*
 * A container for the pet screens. LoadObject finds each sub-panel's component by child name,
 * gives each main-panel button its panel type from two parallel arrays, and hides everything. show
 * opens the container with only the main panel visible. ShowSelectPanel and ShowPetDetail open the
 * container for the select panel or the detail panel instead. The detail panel is created on
 * demand through petInfoUI.
 */
using UnityEngine;

/// <summary>
/// 宠物养成界面：包含宠物主面板、进化、选择宠物、洗髓、改造、属性提升、技能提升、出战和宠物信息各个子界面
/// </summary>
public class PetUI : UIBass
{
    public MainPetPanelUI mainPetPanelUI;
    public PetGradeUpUI petGradeUpUI;
    public SelectPetUI selectPetUI;
    public WashPetUI washPetUI;
    public ChangePetUI changePetUI;
    public PropertyUpUI propertyUpUI;
    public SkillUpUI skillUpUI;
    public PetFightUI petFightUI;
    private PetInfoUI2 m_petInfoUI;

    /// <summary>
    /// 宠物信息界面（关闭时会销毁自己，再次使用时重新创建）
    /// </summary>
    public PetInfoUI2 petInfoUI
    {
        get
        {
            // A destroyed PetInfoUI2 compares equal to null in Unity, so the next access builds a
            // fresh child named PetInfo, which stays inactive until shown.
            if (m_petInfoUI == null)
            {
                GameObject go = NGUITools.AddChild(gameObject);
                go.name = "PetInfo";
                go.SetActive(false);
                m_petInfoUI = go.AddComponent<PetInfoUI2>();
            }
            return m_petInfoUI;
        }
    }

    //宠物主面板上的按钮和它们打开的子界面
    private static readonly string[] m_panelButtons = new string[]
    {
        "GradeUpButton", "RecruitButton", "WashButton", "ChangeButton", "PropertyUpButton", "SkillUpButton", "WorkButton",
    };
    /// <summary>
    /// Parallel to m_panelButtons, and both have seven entries, so index 2 pairs WashButton with
    /// SHOW_PANEL_TYPE_WASH.
    /// </summary>
    private static readonly showPetPanelButton.ShowPanelType[] m_panelTypes = new showPetPanelButton.ShowPanelType[]
    {
        showPetPanelButton.ShowPanelType.SHOW_PANEL_TYPE_GRADE_UP,
        showPetPanelButton.ShowPanelType.SHOW_PANEL_TYPE_RECRUIT,
        showPetPanelButton.ShowPanelType.SHOW_PANEL_TYPE_WASH,
        showPetPanelButton.ShowPanelType.SHOW_PANEL_TYPE_CHANGE,
        showPetPanelButton.ShowPanelType.SHOW_PANEL_TYPE_PROPERTY_UP,
        showPetPanelButton.ShowPanelType.SHOW_PANEL_TYPE_SKILL_UP,
        showPetPanelButton.ShowPanelType.SHOW_PANEL_TYPE_WORK,
    };

    /// <summary>
    /// 取得各个子界面
    /// </summary>
    public override void LoadObject()
    {
        base.LoadObject();
        // GetComponent by name with as gives null if the child lacks that component, so each child
        // must carry its panel script.
        mainPetPanelUI = transform.FindChild("MainPet").gameObject.GetComponent("MainPetPanelUI") as MainPetPanelUI;
        petGradeUpUI = transform.FindChild("GradeUp").gameObject.GetComponent("PetGradeUpUI") as PetGradeUpUI;
        selectPetUI = transform.FindChild("SelectPet").gameObject.GetComponent("SelectPetUI") as SelectPetUI;
        washPetUI = transform.FindChild("WashPet").gameObject.GetComponent("WashPetUI") as WashPetUI;
        changePetUI = transform.FindChild("ChangePet").gameObject.GetComponent("ChangePetUI") as ChangePetUI;
        propertyUpUI = transform.FindChild("PropertyUp").gameObject.GetComponent("PropertyUpUI") as PropertyUpUI;
        skillUpUI = transform.FindChild("SkillUp").gameObject.GetComponent("SkillUpUI") as SkillUpUI;
        petFightUI = transform.FindChild("PetFight").gameObject.GetComponent("PetFightUI") as PetFightUI;

        for (int i = 0; i < m_panelButtons.Length; i++)
        {
            showPetPanelButton button = mainPetPanelUI.transform.FindChild(m_panelButtons[i]).gameObject.GetComponent("showPetPanelButton") as showPetPanelButton;
            button.type = m_panelTypes[i];
        }
        mainPetPanelUI.transform.FindChild("ReturnButton").gameObject.GetComponent("MainPetGoBackButton");

        // Runs after the button types are assigned, so the screen starts with no sub-panel
        // visible.
        HideAllPage();
        //属性提升界面的逻辑在 PropertyUpPanel 中，界面显示时执行
        propertyUpUI.gameObject.GetComponent("PropertyUpPanel");
    }

    /// <summary>
    /// 隐藏所有子界面
    /// </summary>
    private void HideAllPage()
    {
        mainPetPanelUI.gameObject.SetActive(false);
        petGradeUpUI.gameObject.SetActive(false);
        selectPetUI.gameObject.SetActive(false);
        washPetUI.gameObject.SetActive(false);
        changePetUI.gameObject.SetActive(false);
        propertyUpUI.gameObject.SetActive(false);
        skillUpUI.gameObject.SetActive(false);
        petFightUI.gameObject.SetActive(false);
        // Uses the field, not the property, so hiding never creates the detail panel.
        if (m_petInfoUI != null)
        {
            m_petInfoUI.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 显示宠物主面板
    /// </summary>
    public override void show()
    {
        base.show();
        // Sub-panels are cleared after the container is shown, so only the main panel ends up
        // visible.
        HideAllPage();
        mainPetPanelUI.show();
    }

    public override void hide()
    {
        HideAllPage();
        base.hide();
    }

    /// <summary>
    /// 打开或关闭选择宠物界面（选择界面的内容由 PetUIComman.SelectPetFuc 填充）
    /// </summary>
    public void ShowSelectPanel(bool isShow)
    {
        if (isShow)
        {
            // This deactivates every sub-panel, including selectPetUI, so this call leaves no
            // sub-panel visible.
            base.show();
            HideAllPage();
        }
        else
        {
            // Closing hides the select panel and the whole container without reopening the main
            // panel.
            selectPetUI.hide();
            base.hide();
        }
    }

    /// <summary>
    /// 打开或关闭当前选中宠物的详细信息界面
    /// </summary>
    public void ShowPetDetail(bool isShow)
    {
        if (isShow)
        {
            base.show();
            HideAllPage();
            // Goes through the property, which creates the detail panel on first use.
            petInfoUI.show();
        }
        else
        {
            // Uses the field, so closing when no detail panel exists creates nothing.
            if (m_petInfoUI != null)
            {
                m_petInfoUI.gameObject.SetActive(false);
            }
            base.hide();
        }
    }
}
