/*
 * show looks up the current map's name in the level table, sets the label and activates the
 * object. Update counts up while a map effect is held. After m_showTime it hides the label, starts
 * the camera move if this is a first entry, and drops the effect so this happens only once.
 */
using UnityEngine;
using GameLogical;
using common;

/// <summary>
/// 进入地图时显示地图名，显示一段时间后消失；第一次进入时接着播放地图镜头动画
/// </summary>
public class LevelNameAni : MonoBehaviour
{
    //地图名显示时间（秒）
    public float m_showTime = 2f;

    private MapEffect2 m_mapEffect;
    private int m_isFirstEnter;
    private float m_time;

    /// <summary>
    /// 显示地图名
    /// </summary>
    /// <param name="mapEffect">地图镜头动画</param>
    /// <param name="isFirstEnter">是否第一次进入该地图</param>
    public void show(MapEffect2 mapEffect, int isFirstEnter)
    {
        m_mapEffect = mapEffect;
        m_isFirstEnter = isFirstEnter;
        m_time = 0f;

        LevelMoudleData data = AppUtility.Singleton<fileMgr>.GetInstance().GetData(AppUtility.Singleton<GameDataCenter>.GetInstance().curMap.ID, CsvType.CSV_TYPE_LEVEL) as LevelMoudleData;
        // If the level config is missing, the label keeps its previous text.
        if (data != null)
        {
            transform.FindChild("Label").GetComponent<UILabel>().text = data.name;
        }
        gameObject.SetActive(true);
    }

    void Update()
    {
        // Passing a null mapEffect to show means the label never hides by itself.
        if (m_mapEffect == null)
        {
            return;
        }
        m_time += Time.deltaTime;
        if (m_time >= m_showTime)
        {
            gameObject.SetActive(false);
            if (m_isFirstEnter != 0)
            {
                m_mapEffect.CameraMOve(true);
            }
            m_mapEffect = null;
        }
    }
}
