/*
 * Popup built from OffHookMode.info that summarises the off-hook session. It lists up to ten goods
 * sorted by color, shows the level and percent before and after, the exp gained, and the hook time
 * against the total time. Three buttons claim the goods, close the popup, or switch to
 * OffHookView. Claiming and closing both go through CloseSelfView, which also asks
 * ResourceRecoveryMode to check whether its view should open next.
 */
using com.game.module.RoleReborn;
using Proto;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using UnityEngine;
using com.game.utils;
using Com.Game.Module.ResourceRecovery;

namespace Com.Game.Module.OffHook
{
    /**
	 * @brief:挂机返回登录时的Tips提示 
	 */
    public class OffHookTip : BaseView<OffHookTip>
    {
        private UILabel timeLabel;
        private UILabel time;
        private UILabel levelLabel;
        private UILabel level;
        private UILabel level2;
        private UILabel expLabel;
        private UILabel exp;
        private UILabel tips;

        #region 覆写接口

        public override string url
        {
            get { return "UI/OffHook/OffHookTip.assetbundle"; }
        }

        /// <summary>
        /// IsCloseCantrol is false, ViewLayer is NoneLayer and ViewType is CityView. isDestroy true
        /// means the view is destroyed when closed instead of kept.
        /// </summary>
        public override bool IsCloseCantrol { get { return false; } }

        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }

        public override bool IsShowMoney
        {
            get { return true;}
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
			this.FindInChild<Button>("container/btn_go").onClick = OnGetGoods;
            this.FindInChild<Button>("container/btn_close").onClick = delegate (GameObject o) { CloseSelfView(); };
            // This path calls CloseView directly, so unlike the close and claim buttons it skips
            // the resource recovery check.
            this.FindInChild<Button>("container/btn_offhook").onClick = delegate (GameObject o) 
            {
                Singleton<OffHookView>.Instance.OpenView();
                CloseView(); 
            };
            timeLabel = this.FindInChild<UILabel>("container/timelabel");
            time = this.FindInChild<UILabel>("container/time");

            levelLabel = this.FindInChild<UILabel>("container/levelLabel");
            level = this.FindInChild<UILabel>("container/level");
            level2 = this.FindInChild<UILabel>("container/level/level2");

            expLabel = this.FindInChild<UILabel>("container/expLabel");
            exp = this.FindInChild<UILabel>("container/exp");

            tips = this.FindInChild<UILabel>("container/tip");
        }

        public void CloseSelfView()
        {
            CloseView();
            Singleton<ResourceRecoveryMode>.Instance.CheckOpenResourceRecovery();
        }
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            UpdateInfo();

