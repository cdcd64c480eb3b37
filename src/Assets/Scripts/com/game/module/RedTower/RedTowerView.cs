/*
 * A panel that shows an event countdown, the player's entry count and the bag count of one ticket
 * item beside a monster model, and lets the player enter a scene. On open it sends a request
 * through RedTowerMode, whose reply arrives in DataUpdatedWithParm as a uint array giving a state
 * and the seconds left. Update then calls showTime once a second while TimeUpdate is set. Goods
 * and fortune updates refresh the ticket count label. The model is created in Init, placed by its
 * load callback, and disposed on Destroy, or at load time if the view was already closed.
 */
using Assets.Scripts.com.game.module.Role.Goods;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.controller;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using UnityEngine;

namespace Assets.Scripts.com.game.module.RedTower
{
    public class RedTowerView : BaseView<RedTowerView>
    {
        #region 界面加载与初始化

        public override string url
        {
            get { return "UI/RedTower/RedTowerView.assetbundle"; }
        }


        public override int panelID
        {
            get { return 189; }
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
            get { return true; }
        }

        private UILabel lbl_time;

        private UILabel lbl_count;
        private UILabel lbl_itemCount;
        private Button btn_join;
        /// <summary>
        /// The same id is used as the icon's sprite name and as the item the join button checks
        /// for, requiring at least one in the bag.
        /// </summary>
        private const uint goodsId = 100244;
        private UISprite icon;

        /** 倒计时是否跳动 */
        private bool TimeUpdate;

        /** 红龙结束的倒计时 */
        private int time_end;

        /** 定时更新时间 */
        private float nextShowTipsTime;

        private string startStr = LanguageManager.GetWord("RedTowerView_700");
        private string str2 = LanguageManager.GetWord("RedTowerView_800");
        /// <summary>
        /// Holds args[0] mapped to 0, 1 or 2; showTime uses str2 as the label prefix for 0 and
        /// startStr otherwise.
        /// </summary>
        private byte curState;

        protected override void Init()
        {
            // Rules are opened with id 189, the same value as panelID.
            FindInChild<Button>("rule").onClick = (go) => { RulesView.instance.ShowWindow(189, null); };
            FindInChild<Button>("btn_close").onClick = (go) => { CloseView(); };
            icon = FindInChild<UISprite>("item/icon");
            icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            icon.spriteName = goodsId + "";
            lbl_time = FindInChild<UILabel>("item/time");
            lbl_count = FindInChild<UILabel>("item/count");
            lbl_itemCount = FindInChild<UILabel>("item/itemcount");
            modelBg = FindChild("juesebg");
            btn_join = FindInChild<Button>("item/btn_join");
            btn_join.onClick = onJoinClick;
            // A fixed monster type and id are shown as the display model; it loads asynchronously
            // and is placed in LoadMonsterCallback.
            MonsterVo monster = new MonsterVo();
            monster.Type = 400;
            monster.monsterId = 980015;
            loadMonsterMode(monster);
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<RedTowerMode>.Instance.request88_1();

            // The count is written only when ExperienceMode holds an entry keyed by 189, shown out
            // of 3; otherwise the label keeps its earlier text.
            if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey(189u))
            {
                lbl_count.text = Singleton<ExperienceMode>.Instance.Infos[189u].count + "/3";
            }

