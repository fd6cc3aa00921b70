/*
 * Static display helpers: a quality colour table of NGUI colour tags, a profession-name table
 * filled from the player config, and conversions of millisecond durations and server timestamps
 * into display strings or a DateTime. SetStringData must run after the config data is loaded and
 * before professionString is indexed, since the table starts empty.
 */
using System;
using AppUtility;
using common;
using GameLogical;

/// <summary>
/// 界面公用：品质颜色、职业名、时间显示
/// </summary>
public class UICommon
{
    /// <summary>
    /// 品质（星级）颜色，下标为品质-1：白、绿、蓝、紫、橙
    /// </summary>
    public static string[] colorString = new string[] { "[ffffff]", "[00ff00]", "[3399ff]", "[9900ff]", "[ff6600]" };

    /// <summary>
    /// 职业名，下标为职业ID，由 SetStringData 从角色表读入
    /// </summary>
    public static string[] professionString = new string[0];

    /// <summary>
    /// 配置表加载完后设置界面用到的文字
    /// </summary>
    public static void SetStringData()
    {
        // The first pass finds the largest profession ID so the array can be indexed directly by
        // ID. For example, IDs 1 and 3 give a length-4 array in which slots 0 and 2 stay empty.
        int max = 0;
        foreach (BassStruct data in Singleton<fileMgr>.GetInstance().playerCsvData.dataDic.Values)
        {
            PlayerMoudleData player = data as PlayerMoudleData;
            if (player != null && player.professionID > max)
            {
                max = player.professionID;
            }
        }
        // max starts at 0, so the array has at least one slot even when no rows are found.
        professionString = new string[max + 1];
        for (int i = 0; i < professionString.Length; i++)
        {
            professionString[i] = string.Empty;
        }
        foreach (BassStruct data in Singleton<fileMgr>.GetInstance().playerCsvData.dataDic.Values)
        {
            PlayerMoudleData player = data as PlayerMoudleData;
            // Negative IDs are skipped, and when several rows share an ID the last one read wins.
            if (player != null && player.professionID >= 0)
            {
                professionString[player.professionID] = player.professionName;
            }
        }
    }

    /// <summary>
    /// 把毫秒时长拆成天、时、分、秒（时分秒补足两位）
    /// </summary>
    public static void TimeToDataFont(long time, out string day, out string hour, out string min, out string second)
    {
        // Example: 90061000 ms is 90061 s, giving day 1, hour 01, min 01 and second 01.
        long totalSecond = time / 1000;
        day = (totalSecond / 86400).ToString();
        hour = (totalSecond % 86400 / 3600).ToString("00");
        min = (totalSecond % 3600 / 60).ToString("00");
        second = (totalSecond % 60).ToString("00");
    }

    /// <summary>
    /// 毫秒时长显示为 时:分:秒，超过一天的算进小时
    /// </summary>
    public static string TimeToDateFont(long time)
    {
        long totalSecond = time / 1000;
        // Hours are not reduced modulo a day, so 90061000 ms shows 25:01:01, and more than 99
        // hours prints three or more digits.
        return (totalSecond / 3600).ToString("00") + ":" + (totalSecond % 3600 / 60).ToString("00") + ":" + (totalSecond % 60).ToString("00");
    }

    /// <summary>
    /// 服务器时间（1970年起的毫秒数）转为日期
    /// </summary>
    public static DateTime GetDateTime(long time)
    {
        // Milliseconds are truncated to whole seconds and then added as ticks to the epoch base.
        // The result has DateTimeKind Unspecified, with no time-zone shift applied.
        return new DateTime(time / 1000 * TimeSpan.TicksPerSecond + new DateTime(1970, 1, 1).Ticks);
    }
}
