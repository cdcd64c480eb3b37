/*
 * Drives one exploration dungeon card inside ExplorationView. The constructor finds the card's
 * child widgets and wires its buttons, and updateView fills the card from the SysExploration row
 * for a given id. The fight button checks the shared ExplorationMode entry count and cooldown
 * before changing scene to the row's map. The sweep button goes through one or two confirmation
 * dialogs before asking for a fast fight on that map. The button handlers read the row stored by
 * updateView, so it must have run first.
 */
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using UnityEngine;
using com.game.vo;
using com.game.module.map;
using Com.Game.Module.Copy;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.SystemData;
using Com.Game.Module.Role;

namespace Com.Game.Module.Exploration
{
    class ExplorationItemView
    {
        public GameObject gameObject;
        private GameObject starsParetObj;
        private GameObject itemsParetObj;

        public Button btnFight;
        public Button btnSweep;

        private UILabel txtTitle;
        private UILabel txtDesc;
        private UISprite pic;
        private Button btnQuestion;

        private List<UISprite> stars = new List<UISprite>();
        private List<ItemContainer> items = new List<ItemContainer>();
        public GameObject tips;

        private SysExploration _data;
        /// <summary>
        /// Set only by updateView, and null until its first call.
        /// </summary>
        public SysExploration data
        {
            get
            {              
                return _data;
            }
            private set
            {
                _data = value;
            }
        }
        public ExplorationItemView(GameObject go)
        {
            gameObject = go;
            init();
        }

        public void init()
        {
            btnFight = NGUITools.FindInChild<Button>(gameObject, "btn_fight");
            btnQuestion = NGUITools.FindInChild<Button>(gameObject, "question");
            txtTitle = NGUITools.FindInChild<UILabel>(gameObject, "title");
            txtDesc = NGUITools.FindInChild<UILabel>(gameObject, "desc");
            pic = NGUITools.FindInChild<UISprite>(gameObject, "pic");

            tips = NGUITools.FindChild(gameObject, "tips");
            tips.SetActive(false);

            btnSweep = NGUITools.FindInChild<Button>(gameObject, "btn_sd");

            // Players below level 42 get no sweep button, and the fight button is moved to x = 0
            // to take the freed space.
            if (MeVo.instance.Level >= 42)
            {
                btnSweep.SetActive(true);
            }
            else
            {
                btnSweep.SetActive(false);
                btnFight.transform.localPosition = new Vector3(0, btnFight.transform.localPosition.y, 0);
            }


            starsParetObj = NGUITools.FindChild(gameObject, "stars");
            itemsParetObj = NGUITools.FindChild(gameObject, "items");

            // The prefab has children named "1" to "3" under both "stars" and "items", and list
            // index 0 holds child "1".
            for (int i = 1; i <= 3; i++)
            {
                stars.Add(NGUITools.FindInChild<UISprite>(starsParetObj, i.ToString()));
                items.Add(NGUITools.FindChild(itemsParetObj, i.ToString()).AddComponent<ItemContainer>().initContainer());
            }

            btnQuestion.onPress = onBtnQuestinPress;
            btnFight.onClick = onFightClick;
            btnSweep.onClick = SweepOnClick;
        }

        public void updateView(uint id)
        {
            data = BaseDataMgr.instance.GetDataById<SysExploration>(id);

            txtTitle.text = data.name;
            txtDesc.text = data.desc;
            pic.spriteName = data.res_id.ToString();

            // Star i shows when i is below the row's star count, so star = 2 shows indexes 0 and
            // 1.
            for (int i = 0; i < 3; i++)
            {
                NGUITools.SetActive(stars[i], i < data.star);
            }
            // Shifts the star row right by 32 per hidden star to keep the visible ones centred:
            // star = 1 gives x = (3 - 1) * 32 = 64, and star = 3 gives 0.
            starsParetObj.transform.localPosition = new Vector3((3 - data.star) * 32, starsParetObj.transform.localPosition.y);


            // reward_show is parsed into goods ids, and slots past the parsed length are hidden.
            int[] vs = StringUtils.GetStringToInt(data.reward_show);
            for(int i = 0; i < items.Count; i++)
            {
                if(i < vs.Length)
                {
                    items[i].setGoods((uint)vs[i]);
                    items[i].updateGoodsSprite(true);
                    items[i].SetActive(true);
                }else
                {
                    items[i].SetActive(false);
                }
            }
            // Uses the same centring as the stars at 35 per missing slot: two reward ids give x =
            // 35.
            itemsParetObj.transform.localPosition = new Vector3((3 - vs.Length) * 35, itemsParetObj.transform.localPosition.y);
        }

        private void onBtnQuestinPress(GameObject go, bool state)
        {
            // The tip shows only while the button is held. On press it takes the description of
            // the card's map, and on release it is hidden.
            if(state)
            {
                SysMapVo vo = BaseDataMgr.instance.GetMapVo((uint)data.map_id);
                NGUITools.FindInChild<UILabel>(tips, "txt").text = vo.desc;

            }
            tips.SetActive(state);
        }

        private void onFightClick(GameObject go)
        {
            // endTimestamp is in absolute server time, so a positive difference is the cooldown
            // still left.
            int coolTime = Singleton<ExplorationMode>.Instance.endTimestamp - ServerTime.Instance.Timestamp;
            // The entry limit is checked before the cooldown, so a player who has used every entry
            // sees that message even while cooling down.
            if(Singleton<ExplorationMode>.Instance.data.enterCounter >= Singleton<ExplorationMode>.Instance.enterCountMax)
            {
                MessageManager.ShowError(LanguageManager.GetWord("ExplorationItemView_100"));
                return;
            }
            if (coolTime > 0)
            {
                MessageManager.ShowError(LanguageManager.GetWord("ExplorationItemView_200"));
                return;
            }
			choiceTrumpBack();
        }

        private void choiceTrumpBack()
        {
			MapMode.Instance.changeScene((uint)data.map_id);
		}

        private void SweepOnClick(GameObject go)
        {
            ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("ExplorationItemView_300"), string.Empty,sweepBefor, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        /// <summary>
        /// With at least 5 of goods 100238 in the bag the sweep goes ahead at once. Otherwise a
        /// second dialog states the diamond cost of the shortfall, and the sweep runs only on
        /// confirm.
        /// </summary>
        private void sweepBefor()
        {
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238u, -1) < 5)
                {
                    string wordSD = BaseDataMgr.instance.getGoodsVo(100238u).name;
                    int diam = (int)BaseDataMgr.instance.GetSysPriceVos(1100u).diam[0];
                    // The cost is the first diamond price of price entry 1100 times the missing
                    // count: a price of 10 with 2 in the bag gives 10 * (5 - 2) = 30.
                    int needCount = diam * (5 - Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238u, -1));
                    ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("FastFightView_700"), wordSD, needCount), "DAMIN_SD", () => { sweepFB(); }, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
                }
                else
                {
                    sweepFB();
                }
        }

        private void sweepFB()
        {
            int isDouble = 1;
            //发送扫荡请求
            Singleton<CopyPointMode>.Instance.ApplyFastFight((uint)data.map_id, isDouble,false);

            // Runs after the fast fight request is sent and hands the sweep button to
            // WaitingView.DelayOpenView.
            Com.Game.Module.Waiting.WaitingView.Instance.DelayOpenView(new Button[] { btnSweep });
        }

        /// <summary>
        /// Called from ExplorationView.Destroy for each card.
        /// </summary>
        public void destroy()
        {
            stars = null;
            items = null;
        }

    }

}
