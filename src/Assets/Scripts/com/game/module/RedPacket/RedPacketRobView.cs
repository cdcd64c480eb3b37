/*
 * Runs the popup for one received red packet. OpenView(_data) stores the packet and opens the
 * view; Init looks up the widgets and asks RedPacketControl for page 1 of the claim list;
 * HandleAfterOpenView fills the left panel and picks between its rob and alert parts. The claim
 * list is drawn by ShowEveryOneLucky, which rebuilds the grid from
 * RedPacketMode.EveryOneLuckyData, and bless words refresh through DataUpdated.
 * RedPacketMode.isShowRobBtn is shared with RedPacketItem: while it is false the rob and flower
 * buttons stay hidden, and closing the view sets it back to true.
 */
using Assets.Scripts.com.game.module.Flower;
using com.game.consts;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Utils;
using Proto;
using UnityEngine;
using XLua;
namespace Assets.Scripts.com.game.module.RedPacket
{
    class RedPacketRobView : BaseView<RedPacketRobView>
    {
        //left
        private UISprite headSp;

        private GameObject leftGo;
        private GameObject robGo;
        private GameObject alertGo;

        private UILabel txtName;
        private UILabel txtDesc;
        private UILabel txtContent;
        private UIWidgetContainer seeOther1;

        private Button btnRob;//抢红包按钮 开启状态
        
        private UILabel txtTitle;
        private UILabel txtContent2;
        private UILabel txtMoney;
        private UILabel txtOver;
        private UIWidgetContainer seeOther2;
        private Button btnFlower;
        private UISprite diam_icon;

        /// <summary>
        /// Row template for the claim list; rows needed beyond the grid's current children are
        /// cloned from it.
        /// </summary>
        private GameObject robGridItemTemplate;        // Grid Cell
        private UILabel robtxtNum;                      //抢到钻石数量
        private UILabel robtxtMoney;                     //抢到红包数量
        private UISprite MoneyIcon;                      //抢到红包类型
        private UIScrollView robScrollView;
        private UIGrid robGrid;
        /// <summary>
        /// The load-more cell, named z; row filling skips it, and it is shown only while more pages
        /// remain.
        /// </summary>
        private GameObject robAddMore;

        private UISprite robbg;
        public override string url
        {
            get
            {
                return "UI/RedPacket/RedPacketRobView.assetbundle";
            }
        }
        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        //right                                   //

        private uint PacketID;  //当前打开的红包ID

        private GameObject rightGo;

        private GameObject gridItemTemplate;        // Grid Cell

        private UILabel txtTotalMoney;
        private UILabel txtLeftCount;
        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject addMore;
        private TweenPosition twR;
        private TweenPosition twL;

        private TweenScale tws;

        /// <summary>
        /// The received packet on display; it is set only by OpenView(_data), which has to run
        /// before the view opens.
        /// </summary>
        private PCustomDataType.PRecvRedPacket data;

        [GenCodeIgnore]
        [DoNotToLua]
        public RedPacketRobView()
        {

        }
        protected override void Init()
        {

            //close button
            FindInChild<Button>("left/btn_close").onClick = delegate (GameObject go)
            {
                CloseView();
            };

            robGo = FindChild("left/rob");
            alertGo = FindChild("left/alert");
            rightGo = FindChild("right");
            leftGo = FindChild("left"); ;
            headSp = FindInChild<UISprite>("left/head");
            txtName = FindInChild<UILabel>("left/rob/name");
            txtDesc = FindInChild<UILabel>("left/rob/desc");
            txtContent = FindInChild<UILabel>("left/rob/content");
            seeOther1 = FindInChild<UIWidgetContainer>("left/rob/seeOther");


            btnRob = FindInChild<Button>("left/rob/btn_action");


            txtTitle = FindInChild<UILabel>("left/alert/title");
            seeOther2 = FindInChild<UIWidgetContainer>("left/alert/seeOther");
            txtContent2 = FindInChild<UILabel>("left/alert/content");
            txtMoney = FindInChild<UILabel>("left/alert/num");
            txtOver = FindInChild<UILabel>("left/alert/over");
            NGUITools.SetActive(txtOver, false);
            diam_icon = FindInChild<UISprite>("left/alert/icon");

            btnFlower = FindInChild<Button>("left/alert/btn_flower");


            robtxtNum = FindInChild<UILabel>("left/num");
            robtxtMoney = FindInChild<UILabel>("left/money");
            MoneyIcon = NGUITools.FindInChild<UISprite>(robtxtMoney.gameObject, "icon");
            robScrollView = FindInChild<UIScrollView>("left/ScrollView");
            robGrid = FindInChild<UIGrid>("left/ScrollView/Grid");
            // Name sorting keeps rows named with zero-padded indexes such as 0003 ahead of the
            // load-more cell named z.
            robGrid.sorted = true;

            robGridItemTemplate = FindChild("left/ScrollView/Grid/0");
            robAddMore = FindChild("left/ScrollView/Grid/z");
            robAddMore.GetComponent<UIWidgetContainer>().onClick = AddMore;


            txtTotalMoney = FindInChild<UILabel>("right/money");
            txtLeftCount = FindInChild<UILabel>("right/num");
            scrollView = FindInChild<UIScrollView>("right/ScrollView");
            grid = FindInChild<UIGrid>("right/ScrollView/Grid");
            grid.sorted = true;

            gridItemTemplate = FindChild("right/ScrollView/Grid/0");
            addMore = FindChild("right/ScrollView/Grid/z");

            twL = leftGo.GetComponent<TweenPosition>();

            twR = rightGo.GetComponent<TweenPosition>();

            tws = leftGo.GetComponent<TweenScale>();



            btnRob.onClick = onRobClick;
            btnFlower.onClick = onFlowerClick;


            // Reads data.packetId, so data must already be set when Init runs; OpenView(_data)
            // assigns it before calling OpenView().
            Singleton<RedPacketControl>.Instance.request6(data.packetId, 1);//一打开就请求下数据

        }

