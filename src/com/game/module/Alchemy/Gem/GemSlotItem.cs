/*
 * A gem slot widget. Init adds an ItemContainer to the same GameObject, shows the empty icon and
 * records the slot index. UpdateLock then compares RuneMode's unlock level for that index with the
 * player's level to set isLock and show or hide the level label.
 */
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Com.Game.Module.Manager;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace com.game.module.Alchemy.Gem
{
    public class GemSlotItem : MonoBehaviour
    {
        public int index;
        public ItemContainer item;
        public bool isLock;
        private UISprite selectBG;

        public void Init(int index)
        {
            this.selectBG = NGUITools.FindInChild<UISprite>(base.gameObject, "selectBG");
            this.item = base.gameObject.AddComponent<ItemContainer>().initContainer();
            this.item.setTipsActive(false);
            this.item.setGoods(Singleton<ItemManager>.Instance.EMPTY_ICON, 0, true);
            this.item.updateGoodsSprite(true);
            this.index = index;
            // This has to come after item and index are set, because UpdateLock reads both.
            this.UpdateLock();
        }

        public void SetSelectState(bool val)
        {
            if (selectBG != null)
            {
                NGUITools.SetActive(selectBG, val);
            }
        }

        public void UpdateLock()
        {
            UILabel label = NGUITools.FindInChild<UILabel>(this.item.gameObject, "lab_lv");
            // The slot stays locked while its unlock level is above the player's level. For
            // example, an unlock level of 30 at player level 29 shows "Lv.30" and sets isLock. At
            // level 30 the label hides and the slot opens.
            if (RuneMode.slotUnLockLvl[this.index] > MeVo.instance.Level)
            {
                label.text = "Lv." + RuneMode.slotUnLockLvl[this.index];
                NGUITools.SetActive(label, true);
                this.isLock = true;
            }
            else
            {
                NGUITools.SetActive(label, false);
                this.isLock = false;
            }
        }
    }
}
