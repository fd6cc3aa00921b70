/*
 * Builds the world map screen and runs its scrolling system broadcast. When the new-player guide
 * is active, show reports the visit to it, then hides achievement tips. It walks
 * GameDataCenter.mapList in order and pairs entry i with the child MapButton(i+1) under Panel.
 * Position creates that entry's MapItem and click hooks, and then the item is refreshed. Clicks on
 * an entry's sub-buttons are forwarded to the MapButton on that entry. AddBroadCast and Reset work
 * as a queue over systemChatList guarded by isChatint, so only one message plays at a time, and
 * its text is decorated by ShowStrExpression for emoticons and ShowStrGood for item and pet links.
 */
using System;
using System.Collections.Generic;
using MGResouce;
using GameLogical;
using UnityEngine;
using GameLogical.GameLevel;
using GameMessgeHandle;
using GameLogical.Guide;
using common;
using MuscClip;

    public class UIMap : UIBass
    {
        public GameObject Panel;
        /// <summary>
        /// Kept in step with mapList; Position appends entries in order, so mapItem[i] belongs to
        /// MapButton(i+1).
        /// </summary>
        private List<MapItem> mapItem;
        public bool m_isPlayLevelName = false;
		/// <summary>
		/// One-based number of the last tapped map, set by MapButton.OnClick.
		/// </summary>
		public int m_index=0;

        public UIMap()
        {

        }
        public void Init()
        {
            mapItem = new List<MapItem>();
        }

        public override void LoadObject()
        {
            gameObject.SetActive(false);
            base.LoadObject();
            // Init must run before show, because show and Position index into mapItem.
            Init();
            show();
        }

        public override void show()
        {
            if (NewPlayerGuide.isGuide)
            {

                //测试完成点击世界地图
                GuideCheckMessage message3 = new GuideCheckMessage();

                AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(message3);

            }
            if (gameGlobal.g_AchieveTips != null)
            {
                gameGlobal.g_AchieveTips.hide();
            }
            m_isPlayLevelName = true;
            base.show();

			// Map i is found by the name MapButton(i+1), so Panel needs a child for every entry;
			// with three maps the loop uses MapButton1 to MapButton3.
			List<MapDto> dataList = AppUtility.Singleton<GameDataCenter>.GetInstance().mapList;//碉堡数量

			for (int i=0;i < dataList.Count ; i++)
			{
				string str = "MapButton" + (i+1);
				Transform temp = Panel.transform.FindChild(str);
				// Must run before mapItem[i] is read, because on the first show it is what creates
				// that item.
				Position(i,temp);
				str = "worldmap-" + (i+1);
				mapItem[i].Update(dataList[i],str);
                MapButton button = temp.GetComponent(str) as MapButton;
			}


            AddBroadCast();
        }



        public override void hide()
        {
            BundleMgr.Instance.UnloadBundle("MapUI", "MapUI");
            base.hide();
        }

        /// <summary>
        /// Handles indexes 0 to 9. Each case adds a MapItem only while the list holds fewer than
        /// i+1 items, so the first show creates the item and wires onClick on every child of the
        /// entry's GameObject node. Later shows reuse the item without adding duplicate handlers.
        /// An index above 9 adds nothing.
        /// </summary>
        public void Position(int i, Transform trans)
        {
            Transform MapBtn = trans.FindChild("GameObject");

            switch (i)
            {
                case 0:

                    if (mapItem.Count < 1)
                    {
                        mapItem.Add(new MapItem(trans));

                        for (int j = 0; j < MapBtn.GetChildCount(); j++)
                        {
                            UIEventListener.Get(MapBtn.GetChild(j).gameObject).onClick += MapOnClick;
                        }
                    }

                    break;
                case 1:
                    if (mapItem.Count < 2)
                    {
                        mapItem.Add(new MapItem(trans));
                        for (int j = 0; j < MapBtn.GetChildCount(); j++)
                        {
                            UIEventListener.Get(MapBtn.GetChild(j).gameObject).onClick += MapOnClick;
                        }
                    }
                    break;
                case 2:
                    if (mapItem.Count < 3)
                    {
                        mapItem.Add(new MapItem(trans));
                        for (int j = 0; j < MapBtn.GetChildCount(); j++)
                        {
                            UIEventListener.Get(MapBtn.GetChild(j).gameObject).onClick += MapOnClick;
                        }
                    }
                    break;
                case 3:
                    if (mapItem.Count < 4)
                    {
                        mapItem.Add(new MapItem(trans));
                        for (int j = 0; j < MapBtn.GetChildCount(); j++)
                        {
                            UIEventListener.Get(MapBtn.GetChild(j).gameObject).onClick += MapOnClick;
                        }
                    }
                    break;
                case 4:
                    if (mapItem.Count < 5)
                    {
                        mapItem.Add(new MapItem(trans));
                        for (int j = 0; j < MapBtn.GetChildCount(); j++)
                        {
                            UIEventListener.Get(MapBtn.GetChild(j).gameObject).onClick += MapOnClick;
                        }
                    }
                    break;
                case 5:
                    if (mapItem.Count < 6)
                    {
                        mapItem.Add(new MapItem(trans));
                        for (int j = 0; j < MapBtn.GetChildCount(); j++)
                        {
                            UIEventListener.Get(MapBtn.GetChild(j).gameObject).onClick += MapOnClick;
                        }
                    }
                    break;
                case 6:
                    if (mapItem.Count < 7)
                    {
                        mapItem.Add(new MapItem(trans));
                        for (int j = 0; j < MapBtn.GetChildCount(); j++)
                        {
                            UIEventListener.Get(MapBtn.GetChild(j).gameObject).onClick += MapOnClick;
                        }
                    }
                    break;
                case 7:
                    if (mapItem.Count < 8)
                    {
                        mapItem.Add(new MapItem(trans));
                        for (int j = 0; j < MapBtn.GetChildCount(); j++)
                        {
                            UIEventListener.Get(MapBtn.GetChild(j).gameObject).onClick += MapOnClick;
                        }
                    }
                    break;
                case 8:
                    if (mapItem.Count < 9)
                    {
                        mapItem.Add(new MapItem(trans));
                        for (int j = 0; j < MapBtn.GetChildCount(); j++)
                        {
                            UIEventListener.Get(MapBtn.GetChild(j).gameObject).onClick += MapOnClick;
                        }
                    }
                    break;
                case 9:
                    if (mapItem.Count < 10)
                    {
                        mapItem.Add(new MapItem(trans));
                        for (int j = 0; j < MapBtn.GetChildCount(); j++)
                        {
                            UIEventListener.Get(MapBtn.GetChild(j).gameObject).onClick += MapOnClick;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Sub-buttons sit two levels below the entry, under its GameObject child, so go's
        /// grandparent is the entry that carries MapButton.
        /// </summary>
        public void MapOnClick(GameObject go)
        {
            go.transform.parent.parent.GetComponent<MapButton>().OnClick();
        }

        public void ReSet()
        {

        }

        public void Update()
        {
            gameGlobal.ExitToMainPage(this);
        }

        /// <summary>
        /// Removes the click effect MapButton attached to the entry numbered m_index, if it is
        /// still there.
        /// </summary>
        public void DeleteEffect()
        {
            if (transform.FindChild("Panel/MapButton" + m_index + "/Effect") != null)
            {
                UnityEngine.Object.Destroy(transform.FindChild("Panel/MapButton" + m_index + "/Effect").gameObject);
            }
        }

        /// <summary>
        /// Returns without change when the queue is empty or a message is already running.
        /// Otherwise it sets isChatint, takes the head message off systemChatList and shows it
        /// before playing the broadcast tween.
        /// </summary>
        public void AddBroadCast()
        {
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().systemChatList.Count <= 0)
            {
                Debug.Log("No chatDto");
                return;
            }

            if (isChatint == true)
            {
                Debug.Log("isChatint");
                return;
            }
            isChatint = true;

            ChatDto chatdto = AppUtility.Singleton<GameDataCenter>.GetInstance().systemChatList[0];
            AppUtility.Singleton<GameDataCenter>.GetInstance().systemChatList.Remove(chatdto);
                Transform broadItem1 = transform.FindChild("Panel/Input/broadCast/broadItem1");
                broadItem1.gameObject.SetActive(true);
                broadItem1.transform.FindChild("Button").gameObject.SetActive(true);
                broadItem1.transform.FindChild("Button/Background").gameObject.SetActive(false);
                transform.FindChild("Panel/Input/broadCast/blink").gameObject.SetActive(true);
                broadItem1.localPosition = new Vector3(501.9386f, -197f, -1);
                UILabel broadCast = broadItem1.transform.FindChild("Label").GetComponent<UILabel>();
                // Sender name and content get separate NGUI color tags; ShowStrExpression and
                // ShowStrGood may replace this text afterwards.
                broadCast.text = "[ff66ff]" + chatdto.senderName;
                broadCast.text += "   [ffffff]" + chatdto.content;
                broadCast.transform.localPosition = new Vector3(broadCast.transform.localPosition.x, 195, -5);
                // Emoticon objects from the previous message are children of broadItem1 whose
                // names contain "_000"; they are destroyed before new ones are placed.
                for (int i = 0; i < broadItem1.transform.GetChildCount(); i++)
                {
                    if (broadItem1.transform.GetChild(i).name.IndexOf("_000") != -1)
                    {
                        UnityEngine.Object.Destroy(broadItem1.transform.GetChild(i).gameObject);
                    }
                }

                ShowStrExpression(broadCast, chatdto.content, true);

                ShowStrGood(broadCast, chatdto.content);

                iTweenEvent.GetEvent(transform.FindChild("Panel/Input/broadCast/broadItem1").gameObject, "broadcast").Play();

        }

        /// <summary>
        /// True while a broadcast is showing, which stops AddBroadCast from starting another.
        /// </summary>
        bool isChatint = false;

        /// <summary>
        /// The only place in this class that clears isChatint; it then starts the next queued
        /// message, or blanks the label and hides the blink marker when none is left.
        /// </summary>
        void Reset()
        {
            isChatint = false;
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().systemChatList.Count > 0)
                AddBroadCast();
            else
            {
                transform.FindChild("Panel/Input/broadCast/broadItem1/Label").GetComponent<UILabel>().text = string.Empty;
                transform.FindChild("Panel/Input/broadCast/blink").gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Rebuilds the label text so each five-character emoticon code starting with "_000"
        /// becomes a run of spaces, with the matching resource object instantiated beside the label
        /// in its parent. For "hi_0001there" the text becomes two spaces, "hi", eight spaces and
        /// "there", and one object loaded as "_0001" is placed after "hi". Text with no code is
        /// left as it was.
        /// </summary>
        private void ShowStrExpression(UILabel label, string str, bool isBroad)
        {
            Vector3 targetPos = label.transform.localPosition;
            int indexExp = str.IndexOf("_000");
            if (indexExp == -1)
            {
                return;
            }
            label.text = "  ";
            while (indexExp >= 0)
            {

                label.text += str.Substring(0, indexExp);

                // lineWidth is set to 0 while measuring so label.width reports the unwrapped
                // width, then restored.
                int SelLineWidth = label.lineWidth;
                label.lineWidth = 0;

                targetPos = label.transform.localPosition;

                if (label.text != string.Empty)
                {
                    targetPos += new Vector3(label.width + 18, 0, 0);
                    float width = targetPos.x - label.transform.localPosition.x;
                    // If the emoticon would pass the line width it moves down a line: with
                    // lineWidth 300 and an offset of 338 it lands 38 + 5 units right of the
                    // label's x, one line height lower.
                    if (width > SelLineWidth)
                    {
                        float posx = targetPos.x - SelLineWidth;
                        targetPos = new Vector3(posx + 5, targetPos.y - label.relativeSize.y * label.transform.localScale.y, 0);
                    }
                }
                else
                {
                    targetPos += new Vector3(18, 0, 0);
                }

                label.lineWidth = SelLineWidth;
                GameObject go = gameGlobal.g_rescoureMgr.GetGameObjectResource(str.Substring(indexExp, 5));
                GameObject goExp = UnityEngine.Object.Instantiate(go) as GameObject;
                goExp.transform.parent = label.transform.parent;

                if (isBroad == true)
                {
                    // Broadcast emoticons are shrunk to a tenth, raised 4 units and moved 1 unit
                    // along negative z; others keep full scale at the computed spot.
                    goExp.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                    goExp.transform.localPosition = targetPos + new Vector3(0,4,-1);
                }
                else
                {
                    goExp.transform.localScale = new Vector3(1f, 1f, 1f);
                    goExp.transform.localPosition = targetPos;
                }
                // Eight spaces hold room in the text where the emoticon object sits.
                label.text += "        ";
                // Drops the text up to and including the code, so the next search starts after it;
                // once no code remains, the rest is appended.
                str = str.Remove(0, indexExp + 5);

                indexExp = str.IndexOf("_000");
                if (indexExp == -1)
                    label.text += str;

            }
        }

        /// <summary>
        /// Only content that starts with "/00" is changed. "/001" plus an item id or "/002" plus a
        /// pet id replaces the whole label text with two spaces, a color tag chosen by quality or
        /// grade, and the name from the CSV data. For "/00112" the id is 12, and quality 1 picks
        /// colorString[0].
        /// </summary>
        private void ShowStrGood(UILabel label, string str)
        {
            if (str.IndexOf("/00") == 0)
            {
                if (str.Substring(0, 4) == "/001")
                {
                    str = str.Remove(0, 4);
                    // int.Parse throws a FormatException if anything other than an integer follows
                    // the four-character prefix.
                    ItemMoudleData itemData = AppUtility.Singleton<fileMgr>.GetInstance().GetData(int.Parse(str),
                                                                                        CsvType.CSV_TYPE_ITEM) as ItemMoudleData;
                    label.text = "  " + (UICommon.colorString[(int)(itemData.quality - 1)] + itemData.name);

                }
                else if (str.Substring(0, 4) == "/002")
                {
                    str = str.Remove(0, 4);
                    PetMoudleData petData = AppUtility.Singleton<fileMgr>.GetInstance().GetData(int.Parse(str),
                                                                                        CsvType.CSV_TYPE_PET) as PetMoudleData;
                    label.text = "  " + (UICommon.colorString[(int)(petData.grade - 1)] + petData.name);
                    BoxCollider boxBtn = label.gameObject.AddComponent<BoxCollider>();
                }
            }
        }

 
    }
