/*
 * Panel for viewing and changing the start time of the guild monster invasion. Opening it shows
 * the waiting view and asks GuildMonsterInvadeControl for the current state. The reply arrives
 * through DataUpdated, which closes the waiting view and copies the server's time into the label
 * and into CurTime. Either select button opens a picker built from the SysMonoTimeVo table;
 * toggling an entry updates CurTime, and the OK button sends it to the server. Times are stored as
 * hours times 100 plus minutes, so 20:30 is 2030.
 */
using Com.Game.Module;
using com.game.manager;
using com.game.data;
using com.game.Public.Message;
using com.game.vo;
using System.Collections.Generic;
using Com.Game.Module.Waiting;
using Proto;
using Com.Game.Module.SystemSetting;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Guild
{
    public class GuildMonsterInvadeView : BaseView<GuildMonsterInvadeView>
    {
        private UILabel timeLabel;
        private UILabel selectTimeLabel;
        private Button selectButton1;
        private Button selectButton2;
        private GameObject TimeView;
        private UIScrollView timeScrollView;
        private UIGrid timeGrid;
        private GameObject timeGo;
        private Button timeViewOK;

        /// <summary>
        /// The chosen time, in the same hours*100+minutes form. It is 2000 (20:00) until UpdateInfo
        /// replaces it with the server value or a picker entry is toggled.
        /// </summary>
        private uint CurTime = 2000;

        public override string url
        {
            get
            {
                return "UI/Guild/GuildMonsterInvadeView.assetbundle";
            }
        }

        public override int panelID
        {
            get
            {
                return 364;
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

        protected override void Init()
        {
            FindInChild<Button>("info/btn_close").onClick = (go) =>
            {
                CloseView();
            };
            timeLabel = FindInChild<UILabel>("info/time/Label");
            selectTimeLabel = FindInChild<UILabel>("info/selectTime");
            selectButton1 = FindInChild<Button>("info/selectTime");
            selectButton2 = FindInChild<Button>("info/btn_ChangeTime");
            // Both buttons share one handler. It shows a message and refuses when the player's
            // guild is below level 2.
            selectButton1.onClick = selectButton2.onClick = (go) =>
                {
                    // The result of GetGuildItem is used without a null check, so guild data for
                    // MeVo.instance.guildId must already be loaded.
                    GuildBasicInfoMsg_31_6 guildInfo = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);

                    if (guildInfo.info.lvl < 2)
                    {
                        MessageManager.Show(LanguageManager.GetWord("GuildMonsterInvadeView_100"));
                        return;
                    }

                    TimeView.SetActive(true);
                    UpdateTimeView();
                };
            TimeView = FindChild("TimeView");
            NGUITools.FindInChild<Button>(TimeView, "info/btn_close").onClick = (go) =>
                {
                    TimeView.SetActive(false);
                };
            timeScrollView = NGUITools.FindInChild<UIScrollView>(TimeView, "info/timeList");
            // timeGo, the grid's first child, is the template that is cloned for extra rows.
            timeGrid = NGUITools.FindInChild<UIGrid>(timeScrollView.gameObject, "grid");
            timeGo = NGUITools.FindChild(timeScrollView.gameObject, "grid/0");
            timeViewOK = NGUITools.FindInChild<Button>(TimeView, "info/btn_OK");
            timeViewOK.onClick = (go) =>
            {
                Singleton<WaitingView>.Instance.OpenView();
                // CurTime is sent as a ushort; a value such as 2359 fits well within that range.
                // The waiting view stays open until the mode reports UPDATE_MONSTERINVADE_TIME.
                Singleton<GuildMonsterInvadeControl>.Instance.SetMonsterInvadeTime((ushort)CurTime);
                TimeView.SetActive(false);
            };
        }

        List<GameObject> ItemList = new List<GameObject>();
        /// <summary>
        /// Rebuilds the picker from the time table. Existing grid children are reused first, timeGo
        /// is cloned for any extra rows, and rows beyond the table's count are hidden rather than
        /// destroyed. With reset false, the grid layout and scroll position are kept, which is how
        /// toggling a row refreshes without jumping.
        /// </summary>
        private void UpdateTimeView(bool reset = true)
        {
            List<SysMonoTimeVo> TimeList = BaseDataMgr.instance.GetDataListByType<SysMonoTimeVo>();

            int ListCount = TimeList.Count;


            // Loops over the larger of the child count and the table size. With 6 children and 4
            // entries, rows 0 to 3 are filled and rows 4 and 5 are hidden.
            for (int i = 0; i < timeGrid.transform.childCount || i < ListCount; i++)
            {
                GameObject instance = null;
                if (i < timeGrid.transform.childCount)
                {
                    instance = timeGrid.transform.GetChild(i).gameObject;
                    instance.SetActive(true);
                }
                else
                {
                    // Each clone is parented to the grid with zero position and unit scale, and
                    // Reposition lays it out when reset is true.
                    instance = GameObject.Instantiate(timeGo);
                    instance.transform.parent = timeGrid.transform;
                    instance.transform.localPosition = Vector3.zero;
                    instance.transform.localScale = Vector3.one;
                }

                if (i < ListCount)
                {
                    uint time = TimeList[i].time;
                    UISprite gou = NGUITools.FindInChild<UISprite>(instance, "gou");
                    UILabel timeLab = NGUITools.FindInChild<UILabel>(instance, "time");
                    // Splits the encoded time, so 2030 gives 20 and 30 and shows "20:30". When the
                    // minutes are 0 an extra "0" is appended, so 2000 shows "20:00".
                    uint k1 = time / 100;
                    uint k2 = time % 100;
                    string k3 = string.Empty;
                    if (k2 == 0)
                    {
                        k3 = "0";
                    }
                    timeLab.text = k1 + ":" + k2 + k3;

                    UIToggle toggle = instance.GetComponent<UIToggle>();
                    ItemList.Add(instance);
                    // Selecting a row stores its time and redraws every row without resetting the
                    // scroll, so only the chosen row's toggle stays on. Deselect events are
                    // ignored.
                    toggle.onStateChange = (o) =>
                        {
                            if (o)
                            {
                                CurTime = time;
                                UpdateTimeView(false);
                            }
                        };
                    // Turns on the row whose time matches CurTime, so reopening the picker shows
                    // the current choice.
                    toggle.value = CurTime == time;
                }
                else
                {
                    instance.SetActive(false);
                }
            }

            if (reset)
            {
                timeGrid.Reposition();
                timeScrollView.ResetPosition();
            }
        }

        private void UpdateInfo()
        {
            GuildMogoStateMsg_125_1 vo = Singleton<GuildMonsterInvadeMode>.Instance.MonsterInvadeInfo;

            // Nothing is shown until the server's invasion state has arrived.
            if (vo == null)
            {
                return;
            }

            uint k1 = Singleton<GuildMonsterInvadeMode>.Instance.CurTime / 100;
            uint k2 = Singleton<GuildMonsterInvadeMode>.Instance.CurTime % 100;
            string k3 = string.Empty;
            if (k2 == 0)
            {
                k3 = "0";
            }
            // Copying the server time into CurTime makes the picker open on the saved time rather
            // than the default.
            CurTime = Singleton<GuildMonsterInvadeMode>.Instance.CurTime;
            timeLabel.text = LanguageManager.GetWord("GuildMonsterInvadeView_200");
            selectTimeLabel.text = k1 + ":" + k2 + k3;
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<WaitingView>.Instance.OpenView();
            // DataUpdated handles the reply under UPDATE_MONSTERINVADE_INFO.
            Singleton<GuildMonsterInvadeControl>.Instance.GetMonsterInvadeState();
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMonsterInvadeMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMonsterInvadeMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// The state reply and the time-change confirmation take the same path: close the waiting
        /// view if it is open, then redraw from the mode. The gameObject check skips the redraw
        /// once the panel's object is gone.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<GuildMonsterInvadeMode>.Instance.UPDATE_MONSTERINVADE_INFO && gameObject != null)
            {
                if (Singleton<WaitingView>.Instance.IsOpened)
                {
                    Singleton<WaitingView>.Instance.CloseView();
                }
                UpdateInfo();
            }

            if (code == Singleton<GuildMonsterInvadeMode>.Instance.UPDATE_MONSTERINVADE_TIME && gameObject != null)
            {
                if (Singleton<WaitingView>.Instance.IsOpened)
                {
                    Singleton<WaitingView>.Instance.CloseView();
                }
                UpdateInfo();
            }
        }
    }
}
