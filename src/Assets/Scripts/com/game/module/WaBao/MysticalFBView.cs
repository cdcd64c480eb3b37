/*
 * Shows the entry panel for a dungeon reached through an NPC. OpenView reads the NPC's config and
 * instance ids, takes the dungeon map and boss from SysmysteryVo, and records the current and
 * maximum entry counts before opening the view. After opening, the count label is filled and up to
 * 12 reward slots show the boss's drop list for the player's job, sorted by colour. While the view
 * is open, MapMode update code 1213 refreshes the count for this NPC, and the join button asks
 * MapMode to change to the dungeon map.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using Com.Game.Module.Manager;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.WaBao
{
    class MysticalFBView:BaseView<MysticalFBView>
    {
        private UILabel currentLbl;
        private UIGrid grid;
		private UIScrollView scrollView;
        private List<ItemContainer> goodsList = new List<ItemContainer>();
		private GameObject item;
        private Button btn_join;
        /// <summary>
        /// Instance id of the opened NPC, narrowed from the display's ulong id; it is used to match
        /// count updates and is passed on when joining.
        /// </summary>
        private uint NpcId;
        private uint mapId;
        private uint bossId;
        private uint pepole_max;
        /// <summary>
        /// Entry count known at open time; later updates from MapMode go straight to the label and
        /// do not change this field.
        /// </summary>
        public uint pepole_curEnterNum;         

        public override string url
        {
            get
            {
                return "UI/Wabao/MysticalFBView.assetbundle";
            }
        }

        public override bool IsShowMoney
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

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = delegate(GameObject go) {
                this.CloseView();
            };
           
            // The [rrggbb]...[-] wrapper is NGUI colour markup around the localized text.
            this.FindInChild<UILabel>("title_2").text = string.Format("[ffffff]{0}[-]",LanguageManager.GetWord("MysticalFBView_100"));
            this.FindInChild<UILabel>("desc").text = string.Format("[ba926e]{0}[-]", LanguageManager.GetWord("MysticalFBView_200"));

            currentLbl = this.FindInChild<UILabel>("pepoleNum");
            btn_join = this.FindInChild<Button>("btn_join");
            btn_join.onClick = onClickJoin;
            

			this.grid = this.FindInChild<UIGrid>("content/grid");
			this.scrollView = this.FindInChild<UIScrollView>("content");
			this.item = FindChild("content/grid/item1");
			item.name = "0000";
            var cmp = NGUITools.AddMissingComponent<ItemContainer>(item);
            cmp.initContainer();
			this.item.SetActive(false);

			// There are only 12 slots: rewards beyond the 12th are not shown, and unused slots are
			// hidden by updateItemIcon.
			for (int i = 0; 12 > i; i++)
			{
				GameObject itemObj = NGUITools.AddChild(this.grid.gameObject, this.item);
                itemObj.transform.localScale = new Vector3(0.85f,0.85f,1);
				itemObj.name = string.Format("{0:D4}", this.goodsList.Count);
				ItemContainer com = NGUITools.AddMissingComponent<ItemContainer>(itemObj);
				com = itemObj.GetComponent<ItemContainer>();
				this.goodsList.Add(com);
				itemObj.SetActive(true);
			}

			this.grid.Reposition();
			this.scrollView.ResetPosition(); 
        }

        protected override void HandleAfterOpenView()
        {
            updateEnterNum(pepole_curEnterNum);
            updateItemIcon();
        }

        /// <summary>
        /// display must be a ServerNpcDisplay carrying an NpcVo, and a SysmysteryVo must exist for
        /// its config id. All fields are set before base.OpenView because HandleAfterOpenView reads
        /// them.
        /// </summary>
        public void OpenView(BaseDisplay display)
        {                                            
            ServerNpcDisplay serverDisplay = display as ServerNpcDisplay;
            uint npcConfigId = serverDisplay.GetMeVoByType<NpcVo>().NpcId;
            ulong id = display.GetVo().Id;
            SysmysteryVo vo = BaseDataMgr.instance.GetDataById<SysmysteryVo>(npcConfigId);
            mapId = vo.map;
            NpcId = (uint)id;
            bossId = vo.boss_id;
            pepole_curEnterNum = serverDisplay.GetMeVoByType<NpcVo>().currEnterNum;
            pepole_max = serverDisplay.GetMeVoByType<NpcVo>().enterNumMax;
            base.OpenView();        
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdatedWithParam += DataHandlerParm;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdatedWithParam -= DataHandlerParm;
        }

        private void DataHandlerParm(object sender,int code,object param)
        {
            // For code 1213 the param is read as a uint array of {NPC instance id, new entry
            // count}; updates for other NPCs are ignored.
            uint[] values = param as uint[];
            if (code == 1213)
            {
                if (NpcId == values[0])
                {
                    updateEnterNum(values[1]);
                }
            }
        }

        private void updateEnterNum(uint curEnterNum)
        {     
            // The maximum shown here is pepole_max as captured in OpenView.
            string desc = string.Format(LanguageManager.GetWord("MysticalFBView_300"),curEnterNum,pepole_max);
            currentLbl.text =  string.Format("[ffffff]{0}[-]",desc); 
        }

        private void updateItemIcon()
        {              
            SysMonsterVo vo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(bossId);          
            // goods_private_unbind is split into groups. With three or more groups, the group is
            // picked by job, so job 1 takes group 0; otherwise the first group is used. Each group
            // becomes rows of [goods id, count].
            var temp = StringUtils.GetValueListFromString3(vo.goods_private_unbind);
            int[][] itemArray;
            if (temp.Length >= 3)
            {
                itemArray = StringUtils.GetArrayStringToInt2(temp[MeVo.instance.job - 1]);
            }
            else
            {
                itemArray = StringUtils.GetArrayStringToInt2(temp[0]);
            }
            List<PKeyValue> list = getList(itemArray);
            // Highest colour first, so the best rewards fill the first slots.
            list.Sort(sortList);

            for (int i = 0; i < goodsList.Count; i++)
            {
                var icon = goodsList[i];
                if (list.Count > i)
                {
					UInt32 id = list[i].key;
					bool isEquip = GoodsConst.IsEquip(id);
					Singleton<ItemManager>.Instance.InitItem(icon, id, isEquip ? ItemType.Equip : ItemType.Prop, true);
                    icon.GoodsId = id;
                    if (isEquip)
                    {
                        SysEquipVo equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(id);
						NGUITools.FindInChild<UILabel>(icon.gameObject, "name").text = ColorUtils.GetEquipColor(equip.color,equip.name);
                    }
                    else
                    {
                        SysItemVo item1 = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
						NGUITools.FindInChild<UILabel>(icon.gameObject, "name").text = ColorUtils.GetEquipColor(item1.color, item1.name);
                    }
                    icon.setTipsActive(true);
                    icon.setGoods(icon.GoodsId, 0, true);
                    icon.updateGoodsSprite(true);
                    icon.setItemCount(list[i].val, true);
                }
                else
                {
                    // Slots past the end of the list are hidden; for example, 5 rewards leave
                    // slots 5 to 11 hidden.
                    goodsList[i].SetActive(false);
                }
            }

        }

        private void onClickJoin(GameObject go)
        {
            // Passes the NPC instance id along with the dungeon map id.
            Singleton<MapMode>.Instance.changeScene(mapId,false,0,0,NpcId);
        }

        /// <summary>
        /// Each row's first value becomes key (the goods id) and its second becomes val (the
        /// count), so every row needs at least two values.
        /// </summary>
        private List<PKeyValue> getList(int[][] itemArray)
        {
            List<PKeyValue> list = new List<PKeyValue>();
            for (int i = 0; i < itemArray.Length; i++)
            {
                PKeyValue kv = new PKeyValue();
                kv.key = (uint)itemArray[i][0];
                kv.val = (uint)itemArray[i][1];
                list.Add(kv);
            }
            return list;
        }

        /// <summary>
        /// Comparator for List.Sort. The higher colour, looked up in SysEquipVo or SysItemVo, sorts
        /// first. On equal colour, a sorts first if it is equipment, otherwise b sorts first if it
        /// is equipment, and two non-equipment entries compare equal. For example, a colour 4 item
        /// against a colour 3 equipment returns -1.
        /// </summary>
        private int sortList(PKeyValue a,PKeyValue b)
        {
			int color = 0;
			bool aIsEquip = false;
            if (GoodsConst.IsEquip(a.key))
            {
				aIsEquip = true;
                SysEquipVo vo1 = BaseDataMgr.instance.GetDataById<SysEquipVo>(a.key);
                color = vo1.color;
            }
            else
            {
                SysItemVo vo2 = BaseDataMgr.instance.GetDataById<SysItemVo>(a.key);
                color = vo2.color;
            }

			int color2 = 0;
			bool bIsEquip = false;
			if (GoodsConst.IsEquip(b.key))
			{
				bIsEquip = true;
				SysEquipVo vo1 = BaseDataMgr.instance.GetDataById<SysEquipVo>(b.key);
				color2 = vo1.color;
			}
			else
			{
				SysItemVo vo2 = BaseDataMgr.instance.GetDataById<SysItemVo>(b.key);
				color2 = vo2.color;
			}

			if (color > color2)
			{
				return -1;
			}
			if (color < color2)
			{
				return 1;
			}
			if (aIsEquip)
			{
				return -1;
			}
			if (bIsEquip)
			{
				return 1;
			}
            return 0;
        }

    }
}
