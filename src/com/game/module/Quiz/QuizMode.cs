/*
 * Holds the client-side state of a timed quiz activity: a ready phase with a countdown, a running
 * phase with an end time, and running tallies of right answers, wrong answers and gold. Server
 * messages arrive through UpdateQuizInfo, ReadyQuiz, SetIsStart, Answer and QuizResult. Each
 * stores its values, turns remaining seconds into absolute times by adding Time.time, and raises
 * DataUpdate with one of the code constants. Setting IsReady or IsStart pushes the activity button
 * state to ExperienceMode, so the red dot follows both phases.
 */
using Proto;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Utils;
using Com.Game.Module.Common;

namespace com.game.module.Quiz
{
    class QuizMode : BaseMode<QuizMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate so listeners can tell which part of the state changed.
        /// </summary>
        public const int UPDATE_INFO = 1;
        public const int UPDATE_ACITIVITY_TIME = 2;
        public const int READY_QUIZ = 3;
        public const int UPDATE_ANSWER = 4;
        public const int UPDATE_RESULT = 5;

        private bool _isStart;
        private bool _isReady;

        /// <summary>
        /// The setter refreshes the activity button on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public bool IsStart
        {
            get { return _isStart; }
            set { _isStart = value; UpdateActBtnState(); }
        }

        public int bingoNum;

        public int wrongNum;

        public const int TOTAL = 30;

        public byte curQuizIndex;

        public int totalGold;

        /// <summary>
        /// Records one answered question by bumping the right or wrong tally, adding the gold, and
        /// advancing curQuizIndex. For example, from index 4 with 3 right, a wrong answer worth 20
        /// gold gives index 5, one more wrong, and totalGold plus 20.
        /// </summary>
        public void UpdateRightNumAndGold(bool isRight, uint gold)
        {
            if (isRight)
            {
                bingoNum++;
            }
            else
            {
                wrongNum++;
            }

            totalGold += (int)gold;
            curQuizIndex++;
        }

        public bool IsQuizState()
        {
            return IsReady || IsStart;
        }

        public bool IsReady
        {
            get { return _isReady; }
            set { _isReady = value; UpdateActBtnState(); }
        }

        /// <summary>
        /// These are absolute Time.time values: the server's remaining seconds plus the time the
        /// message arrived.
        /// </summary>
        public float StartTime { get; private set; } // 倒计时  预估开始时间
        public float ShowTime { get; private set; }
        public float EndTime { get; private set; } // 活动结束时间

        public bool Result { get; private set; } // 是否做对
        public uint Gold { get; private set; } // 金币
        public QuizQuizInfoMsg_46_1 QuizData { get; set; } // 题干

        /// <summary>
        /// Derives the wrong count from the server's question index, taken as 1-based: index 5 with
        /// 3 right gives 5 - 1 - 3 = 1 wrong.
        /// </summary>
        public void UpdateQuizInfo(QuizQuizInfoMsg_46_1 mapSwitchMsg)
        {
            QuizData = mapSwitchMsg;
            ShowTime = mapSwitchMsg.remainTime + Time.time;
            curQuizIndex = mapSwitchMsg.index;

            wrongNum = curQuizIndex - 1 - bingoNum;
            DataUpdate(UPDATE_INFO);
        }

        /// <summary>
        /// If the BONGXI activity is open, this shows ExperienceMode's activity display when its
        /// first sign-in show has not happened, or else the open-hint view once. Reset runs after
        /// DataUpdate and TryOpenQuizView, so it clears the tallies only after both have run.
        /// </summary>
        public void ReadyQuiz(QuizQuizPrepareMsg_46_10 msg)
        {
            StartTime = msg.remainTime + Time.time;
            IsReady = true;
            if (IsReady && OpenLevelLimitManager.CheckOpenState((int)ActivitiyType.BONGXI, false))
            {
                var vo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>((uint)ActivitiyType.BONGXI);

                if (!Singleton<Experience.ExperienceMode>.Instance.isFirstSignInShow)
                {
                    Singleton<Experience.ExperienceMode>.Instance.SetActivityShow(vo);
                }
                else
                    if (!Singleton<Experience.ActivityOpenHintView>.Instance.IsOpened && !HasOpen)
                    {
                        Singleton<Experience.ActivityOpenHintView>.Instance.OpenTheView(vo);
                        HasOpen = true;
                    }

            }

            DataUpdate(READY_QUIZ);
            TryOpenQuizView();
            Reset();
        }

