/*
 * Plain data holder for one plan entry: ids, a need array, progress, reward id and num, a got flag
 * and two descriptions.
 */
#pragma warning disable 0108
namespace com.game.module.InvestPlan{
	using LitJson;
	using SysInvestmentVo=com.game.data.SysInvestmentVo;

	public class PlanVo{
		public ushort planId;

		public int[] need;

		public int plan;

		public uint rewardId;

		public uint num;

		public byte hasGet;

		public string des_a;

		public string des_b;

		public PlanVo(){
		}
	}
}
