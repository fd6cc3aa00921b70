/*
 * Holds shared tuning numbers for monster and pet AI, such as the think interval, route count, and
 * spacing and attack distances.
 */
using GameEvent;
namespace GameLogical.GameEnitity
{
	public class AICommon{

		/// <summary>
		/// None of these are readonly, so any code can change a value for all AI at once.
		/// </summary>
		public static float AI_THINK_DELTA_TIME = 0.3f;  //更行AI思考的间隔时间

		public static float AI_MONSTER_COME_BACK_DISTANCE = 10f; //怪物自动回到应该呆的地方

		public static float AI_MONSTER_CHANGE_WAY_DISTANCE = 5f;  //怪物深度不同，避免掉入同一路线

		public static float AI_MONSTER_TEAM_GAP = 15f;  //怪物之间不会太近

		public static float AI_ATTACK_Y_GAP = 600f;     //怪物每间隔下列距离y,攻击角色都会变化

		public static float AI_ATTACK_X_GAP = 9f;  //x的攻击范围变化

		/// <summary>
		/// An integer count, unlike the float distances around it.
		/// </summary>
		public static int AI_MONSTER_WAY_NUM = 4;  //怪物一共多少路线

		public static float AI_PET_MOVE_MAX_X = 125f;  //比较角色与宠物的X差值，决定不想要瞬间移动

		public static float AI_MONSTER_ATTACK_CITY_GAP = 10f; //怪物设置攻击在城堡外面几米的地方

		public static float AI_MONSTER_BE_DRAW_DIS = 25f; //怪物开始攻击停止攻击

		public static float AI_MONSTER_MISPLACE = 2f;  //怪物朝左还是朝右随机

		public static float AI_MONSTER_Y_WAY = 10f;  //怪物，当他们y,变化超过不少时，说明y，变化太剧烈就当同一路线，不避免

		public static float AI_MONSTER_X_MISPLACE = 10f;  //攻击对象，随机性，不会超过10，让攻击对象变化

		public static float AI_MONSTER_X_ATTACK_NEAR = 15f;  //怪物，x都在攻击范围左右经常变化，增加差值


	}


}
