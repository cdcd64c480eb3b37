/*
 * Shows a set of gift packs: a left column of toggles, each named by its numeric pack id, and a
 * right side that shows either a reward grid with an action button or, for a pack in state 2, a
 * day-by-day return schedule. Selecting a toggle runs ChangeType, which stores the pack in
 * currentType, switches the title banner, rebuilds the 3D preview model, asks ZeroGiftController
 * for fresh data and redraws from the cached data in ZeroGiftMode. Server replies come back
 * through ZeroGiftMode.dataUpdated, which redraws the matching panel. Update counts the remaining
 * time down once per second. Preview models load asynchronously, and their callbacks drop them if
 * the view has closed.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;

namespace Com.Game.Module.ZeroGift
{
    public class ZeroGiftView : BaseView<ZeroGiftView>
    {
        public override string url { get { return "UI/ZeroGift/ZeroGiftView.assetbundle"; } }
        public override bool IsShowMoney { get { return true; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override bool isDestroy { get { return true; } }
        protected override bool IsNeedGC { get { return true; } }

        /// <summary>
        /// Runs because IsNeedGC returns true; it clears the main texture on the material of the
        /// atlas used by the "Texture" sprite.
        /// </summary>
        protected override void GC()
        {
           UISprite bg = this.FindInChild<UISprite>("Texture");
            UIAtlas ra = bg.atlas;
            ra.spriteMaterial.SetTexture("_MainTex", null);
        }

        /// <summary>
        /// Filled in child order of leftScrollerView; ChangeType indexes it by position 0, 1 and 2,
        /// so that order must match packs 10001, 20001 and 20002.
        /// </summary>
        private List<UIToggle> leftToggle = new List<UIToggle>();
        // 当前选项
        public uint currentType = 10001;
        // 左边功能列表
        private GameObject function;
        // 右边上面ScrollerView
        private GameObject rightObj1;
        // 右边下面ScrollerView
        private GameObject rightObj2;
        // 关闭按钮
        private Button btn_close;
        private SpinWithMouse spin;
        // 右边容器
        private GameObject rightGridGameObject;
        private UIGrid rightGrid;
        // 右边按钮Item
        private ItemContainer rightGridGameObjectBig;  // 右边按钮Item

        private UIGrid rightObjGrid;                  //下面返还网格
        private GameObject rightGridObjGameObject;    //下面返还物品
        private UIScrollView rightGridObjScrollerView;
        private UILabel topLabel;
        // 领取按钮
        private Button bottom_btn_get;
        // 购买提示
        private UILabel bottomTipsLabel;
        private UILabel bottomTipsTimeLabel;
        /// <summary>
        /// Time.time after which Update may tick the countdown again; each tick moves it one second
        /// ahead.
        /// </summary>
        private float nextShowTipsTime = 0;
        /// <summary>
        /// Seconds left for the current pack, copied from its remianTime in UpdateGiftInfo; the
        /// countdown runs only while this is above zero.
        /// </summary>
        private int nextTime = 0;
        /// <summary>
        /// Three banners; titleListActivity keeps exactly one of them visible for packs 10001,
        /// 20001 and 20002.
        /// </summary>
        private GameObject[] titleList = new GameObject[3];
        /// <summary>
        /// Maps a pack id to its toggle object and is used to reach each toggle's "hhhd" marker
        /// child; UpdateGiftInfo, UpdateGiftReturnInfo and updateHHHd need it to be filled first.
        /// </summary>
        private Dictionary<uint, GameObject> leftDic = new Dictionary<uint, GameObject>();


        /// <summary>
        /// Caches child objects by their path in the prefab and wires the close button; it runs
        /// before HandleAfterOpenView.
        /// </summary>
        protected override void Init()
        {
            function = FindChild("leftScrollerView");
            roleBackground = FindChild("Model");
            rightObj1 = FindChild("rightScrollerView1");
            rightObj2 = FindChild("rightObj");
            btn_close = this.FindInChild<Button>("btn_close");
            btn_close.onClick = (GameObject o) => { CloseView(); };
            spin = this.FindInChild<SpinWithMouse>("Model/weaponbg");
            rightGrid = this.FindInChild<UIGrid>("rightScrollerView1/Grid/1/itemGrid");
            rightGridGameObject = FindChild("rightScrollerView1/Grid/1/itemGrid/item");
            // The ItemContainer is added and initialised here once; UpdateGiftInfo later only
            // looks it up with GetComponent.
            rightGridGameObjectBig = this.FindChild("rightScrollerView1/itemBig").AddComponent<ItemContainer>().initContainer();

            rightObjGrid = this.FindInChild<UIGrid>("rightObj/rightScrollerView2/Grid");
            rightGridObjGameObject = FindChild("rightObj/rightScrollerView2/Grid/1");
            rightGridObjScrollerView = this.FindInChild<UIScrollView>("rightObj/rightScrollerView2");
            topLabel = this.FindInChild<UILabel>("rightObj/topLabel");
            bottom_btn_get = this.FindInChild<Button>("bottom_btn_get");
            bottomTipsLabel = this.FindInChild<UILabel>("bottomTipsLabel");
            bottomTipsTimeLabel = this.FindInChild<UILabel>("bottomTipsLabel/bottomTipsTimeLabel");
            titleList[0] = FindChild("bg/title1");
            titleList[1] = FindChild("bg/title2");
            titleList[2] = FindChild("bg/title3");
            // The waiting overlay is closed here and again after opening, so it is not left on top
            // of this view.
            if (Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.IsOpened)
            {
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            if (Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.IsOpened)
            {
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            }

            Singleton<ZeroGiftMode>.Instance.IsFirstShowHHHD = false;

            // updateLeftItem must run first, because it builds leftDic, which both update methods
            // read. It also calls ChangeType, which redraws once; the two calls after it redraw
            // again from the same cached data.
            updateLeftItem();
            UpdateGiftInfo(); 
            UpdateGiftReturnInfo();
        }

        /// <summary>
        /// Stores the requested pack before OpenView, so the first draw selects it.
        /// </summary>
        public void OpenByType(uint type)
        {
            currentType = type;
            OpenView();
        }

        /// <summary>
        /// Disposes the preview models before the view closes, so no loaded model is left behind.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            ClearModel();
        }

        /// <summary>
        /// 设置左边按钮名称
        /// </summary>
        private void updateLeftItem()
        {
            leftToggle.Clear();
            leftDic.Clear();
            // Goes over the direct children of leftScrollerView; each one is expected to carry a
            // UIToggle.
            foreach (Transform o in function.transform)
            {
                leftToggle.Add(o.GetComponent<UIToggle>());
            }

            foreach (UIToggle t in leftToggle)
            {
                 // Toggle object names must be numeric pack ids, or uint.Parse throws. leftDic
                 // is rebuilt from the current objects on each open.
                 var index = uint.Parse(t.name);
                UILabel lab = NGUITools.FindInChild<UILabel>(t.gameObject, "label");
                // If two toggles share a name, the first object is kept for that id.
                if (!leftDic.ContainsKey(index))
                {
                    leftDic.Add(index, t.gameObject);
                }
                // The handler first puts the label into its unselected style. On selection it
                // switches to the white outlined style and changes the pack, so deselecting a
                // toggle only restyles it.
                t.onStateChange = (bool s) =>
                {
                    lab.color = ColorConst.Color1_color;
                    lab.effectStyle = UILabel.Effect.None;
                    if (s)
                    {
                        lab.color = ColorConst.WHITE_COLOR;
                        lab.effectStyle = UILabel.Effect.Outline;
                        // Outline colour built from 0–255 RGB components divided by 255 into
                        // Unity's 0–1 range.
                        lab.effectColor = new Color(156F/255, 80F/255, 39F/255);
                        ChangeType(index);
                    }
                };
            }
            // Applies the stored pack on every open; this sets the matching toggle on and loads
            // that pack's model and data.
            ChangeType(currentType);
        }
        /// <summary>
        /// Turns on only the banner at the given position; an index outside 0–2 hides all three.
        /// </summary>
        private void titleListActivity(int index)
        {
            for (var i = 0; i < titleList.Length; i++)
            {
                if (index == i)
                {
                    titleList[i].SetActive(true);
                }
                else
                {
                    titleList[i].SetActive(false);
                }
            }
        }

        private GameObject roleBackground;
        /// <summary>
        /// 更改类型
        /// </summary>
        /// <param name="index"></param>
        private void ChangeType(uint index)
        {
            // Ids other than the three cases leave the banner and toggles as they are, but the
            // model load, the data requests and the redraw below still run.
            currentType = index;
            switch (currentType)
            {
                case 10001:
                    // Clears this pack's first-highlight flag; GetBoolByLeftDicKey turns the pack
                    // id into slot 0, 1 or 2 of firstHHHDList.
                    Singleton<ZeroGiftMode>.Instance.firstHHHDList[GetBoolByLeftDicKey(10001)] = false;
                    titleListActivity(0);
                    leftToggle[0].value = true;
                    break;
                case 20001:
                    Singleton<ZeroGiftMode>.Instance.firstHHHDList[GetBoolByLeftDicKey(20001)] = false;
                    titleListActivity(1);
                    leftToggle[1].value = true;
                    break;
                case 20002:
                    Singleton<ZeroGiftMode>.Instance.firstHHHDList[GetBoolByLeftDicKey(20002)] = false;
                    titleListActivity(2);
                    leftToggle[2].value = true;
                    break;
            }
            loadWeaponModel(currentType);

            // The replies arrive later through dataUpdated; the two calls below redraw at once
            // from the data already cached. Casting to ushort keeps the ids used here
            // (10001–20002) unchanged, since they are below 65536.
            Singleton<ZeroGiftController>.Instance.GetGiftZeroInfoMsg();
            Singleton<ZeroGiftController>.Instance.GetGiftZeroRewardInfoMsg((ushort)currentType);

            UpdateGiftInfo();
            UpdateGiftReturnInfo();
        }


        /// <summary>
        /// Calls UpdateNextTime at most once per second while time remains. For example, at
        /// Time.time 12.3 with nextShowTipsTime 12.0 it ticks and sets the next threshold to 13.3.
        /// </summary>
        public override void Update()
        {
            if ((Time.time > nextShowTipsTime) && nextTime > 0)
            {
                nextShowTipsTime = Time.time + 1; UpdateNextTime();
            }
        }

        /// <summary>
        /// 更新下一次刷新时间
        /// </summary>
        private void UpdateNextTime()
        {
            // Counts one second down per tick. For example, nextTime 1 becomes 0, the label
            // switches to the finished wording, and Update stops ticking because nextTime is no
            // longer above zero.
            nextTime--;
            var day = nextTime / 86400;
            var hour = (nextTime - (day * 86400)) / 3600;
            var minute = (nextTime - (day * 86400) - (hour * 3600)) / 60;
            var seconds = nextTime % 60;
            if (nextTime <= 0)
            {
                // "[-]" is NGUI's markup that closes a colour tag.
                bottomTipsTimeLabel.text = LanguageManager.GetWord("ZeroGiftView_100") + "[-]";
            }
            else
            {
                bottomTipsTimeLabel.text = TimeUtil.GetTimeDdHhmmNew1(nextTime);
            }
        }

        /// <summary>
        /// 更新礼包Info
        /// </summary>
        private void UpdateGiftInfo()
        {
            // giftInfo must hold an entry for every leftDic key and for currentType, because each
            // Find result is dereferenced without a check.
            var giftInfo = Singleton<ZeroGiftMode>.Instance.giftInfo;
            var keys = leftDic.Keys;
            foreach (var temp in keys)
            {
                // State 0 hides the pack's marker and state 1 shows it; any other state leaves the
                // marker as it was.
                if (giftInfo.Find(o => o.id == temp).state == 0)
                {
                    NGUITools.FindChild(leftDic[temp], "hhhd").SetActive(false);
                }
                else if (giftInfo.Find(o => o.id == temp).state == 1)
                {
                    NGUITools.FindChild(leftDic[temp], "hhhd").SetActive(true);
                }
                // A pack whose first-highlight flag is still set and that has time left gets its
                // marker shown, even when the state test above hid it.
                if (Singleton<ZeroGiftMode>.Instance.firstHHHDList[GetBoolByLeftDicKey(temp)] && giftInfo.Find(o => o.id == temp).remianTime > 0)
                {
                    NGUITools.FindChild(leftDic[temp], "hhhd").SetActive(true);
                }
            }
            var ZeroVo = giftInfo.Find(o => o.id == currentType);
            // The server's remaining time is truncated to int and becomes the countdown start.
            nextTime = (int)(ZeroVo.remianTime);

            bottomTipsTimeLabel.text = TimeUtil.GetTimeDdHhmmNew1(nextTime);
            // With no time left, the formatted time is replaced by the ZeroGiftView_200 wording.
            if (nextTime <= 0)
            {
                bottomTipsTimeLabel.text = LanguageManager.GetWord("ZeroGiftView_200") + "[-]";
            }

            // State 2 switches to the return-schedule panel. It hides the action button and the
            // tips, then lays out and scrolls the return grid back to its start.
            if (giftInfo.Find(o => o.id == currentType).state == 2)
            {
                bottom_btn_get.SetActive(false);
                UpdateGiftReturnInfo();
                rightObj2.SetActive(true);
                rightObj1.SetActive(false);
                NGUITools.SetActive(bottomTipsLabel,false);
                rightObjGrid.Reposition();
                rightGridObjScrollerView.ResetPosition();
            }
            else
            {
                NGUITools.SetActive(bottomTipsLabel,true);
                rightObj2.SetActive(false);
                rightObj1.SetActive(true);
                bottom_btn_get.SetActive(true);
                bottom_btn_get.isEnabled = true;
                // Default label for pack 10001. For the other packs it is overwritten below; for
                // example, pack 20001 in state 1 first gets ZeroGiftView_300 and then
                // ZeroGiftView_600.
                if (ZeroVo.state == 1)
                {
                    bottom_btn_get.label.text = LanguageManager.GetWord("ZeroGiftView_300");
                }
                else
                {
                    bottom_btn_get.label.text = LanguageManager.GetWord("ZeroGiftView_400");
                }
                if (currentType != 10001)
                {
                    bottom_btn_get.isEnabled = ZeroVo.state == 2 ? false : true;
                    if (ZeroVo.state == 0)
                    {
                        bottom_btn_get.label.text = LanguageManager.GetWord("ZeroGiftView_500");
                    }
                    else
                    {
                        bottom_btn_get.label.text = LanguageManager.GetWord("ZeroGiftView_600");
                    }
                }
                // Shows the red marker on the button only when the reward is claimable (state 1)
                // and time remains.
                bottom_btn_get.FindChild("hhhd").SetActive(ZeroVo.state == 1 && ZeroVo.remianTime != 0);
                // The handler captures the ZeroVo of this draw and is replaced on every redraw. A
                // non-10001 pack in state 0 sends a buy request; pack 10001 in state 1 sends a
                // claim request; pack 10001 in state 0 closes the view; any other combination does
                // nothing.
                bottom_btn_get.onClick = (o) =>
                {
                    if (currentType != 10001 && ZeroVo.state == 0)
                    {
                        Singleton<ZeroGiftController>.Instance.GetGiftZeroBuyMsg((ushort)currentType);
                    }
                    else if (currentType == 10001 && ZeroVo.state == 1)
                    {

                        Singleton<ZeroGiftController>.Instance.GetGiftZeroGetActiveRewardMsg((ushort)currentType);
                    }
                    else if (currentType == 10001 && ZeroVo.state == 0)
                    {
                        CloseView();
                    }

                };
                // zeroReward fills the small item grid, and the first returnReward entry fills the
                // large slot, so returnReward must not be empty.
                var afterVoList = ZeroVo.zeroReward;
                var allZeroVoList = ZeroVo.returnReward;
                rightGridGameObjectBig.GetComponent<ItemContainer>().setGoods(allZeroVoList[0].id, 0, true);
                rightGridGameObjectBig.GetComponent<ItemContainer>().updateGoodsSprite();
                rightGridGameObjectBig.GetComponent<ItemContainer>().setItemCount(allZeroVoList[0].count);
                // For a count of 1, the num label is forced visible with the text "1".
                if (allZeroVoList[0].count == 1)
                {
                    NGUITools.SetActive(rightGridGameObjectBig.FindChild("num").GetComponent<UILabel>(), true);
                    rightGridGameObjectBig.FindChild("num").GetComponent<UILabel>().text = "1";
                }
                rightGridGameObjectBig.FindChild("num").GetComponent<UILabel>().effectStyle = UILabel.Effect.Outline;
                rightGridGameObjectBig.FindChild("num").GetComponent<UILabel>().effectColor = ColorConst.BLACK_COLOR;
                int count = afterVoList.Count;
                // Reuses the grid's children as a pool, looping up to the larger of the child
                // count and the reward count. For example, 4 children and 2 rewards fill slots 0–1
                // and hide 2–3, while 4 children and 6 rewards clone the template for slots 4–5.
                for (int i = 0; i < rightGrid.transform.childCount || i < count; ++i)
                {
                    GameObject childGameObject = null;
                    if (i < rightGrid.transform.childCount)
                    {
                        childGameObject = rightGrid.transform.GetChild(i).gameObject;
                        childGameObject.SetActive(true);
                    }
                    else
                    {
                        childGameObject = GameObject.Instantiate(rightGridGameObject);
                        childGameObject.transform.parent = rightGrid.transform;
                        childGameObject.transform.localPosition = Vector3.zero;
                        childGameObject.transform.localScale = new Vector3(1, 1, 1);
                    }


                    if (i < count)
                    {
                        // Clones get an ItemContainer only if they lack one, so a component copied
                        // from the template is not added twice.
                        if (childGameObject.GetComponent<ItemContainer>() == null)
                        {
                            childGameObject.AddComponent<ItemContainer>().initContainer();
                        }
                        childGameObject.GetComponent<ItemContainer>().setGoods(afterVoList[i].id, 0, true);
                        childGameObject.GetComponent<ItemContainer>().updateGoodsSprite();
                        childGameObject.GetComponent<ItemContainer>().setItemCount(afterVoList[i].count);
                        if (afterVoList[i].count == 1)
                        {
                            NGUITools.SetActive(NGUITools.FindChild(childGameObject, "num").GetComponent<UILabel>(), true);
                            NGUITools.FindChild(childGameObject, "num").GetComponent<UILabel>().text = "1";
                        }
                        NGUITools.FindChild(childGameObject, "num").GetComponent<UILabel>().effectStyle = UILabel.Effect.Outline;
                        NGUITools.FindChild(childGameObject, "num").GetComponent<UILabel>().effectColor = ColorConst.BLACK_COLOR;
                    }
                    else
                    {
                        childGameObject.SetActive(false);
                    }


                }
                // Lays the grid out again after children were shown, hidden or added.
                rightGrid.Reposition();

                // Runs once the time has run out on a pack that is not in state 2. Pack 10001
                // stays usable only while its reward is claimable (state 1), with label
                // ZeroGiftView_700. Other packs get label ZeroGiftView_800 and a disabled button.
                // The tips line is hidden in both cases.
                if (nextTime <= 0 && giftInfo.Find(o => o.id == currentType).state != 2)
                {
                    bottom_btn_get.SetActive(true);
                    if (ZeroVo.id == 10001)
                    {
                        bottom_btn_get.isEnabled = ZeroVo.state == 1 ? true : false ;
                        bottom_btn_get.FindChild("hhhd").SetActive(ZeroVo.state == 1);
                        bottom_btn_get.label.text = LanguageManager.GetWord("ZeroGiftView_700");
                        NGUITools.SetActive(bottomTipsLabel, false);

                    }
                    else
                    {
                        bottom_btn_get.label.text = LanguageManager.GetWord("ZeroGiftView_800");
                        bottom_btn_get.isEnabled = false;
                        NGUITools.SetActive(bottomTipsLabel,false);
                    }
                }

            }
        }
        /// <summary>
        /// Returns the largest day among the entries, or 0 for an empty list. For example, days 1,
        /// 3 and 2 give 3.
        /// </summary>
        private int GetMaxDay(List<PCustomDataType.PZeroReturn> goods)
        {
            int day = 0;
            for (int i = 0; i < goods.Count; i++)
            {
                if (goods[i].day > day)
                {
                    day = goods[i].day;
                }
            }
            return day;
        }
        /// <summary>
        /// 返还界面数据
        /// </summary>
        private void UpdateGiftReturnInfo()
        {
            // returnInfoDic is keyed by int and must contain currentType; the dictionary indexer
            // throws KeyNotFoundException otherwise.
            var returnGift = Singleton<ZeroGiftMode>.Instance.returnInfoDic[(int)currentType];

            // The pack's marker is on when at least one return entry is in state 1.
            NGUITools.FindChild(leftDic[currentType],"hhhd").SetActive(returnGift.FindAll((o) => o.state == 1).Count > 0);
            // Reads the first entry before the sort below, so the wording follows the order the
            // list came in, and the list must not be empty.
            string tempString = returnGift[0].goodsId == 900001 ? LanguageManager.GetWord("ZeroGiftView_900") : LanguageManager.GetWord("ZeroGiftView_1000");
            int maxDay = GetMaxDay(returnGift);
            int count = returnGift.Count;
            // Sorts in place the same List object held in the mode's dictionary, so later readers
            // see the sorted order.
            returnGift.Sort((x,y) => Comparison(x,y));
            // maxDay and tempString are passed as format arguments 0 and 1 of the localized
            // template.
            topLabel.text = string.Format(LanguageManager.GetWord("ZeroGiftView_1200"), maxDay ,tempString);
            // Uses the same pooling as the reward grid: existing rows are reused, extra rows are
            // cloned from the template and surplus rows are hidden.
            for (int i = 0; i < rightObjGrid.transform.childCount || i < count; ++i)
            {
                GameObject childGameObject = null;
                if (i < rightObjGrid.transform.childCount)
                {
                    childGameObject = rightObjGrid.transform.GetChild(i).gameObject;
                    childGameObject.SetActive(true);
                }
                else
                {
                    childGameObject = GameObject.Instantiate(rightGridObjGameObject);
                    childGameObject.transform.parent = rightObjGrid.transform;
                    childGameObject.transform.localPosition = Vector3.zero;
                    childGameObject.transform.localScale = Vector3.one;
                }
                if (i < count)
                {
                    // A new wrapper is made over the row object on each redraw, and it fills the
                    // row from one return entry.
                    ZeroInfoReturnRightItem rightItem = new ZeroInfoReturnRightItem(childGameObject);
                    rightItem.SetData(returnGift[i]);
                }
                else
                {
                    childGameObject.SetActive(false);
                }
            }
            rightObjGrid.Reposition();
            // Resets the scroll after the relayout so the list starts at its first row.
            rightGridObjScrollerView.ResetPosition();
        }
        /// <summary>
        /// Booleans compare false before true, so each key moves the matching state later in the
        /// order. The result is: states other than 0–2 first, then state 1, then state 0, then
        /// state 2, with ties broken by ascending day. For example, {day 3 state 2, day 1 state 0,
        /// day 2 state 1} sorts to day 2, day 1, day 3.
        /// </summary>
        private int Comparison(PCustomDataType.PZeroReturn x, PCustomDataType.PZeroReturn y)
        {
            int returnValue = (x.state == 2).CompareTo(y.state == 2);// 领取判断
            if (returnValue == 0)
            {
                returnValue = (x.state == 0).CompareTo(y.state == 0);// 未开启判断
                if (returnValue == 0)
                {
                    returnValue = (x.state == 1).CompareTo(y.state == 1);// 已开启判断
                    if (returnValue == 0)
                    {
                        returnValue = x.day.CompareTo(y.day);
                    }
                }
            }
            return returnValue;
        }

        // 人物模型
        private uint modelId = 10031;
        // 人物RoleModel
        private RoleDisplay RoleModel;
        /// <summary>
        /// ClearModel sets RoleModel to null, so the creation branch below is entered on every
        /// call. Job 1 takes model[0], job 2 takes model[1], and any other job takes model[2].
        /// model_type then chooses between a role in a fashion, a role in a wardrobe outfit, a
        /// mount, a trump pet or a monster.
        /// </summary>
        private void loadWeaponModel(uint id)
        {
            ClearModel();
            if (RoleModel == null || RoleModel.GoBase == null)
            {
                RoleModel = new RoleDisplay();
                // This placeholder is replaced by the created pet only in case 4; the other cases
                // keep it so that ClearModel can dispose it.
                petModel = new PetDisplay();
                var zeroGiftVo = BaseDataMgr.instance.GetDataById<SysZeroGiftVo>(id);
                switch (MeVo.instance.job)
                {
                    case 1:
                        modelId = zeroGiftVo.model[0];
                        break;
                    case 2:
                        modelId = zeroGiftVo.model[1];
                        break;
                    default:
                        modelId = zeroGiftVo.model[2];
                        break;
                }
                switch (zeroGiftVo.model_type)
                {
                    case 1: //时装
                        RoleModel.CreateRole(MeVo.instance.job, 0, 0, MeVo.instance.fashionId, 0, modelId, 0, o => LoadRoleCallBack(o), 2, false);
                        break;
                    case 2: // 衣橱
                        var warderDrobeVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(modelId);
                        // If the id has no wardrobe row, the role is created with 0 in that slot;
                        // otherwise modelId is passed as the outfit.
                        if (modelId > 0 && warderDrobeVo == null)
                        {
                            RoleModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, o => LoadRoleCallBack(o), 2, false);
                        }
                        else
                        {
                            RoleModel.CreateRole(MeVo.instance.job, 0, 0, modelId, 0, 0, 0, o => LoadRoleCallBack(o), 2, false);
                        }
                        break;
                    case 3: //坐骑
                        // The mount case uses LoadRoleCallBack2, which places the model
                        // differently and hides the clothing children.
                        RoleModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, o => LoadRoleCallBack2(o), 1, false);
                        RoleModel.ChangeMount(modelId, 1, 0, 0, true);
                        break;
                    case 4: //法宝
                        var trumpVo = TrumpLogic.CreateTrumpVo(modelId, 1, 0, 0);
                        trumpVo.ModelLoadCallBack = o => onTrumpModelLoadBack(o);
                        petModel = PetDisplay.CreatePet(trumpVo);
                        break;
                    case 5: //怪物
                        MonsterVo vo = new MonsterVo();
                        vo.Type = 400;
                        vo.monsterId = modelId;
                        loadMonsterMode(vo);
                        break;
                }
            }
        }
       
        //Monster
        private MonsterDisplay MonModel;
        /// <summary>
        /// Disposes any previous monster before creating the new one, so the second check is true
        /// on every call. The callback captures monsterVo so that placement can depend on its
        /// monsterId.
        /// </summary>
        private void loadMonsterMode(MonsterVo monsterVo)
        {
            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }
            if (MonModel == null)
            {
                monsterVo.ModelLoadCallBack = dp => LoadMonsterCallback(dp, monsterVo);
                MonModel = MonsterDisplay.CreateMonster(monsterVo);
            }
        }
        private void LoadMonsterCallback(BaseDisplay display, MonsterVo monsterVo)
        {
            // If the view closed while loading, the loaded display is disposed instead of being
            // shown.
            if (!IsOpened)
            {
                display.Dispose();
                return;
            }
            if (MonModel == null) { return; }
            if (MonModel.GoBase == null) { return; }
            MonModel.GoBase.transform.parent = roleBackground.transform;
            // This starting value is overwritten by every branch of the switch below.
            Quaternion eulerAngles = new Quaternion(11, 260, 320, 0);
            switch (monsterVo.monsterId)
            {
                // Monsters 700101 and 700102 have their own position, scale and angle; any other
                // id uses the same values as 700101.
                case 700101:
                    MonModel.GoBase.transform.localPosition = new Vector3(49.06f, 60, 0);
                    MonModel.GoBase.transform.localScale = new Vector3(100, 100, 100);
                    eulerAngles = Quaternion.Euler(20.5f, 146.71f, 354.6f);
                    break;
                case 700102:
                    MonModel.GoBase.transform.localPosition = new Vector3(38.44f, 36.2f, 0);
                    MonModel.GoBase.transform.localScale = new Vector3(150, 150, 150);
                    eulerAngles = Quaternion.Euler(37, 184, 13);
                    break;
                default:
                    MonModel.GoBase.transform.localPosition = new Vector3(49.06f, 60, 0);
                    MonModel.GoBase.transform.localScale = new Vector3(100, 100, 100);
                    eulerAngles = Quaternion.Euler(20.5f, 146.71f, 354.6f);
                    break;
            }
            // NGUITools.SetLayer moves the whole model hierarchy onto the "Viewport" layer.
            NGUITools.SetLayer(MonModel.GoBase, LayerMask.NameToLayer("Viewport"));
            MonModel.GoBase.transform.localRotation = eulerAngles;

            // 静止怪物模型
            com.elrinia.bases.controller.MonsterAiController MonsterAiController = MonModel.Controller.gameObject.GetComponent<com.elrinia.bases.controller.MonsterAiController>();
            if (null != MonsterAiController)
            {
                UnityEngine.GameObject.Destroy(MonsterAiController);
            }
        }

        //Trump
        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            // Cast before the IsOpened check; only a PetDisplay is expected here, since only the
            // trump case sets this callback.
            PetDisplay display = (PetDisplay)go;
            if (!IsOpened)
            {
                go.Dispose();
                return;
            }
            roleBackground.SetActive(true);
            // The spin handle rotates the model's first child rather than its root.
            spin.target = display.GoBase.transform.GetChild(0);
            display.GoBase.transform.parent = roleBackground.transform;
            TrumpVo vo = display.GetMeVoByType<TrumpVo>();
            // The height offset, facing angle (show_angle) and uniform scale (model_radio2) all
            // come from the trump's configuration row.
            var yOffset = TrumpView.ModelDisplayYOffset(vo.SysTrump.id);
            display.GoBase.transform.localPosition = new Vector3(50, 10 + yOffset, 0);
            display.GoBase.transform.localRotation = Quaternion.Euler(display.GoBase.transform.localRotation.x, vo.SysTrump.show_angle, display.GoBase.transform.localRotation.z);
            display.GoBase.transform.localScale = new Vector3(vo.SysTrump.model_radio2, vo.SysTrump.model_radio2, vo.SysTrump.model_radio2);
            NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Mode"));
            // Turns off the model's collider.
            display.BoxCollider.enabled = false;
        }

        //宠物，坐骑
        public void LoadRoleCallBack2(GameObject go)
        {
            // If the view closed while loading, the loaded object is destroyed instead of placed.
            if (!IsOpened && go != null)
            {
                GameObject.Destroy(go);
                return;
            }
            roleBackground.SetActive(true);
            if ((RoleModel != null) && (RoleModel.GoBase != null))
            {
                // Unlike LoadRoleCallBack, the spin handle here rotates the model root itself.
                spin.target = RoleModel.GoBase.transform;
                RoleModel.GoBase.transform.parent = roleBackground.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = new Vector3(50, -30, 0);
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(225, Vector3.up);
                RoleModel.GoBase.transform.localScale = new Vector3(150, 150, 150);
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                // Hides every child of the clothing object, so that only the mount is shown.
                for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
                {
                    RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        // 时装，衣柜回调
        public void LoadRoleCallBack(GameObject go)
        {
            // If the view closed while loading, the loaded object is destroyed instead of placed.
            if (!IsOpened && go != null)
            {
                GameObject.Destroy(go);
                return;
            }
            roleBackground.SetActive(true);
            if ((RoleModel != null) && (RoleModel.GoBase != null))
            {
                spin.target = RoleModel.GoBase.transform.GetChild(0);
                RoleModel.GoBase.transform.parent = roleBackground.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = new Vector3(54f, 0, -150);
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                RoleModel.GoBase.transform.localScale = new Vector3(150, 150, 150);
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                // Weapons are hidden when present, so that only the outfit is shown.
                if (RoleModel.GoWeapon != null)
                {
                    RoleModel.GoWeapon.gameObject.SetActive(false);
                }
                if (RoleModel.GoWeapon02 != null)
                {
                    RoleModel.GoWeapon02.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Disposes the preview models when the view is cleared, in addition to the base cleanup.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            ClearModel();
        }

        /// <summary>
        /// Each display is disposed and then set to null. Later callbacks then see null, and
        /// repeated calls do nothing.
        /// </summary>
        private void ClearModel()
        {
            if (RoleModel != null) { RoleModel.Dispose(); RoleModel = null; }
            if (petModel != null) { petModel.Dispose(); petModel = null; }
            if (MonModel != null) { MonModel.Dispose(); MonModel = null; }
        }

        private PetDisplay petModel;
        /// <summary>
        /// Subscribes to the model's updates; CancelUpdateHandler removes the same handler.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<ZeroGiftMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ZeroGiftMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// The two codes are tested separately. UPDATE_INFO redraws the gift panel.
        /// UPDATE_INFO_RETURN redraws the return panel unless firstOpen is set, and then refreshes
        /// all the markers.
        /// </summary>
        public override void DataUpdated(object sender,int code)
        {
            if (code == Singleton<ZeroGiftMode>.Instance.UPDATE_INFO)
            {
                UpdateGiftInfo();
            }
            if (code == Singleton<ZeroGiftMode>.Instance.UPDATE_INFO_RETURN)
            {
                if (!Singleton<ZeroGiftMode>.Instance.firstOpen)
                {
                    UpdateGiftReturnInfo();
                }
                updateHHHd();
            }
        }
        /// <summary>
        /// For each pack in returnInfoDic, the marker is on if any return entry is claimable, or if
        /// the pack's first-highlight flag is set and time remains. leftDic must hold every key of
        /// returnInfoDic.
        /// </summary>
        private void updateHHHd()
        {
            var returnInfoDic = Singleton<ZeroGiftMode>.Instance.returnInfoDic;
            foreach (var temp in returnInfoDic.Keys)
            {
                NGUITools.FindChild(leftDic[(uint)temp], "hhhd").SetActive((returnInfoDic[temp].FindAll((o) => o.state == 1).Count > 0)
                    || (Singleton<ZeroGiftMode>.Instance.firstHHHDList[GetBoolByLeftDicKey((uint)temp)] && Singleton<ZeroGiftMode>.Instance.giftInfo.Find(o => o.id == currentType).remianTime != 0));
            }

        }
        /// <summary>
        /// Maps the three known pack ids to slots 0, 1 and 2 of firstHHHDList; any other id falls
        /// back to slot 0.
        /// </summary>
        private int GetBoolByLeftDicKey(uint temp)
        {
            var returnInt = 0;
            switch (temp)
            {
                case 10001:
                    returnInt = 0;
                    break;
                case 20001:
                    returnInt = 1;
                    break;
                case 20002:
                    returnInt = 2;
                    break;
            }
            return returnInt;
        }
    }
}
