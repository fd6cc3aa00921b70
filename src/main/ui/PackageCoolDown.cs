using System.Collections.Generic;
using UnityEngine;
using GameLogical;
class PackageCoolDown
{
   /// <summary>
   /// Created on first access and shared afterward; once Dispose clears it, the next access builds
   /// a fresh instance.
   /// </summary>
   public static PackageCoolDown packageCoolDown
   {
       get
       {
           if (currentInstance == null)
           {
               currentInstance = new PackageCoolDown();
           }
           return currentInstance;
       }
   }
   public  List<CoolDownData> coolDowndataList;
    static  PackageCoolDown currentInstance;
    /// <summary>
    /// Kept equal to the list size so Update can lower it while removing entries.
    /// </summary>
    int count = 0;//装备个数
    float cooltime=10;//装备cd
    public PackageCoolDown()
    {
        
        coolDowndataList = new List<CoolDownData>();
    }
    public void Add(GameLogical.ItemDto itemDto)
    {
        CoolDownData data = new CoolDownData();
        data.goodsId=itemDto.itemconfigId ;
        data.coolDownTime = cooltime;
        data.remainTime = cooltime;
        coolDowndataList.Add(data);
        count = coolDowndataList.Count;
    }
    /// <summary>
    /// Meant to run once per frame, subtracting that frame's Time.deltaTime from every entry.
    /// </summary>
    public void Update()
    {
        for (int i = 0; i < count; i++)
        {
            coolDowndataList[i].remainTime -= Time.deltaTime;
            if (coolDowndataList[i].remainTime <= 0)
            {
                // Removing shifts later entries down, so i and count step back; removing index 1
                // moves old index 2 to 1, which is checked next.
                coolDowndataList.RemoveAt(i);
                count--;
                i--;
            }
        }
    }
    public void Dispose()
    {
        coolDowndataList=null;
        if (currentInstance == this)
        {
            currentInstance = null;
        }
    }
        
}
