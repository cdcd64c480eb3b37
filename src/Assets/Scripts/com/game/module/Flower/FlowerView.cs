/*
 * Drives a window for giving flowers to another player. OpenView stores the target id, asks
 * FlowerControl for that player's flower info and shows a waiting view. Once the window is open,
 * it requests the global gift history and draws the target panel and the three gift rows. Redraws
 * after that come through DataUpdated from FlowerMode and GoodsMode. A gift button sets the shared
 * fields sendFlowerType, useGoods and say, choosing between bag or diamonds and an optional
 * message popup. sendFlower then passes those fields with roleId to FlowerControl.
 */
using UnityEngine;
using Proto;
using System.Collections.Generic;
using com.game.consts;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.Public.Message;
using com.game.vo;
using Object = UnityEngine.Object;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.module.VIP;
using Com.Game.Module.TeamCopy;
using Assets.Scripts.com.game.module.KingWar;
using Com.Game.Module.Chat;
using com.game.data;
using com.game.manager;
using Com.Game.Module.TopList;

namespace Assets.Scripts.com.game.module.Flower
{
    internal class FlowerView : BaseView<FlowerView>
    {
        
        public override string url { get { return "UI/Flower/FlowerView.assetbundle"; } }

        public override ViewType viewType { get { return ViewType.NormalView; } }

        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

        public override bool isDestroy { get { return true; } }

        public override bool IsShowMoney { get { return true; } }

        private UILabel txtName;

        private UILabel txtFlowerNum;

        private UIInput txtSay;

        private UISprite spHead;

        private Button btn_myFlower;

        private UIWidgetContainer btn_gotoRank;

        /// <summary>
        /// Three slots found under history/0 to history/2; they stay hidden until showGlobalHistory
        /// has an entry for them.
        /// </summary>
        private GameObject[] historyGos;

        private GameObject SendAlertGo;

        private UIToggle ckb_danxuan_gou;

        /// <summary>
        /// Id of the player receiving flowers, set by OpenView; showBottom uses it for the
        /// double-charm check and sendFlower uses it as the recipient.
        /// </summary>
        public ulong roleId;

        /// <summary>
        /// Flower type taken from the clicked row's name. It is kept in a field because on the
        /// popup path the send happens later, from onAlertSendClick.
        /// </summary>
        private byte sendFlowerType;

        /// <summary>
        /// True when the gift is taken from the bag, false after the player accepts the diamond
        /// prompt; sendFlower reads it.
        /// </summary>
        private bool useGoods;

        /// <summary>
        /// Message sent with the flower. It is reset to empty for every gift and filled only by the
        /// popup's send button.
        /// </summary>
        private string say = string.Empty;

        /// <summary>
        /// Finds the widgets once and wires the click handlers. The message popup starts hidden,
        /// and its send button is the only path that attaches a message.
        /// </summary>
        protected override void Init()
        {
            txtName = this.FindInChild<UILabel>("left/name");
            txtFlowerNum = this.FindInChild<UILabel>("left/num");
            btn_gotoRank = this.FindInChild<UIWidgetContainer>("left/rank");
            btn_myFlower = this.FindInChild<Button>("left/btn_my_flower");
            spHead = this.FindInChild<UISprite>("left/headicon");
            historyGos = new GameObject[3];
            for (int i = 0; i < historyGos.Length; i++)
            {
                historyGos[i] = FindChild("history/" + i);
                historyGos[i].SetActive(false);
            }
            btn_gotoRank.onClick = onRankClick;
            btn_myFlower.onClick = onMyFlowerClick;

            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {//审核服 屏蔽排行榜
                btn_gotoRank.SetActive(false);
            }
            this.FindInChild<Button>("btn_close").onClick = delegate { this.CloseView(); };

            SendAlertGo = FindChild("alert");
            SendAlertGo.SetActive(false);
            txtSay = NGUITools.FindInChild<UIInput>(SendAlertGo, "inp_msg");
            txtSay.defaultText = LanguageManager.GetWord("FlowerView_100");
            NGUITools.FindInChild<Button>(SendAlertGo, "btn_close").onClick = delegate { SendAlertGo.SetActive(false); };
            NGUITools.FindInChild<Button>(SendAlertGo, "btn_send").onClick = onAlertSendClick;
            // Tick box in the popup. If it is ticked when a gift is sent, sendFlower sets
            // FlowerMode.NotTips, and later gifts above type 1 then skip the popup.
            ckb_danxuan_gou = NGUITools.FindInChild<UIToggle>(SendAlertGo, "notTips/ckb_danxuan_gou");
        }

        /// <summary>
        /// For the player's own id it shows an error and returns false without sending anything.
        /// Otherwise it records the target, requests that player's flower info and shows the
        /// waiting view. The target panel is redrawn when FlowerMode raises update code 1 or 4.
        /// </summary>
        public bool OpenView(ulong roleId)
        {
            if (MeVo.instance.Id == roleId)
            {
                MessageManager.ShowError(LanguageManager.GetWord("FlowerView_200"));
                return false;
            }
            this.roleId = roleId;

            Singleton<FlowerControl>.Instance.request4(roleId);

            Singleton<WaitingView>.Instance.OpenView();

            return true;
        }