        protected override void HandleAfterOpenView()
        {
            leftGo.SetActive(true);
            rightGo.SetActive(false);
            // showRedPacketInfo ends in showRobResult, which forces the alert part on; the
            // rob/alert toggle below runs after it and sets the final state.
            showRedPacketInfo();


            //头像
            headSp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            headSp.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(data.job);
            headSp.GetComponent<UIWidgetContainer>().onClick = onNameClick;

            // Only recvState 1 shows the rob part with its button; every other state shows the
            // alert part with the claimed amount or the grabbed-out label.
            var isRob = data.recvState == 1;//可领取红包
            robGo.SetActive(isRob);
            alertGo.SetActive(!isRob);


            // RedPacketItem clears isShowRobBtn before requesting a sent packet's state;
            // showEveryOneLucky applies the same flag to the flower button again when the list is
            // drawn.
            if (!Singleton<RedPacketMode>.Instance.isShowRobBtn)
            {
                btnRob.SetActive(false);
                btnFlower.SetActive(false);
            }
            else
            {
                btnRob.SetActive(true);
                btnFlower.SetActive(true);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Restores the default, so the next open from a received packet shows its buttons
            // again.
            Singleton<RedPacketMode>.Instance.isShowRobBtn = true;
        }
        public override void RegisterUpdateHandler()
        {
            Singleton<RedPacketMode>.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<RedPacketMode>.Instance.dataUpdated -= DataUpdated;
        }
        public override void DataUpdated(object sender, int code)
        {

            // Only RedPacketMode's UPDATE_CODE_5 is handled; other codes and other senders are
            // ignored.
            if (sender == Singleton<RedPacketMode>.Instance)
            {
                if (code == Singleton<RedPacketMode>.Instance.UPDATE_CODE_5) //红包祝福语
                {
                    showBlessWords();
                }

            }
        }
        private void onRobClick(GameObject go)
        {
            if (data != null)
            {
                // Claims the packet, then requests page 1 of the claim list again.
                Singleton<RedPacketControl>.Instance.request9(data.packetId);
                Singleton<RedPacketControl>.Instance.request6(data.packetId, 1);
            }
        }


        private void onFlowerClick(GameObject go)
        {
            // The popup closes only when FlowerView's OpenView returns true for the sender's role.
            if (Singleton<FlowerView>.Instance.OpenView(data.roleId))
            {
                CloseView();
            }



        }

        /// <summary>
        /// data is stored before the base OpenView, so Init and HandleAfterOpenView can read it.
        /// </summary>
        public void OpenView(PCustomDataType.PRecvRedPacket _data)
        {
            data = _data;
            OpenView();
        }



        public void ShowTweenScale()
        {

            if (this.gameObject == null)
            {
                return;
            }
            HandleAfterOpenView();
        }
        /// <summary>
        /// 显示红包领取详情
        /// </summary>
        private void showRedPacketInfo()
        {
            // autoResizeBoxCollider makes the clickable area follow the width of the bracketed
            // name.
            txtName.text = string.Format("【{0}】", data.name);
            txtName.autoResizeBoxCollider = true;
            txtName.GetComponent<UIWidgetContainer>().onClick = onNameClick;


            txtDesc.text = string.Format(LanguageManager.GetWord("RedPacketRobView_100"), Singleton<RedPacketMode>.Instance.GetTypeDesc(data.type));

            if (data.moneyType == 10)
            {
                MoneyIcon.spriteName = "icon_bz_1";
            }
            else if (data.moneyType == 1)
            {
                MoneyIcon.spriteName = "icon_ls_1";
            }
            else
            {
                MoneyIcon.spriteName = "icon_yb_1";
            }

            // The sender name is wrapped in an NGUI color tag and put into a localized template
            // together with the type description, and the whole text is then colored by
            // ColorConst.Color1Text.
            txtTitle.text = ColorConst.Color1Text(string.Format(LanguageManager.GetWord("RedPacketRobView_200"), "[4958c5]" + data.name + "[-]"
                , Singleton<RedPacketMode>.Instance.GetTypeDesc(data.type)));
            txtTitle.autoResizeBoxCollider = true;
            txtTitle.GetComponent<UIWidgetContainer>().onClick = onNameClick;
            showBlessWords();





            // Uses data.diam as the claimed amount: 0 shows the grabbed-out label and anything
            // else shows the number.
            showRobResult(data.packetId, data.diam);
        }
        /// <summary>
        /// 显示祝福语
        /// </summary>
        private void showBlessWords()
        {
            // Both labels get the same text from BlessWordsDic by packet id; a missing entry
            // clears them, and DataUpdated calls this again on UPDATE_CODE_5.
            if (Singleton<RedPacketMode>.Instance.BlessWordsDic.ContainsKey(data.packetId))
            {
                txtContent.text = txtContent2.text = Singleton<RedPacketMode>.Instance.BlessWordsDic[data.packetId];
            }
            else
            {
                txtContent.text = txtContent2.text = string.Empty;
            }
        }
        /// <summary>
        /// 显示领取列表
        /// </summary>
        private void showEveryOneLucky(bool Reposition = true)
        {
            // The flower button is hidden when isShowRobBtn is false or the packet type is 3, and
            // shown otherwise.
            if (Singleton<RedPacketMode>.Instance.isShowRobBtn)
            {
                if (data == null)
                    return;
                if (data.type == 3)
                {
                    btnFlower.SetActive(false);
                }
                else
                {
                    btnFlower.SetActive(true);
                }
            }
            else
            {
                btnFlower.SetActive(false);
            }

            var everyOneLuckyData = Singleton<RedPacketMode>.Instance.EveryOneLuckyData;

            // A list for a different packet leaves the grid untouched.
            if (everyOneLuckyData.packetId != data.packetId)
            {
                return;
            }

            var dic = everyOneLuckyData.list;

            // Totals of 10000 or more show whole ten-thousands, so 35000 becomes 3 plus the unit
            // word.
            if (data.money >= 10000)
            {
                robtxtMoney.text = string.Format(LanguageManager.GetWord("RedPacketRobView_300"), (data.money / 10000) + LanguageManager.GetWord("RedPacketRobView_500"));
            }
            else
            {
                robtxtMoney.text = string.Format(LanguageManager.GetWord("RedPacketRobView_300"), data.money.ToString());
            }

            robtxtNum.text = string.Format(LanguageManager.GetWord("RedPacketRobView_400"), everyOneLuckyData.recvNum, everyOneLuckyData.totalNum);

            // Every child, the load-more cell included, is hidden first; rows beyond the new list
            // length stay hidden and are reused on a later fill.
            for (int i = 0; i < robGrid.transform.childCount; i++)
            {
                robGrid.transform.GetChild(i).gameObject.SetActive(false);
            }

            GameObject go;


            int index = 0;
            // t walks the grid's children while index counts list entries: the load-more cell is
            // skipped without using up an index, and once t reaches the child count each new row
            // is cloned from the template. With three rows, z as the fourth child and five
            // entries, t 0 to 2 fill indexes 0 to 2, t 3 skips z, and t 4 and 5 clone rows for
            // indexes 3 and 4.
            for (int t = 0; index < dic.Count; t++)
            {
                if (t < robGrid.transform.childCount)
                {
                    go = robGrid.transform.GetChild(t).gameObject;
                    if (go == robAddMore)
                    {
                        continue;
                    }
                }
                else
                {
                    go = NGUITools.AddChild(robGrid.gameObject, robGridItemTemplate);
                }
                // The zero-padded name, such as 0007, keeps the sort order, and onRoleNameClick
                // parses it back into the list index.
                go.name = string.Format("{0:d4}", index);
                setGridItem(go, dic[index], index);
                index++;
            }
            // page and totalPage come from the latest list, so the cell is hidden on the last
            // page.
            robAddMore.SetActive(everyOneLuckyData.page < everyOneLuckyData.totalPage);
            if (Reposition)
            {
                robScrollView.ResetPosition();
            }

            robGrid.Reposition();

        }

        /// <summary>
        /// The data parameter is one claim entry and hides the field of the same name, so the
        /// currency icon reads this.data for the packet's moneyType.
        /// </summary>
        private void setGridItem(GameObject item, PCustomDataType.PRecvPacketRole data, int index)
        {

            item.SetActive(true);
            var tf = NGUITools.FindInChild<UILabel>(item, "time");
            var nameTf = NGUITools.FindInChild<UILabel>(item, "name");
            var txtNameTf = NGUITools.FindInChild<UILabel>(item, "num");
            var mgTf = NGUITools.FindInChild<UISprite>(item, "icon");
            var bgc = NGUITools.FindInChild<UISprite>(item, "bg");
            if (this.data.moneyType == 10)
            {
                mgTf.spriteName = "icon_bz_1";
            }
            else if (this.data.moneyType == 1)
            {
                mgTf.spriteName = "icon_ls_1";
            }
            else
            {
                mgTf.spriteName = "icon_yb_1";
            }


            // Rows alternate backgrounds: even indexes use liebiaodi1 and odd ones liebiaodi2.
            bgc.spriteName = (index % 2 == 0 ? "liebiaodi1" : "liebiaodi2");

            // The player's own entry, matched by name and not by role id, shows a fixed localized
            // word instead of the bracketed name.
            if (data.name != MeVo.instance.Name)
            {
                nameTf.text = string.Format("【{0}】", data.name);
            }
            else
            {
                nameTf.text = LanguageManager.GetWord("RedPacketRobView_600");
            }


            nameTf.autoResizeBoxCollider = true;
            nameTf.GetComponent<UIWidgetContainer>().onClick = onRoleNameClick;

            if (data.diam >= 10000)
            {
                txtNameTf.text = (data.diam / 10000) + LanguageManager.GetWord("RedPacketRobView_700");
            }
            else
            {
                txtNameTf.text = data.diam.ToString();
            }

            tf.text = TimeUtil.GetTimeYyyymmddHhmmss2(data.time);
        }
        private void onNameClick(GameObject go)
        {
            if (data == null)
            {
                return;
            }
            // Clicking the player's own name opens no menu.
            if (data.roleId == MeVo.instance.Id)
            {
                return;
            }
            Singleton<PlayerMenuView>.Instance.OpenView(data.roleId, data.name);
        }
        private void onRoleNameClick(GameObject go)
        {
            // Relies on the name label being a direct child of the row whose name is its
            // zero-padded index; the role is then read from the current EveryOneLuckyData list at
            // that index.
            var index = int.Parse(go.transform.parent.name);
            var roleId = Singleton<RedPacketMode>.Instance.EveryOneLuckyData.list[index].roleId;
            var name= Singleton<RedPacketMode>.Instance.EveryOneLuckyData.list[index].name;
            Singleton<PlayerMenuView>.Instance.OpenView(roleId, name);
        }

        private void onSeeOtherClick(GameObject go)
        {
            // If the right panel is not at its tween end position, page 1 of the list is
            // requested; otherwise the panel goes back to its start position and is hidden.
            if (this.rightGo.transform.localPosition != twR.to)
            {
                Singleton<RedPacketControl>.Instance.request6(data.packetId, 1);
            }
            else
            {
                this.rightGo.transform.localPosition = twR.from;
                this.rightGo.SetActive(false);
            }
        }


        public void ShowEveryOneLucky(RedPacketShowRoleLuckMsg_54_6 luckyData)
        {
            // Page 1 resets the scroll position; later pages keep it, so appended rows do not move
            // the view.
            var w = luckyData.page == 1;
            showEveryOneLucky(w);

        }
        public void showRobResult(uint id, uint money)
        {
            // Always switches to the alert part; HandleAfterOpenView may switch back afterwards.
            robGo.SetActive(false);
            alertGo.SetActive(true);
            // With a positive amount the amount text is set and the label and icon are shown; a
            // zero amount shows the "grabbed out" label instead.
            if (money > 0)
            {
                NGUITools.SetActive(txtOver, false);
                NGUITools.SetActive(txtMoney, true);
                txtMoney.text = money.ToString();
                NGUITools.SetActive(diam_icon, true);
            }
            else
            {
                NGUITools.SetActive(txtOver, true);
                NGUITools.SetActive(txtMoney, false);
                NGUITools.SetActive(diam_icon, false);
            }
        }
        //加载更多
        private void AddMore(GameObject obj)
        {
            // Asks for the page after the last one received for the packet held in
            // EveryOneLuckyData.
            Singleton<RedPacketControl>.Instance.request6(Singleton<RedPacketMode>.Instance.EveryOneLuckyData.packetId,
                (byte)(Singleton<RedPacketMode>.Instance.EveryOneLuckyData.page + 1));
        }
    }
}
