/*
 * Drives the tower's in-battle panel, which shows a title line, a score line and a countdown.
 * Opening the view requests 88_1. The controller's handlers then raise RedTowerMode codes, and
 * DataUpdatedWithParm routes them to the label updaters. A map timer update (code 2) resets the
 * countdown from the map's end time, and Update ticks it down about once a second. When task info
 * arrives, the panel becomes clickable and walks the player to a point read from the map's memo,
 * chosen by the task total.
 */
using com.game;
using com.game.autoroad;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.sound;
using com.game.vo;
using Com.Game.Module.FiveRefine;
using com.game.module.SystemData;
using com.game.manager;
using UnityEngine;
using com.game.module.battle;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display;
using com.elrinia.bases.display.controler;
using com.elrinia.bases.controller;
using Com.Game.Module.Copy;

using com.game.module.test;
using com.game.module.map;
using com.game.utils;
namespace Assets.Scripts.com.game.module.RedTower
{
    public class RedTowerFightView : BaseView<RedTowerFightView>, BattleViewNode, IView
    {
        UILabel lbl_integral;
        UILabel lbl_title;
        UILabel lbl_time;
        Button btn;
        /// <summary>
        /// Row index into the points parsed from the map memo; SwitchEvent sets it from the task
        /// total.
        /// </summary>
        int currentNum;//开始位置
       
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer; 
            }
        }
        public RedTowerFightView()
        {
            startStr = LanguageManager.GetWord("RedTowerFightView_500");
            str2 = LanguageManager.GetWord("RedTowerFightView_600");
        }
        protected override void Init()
        {
            lbl_title = FindInChild<UILabel>("txt1");
            lbl_integral = FindInChild<UILabel>("txt2");
            lbl_time = FindInChild<UILabel>("txt3");
            btn = gameObject.GetComponent<Button>();
            // Clicks stay disabled until updateTaskInfo has set currentNum and the click handler.
            gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        protected override void HandleAfterOpenView()
        {
            // Asks for the activity state and time; the reply reaches this view as UPDATE_INFO.
            RedTowerMode.Instance.request88_1();
        }
        public override void RegisterUpdateHandler()
        {
            RedTowerMode.Instance.dataUpdatedWithParam += DataUpdatedWithParm;
            MapMode.Instance.dataUpdated += UpdateLeftTimeHandler;
        }
        public override void CancelUpdateHandler()
        {
            RedTowerMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParm;
            MapMode.Instance.dataUpdated -= UpdateLeftTimeHandler;
        }

        private void UpdateLeftTimeHandler(object sender, int code)
        {
            if (code == 2)
            {
                UpdateLeftTime();
            }
        }
        /// 更新剩余时间
        private void UpdateLeftTime()
        {
            // Seconds left are the map's end timestamp minus the current server time, and showTime
            // counts this value down.
            this.time_end = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
        }
        #region 数据监听
        public void DataUpdatedWithParm(object sender, int code, object param)
        {
            if (code == RedTowerMode.Instance.UPDATE_INFO)
            {
                var _param = param as uint[];
                // param is {state, time}. time_end is overwritten in every case, but the countdown
                // only starts when state is 0; otherwise the time label is hidden.
                time_end = (int)_param[1];
                if (_param[0] == 0)
                {
                    curState = 0;
                    TimeUpdate = true;
                    NGUITools.SetActive(lbl_time, true);
                }
                else
                {
                    NGUITools.SetActive(lbl_time, false);
                }
            }
            else if (code == RedTowerMode.Instance.UPDATE_MAPPlayerCount)
            {
                // This is an unboxing cast, so the boxed value must be exactly a byte or it throws
                // InvalidCastException; the uint cast below has the same rule.
                updateMapPlayerCount((byte)param);
            }
            else if (code == RedTowerMode.Instance.UPDATE_TASK)
            {
                var _param = param as uint[];
                updateTaskInfo(_param[0], (short)_param[1], (short)_param[2]);
            }
            else if (code == RedTowerMode.Instance.UPDATE_score)
            {
                updateIntegralInfo((uint)param);
            }
        }

        void updateMapPlayerCount(byte count)
        {
            lbl_title.text = LanguageManager.GetWord("RedTowerFightView_100") + count;
        }

        void updateTaskInfo(uint monsterId, short curCount, short sum)
        {
            var vo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterId);
            lbl_title.text = LanguageManager.GetWord("RedTowerFightView_200") + vo.name + string.Format(" （{0}/{1}）", curCount, sum) + "[-]";
            gameObject.GetComponent<BoxCollider>().enabled = true;
            // The collider is enabled and the handler set on every task update, so the click
            // target follows the latest total.
            SwitchEvent(sum);
            btn.onClick = BtnOnClick;
        }

        /// <summary>
        /// Maps the known task totals to a point row: 36→0, 24→1, 18→2, 12→3 and 1→4. Any other
        /// total leaves currentNum at its previous value, which is 0 at the start.
        /// </summary>
        void SwitchEvent(int sum)
        {
            switch (sum)
            {
                case 36:
                    currentNum = 0;
                    break;
                case 24:
                    currentNum = 1;
                    break;
                case 18:
                    currentNum = 2;
                    break;
                case 12:
                    currentNum = 3;
                    break;
                case 1:
                    currentNum = 4;
                    break;
            }
        }

        void BtnOnClick(GameObject go)
        {
            (AppMap.Instance.me.Controller.AiController as MeAiController).SetHalfAi(false);
            var data = BaseDataMgr.instance.GetDataById<SysMapVo>(MapParser.Instance.MapId);
            // The memo is parsed as rows of ints, and row currentNum supplies x and z, with y
            // fixed at 1. For example, a total of 18 picks row 2.
            var bron = StringUtils.GetArrayStringToInt2(data.memo);
            AutoRoad.intance.moveTo(AppMap.Instance.me.Controller as ActionControler, new Vector3(bron[currentNum][0], 1, bron[currentNum][1]), 0, delegate(BaseControler o)
            {
                o.AiController.SetHalfAi(true);
            }, true, false);
        }
        void updateIntegralInfo(uint score)
        {
            lbl_integral.text = LanguageManager.GetWord("RedTowerFightView_300") + score;
        }
        #endregion

        #region callback
        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.isRedTower)
            {
                OpenView();
                return true;
            }
            return false;
        }

        public void SetObjects(Button stop, UILabel _topTimeLabel)
        {
            stop.onClick = delegate(UnityEngine.GameObject o)
            {
                // Confirming the alert leaves the copy, and cancelling keeps the player in it.
                ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("RedTowerFightView_400"), "SELECT_ONE", delegate { CopyMode.Instance.ApplyQuitCopy(false); });
            };
        }
        #endregion

        #region update
        bool TimeUpdate;
        int time_end; //结束 时间戳
        float nextShowTipsTime = 0;

        string startStr;
        string str2;

        byte curState;

        public override void Update()
        {
            // Runs at most one tick per second of game time, and the countdown stays idle until
            // UPDATE_INFO has set TimeUpdate.
            if (Time.time > nextShowTipsTime && TimeUpdate)
            {
                nextShowTipsTime = Time.time + 1;
                showTime();
            }

        }

        void showTime()
        {
            // Decrements before formatting, so time_end 125 shows 02 and 04. Minutes aren't capped
            // at 59, so 3700 shows 61 and 39.
            time_end--;

            // At zero or below, ticking stops and the label shows red zeros until a new
            // UPDATE_INFO restarts it.
            if (time_end <= 0)
            {
                TimeUpdate = false;
                lbl_time.text = "[ee0001]00:00:00[-]";
                return;
            }

            int min = time_end / 60;
            int sec = time_end % 60;
            TimeUpdate = true;
            lbl_time.text = str2 + string.Format("{0:D2}", min) + LanguageManager.GetWord("RedTowerFightView_700") + string.Format("{0:D2}", sec) + LanguageManager.GetWord("RedTowerFightView_800");
        }
        #endregion
    }
}