        /// <summary>
        /// Closes the flower log view if it exists, requests the global history and draws the
        /// target panel and gift rows from the data already held. The models of the team copy and
        /// king war views are hidden here and shown again in HandleBeforeCloseView.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (Singleton<FlowerLogView>.Instance.gameObject != null)
            {
                Singleton<FlowerLogView>.Instance.CloseView();
            }

            Singleton<FlowerControl>.Instance.request8();

            showRoleInfo();

            showBottom();

            Singleton<TeamCopyMatchView>.Instance.ShowModel(false, 0);
            Singleton<KingWarTop3View>.Instance.SetModeVisible(false);
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<TeamCopyMatchView>.Instance.ShowModel(true, 3);
            Singleton<KingWarTop3View>.Instance.SetModeVisible(true);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<FlowerMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<FlowerMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Both models feed this one handler, so the sender decides which codes apply. FlowerMode
        /// code 8 redraws the history, and codes 1 and 4 redraw the target panel. A goods update
        /// redraws the bottom rows so the bag counts stay current.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<FlowerMode>.Instance)
            {
                if (code == Singleton<FlowerMode>.Instance.UPDATE_CODE_8)
                {
                    showGlobalHistory();
                }
                else if (code == Singleton<FlowerMode>.Instance.UPDATE_CODE_1)
                {
                    showRoleInfo();

                }
               else if (code == Singleton<FlowerMode>.Instance.UPDATE_CODE_4)
                {
                    showRoleInfo();
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    showBottom();
                }
            }
        }

        #region 资源信息

        private void onRankClick(GameObject go)
        {
            Singleton<TopListView>.Instance.OpenView(5, false);
        }

        /// <summary>
        /// Closes this window before opening the log view; HandleAfterOpenView closes the log view
        /// in the same way.
        /// </summary>
        private void onMyFlowerClick(GameObject go)
        {
            CloseView();
            Singleton<FlowerLogView>.Instance.OpenView();
        }

        #endregion

        /// <summary>
        /// Reads TargetFlowerInfo from FlowerMode without a null check, so that info must already
        /// be set when this runs.
        /// </summary>
        private void showRoleInfo()
        {
            FlowerRoleFlowerInfoMsg_52_4 info = Singleton<FlowerMode>.Instance.TargetFlowerInfo;
            txtName.text = info.name;
            txtFlowerNum.text = info.flower.ToString();
            setHeadIcon(spHead, info.job);
        }

        /// <summary>
        /// Shared by the target panel and every history slot: the atlas is always CommonIcon, and
        /// RoleMode picks the sprite from the job.
        /// </summary>
        private void setHeadIcon(UISprite spHead, byte job)
        {
            spHead.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            spHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(job);
        }

        /// <summary>
        /// Fills the history slots in list order. With two entries, slots 0 and 1 are filled and
        /// shown, slot 2 is hidden, and the loop stops there.
        /// </summary>
        private void showGlobalHistory()
        {
            List<PCustomDataType.PFlowerGlobal> flowerHistroy = Singleton<FlowerMode>.Instance.GlobalFlowerHistory.list;
            for (int i = 0; i < historyGos.Length; i++)
            {
                if (i >= flowerHistroy.Count)
                {
                    historyGos[i].SetActive(false);
                    break;
                }

                historyGos[i].SetActive(true);

                UILabel txt_name = NGUITools.FindInChild<UILabel>(historyGos[i], "name");
                UILabel txt_target = NGUITools.FindInChild<UILabel>(historyGos[i], "target");
                UILabel txt_desc = NGUITools.FindInChild<UILabel>(historyGos[i], "desc");
                UILabel txt_time = NGUITools.FindInChild<UILabel>(historyGos[i], "time");
                UILabel txt_num = NGUITools.FindInChild<UILabel>(historyGos[i], "num");
                UISprite spHead = NGUITools.FindInChild<UISprite>(historyGos[i], "headicon");

                txt_name.text = flowerHistroy[i].sender.name;
                txt_target.text = flowerHistroy[i].receiver.name;
                txt_desc.text = LanguageManager.GetWord("FlowerView_300");
                SysItemVo sysItemVo = Singleton<FlowerMode>.Instance.getSysFlowerByType((FlowerType)flowerHistroy[i].type);
                // The count is appended only when more than one was given: num 3 shows the item
                // name followed by X3, while num 1 shows just the name. Both are coloured by
                // sysItemVo.color.
                txt_num.text = ColorUtils.GetEquipColor(sysItemVo.color, sysItemVo.name + (flowerHistroy[i].num > 1 ? " X" + flowerHistroy[i].num : string.Empty));
                txt_time.text = TimeUtil.GetElapesdTimeDesc(flowerHistroy[i].presentTime);
                setHeadIcon(spHead, flowerHistroy[i].sender.job);
            }
        }

