/*
 * Shows synthesis recipes: the left column lists one toggle per SysCombineTypeVo, and turning one
 * on filters SysCombineVo by that type and the player's job. The matches are paged four at a time
 * into fixed toggles on the right; selecting one fills the product slot, up to three material
 * slots with held and needed counts, the gold cost and the chance. OK sends a request for one item
 * through SynthesisControl, and goods updates from GoodsMode redraw the current selection so
 * counts stay current.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using com.game.module.map;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.Public.Message;
using Com.Game.Module.Role;
using com.game;
using com.game.consts;
using com.game.vo;
using com.game.utils;

namespace com.game.module.Synthesis
{
    class SynthesisView : BaseView<SynthesisView>
   {
       public override string url
        {
            get { return "UI/Synthesis/Synthesis.assetbundle"; }
        }

        /// <summary>
        /// Four fixed slot objects, right/grid/0 to 3, reused for every page.
        /// </summary>
        private List<GameObject> toggles;

        private UILabel labelPage;

        /// <summary>
        /// Only three slots exist, so a formula with more entries shows just its first three.
        /// </summary>
        private ItemContainer[] materials;
        private ItemContainer product;

        /// <summary>
        /// Null until a recipe is picked and reset to null on each type change, which makes
        /// UpdateMenu pick the first visible entry.
        /// </summary>
        private SysCombineVo curCombineVo;

        private UIToggle autoUse;

        private UILabel labGold;

        private UILabel labRate;

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override int panelID
        {
            get
            {
                return 501;
            }
        }

        public SynthesisView()
        {
        }

   
        /// <summary>
        /// Pages are 1-based; totalPage is 0 when the chosen type has no recipes.
        /// </summary>
        int totalPage = 1;
        int curPage = 1;

        public const int PageNum = 4;
        List<SysCombineVo> mData = new List<SysCombineVo>();

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (o) =>
            {
                CloseView();
            };


            labelPage = FindInChild<UILabel>("right/page/page");
            toggles = new List<GameObject>();
            //设置右边物品数据
            for (int i = 0; i < PageNum; i++)
            {                
                toggles.Add(FindChild("right/grid/"+i));
            }
            FindInChild<Button>("right/page/btnLeft").onClick = onBtnLeft;
            FindInChild<Button>("right/page/btnRight").onClick = onBtnRight;

            materials = new ItemContainer[3];
            //设置下方被消耗物品
            for (int i = 0; i < materials.Length; i++)
            {
                var item = FindChild(i + "");
                //添加物品组件
                var c = item.AddComponent<ItemContainer>().initContainer();
                materials[i] = c;
            }
            product = FindChild("r").AddComponent<ItemContainer>().initContainer();
            FindInChild<Button>("btn_ok").onClick = OnOk;

            autoUse = FindInChild<UIToggle>("autoUse");
            labGold = FindInChild<UILabel>("gold");
            labRate = FindInChild<UILabel>("rate");

            FindInChild<UIWidgetContainer>("rule").onClick = (o) =>
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(panelID);
            };
        }

        private void OnOk(GameObject go)
        {
            if (curCombineVo == null)
            {
                MessageManager.Show(LanguageManager.GetWord("SynthesisView_100"));
                return;
            }
            // Always asks for one item; the autoUse toggle is passed as bindFirst.
            Singleton<SynthesisControl>.Instance.OnSynthetise((ushort)curCombineVo.id, 1, autoUse.value);
        }

        protected override void HandleAfterOpenView()
        {
            List<SysCombineTypeVo> list = BaseDataMgr.instance.GetDataListByType<SysCombineTypeVo>();
            var gird = FindInChild<UIGrid>("left/grid/");
            GameObject template = null;
            for (int i = 0; i < list.Count; i++)
            {
                // Existing children are reused; a missing one is cloned from the last existing
                // child. Example: with children 0 and 1 and four types, entries 2 and 3 are cloned
                // from 1 and named "2" and "3".
                GameObject item = FindChild("left/grid/" + i);
                if (item == null)
                {
                    item = NGUITools.AddChild(gird.gameObject, template);
                    item.name = i + "";
                }
                else
                {
                    template = item;
                }
                SysCombineTypeVo vo = list[i];
                item.SetActive(true);
                UILabel labName = NGUITools.FindInChild<UILabel>(item, "name");
                labName.text = vo.type_desc;

                NGUITools.FindInChild<UISprite>(item, "item/icon").SetItemIcon(vo.type_icon);

                // Fires on both turning on and off; only turning on changes the type, while
                // turning off just restores the name colour.
                item.GetComponent<UIToggle>().onStateChange = (s) =>
                {
                    if (s)
                    {
                        labName.color = ColorConst.WHITE_COLOR;
                        OnChangeType(vo.type);
                    }
                    else
                    {
                        labName.color = ColorConst.Color1_color;
                    }
                };

            }
            gird.Reposition();
        }

        private void OnChangeType(uint type)
        {
            List<SysCombineVo> allSvo = BaseDataMgr.instance.GetDataListByType<SysCombineVo>();
            // Keeps recipes of this type whose job is 0 or matches the player; 9 matches give
            // Math.Ceiling(9 / 4.0) = 3 pages.
            mData = allSvo.FindAll(vo => { return vo.type == type && (vo.job == 0 || vo.job == MeVo.instance.job); });
            if (mData.Count > 0)
            {
                totalPage = (int)Math.Ceiling(mData.Count / (double)PageNum);
            }
            else
            {
                totalPage = 0;
            }
            curPage = 1;
            curCombineVo = null;
            UpdateMenu();
        }
        /// <summary>
        ///  当前页的数据
        /// </summary>
        public List<SysCombineVo> CurPageData
        {
            // Every page but the last holds PageNum entries; the last holds the remainder.
            // Example: 9 recipes, page 3 gives cnt = 9 - 8 = 1 and GetRange(8, 1); 8 recipes, page
            // 2 gives 4.
            get
            {
                //计算当前页数据
                int cnt = PageNum;
                if (mData.Count == 0)
                {
                    return new List<SysCombineVo>();
                }
                if (curPage == totalPage)
                {
                    cnt = mData.Count - (curPage - 1) * PageNum;
                }
                return mData.GetRange((curPage - 1) * PageNum, cnt);
            }
            
        }

        void onBtnLeft(GameObject go=null)
        {
            // Stays within 1 to totalPage; a press at either end changes nothing and does not
            // redraw.
            if (curPage > 1)
            {
                curPage --;
                UpdateMenu();
            }
        }

        private void onBtnRight(GameObject go = null)
        {
            if (curPage < totalPage)
            {
                curPage++;
                UpdateMenu();
            }
        }

        void UpdateMenu()
        {
            labelPage.text = curPage + "/" + totalPage;
            //更新右侧菜单内容
            var datas = CurPageData;
            for (int i = 0; i < PageNum; i++)
            {
                var itemgo = toggles[i];
                if (i < datas.Count)
                {
                    itemgo.SetActive(true);
                    itemgo.name = i + "";
                    var data = datas[i];
                    var icon = NGUITools.FindChild(itemgo, "item").AddComponent<ItemContainer>().initContainer();
                    icon.GetComponent<Collider>().enabled = false;
                    // target[0] is passed as the goods id and target[1] as the count shown on the
                    // slot.
                    icon.setGoods(data.target[0], 0, true);
					icon.updateGoodsSprite (true);
                    icon.setItemCount(data.target[1], true);
                    var name = NGUITools.FindInChild<UILabel>(itemgo, "name");
                    name.text = ColorUtils.GetEquipColor((int)data.target_quality, data.target_name);

                    var toggle = itemgo.GetComponent<UIToggle>();

                    toggle.onStateChange = (state) =>
                    {
                        // Selects only when this toggle is the one raising the event and it turned
                        // on.
                        if (state && UIToggle.current == toggle)
                        {
                            OnSlectGoodsChange(data);
                        }
                    };
                    // A slot already on stays on, and with nothing selected the first visible
                    // entry is forced on and selected, so later slots on that pass skip the call.
                    if (toggle.value || curCombineVo == null)
                    {
                        toggle.value = true;
                        if (curCombineVo == null)
                        {
                            OnSlectGoodsChange(data);
                        }
                    }
                }
                else
                {
                    itemgo.SetActive(false);
                }
            }
        }
        void OnSlectGoodsChange(SysCombineVo data)
        {
            curCombineVo = data;
            // Product and material slots are refilled in one pass, so the view never mixes data
            // from two recipes.
            product.setGoods(data.target[0], 0, true);
			product.updateGoodsSprite (true);
            product.setItemCount(data.target[1], true);
            for (int i = 0; i < materials.Length; ++i)
            {
                var container = materials[i];
                // Slots past the formula length are cleared, grayed and made unclickable.
                if (i < data.formula.Length)
                {
                    uint sid = data.formula[i][0];
                    uint count = data.formula[i][1];
                    container.setGoods(sid, 0, true);
					container.updateGoodsSprite (true);
                    container.IsGray = false;
                    container.GetComponent<Collider>().enabled = true;
                    var heldCnt = Singleton<GoodsMode>.Instance.getGoodsCountInBag(sid);
                    // Held over needed, shown red when short: needing 5 while holding 3 shows
                    // "3/5" in red.
                    container.labelNumber.text = ColorUtils.GetColorText( count > heldCnt ? "[ee0001]" : "[FFFFFF]", (heldCnt + "/" + count));
                }
                else
                {
                    container.Clear();
                    container.IsGray = true;
                    container.GetComponent<Collider>().enabled = false;
                }
            }
            labGold.text = data.cost[1].ToString();
            // chance is divided by 100 before display, e.g. 5000 shows "50%".
            labRate.text = (data.chance/100)+"%";
        }

        /// <summary>
        /// Paired with CancelUpdateHandler so the view stops reacting to goods changes once closed.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated += GoodsDataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated -= GoodsDataUpdated;
        }


        void GoodsDataUpdated(object sender, int code)
        {
            // Only UPDATE_GOODS redraws, and only when a recipe is selected.
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                if (curCombineVo != null)
                {
                    OnSlectGoodsChange(curCombineVo);
                }
            }
        }
	}
}
