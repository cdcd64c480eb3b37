/*
 * Runs the result screen shown after a dungeon run ends: the star grade, the clear time,
 * first-pass and drop rewards, an optional five-card draw, and a paid double-reward button.
 * HandleAfterOpenView calls InitAwardUI, which loads the award data into awards and hides the
 * star, item, card and button sections. A 0.5 second timer then starts ShowAwardAnim, which plays
 * the stars, writes the time and reveals the items, bottom buttons and an auto-close countdown.
 * CloseOnClick and onDoubleGet branch on canDraw and hadDraw: while a draw is still owed they
 * start the card sequence, and otherwise they claim the reward and end the award flow.
 * HandleBeforeCloseView clears awards, and the handlers use that null value as the sign that the
 * view has already closed.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Guild;
using Com.Game.Module.Manager;
using Com.Game.Module.TeamCopy;
using UnityEngine;
using Assets.Scripts.com.game.module.copy;
using Com.Game.Module.Exploration;
using Assets.Scripts.com.game.module.Alchemy;
using com.game.module.ContendBoss;
using com.game.manager;
using com.game.module.map;
using com.game.module.DamageInfo;
using com.game.module.effect;
using com.game.module.Guide;
using com.game.module.main;
using com.game.sound;
using com.game.module.test;
using com.net.debug;
using Assets.Scripts.com.game.module.DungeonEnter;
using com.game.module.SurviveDungeon;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// A singleton view on the middle layer, loaded from its own asset bundle and destroyed when
    /// closed. Much of its state is reset in InitAwardUI and HandleBeforeCloseView, so each opening
    /// starts fresh.
    /// </summary>
    public class CopyAwardView : BaseView<CopyAwardView>
    {
        #region 常量
        /// <summary>
        /// The number of card slots in the draw layout. Init, playCardsAnim and getRandomArr all
        /// assume exactly this many cards, named "1" to "5" under the cards node.
        /// </summary>
        private const byte cardsCount = 5;
        #endregion

        #region UI资源变量
        /// <summary>
        /// An overlay that ShowDrogItem turns on while reward tweens play and turns off before the
        /// bottom buttons appear.
        /// </summary>
        private GameObject topMask;
        
        /// <summary>
        /// Increased once for each card that openOneCards actually turns over, including the cards
        /// turned over automatically after the draw.
        /// </summary>
        public int curGuideIndex = 0;
        public int curGuideMax = 0;

        /// <summary>
        /// Countdown label on the close button, used for auto steps 1 and 3. fan_autoLabel below is
        /// the countdown for the card pick in step 2. Both stay hidden except while a countdown
        /// runs.
        /// </summary>
        private UILabel ok_autoLabel;
        private UILabel fan_autoLabel;

        public Button btn_ok;
        public Button btn_damage;

        private Button btnDouble;
        private UILabel labelDoubleCost;
        #endregion
		public CopyAwardView()
		{
		}

		public override string url
		{
			get
			{
				return "UI/Copy/CopyAwardView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		protected override UISprite Mask
		{
			get
			{
				return this.FindInChild<UISprite>("bg/mask");
			}
		}

		public override bool IsFullUI
		{
			get
			{
				return false;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override bool IsCloseCantrol
		{
			get
			{
				return false;
			}
		}

		public override bool waiting
		{
			get
			{
				return false;
			}
		}
	
        /// <summary>
        /// Card transforms in slot order, so index 0 is the card named "1". Init fills the list and
        /// HandleBeforeCloseView empties it.
        /// </summary>
        private List<Transform> cards = new List<Transform>();
        /// <summary>
        /// The back-face button of each card in slot order. The auto-pick in step 2 clicks the
        /// first canDrawCount of these.
        /// </summary>
        public List<Button> cardButtons = new List<Button>();

        private GameObject star1;
        private GameObject star2;
        private GameObject star3;
        private GameObject baseItemObj;
        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject cardsObj;
        private UISprite titleSprite;
        private UILabel txtTime;
        private GameObject topGo;
        private GameObject awardItemsGo;
        private GameObject bottomGo;
        private UILabel txtShuchupinji;
        private GameObject bottomLabelsGo1;
        private GameObject bottomLabelsGo2;
        private GameObject teamCopyRate;

        private GameObject firstPassItem1; //首次通过奖励
        private GameObject firstPassItem2; //首次通过三星奖励
        private GameObject firstPassTag1;
        private GameObject firstPassTag2;
        private TweenPlay tweenStar1;
        private TweenPlay tweenStar2;
        private TweenPlay tweenStar3;
        private TweenScale tweenScaleTop;

        private GameObject statobj; //评分
        private Button btn_return;
        /// <summary>
        /// Slot indices (0 to 4) of cards already turned over, in the order they were opened. Its
        /// Count also picks the next reward entry in openOneCards.
        /// </summary>
        private List<int> openCardList = new List<int>();
        /// <summary>
        /// Set once the player has opened canDrawCount cards. From then on, CloseOnClick claims the
        /// reward instead of starting the draw again.
        /// </summary>
        private bool hadDraw = false;
        /// <summary>
        /// Becomes true only after the cards finish sliding back from the shuffle. Card clicks are
        /// ignored until then.
        /// </summary>
        private bool hadShuffle = false;


        #region

        /// <summary>
        /// The award data taken from AwardMode in InitAwardUI. HandleBeforeCloseView sets it to
        /// null, and CloseOnClick checks for that to ignore late calls.
        /// </summary>
        private AwardVo awards;
        private UILabel desc;

        private UISprite title;
        private UILabel proLabel;
        private GameObject titleObj;
        private UILabel topLabel;
        private UISprite loseSprite;

        /// <summary>
        /// Set by OpenTitleView. When true and the run is a first pass, HandleAfterOpenView shows
        /// the title reward in place of the drop list.
        /// </summary>
        private bool istitle = false;
        /// <summary>
        /// The last effect instance found under the effect parent. loadEffect uses it while
        /// removing an older copy by name.
        /// </summary>
        private GameObject effectGo;
        #endregion
		/// <summary>
		/// Looks up every UI node by path and wires the button handlers. Later methods use these
		/// references without checking them for null, so a renamed node in the prefab fails here or
		/// at first use.
		/// </summary>
		protected  override void Init()
        {
            openCardList = new List<int>();
            cards = new List<Transform>();
            topMask = FindChild("toppanel");
            topGo = FindChild("win/top");
            awardItemsGo = FindChild("win/awardItems");
            bottomGo = FindChild("win/bottom");
            cardsObj = FindChild("cards");
            bottomLabelsGo1 = FindChild("win/bottom/labels1");
            bottomLabelsGo2 = FindChild("win/bottom/labels2");
            statobj = FindChild("win/top/stars");

            ok_autoLabel = this.FindInChild<UILabel>("win/bottom/btn_close/autolabel");
            fan_autoLabel = this.FindInChild<UILabel>("win/autolabel");
            btn_ok = this.FindInChild<Button>("win/bottom/btn_close");
            // The close button and the double-reward button share the same branching: start the
            // card draw if one is owed, otherwise settle the reward.
            btn_ok.onClick = CloseOnClick;
            btn_damage = this.FindInChild<Button>("win/bottom/btn_damage");
            btnDouble = this.FindInChild<Button>("win/bottom/btn_double");
            btn_return = this.FindInChild<Button>("win/bottom/btn_return");


            // The return button is hidden below and is only wired here. It can end the award flow
            // only when no draw is pending.
            btnDouble.onClick = onDoubleGet;
            btn_return.onClick = onReturnClick;
            labelDoubleCost = this.FindInChild<UILabel>("win/bottom/btn_double/diamond");
            btn_return.SetActive(false);
            tweenScaleTop = this.FindInChild<TweenScale>("win/top");

            star1 = FindChild("win/top/stars/1");
            star2 = FindChild("win/top/stars/2");
            star3 = FindChild("win/top/stars/3");

            tweenStar1 = star1.GetComponent<TweenPlay>();
            tweenStar2 = star2.GetComponent<TweenPlay>();
            tweenStar3 = star3.GetComponent<TweenPlay>();
            titleSprite = this.FindInChild<UISprite>("win/top/title");
            txtTime = this.FindInChild<UILabel>("win/top/time");

            scrollView = this.FindInChild<UIScrollView>("win/awardItems/drogScrollView");
            grid = this.FindInChild<UIGrid>("win/awardItems/drogScrollView/grid");
            baseItemObj = FindChild("win/awardItems/drogScrollView/1");
            firstPassItem1 = FindChild("win/awardItems/firstPass/item1");
            firstPassItem2 = FindChild("win/awardItems/firstPass/item2");
            txtShuchupinji = this.FindInChild<UILabel>("teamCopyRate/teamCopyTxt");
            teamCopyRate = FindChild("teamCopyRate");
            desc = this.FindInChild<UILabel>("win/bottom/desc");
            // Builds the five card slots from the nodes "cards/1" to "cards/5". A card is clicked
            // through its "Beimian" back face, so CardsOnClick receives that child and moves up to
            // its parent.
            int key = 0;
            for (key = 1; key <= cardsCount; key++)
            {
                cards.Add(this.FindInChild<Transform>("cards/" + key));
                GameObject front = NGUITools.FindChild(cards[key - 1].gameObject, "Beimian");
                Button btn = front.GetComponent<Button>();
                btn.onClick = CardsOnClick;
                cardButtons.Add(btn);
            }

            // The countdown labels stay hidden until doAutoStep starts a countdown. cancelAutoStep
            // hides them again.
            ok_autoLabel.gameObject.SetActive(false);
            fan_autoLabel.gameObject.SetActive(false);

            title = this.FindInChild <UISprite>("win/awardItems/titleObj/title");
            proLabel = this.FindInChild<UILabel>("win/awardItems/titleObj/proLabel");
            titleObj = FindChild("win/awardItems/titleObj");
            topLabel = this.FindInChild<UILabel>("win/top/topLabel");
            loseSprite = this.FindInChild<UISprite>("win/top/lose");
            // The lose marker is shown only for a guild monster invasion reward that was not won
            // (see HandleAfterOpenView).
            NGUITools.SetActive(loseSprite, false);
        }

        #region 铜钱卷
        /// <summary>
        /// Ends the award flow only when there is no draw, or the draw is already done. While a
        /// draw is still owed, a click does nothing.
        /// </summary>
        private void onReturnClick(GameObject go)
        {
            if (!awards.canDraw || hadDraw)
            {
                AwardControl.Instance.AwardEnd();
            }
        }
        /// <summary>
        /// Handler for the double-reward button. HandleAfterOpenView also calls it with null for
        /// contend boss results. If a card draw is still owed, it starts the draw exactly as
        /// CloseOnClick does. Otherwise it tries to buy the doubled reward.
        /// </summary>
        public void onDoubleGet(GameObject go)
        {
            if (awards.canDraw && !hadDraw)
            {
                btn_ok.SetActive(false);
                btn_damage.SetActive(false);
                btnDouble.SetActive(false);
                ShowAward();
                playCardsAnim();
                playShowRateCard();
            }
            else
            {
                // In test mode the view just closes without asking for any reward.
                if (AwardMode.Instance.isTestMode)
                {
                    CloseView();
                    return;
                }
                // The diamond price comes from GetExpDoubleGetCostByMap. If the player has too few
                // diamonds, a message is shown and the view stays open so they can still pick a
                // different button.
                if(MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diamond) < GetExpDoubleGetCostByMap())
                {
                    MessageManager.Show(LanguageManager.GetWord("CopyAwardView_1600"));//钻石不足，无法双倍奖励
                }else
                {
                    AwardMode.Instance.GetDoubleReward();
                    AwardControl.Instance.AwardEnd();
                }
            }
        }
        /// <summary>
        /// Switches the title sprite to the draw-stage title and moves the time label into
        /// position, before the cards appear.
        /// </summary>
        private void ShowAward()
        {
            titleSprite.spriteName = "choujiang";
            titleSprite.MakePixelPerfect();
            txtTime.transform.localPosition = new Vector3(13,-111,0);
        }

		/// <summary>
		/// Returns the diamond price of the double reward for the current dungeon. The exp dungeon
		/// prices against awards.exp. The gold dungeon and map type 5 subtypes 25 to 32 price
		/// against awards.gold, each with its own config id passed to
		/// DailyDungeonMode.GetExpDoublePrice. Any other map gets 0.
		/// </summary>
		public uint GetExpDoubleGetCostByMap()
        {
            if(DailyDungeonMode.Instance.IsExpDungeon())
            {
                return DailyDungeonMode.Instance.GetExpDoublePrice(4701, awards.exp, DailyDungeonMode.Instance.currentN);
            }
            else if (DailyDungeonMode.Instance.IsGoldDungeon())
            {
                return DailyDungeonMode.Instance.GetExpDoublePrice(4702, awards.gold, DailyDungeonMode.Instance.currentN);
            }
            else if (MapParser.Instance.MapVo.type == 5)
            {
                // Each subtype from 25 to 32 has its own price id. The id is the only thing that
                // changes from branch to branch.
                if (MapParser.Instance.MapVo.subtype == 25)
                {
                    return DailyDungeonMode.Instance.GetExpDoublePrice(4924, awards.gold, DailyDungeonMode.Instance.currentN);
                }
                else if (MapParser.Instance.MapVo.subtype == 26)
                {
                    return DailyDungeonMode.Instance.GetExpDoublePrice(4925, awards.gold, DailyDungeonMode.Instance.currentN);
                }
                else if (MapParser.Instance.MapVo.subtype == 27)
                {
                    return DailyDungeonMode.Instance.GetExpDoublePrice(4926, awards.gold, DailyDungeonMode.Instance.currentN);
                }
                else if (MapParser.Instance.MapVo.subtype == 28)
                {
                    return DailyDungeonMode.Instance.GetExpDoublePrice(4927, awards.gold, DailyDungeonMode.Instance.currentN);
                }
                else if (MapParser.Instance.MapVo.subtype == 29)
                {
                    return DailyDungeonMode.Instance.GetExpDoublePrice(4928, awards.gold, DailyDungeonMode.Instance.currentN);
                }
                else if (MapParser.Instance.MapVo.subtype == 30)
                {
                    return DailyDungeonMode.Instance.GetExpDoublePrice(4929, awards.gold, DailyDungeonMode.Instance.currentN);
                }
                else if (MapParser.Instance.MapVo.subtype == 31)
                {
                    return DailyDungeonMode.Instance.GetExpDoublePrice(4930, awards.gold, DailyDungeonMode.Instance.currentN);
                }
                else if (MapParser.Instance.MapVo.subtype == 32)
                {
                    return DailyDungeonMode.Instance.GetExpDoublePrice(4933, awards.gold, DailyDungeonMode.Instance.currentN);
                }
            }

            // Reached for maps that match none of the cases above, including map type 5 with a
            // subtype outside 25 to 32.
            return 0;
        }

        /// <summary>
        /// Opens the view and records whether the title reward layout is wanted.
        /// HandleAfterOpenView reads istitle when it decides between the title panel and the drop
        /// list.
        /// </summary>
        public void OpenTitleView(bool isTitle)
        {
            base.OpenView();
            istitle = isTitle;
        }
        #endregion

		/// <summary>
		/// Called after the view opens. It sets up the award UI, the team rating panel and the
		/// effects, then picks one of three layouts: the title reward for a first pass, the guild
		/// invasion result, or the normal star and drop view.
		/// </summary>
		protected override void  HandleAfterOpenView()
		{
            // The alchemy view is closed before the result screen is built.
            if (AlchemyView.Instance.IsOpened) AlchemyView.Instance.CloseView();

			base.HandleAfterOpenView();
			ViewManager.HidePrevFullUI(this, false);

			// Preloads sound 3013, which ShowStars plays for each star that lights up.
			var SoundPath = SoundMgr.Instance.GetUISoundAssetPath("3013");
			AssetManager.Instance.LoadAsset<AudioClip>(SoundPath, null, "3013", true, true, false, false, true);

            var vo = BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId);
            #region  屏蔽台湾版显示
            // The VIP bonus text is hidden in the TW_CHECK function mode and filled from
            // VipAddTimes in all other modes.
            if (GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK)
            {
                desc.text = VipAddTimes();
            }
            else
            {
                NGUITools.SetActive(desc, false);
            }
            #endregion


            // InitAwardUI must run first, because it sets awards, and everything after this line
            // reads awards.
            InitAwardUI();
            showTeamCopyRateView();
            // Contend boss results skip the star animation. They show the bottom bar at once and
            // go straight to onDoubleGet, which opens the card draw when one is owed.
            if (!ContendBossMode.Instance.isContendBoss())
                vp_Timer.In(0.5f, ShowAwardAnim);
            else
            {
                bottomGo.SetActive(true);
                statobj.SetActive(false);
                onDoubleGet(null);
            }
            
            // Attaches effect 50012 to the double-reward button. The load is asynchronous, and the
            // effect is placed when the asset arrives.
            loadEffect(btnDouble.gameObject, "50012");

            // The title reward replaces the drop list only when a title view was asked for and
            // this is the first pass.
            if (istitle && awards.isFirstPass)
            {
                scrollView.gameObject.SetActive(false);
                titleObj.gameObject.SetActive(true);
                TitleStarController tsc = null;
                // The title id comes from the dungeon-tree row of the current map. If no row
                // exists, the title panel is shown empty.
                SysDungeonTreeVo dungeonVo = BaseDataMgr.instance.GetDataById<SysDungeonTreeVo>(MapParser.Instance.MapId);
                if (dungeonVo != null)
                {
                    SysTitleVo titlevo = BaseDataMgr.instance.GetDataById<SysTitleVo>((uint)dungeonVo.get_title);
                    if (titlevo != null)
                    {
                        title.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
                        title.spriteName = titlevo.res_id.ToString();

                        // Each attribute row is read as [attribute id, value, value] and becomes a
                        // line "name : +value". For example, two rows give two lines, each ending
                        // in a newline.
                        int[][] arrAttr = StringUtils.GetArrayStringToInt2(titlevo.attr);
                        string langStr = string.Empty;
                        for (int i = 0; i < arrAttr.Length; i++)
                        {
                            langStr += LanguageManager.GetWord("Role.Attr" + arrAttr[i][0]) + " : +" +
                                VoUtils.GetAttrValue((uint)arrAttr[i][0], (uint)arrAttr[i][1], (uint)arrAttr[i][2], true) + "\n";
                        }
                        proLabel.text = langStr;
                        // Titles with a star value above 10 get a star row 20 units below the
                        // icon.
                        if (titlevo.star > 10)
                        {
                            tsc = NGUITools.AddMissingComponent<TitleStarController>(title.gameObject);
                            Vector2 vec = Vector2.zero;
                            vec.y = -20;
                            tsc.ShowStars(titlevo.star, vec, 1, 28);
                        }
                    }
                    // When there is no title row, or its star value is 10 or less, any star
                    // controller already on the icon is reset to zero stars. This keeps stars from
                    // an earlier title from staying on screen.
                    if (titlevo == null || titlevo.star <= 10)
                    {
                        tsc = title.gameObject.GetComponent<TitleStarController>();
                        if (tsc != null)
                        {
                            tsc.ShowStars(0, Vector2.zero, 1, 28);
                        }
                    }
                }
            }
            else
            {
                // In the normal layout, stars are shown except for contend boss results, and the
                // drop list takes the place of the title panel.
                statobj.SetActive(!ContendBossMode.Instance.isContendBoss());
                scrollView.gameObject.SetActive(true);
                titleObj.gameObject.SetActive(false);
            }

            SysMapVo currMapVo = MapParser.Instance.MapVo;
            // Team hook copies and guild invasion rewards hide the star grade, even if it was
            // turned on above.
            if(MapParser.Instance.IsTeamHookCopy)
            {
                statobj.SetActive(false);
            }
            topLabel.text = string.Empty;
            // The guild invasion result shows its own top text. The lose sprite is shown only when
            // the invasion was not won.
            if (GuildMonsterInvadeMode.Instance.isGuileReward)
            {
                NGUITools.SetActive(loseSprite, !GuildMonsterInvadeMode.Instance.IsWin);
                topLabel.text = LanguageManager.GetWord("CopyAwardView_1700");
                statobj.SetActive(false);
            }
		}

        #region 通关奖励特效
        /// <summary>
        /// Loads a UI effect by id and attaches it to the parent at the origin, 1.1 times its
        /// prefab scale. Any earlier child with the same name is destroyed first, so reopening the
        /// view does not stack copies.
        /// </summary>
        private void loadEffect(GameObject parent, String effectId)
        {
            String url = UrlUtils.GetUIEffectUrl(effectId);
            // The prefab arrives in a callback. By then the parent may be gone, so it is checked
            // again before use.
            AssetManager.Instance.LoadAsset<GameObject>(url, (prefab) =>
            {
                if (parent == null)
                    return;
                if (null != prefab)
                {
                    // 按照名字删除老特效
                    this.effectGo = NGUITools.FindChild(parent, effectId);
                    if (this.effectGo != null)
                    {
                        GameObject.Destroy(this.effectGo);
                        this.effectGo = null;
                    }

                    var effectItem = GameObject.Instantiate(prefab);
                    CommonEffectControler.DoGameObject(effectItem, url);
                    // 设置层级
                    switch (LayerMask.LayerToName(parent.layer))
                    {
                        // An effect on an NGUI-layer parent is drawn on the Viewport layer. An
                        // effect on any other parent goes to TopUI.
                        case "NGUI":
                            NGUITools.SetLayer(effectItem, LayerMask.NameToLayer("Viewport"));
                            break;
                        default:
                            //TopUI的层级
                            NGUITools.SetLayer(effectItem, LayerMask.NameToLayer("TopUI"));
                            break;
                    }
                    // The instance stays inactive while it is renamed, parented and transformed,
                    // and is turned on only once in its final place.
                    effectItem.SetActive(false);
                    effectItem.name = effectId;

                    // The prefab's own scale is saved before parenting, and then multiplied by
                    // 1.1.
                    Vector3 vec = effectItem.transform.localScale;
                    effectItem.transform.parent = parent.transform;
                    effectItem.transform.localPosition = Vector3.zero;
                    effectItem.transform.localScale = vec * 1.1f;
                    effectItem.transform.localEulerAngles = Vector3.zero;
                    effectItem.SetActive(true);
                }
            });
        }
        #endregion
        /// <summary>
        /// Builds the VIP bonus line for map type 2, subtypes 1 to 3. The value comes from the
        /// SysVipDroitVo row with key vip * 100 + 38, 39 or 40. For example, VIP 3 on subtype 2
        /// reads row 339. Other map types return an empty string, which leaves the description
        /// blank.
        /// </summary>
        private string VipAddTimes()
        {
            var vo = BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId);
            // Players without VIP, and VIP players whose row is missing, get the same text
            // followed by "0".
            if (MeVo.instance.vip != 0)
            {
                if (vo.type == 2 && vo.subtype == 1)
                {
                    SysVipDroitVo droitVo = BaseDataMgr.instance.GetDataById<SysVipDroitVo>(MeVo.instance.vip * 100 + 38);
                    if (droitVo != null)
                    {
                        return LanguageManager.GetWord("CopyAwardView_1800") + droitVo.value;
                    }
                    else
                    {
                        return LanguageManager.GetWord("CopyAwardView_1800") + "0";
                    }
                }
                else if (vo.type == 2 && vo.subtype == 2)
                {
                    SysVipDroitVo droitVo = BaseDataMgr.instance.GetDataById<SysVipDroitVo>(MeVo.instance.vip * 100 + 39);
                    if (droitVo != null)
                    {
                        return LanguageManager.GetWord("CopyAwardView_1800") + droitVo.value;
                    }
                    else
                    {
                        return LanguageManager.GetWord("CopyAwardView_1800") + "0";
                    }
                }
                else if (vo.type == 2 && vo.subtype == 3)
                {
                    SysVipDroitVo droitVo = BaseDataMgr.instance.GetDataById<SysVipDroitVo>(MeVo.instance.vip * 100 + 40);
                    if (droitVo != null)
                    {
                        return LanguageManager.GetWord("CopyAwardView_1800") + droitVo.value;
                    }
                    else
                    {
                        return LanguageManager.GetWord("CopyAwardView_1800") + "0";
                    }
                }
            }
            else
            {
                if (vo.type == 2 && vo.subtype == 1)
                {
                    return LanguageManager.GetWord("CopyAwardView_1800") + "0";
                }
                else if (vo.type == 2 && vo.subtype == 2)
                {
                    return LanguageManager.GetWord("CopyAwardView_1800") + "0";
                }
                else if (vo.type == 2 && vo.subtype == 3)
                {
                    return LanguageManager.GetWord("CopyAwardView_1800") + "0";
                }
            }
            // Also reached by a VIP player whose map is not type 2 with subtype 1 to 3.
            return string.Empty;
        }

		/// <summary>
		/// Resets per-opening state before the view closes, and queues a follow-up panel or guide
		/// based on the map being left.
		/// </summary>
		protected override void  HandleBeforeCloseView()
		{
            EffectMgr.Instance.RemoveAllUIEffect();
			// Emptying cards and openCardList here means the next Init must rebuild the card
			// slots.
			openCardList.Clear();
			cards.Clear();
			// From now on, any late timer that calls CloseOnClick finds awards null and returns
			// without acting.
			awards = null;
            grid = null;
            isDevlopCopy = false;
            // Gold and exp copies queue a panel (137 or 136) to open after the copy is exited.
            // Contend boss shows its exit guide instead.
            if (MapParser.Instance.IsGoldCopy)
            {
                CopyMode.Instance.SetAfterExitCopyOpenPanel(137, null);
            }
            else if(MapParser.Instance.IsExpCopy)
            {
                CopyMode.Instance.SetAfterExitCopyOpenPanel(136, null);
            }
            else if(MapParser.Instance.isContendBoss)
            {
                MainTopRightView.Instance.ShowExitGuide();
            }
            // The guild reward flag is cleared here, so the next result screen does not use the
            // guild layout.
            GuildMonsterInvadeMode.Instance.isGuileReward = false;
		}

		/// <summary>
		/// Reads the award from AwardMode and fills the bottom labels to suit the kind of dungeon.
		/// It then resets the draw flags and hides the stars, items, cards and bottom bar until the
		/// timed reveal. Finally it decides whether the double-reward button and its price are
		/// shown.
		/// </summary>
		private void InitAwardUI()
		{
            btn_damage.label.text = LanguageManager.GetWord("CopyAwardView_100");
            btn_damage.onClick = DamageOnClick;

            // Every later method reads this shared copy of the award.
            awards = AwardMode.Instance.award;
			SysMapVo map = BaseDataMgr.instance.GetMapVo(awards.copyId);
            SysMapVo currMapVo = MapParser.Instance.MapVo;
			string time="";
            // Contend boss, team hook and guild reward results take the else branch, which hides
            // both label groups and the time.
            if (!ContendBossMode.Instance.isContendBoss() && !MapParser.Instance.IsTeamHookCopy && !GuildMonsterInvadeMode.Instance.isGuileReward)
			{
                // Exploration copies show the grade and light the first grade markers. For grade
                // 2, markers "1" and "2" are shown and "3" is hidden.
                if (ExplorationMode.Instance.isExplorationCopy(awards.copyId))
                {
                    bottomLabelsGo1.SetActive(false);
                    bottomLabelsGo2.SetActive(true);
                    NGUITools.FindInChild<UILabel>(bottomLabelsGo2, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_200"), string.Format("[1aba00]{0}[-]", awards.grade.ToString()));
                    // The loop counts down from 3 so every marker is set. Grade 0 hides all three
                    // markers.
                    for (int i = 3; i > 0; i--)
                    {
                        NGUITools.FindChild(bottomLabelsGo2, i.ToString()).SetActive(i <= awards.grade);
                    }
                }
                else if(MapParser.Instance.isMainCopy)
                {
                    bottomLabelsGo1.SetActive(true);
                    btnDouble.SetActive(false);
                    // The first value of the map's evaluation list is a time limit, written as
                    // mm:ss in the label.
                    int eTime = StringUtils.GetArrayStringToInt(map.evaluation)[0];
                    time = string.Format("[1aba00]{0}[-]", TimeUtil.GetTimeMmss(eTime));
                    NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "time").text = string.Format(LanguageManager.GetWord("CopyAwardView_300"), time);
                    NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_1900"), string.Format("[1aba00]{0}[-]", 3));
                    bottomLabelsGo2.SetActive(false);
                    NGUITools.SetActive(desc, false);
                }
                else
                {
                    bottomLabelsGo1.SetActive(true);
                    bottomLabelsGo2.SetActive(false);
                    // eTime is needed only by the final fallback branch below. The type 5 subtype
                    // branches parse the evaluation list again themselves.
                    int eTime = StringUtils.GetArrayStringToInt(map.evaluation)[0];
                    if (DailyDungeonMode.Instance.IsExpDungeon())
                    {
                        NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "time").text = LanguageManager.GetWord("CopyAwardView_1200");
                        NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_1300"), string.Format("[1aba00]{0}[-]", 3));
                    }
                    else if(DailyDungeonMode.Instance.IsGoldDungeon())
                    {
                        NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "time").text = LanguageManager.GetWord("CopyAwardView_1400");
                        NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_1500"), string.Format("[1aba00]{0}[-]", 3));
                    }
                    else if (SurviveDungeonMode.Instance.IsInDungeon())
                    {
                        NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "time").text = LanguageManager.GetWord("CopyAwardView_2100");
                        NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_400"), string.Format("[1aba00]{0}[-]", 3));
                    }
                    else if (MapParser.Instance.MapVo.type == 5)
                    {
                        // Subtypes 25 to 32 share the same label words, and differ only in the
                        // branch taken.
                        if (MapParser.Instance.MapVo.subtype == 25)
                        {
                            time = string.Format("[1aba00]{0}[-]", TimeUtil.GetTimeMmss(StringUtils.GetArrayStringToInt(map.evaluation)[0]));
                            NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "time").text = string.Format(LanguageManager.GetWord("CopyAwardView_2000"), time);
                            NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_1300"), string.Format("[1aba00]{0}[-]", 3));
                        }
                        else if(MapParser.Instance.MapVo.subtype == 26)
                        {
                            time = string.Format("[1aba00]{0}[-]", TimeUtil.GetTimeMmss(StringUtils.GetArrayStringToInt(map.evaluation)[0]));
                            NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "time").text = string.Format(LanguageManager.GetWord("CopyAwardView_2000"), time);
                            NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_1300"), string.Format("[1aba00]{0}[-]", 3));
                        }
                        else if (MapParser.Instance.MapVo.subtype == 27)
                        {
                            time = string.Format("[1aba00]{0}[-]", TimeUtil.GetTimeMmss(StringUtils.GetArrayStringToInt(map.evaluation)[0]));
                            NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "time").text = string.Format(LanguageManager.GetWord("CopyAwardView_2000"), time);
                            NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_1300"), string.Format("[1aba00]{0}[-]", 3));
                        }
                        else if (MapParser.Instance.MapVo.subtype == 28)
                        {
                            time = string.Format("[1aba00]{0}[-]", TimeUtil.GetTimeMmss(StringUtils.GetArrayStringToInt(map.evaluation)[0]));
                            NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "time").text = string.Format(LanguageManager.GetWord("CopyAwardView_2000"), time);
                            NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_1300"), string.Format("[1aba00]{0}[-]", 3));
                        }
                        else if (MapParser.Instance.MapVo.subtype == 29)
                        {
                            time = string.Format("[1aba00]{0}[-]", TimeUtil.GetTimeMmss(StringUtils.GetArrayStringToInt(map.evaluation)[0]));
                            NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "time").text = string.Format(LanguageManager.GetWord("CopyAwardView_2000"), time);
                            NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_1300"), string.Format("[1aba00]{0}[-]", 3));
                        }
                        else if (MapParser.Instance.MapVo.subtype == 30)
                        {
                            time = string.Format("[1aba00]{0}[-]", TimeUtil.GetTimeMmss(StringUtils.GetArrayStringToInt(map.evaluation)[0]));
                            NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "time").text = string.Format(LanguageManager.GetWord("CopyAwardView_2000"), time);
                            NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_1300"), string.Format("[1aba00]{0}[-]", 3));
                        }
                        else if (MapParser.Instance.MapVo.subtype == 31)
                        {
                            time = string.Format("[1aba00]{0}[-]", TimeUtil.GetTimeMmss(StringUtils.GetArrayStringToInt(map.evaluation)[0]));
                            NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "time").text = string.Format(LanguageManager.GetWord("CopyAwardView_2000"), time);
                            NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_1300"), string.Format("[1aba00]{0}[-]", 3));
                        }
                        else if (MapParser.Instance.MapVo.subtype == 32)
                        {
                            time = string.Format("[1aba00]{0}[-]", TimeUtil.GetTimeMmss(StringUtils.GetArrayStringToInt(map.evaluation)[0]));
                            NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "time").text = string.Format(LanguageManager.GetWord("CopyAwardView_2000"), time);
                            NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_1300"), string.Format("[1aba00]{0}[-]", 3));
                        }
                        else
                        {
                            // Map type 5 outside subtypes 25 to 32 uses the general time and grade
                            // wording. Other map types that reach this branch get no label text
                            // here.
                            time = string.Format("[1aba00]{0}[-]", TimeUtil.GetTimeMmss(eTime));
                            NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "time").text = string.Format(LanguageManager.GetWord("CopyAwardView_300"), time);
                            NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "label").text = string.Format(LanguageManager.GetWord("CopyAwardView_400"), string.Format("[1aba00]{0}[-]", 3));
                        }
                    }
                }
			}
            else
            {
                // The inner labels and the time are also hidden, so nothing from a previous
                // opening stays visible once the groups are shown again.
                bottomLabelsGo1.SetActive(false);
                bottomLabelsGo2.SetActive(false);
                NGUITools.SetActive(txtTime, false);
                NGUITools.SetActive(NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "time"), false);
                NGUITools.SetActive(NGUITools.FindInChild<UILabel>(bottomLabelsGo1, "label"), false);
            }
			// A new award starts with no draw done and no shuffle finished.
			hadDraw = false;
			hadShuffle = false;
			titleSprite.spriteName = "ld_3";
			titleSprite.MakePixelPerfect();
			// Star 1 is not hidden here. Stars 2 and 3 stay hidden until ShowStars plays them for
			// grades 2 and 3.
			star2.SetActive (false);
			star3.SetActive (false);
			bottomGo.SetActive (false);
			awardItemsGo.SetActive (false);
			cardsObj.SetActive (false);
            // The guild reward hides the double button. A later branch for a daily dungeon or a
            // type 5 map can still turn it back on.
            if (GuildMonsterInvadeMode.Instance.isGuileReward)
            {
                btnDouble.SetActive(false);
            }
			// Daily dungeons and map type 5 subtypes 25 to 32 show the double button with its
			// price. Other type 5 maps hide it. All remaining maps keep whatever state the earlier
			// branches left.
			if (DailyDungeonMode.Instance.IsDailyDungeon())
            {
                btnDouble.SetActive(true);
                uint double_price = GetExpDoubleGetCostByMap();
                labelDoubleCost.text = double_price.ToString();
            }
            else if (MapParser.Instance.MapVo.type == 5)
            {
                // Each subtype here runs the same steps: show the button and write the price from
                // GetExpDoubleGetCostByMap.
                if (MapParser.Instance.MapVo.subtype == 25)
                {
                    btnDouble.SetActive(true);
                    uint double_price = GetExpDoubleGetCostByMap();
                    labelDoubleCost.text = double_price.ToString();
                }
                else if (MapParser.Instance.MapVo.subtype == 26)
                {
                    btnDouble.SetActive(true);
                    uint double_price = GetExpDoubleGetCostByMap();
                    labelDoubleCost.text = double_price.ToString();
                }
                else if (MapParser.Instance.MapVo.subtype == 27)
                {
                    btnDouble.SetActive(true);
                    uint double_price = GetExpDoubleGetCostByMap();
                    labelDoubleCost.text = double_price.ToString();
                }
                else if (MapParser.Instance.MapVo.subtype == 28)
                {
                    btnDouble.SetActive(true);
                    uint double_price = GetExpDoubleGetCostByMap();
                    labelDoubleCost.text = double_price.ToString();
                }
                else if (MapParser.Instance.MapVo.subtype == 29)
                {
                    btnDouble.SetActive(true);
                    uint double_price = GetExpDoubleGetCostByMap();
                    labelDoubleCost.text = double_price.ToString();
                }
                else if (MapParser.Instance.MapVo.subtype == 30)
                {
                    btnDouble.SetActive(true);
                    uint double_price = GetExpDoubleGetCostByMap();
                    labelDoubleCost.text = double_price.ToString();
                }
                else if (MapParser.Instance.MapVo.subtype == 31)
                {
                    btnDouble.SetActive(true);
                    uint double_price = GetExpDoubleGetCostByMap();
                    labelDoubleCost.text = double_price.ToString();
                }
                else if (MapParser.Instance.MapVo.subtype == 32)
                {
                    btnDouble.SetActive(true);
                    uint double_price = GetExpDoubleGetCostByMap();
                    labelDoubleCost.text = double_price.ToString();
                }
                else
                {
                    // For other maps the button keeps the state set earlier, such as the main-copy
                    // branch hiding it.
                    btnDouble.SetActive(false);
                }
            }
        }
		
        /// <summary>
        /// Plays the star grade, then returns the camera to normal. It writes the time after 0.6
        /// seconds and reveals the reward items after 1.0 second.
        /// </summary>
        private void ShowAwardAnim()
        {
            
           
                // The star animation runs inside a try block, so a failure there still lets the
                // camera reset and the timers below run.
                try
                {
                    ShowStars();
                }
                catch (System.Exception e)
                {
                    //show star exception.
                }
            


			#region 镜头拉进
            // The map camera is set back to its normal view behind the result screen.
            MapControl.Instance.MyCamera.toNormal ();
			#endregion
            // The timers here run from this call, not one after the other. So the time appears 0.4
            // seconds before the item reveal.
            vp_Timer.In(0.6f, ShowTxtAward);
            vp_Timer.In(1.0f, ShowDrogItem);
        }

        /// <summary>
        /// Plays up to three stars for awards.grade, starting 0.3 seconds apart. When each star's
        /// tween finishes, a 30042 effect node under the matching gray slot is switched on.
        /// </summary>
        private void ShowStars()
        {
            // The top panel scales in at the same moment as the first star.
            tweenScaleTop.PlayForward();
            if (awards.grade >= 1)
            {
                // The finish handler is added to the tween's list, not made to replace it. Each
                // time the star plays, this handler is added again.
                EventDelegate.Add(tweenStar1.onFinished, () => {
                    FindChild("win/top/stars/gray1/30042").SetActive(true);
                });
                star1.SetActive(true);
                tweenStar1.PlayForward();
                SoundMgr.Instance.PlayUIAudio("3013", 0, false);
            }
            // Grades 2 and 3 depend on grade 1 being reached, so grade 2 plays stars 1 and 2 and
            // grade 3 plays all three.
            if (awards.grade >= 2)
            {
                vp_Timer.In(.3f, () =>
                {
                    EventDelegate.Add(tweenStar2.onFinished, () => {
                        FindChild("win/top/stars/gray2/30042").SetActive(true);
                    });
                    star2.SetActive(true);
                    tweenStar2.PlayForward();
                    SoundMgr.Instance.PlayUIAudio("3013", 0, true);
                });
            }
            if (awards.grade >= 3)
            {
                vp_Timer.In(.6f, () =>
                {
                    EventDelegate.Add(tweenStar3.onFinished, () => {
                        FindChild("win/top/stars/gray3/30042").SetActive(true);
                    });
                    star3.SetActive(true);
                    tweenStar3.PlayForward();
                    SoundMgr.Instance.PlayUIAudio("3013", 0, true);
                });
            }

              
        }

        /// <summary>
        /// Writes the clear time as mm:ss from awards.time, after a localized prefix.
        /// </summary>
        private void ShowTxtAward()
        {
            txtTime.text = LanguageManager.GetWord("CopyAwardView_600") + TimeUtil.GetTimeMmss ((int)awards.time);
        }

        #region 查看伤害界面自动触发相关接口

        /// <summary>
        /// The callback that doAutoStep runs when a countdown reaches zero.
        /// </summary>
        private delegate void AutoStepDelegate();   // 自动步骤派发回调

        /// <summary>
        /// Exp copies never run auto countdowns. Every other map allows them, subject to the checks
        /// in doAutoStep.
        /// </summary>
        private bool canAutoStep()
        {
            if (MapParser.Instance.IsExpCopy)    
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// The single timer handle shared by every countdown. Starting a new countdown or calling
        /// cancelAutoStep stops the one in progress.
        /// </summary>
        private vp_Timer.Handle autoStepHandler = new vp_Timer.Handle();

        /// <summary>
        /// autoStepHandler 取消计时器
        /// </summary>
        private void cancelAutoStep()
        {
            // Stops the shared countdown and hides both countdown labels. CloseOnClick and
            // CardsOnClick call it, so any player action ends the auto step.
            autoStepHandler.Cancel();
            if (ok_autoLabel)
            {
                ok_autoLabel.gameObject.SetActive(false);
            }
            if (fan_autoLabel)
            {
                fan_autoLabel.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows a countdown on a label and calls the callback when it runs out. Steps 1 and 3 use
        /// the close-button label and step 2 uses the card label. Development copies, exp copies
        /// and some high-level players get no countdown.
        /// </summary>
        private void doAutoStep(int step, AutoStepDelegate callback)
        {
            // isDevlopCopy is reset to false only in HandleBeforeCloseView, and this file never
            // sets it to true.
            if (isDevlopCopy)   //开发副本不需要自动派发
            {
                return;
            }
            // Team copies turn off the level check for this call and for every later call on this
            // instance.
            if (MapParser.Instance.isTeamCopy)
            {
                isNeedToCheckLevel = false;
            }

            if (isNeedToCheckLevel)
            {
                if (!DailyDungeonMode.Instance.IsGoldDungeon() || MapParser.Instance.MapVo.subtype != 26 || MapParser.Instance.MapVo.subtype != 28 || MapParser.Instance.MapVo.subtype != 29 ||
                    MapParser.Instance.MapVo.subtype != 30 || MapParser.Instance.MapVo.subtype != 31 || MapParser.Instance.MapVo.subtype != 32 || MapParser.Instance.MapVo.subtype != 27 ||
                    MapParser.Instance.MapVo.subtype != 25)
                {
                if (MeVo.instance.Level >= 50)
                {
                    //等级过高不需要自动派发
                    return;
                }
                }
            }

            // Placed after the level check, so exp copies stop here whatever the player's level.
            if (!canAutoStep())
            {
                return;
            }
            
            // Any countdown already running is cancelled, so two countdowns never drive the same
            // handle.
            autoStepHandler.Cancel();
            int iterator = 0;

            // Steps 1 and 3 both count down on the close-button label, because both end by calling
            // CloseOnClick.
            if (step == 1 || step == 3)  //前进倒计时
            {
                ok_autoLabel.gameObject.SetActive(true);
                // The gold dungeon, and maps of subtype 25 to 32, wait 15 seconds. Everything else
                // waits 5 seconds.
                if (DailyDungeonMode.Instance.IsGoldDungeon() || MapParser.Instance.MapVo.subtype == 26 || MapParser.Instance.MapVo.subtype == 28 || MapParser.Instance.MapVo.subtype == 29 ||
                    MapParser.Instance.MapVo.subtype == 30 || MapParser.Instance.MapVo.subtype == 31 || MapParser.Instance.MapVo.subtype == 32 || MapParser.Instance.MapVo.subtype == 27 ||
                    MapParser.Instance.MapVo.subtype == 25) 
                {
                    iterator = 14;
                }
                else
                {
                    iterator = 4;
                }
                
                // The label shows iterator + 1 straight away. Each one-second tick then shows the
                // current value and decrements it. With iterator 4 the label reads 5, 4, 3, 2, 1,
                // 0, and the callback runs on the fifth tick, when iterator drops below 0.
                okAutoHandler(ok_autoLabel, iterator + 1);
                // iterator + 1 is passed as the tick count, so the last tick is the one where
                // iterator first goes negative and the callback fires.
                vp_Timer.In(1.0f, () =>
                {
                    /// 倒计时自动执行
                    okAutoHandler(ok_autoLabel, iterator);
                    iterator--;
                    if (iterator < 0)
                    {
                        callback();
                    }
                }, iterator + 1, autoStepHandler);
            }
            else if (step == 2)
            {
                // The card pick uses a fixed 5-second countdown. Its tick count of 5 is the same
                // iterator + 1 as in the branch above.
                fan_autoLabel.gameObject.SetActive(true);
                iterator = 4;
                okAutoHandler(fan_autoLabel, iterator + 1);
                vp_Timer.In(1.0f, () =>
                {
                    /// 倒计时自动执行
                    okAutoHandler(fan_autoLabel, iterator);
                    iterator--;
                    if (iterator < 0)
                    {
                        callback();
                    }
                }, 5, autoStepHandler);
            }
        }

        /// <summary>
        /// Writes the countdown number into the label's localized format. The close-button label
        /// and the card label each use their own text.
        /// </summary>
        private void okAutoHandler(UILabel label, int iterator)
        {
            string format;
            format = label == ok_autoLabel ? LanguageManager.GetWord("CopyAwardView_810") : LanguageManager.GetWord("CopyAwardView_820");
            label.text = string.Format(format, iterator);
        }

        #endregion
        /// <summary>
        /// Returns true when there is something to list: first-pass items, souls for a first
        /// three-star pass, or any drops. ShowDrogItem uses this to decide whether to show the item
        /// panel at all.
        /// </summary>
        private bool CheckAward()
        {
            if (awards.isFirstPass && awards.firstRewardList.Count > 0)
            {
                return true;
            }

            if (awards.isFirstThreeStarPass && awards.soul > 0)
            {
                return true;
            }

            if (awards.dropList != null && awards.dropList.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Spreads the visible bottom buttons evenly across a 500-unit band centred on 0. Three
        /// buttons give a gap of 166 and a start of -166, so the x positions are -166, 0 and 166.
        /// Two buttons sit at -125 and 125, and one sits at 0. The y and z positions stay as they
        /// were.
        /// </summary>
        private void AdjustButtonPos()
        {
            List<Button> btnList = new List<Button>();
            if (btn_damage.gameObject.activeSelf)
            {
                btnList.Add(btn_damage);
            }
            if (btn_ok.gameObject.activeSelf)
            {
                btnList.Add(btn_ok);
            }
            if (btnDouble.gameObject.activeSelf)
            {
                btnList.Add(btnDouble);
            }
            //按钮区域500
            int rangeX = 500;
            // The integer division sets the gap, and padX moves the first button left by half the
            // total span.
            int btnPad = rangeX / btnList.Count;
            int padX = ((1 - btnList.Count) * btnPad) / 2;
            for (int i = 0; i < btnList.Count; i++)
            {
                Vector3 pos = btnList[i].transform.localPosition;
                btnList[i].transform.localPosition = new Vector3(padX + i * btnPad, pos.y, pos.z);
            }
        }


        /// <summary>
        /// Both flags are read by doAutoStep. isNeedToCheckLevel starts true and is only ever
        /// turned off for team copies.
        /// </summary>
        private bool isDevlopCopy = false;
        private bool isNeedToCheckLevel = true;

        /// <summary>
        /// Reveals the reward items, fired 1.0 second into ShowAwardAnim. With nothing to list, it
        /// goes straight on to CloseOnClick, which starts the draw or claims the reward. Otherwise
        /// it fills the grid, and once the item panel has moved in it shows the bottom bar and
        /// starts auto step 1.
        /// </summary>
        private void ShowDrogItem()
        {
            // The bottom bar is still turned on after CloseOnClick in this case. So if the draw
            // starts, its buttons are already visible, and CloseOnClick hides the ones it needs to
            // hide.
            if (!CheckAward())
            {
                CloseOnClick(null);
                bottomGo.SetActive(true);
                return;
            }

            // The panel must be active before AdjustButtonPos reads which buttons are active.
            awardItemsGo.SetActive(true);
            AdjustButtonPos();
            TweenPlay twp1 = null;
            TweenPlay twp2 = null;
            if (awards.isFirstPass && awards.firstRewardList.Count > 0)
            {
                // The first-pass placeholders are reparented into the grid, so they are laid out
                // with the drop items, ahead of them in the hierarchy.
                firstPassItem1.transform.parent = grid.gameObject.transform;
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(firstPassItem1).initContainer();
                ic.setGoods(awards.firstRewardList[0].id, 0, true);
                ic.setItemCount(awards.firstRewardList[0].count, true);
                ic.SetBind(awards.firstRewardList[0].bind);
                ic.updateGoodsSprite(true);
            }

            // A first three-star pass adds a soul item, goods 900005, with awards.soul as its
            // count.
            if (awards.isFirstThreeStarPass && awards.soul > 0)
            {
                firstPassItem2.transform.parent = grid.gameObject.transform;
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(firstPassItem2).initContainer();
                ic.setGoods(900005, 0, true);
                ic.setItemCount((uint)awards.soul, true);
                ic.updateGoodsSprite(true);
            }

            if (awards.dropList != null && awards.dropList.Count > 0)
            {
                addDropGoods();
            }

            // The scroll view is reset after all items are added, so the grid starts from its
            // first item.
            UIPanel panelDrog = this.FindInChild<UIPanel>("win/awardItems/drogScrollView");
            scrollView.ResetPosition();
            grid.Reposition();

            // The bottom bar waits for the item panel tween's duration, so the buttons appear only
            // after the items have slid in.
            TweenPosition twp = this.FindInChild<TweenPosition>("win/awardItems");
            var delay = twp.duration;
            if (twp1)
            {
                vp_Timer.In(delay, () =>
                {
                    topMask.SetActive(true);
                    twp1.PlayForward();
                });
                delay += 0.2f;
            }
            if (twp2)
            {
                vp_Timer.In(delay, () =>
                {
                    topMask.SetActive(true);
                    twp2.PlayForward();
                });
                delay += 0.25f;
            }
            // When the final step runs, the overlay is removed and the bottom bar appears. Auto
            // step 1 then closes or moves on to the draw unless the player acts first.
            vp_Timer.In(delay, () =>
            {
                topMask.SetActive(false);
                bottomGo.SetActive(true);
                doAutoStep(1, () =>
                {
                    CloseOnClick(null);
                });
            });
        }

        /// <summary>
        /// Starts guide script 999 on map 20011, but only when no guide is already showing and the
        /// view is active in the hierarchy.
        /// </summary>
        private void CheckGuide()
        {
            if (MeVo.instance.mapId == 20011 && !GuideModel.Instance.IsShowGuide && this.gameObject.activeInHierarchy)
            {
                GuideScriptManager.Instance.BeginScript(999);
            }
        }

        /// <summary>
        /// Opens the damage statistics view over the result screen.
        /// </summary>
        private void DamageOnClick(GameObject go)
        {
            DamageInfoView.Instance.OpenView(true);
        }
        /// <summary>
        /// The main continue action, used by the close button, the auto countdowns and the
        /// empty-reward path. While a draw is owed, it hides the bottom buttons and starts the card
        /// sequence. After that, or when there is no draw, it claims the reward and ends the award
        /// flow.
        /// </summary>
        private void CloseOnClick(GameObject go)
        {
            // Timers started earlier can call this after the view has closed. A null award marks
            // that case.
            if(awards == null) //已经关闭过了
            {
                return;
            }
            cancelAutoStep();

            // Every call sends newbie step 10160, including the call that starts the draw.
            StatisLog.SendNewbieStep(10160);

            // A second call after the draw is done falls into the else branch, so the same button
            // first starts the draw and then claims the reward.
            if (awards.canDraw && !hadDraw)
            {
                btn_ok.SetActive(false);
                btn_damage.SetActive(false);
                btnDouble.SetActive(false);
                ShowAward();
                playCardsAnim();
                playShowRateCard();
            }else{
                if (AwardMode.Instance.isTestMode)
                {
                    CloseView();
                    return;
                }
                AwardMode.Instance.getReward();
                AwardControl.Instance.AwardEnd();
            }
        }

        /// <summary>
        /// Handles a click on a card's back face. It opens one card per click until canDrawCount
        /// cards are open, then reveals every other card and marks the draw done. Clicks are
        /// ignored before the shuffle finishes and after the draw.
        /// </summary>
        private void CardsOnClick(GameObject go)
        {
            cancelAutoStep();
            // The countdown is cancelled even when the click is ignored.
            if (!hadShuffle)
            {
                return;
            }
            if (hadDraw)
            {
                return;
            }

            // Example: with canDrawCount 2, the first click opens one card and the second opens
            // another, and that second click also triggers openAllCards.
            if (openCardList.Count < awards.canDrawCount)
            {
                // The button is the Beimian child, and its parent is the card whose name is the
                // slot number that openOneCards reads.
                Transform cardTF = go.transform.parent;
                // The picked card is raised 20 units so the player's choices stand out from the
                // cards opened automatically.
                cardTF.localPosition = new Vector3(cardTF.localPosition.x, cardTF.localPosition.y + 20);
                openOneCards(cardTF.gameObject, true);

                //翻牌操作1
                StatisLog.SendNewbieStep(10170);

                // This check is inside the count guard, so openAllCards runs once, on the click
                // that reaches the limit.
                if (openCardList.Count >= awards.canDrawCount)
                {
                    openAllCards();
                    hadDraw = true;
                }
            }
        }

        /// <summary>
        /// Turns over every card the player did not pick, without the 30044 effect. It then
        /// restores the bottom buttons the draw had hidden and starts auto step 3, which calls
        /// CloseOnClick to claim the reward.
        /// </summary>
        private void openAllCards()
        {
            // openOneCards takes each entry in turn by openCardList.Count, so the unpicked cards
            // get the next entries after the picked ones.
            for (int i = 0; i < cards.Count; i++)
            {
                if (openCardList.IndexOf(i) == -1)
                {
                    openOneCards(cards[i].gameObject, false, false);
                }
            }
            // Auto step 3 starts right after the close button is shown. It fires after hadDraw is
            // set, so its CloseOnClick claims the reward.
            btn_ok.SetActive(true);
                // The damage button is shown except for contend boss and guild rewards.
                doAutoStep(3, () =>
                {
                    CloseOnClick(null);
                });
                if (!ContendBossMode.Instance.isContendBoss() && !GuildMonsterInvadeMode.Instance.isGuileReward)
                {
                btn_damage.SetActive(true);
                }

            if (DailyDungeonMode.Instance.IsDailyDungeon())
            {
                btnDouble.SetActive(true);
            }
            var vo = BaseDataMgr.instance.GetMapVo(awards.copyId);
            // Copy maps move the close button to a fixed position and hide the damage button.
            if (CopyMode.isCopyMap(vo))
            {
                btn_ok.transform.localPosition = new Vector3(15.63f, -245, 0);
                btn_damage.SetActive(false);
            }
            if(GuildMonsterInvadeMode.Instance.isGuileReward)
            {
                btn_damage.SetActive(false);
            }
        }
        
        /// <summary>
        /// Turns over one card and shows its reward. Cards already opened are skipped, so a repeat
        /// click or auto-click does nothing. The reward shown depends on how many cards are already
        /// open, not on which slot was clicked: the first card opened always shows cardList[0].
        /// </summary>
        private void openOneCards(GameObject card, bool playEffect43 = false, bool playEffect44 = true)
        {
            // The card's name, "1" to "5", becomes a slot index from 0 to 4.
            int cardsIndex = int.Parse(card.name) - 1;
            if (openCardList.IndexOf(cardsIndex) != -1)
            {
                return;
            }
            // Placed after the duplicate check, so only cards that really turn over are counted.
            curGuideIndex += 1;

            //显示翻牌获得信息
            uint reward_id;
            uint reward_count;

            // The entry is read before the index is added to openCardList. The Count at this point
            // is therefore this card's reward position.
            reward_id = awards.cardList[openCardList.Count].id;
            reward_count = awards.cardList[openCardList.Count].count;
            GameObject item = FindChild("cards/" + card.name + "/kapai/item");
            ItemContainer container = item.GetComponent<ItemContainer>();
            container.setGoods(reward_id, 0, true);
            container.setItemCount(reward_count, true);
            container.SetBind(awards.cardList[openCardList.Count].bind);
            container.updateGoodsSprite(true);
            UILabel reward_name = this.FindInChild<UILabel>("cards/" + card.name + "/kapai/itemName");
            string name;
            Color color;
            GoodsConst.GetNameColor(reward_id, out name, out color);
            reward_name.text = name;
            reward_name.color = color;

            // From here on openCardList.Count is one higher, ready for the next card.
            openCardList.Add(cardsIndex);

            // Quality is read from the equipment table for equipment and from the item table for
            // everything else.
            int quallityLevel = 0;
            if (GoodsConst.IsEquip(reward_id))
            {
                quallityLevel = BaseDataMgr.instance.getEquipVo(reward_id).color;
            }
            else 
            {
                quallityLevel = BaseDataMgr.instance.GetDataById<SysItemVo>(reward_id).color;
                // Goods 900003 is treated as quality 0, so it never gets the high-quality effect.
                if (reward_id == 900003) quallityLevel = 0;
            }
            
            // The value passed in for playEffect43 is replaced here. Only items of quality 5 or
            // above get the 30043 effect.
            playEffect43 = quallityLevel >= 5;
            playCardOpenOrCloseAnim(cards[cardsIndex].gameObject, true, playEffect43, playEffect44);

            SoundMgr.Instance.PlayUIAudio("3014", 0, false);
        }

        /// <summary>
        /// Builds one grid cell for each drop from the hidden template item. Goods 900000 writes
        /// its own count: below 100,000 it is shown as is; from 100,000 to 999,999,999 it is
        /// divided by 10,000 and followed by word 2200; above that it is divided by 100,000,000 and
        /// followed by word 2300. Integer division cuts off the remainder, so 2,345,678 shows as
        /// 234.
        /// </summary>
        private void addDropGoods()
        {
            for (int i = 0; i < awards.dropList.Count; i++)
            {
                uint goodsId = awards.dropList[i].id;
                uint goodsCount = awards.dropList[i].count;
                // Each drop is a copy of the template, activated and reset to unit scale at the
                // origin. The grid then lays it out.
                GameObject item = GameObject.Instantiate(baseItemObj);
                item.SetActive(true);
                item.transform.parent = grid.gameObject.transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                item.name = goodsId.ToString(); ;
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
                ic.setGoods(goodsId, 0, true);
                // Only goods 900000 gets this abbreviated count. Every other goods id uses the
                // container's normal count display.
                if (goodsId == 900000)
                {
                    if (goodsCount < 100000)
                    {
                        NGUITools.FindInChild<UILabel>(ic.gameObject, "num").text = goodsCount.ToString();
                    }
                    else if (goodsCount >= 100000 && goodsCount < 1000000000)
                    {
                        NGUITools.FindInChild<UILabel>(ic.gameObject, "num").text = (goodsCount / 10000) + LanguageManager.GetWord("CopyAwardView_2200");
                    }
                    else
                    {
                        NGUITools.FindInChild<UILabel>(ic.gameObject, "num").text = (goodsCount / 100000000) + LanguageManager.GetWord("CopyAwardView_2300");
                    }
                }
                else
                {
                    ic.setItemCount(goodsCount, true);
                }
                ic.SetBind(awards.dropList[i].bind);
                ic.updateGoodsSprite(true);
            }
            // The grid is repositioned once, after all cells are added.
            grid.Reposition();
        }

        /// <summary>
        /// Runs the draw sequence. The cards slide in face up with the rewards in a random order,
        /// and high-quality faces glow. One second after they arrive they flip face down, slide
        /// away and return. Only then is hadShuffle set, so clicks count from that point. The
        /// auto-pick countdown starts when the flip begins.
        /// </summary>
        private void playCardsAnim()
        {
            // The shuffled faces are purely for show. The reward a card gives when opened comes
            // from openOneCards.
            bool[] arrIsLarge = showDrawItem();
            // This runs once, after the whole card panel has finished moving in.
            EventDelegate.Callback onCardsShown = () =>
            {
                vp_Timer.In(1.0f, () =>
                {
                    doAutoStep(2, () =>
                    {
                        for (int j = 0; j < awards.canDrawCount; j++)
                        {
                            CardsOnClick(cardButtons[j].gameObject);
                        }
                    });
                    // Each card flips face down and plays its position tween forward. 0.2 seconds
                    // after that tween's duration it plays in reverse, and when the reverse ends,
                    // hadShuffle is set.
                    for (int i = 0; i < cardsCount; i++)
                    {
                        TweenPosition twPosition = cards[i].GetComponent<TweenPosition>();
                        // twPosition is declared inside the loop, so each timer uses its own
                        // card's tween.
                        vp_Timer.In(twPosition.duration + 0.2f, () =>
                        {
                            twPosition.PlayReverse();
                            vp_Timer.In(twPosition.duration, () =>
                            {
                                hadShuffle = true;
                            });
                        });
                        playCardOpenOrCloseAnim(cards[i].gameObject, false, false, false);
                        twPosition.PlayForward();
                    }
                    SoundMgr.Instance.PlayUIAudio("3014", 0, false);
                });
            };
            // Before the cards appear, every 30044 effect is cleared, and the 30043 glow is set
            // from showDrawItem's high-quality flags.
            for (int i = 0; i < cardsCount; i++)
            {
                NGUITools.FindChild(cardsObj, (i + 1) + "/effect/30044").SetActive(false);
                NGUITools.FindChild(cardsObj, (i + 1) + "/effect/30043").SetActive(arrIsLarge[i]);
            }
            awardItemsGo.SetActive(false);
            cardsObj.SetActive(true);
            TweenPosition cardsTween = cardsObj.GetComponent<TweenPosition>();
            // The callback is added as one-shot, so it runs once and does not pile up over
            // repeated draws.
            cardsTween.AddOnFinished(new EventDelegate(onCardsShown), true);
            cardsTween.PlayForward();
        }

        /// <summary>
        /// Flips a card in two halves. The visible side shrinks to zero width, and when that tween
        /// ends the other side grows back from zero to full width. Opening sets the two effects
        /// from the flags. Closing always turns both effects off.
        /// </summary>
        private void playCardOpenOrCloseAnim(GameObject card, bool isOpen, bool playEffect43 = false, bool playEffect44 = false)
        {
            GameObject backObj = NGUITools.FindChild(card, "Beimian");
            GameObject frontObj = NGUITools.FindChild(card, "kapai");
            TweenScale backTW = backObj.GetComponent<TweenScale>();
            TweenScale frontTW = frontObj.GetComponent<TweenScale>();
            TweenScale effectTW = NGUITools.FindInChild<TweenScale>(card, "effect");
            // A scale of (0, 1, 1) flattens a face to zero width, which gives the edge-on middle
            // of the flip.
            Vector3 overScale = new Vector3(0, 1, 1);

            // All three tweens are rewound first, so a card flipped before starts each half from
            // its beginning.
            backTW.ResetToBeginning();
            frontTW.ResetToBeginning();
            effectTW.ResetToBeginning();

            // The from scales are also applied to the transforms, so each face starts exactly
            // where its tween begins.
            if (isOpen)
            {
                backTW.from = backObj.transform.localScale = Vector3.one;
                backTW.to = overScale;
                frontTW.from = frontObj.transform.localScale = overScale;
                frontTW.to = Vector3.one;
                // The second half is queued on the first tween's finish as a one-shot, so the
                // handlers do not pile up over repeated flips.
                EventDelegate.Add(backTW.onFinished, () =>
                {
                    frontTW.PlayForward();
                    effectTW.PlayReverse();
                    NGUITools.FindChild(card, "effect/30043").SetActive(playEffect43);
                    NGUITools.FindChild(card, "effect/30044").SetActive(playEffect44);
                }, true);
                backTW.PlayForward();
                effectTW.PlayForward();
            }
            else
            { 
                // The close direction mirrors the open one: the front shrinks first, and then the
                // back grows.
                backTW.from = backObj.transform.localScale = overScale;
                backTW.to = Vector3.one;
                frontTW.from = frontObj.transform.localScale = Vector3.one;
                frontTW.to = overScale;
                EventDelegate.Add(frontTW.onFinished, () =>
                {
                    backTW.PlayForward();
                    effectTW.PlayReverse();
                    NGUITools.FindChild(card, "effect/30043").SetActive(false);
                    NGUITools.FindChild(card, "effect/30044").SetActive(false);
                }, true);
                frontTW.PlayForward();
                effectTW.PlayForward();
            }
            
        }

        /// <summary>
        /// Fills the face of each card with a reward from cardList in random order: slot i + 1
        /// shows entry rdmArr[i]. It returns one flag per entry, true when that item's colour is 5
        /// or above. Goods 900003 is never flagged.
        /// </summary>
        private bool[] showDrawItem()
        {
            uint reward_id;
            uint reward_count;
            // The shuffled indices cover 0 to 4, one for each of the five card slots.
            int[] rdmArr = getRandomArr();
            GameObject showObj;
            bool[] ArrIsLarge = new bool[awards.cardList.Count];

            // The faces are filled here before the cards are shown. openOneCards writes the real
            // reward onto a card later, when it is turned over.
            for (int i = 0; i < awards.cardList.Count; i++)
            {
                reward_id = awards.cardList[rdmArr[i]].id;
                reward_count = awards.cardList[rdmArr[i]].count;
                showObj = FindChild("cards/" + (i + 1) + "/kapai/item");
                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(showObj).initContainer();
                container.setGoods(reward_id, 0, true);
                container.setItemCount(reward_count, true);
                container.SetBind(awards.cardList[rdmArr[i]].bind);
                container.updateGoodsSprite(true);
                UILabel reward_name = this.FindInChild<UILabel>("cards/" + (i + 1) + "/kapai/itemName");
                bool high;
                // Base goods read their name and colour from the item table, and everything else
                // from the equipment table.
                if (GoodsConst.IsBaseGoods(reward_id))
                {
                    SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(reward_id);
                    reward_name.text = vo.name;
                    high = vo.color >= 5 ? true : false;
                    //新版需求尘icon品质不需要显示
                    if (reward_id == 900003) high = false;
                }
                else
                {
                    SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(reward_id);
                    reward_name.text = vo.name;
                    high = vo.color >= 5 ? true : false;
                }

                // The flag index is the slot index, which is what playCardsAnim expects for each
                // card's 30043 effect.
                ArrIsLarge[i] = high;


                string name;
                Color color;
                // This replaces the name set above with the name and colour from GetNameColor, so
                // the label matches the goods quality colour.
                GoodsConst.GetNameColor(reward_id, out name, out color);

                reward_name.text = name;
                reward_name.color = color;
            }
            return ArrIsLarge;
        }

        /// <summary>
        /// Shuffles the indices 0 to 4. Going from the last position down to 1, each position is
        /// swapped with a random index anywhere in the array. The result is always a permutation of
        /// 0 to 4.
        /// </summary>
        public int[] getRandomArr()
        {
            //两区间锁对换法
            int[] arr = new int[5] { 0, 1, 2, 3, 4 };
            int temp;
            int iterator;
            for (iterator = arr.Length - 1; iterator > 0; iterator--)
            {
                // The int form of Random.Range excludes its upper bound, so rdmIndex runs from 0
                // to 4.
                int rdmIndex = UnityEngine.Random.Range(0, arr.Length);
                temp = arr[iterator];
                arr[iterator] = arr[rdmIndex];
                arr[rdmIndex] = temp;
            }
            return arr;
        }

        /// <summary>
        /// Shows the team copy rating panel, but only for map type 5, subtype 2. It fills up to
        /// four member rows with grade, name and damage, and gives each other member a like button.
        /// The player's own grade then sets the summary text through showRateCard.
        /// </summary>
        private void showTeamCopyRateView()
        {
            SysMapVo map = BaseDataMgr.instance.GetMapVo(awards.copyId);
            // A missing map row hides the panel, so later code never reads a null map.
            if (map == null)
            {
                teamCopyRate.SetActive(false);
                return;
            }
            if (map.type == 5 && map.subtype == 2)
            {
                List<PCustomDataType.PMemberGrade> teamCopyRateList = TeamCopyMode.Instance.teamCopyRateList;
                List<string> existsNameList = new List<string>();
                // An empty rating list leaves the panel in whatever state it already had.
                if (teamCopyRateList.Count > 0)
                {
                    teamCopyRate.SetActive(true);
                    uint grade = 0;
                    int YY = 0;
                    // The panel has four member slots. Slot i is filled only while YY is below the
                    // list length, and YY normally advances one entry per slot.
                    for (int i = 0; i < 4; i++)
                    {
                        while (YY < teamCopyRateList.Count && existsNameList.Contains(teamCopyRateList[YY].name))
                        {
                            YY++;
                        }
                        if (YY < teamCopyRateList.Count)
                        {
                            NGUITools.FindChild(teamCopyRate, i + "").SetActive(true);
                            // If this entry's name is already shown, YY moves one entry further. A
                            // repeated name is then shown once. Entries with names already shown
                            // are skipped before the slot is filled.
                            if (existsNameList.Contains(teamCopyRateList[YY].name))
                            {
                                YY++;
                            }
                            NGUITools.FindInChild<UILabel>(teamCopyRate, i + "/pinji").text = getRateColor(teamCopyRateList[YY].grade);
                            NGUITools.FindInChild<UILabel>(teamCopyRate, i + "/name").text = teamCopyRateList[YY].name;
                            NGUITools.FindInChild<UILabel>(teamCopyRate, i + "/shuchu").text = LanguageManager.GetWord("CopyAwardView_900") + teamCopyRateList[YY].damage;
                            // Other members get a like button named after their id, which dianZan
                            // parses. The player's own row records its grade for the summary
                            // instead.
                            if (teamCopyRateList[YY].name != MeVo.instance.Name)
                            {
                                Button dianZanBtn = NGUITools.FindInChild<Button>(teamCopyRate, i + "/zan");
                                dianZanBtn.name = teamCopyRateList[YY].id + "";
                                dianZanBtn.SetActive(true);
                                dianZanBtn.onClick = dianZan;
                            }
                            else
                            {
                                grade = teamCopyRateList[YY].grade;
                            }

                            existsNameList.Add(teamCopyRateList[YY].name);
                        }
                        else
                        {
                            NGUITools.FindChild(teamCopyRate, i + "").SetActive(false);
                        }
                        YY++;
                    }
                    // If the player's own name is not among the rows shown, grade stays 0 and
                    // showRateCard hides the summary.
                    showRateCard(grade, txtShuchupinji);
                }
            }
            else
            {
                teamCopyRate.SetActive(false);
            }
        }

        /// <summary>
        /// Writes the rating summary. Grade 4 or above uses the enum name followed by word 1000.
        /// Grade 3 uses the enum name followed by word 1100. Lower grades hide the label, and
        /// playShowRateCard checks that before playing its tween.
        /// </summary>
        private void showRateCard(uint type, UILabel txtShuchupinji)
        {
            // The cast means grade 4 shows the CopyDamageRateEnum name for value 4.
            if (type >= 4)
            {
                txtShuchupinji.text = ((CopyDamageRateEnum)type).ToString() + LanguageManager.GetWord("CopyAwardView_1000");
            }
            else if (type >= 3)
            {
                txtShuchupinji.text = ((CopyDamageRateEnum)type).ToString() + LanguageManager.GetWord("CopyAwardView_1100");
            }
            else
            {
                NGUITools.SetActive(txtShuchupinji, false);
            }
        }

        /// <summary>
        /// Maps a grade to a coloured letter in NGUI colour markup: 4 is S, 3 is A and 2 is B.
        /// Every other value, including 0 and anything above 4, shows C.
        /// </summary>
        private string getRateColor(byte rateNum)
        {
            switch (rateNum)
            {
                case 4:
                    return "[FED600]S[-]";
                case 3:
                    return "[c400e1]A[-]";
                case 2:
                    return "[0ea4cf]B[-]";
                default:
                    return "[1aba00]C[-]";
            }
        }

        /// <summary>
        /// Sends a like for the member whose id is stored in the button's name. The button is then
        /// hidden, so each member can be liked only once per opening.
        /// </summary>
        private void dianZan(GameObject go)
        {
            // ulong.Parse expects the plain id written into the button name in
            // showTeamCopyRateView.
            TeamCopyMode.Instance.Request49_15(ulong.Parse(go.name));
            go.SetActive(false);
        }

        /// <summary>
        /// Slides in the rating summary when the draw starts, but only if showRateCard left the
        /// summary visible.
        /// </summary>
        private void playShowRateCard()
        {
            if (txtShuchupinji.gameObject.activeSelf)
            {
                TweenPosition teamCopyRateForward = this.FindInChild<TweenPosition>("teamCopyRate/teamCopyTxt");
                teamCopyRateForward.PlayForward();
            }
        }
	}
}
