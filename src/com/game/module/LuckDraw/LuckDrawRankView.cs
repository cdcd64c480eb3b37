/*
 * Shows the luck-draw ranking screen: the prize wing's name and bonus attribute, the top three
 * ranking rows, the leading player, the amount spent, a countdown to the end, and a 3D model of
 * the local player wearing the prize wing. Nothing is filled in when the view opens. All content
 * comes from DataUpdated when LuckDrawMode raises its UPDATE_RANK code, and the handler reads the
 * mode's fields in a fixed order. The countdown ticks once a second through a self-rescheduling
 * vp_Timer chain, but only while less than a day remains.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Role;
using Com.Game.Utils;
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.game.data;
using UnityEngine;
using com.game.Public.Confirm;
using Com.Game.Module.LuckDraw;
using com.game.manager;
using com.game.utils;
using com.game.vo;
using PCustomDataType;

namespace Com.Game.Module.LuckDraw
{
    public class LuckDrawRankView : BaseView<LuckDrawRankView>
    {

        private SpinWithMouse modelSpin;

        private RoleDisplay RoleModel;

        private GameObject modelContainer;

        private GameObject rank;
        private GameObject rank1;
        private GameObject rank2;
        private GameObject rank3;

        private UILabel lblRankExplain;

        private UILabel lblWingName;

        private UILabel lblProperty;

        private UILabel lblPlayerName;

        private UILabel lblTimeEnd;

        private UILabel lblConsume;
        
        /// <summary>
        /// Wing id parsed from the prize item's other field; 0 makes the model fall back to the
        /// player's own wing and star.
        /// </summary>
        private uint wingId;

        /// <summary>
        /// Set by showTime: true only when between one second and one day remain, which is the only
        /// case where ChangeTime keeps ticking.
        /// </summary>
        private bool TimeUpdate = false;

        /// <summary>
        /// True while a ChangeTime chain is pending, so a new rank update does not start a second
        /// one-second chain.
        /// </summary>
        private bool timerScheduled = false;

        /// <summary>
        /// Seconds left, copied from LuckDrawMode on every rank update and then counted down
        /// locally.
        /// </summary>
        private uint time_end;

        public override string url
        {
            get
            {
                return "UI/LuckDraw/LuckDrawRankView.assetbundle";
            }
        }

        public override bool IsShowMoney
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
                return ViewLayer.TopLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            // Closing sets the LuckDrawView object active again before this view closes.
            this.FindInChild<Button>("btn_close").onClick = delegate(GameObject go)
            {
                Singleton<LuckDrawView>.Instance.gameObject.SetActive(true);
                base.CloseView(); 
            };
            lblWingName = this.FindInChild<UILabel>("left/wing_name");
            lblProperty = this.FindInChild<UILabel>("left/wing_shuxing");
            lblRankExplain = this.FindInChild<UILabel>("right/shuoming");
            lblPlayerName = this.FindInChild<UILabel>("right/player/lbl_player");
            lblTimeEnd = this.FindInChild<UILabel>("right/time/lbl_time");
            lblConsume = this.FindInChild<UILabel>("right/consume/lbl_consume");
            rank = FindChild("right/rank/rank_title");
            rank1 = FindChild("right/rank/rank1");
            rank2 = FindChild("right/rank/rank2");
            rank3 = FindChild("right/rank/rank3");
            modelSpin = this.FindInChild<SpinWithMouse>("left/rolewing/roleBg");
            modelContainer = FindChild("left/rolewing/modelContainer");
        }

        protected override void HandleAfterOpenView()
        {
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<LuckDrawMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<LuckDrawMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Other codes from the mode are ignored. The calls run in this order because
            // getWingAndPlayerName resets time_end and wingId, which showTime and loadRoleMode
            // then read.
            if (code == Singleton<LuckDrawMode>.Instance.UPDATE_RANK)
            {
                getWingAndPlayerName();
                getRankData();
                loadRoleMode();
                showTime();
                // When a chain is already pending, it picks up the freshly reset time_end on its
                // next tick instead of starting another.
                if (!timerScheduled)
                    ChangeTime();
            }
        }

        private void getRankData()
        {
            List<PDrawRank> rankList = Singleton<LuckDrawMode>.Instance.RankList;
            if (rankList.Count > 0)
            {
                for (int i = 0; i < rankList.Count; i++)
                {
                    // Row visibility follows the list length, while which row receives an entry
                    // follows its pos; entries with a pos outside 1 to 3 are not drawn.
                    rank1.SetActive(rankList.Count >= 1);
                    rank2.SetActive(rankList.Count >= 2);
                    rank3.SetActive(rankList.Count >= 3);

                    if (rankList[i].pos == 1)
                    {
                        MakeRankRow(rank1, rankList[i]);
                    }

                    if (rankList[i].pos == 2)
                    {
                        MakeRankRow(rank2, rankList[i]);
                    }

                    if (rankList[i].pos == 3)
                    {
                        MakeRankRow(rank3, rankList[i]);
                    }
                }
            }
            else
            {
                rank1.SetActive(false);
                rank2.SetActive(false);
                rank3.SetActive(false);
            }
        }

        private void MakeRankRow(GameObject parent, PDrawRank prank)
        {
            // Rows whose name equals the local player's name get the [ffffff] color tag, all
            // others get [5e4641]; the same tag prefixes all three cells of the row.
            string color = prank.name == MeVo.instance.Name ? "[ffffff]" : "[5e4641]";
            NGUITools.FindInChild<UILabel>(parent, "paiming").text = color + prank.pos.ToString();
            NGUITools.FindInChild<UILabel>(parent, "name").text = color + prank.name;
            NGUITools.FindInChild<UILabel>(parent, "money").text = color + prank.diam.ToString();
        }

        private void getWingAndPlayerName()
        {
            time_end = Singleton<LuckDrawMode>.Instance.Time_End;

            uint _wingId = Singleton<LuckDrawMode>.Instance.Wing_Id;
            // Wing_Id names an item, and that item's other field holds the wing id used for the
            // attribute lookup and the model, so it has to be numeric text for uint.Parse.
            SysItemVo _mSysItemVo = BaseDataMgr.instance.getGoodsVo(_wingId);
            wingId = uint.Parse(_mSysItemVo.other);

            string _playerName = Singleton<LuckDrawMode>.Instance.Player_Name;
            // An empty name falls back to the localized LuckDrawRankView_100 text.
            lblPlayerName.text = _playerName != string.Empty ? _playerName : LanguageManager.GetWord("LuckDrawRankView_100");

            lblConsume.text = Singleton<LuckDrawMode>.Instance.Consume_Money.ToString();

            string _wingName = _mSysItemVo.name;
            lblWingName.text = _wingName;
            lblRankExplain.text = LanguageManager.GetWord("LuckDrawRankView_200") +_wingName +LanguageManager.GetWord("LuckDrawRankView_300");

            SysWingChangeVo wingVo = BaseDataMgr.instance.GetDataById<SysWingChangeVo>(wingId);
            // Without a matching wing record the attribute label keeps whatever text it had
            // before.
            if (wingVo != null)
            {
                // The first two parsed numbers of att are used as the attribute id and its amount,
                // shown as the attribute name, "+ " and the amount.
                int[] att_arr = StringUtils.GetStringToInt(wingVo.att);
                string attrName = VoUtils.GetRoleAttr(att_arr[0]);
                String showList = attrName + "+ " + att_arr[1];
                lblProperty.text = showList;
            }
        }

        private void ChangeTime()
        {
            // showTime decides whether the chain goes on: once time runs out or a day or more
            // remains, TimeUpdate is false and the chain ends here, clearing timerScheduled.
            if (TimeUpdate)
            {
                showTime();
                timerScheduled = true;
                vp_Timer.In(1.0f, ChangeTime);
            }
            else
            {
                timerScheduled = false;
            }
        }

        /// <summary>
        /// Each call takes one second off time_end before drawing it, so every call is one tick. On
        /// a rank update this runs here, and again at the start of ChangeTime when no countdown is
        /// running yet.
        /// </summary>
        private void showTime()
        {
            // time_end is unsigned, so the decrement is skipped at zero to avoid wrapping, and the
            // <= 0 test below only matches zero.
            if (time_end > 0)
                time_end--;
            if (time_end <= 0)
            {
                TimeUpdate = false;
                lblTimeEnd.text = "[ee0001]00：00：00[-]";
                return;
            }
            // Example: 3725 seconds gives day 0, hou 3725/3600 = 1, min (3725-3600)/60 = 2 and sec
            // 3725%60 = 5, shown as 01：02：05. The integer division already floors, so Math.Floor
            // leaves the values as they are.
            uint day = time_end / 86400;
            uint hou = (uint)Math.Floor(Convert.ToDecimal((time_end - day * 86400) / 3600));
            uint min = (uint)Math.Floor(Convert.ToDecimal((time_end - day * 86400 - hou * 3600) / 60));
            uint sec = (uint)Math.Floor(Convert.ToDecimal((time_end % 60)));
           
            // With a day or more, e.g. 90061 seconds giving day 1 and hou 1, only days and hours
            // are shown and ticking stops until the next rank update redraws the label.
            if (day >= 1)
            {
                TimeUpdate = false;
                lblTimeEnd.text = "[1aba00]" + String.Format("{0:D2}", day) + LanguageManager.GetWord("LuckDrawRankView_400") + String.Format("{0:D2}", hou) + LanguageManager.GetWord("LuckDrawRankView_500");
                return;
            }
            TimeUpdate = true;
            lblTimeEnd.text = "[ee0001]" + String.Format("{0:D2}", hou) + "：" + String.Format("{0:D2}", min) + "：" + String.Format("{0:D2}", sec) + "[-]";
            }

        private void loadRoleMode()
        {
            // The model is built only once per view; later updates keep it even if wingId changes,
            // until Destroy clears it.
            if (RoleModel == null)
            {
                RoleModel = new RoleDisplay();
                // A non-zero prize wing is shown at star 0, while wingId 0 uses the player's own
                // wing and star. The role loads asynchronously and finishes in LoadRoleCallBack.
                RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, MeVo.instance.fashionId,
                    MeVo.instance.FashionStar, wingId == 0 ? MeVo.instance.WingId : wingId, wingId == 0 ? MeVo.instance.WingStar : (byte)0, LoadRoleCallBack);
            }
        }

        private void LoadRoleCallBack(GameObject go)
        {
            // Stops the callback from touching the view when the load finishes after the view's
            // object is gone.
            if (this.gameObject == null)
                return;
            // Dragging on the background spins the model root at speed 3.
            this.modelSpin.target = this.RoleModel.GoBase.transform;
            this.modelSpin.speed = 3f;
            this.SetModel();
        }

        private void SetModel()
        {
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                // Moves the model under the container, resets its position, turns it 160 degrees
                // about the vertical axis and puts it on the TopUI layer.
                RoleModel.GoBase.transform.parent = modelContainer.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(160f, Vector3.up);
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("TopUI"));
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }
        }

        public override void Destroy()
        {
            if (RoleModel != null)
            {
                // Releases the model and clears the field so that loadRoleMode would build a fresh
                // one next time.
                RoleModel.Dispose();
                RoleModel = null;
            }
        }

    }
}
