/*
 * Runs the battle screen's skill panel. Init finds the attack, skill, trump, fight-awake, hook and
 * become-strong buttons by child path and wires their clicks and presses. Those handlers send
 * skill requests to the player's SkillController or pet controllers. Each frame, Update redraws
 * cooldown overlays from the SkillController arrays, moves the fight-awake rage gauge, and repeats
 * the attack while the attack button is held. OnRegiest and OnRemove subscribe and unsubscribe the
 * handlers that refresh icons, the become-strong button and function-open buttons, so Init must
 * run before any of these. The rest of the class runs the first-map guide: it unlocks buttons one
 * by one, works with BattleView's shared guide stage, and limits when monsters refresh.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Com.Game.Module.ActivitySystem;
using Com.Game.Module.Charger;
using Com.Game.Module.Closet;
using Com.Game.Module.Guild;
using Com.Game.Module.Maid;
using Com.Game.Module.Manager;
using Com.Game.Module.OffHook;
using Com.Game.Module.ResourceRecovery;
using Com.Game.Module.Role;
using Com.Game.Module.Soul;
using Com.Game.Module.Spirit;
using Com.Game.Module.Trump;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.Public.Message;
using com.game.module.battle.view;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.test;
using com.game.manager;
using com.game.module.Achievement;
using com.game.module.Constellation;
using com.game.module.FightAwake;
using com.game.module.Guide;
using com.game.module.main;
using com.game.module.Relic;
using com.game.module.Task;
using com.game.ui;
using com.game.utils;
using com.game.vo;
using com.net.debug;
using com.elrinia.bases.controller;
using com.elrinia.bases.display.character;
using game.module.Alchemy.Reborn;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.BossBook;
using Assets.Scripts.com.game.module.main;
using Assets.Scripts.com.game.module.Role.Fame;
using Assets.Scripts.com.game.module.Role.Goods;
using Holoville.HOTween;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.battle
{
	/// <summary>
	/// Gets its lifecycle from SimpleView: Init builds the widgets, OnRegiest and OnRemove attach
	/// and detach model listeners, and isInit tells whether Init has already run.
	/// </summary>
	public class BattleSkillsView : SimpleView
	{
		/// <summary>
		/// Five usability flags. Slots 0-3 belong to the four skill buttons (or, in the changed
		/// body, slots 0-1 to its two skills); CallSkill maps useIndex 0 to slot 4. SetSkillIcon,
		/// ShowSkillInfo and MeChangeBody write them, and CallSkill does nothing for a slot set to
		/// false.
		/// </summary>
		private bool[] _canUse;
		/// <summary>
		/// Set per button in Update once a cooldown has just started (left time within 0.2 s of the
		/// total) and cleared when the left time reaches zero.
		/// </summary>
		private bool[] _isIncd;
		public GameObject skillObj;
		public GameObject skillObjChange;
		private UILabel[] _skillCdTimeLabelsChange;
		private GameObject _skill1CdChange;
		private UILabel _skill1CdTimeLabelChange;
		private UISprite _skill1IconChange;
		private GameObject _skill2CdChange;
		private UILabel _skill2CdTimeLabelChange;
		private UISprite _skill2IconChange;
		private Button _btnAttackChange;
		private Button _btnSkill1Change;
		private Button _btnSkill2Change;
		private UISprite _normalAttackIconChange;
		private UISprite[] _skillIconsChange;
		private UISlider sliderChange;
		private UISprite _spNuqi;
		private Button _btnFa;
		private Button _btnAttack;
		private Button _btnSkill1;
		private Button _btnSkill2;
		private Button _btnSkill3;
		private Button _btnSkill4;
		public PetSkillItem[] btnSkillTrumpArr;
		public PetSkillItem btnSkillTrump;
		public PetSkillItem btnSkillTrump2;
		private GameObject _skill1Cd;
		private UILabel _skill1CdTimeLabel;
		private UISprite _skill1Icon;
		private GameObject _skill2Cd;
		private UILabel _skill2CdTimeLabel;
		private UISprite _skill2Icon;
		private GameObject _skill3Cd;
		private UILabel _skill3CdTimeLabel;
		private UISprite _skill3Icon;
		private GameObject _skill4Cd;
		private UILabel _skill4CdTimeLabel;
		private UISprite _skill4Icon;
		private GameObject[] _skillCdGameObjects;
		private Button[] _skillButtons;
		private UILabel[] _skillCdTimeLabels;
		private UISprite[] _skillIcons;
		private UISprite _normalAttackIcon;
		public const int SkillUsedTagSubSize = 3;
		/// <summary>
		/// Six slots holding the buttons' layout positions: 0-3 are the four skill buttons and 5 is
		/// the first trump button. InitSkillIcon captures these at Init time and LoadSkillIcon
		/// restores them; slot 4 is never filled in the old-position array.
		/// </summary>
		private Vector3[] _skillOldPositions;
		private Vector3[] _skillNewPositions;
		private MeAiController _meAiController;
		/// <summary>
		/// Layout state: 1 is the normal layout and 2 is the half-auto layout. doChangeSkillState
		/// moves between the two through a short timer, and LoadSkillIcon forces it back to 1.
		/// </summary>
		private int _skillButtonState;
		/// <summary>
		/// True while a doChangeSkillState timer is pending, which stops a second switch from
		/// starting. The handle is kept so LoadSkillIcon can cancel the timer.
		/// </summary>
		private bool _isChangingState;
		private vp_Timer.Handle _changingStateHandle;
		/// <summary>
		/// The button the guide is currently pointing at. CheckGuideSkill clears it when that
		/// button is pressed, and ButtonFlyCallBack uses it to decide which guide script to trigger
		/// next.
		/// </summary>
		public GameObject _currentGuideSkillBtn;
		private UIAtlas _skillAtlas;
		/// <summary>
		/// True while the attack button is held down. Update then calls UseDefAtt every frame, and
		/// _lastAttackCommandTime limits the actual attack commands to one per 0.12 s of real time.
		/// </summary>
		private bool _isAttack;
		private float _lastAttackCommandTime;
		/// <summary>
		/// Counts guide monster waves. CanRefreshMonster increments it, SetGuideInfo and ResetGuide
		/// reset it to zero, and ShowSkillGuide uses it to choose which button to highlight.
		/// </summary>
		private int monsterWave;
		/// <summary>
		/// Guide index waiting to be shown, where -1 means none. CheckShowGuide consumes it and
		/// resets it to -1.
		/// </summary>
		public int toShowSkill;
		private Button guaJi;
		private Button btn_hook;
		private UISprite hhhd_hook;
		private Button btn_presonal;
		private Button btn_BecomeStrong;
		private GameObject container;
		public BattleMpBottle mpBottle;
		/// <summary>
		/// Maps a function-open id to a button that stays hidden until OpenLevelLimitManager
		/// reports that id open. Each entry is removed once it opens, so every id is acted on only
		/// once per registration.
		/// </summary>
		private Dictionary<int, Button> openCheckList;
		private GameObject nuqiObj;
		private GameObject strongObj;
		private bool isShowNuqi;
		private List<EventDelegate> CallBackEve;
		private UISprite sprite1;
		private UISprite sprite2;
		/// <summary>
		/// Last half-auto state drawn on the button, so UpdateAutoSystem swaps sprite names only
		/// when BattleMode's flag has changed.
		/// </summary>
		private bool isHalfAuto;
		/// <summary>
		/// Real time at the end of the previous Update, used for rage drain. It stays 0 until the
		/// first full Update, so nothing drains on that first frame.
		/// </summary>
		private float lastUpdateTime;
		/// <summary>
		/// Game time at which rage may next rise by one.
		/// </summary>
		private float nextShowTipsTime;
		/// <summary>
		/// Rage value at which the gauge is full. The fill is rage divided by 300, so 150 rage
		/// fills half the gauge.
		/// </summary>
		private const float FIGHT_SPIRIT_FULL_VALUE = 300f;
		/// <summary>
		/// Set by FightAwakeDataUpdatedWithParam to 30 seconds of real time after the player's own
		/// code-3 event, while awakened.
		/// </summary>
		private float fightSpiritEndTime;
		/// <summary>
		/// Set by ResetFunOpenState and consumed by the next Update, which then schedules a delayed
		/// open-state check.
		/// </summary>
		private bool isReset;
		/// <summary>
		/// True while a delayed UpdateButtonOpenState is queued, so repeated requests schedule it
		/// only once. UpdateButtonOpenState clears it when it runs.
		/// </summary>
		private bool isUpdatingBtn;
		public BattleSkillsView()
		{
			this._canUse = new bool[5];
			this._isIncd = new bool[5];
			this._skillButtonState = 1;
			this.toShowSkill = -1;
			this.openCheckList = new Dictionary<int, Button>();
			this.CallBackEve = new List<EventDelegate>();
		}
		/// <summary>
		/// Forwards to BattleView.Instance, so the guide stage is shared with BattleView and needs
		/// that instance to exist. This class uses -1 for no guide, 0 for guide started and 4 for
		/// cancelled; CheckGuide counts any value below 4 as still guiding.
		/// </summary>
		private int _guideStage
		{
			get
			{
				return BattleView.Instance._guideStage;
			}
			set
			{
				BattleView.Instance._guideStage = value;
			}
		}
		/// <summary>
		/// Fades the container in or out and slides it between x = 150 and x = 0 over 0.5 s,
		/// keeping its y and z. Showing gives the nuqiObj effect the fight-awake button's
		/// visibility, and hiding always turns the effect off. nuqiObj may still be null here if
		/// its asset has not loaded yet.
		/// </summary>
		public void SetActive(bool active)
		{
			if (active)
			{
				TweenUtils.AddTweenAlphaComponent(this.container, 0f, 1f, 0.5f, true);
				Vector3 localPosition = this.container.transform.localPosition;
				TweenUtils.AddTweenPositionComponent(this.container, new Vector3(150f, localPosition.y, localPosition.z), new Vector3(0f, localPosition.y, localPosition.z), 0.5f, true);
				if (this.nuqiObj != null)
				{
					this.nuqiObj.SetActive(this._btnFa.gameObject.activeInHierarchy);
				}
				return;
			}
			TweenUtils.AddTweenAlphaComponent(this.container, 1f, 0f, 0.5f, true);
			Vector3 localPosition2 = this.container.transform.localPosition;
			TweenUtils.AddTweenPositionComponent(this.container, new Vector3(0f, localPosition2.y, localPosition2.z), new Vector3(150f, localPosition2.y, localPosition2.z), 0.5f, true);
			if (this.nuqiObj != null)
			{
				this.nuqiObj.SetActive(false);
			}
		}
		/// <summary>
		/// Widget lookups must come before InitSkillIcon, and the trump items must be built before
		/// it too, because it reads the icons and the first trump icon's position. The cooldown,
		/// button and label arrays are built after it. The order within each array fixes the button
		/// index used throughout the class.
		/// </summary>
		protected override void Init()
		{
			this.container = this.FindChild("container");
            this.guaJi = this.FindInChild<Button>("container/btn_daguai");
            this.btn_hook = this.FindInChild<Button>("container/btn_hook");
			this.guaJi.onClick = new UIWidgetContainer.VoidDelegate(this.CallHalfEntrust);
			this.btn_hook.onClick = new UIWidgetContainer.VoidDelegate(this.offHook);
			this.btn_hook.SetActive(false);
			this.hhhd_hook = NGUITools.FindInChild<UISprite>(this.btn_hook.gameObject, "hhhd");
			NGUITools.SetActive(this.hhhd_hook, false);
			this.skillObj = this.FindChild("container/jineng");
			this.skillObjChange = this.FindChild("container/jineng_change");
			this._skill1CdChange = this.FindChild("container/jineng_change/btn_jineng2/CD/CD_shade");
			this._skill1CdTimeLabelChange = this.FindInChild<UILabel>("container/jineng_change/btn_jineng2/CD/txt");
			this._skill1IconChange = this.FindInChild<UISprite>("container/jineng_change/btn_jineng2/icon");
			this._skill2CdChange = this.FindChild("container/jineng_change/btn_jineng3/CD/CD_shade");
			this._skill2CdTimeLabelChange = this.FindInChild<UILabel>("container/jineng_change/btn_jineng3/CD/txt");
			this._skill2IconChange = this.FindInChild<UISprite>("container/jineng_change/btn_jineng3/icon");
			this._btnAttackChange = this.FindInChild<Button>("container/jineng_change/btn_bigjineng");
			this._btnSkill1Change = this.FindInChild<Button>("container/jineng_change/btn_jineng2");
			this._btnSkill2Change = this.FindInChild<Button>("container/jineng_change/btn_jineng3");
			this._normalAttackIconChange = this.FindInChild<UISprite>("container/jineng_change/btn_bigjineng/icon");
			this.sliderChange = this.FindInChild<UISlider>("container/jineng_change/silder");
			// The changed-body slider starts full; MeChangeBody later tweens it down to 0.
			this.sliderChange.value = 1f;
			this._skillCdTimeLabelsChange = new UILabel[]
			{
				this._skill1CdTimeLabelChange,
				this._skill2CdTimeLabelChange
			};
			// Both attack buttons use onPress rather than onClick, so CallAttack receives the
			// press (true) and the release (false) and can keep attacking while the button is
			// held.
			this._btnAttackChange.onPress += new UIWidgetContainer.BoolDelegate(this.CallAttack);
			// Changed-body buttons send skill types 1 and 2 straight through, without the
			// awakening shift that CallSkill applies.
			this._btnSkill1Change.onClick += delegate(GameObject temp)
			{
				this.CallSkillChange(temp, 1);
			};
			this._btnSkill2Change.onClick += delegate(GameObject temp)
			{
				this.CallSkillChange(temp, 2);
			};
			this._skillIconsChange = new UISprite[]
			{
				this._skill1IconChange,
				this._skill2IconChange
			};
			this._btnSkill1 = this.FindInChild<Button>("container/jineng/btn_jineng1");
			this._btnSkill2 = this.FindInChild<Button>("container/jineng/btn_jineng2");
			this._btnSkill3 = this.FindInChild<Button>("container/jineng/btn_jineng3");
			this._btnSkill4 = this.FindInChild<Button>("container/jineng/btn_jineng4");
			this._btnAttack = this.FindInChild<Button>("container/jineng/btn_bigjineng");
			this._spNuqi = this.FindInChild<UISprite>("container/jineng/btn_fa/icon");
			this._btnFa = this.FindInChild<Button>("container/jineng/btn_fa");
			this._btnFa.onClick = new UIWidgetContainer.VoidDelegate(this.OnChangeFightAwake);
			this.btn_BecomeStrong = this.FindInChild<Button>("container/jineng/btn_Strong");
			this.btn_BecomeStrong.SetActive(false);
			this.btn_BecomeStrong.onClick = new UIWidgetContainer.VoidDelegate(this.OnBecomeStrongClick);
			this.btnSkillTrump = new PetSkillItem();
			this.btnSkillTrump.buildView(this.FindChild("container/jineng/btn_jinent_trump"));
			this.btnSkillTrump2 = new PetSkillItem();
			this.btnSkillTrump2.buildView(this.FindChild("container/jineng/btn_jinent_trump2"));
			// Both trump buttons start hidden.
			base.FindChild("container/jineng/btn_jinent_trump2").SetActive(false);
			base.FindChild("container/jineng/btn_jinent_trump").SetActive(false);
			this.btnSkillTrumpArr = new PetSkillItem[]
			{
				this.btnSkillTrump,
				this.btnSkillTrump2
			};
			// This chained assignment sets NotNotifyClickStatic to true on the attack button and
			// all four skill buttons.
			Button btnSkill = this._btnSkill1;
			bool notNotifyClickStatic = (this._btnSkill3.NotNotifyClickStatic = (this._btnSkill4.NotNotifyClickStatic = true));
			bool notNotifyClickStatic2 = (this._btnSkill2.NotNotifyClickStatic = notNotifyClickStatic);
			this._btnAttack.NotNotifyClickStatic = notNotifyClickStatic2;
			btnSkill.NotNotifyClickStatic = notNotifyClickStatic2;
			// Button n sends skill type n+3 and useIndex n; for example, button 2 sends type 5.
			// During awakening CallSkill lowers the type by one, so button 2 then requests type 4.
			this._btnSkill1.onClick += delegate(GameObject temp)
			{
				this.CallSkill(temp, 4, 1);
			};
			this._btnSkill2.onClick += delegate(GameObject temp)
			{
				this.CallSkill(temp, 5, 2);
			};
			this._btnSkill3.onClick += delegate(GameObject temp)
			{
				this.CallSkill(temp, 6, 3);
			};
			this._btnSkill4.onClick += delegate(GameObject temp)
			{
				this.CallSkill(temp, 7, 4);
			};
			this.btnSkillTrump.OnClick = new Action<uint>(this.CallTrumpSkill);
			this.btnSkillTrump2.OnClick = new Action<uint>(this.CallTrumpSkill);
			this._btnAttack.onPress += new UIWidgetContainer.BoolDelegate(this.CallAttack);
			this._skill1Cd = this.FindChild("container/jineng/btn_jineng1/CD/CD_shade");
			this._skill2Cd = this.FindChild("container/jineng/btn_jineng2/CD/CD_shade");
			this._skill3Cd = this.FindChild("container/jineng/btn_jineng3/CD/CD_shade");
			this._skill4Cd = this.FindChild("container/jineng/btn_jineng4/CD/CD_shade");
			this._skill1CdTimeLabel = this.FindChild("container/jineng/btn_jineng1/CD/txt").GetComponent<UILabel>();
			this._skill2CdTimeLabel = this.FindChild("container/jineng/btn_jineng2/CD/txt").GetComponent<UILabel>();
			this._skill3CdTimeLabel = this.FindChild("container/jineng/btn_jineng3/CD/txt").GetComponent<UILabel>();
			this._skill4CdTimeLabel = this.FindChild("container/jineng/btn_jineng4/CD/txt").GetComponent<UILabel>();
			this._skill1Icon = this.FindChild("container/jineng/btn_jineng1/icon").GetComponent<UISprite>();
			this._skill2Icon = this.FindChild("container/jineng/btn_jineng2/icon").GetComponent<UISprite>();
			this._skill3Icon = this.FindChild("container/jineng/btn_jineng3/icon").GetComponent<UISprite>();
			this._skill4Icon = this.FindChild("container/jineng/btn_jineng4/icon").GetComponent<UISprite>();
			this._normalAttackIcon = this.FindChild("container/jineng/btn_bigjineng/icon").GetComponent<UISprite>();
			// Records the positions the buttons have in the prefab right now, before any layout
			// change moves them.
			this.InitSkillIcon();
			this._skillCdGameObjects = new GameObject[]
			{
				this._skill1Cd,
				this._skill2Cd,
				this._skill3Cd,
				this._skill4Cd
			};
			this._skillButtons = new Button[]
			{
				this._btnSkill1,
				this._btnSkill2,
				this._btnSkill3,
				this._btnSkill4
			};
			this._skillCdTimeLabels = new UILabel[]
			{
				this._skill1CdTimeLabel,
				this._skill2CdTimeLabel,
				this._skill3CdTimeLabel,
				this._skill4CdTimeLabel
			};
			this.mpBottle = new BattleMpBottle();
			this.mpBottle.buildView(this.FindChild("container/jineng/btn_MP"));
			// The same effect asset is loaded twice, and each callback instantiates its own copy:
			// one goes on the fight-awake button and one on the become-strong button. nuqiObj and
			// strongObj stay null until their callbacks run, which is why other methods check them
			// before use.
			AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("20001"), new LoadAssetFinish<GameObject>(this.NuqiEffectCallBack), null, true, true, false, false, true);
			AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("20001"), new LoadAssetFinish<GameObject>(this.StrongEffectCallBack), null, true, true, false, false, true);
			// Registers btn_hook under open id 289 and checks it at once, so if the function is
			// already open the button is shown and the entry is removed.
			this.openCheckList.Add(289, this.btn_hook);
			this.UpdateButtonOpenState();
		}
		/// <summary>
		/// Attaches the effect copy to the become-strong button at 0.9 scale. From then on, Update
		/// shows or hides it from GoodsMode.ShowBubbleEffect.
		/// </summary>
		private void StrongEffectCallBack(GameObject obj)
		{
			this.strongObj = UnityEngine.Object.Instantiate<GameObject>(obj);
			CommonEffectControler.DoGameObject(this.strongObj, UrlUtils.GetUIEffectUrl("20001"));
			this.strongObj.transform.parent = this.btn_BecomeStrong.transform;
			this.strongObj.transform.localPosition = Vector3.zero;
			this.strongObj.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		}
		/// <summary>
		/// Places the effect copy on the fight-awake button, then calls UpdateSpiritAnger so its
		/// first visibility already matches the current rage.
		/// </summary>
		private void NuqiEffectCallBack(GameObject obj)
		{
			this.nuqiObj = UnityEngine.Object.Instantiate<GameObject>(obj);
			CommonEffectControler.DoGameObject(this.nuqiObj, UrlUtils.GetUIEffectUrl("20001"));
			this.nuqiObj.transform.parent = this._btnFa.transform;
			this.nuqiObj.transform.localPosition = Vector3.zero;
			this.nuqiObj.transform.localScale = Vector3.one;
			this.UpdateSpiritAnger();
		}
		/// <summary>
		/// Three outcomes. Already awakened: show a message. Rage below 300: use one item 100135 if
		/// the bag has any (the message appears in the use callback), otherwise open the view that
		/// shows how to get it. Rage full: SetWork(1) on FightAwakeControl. For example, rage 299
		/// with one item in the bag uses that item.
		/// </summary>
		private void OnChangeFightAwake(GameObject go)
		{
			if (MeVo.instance.FightSpirit != null)
			{
				MessageManager.Show(LanguageManager.GetWord("BattleSkillsView_100"), MessageManager.ShowType.NORMAL, 0, null, null);
			}
			else if (Singleton<FightAwakeMode>.Instance.SpiritAnger < FIGHT_SPIRIT_FULL_VALUE)
			{
				if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100135u, -1) > 0)
				{
					PGoods pGoodsByGoodsId = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(100135u);
					Singleton<GoodsControl>.Instance.UseGoodsMany(pGoodsByGoodsId.id, 1, delegate
					{
						MessageManager.Show(LanguageManager.GetWord("BattleSkillsView_300"), MessageManager.ShowType.NORMAL, 0, null, null);
					});
				}
				else
				{
					Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100135u, true);
				}
			}
			else
			{
				Singleton<FightAwakeControl>.Instance.SetWork(1);
			}
		}
		/// <summary>
		/// The effect shows only when the gauge is at least 1 (rage 300 or more), the player is not
		/// awakened, and the fight-awake button is active in the hierarchy. With 300 rage and no
		/// awakening the fill is 1.0, so the effect turns on.
		/// </summary>
		private void UpdateSpiritAnger()
		{
			this._spNuqi.fillAmount = Singleton<FightAwakeMode>.Instance.SpiritAnger / FIGHT_SPIRIT_FULL_VALUE;
			bool angerFull = this._spNuqi.fillAmount >= 1f && MeVo.instance.FightSpirit == null;
			if (this.nuqiObj)
			{
				this.nuqiObj.SetActive(this._btnFa.gameObject.activeInHierarchy && angerFull);
			}
		}
		public void HideSkillUsedTag(int skillPosition)
		{
		}
		public void ShowSkillUsedTag(int skillPosition, int position)
		{
		}
		/// <summary>
		/// Order matters: LoadSkillIcon resets the layout and draws the icons, then the body state
		/// chooses which panel is visible. The changed panel appears only when ChangedBody is set
		/// and ChangedTargetType is 1. On IsZiFu maps both skill panels are hidden instead.
		/// </summary>
		public void HandleAfterOpenView()
		{
			this.Show();
			this.LoadSkillIcon();
			if (!MapParser.Instance.IsZiFu)
			{
				this.MeChangeBody(MeVo.instance.ChangedBody && MeVo.instance.ChangedTargetType == 1, 0f);
			}
			else
			{
				this.skillObjChange.SetActive(false);
				this.skillObj.SetActive(false);
			}
			this.mpBottle.Show();
			this.UpdateSpiritAnger();
		}
		/// <summary>
		/// Does nothing before Init. Unlike HandleAfterOpenView, it switches body on ChangedBody
		/// alone, without checking the target type.
		/// </summary>
		public void ResetUi()
		{
			if (this.isInit)
			{
				this.MeChangeBody(MeVo.instance.ChangedBody, 0f);
			}
		}
		/// <summary>
		/// Cancels any pending layout switch and resets the state to 1. When half-auto is off, it
		/// also puts skill slots 0-3 and the trump slot (5) back in their recorded places and shows
		/// the attack button. The skill atlas is fetched once and cached before the icons are
		/// drawn.
		/// </summary>
		private void LoadSkillIcon()
		{
			if (MapParser.Instance.IsZiFu)
			{
				return;
			}
			if (this._isChangingState)
			{
				this._isChangingState = false;
				if (this._changingStateHandle != null)
				{
					this._changingStateHandle.Cancel();
					this._changingStateHandle = null;
				}
			}
			this._skillButtonState = 1;
			if (!Singleton<BattleMode>.Instance.IsHalfAutoSystem)
			{
				for (int i = 0; i < this._skillIcons.Length; i++)
				{
					this._skillIcons[i].transform.parent.transform.localPosition = this._skillOldPositions[i];
				}
				this.btnSkillTrump._skillTrumpIcon.transform.parent.transform.localPosition = this._skillOldPositions[5];
				this._btnAttack.SetActive(true);
			}
			if (this._skillAtlas == null)
			{
				this._skillAtlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
			}
			this.SetSkillIcon();
		}
		/// <summary>
		/// Plays the unlock animation for skill index 1-4. The button uses _skillIcons[index-1],
		/// but the sprite comes from MeVo skills[index], because skills[0] is the attack. While the
		/// icon is flying, the button stays gray, locked and unusable. Nothing happens while
		/// awakened. CallBackEve is cleared first so only this unlock's callback is on the list.
		/// </summary>
		private void ShowSkillInfo(int index)
		{
			if (MeVo.instance.FightSpirit != null)
			{
				return;
			}
			this.CallBackEve.Clear();
			UISprite uISprite = this._skillIcons[index - 1];
			UISprite flyIcon = NGUITools.FindInChild<UISprite>(this._skillButtons[index - 1].gameObject, "ShowIcon");
			flyIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
			SysSkillBaseVo dataById = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(MeVo.instance.skills[index]);
			flyIcon.spriteName = dataById.icon.ToString();
			NGUITools.SetActive(flyIcon, true);
			TweenPosition tweenPosition = flyIcon.GetComponent<TweenPosition>();
			TweenScale tweenScale = flyIcon.GetComponent<TweenScale>();
			TweenPlay tweenPlay = flyIcon.GetComponent<TweenPlay>();
			GameObject gameObject = NGUITools.FindChild(this._skillButtons[index - 1].gameObject, "lock");
			uISprite.color = ColorConst.GRAY_COLOR;
			this._canUse[index - 1] = false;
			if (gameObject != null)
			{
				gameObject.SetActive(true);
				NGUITools.FindInChild<UILabel>(gameObject, "Label").text = string.Format("Lv.{0}", Singleton<GuideSkillOpen>.Instance.GetSkillOpenLevel(index));
			}
			this.SetTweenInfoOpenView(tweenScale, tweenPosition, tweenPlay, index, flyIcon);
		}
		/// <summary>
		/// The callback captures num and ShowIcon; when the tween ends it unlocks that button and
		/// hides the fly icon. onFinished is given the CallBackEve list itself, so any later change
		/// to CallBackEve also changes what this tween runs when it finishes. The icon scales from
		/// 1 to 0.7 and moves to the local origin over 0.75 s, playing once.
		/// </summary>
		private void SetTweenInfoOpenView(TweenScale tsc, TweenPosition tpo, TweenPlay tpl, int num, UISprite ShowIcon)
		{
			EventDelegate item = new EventDelegate(delegate
			{
				UISprite uISprite = this._skillIcons[num - 1];
				GameObject gameObject = NGUITools.FindChild(this._skillButtons[num - 1].gameObject, "lock");
				gameObject.SetActive(false);
				uISprite.color = ColorConst.WHITE_COLOR;
				this._canUse[num - 1] = true;
				NGUITools.SetActive(ShowIcon, false);
			});
			this.CallBackEve.Add(item);
			tsc.from = new Vector3(1f, 1f, 1f);
			tsc.to = new Vector3(0.7f, 0.7f, 0.7f);
			tpo.to = new Vector3(0f, 0f, 0f);
			tpo.duration = 0.75f;
			tpo.style = UITweener.Style.Once;
			tsc.style = UITweener.Style.Once;
			tpl.style = UITweener.Style.Once;
			tpl.PlayForward();
			tpl.onFinished = this.CallBackEve;
		}
		/// <summary>
		/// Rebuilds attack and skill icons for the current state. Without awakening, skillIds holds the
		/// learned skills with the attack at index 0, so button i shows skillIds[i+1]. With awakening,
		/// skillIds holds the awakening skills minus the break-level-1 set, and lockedSkillIds holds the
		/// break-level-10 set minus the same set; button i shows skillIds[i], or, if that is missing,
		/// the still-locked lockedSkillIds[i].
		/// </summary>
		public void SetSkillIcon()
		{
			// Returns early unless the player, its controller and its SkillController all exist,
			// using Unity's object truthiness.
			if (AppMap.Instance.me == null || !AppMap.Instance.me.Controller || !AppMap.Instance.me.Controller.SkillController)
			{
				return;
			}
			if (MapParser.Instance.IsZiFu)
			{
				return;
			}
			// The default attack sprite name is the job number followed by "000"; for example, job
			// 2 gives "2000". The same name is set on both the normal and the changed-body attack
			// icon.
			this._normalAttackIcon.spriteName = (this._normalAttackIconChange.spriteName = MeVo.instance.job + "000");
			List<uint> skillIds = new List<uint>();
			List<uint> lockedSkillIds = new List<uint>();
			if (MeVo.instance.FightSpirit == null)
			{
				skillIds.AddRange(MeVo.instance.skills);
			}
			else
			{
				skillIds.AddRange(MeVo.instance.FightSpirit.skills);
				SysFightAwakeBreak breakInfo = BaseDataMgr.instance.GetBreakInfo(MeVo.instance.FightSpirit.fsId, 1);
				SysFightAwakeBreak breakInfo10 = BaseDataMgr.instance.GetBreakInfo(MeVo.instance.FightSpirit.fsId, 10);
				// getskill has one row per job, indexed by job-1, so job 1 reads row 0.
				uint[] breakSkills = breakInfo.getskill[MeVo.instance.job - 1];
				lockedSkillIds.AddRange(breakInfo10.getskill[MeVo.instance.job - 1]);
				int breakSkillCount = breakInfo.getskill[MeVo.instance.job - 1].Length;
				// Each break-level-1 skill is removed from both lists. List.Remove drops only the
				// first match, so a skill id listed twice keeps its other copy.
				for (int i = 0; i < breakSkillCount; i++)
				{
					if (skillIds.Contains(breakSkills[i]))
					{
						skillIds.Remove(breakSkills[i]);
					}
					if (lockedSkillIds.Contains(breakSkills[i]))
					{
						lockedSkillIds.Remove(breakSkills[i]);
					}
				}
				// The awakened attack icon comes from the first remaining awakening skill. If none
				// remain it falls back to breakSkills[2], so that row needs at least three
				// entries.
				if (skillIds.Count != 0)
				{
					SysSkillBaseVo dataById = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillIds[0]);
					string iconName = dataById.icon.ToString(CultureInfo.InvariantCulture);
					this._normalAttackIcon.spriteName = (this._normalAttackIconChange.spriteName = iconName);
				}
				else
				{
					SysSkillBaseVo fallbackSkill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(breakSkills[2]);
					string fallbackIcon = fallbackSkill.icon.ToString(CultureInfo.InvariantCulture);
					this._normalAttackIcon.spriteName = (this._normalAttackIconChange.spriteName = fallbackIcon);
				}
			}
			this._normalAttackIcon.atlas = this._skillAtlas;
			for (int i = 0; i < 4; i++)
			{
				UISprite uISprite = this._skillIcons[i];
				uISprite.atlas = this._skillAtlas;
				int slot = i + 1;
				GameObject gameObject = NGUITools.FindChild(this._skillButtons[i].gameObject, "lock");
				if (MeVo.instance.FightSpirit == null)
				{
					// A slot is usable only if the list reaches it, its id is nonzero and
					// GuideSkillOpen reports that slot open. For example, with skills [attack, s1]
					// only slot 1 can be usable; slots 2-4 turn gray and show their unlock level.
					if (skillIds.Count > slot && skillIds[slot] != 0u && Singleton<GuideSkillOpen>.Instance.IsSkillOpen(slot))
					{
						SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillIds[slot]);
						uISprite.spriteName = skillVo.icon.ToString(CultureInfo.InvariantCulture);
						uISprite.color = ColorConst.WHITE_COLOR;
						this._canUse[i] = true;
						if (gameObject != null && MeVo.instance.FightSpirit == null)
						{
							gameObject.SetActive(false);
						}
						this._skillButtons[i].SetActive(true);
					}
					else
					{
						// A learned but guide-closed skill still shows its own icon, grayed. A
						// slot past the end of the list keeps whatever sprite it had before.
						if (skillIds.Count > slot)
						{
							SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillIds[slot]);
							uISprite.spriteName = skillVo.icon.ToString(CultureInfo.InvariantCulture);
						}
						uISprite.color = ColorConst.GRAY_COLOR;
						this._canUse[i] = false;
						if (gameObject != null)
						{
							gameObject.SetActive(true);
							NGUITools.FindInChild<UILabel>(gameObject, "Label").text = string.Format("Lv.{0}", Singleton<GuideSkillOpen>.Instance.GetSkillOpenLevel(slot));
						}
					}
					this._skillButtons[i].SetActive(true);
				}
				else
				{
					// While awakened, button i shows skillIds[i] directly, because awakening lists
					// have no attack entry at index 0.
					if (skillIds.Count > i && skillIds[i] != 0u)
					{
						SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillIds[i]);
						uISprite.spriteName = skillVo.icon.ToString(CultureInfo.InvariantCulture);
						uISprite.color = ColorConst.WHITE_COLOR;
						this._canUse[i] = true;
						gameObject.SetActive(false);
						this._skillButtons[i].SetActive(true);
					}
					else if (lockedSkillIds.Count > i && lockedSkillIds[i] != 0u)
					{
						SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(lockedSkillIds[i]);
						uISprite.spriteName = skillVo.icon.ToString(CultureInfo.InvariantCulture);
						uISprite.color = ColorConst.GRAY_COLOR;
						this._canUse[i] = false;
						gameObject.SetActive(true);
						// The awakened lock label shows FightAwakeOpenLevel(slot) as a bare
						// number, with no "Lv." prefix.
						NGUITools.FindInChild<UILabel>(gameObject, "Label").text = string.Format("{0}", Singleton<GuideSkillOpen>.Instance.FightAwakeOpenLevel(slot));
					}
					else
					{
						this._canUse[i] = false;
						this._skillButtons[i].SetActive(false);
					}
					// Story awakening hides every lock overlay, whatever the slot's state.
					if (MeVo.instance.IsStoryAwake)
					{
						gameObject.SetActive(false);
					}
				}
			}
			// Runs after every icon rebuild, so the SkillController recomputes its total cooldowns
			// against the skill set now shown.
			AppMap.Instance.me.Controller.SkillController.InitTotalCdTime();
			List<PetDisplay> petList = AppMap.Instance.me.PetList;
		}
		/// <summary>
		/// Half-auto opens at level 4; CallHalfEntrust puts this same number into its refusal
		/// message.
		/// </summary>
		private bool isGuajiOpened()
		{
			return MeVo.instance.Level >= 4;
		}
		private void offHook(GameObject go)
		{
			Singleton<OffHookView>.Instance.OpenView();
		}
		/// <summary>
		/// Below level 4 it shows a message built from two words with 4 between them. Guide flag
		/// 109 is set the first time through. The newbie step is logged when half-auto is on at the
		/// moment of the click. The AI's task monster is cleared, SetHalfAi receives the opposite
		/// of the current half-auto flag, and the button is then restyled.
		/// </summary>
		private void CallHalfEntrust(GameObject go)
		{
			if (!this.isGuajiOpened())
			{
				MessageManager.Show(string.Concat(new object[]
				{
					LanguageManager.GetWord("BattleView_1000"),
					4,
					LanguageManager.GetWord("BattleView_1100")
				}), MessageManager.ShowType.NORMAL, 0, null, null);
				return;
			}
			if (!GuideScriptManager.Instance.GetGuideFlag(109))
			{
				GuideScriptManager.Instance.SetGuideFlag(109, true);
			}
			if (Singleton<BattleMode>.Instance.IsHalfAutoSystem)
			{
				StatisLog.SendNewbieStep(10330);
			}
			if (AppMap.Instance.me.Controller != null)
			{
				MeAiController meAiController = AppMap.Instance.me.Controller.AiController as MeAiController;
				meAiController.SetTaskMonster(null);
				meAiController.SetHalfAi(!Singleton<BattleMode>.Instance.IsHalfAutoSystem);
			}
			this.UpdateAutoSystem();
		}
		/// <summary>
		/// On the first call the sprites are looked up and isHalfAuto is set to the opposite of the
		/// real flag. This forces the comparison below to differ, so the initial sprite names are
		/// always written.
		/// </summary>
		public void UpdateAutoSystem()
		{
			if (this.sprite1 == null)
			{
				this.sprite1 = this.FindInChild<UISprite>("container/btn_daguai/background");
				this.sprite2 = this.FindInChild<UISprite>("container/btn_daguai/hightlight");
				this.isHalfAuto = !Singleton<BattleMode>.Instance.IsHalfAutoSystem;
			}
			if (this.isHalfAuto != Singleton<BattleMode>.Instance.IsHalfAutoSystem)
			{
				this.isHalfAuto = Singleton<BattleMode>.Instance.IsHalfAutoSystem;
				this.sprite1.spriteName = (this.isHalfAuto ? "btn_quxiao_1" : "btn_guaji_1");
				this.sprite2.spriteName = (this.isHalfAuto ? "btn_quxiao_2" : "btn_guaji_2");
			}
		}
		/// <summary>
		/// Each frame runs in this order: pending open-state reset, hook tip dot, strong-button
		/// effect, fight-awake button by open id 234, player guard, rage drain and rise, MP bottle,
		/// changed-body cooldowns, normal cooldowns, held attack, and half-auto button style.
		/// </summary>
		public void Update()
		{
			if (this.isReset)
			{
				this.isReset = false;
				this.DelayUpdateButtonOpenState();
			}
			NGUITools.SetActive(this.hhhd_hook, Singleton<OffHookMode>.Instance.ShowTips);
			if (this.strongObj)
			{
				this.strongObj.SetActive(Singleton<GoodsMode>.Instance.ShowBubbleEffect);
			}
            if (OpenLevelLimitManager.CheckOpenState(234, false))
			{
				this._btnFa.SetActive(true);
			}
			else
			{
				this._btnFa.SetActive(false);
			}
			if (AppMap.Instance.me == null || !AppMap.Instance.me.Controller || !AppMap.Instance.me.Controller.SkillController)
			{
				return;
			}
			if (MeVo.instance.FightSpirit != null && Singleton<FightAwakeMode>.Instance.SpiritAnger > 0f && this.lastUpdateTime > 0f)
			{
				// While awakened, rage drains by 10 per second of real time, so a frame gap of 0.5
				// s removes 5 and a full 300 empties in 30 s. One step can take rage below zero;
				// after that the check above stops any further drain.
				Singleton<FightAwakeMode>.Instance.SpiritAnger -= (Time.realtimeSinceStartup - this.lastUpdateTime) * 10f;
				this.UpdateSpiritAnger();
			}
			// Outside awakening, rage rises by 1 each game second while below 300, which is
			// full; it never goes past 300 by this path.
			if (Time.time > this.nextShowTipsTime && MeVo.instance.FightSpirit == null && Singleton<FightAwakeMode>.Instance.SpiritAnger < FIGHT_SPIRIT_FULL_VALUE && OpenLevelLimitManager.CheckOpenState(234, false))
			{
				this.nextShowTipsTime = Time.time + 1f;
				Singleton<FightAwakeMode>.Instance.SpiritAnger = Mathf.Min(Singleton<FightAwakeMode>.Instance.SpiritAnger + 1f, FIGHT_SPIRIT_FULL_VALUE);
				this.UpdateSpiritAnger();
			}
			// Recorded only after the player guard, so frames that return early leave the previous
			// timestamp in place.
			this.lastUpdateTime = Time.realtimeSinceStartup;
			if (this.mpBottle != null)
			{
				this.mpBottle.Update();
			}
			this.UpdateChangeBodySkill();
			if (this.skillObj.activeSelf)
			{
				float[] leftCdTimes = AppMap.Instance.me.Controller.SkillController.LeftCdTimes;
				float[] leftCdTimeRadio = AppMap.Instance.me.Controller.SkillController.LeftCdTimeRadio;
				float[] totalCdTimes = AppMap.Instance.me.Controller.SkillController.TotalCdTimes;
				float[] totalCdTimeRadio = AppMap.Instance.me.Controller.SkillController.TotalCdTimeRadio;
				int[] skillMpCost = AppMap.Instance.me.Controller.SkillController.SkillMpCost;
				// Buttons 1-4 read cooldown slots 4-7. While awakened every slot drops by one to
				// 3-6, matching the skillType-1 that CallSkill sends.
				int skill1Type = 4;
				int skill2Type = 5;
				int skill3Type = 6;
				int skill4Type = 7;
                int firstSkillType = 4;
				if (MeVo.instance.FightSpirit != null)
				{
					skill1Type--;
					skill2Type--;
					skill3Type--;
					skill4Type--;
					firstSkillType = 3;
				}
				// The overlay fill is left divided by total divided by the total ratio. For
				// example, left 3, total 6 and ratio 1 give 0.5.
				this._skill1Cd.GetComponent<UISprite>().fillAmount = leftCdTimes[skill1Type] / totalCdTimes[skill1Type] / totalCdTimeRadio[skill1Type];
				this._skill2Cd.GetComponent<UISprite>().fillAmount = leftCdTimes[skill2Type] / totalCdTimes[skill2Type] / totalCdTimeRadio[skill2Type];
				this._skill3Cd.GetComponent<UISprite>().fillAmount = leftCdTimes[skill3Type] / totalCdTimes[skill3Type] / totalCdTimeRadio[skill3Type];
				this._skill4Cd.GetComponent<UISprite>().fillAmount = leftCdTimes[skill4Type] / totalCdTimes[skill4Type] / totalCdTimeRadio[skill4Type];
                for (int i = 0; i < 4; i++)
				{
                    if (leftCdTimes[i + firstSkillType] > totalCdTimes[i + firstSkillType] - 0.2 && totalCdTimes[i + firstSkillType] > 0f)
					{
						this._isIncd[i] = true;
					}
                    if (this._isIncd[i] && leftCdTimes[i + firstSkillType] <= 0f)
					{
						this._isIncd[i] = false;
					}
                    if (leftCdTimes[i + firstSkillType] > 0f)
					{
                        // The seconds label appears only when the left ratio is exactly 1. It
                        // shows (int)(left + 1), so 2.3 s left reads 3 and 2.0 s also reads 3.
                        if (leftCdTimeRadio[i + firstSkillType] != 1.0)
						{
							this._skillCdTimeLabels[i].gameObject.SetActive(false);
						}
						else
						{
							this._skillCdTimeLabels[i].gameObject.SetActive(true);
                            this._skillCdTimeLabels[i].text = (int)(leftCdTimes[i + firstSkillType] + 1f) + string.Empty;
						}
					}
					else
					{
                        // Once a skill is off cooldown, the overlay is full if the skill's MP cost
                        // exceeds current MP and empty otherwise, so a skill the player cannot
                        // afford looks blocked.
                        this._skillCdGameObjects[i].GetComponent<UISprite>().fillAmount = ((skillMpCost[i + firstSkillType] > (long)((ulong)MeVo.instance.CurMp)) ? 1 : 0);
						this._skillCdTimeLabels[i].gameObject.SetActive(false);
					}
				}
				List<PetDisplay> petList = AppMap.Instance.me.PetList;
			}
			if (this._isAttack)
			{
				this.UseDefAtt();
			}
			this.UpdateAutoSystem();
		}
		/// <summary>
		/// Sends at most one attack command per 0.12 s of real time, and only while HP is above
		/// zero and a controller exists. The AI controller is looked up once and cached. When full
		/// auto is on, that AI is switched off first, so pressing attack takes control back from
		/// it.
		/// </summary>
		private void UseDefAtt()
		{
			if (Time.realtimeSinceStartup - this._lastAttackCommandTime > 0.12f && MeVo.instance.CurHp > 0uL && AppMap.Instance.me.Controller != null)
			{
				if (this._meAiController == null)
				{
					this._meAiController = (AppMap.Instance.me.Controller.AiController as MeAiController);
				}
				ActionVo actionVo = new ActionVo
				{
					ActionType = "attack"
				};
				if (this._meAiController != null && Singleton<BattleMode>.Instance.IsAutoSystem)
				{
					this._meAiController.SetAi(false);
				}
				AppMap.Instance.me.Controller.AttackController.AddAttackList(actionVo, false);
				this._lastAttackCommandTime = Time.realtimeSinceStartup;
				StatisLog.MeStartAttack();
			}
		}
		/// <summary>
		/// Every += here has a matching -= in OnRemove, with the same model, event and handler.
		/// Delegates built from the same instance and method compare equal, so removal works; any
		/// new subscription needs its removal added there too.
		/// </summary>
		protected override void OnRegiest()
		{
			Singleton<SkillMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateSkillPos);
			Singleton<SkillMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.ShowSkillDataUpdate);
			Singleton<RoleMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdate);
			Singleton<AchievementMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdate);
			Singleton<FightAwakeMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.FightAwakeDataUpdatedWithParam);
			Singleton<MapMode>.Instance.dataUpdated += new DataUpateHandler(this.MapUpdate);
			Singleton<GamiMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdate);
			Singleton<GoodsMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdate);
			Singleton<TaskModel>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdate);
			Singleton<AlchemyMode>.Instance.dataUpdated += new DataUpateHandler(this.RedTipsUpdate);
			Singleton<PolishMode>.Instance.dataUpdated += new DataUpateHandler(this.RedTipsUpdate);
			Singleton<RuneMode>.Instance.dataUpdated += new DataUpateHandler(this.RedTipsUpdate);
			Singleton<SoulMode>.Instance.dataUpdated += new DataUpateHandler(this.RedTipsUpdate);
			Singleton<MountMode>.Instance.dataUpdated += new DataUpateHandler(this.RedTipsUpdate);
			Singleton<FightAwakeMode>.Instance.dataUpdated += new DataUpateHandler(this.RedTipsUpdate);
			Singleton<SpiritMode>.Instance.dataUpdated += new DataUpateHandler(this.RedTipsUpdate);
			Singleton<ConstellationMode>.Instance.dataUpdated += new DataUpateHandler(this.RedTipsUpdate);
			Singleton<WingMode>.Instance.dataUpdated += new DataUpateHandler(this.RedTipsUpdate);
			Singleton<ResourceRecoveryMode>.Instance.dataUpdated += new DataUpateHandler(this.RedTipsUpdate);
			Singleton<OffHookMode>.Instance.dataUpdated += new DataUpateHandler(this.RedTipsUpdate);
			Singleton<BossBookMode>.Instance.dataUpdated += new DataUpateHandler(this.RedTipsUpdate);
			Singleton<TrumpMode>.Instance.dataUpdated += new DataUpateHandler(this.RedTipsUpdate);
			Singleton<RebornMode>.Instance.dataUpdated += new DataUpateHandler(this.RedTipsUpdate);
			Singleton<FameModel>.Instance.dataUpdated += new DataUpateHandler(this.RedTipsUpdate);
			Singleton<AchievementMode>.Instance.dataUpdated += new DataUpateHandler(this.RedTipsUpdate);
			Singleton<SkillMode>.Instance.dataUpdated += new DataUpateHandler(this.RedTipsUpdate);
			Singleton<ClosetMode>.Instance.dataUpdated += new DataUpateHandler(this.RedTipsUpdate);
			Singleton<RelicMode>.Instance.dataUpdated += new DataUpateHandler(this.RedTipsUpdate);
			Singleton<GamiMode>.Instance.dataUpdated += new DataUpateHandler(this.RedTipsUpdate);
			Singleton<MaidMode>.Instance.dataUpdated += new DataUpateHandler(this.RedTipsUpdate);
			Singleton<ChargerMode>.Instance.dataUpdated += new DataUpateHandler(this.RedTipsUpdate);
			if (this.mpBottle != null)
			{
				this.mpBottle.Show();
			}
		}
		protected override void OnRemove()
		{
			Singleton<SkillMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateSkillPos);
			Singleton<SkillMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.ShowSkillDataUpdate);
			Singleton<RoleMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdate);
			Singleton<AchievementMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdate);
			Singleton<FightAwakeMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.FightAwakeDataUpdatedWithParam);
			Singleton<MapMode>.Instance.dataUpdated -= new DataUpateHandler(this.MapUpdate);
			Singleton<GamiMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdate);
			Singleton<GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdate);
			Singleton<TaskModel>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdate);
			Singleton<AlchemyMode>.Instance.dataUpdated -= new DataUpateHandler(this.RedTipsUpdate);
			Singleton<PolishMode>.Instance.dataUpdated -= new DataUpateHandler(this.RedTipsUpdate);
			Singleton<RuneMode>.Instance.dataUpdated -= new DataUpateHandler(this.RedTipsUpdate);
			Singleton<SoulMode>.Instance.dataUpdated -= new DataUpateHandler(this.RedTipsUpdate);
			Singleton<MountMode>.Instance.dataUpdated -= new DataUpateHandler(this.RedTipsUpdate);
			Singleton<FightAwakeMode>.Instance.dataUpdated -= new DataUpateHandler(this.RedTipsUpdate);
			Singleton<SpiritMode>.Instance.dataUpdated -= new DataUpateHandler(this.RedTipsUpdate);
			Singleton<ConstellationMode>.Instance.dataUpdated -= new DataUpateHandler(this.RedTipsUpdate);
			Singleton<WingMode>.Instance.dataUpdated -= new DataUpateHandler(this.RedTipsUpdate);
			Singleton<ResourceRecoveryMode>.Instance.dataUpdated -= new DataUpateHandler(this.RedTipsUpdate);
			Singleton<OffHookMode>.Instance.dataUpdated -= new DataUpateHandler(this.RedTipsUpdate);
			Singleton<BossBookMode>.Instance.dataUpdated -= new DataUpateHandler(this.RedTipsUpdate);
			Singleton<TrumpMode>.Instance.dataUpdated -= new DataUpateHandler(this.RedTipsUpdate);
			Singleton<RebornMode>.Instance.dataUpdated -= new DataUpateHandler(this.RedTipsUpdate);
			Singleton<FameModel>.Instance.dataUpdated -= new DataUpateHandler(this.RedTipsUpdate);
			Singleton<AchievementMode>.Instance.dataUpdated -= new DataUpateHandler(this.RedTipsUpdate);
			Singleton<SkillMode>.Instance.dataUpdated -= new DataUpateHandler(this.RedTipsUpdate);
			Singleton<ClosetMode>.Instance.dataUpdated -= new DataUpateHandler(this.RedTipsUpdate);
			Singleton<RelicMode>.Instance.dataUpdated -= new DataUpateHandler(this.RedTipsUpdate);
			Singleton<GamiMode>.Instance.dataUpdated -= new DataUpateHandler(this.RedTipsUpdate);
			Singleton<MaidMode>.Instance.dataUpdated -= new DataUpateHandler(this.RedTipsUpdate);
			Singleton<ChargerMode>.Instance.dataUpdated -= new DataUpateHandler(this.RedTipsUpdate);
			// Relies on Init having created mpBottle.
			this.mpBottle.Hide();
		}
		/// <summary>
		/// For each sender, one listed code (two for AlchemyMode) re-evaluates the become-strong
		/// button; every other code is ignored. Senders are matched by reference against each
		/// model's singleton instance.
		/// </summary>
		private void RedTipsUpdate(object sender, int code)
		{
			if (sender == Singleton<AlchemyMode>.Instance)
			{
				if (code == AlchemyMode.CHECK_RED_TIPS_STREN)
				{
					this.SetStrongBtnState();
					return;
				}
				if (code == AlchemyMode.CHECK_RED_POINT_REFINE)
				{
					this.SetStrongBtnState();
					return;
				}
			}
			else
			{
				if (sender == Singleton<PolishMode>.Instance)
				{
					if (code == PolishMode.CHECK_RED_TIPS_POLISH)
					{
						this.SetStrongBtnState();
						return;
					}
				}
				else
				{
					if (sender == Singleton<RuneMode>.Instance)
					{
						if (code == RuneMode.CHECK_RED_TIPS_GEM)
						{
							this.SetStrongBtnState();
							return;
						}
					}
					else
					{
						if (sender == Singleton<SoulMode>.Instance)
						{
							if (code == SoulMode.CHECK_RED_TIPS_SOUL)
							{
								this.SetStrongBtnState();
								return;
							}
						}
						else
						{
							if (sender == Singleton<MountMode>.Instance)
							{
								if (code == MountMode.CHECK_RED_TIPS_MOUNT)
								{
									this.SetStrongBtnState();
									return;
								}
							}
							else
							{
								if (sender == Singleton<FightAwakeMode>.Instance)
								{
									if (code == FightAwakeMode.CHECK_RED_TIPS_FIGHT_AWAKE)
									{
										this.SetStrongBtnState();
										return;
									}
								}
								else
								{
									if (sender == Singleton<SpiritMode>.Instance)
									{
										if (code == SpiritMode.CHECK_RED_TIPS_SPIRIT)
										{
											this.SetStrongBtnState();
											return;
										}
									}
									else
									{
										if (sender == Singleton<ConstellationMode>.Instance)
										{
											if (code == ConstellationMode.CHECK_RED_TIPS_CONSTE)
											{
												this.SetStrongBtnState();
												return;
											}
										}
										else
										{
											if (sender == Singleton<WingMode>.Instance)
											{
												if (code == WingMode.CHECK_RED_TIPS_WING)
												{
													this.SetStrongBtnState();
													return;
												}
											}
											else
											{
												if (sender == Singleton<ResourceRecoveryMode>.Instance)
												{
													if (code == ResourceRecoveryMode.CHECK_RED_TIPS_RESOURCE)
													{
														this.SetStrongBtnState();
														return;
													}
												}
												else
												{
													if (sender == Singleton<TrumpMode>.Instance)
													{
														if (code == TrumpMode.CHECK_RED_TIPS_TRUMP)
														{
															this.SetStrongBtnState();
															return;
														}
													}
													else
													{
														if (sender == Singleton<RebornMode>.Instance)
														{
															if (code == RebornMode.CHECK_RED_TIPS_REBORN)
															{
																this.SetStrongBtnState();
																return;
															}
														}
														else
														{
															if (sender == Singleton<FameModel>.Instance)
															{
																if (code == FameModel.CHECK_RED_TIPS_FAME)
																{
																	this.SetStrongBtnState();
																	return;
																}
															}
															else
															{
																if (sender == Singleton<AchievementMode>.Instance)
																{
																	if (code == AchievementMode.CHECK_RED_TIPS_ACHIEVE)
																	{
																		this.SetStrongBtnState();
																		return;
																	}
																}
																else
																{
																	if (sender == Singleton<SkillMode>.Instance)
																	{
																		if (code == SkillMode.CHECK_RED_TIPS_SKILL)
																		{
																			this.SetStrongBtnState();
																			return;
																		}
																	}
																	else
																	{
																		if (sender == Singleton<ClosetMode>.Instance)
																		{
																			if (code == ClosetMode.CHECK_RED_TIPS_CLOSET)
																			{
																				this.SetStrongBtnState();
																				return;
																			}
																		}
																		else
																		{
																			if (sender == Singleton<RelicMode>.Instance)
																			{
																				if (code == RelicMode.CHECK_RED_TIPS_RELIC)
																				{
																					this.SetStrongBtnState();
																					return;
																				}
																			}
																			else
																			{
																				if (sender == Singleton<ChargerMode>.Instance)
																				{
																					// ChargerMode's code is read from the instance's
																					// field, not from a static constant as for the other
																					// models.
																					if (code == Singleton<ChargerMode>.Instance.UPDAYE_CHARGER_RED_POINT_BACK)
																					{
																						this.SetStrongBtnState();
																						return;
																					}
																				}
																				else
																				{
																					if (sender == Singleton<GamiMode>.Instance)
																					{
																						if (code == GamiMode.CHECK_RED_TIPS_GAMI)
																						{
																							this.SetStrongBtnState();
																							return;
																						}
																					}
																					else
																					{
																						if (sender == Singleton<MaidMode>.Instance)
																						{
																							if (code == MaidMode.CHECK_RED_TIPS_MAID)
																							{
																								this.SetStrongBtnState();
																								return;
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Code 20 carries the skill index as a boxed int, and the cast throws if it is anything
		/// else. Index 0 is the attack and does not animate.
		/// </summary>
		private void ShowSkillDataUpdate(object sender, int code, object param)
		{
			if (code == 20)
			{
				int skillIndex = (int)param;
				if (skillIndex != 0)
				{
					this.ShowSkillInfo(skillIndex);
				}
			}
		}
		/// <summary>
		/// Code 2 refreshes the gauge. Code 3 carries a boxed ulong role id; for the player's own
		/// id while awakened, it sets the end time 30 s of real time ahead.
		/// </summary>
		private void FightAwakeDataUpdatedWithParam(object sender, int code, object param)
		{
			if (code == 2)
			{
				this.UpdateSpiritAnger();
				return;
			}
			if (code != 3)
			{
				return;
			}
			ulong roleId = (ulong)param;
			if (roleId == MeVo.instance.Id && MeVo.instance.FightSpirit != null)
			{
				this.fightSpiritEndTime = 30f + Time.realtimeSinceStartup;
			}
		}
		/// <summary>
		/// Code 6666 sends the player's AI to the stored enemy location when one exists. The AI
		/// controller is looked up lazily and cached for later calls.
		/// </summary>
		public void MapUpdate(object sender, int code)
		{
			if (code != 6666)
			{
				return;
			}
			if (this._meAiController == null)
			{
				this._meAiController = ((AppMap.Instance.me.Controller != null) ? (AppMap.Instance.me.Controller.AiController as MeAiController) : null);
			}
			if (this._meAiController != null && Singleton<MapMode>.Instance.m_EnemyLocal != null && Singleton<MapMode>.Instance.m_EnemyLocal.exist)
			{
				this._meAiController.MoveToPosition(Singleton<MapMode>.Instance.m_EnemyLocal.x, Singleton<MapMode>.Instance.m_EnemyLocal.y);
			}
		}
		private void OnBecomeStrongClick(GameObject go)
		{
			Singleton<MainBubbleView>.Instance.OpenView();
		}
		private void CloseStrongButton()
		{
			this.btn_BecomeStrong.SetActive(false);
		}
		/// <summary>
		/// Below level 20 the button is left as it is, not hidden. Otherwise it shows if any listed
		/// module flag is set. Polish and off-hook count only while their HasOpen is false, and the
		/// guild flag counts only when the player has a nonzero guildId.
		/// </summary>
		public void CheckBtnStrong()
		{
			if (MeVo.instance.Level < 20)
			{
				return;
			}
			this.btn_BecomeStrong.SetActive(Singleton<AlchemyMode>.Instance.isShowStren || Singleton<AlchemyMode>.Instance.isShowRefine || (Singleton<PolishMode>.Instance.isShowPolish && !Singleton<PolishMode>.Instance.HasOpen) || Singleton<RuneMode>.Instance.isShowGem || Singleton<SoulMode>.Instance.isShowSoul || Singleton<MountMode>.Instance.isShowMount || Singleton<FightAwakeMode>.Instance.isShowFighrAwake || Singleton<SpiritMode>.Instance.isShowSpirit || Singleton<ConstellationMode>.Instance.isShowConstellation || Singleton<WingMode>.Instance.isShowWing || Singleton<ResourceRecoveryMode>.Instance.isShowResource || Singleton<BossBookMode>.Instance.isShowBossBook || (Singleton<OffHookMode>.Instance.isShowHook && !Singleton<OffHookMode>.Instance.HasOpen) || Singleton<TrumpMode>.Instance.isShowTrump || Singleton<TrumpMode>.Instance.isShowTrumpCanActive || Singleton<RebornMode>.Instance.isShowReborn || Singleton<FameModel>.Instance.isShowFame || Singleton<AchievementMode>.Instance.isShowAchievement || Singleton<SkillMode>.Instance.isShowSkill || Singleton<SkillMode>.Instance.isShowSkillReft || Singleton<ClosetMode>.Instance.isShowClosetActive || Singleton<ClosetMode>.Instance.isShowCloset || Singleton<RelicMode>.Instance.isShowRelic || Singleton<FightAwakeMode>.Instance.isShowFightAwakeActive || Singleton<GoodsMode>.Instance.isShowYou || (Singleton<GuildMode>.Instance.isShowGuildSkillRedTips && MeVo.instance.guildId != 0u) || Singleton<GamiMode>.Instance.isShowGami || Singleton<GamiMode>.Instance.ShowHaveRewardRedPoint || Singleton<MaidMode>.Instance.isShowMaid || Singleton<ChargerMode>.Instance.isShowCharger);
		}
		/// <summary>
		/// Evaluates exactly the same condition as CheckBtnStrong. RedTipsUpdate and the RoleMode
		/// codes call this one, while the Gami, Achievement, Goods and BossBook codes call
		/// CheckBtnStrong.
		/// </summary>
		public void SetStrongBtnState()
		{
			if (MeVo.instance.Level < 20)
			{
				return;
			}
			this.btn_BecomeStrong.SetActive(Singleton<AlchemyMode>.Instance.isShowStren || Singleton<AlchemyMode>.Instance.isShowRefine || (Singleton<PolishMode>.Instance.isShowPolish && !Singleton<PolishMode>.Instance.HasOpen) || Singleton<RuneMode>.Instance.isShowGem || Singleton<SoulMode>.Instance.isShowSoul || Singleton<MountMode>.Instance.isShowMount || Singleton<FightAwakeMode>.Instance.isShowFighrAwake || Singleton<SpiritMode>.Instance.isShowSpirit || Singleton<ConstellationMode>.Instance.isShowConstellation || Singleton<WingMode>.Instance.isShowWing || Singleton<ResourceRecoveryMode>.Instance.isShowResource || Singleton<BossBookMode>.Instance.isShowBossBook || (Singleton<OffHookMode>.Instance.isShowHook && !Singleton<OffHookMode>.Instance.HasOpen) || Singleton<TrumpMode>.Instance.isShowTrump || Singleton<TrumpMode>.Instance.isShowTrumpCanActive || Singleton<RebornMode>.Instance.isShowReborn || Singleton<FameModel>.Instance.isShowFame || Singleton<AchievementMode>.Instance.isShowAchievement || Singleton<SkillMode>.Instance.isShowSkill || Singleton<SkillMode>.Instance.isShowSkillReft || Singleton<ClosetMode>.Instance.isShowClosetActive || Singleton<ClosetMode>.Instance.isShowCloset || Singleton<RelicMode>.Instance.isShowRelic || Singleton<FightAwakeMode>.Instance.isShowFightAwakeActive || Singleton<GoodsMode>.Instance.isShowYou || (Singleton<GuildMode>.Instance.isShowGuildSkillRedTips && MeVo.instance.guildId != 0u) || Singleton<GamiMode>.Instance.isShowGami || Singleton<GamiMode>.Instance.ShowHaveRewardRedPoint || Singleton<MaidMode>.Instance.isShowMaid || Singleton<ChargerMode>.Instance.isShowCharger);
		}
		/// <summary>
		/// Queues UpdateButtonOpenState after FunOpenMgr.t4 seconds, unless a queued run is still
		/// pending.
		/// </summary>
		private void DelayUpdateButtonOpenState()
		{
			if (!this.isUpdatingBtn)
			{
				this.isUpdatingBtn = true;
				vp_Timer.In(FunOpenMgr.t4, new vp_Timer.Callback(this.UpdateButtonOpenState), null);
			}
		}
		/// <summary>
		/// RoleMode code 9999 stops a held attack when self-control is not allowed. TaskModel code
		/// 18 schedules the delayed open-state check. Each other sender reacts to one code only.
		/// </summary>
		public void DataUpdate(object sender, int code)
		{
			if (sender == Singleton<RoleMode>.Instance)
			{
				if (code == 9999)
				{
					if (!RoleMode.AllowControlSelf)
					{
						this._isAttack = false;
						return;
					}
				}
				else
				{
					if (code == RoleMode.CHECK_RED_TIPS)
					{
						this.SetStrongBtnState();
						return;
					}
					if (code == RoleMode.FIRST_CHECK_RED_TIPS)
					{
						this.SetStrongBtnState();
						return;
					}
					if (code == RoleMode.CLOSE_STRONG_BUTTON)
					{
						this.SetStrongBtnState();
						return;
					}
				}
			}
			else
			{
				if (sender == Singleton<TaskModel>.Instance)
				{
					if (code == 18)
					{
						this.DelayUpdateButtonOpenState();
						return;
					}
				}
				else
				{
					if (sender == Singleton<GamiMode>.Instance)
					{
						if (code == GamiMode.CHECK_STRONGBTN_INMAINVIEW)
						{
							this.CheckBtnStrong();
							return;
						}
					}
					else
					{
						if (sender == Singleton<AchievementMode>.Instance)
						{
							if (code == AchievementMode.CHECK_STRONGBTN_INMAINVIEW)
							{
								this.CheckBtnStrong();
								return;
							}
						}
						else
						{
							if (sender == Singleton<GoodsMode>.Instance)
							{
								if (code == Singleton<GoodsMode>.Instance.UPDATE_LUNCKY_MEDCINE)
								{
									this.CheckBtnStrong();
									return;
								}
							}
							else
							{
								if (sender == Singleton<BossBookMode>.Instance)
								{
									if (code == BossBookMode.CHECK_RED_TIPS_BOOK)
									{
										this.CheckBtnStrong();
										return;
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// After Init, puts the hook button back as hidden and unopened if its entry had already
		/// been removed. It then lets the next Update schedule a fresh check.
		/// </summary>
		public void ResetFunOpenState()
		{
			if (!this.isInit)
			{
				return;
			}
			if (!this.openCheckList.ContainsKey(289))
			{
				this.openCheckList.Add(289, this.btn_hook);
				this.btn_hook.SetActive(false);
			}
			this.isReset = true;
		}
		/// <summary>
		/// Opened ids are collected first and removed after the loop, because removing keys while
		/// enumerating Dictionary.Keys throws InvalidOperationException. A button is shown only if
		/// FunOpenMgr approves it, but its entry is removed either way.
		/// </summary>
		private void UpdateButtonOpenState()
		{
			this.isUpdatingBtn = false;
			List<int> openedIds = new List<int>();
			foreach (int id in this.openCheckList.Keys)
			{
				if (OpenLevelLimitManager.CheckOpenState(id, false))
				{
					openedIds.Add(id);
					Button button = this.openCheckList[id];
					if (FunOpenMgr.Instance.CheckNeedAddToOpenList(button.gameObject))
					{
						button.SetActive(true);
					}
				}
			}
			foreach (int openedId in openedIds)
			{
				this.openCheckList.Remove(openedId);
			}
		}
		/// <summary>
		/// Also sets the default job-based attack sprite before any skill data loads.
		/// </summary>
		private void InitSkillIcon()
		{
			this._skillIcons = new UISprite[]
			{
				this._skill1Icon,
				this._skill2Icon,
				this._skill3Icon,
				this._skill4Icon
			};
			this._normalAttackIcon.spriteName = (this._normalAttackIconChange.spriteName = MeVo.instance.job + "000");
			this._skillOldPositions = new Vector3[6];
			this._skillNewPositions = new Vector3[6];
			for (int i = 0; i < this._skillIcons.Length; i++)
			{
				this._skillOldPositions[i] = this._skillIcons[i].transform.parent.transform.localPosition;
			}
			this._skillOldPositions[5] = this.btnSkillTrump._skillTrumpIcon.transform.parent.transform.localPosition;
			for (int i = 0; i < this._skillIcons.Length; i++)
			{
				// A vertical column at x = -50.6 with 83 units between slots: y is 46, 129, 212
				// and 295 for slots 0-3.
				this._skillNewPositions[i] = new Vector3(-50.6f, 46f + (83 * i), 0f);
			}
			// Slot 4 has not been assigned yet, so slot 5 receives a zero vector. Slot 4 then gets
			// (-137.6, 46, 0).
			this._skillNewPositions[5] = this._skillNewPositions[4];
			this._skillNewPositions[4] = new Vector3(-137.6f, 46f, 0f);
		}
		/// <summary>
		/// Half-auto on while in state 1: disable attack, then after 0.01 s switch to state 2.
		/// Half-auto off while in state 2: enable attack, then after 0.01 s switch to state 1 and
		/// re-show the attack button through the guide check. Each timer calls this method again,
		/// so a mode change during the delay is picked up. The handle lets LoadSkillIcon cancel the
		/// timer.
		/// </summary>
		public void doChangeSkillState()
		{
			if (Singleton<BattleMode>.Instance.IsHalfAutoSystem)
			{
				if (this._skillButtonState == 1 && !this._isChangingState)
				{
					this._isChangingState = true;
					this._changingStateHandle = new vp_Timer.Handle();
					this.setAttackBtnEnable(this._btnAttack, false);
					vp_Timer.In(0.01f, delegate
					{
						this._changingStateHandle = null;
						this._skillButtonState = 2;
						this._isChangingState = false;
						this.doChangeSkillState();
					}, this._changingStateHandle);
					return;
				}
			}
			else
			{
				if (this._skillButtonState == 2 && !this._isChangingState)
				{
					this._isChangingState = true;
					this._changingStateHandle = new vp_Timer.Handle();
					this.setAttackBtnEnable(this._btnAttack, true);
					vp_Timer.In(0.01f, delegate
					{
						this._changingStateHandle = null;
						this._skillButtonState = 1;
						this._isChangingState = false;
						this.ShowSkillByGuide(this._btnAttack, true, 0);
						this.doChangeSkillState();
					}, this._changingStateHandle);
				}
			}
		}
		/// <summary>
		/// Points the guide at the first button whose cooldown slot i+3 has run out. Phase 1 checks
		/// i from 1 to 2 and then slot 8; other phases check i from 3 to 5. If nothing is ready,
		/// the field keeps its previous value.
		/// </summary>
		private void GetCanUseSkillBtn()
		{
			float[] leftCdTimes = AppMap.Instance.me.Controller.SkillController.LeftCdTimes;
			if (MapMode.CUR_MAP_PHASE == 1)
			{
				for (int i = 1; i < 3; i++)
				{
					if (leftCdTimes[i + 3] <= 0f)
					{
						this._currentGuideSkillBtn = this._skillButtons[i - 1].gameObject;
						return;
					}
				}
				if (leftCdTimes[8] <= 0f)
				{
					this._currentGuideSkillBtn = this._skillButtons[4].gameObject;
					return;
				}
			}
			else
			{
				for (int i = 3; i < 6; i++)
				{
					if (leftCdTimes[i + 3] <= 0f)
					{
						this._currentGuideSkillBtn = this._skillButtons[i - 1].gameObject;
						return;
					}
				}
			}
		}
		/// <summary>
		/// Pressing the button the guide points at clears that pointer and hides the guide text.
		/// </summary>
		public void CheckGuideSkill(GameObject go)
		{
			if (this._currentGuideSkillBtn != null && go == this._currentGuideSkillBtn.gameObject)
			{
				this._currentGuideSkillBtn = null;
				this.ShowGuideText(false, string.Empty);
			}
		}
		/// <summary>
		/// Always stops a held attack and swaps the two panels. In the changed body, icons come
		/// from learned skills 1 and 2 with "00" appended to the icon name. A zero id shows "suo23"
		/// and clears _canUse for that slot. The attack icon comes from learned skill 0. Trigger
		/// type 1 shows the slider and tweens it from 1 to 0 over time seconds. Leaving the changed
		/// body redraws the normal icons.
		/// </summary>
		public void MeChangeBody(bool value, float time = 0f)
		{
			this._isAttack = false;
			this.skillObjChange.SetActive(value);
			this.skillObj.SetActive(!value);
			if (value)
			{
				List<uint> learnedSkillList = AppMap.Instance.me.Controller.SkillController.LearnedSkillList;
				for (int i = 0; i < 2; i++)
				{
					UISprite uISprite = this._skillIconsChange[i];
					uISprite.atlas = this._skillAtlas;
					if (learnedSkillList[i + 1] != 0u)
					{
						SysSkillBaseVo dataById = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(learnedSkillList[i + 1]);
						uISprite.spriteName = dataById.icon.ToString(CultureInfo.InvariantCulture) + "00";
						this._canUse[i] = true;
					}
					else
					{
						this._canUse[i] = false;
						uISprite.spriteName = "suo23";
					}
				}
				AppMap.Instance.me.Controller.SkillController.InitTotalCdTime();
				UISprite attackIcon = NGUITools.FindInChild<UISprite>(this._btnAttackChange.gameObject, "icon");
				attackIcon.atlas = this._skillAtlas;
				SysSkillBaseVo attackSkill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(learnedSkillList[0]);
				attackIcon.spriteName = attackSkill.icon.ToString(CultureInfo.InvariantCulture) + "00";
				if (MeVo.instance.ChangedTriggerType == 1)
				{
					this.sliderChange.SetActive(true);
					this.sliderChange.value = 1f;
					TweenSlider.Begin(this.sliderChange.gameObject, time, 0f, UITweener.Style.Once);
				}
				else
				{
					this.sliderChange.SetActive(false);
				}
			}
			else
			{
				this.SetSkillIcon();
			}
		}
		/// <summary>
		/// Runs only while the changed panel is active, and reads cooldown slots 1 and 2. The label
		/// rule matches Update: it shows only at a ratio of exactly 1, as (int)(left + 1).
		/// </summary>
		private void UpdateChangeBodySkill()
		{
			if (!this.skillObjChange.activeSelf)
			{
				return;
			}
			float[] leftCdTimes = AppMap.Instance.me.Controller.SkillController.LeftCdTimes;
			float[] leftCdTimeRadio = AppMap.Instance.me.Controller.SkillController.LeftCdTimeRadio;
			float[] totalCdTimes = AppMap.Instance.me.Controller.SkillController.TotalCdTimes;
			this._skill1CdChange.GetComponent<UISprite>().fillAmount = leftCdTimes[1] / totalCdTimes[1];
			this._skill2CdChange.GetComponent<UISprite>().fillAmount = leftCdTimes[2] / totalCdTimes[2];
			for (int i = 0; i < this._skillCdTimeLabelsChange.Length; i++)
			{
				if (leftCdTimes[i + 1] > 0f)
				{
					if (leftCdTimeRadio[i + 1] != 1.0)
					{
						this._skillCdTimeLabelsChange[i].gameObject.SetActive(false);
					}
					else
					{
						this._skillCdTimeLabelsChange[i].gameObject.SetActive(true);
						this._skillCdTimeLabelsChange[i].text = (int)(leftCdTimes[i + 1] + 1f) + string.Empty;
					}
				}
				else
				{
					this._skillCdTimeLabelsChange[i].gameObject.SetActive(false);
				}
			}
		}
		/// <summary>
		/// SkillMode codes 1 and 3 redraw the icons, and CHECK_SHOWICON hides every fly icon.
		/// </summary>
		private void UpdateSkillPos(object sender, int code)
		{
			if (sender == Singleton<SkillMode>.Instance)
			{
				if (code == 3 || code == 1)
				{
					this.SetSkillIcon();
					return;
				}
				if (code == SkillMode.CHECK_SHOWICON)
				{
					this.CheckAllShowIcon();
				}
			}
		}
		private void CheckAllShowIcon()
		{
			for (int i = 0; i < this._skillButtons.Length; i++)
			{
				UISprite uISprite = NGUITools.FindInChild<UISprite>(this._skillButtons[i].gameObject, "ShowIcon");
				NGUITools.SetActive(uISprite, false);
			}
		}
		/// <summary>
		/// Keeps only the first atlas it receives and redraws the icons with it.
		/// </summary>
		private void LoadAtlas(UIAtlas atlas)
		{
			if (this._skillAtlas == null)
			{
				this._skillAtlas = atlas;
				this.SetSkillIcon();
			}
		}
		/// <summary>
		/// An index from 1 to 5 picks _skillButtons[index-1] and uses that same index. Any other
		/// index picks the button from monsterWave: 1 to the attack, 2 to 4 to skills 1 to 3,
		/// anything else to skill 4. Effect "30059" plays at that button, and 0.3 s after it is
		/// created ButtonFlyCallBack runs.
		/// </summary>
		public void ShowSkillGuide(int index)
		{
			this.ShowGuideText(false, string.Empty);
			int skillIndex;
			if (index > 0 && index <= 5)
			{
				this._currentGuideSkillBtn = this._skillButtons[index - 1].gameObject;
				skillIndex = index;
			}
			else
			{
				if (this.monsterWave == 1)
				{
					skillIndex = 0;
				}
				else
				{
					if (this.monsterWave == 2)
					{
						skillIndex = 1;
					}
					else
					{
						if (this.monsterWave == 3)
						{
							skillIndex = 2;
						}
						else
						{
							if (this.monsterWave == 4)
							{
								skillIndex = 3;
							}
							else
							{
								skillIndex = 4;
							}
						}
					}
				}
				this._currentGuideSkillBtn = this.GetSkillBtnByIndex(skillIndex).gameObject;
			}
			EffectMgr.Instance.CreateUIEffect("30059", this._currentGuideSkillBtn.transform.position, null, true, delegate(GameObject effectObj)
			{
				this.SkillOpenEffectCreatedCallback(effectObj, skillIndex);
			}, false, false, false, false, true, false);
		}
		/// <summary>
		/// 0 gives the attack button and 1-3 give skills 1-3; every other value, negatives
		/// included, gives skill 4.
		/// </summary>
		private Button GetSkillBtnByIndex(int skillIndex)
		{
			if (skillIndex == 0)
			{
				return this._btnAttack;
			}
			if (skillIndex == 1)
			{
				return this._btnSkill1;
			}
			if (skillIndex == 2)
			{
				return this._btnSkill2;
			}
			if (skillIndex == 3)
			{
				return this._btnSkill3;
			}
			return this._btnSkill4;
		}
		private void SkillOpenEffectCreatedCallback(GameObject effectObj, int skillIndex)
		{
			vp_Timer.In(0.3f, delegate
			{
				this.ButtonFlyCallBack(skillIndex);
			}, null);
		}
		/// <summary>
		/// Indexes above 4 are ignored. Otherwise every lower index not yet open is opened and its
		/// button shown, so 3 opens 0, 1 and 2.
		/// </summary>
		private void CheckLowSkillOpen(int skillIndex)
		{
			if (skillIndex > 4)
			{
				return;
			}
			for (int i = 0; i < skillIndex; i++)
			{
				if (!Singleton<GuideSkillOpen>.Instance.IsSkillOpen(i))
				{
					Singleton<GuideSkillOpen>.Instance.SetSkillOpen(i, 1);
					this.ShowSkillByGuide(this.GetSkillBtnByIndex(i), true, i);
				}
			}
		}
		/// <summary>
		/// Marks the index open, moves the button to world origin, and scales it to double size and
		/// back over 0.5 s each, with the second tween delayed 0.5 s.
		/// </summary>
		private void ShowButtonFly(int index)
		{
			Singleton<GuideSkillOpen>.Instance.SetSkillOpen(index, 1);
			if (this._currentGuideSkillBtn == null)
			{
				return;
			}
			this._currentGuideSkillBtn.SetActive(true);
			this.ShowSkillByGuide(this._currentGuideSkillBtn.GetComponent<Button>(), true, index);
			Vector3 localScale = this._currentGuideSkillBtn.transform.localScale;
			Vector3 skillTargetPos = this.GetSkillTargetPos(this._currentGuideSkillBtn);
			this._currentGuideSkillBtn.transform.position = Vector3.zero;
			Sequence sequence = new Sequence(new SequenceParms().Loops(1, LoopType.Yoyo));
			sequence.Append(HOTween.To(this._currentGuideSkillBtn.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(localScale.x * 2f, localScale.y * 2f, localScale.z * 2f), false)));
			sequence.Append(HOTween.To(this._currentGuideSkillBtn.transform, 0.5f, new TweenParms().Prop("localScale", localScale, false).Delay(0.5f)));
			sequence.Play();
		}
		/// <summary>
		/// Falls back to the attack button's position when guideObj matches no button.
		/// </summary>
		private Vector3 GetSkillTargetPos(GameObject guideObj)
		{
			if (guideObj == this._btnAttack.gameObject)
			{
				return this._btnAttack.gameObject.transform.localPosition;
			}
			for (int i = 0; i < this._skillButtons.Length; i++)
			{
				if (guideObj == this._skillButtons[i].gameObject)
				{
					return this._skillButtons[i].gameObject.transform.localPosition;
				}
			}
			return this._btnAttack.gameObject.transform.localPosition;
		}
		/// <summary>
		/// Marks the index open, fills in every lower index, and closes the guide view. It then
		/// triggers the next guide script: 101 for attack, 102 for skill 1, 103-105 for skills 2-4
		/// on the first guide map or 106-108 elsewhere. Any other button hides the guide text
		/// instead.
		/// </summary>
		private void ButtonFlyCallBack(int index)
		{
			Singleton<GuideSkillOpen>.Instance.SetSkillOpen(index, 1);
			if (this._currentGuideSkillBtn == null)
			{
				return;
			}
			this._currentGuideSkillBtn.SetActive(true);
			this.CheckLowSkillOpen(index);
			this.ShowSkillByGuide(this._currentGuideSkillBtn.GetComponent<Button>(), true, index);
			Singleton<GuideView>.Instance.CloseView();
			if (this._currentGuideSkillBtn == this._btnAttack.gameObject)
			{
				GuideScriptManager.TriggerGuideForTest(101);
				return;
			}
			if (this._currentGuideSkillBtn == this._btnSkill1.gameObject)
			{
				GuideScriptManager.TriggerGuideForTest(102);
				return;
			}
			if (this._currentGuideSkillBtn == this._btnSkill2.gameObject)
			{
				if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
				{
					GuideScriptManager.TriggerGuideForTest(103);
					return;
				}
				GuideScriptManager.TriggerGuideForTest(106);
				return;
			}
			else
			{
				if (this._currentGuideSkillBtn == this._btnSkill3.gameObject)
				{
					if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
					{
						GuideScriptManager.TriggerGuideForTest(104);
						return;
					}
					GuideScriptManager.TriggerGuideForTest(107);
					return;
				}
				else
				{
					if (this._currentGuideSkillBtn == this._btnSkill4.gameObject)
					{
						if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
						{
							GuideScriptManager.TriggerGuideForTest(105);
							return;
						}
						GuideScriptManager.TriggerGuideForTest(108);
						return;
					}
					else
					{
						this.ShowGuideText(false, string.Empty);
					}
				}
			}
		}
		/// <summary>
		/// Outside the first guide map this always allows a refresh. On that map at stage 0 or
		/// below it never does. Above 0, while monsterWave is at most 2 and no guide skill is
		/// pending (-1), it blocks the refresh, advances the wave and sets the guide skill: 0 after
		/// wave 1, 4 after wave 2. For example, stage 1, wave 0 and id -1 give wave 1, id 0 and
		/// false.
		/// </summary>
		public bool CanRefreshMonster()
		{
			if (!Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
			{
				return true;
			}
			if (this._guideStage > 0)
			{
				if (this.monsterWave <= 2 && Singleton<GuideSkillOpen>.Instance.guideSkillId == -1)
				{
					// Calling onPress with false runs CallAttack's release path, so a held attack
					// stops before the guide takes over.
					this._btnAttack.onPress(this._btnAttack.gameObject, false);
					this.monsterWave++;
					if (this.monsterWave == 1)
					{
						Singleton<GuideSkillOpen>.Instance.guideSkillId = 0;
					}
					else
					{
						if (this.monsterWave == 2)
						{
							Singleton<GuideSkillOpen>.Instance.guideSkillId = 4;
						}
					}
					return false;
				}
				return true;
			}
			return false;
		}
		/// <summary>
		/// Guide indexes 0 to 4 match GetSkillBtnByIndex: attack, then skills 1 to 4.
		/// </summary>
		private void ShowSkillBtn(bool value)
		{
			this.ShowSkillByGuide(this._btnAttack, value, 0);
			this.ShowSkillByGuide(this._btnSkill1, value, 1);
			this.ShowSkillByGuide(this._btnSkill2, value, 2);
			this.ShowSkillByGuide(this._btnSkill3, value, 3);
			this.ShowSkillByGuide(this._btnSkill4, value, 4);
		}
		/// <summary>
		/// An opened index is always visible, enabled and unlocked. An unopened one is disabled and
		/// locked, and value only decides whether it is visible.
		/// </summary>
		private void ShowSkillByGuide(Button btnSkill, bool value, int index)
		{
			UISprite uISprite = NGUITools.FindInChild<UISprite>(btnSkill.gameObject, "icon");
			GameObject gameObject = NGUITools.FindChild(btnSkill.gameObject, "lock");
			if (Singleton<GuideSkillOpen>.Instance.IsSkillOpen(index))
			{
				btnSkill.SetActive(true);
				this.setAttackBtnEnable(btnSkill, true);
				if (gameObject != null)
				{
					gameObject.SetActive(false);
				}
			}
			else
			{
				btnSkill.SetActive(value);
				this.setAttackBtnEnable(btnSkill, false);
				if (gameObject != null)
				{
					gameObject.SetActive(true);
				}
			}
		}
		/// <summary>
		/// A disabled icon turns dark gray (0.2 on each channel) at half alpha; enabling restores
		/// white at full alpha.
		/// </summary>
		private void setAttackBtnEnable(Button btnSkill, bool value)
		{
			UISprite uISprite = NGUITools.FindInChild<UISprite>(btnSkill.gameObject, "icon");
			if (value)
			{
				btnSkill.isEnabled = true;
				uISprite.color = Color.white;
				uISprite.alpha = 1f;
				return;
			}
			btnSkill.isEnabled = false;
			uISprite.color = new Color(0.2f, 0.2f, 0.2f);
			uISprite.alpha = 0.5f;
		}
		private void CancelGuide()
		{
			this._guideStage = 4;
		}
		/// <summary>
		/// Monster 900001 ends the guide by setting the stage to 4 and returns false. Otherwise the
		/// result is true while the stage is below 4.
		/// </summary>
		public bool CheckGuide(uint monid, ushort x, ushort y)
		{
			if (monid == 900001u)
			{
				this.CancelGuide();
				return false;
			}
			return this._guideStage < 4;
		}
		/// <summary>
		/// On the first guide map at stage below 2, guide 100 is triggered on the next timer tick,
		/// unopened buttons are hidden, and stage and wave are reset to 0. Otherwise the stage
		/// becomes -1. Outside the first guide map unopened buttons stay visible but disabled; on
		/// it they are hidden.
		/// </summary>
		public void SetGuideInfo()
		{
			if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId) && this._guideStage < 2)
			{
				vp_Timer.In(0f, delegate
				{
					GuideScriptManager.TriggerGuideForTest(100);
				}, null);
				this.ShowSkillBtn(false);
				this._guideStage = 0;
				this.monsterWave = 0;
				return;
			}
			this._guideStage = -1;
			this.monsterWave = 0;
			this.ShowGuideText(false, string.Empty);
			this.ShowSkillBtn(!Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId));
		}
		/// <summary>
		/// On the first guide map with the guide running, no live monsters and monsters still
		/// waiting, this forces a refresh. It also consumes any pending toShowSkill.
		/// </summary>
		public void CheckShowGuide()
		{
			if (this._guideStage >= 0 && Singleton<MonsterMgr>.Instance.LiveMonsterNumber == 0 && Singleton<MapMode>.Instance.waitMonList.Count > 0 && Singleton<GuideModel>.Instance.IsFirstGuideMap(MapParser.Instance.MapId))
			{
				Singleton<MapControl>.Instance.RefreshMonster();
			}
			if (this.toShowSkill >= 0)
			{
				this.ShowSkillGuide(this.toShowSkill);
				this.toShowSkill = -1;
			}
			Singleton<GuideSkillOpen>.Instance.CheckShowGuide();
		}
		/// <summary>
		/// True when the player is within 1.3 units of any of the given points.
		/// </summary>
		private bool CheckPos(List<Vector3> pos)
		{
			for (int i = 0; i < pos.Count; i++)
			{
				if (Vector3.Distance(AppMap.Instance.me.GoBase.transform.position, pos[i]) < 1.3f)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Needs BattleView.Instance.guideText and its "desc" label; an empty content string clears
		/// the label.
		/// </summary>
		private void ShowGuideText(bool value, string content = "")
		{
			BattleView.Instance.guideText.SetActive(value);
			NGUITools.FindInChild<UILabel>(BattleView.Instance.guideText, "desc").text = content;
		}
		/// <summary>
		/// The gates run in order: input disabled or slot unusable, charm, battle stopped, then
		/// CheckSafe. The slot is useIndex-1, with 0 mapped to slot 4. While awakened the requested
		/// type drops by one. Effect "30071" plays at the pressed button; any useIndex other than
		/// 1-4 uses button 1's position.
		/// </summary>
		private void CallSkill(GameObject go, int skillType, int useIndex)
		{
			if (MapMode.DisableInput || !this._canUse[(useIndex == 0) ? 4 : (useIndex - 1)])
			{
				return;
			}
			if (MeVo.instance.IsCharm())
			{
				return;
			}
			if (BattleView.Instance.Stop)
			{
				return;
			}
			if (this.CheckSafe())
			{
				return;
			}
			if (this._meAiController != null && Singleton<BattleMode>.Instance.IsAutoSystem)
			{
				this._meAiController.SetAi(false);
			}
			if (AppMap.Instance.me.Controller != null)
			{
				if (MeVo.instance.FightSpirit == null)
				{
					AppMap.Instance.me.Controller.SkillController.RequestUseSkill(skillType);
				}
				else
				{
					AppMap.Instance.me.Controller.SkillController.RequestUseSkill(skillType - 1);
				}
				StatisLog.MeStartSkill(skillType);
			}
			this.CheckGuideSkill(go);
			Vector3 pos;
			switch (useIndex)
			{
			case 1:
				pos = this._btnSkill1.transform.position;
				break;
			case 2:
				pos = this._btnSkill2.transform.position;
				break;
			case 3:
				pos = this._btnSkill3.transform.position;
				break;
			case 4:
				pos = this._btnSkill4.transform.position;
				break;
			default:
				pos = this._btnSkill1.transform.position;
				break;
			}
			EffectMgr.Instance.CreateUIEffect("30071", pos, null, true, null, false, false, false, false, true, false);
		}
		/// <summary>
		/// The changed-body path skips the _canUse check, the awakening shift, the AI switch-off
		/// and the press effect.
		/// </summary>
		private void CallSkillChange(GameObject go, int skillType)
		{
			if (MapMode.DisableInput)
			{
				return;
			}
			if (MeVo.instance.IsCharm())
			{
				return;
			}
			if (BattleView.Instance.Stop)
			{
				return;
			}
			if (this.CheckSafe())
			{
				return;
			}
			if (AppMap.Instance.me.Controller != null)
			{
				AppMap.Instance.me.Controller.SkillController.RequestUseSkill(skillType);
			}
		}
		/// <summary>
		/// A true result blocks the action. A missing player blocks it silently. City maps never
		/// block. Elsewhere, standing on an isHalf_Safe position shows an error and blocks.
		/// </summary>
		private bool CheckSafe()
		{
			if (AppMap.Instance.me == null || !AppMap.Instance.me.GoBase)
			{
				return true;
			}
			if (MapControl.isCityMap)
			{
				return false;
			}
			bool isHalfSafe = MapParser.Instance.isHalf_Safe(AppMap.Instance.me.GoBase.transform.position.x, AppMap.Instance.me.GoBase.transform.position.z);
			if (isHalfSafe)
			{
				MessageManager.ShowError(LanguageManager.GetWord("BattleSkillsView_600"));
			}
			return isHalfSafe;
		}
		/// <summary>
		/// petId comes from the PetSkillItem that was clicked. Nothing happens if the pet is
		/// missing or charmed.
		/// </summary>
		private void CallTrumpSkill(uint petId)
		{
			if (MapMode.DisableInput)
			{
				return;
			}
			if (BattleView.Instance.Stop)
			{
				return;
			}
			if (this.CheckSafe())
			{
				return;
			}
			PetDisplay petDisplay = AppMap.Instance.me.GetPetDisplay(petId);
			if (petDisplay != null)
			{
				if (petDisplay.GetVo().IsCharm())
				{
					return;
				}
				petDisplay.Controller.SkillController.RequestUseTrumpSkill(false);
			}
		}
		public bool isAttack
		{
			get
			{
				return this._isAttack;
			}
			set
			{
				this._isAttack = value;
			}
		}
		/// <summary>
		/// Press sets _isAttack and plays the effect; release clears it and sends one more
		/// throttled attack. Input, control and charm blocks also clear _isAttack. A CheckSafe
		/// block leaves it as it was, so a release in an isHalf_Safe spot does not stop a held
		/// attack.
		/// </summary>
		private void CallAttack(GameObject go, bool flag)
		{
			if (MapMode.DisableInput)
			{
				this._isAttack = false;
				return;
			}
			if (!RoleMode.AllowControlSelf)
			{
				this._isAttack = false;
				return;
			}
			if (MeVo.instance.IsCharm())
			{
				this._isAttack = false;
				return;
			}
			if (this.CheckSafe())
			{
				return;
			}
			this._isAttack = flag;
			this.CheckGuideSkill(go);
			if (this._isAttack)
			{
				EffectMgr.Instance.CreateUIEffect("30071", this._btnAttack.transform.position, null, true, null, false, false, false, false, true, false);
			}
			else
			{
				this.UseDefAtt();
			}
		}
		/// <summary>
		/// Resets the wave count and drops any pending guide skill, without touching the shared
		/// guide stage.
		/// </summary>
		public void ResetGuide()
		{
			this.monsterWave = 0;
			this.toShowSkill = -1;
		}
	}
}
