/*
 * Shows the reward for downloading the split resource packages and drives that download.
 * DownloadGiftView builds the reward grid once in Init from gift 1000048. On every frame it pumps
 * GameDownLoadingManager.DownLoad, and at most every 0.3 seconds it refreshes the file name,
 * counts, percentage and slider from that manager. The download button toggles between
 * StartDownload and StopDownload; once the manager reports the download finished, it is swapped
 * for a get button that sends ApplyDownloadGift. The LoginAwardMode UPDATE_SPLIT_REWARD event
 * re-runs UpdateState so that button follows SplitStatus, and DownloadTip is a smaller prompt
 * whose download button starts the same download.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.LoginAward;
using com.game.module.test;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.DownloadGift
{
    class DownloadGiftView : BaseView<DownloadGiftView>
    {
        private UIGrid m_Grid;
        private GameObject m_GridItemObj;
        private UISlider sli_slider;
        private UILabel lab_name;
        private UILabel lab_txt;
        private UILabel lab_gettxt;
        private Button btn_down;
        private Button btn_get;
        /// <summary>
        /// Time.time after which Update next refreshes the labels; starting at 0 makes the first
        /// frame refresh at once.
        /// </summary>
        private float f_UpdateTime = 0;
        public override string url
        {
            get { return "UI/DownloadGift/DownloadGiftView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override bool isDestroy
        {
            //override为可销毁标记
            get { return true; }
        }
        public override int panelID
        {
            get { return 292; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (UnityEngine.GameObject o) =>
            {
                CloseView();
            };
            m_Grid = FindInChild<UIGrid>("body/grid");
            // item0 is the template row; it is hidden so it never shows itself, and Initialize
            // clones it once for each reward.
            m_GridItemObj = NGUITools.FindChild(m_Grid.gameObject, "item0");
            m_GridItemObj.SetActive(false);
            // Initialize must run after m_Grid and the template are found above, because it clones
            // the template into that grid.
            Initialize();
            sli_slider = FindInChild<UISlider>("body/slider");
            lab_name = FindInChild<UILabel>("body/lab_name");
            lab_txt = FindInChild<UILabel>("body/lab_txt");
            lab_gettxt = FindInChild<UILabel>("body/lab_gettxt");
            btn_down = FindInChild<Button>("body/btn_down");
            btn_down.onClick = OnBtnClick;
            btn_get = FindInChild<Button>("body/btn_get");
            btn_get.onClick = delegate(UnityEngine.GameObject o)
            {
                // Requests the same gift id that Initialize reads its reward list from.
                Singleton<LoginAwardMode>.Instance.ApplyDownloadGift(1000048);
            };
        }

        /// <summary>
        /// 正在下载拆分包
        /// </summary>
        /// <returns></returns>
        private bool IsDownLoading()
        {
            bool is_downloading = GameDownLoadingManager.instance.IsDownloading();
            if (is_downloading)
                return true;
            // Reports busy also when nothing is running but clickStop is false, so the toggle and
            // label treat an idle, unstopped manager as downloading; only an explicit stop makes
            // this return false.
            if (!GameDownLoadingManager.instance.clickStop)
                return true;
            return false;
        }

        private void OnBtnClick(UnityEngine.GameObject go)
        {
            if (IsDownLoading())
            {
                GameDownLoadingManager.instance.StopDownload();
            }
            else
            {
                GameDownLoadingManager.instance.StartDownload();
            }
            // Refreshes the button label at once rather than waiting for the next throttled
            // Update.
            UpdateBtnState();
        }

        protected override void HandleAfterOpenView()
        {
            UpdateState();
        }

        protected override void HandleBeforeCloseView()
        {

        }

        public override void RegisterUpdateHandler()
        {
            Singleton<LoginAwardMode>.Instance.dataUpdated += updateGetCodeHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<LoginAwardMode>.Instance.dataUpdated -= updateGetCodeHandler;
        }

        private void updateGetCodeHandler(object sender, int code)
        {
            // Ignores events from other senders and every code except UPDATE_SPLIT_REWARD.
            if (sender == Singleton<LoginAwardMode>.Instance)
            {
                if (code == Singleton<LoginAwardMode>.Instance.UPDATE_SPLIT_REWARD)
                {
                    UpdateState();
                }
            }
        }

        /// <summary>
        /// Initialize.
        /// </summary>
        private void Initialize()
        {
            List<SysGiftVo> gifts = BaseDataMgr.instance.GetGiftListByID(1000048);
            // Only the first gift entry and its first goods list are read; each element is a pair
            // where [0] is the goods id and [1] the count, so {id, 5} gives one cell showing 5 of
            // that item.
            foreach (uint[] goods in gifts[0].goods[0])
            {
                GameObject item = NGUITools.AddChild(m_Grid.gameObject, m_GridItemObj);
                ItemContainer item_container = item.AddMissingComponent<ItemContainer>();
                item_container.initContainer();
                item_container.setGoods(goods[0], 0);
                item_container.setItemCount(goods[1], true, false);
                item_container.updateGoodsSprite();
                item_container.SetActive(true);
            }
            // Lays out the grid once, after all cells have been added.
            m_Grid.Reposition();
        }

        public override void Update()
        {
            // True once Time.time passes f_UpdateTime; at Time.time 10.0 the refresh runs and the
            // next one waits until 10.3.
            if (f_UpdateTime - Time.time < 0)
            {
                UpdateState();
                f_UpdateTime = Time.time + 0.3f;
                string url = GameDownLoadingManager.instance.GetCurrentItemUrl();
                // Keeps only the part after the last '/', so "a/b/c.assetbundle" becomes
                // "c.assetbundle"; with no '/', LastIndexOf gives -1 and nothing is removed.
                url = url.Remove(0, url.LastIndexOf('/') + 1);
                lab_name.text = GameDownLoadingManager.instance.GetDownloadFinish()
                                            ? LanguageManager.GetWord("DownloadGiftView_100")
                                            : string.Format(LanguageManager.GetWord("DownloadGiftView_200"), url);

                int total_count = GameDownLoadingManager.instance.totalCount;
                int down_count = GameDownLoadingManager.instance.DownCount();
                int error_count = GameDownLoadingManager.instance.ErrorCount();
                // A zero total gives 0 instead of dividing by zero; 30 of 120 gives 0.25, which
                // the text shows as 25.
                float progress = total_count == 0 ? 0 : down_count * 1f / total_count;
                lab_txt.text = string.Format(LanguageManager.GetWord("DownloadGiftView_300"),
                                            total_count,
                                            down_count,
                                            progress * 100,
                                            error_count);
                sli_slider.value = progress;
            }
            // Runs every frame, outside the throttle, so the manager advances the download at
            // frame rate while this view updates.
            GameDownLoadingManager.instance.DownLoad();
        }

        private void UpdateBtnState()
        {
            if (IsDownLoading())
            {
                btn_down.label.text = LanguageManager.GetWord("DownloadGiftView_400");
            }
            else
            {
                btn_down.label.text = LanguageManager.GetWord("DownloadGiftView_500");
            }
        }

        private void UpdateState()
        {
            UpdateBtnState();
            // Exactly one of the two buttons is shown, chosen by whether the manager reports the
            // download finished.
            btn_down.SetActive(!GameDownLoadingManager.instance.GetDownloadFinish());
            btn_get.SetActive(GameDownLoadingManager.instance.GetDownloadFinish());
            // Once SplitStatus is true, the get button is disabled and given the outlined 700
            // text, and lab_gettxt is shown.
            btn_get.isEnabled = !Singleton<LoginAwardMode>.Instance.SplitStatus;
            UILabel btn_get_label = btn_get.FindChild("label").GetComponent<UILabel>();
            if (!Singleton<LoginAwardMode>.Instance.SplitStatus)
                btn_get_label.text = LanguageManager.GetWord("DownloadGiftView_600");
            else
            {
                btn_get_label.text = LanguageManager.GetWord("DownloadGiftView_700");
                btn_get_label.effectStyle = UILabel.Effect.Outline;
                btn_get_label.effectColor = ColorConst.BLACK_COLOR;
            }

            // Forces a full bar when finished, including on open through HandleAfterOpenView.
            if (GameDownLoadingManager.instance.GetDownloadFinish())
                sli_slider.value = 1;
            lab_gettxt.SetActive(Singleton<LoginAwardMode>.Instance.SplitStatus);
        }
    }

    //弹窗,点击关闭和下载按钮都会关闭此弹窗
    class DownloadTip : BaseView<DownloadTip>
    {
        private Button btn_go;
        private Button btn_download;
        public override string url
        {
            get { return "UI/DownloadGift/DownloadTip.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }
        public override bool IsCloseCantrol
        {
            get { return false; }
        }
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (UnityEngine.GameObject o) =>
            {
                CloseView();
            };
            btn_go = FindInChild<Button>("body/btn_go");
            btn_go.onClick = delegate(UnityEngine.GameObject o)
            {
                CloseView();
            };
            btn_download = FindInChild<Button>("body/btn_down");
            // Starting the download also closes the prompt, just as btn_close and btn_go do.
            btn_download.onClick = delegate(UnityEngine.GameObject o)
            {
                GameDownLoadingManager.instance.StartDownload();   //开始下载
                CloseView();
            };
        }
    }
}
