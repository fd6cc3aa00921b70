/*
 * Holds fight multipliers: 1.2 when countering, 0.9 when countered.
 */
namespace GameLogical.GameEnitity
{
	public class FightCommon
	{
		
		public static float REFRAIN_COEFFICIENT = 1.2f;  //克制系数

		public static float BE_REFRAIN_COEFFICIENT = 0.9f; //被克制系数
	}
	
}
