/*
 * A rebirth panel that shows the attributes for the current CollegeLv next to those of the next
 * row, along with a condition line, a gold cost and a button. Init caches the labels and the cost
 * slot. updateInfo refills them when the panel is shown and whenever RoleMode reports code 19.
 * Pressing the button checks the requirements in a fixed order and then either opens a guidance
 * view or sends the request through RoleControl. Update sets the hhhd object each frame from
 * RoleRebornMode.ShowCollegeReborn.
 */
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.IWantStrong;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.RoleReborn
{
    class RoleRebornView : SimpleView
    {

        /// <summary>
        /// There is one label for each child of the attrsCur and attrsReborn containers, both
        /// filled in Init.
        /// </summary>
        UILabel[] attrsCur;
        UILabel[] attrsReborn;
        UILabel labelRebornCur, condition;
       ItemContainer costItem;
        UILabel fightPoint;
        GameObject hhhd;
        Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> dic = new Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int>();
        protected override void Init()
        {
            base.Init();

            var attrCurUI = this.FindInChild<Transform>("attrsCur");
            var attrRebornUI = this.FindInChild<Transform>("attrsReborn");
            // Each array is sized from its own container, but the loop below runs to attrsCur's
            // length for both, so attrsReborn needs at least as many children.
            attrsCur = new UILabel[attrCurUI.childCount];
            attrsReborn = new UILabel[attrRebornUI.childCount];

           fightPoint= view.FindInChild<UILabel>("fightpoint");
            for (int i = 0; i < attrsCur.Length; i++)
            {
                attrsCur[i] = attrCurUI.GetChild(i).GetComponent<UILabel>();
                attrsReborn[i] = attrRebornUI.GetChild(i).GetComponent<UILabel>();
            }
            
            labelRebornCur = this.FindInChild<UILabel>("rebornCur");
            condition = this.FindInChild<UILabel>("needLv");
           costItem = FindChild("cost/item").AddComponent<ItemContainer>().initContainer();
            // Item 900003 starts with count 0, and updateInfo sets the real count. The gold
            // shortfall path in onReborn opens the same item id.
            costItem.setGoods(900003u, 0, true);
            costItem.updateGoodsSprite(true);
            var btnReborn = this.FindInChild<Button>("btnReborn");

            btnReborn.onClick = this.onReborn;
            hhhd = FindChild("btnReborn/hhhd");
         
        }

        /// <summary>
        /// The checks run in this order: rebirth count against CollegeLv, then stars on the row's
        /// lilian copy, then gold. For example, level 150 gives rebirth 1, so with CollegeLv 1 the
        /// test 1 &lt;= 1 opens the level window.
        /// </summary>
        void onReborn(GameObject go)
        {
            var reborn = Singleton<RoleRebornMode>.Instance.GetReborn(MeVo.instance.Level);
            if (reborn <= Singleton<RoleMode>.Instance.CollegeLv)
            {
                Singleton<IWantStrongView>.Instance.OpenWin(IWantStrongView.WinType.level);
            }

            else
            {
                // The row for the current CollegeLv holds the requirements for moving up to the
                // next one.
                var sysReb = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>(Singleton<RoleMode>.Instance.CollegeLv);
                if (Singleton<CopyPointMode>.Instance.GetStarNum(sysReb.lilian) <= 0)
                {
                    Singleton<CopyGuideTip>.Instance.OpenTheView(sysReb.lilian);
                }
                else if (sysReb.gold > MeVo.instance.gold)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(900003u, true);
                }
                else
                {
                    // The request goes out through RoleControl, not through
                    // RoleRebornControl.Reborn.
                    Singleton<RoleControl>.Instance.Request3_54();
                }
            }
          


        }

        protected override void HandleOnShow()
        {
            base.HandleOnShow();
            updateInfo(Singleton<RoleMode>.Instance.CollegeLv);
        }
        protected override void OnRegiest()
        {
            base.OnRegiest();
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
        }

        /// <summary>
        /// [移除事件]
        /// </summary>
        protected override void OnRemove()
        {
            base.OnRemove();
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);

            // Only code 19 from RoleMode refreshes the panel; other senders and codes go only to
            // the base handler.
            if (sender == Singleton<RoleMode>.Instance&& code == 19)
            {
                updateInfo(Singleton<RoleMode>.Instance.CollegeLv);
            }
        }
        void updateInfo(ushort CollegeLv)
        {
            var sysReb = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>(CollegeLv);

            setAttr(attrsCur, sysReb.attr);
            labelRebornCur.color = ColorConst.Color8_color;

            labelRebornCur.text = CollegeLv + LanguageManager.GetWord("RoleRebornView_100");

            // The level requirement is green when met and red otherwise.
            var color = MeVo.instance.Level >= sysReb.level ? "[1aba00]" : "[ee0001]";

            var rebornLv = ColorUtils.GetColorText(color, Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int)sysReb.level));

            // With null the count uses the default format; when gold is short, this red format
            // string wraps the count.
            color = MeVo.instance.gold >= sysReb.gold ? null : "[ee0001]{0}[-]";
            costItem.setItemCount(sysReb.gold, true, true, color);

            // When CollegeLv has reached the table's last rebirth, the cost and the "Label" child
            // are hidden, the max text is shown in red and all next-row labels are hidden.
            // fightPoint keeps its earlier text in this branch.
            if (Singleton<RoleRebornMode>.Instance.RebornMax <= CollegeLv)
            {
                costItem.transform.parent.gameObject.SetActive(false);

                condition.gameObject.FindChild("Label").SetActive(false);
                condition.text = ColorConst.RedText(LanguageManager.GetWord("RoleRebornView_200"));
                setAttr(attrsReborn);


            }
            else
            {
                costItem.transform.parent.gameObject.SetActive(true);
                condition.gameObject.FindChild("Label").SetActive(true);
                var copySys = BaseDataMgr.instance.GetMapVo(sysReb.lilian);
                color = Singleton<CopyPointMode>.Instance.GetStarNum(sysReb.lilian) > 0 ? "[1aba00]" : "[ee0001]";
                var name = ColorUtils.GetColorText(color, copySys.name);
                condition.text = ColorConst.Color4Text(string.Format(LanguageManager.GetWord("RoleRebornView_400"), rebornLv, name));


                // The next row is CollegeLv + 1. Its attributes fill the right-hand labels, and
                // the fight point shown is computed from them for the player's attack type and
                // level.
                var sysReb2 = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>(CollegeLv + 1u);
                setAttr(attrsReborn, sysReb2.attr);
                fightPoint.text = LanguageManager.GetWord("RoleRebornView_500") + GoodsConst.CalcFightPoint(SetRoleRebornDic(sysReb2.attr), MeVo.instance.AttType, MeVo.instance.Level);

            }
        }

        /// <summary>
        /// Builds a property-to-value map from [id, value] pairs, using a new map on each call.
        /// When an id appears twice, the first pair is kept.
        /// </summary>
        public Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> SetRoleRebornDic(uint[][] list)
        {
            Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> dic = new Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int>();
            for (uint i = 0; i < list.Length; i++)
            {
                if (!dic.ContainsKey((Assets.Scripts.com.game.consts.PropertyConst)list[i][0]))
                {
                    dic.Add((Assets.Scripts.com.game.consts.PropertyConst)list[i][0], (int)list[i][1]);
                }
            }
            return dic;
        }

        public override void Update()
        {
            base.Update();
            // This runs every frame. Only the first ShowCollegeReborn read does any real work;
            // later reads return the stored value.
            hhhd.SetActive(Singleton<RoleRebornMode>.Instance.ShowCollegeReborn);
        }


        /// <summary>
        /// A null attr hides every label. Otherwise label i shows pair i, labels with no matching
        /// pair are hidden, and pairs beyond the number of labels are not shown.
        /// </summary>
        void setAttr(UILabel[] labels,uint[][] attr=null)
        {
            if (attr == null)
            {
                foreach (var item in labels)
                {
                    item.SetActive(false);
                }
            }
            else
            {

                for (var i = 0; i < labels.Length; i++)
                {
                    if (i < attr.Length)
                    {
                        labels[i].SetActive(true);



                        labels[i].text = VoUtils.RoleAttrFormat((Assets.Scripts.com.game.consts.PropertyConst)attr[i][0],attr[i][1], true, true, false, ":  +");

                    }
                    else
                    {
                        labels[i].SetActive(false);

                    }
                }
            }



        }

     
    }
}
