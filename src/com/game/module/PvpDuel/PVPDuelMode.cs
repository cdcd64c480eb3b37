/*
 * Keeps the client-side state for a one-on-one PVP duel and sends the duel requests to the server.
 * Each request method builds one module 36 message and sends it. Each Update method stores server
 * data in a property and calls DataUpdate with a code that listeners use to refresh. For a robot
 * opponent, UpdateMathOk saves a name, UpdateRobot builds Enemy, and SetEnemy plus StartAi decide
 * when SetRobotAi turns its AI on. After a result, AutoMatchNext makes OnEnterCity queue the next
 * match.
 */
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.login.rolecreate;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.display.character;
using com.elrinia.bases.robot;
using PCustomDataType;
using Proto;
using Module_36 = Proto.Module_36;

namespace Com.Game.Module.PvpDuel
{
    public class PVPDuelMode : BaseMode<PVPDuelMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate so listeners can tell which field changed. UPDATE_MOPUP_STATE
        /// is a byte while the others are int.
        /// </summary>
        public const int UPDATE_MY_PVP = 1;
        public const int UPDATE_MATCH = 2;
        public const int UPDATE_MATCH_CANCEL = 3;
        public const int UPDATE_MATCH_OK = 4;
        public const int UPDATE_DRAGONCARD = 5;
        public const int UPDATE_RANK = 6;
        public const int UPDATE_START = 7;
        public const int UPDATE_ISOPEN = 8;
        public const int UPDATE_RANK_CROSS = 9;
        public const byte UPDATE_MOPUP_STATE = 10;

        /// <summary>The update codes other screens listen for (the shop's dragon card count).</summary>
        public enum MODIFY_DATA_TYPE
        {
            DRAGONCARD = UPDATE_DRAGONCARD
        }

        public enum MopUpOpr
        {
            Confirm = 1,
            Cancel,
        }

        public enum MopUpState
        {
            No = 0,
            Ing,
            Over
        }

        private bool _isMatching;
        public bool IsActivityStart { get; set; }

        public byte EnemyJob { get; private set; }

        public string EnemyName { get; private set; }

        public PvpDuelPanelInfoMsg_36_1 MyInfo { get; private set; }
        public PvpDuelBattleResultMsg_36_9 Result { get; private set; }

        public List<PPvpDuelRank> Rank { get; private set; }
        public PvpDuelCrossRankMsg_36_13 RankCross { get; private set; }

        public PBattleRole PBattleRole { get; private set; }

        public uint DragonCard { get; private set; }

        public bool NeedWaiting { get; set; }

        public bool AutoMatchNext;
        /// <summary>
        /// 机器人姓名(服务器不做机器人 姓名处理)
        /// </summary>
        private string robotName = string.Empty;
        /// <summary>
        /// 机器人
        /// </summary>
        public PlayerVo Enemy { get; private set; }
        /// <summary>
        /// 机器人Display
        /// </summary>
        private PlayerDisplay enemyDisplay;

