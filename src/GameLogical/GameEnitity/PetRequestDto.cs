/*
 * Request payloads for devouring, training and selling pets. None declares a constructor, so each
 * is created empty and filled by setting its fields; eatPetIds starts as an empty list.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 吞噬宠物请求
    /// </summary>
    public class PetEatDto : BassStruct
    {
        public string petId;
        public List<string> eatPetIds = new List<string>();
    }

    /// <summary>
    /// 宠物培养（洗属性）请求
    /// </summary>
    public class PetWashDto : BassStruct
    {
        public string petId;
    }

    /// <summary>
    /// 出售宠物请求
    /// </summary>
    public class PetSoldDto : BassStruct
    {
    }
}
