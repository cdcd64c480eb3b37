/*
 * Shows the details panel for one resource tower, which lives on Panel2 of the main domain view. A
 * tower item sets ResPic and calls OpenView(PResource), which caches the resource, its DomainInfo
 * by resId and its level config by lvl before opening. HandleAfterOpenView then draws the name,
 * experience, one ResourceTowerRewardItem row per star entry, and the refresh price. While the
 * panel is open, DataUpdated code 0 reloads the resource from the model, closes the panel when its
 * state becomes 1, and rebinds the rows; the refresh button sends Request4 for the same resId.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;


namespace com.game.module.ResourceDomain
{
    internal class ResourceTowerDetailsView : BaseView<ResourceTowerDetailsView>
    {
        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        public override bool IsShowMoney
        {
            get
            {
                return false;
            }
        }

        public ResourceTowerDetailsView()
        {
            // Empty until a tower item copies its sprite name in just before OpenView.
            this.ResPic = string.Empty;
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = delegate (GameObject o)
            {
                this.CloseView();
            };
            this.slider = this.FindInChild<UISlider>("panelBG/left/slider");
            this.txtExp = this.FindInChild<UILabel>("panelBG/left/slider/num");
            this.txtName = this.FindInChild<UILabel>("panelBG/left/name");
            this.spTower = this.FindInChild<UISprite>("panelBG/left/icon");
            this.txtPrice = this.FindInChild<UILabel>("panelBG/right/refresh/price");
            this.btnRefresh = this.FindInChild<Button>("panelBG/right/refresh/btn");
            this.btnRefresh.onClick = new UIWidgetContainer.VoidDelegate(this.OnRefreshClick);
        }

        public void OpenView(PResource _data)
        {
            // A null resource leaves the panel closed and the cached fields unchanged.
            if (_data == null)
            {
                return;
            }
            this.data = _data;
            this.info = Singleton<ResourceDomainMode>.Instance.GetDomainInfo(this.data.resId);
            // The level config is looked up with the tower's current level; HandleAfterOpenView
            // divides by its exp.
            this.sysLvVo = BaseDataMgr.instance.GetDataById<SysResourceDomainLvlVo>(this.data.lvl);
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            this.spTower.spriteName = this.ResPic;
            this.spTower.MakePixelPerfect();
            this.txtName.text = string.Format("{0}Lv.{1}", this.info.name, (this.data == null) ? 1 : this.data.lvl);
            // The 1f forces float division, so exp 30 of a level needing 120 gives 0.25.
            this.slider.value = this.data.exp / (1f * this.sysLvVo.exp);
            this.txtExp.text = string.Format("{0}/{1}", this.data.exp, this.sysLvVo.exp);
            // No config row for the next level means the tower is at its top level, so the exp
            // numbers are replaced by a localized text.
            if (BaseDataMgr.instance.GetDataById<SysResourceDomainLvlVo>(this.data.lvl + 1U) == null)
            {
                this.txtExp.text = LanguageManager.GetWord("ResourceTowerDetailsView_100");
            }
            UITable uitable = this.FindInChild<UITable>("panelBG/right/Table");
            // The array is rebuilt on every open, with one row per star entry of the resource.
            this.rewardArr = new ResourceTowerRewardItem[this.data.starList.Count];
            for (int i = 0; i < this.rewardArr.Length; i++)
            {
                if (i < uitable.transform.childCount)
                {
                    this.rewardArr[i] = uitable.transform.GetChild(i).gameObject.AddMissingComponent<ResourceTowerRewardItem>();
                }
                else
                {
                    // Rows beyond the existing children are cloned from child 0, so 3 star entries
                    // and 2 children clone one extra row. Child 0 must therefore exist.
                    this.rewardArr[i] = uitable.gameObject.AddChild(uitable.transform.GetChild(0).gameObject).AddMissingComponent<ResourceTowerRewardItem>();
                }

                this.rewardArr[i].gameObject.name = i.ToString();
                this.rewardArr[i].Init();
                this.rewardArr[i].SetData(this.data, this.data.starList[i]);
            }
            // Reposition lays out newly added rows in the table.
            uitable.Reposition();
            // The price shown is the first diam value of SysPriceVo 4762; adding string.Empty
            // turns the uint into text.
            this.txtPrice.text = BaseDataMgr.instance.GetDataById<SysPriceVo>(4762U).diam[0] + string.Empty;
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ResourceDomainMode>.Instance.dataUpdated += this.DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ResourceDomainMode>.Instance.dataUpdated -= this.DataUpdated;
        }

        private void dataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<ResourceDomainMode>.Instance && code == 0)
            {
            }
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<ResourceDomainMode>.Instance && code == 0)
            {
                // The resource is refetched by the cached resId, so the panel shows the model's
                // latest copy.
                this.data = Singleton<ResourceDomainMode>.Instance.GetPResource(this.data.resId);
                if (this.data.state == 1)
                {
                    // Closing doesn't stop the loop below; the rows are still rebound.
                    this.CloseView();
                }
                // Row i is rebound to starList[i] of the refreshed resource, so that list needs at
                // least as many entries as the rows built on open.
                for (int i = 0; i < this.rewardArr.Length; i++)
                {
                    this.rewardArr[i].SetData(this.data, this.data.starList[i]);
                }
            }
        }

        private void OnRefreshClick(GameObject go)
        {
            Singleton<ResourceDomainControl>.Instance.Request4(this.data.resId);
        }

        private UISlider slider;

        private UILabel txtName;

        private UILabel txtPrice;

        private UILabel txtExp;

        private UISprite spTower;

        private Button btnRefresh;

        private PResource data;

        private DomainInfo info;

        private SysResourceDomainLvlVo sysLvVo;

        private ResourceTowerRewardItem[] rewardArr;

        /// <summary>
        /// Sprite name of the tower icon, set by the caller before OpenView.
        /// </summary>
        public string ResPic;
    }
}
