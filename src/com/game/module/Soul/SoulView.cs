/*
 * Shows the soul screen: eight soul holes for the selected equipment position on the left and a
 * paged grid of bag souls on the right. Opening the view sorts the bag list (m_AllSoulInfo[0]),
 * selects position 1 and fills both sides. SoulMode update events and equipment selection events
 * re-run the same refresh methods. UpdateSoulInfo and UpdateBagSoulInfo publish their slot arrays
 * back to SoulMode, and every UpdateSoulInfo call ends in UpdateFight. Init must run before any
 * refresh, since it builds the slot arrays those methods index.
 */
using com.game.Public.Confirm;
using com.game.Public.Rules;
using System.Collections.Generic;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Assets.Scripts.com.game.module.Role.Equip;
using Com.Game.Module.Role;
using com.game.module.RoleReborn;
using UnityEngine;


namespace Com.Game.Module.Soul
{
    public class SoulView : BaseView<SoulView>
    {
        /// <summary>
        /// Number of bag slots on one page; it also sizes m_bagSoulList.
        /// </summary>
        public static int i_bagPageSize = 10;
        /// <summary>
        /// Holds the page count once Init has computed it from SoulMode.i_bagSize.
        /// </summary>
        public static int i_PageSize = 10;
        private UILabel openLv;
        public PCustomDataType.PEquipPos m_curEquipPos;
        public UILabel lab_fight;
        private SoulGameObject[] m_bagSoulList;
        public UIGrid m_bagGrid;
        private GameObject m_GridObj;
        private UILabel lab_page;
        private Button btn_pageUP;
        private Button btn_pageDO;
        public int i_PageIndex;

        //生灵战甲
        private GameObject m_EquipObj;
        private ItemContainer m_EquipContainer;
        private SoulGameObject[] m_EquipSoulObjList;
        private Button btn_GetSoul;

        private int curSoulNum = -1;
        private List<PCustomDataType.PSoul> soullist1;
        private List<PCustomDataType.PSoul> soullist2;

        public SoulView()
        {
            soullist1 = new List<PCustomDataType.PSoul>();
            soullist2 = new List<PCustomDataType.PSoul>();
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
           return ViewType.CityView;
            }
        }

