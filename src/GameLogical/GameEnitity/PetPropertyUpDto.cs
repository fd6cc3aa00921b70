/*
 * Carries the attribute gains from one pet training roll. PetShowChangeResultDto holds the result
 * of a pet's equipment change. Both fill through the inherited parseData.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 宠物培养本次增加的属性
    /// </summary>
    public class PetPropertyUpDto : BassStruct
    {
        public int curAddAttackTmp;
        public int curAddHpTmp;
        public int curAddSpellTmp;

        /// <summary>
        /// The parameterless constructor builds a gain record with all three values at 0.
        /// </summary>
        public PetPropertyUpDto()
        {
        }

        public PetPropertyUpDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }

    /// <summary>
    /// 宠物换装后的属性波动
    /// </summary>
    public class PetShowChangeResultDto : BassStruct
    {
        /// <summary>
        /// Declares no fields of its own, so only members inherited from BassStruct can hold parsed
        /// data.
        /// </summary>
        public PetShowChangeResultDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
