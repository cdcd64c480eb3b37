/*
 * Specialises the skill panel for pet skills. Reporting the Pet view type changes the one-key
 * label and the lock texts in the base class. Selecting a skill replaces the attribute grids with
 * current and next description text and prices the upgrade in pet skill points. The upgrade click
 * checks the skill, the row's pet data and the points before sending the request.
 */
using System.Collections.Generic;
using Com.Game.Module.Role;

using Com.Game.Module.Guild;
using Com.Game.Module.Trump;
using com.game.module.test;
using com.game.data;
using com.game.vo;
using com.game.manager;
using com.game.consts;
using com.game.Public.Message;

namespace com.game.module.SkillViewNew
{
	public class SkillViewPet : SkillBaseView
	{
		public override SkillViewType skillViewType
		{
			get{
				return SkillViewType.Pet;
			}
		}

		public override void ResetSkillList()
		{
			List<SysTrumpVo> trumpList = BaseDataMgr.instance.GetDataListByType<SysTrumpVo>();
			
			for (int i = 0; i < trumpList.Count; ++i)
			{
				SysTrumpVo sVo = trumpList[i];
				TrumpVo pVo = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(sVo.id);
			}

			for (int i = 0; i < trumpList.Count; ++i)
			{
				SysTrumpVo sVo = trumpList[i];
				TrumpVo pVo = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(sVo.id);
			}
		}
		
		private void CreatePetSkillItem(TrumpVo petVO, SysTrumpVo sysPetVO, int index)
		{
			SkillViewListItem item = gr_skillList.GetPoolItem<SkillViewListItem>(index);
			item.SetPetInfo(skillViewType, sysPetVO, petVO);

			CanUpgrade = CanUpgrade || item.CanUpGrade;

			item.OnClick = OnSelectSkillHandler;
			
		}

		protected override void UpdateSkillInfo(object skillObj)
		{
			SysSkillBaseVo sVo = skillObj as SysSkillBaseVo;
			
			// Pet skills show no attribute grids. The arrow and both grids are hidden here, and
			// the base handler restores them on the next selection.
			NGUITools.SetActive(this.spr_arrow, false);
			this.gr_currAttr.gameObject.SetActive(false);
			this.gr_nextAttr.gameObject.SetActive(false);
			
			lab_skillName.text = string.Format("Lv.{0} {1}", sVo.skill_lvl, sVo.name);
			lab_skillDesc.text = LanguageManager.GetWord("SkillViewPet_100") + sVo.desc;
			
			NGUITools.SetActive(this.lab_nextSkillDesc, true);
			
			SysSkillBaseVo nextVo = BaseDataMgr.instance.GetSysSkillBaseVo((uint)sVo.next);
			// Without a next record the skill is at max level: a fixed text replaces the next
			// description and the cost panel is hidden.
			if (nextVo != null)
			{
			lab_nextSkillDesc.text = LanguageManager.GetWord("SkillViewPet_200") + nextVo.desc;
			} else 
			{
			lab_nextSkillDesc.text = LanguageManager.GetWord("SkillViewPet_300");
			costBG.SetActive(false);
			}
            
			spr_icon.spriteName = "900005";
			
			// The cost reads as owned pet skill points over the skill's point; 2 against 3 shows
			// 2/3 in red.
			string costStr = Singleton<SkillMode>.Instance.GetPetSkillPoint() + "/" + sVo.point;
			if (Singleton<SkillMode>.Instance.GetPetSkillPoint() < sVo.point)
			{
				costStr = ColorConst.RedText(costStr);
			}
			
			lab_cost.text = costStr;
			
			NGUITools.SetActive(this.lab_needLvl, false);
			
			btnStateUpdate();
		}
		
        public override void OnUpgradeClick()
		{
			
			SysSkillBaseVo sysSkillVo = this.selectItemView.skillVO as SysSkillBaseVo;
			if (SkillViewLogic.CheckSkillCanUpgrade(sysSkillVo) == false) { return; }
			
			
			// A row with no pet data cannot be raised, so a message is shown and nothing is sent.
			if (this.selectItemView.petVO == null)
			{
				 MessageManager.Show(LanguageManager.GetWord("SkillViewPet_400"));
				return;
			}
			
			if (Singleton<SkillMode>.Instance.GetPetSkillPoint() < sysSkillVo.point)
			{
				MessageManager.Show(LanguageManager.GetWord("SkillViewPet_500"));
				return;
			}

			// The request names the pet by its Id, not the skill id.
			Singleton<TrumpControl>.Instance.SendUpSkill((uint)this.selectItemView.petVO.Id);
            base.OnUpgradeClick();
        }
		
		public void OnResetSkillPointClick()
		{
			SysSkillBaseVo sVo = this.selectItemView.skillVO as SysSkillBaseVo;
			// A row without pet data shows a message and stops here.
			if (this.selectItemView.petVO == null)
			{
				 MessageManager.Show( LanguageManager.GetWord("SkillViewPet_600"));
				return;
			}
			
			SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo> (4713);
			uint price = priceVo.diam [0];
		}
	}
}
