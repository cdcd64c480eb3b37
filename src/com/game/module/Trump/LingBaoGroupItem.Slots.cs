/*
 * Drives one group slot card: a single lingbao container plus up to four trump containers, backed
 * by a LingBaoGroupItemVO. setInfo shows either the lock text or the filled containers. The Up and
 * Down methods edit the VO's IDs, redraw the containers and recompute fight points. Clicks on an
 * unselected card only request selection through OnSelectHandler. Once the card is selected,
 * clicks call OnTrumpDownHandler or OnLingBaoDownHandler with no null check, so these must be
 * assigned first.
 */
namespace Com.Game.Module.Trump
{
	using UnityEngine;
	using System.Collections.Generic;
	using com.game.module.test;
	using com.game.vo;

	public partial class LingBaoGroupItem
	{
		public LingBaoGroupItemVO vo;

		GameObject fightPoint;
		UILabel lab_fightPoint;

		UIGrid grid;

		/// <summary>
		/// Set by the owner; while false, container clicks only request selection.
		/// </summary>
		public bool selected;
		
		public System.Action<LingBaoGroupItem> OnSelectHandler;
		public System.Action<uint> OnTrumpDownHandler;
		public System.Action<LingBaoGroupItem> OnLingBaoDownHandler;

		public System.Action OnFightPointChange;

        public LingBaoGroupItem()
        {
            // Capacity four matches the four trump containers that resetTrumpList creates.
            fabaoList = new List<TrumpContainer>(4);
        }

		protected override void Init ()
		{
			FindInChild<UIWidgetContainer>("bg").onClick = OnBgClick;
			lockImg = FindInChild<UISprite>("lock");
			lab_jiesuo = FindInChild<UILabel>("desc/lab_jiesuo");
			lab_desc = FindInChild<UILabel>("desc/lab_desc");

			fightPoint = FindChild("fightPoint");
			lab_fightPoint = FindInChild<UILabel>("fightPoint/lab_fightPoint");

			grid = FindInChild<UIGrid>("grid");
			trumpTemp = FindChild("grid/trump");
			// The template stays hidden; resetTrumpList clones it and activates the clones.
			trumpTemp.SetActive(false);

			lingbao = FindChild("lingBao")
				.AddMissingComponent<TrumpContainer>()
				.initContainer(0.5f);
			lingbao.onClick = OnLingBaoClick;
		}

		public void setInfo(LingBaoGroupItemVO vo)
		{
			this.vo = vo;

			LingBaoGroupConfigVO config = vo.config;

			if(!config.isOpen)
			{
				lockImg.SetActive(true);
				lab_jiesuo.SetActive(true);
				lab_desc.SetActive(true);

				grid.SetActive(false);
				
				if(lingbao.lab_dragDesc!=null)
				{
					lingbao.lab_dragDesc.SetActive(false);
				}

				// The localized format receives openLv as its first argument.
				lab_jiesuo.text = string.Format(LanguageManager.GetWord("LingBaoGroupItem_100"),config.openLv);
				lab_desc.text = config.desc;

				fightPoint.SetActive(false);
			}
			else
			{
				lockImg.SetActive(false);
				lab_jiesuo.SetActive(false);
				lab_desc.SetActive(false);

				grid.SetActive(true);

				TrumpVo tvo = Singleton<TrumpMode>.Instance.GetTrumpById(vo.lingbaoID);
				lingbao.setTrumpVO(tvo,true);

				if(tvo!=null)
				{
					uint rate = Singleton<LingBaoGroupMode>.Instance.getPetHp(vo.groupType, vo.lingbaoID);
					// getPetHp returns a value scaled by 10000, so a rate of 5000 becomes 0.5.
					lingbao.setHpRate(rate / 10000f);
				}
				
				resetTrumpList();
			}
		}

