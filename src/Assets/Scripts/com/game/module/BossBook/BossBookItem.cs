using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.BossBook
{
	/// <summary>
	/// A row of the boss handbook: a card type's name and the card levels gathered of how many; a
	/// click opens the type's bosses.
	/// </summary>
	public class BossBookItem : MonoBehaviour
	{
		private BossBookVO vo;

		public void SetVo(BossBookVO vo, int index)
		{
			this.vo = vo;
			NGUITools.FindInChild<UILabel>(gameObject, "name").text = vo.vo.name;
			NGUITools.FindInChild<UILabel>(gameObject, "progress").text = vo.cur + "/" + vo.total;
		}

		private void OnClick()
		{
			if (vo != null)
			{
				Singleton<BossBookDetailView>.Instance.OpenView(vo);
			}
		}
	}
}
