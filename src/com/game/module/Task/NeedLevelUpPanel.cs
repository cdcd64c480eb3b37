/*
 * Shows a panel of upgrade routes, sorted with SortUtils. Each row shows stars, a name and a
 * required level, which is red when it is above the player's level, plus a go button. The go
 * button opens that route's panel and closes this one. ShowPanel stores the needed level before
 * OpenView, and Init reads it for the header text. The first time the panel opens, guide script 42
 * starts, and a local bool records that it has run.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.RoleReborn;
using com.game.utils;
using com.game.Public.LocalVar;
using com.game.vo;
using com.elrinia.bases.controller;
using com.elrinia.bases.display.controler;
using System;
using System.Collections.Generic;
using com.game.module.Guide;
using UnityEngine;

namespace com.game.module.Task
{
	public class NeedLevelUpPanel : BaseView<NeedLevelUpPanel>
	{
		public override string url
		{
			get
			{
				return "UI/LevelUp/NeedLevelUpPanel.assetbundle";
			}
		}

		public override bool IsShowMoney
		{
			get
			{
				return true;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		public override void CloseView()
		{
			base.CloseView();
		}

		protected override void Init()
		{
			// Builds one row for every SysUpgrade entry.
			List<SysUpgrade> dataListByType = BaseDataMgr.instance.GetDataListByType<SysUpgrade>();
			dataListByType.Sort(new Comparison<SysUpgrade>(SortUtils.SortListSysUpgrade));
			base.FindInChild<Button>("btn_close").onClick = delegate (GameObject e)
			{
				this.CloseView();
			};
			this.grid = base.FindInChild<UIGrid>("main/grid");
			this.itemTemp = base.FindChild("main/grid/item");
			// Only the clones are activated, so the hidden template never shows as a row.
			this.itemTemp.SetActive(false);
			UILabel uilabel = base.FindInChild<UILabel>("msg");
			// A needLv of 1000 or more shows a fixed message in place of the number.
			if (this.needLv >= 1000)
			{
				uilabel.text = LanguageManager.GetWord("NeedLevelUpPanel_200") + ColorConst.GreenText(LanguageManager.GetWord("NeedLevelUpPanel_300")) + "：";
			}
			else
			{
				uilabel.text = "[ff0000]" + this.needLv + LanguageManager.GetWord("NeedLevelUpPanel_100");
			}
			for (int i = 0; i < dataListByType.Count; i++)
			{
				SysUpgrade vo = dataListByType[i];
				int starCount = int.Parse(vo.star);
				GameObject gameObject = NGUITools.AddChild(this.grid.gameObject, this.itemTemp);
				gameObject.SetActive(true);
				for (int j = 1; j <= 5; j++)
				{
					// With a star value of 3, sprites 1 to 3 get star02 and sprites 4 and 5 get
					// star01.
					NGUITools.FindInChild<UISprite>(gameObject, "stars/" + j).spriteName = ((j <= starCount) ? "star02" : "star01");
				}
				NGUITools.FindInChild<UILabel>(gameObject, "name").text = vo.name;
				UILabel uilabel2 = NGUITools.FindInChild<UILabel>(gameObject, "lvl");
				// The level is looked up by the row's guild id and then passed through
				// RoleRebornMode to get the text that is shown.
				int openLevel = OpenLevelLimitManager.GetOpenLevel(vo.guild);
				string levelText = Singleton<RoleRebornMode>.Instance.GetShowLv(openLevel);
				if (openLevel > MeVo.instance.Level)
				{
					levelText = ColorConst.RedText(levelText);
				}
				else
				{
					levelText = ColorConst.Color1Text(levelText);
				}
				uilabel2.text = levelText;
				// vo is declared inside the loop, so each button opens its own row's panel.
				NGUITools.FindInChild<Button>(gameObject, "btn_go").onClick = delegate (GameObject e)
				{
					Singleton<CommonMode>.Instance.OpenPanel(vo.guild);
					this.CloseView();
				};
			}
			// Called once after all rows are added so the grid lays them out.
			this.grid.Reposition();
			this.GuideCheck();
		}

		/// <summary>
		/// Turns on half AI for the player's controller, and does nothing if the player, the
		/// controller or a MeAiController is missing.
		/// </summary>
		private void MoveEndCallBack(BaseControler controler)
		{
			MeAiController meAiController = null;
			if (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null)
			{
				meAiController = (AppMap.Instance.me.Controller.AiController as MeAiController);
			}
			if (meAiController != null)
			{
				meAiController.SetHalfAi(true);
			}
		}

		private void GuideCheck()
		{
			bool shownBefore = LocalVarManager.GetBool("NEED_LEVEL_UP_PANEL_OPEN");
			if (!shownBefore)
			{
				GuideScriptManager.Instance.BeginScript(42, 0f);
			}
			// The flag is set after the check, so script 42 starts only on the first opening.
			LocalVarManager.SetBool("NEED_LEVEL_UP_PANEL_OPEN", true);
		}

		public void ShowPanel(int needLv)
		{
			// Set before OpenView because Init reads needLv when it builds the header.
			this.needLv = needLv;
			base.OpenView();
		}

		private UILabel msg;

		private UIGrid grid;

		private GameObject itemTemp;

		private int needLv;
	}
}
