/*
 * Wraps one map entry's transform and redraws it from a MapDto: the completion percentage, the
 * level requirement, and whether the entry looks unlocked or locked. The constructor caches the
 * labels and the box child once, so every child path it looks up must exist under the entry.
 * SetGray works on the parent instead and dims every sibling entry except the chosen one.
 */
using UnityEngine;
using GameLogical.GameLevel;
using GameLogical;

    public class MapItem : UIParent
    {
        private UILabel Level;
        private UILabel Level1;
        private UILabel Complete;
        private Transform Box;
        private Transform m_parent;



        public MapItem(Transform parent)
            : base(parent.gameObject)
        {
            Level = parent.FindChild("Detail/Lv").GetComponent<UILabel>();
            Level1 = parent.FindChild("Lv1").GetComponent<UILabel>();
            Complete = parent.FindChild("Detail/Label").GetComponent<UILabel>();
            Box = parent.FindChild("GameObject");
            m_parent = parent;
        }

        public void Update(MapDto mapDto, string name)
        {
            // completeRate is a fraction: 0.456 becomes 45.6, and the "0" format rounds it to
            // "46%".
            Complete.text = (mapDto.completeRate * 100.0d).ToString("0") + "%";
            Complete.effectColor = new Color(0.2f,0,0,1);

            // isLock 0 means unlocked: the "Lv" sprite, the Detail panel and the Level label show
            // and Level1 is hidden. Any other value uses the "Lv-hui" sprite, hides Box and
            // Detail, and shows the requirement in Level1 instead.
            if (mapDto.isLock == 0)
            {
                m_parent.FindChild("Sprite").GetComponent<UISprite>().spriteName = "Lv";
                // On the first opening the unlock effect is played and Detail shown, but Box is
                // not activated on this path.
                if (mapDto.firstOpen == 1)
                {
                    //地图解锁
                    GameObject goEffect1 = gameGlobal.g_rescoureMgr.GetGameObjectResource("upgrade-effect3");
                    GameObject goEffect2 = UnityEngine.Object.Instantiate(goEffect1) as GameObject;
                    goEffect2.transform.parent = m_parent;
                    goEffect2.transform.localPosition = new Vector3(-17, -100, -2);
                    goEffect2.transform.localScale = new Vector3(1, 1, 1);
                    goEffect2.transform.FindChild("creature").gameObject.animation.Play("effect");

                    m_parent.transform.FindChild("Detail").gameObject.SetActive(true);
                }
                else
                {
                    Box.gameObject.SetActive(true);
                    m_parent.transform.FindChild("Detail").gameObject.SetActive(true);
                }
                Level1.gameObject.SetActive(false);
                Level.gameObject.SetActive(true);

                Level.text = mapDto.lvLimit.ToString();
            }
            else
            {
                m_parent.FindChild("Sprite").GetComponent<UISprite>().spriteName = "Lv-hui";
                Box.gameObject.SetActive(false);
                m_parent.transform.FindChild("Detail").gameObject.SetActive(false);

                Level.gameObject.SetActive(false);
                Level1.gameObject.SetActive(true);

                Level1.text = mapDto.lvLimit.ToString();
            }
        }


        /// <summary>
        /// Siblings are compared by name, so a sibling whose name equals go's is left untinted;
        /// every other sibling must have all four child paths, or the GetComponent call on a null
        /// child throws.
        /// </summary>
        public void SetGray(GameObject go)
        {
            for (int i = 0; i < go.transform.parent.GetChildCount(); i++)
            {
                if (go.name != go.transform.parent.GetChild(i).name)
                {
                    go.transform.parent.GetChild(i).FindChild("Background").GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f, 1);
                    go.transform.parent.GetChild(i).FindChild("Detail/Lv").GetComponent<UILabel>().color = new Color(0.5f, 0.5f, 0.5f, 1);
                    go.transform.parent.GetChild(i).FindChild("Detail/Sprite (Lv)").GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f, 1);
                    go.transform.parent.GetChild(i).FindChild("Detail/Sprite (UI_jinruditu_02)").GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f, 1);
                }
            }
        }
    }