        /// <summary>
        /// Set after the hint view is opened from ReadyQuiz; nothing in this class clears it.
        /// </summary>
        bool HasOpen = false;

        /// <summary>
        /// Opens the fight view only when the quiz is ready or running and the current map's type
        /// is the quiz fight type.
        /// </summary>
        private void TryOpenQuizView()
        {
            if (IsQuizState() && MapParser.Instance.MapVo != null && MapParser.Instance.MapVo.type == (int)OpenViewStrType.QUIZFIGHTVIEW)
            {
                Singleton<QuizFightView>.Instance.OpenView();
            }
        }

        /// <summary>
        /// A time of zero ends the activity: the ready and started flags go false and the view
        /// closes. A positive time opens the view and resets the tallies. EndTime is set in both
        /// cases.
        /// </summary>
        public void SetIsStart(ushort time)
        {
            IsReady = false;
            IsStart = time > 0;
            EndTime = time + Time.time;
            DataUpdate(UPDATE_ACITIVITY_TIME);
            if (!IsStart)
            {
                Singleton<QuizFightView>.Instance.CloseView();
            }
            else
            {
                TryOpenQuizView();
                Reset();
            }
        }

        private void Reset()
        {
            wrongNum = 0;
            bingoNum = 0;
            curQuizIndex = 0;
            totalGold = 0;
        }

        /// <summary>
        /// Result and Gold are stored before the tallies change, so UPDATE_ANSWER listeners can
        /// read both the last answer and the new totals.
        /// </summary>
        public void Answer(bool result, uint gold)
        {
            Result = result;
            Gold = gold;
            UpdateRightNumAndGold(result, gold);
            DataUpdate(UPDATE_ANSWER);
        }

        /// <summary>
        /// Replaces the tallies with the server's final right count and gold, then recomputes the
        /// wrong count from curQuizIndex. For example, index 30 with 25 right gives 4 wrong.
        /// </summary>
        public void QuizResult(QuizQuizResultMsg_46_3 msg)
        {
            bingoNum = msg.bingoNum;
            wrongNum = curQuizIndex - 1 - bingoNum;
            totalGold = (int)msg.gold;

            Singleton<Assets.Scripts.com.game.module.GodnessLight.GoddessLightView>.Instance.OpenView();
            Debug.Log("result");
            DataUpdate(UPDATE_RESULT);
        }

        //红点
        public override bool ShowTips
        {
            get
            {
                // Same condition as IsQuizState, plus the BONGXI open-level check.
                return (IsReady || IsStart) && OpenLevelLimitManager.CheckOpenState((int)ActivitiyType.BONGXI, false);
            }
        }

        /// <summary>
        /// Sends the same ShowTips value to ExperienceMode twice: once as an event with code 1 and
        /// once through UpdateActBtn.
        /// </summary>
        void UpdateActBtnState()
        {
            Singleton<Experience.ExperienceMode>.Instance.DataUpdateWithParam(
                1,
                new Experience.ExperienceActBtnUpdateEvent((int)ActivitiyType.BONGXI, ShowTips)
            );

            Singleton<Experience.ExperienceMode>.Instance.UpdateActBtn((int)ActivitiyType.BONGXI, ShowTips);
        }

        //断线重连
        public void OnReConnect()
        {
            // Each setter refreshes the button, so a reconnect triggers two refreshes.
            IsReady = false;
            IsStart = false;
        }
    }
}
