/*
 * Runs the main boss book panel. Init wires the close and submit buttons, caches the labels and
 * builds one grid item per SysBossCardTypeVo config row. Opening the view only sends request87_1.
 * The contents are filled in DataUpdated, which the view subscribes to on
 * BossBookMode.dataUpdated. Codes 1 to 3 refresh the grid, attribute text and progress bar, and
 * code 4 opens BossBookUpgraView with the mode's ShowAddList. The submit button sends an upgrade
 * request for each eligible card. Closing the panel also closes the upgrade and detail views.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.module.BossBook;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Role;
using UnityEngine;

namespace Assets.Scripts.com.game.module.BossBook
{
    public class BossBookView : BaseView<BossBookView>
    {

        #region 成员变量


        private GameObject itemObj;
        private Button btn_submit;
        /// <summary>
        /// Becomes true on the first UpdateView, so the grid reposition setup runs only once.
        /// </summary>
        bool isInited = false;
        UILabel attr;
        UILabel progress;
        UISlider slider;
        UISprite btnhhhd;
        UILabel powerLabel;

        int NowShowNum = 0;


        #endregion

        #region 属性

        public override string url
        {
            get { return "UI/BossBook/BossBookView.assetbundle"; }
        }

        public override int panelID
        {
            get{ return 185; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region 方法

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject go)
            {

                CloseView();
            };
            attr = FindInChild<UILabel>("list1/attr");
            powerLabel = FindInChild<UILabel>("powerLabel");
            progress = FindInChild<UILabel>("exp_progress/value");
            slider = FindInChild<UISlider>("exp_progress");
            itemObj = FindChild("list/grid/item");
            // The template is hidden before it is cloned, so every clone starts inactive until
            // UpdateView enables it.
            itemObj.SetActive(false);
            btn_submit = FindInChild<Button>("btn_submit");
            btnhhhd = NGUITools.FindInChild<UISprite>(btn_submit.gameObject, "hhhd");
            btn_submit.onClick = onBtnUpClick;
            List<SysBossCardTypeVo> list = BaseDataMgr.instance.GetDataListByType<SysBossCardTypeVo>();
            GameObject parent = itemObj.transform.parent.gameObject;
            // Builds one grid child per config row. The template serves row 0 and gets
            // BossBookItem first, so each clone copies that component, and grid child i matches
            // config row i.
            for (int i = 0; i < list.Count; i++)
            {
                if (i == 0)
                {
                    itemObj.AddMissingComponent<BossBookItem>();
                }
                else
                {
                    NGUITools.AddChild(parent, itemObj);
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Nothing is drawn here; the contents appear only when DataUpdated gets a refresh
            // code.
            Singleton<BossBookMode>.Instance.request87_1();
        }

        protected override void HandleBeforeCloseView()
        {
            // Passes CHECK_RED_POINT to the mode's DataUpdate as the panel closes.
            Singleton<BossBookMode>.Instance.DataUpdate(BossBookMode.CHECK_RED_POINT);
        }

        void UpdateTotalAttr()
        {
            powerLabel.text = LanguageManager.GetWord("BossBookView_700") + Singleton<BossBookMode>.Instance.GetFightPoint();
            string attrText = Singleton<BossBookMode>.Instance.GetHaveProSum();
            // A null or empty attribute sum falls back to a localized placeholder text.
            if (string.IsNullOrEmpty(attrText))
            {
                attr.text = LanguageManager.GetWord("BossBookView_800");
            }
            else
            {
                attr.text = attrText;
            }
        }
        float GetPosX( int pos)
        {

            return pos * 310;
        }
        public override void CloseView()
        {

            // The upgrade view is closed only if it is open, the detail view is closed in every
            // case, and then the base close runs.
            if (Singleton<BossBookUpgraView>.Instance.IsOpened)
            {
                Singleton<BossBookUpgraView>.Instance.CloseView();
            }
            Singleton<BossBookDetailView>.Instance.CloseView();
            base.CloseView();
        }

        void UpdateTotalProgress()
        {
            var d = Singleton<BossBookMode>.Instance.GetTotalProgress();
            progress.text = string.Format("{0}/{1}", d[0], d[1]);
            // Multiplying by 1f forces float division; 3 of 12 shows "3/12" and a slider value of
            // 0.25 rather than integer 0.
            slider.value = d[0] * 1f / d[1];
        }

        void UpdateView()
        {
            List<SysBossCardTypeVo> list = BaseDataMgr.instance.GetDataListByType<SysBossCardTypeVo>();
            var grid = FindChild("list/grid").transform;
            // Relies on the config row order matching the grid child order built in Init. Each
            // child gets the mode's VO for that row's id and its own index.
            for (int i = 0; i < list.Count; i++)
            {
                var vo = Singleton<BossBookMode>.Instance.GetBossBookVOById(list[i].id);
                var child = grid.GetChild(i);
                child.GetComponent<BossBookItem>().SetVo(vo, i);
                child.gameObject.SetActive(true);

            }
            // The reposition hook and scroll reset run once, on the first refresh after the items
            // become active, so the list starts from its reset position.
            if (!isInited)
            {
                isInited = true;
                var scrollView = FindInChild<UIScrollView>("list");
                var uiGrid = FindInChild<UIGrid>("list/grid");
                uiGrid.onReposition = scrollView.ResetPosition;
                uiGrid.Reposition();
            }

            // The submit button's highlight sprite follows the mode's ShowTips flag.
            NGUITools.SetActive(btnhhhd, Singleton<BossBookMode>.Instance.ShowTips);
        }


        public override void RegisterUpdateHandler()
        {
            // This must be paired with CancelUpdateHandler; subscribing twice would run
            // DataUpdated twice for each notification.
            Singleton<BossBookMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {

            Singleton<BossBookMode>.Instance.dataUpdated -= DataUpdated;
        }

        void UpdateAll()
        {
            UpdateView();
            UpdateTotalAttr();
            UpdateTotalProgress();

        }
        public void DataUpdated(object sender, int code)
        {
            // Codes 1 to 3 all trigger the same full refresh, code 4 opens the upgrade view, and
            // any other code is ignored.
            if(code == 1)
            {
                UpdateAll();
            }
            else if (code == 2)
            {
                UpdateAll();
            }
            else if(code == 3)
            {
                UpdateAll();
            }
            else if(code == 4)
            {
                // Passes the mode's ShowAddList itself, which the upgrade view clears when it
                // closes.
                Singleton<BossBookUpgraView>.Instance.OpenTheView(Singleton<BossBookMode>.Instance.ShowAddList);
            }
        }



        void onBtnUpClick(GameObject go)
        {
            List<SysBossCardTypeVo> list = BaseDataMgr.instance.GetDataListByType<SysBossCardTypeVo>();
            // Walks every card of every boss type. It sends one request87_2 for each card that is
            // below max level and has at least one fragment in the bag, so several such cards mean
            // several requests.
            foreach (var boss in list)
            {
                foreach (var id in boss.boss_card)
                {
                    var cardVo = BaseDataMgr.instance.GetDataById<SysBossCard>(id);
                    if (Singleton<BossBookMode>.Instance.IsMaxLevel(cardVo))
                    {
                        continue;
                    }

                    int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(cardVo.fragment, -1);
                    if (count > 0)
                    {
                        Singleton<BossBookMode>.Instance.request87_2(cardVo.id);
                    }
                }
            }
        }

        #endregion


    }
}
