/*
 * Holds the shared layout and selection logic of a skill upgrade panel, which subclasses
 * specialise per skill kind. Init binds widgets by child path and turns the list and attribute
 * groups into pooled item creators. ResetView clears state, then calls the virtual ResetSkillList
 * to refill the list. Clicking a row runs OnSelectSkillHandler, which restores the common layout
 * and passes the row's data to the virtual UpdateSkillInfo; subclasses call btnStateUpdate and the
 * base OnUpgradeClick from their own code.
 */
using UnityEngine;
using Com.Game.Module.Role;
using Com.Game.Module.Guild;
using Com.Game.Module.Trump;
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.game.consts;
using com.game.data;

namespace com.game.module.SkillViewNew
{
	public class SkillBaseView : SimpleView
	{
		public UIScrollView scrollView;

		protected GameObject btnGrid;

		protected Button btn_oneKeyUpGrade;
		protected Button btn_upgrade;
		protected UILabel lab_cost;
		protected UISprite spr_icon;

		protected UILabel lab_skillName;
		protected UILabel lab_needLvl;

		public ItemAsynCreater gr_skillList;
		protected ItemAsynCreater gr_currAttr;
		protected ItemAsynCreater gr_nextAttr;
		protected UISprite spr_arrow;

		protected UILabel lab_skillDesc;
		protected UILabel lab_nextSkillDesc;

		protected GameObject costBG;

		/// <summary>
		/// Subclasses override this. ResetView and btnStateUpdate read it to choose pet-specific
		/// texts and button visibility.
		/// </summary>
		public virtual SkillViewType skillViewType
		{
			get{
				return SkillViewType.Normal;
			}
		}

		/// <summary>
		/// Set by OR across rows while the list is filled, so it is true if any listed skill can be
		/// upgraded. ResetView sets it back to false before the refill.
		/// </summary>
		public bool CanUpgrade = false;

		/// <summary>
		/// The highlighted row. UpdateSelect, btnStateUpdate, RefinePointUpdate and the subclass
		/// click handlers dereference it, so a row must already be selected when they run.
		/// </summary>
		public SkillViewListItem selectItemView =null;
		
		
		protected override void Init()
		{
			scrollView = this.FindInChild<UIScrollView>("rightBG/panel");
			btnGrid = FindChild ("btnGrid");
			btn_upgrade = this.FindInChild<Button> ("btnGrid/btn_upgrade");
			btn_oneKeyUpGrade = this.FindInChild<Button> ("btnGrid/btn_oneKeyupgrade");

			costBG = FindChild ("costBG");
			lab_cost = this.FindInChild<UILabel> ("costBG/lab_cost");
			spr_icon = this.FindInChild<UISprite> ("costBG/spr_icon");

			lab_skillName = this.FindInChild<UILabel> ("lab_skillName");
			lab_needLvl = this.FindInChild<UILabel> ("lab_needLvl");

			gr_skillList = FindChild ("rightBG/panel/gr_skillList").AddMissingComponent<ItemAsynCreater> ();
			// Each grid's child named item or lab_attr is assigned as the template of its pooled
			// creator.
			gr_skillList.itemTemplete =  FindChild ("rightBG/panel/gr_skillList/item");

			gr_currAttr = FindChild ("gr_currAttr").AddMissingComponent<ItemAsynCreater>();
			gr_currAttr.itemTemplete = this.FindChild ("gr_currAttr/lab_attr");

			gr_nextAttr = FindChild ("gr_nextAttr").AddMissingComponent<ItemAsynCreater>();
			gr_nextAttr.itemTemplete = this.FindChild ("gr_nextAttr/lab_attr");

			spr_arrow = this.FindInChild<UISprite> ("spr_arrow");

			lab_skillDesc = this.FindInChild<UILabel> ("lab_skillDesc");
			lab_nextSkillDesc = this.FindInChild<UILabel> ("lab_nextSkillDesc");
		}

