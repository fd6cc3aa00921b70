/*
 * Fills one sign-in reward cell for a pet. It loads the pet's icon and table row from data.param
 * and enlarges and nudges the cell's labels and backgrounds for a bigger frame. It sets the
 * claimed flag from the player's checkDay, then adds one star sprite per pet grade above the icon.
 * ShowItem must run first because ShowPetStar reads m_CurData.
 */
using UnityEngine;
using GameMessgeHandle;
using GameLogical;
using common;
using AppUtility;


public class PetReward : SignInItemReward
{
    public PetReward()
        : base()
    {

    }

    public override void ShowItem(RewardDto data)
    {
        // Pet cells set the base class's m_powerx to 53 before any drawing.
        m_powerx = 53;
        m_CurData = data;
        UIAtlas uiAtlas;
        string name;
        gameGlobal.g_IconData.GetData(IconType.Pet, data.param, out uiAtlas, out name);
        PetMoudleData petData = Singleton<fileMgr>.GetInstance().GetData(data.param, CsvType.CSV_TYPE_PET) as PetMoudleData;
        m_day.text = data.day.ToString() + gameGlobal.GetStr(64);

        // The +5 here and the -5 below are added to the current positions, so every call to
        // ShowItem on the same cell moves the labels again.
        m_day.transform.localPosition = new Vector3(m_day.transform.localPosition.x, m_day.transform.localPosition.y + 5, m_day.transform.localPosition.z);
        m_Cout.text = petData.name;
        m_Cout.transform.localPosition = new Vector3(m_Cout.transform.localPosition.x, m_Cout.transform.localPosition.y - 5, m_Cout.transform.localPosition.z);
        m_icon.atlas = uiAtlas;
        m_icon.spriteName = name;
        m_icon.width = 90;
        m_icon.height = 90;
        m_icon.transform.localPosition = new Vector3(m_icon.transform.localPosition.x, m_icon.transform.localPosition.y,-0.1f);
        // signBack is fetched three times by name; it moves down 5 like the name label and has its
        // z set to 0.
        m_Item.FindChild("signBack").localPosition = new Vector3(m_Item.FindChild("signBack").localPosition.x, m_Item.FindChild("signBack").localPosition.y - 5, 0);
        m_Item.FindChild("ItemBack").GetComponent<UISprite>().width = 104;
        m_Item.FindChild("ItemBack").GetComponent<UISprite>().height = 104;
        // Unlike the item and stone cells, pet cells never switch on m_full; only the flag
        // reflects a claimed day.
        if (GameDataCenter.GetInstance().signIn.checkDay > data.day)
        {
            m_flag.gameObject.SetActive(true);
        }
        else
        {
            m_flag.gameObject.SetActive(false);
        }
        ShowPetStar();
    }
    /// <summary>
    /// 显示等级头像
    /// </summary>
    private void ShowPetStar()
    {
       
        // Reads the pet row again through m_CurData.param, which ShowItem sets before calling
        // here.
        PetMoudleData petData = Singleton<fileMgr>.GetInstance().GetData(m_CurData.param, CsvType.CSV_TYPE_PET) as PetMoudleData;
        // Even quality lays out grades 2 and 4, and odd quality lays out grades 1, 3 and 5. Any
        // other grade still gets its stars, but they stay where NGUITools.AddSprite places them.
        if (petData.quality % 2 == 0)
        {
            for (int i = 0; i < petData.grade; i++)
            {
                // Each star is a new sprite under the Flag child and none are removed, so repeated
                // calls stack more stars.
                UISprite sp = NGUITools.AddSprite(m_Item.FindChild("Flag").gameObject, m_atlas, "star");
                sp.depth = 7;
                sp.width = 30;
                sp.height = 30;
                // Stars sit 20 units apart at y 40, centred on x 0: grade 2 gives x -10 and 10,
                // and grade 4 gives -30, -10, 10 and 30.
                if (petData.grade == 2)
                {
                    switch (i)
                    {
                        case 0:
                            sp.transform.localPosition = new Vector3(-10, 40, 0);
                            break;
                        case 1:
                            sp.transform.localPosition = new Vector3(10, 40, 0);
                            break;
                    }
                }
                else if (petData.grade == 4)
                {
                    switch (i)
                    {
                        case 0:
                            sp.transform.localPosition = new Vector3(-30, 40, 0);
                            break;
                        case 1:
                            sp.transform.localPosition = new Vector3(-10, 40, 0);
                            break;
                        case 2:
                            sp.transform.localPosition = new Vector3(10, 40, 0);
                            break;
                        case 3:
                            sp.transform.localPosition = new Vector3(30, 40, 0);
                            break;
                    }
                }
            }
        }
        else
        {
            for (int j = 0; j < petData.grade; j++)
            {
                UISprite sp = NGUITools.AddSprite(m_Item.FindChild("Flag").gameObject, m_atlas, "star");
                sp.depth = 7;
                sp.width = 30;
                sp.height = 30;
                // Grade 1 sits at x 0, grade 3 gives x -20, 0 and 20, and grade 5 gives -40 to 40
                // in steps of 20.
                if (petData.grade == 1)
                {
                    switch (j)
                    {
                        case 0:
                            sp.transform.localPosition = new Vector3(0, 40, 0);
                            break;
                    }
                }
                else if (petData.grade == 3)
                {
                    switch (j)
                    {
                        case 0:
                            sp.transform.localPosition = new Vector3(-20, 40, 0);
                            break;
                        case 1:
                            sp.transform.localPosition = new Vector3(0, 40, 0);
                            break;
                        case 2:
                            sp.transform.localPosition = new Vector3(20, 40, 0);
                            break;
                    }
                }
                else if (petData.grade == 5)
                {
                    switch (j)
                    {
                        case 0:
                            sp.transform.localPosition = new Vector3(-40, 40, 0);
                            break;
                        case 1:
                            sp.transform.localPosition = new Vector3(-20, 40, 0);
                            break;
                        case 2:
                            sp.transform.localPosition = new Vector3(0, 40, 0);
                            break;
                        case 3:
                            sp.transform.localPosition = new Vector3(20, 40, 0);
                            break;
                        case 4:
                            sp.transform.localPosition = new Vector3(40, 40, 0);
                            break;
                    }
                }
            }

        }
    }
}