        public override int panelID
        {
            get
            {
                return 177;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        public override void Clear()
        {
                 base.Clear();

        }

  
        protected override void Init()
        {

            FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject o)
            {
                RulesView.instance.ShowWindow(this.panelID, null);
            };

            openLv = this.FindInChild<UILabel>("left/openLv");
            // The page count rounds up: a bag size of 25 gives 25 / 10 = 2, and the remainder 5
            // bumps it to 3, while a size of 20 stays at 2.
            i_PageSize = SoulMode.i_bagSize / i_bagPageSize;
            i_PageSize = SoulMode.i_bagSize % i_bagPageSize > 0 ? ++i_PageSize : i_PageSize;

            btn_GetSoul = this.FindInChild<Button>("right/btn_getSoul");
            btn_GetSoul.onClick = delegate(GameObject o) {

                Singleton<SoulHuntView>.Instance.OpenView();
            };


            m_EquipObj = this.FindChild("left/equip/icon");
            m_EquipContainer = NGUITools.AddMissingComponent<ItemContainer>(m_EquipObj).initContainer();
            this.lab_fight = this.FindInChild<UILabel>("left/lab_fight");

            // Eight equipment holes, where hole i shows the soul whose pos is i + 1.
            m_EquipSoulObjList = new SoulGameObject[8];
            for (int i = 0; i < m_EquipSoulObjList.Length; ++i)
            {
                var g = BaseDataMgr.instance.GetDataById<com.game.data.SysGuideLimitVo>(207 + (uint)i);

                m_EquipSoulObjList[i] = new SoulGameObject();
                m_EquipSoulObjList[i].gameobject = this.FindChild("left/souls/hole" + i);
                NGUITools.FindChild(m_EquipSoulObjList[i].gameobject, "background").GetComponent<UISprite>().spriteName = "frame_item3";
                m_EquipSoulObjList[i].gameobject.name = i + "";
                m_EquipSoulObjList[i].m_SoulItem.SetPos(i+1) ;
                m_EquipSoulObjList[i].m_SoulItem.typeNum = 150;
            }

            this.m_bagGrid = this.FindInChild<UIGrid>("right/grid");
            m_GridObj = NGUITools.FindChild(m_bagGrid.gameObject, "hole0");
            m_bagSoulList = new SoulGameObject[i_bagPageSize];

            //第一个特殊设置
            m_bagSoulList[0] = new SoulGameObject();
            // The first bag slot reuses the template hole0 itself, and the loop below clones it.
            // The clones copy its sprite and components, and AddMissingComponent then reuses each
            // copied SoulItem.
            m_bagSoulList[0].gameobject = this.m_GridObj;
            m_bagSoulList[0].gameobject.name = 0.ToString();
            NGUITools.FindChild(m_bagSoulList[0].gameobject, "background").GetComponent<UISprite>().spriteName = "frame_item3";
            m_bagSoulList[0].m_SoulItem.typeNum = 151;
            m_bagSoulList[0].Init(SoulRepos.bag);

            for (int i = 1; i < m_bagSoulList.Length; ++i)
            {

                m_bagSoulList[i] = new SoulGameObject();
                m_bagSoulList[i].gameobject = NGUITools.AddChild(m_bagGrid.gameObject, m_GridObj);
                NGUITools.FindChild(m_bagSoulList[i].gameobject, "background").GetComponent<UISprite>().spriteName = "frame_item3";
                m_bagSoulList[i].gameobject.name = 0.ToString();
                m_bagSoulList[i].m_SoulItem.typeNum = 151;
                m_bagSoulList[i].Init(SoulRepos.bag);
             
            }
            // Lays out the template and its clones in grid order.
            m_bagGrid.Reposition();


            this.lab_page = this.FindInChild<UILabel>("right/page/lab_page");
            btn_pageUP = this.FindInChild<Button>("right/page/up");
            btn_pageUP.onClick = OnPageUP;
            btn_pageDO = this.FindInChild<Button>("right/page/do");
            btn_pageDO.onClick = OnPageDO;

        }

        //注册系统刷新事件
        public override void RegisterUpdateHandler()
        {
            //更新武器事件
            Singleton<SimpleEquipList>.Instance.EquipSelectHandler += new SimpleEquipList.EquipNotification(this.OnSelectEquip);
         
            Singleton<SoulMode>.Instance.dataUpdated += ModeUpdate;
            Singleton<SoulMode>.Instance.dataUpdatedWithParam += ModeUpdateWithParam;
        }

        //注销系统刷新事件
        public override void CancelUpdateHandler()
        {
            // Removing a newly created delegate works because delegates compare by target and
            // method.
            Singleton<SimpleEquipList>.Instance.EquipSelectHandler -= new SimpleEquipList.EquipNotification(this.OnSelectEquip);
            Singleton<SoulMode>.Instance.dataUpdated -= ModeUpdate;
            Singleton<SoulMode>.Instance.dataUpdatedWithParam -= ModeUpdateWithParam;
        }

        protected override void HandleAfterOpenView()
        {

    
            Singleton<SoulMode>.Instance.isFirstOpen = true;

            // Sorting the bag list in place fixes the order that UpdateBagSoulInfo pages through.
            Singleton<SoulMode>.Instance.m_AllSoulInfo[0].Sort((PCustomDataType.PSoul j, PCustomDataType.PSoul k) =>
            {
                return comparison(j, k);
            });
            this.m_curEquipPos = Singleton<RoleMode>.Instance.GetEquipPos((1));
            SelectEquip(this.m_curEquipPos);
            // The argument is the repository (0 for the bag), not a page, so i_PageIndex keeps
            // whatever page was last shown.
            UpdateBagSoulInfo(0);
            UpdateFight();
        }

        private void OnSelectEquip(PCustomDataType.PEquipPos equipPos, PCustomDataType.PGoods pGoods)
        {
            // Reselecting the current position skips the refresh.
            if (this.m_curEquipPos == equipPos)
            {
                return;
            }
            SelectEquip(equipPos);
        }


        private void ModeUpdate(object sender, int code)
        {
            // For this code the bag list is sorted again before redrawing, keeping the order used
            // on open.
            if (code == Singleton<SoulMode>.Instance.UPDATE_22)
            {
                Singleton<SoulMode>.Instance.m_AllSoulInfo[0].Sort((PCustomDataType.PSoul j, PCustomDataType.PSoul k) =>
                {
                    return comparison(j, k);
                });
                UpdateBagSoulInfo(0);
            }

        }

        private void ModeUpdateWithParam(object sender, int code, object obj)
        {

            if (sender == Singleton<SoulMode>.Instance)
            {

  
                if (code == Singleton<SoulMode>.Instance.UPDATE_1)
                {
                    // obj must be a boxed byte, because unboxing any other type throws
                    // InvalidCastException. The byte says which repository changed, and each
                    // update method ignores values it does not display.
                    UpdateSoulInfo((byte) obj);
                    UpdateBagSoulInfo((byte) obj);

                    curSoulNum = Singleton<SoulMode>.Instance.m_AllSoulInfo[0].Count;
                }
            }

          
        }

     



        private void SelectEquip(PCustomDataType.PEquipPos equipPos)
        {
            this.m_curEquipPos = equipPos;

            PCustomDataType.PGoods equip = Singleton<RoleMode>.Instance.getEquipByPos(equipPos.pos, MeVo.instance.EquipSet);


            this.m_EquipContainer.setEquipPos(equipPos);

            if (equip != null)
            {
                this.m_EquipContainer.setGoods(equip.goodsId, equip.id,true);
            }
           
            this.m_EquipContainer.updateGoodsSprite(true);


            UpdateSoulInfo(this.m_curEquipPos.pos);
        }

        private void UpdateSoulInfo(byte repos)
        {
            // Only a change to the displayed position redraws the holes; other positions refresh
            // only the fight label.
            if (repos == this.m_curEquipPos.pos)
            {
                var lst = Singleton<SoulMode>.Instance.m_AllSoulInfo[repos];

                int openLevel = 0;
                bool isOpen = Singleton<SoulMode>.Instance.IsOpenedByPos(repos, out openLevel);
                for (int i = 0; i < this.m_EquipSoulObjList.Length; i++)
                {
                    PCustomDataType.PSoul pSoul = lst.Find(o => {
                        return o.pos == (i + 1);
                    });
                    // A hole is usable when the position is open or already holds a soul there,
                    // and otherwise it is drawn locked. Example: a closed position with a soul at
                    // pos 3 shows hole 2 filled and the other seven locked.
                    if (isOpen == true || pSoul != null)
                    {
                        // Init runs again because this hole may have been set locked while another
                        // position was shown.
                        this.m_EquipSoulObjList[i].Init(SoulRepos.role);
                        this.m_EquipSoulObjList[i].SetSoul(pSoul);
                        this.m_EquipSoulObjList[i].m_SoulItem.SetPos(i + 1);
                        this.m_EquipSoulObjList[i].m_SoulItem.typeNum = 150;

                    }
                    else
                    {

                        this.m_EquipSoulObjList[i].Init(SoulRepos.locked);
                    }


                }

                // The open-level hint is shown only while the position is closed, with the level
                // formatted by RoleRebornMode.GetShowLv.
                openLv.text = isOpen == true ? string.Empty : string.Format("{0}开启", Singleton<RoleRebornMode>.Instance.GetShowLv(openLevel));

                Singleton<SoulMode>.Instance.m_EquipSoulList = this.m_EquipSoulObjList;
            }

            UpdateFight();
        }

        /// <summary>
        /// Returns true when the position is open and either some hole is empty while the bag holds
        /// a soul other than ids 101, 102 and 103, or some occupied hole passes
        /// SoulMode.IsSoulCombine; it stops at the first such hole. A closed position returns
        /// false. The loop bound comes from m_EquipSoulObjList, so Init must have run.
        /// </summary>
        public bool IsSousUpTips(PCustomDataType.PEquipPos equipPos)
        {
            bool hasTip = false;
            int openLevel = 0;
            if (!Singleton<SoulMode>.Instance.IsOpenedByPos(equipPos.pos, out openLevel))
                return false;

            List<PCustomDataType.PSoul> _lstPSoul = Singleton<SoulMode>.Instance.m_AllSoulInfo[equipPos.pos];            
            for (int i = 0; i < this.m_EquipSoulObjList.Length; i++)
            {                
                PCustomDataType.PSoul pSoul = _lstPSoul.Find(o => {
                    return o.pos == (i + 1);
                });

             

                var allBagSouls = Singleton<SoulMode>.Instance.m_AllSoulInfo[0];
                //如果这个位置没有魂灵，但是背包里有（这个魂灵不是白灵 遗痕 血魂）

                if (pSoul == null)
                {
                    if (allBagSouls.Find(o =>
                    {
                        return (o.soulId != 101 && o.soulId != 102 && o.soulId != 103);
                    }) != null)
                    {
                        hasTip = true;
                        break;
                    }
                  
                }

                //如果这个位置上有魂灵，但是背包里的魂灵等级大于原先魂灵，并不是白灵 血魂 遗痕

                if (pSoul != null && Singleton<SoulMode>.Instance.IsSoulCombine(pSoul))
                {
                    hasTip = true;
                    break;
                }

              
            }

            return hasTip;

        }


        private void OnPageUP(GameObject o)
        {
            i_PageIndex += 1;
            // Paging wraps: on the last of 3 pages (index 2) the index becomes 3, which resets to
            // 0.
            i_PageIndex = i_PageIndex >= i_PageSize ? 0 : i_PageIndex;
            UpdateBagSoulInfo(0);
        }

        private void OnPageDO(GameObject o)
        {
            i_PageIndex -= 1;
            // From the first page (index 0) the index wraps to i_PageSize - 1.
            i_PageIndex = i_PageIndex < 0 ? (i_PageSize - 1) : i_PageIndex;
            UpdateBagSoulInfo(0);
        }

        private void UpdateBagSoulInfo(byte ropes)
        {

            // Only the bag repository (0) is drawn here.
            if (ropes != 0)
                return;


            i_PageIndex = i_PageIndex < 0 ? 0 : i_PageIndex;
            this.lab_page.text = string.Format("{0}/{1}", i_PageIndex + 1, i_PageSize);

            var lst = Singleton<SoulMode>.Instance.m_AllSoulInfo[0];

            for (int i = 0; i < i_bagPageSize; ++i)
            {
      
                // Example: page index 1 and slot 3 show list entry 13, and with 12 bag souls that
                // slot is cleared through SetSoul(null).
                int index = i_PageIndex * i_bagPageSize + i;
                if (index >= lst.Count)
                {
                    this.m_bagSoulList[i].SetSoul(null);
                }
                else
                {
                    this.m_bagSoulList[i].SetSoul(lst[index]);
                }
            }
            Singleton<SoulMode>.Instance.m_BagSoulList = m_bagSoulList;


        }

        /// <summary>
        /// Sorts in descending order: souls whose type is not 100 come first, then higher color,
        /// then higher type, then higher level. Each step compares y to x, which reverses the
        /// order. Example: two souls with equal type and color at levels 5 and 3 put the level 5
        /// soul first.
        /// </summary>
        private int comparison(PCustomDataType.PSoul x, PCustomDataType.PSoul y)
        {
            int result = (BaseDataMgr.instance.GetDataById<com.game.data.SysSoul>(y.soulId).type != 100).CompareTo(BaseDataMgr.instance.GetDataById<com.game.data.SysSoul>(x.soulId).type != 100);

            if (result == 0)
            {
                result = BaseDataMgr.instance.GetDataById<com.game.data.SysSoul>(y.soulId).color.CompareTo(BaseDataMgr.instance.GetDataById<com.game.data.SysSoul>(x.soulId).color);

                if (result == 0)
                {

                    result = BaseDataMgr.instance.GetDataById<com.game.data.SysSoul>(y.soulId).type.CompareTo(BaseDataMgr.instance.GetDataById<com.game.data.SysSoul>(x.soulId).type);

                    if (result == 0)
                    {
                        result = (y.lvl).CompareTo(x.lvl);
                    }
                }

            }

            return result;
        }

        public void UpdateFight()
        {
            // Fight points are read for the current equipment position only.
            this.lab_fight.text = LanguageManager.GetWord("SoulView_1600") +
                Singleton<SoulMode>.Instance.GetFightPoint(this.m_curEquipPos.pos);

             Singleton<SimpleEquipList>.Instance.UpdateUpTip();
        }

  

        protected override void HandleBeforeCloseView()
        {
        }

        public Button GetBagFirstSoul()
        {
            return null;
        }

    }
}
