/*
 * Popup that shows the next suggested item from EquipPutOnMode's shared queue and lets the player
 * wear it. It displays the last queued entry, the same one EquipPutOnMode.EquipPutOn equips. Once
 * the queue is empty it closes itself and cancels any pending auto-equip. The static
 * defultCkbValue holds the don't-remind toggle, and EquipPutOnMode reads it to choose between
 * opening and closing the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.data;
using com.game.vo;
using Com.Game.Module.Role;
using Com.Game.Module.Equip;

namespace com.game.module.Role.Equip{
using Assets.Scripts.com.game.module.Identify;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
    using System.Collections.Generic;

    public class EquipPutOnView : BaseView<EquipPutOnView>{
        ItemContainer ic;
        Button btnEquip;
        UILabel txtEquipName;
        UIToggle checkBox;
        /// <summary>
        /// Static so the toggle survives the view being destroyed on close; it is saved on close
        /// and on the equip click.
        /// </summary>
        public static bool defultCkbValue=false;

        /// <summary>
        /// Read-through to the mode's list, so the view holds no copy of its own.
        /// </summary>
        List<PCustomDataType.PGoods> tipsEquipList{get { return Singleton<EquipPutOnMode>.Instance.tipsEquipList; }}
        public override string url {get{return "UI/Equip/EquipPutOnView.assetbundle";}}
        public override bool IsCloseCantrol {get{return false;}}
        public override bool isDestroy {get{return true;}}
        public override ViewLayer layerType {get{return ViewLayer.TopUILabyer;}}
        public override ViewType viewType {get{return ViewType.CityView;}}

        protected override void Init(){
            (FindInChild<Button>("anchor/btn_close")).onClick=(delegate {
                CloseView();
            });
            ic= NGUITools.AddMissingComponent<ItemContainer>(FindChild("anchor/item")).initContainer();
            checkBox=NGUITools.FindInChild<UIToggle>(gameObject,"anchor/notTips/ckb_danxuan_gou");
            // Restores the saved toggle because the view is rebuilt each time it opens.
            checkBox.value=defultCkbValue;
            btnEquip=FindInChild<Button>("anchor/btn_equip");
            btnEquip.onClick=OnEquipClick;
            btnEquip.label.text=LanguageManager.GetWord("EquipPutOnView_100");
            txtEquipName=FindInChild<UILabel>("anchor/name");
            ShowBetterEquip();
        }
        protected override void HandleBeforeCloseView(){
            defultCkbValue=checkBox.value;
        }
        public  void OpenView(){
			// An open view is refreshed in place; otherwise the base open path runs, and Init
			// shows the item.
			if (IsOpened) {
				ShowBetterEquip();
			} else {
				base.OpenView ();
			}
		 }
        void ShowBetterEquip()
        {
            // Guards against calls before Init has built the item container.
            if (this.gameObject == null||ic == null){
                return;
            }
            
            // Closing here does not end the method; the item below is still set on the container.
            if(defultCkbValue){
                CloseView();
			}
            if(tipsEquipList.Count>0)
            {
                var idx=tipsEquipList.Count-1;
                PCustomDataType.PGoods pGoods = tipsEquipList[idx];                    
                SysEquipVo goods=BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);
                ic.setGoods(pGoods.goodsId,pGoods.id,true);
                ic.updateGoodsSprite(true);
                txtEquipName.text=ColorUtils.GetEquipColor(goods.color,goods.name);
            }
            else{
                // An empty queue also cancels the delayed auto-equip, so no five-second timer
                // stays pending.
                ic.Clear();
                CloseView();
                Singleton<EquipPutOnMode>.Instance.RemoveAutoEquip();
            }

        }
        private void OnEquipClick(GameObject go)
        {
            // Saves the toggle before equipping, because EquipPutOn reads it to decide whether to
            // reopen this view.
            defultCkbValue=checkBox.value;
            Singleton<EquipPutOnMode>.Instance.EquipPutOn();
            if(Singleton<IdentifyView>.Instance.IsOpened)
                Singleton<IdentifyView>.Instance.SelectAnotherOne();
            if(Singleton<EquiptTipsView>.Instance.IsOpened)
                Singleton<EquiptTipsView>.Instance.CloseView();
        }
    }
}
