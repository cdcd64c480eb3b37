/*
 * Runs a gold roulette draw screen. Init binds the NGUI widgets and the click handlers.
 * HandleAfterOpenView and DataUpdated copy the first entry of FortunecatMode.m_LuckyGoldLoglist
 * into m_CurGoldRoulette, then refresh the rate labels, button captions, pool counter and draw
 * log. The draw buttons check isPlaying and the free, first-price and normal counts, may ask the
 * player to confirm a cost, and then send Send_79_6 through FortunecatControl. When the mode
 * reports a result, one reward spins the arrow to its slot and finishes in OnRotationEnd, while
 * several rewards go to FortunecatRewardView, sometimes after a three-second background effect.
 * Each member first hands off to an XLua DelegateBridge when one is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using XLua;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.game.sound;
using com.game.Public.Confirm;
namespace com.game.module.Fortunecat
{
	    /// <summary>
	    /// Each member below starts by checking its static DelegateBridge. When a Lua patch has
	    /// been assigned, the member forwards to it and skips the C# body.
	    /// </summary>
	    public class FortunecatGoldView : BaseView<FortunecatGoldView>
    {
    private UIScrollView scrollview;
    private UITable table;
    private Button btnchoice;
    private Button btnrule;
    private Button btn_one;
    private Button btn_ten;
    private UILabel tabledescitem;
    private UILabel texturedesc;
    private UILabel times;
    private UILabel lab_losttxt;
    private UILabel lab_losttxt2;
    private UILabel lan_onetxt;
    private UILabel lab_onedesc;
    private UILabel lab_onedesc2;
    private GameObject m_Onehhhd;
    private UISprite arrow;
    /// <summary>
    /// Holds the "desc" labels of the active children under choujiang/items, in child order.
    /// UpdateTimeAndReward writes reward i into entry i.
    /// </summary>
    private List<UILabel> m_ratelist;
    private GameObject ratelistparent;
    private UITexture texture1;
    private UILabel choicedesc1;
    private UILabel choicedesc2;
    private GameObject m_effect;
    /// <summary>
    /// Points at the first entry of m_LuckyGoldLoglist. It is set when the view opens and on
    /// UPDATE_CODE_5, and stays null until the first of these assignments.
    /// </summary>
    private PCustomDataType.PGoldRoulette m_CurGoldRoulette;
    private UILabel TimeValue;
    /// <summary>
    /// Holds the pool counter coroutine so CloseView can stop it. Each new pool animation
    /// overwrites it.
    /// </summary>
    private CoroutineTask effectTask;
    private float lastUpdateDownCountTime;
    /// <summary>
    /// These three are reset by GetDownCountStr, which sets each one to "0" when its hours, minutes
    /// or seconds part is at most 9.
    /// </summary>
    private string str1;
    private string str2;
    private string str3;
    /// <summary>
    /// Set to true when a draw is sent and back to false when its result has been shown. Both draw
    /// handlers return early while it is true.
    /// </summary>
    private bool isPlaying;
    /// <summary>
    /// The wheel has eight slots. TurnToIndex steps 45 degrees per slot, which is 360 / 8.
    /// </summary>
    private const int ITEM_NUM = 8;
    /// <summary>
    /// 3240 degrees is nine full turns (9 × 360). TurnToIndex adds this to the target slot angle.
    /// </summary>
    private const int TURN_ROTATION = 3240;
    /// <summary>
    /// The instance of UI effect "50006" shown during the reward animation. Bgasset parents it
    /// under m_bgpanel, and DestoryEffect destroys it and clears this field.
    /// </summary>
    public GameObject _effectBackgroundGo;
    public GameObject m_bgpanel;
    /// <summary>
    /// Starts at 1. OnTypeChange overwrites it with the numeric name of the toggle that was
    /// switched on.
    /// </summary>
    private byte type;
    /// <summary>
    /// The pool value last animated on screen. A value of 0 means nothing has been shown yet;
    /// UpdateConditions and UpdateLog compare against it to decide whether to animate.
    /// </summary>
    private uint m_CurPool;
    /// <summary>
    /// The single result effect under m_effect. CreateEffect replaces it and DesportEffect removes
    /// it.
    /// </summary>
    private GameObject m_effectobj;
    /// <summary>
    /// XLua hotfix bridges, one per patchable member. Each one is null unless a Lua patch has been
    /// installed.
    /// </summary>
    static DelegateBridge _c__Hotfix0_ctor;
    static DelegateBridge __Hotfix0_get_layerType;
    static DelegateBridge __Hotfix0_get_waiting;
    static DelegateBridge __Hotfix0_get_panelID;
    static DelegateBridge __Hotfix0_get_IsShowMoney;
    static DelegateBridge __Hotfix0_get_isDestroy;
    static DelegateBridge __Hotfix0_Init;
    static DelegateBridge __Hotfix0_OnDivine;
    static DelegateBridge __Hotfix0_OpenView;
    static DelegateBridge __Hotfix0_CloseView;
    static DelegateBridge __Hotfix0_HandleAfterOpenView;
    static DelegateBridge __Hotfix0_RegisterUpdateHandler;
    static DelegateBridge __Hotfix0_CancelUpdateHandler;
    static DelegateBridge __Hotfix0_DataUpdated;
    static DelegateBridge __Hotfix0_UpdateLog;
    static DelegateBridge __Hotfix0_UpdateTimeAndReward;
    static DelegateBridge __Hotfix0_Update;
    static DelegateBridge __Hotfix0_GetDownCountStr;
    static DelegateBridge __Hotfix0_TurnToIndex;
    static DelegateBridge __Hotfix0_OnRotationEnd;
    static DelegateBridge __Hotfix0_Bgasset;
    static DelegateBridge __Hotfix0_DestoryEffect;
    static DelegateBridge __Hotfix0_OnTypeChange;
    static DelegateBridge __Hotfix0_bonous_poolEffect;
    static DelegateBridge __Hotfix0_GetTime;
    static DelegateBridge __Hotfix0_GetCountTime;
    static DelegateBridge __Hotfix0_UpdateConditions;
    static DelegateBridge __Hotfix0_CreateEffect;
    static DelegateBridge __Hotfix0_DesportEffect;
        public  FortunecatGoldView()
        {
            // Defaults are set before the hotfix constructor hook runs, so a patch can still
            // override them.
            this.lastUpdateDownCountTime = -1;
            this.type = 1;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                if (__Hotfix0_get_layerType != null)
                {
                    DelegateBridge dlg = __Hotfix0_get_layerType;
                    return dlg.__Gen_Delegate_Imp37(this);
                }
                else
                {
            return ViewLayer.MiddleLayer;
                }
                
            }
        }

        public override bool waiting
        {
            get
            {
                if (__Hotfix0_get_waiting != null)
                {
                    DelegateBridge dlg = __Hotfix0_get_waiting;
                    return dlg.__Gen_Delegate_Imp38(this);
                }
                else
                {
            return true;
                }
                
            }
        }
        
        public override int panelID
        {
            get
            {
                if (__Hotfix0_get_panelID != null)
                {
                    DelegateBridge dlg = __Hotfix0_get_panelID;
                    return dlg.__Gen_Delegate_Imp60(this);
                }
                else
                {
            // The rule button also passes this id to RulesView.ShowWindow, which chooses which
            // rules text to show.
            return 327;
                }
                
            }
        }
        
        public override bool IsShowMoney
        {
            get
            {
                if (__Hotfix0_get_IsShowMoney != null)
                {
                    DelegateBridge dlg = __Hotfix0_get_IsShowMoney;
                    return dlg.__Gen_Delegate_Imp38(this);
                }
                else
                {
            return true;
                }
                
            }
        }
        
        public override bool isDestroy
        {
            get
            {
                if (__Hotfix0_get_isDestroy != null)
                {
                    DelegateBridge dlg = __Hotfix0_get_isDestroy;
                    return dlg.__Gen_Delegate_Imp38(this);
                }
                else
                {
            return false;
                }
                
            }
        }
        
        /// <summary>
        /// Resolves every widget by hierarchy path and wires the single draw, ten draw and rules
        /// buttons. Child paths must match the prefab exactly, because FindInChild results are used
        /// without null checks.
        /// </summary>
        protected override void Init()
        {
            if (__Hotfix0_Init != null)
            {
                DelegateBridge dlg = __Hotfix0_Init;
                dlg.__Gen_Delegate_Imp13(this);
                return;
            }
            this.m_bgpanel = this.FindChild("bgpanel");
    	    this.choicedesc1 = this.FindInChild<UILabel> ("choujiang/btn_choice/desc1");
            this.choicedesc2 = this.FindInChild<UILabel> ("choujiang/btn_choice/desc2");
            this.m_ratelist = new List<UILabel>();
            this.scrollview = this.FindInChild<UIScrollView> ("record/ScrollView");
            this.table = this.FindInChild<UITable> ("record/ScrollView/Table");
            // Every time the log table repositions its rows, the scroll view resets its position.
            this.table.onReposition += scrollview.ResetPosition;
            // Child "0" of the table is both the template row and log row 0. UpdateLog finds it by
            // name first and clones it only for rows 1 and up, so it is cleared here to avoid
            // showing prefab text.
            this.tabledescitem = this.FindInChild<UILabel> ("record/ScrollView/Table/0");
            this.tabledescitem.text = string.Empty;
            this.texture1 = this.FindInChild<UITexture>("bg/Texture1");
            this.texturedesc = this.FindInChild<UILabel>("bg/Label");
            this.lab_losttxt = this.FindInChild<UILabel>("bg/lab_txt");
            this.lab_losttxt2 = this.FindInChild<UILabel>("bg/lab_txt2");
            m_effect = FindChild("bg/effect");
            // The background panel stays hidden until a multi-reward animation turns it on in
            // DataUpdated.
            this.m_bgpanel.SetActive(false);
            btn_one = this.FindInChild<Button>("choujiang/btn_one");
            lan_onetxt = btn_one.FindInChild<UILabel>("lab_txt");
            lab_onedesc = btn_one.FindInChild<UILabel>("lab_desc");
            lab_onedesc2 = btn_one.FindInChild<UILabel>("label");
            m_Onehhhd = btn_one.FindChild("hhhd");
            btn_ten = this.FindInChild<Button>("choujiang/btn_ten");
            btnchoice = this.FindInChild<Button>("choujiang/btn_choice");
            // The single draw handler is shared by btn_one and btnchoice. It checks sources in a
            // fixed order: free draws, then first-price draws, then normal-price draws, and
            // finally offers to open the mall when nothing is left.
            btn_one.onClick = btnchoice.onClick = delegate (GameObject c) {
    	    if (isPlaying) {
    	        return;
    	    }
    	    // A free draw is sent at once, for the first roulette entry and a count of 1, with no
    	    // confirmation. isPlaying is set here because OnDivine is not called on this path.
    	    if (this.m_CurGoldRoulette.freeTimes > 0) {
                     this.isPlaying = true;
    	         Singleton<FortunecatControl>.Instance.Send_79_6(Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].id, 1);
            
    	    } else if (this.m_CurGoldRoulette.firstTimes > 0) {
    	        string tips = string.Format(LanguageManager.GetWord("FortunecatGoldView_100"), m_CurGoldRoulette.firstPrice, com.game.consts.StoreShopConst.getMoneyNameByMoneyType((com.game.consts.StoreShopConst.MoneyType)m_CurGoldRoulette.firstMoneyType));
    	        // The alert key is built from the roulette id and the currency type, so each price
    	        // source gets its own key. isPlaying is only set once the confirm callback reaches
    	        // OnDivine.
    	        ConfirmMgr.Instance.ShowCommonAlert2(tips, "GoldView" + m_CurGoldRoulette.id + m_CurGoldRoulette.firstMoneyType, delegate ()      {
    	            OnDivine();
    	        });
    	    }else if (this.m_CurGoldRoulette.times > 0) {
    	        string tips = string.Format(LanguageManager.GetWord("FortunecatGoldView_200"), m_CurGoldRoulette.price, com.game.consts.StoreShopConst.getMoneyNameByMoneyType((com.game.consts.StoreShopConst.MoneyType)m_CurGoldRoulette.moneyType));
    	        ConfirmMgr.Instance.ShowCommonAlert2(tips, "GoldView" + m_CurGoldRoulette.id + m_CurGoldRoulette.moneyType, delegate ()      {
    	            OnDivine();
    	        });
    	    } else {
    	        // With no draws left, OK closes every view and opens the mall's main view.
    	        ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("FortunecatGoldView_300"), "OK_CANCEL", delegate () {
    	        ViewManager.CloseAllView(false);
    	        Singleton<com.game.module.Mall.MallMainView>.Instance.OpenView();
    	        }, LanguageManager.GetWord("FortunecatGoldView_400"));
    	    }
    	};
            // The ten draw handler draws up to ten times in one request. It uses free draws first,
            // then first-price draws, then normal-price draws, and asks for confirmation only when
            // some of the draws cost currency.
            btn_ten.onClick = delegate (GameObject c) {
    	    if (isPlaying) {
    	        return;
    	    }
    	    // The total remaining count is capped at 10. Example: 2 free + 1 first + 20 normal =
    	    // 23, which becomes 10.
    	    int spinCount = this.m_CurGoldRoulette.freeTimes + this.m_CurGoldRoulette.firstTimes + this.m_CurGoldRoulette.times;
    	    spinCount = spinCount >= 10 ? 10 : spinCount;
               int maxNum = spinCount;
    	    if (spinCount <= 0) {
    	        ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("FortunecatGoldView_500"), "OK_CANCEL", delegate () {
    	            ViewManager.CloseAllView(false);
    	            Singleton<com.game.module.Mall.MallMainView>.Instance.OpenView();
    	        }, LanguageManager.GetWord("FortunecatGoldView_600"));
    	        return;
    	    }

    	    int numfirst=0;
    	    int numnormal=0;
                     // Free draws are taken out first. Continuing the example, 10 - 2 leaves 8
                     // paid draws; if the total does not exceed the free count, 0 paid draws
                     // remain.
                     if(spinCount>this.m_CurGoldRoulette.freeTimes){
                         spinCount -= this.m_CurGoldRoulette.freeTimes;
                     } else {
                         spinCount = 0;
                     }
    	    // The first-price draws then take their share and the rest are normal. In the example,
    	    // 8 is not below firstTimes 1, so numfirst = 1 and numnormal = 8 - 1 = 7.
    	    if (spinCount < this.m_CurGoldRoulette.firstTimes) {
    	        numfirst = spinCount;
    	    } else {
                         spinCount -= this.m_CurGoldRoulette.firstTimes;
    	        numfirst = this.m_CurGoldRoulette.firstTimes;
    	        numnormal = spinCount;
    	    }

    	    var showTips = LanguageManager.GetWord("FortunecatGoldView_700");
    	    bool hasAttr = false;
    	    // The free part of the message shows the full freeTimes value, not the capped count.
    	    if (this.m_CurGoldRoulette.freeTimes > 0) {
    	        hasAttr = true;
    	        showTips += string.Format(LanguageManager.GetWord("FortunecatGoldView_800"), this.m_CurGoldRoulette.freeTimes);
    	    }

    	    // hasAttr stays true once any part is written, so each later check adds a full-width
    	    // comma whenever an earlier part exists.
    	    if (hasAttr)
    	        showTips += "，";

    	    if (numfirst > 0) {
    	        hasAttr = true;
    	        showTips += string.Format(LanguageManager.GetWord("FortunecatGoldView_900"), numfirst);
    	    }

    	    if (hasAttr)
    	        showTips += "，";

    	    if (numnormal > 0) {
    	        hasAttr = true;
    	        showTips += string.Format(LanguageManager.GetWord("FortunecatGoldView_1000"), numnormal);
    	    }

    	    if (hasAttr)
    	        showTips += LanguageManager.GetWord("FortunecatGoldView_1100");

    	    // hasAttr is cleared so that separators in the price part depend only on the price
    	    // parts. Each cost is count × unit price; in the example that is 1 × firstPrice and 7
    	    // × price.
    	    hasAttr = false;
    	    if (numfirst > 0) {
    	        hasAttr = true;
    	        showTips += string.Format("{0}{1}", numfirst * this.m_CurGoldRoulette.firstPrice, com.game.consts.StoreShopConst.getMoneyNameByMoneyType((com.game.consts.StoreShopConst.MoneyType)this.m_CurGoldRoulette.firstMoneyType));
    	    }

    	    if (hasAttr)
    	        showTips += "，";

    	    if (numnormal > 0)
                {
    	        showTips += string.Format("{0}{1}", numnormal * this.m_CurGoldRoulette.price, com.game.consts.StoreShopConst.getMoneyNameByMoneyType((com.game.consts.StoreShopConst.MoneyType)m_CurGoldRoulette.moneyType));
    	    }

    	    showTips += LanguageManager.GetWord("FortunecatGoldView_1200");
    	    // A confirmation appears only if at least one draw costs currency. A batch made only
    	    // of free draws is sent at once. maxNum is at most 10, so the cast to byte fits.
    	    if (numfirst > 0 || numnormal > 0) {

    	        ConfirmMgr.Instance.ShowCommonAlert2(showTips, "GoldView100" + m_CurGoldRoulette.id, delegate () {
                     isPlaying = true;

                    OnDivine((byte)maxNum);
    	        });
    	    } else {
                 isPlaying = true;
                
                 OnDivine((byte)maxNum);
    	    }
               

    	};
    	    // TurnToIndex rotates this arrow sprite to the winning slot.
    	    this.arrow = this.FindInChild<UISprite>("choujiang/bg/bgTexture/arrow");
            this.times = this.FindInChild<UILabel>("choujiang/times");
    	    this.times.text = string.Empty;

            ratelistparent =FindChild("choujiang/items");

            this.btnrule = this.FindInChild<Button>("showDescViewBtn");
            btnrule.onClick = delegate(GameObject r)
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(this.panelID);
            };

    	    // Only active children under items get a background and a label entry. An inactive
    	    // child therefore shifts later children down by one index in m_ratelist.
    	    for (int i = 0; i < this.ratelistparent.transform.childCount; i++) {
    	        UILabel txt;
    	        txt = ratelistparent.transform.GetChild(i).gameObject.FindInChild<UILabel>("desc");
    	        if (this.ratelistparent.transform.GetChild(i).gameObject.activeSelf) {
    	            UISprite backgroundsprite = ratelistparent.transform.GetChild(i).gameObject.FindInChild<UISprite>("background");
    	            backgroundsprite.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
    	            // Children are paired, so 0–1, 2–3, 4–5 and 6–7 each share a background sprite
    	            // from the CommonIcon atlas. Children past index 7 keep their prefab sprite.
    	            switch(i){
    	                case 0:
    	                case 1:
    	                   backgroundsprite.spriteName = "900105";
    	                    break;
    	                case 2:
    	                case 3:
    	                    backgroundsprite.spriteName = "900106";
	                    break;
    	                case 4:
    	                case 5:
    	                    backgroundsprite.spriteName = "900107";
    	                    break;
    	                case 6:
    	                case 7:
    	                    backgroundsprite.spriteName = "900108";
    	                    break;
    	            }


    	            m_ratelist.Add(txt);
    	        }
    	    }
    	    this.TimeValue = this.FindInChild<UILabel>("choujiang/Times/Value");
    	}

           

    	/// <summary>
    	/// Sends a draw request for m_CurGoldRoulette.id with a count of n (1 by default). It locks
    	/// the buttons until the result handling clears isPlaying.
    	/// </summary>
    	private void OnDivine(byte n = 1) {
            if (__Hotfix0_OnDivine != null)
            {
                DelegateBridge dlg = __Hotfix0_OnDivine;
                dlg.__Gen_Delegate_Imp128(this, n);
                return;
            }
            this.isPlaying = true;
    	    Singleton<FortunecatControl>.Instance.Send_79_6(this.m_CurGoldRoulette.id, n);
    	}

        /// <summary>
        /// Clears any leftover isPlaying lock before the base view opens, then asks
        /// FortunecatControl for fresh roulette info.
        /// </summary>
        public void OpenView()
        {
            if (__Hotfix0_OpenView != null)
            {
                DelegateBridge dlg = __Hotfix0_OpenView;
                dlg.__Gen_Delegate_Imp13(this);
                return;
            }
            this.isPlaying = false;
            base.OpenView();
            Singleton<FortunecatControl>.Instance.GiftLuckyGoldInfoMsg();
        }


        /// <summary>
        /// Stops the pool counter coroutine and destroys the result effect before the base close
        /// runs, so neither outlives the view.
        /// </summary>
        public override void CloseView()
        {
            if (__Hotfix0_CloseView != null)
            {
                DelegateBridge dlg = __Hotfix0_CloseView;
                dlg.__Gen_Delegate_Imp13(this);
                return;
            }
            if (effectTask != null)
                CoroutineManager.StopCoroutine(effectTask);
            this.DesportEffect();
            base.CloseView();
        }
        
        /// <summary>
        /// Takes the first roulette entry only when the list has items; otherwise m_CurGoldRoulette
        /// keeps its previous value. UpdateConditions runs before UpdateLog, so on first open the
        /// pool animation starts from 0 in UpdateConditions and UpdateLog then finds m_CurPool
        /// already equal to the pool.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (__Hotfix0_HandleAfterOpenView != null)
            {
                DelegateBridge dlg = __Hotfix0_HandleAfterOpenView;
                dlg.__Gen_Delegate_Imp13(this);
                return;
            }
            if (Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist!=null&&Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist.Count>0) {
               m_CurGoldRoulette=Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0];
            }
    	    NGUITools.SetActive(choicedesc1, true);
            NGUITools.SetActive(choicedesc2, false);
            UpdateTimeAndReward();

           
            UpdateConditions();
            UpdateLog();
    	}
        
        /// <summary>
        /// Subscribes to the mode's dataUpdated event. CancelUpdateHandler removes the same
        /// handler, so the two calls must stay paired.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            if (__Hotfix0_RegisterUpdateHandler != null)
            {
                DelegateBridge dlg = __Hotfix0_RegisterUpdateHandler;
                dlg.__Gen_Delegate_Imp13(this);
                return;
            }
            Singleton<FortunecatMode>.Instance.dataUpdated += DataUpdated;
    	}
        
        public override void CancelUpdateHandler()
        {
            if (__Hotfix0_CancelUpdateHandler != null)
            {
                DelegateBridge dlg = __Hotfix0_CancelUpdateHandler;
                dlg.__Gen_Delegate_Imp13(this);
                return;
            }
            Singleton<FortunecatMode>.Instance.dataUpdated -= DataUpdated;
    	}
        
        /// <summary>
        /// Ignores events from any sender other than FortunecatMode. UPDATE_CODE_5 refreshes
        /// everything from the new info; UPDATE_CODE_6 handles a draw result.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (__Hotfix0_DataUpdated != null)
            {
                DelegateBridge dlg = __Hotfix0_DataUpdated;
                dlg.__Gen_Delegate_Imp48(this, sender, code);
                return;
            }
            if (sender == Singleton<FortunecatMode>.Instance) {
    	        if (code == Singleton<FortunecatMode>.Instance.UPDATE_CODE_5) {
                        m_CurGoldRoulette= Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0];
                        UpdateTimeAndReward();
                        UpdateConditions();
                        UpdateLog();
    	        } else if (code == Singleton<FortunecatMode>.Instance.UPDATE_CODE_6) {
                        UpdateTimeAndReward();
                        UpdateConditions();
                        // When there are several rewards, or the reward view is already open, the
                        // log is refreshed and the buttons are unlocked at once. Otherwise the
                        // result is a single reward, shown by spinning the wheel.
                        if (Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.reward.Count > 1 || Singleton<FortunecatRewardView>.Instance.IsOpened) {
                            this.UpdateLog();
                            this.isPlaying = false;
                            if (!Singleton<FortunecatRewardView>.Instance.IsOpened && Singleton<FortunecatMode>.Instance.IsPlayAnimation) {
                                // Puts the background panel 10 above the scroll view's panel depth
                                // so it draws over the log.
                                this.m_bgpanel.GetComponent<UIPanel>().depth =this.scrollview.gameObject.GetComponent<UIPanel>().depth + 10;
                                this.m_bgpanel.SetActive (true);
                                // The effect loads asynchronously. Bgasset runs only if the load
                                // returns an object.
                                com.game.manager.AssetManager.Instance.LoadAsset<GameObject> (com.game.utils.UrlUtils.GetUIEffectUrl ("50006"), delegate(GameObject obj) {
                                    if (obj != null) {
                                        this._effectBackgroundGo = GameObject.Instantiate (obj);
                                        Bgasset ();
                                    }
                                });
                                // After three seconds, a checked "notTips/ckb_danxuan_gou" toggle
                                // turns IsPlayAnimation off for later draws. Then the effect is
                                // destroyed, the panel is hidden and the rewards are shown.
                                vp_Timer.In(3.0f, delegate {
                                    Singleton<FortunecatMode>.Instance.IsPlayAnimation = !NGUITools.FindInChild<UIToggle>(m_bgpanel, "notTips/ckb_danxuan_gou").value;
                                    DestoryEffect ();
                                    this.m_bgpanel.SetActive (false);
                                    Singleton<FortunecatRewardView>.Instance.OpenView(Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.reward);
                                });
                            } else {
                                Singleton<FortunecatRewardView>.Instance.OpenView(Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.reward);
                            }
                        } else {
                            // Finds the slot whose reward value equals the result multiplier and
                            // falls back to slot 0 if none matches. Example: values [10000, 20000,
                            // …] with multi 20000 give index 1.
                            int id = 0;
                            for (int i = 0; i < Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].reward.Count; i++) {
                                if (Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.multi == Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].reward[i].val) {
                                    id = i;
                                    break;
                                }
                            }
                            TurnToIndex(id);
                        }
                        
                      

    	        }
    	    }
    	}

    	/// <summary>
    	/// Starts the pool counter animation when the pool has changed. It then rewrites the log
    	/// rows newest first, reusing children named "0", "1", … and cloning the template row for
    	/// any that are missing.
    	/// </summary>
    	private void UpdateLog() {
            if (__Hotfix0_UpdateLog != null)
            {
                DelegateBridge dlg = __Hotfix0_UpdateLog;
                dlg.__Gen_Delegate_Imp13(this);
                return;
            }
            

            if (this.m_CurPool != m_CurGoldRoulette.pool)
            {
                // The animation starts from the old value and adds the difference, and m_CurPool
                // is updated right away so the next call compares against the new pool.
                effectTask= CoroutineManager.StartCoroutine(bonous_poolEffect(m_CurPool, m_CurGoldRoulette.pool - m_CurPool),true);
                m_CurPool = m_CurGoldRoulette.pool;
            }

    	    int j = Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].logList.Count - 1;
    	    for (int i = 0; i < Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].logList.Count; i++) {
    	        // Rows are filled in reverse order. With 3 entries, j = 2, so row 0 shows
    	        // logList[2] and row 2 shows logList[0].
    	        var logVo = Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].logList[j - i];
    	        GameObject t = table.gameObject.FindChild(i.ToString());
    	        if (t == null) {
    	            t = table.gameObject.AddChild(tabledescitem.gameObject);
    	            t.gameObject.name = i.ToString();
    	        }

    	        // The [rrggbb]…[-] pairs are NGUI colour markup around each part of the line.
    	        string name = "[4958c5]" + logVo.roleName + "[-]";
               
    	        string drawid = "[f96900]" + logVo.goodsId + LanguageManager.GetWord("FortunecatGoldView_1300");
    	        // The multiplier is stored scaled by 10000, so 15000 displays as 1.5.
    	        string bonus = "[f96900]" + (float)logVo.multi / 10000 + "[-]";
    	        // The item name comes from the SysItemVo record whose id is goodsId.
    	        string itemText = "[f96900]" + logVo.num + BaseDataMgr.instance.GetDataById<SysItemVo>(logVo.goodsId).name + "[-]";
                 t.GetComponent<UILabel>().text = com.game.consts.ColorConst.Color9Text(string.Format(LanguageManager.GetWord("FortunecatGoldView_1400"), name, drawid, bonus, itemText));
            }

    	    // Repositioning fires the onReposition hook set in Init, which resets the scroll view
    	    // before the drag amount is applied.
    	    table.Reposition();
    	    scrollview.SetDragAmount(0, 1, false);
    	}
        
    	/// <summary>
    	/// Fills only the rate labels: each reward value / 10000 followed by a localized suffix.
    	/// m_ratelist must have at least as many entries as there are rewards.
    	/// </summary>
    	private void UpdateTimeAndReward() {
            if (__Hotfix0_UpdateTimeAndReward != null)
            {
                DelegateBridge dlg = __Hotfix0_UpdateTimeAndReward;
                dlg.__Gen_Delegate_Imp13(this);
                return;
            }
            for (int i = 0; i < Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].reward.Count; i++) {
    	        this.m_ratelist[i].text = ((float)(Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].reward[i].val) / 10000) + LanguageManager.GetWord("FortunecatGoldView_1500");
    	    }
    	}
        
        /// <summary>
        /// Has no body of its own beyond the hotfix hook.
        /// </summary>
        public override void Update()
        {
            if (__Hotfix0_Update != null)
            {
                DelegateBridge dlg = __Hotfix0_Update;
                dlg.__Gen_Delegate_Imp13(this);
                return;
            }
            
        }

        
        /// <summary>
        /// Builds the remaining-time text up to pLuckyVo.endTime. It returns empty when there is no
        /// pLuckyVo and a fixed localized message once server time reaches endTime.
        /// </summary>
        public string GetDownCountStr()
        {
            if (__Hotfix0_GetDownCountStr != null)
            {
                DelegateBridge dlg = __Hotfix0_GetDownCountStr;
                return dlg.__Gen_Delegate_Imp35(this);
            }
            if (Singleton<FortunecatMode>.Instance.pLuckyVo == null)
                    return string.Empty;
    	    DateTime dateTime = TimeUtil.GetTime(SystemData.ServerTime.Instance.Timestamp);
    	    uint timestamp = Singleton<FortunecatMode>.Instance.pLuckyVo.endTime;
    	    DateTime newTime = TimeUtil.GetTime(timestamp);
    	    TimeSpan ts = newTime - dateTime;
    	    // The raw timestamps are compared before any formatting, so a negative span is never
    	    // formatted.
    	    if (SystemData.ServerTime.Instance.Timestamp >= Singleton<FortunecatMode>.Instance.pLuckyVo.endTime)
    	        return LanguageManager.GetWord("FortunecatGoldView_2000");

    	    str1 = null;
    	    str2 = null;
    	    str3 = null;
    	    // The zero-pad checks use ts.Hours (0–23), but the returned text uses whole
    	    // TotalHours. Example: 1 day 2 h 5 m 7 s gives 26 hours, 5 minutes and 7 seconds.
    	    if (ts.Hours <= 9)
    	        str1 = "0";
    	    if (ts.Minutes <= 9)
    	        str2 = "0";
    	    if (ts.Seconds <= 9)
    	        str3 = "0";

    	    return (int)ts.TotalHours + LanguageManager.GetWord("FortunecatGoldView_2100") + ts.Minutes + LanguageManager.GetWord("FortunecatGoldView_2200") + ts.Seconds + LanguageManager.GetWord("FortunecatGoldView_2300");
    	}

    	/// <summary>
    	/// Tweens the arrow over 5 seconds with cubic ease-out to z = -(3240 + 45 × index) - 2.5,
    	/// then calls OnRotationEnd. Example: index 2 gives -(3240 + 90) - 2.5 = -3332.5.
    	/// </summary>
    	private void TurnToIndex(int index) {
            if (__Hotfix0_TurnToIndex != null)
            {
                DelegateBridge dlg = __Hotfix0_TurnToIndex;
                dlg.__Gen_Delegate_Imp39(this, index);
                return;
            }
    	    float zOffset = 45f;
    	    float zAngle = zOffset * index;
    	    Vector3 rotation = new Vector3(0, 0, (TURN_ROTATION + zAngle) * (-1) - 2.5f);
    	    Hashtable ht = new Hashtable();
    	    ht.Add("time", 5f);
    	    ht.Add("rotation", rotation);
    	    ht.Add("oncomplete", (Action)OnRotationEnd);
    	    ht.Add("easeType", iTween.EaseType.easeOutCubic);
    	    iTween.RotateTo(arrow.gameObject, ht);
    	}

    	/// <summary>
    	/// Refreshes the log and plays one of two result effects, depending on whether the result
    	/// has grand rewards. Only a single-reward result is unlocked here; the multi-reward path
    	/// unlocks in DataUpdated.
    	/// </summary>
    	private void OnRotationEnd() {
            if (__Hotfix0_OnRotationEnd != null)
            {
                DelegateBridge dlg = __Hotfix0_OnRotationEnd;
                dlg.__Gen_Delegate_Imp13(this);
                return;
            }
            UpdateLog();
    	    if (Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.grandReward.Count > 0)
    	        CreateEffect("30014");
            else
                CreateEffect("30086");

    	    if (Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.reward.Count == 1) {
    	        // Queues the single reward in the common new-items alert, then addComplete is
    	        // called after it.
    	        Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.reward[0].id, Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette.reward[0].count);
    	        Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete();
    	        this.isPlaying = false;
    	        NGUITools.SetActive(this.choicedesc1, true);
    	        NGUITools.SetActive(this.choicedesc2, false);
    	    }


        }
        


    	/// <summary>
    	/// Attaches the loaded background effect under m_bgpanel at scale 250 and plays speech
    	/// audio "12004". NGUITools.SetLayer moves the effect and its children to the TopUI layer.
    	/// </summary>
    	private void Bgasset() {
            if (__Hotfix0_Bgasset != null)
            {
                DelegateBridge dlg = __Hotfix0_Bgasset;
                dlg.__Gen_Delegate_Imp13(this);
                return;
            }
            this._effectBackgroundGo.transform.parent = m_bgpanel.transform;
            this._effectBackgroundGo.transform.localScale = new Vector3(250, 250f, 250f);
    	    SoundMgr.Instance.PlaySpeakAudio("12004");
    	    NGUITools.SetLayer(this._effectBackgroundGo, LayerMask.NameToLayer("TopUI"));
    	}

    	/// <summary>
    	/// Destroys the background effect and clears the field, so calling it again does nothing.
    	/// </summary>
    	public void DestoryEffect() {
            if (__Hotfix0_DestoryEffect != null)
            {
                DelegateBridge dlg = __Hotfix0_DestoryEffect;
                dlg.__Gen_Delegate_Imp13(this);
                return;
            }
    	    if (this._effectBackgroundGo != null) {
    	        GameObject.Destroy(this._effectBackgroundGo);
    	        this._effectBackgroundGo = null;
    	    }
    	}

    	/// <summary>
    	/// Reacts only when a toggle turns on. byte.Parse throws a FormatException if the toggle's
    	/// object name is not a number from 0 to 255.
    	/// </summary>
    	private void OnTypeChange(bool state) {
            if (__Hotfix0_OnTypeChange != null)
            {
                DelegateBridge dlg = __Hotfix0_OnTypeChange;
                dlg.__Gen_Delegate_Imp46(this, state);
                return;
            }
            if (state) {
    	        this.type = byte.Parse(UIToggle.current.gameObject.name);
    	    }
    	}
        
        /// <summary>
        /// Written as a plain method that returns the iterator, so the hotfix check runs as soon as
        /// it is called. Inside an iterator body, that check would wait until the first MoveNext.
        /// </summary>
        IEnumerator bonous_poolEffect(uint lastValue,uint addSumValue)
        {
            if (__Hotfix0_bonous_poolEffect != null)
            {
                DelegateBridge dlg = __Hotfix0_bonous_poolEffect;
                return dlg.__Gen_Delegate_Imp806(this, lastValue, addSumValue);
            }
            return PoolEffectRoutine(lastValue, addSumValue);
        }

        /// <summary>
        /// Counts from lastValue toward the new pool over 30 frames in whole steps of addSumValue /
        /// 30. Example: adding 100 gives +3 per frame, reaching 90 by frame 30. The last frame
        /// therefore shows the exact pool value from the mode.
        /// </summary>
        IEnumerator PoolEffectRoutine(uint lastValue, uint addSumValue)
        {
            uint runTimes = 30;
            var addValue = addSumValue / runTimes;
            for (int i = 1; i <= runTimes; i++)
            {
                lastValue += addValue;
                // The label is written after the yield, so the first visible change happens one
                // frame after the coroutine starts.
                yield return null;
                texturedesc.text = lastValue.ToString();
                if(i== runTimes)
                    texturedesc.text = Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].pool.ToString();
            }
        }
        /// <summary>
        /// Returns the count from the first non-empty source in the order free, first-price,
        /// normal, or 0 if all are empty.
        /// </summary>
        uint GetTime()
        {
            if (__Hotfix0_GetTime != null)
            {
                DelegateBridge dlg = __Hotfix0_GetTime;
                return dlg.__Gen_Delegate_Imp59(this);
            }
            if (Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].freeTimes > 0)
                return Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].freeTimes ;
            if (Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].firstTimes > 0)
                return Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].firstTimes ;
            if (Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].times > 0)
                return  Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].times ;
            return 0;
        }
        /// <summary>
        /// Returns the total remaining draws across all three sources. UpdateConditions shows it on
        /// the single draw button.
        /// </summary>
        uint GetCountTime()
        {
            if (__Hotfix0_GetCountTime != null)
            {
                DelegateBridge dlg = __Hotfix0_GetCountTime;
                return dlg.__Gen_Delegate_Imp59(this);
            }
            return Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].freeTimes + (uint)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].firstTimes+ Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].times ;
        }
        /// <summary>
        /// Refreshes the pool counter, the captions on both draw buttons, the last-winner line and
        /// the remaining-count display.
        /// </summary>
        private void UpdateConditions()
        {
            if (__Hotfix0_UpdateConditions != null)
            {
                DelegateBridge dlg = __Hotfix0_UpdateConditions;
                dlg.__Gen_Delegate_Imp13(this);
                return;
            }
            // When nothing has been shown yet (m_CurPool is 0), the counter animates from 0 to the
            // current pool, e.g. 5000 in steps of 166. After that, UpdateLog takes over pool
            // changes.
            if(m_CurPool==0)
            {
                effectTask = CoroutineManager.StartCoroutine(bonous_poolEffect(m_CurPool, m_CurGoldRoulette.pool - m_CurPool),true);
                m_CurPool = m_CurGoldRoulette.pool;
            }

    	    
    	    // The ten draw price and currency icon are written, but desc1 and desc2 are then both
    	    // hidden, leaving only the localized label.
    	    btn_ten.FindInChild<UILabel>("desc1").text =Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].price.ToString();
    	    btn_ten.FindInChild<UISprite>("desc1/Sprite").spriteName = com.game.consts.StoreShopConst.getMoneyIconByMoneyType((com.game.consts.StoreShopConst.MoneyType)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].moneyType);
    	    btn_ten.FindChild("desc2").SetActive(false);
    	    btn_ten.FindChild("desc1").SetActive(false);
    	    btn_ten.FindInChild<UILabel>("label").text =string.Format (LanguageManager.GetWord ("FortunecatGoldView_2500"));
    	    lan_onetxt.text = string.Format(LanguageManager.GetWord("FortunecatGoldView_2600"), GetCountTime());
    	    // The single button shows the first available source in order: a free-draw caption
    	    // with the highlight object, then the first price with its currency icon, then the
    	    // normal price, and otherwise an out-of-draws caption.
    	    if (Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].freeTimes > 0) {
                m_Onehhhd.SetActive(true);
                lab_onedesc2.text = LanguageManager.GetWord("FortunecatGoldView_2700");
                NGUITools.SetActive(lab_onedesc2, true);
                lab_onedesc.gameObject.SetActive(false);
            } else if (Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].firstTimes > 0) {
                NGUITools.SetActive(lab_onedesc2, false);
                m_Onehhhd.SetActive(false);
                lab_onedesc.gameObject.SetActive(true);
    	        lab_onedesc.text = string.Format("{0}", this.m_CurGoldRoulette.firstPrice);
                lab_onedesc.gameObject.FindInChild<UISprite>("sprite").spriteName = com.game.consts.StoreShopConst.getMoneyIconByMoneyType ((com.game.consts.StoreShopConst.MoneyType)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].firstMoneyType);
                lab_onedesc.gameObject.FindChild("sprite").SetActive(true);
            } else if (Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].times > 0) {
                NGUITools.SetActive(lab_onedesc2, false);
                m_Onehhhd.SetActive(false);
                lab_onedesc.gameObject.SetActive(true);
    	        lab_onedesc.text = string.Format("{0}", this.m_CurGoldRoulette.price);
                lab_onedesc.gameObject.FindInChild<UISprite>("sprite").spriteName = com.game.consts.StoreShopConst.getMoneyIconByMoneyType((com.game.consts.StoreShopConst.MoneyType)Singleton<FortunecatMode>.Instance.m_LuckyGoldLoglist[0].moneyType);
                lab_onedesc.gameObject.FindChild("sprite").SetActive(true);
    	    } else {
                lab_onedesc2.text = LanguageManager.GetWord("FortunecatGoldView_2800");
                NGUITools.SetActive(lab_onedesc2, true);
                lab_onedesc.gameObject.SetActive(false);
                m_Onehhhd.SetActive(false);
                lab_onedesc.gameObject.SetActive(false);
    	    }


    	    if (this.m_CurGoldRoulette != null) {
    	        // With no last winner, the secondary label is shown and the main text is cleared.
    	        // Otherwise the first winner's name and amount are formatted.
    	        if (this.m_CurGoldRoulette.lastWinner.Count <= 0) {
    	            NGUITools.SetActive(lab_losttxt2, true);
    	            lab_losttxt.text = string.Empty;
    	        } else {
    	            NGUITools.SetActive(lab_losttxt2, false);
    	            lab_losttxt.text = string.Format(LanguageManager.GetWord("FortunecatGoldView_2900"), this.m_CurGoldRoulette.lastWinner[0].roleName, this.m_CurGoldRoulette.lastWinner[0].num);
    	        }
    	        // Shows the remaining draws against curMaxTimes, for example "3/10".
    	        TimeValue.text = (this.m_CurGoldRoulette.firstTimes + this.m_CurGoldRoulette.freeTimes + this.m_CurGoldRoulette.times) + "/" + this.m_CurGoldRoulette.curMaxTimes;
    	    }
    	}

    	/// <summary>
    	/// Loads the result effect asynchronously. The callback removes any previous effect first,
    	/// so at most one exists, and instantiates nothing if the view has closed by then.
    	/// </summary>
    	private void CreateEffect(string id)
    	{
            if (__Hotfix0_CreateEffect != null)
            {
                DelegateBridge dlg = __Hotfix0_CreateEffect;
                dlg.__Gen_Delegate_Imp21(this, id);
                return;
            }
            com.game.manager.AssetManager.Instance.LoadAsset<GameObject>(com.game.utils.UrlUtils.GetUIEffectUrl(id), delegate (GameObject go) {
    	        DesportEffect();
    	        if (IsOpened == false)
    	        {
    	            return;
    	        }

    	        m_effectobj = GameObject.Instantiate(go);
                com.game.module.effect.CommonEffectControler.DoGameObject(m_effectobj, url);
                m_effectobj.transform.parent = m_effect.transform;
                m_effectobj.transform.localPosition = Vector3.zero;
                // The effect is parented under m_effect at the origin with scale 100 and no
                // rotation, and its layer is reapplied to its children.
                m_effectobj.transform.localScale = new Vector3(100f, 100f, 100f);
                m_effectobj.transform.localRotation = Quaternion.identity;
    	        m_effectobj.SetActive(true);
    	        NGUITools.SetLayer(m_effectobj, m_effectobj.layer);
    	    });
    	}
    	/// <summary>
    	/// Destroys the current result effect, if any, and clears the field so that CreateEffect
    	/// and CloseView can call it repeatedly.
    	/// </summary>
    	private void DesportEffect()
    	{
            if (__Hotfix0_DesportEffect != null)
            {
                DelegateBridge dlg = __Hotfix0_DesportEffect;
                dlg.__Gen_Delegate_Imp13(this);
                return;
            }
    	    if (m_effectobj != null)
    	    {
    	        GameObject.Destroy(m_effectobj);
    	    }
    	    m_effectobj = null;
    	}
    

    }

}
