/*
 * Shows one TrumpVo's rebirth tier, what the next tier needs and grants, and sends the rebirth
 * request. OpenTheView stores the item before opening, HandleAfterOpenView draws it with
 * UpdateTrumpInfo, and each later UPDATE_TRUMP_INFO event from TrumpRebornMode swaps in the
 * refreshed item and draws again. UpdateTrumpInfo works out the tier from the item level and fills
 * the requirement labels from SysTrumpRebirthVo rows. It then hands the item's rebirth_attr table
 * to SetAttrNow for cumulative current bonuses and to SetAttrNext for the next tier's increments.
 * The rebirth button only sends the item id, so the labels change only when the update event
 * arrives.
 */
using System.Collections.Generic;
using System.Linq;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using PCustomDataType;
using Proto;


namespace Com.Game.Module.Trump
{
    public class TrumpRebornView : BaseView<TrumpRebornView>
    {
        public override string url
        {
            get { return "UI/TrumpReborn/TrumpRebornView.assetbundle"; }
        }

        UILabel[] attrsCur;
        UILabel[] attrsReborn;
        UILabel labelRebornCur, labelRebornNext, labelNeedLv, labelCost, labelEvo, None;
        Transform tfAttrsCur, tfAttrsReborn;
        /// <summary>
        /// Item being shown. OpenTheView sets it before the view opens, and each update event
        /// replaces it with the refreshed copy that has the same Id.
        /// </summary>
        private TrumpVo NowVo;

        /// <summary>
        /// Assigned in UpdateTrumpInfo from the current tier row's level requirement. It is not
        /// assigned on tier 0 or on tier 20, where it keeps whatever value it had before.
        /// </summary>
        private bool CanUp;//满足进阶条件

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }
        //是否开启右上角，二级货币带信息的界面第一级还有小图标按钮，这个要设为false
        //参考需求文档，九 界面层级说明，货币显示分级，Level2_detail　带详细货币显示
        public override bool IsShowMoney
        {
            get { return true; }
        }


        /// <summary>
        /// Both label arrays are filled by child index, so the n-th children of attrsCur and
        /// attrsReborn form a pair. The loop is bounded by the attrsCur child count for both
        /// containers.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            tfAttrsCur = FindInChild<Transform>("attrsCur");
            tfAttrsReborn = FindInChild<Transform>("attrsReborn");
            attrsCur = new UILabel[tfAttrsCur.childCount];
            attrsReborn = new UILabel[tfAttrsReborn.childCount];
            for (int i = 0; i < attrsCur.Length; i++)
            {
                attrsCur[i] = tfAttrsCur.GetChild(i).GetComponent<UILabel>();
                attrsReborn[i] = tfAttrsReborn.GetChild(i).GetComponent<UILabel>();
            }

            labelRebornCur = FindInChild<UILabel>("rebornCur");
            labelRebornNext = FindInChild<UILabel>("rebornNext");
            labelNeedLv = FindInChild<UILabel>("needLv");
            labelCost = FindInChild<UILabel>("cost");
            labelEvo = FindInChild<UILabel>("needEvoLv");

            None = FindInChild<UILabel>("None");

