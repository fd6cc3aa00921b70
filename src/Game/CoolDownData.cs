/// <summary>
/// 背包中一件物品使用后的冷却
/// </summary>
public class CoolDownData
{
    public int goodsId;             //物品配置id
    public float coolDownTime;      //冷却总时间（秒）
    public float remainTime;        //剩余时间（秒）
}
