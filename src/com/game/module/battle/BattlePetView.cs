/*
 * Shows two pet groups in the battle HUD, each with two item slots, and lets the player ask to
 * switch the active group by clicking a group's background. UpdateGroup reads the active set and
 * the group contents from LingBaoGroupMode, fills the item views and records which groups are
 * empty. OnChangeSelect uses that emptiness, the transform state, the map's revive rule and a
 * 30-second cooldown to accept or refuse a switch. Update refreshes the cooldown text on the
 * visible switch labels about once a second. The HP, death and revive methods route per-pet
 * updates to the matching item view by pet id.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.manager;
using com.game.vo;
using com.game.Public.Message;
using com.game.module.test;
using com.elrinia.bases.display.character;
using PCustomDataType;

namespace com.game.module.battle
{
	public class BattlePetView: SimpleView
	{
		/// <summary>
		/// 出战精灵标识
		/// </summary>
		UISprite[] chuzhanArr;
		/// <summary>
		/// 切换文本
		/// </summary>
		UILabel[]	qiehuanLab;

		/// <summary>
		/// Indexed by group (0-based), then by slot; Init builds two groups of two views from the
		/// 'groupN/itemM' children.
		/// </summary>
		public List<List<BattlePetItemView>> ItemList = new List<List<BattlePetItemView>>();
		public List<BattlePetItemView> currSelectGroup;

        /// <summary>
        /// True for a group with no pets; indexed 0-based, while OnChangeSelect receives 1-based
        /// group numbers.
        /// </summary>
        public bool[] IsNullGroup = new bool[2];
        /// <summary>
        /// Starting at minus the cooldown lets the first switch pass the check: at 5 s since
        /// startup, during is 35, which exceeds 30.
        /// </summary>
        public float lastChangeTime=-30;
        public const float ChangeCD = 30; //30秒CD
		/// <summary>
		/// 1-based active group from the model; -1 until the first UpdateGroup, and any value below
		/// 1 leaves no group marked.
		/// </summary>
		public int currGroup = -1;
		/// <summary>
		/// UpdateGroup sets this to 0 so the next Update redraws the labels at once.
		/// </summary>
		float lastUpdateTime ;
		protected override void Init()
		{
			UISprite chuzhan1         = this.FindInChild<UISprite>("group1/chuzhan");
			UISprite chuzhan2         = this.FindInChild<UISprite>("group2/chuzhan");

			chuzhanArr = new UISprite[]{chuzhan1,chuzhan2};

			UILabel changeLabel1 = this.FindInChild<UILabel>("group1/lab_qiehuan");
			UILabel changeLabel2 = this.FindInChild<UILabel>("group2/lab_qiehuan");

			qiehuanLab 				  = new UILabel[]{changeLabel1,changeLabel2};

			this.FindInChild<UIWidgetContainer>("group1/bg").onClick =  (GameObject e)=>{
				OnChangeSelect(1);
			};
			this.FindInChild<UIWidgetContainer>("group2/bg").onClick =  (GameObject e)=>{
				OnChangeSelect(2);
			};

			for(int i =1;i<=2;i++)
			{
				ItemList.Add(new List<BattlePetItemView>());
				for(int j =1;j<=2;j++)
				{
					GameObject itemGo = FindChild("group"+i+"/item"+j);
					BattlePetItemView item = new BattlePetItemView();
					item.buildView(itemGo);
					ItemList[i-1].Add(item);
				}
			}
		}


		protected override void OnRegiest()
		{
			Singleton<LingBaoGroupMode>.Instance.dataUpdated += OnDataUpdated;
		}
		protected override void OnRemove()
		{
			Singleton<LingBaoGroupMode>.Instance.dataUpdated -= OnDataUpdated;
		}

		
		void OnDataUpdated(object sender,int code)
		{

		}

		/// <summary>
		/// group is 1-based, as wired from the two background clicks. The checks run in order:
		/// empty group, transformed body, all-dead group on a map without pet revive, then
		/// cooldown. Passing them only stamps lastChangeTime; currGroup is changed only by
		/// UpdateGroup.
		/// </summary>
		public void OnChangeSelect(int group)
		{
            if (currGroup != group)
            {
                //不可出战，即空队伍
                if (IsNullGroup[group - 1])
                {
                    return;
                }
                //不可出战，变身状态
                if (MeVo.instance.ChangedBody)
                {
                    MessageManager.Show(LanguageManager.GetWord("BattlePetView_100"), MessageManager.ShowType.NORMAL, 0, null, null);
                    return;
                }
                var mapVo = BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId);

                if (IsGroupDead(group) && mapVo.pet_revive ==0 )
                {
                    MessageManager.Show(LanguageManager.GetWord("BattlePetView_200"), MessageManager.ShowType.NORMAL, 0, null, null);
                    return;
                }
                float now = Time.realtimeSinceStartup;
                float during = now - lastChangeTime;
                if (during > ChangeCD)
                {
                    lastChangeTime = now;

                }
                else
                {
                    // Remaining seconds are truncated: changed at 100 s and clicked at 112.7 s
                    // gives during 12.7, and the message shows 17.
                    MessageManager.Show(((int)(ChangeCD - during)) + LanguageManager.GetWord("BattlePetView_300"), MessageManager.ShowType.NORMAL, 0, null, null);
                }
            }
		}

		/// <summary>
		/// Starts true and ANDs each entry, so an empty list also counts as dead; group is 1-based.
		/// </summary>
		private bool IsGroupDead(int group)
		{
			List<TrumpVo> l = Singleton<LingBaoGroupMode>.Instance.PetGroup[group-1];
			
			bool dead = true;
			foreach(TrumpVo vo in l)
			{
				dead = dead && (vo == null || vo.CurHp ==0);
			}

			return dead;


		}

		/// <summary>
		/// 更新变身状态 和精灵置灰
		/// </summary>
		public void UpdateGroup()
		{
			int group = Singleton<LingBaoGroupMode>.Instance.GetActiveTrumpSet();
			// The views are rebuilt only when the model reports a different active set.
			if(currGroup == group)
			{
				return;
			}
			currGroup = group;
			ClearPetList();
			List<List<TrumpVo>> trumpSets = Singleton<LingBaoGroupMode>.Instance.PetGroup;
			
			// Each group starts hidden and empty, and becomes non-empty only if the model has a
			// set at that index with at least one non-null pet.
			for (int i = 0; i < chuzhanArr.Length; i++)
			{
				UISprite chuzhan = chuzhanArr[i];
				chuzhan.SetActive(false);
                IsNullGroup[i] = true;

				//按出战队伍  设置宠物
                if (trumpSets.Count > i)
                {
                    List<TrumpVo> l = trumpSets[i];
                    bool isNullGoup = true;
                    // A set must not hold more entries than the two views per group, because
                    // ItemList[i][j] is indexed directly.
                    for (int j = 0; j < l.Count; j++)
                    {
                        BattlePetItemView view = ItemList[i][j];
                        TrumpVo trump = l[j];
                        isNullGoup = trump == null && isNullGoup;

                        view.setInfo(trump);
                        if (i == currGroup - 1)
                        {
                            view.select = true;
                        }
                        else
                        {
                            view.select = false;
                        }
                    }

                    IsNullGroup[i] = isNullGoup;
                }
                UILabel qiehuan = qiehuanLab[i];
                qiehuan.SetActive(!IsNullGroup[i]);
                this.FindChild("group" + (i + 1)).SetActive(!IsNullGroup[i]);
			}
			// Marks the active group and hides its switch label, because OnChangeSelect ignores
			// clicks on the current group.
			if(chuzhanArr != null && chuzhanArr.Length >= currGroup && currGroup > 0 )
			{
				chuzhanArr[currGroup - 1].SetActive(true);
			}
			if(qiehuanLab != null && qiehuanLab.Length >= currGroup && currGroup > 0 )
			{
				qiehuanLab[currGroup - 1].SetActive(false);
			}

			lastUpdateTime = 0;
		}

		/// <summary>
		/// Does nothing while hidden, and otherwise refreshes at most once per second, counting
		/// down from the same lastChangeTime that OnChangeSelect stamps.
		/// </summary>
		public void Update()
		{
			if(!visible )
			{
				return;
			}
			float now = Time.realtimeSinceStartup;
			float during = now - lastChangeTime;
			//更新切换CD，这里为避免逻辑冲突写在客户端里了，效果客户端tick很方便（做的时候时间紧）
			if(now - lastUpdateTime > 1)
			{
				for (int i = 0; i < qiehuanLab.Length; i++)
				{
					UILabel label = qiehuanLab[i];
					// Only labels left active by UpdateGroup are touched, which excludes the
					// active group and empty groups.
					if (label.gameObject.activeSelf)
					{
						if (during >= ChangeCD)
						{
							label.text = LanguageManager.GetWord("BattlePetView_400");
						}
						else
						{
							label.text = (int)(ChangeCD - during) + LanguageManager.GetWord("BattlePetView_500");
						}
					}
				}
				lastUpdateTime = now;
			}

		}

		/// <summary>
		/// 更新精灵血量
		/// </summary>
		public  void  UpdateHP()
		{
			// Pets that are not in any slot are skipped.
			List<PetDisplay> l  = AppMap.Instance.me.PetList;
			for(int i =0; i < l.Count;i++)
			{
				PetDisplay petDisplay = l[i];
				TrumpVo vo = petDisplay.GetMeVoByType<TrumpVo>();
				var view = GetPetById((uint)vo.Id);
				if(view != null)
				{
					view.UpdateHp(vo);
				}
			}
		}

		/// <summary>
		/// 精灵置灰
		/// </summary>
		public  void ShowPetDead(uint id,int count)
		{
			BattlePetItemView view = GetPetById(id);
			if(view != null)
			{
				view.ShowPetDead(count);
			}
		}
		
		public  void HidePetDead(uint id)
		{
			BattlePetItemView view = GetPetById(id);
			if(view != null)
			{
				view.HidePetDead();
			}
		}
		
		public  void UpdatePetRelive(uint id,float percent, int count)
		{
			BattlePetItemView view = GetPetById(id);
			if(view != null)
			{
				view.UpdatePetRelive(percent, count);
			}
		}


		/// <summary>
		/// Linear search over both groups that returns the first slot whose vo id matches; callers
		/// treat null as nothing to update.
		/// </summary>
		private BattlePetItemView GetPetById(uint id)
		{
			foreach(List<BattlePetItemView> set in ItemList)
			{
				foreach(var item in set)
				{
					if(item.vo!= null && (uint)item.vo.Id ==id)
					{
						return item;
					}
				}
			}
			return null;
		}

		private void ClearPetList()
		{
			foreach(List<BattlePetItemView> set in ItemList)
			{
				foreach(var item in set)
				{
					item.setInfo(null);
				}
			}
		}

	}
}
