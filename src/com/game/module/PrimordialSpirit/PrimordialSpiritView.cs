/*
 * Shows the player's spirit progress, the stat bonuses each of up to seven points gives, the
 * running stat totals, and a button that asks the server for the next upgrade. When opened it
 * either draws from the cached PrimordialSpiritModel or, if no spirit id is known yet, requests
 * the data and hides itself until the model raises a point update. Every id update from the model
 * redraws through updateSpiritData, which fills the slider, the requirement text, the point labels
 * and the totals in that order. The _effectLock flag and the additionProperties map are shared
 * between those steps so that effects and floating numbers play only after an upgrade, not on
 * first display.
 */
using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.data;
using UnityEngine;
using com.game.utils;
using com.game.Public.Message;
using com.game.module.test;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Role;
using Com.Game.Module.ClimbTower;

namespace com.game.module.PrimordialSpirit
{
    /// <summary>
    /// Single shared view; panel state persists between openings, so each refresh must reset
    /// whatever it changes.
    /// </summary>
    public class PrimordialSpiritView : BaseView<PrimordialSpiritView>
    {
        // 元气界面
        private UILabel lblSpiritPointValue;
        public Button btnUpgrade;
        private UILabel lblRequiredContent;
        private UILabel lblCurLevelContent;
        public Button btnOpenWanXianTai;
        private GameObject[] pointObjs;
        private UISlider slider;

        //属性面板
        private UILabel lblPropTotalHp;
        private UILabel lblPropTotalAttMin;
        private UILabel lblPropTotalAttMax;
        private UILabel lblPropTotalHurt;
        private UILabel lblPropTotalDefM;
        private UILabel lblPropTotalDefP;

        /// <summary>
        /// True while the first draw after opening runs; updateSpiritData clears it at its end, so
        /// only later redraws play effects.
        /// </summary>
        private bool _effectLock = true;//特效锁
        private int _lastLevel = 0;//上一次等级
        /// <summary>
        /// Set by updateSpiritData when the next step needs item 120000; the upgrade click reads it
        /// to block the request when none is in the bag.
        /// </summary>
        private bool isJinJie;//是否是进阶
        /// <summary>
        /// Filled by highlightProperties with property to bonus for the points last drawn;
        /// calculateTotalProperties uses it for the floating "+value" label.
        /// </summary>
        private Dictionary<PropertyConst, int> additionProperties = new Dictionary<PropertyConst, int>();

        public override bool isDestroy
        {
            get { return false; }
        }

