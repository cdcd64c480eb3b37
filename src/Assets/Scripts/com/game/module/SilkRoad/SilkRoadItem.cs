/*
 * Binds one slot game object to a PSilkRoadsBox and keeps the slot's icon, frame background, box
 * sprite and count label in step with that box. SetInfo must run before Select, because Select
 * reads vo and the effect_background child that SetInfo creates. SetInfo looks up the goods type
 * and passes it to Effect_Background_Set, which picks a frame sprite from the goods' table row. A
 * box counts as loaded once nowNum reaches num. The box sprite, help mark, owned mark and label
 * all branch on that test, and the selection flag only adds a "-1" suffix to the box sprite name.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.game.data;
using com.game.Public.UICommon;
using UnityEngine;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using PCustomDataType;
using com.game.consts;
using com.game.manager;
using com.game.vo;

namespace Assets.Scripts.com.game.module.SilkRoad
{
    class SilkRoadItem
    {
        GameObject go;

        UISprite spIcon;
        UISprite spHas;
        UISprite spHelp;
        UISprite spBox;
        UILabel labelNum;
        /// <summary>
        /// SetInfo creates this as a child of go and destroys and rebuilds it on each later call,
        /// so it stays null until the first SetInfo.
        /// </summary>
        GameObject effect_background;

        /// <summary>
        /// Set by Select and read again by SetInfo, so refreshing the data keeps the selected box
        /// sprite.
        /// </summary>
        bool isSelect;

        public SilkRoadItem(GameObject go)
        {
            this.go = go;
            spIcon = NGUITools.FindInChild<UISprite>(go, "icon");
            spHas = NGUITools.FindInChild<UISprite>(go, "has");
            spHelp = NGUITools.FindInChild<UISprite>(go, "help");
            labelNum = NGUITools.FindInChild<UILabel>(go, "num");
            spBox = go.GetComponent<UISprite>();
        }

        public PSilkRoadsBox vo
        {
            get;
            private set;
        }

        public GameObject Go
        {
            get { return go; }
            set { go = value; }
        }

        /// <summary>
        /// 物品 背景特效设置
        /// </summary>
        private void Effect_Background_Set(ItemType itemType, uint goodsId, UISprite icon)
        {
            int color = 1;
            string str = string.Empty;
            
            if (itemType == ItemType.Item)
            {

                SysItemVo info = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);

                // If the goods have no table row, the method returns and the new background sprite
                // is left without an atlas or sprite name.
                if (info == null)
                {
                    return;
                }

                color = info.color;
                // A nonzero down_icon picks a per-goods background "bg_" plus the number from the
                // CommonIcon atlas, so 12 gives "bg_12". Zero falls back to a frame named from the
                // color, taken from the common atlas.
                if (info.down_icon != 0)
                {
                    if (icon != null)
                    {
                        effect_background.GetComponent<UISprite>().atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                        effect_background.GetComponent<UISprite>().spriteName = "bg_" + info.down_icon;
                    }
                }
                else
                {
                    effect_background.GetComponent<UISprite>().atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                    effect_background.GetComponent<UISprite>().spriteName = UIUtils.getItemFrameNameByColor(color) + "1";
                }

            }
            else if (itemType == ItemType.Equip)
            {

                SysEquipVo info = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId);

                if (info == null)
                {
                    return;
                }

                color = info.color;

                // Equipment rows have no down_icon path, so equipment always gets the color frame.
                if (icon != null)
                {
                    effect_background.GetComponent<UISprite>().atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                    effect_background.GetComponent<UISprite>().spriteName = UIUtils.getItemFrameNameByColor(color) + "1";
                }

            }
            else if (itemType == ItemType.PowerGoods)
            {

                // Power goods follow the same down_icon rule as items, but read it from the
                // SysPower table.
                SysPower info = BaseDataMgr.instance.GetDataById<SysPower>(goodsId);

                if (info == null)
                {
                    return;
                }
                color = info.color;
                if (info.down_icon != 0)
                {
                    if (icon != null)
                    {
                        effect_background.GetComponent<UISprite>().atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                        effect_background.GetComponent<UISprite>().spriteName = "bg_" + info.down_icon;
                    }
                }
                else
                {
                    effect_background.GetComponent<UISprite>().atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                    effect_background.GetComponent<UISprite>().spriteName = UIUtils.getItemFrameNameByColor(color) + "1";
                }
            }
        }

        /// <summary>
        /// Fills the slot for one box. Each call replaces the slot's effect_background child with a
        /// new one.
        /// </summary>
        internal void SetInfo(PSilkRoadsBox vo)
        {
            this.vo = vo;
            
            // The slot object is renamed to the box position, so position 3 names it "3".
            go.name = vo.pos.ToString();

            spIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            spIcon.spriteName = GoodsConst.GetIcon(vo.goodsId);

            SysItemVo sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(vo.goodsId);

            // The old background is destroyed before the new one is added, so repeated calls leave
            // one live effect_background per slot. Unity carries out Destroy at the end of the
            // frame.
            if (effect_background != null)
            {
                GameObject.Destroy(effect_background);
            }
            effect_background = NGUITools.AddChild(go);
            effect_background.name = "effect_background";
            effect_background.transform.localPosition = new Vector3(0, 55, 0);
            effect_background.AddComponent<UISprite>();
            effect_background.GetComponent<UISprite>().SetDimensions(60, 60);
            // Starts at 1.1, which is the same scale that Select gives the background when the
            // slot is not selected.
            effect_background.transform.localScale = Vector3.one * 1.1f;
            effect_background.GetComponent<UISprite>().depth = 4;   //层级， bg4, icon5

            ItemType itemType = GoodsConst.getItemType(vo.goodsId);
            Effect_Background_Set(itemType, vo.goodsId, spIcon);
            
            // Unfinished box: the label shows the bag count over the required count. With 3 in the
            // bag and num 5 it reads "3/5" and the has mark stays hidden; with 5 or more the mark
            // shows.
            if (vo.nowNum < vo.num)
            {
                spBox.spriteName = "sczl_box2" + ((isSelect) ? "-1" : string.Empty);
                NGUITools.SetActive(spHelp, vo.isHelp == 1);
                int hasCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(vo.goodsId);
                NGUITools.SetActive(spHas, hasCount >= vo.num);
                labelNum.text = hasCount + "/" + vo.num;
            }
            else
            {
                // Loaded box: the help and has marks are hidden and the label is cleared.
                spBox.spriteName = "sczl_box1" + ((isSelect) ? "-1" : string.Empty);
                NGUITools.SetActive(spHelp, false);
                NGUITools.SetActive(spHas, false);
                labelNum.text = string.Empty;
            }
        }

        /// <summary>
        /// The slot and its background are scaled in opposite ways so the background keeps an
        /// overall scale of 1.1. Selected gives 1.1 × 1, and unselected gives 1 × 1.1.
        /// </summary>
        public void Select(bool value = true)
        {
            isSelect = value;
            string suffix = string.Empty;
            if (value)
            {
                suffix = "-1";
                go.transform.localScale = Vector3.one * 1.1f;
                effect_background.transform.localScale = Vector3.one;
            }
            else
            {
                go.transform.localScale = Vector3.one;
                effect_background.transform.localScale = Vector3.one * 1.1f;
            }
            // Uses the same loaded test as SetInfo but refreshes only the box sprite; the marks
            // and label keep what SetInfo last set.
            if (vo.nowNum < vo.num)
            {
                spBox.spriteName = "sczl_box2" + suffix;
            }
            else
            {
                spBox.spriteName = "sczl_box1" + suffix;
            }
        }
    }
}
