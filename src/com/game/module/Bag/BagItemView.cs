/*
 * Drives one bag slot on top of an ItemContainer, showing either a goods record or an empty or
 * locked background, plus its overlay markers. Awake builds the container and finds the marker
 * sprites. SetInfo is the entry point and can run before Awake, which it then calls itself.
 * SetInfo redraws the slot only when the record changes, but always finishes with UpdateInfo,
 * which recomputes the upgrade arrow. The "xin" and time-limit markers share one sprite and two
 * flags. Clicks go to a handler set through onClick, or to OnItemClick, which unlocks the slot or
 * forwards to OnClickHandler.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using UnityEngine;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;


namespace com.game.module.Bag
{
    public class BagItemView : MonoBehaviour
    {
        /// <summary>
        /// Invoked by OnItemClick for unlocked slots only; locked slots send an unlock request
        /// instead.
        /// </summary>
        public System.Action<BagItemView> OnClickHandler;
        public PCustomDataType.PGoods pGoods;
        public  ItemContainer item;
        /// <summary>
        /// Chooses between the lock icon and the empty icon for slots without goods; it is read by
        /// SetInfo and by the isLock setter.
        /// </summary>
        bool _isLock;
        public UISprite uptips;
        public UISprite identify;
        /// <summary>
        /// 位置(索引)
        /// </summary>
        public int pos = 0;
        /// <summary>
        /// Holds a handler assigned before Awake, so Awake can install it in place of the default
        /// OnItemClick.
        /// </summary>
        UIWidgetContainer.VoidDelegate _onClick;
        /// <summary>
        /// Guards Awake so that SetInfo's early call and Unity's own call do not add and initialise
        /// the container twice.
        /// </summary>
        bool isInit = false;
        public UISprite xin;
        /// <summary>
        /// The xin and isShowXin pair and isShowXianshi both drive the same xin sprite; when both
        /// are set, the "xin" image wins.
        /// </summary>
        bool isShowXin;
        bool isShowXianshi;
        PCustomDataType.PGoods goods;
        List<uint> HasGoodsID;

        #region public

        /// <summary>
        /// 点击回调
        /// </summary>
        public UIWidgetContainer.VoidDelegate onClick
        {
            set
            {
                // The handler is kept in _onClick, and it is applied to item once Awake has
                // created it.
                _onClick = value;
                if (item != null)
                {
                    item.onClick = value;
                }
            }
        }

        /// <summary>
        /// A click handler set earlier through onClick replaces OnItemClick entirely, so that slot
        /// never reaches OnClickHandler or the unlock request.
        /// </summary>
        void Awake()
        {
            if (isInit)
            {
                return;
            }
            isInit = true;
            item = NGUITools.AddMissingComponent<ItemContainer>(gameObject).initContainer();
            if (_onClick != null)
            {
                item.onClick = _onClick;
            }
            else
            {
                item.onClick = OnItemClick;
            }

            uptips = NGUITools.FindInChild<UISprite>(gameObject, "uptips");
            NGUITools.SetActive(uptips, false);

            xin = NGUITools.FindInChild<UISprite>(gameObject, "xin");
            identify = NGUITools.FindInChild<UISprite>(gameObject, "identify");
            NGUITools.SetActive(identify, false);
        }

        /// <summary>
        /// The flag is stored even when the sprite is kept hidden or kept on "xin", so
        /// SetXinVisible can restore the time-limit image once "xin" is turned off.
        /// </summary>
        private void SetXianshiVisible(bool visible)
        {
            isShowXianshi = visible;
            if (xin != null)
            {
                if (isShowXin)
                {
                    return;
                }
                NGUITools.SetActive(xin, visible);
                if (visible)
                {
                    xin.spriteName = "xianshi";
                }
            }
        }

        /// <summary>
        /// Turning "xin" off falls back to the time-limit image if that flag is still set; for
        /// example, a time-limited item keeps its "xianshi" marker after it is clicked.
        /// </summary>
        public void SetXinVisible(bool visible)
        {
            isShowXin = visible;
            if (xin == null)
            {
                return;
            }
            NGUITools.SetActive(xin, visible);
            if (visible)
            {
                xin.spriteName = "xin";
            }
            else if (isShowXianshi)
            {
                SetXianshiVisible(true);
            }
        }


        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetInfo(PCustomDataType.PGoods vo)
        {
            if (!isInit)
            {
                Awake();
            }
            // Passing the same record again skips the full redraw, but the upgrade arrow below is
            // still refreshed.
            if (vo != null && this.pGoods == vo)
            {
            }
            else
            {
                this.pGoods = vo;
                if (vo != null)
                {
                    // Filled slots use the drag-scroll button type so a drag on an item scrolls
                    // the bag list, while empty slots revert to Normal.
                    item.buttonType = Button.ButtonType.DragScrollView;
                    item.setTipsActive(false);
                    item.setGoods(vo.goodsId, vo.id, true);
                    item.SetBind(vo.bind);
                    item.GoodsInfo = vo;
                    item.setItemCount(vo.count);
                    item.updateGoodsSprite(true);
                    item.setGemEffect(vo);


                    // The mask turns gray only when IsJobCanEquip and CanAndNotIdentify both
                    // return true; every other case is set back to white, because slots are reused
                    // for different goods.
                    var defIdentify = IdentifyPGoods.CanAndNotIdentify(pGoods);
                    var defJob = VoUtils.IsJobCanEquip(pGoods);
                    NGUITools.SetActive(identify, defIdentify);
                    // The gray mask is applied here and is reset to white for goods that should
                    // not be gray.
                    if (defJob && defIdentify)
                    {
                        item.setMaskColor(ColorConst.GRAY_COLOR);
                    }
                    else
                    {
                        item.setMaskColor(ColorConst.WHITE_COLOR);
                    }

                    GameObject spr_combin = NGUITools.FindChild(this.item.gameObject, "hecheng");
                    spr_combin.SetActive(GoodsMode.Instance.ShowCombinTips(vo.goodsId));

                    //是否在时限内
                    SetXianshiVisible((vo.expire != 0));
                }

                else
                {
                    item.buttonType = Button.ButtonType.Normal;
                    item.Clear();
                    //空道具，显示背景图
                    ItemManager.Instance.InitItem(this.item, _isLock ? ItemManager.Instance.LOCK_ICON : ItemManager.Instance.EMPTY_ICON, ItemType.BaseGoods);
                    item.setMaskColor(ColorConst.WHITE_COLOR);

                    GameObject spr_combin = NGUITools.FindChild(this.item.gameObject, "hecheng");
                    spr_combin.SetActive(false);

                    // The flag is cleared before SetXinVisible(false); otherwise that call would
                    // bring the time-limit image back on an empty slot.
                    isShowXianshi = false;
                    SetXinVisible(false);
                    NGUITools.SetActive(identify, false);
                }
            }
            UpdateInfo();
        }

        /// <summary>
        /// The "spr_cd" child is shown only when the argument is zero; any other value hides it,
        /// and nothing happens if the child is missing.
        /// </summary>
        public void setcdview(int i)
        {
            GameObject GO = NGUITools.FindChild(this.item.gameObject, "spr_cd");
            if (GO != null)
            {
                if (i == 0)
                {
                    GO.SetActive(true);
                }
                else {
                    GO.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 更新道具信息
        /// </summary>
        public void UpdateInfo()
        {
            // The arrow is first set from the power comparison in finalPowerDic, then later checks
            // can only turn it off. Those checks are pos 14, a different job, a required level
            // above the player's, identifiable but unidentified goods, and non-equipment.
            bool isEquip = GoodsConst.CompareOnBodyEquipt(pGoods);
            if (pGoods != null)
            {
                if (GoodsMode.Instance.finalPowerDic.ContainsKey(pGoods.id))
                {
                    NGUITools.SetActive(this.uptips, GoodsMode.Instance.finalPowerDic[pGoods.id] > MeVo.instance.FightPoint);
                    SysEquipVo tempSysEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);
                    if (tempSysEquipVo.pos == 14)
                    {
                        NGUITools.SetActive(this.uptips, false);
                    }
 
                    if (tempSysEquipVo.job != MeVo.instance.job || tempSysEquipVo.lvl > MeVo.instance.Level)
                    {
                        NGUITools.SetActive(this.uptips, false);
                    }
                    if (IdentifyPGoods.CanIdentify(pGoods) && !IdentifyPGoods.IsIdentify(pGoods))
                    {
                        NGUITools.SetActive(this.uptips, false);
                    }
                }

                if (!GoodsConst.IsEquip(pGoods.goodsId))
                {
                    NGUITools.SetActive(this.uptips, false);
                }

                // For pet equipment, this branch replaces every decision above, judged against the
                // current trump. The arrow shows when the trump's level is at least ten times the
                // item level, for example level 30 for an item level of 3. It also needs the item
                // to outrank any equipped item of the same subtype.
                if (VoUtils.GetGoodsType(pGoods) == GoodsMode.GoodsType.PetEquip)
                {
                    if (TrumpEquipMode.Instance.currPtrump == null)
                    {
                        NGUITools.SetActive(this.uptips, false);
                        return;
                    }
                    SysItemVo sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(pGoods.goodsId);

                    uint equidId = 0;
                    // Find returns 0 when no equipped item shares the subtype, and that 0 sends
                    // control to the branch for an empty slot.
                    equidId =  TrumpEquipMode.Instance.currPtrump.equips.Find(O =>
                    {
                        return BaseDataMgr.instance.GetDataById<SysItemVo>(O).subtype == sysItemVo.subtype;
                    });

                    if (equidId != 0)
                    {
                        SysItemVo equipItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(equidId);
                        if (sysItemVo.lvl > equipItemVo.lvl && TrumpEquipMode.Instance.currPtrump.level >= sysItemVo.lvl * 10)
                        {
                            NGUITools.SetActive(this.uptips, true);
                        }
                        else
                        {
                            NGUITools.SetActive(this.uptips, false);
                        }
  
                    }
                    else
                    {
                        if (TrumpEquipMode.Instance.currPtrump.level >= sysItemVo.lvl * 10)
                        {
                            NGUITools.SetActive(this.uptips, true);
                        }
                        else
                        {
                            NGUITools.SetActive(this.uptips, false);
                        }
                    }

                }
            }
            else
            {
                NGUITools.SetActive(this.uptips, false);
            }
        }

        /// <summary>
        /// 设置状态（临时锁定）
        /// </summary>
        public bool isLock
        {
            get
            {
                return _isLock;
            }
            // Assigning the current value does nothing; a real change redraws only empty slots,
            // since a filled slot's look does not depend on the lock.
            set
            {
                if (_isLock == value)
                {
                    return;
                }
                _isLock = value;
                //空道具，显示背景图
                if (pGoods == null)
                {
                    ItemManager.Instance.InitItem(this.item, _isLock ? ItemManager.Instance.LOCK_ICON : ItemManager.Instance.EMPTY_ICON, ItemType.BaseGoods);
                }
            }
        }

        /// <summary>
        /// Every click adds the goods to HasGoodsInfo and clears the "xin" marker, even on a locked
        /// slot.
        /// </summary>
        private void OnItemClick(GameObject go)
        {
            if (pGoods != null)
            {
                GoodsControl.Instance.HasGoodsInfo.Add(pGoods);
            }
            
            SetXinVisible(false);
            if (isLock)
            {
                // The slot index pos identifies which slot to unlock; any guide effect shown on
                // the bag is removed at the same time.
                GoodsControl.Instance.ReqUnLockBag(pos);

                if (GoodsView.Instance._effectGo != null)
                {
                    GameObject.Destroy( GoodsView.Instance._effectGo);
                }
            }
            else
            {
                if (OnClickHandler != null)
                {
                    OnClickHandler(this);
                }
            }
        }

        #endregion
    }

}
