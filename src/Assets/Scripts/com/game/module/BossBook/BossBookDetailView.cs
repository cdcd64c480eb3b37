/*
 * Opened with a handbook VO, it lists one row per boss card id in vo.vo.boss_card. Each row's
 * BossBookDetailItem is given that id and BossBookMode's current handbooks, and the grid is
 * re-laid out afterwards. The view is destroyed on close, so rows are rebuilt on each open.
 */
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.BossBook
{
	/// <summary>
	/// The bosses of a handbook card type, one BossBookDetailItem each (its card level, attribute,
	/// fragments and upgrade button), from the handbook the server sent.
	/// </summary>
	public class BossBookDetailView : BaseView<BossBookDetailView>
	{
		private BossBookVO vo;
		private UIGrid grid;
		private GameObject item;

		public override string url { get { return "UI/BossBook/BossBookDetailView.assetbundle"; } }
		public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
		public override bool isDestroy { get { return true; } }

		public void OpenView(BossBookVO vo)
		{
			this.vo = vo;
			base.OpenView();
		}

		protected override void Init()
		{
			grid = FindInChild<UIGrid>("list/grid");
			// The template row stays hidden; it only serves as the source for clones.
			item = FindChild("list/grid/item");
			item.SetActive(false);
			FindInChild<Button>("btn_close").onClick = delegate(GameObject go) { CloseView(); };
		}

		protected override void HandleAfterOpenView()
		{
			uint[] bosses = vo.vo.boss_card;
			for (int i = 0; i < bosses.Length; i++)
			{
				// Rows are named by their index ("0", "1", …), so a row found under that name is
				// reused instead of cloned again.
				GameObject row = NGUITools.FindChild(grid.gameObject, i.ToString());
				if (row == null)
				{
					row = NGUITools.AddChild(grid.gameObject, item);
					row.name = i.ToString();
				}
				row.SetActive(true);
				// AddMissingComponent adds the item script only once per row; later opens reuse
				// it.
				row.AddMissingComponent<BossBookDetailItem>().UpdateView(bosses[i], Singleton<BossBookMode>.Instance.nowBossBooks);
			}
			// Reposition runs after every row is active, so the grid spaces all of them.
			grid.Reposition();
		}
	}
}