        public override int panelID
        {
            get { return 6; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override void DestroyTest()
        {
            base.DestroyTest();
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        protected override void Init()
        {
            lblSpiritPointValue = FindInChild<UILabel>("lingshi/spirit_point_value");

            btnUpgrade = FindInChild<Button>("btn_upgrade");
            // Without the required item, shows where it can next be obtained (or a fallback
            // message) instead of sending a request that would need it.
            btnUpgrade.onClick = (p) =>
            {
                if (isJinJie && Singleton<GoodsMode>.Instance.getGoodsCountInBag(120000) == 0)//需要进阶丹
                {
                    var info = Singleton<ClimbTowerMode>.Instance.GetNextHaveJJD();
                    if (info != null)
                    {
                        string name = Singleton<ClimbTowerMode>.Instance.GetFullName(info);
                        MessageManager.Show(LanguageManager.GetWord("PrimordialSpiritView_300")
                            + string.Format("[f96900]{0}[-]", LanguageManager.GetWord("PrimordialSpiritView_400") + name)
                            + LanguageManager.GetWord("PrimordialSpiritView_500")
                            + string.Format("[f96900]{0}[-]", LanguageManager.GetWord("PrimordialSpiritView_600")));
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("PrimordialSpiritView_1100"));
                    }
                }
                else
                {
                    // The reply arrives later through the model's dataUpdated event, which calls
                    // UpdateHandler and then redraws.
                    Singleton<PrimordialSpiritControl>.Instance.requestUpgrade();
                    Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(new []{btnUpgrade});
                }
            };

            lblRequiredContent = FindInChild<UILabel>("required_content");
            lblCurLevelContent = FindInChild<UILabel>("sublevel_content");

            //属性相关
            lblPropTotalHp = FindInChild<UILabel>("mianban2/total_properties/prop_total_1");
            lblPropTotalAttMin = FindInChild<UILabel>("mianban2/total_properties/prop_total_2");
            lblPropTotalAttMax = FindInChild<UILabel>("mianban2/total_properties/prop_total_3");
            lblPropTotalHurt = FindInChild<UILabel>("mianban2/total_properties/prop_total_4");
            lblPropTotalDefM = FindInChild<UILabel>("mianban2/total_properties/prop_total_5");
            lblPropTotalDefP = FindInChild<UILabel>("mianban2/total_properties/prop_total_6");

            btnOpenWanXianTai = FindInChild<Button>("lingshi/btn_fuwen");
            btnOpenWanXianTai.onClick = (go) =>
            {
                Singleton<ClimbTowerView>.Instance.OpenView();
            };
            slider = FindInChild<UISlider>("slider");

            // Seven point slots, looked up as children named "points/1" to "points/7"; index i
            // maps to the slot for attribute i + 1.
            pointObjs = new GameObject[7];
            for (int i = 0; i < pointObjs.Length; i++)
            {
                pointObjs[i] = FindChild("points/" + (i + 1));
            }
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<PrimordialSpiritModel>.Instance.ShowTips = false;           

            // Reset on every opening so the first redraw does not replay the last upgrade's
            // effects.
            _effectLock = true;

            // An id of 0 means no data has arrived yet; both requests are sent and the view stays
            // hidden behind the waiting view until the point update comes back.
            if (Singleton<PrimordialSpiritModel>.Instance.currentSpiritId == 0)
            {
                Singleton<PrimordialSpiritControl>.Instance.requestSpiritInfo();
                Singleton<PrimordialSpiritControl>.Instance.requestSpiritPoint();

                gameObject.SetActive(false);
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
            }
            else
            {
                updateSpiritData();
                lblSpiritPointValue.text = Singleton<PrimordialSpiritModel>.Instance.spiritPoint.ToString();
            }
         
        }

        protected override void HandleBeforeCloseView()
        {
  
        }

        public override void RegisterUpdateHandler()
        {
            // Must be paired with CancelUpdateHandler, or the model keeps calling a closed view.
            Singleton<PrimordialSpiritModel>.Instance.dataUpdated += new DataUpateHandler(UpdateHandler);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PrimordialSpiritModel>.Instance.dataUpdated -= UpdateHandler;

        }

        /// <summary>
        /// An id update redraws the whole panel; a point update also re-shows the panel hidden
        /// during the first load and closes the waiting view.
        /// </summary>
        private void UpdateHandler(object sender, int code)
        {
            if (code == Singleton<PrimordialSpiritModel>.Instance.UPDATE_SPIRIT_ID)
            {
                updateSpiritData();
            }
            else if (code == Singleton<PrimordialSpiritModel>.Instance.UPDATE_SPIRIT_POINT)
            {
                gameObject.SetActive(true);
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
                lblSpiritPointValue.text = Singleton<PrimordialSpiritModel>.Instance.spiritPoint.ToString();
            }
        }

        //更新当前的元气和属性
        private void updateSpiritData()
        {
            uint spiritId = Singleton<PrimordialSpiritModel>.Instance.currentSpiritId;
            isJinJie = false;
            var data = BaseDataMgr.instance.GetDataById<SysSpiritVo>(spiritId);
            if (data != null)
            {
                // Each step holds 8 positions; with step 3 and att_name 5, point is 2 * 8 + 5 =
                // 21, and the slider shows 21/64, about 0.33.
                int point = (data.step - 1) * 8 + data.att_name;
                const int top = 64;
                slider.value = point / (top * 1f);
                NGUITools.FindInChild<UILabel>(slider.gameObject, "num").text = string.Format("{0}/{1}", point, top);

                // A missing next entry hides the upgrade button, so the top entry shows no
                // requirement update.
                var nextData = BaseDataMgr.instance.GetDataById<SysSpiritVo>((uint)data.next);
                if (nextData != null)
                {
                    btnUpgrade.SetActive(true);

                    // At attribute 7 (except id 10001) the next step is a step-up: the button text
                    // changes and the requirement is read from the next entry's need_item.
                    if (data.att_name == 7 && spiritId != 10001)
                    {
                        btnUpgrade.label.text = LanguageManager.GetWord("PrimordialSpiritView_700");
                        // The first number in need_item is read as a goods id; the remaining
                        // numbers are not used here.
                        var ss = StringUtils.GetStringToInt(nextData.need_item);
                        if (ss.Length > 0)
                        {
                            var needData = BaseDataMgr.instance.getGoodsVo((uint)ss[0]);
                            if (needData.id == 120000)//进阶丹
                            {
                                isJinJie = true;
                            }
                            // isJinJie is set only when that goods id is 120000; any other item
                            // still shows its name but does not block the click.
                            lblRequiredContent.text = string.Format(LanguageManager.GetWord("PrimordialSpiritView_800"), nextData.lvl_need, needData.name);
                        }
                        else
                        {
                            lblRequiredContent.text = string.Format(LanguageManager.GetWord("PrimordialSpiritView_1000"), nextData.lvl_need, nextData.spirit_point);
                        }
                    }
                    else
                    {
                        btnUpgrade.label.text = LanguageManager.GetWord("PrimordialSpiritView_900");
                        lblRequiredContent.text = string.Format(LanguageManager.GetWord("PrimordialSpiritView_1000"), nextData.lvl_need, nextData.spirit_point);
                    }
                }
                else
                {
                    btnUpgrade.SetActive(false);
                }

                // step_name is split at the length of level_name; with a 5-character step_name and
                // a 2-character level_name, it shows the first 2 characters, a full-width colon,
                // then the last 3.
                int index = data.level_name.Length;
                lblCurLevelContent.text = string.Format("{0}：{1}", data.step_name.Substring(0, index), data.step_name.Substring(index));
                // Ids within a step are consecutive, so subtracting att_name gives the id just
                // before point 1; points 1 to 7 read ids startId + 1 to startId + 7.
                int startId = data.id - data.att_name;
                if (data.att_name == 0)
                {
                    highlightProperties(startId, 7, false);
                }
                else
                {
                    // The first call resets all seven slots to white and un-highlighted; the
                    // second re-colours only the first att_name slots, and because the map is
                    // cleared on each call it ends holding only those bonuses.
                    highlightProperties(startId, 7, false);
                    highlightProperties(startId, data.att_name);

                    if (!_effectLock)
                    {
                        // Plays on the slot of the point just reached, pointObjs[att_name - 1],
                        // and only when the lock is off.
                        var effectObj = com.game.module.effect.EffectMgr.Instance.CreateUIEffect("30011", pointObjs[data.att_name - 1].transform.position);
                    }
                }

                // Runs after highlightProperties so additionProperties already holds the bonuses
                // drawn for this id.
                calculateTotalProperties(data.id);
            }

            _effectLock = false;
        }

        //二次重复把其他等级的余元还原
        private void highlightProperties(int startId, int count, bool isHighlight = true)            
        {
            // Green text for highlighted slots, white for reset ones; each label is wrapped in the
            // colour tag and closed with [-].
            var tempClean = isHighlight ? "[1aba00]" : "[FFFFFF]";
            additionProperties.Clear();
            UILabel label = null;
            for (int i = 1; i <= count; i++)
            {
                var data = BaseDataMgr.instance.GetDataById<SysSpiritVo>((uint)(startId + i));
                // attr holds a property id then a value; an entry with no numbers leaves its slot
                // unchanged.
                int[] s = StringUtils.GetStringToInt(data.attr);
                if (s.Length > 0)
                {
                    PropertyConst pcb = (PropertyConst)s[0];
                    int value = s[1];
                    // If two points give the same property, the later point's value overwrites the
                    // earlier one in the map.
                    additionProperties[pcb] = value;

                    label = NGUITools.FindInChild<UILabel>(pointObjs[i - 1], "label");
                    if (label) label.text = string.Format(tempClean + "{0} + {1}[-]", PlayerConst.getPropertyNameById(pcb, false), value);

                    // Highlighting hides the "bg" sprite and shows "yuan"; resetting does the
                    // opposite.
                    NGUITools.SetActive(NGUITools.FindInChild<UISprite>(pointObjs[i - 1], "bg"), !isHighlight);
                    NGUITools.SetActive(NGUITools.FindInChild<UISprite>(pointObjs[i - 1], "yuan"), isHighlight);
                }
            }
        }

        /// <summary>
        /// 汇总属性，根据当前元气id，计算对应的总属性
        /// </summary>
        /// <param name="currentSpiritId">当前元气id</param>
        private void calculateTotalProperties(int currentSpiritId)
        {
            // Maps the six displayed properties to their total labels; properties outside this set
            // are still summed but not shown.
            var propDict = new Dictionary<PropertyConst, UILabel>();
            propDict.Add(PropertyConst.hp, lblPropTotalHp);
            propDict.Add(PropertyConst.att_min, lblPropTotalAttMin);
            propDict.Add(PropertyConst.att_max, lblPropTotalAttMax);
            propDict.Add(PropertyConst.hurt, lblPropTotalHurt);
            propDict.Add(PropertyConst.def_m, lblPropTotalDefM);
            propDict.Add(PropertyConst.def_p, lblPropTotalDefP);

            var spiritData = BaseDataMgr.instance.GetDicByType<SysSpiritVo>();
            if (spiritData != null)
            {
                var spiritTotalProperties = new Dictionary<PropertyConst, int>();
                spiritTotalProperties.Add(PropertyConst.hp, 0);
                spiritTotalProperties.Add(PropertyConst.att_min, 0);
                spiritTotalProperties.Add(PropertyConst.att_max, 0);
                spiritTotalProperties.Add(PropertyConst.hurt, 0);
                spiritTotalProperties.Add(PropertyConst.def_m, 0);
                spiritTotalProperties.Add(PropertyConst.def_p, 0);

                // Ends as the property of the last entry summed, which is the current id, or -1 if
                // that entry has no attr.
                int highLightPropertyId = -1;
                foreach (var item in spiritData)
                {
                    var vo = item.Value as SysSpiritVo;
                    // The loop stops at the first entry above the current id, so the totals cover
                    // ids up to the current one only when the table is enumerated in ascending id
                    // order.
                    if (vo != null && vo.id <= currentSpiritId)
                    {
                        int[] attrs = StringUtils.GetStringToInt(vo.attr);
                        if (attrs.Length > 0)
                        {
                            // Each entry adds its single value to its property; for example three
                            // hp entries of 10, 20 and 30 give an hp total of 60.
                            spiritTotalProperties[(PropertyConst) attrs[0]] += attrs[1];
                            highLightPropertyId = attrs[0];
                        }
                        else
                        {
                            highLightPropertyId = -1;
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                foreach (var item in propDict)
                {
                    // Every total label is rewritten on each redraw, including properties with a
                    // total of 0.
                    item.Value.text = string.Format("{0} + {1}", PlayerConst.getPropertyNameById(item.Key, false), spiritTotalProperties[item.Key]);                    

                    //如果是本次激活的属性
                    if (highLightPropertyId == (int)item.Key)
                    {
                        //存在新属性 且这个属性增加不为0 播放
                        if (additionProperties.ContainsKey(item.Key) && additionProperties[item.Key] != 0 && !_effectLock)
                        {
                            // The new label copies the source label's font, depth, pivot and
                            // overflow so it renders at the same size and layer.
                            var label = NGUITools.AddChild<UILabel>(item.Value.transform.parent.gameObject, "tween_label");
                            label.text = string.Format("[1aba00]{0}[-]", "+" + additionProperties[item.Key].ToString());
                            label.fontSize = item.Value.fontSize;
                            label.depth = item.Value.depth;
                            label.bitmapFont = item.Value.bitmapFont;
                            label.trueTypeFont = item.Value.trueTypeFont;
                            label.ambigiousFont = item.Value.ambigiousFont;
                            label.pivot = item.Value.pivot;
                            label.alignment = item.Value.alignment;
                            label.overflowMethod = item.Value.overflowMethod;
                            // Placed 5 units past the right edge of the total label, on the same
                            // row.
                            label.transform.localPosition = new Vector3(item.Value.transform.localPosition.x + item.Value.width + 5, item.Value.transform.localPosition.y, item.Value.transform.localPosition.z);
                            // 播放一个淡入淡出的动画
                            TweenAlpha tween = TweenAlpha.Begin(label.gameObject, 0.8f, 0);
                            // 动画播放结束时删除这个标签
                            tween.OnEnd.Add(new EventDelegate(() =>
                            {
                                UnityEngine.Object.Destroy(label.gameObject);
                            }));

                            // 播放一个往上移动的动作
                            var tweenPosition = TweenPosition.Begin(label.gameObject, 0.8f, new Vector3(label.transform.localPosition.x, label.transform.localPosition.y + 30, label.transform.localPosition.z));
                            // 动画播放结束时删除这个标签
                            tweenPosition.OnEnd.Add(new EventDelegate(() =>
                            {
                                UnityEngine.Object.Destroy(label.gameObject);
                            }));
                        }
                    }
                }
            }
        }

    }
}