        /// <summary>
        /// Set only by UpdateMopUpState by casting the server byte. A byte outside 0 to 2 is stored
        /// as an unnamed enum value.
        /// </summary>
        public PVPDuelMode.MopUpState mopUpState;
        public void ApplyMyPVPInfo()
        {
            var ms = Module_36.write_36_1();
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// NeedWaiting is set to the requested state before any reply arrives. UpdateMatch and
        /// UpdateMatchCancel set it again when the server answers.
        /// </summary>
        public void ApplyMatch(bool _isMatch)
        {
            NeedWaiting = _isMatch;
            if (!_isMatch)
            {
                // 取消匹配
                var ms = Module_36.write_36_6();
                AppNet.gameNet.send(ms);
            }
            else
            {
                IsActivityStart = true;
                if (IsActivityStart)
                {
                    var ms = Module_36.write_36_5();
                    AppNet.gameNet.send(ms);
                }
                else
                {
                    // 匹配失败，活动未开启
                    MessageManager.Show(LanguageManager.GetWord("PVPDuelMode_100"));
                }
            }
            
            
        }

        public void ApplyFight()
        {
            var ms = Module_36.write_36_10();
            AppNet.gameNet.send(ms);
        }

        public void GetTopRank()
        {
            var ms = Module_36.write_36_4();
            AppNet.gameNet.send(ms);
        }
        /// <summary>
        /// The page defaults to 1 and travels as a byte.
        /// </summary>
        public void GetCrossRank(byte page = 1)
        {
            var ms = Module_36.write_36_13(page);
            AppNet.gameNet.send(ms);
        }

        internal void Mopup(MopUpOpr mopUpOpr)
        {
            // The enum is sent as its number: Confirm is 1 and Cancel is 2.
            var ms = Module_36.write_36_14((byte)mopUpOpr);
            AppNet.gameNet.send(ms);
        }

        internal void SendResult(PkResult pkResult)
        {
            // The PkResult value is sent as a single byte.
            var ms = Module_36.write_36_16((byte)pkResult);
            AppNet.gameNet.send(ms);
        }

        public void UpdateRank(PvpDuelRankListMsg_36_4 msg)
        {
            Rank = msg.list;
            DataUpdate(UPDATE_RANK);
        }
        public void UpdateRankCross(PvpDuelCrossRankMsg_36_13 msg)
        {
            RankCross = msg;
            DataUpdate(UPDATE_RANK_CROSS);
        }

        public void UpdateMyPVPInfo(PvpDuelPanelInfoMsg_36_1  msg)
        {
            MyInfo = msg;
            DataUpdate(UPDATE_MY_PVP);
        }
        public void UpdateMatch()
        {
            NeedWaiting = true;
            DataUpdate(UPDATE_MATCH);
        }
        public void UpdateMatchCancel()
        {
            NeedWaiting = false;
            DataUpdate(UPDATE_MATCH_CANCEL);
        }

        /// <summary>
        /// A null or empty name is replaced with a random name. The name is kept in robotName so
        /// that UpdateRobot can give it to a robot that arrives unnamed.
        /// </summary>
        public void UpdateMathOk(byte job, string name)
        {
            EnemyJob = job;
            if (string.IsNullOrEmpty(name))
            {
                name = RoleRandomNameMode.Instance.getRandomName(1, 0);
            }
            robotName = name;
            EnemyName = name;
            DataUpdate(UPDATE_MATCH_OK);
        }

        public void UpdateResult(PvpDuelBattleResultMsg_36_9 msg)
        {
            // The countdown effect is cleared and waiting is reset first, so the result view never
            // opens over a running countdown or a waiting state.
            PkStartCountdownControl.ClearTimeEffect();

            // 手动重置等待状态
            PVPDuelMode.Instance.NeedWaiting = false;

            Result = msg;
            // Each player display on the map has its AI and its pet AI switched off. Displays
            // missing a controller or an AI controller are skipped.
            foreach (PlayerDisplay display in AppMap.Instance.playerList)
            {
                if (display == null
                    || display.Controller == null
                    || display.Controller.AiController == null)
                {
                    continue;
                }
                display.Controller.AiController.SetAi(false);
                display.SetPetAIEnabled(false);
            }

            PvPDuelResultView.Instance.OpenView();
            // Makes the next OnEnterCity queue a new match automatically.
            AutoMatchNext = true;
        }

        public void UpdateDragoncard(uint num)
        {
            DragonCard = num;
            DataUpdate(UPDATE_DRAGONCARD);
        }

        /// <summary>
        /// The getter checks the open level for activity 61 on every read. So ShowTips is true only
        /// when the stored flag is set and that check passes.
        /// </summary>
        public override bool ShowTips
        {
            get { return _ShowTips&&OpenLevelLimitManager.CheckOpenState(61, false); }
            set { _ShowTips = value; }
        }


        private bool _ShowTips;
        /// <summary>
        /// Keeps the open-hint view from being opened more than once by this mode.
        /// </summary>
        private bool HasOpen;

        public void UpdateOpen(bool isOpen)
        {
            // The raw flag is stored first, so later reads of ShowTips also apply the level check.
            ShowTips = isOpen;
            if (isOpen)
            {
                if (OpenLevelLimitManager.CheckOpenState(61, false))
                {
                    var actVo =
                        BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(61u);
                    // Before the first sign-in display, the activity is shown through
                    // ExperienceMode. After it, the hint view opens once, and only if it is not
                    // already open.
                    if (!ExperienceMode.Instance.isFirstSignInShow)
                    {
                        ExperienceMode.Instance.SetActivityShow(actVo);
                    }
                    else
                    {
                        if (!ActivityOpenHintView.Instance.IsOpened && !HasOpen)
                        {
                            ActivityOpenHintView.Instance.OpenTheView(actVo);
                            HasOpen = true;
                        }
                    }
                }
            }
            // The activity button state is pushed whether or not isOpen is true, so a close also
            // reaches the button.
            ExperienceMode.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent(61, ShowTips));
            ExperienceMode.Instance.UpdateActBtn(61, ShowTips);

            DataUpdate(UPDATE_ISOPEN);
        }
        /// <summary>
        /// 更新扫荡状态
        /// </summary>
        /// <param name="state"></param>
        internal void UpdateMopUpState(byte state)
        {
            // The state is stored and then broadcast with UPDATE_MOPUP_STATE, so listeners read
            // the new mopUpState.
            mopUpState = (PVPDuelMode.MopUpState)state;
            DataUpdate(UPDATE_MOPUP_STATE);
        }

