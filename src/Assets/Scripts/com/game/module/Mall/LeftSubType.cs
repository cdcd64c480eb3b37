/*
 * Drives one subtype entry in the mall's left toggle list. SetInfo caches the item, its UIToggle
 * and the subtype data, then calls Init, which fills the labels and picks the initial toggle state
 * from MallMode.subType. OnStateChange later writes a newly selected subtype back to MallMode and
 * hands the matching goods to MallView.
 */
using System.Collections.Generic;
using com.game.module.Mall;
using com.game.module.test;
using UnityEngine;
using XLua;

namespace Assets.Scripts.com.game.module.Mall
{
    public class LeftSubType : MonoBehaviour
    {
        public void SetInfo(GameObject leftItem, byte openType, PCustomDataType.PSubTypeInfo subTypeInfo)
        {

            this.isCurrToggle = false;
            this.leftItem = leftItem;
            this.btn_toggle = leftItem.GetComponent<UIToggle>();
            this.subTypeInfo = subTypeInfo;
            this.openType = openType;
            this.Init();
        }
        
        private void Init()
        {
            this.leftItem.name = this.subTypeInfo.subType.ToString();
            NGUITools.FindInChild<UILabel>(this.leftItem, "label").text = this.subTypeInfo.name;
            NGUITools.FindInChild<UILabel>(this.leftItem, "hightlight/label").text = this.subTypeInfo.name;
            // The hhhd sprite shows only for subType 1, and only while MallMode.isShowShopRedTips
            // is set.
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(this.leftItem, "hhhd"), this.subTypeInfo.subType == 1 &&
                                                                  Singleton<MallMode>.Instance.isShowShopRedTips);
            this.btn_toggle.startsActive = false;
            // The entry starts selected only when it matches MallMode.subType and leftItem is
            // active in the hierarchy; otherwise both value and isCurrToggle are cleared.
            if (this.subTypeInfo.subType == Singleton<MallMode>.Instance.subType && this.leftItem.activeInHierarchy)
            {
                this.btn_toggle.value = true;
                this.isCurrToggle = true;
            }
            else
            {
                this.btn_toggle.value = false;
                this.isCurrToggle = false;
            }

            this.btn_toggle.onStateChange = this.OnStateChange;
        }

        public void OnStateChange(bool state)
        {

            // Deselection does nothing here; only the toggle that turns on updates MallMode.
            if (state)
            {
                Singleton<MallMode>.Instance.subType = this.subTypeInfo.subType;
                List<PCustomDataType.PLimitGoods> listPlimitgoods = Singleton<MallMode>.Instance.getListPlimitgoods(this.openType, this.subTypeInfo.subType);
                // The list is fetched for every open type, but the view refresh is skipped when
                // openType is 4.
                if (this.openType != 4)
                {
                    Singleton<MallView>.Instance.updateViewBySubType(listPlimitgoods);
                }

            }
        }

        public UILabel highlightText;

        public GameObject leftItem;

        private byte openType;

        public UISprite hhhd;

        public UIToggle btn_toggle;

        public PCustomDataType.PSubTypeInfo subTypeInfo;

        public bool isCurrToggle;
    }
}
