/*
 * Lets the player choose imprint items from ImpressMode's BagList to resolve, and previews the
 * essence they would give. Selection lives in resolveList as goods instance ids. Clicking a single
 * row or toggling one of six quality buttons changes it through ButtonEventClick, which then
 * rebuilds the pooled item grid and the preview. The resolve-all button sends resolveList to
 * ImpressControl. When ImpressMode later raises the resolve-complete code, DataUpdated plays the
 * effects on the chosen rows, clears the selection and schedules a delayed rebuild. Timer
 * callbacks are cancelled by name before they are rescheduled and when the view closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.manager;
using com.game.consts;
using com.game.data;
using com.game.Public.Message;
using com.game.Public.UICommon;
using com.game.module.test;
using Com.Game.Module.Manager;


namespace com.game.module.FightAwake
{
    public class ImpressResolveView : BaseView<ImpressResolveView> 
    {
        Button whiteBtn;
        Button greenBtn;
        Button blueBtn;
        Button purpleBtn;
        Button orangeBtn;
        Button redBtn;

        GameObject whiteHH;
        GameObject greenHH;
        GameObject blueHH;
        GameObject purpleHH;
        GameObject orangeHH;
        GameObject redHH;

        UILabel currentFragmentNum;
        UILabel nextFragmentNum;
        UISprite FragmentIcon;

        /// <summary>
        /// Holds PGoods.id values, not item definition ids. The add paths check Contains first, so
        /// each id appears at most once.
        /// </summary>
        public List<uint> resolveList;
        /// <summary>
        /// Row objects whose goods were selected at the last grid build. Only DataUpdated reads
        /// them, to replay effect "70002" on those rows.
        /// </summary>
        public List<GameObject> resolveGoList;

        UIScrollView ScrollView;
        UIGrid Grid;
        GameObject Go;
        UIGrid CutGrid;
        GameObject CutGo;
        Button btn_AllResolve;

        GameObject EffectBigGo;
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public ImpressResolveView()
        {
            resolveList = new List<uint>();

            resolveGoList = new List<GameObject>();
        }

        /// <summary>
        /// Returning false keeps this instance between openings, which is why HandleAfterOpenView
        /// resets the lists and checkmarks.
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }
        protected override void Init()
        {
            whiteBtn = this.FindInChild<Button>("White");
            greenBtn = this.FindInChild<Button>("Green");
            blueBtn = this.FindInChild<Button>("Blue");
            purpleBtn = this.FindInChild<Button>("Purple");
            orangeBtn = this.FindInChild<Button>("Orange");
            redBtn = this.FindInChild<Button>("Red");

            whiteHH = FindChild("White/checkmark");
            greenHH = FindChild("Green/checkmark");
            blueHH = FindChild("Blue/checkmark");
            purpleHH = FindChild("Purple/checkmark");
            orangeHH = FindChild("Orange/checkmark");
            redHH = FindChild("Red/checkmark");

            // The six buttons map to item colours 1 to 6, in the order white, green, blue, purple,
            // orange, red.
            whiteBtn.onClick = whiteBtnClick;
            greenBtn.onClick = greenBtnClick;
            blueBtn.onClick = blueBtnClick;
            purpleBtn.onClick = purpleBtnClick;
            orangeBtn.onClick = orangeBtnClick;
            redBtn.onClick = redBtnClick;

            currentFragmentNum = this.FindInChild<UILabel>("Fragment/currentFragmentNum");
            nextFragmentNum = this.FindInChild<UILabel>("Fragment/nextFragmentNum");

            FragmentIcon = this.FindInChild<UISprite>("Fragment/icon");

            ScrollView = this.FindInChild<UIScrollView>("ScrollView");
            Grid = this.FindInChild<UIGrid>("ScrollView/Grid");
            Go = FindChild("ScrollView/Grid/resolveItem");

            CutGrid = this.FindInChild<UIGrid>("ScrollView/Grid1");
            CutGo = FindChild("ScrollView/Grid1/cut-off rule");

            btn_AllResolve = this.FindInChild<Button>("btn_AllResolve");
            // An empty selection shows the message for key ImpressResolveView_100 and sends
            // nothing. The result comes back later through DataUpdated.
            btn_AllResolve.onClick = (GameObject o) =>
            {
                if (resolveList.Count <= 0)
                {
                    MessageManager.Show(LanguageManager.GetWord("ImpressResolveView_100"));
                    return;
                }
                Singleton<ImpressControl>.Instance.GetImprintResolve(resolveList);
            };
            EffectBigGo = FindChild("70003");
           
        }

        protected override void HandleAfterOpenView()
        {
            // The instance outlives the view, so a selection from the last opening would otherwise
            // still be ticked.
            resolveList.Clear();
            resolveGoList.Clear();
            EffectBigGo.SetActive(false);
            greenHH.SetActive(false);
            whiteHH.SetActive(false);
            blueHH.SetActive(false);
            purpleHH.SetActive(false);
            redHH.SetActive(false);
            orangeHH.SetActive(false);
          
            UpdateResolveView(true);
            UpdateFragmentNum();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Stops the delayed effect and refresh from running after the view has closed.
            vp_Timer.CancelAll("StartEffectResolveView");
            vp_Timer.CancelAll("TimeUpdateByDate");

        }

        private void UpdateResolveView(bool reserScrollview = false)
        {
            List<PCustomDataType.PGoods> goodsList = Singleton<ImpressMode>.Instance.BagList;
            int goodsCount = goodsList.Count;
            SysItemVo vo;
            ImpressResolveItem dataItem;
            // Walks max(childCount, goodsCount) slots and reuses existing children, the
            // resolveItem template among them. For example, with 5 children and 8 goods, children
            // 0 to 4 are reused and 3 clones are made. With 8 children and 5 goods, the last 3 are
            // shown and then hidden again.
            for (int i = 0; i < Grid.transform.childCount || i < goodsCount; i++)
            {
                GameObject go = null;
                if (i < Grid.transform.childCount)
                {
                    go = Grid.transform.GetChild(i).gameObject;
                    go.SetActive(true);
                }
                else
                {
                    go = UnityEngine.Object.Instantiate(Go);
                    go.transform.parent = Grid.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                }
                if (i < goodsCount)
                {//背包有物品
                    // A new wrapper each time is enough, because SetDate rebinds the widgets and
                    // the click handler from the current goods.
                    dataItem = new ImpressResolveItem(go);
                    vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsList[i].goodsId);
                    dataItem.SetDate(vo, goodsList[i]);
                    // Resets the per-row resolve effect so it stays hidden until a resolve
                    // completes.
                    NGUITools.FindChild(go, "70002").gameObject.SetActive(false);
                    if (resolveList.Contains(goodsList[i].id))
                    {
                        resolveGoList.Add(go);
                    }
                }
                else
                {
                    go.SetActive(false);
                }
            }
            Grid.Reposition();
            if (reserScrollview)
                ScrollView.ResetPosition();
            Updatecutoff(goodsList);
        }

        private void Updatecutoff(List<PCustomDataType.PGoods> goodsList)
        {
            // One divider per full row of four items, using integer division: 10 goods give 2
            // dividers and 3 goods give none. Extra pooled dividers are hidden.
            int lineNum = goodsList.Count / 4;
            for (int i = 0; i < CutGrid.transform.childCount || i < lineNum; i++)
            {
                GameObject go = null;
                if (i < CutGrid.transform.childCount)
                {
                    go = CutGrid.transform.GetChild(i).gameObject;
                }
                else
                {
                    go = UnityEngine.Object.Instantiate(CutGo);
                    go.transform.parent = CutGrid.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                }
                if (i < lineNum)
                {
                    go.SetActive(true);
                }
                else
                {
                    go.SetActive(false);
                }
            }
            CutGrid.Reposition();
        }

        private void UpdateFragmentNum()
        {
            currentFragmentNum.text = Singleton<ImpressMode>.Instance.EssenceNum.ToString();
            // The fragment icon always comes from item 900029's definition. A missing sprite falls
            // back to "100000", as on the rows.
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(900029u);
            FragmentIcon.atlas = GetAtlasFromeIconId((uint)vo.id);
            FragmentIcon.spriteName = vo.icon.ToString();
            if (FragmentIcon.atlas.GetSprite(vo.icon.ToString()) == null)
            {
                FragmentIcon.spriteName = "100000";
            }
            int addNum = 0;
            if (resolveList != null)
            {
                NGUITools.SetActive(nextFragmentNum, true);
                // The preview is the sum of int.Parse(value) × count over the selection. Two picks
                // with value "5" × 2 and value "3" × 1 show "+13".
                for (int j = 0; j < resolveList.Count; j++)
                { 
                    // Each selected id is expected to be in BagList, because the result of Find is
                    // used without a check. The item's value string must also parse as an integer.
                    PCustomDataType.PGoods goods = Singleton<ImpressMode>.Instance.BagList.Find(o => o.id == resolveList[j]);
                    SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
                    addNum += int.Parse(itemVo.value)*goods.count;
                }
                nextFragmentNum.text ="+"+ addNum;
            }
            else {
                NGUITools.SetActive(nextFragmentNum, false);
            }

            
        }
        public UIAtlas GetAtlasFromeIconId(uint iconId)
        {
           UIAtlas uIAtlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            if (uIAtlas == null || uIAtlas.GetSprite(iconId.ToString()) == null)
            {
                return Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            }
            return uIAtlas;
        }
       

        /// <summary>
        /// Each colour button toggles its checkmark first and then passes the new state. Ticking
        /// selects every bag item of that colour, and unticking deselects them, including items
        /// picked one by one.
        /// </summary>
        private void whiteBtnClick(GameObject go)
        {
            whiteHH.SetActive(!whiteHH.activeSelf);
            ButtonEventClick(1, 1, 0, whiteHH.activeSelf);
        }

        private void greenBtnClick(GameObject go)
        {
            greenHH.SetActive(!greenHH.activeSelf);
            ButtonEventClick(1, 2, 0, greenHH.activeSelf);
        }

        private void blueBtnClick(GameObject go)
        {
            blueHH.SetActive(!blueHH.activeSelf);
            ButtonEventClick(1, 3, 0, blueHH.activeSelf);
        }

        private void purpleBtnClick(GameObject go)
        {
            purpleHH.SetActive(!purpleHH.activeSelf);
            ButtonEventClick(1, 4, 0, purpleHH.activeSelf);
        }

        private void orangeBtnClick(GameObject go)
        {
            orangeHH.SetActive(!orangeHH.activeSelf);
            ButtonEventClick(1, 5, 0, orangeHH.activeSelf);
        }

        private void redBtnClick(GameObject go)
        {
            redHH.SetActive(!redHH.activeSelf);
            ButtonEventClick(1, 6, 0, redHH.activeSelf);
        }

        /// <summary>
        /// 按钮点击事件
        /// </summary>
        /// <param name="type">类型</param>
        /// <param name="color">颜色</param>
        /// <param name="removeId">物品id</param>
        /// <param name="isRemove">true-添加 false-移除</param>
        public void ButtonEventClick(int type = 1, int color = 0, uint removeId = 0, bool isRemove = false)
        {

            // Despite the parameter names, isRemove true adds to resolveList and false removes.
            // Colour 0 matches nothing here, so single-row clicks skip this loop. Every bag
            // entry's definition is looked up each time.
            for (int i = 0; i < Singleton<ImpressMode>.Instance.BagList.Count; i++)
            {
                //按颜色添加或移除
                if (isRemove)
                {
                    if (color != 0 && BaseDataMgr.instance.GetDataById<SysItemVo>(Singleton<ImpressMode>.Instance.BagList[i].goodsId).color == color)
                    {
                        if (!resolveList.Contains(Singleton<ImpressMode>.Instance.BagList[i].id))
                            resolveList.Add(Singleton<ImpressMode>.Instance.BagList[i].id);
                    }
                }
                else
                {
                    if (color != 0 && BaseDataMgr.instance.GetDataById<SysItemVo>(Singleton<ImpressMode>.Instance.BagList[i].goodsId).color == color)
                    {
                        resolveList.Remove(Singleton<ImpressMode>.Instance.BagList[i].id);
                    }
                }
            }
            // removeId 0 means no single item. Colour buttons pass 0, so only the loop above
            // applies to them.
            if (isRemove)
            {
                if (removeId != 0 && !resolveList.Contains(removeId))
                {
                    resolveList.Add(removeId);
                }
            }
            else {
                if (removeId != 0)
                {
                    resolveList.Remove(removeId);
                }
            }
            // The grid is rebuilt without resetting the scroll position, so the list does not jump
            // while the player picks items.
            UpdateResolveView();
            UpdateFragmentNum();
        }

        #region 事件处理

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler, so DataUpdated receives ImpressMode events only
            // while subscribed.
            Singleton<ImpressMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ImpressMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // For this code the view only schedules a refresh after 0.6 s, first cancelling any
            // pending one so that only one refresh runs.
            if (code == (int)ImpressUpdate.Relm_ALLOC && this.gameObject != null)
            {
                vp_Timer.CancelAll("TimeUpdateByDate");
                vp_Timer.In(0.6f, TimeUpdateByDate);

            }
            if (code == (int)ImpressUpdate.IMPRESSID_RESOLVECOMPLETE && this.gameObject != null)
            {
                if (resolveGoList != null)
                {

                    // Each row effect is turned off and then on so it restarts even if it was
                    // already active. This must happen before resolveGoList is cleared below.
                    foreach (GameObject go in resolveGoList)
                    {
                        NGUITools.FindChild(go, "70002").gameObject.SetActive(false);
                        NGUITools.FindChild(go, "70002").gameObject.SetActive(true);
                    }
                }
                vp_Timer.CancelAll("StartEffectResolveView");
                vp_Timer.In(0.5f, StartEffectResolveView);
                // The selection is cleared right after the effects start. The rebuild at 0.6 s
                // then hides the row effects and shows the new bag contents.
                resolveList.Clear();
                resolveGoList.Clear();
                vp_Timer.CancelAll("TimeUpdateByDate");
                vp_Timer.In(0.6f, TimeUpdateByDate);
            }

        }
        #endregion
        private void TimeUpdateByDate()
        {
            // Delayed refresh: rebuilds the grid with the scroll reset to the top, then recomputes
            // the essence total and the preview.
            UpdateResolveView(true);
            UpdateFragmentNum();

        }
        private void StartEffectResolveView()
        {
            // Switching the object off and on restarts the large effect "70003" even if it is
            // still playing.
            EffectBigGo.SetActive(false);
            EffectBigGo.SetActive(true);
        }
    }
}
