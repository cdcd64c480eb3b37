/*
 * Runs one trump row in the experience-feeding list: a tap feeds once, and a held press feeds
 * repeatedly in growing batches. Init binds the row's GameObject and its press and click handlers,
 * and SetTrumpInfo fills the row for one trump. A press records the time and scroll position; 0.3
 * s later TryUseExp feeds through TrumpExpView.UseExp only if the press is still held and the list
 * has not scrolled. CheckUseExp sizes each batch from hold time and bag count. UseExpItem then
 * schedules either another TryUseExp while held or expUseFinished, which resets counters and
 * re-enables scrolling.
 */
namespace Com.Game.Module.Trump
{
    using Com.Game.Module.Manager;
    using com.game.Public.UICommon;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.sound;
    using com.game.vo;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    internal class TrumpExpItem
    {
        public GameObject trumpExpGameObejct;
        private TrumpVo trumpInfo;
        private GameObject trumpObj;
        public Button btnFabao;
        private UILabel labNum;
        private UILabel labName;
        private UILabel labLevel;
        private UISprite fiveIcon;
        private List<UISprite> starIcons;
        private UISlider sldExp;
        private UILabel labLevelUp;
        /// <summary>
        /// Running count of items fed during the current press, shown as "×num".
        /// </summary>
        private int num;
        /// <summary>
        /// Latest press state; TryUseExp and UseExpItem read it to decide whether to keep feeding.
        /// </summary>
        private bool isPress;
        /// <summary>
        /// Zero when idle and non-zero while a batch is being applied; click and press only start
        /// feeding while it is zero.
        /// </summary>
        private int totalExp;
        /// <summary>
        /// Scroll view position taken at press time; TryUseExp compares against it to tell a hold
        /// from a drag.
        /// </summary>
        private Vector3 lastScrollViewPosition;
        /// <summary>
        /// Time of the last press or release; CheckUseExp measures hold length from it.
        /// </summary>
        public float StartTime;
        /// <summary>
        /// Next hold time in seconds, past 9 s, at which the batch grows; it starts at 9 and moves
        /// 1.5 s later after each step.
        /// </summary>
        private float addNum = 9f;
        /// <summary>
        /// When false, every hold band forces the batch size back to 1.
        /// </summary>
        public bool useNumber = true;
        public int number = 1;
        /// <summary>
        /// Experience accumulated toward totalExp within the current batch; CheckUseExp resets it.
        /// </summary>
        private int hadAdd;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_Init;
        private static DelegateBridge __Hotfix0_initView;
        private static DelegateBridge __Hotfix0_FabaoOnPress;
        private static DelegateBridge __Hotfix0_FabaoOnClick;
        private static DelegateBridge __Hotfix0_TryUseExp;
        private static DelegateBridge __Hotfix0_CheckUseExp;
        private static DelegateBridge __Hotfix0_UseExpItem;
        private static DelegateBridge __Hotfix0_ShowLevelUpEffect;
        private static DelegateBridge __Hotfix0_expUseFinished;
        private static DelegateBridge __Hotfix0_SetTrumpInfo;
        private static DelegateBridge __Hotfix0_ShowExpInfo;

        public TrumpExpItem()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
        }

