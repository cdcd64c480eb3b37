/*
 * Shows the resource-domain main screen. Init builds one ResourceTowerItem per child of
 * Panel1/right, wires the worker, rules, close and level-reward buttons, and hands Panel2 and
 * Panel3 to the tower-details and level-reward singleton views. HandleAfterOpenView fills the
 * worker count and every tower from ResourceDomainMode. DataUpdated repeats those fills when the
 * model raises code 0 (all towers), code 3 (worker count) or code 10 (tower countdowns only). The
 * handlers are added and removed in RegisterUpdateHandler and CancelUpdateHandler, and closing or
 * clearing this view is forwarded to both child views.
 */
using Com.Game.Module.Manager;
using com.game.Public.Rules;
using com.game.module.test;
using System;
using UnityEngine;


namespace com.game.module.ResourceDomain
{
    internal class ResourceDomainView : BaseView<ResourceDomainView>
    {
        public override string url
        {
            get
            {
                return "UI/ResourceDomain/ResourceDomainView.assetbundle";
            }
        }
        public override bool isDestroy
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
        public override bool IsShowMoney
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
                return 191;
            }
        }

        public void OpenView(bool waitingData = true)
        {
            base.OpenView();
        }

        protected override void Init()
        {
            this.FindChild("Panel1").SetActive(true);
            this.FindInChild<Button>("Panel1/rule").onClick = delegate (GameObject go)
            {
                RulesView.instance.ShowWindow(this.panelID, null);
            };
            this.FindInChild<Button>("Panel1/btn_close").onClick = delegate (GameObject o)
            {
                this.CloseView();
            };
            Transform transform = this.FindChild("Panel1/right").transform;
            // The array is sized from the model's domain count, but only indices below both that
            // count and the number of child slots get a component. For example, 4 domains and 5
            // children wire slots 0 to 3.
            this.towerGoArr = new ResourceTowerItem[Singleton<ResourceDomainMode>.Instance.SysDomainCount];
            for (int i = 0; i < Math.Min(transform.childCount, this.towerGoArr.Length); i++)
            {
                this.towerGoArr[i] = transform.GetChild(i).gameObject.AddMissingComponent<ResourceTowerItem>();
                // The 1-based name is load-bearing: ResourceTowerItem.SetData parses it with
                // uint.Parse to look up its DomainInfo, so child 0 becomes domain 1.
                this.towerGoArr[i].gameObject.name = (i + 1).ToString();
                this.towerGoArr[i].Init();
            }
            this.btnWorkerAdd = this.FindInChild<Button>("Panel1/left/worker/add");
            this.txtWorerNum = this.FindInChild<UILabel>("Panel1/left/worker/txt");
            this.btnWorkerAdd.onClick = new UIWidgetContainer.VoidDelegate(this.OnWorkerAddClick);
            this.lvRewardTips = this.FindInChild<UISprite>("Panel1/left/lvReward/tips");
            // Hidden here; Update shows it whenever the model's LvRewardTips flag is set.
            NGUITools.SetActive(this.lvRewardTips, false);
            UISprite uisprite = this.FindInChild<UISprite>("Panel1/left/lvReward/icon");
            uisprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            uisprite.spriteName = "900115";
            this.FindInChild<Button>("Panel1/left/lvReward").onClick = delegate (GameObject e)
            {
                Singleton<ResourceDomainLvRewardView>.Instance.OpenView();
            };
            // The detail and level-reward views work on Panel2 and Panel3 of this prefab, so these
            // assignments must happen before either is opened. Both panels start hidden.
            Singleton<ResourceTowerDetailsView>.Instance.gameObject = this.FindChild("Panel2");
            Singleton<ResourceTowerDetailsView>.Instance.gameObject.SetActive(false);
            Singleton<ResourceDomainLvRewardView>.Instance.gameObject = this.FindChild("Panel3");
            Singleton<ResourceDomainLvRewardView>.Instance.gameObject.SetActive(false);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ResourceDomainMode>.Instance.dataUpdated += this.DataUpdated;
            Singleton<ResourceDomainMode>.Instance.dataUpdatedWithParam += this.dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ResourceDomainMode>.Instance.dataUpdated -= this.DataUpdated;
            Singleton<ResourceDomainMode>.Instance.dataUpdatedWithParam -= this.dataUpdatedWithParam;
        }

        private void dataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<ResourceDomainMode>.Instance && code == 0)
            {
            }
        }

        /// <summary>
        /// Only events raised by ResourceDomainMode are handled; codes other than 0, 3 and 10 are
        /// ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<ResourceDomainMode>.Instance)
            {
                if (code == 0)
                {
                    this.ShowAllTower();
                }
                else if (code == 10)
                {
                    // Code 10 touches only the countdown text of each tower, not its level, name
                    // or button.
                    for (int i = 0; i < this.towerGoArr.Length; i++)
                    {
                        this.towerGoArr[i].UpdateTime();
                    }
                }
                else if (code == 3)
                {
                    this.ShowWorker();
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            this.ShowWorker();
            this.ShowAllTower();
        }

        /// <summary>
        /// Towers are bound by index to the model list. Towers past list.Count keep whatever they
        /// showed before; for example, 4 towers and 2 list entries update only towers 0 and 1.
        /// </summary>
        private void ShowAllTower()
        {
            for (int i = 0; i < this.towerGoArr.Length; i++)
            {
                if (i < Singleton<ResourceDomainMode>.Instance.list.Count)
                {
                    this.towerGoArr[i].SetData(Singleton<ResourceDomainMode>.Instance.list[i]);
                }
            }
        }

        private void ShowWorker()
        {
            // Renders current over total, so workerNum 2 and totalWorkerNum 5 give "2/5".
            this.txtWorerNum.text = string.Format("{0}/{1}", Singleton<ResourceDomainMode>.Instance.workerNum, Singleton<ResourceDomainMode>.Instance.totalWorkerNum);
        }

        private void OnWorkerAddClick(GameObject go)
        {
            // The label isn't touched here; it changes only when DataUpdated receives code 3.
            Singleton<ResourceDomainControl>.Instance.BuyWorker(0, 0);
        }

        public override void Clear()
        {
            Singleton<ResourceTowerDetailsView>.Instance.Clear();
            Singleton<ResourceDomainLvRewardView>.Instance.Clear();
        }

        /// <summary>
        /// Closes both child views along with this one, since they live inside its Panel2 and
        /// Panel3.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<ResourceTowerDetailsView>.Instance.CloseView();
            Singleton<ResourceDomainLvRewardView>.Instance.CloseView();
        }

        /// <summary>
        /// The tip's visibility follows the model flag on every Update call rather than waiting for
        /// a data event.
        /// </summary>
        public override void Update()
        {
            NGUITools.SetActive(this.lvRewardTips, Singleton<ResourceDomainMode>.Instance.LvRewardTips);
        }

        private Button btnWorkerAdd;

        private UILabel txtWorerNum;

        private UISprite lvRewardTips;

        private ResourceTowerItem[] towerGoArr;
    }
}