		void resetTrumpList()
		{
			// Containers are created once, on the first open-state call, and reused afterwards.
			if(fabaoList.Count==0)
			{
				for(int i=0;i<4;i++)
				{
					GameObject go = NGUITools.AddChild(grid.gameObject,trumpTemp);
					go.transform.localScale = trumpTemp.transform.localScale;
					go.SetActive(true);

					TrumpContainer containor = go.AddMissingComponent<TrumpContainer>().initContainer(0.5f);
					fabaoList.Add(containor);

					containor.onClick = OnTrumpClick;
				}
			}

			for(int i=0;i<fabaoList.Count;i++)
			{
				TrumpContainer containor = fabaoList[i];

				// Slots past the end of trumpIDList are cleared, so with two IDs, slots 2 and 3
				// show empty.
				if(vo.trumpIDList!=null && vo.trumpIDList.Count>i)
				{
					TrumpVo tvo = Singleton<TrumpChoiceMode>.Instance.getTrumpVoById(vo.trumpIDList[i],TRUMP_GROUP_TYPE.NORMAL);
					containor.setTrumpVO(tvo);
				}
				else
				{
					containor.setTrumpVO(null);
				}
			}

			UpdateFightPoint();
		}

		void OnBgClick(GameObject go)
		{
			OnSelect();
		}
		
		void OnSelect()
		{
			if(OnSelectHandler!=null && vo.config.isOpen)
			{
				OnSelectHandler(this);
			}
		}

		void OnTrumpClick(GameObject go)
		{
			if(!selected)
			{
				OnSelect();
				return;
			}

			TrumpContainer containor = go.GetComponent<TrumpContainer>();

			if(containor.trumpVo!=null)
			{
				// The ID is read before TrumpDown, which removes it from the list and redraws the
				// containers.
				uint trumpId = containor.trumpVo.pTrump.id;

				TrumpDown(containor.trumpVo);

				OnTrumpDownHandler(trumpId);
			}
		}

		void OnLingBaoClick(GameObject go)
		{
			if(!selected)
			{
				OnSelect();
				return;
			}

			TrumpContainer containor = go.GetComponent<TrumpContainer>();
			
			if(containor.trumpVo!=null)
			{
				OnLingBaoDownHandler(this);
			}
		}


		public void LingBaoDown()
		{
			vo.lingbaoID = 0;
			lingbao.setTrumpVO(null);

			UpdateFightPoint();
		}
		public void ResetLingBao(TrumpVo tvo)
		{
			lingbao.setTrumpVO(tvo);

			// tvo must not be null here, unlike in setInfo, which allows a missing lingbao.
			vo.lingbaoID = (uint)tvo.Id;
			uint rate = Singleton<LingBaoGroupMode>.Instance.getPetHp(vo.groupType, vo.lingbaoID);
			lingbao.setHpRate(rate / 10000f);

			UpdateFightPoint();
		}

		public void TrumpDown(TrumpVo vo)
		{
			this.vo.trumpIDList.Remove(vo.pTrump.id);

			resetTrumpList();
		}
		public bool TrumpUp(TrumpVo trumpVo)
		{
			// A card holds at most four trumps; a fifth returns false and leaves the list
			// unchanged.
			if(vo.trumpIDList.Count<4)
			{
				vo.trumpIDList.Add(trumpVo.pTrump.id);
				resetTrumpList();
				return true;
			}
			else
			{
				return false;
			}
		}

		public void UpdateFightPoint()
		{
			// With nothing equipped the label is hidden, but OnFightPointChange still fires so
			// totals refresh.
			if(vo.lingbaoID==0 && vo.trumpIDList.Count==0)
			{
				fightPoint.SetActive(false);
			}
			else
			{
				fightPoint.SetActive(true);

				ulong fight = vo.getFight();
				
				lab_fightPoint.text = fight.ToString();
			}

			if(OnFightPointChange!=null)
			{
				OnFightPointChange();
			}
		}

	}
}