            FindInChild<Button>("btn_close").onClick = (o) => { CloseView(); };
            FindInChild<Button>("btnReborn").onClick = onReborn;
        }
        /// <summary>
        /// NowVo must already be set through OpenTheView, because the first draw reads it.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            UpdateTrumpInfo();
        }
        /// <summary>
        /// Entry point for callers. It keeps the item before opening so that HandleAfterOpenView
        /// has something to draw.
        /// </summary>
        public void OpenTheView(TrumpVo vo)
        {
            NowVo = vo;
            OpenView();
        }

        /// <summary>
        /// The handler added here is removed in CancelUpdateHandler, so a view that is no longer
        /// registered stops redrawing on mode events.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<TrumpRebornMode>.Instance.dataUpdatedWithParam += DataHandlerParm;

        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<TrumpRebornMode>.Instance.dataUpdatedWithParam -= DataHandlerParm;
        }
        /// <summary>
        /// Only UPDATE_TRUMP_INFO from TrumpRebornMode is handled. The item with NowVo's Id is
        /// looked up in TrumpMode's GetAllTrump(false) list and replaces NowVo. If none matches,
        /// the old item stays and is redrawn.
        /// </summary>
        void DataHandlerParm(object sender, int code, object param)
        {
            if (sender == Singleton<TrumpRebornMode>.Instance)
            {
                if (sender == Singleton<TrumpRebornMode>.Instance)
                {
                    if (code == Singleton<TrumpRebornMode>.Instance.UPDATE_TRUMP_INFO)
                    {
                        foreach (TrumpVo item in Singleton<TrumpMode>.Instance.GetAllTrump(false))
                        {
                            if (item.Id == NowVo.Id)
                            {
                                NowVo = item;
                            }
                        }
                        UpdateTrumpInfo();
                    }
                }
            }
        }
        /// <summary>
        /// Tier derivation: levels up to 150 are tier 0, and above that each tier spans 150 levels.
        /// An exact multiple of 150 counts as the lower tier. For example, 151 gives 1, 300 gives
        /// 300/150−1 = 1, 301 gives 2, 3000 gives 19 and 3001 gives 20.
        /// </summary>
        private void UpdateTrumpInfo()
        {
            byte MyReBirth = 0;
            if (NowVo.pTrump.level >= 151)//要算进阶
            {
                if (NowVo.pTrump.level % 150 > 0)//中间数
                {
                    MyReBirth = (byte)(NowVo.pTrump.level / 150);
                }
                else //边界数，强制把当前算为上个阶数，为了显示
                {
                    MyReBirth = (byte)(NowVo.pTrump.level / 150 - 1);
                }
            }
            SysTrumpVo curSysTrump = NowVo.SysTrump; //当前洗礼卡系统表属性
            // The current-attribute column is shown only once at least one tier has been reached.
            // Tier 0 fills only the next-tier column.
            tfAttrsCur.gameObject.SetActive(MyReBirth != 0);
            NGUITools.SetActive(None, false);

            if (MyReBirth != 0)//0级以上
            {
                SetAttrNow(attrsCur, MyReBirth, curSysTrump);
                // Tier 20 is treated as the top. Current bonuses are shown, the level and cost
                // labels are hidden, and the method returns before any next-tier data is drawn.
                if (MyReBirth == 20)//最后一阶
                {
                    SysTrumpRebirthVo RebirthCur = BaseDataMgr.instance.GetDataById<SysTrumpRebirthVo>(20u);
                    NGUITools.SetActive(labelNeedLv, false);
                    NGUITools.SetActive(labelCost, false);
                    return;

                }
                SysTrumpRebirthVo Rebirth = BaseDataMgr.instance.GetDataById<SysTrumpRebirthVo>((uint)MyReBirth);//当前阶数据参考
                labelRebornCur.color = ColorConst.Color8_color;
                labelRebornCur.text = MyReBirth.ToString() + LanguageManager.GetWord("TrumpRebornView_100");
                // CanUp and strLv compare against the current tier row's level. The labelNeedLv
                // and labelCost text set here is overwritten below whenever the next-tier block
                // runs.
                CanUp = NowVo.Level >= Rebirth.level;
                var strLv = NowVo.Level >= Rebirth.level ? "[1aba00]" : "[ee0001]";
                labelNeedLv.text = Singleton<TrumpMode>.Instance.GetTrumplevel2(Rebirth.level);
                labelCost.text = ColorUtils.GetColorText(strLv, Rebirth.gold.ToString());
                //当前有进阶
                if (MyReBirth <= 19)//非最后一阶
                {
                    // The next-tier row supplies the evolution and gold requirements. Each label
                    // turns green when the item's evolution or the player's gold reaches the row
                    // value, and red otherwise.
                    var RebirthNext = BaseDataMgr.instance.GetDataById<SysTrumpRebirthVo>((uint)(MyReBirth + 1));//下一个阶数据
                    strLv = NowVo.Level >= RebirthNext.level ? "[1aba00]" : "[ee0001]";
                    labelRebornNext.text = ColorUtils.GetColorText(strLv, ColorUtils.GetRoleRebornColorText((byte)RebirthNext.id));
                    byte NextReBorn = (byte)(MyReBirth + 1);
                    SetAttrNext(attrsReborn, NextReBorn, curSysTrump);
                    if (NowVo.pTrump.evolution >= RebirthNext.evolution)
                    {
                        labelEvo.color = ColorConst.GREEN_COLOR;
                    }
                    else
                    {
                        labelEvo.color = ColorConst.RED_COLOR;
                    }
                    labelEvo.text = RebirthNext.evolution.ToString();
                    if (MeVo.instance.gold >= RebirthNext.gold)
                    {
                        labelCost.color = ColorConst.GREEN_COLOR;
                    }
                    else
                    {
                        labelCost.color = ColorConst.RED_COLOR;
                    }
                    labelCost.text = RebirthNext.gold.ToString();
                    // The required level for the next tier is computed as (tier+1)*150 rather than
                    // read from the row. For example, tier 1 needs level 300 and tier 19 needs
                    // 3000, which matches the tier derivation above.
                    if (NowVo.Level >= ((MyReBirth + 1) * 150))
                    {
                        labelNeedLv.color = ColorConst.GREEN_COLOR;
                    }
                    else
                    {
                        labelNeedLv.color = ColorConst.RED_COLOR;
                    }
                    labelNeedLv.text = Singleton<TrumpMode>.Instance.GetTrumplevel2((uint)((MyReBirth + 1) * 150));
                }
            }
            else //0级
            {
                // Tier 0 uses row 1, which describes the first rebirth. Only the next-tier column
                // is filled, with tier-1 increments, and the required level works out to (0+1)*150
                // = 150.
                SysTrumpRebirthVo Rebirth = BaseDataMgr.instance.GetDataById<SysTrumpRebirthVo>(1u);
                SetAttrNext(attrsReborn, 1, curSysTrump);
                labelRebornCur.color = ColorConst.Color8_color;
                labelRebornCur.text = MyReBirth.ToString() + LanguageManager.GetWord("TrumpRebornView_200");
                var strLv = NowVo.Level >= Rebirth.level ? "[1aba00]" : "[ee0001]";
                labelRebornNext.text = ColorUtils.GetColorText(strLv, ColorUtils.GetRoleRebornColorText((byte)Rebirth.id));
                if (NowVo.pTrump.evolution >= Rebirth.evolution)
                {
                    labelEvo.color = ColorConst.GREEN_COLOR;
                }
                else
                {
                    labelEvo.color = ColorConst.RED_COLOR;
                }
                labelEvo.text = Rebirth.evolution.ToString();
                if (MeVo.instance.gold >= Rebirth.gold)
                {
                    labelCost.color = ColorConst.GREEN_COLOR;
                }
                else
                {
                    labelCost.color = ColorConst.RED_COLOR;
                }
                labelCost.text = Rebirth.gold.ToString();
                labelNeedLv.text = Singleton<TrumpMode>.Instance.GetTrumplevel2((uint)((MyReBirth + 1) * 150));
            }
        }

        /// <summary>
        /// Sends only the item id. The screen refreshes when TrumpRebornMode raises the update
        /// event, not here.
        /// </summary>
        void onReborn(GameObject go)
        {

            Singleton<TrumpRebornControl>.Instance.SendUplv((uint)NowVo.Id);

        }

        /// <summary>
        /// rebirth_attr is indexed [tier−1][entry], where entry[0] is a PropertyConst id and
        /// entry[1] its value. Values from tiers 1..reborn, capped at the table length, are summed
        /// per property, and zero values are skipped. For example, tier 1 attack 10 and tier 2
        /// attack 15 with reborn 2 give an attack total of 25.
        /// </summary>
        void SetAttrNow(UILabel[] labels, byte reborn, SysTrumpVo sTrump)
        {
            uint[][][] RebirthArrts = sTrump.rebirth_attr;
            Dictionary<PropertyConst, uint> dic = new Dictionary<PropertyConst, uint>();
            //从0开始
            for (int i = 0; i < Mathf.Min(RebirthArrts.Length, reborn); i++)
            {
                foreach (uint[] item in RebirthArrts[i])
                {
                    if (item[1] == 0)
                    {
                        continue;
                    }
                    if (dic.ContainsKey((PropertyConst)item[0]))
                    {
                        dic[(PropertyConst)item[0]] += item[1];
                    }
                    else
                    {
                        dic.Add((PropertyConst)item[0], item[1]);
                    }
                }
            }


            List<PKeyValue> attrvalues = new List<PKeyValue>();
            // The property list of tier reborn alone decides which totals appear and in what
            // order. reborn must be at least 1, and the callers pass only tiers above 0.
            uint[][] reborn_attr = sTrump.rebirth_attr[reborn - 1];
            for (int j = 0; j < reborn_attr.Length; j++)
            {
                if (reborn_attr[j][1] == 0)
                {
                    continue;
                }
                PKeyValue pKeyValue = new PKeyValue();
                pKeyValue.key = reborn_attr[j][0];
                pKeyValue.val = reborn_attr[j][1];
                attrvalues.Add(pKeyValue);
            }
            setAttr1(labels, dic, attrvalues);
        }


        /// <summary>
        /// Shows one label per listed property, formatted with its summed value from dic, and hides
        /// the remaining labels. The list entry's own val is not used here. A null list hides every
        /// label.
        /// </summary>
        void setAttr1(UILabel[] labels, Dictionary<PropertyConst, uint> dic, List<PKeyValue> attr = null)
        {
            if (attr == null)
            {
                foreach (var label in labels)
                {
                    NGUITools.SetActive(label, false);
                }
            }
            else
            {
                for (int i = 0; i < labels.Length; i++)
                {
                    if (i < attr.Count)
                    {
                        NGUITools.SetActive(labels[i], true);
                        // Every listed key must be present in dic. That holds because the list
                        // comes from the last summed tier and only nonzero entries are listed.
                        labels[i].text = VoUtils.RoleAttrFormat((PropertyConst)attr[i].key, dic[(PropertyConst)attr[i].key],
                                true, true, false, ":",
                            "[8b7560]{0}[-]","[5e4641]{0}[-]");
                    }
                    else
                    {
                        NGUITools.SetActive(labels[i], false);
                    }
                }
            }
        }
        /// <summary>
        /// Lists the nonzero increments of tier reborn only, without summing earlier tiers. These
        /// increments are what the next rebirth adds.
        /// </summary>
        void SetAttrNext(UILabel[] labels, byte reborn, SysTrumpVo sTrump)
        {
            List<PKeyValue> attrvalues = new List<PKeyValue>();
            uint[][] reborn_attr = sTrump.rebirth_attr[reborn - 1];
            for (int j = 0; j < reborn_attr.Length; j++)
            {
                if (reborn_attr[j][1] == 0)
                {
                    continue;
                }
                PKeyValue pKeyValue = new PKeyValue();
                pKeyValue.key = reborn_attr[j][0];
                pKeyValue.val = reborn_attr[j][1];
                attrvalues.Add(pKeyValue);
            }
            setAttr2(labels, attrvalues);
        }
        /// <summary>
        /// Same label handling as setAttr1, but each line shows the current item total next to the
        /// tier increment instead of a cumulative sum.
        /// </summary>
        void setAttr2(UILabel[] labels, List<PKeyValue> attr = null)
        {
            if (attr == null)
            {
                foreach (var label in labels)
                {
                    NGUITools.SetActive(label, false);
                }
            }
            else
            {
                for (int i = 0; i < labels.Length; i++)
                {
                    if (i < attr.Count)
                    {
                        NGUITools.SetActive(labels[i], true);
                        // Each line reads as the item's current total from NowVo.AllAtts, followed
                        // by a plus sign and the tier increment. Every listed property must
                        // therefore exist in AllAtts for the lookup to succeed.
                        labels[i].text = VoUtils.RoleAttrFormat((PropertyConst)attr[i].key, attr[i].val, true, true, false, ": [5e4641]" + NowVo.AllAtts[(PropertyConst)attr[i].key].Value + "[-]" + "[1aba00] + [-]", "[8b7560]{0}[-]", "[1aba00]{0}[-]");
                    }
                    else
                    {
                        NGUITools.SetActive(labels[i], false);
                    }
                }
            }
        }
    }
}
