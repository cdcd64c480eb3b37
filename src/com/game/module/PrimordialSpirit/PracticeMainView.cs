/*
 * Drives a tabbed practice window and the spirit data behind one of its tabs. PracticeMainView
 * records which tab to open, shows its sub-view a frame after opening, and on each toggle change
 * checks a level unlock before switching the shown sub-view, title and rules button. It also
 * refreshes each tab's marker once per second from each mode's ShowTips. PrimordialSpiritControl
 * registers three module-41 reply handlers and asks the server for spirit info and points at once.
 * Replies go to PrimordialSpiritModel, which stores the id and point, marks its tip result stale
 * and raises a data-update event.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Power;
using com.game.data;
using com.game.manager;
using com.game.module.Achievement;
using com.game.module.Alchemy.Medicine;
using com.game.module.Contract;
using com.game.module.effect;
using com.game.module.Guide;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Proto;
using UnityEngine;
using com.game.Public.Rules;

using System.Collections.Generic;

namespace com.game.module.PrimordialSpirit
{
    /// <summary>
    /// Holds the four tab toggles and their sub-views. OpenView stores the target tab before the
    /// base open, because HandleAfterOpenView reads it to pick the toggle to turn on.
    /// </summary>
    class PracticeMainView : BaseView<PracticeMainView>
    {
        /// <summary>
        /// Maps each tab type to its title, toggle, panel and unlock id. A type that was never added
        /// (Power, which has no panel) looks up as null.
        /// </summary>
        private Dictionary<PracticeViewType, TabItem> viewDic = new Dictionary<PracticeViewType, TabItem>();

        public Button btn_close;
        /// <summary>
        /// The tab to show. OpenView sets it, and TabViewOnClick sets it only after a passed level
        /// check. The rules button also reads it to choose a window.
        /// </summary>
        public PracticeViewType currentClickNavID;
        /// <summary>
        /// The tab whose sub-view is open. It stays null until onChangeView first finds a tab in
        /// viewDic, and a later miss leaves it unchanged.
        /// </summary>
        public TabItem currViewItem;
        public UIToggle chkMedicine;
        public UIToggle chkPrimordial;
        public UIToggle chkPower;
        public UIToggle ckb_contract;
        /// <summary>
        /// Each field holds the child named "hhhd" under a toggle. Update switches it on or off
        /// from that mode's ShowTips.
        /// </summary>
        private GameObject hhhd_medicine;
        private GameObject hhhd_primordial;
        private GameObject hhhd_power;
        private GameObject hhhd_contract;

        private UILabel txtTitle;
        private UIWidgetContainer rules;

        public override string url
        {
            get
            {
                return "UI/PrimordialSpirit/PrimordialSpiritView.assetbundle";
            }
        }

        public override bool IsShowMoney
        {
            get { return true; }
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


        /// <summary>
        /// The default opens the PrimordialSpirit tab, which is also the only tab with no rules
        /// branch.
        /// </summary>
        public void OpenView(PracticeViewType viewType = PracticeViewType.PrimordialSpirit)
        {
            currentClickNavID = viewType;
            base.OpenView();
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void Init()
        {
            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = delegate (GameObject go)
            {
                CloseView();
            };

            txtTitle = FindInChild<UILabel>("diban/title_bg/label");
            initTabView();
        }

        void initTabView()
        {
            chkPrimordial = FindInChild<UIToggle>("tab/ckb_primordial");
            chkPower = FindInChild<UIToggle>("tab/ckb_power");
            ckb_contract = FindInChild<UIToggle>("tab/ckb_contract");
            chkMedicine = FindInChild<UIToggle>("tab/ckb_medicine");

            rules = FindInChild<UIWidgetContainer>("rule");
            // Each tab's rules id equals the unlock id that TabViewOnClick checks for it.
            // PrimordialSpirit has no branch, and onChangeView keeps the button hidden for that
            // tab anyway.
            rules.onClick = delegate (GameObject go)
            {
                if (currentClickNavID == PracticeViewType.Power)
                {
                    RulesView.instance.ShowWindow(69);
                }
                else if (currentClickNavID == PracticeViewType.Contract)
                {
                    RulesView.instance.ShowWindow(186);
                }
                else if (currentClickNavID == PracticeViewType.Medicine)
                {
                    RulesView.instance.ShowWindow(221);
                }
            };
            // Stays hidden until onChangeView shows a Power, Contract or Medicine tab.
            rules.SetActive(false);

            hhhd_medicine = NGUITools.FindChild(chkMedicine.gameObject, "hhhd");
            hhhd_primordial = NGUITools.FindChild(chkPrimordial.gameObject, "hhhd");
            hhhd_power = NGUITools.FindChild(chkPower.gameObject, "hhhd");
            hhhd_power.SetActive(false);
            // The sub-view singletons are bound to child objects of this window and start hidden.
            // Only onChangeView opens them.
            MedicineView.Instance.gameObject = FindChild("Medicine");
            MedicineView.Instance.gameObject.SetActive(false);

            hhhd_contract = ckb_contract.FindChild("hhhd");
            hhhd_contract.SetActive(false);
            PrimordialSpiritView.Instance.gameObject = FindChild("PrimordialSpirit");
            PrimordialSpiritView.Instance.gameObject.SetActive(false);

            ContractView.Instance.gameObject = FindChild("ContractView");
            ContractView.Instance.gameObject.SetActive(false);

            // The last argument is the unlock id that TabViewOnClick checks for that tab.
            viewDic[PracticeViewType.PrimordialSpirit] = new TabItem(LanguageManager.GetWord("PracticeMainView_100"), chkPrimordial, PrimordialSpiritView.Instance, 6);

            viewDic[PracticeViewType.Contract] = new TabItem(LanguageManager.GetWord("PracticeMainView_500"), ckb_contract, ContractView.Instance, 186);
            viewDic[PracticeViewType.Medicine] = new TabItem(LanguageManager.GetWord("PracticeMainView_200"), chkMedicine, MedicineView.Instance
                , 221);

            // All four toggles share one handler, which tells them apart through UIToggle.current.
            // onChange also fires when a toggle is unchecked, and the handler ignores those calls.
            EventDelegate.Add(chkPrimordial.onChange, TabViewOnClick);
            EventDelegate.Add(chkPower.onChange, TabViewOnClick);
            EventDelegate.Add(ckb_contract.onChange, TabViewOnClick);
            EventDelegate.Add(chkMedicine.onChange, TabViewOnClick);
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Sets the markers as soon as the window opens rather than waiting for the next
            // one-second tick in Update.
            hhhd_medicine.SetActive(MedicineMode.Instance.ShowTips);
            hhhd_power.SetActive(PowerMode.Instance.ShowTips);
            TabItem item;
            // Power was never added to viewDic, so opening with Power selects no toggle and no
            // sub-view is shown.
            viewDic.TryGetValue(currentClickNavID, out item);
            if (item != null)
            {
                // chkPrimordial only hosts the coroutine. Turning the toggle on fires its
                // onChange, which reaches TabViewOnClick and then onChangeView.
                chkPrimordial.StartCoroutine(delayToChangeToggle(item.tabBtn));
            }

        }

        protected override void HandleBeforeCloseView()
        {
            // Closes every sub-view, not only the current one, so none stays open behind a closed
            // window.
            foreach (var item in viewDic.Values)
            {
                item.view.CloseView();
            }
            base.HandleBeforeCloseView();
        }

        public override void Destroy()
        {
            // Clears each sub-view before emptying the map. Only initTabView fills it again.
            foreach (var item in viewDic.Values)
            {
                item.view.Clear();
            }
            viewDic.Clear();
            base.Destroy();
        }

        /// <summary>
        /// Example of a locked tab: with PrimordialSpirit shown, clicking Medicine when check 221
        /// fails leaves currentClickNavID at PrimordialSpirit. onChangeView then reopens that tab
        /// and sets its toggle back on.
        /// </summary>
        private void TabViewOnClick()
        {
            var isChecked = false;
            var toggle = UIToggle.current;
            if (toggle.Equals(chkPrimordial))
            {
                if (UIToggle.current.value)
                {
                    // If the level check fails, currentClickNavID keeps the previous tab. isChecked is
                    // still set, so that previous view is shown again and its toggle is turned
                    // back on.
                    if (OpenLevelLimitManager.CheckOpenState(6, true))
                        currentClickNavID = PracticeViewType.PrimordialSpirit;
                    isChecked = true;
                }

            }
            else if (toggle.Equals(chkMedicine))
            {
                if (UIToggle.current.value)
                {
                    if (OpenLevelLimitManager.CheckOpenState(221, true))
                        currentClickNavID = PracticeViewType.Medicine;
                    isChecked = true;
                }

            }
            else if (toggle.Equals(chkPower))
            {

                if (UIToggle.current.value)
                {
                    if (OpenLevelLimitManager.CheckOpenState(69, true))
                        currentClickNavID = PracticeViewType.Power;
                    isChecked = true;
                }
            }
            else if (toggle.Equals(ckb_contract))
            {
                // This reads ckb_contract directly, but the Equals match means it is the same
                // toggle as UIToggle.current.
                if (ckb_contract.value)
                {
                    if (OpenLevelLimitManager.CheckOpenState(186, true))
                        currentClickNavID = PracticeViewType.Contract;
                    isChecked = true;
                }
            }

            if (isChecked)
            {
                onChangeView(currentClickNavID);
            }
            // updateCallback runs once and is then cleared. This happens on any toggle change,
            // checked or not, and whether or not the level check passed.
            if (updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }
        }

        /// <summary>
        /// A type that is not in viewDic keeps the current tab. For Power the rules button is
        /// shown, but the previous sub-view is reopened and its title is kept.
        /// </summary>
        private void onChangeView(PracticeViewType type)
        {
            TabItem newItem;
            viewDic.TryGetValue(type, out newItem);
            if (newItem != null)
            {
                if (currViewItem != null)
                {
                    currViewItem.view.CloseView();
                }
                currViewItem = newItem;
            }

            // These three types have rules windows (69, 186, 221) in the rules click handler.
            if (type == PracticeViewType.Power || type == PracticeViewType.Contract || type == PracticeViewType.Medicine)
            {
                rules.SetActive(true);
            }
            else
            {
                rules.SetActive(false);
            }

            // Setting the toggle again matters when TabViewOnClick falls back to the previous tab
            // after a failed check. It turns that tab's toggle back on.
            currViewItem.tabBtn.value = true;
            currViewItem.view.OpenView();
            txtTitle.text = currViewItem.title;
        }

        /// <summary>
        /// Waits one frame after the window opens before turning the toggle on. It sets
        /// startsActive as well as value.
        /// </summary>
        IEnumerator delayToChangeToggle(global::UIToggle toggle)
        {
            yield return 0;
            toggle.startsActive = true;
            toggle.value = true;
        }

        /// <summary>
        /// Time.time at which the markers refresh next. Starting at 0 makes the first Update
        /// refresh them.
        /// </summary>
        private float nextShowTipsTime = 0;
        public override void Update()
        {
            // Throttles the refresh to once per second. For example, a refresh at 10.2 s schedules
            // the next one for 11.2 s.
            if (Time.time > nextShowTipsTime)
            {
                hhhd_medicine.SetActive(MedicineMode.Instance.ShowTips);
                hhhd_power.SetActive(PowerMode.Instance.ShowTips);
                hhhd_contract.SetActive(ContractMode.Instance.ShowTips);

                nextShowTipsTime = Time.time + 1;
            }
        }
    }

    public class PrimordialSpiritControl : BaseControl<PrimordialSpiritControl>
    {
        #region 网络监听

        /// <summary>
        /// The info and point requests are sent right after the handlers are registered, so the
        /// replies reach them and fill the model.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(ProtoDef.S_41_1, Fun_41_1);
            AppNet.main.addCMD(ProtoDef.S_41_2, Fun_41_2);
            AppNet.main.addCMD(ProtoDef.S_41_3, Fun_41_3);

            requestSpiritInfo();
            requestSpiritPoint();
        }

        public void requestSpiritInfo()
        {
            var stream = Module_41.write_41_1();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Fun_41_2 handles the reply and closes WaitingView whatever the result code.
        /// </summary>
        public void requestUpgrade()
        {
            var stream = Module_41.write_41_2();
            AppNet.gameNet.send(stream);
        }

        public void requestSpiritPoint()
        {
            var stream = Module_41.write_41_3();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// A spirit id pushed by the server replaces the model's id and marks its tip result stale.
        /// </summary>
        private void Fun_41_1(INetData data)
        {
            var msg = new SpiritInfoMsg_41_1();
            msg.read(data.GetMemoryStream());
            PrimordialSpiritModel.Instance.updateSpiritId(msg.spiritId);
        }

        private void Fun_41_2(INetData data)
        {
            var msg = new SpiritUpgradeMsg_41_2();
            msg.read(data.GetMemoryStream());
            // Code 0 means success. Any other code shows an error and leaves the spirit id as it
            // was.
            if (msg.code == 0)
            {
                PrimordialSpiritModel.Instance.updateSpiritId(msg.spiritId);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }

            WaitingView.Instance.CloseView();
        }

        private void Fun_41_3(INetData data)
        {
            var msg = new SpiritSpiritPointMsg_41_3();
            msg.read(data.GetMemoryStream());
            PrimordialSpiritModel.Instance.updateSpiritPoint(msg.spiritPoint);
        }

        #endregion 网络监听

    }

    public class PrimordialSpiritModel : BaseMode<PrimordialSpiritModel>
    {
        /// <summary>
        /// Event ids that updateSpiritId and updateSpiritPoint pass to DataUpdate, letting
        /// listeners tell the two changes apart.
        /// </summary>
        public readonly int UPDATE_SPIRIT_ID = 1;
        public readonly int UPDATE_SPIRIT_POINT = 2;

        private uint _spiritPoint;
        public uint spiritPoint
        {
            get
            {
                return _spiritPoint;
            }
            set
            {
                _spiritPoint = value;
            }
        }

        private uint _currentSpiritId;
        public uint currentSpiritId
        {
            get
            {
                return _currentSpiritId;
            }
            set
            {
                _currentSpiritId = value;
            }
        }

        /// <summary>
        /// Stale flag for ShowTips. Both update methods set it, and the getter recomputes only
        /// while it is set and then caches the result.
        /// </summary>
        public bool NeedUpdateShowTips = true;
        bool _ShowTips;
        public override bool ShowTips
        {
            get
            {
                if (!NeedUpdateShowTips) return _ShowTips;

                // Cleared before lookups, so a missing record still caches false rather than
                // retrying on every read.
                NeedUpdateShowTips = false;
                _ShowTips = false;
                var spiritVo = BaseDataMgr.instance.GetDataById<SysSpiritVo>(currentSpiritId);
                if (spiritVo != null)
                {
                    // The next level comes from spiritVo.next. When there is no record for it, as
                    // at the last level, the tip stays false.
                    var nextspirit = BaseDataMgr.instance.GetDataById<SysSpiritVo>((uint)spiritVo.next);
                    if (nextspirit != null)
                    {
                        _ShowTips = spiritPoint >= nextspirit.spirit_point;
                        var needItems = com.game.utils.StringUtils.GetStringToInt(nextspirit.need_item);
                        if (needItems.Length > 0)
                        {
                            _ShowTips = Com.Game.Module.Role.GoodsMode.Instance.getGoodsCountInBag((uint)needItems[0]) > 0;
                        }
                    }
                }

                return _ShowTips;
            }
        }

        /// <summary>
        /// True if any of four other modules reports a tip. This model's own ShowTips is not part
        /// of it.
        /// </summary>
        public bool RedPoint
        {
            get
            {
                return Assets.Scripts.com.game.module.Role.Fame.FameModel.Instance.ShowTips || AchievementMode.Instance.ShowTips ||
                    Assets.Scripts.com.game.module.Alchemy.AlchemyMode.Instance.StrenShowTip || Assets.Scripts.com.game.module.Alchemy.AlchemyMode.Instance.CheckRefineShowTip();
            }
        }

        public void updateSpiritId(uint spiritId)
        {
            // The flag is set before DataUpdate, so a listener that reads ShowTips during the
            // event gets a recomputed value.
            NeedUpdateShowTips = true;
            currentSpiritId = spiritId;
            DataUpdate(UPDATE_SPIRIT_ID);
        }

        public void updateSpiritPoint(uint point)
        {
            spiritPoint = point;
            // Same ordering as updateSpiritId: the point is stored and the flag set before
            // listeners are notified.
            NeedUpdateShowTips = true;
            DataUpdate(UPDATE_SPIRIT_POINT);
        }

        public uint GetFightPoint()
        {
            return 0;
        }
    }
}