		public void ResetView()
		{
			gr_skillList.SetItemListActive(false);
			btn_oneKeyUpGrade.SetActive(false);

			// Pet views give the one-key button a different word than normal views.
			btn_oneKeyUpGrade.label.text = this.skillViewType == SkillViewType.Pet ? LanguageManager.GetWord("SkillBaseView_100") : LanguageManager.GetWord("SkillBaseView_200");

			btn_oneKeyUpGrade.SetActive(false);
			CanUpgrade = false;
			ResetSkillList();
			this.gr_skillList.Reposition();
		}

		public virtual void ResetSkillList()
		{
		}

		public void UpdateSelect()
		{
			// Reapplies the current row to refresh its details, so selectItemView must be
			// non-null.
			OnSelectSkillHandler(selectItemView);
		}

		public virtual void OnSelectSkillHandler(SkillViewListItem item)
		{
			// Only the previous row loses its highlight; selecting the same row again leaves it
			// highlighted.
			if (null != selectItemView &&  selectItemView != item)
			{
				selectItemView.SetHighLightState(false);
			}
			this.selectItemView = item;
			this.selectItemView.SetHighLightState(true);
			Singleton<SkillNewView>.Instance.selectItemView = item;

			// Pins the next-attribute grid at local x 180, y 18, keeping z from the transform's
			// position.
			this.gr_nextAttr.transform.localPosition = new Vector3(180, 18, this.gr_nextAttr.transform.position.z);

			// Restores the widgets the pet view hides and hides the next description it shows.
			// costBG is shown again because subclasses hide it at max level.
			NGUITools.SetActive(this.spr_arrow, true);
			this.gr_currAttr.gameObject.SetActive(true);
			this.gr_nextAttr.gameObject.SetActive(true);
			
			NGUITools.SetActive(this.lab_nextSkillDesc, false);
			
			costBG.SetActive(true);
		
			this.UpdateSkillInfo(item.skillVO);
		}

		protected virtual void UpdateSkillInfo(object skillObj)
		{
		}

		protected void btnStateUpdate()
		{
            if (this.selectItemView.IsLock)
            {
                this.btn_upgrade.label.text = LanguageManager.GetWord("SkillBaseView_300");
                if (this.skillViewType == SkillViewType.Pet)
                {
                    this.btn_upgrade.label.text = LanguageManager.GetWord("SkillBaseView_400");
                    this.btn_oneKeyUpGrade.SetActive(false);
                }
            }
            else 
            {
                this.btn_upgrade.label.text = LanguageManager.GetWord("SkillBaseView_500");
                if (this.skillViewType == SkillViewType.Pet)
                {
                    this.btn_oneKeyUpGrade.SetActive(false);
                }
            }
            // A locked skill disables the upgrade button in both view types.
            this.btn_upgrade.isEnabled = !this.selectItemView.IsLock;
		}

		public void RefinePointUpdate()
		{
			// Only refine skill records are priced in guild devotion. Any other record returns and
			// leaves the cost label as it was.
			SysSkillRefineVo sVo = this.selectItemView.skillVO as SysSkillRefineVo;
			if (sVo == null) { return; }

			// The item container is added and initialised once, then reused on later calls.
			if (null == this.spr_icon.GetComponent<ItemContainer>())
			{
				this.spr_icon.gameObject.AddComponent<ItemContainer>().initContainer();
			}
			this.spr_icon.GetComponent<ItemContainer>().setGoods(900013, 0, true);
			this.spr_icon.GetComponent<ItemContainer>().updateGoodsSprite(true);
			
			
			uint devotion = Singleton<GuildMode>.Instance.Devotion;
			string costText = devotion.ToString() + "/" + sVo.refine_point;
			
			// A shortfall turns the text red: devotion 50 against refine_point 80 shows 50/80 in
			// red, while 80 or more stays plain.
			if(Singleton<GuildMode>.Instance.Devotion < sVo.refine_point)
			{
				costText = ColorConst.RedText(costText);
			}
			
			this.lab_cost.text = costText;
		}

		public virtual void OnUpgradeClick()
		{
            // Subclasses call this after sending their request, so the waiting view opens only
            // once their checks have passed.
            Singleton<WaitingView>.Instance.OpenView();
		}
	}
}