        /// <summary>
        /// 设置机器人
        /// </summary>
        /// <param name="list"></param>
        internal void UpdateRobot(List<PRobot> list)
        {
            // Only the first robot in the list is used. An empty list clears Enemy, which makes
            // IsVSRobot return false.
            if (list.Count > 0)
            {
                Enemy = VoUtils.ToPlayerVo(list[0]);
                // A robot without a name takes robotName, the name saved by UpdateMathOk.
                Enemy.Name = (string.IsNullOrEmpty(Enemy.Name) ? (robotName ?? RoleRandomNameMode.Instance.getRandomName(1, 0)) : Enemy.Name);
            }
            else
            {
                Enemy = null;
            }
        }

        /// <summary>
        /// 设置机器人input
        /// </summary>
        /// <param name="playerDisplay"></param>
        internal void SetEnemy(PlayerDisplay playerDisplay)
        {
            // The display is stored before SetRobotAi runs. That call does nothing unless StartAi
            // is already true.
            enemyDisplay = playerDisplay;
            SetRobotAi();
        }

        /// <summary>
        /// 是否是对机器人pk
        /// </summary>
        /// <returns></returns>
        public bool IsVSRobot()
        {
            // Enemy is set only by UpdateRobot, so a match counts as a robot match exactly when
            // the last robot list was not empty.
            return Enemy != null;
        }

        /// <summary>
        /// Gate for SetRobotAi. SetEnemy and a later direct call can come in either order, and the
        /// AI turns on only when the display and this flag are both present.
        /// </summary>
        public bool StartAi;
        /// <summary>
        /// 设置机器人AI
        /// </summary>
        public void SetRobotAi()
        {
            // Every guard must pass: StartAi set, a display stored, a robot match, and a
            // controller with an AI controller. Otherwise the call is a no-op and the stored state
            // stays for a later call.
            if (!this.StartAi || enemyDisplay == null) return;
            if (!this.IsVSRobot())
            {
                return;
            }
            if (enemyDisplay.Controller == null || enemyDisplay.Controller.AiController == null)
            {
                return;
            }

            // Map sync is turned off before the robot's AI is switched on.
            MapParser.Instance.NeedSyn = false;
            enemyDisplay.Controller.AiController.SetAi(true);
            // Clears the display and StartAi, so the AI is enabled once per fight. A new fight
            // needs a new SetEnemy and StartAi set again.
            this.ClearRobotInfo();
        }

        /// <summary>
        /// 进入主城
        /// </summary>
        public void OnEnterCity()
        {
            if (AutoMatchNext)
            {
                // One second after entering the city, the next match is requested only if the duel
                // view is open. If it is not open, AutoMatchNext stays set and the next city entry
                // tries again.
                vp_Timer.In(1, () =>
                {
                    if (PVPDuelView.Instance.IsOpened)
                    {
                        ApplyMatch(true);
                        AutoMatchNext = false;
                    }
                });
            }
        }

        /// <summary>
        /// After this reset, SetRobotAi returns at its first guard until a new display and StartAi
        /// are supplied.
        /// </summary>
        internal void ClearRobotInfo()
        {
            enemyDisplay = null;
            StartAi = false;
        }
    }
}
