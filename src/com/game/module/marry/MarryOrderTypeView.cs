/*
 * Lets the player pick a theme with three toggles and one of three order items, and stores both
 * choices in the shared MarryMode singleton. Init selects the toggle that matches the stored
 * theme. Turning a toggle on sets the theme and calls UpdateInfo, which fills every item from the
 * love data for that theme and tier, refreshes the free-count labels from bag counts, and rebuilds
 * the reward grid for the player's job. Clicking an item's background stores its tier, and
 * UpdateSelect moves one shared effect onto that item. The OK button closes this view and opens
 * MarryOrderRoomView.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;

namespace com.game.module.marry
{
    public class MarryOrderTypeView : BaseView<MarryOrderTypeView>
    {
        private Button btn_ok;
        private UIToggle tog_jp;
        private UIToggle tog_en;
        private UIToggle tog_zh;
        private UIGrid m_Grid;
        /// <summary>
        /// The three tier items in grid order; index i stands for tier i + 1 in every method below.
        /// </summary>
        private List<GameObject> m_ItemObj;

        public override string url
        {
            get { return "UI/Marry/MarryOrderTypeView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override bool IsNeedGC
        {
            get { return true; }
        }

        /// <summary>
        /// After the base cleanup, this clears the main texture on the material of the title
        /// sprite's atlas, so the material stops referencing it once the view is collected.
        /// </summary>
        protected override void GC()
        {
            base.GC();
            var atlas = FindInChild<UISprite>("title/di1").atlas;
            atlas.spriteMaterial.SetTexture("_MainTex", null);
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject obj) { CloseView(); };

            tog_jp = FindInChild<UIToggle>("function/jp");
            tog_en = FindInChild<UIToggle>("function/en");
            tog_zh = FindInChild<UIToggle>("function/zh");

            // All three toggles share one handler, which tells them apart through
            // UIToggle.current.
            tog_jp.onStateChange = tog_en.onStateChange = tog_zh.onStateChange = OnToggleStateChange;

            m_Grid = FindInChild<UIGrid>("grid");

            m_ItemObj = new List<GameObject>();
            // The order of these Adds fixes the tiers: item1 is tier 1, item2 is tier 2 and item3
            // is tier 3.
            m_ItemObj.Add(NGUITools.FindChild(m_Grid.gameObject, "item1"));
            m_ItemObj.Add(NGUITools.FindChild(m_Grid.gameObject, "item2"));
            m_ItemObj.Add(NGUITools.FindChild(m_Grid.gameObject, "item3"));

            btn_ok = FindInChild<Button>("btn_ok");
            btn_ok.onClick = o =>
            {
                CloseView1();
            };
            // NONE and any unlisted theme fall back to the JP toggle, so exactly one toggle is set
            // when Init ends.
            switch (Singleton<MarryMode>.Instance.m_MarryTheme)
            {
                case MarryMode.EMARRY_THEME.NONE:
                    tog_jp.value = true;
                    break;
                case MarryMode.EMARRY_THEME.JP:
                    tog_jp.value = true;
                    break;
                case MarryMode.EMARRY_THEME.EN:
                    tog_en.value = true;
                    break;
                case MarryMode.EMARRY_THEME.ZH:
                    tog_zh.value = true;
                    break;
                default:
                    tog_jp.value = true;
                    break;
            }
        }

        /// <summary>
        /// Closes this view before opening the room view, so the two are not open together on the
        /// middle layer.
        /// </summary>
        public void CloseView1()
        {
            CloseView();
            Singleton<MarryOrderRoomView>.Instance.OpenView(); 
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated += this.DataUpdated;

        }

        public override  void CancelUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated -= this.DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
        }

        /// <summary>
        /// Index 0 returns before the label is looked up, so the first item's Freedesc keeps
        /// whatever state its prefab has.
        /// </summary>
        private void UpdateFreeDesc(GameObject go, int index)
        {
            if (index == 0)
            {
                return;
            }

            UILabel lblFree = NGUITools.FindInChild<UILabel>(go, "Freedesc");

            NGUITools.SetActive(lblFree, true);

            // Both bag counts are written into MarryMode.langmanFree before they are read, and
            // slot 1 takes priority. For example, counts 3 and 2 show word 100 with 2, counts 3
            // and 0 show word 200 with 3, and counts 0 and 0 hide the label.
            if (index == 1)
            {
                Singleton<MarryMode>.Instance.langmanFree[0] = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100333);
                Singleton<MarryMode>.Instance.langmanFree[1] = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100334);
                if (Singleton<MarryMode>.Instance.langmanFree[1] > 0)
                {
                    lblFree.text = string.Format(LanguageManager.GetWord("MarryOrderTypeView_100"),
                        Singleton<MarryMode>.Instance.langmanFree[1]);
                }
                else if (Singleton<MarryMode>.Instance.langmanFree[0] > 0 &&
                         Singleton<MarryMode>.Instance.langmanFree[1] == 0)
                {
                    lblFree.text = string.Format(LanguageManager.GetWord("MarryOrderTypeView_200"),
                        Singleton<MarryMode>.Instance.langmanFree[0]);
                }
                else if (Singleton<MarryMode>.Instance.langmanFree[0] == 0 &&
                         Singleton<MarryMode>.Instance.langmanFree[1] == 0)
                {
                    NGUITools.SetActive(lblFree, false);
                }
            }
            else if (index == 2)
            {
                Singleton<MarryMode>.Instance.haohuaFree[0] = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100335);
                Singleton<MarryMode>.Instance.haohuaFree[1] = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100336);
                if (Singleton<MarryMode>.Instance.haohuaFree[1] > 0)
                {
                    lblFree.text = string.Format(LanguageManager.GetWord("MarryOrderTypeView_300"),
                        Singleton<MarryMode>.Instance.haohuaFree[1]);
                }
                else if (Singleton<MarryMode>.Instance.haohuaFree[0] > 0 &&
                         Singleton<MarryMode>.Instance.haohuaFree[1] == 0)
                {
                    lblFree.text = string.Format(LanguageManager.GetWord("MarryOrderTypeView_400"),
                        Singleton<MarryMode>.Instance.haohuaFree[0]);
                }
                else if (Singleton<MarryMode>.Instance.haohuaFree[0] == 0 &&
                         Singleton<MarryMode>.Instance.haohuaFree[1] == 0)
                {
                    NGUITools.SetActive(lblFree, false);
                }
            }
        }

        /// <summary>
        /// Does nothing while the stored theme's underlying value is zero, so items stay unfilled
        /// until a theme is chosen.
        /// </summary>
        private void UpdateInfo()
        {
            if (Singleton<MarryMode>.Instance.m_MarryTheme == 0)
            {
                return;
            }

            for (int i = 0; i < m_ItemObj.Count; i++)
            {
                // Looks up love data by theme and tier (i + 1). cost[0] is read as a money type
                // for the icon and cost[1] as the amount shown.
                var SysLove = Singleton<MarryMode>.Instance.GetMarryLoveData((uint)Singleton<MarryMode>.Instance.m_MarryTheme, (uint)(i + 1));
                NGUITools.FindInChild<UILabel>(m_ItemObj[i], "lab_cost").text = SysLove.cost[1].ToString();
                NGUITools.FindInChild<UISprite>(m_ItemObj[i], "lab_cost/icon").spriteName = consts.StoreShopConst.getMoneyIconByMoneyType((consts.StoreShopConst.MoneyType)SysLove.cost[0]);
                // The loop variable is copied because a C# for-loop variable is shared by every
                // closure made in the loop; without the copy, every item would store the final
                // value.
                byte tem = (byte)i;
                // A click on an item stores tier tem + 1 (item 0 gives 1) and moves the highlight
                // effect onto that item.
                NGUITools.FindInChild<UIWidgetContainer>(m_ItemObj[i], "bg").onClick = delegate (GameObject o) { Singleton<MarryMode>.Instance.m_MarryType = (byte)(tem + 1); UpdateSelect(); };

                UIGrid grid = NGUITools.FindInChild<UIGrid>(m_ItemObj[i], "reward/grid");
                // The child named item is the template that extra reward slots are cloned from.
                GameObject itemBase = NGUITools.FindChild(grid.gameObject, "item");
                UpdateFreeDesc(m_ItemObj[i], i);

                var sysTitle = manager.BaseDataMgr.instance.GetDataById<com.game.data.SysTitleVo>(SysLove.title);
                NGUITools.FindInChild<UISprite>(m_ItemObj[i], "LoveTitle").atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
                NGUITools.FindInChild<UISprite>(m_ItemObj[i], "LoveTitle").spriteName = sysTitle.res_id.ToString();
                NGUITools.FindInChild<UISprite>(m_ItemObj[i], "LoveTitle").MakePixelPerfect();
                // Every slot is hidden first, so slots left over from a theme with more rewards
                // stay hidden.
                for (int j = 0; j < grid.transform.childCount; j++)
                {
                    grid.transform.GetChild(j).gameObject.SetActive(false);
                }
                // The reward row is chosen by the player's job, starting from 1, so job 1 reads
                // row 0. Each entry holds a goods ID at [0] and a count at [1].
                for (int j = 0; j < SysLove.reward[MeVo.instance.job - 1].Length; j++)
                {
                    GameObject item;
                    // Existing children are reused in order, and a new clone from the template is
                    // added only when the grid has too few.
                    if (j < grid.transform.childCount)
                    {
                        item = grid.transform.GetChild(j).gameObject;
                    }
                    else
                    {
                        item = NGUITools.AddChild(grid.gameObject, itemBase);
                    }

                    item.SetActive(true);

                    var itemcont = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
                    itemcont.setGoods(SysLove.reward[MeVo.instance.job - 1][j][0], 0, true);
                    itemcont.setItemCount(SysLove.reward[MeVo.instance.job - 1][j][1], true);
                    itemcont.updateGoodsSprite(true);

                    com.game.data.SysItemVo itemVo = new com.game.data.SysItemVo();
                    itemVo = manager.BaseDataMgr.instance.GetDataById<com.game.data.SysItemVo>(SysLove.reward[MeVo.instance.job - 1][j][0]);
                    // Goods IDs below 100000 never show the day badge. IDs above that show it only
                    // for items of type 18 and subtype 8, and with no item data the badge is left
                    // as it was.
                    if (SysLove.reward[MeVo.instance.job - 1][j][0] < 100000)
                    {
                        NGUITools.SetActive(NGUITools.FindInChild<UISprite>(item, "daySprite"), false);
                    }
                    else
                    {
                        if (itemVo != null)
                        {
                            if (itemVo.type == 18 && itemVo.subtype == 8)
                            {
                                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(item, "daySprite"), true);
                                // A nonzero value is shown as value followed by word 500; zero
                                // shows word 600 on its own.
                                if (int.Parse(itemVo.value) != 0)
                                {
                                    NGUITools.FindInChild<UILabel>(item, "daySprite/Label").text =
                                        itemVo.value + LanguageManager.GetWord("MarryOrderTypeView_500");
                                }
                                else
                                {

                                    NGUITools.FindInChild<UILabel>(item, "daySprite/Label").text =
                                        LanguageManager.GetWord("MarryOrderTypeView_600");
                                }
                            }
                            else
                            {
                                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(item, "daySprite"), false);
                            }
                        }
                    }
                }
                grid.Reposition();
            }
            // After all items are refilled, the effect is placed on the stored tier again.
            UpdateSelect();
        }

        GameObject _bodyEffect;
        /// <summary>
        /// Creates the effect once and reparents it on later calls, keeping it under the chosen
        /// item at local y -25 with a 1.5 scale.
        /// </summary>
        private void SetEffect(GameObject parentObj)
        {
            if (null == _bodyEffect)
            {
                effect.EffectMgr.Instance.CreateUIEffect("50011", Vector3.zero, null, true,
                    t =>
                    {
                        // The effect arrives through a callback. If the view was closed or
                        // destroyed by then, the new object is destroyed instead of being kept.
                        if (gameObject == null || !IsOpened)
                        {
                            UnityEngine.Object.Destroy(t);
                            return;
                        }
                        _bodyEffect = t;
                        _bodyEffect.transform.parent = parentObj.transform;
                        _bodyEffect.transform.localPosition = new Vector3(0f, -25f, 0f);
                        _bodyEffect.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                        _bodyEffect.transform.localRotation = Quaternion.identity;
                    }, false, false, false, false, true, false);
            }
            else
            {
                _bodyEffect.transform.parent = parentObj.transform;
                _bodyEffect.transform.localPosition = new Vector3(0f, -25f, 0f);
                _bodyEffect.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                _bodyEffect.transform.localRotation = Quaternion.identity;
            }
        }

        /// <summary>
        /// A stored type of 0, or one above the item count, matches no index, so the effect stays
        /// where it was.
        /// </summary>
        private void UpdateSelect()
        {
            for (int i = 0; i < m_ItemObj.Count; i++)
            {
                if (i == Singleton<MarryMode>.Instance.m_MarryType - 1)
                {
                    SetEffect(m_ItemObj[i]);
                }
            }
        }

        /// <summary>
        /// Ignores toggles turning off, so each switch of theme runs UpdateInfo only once, for the
        /// toggle that turned on.
        /// </summary>
        private void OnToggleStateChange(bool t)
        {
            if (t)
            {
                if (tog_jp == UIToggle.current)
                {//日
                    Singleton<MarryMode>.Instance.m_MarryTheme =
                        MarryMode.EMARRY_THEME.JP;
                }
                else if (tog_en == UIToggle.current)
                {//英
                    tog_en.value = true;
                    UIToggle.current = tog_en;
                    Singleton<MarryMode>.Instance.m_MarryTheme =
                        MarryMode.EMARRY_THEME.EN;
                }
                else if (tog_zh == UIToggle.current)
                {//中
                    tog_zh.value = true;
                    UIToggle.current = tog_zh;
                    Singleton<MarryMode>.Instance.m_MarryTheme =
                        MarryMode.EMARRY_THEME.ZH;
                }
                UpdateInfo();
            }
        }

        /// <summary>
        /// Converts a minute count to HH:mm. For example, 125 gives 02:05. Hours below 10 are
        /// padded to two digits, and larger hours print in full (65535 gives 1092:15).
        /// </summary>
        private string extoTime(ushort time)
        {
            int hour = time / 60;
            int min = time % 60;
            string timeText = string.Format("{0:D2}:{1:D2}", hour, min);
            return timeText;
        }
    }
}
