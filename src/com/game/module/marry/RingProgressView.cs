/*
 * Shows the current step of a five-step guide, whose step number is RingProgressMode.nowID and
 * whose config row is SysLove_guide. Init finds the child objects, hides steps two to five and
 * prepares three required-item slots under step one. HandleAfterOpenView fills those slots for
 * step one and places the buttons and the reward item. Update runs every frame: it shows the panel
 * for nowID and chooses Next, Go or Get from the mode's state, and it refreshes the step text
 * about once a second. Mode notifications reload the config row and the reward, and each button
 * either claims the step through RingProgressControl or sends the player toward the step's goal.
 */
using UnityEngine;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.vo;
using Assets.Scripts.com.game.consts;
using com.game.data;
using System.Collections.Generic;
using com.game.module.Guide;
using com.game.module.Task;
using com.game.autoroad;
using com.game.Public.Message;
using PCustomDataType;

/** @RingProgressView: 爱情之路进度展示界面
 */
namespace com.game.module.marry {
    public class RingProgressView : BaseView<RingProgressView> {
        ItemContainer Item1;
        Button btn_next;
        Button btn_get;
        Button btn_close;
        /// <summary>
        /// Filled in Init with exactly three slots, which InitNeedItem pairs by index with the
        /// entries in needs.
        /// </summary>
        List<ItemContainer> NeedGoods = new List<ItemContainer>();
        UIGrid NeedGoodsObj;
        /// <summary>
        /// Key/value pairs copied from info.need. InitNeedItem reads needs[i] for every slot, so it
        /// needs at least three entries when it runs.
        /// </summary>
        List<PKeyValue> needs = new List<PKeyValue>();
        List<PKeyValue> reward = new List<PKeyValue>();
        public GameObject ViewObj;
        TweenScale tsc;
        TweenPosition tpo;
        TweenPlay tpl;
        Button btn_Go;
        UILabel Go_Label;

        GameObject ShowDesc;

        GameObject FirstTask;
        GameObject SecondTask;
        GameObject ThirdTask;
        GameObject FourthTask;
        GameObject FifthTask;

        /// <summary>
        /// Config row for the current nowID. It is reloaded in HandleAfterOpenView, DataUpdated and
        /// RestInfo, and SetReward reads it.
        /// </summary>
        SysLove_guide info;
        /// <summary>
        /// Optional parent panel set by OpenView(UIPanel). When present, Init reparents this view
        /// under it.
        /// </summary>
        UIPanel panel;
        /// <summary>
        /// Passed as tpl.onFinished by SetTweenInfo2, and each call to that method appends another
        /// close delegate to it.
        /// </summary>
        List<EventDelegate> CallBackEve=new List<EventDelegate>();

        public override string url {
            get { return "UI/Marry/RingProgressView.assetbundle"; }
        }
        public override ViewLayer layerType {
            get { return ViewLayer.NoneLayer; }
        }
        public override bool isDestroy {
            get { return true; }
        }

        protected override bool IsNeedGC {
            get { return true; }
        }

        /// <summary>
        /// After the base cleanup, clears the main texture on the material of the atlas used by the
        /// title sprite.
        /// </summary>
        protected override void GC() {
            base.GC();
            var ButtomObj = FindInChild<UISprite>("view/title/jh_biaoti_left").atlas;
            ButtomObj.spriteMaterial.SetTexture("_MainTex",null);
        }

        public override int panelID {
            get { return 301; }
        }

        public override bool IsShowMoney {
			get { return true; }
		}

