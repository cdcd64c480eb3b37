/*
 * Drives one guild-depot slot as a MonoBehaviour on the slot object. Awake sets up its
 * ItemContainer, item click, delete tag and auction mark; SetInfo then shows either a filled slot
 * for a PGuildItem or an empty draggable slot for null. The auction mark shows when the item has a
 * non-zero auctionPrice. The delete tag shows only in GuildDepotView batch mode for items whose
 * auctionNum is 0, and deleting asks for confirmation before sending the request. Clicks on filled
 * slots are passed to the owner through OnClickHandler.
 */
using UnityEngine;
using PCustomDataType;
using Proto;
using com.game.Public.Confirm;
using System;
using com.game.module.test;
using com.game.consts;
using com.game.utils;
using Com.Game.Module.Manager;
using com.game.data;

namespace Com.Game.Module.Guild
{
    public class GuildDepotItem : MonoBehaviour
    {
        /// <summary>
        /// Set by the owning view; OnItemClick calls it only when the slot holds an item.
        /// </summary>
        public Action<GuildDepotItem> OnClickHandler;
        public PGuildItem pItem;
        public ItemContainer item;

        private GameObject markObj;

        private GameObject delTag;

        public int pos = 0;

        private void Awake()
        {
            // AddMissingComponent reuses an existing container or adds one; the result of
            // initContainer is what gets stored.
            item = gameObject.AddMissingComponent<ItemContainer>().initContainer();
            item.onClick = OnItemClick;
            markObj = NGUITools.FindChild(gameObject, "uptips");

            delTag = NGUITools.FindChild(gameObject, "deltag");
            delTag.GetComponent<Button>().onClick = OnDelClick;

            markObj.SetActive(false);
        }

        public void SetInfo(PGuildItem vo)
        {
            pItem = vo;
            if (pItem != null)
            {
                item.buttonType = Button.ButtonType.Normal;
                item.setTipsActive(false);
                // Count, goods, bind flag and then the sprite refresh are applied in that order,
                // so the sprite reflects the new goods.
                item.setItemCount(vo.num);
                item.setGoods(pItem.goodsId);
	            item.SetBind(pItem.bind);
                item.updateGoodsSprite();
            }
            else
            {
                // A null item turns the slot into an empty, draggable cell drawn with
                // ItemManager's empty icon.
                item.buttonType = Button.ButtonType.Dragable;
                item.setTipsActive(false);
                item.setGoods(0);
                item.setItemCount(0);
                Singleton<ItemManager>.Instance.InitItem(item, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods, true);
            }
            // A null slot or an auctionPrice of 0 keeps the mark hidden.
            markObj.SetActive(pItem != null && pItem.auctionPrice != 0);

            ShowDelTag();
        }

        public void SetMark()
        {
            markObj.SetActive(true);
        }

        public void ShowDelTag()
        {
            if (delTag != null)
            {
                // Reads IsBatchMode at call time, so calling it again refreshes the tag after the
                // mode changes; items with a non-zero auctionNum never show it.
                delTag.SetActive(Singleton<GuildDepotView>.Instance.IsBatchMode && pItem != null && pItem.auctionNum == 0);
            }
        }

        private void OnDelClick(GameObject go)
        {
            if (pItem != null)
            {
                string itemName;
                string quatily;
                GoodsConst.GetNameColor(pItem.goodsId, out itemName, out quatily);
                string content = string.Format(LanguageManager.GetWord("GuildDepotItem_100"), ColorUtils.GetColorText(quatily, itemName));
                // The callback reads pItem when the player confirms, not when the dialog opens.
                ConfirmMgr.Instance.ShowCommonAlert2(content, "DelGuildDepotItem", () =>
                {
                    Singleton<Waiting.WaitingView>.Instance.OpenView();
					Singleton<GuildMode>.Instance.DelGuildDepotItem(pItem.id); },
                    string.Empty, null, string.Empty);
            }
        }

        private void OnItemClick(GameObject go)
        {
            if (OnClickHandler != null && pItem!= null)
            {
                OnClickHandler(this);
            }
        }
    }
}
