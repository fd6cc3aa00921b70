/*
 * Handles a tap on one world-map entry. It records the tapped entry's one-based number on the map
 * screen and attaches a click effect. It then asks the server for that map's level points, stores
 * the chosen map in GameDataCenter and plays the click sound.
 */
using UnityEngine;

using GameLogical;
using GameMessgeHandle;
using GameLogical.GameLevel;
using MGResouce;
using MuscClip;

    public class MapButton : MonoBehaviour
    {
        public int index;
        public void OnClick()
        {

            // One-based: index 2 sets m_index 3, which UIMap.DeleteEffect uses to find
            // Panel/MapButton3/Effect.
            gameGlobal.g_mapUI.m_index = index + 1;

            //地图点击特效
            GameObject goEffect1 = RescourseMgr.GetInstance().GetGameObjectResource("upgrade-effect3");
            GameObject goEffect2 = UnityEngine.Object.Instantiate(goEffect1) as GameObject;
            goEffect2.transform.parent = this.transform;
            goEffect2.transform.localPosition = new Vector3(-17, -100, -2);
            goEffect2.transform.localScale = new Vector3(1, 1, 1);
            goEffect2.transform.FindChild("creature").GetComponent<Animation>().Play("effect");
            // The name "Effect" is what UIMap.DeleteEffect searches for when removing it.
            goEffect2.name = "Effect";


            GameLogical.GameLevel.MapShow message = new GameLogical.GameLevel.MapShow();

            message.mapId = AppUtility.Singleton<GameDataCenter>.GetInstance().mapList[index].ID;
            AppUtility.Singleton<GameDataCenter>.GetInstance().g_iLevelPointIndex = index;  //存储当前地图碉堡索引

            //发送消息
            main.SendNetMessage(LevelMessageRegister.POIN_SHOW, message.structToDic());

            AppUtility.Singleton<GameDataCenter>.GetInstance().curMap = AppUtility.Singleton<GameDataCenter>.GetInstance().mapList[index];
            AppUtility.Singleton<GameDataCenter>.GetInstance().ShowLevelPointType = 0;

			AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips( MusicClipMgr.MusicType.ClickButtonSound );
            gameGlobal.ClickEffect(gameObject);

        }
    }