        /// <summary>
        /// When a parent panel was given, the view is reset to an identity transform under it and
        /// its depth is set one above the parent's, so it draws on top. Step one keeps its prefab
        /// visibility and steps two to five start hidden; Update later sets all five every frame.
        /// </summary>
        protected override void Init() {
            if (panel != null) {
                this.gameObject.transform.parent = panel.transform;
                this.gameObject.transform.localPosition = Vector3.zero;
                this.gameObject.transform.localRotation = Quaternion.identity;
                this.gameObject.transform.localScale = Vector3.one;
                gameObject.GetComponent<UIPanel>().depth = panel.depth + 1;
            }
            FirstTask = FindChild("view/First");

            SecondTask = FindChild("view/Second");

            SecondTask.SetActive(false);
            ThirdTask = FindChild("view/Third");
            ThirdTask.SetActive(false);
            FourthTask = FindChild("view/Fourth");
            FourthTask.SetActive(false);
            FifthTask = FindChild("view/Fifth");
            FifthTask.SetActive(false);

            // The slot grid is looked up under the step-one object, so required items only appear
            // while step one is shown.
            NeedGoodsObj = NGUITools.FindInChild<UIGrid>(FirstTask, "NeedGoods");
            ViewObj = FindChild("view");
            Item1 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("view/Item1"));
            Item1.initContainer();

            btn_Go = FindInChild<Button>("view/btn_Go");
            btn_Go.onClick = OnBtnGoClick;
            Go_Label = NGUITools.FindInChild<UILabel>(btn_Go.gameObject, "label");

            btn_get = FindInChild<Button>("view/btn_Get");
            btn_get.onClick = OnBtnGetClick;
            btn_next = FindInChild<Button>("view/btn_Next");
            btn_next.onClick = OnBtnNextClick;
            btn_close = FindInChild<Button>("view/btn_close");
            ShowDesc = FindChild("view/Showdesc");