        /// <summary>
        /// Rebuilds rows bottom/1 to bottom/3. The row index is also the FlowerType, which
        /// FlowerMode.FlowerDic maps to an item id.
        /// </summary>
        private void showBottom()
        {
            GameObject go;
            UILabel txt_title, txt_you_value, txt_target_value, txt_left;
            Button btn_present;

            uint goodsId = 0;
            for (int i = 1; i <= 3; i++)
            {
                go = FindChild("bottom/" + i);
                txt_title = NGUITools.FindInChild<UILabel>(go, "txt/title");
                txt_you_value = NGUITools.FindInChild<UILabel>(go, "txt/you_value");
                txt_target_value = NGUITools.FindInChild<UILabel>(go, "txt/target_value");
                txt_left = NGUITools.FindInChild<UILabel>(go, "txt/left");
                btn_present = NGUITools.FindInChild<Button>(go, "btn_ok");

                goodsId = FlowerMode.FlowerDic[(FlowerType)i];

                SysItemVo sysGoodsVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                txt_title.text = sysGoodsVo.name;

                int value = Singleton<FlowerMode>.Instance.getFlowerCharmValue(goodsId);
                txt_you_value.text = string.Format("[5e4641]{0}[-]", LanguageManager.GetWord("FlowerView_400")) + string.Format("[1aba00]{0}[-]", "+" + value);

                // When KingWarMode reports double charm for the target, the same value is appended
                // in brackets, so +10 becomes +10（+10）.
                if (Singleton<KingWarMode>.Instance.isDoubleCharm(roleId))
                {//双倍时
                    txt_you_value.text += string.Format("[1aba00]{0}[-]", string.Format("（+{0}）", value));
                }

                // The same charm lookup called with true gives the value shown on the target's
                // line.
                txt_target_value.text = string.Format("[5e4641]{0}[-]", LanguageManager.GetWord("FlowerView_500")) + string.Format("[1aba00]{0}[-]", "+" + Singleton<FlowerMode>.Instance.getFlowerCharmValue(goodsId, true));

                int cou = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
                // The bag count is green when at least one is held and red when none is.
                txt_left.text = ColorConst.Color4Text(LanguageManager.GetWord("FlowerView_700")) + string.Format(cou > 0 ? "[1aba00]{0}[-]" : "[ee0001]{0}[-]", cou);

                // Assigning replaces the handler instead of adding one, so redrawing on every
                // goods update does not stack handlers.
                btn_present.onClick = onPresentClick;
            }
        }

        private void onPresentClick(GameObject go)
        {
            // The button's parent is named 1, 2 or 3, so parsing that name gives the flower type
            // used for the item and price lookups.
            sendFlowerType = byte.Parse(go.transform.parent.name);
            uint goodsId = FlowerMode.FlowerDic[(FlowerType)sendFlowerType];

            SysItemVo sysFlower = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);

            // Runs once the payment source is settled. Type 1 always sends at once. Higher types
            // send directly when NotTips is set; otherwise they show the popup titled with the
            // flower and target names.
            System.Action func = () =>
            {
                say = string.Empty;
                if (sendFlowerType > 1)
                {
                    if (Singleton<FlowerMode>.Instance.NotTips)
                    {
                        sendFlower();
                    }
                    else
                    {
                        NGUITools.FindInChild<UILabel>(SendAlertGo, "title").text = string.Format(LanguageManager.GetWord("FlowerView_800"), sysFlower.name, Singleton<FlowerMode>.Instance.TargetFlowerInfo.name);
                        SendAlertGo.SetActive(true);
                    }
                }
                else
                {
                    sendFlower();
                }
            };

            // With none in the bag, the player is asked to pay the flower's diamond price. Only
            // confirming runs func, with useGoods false, and declining sends nothing.
            bool hasGoods = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId) > 0;
            if (!hasGoods)
            {//背包里没有该道具
                uint price = Singleton<FlowerMode>.Instance.getFlowerPrice((FlowerType)sendFlowerType);
                string desc = string.Empty;
                desc = string.Format(LanguageManager.GetWord("FlowerView_1100"), price);

                ConfirmMgr.Instance.ShowSelectOneAlert2(desc, "Flower_send_by_diam", () =>
                {
                    useGoods = false;
                    func();
                }, string.Empty, null, string.Empty);
            }
            else
            {
                useGoods = true;
                func();
            }
        }

        /// <summary>
        /// Stores the popup's tick into FlowerMode first, then sends the gift using the fields set
        /// by the click path.
        /// </summary>
        private void sendFlower()
        {
            if (ckb_danxuan_gou.value)
            {
                Singleton<FlowerMode>.Instance.NotTips = true;
            }
            Singleton<FlowerControl>.Instance.request3(roleId, useGoods, sendFlowerType, say);
        }

        private void goToVip()
        {
            Singleton<VIPView>.Instance.OpenView(0u);
            CloseView();
        }

        /// <summary>
        /// Removes newlines from the typed message and filters it through ChatView before sending,
        /// then hides the popup.
        /// </summary>
        private void onAlertSendClick(GameObject go)
        {
            say = txtSay.value;
            say = say.Replace("\n", string.Empty);
            say = Singleton<ChatView>.Instance.FilterContent(say);
            sendFlower();
            SendAlertGo.SetActive(false);
        }
    }
}
