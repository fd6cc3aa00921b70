using UnityEngine;

/// <summary>
/// 挂在宠物格子上，记录格子对应的宠物（或物品）id
/// </summary>
public class SelectPet : MonoBehaviour
{
    public string m_Index;
}
