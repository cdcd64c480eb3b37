/*
 * Fills the skill panel for the player's own skills and sends their upgrade requests.
 * ResetSkillList pools one row per skill from SkillMode.CurrentSkills. Selecting a row leads to
 * UpdateSkillInfo, which writes the current and next-level attribute rows, the gold cost and the
 * button state. The click handlers check SkillViewLogic rules before asking SkillControl to learn
 * one skill, run its one-key variant, or raise all skills.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using Com.Game.Module.Role;

using Com.Game.Module.Guild;
using com.game.Public.Message;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.utils;

namespace com.game.module.SkillViewNew
{
	public class SkillViewNormal : SkillBaseView
	{
		public override void ResetSkillList()
		{
			btn_oneKeyUpGrade.SetActive(false);

			List<SysSkillBaseVo> list = Singleton<SkillMode>.Instance.CurrentSkills();
			
			SkillViewListItem item = null;
			// index counts only non-null skills, so skipped entries leave no gap in the pooled
			// rows; with the list a, null, b, skill b goes to pool slot 1.
			int index = 0;
			for (int i = 0; i < list.Count; ++i)
			{
				if (list[i] == null) { continue; }
				
				item = gr_skillList.GetPoolItem<SkillViewListItem> (index++);
				item.SetInfo(skillViewType, list[i]);
				CanUpgrade = CanUpgrade || item.CanUpGrade;

				item.OnClick = OnSelectSkillHandler;

			}
		}

		protected override void UpdateSkillInfo(object skillObj)
		{
			SysSkillBaseVo sVo = skillObj as SysSkillBaseVo;
			
			lab_skillName.text = string.Format("Lv.{0} {1}", sVo.skill_lvl, sVo.name);
			lab_skillDesc.text = sVo.desc;
			
			
			// Pooled rows are switched off before this skill's rows are fetched again from index
			// 0.
			this.gr_currAttr.SetItemListActive(false);
			
			
			int i = 0;
			UILabel lab1 = this.gr_currAttr.GetPoolItem<UILabel>(i++);
			UILabel lab2 = this.gr_currAttr.GetPoolItem<UILabel>(i++);
			UILabel lab3 = this.gr_currAttr.GetPoolItem<UILabel>(i++);
			
			lab1.text =  "[8b7560]" + LanguageManager.GetWord("SkillViewNormal_100") + ":  [-][5e4641]" + sVo.skill_lvl + "[-]";
			// cd is divided by 1000 before the S suffix, so 3000 shows as 3S.
			lab2.text =  "[8b7560]" + LanguageManager.GetWord("SkillViewNormal_200") + ":  [-][5e4641]" + sVo.cd/1000 + "S[-]";
			lab3.text =  "[8b7560]" + LanguageManager.GetWord("SkillViewNormal_300") + ":  [-][5e4641]" + sVo.need_value + "[-]";
			
			// With a buff, a fourth row shows the buff's name and value. Without one, two rows
			// show data_per and data_fixed instead.
			if (sVo.buff_id.Length > 0)
			{
				SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo((uint)sVo.buff_id[0], (uint)sVo.buff_id[1]);
				
				string value = buffVo.valueArray[2].ToString();
				// A non-zero valueArray[1] marks the value as a percentage stored in hundredths,
				// so 1500 becomes 15%. Otherwise valueArray[2] is shown as it is.
				if (buffVo.valueArray[1] != 0)
				{
					value = buffVo.valueArray[2]/100.0f + "%";
				}
				
				UILabel lab = this.gr_currAttr.GetPoolItem<UILabel>(i++);
				lab.text =  "[8b7560]" + buffVo.name + ":  [-][5e4641]" + value + "[-]";
				
			} 
			else 
			{
			UILabel labPer = this.gr_currAttr.GetPoolItem<UILabel>(i++);
			UILabel labFixed = this.gr_currAttr.GetPoolItem<UILabel>(i++);
			
			// data_per is also in hundredths, so 2500 shows as 25%.
			labPer.text =  "[8b7560]" + LanguageManager.GetWord("SkillViewNormal_400") + ":  [-][5e4641]" + sVo.data_per/100.0f + "%[-]";
			labFixed.text =  "[8b7560]" + LanguageManager.GetWord("SkillViewNormal_500") + ":  [-][5e4641]" + sVo.data_fixed + "[-]";
		}
			
			// A null next record means the skill is at its last level. The next grid then shows a
			// single max-level label and the cost panel is hidden.
			SysSkillBaseVo nextSVo = BaseDataMgr.instance.GetSysSkillBaseVo((uint)sVo.next);
			if (nextSVo != null)
			{
				this.gr_nextAttr.SetItemListActive(false);
				
				
				int j = 0;
				UILabel nextLab1 = this.gr_nextAttr.GetPoolItem<UILabel>(j++);
				UILabel nextLab2 = this.gr_nextAttr.GetPoolItem<UILabel>(j++);
				UILabel nextLab3 = this.gr_nextAttr.GetPoolItem<UILabel>(j++);
				
				nextLab1.text =  "[8b7560]" + LanguageManager.GetWord("SkillViewNormal_600") + ":  [-][5e4641]" + nextSVo.skill_lvl + "[-]";
				nextLab2.text =  "[8b7560]" + LanguageManager.GetWord("SkillViewNormal_700") + ":  [-][5e4641]" + nextSVo.cd/1000 + "S[-]";
				nextLab3.text =  "[8b7560]" + LanguageManager.GetWord("SkillViewNormal_800") + ":  [-][5e4641]" + nextSVo.need_value + "[-]";
				
				if (nextSVo.buff_id.Length > 0)
				{
					SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo((uint)nextSVo.buff_id[0], (uint)nextSVo.buff_id[1]);
					
					string value = buffVo.valueArray[2].ToString();
					if (buffVo.valueArray[1] != 0)
					{
						value = buffVo.valueArray[2]/100.0f + "%";
					}
					
					UILabel lab = this.gr_nextAttr.GetPoolItem<UILabel>(j++);
					lab.text =  "[8b7560]" + buffVo.name + ":  [-][5e4641]" + value + "[-]";
					
				} 
				else 
				{
				UILabel nextLabPer = this.gr_nextAttr.GetPoolItem<UILabel>(j++);
				UILabel nextLabFixed = this.gr_nextAttr.GetPoolItem<UILabel>(j++);
				
				nextLabPer.text =  "[8b7560]" + LanguageManager.GetWord("SkillViewNormal_900") + ":  [-][5e4641]" + nextSVo.data_per/100.0f + "%[-]";
				nextLabFixed.text =  "[8b7560]" + LanguageManager.GetWord("SkillViewNormal_1000") + ":  [-][5e4641]" + nextSVo.data_fixed + "[-]";
			}
			
			// The required level comes from the next record; the label is hidden further down when
			// there is none.
			this.lab_needLvl.text = "[8b7560]" + LanguageManager.GetWord("SkillViewNormal_1100") + ":  [-][5e4641]" + nextSVo.lvl + "[-]";
			
		}
		else 
		{
			this.gr_nextAttr.SetItemListActive(false);
			UILabel labMax = this.gr_nextAttr.GetPoolItem<UILabel>(0);
			labMax.text = LanguageManager.GetWord("SkillViewNormal_1200");
			costBG.SetActive(false);
		}
		
		// Both grids are repositioned after they are refilled, so the layout matches the rows
		// fetched for this skill.
		this.gr_currAttr.Reposition();
		this.gr_nextAttr.Reposition();
		
		
		if (null == this.spr_icon.GetComponent<ItemContainer>()) {
			this.spr_icon.gameObject.AddComponent<ItemContainer>().initContainer();
			
		}
			this.spr_icon.GetComponent<ItemContainer>().setGoods(900003,0,true);
			this.spr_icon.GetComponent<ItemContainer>().updateGoodsSprite(true);

			// The cost is drawn in red when gold is below beiley and in white otherwise.
			if (MeVo.instance.gold < sVo.beiley)
			{
				lab_cost.text = "[ff0000]" + StringUtils.formatCurrency((uint)sVo.beiley) + "[-]";
			} else 
			{
				lab_cost.text = "[ffffff]" + StringUtils.formatCurrency((uint)sVo.beiley) + "[-]";
			}
			
			NGUITools.SetActive(this.lab_needLvl, nextSVo != null);
			
			// Button text and enabled state are set last, from the selected row's lock state.
			btnStateUpdate();
		}
		
		public override void OnUpgradeClick()
		{
			
			SysSkillBaseVo sysSkillVo = this.selectItemView.skillVO as SysSkillBaseVo;
			
			// An upgrade that fails the shared check sends nothing and opens no waiting view.
			if (SkillViewLogic.CheckSkillCanUpgrade(sysSkillVo) == false) { return; }
			
			Singleton<SkillControl>.Instance.LearnSkill((uint)sysSkillVo.id);
			base.OnUpgradeClick();

			com.net.debug.StatisLog.SendNewbieStep(10340); // 线上打点 10340 强化按钮点击
		}
		
		public void OnOneKeyUpgradeClick()
		{
			SysSkillBaseVo sysSkillVo = this.selectItemView.skillVO as SysSkillBaseVo;
			// Gold is checked first, so a player short of money gets error code 4 before the other
			// upgrade rules are tested.
			if (SkillViewLogic.IsMoneyEnough(sysSkillVo)==false)
			{
				ErrorCodeManager.ShowError(4);
				return;
			}
			
			if (SkillViewLogic.CheckSkillCanUpgrade(sysSkillVo) == false) { return; }
			
			Singleton<SkillControl>.Instance.OneKeyLearnSkill((uint)sysSkillVo.id);
		}
		
		public void OnSkillAllUpClick()
		{
			int cnt = 0;
			List<SysSkillBaseVo> list = Singleton<SkillMode>.Instance.CurrentSkills();
			foreach (SysSkillBaseVo sysVO in list) {
				if (SkillViewLogic.IsMoneyEnough(sysVO))
				{
					++cnt;
				}
			}
			// Goes ahead only when at most one skill lacks money. With 5 skills, 4 affordable
			// gives 5 < 5, which is false, and the request is sent; 3 affordable gives 4 < 5 and
			// redirects instead.
			if(cnt+1<list.Count)
			{
				// If goods 400027 is held, its detail view opens; otherwise a guide for getting
				// goods 900003 opens.
				PCustomDataType.PGoods item = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(400027);
				
				if(null != item) {
					Singleton<GoodsDetailView>.Instance.OpenView(item);
					return;
				}
				
				Singleton<GoodsGuideToGetView>.Instance.OpenTheView(900003,true);
				return;
			}
			// The request carries MeVo's skill collection, not the list counted above.
			Singleton<SkillControl>.Instance.SkillAllUp(MeVo.instance.skills);
		}
	}
}