            btn_close.onClick = (GameObject e) => {
                CloseTheView();
            };
            NeedGoods.Clear();
            // Expects grid children named "0", "1" and "2"; AddMissingComponent adds an
            // ItemContainer only where the child lacks one.
            for (int i = 0; i < 3; i++) {
                ItemContainer tempItem = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(NeedGoodsObj.gameObject,i.ToString()));
                tempItem.initContainer();
                NeedGoods.Add(tempItem);
            }
        }


        /// <summary>
        /// Clears the red-point flag as soon as the view is open. Step one gets its own button
        /// positions and its required items. Later steps use other positions, which SetViewInfo
        /// then overrides.
        /// </summary>
        protected override void HandleAfterOpenView() {

            Singleton<RingProgressMode>.Instance.isShowRedPoint = false;

            info = BaseDataMgr.instance.GetDataById<SysLove_guide>(Singleton<RingProgressMode>.Instance.nowID);
            if (Singleton<RingProgressMode>.Instance.nowID == 1) {
                btn_get.transform.localPosition = new Vector3(245, -160, 0);
                btn_next.transform.localPosition = new Vector3(245, -160, 0);

                foreach (uint[] temp in info.need) {
                    PKeyValue npckey = new PKeyValue();
                    npckey.key = temp[0];
                    npckey.val = temp[1];
                    needs.Add(npckey);
                }
                InitNeedItem();

            }
            else {
                btn_get.transform.localPosition = new Vector3(252, -170, 0);
                btn_next.transform.localPosition = new Vector3(309, -170, 0);

                btn_Go.transform.localPosition = new Vector3(154, -170, 0);
            }
            SetViewInfo();
            SetReward();
            // Players at level 5 or below are moved on automatically after 15 seconds.
            if (MeVo.instance.Level <= 5) {
                vp_Timer.In(15, RingProgressViewTimerEvent);
            }
           
        }

        /// <summary>
        /// Closes the guide's main view, starts automatic task pathing and closes the guide overlay
        /// if it is open.
        /// </summary>
        private void RingProgressViewTimerEvent() {
            Singleton<RingProgressMainView>.Instance.CloseTheView();
            Singleton<com.game.module.Task.TaskModel>.Instance.AutoFindTask();
            if (Singleton<GuideView>.Instance.IsOpened)
            {
                Singleton<GuideView>.Instance.CloseView();
            }
        }

        protected override void HandleBeforeCloseView() {
            // Cancels the pending auto-advance timer by name before the view closes.
            vp_Timer.CancelAll("RingProgressViewTimerEvent");
            CloseTheView();
        }

        /// <summary>
        /// The panel must be stored before base.OpenView so that Init can see it and reparent.
        /// </summary>
        public void OpenView(UIPanel panel) {
            this.panel = panel;
            base.OpenView();
        }

        public void OpenTheView() {
            base.OpenView();
        }

        public void CloseTheView() {
        }

        /// <summary>
        /// NGUI color markup: 1 gives "(1/1)" in blue, while 0 and every other value give "(0/1)"
        /// in red.
        /// </summary>
        private string GetNum(byte num) {
            if (num == 0) {
               return "[ee0001](0/1)[-]";
            }
            else if (num == 1) {
                return "[4958c5](1/1)[-]";
            }
            else {
               return "[ee0001](0/1)[-]";
            }
        }

        /// <summary>
        /// Step one returns at once, so its label and buttons are left alone. For steps two to
        /// five, the message is the step's localized prefix followed by GetNum(state). For example,
        /// nowID 3 with state 1 gives the RingProgressView_300 text plus a blue "(1/1)". An id
        /// outside 1 to 5 changes no text but still moves the buttons.
        /// </summary>
        public void SetViewInfo()
        {
            if (Singleton<RingProgressMode>.Instance.nowID == 1)
            {
                return;
            }

            if (Singleton<RingProgressMode>.Instance.nowID == 2)
            {
                UILabel message = NGUITools.FindInChild<UILabel>(SecondTask, "message");
                message.text = LanguageManager.GetWord("RingProgressView_100") + GetNum(Singleton<RingProgressMode>.Instance.state);
                Go_Label.text = LanguageManager.GetWord("RingProgressView_200");
            }
            else if (Singleton<RingProgressMode>.Instance.nowID == 3)
            {
                UILabel message = NGUITools.FindInChild<UILabel>(ThirdTask, "message");
                message.text = LanguageManager.GetWord("RingProgressView_300") + GetNum(Singleton<RingProgressMode>.Instance.state);
                Go_Label.text = LanguageManager.GetWord("RingProgressView_400");
            }
            else if (Singleton<RingProgressMode>.Instance.nowID == 4)
            {
                UILabel message = NGUITools.FindInChild<UILabel>(FourthTask, "message");
                message.text = LanguageManager.GetWord("RingProgressView_500") + GetNum(Singleton<RingProgressMode>.Instance.state);
                Go_Label.text = LanguageManager.GetWord("RingProgressView_600");
            }
            else if (Singleton<RingProgressMode>.Instance.nowID == 5)
            {
                UILabel message = NGUITools.FindInChild<UILabel>(FifthTask, "message");
                message.text = LanguageManager.GetWord("RingProgressView_700") + GetNum(Singleton<RingProgressMode>.Instance.state);
                Go_Label.text = LanguageManager.GetWord("RingProgressView_800");

            }
            // These positions replace the ones set in HandleAfterOpenView for steps other than
            // one, because this method runs after them, so Get ends at x 241 and not 252.
            btn_get.transform.localPosition = new Vector3(241, -170, 0);
            btn_next.transform.localPosition = new Vector3(309, -170, 0);

            btn_Go.transform.localPosition = new Vector3(154, -170, 0);

        }

        /// <summary>
        /// Starts at 0, so the first Update refreshes at once. Each refresh then sets it one second
        /// ahead, which limits SetViewInfo to about once per second.
        /// </summary>
        private float nextShowTipsTime = 0; //下次刷新的时间
        public override void Update() {
            if (Time.time - nextShowTipsTime >= 0) {
                nextShowTipsTime = Time.time + 1f;
                SetViewInfo();
            }
            // Exactly one step panel is active when nowID is in 1 to 5; any other id hides them
            // all.
            FirstTask.SetActive(Singleton<RingProgressMode>.Instance.nowID == 1);
            SecondTask.SetActive(Singleton<RingProgressMode>.Instance.nowID == 2);
            ThirdTask.SetActive(Singleton<RingProgressMode>.Instance.nowID == 3);
            FourthTask.SetActive(Singleton<RingProgressMode>.Instance.nowID == 4);
            FifthTask.SetActive(Singleton<RingProgressMode>.Instance.nowID == 5);

            // State 0 shows Next, and shows Go on every step but one. State 1 shows only Get. Any
            // other state hides all three buttons.
            btn_next.SetActive(Singleton<RingProgressMode>.Instance.state == 0);
            btn_Go.SetActive(Singleton<RingProgressMode>.Instance.state == 0 && !(Singleton<RingProgressMode>.Instance.nowID == 1));
            btn_get.SetActive(Singleton<RingProgressMode>.Instance.state == 1);
        }

        public void isTaskFinish(byte tyoe) {
        }

        /// <summary>
        /// Reward rows are indexed by job minus one, so job 1 reads row 0, where [0] is the item id
        /// and [1] the count. A count of 1 or less shows no number. A nowID of 0 closes the guide's
        /// main view instead.
        /// </summary>
        public void SetReward() {
            if (Singleton<RingProgressMode>.Instance.nowID != 0) {
                Item1.setGoods(info.reward[MeVo.instance.job-1][0], 0, true);
                Item1.updateGoodsSprite(true);
                var numLabel = Item1.FindInChild<UILabel>("num");
                if (info.reward[MeVo.instance.job - 1][1] > 1) {
                    numLabel.text = info.reward[MeVo.instance.job - 1][1].ToString();
                }
                else {
                    numLabel.text = string.Empty;
                }
                
            }
            else {
                Singleton<RingProgressMainView>.Instance.CloseTheView();
            }

        }

        /// <summary>
        /// Must stay paired with CancelUpdateHandler so the mode event does not keep calling a
        /// closed view.
        /// </summary>
        public override void RegisterUpdateHandler() {
            Singleton<RingProgressMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler() {
            Singleton<RingProgressMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code) {
            // Reloaded before the sender check, so info follows nowID on every notification, not
            // only on ring-info updates.
            info = BaseDataMgr.instance.GetDataById<SysLove_guide>(Singleton<RingProgressMode>.Instance.nowID);
           
            if (sender == Singleton<RingProgressMode>.Instance && code == Singleton<RingProgressMode>.Instance.UPDATE_RING_INFO) {
                if (this.gameObject != null) {
                    RestInfo();
                    SetReward();
                }
            }
        }

        /// <summary>
        /// Only step one has required items. Their entries are appended to needs, but the slot
        /// visuals are redrawn only when InitNeedItem runs.
        /// </summary>
        private void RestInfo() {
            if (Singleton<RingProgressMode>.Instance.nowID ==1) {
                info = BaseDataMgr.instance.GetDataById<SysLove_guide>(Singleton<RingProgressMode>.Instance.nowID);
                foreach (uint[] temp in info.need)
                {
                    PKeyValue npckey = new PKeyValue();
                    npckey.key = temp[0];
                    npckey.val = temp[1];
                    needs.Add(npckey);
                }
            }
        }

        /// <summary>
        /// Opening animation: over 0.25 seconds, scale goes from 0.02 to 1 and position moves from
        /// (-245, 125) to the origin, played once.
        /// </summary>
        private void SetTweenInfo(TweenScale tsc, TweenPosition tpo, TweenPlay tpl) {
            tsc.from = new Vector3(0.02f, 0.02f, 0.02f);
            tsc.to = new Vector3(1f, 1f, 1f);
            tpo.from = new Vector3(-245, 125, 0);
            tpo.to = new Vector3(0, 0, 0);
            tsc.duration = 0.25f;
            tpo.duration = 0.25f;
            tpo.style = UITweener.Style.Once;
            tsc.style = UITweener.Style.Once;
            tpl.style = UITweener.Style.Once;
            tpl.PlayForward();
        }

        /// <summary>
        /// The reverse of SetTweenInfo. When the tween finishes, the callback list closes the view.
        /// </summary>
        private void SetTweenInfo2(TweenScale tsc, TweenPosition tpo, TweenPlay tpl) {
            EventDelegate eve = new EventDelegate(() => {
                CloseView();
            });
            CallBackEve.Add(eve);
            tsc.from = new Vector3(1, 1, 1);
            tsc.to = new Vector3(0.02f, 0.02f, 0.02f);
            tpo.from = new Vector3(0, 0, 0);
            tpo.to = new Vector3(-245, 125, 0);
            tsc.duration = 0.25f;
            tpo.duration = 0.25f;
            tpo.style = UITweener.Style.Once;
            tsc.style = UITweener.Style.Once;
            tpl.style = UITweener.Style.Once;
            tpl.PlayForward();
            tpl.onFinished = CallBackEve;
        }

        /// <summary>
        /// Each slot shows needs[i].key as its item. Icon and background turn gray when the bag
        /// holds none of that item; for example, a zero count for needs[1].key grays only slot 1.
        /// </summary>
        public void InitNeedItem() {
            for (int i = 0; i < NeedGoods.Count; i++) {
                UISprite icon = NGUITools.FindInChild<UISprite>(NeedGoods[i].gameObject, "icon");
                UISprite dibg = NGUITools.FindInChild<UISprite>(NeedGoods[i].gameObject, "effect_background");
                NeedGoods[i].setGoods(needs[i].key, 0, true);
                NeedGoods[i].updateGoodsSprite(true);
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(needs[i].key) == 0) {
                    icon.IsGray = true;
                    dibg.IsGray = true;
                }
                else {
                    icon.IsGray = false;
                    dibg.IsGray = false;
                }
            }
        }

        /// <summary>
        /// Records the step in ClickID and then asks RingProgressControl to claim the reward for
        /// that same step.
        /// </summary>
        private void OnBtnGetClick(GameObject go) {
            Singleton<RingProgressMode>.Instance.ClickID = Singleton<RingProgressMode>.Instance.nowID;
            Singleton<RingProgressControl>.Instance.GetTaskRing(Singleton<RingProgressMode>.Instance.nowID);
        }

        /// <summary>
        /// Closes the guide's main view and hands control to automatic task pathing.
        /// </summary>
        private void OnBtnNextClick(GameObject go) {
            Singleton<RingProgressMainView>.Instance.CloseTheView();
            Singleton<TaskModel>.Instance.AutoFindTask();
        }

        /// <summary>
        /// Steps two and three open the friend view once feature 200 passes its open check; step
        /// three sets isOpenFriendToggle before that check, so the flag stays set even when the
        /// check fails. Step four opens guide 110, or shows the level required by SysGuideLimitVo
        /// 110. Step five closes the main view and paths to NPC 102013.
        /// </summary>
        private void OnBtnGoClick(GameObject go) {
            if (Singleton<RingProgressMode>.Instance.nowID == 2 || Singleton<RingProgressMode>.Instance.nowID == 3)
            {
                if (Singleton<RingProgressMode>.Instance.nowID == 3) {
                    Singleton<RingProgressMode>.Instance.isOpenFriendToggle = true; 
                }
                if (OpenLevelLimitManager.CheckOpenState(200, true) == false)
                {
                    return;
                }
                Singleton<Com.Game.Module.Friend.FriendView>.Instance.OpenView();
            }
            else if (Singleton<RingProgressMode>.Instance.nowID == 4)
            {
                if (OpenLevelLimitManager.CheckOpenState(110))
                {
                    UIGuideConst.openByUIGuideID(110);
                }
                else
                {
                    var limitvo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(110);
                    MessageManager.ShowError(LanguageManager.GetWord("RingProgressView_900") + limitvo.lvl + LanguageManager.GetWord("RingProgressView_1000"));
                }
            }
            else if (Singleton<RingProgressMode>.Instance.nowID == 5) {
                Singleton<RingProgressMainView>.Instance.CloseTheView();
                AutoRoad.intance.MoveToNpc(102013, false);
            }
        }
    }

}