            // The view's object is moved to the TopUI layer after the labels are filled.
            // NGUITools.SetLayer applies the layer to the children as well.
            NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("TopUI"));
        }
        #endregion

        private void UpdateInfo()
        {

			RoleOffHookInfoMsg_3_57 data = Singleton<OffHookMode>.Instance.info;



			uint totalTime = 0;
			uint hookTime = 0;

            if(data.goods != null)
            {
                tips.color = ColorConst.WHITE_COLOR;
                tips.text = string.Format("[8b7560]{0}[-]", LanguageManager.GetWord("OffHookTip_100"));
                var tList = data.goods;
                // The sort works on the mode's own goods list, so the new order stays in
                // OffHookMode.info after the popup closes.
                tList.Sort(SortGoods);
                // The list is capped at ten entries. The break stops early for shorter lists, and
                // the comma is left out after the true last entry of the list.
                for(var i = 0; i<10; i++)
                { 
                    if(i == tList.Count)
                        break;
                    if(i<tList.Count)
                    {
                        // Equipment ids take their name and color from SysEquipVo, and all other
                        // ids from SysItemVo.
                        if(GoodsConst.IsEquip(tList[i].key))
                        {
                            SysEquipVo curData = BaseDataMgr.instance.GetDataById<SysEquipVo>(tList[i].key);
                            tips.text += string.Format(GoodsConst.ConvertColorFormat(curData.color,false),curData.name)  + string.Format("[5e4641]{0}[-]","X"+tList[i].val);
                            tips.text += (i == tList.Count -1) ? string.Empty : ", ";
                        }                           
                        else
                        {
                            SysItemVo curData = BaseDataMgr.instance.GetDataById<SysItemVo>(tList[i].key);
                            tips.text += string.Format(GoodsConst.ConvertColorFormat(curData.color,false),curData.name)  + string.Format("[5e4641]{0}[-]","X"+tList[i].val);
                            tips.text += (i == tList.Count -1) ? string.Format("[5e4641]{0}[-]",string.Empty) : string.Format("[5e4641]{0}[-]",", ");
                        }
                    }
                }
            }

			if(data != null)
			{
				totalTime = data.remainTime;

				hookTime = data.hookTime;

                // expPre and expNext are divided by 100 for display. For example, 4567 is shown as
                // 45.67%.
                level.text = Singleton<RoleRebornMode>.Instance.GetShowLv(data.lvlPre) + "（" + data.expPre / 100f + "%）";
                level2.text = Singleton<RoleRebornMode>.Instance.GetShowLv(data.lvlNext) + "（" + data.expNext / 100f + "%）";

                exp.text = data.exp.ToString();
			}

            // If data is null, both times stay 0. Otherwise the label shows the hooked time
            // followed by the total remaining time.
            this.FindInChild<UILabel>("container/time").text = TimeUtil.GetTimeHhmm2(hookTime) + LanguageManager.GetWord("OffHookTip_200") + TimeUtil.GetTimeHhmm2(totalTime) + ")";
        }

        /// <summary>
        /// Goods with a higher color come first, and equal colors fall back to ascending key. For
        /// example, keys 5 (color 4) and 3 (color 2) sort as 5 then 3. The same key returns 0.
        /// </summary>
        private int SortGoods(PCustomDataType.PKeyValue a, PCustomDataType.PKeyValue b)
        {
            if (a.key == b.key) return 0;
            int colora = 0;
            int colorb = 0;
            if (GoodsConst.IsEquip(a.key))
            {
                colora = BaseDataMgr.instance.GetDataById<SysEquipVo>(a.key).color;  
            }
            else
            {
                colora = BaseDataMgr.instance.GetDataById<SysItemVo>(a.key).color;  
            }
            if (GoodsConst.IsEquip(b.key))
            {
                colorb = BaseDataMgr.instance.GetDataById<SysEquipVo>(b.key).color; 
            }
            else
            {
                colorb = BaseDataMgr.instance.GetDataById<SysItemVo>(b.key).color; 
            }
            if (colora == colorb) return a.key > b.key ? 1 : -1;
            return colora > colorb ? -1 : 1;
        }

        int comparison3(PCustomDataType.PKeyValue x, PCustomDataType.PKeyValue y)
        {
			int re = 0;
			
			// This compares colors only from the item table, in ascending order.
			re = BaseDataMgr.instance.GetDataById<SysItemVo>(x.key).color.CompareTo (BaseDataMgr.instance.GetDataById<SysItemVo>(y.key).color);

			return re;

        }

        /// <summary>
        /// Colors are compared in descending order across both tables, reading the table that
        /// matches each id's kind.
        /// </summary>
        int comparison4(PCustomDataType.PKeyValue x, PCustomDataType.PKeyValue y)
        {
            int re = 0;

            //都是装备
			if (GoodsConst.IsEquip(x.key) && GoodsConst.IsEquip(y.key))
            {
				SysEquipVo eqV = BaseDataMgr.instance.GetDataById<SysEquipVo>(x.key);

				SysEquipVo eqV2 = BaseDataMgr.instance.GetDataById<SysEquipVo>(y.key);
				re = eqV2.color.CompareTo (eqV.color);
			}
            //X是装备Y不是装备
			else if(GoodsConst.IsEquip(x.key) && !GoodsConst.IsEquip(y.key))
            {
				SysEquipVo eqV = BaseDataMgr.instance.GetDataById<SysEquipVo>(x.key);
				SysItemVo itemV = BaseDataMgr.instance.GetDataById<SysItemVo>(y.key);

				re = itemV.color.CompareTo (eqV.color);
			}
            //都是物品
			else if(!GoodsConst.IsEquip(x.key) && !GoodsConst.IsEquip(y.key))
            {
                SysItemVo ItemV = BaseDataMgr.instance.GetDataById<SysItemVo>(x.key);
				SysItemVo itemV2 = BaseDataMgr.instance.GetDataById<SysItemVo>(y.key);

				re = itemV2.color.CompareTo (ItemV.color);
			}
            //X是物品Y是装备
            else if (!GoodsConst.IsEquip(x.key) && GoodsConst.IsEquip(y.key))
            {
                SysItemVo ItemV = BaseDataMgr.instance.GetDataById<SysItemVo>(x.key);
                SysEquipVo eqV = BaseDataMgr.instance.GetDataById<SysEquipVo>(y.key);

				re = eqV.color.CompareTo (ItemV.color);
            }
        
            return re;  
        }

        void OnGetGoods(GameObject go)
        {
			RoleOffHookInfoMsg_3_57 data = Singleton<OffHookMode>.Instance.info  ;


			// Without a message or any goods, a notice is shown and no request is sent. Otherwise
			// the claim request is sent and the popup closes through CloseSelfView.
			if (data == null || data.goods.Count <= 0) 
			{
				MessageManager.Show(LanguageManager.GetWord("OffHookTip_300"));
				return;
			}
			    
            Singleton<OffHookControl>.Instance.RequestGetGoods();
            CloseSelfView();
        }
    }
}
