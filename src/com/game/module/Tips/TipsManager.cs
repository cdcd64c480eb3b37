/*
 * Opens the tips popups for monsters, goods, trumps, text and daily activities, and registers
 * press or click handlers on UI containers that open them. Press handlers open the tip on
 * press-down at the container's world position and, under A_AutoRule, close it on release. Trump
 * data is routed by its runtime type to the matching TrumpTipsView overload, and goods ids are
 * routed by category through GoodsConst.
 */
using UnityEngine;
using com.game.module.test;
using Assets.Scripts.com.game.module.Tips;
using com.game.consts;
using Com.Game.Module.Trump;
using com.game.vo;
using com.game.data;
using com.game.module.Tips;
using com.elrinia.bases.debug;

namespace Com.Game.Module.Tips {
    public class TipsManager : Singleton<TipsManager> {

        public void CloseAllTips()
        {
        }

        /// <summary>
        /// 打开怪物TIPS
        /// </summary>
        public void openTipsByMonsterId(uint monsterId, MonsterContainer monsterContainer,
            PopupRule popupRule, ViewLayer layerType = ViewLayer.TopUILabyer){
            // A null container is logged and nothing is registered.
            if(monsterContainer == null){
                Log.error(monsterContainer, "can not be null");
                return;
            }
            // Replaces any existing onPress; the popup opens at the container's world position.
            monsterContainer.onPress = (GameObject go, bool state) => {
                if(state){
                    Singleton<MonsterTipsView>.Instance.openViewByMonsterVo(monsterId, popupRule, monsterContainer.transform.position.x, monsterContainer.transform.position.y, layerType);
                }else{
                    // Only A_AutoRule closes on release; under other rules the tip stays open
                    // after the press ends.
                    switch(popupRule)
                    {
                        case PopupRule.A_AutoRule:
                            Singleton<MonsterTipsView>.Instance.CloseView();
                            break;
                    }
                }
            };
        }

        /// <summary>
        /// Does nothing when the clicked object has no ItemContainer or no goods info; otherwise
        /// closes any open equipment tip before reopening it for this item.
        /// </summary>
        private void OnEquiptTipsBtnClick(GameObject e)
        {
            ItemContainer ic = e.GetComponent<ItemContainer>();
            if (ic == null || ic.GoodsInfo == null) return;
            Singleton<EquiptTipsView>.Instance.CloseView();
            Singleton<EquiptTipsView>.Instance.OpenViewByVo(ic.GoodsInfo, ic.equiptTipsState, PopupRule.A_AutoRule, e, 0, false, ic.equipPos);
        }

        /// <summary>
        /// 打开物品TIPS
        /// </summary>
        /// <param name="istyle"> 显示样式 链接物品tips</param>
        public void ShowGoodsTips(uint goodsId, ItemContainer itemContainer, PopupRule popupRule, object data = null, int istyle=0) {
            // itemContainer is read without a null check, so a null container throws here.
            float posX = itemContainer.transform.position.x;
            float posY = itemContainer.transform.position.y;
            
            // Checked in order: equipment, trump, medal, then generic goods. Equipment always
            // opens with NoBtns and A_AutoRule, whatever popupRule was passed.
            if (GoodsConst.IsEquip(goodsId))
            {
                Singleton<EquiptTipsView>.Instance.OpenViewById(goodsId, EquiptTipsState.NoBtns, PopupRule.A_AutoRule, itemContainer.gameObject, itemContainer.equipPos);
                Singleton<EquiptTipsView>.Instance.SetBind(itemContainer.isBind);
            }
            else if (GoodsConst.IsTrump(goodsId))
            {
                this.openTrumpTips(goodsId, itemContainer, popupRule);
            }
            else if (GoodsConst.IsMedal(goodsId))
            {
                Singleton<MedalTips>.Instance.openViewByID(goodsId, popupRule, posX, posY, true, istyle);
            }
            else
            {
                Singleton<GoodsTipsView>.Instance.openViewByGoodsId(goodsId, popupRule, posX, posY, null, string.Empty);
                Singleton<GoodsTipsView>.Instance.SetBind(itemContainer.isBind);
            }
        }