        /// <summary>
        /// A single tap feeds once, but only when no batch is in progress.
        /// </summary>
        private void FabaoOnClick(GameObject go)
        {
            DelegateBridge bridge = __Hotfix0_FabaoOnClick;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, go);
            }
            else if (this.totalExp == 0)
            {
                Singleton<TrumpExpView>.Instance.UseExp(this, this.trumpInfo);
            }
        }

        /// <summary>
        /// Fires on both press and release; a release clears isPress, which stops the repeat loop
        /// in UseExpItem and TryUseExp.
        /// </summary>
        private void FabaoOnPress(GameObject go, bool press)
        {
            DelegateBridge bridge = __Hotfix0_FabaoOnPress;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp94(this, go, press);
            }
            else
            {
                this.StartTime = Time.time;
                this.isPress = press;
                if (this.isPress && (this.totalExp == 0))
                {
                    this.lastScrollViewPosition = Singleton<TrumpExpView>.Instance.trumpScrollView.gameObject.transform.localPosition;
                    // The 0.3 s delay lets TryUseExp see whether the press was released or turned
                    // into a scroll.
                    vp_Timer.In(0.3f, new vp_Timer.Callback(this.TryUseExp), null);
                }
            }
        }

        /// <summary>
        /// Resets the per-press counters only when the count label was found, and re-enables list
        /// scrolling in every case.
        /// </summary>
        public void expUseFinished()
        {
            DelegateBridge bridge = __Hotfix0_expUseFinished;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                if (this.labNum != null)
                {
                    NGUITools.SetActive(this.labNum, false);
                    this.num = 0;
                    this.number = 1;
                    this.totalExp = 0;
                }
                Singleton<TrumpExpView>.Instance.disableTrumpScroll(false);
            }
        }

        /// <summary>
        /// Looks up child widgets by path, including star sprites stars/1 through stars/7. Handlers
        /// are added with +=, so each call adds another subscription.
        /// </summary>
        private void initView()
        {
            DelegateBridge bridge = __Hotfix0_initView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                this.trumpObj = NGUITools.FindChild(this.trumpExpGameObejct, "head");
                this.btnFabao = NGUITools.FindInChild<Button>(this.trumpExpGameObejct, string.Empty);
                this.fiveIcon = NGUITools.FindInChild<UISprite>(this.trumpExpGameObejct, "trumptype/icon");
                this.starIcons = new List<UISprite>();
                for (int i = 1; i <= 7; i++)
                {
                    UISprite item = NGUITools.FindInChild<UISprite>(this.trumpExpGameObejct, "stars/" + i);
                    this.starIcons.Add(item);
                }
                this.labName = NGUITools.FindInChild<UILabel>(this.trumpExpGameObejct, "name");
                this.labNum = NGUITools.FindInChild<UILabel>(this.trumpExpGameObejct, "num");
                this.labLevel = NGUITools.FindInChild<UILabel>(this.trumpExpGameObejct, "level/label");
                this.sldExp = NGUITools.FindInChild<UISlider>(this.trumpExpGameObejct, "exp");
                this.btnFabao.onPress += new UIWidgetContainer.BoolDelegate(this.FabaoOnPress);
                this.btnFabao.onClick += new UIWidgetContainer.VoidDelegate(this.FabaoOnClick);
            }
        }

        public void Init(GameObject obj)
        {
            DelegateBridge bridge = __Hotfix0_Init;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, obj);
            }
            else
            {
                this.trumpExpGameObejct = obj;
                this.initView();
            }
        }

        /// <summary>
        /// Sizes a batch from hold time: up to 2 s number stays as is (1 after a reset), past 2 s
        /// it is 2, and past 4.5 s it is 4. Past 9 s it grows by 1 each time the hold reaches
        /// addNum (9, 10.5, 12, …). Example: a 5 s hold with 3 items in the bag gives min(3, 4) =
        /// 3. It returns number when UseExpItem reports true, otherwise 0.
        /// </summary>
        public int CheckUseExp(int addValue, uint bagCount)
        {
            DelegateBridge bridge = __Hotfix0_CheckUseExp;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp913(this, addValue, bagCount);
            }
            int maxExp = TrumpLogic.GetMaxExp(this.trumpInfo.pTrump.level);
            this.totalExp = addValue;
            if ((Time.time - this.StartTime) > 9f)
            {
                if (!this.useNumber)
                {
                    this.number = 1;
                }
                else if ((Time.time - this.StartTime) >= this.addNum)
                {
                    this.number++;
                    this.addNum += 1.5f;
                }
            }
            else if ((Time.time - this.StartTime) > 4.5f)
            {
                if (!this.useNumber)
                {
                    this.number = 1;
                }
                else
                {
                    this.number = 4;
                }
            }
            else if ((Time.time - this.StartTime) > 2f)
            {
                if (!this.useNumber)
                {
                    this.number = 1;
                }
                else
                {
                    this.number = 2;
                }
            }
            // A bag count of 0 makes number 0, so num does not grow.
            this.number = Mathf.Min((int) bagCount, this.number);
            this.num += this.number;
            this.labNum.text = "×" + this.num;
            NGUITools.SetActive(this.labNum, true);
            // Restarts UseExpItem's accumulation for this batch.
            this.hadAdd = 0;
            return (!this.UseExpItem() ? 0 : this.number);
        }

        /// <summary>
        /// With no hook installed this does nothing.
        /// </summary>
        public void ShowExpInfo()
        {
            DelegateBridge bridge = __Hotfix0_ShowExpInfo;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
        }

        /// <summary>
        /// Disables list scrolling while feeding and adds totalExp × number to hadAdd. Example:
        /// totalExp 50 and number 2 adds 100, which reaches 50. totalExp then goes to 0, and the
        /// next step is TryUseExp in 0.03 s if the press is still held, or expUseFinished in 0.1 s
        /// if not.
        /// </summary>
        public bool UseExpItem()
        {
            DelegateBridge bridge = __Hotfix0_UseExpItem;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp38(this);
            }
            Singleton<TrumpExpView>.Instance.disableTrumpScroll(true);
            int maxExp = TrumpLogic.GetMaxExp(this.trumpInfo.pTrump.level);
            int feedExp = this.totalExp * this.number;
            this.hadAdd += feedExp;
            if (this.hadAdd >= this.totalExp)
            {
                // totalExp is cleared before TryUseExp is scheduled, because TryUseExp only feeds
                // when it is zero.
                this.totalExp = 0;
                if (!this.isPress)
                {
                    vp_Timer.In(0.1f, new vp_Timer.Callback(() => this.expUseFinished()), null);
                }
                else
                {
                    vp_Timer.In(0.03f, new vp_Timer.Callback(this.TryUseExp), null);
                }
            }
            else
            {
                // Below the target, the method calls itself again after 0.03 s.
                vp_Timer.In(0.03f, new vp_Timer.Callback(() => this.UseExpItem()), null);
            }
            this.ShowExpInfo();
            return true;
        }

        /// <summary>
        /// With no hook installed this does nothing.
        /// </summary>
        public void ShowLevelUpEffect()
        {
            DelegateBridge bridge = __Hotfix0_ShowLevelUpEffect;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
        }

        /// <summary>
        /// Binds a trump to the row: resets the count and hides its label, sets the head item, the
        /// name from evolution and title, and the attribute-type icon. The loop's condition hides
        /// every star sprite.
        /// </summary>
        public void SetTrumpInfo(TrumpVo info)
        {
            DelegateBridge bridge = __Hotfix0_SetTrumpInfo;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, info);
            }
            else
            {
                this.trumpInfo = info;
                this.num = 0;
                // The trump's Id is converted with TrumpVo.long2int for ItemManager's uid lookup.
                Singleton<ItemManager>.Instance.InitItemByUId(this.trumpObj, TrumpVo.long2int(this.trumpInfo.Id), ItemType.Trump);
                NGUITools.SetActive(this.labNum, false);
                this.labName.text = TrumpLogic.GetPetName(this.trumpInfo.pTrump.evolution, this.trumpInfo.Name, this.trumpInfo.SysTrump.title);
                this.fiveIcon.spriteName = UIUtils.GetAttTypeImageName(this.trumpInfo.SysTrump.type);
                for (int i = 0; i < this.starIcons.Count; i++)
                {
                    NGUITools.SetActive(this.starIcons[i], i < 0);
                }
                Singleton<ItemManager>.Instance.InitItem(this.btnFabao.gameObject, info.SysTrump.id, ItemType.Trump, null, true);
                this.ShowExpInfo();
                this.trumpExpGameObejct.SetActive(true);
            }
        }

        /// <summary>
        /// Called by timers. Example: pressed at y = 100, now at y = 103 gives a distance of 3,
        /// which is under 5, so it feeds; now at y = 112 gives 12, which counts as a scroll and
        /// ends the press.
        /// </summary>
        private void TryUseExp()
        {
            DelegateBridge bridge = __Hotfix0_TryUseExp;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                // The scroll view can be gone before the timer fires, so the method returns
                // without feeding or resetting.
                if ((Singleton<TrumpExpView>.Instance.trumpScrollView == null) || (Singleton<TrumpExpView>.Instance.trumpScrollView.gameObject == null))
                {
                    return;
                }
                Vector3 localPosition = Singleton<TrumpExpView>.Instance.trumpScrollView.gameObject.transform.localPosition;
                float scrollDistance = Mathf.Abs((float) (localPosition.y - this.lastScrollViewPosition.y));
                if (this.isPress && ((scrollDistance < 5f) && (this.totalExp == 0)))
                {
                    Singleton<TrumpExpView>.Instance.UseExp(this, this.trumpInfo);
                }
                else
                {
                    this.expUseFinished();
                }
            }
        }
    }
}
