/*
 * City panel listing five refine stages and the player's energy. Opening the panel hides it, shows
 * the energy and asks FiveRefineMode for refine info. The mode's dataUpdated event then sends
 * energy updates to the label and refine-info updates to UpdateRefineList. UpdateRefineList shows
 * the panel again and gives each stage item its monster. The five items are created once in Init,
 * and each one is destroyed together with the panel.
 */
using System.Collections.Generic;
using com.game.Public.Rules;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;

namespace Com.Game.Module.FiveRefine
{
    public class FiveRefineView: BaseView<FiveRefineView>
    {
        public FiveRefineView()
        { }

        public override string url
        {
            get { return "UI/FiveRefine/FiveRefineView.assetbundle"; }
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

        public override int panelID
        {
            get { return 53; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        private ItemAsynCreater refineList;
        private UILabel labEnergy;
        private UIGrid btnGrp;



        protected override void Init()
        {
            FindInChild<Button>("head/btn_close").onClick = (go) => { CloseView(); };
            labEnergy = FindInChild<UILabel>("head/info/jingli");
            // Adds an async item creator to the grid if it lacks one, and uses the grid's "item"
            // child as the template for every stage entry.
            refineList = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("main/Items/Grid"));
            refineList.itemTemplete = NGUITools.FindChild(refineList.gameObject, "item");
            InitItemList();

            FindInChild<UIWidgetContainer>("head/rule").onClick = (go) => { RulesView.instance.ShowWindow(panelID, null); };
        }

        protected override void HandleAfterOpenView()
        {
            // Kept hidden until the refine info arrives, because UpdateRefineList is what makes it
            // visible.
            gameObject.SetActive(false);
            UpdateEnergy();
            Singleton<FiveRefineMode>.Instance.RequestRefineInfo();
            com.game.module.battle.BattleView.Instance.ClearDic();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<FiveRefineMode>.Instance.dataUpdated += UpdateInfoHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<FiveRefineMode>.Instance.dataUpdated -= UpdateInfoHandler;
        }

        void UpdateInfoHandler(object sender, int code)
        {
            if (code == Singleton<FiveRefineMode>.Instance.UPDATE_ENERGY)
                UpdateEnergy();
            else if (code == Singleton<FiveRefineMode>.Instance.UPDATE_REFINE_INFO)
                UpdateRefineList();
        }

        void InitItemList()
        {
            // Each item is told its zero-based slot, 0 to 4, and the grid is laid out once after
            // all five are added.
            for (int i = 1; i <= 5; i++)
            {
                FiveRefineItem item = refineList.Add<FiveRefineItem>();
                item.Init(i - 1);
            }
            refineList.Reposition();
        }

        void UpdateEnergy()
        {
            // The maximum shown is fixed at 100, so 40 energy reads as the prefix followed by
            // 40/100.
            labEnergy.text = LanguageManager.GetWord("FiveRefineView_200") + Singleton<FiveRefineMode>.Instance.CurEnergy + "/" + 100;

        }

        void UpdateRefineList()
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            com.game.module.battle.BattleView.Instance.ClearDic();
            PTrialInfo firstInfo = null;
            List<PTrialInfo> lastMaps = new List<PTrialInfo>();

            // Indexes RefineMapIds and RefineMonsterIds by slot, so both need at least as many
            // entries as the list has items.
            for (int i = 0; i < refineList.itemList.Count; i++)
            {

                FiveRefineItem item = refineList.itemList[i].GetComponent<FiveRefineItem>();

                // A slot whose map has no info gets no InitMonster call and keeps whatever it
                // showed before.
                PTrialInfo info = Singleton<FiveRefineMode>.Instance.GetRefineInfo(Singleton<FiveRefineMode>.Instance.RefineMapIds[i]);
                
                if (info != null && i != 3)
                {
                    // For physical-attack players, slots 1 and 2 swap. Slot 1 shows entry 2's
                    // monster and slot 2 shows entry 1's, and the info is read from the swapped
                    // map too. Other slots and other attack types use their own index.
                    if (MeVo.instance.AttType == Assets.Scripts.com.game.consts.AttType.phy)
                    {
                        if (i == 1)
                        {
                            info = Singleton<FiveRefineMode>.Instance.GetRefineInfo(Singleton<FiveRefineMode>.Instance.RefineMapIds[i + 1]);
                            item.InitMonster(Singleton<FiveRefineMode>.Instance.RefineMonsterIds[i + 1]);
                        }
                        else if (i == 2)
                        {
                            info = Singleton<FiveRefineMode>.Instance.GetRefineInfo(Singleton<FiveRefineMode>.Instance.RefineMapIds[i - 1]);
                            item.InitMonster(Singleton<FiveRefineMode>.Instance.RefineMonsterIds[i - 1]);
                        }
                        else
                        {
                            item.InitMonster(Singleton<FiveRefineMode>.Instance.RefineMonsterIds[i]);
                        }
                    }
                    else
                    {
                        item.InitMonster(Singleton<FiveRefineMode>.Instance.RefineMonsterIds[i]);
                    }
                }
                else if (info != null && lastMaps.Count == 2 && i == 3)
                {
                    item.InitMonster(Singleton<FiveRefineMode>.Instance.RefineMonsterIds[i]);
                }

                if (i == 0)
                {
                    firstInfo = info;//第一个怪单独赋值
                }
                else if (i == 1 || i == 2)
                {
                    lastMaps.Add(info);
                }
                else if (i > 2)
                {
                    firstInfo = info;
                }
            }
            firstInfo = null;
        }
        
        public override void Destroy()
        {

            // Each stage item is destroyed before the base teardown.
            if (refineList != null)
            {
                foreach (var v in refineList.itemList)
                {
                    var item = v.GetComponent<FiveRefineItem>();
                    item.Destroy();
                }
            }
            base.Destroy();
        }
    }
}