        public void openTipsByGoodsId(uint goodsId, ItemContainer itemContainer, PopupRule popupRule, PCustomDataType.PGoods pgoods = null) {
            if(itemContainer == null){
                Log.error(itemContainer, "can not be null");
                return;
            }
            // Removing first keeps repeated calls from stacking the handler; removing a delegate
            // that is not attached does nothing in C#.
            itemContainer.onClick -= OnEquiptTipsBtnClick;
            if (GoodsConst.IsEquip(goodsId) && itemContainer.equipTipsModeClick)
            {
                itemContainer.onClick += OnEquiptTipsBtnClick;
                return;
            }
            // A default click handler is set only when none exists, so a handler assigned earlier
            // is kept.
            if(itemContainer.onClick == null){
                itemContainer.onClick = (GameObject go) => {
                    itemContainer.ShowGoodsTipsNowManual();
                };
            }
        }

        /// <summary>
        /// A null data clears the press handler. When the container is a Button, the handler is
        /// assigned through the Button type; otherwise it goes through UIWidgetContainer.
        /// </summary>
        public void regisetTipsByTrump(object data, UIWidgetContainer container, PopupRule popupRule)
        {
            Button button = container as Button;
            if (data == null)
            {
                if (button != null)
                {
                    button.onPress = null;
                }
                else
                {
                    container.onPress = null;
                }
                return;
            }

            // The closure captures data, container and popupRule at registration time.
            UIWidgetContainer.BoolDelegate onPress = (GameObject go, bool state) =>
            {
                if (state)
                {
                    openTrumpTips(data, container, popupRule);
                }
                else
                {
                    switch (popupRule)
                    {
                        case PopupRule.A_AutoRule:
                            Singleton<TrumpTipsView>.Instance.CloseView();
                            break;
                    }
                }
            };
            if (button != null)
            {
                button.onPress = onPress;
            }
            else
            {
                container.onPress = onPress;
            }
        }

        public void registTextTips(UIWidgetContainer wc, string text,PopupRule rule){
            // The text tip closes on every release; rule is only passed on to openView.
            wc.onPress = (GameObject go,bool state)=>{
                if(state)
                {
                    Vector3 pos = go.transform.position;
                    Singleton<TextTipsView>.Instance.openView(text, rule, pos.x, pos.y);
                } else
                {
                    Singleton<TextTipsView>.Instance.CloseView();
                }
            };
        }

        public void openTrumpTips(object data, UIWidgetContainer container, PopupRule popupRule) {
            // A boxed int must be unboxed as int before it is cast to uint, so a boxed 5 becomes
            // 5u. Data of any other type opens nothing.
            if(data is int || data is uint)
            {
                Singleton<TrumpTipsView>.Instance.openViewByTrumpId(data is int ? (uint)(int)data : (uint)data, popupRule, container.transform.position.x, container.transform.position.y);
            }
            else if(data is PCustomDataType.PTrump)
            {
                Singleton<TrumpTipsView>.Instance.openViewByTrumpVo((PCustomDataType.PTrump)data, popupRule, container.transform.position.x, container.transform.position.y);
            }
            else if(data is TrumpVo)
            {
                Singleton<TrumpTipsView>.Instance.openViewByTrumpVo((TrumpVo)data, popupRule, container.transform.position.x, container.transform.position.y);
            }
            else if(data is LingBaoGroupItemVO)
            {
                Singleton<TrumpTipsView>.Instance.openViewByTrumpVo((LingBaoGroupItemVO)data, popupRule, container.transform.position.x, container.transform.position.y);
            }
            else if(data is PCustomDataType.PTrumpSetSnapshot)
            {
                Singleton<TrumpTipsView>.Instance.openViewByTrumpVo((PCustomDataType.PTrumpSetSnapshot)data, popupRule, container.transform.position.x, container.transform.position.y);
            }
        }

        // 注册日常活动模板Tips
        public void regiestActivityTips(SysDailyActivityVo data, UIWidgetContainer container)
        {
            //check并eject UIWidgetContainer 点击事件
            Button button = container as Button;
            // A null data clears the click handler and registers nothing.
            if (data == null)
            {
                if (button != null)
                {
                    button.onClick = null;
                }
                else
                {
                    container.onClick = null;
                }
                return;
            }

            UIWidgetContainer.VoidDelegate onClick = (GameObject go) =>
            {
                // Opens the activity tip at the container's world position.
                Singleton<ActivityTipsView>.Instance.openViewByVO(data, container.transform.position.x, container.transform.position.y);
            };
            //add 事件
            if (button != null)
            {
                button.onClick = onClick;
            }else{
                container.onClick = onClick;
            }
        }
    }
}