            lbl_itemCount.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId) + "/1";
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<RedTowerMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParm;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RedTowerMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParm;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }


        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                UpdateItemCount();
            }
            else if (sender == Singleton<RoleMode>.Instance && code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
            {
                UpdateItemCount();
            }
        }

        private void UpdateItemCount()
        {
            lbl_itemCount.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId) + "/1";
        }

        public void DataUpdatedWithParm(object sender, int code, object param)
        {
            if (code == Singleton<RedTowerMode>.Instance.UPDATE_INFO)
            {
                // The array is expected to hold at least two values, state then seconds. State 1
                // does not set TimeUpdate, so the countdown only keeps ticking if it was already
                // running.
                uint[] args = param as uint[];
                time_end = (int) args[1];
                if (args[0] == 0)
                {
                    curState = 0;
                    TimeUpdate = true;
                }
                else if (args[0] == 1)
                {
                    curState = 1;
                }
                else
                {
                    curState = 2;
                    TimeUpdate = true;
                }
            }
        }

        public override void Update()
        {
            if (Time.time > nextShowTipsTime && TimeUpdate)
            {
                nextShowTipsTime = Time.time + 1.0f;
                showTime();
            }
        }

        private void showTime()
        {
            // Because the decrement comes first, the first shown value is one below the server's.
            // Example: 90000 becomes 89999, day is 1, hour is (89999 - 86400) / 3600 = 0, so the
            // label shows "01" and "00" with the day and hour words, and ticking stops until the
            // next info reply.
            time_end = time_end - 1;
            if (time_end <= 0)
            {
                TimeUpdate = false;
                lbl_time.text = "[ee0001]00:00:00[-]";
                return;
            }
            int day = time_end/(24*3600);
            int hour = (time_end - (day*24*3600))/3600;
            int minute = (time_end - (day*24*3600) - (hour*3600))/60;
            int second = time_end%60;
            if (day >= 1)
            {
                TimeUpdate = false;
                lbl_time.text = "[1aba00]" + string.Format("{0:D2}", day) + LanguageManager.GetWord("RedTowerView_300") + string.Format("{0:D2}", hour) + LanguageManager.GetWord("RedTowerView_400");
                return;
            }
            // Under a day, ticking stays on. Example: 3661 becomes 3660, day is 0, and TimeUtil
            // formats 3660 after the state prefix.
            TimeUpdate = true;
            string prefix = curState == 0 ? str2 : startStr;
            lbl_time.text = ColorConst.Color4Text(prefix) + ColorConst.Color1Text(TimeUtil.GetTimeDdHhmmNew(time_end));

        }

        /// <summary>
        /// With no ticket in the bag, the guide to getting that item opens instead. Otherwise
        /// TowerState 0 changes to scene 98001, and 1 or any other value shows one of two messages.
        /// </summary>
        private void onJoinClick(GameObject go)
        {
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
            if (count <= 0)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId, true);
                return;
            }
            switch (Singleton<RedTowerMode>.Instance.TowerState)
            {
                case 0:
                    Singleton<MapMode>.Instance.changeScene(98001);
                    break;
                case 1:
                    MessageManager.Show(LanguageManager.GetWord("RedTowerView_500"));
                    break;
                default:
                    MessageManager.Show(LanguageManager.GetWord("RedTowerView_1100"));
                    break;
            }
        }

        /// <summary>
        /// Any earlier model is disposed first, so the null check that follows always passes and a
        /// new model is created. It is parented under modelBg until the callback moves it.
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
                MonModel.GoBase.transform.parent = modelBg.transform;
            }
        }

        /// <summary>
        /// If the view closed while loading, the display is disposed here instead. Otherwise it is
        /// moved under modelContianer on the "Mode" layer, and its scale is 100 × model_radio ×
        /// 0.01, so model_radio 150 gives a scale of 150. It is turned to direction 3 and loses its
        /// MonsterAiController if it has one.
        /// </summary>
        private void LoadMonsterCallback(BaseDisplay display, MonsterVo monsterVo)
        {
            if (!IsOpened)
            {
                display.Dispose();
                return;
            }
            var monsterInitInfo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterVo.monsterId);
            display.GoBase.transform.parent = FindChild("modelContianer").transform;
            GameObject pModelBg = FindChild("modelContianer").gameObject;
            NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Mode"));
            display.GoBase.transform.localPosition = Vector3.zero;
            display.GoBase.transform.localScale = new Vector3(100, 100, 100)*monsterInitInfo.model_radio*0.01f;
            display.ChangeDire(3);
            var mAi = display.Controller.gameObject.GetComponent<MonsterAiController>();
            if (null != mAi)
            {
                Object.Destroy(mAi);
            }
        }
        /// <summary>
        /// The model is not released by the base class here, so it is disposed after base.Destroy.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }
        }

        #endregion

        private MonsterDisplay MonModel;

        private GameObject modelBg;

    }
}
