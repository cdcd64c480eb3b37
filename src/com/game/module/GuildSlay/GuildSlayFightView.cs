/*
 * Drives the two-panel boss fight screen: a ready panel with the reward table, remaining rounds
 * and a countdown, and a start panel with the skill chain, damage preview and attack controls.
 * Init binds every widget, builds the skill logic with OnSelect as its callback, and starts
 * loading the boss model and three hit effects. Buttons only send requests through
 * GuildSlayControl and open a waiting view tied to the button. All screen changes come back
 * through DataUpdatedWithParam, keyed by an integer code. The shared monster model is moved
 * between the two panels' "mode" nodes as the panel changes.
 */
namespace com.game.module.GuildSlay
{
	using com.game.data;
	using com.game.Public.Confirm;
	using com.game.Public.Rules;
	using com.game.sound;
	using com.game.utils;
	using com.game.vo;
	using com.elrinia.bases.controller;
	using com.elrinia.bases.display;
	using com.elrinia.bases.display.character;
	using Com.Game.Module.Manager;
	using com.game.module.effect;
	using com.game.manager;
	using com.game.consts;
	using Com.Game.Module.Waiting;
	using Proto;
	using System;
	using System.Collections.Generic;
	using com.game.module.test;
	using UnityEngine;

	internal class GuildSlayFightView : BaseView<GuildSlayFightView>
	{
		private GameObject ready;

		private GameObject start;

		private Button btn_start;

		private Button btn_stren;

		private Button btn_att;

		private UILabel labStrenMoney;

		private UILabel labCount;

		private UILabel labTime;

		private UILabel labAllDamage;

		private UILabel labName;

		private UILabel labHp;

		private UISlider sliderHp;

		private UILabel labHp1;

		private UISlider sliderHp1;

		private UILabel labDamage;

		private UILabel labHurt;

		private UISlider sliderDamage;

		private GameObject modelBg;

		private MonsterDisplay MonModel;

		private UISprite lv;

		private UILabel attCount;

		private UIWidgetContainer btnAddCount;

		private TweenPosition twHurt;

		private GuildSlayBattleInfoMsg_98_6 battleInfo;

		private GuildSlaySkillLogic skillLogic;

		private GameObject[] effects;

		private string name;

		private UILabel MonsterName;

		private uint strenMoney;

		private bool isStren;

		private uint hurtValue;

		private string[] lvst = new string[]
		{
			"S",
			"A",
			"B",
			"C",
			"D"
		};

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		protected override void Init()
		{
			FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject o)
			{
				RulesView.instance.ShowWindow(241, null);
			};
			this.ready = FindChild("ready");
			this.ready.SetActive(true);
			this.start = FindChild("start");
			this.start.SetActive(false);
			this.labCount = FindInChild<UILabel>("ready/count");
			this.labTime = FindInChild<UILabel>("ready/time");
			this.labName = FindInChild<UILabel>("ready/name");
			this.btnAddCount = FindInChild<UIWidgetContainer>("ready/addCount");
			this.btnAddCount.onClick = new UIWidgetContainer.VoidDelegate(this.OnAdd);
			this.btn_start = FindInChild<Button>("ready/btn_start");
			this.btn_start.onClick = new UIWidgetContainer.VoidDelegate(this.OnStart);
			this.sliderHp = FindInChild<UISlider>("ready/hp");
			this.labHp = FindInChild<UILabel>("ready/hp/value");
			this.modelBg = FindChild("ready/mode");
			this.MonsterName = FindInChild<UILabel>("start/mode/name");
			this.labAllDamage = FindInChild<UILabel>("start/damage");
			this.btn_stren = FindInChild<Button>("start/btn_stren");
			this.btn_stren.onClick = new UIWidgetContainer.VoidDelegate(this.OnStren);
			this.btn_att = FindInChild<Button>("start/btn_att");
			this.btn_att.onClick = new UIWidgetContainer.VoidDelegate(this.OnAtt);
			this.sliderHp1 = FindInChild<UISlider>("start/hp");
			this.labHp1 = FindInChild<UILabel>("start/hp/value");
			this.sliderDamage = FindInChild<UISlider>("start/att");
			this.labDamage = FindInChild<UILabel>("start/att/value");
			this.lv = FindInChild<UISprite>("start/lv");
			this.attCount = FindInChild<UILabel>("start/attCount");
			this.labHurt = FindInChild<UILabel>("start/hurt");
			this.twHurt = FindInChild<TweenPosition>("start/hurt");
			this.labStrenMoney = FindInChild<UILabel>("start/btn_stren/money");
			// OnSelect receives the value of the chosen skill chain, and GetLink is later read
			// back from the same object when attacking.
			this.skillLogic = new GuildSlaySkillLogic(FindChild("start/skills"), FindChild("start/link"), FindChild("start/help"), new GuildSlaySkillLogic.OnCallbackValue(this.OnSelect));
			this.InitReward();
			this.InitBoss();
			this.InitEffect();
		}

		private void InitEffect()
		{
			uint[] effectIds = new uint[]
			{
				10041u,
				20041u,
				30141u
			};
			this.effects = new GameObject[effectIds.Length];
			for (int i = 0; i < effectIds.Length; i++)
			{
				// The loop variable is shared by every iteration of a C# for loop, so each
				// callback captures its own copy to know which slot it fills once the asset
				// arrives.
				int index = i + 1;
				AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetSkillEffectUrl(effectIds[i].ToString()), delegate(GameObject obj)
				{
					// Loads finish asynchronously, so the view may already be destroyed by then;
					// the effect is then not instantiated at all.
					if (!gameObject)
					{
						return;
					}
					obj = UnityEngine.Object.Instantiate(obj);
					if (index - 1 != 3)
					{
						CommonEffectControler.DoGameObject(obj, UrlUtils.GetSkillEffectUrl(effectIds[index - 1].ToString()));
					}
					NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
					// Effects are parented to the start panel's model node, shrunk to 0.3 of their
					// particle size and speed, and kept hidden until an attack result picks them
					// by position.
					obj.name = index.ToString();
					obj.transform.parent = FindChild("start/mode").transform;
					obj.transform.localPosition = new Vector3(0f, 102f, 0f);
					obj.transform.localScale = Vector3.one;
					ParticleSystem[] componentsInChildren = obj.GetComponentsInChildren<ParticleSystem>(true);
					foreach (ParticleSystem particleSystem in componentsInChildren)
					{
						particleSystem.Stop();
						particleSystem.startSize *= 0.3f;
						particleSystem.startSpeed *= 0.3f;
						particleSystem.Play();
					}
					obj.SetActive(false);
					// The slot stays null until its load completes, which is why every reader
					// tests the entry before using it.
					this.effects[index - 1] = obj;
				}, null, true, true, false, false, true);
			}
		}

		private void OnAtt(GameObject go)
		{
			// hurtValue stays 0 until the skill logic reports a chain through OnSelect, so
			// pressing attack before choosing does nothing.
			if (this.hurtValue > 0u)
			{
				Singleton<WaitingView>.Instance.DelayOpenView(new Button[]
				{
					this.btn_att
				});
				Singleton<GuildSlayControl>.Instance.Att(this.skillLogic.GetLink());
			}
		}

		private void OnStren(GameObject go)
		{
			Singleton<WaitingView>.Instance.DelayOpenView(new Button[]
			{
				this.btn_stren
			});
			Singleton<GuildSlayControl>.Instance.SendStren();
		}

		private void OnSelect(uint value)
		{
			// Strengthening doubles the preview, and the bar is scaled against 30: a value of 12
			// fills 0.4, or 0.8 once doubled to 24.
			this.hurtValue = value;
			if (this.isStren)
			{
				this.hurtValue *= 2u;
			}
			this.sliderDamage.value = this.hurtValue / 30f;
			this.labDamage.text = this.hurtValue.ToString();
		}

		protected override void HandleAfterOpenView()
		{
			// Hides any effect left playing from the previous visit along with the floating hurt
			// number.
			foreach (GameObject gameObject in this.effects)
			{
				if (gameObject)
				{
					gameObject.SetActive(false);
				}
			}
			NGUITools.SetActive(this.labHurt, false);
			Singleton<GuildSlayView>.Instance.ShowBottom(false);
		}

		private void OnStart(GameObject go)
		{
			// A non-empty skill map means a battle is already under way, so the panel switches
			// locally instead of asking the server to start another.
			if (this.battleInfo != null && this.battleInfo.map.Count > 0)
			{
				this.ChangeStart();
			}
			else
			{
				Singleton<WaitingView>.Instance.DelayOpenView(new Button[]
				{
					this.btn_start
				});
				Singleton<GuildSlayControl>.Instance.Start();
			}
		}

		private void InitBoss()
		{
			MonsterVo monsterVo = new MonsterVo();
			monsterVo.Type = 400;
			monsterVo.monsterId = 950301u;
			this.labName.text = monsterVo.MonsterVO.name;
			this.name = monsterVo.MonsterVO.name;
			// Releases a model left from an earlier call before creating the new one.
			if (this.MonModel != null)
			{
				this.MonModel.Dispose();
				this.MonModel = null;
			}
			if (this.MonModel == null)
			{
				// The load callback needs the MonsterVo as well as the display, so a closure
				// passes both on.
				monsterVo.ModelLoadCallBack = delegate(BaseDisplay dp)
				{
					this.LoadMonsterCallback(dp, monsterVo);
				};
				this.MonModel = MonsterDisplay.CreateMonster(monsterVo);
				// The model is parented to modelBg both here and when loading finishes, and
				// whichever panel node modelBg names at that moment receives it.
				this.MonModel.GoBase.transform.parent = this.modelBg.transform;
			}
		}

		private void LoadMonsterCallback(BaseDisplay display, MonsterVo monsterVo)
		{
			if (!gameObject)
			{
				display.Dispose();
				return;
			}
			// With the view already destroyed, the freshly loaded display is disposed rather than
			// left without a parent.
			SysMonsterVo dataById = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterVo.monsterId);
			display.GoBase.transform.parent = this.modelBg.transform;
			NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Viewport"));
			display.GoBase.transform.localPosition = new Vector3(30f, 0f, 0f);
			display.GoBase.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
			display.GoBase.transform.localScale = new Vector3(80f, 80f, 80f);
			// The AI controller is removed so the model only stands and plays the animations this
			// view sets.
			MonsterAiController monsterAiController = display.Controller.gameObject.GetComponent<MonsterAiController>();
			if (null != monsterAiController)
			{
				UnityEngine.Object.Destroy(monsterAiController);
			}
		}

		private void InitReward()
		{
			List<SysGuildSlayRewardVo> dataListByType = BaseDataMgr.instance.GetDataListByType<SysGuildSlayRewardVo>();
			// Each reward row i fills the prefab child "ready/reward/i", so the prefab needs at
			// least as many children as there are rows.
			for (int i = 0; i < dataListByType.Count; i++)
			{
				SysGuildSlayRewardVo sysGuildSlayRewardVo = dataListByType[i];
				UISprite uisprite = FindInChild<UISprite>("ready/reward/" + i + "/Sprite");
				uisprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
				SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(sysGuildSlayRewardVo.goods[0]);
				uisprite.spriteName = dataById.icon.ToString();
				UILabel uilabel = FindInChild<UILabel>("ready/reward/" + i);
				uilabel.text = sysGuildSlayRewardVo.hurt + LanguageManager.GetWord("GuildSlayFightView_100");
				// Colour grade falls as the row index rises: row 0 uses 6, row 1 uses 5.
				ColorUtils.SetEqNameColor(uilabel, 6 - i);
				uilabel = FindInChild<UILabel>("ready/reward/" + i + "/desc");
				ColorUtils.SetEqNameColor(uilabel, 6 - i);
			}
		}

		private void OnAdd(GameObject go)
		{
			SysPriceVo dataById = BaseDataMgr.instance.GetDataById<SysPriceVo>(4797u);
			int priceIndex = Singleton<GuildSlayMode>.Instance.BuyRoundTimes;
			// Purchases past the end of the price list keep the last price: with three prices and
			// five rounds bought, index 2 is used.
			if (priceIndex >= dataById.diam.Length)
			{
				priceIndex = dataById.diam.Length - 1;
			}
			// The prompt shows the number of the purchase about to be made, which is one more than
			// those already bought.
			ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("GuildSlayFightView_200"), Singleton<GuildSlayMode>.Instance.BuyRoundTimes + 1, dataById.diam[priceIndex]), "GUILD_GUILDSLAY_BUYROUNDTIMES", delegate
			{
				Singleton<WaitingView>.Instance.OpenView();
				Singleton<GuildSlayControl>.Instance.BuyRoundTimes();
			});
		}

		public override void Destroy()
		{
			base.Destroy();
			if (this.MonModel != null)
			{
				this.MonModel.Dispose();
				this.MonModel = null;
			}
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<GuildSlayMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
		}

		public override void CancelUpdateHandler()
		{
			// A new delegate built from the same instance method compares equal to the registered
			// one, so this removes the earlier subscription.
			Singleton<GuildSlayMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
		}

		private void DataUpdatedWithParam(object sender, int code, object param)
		{
			// Code 3 carries boss HP; both panels show the same ratio, and the text is formatted
			// from the slider, so 2500 of 10000 shows "25%".
			if (code == 3)
			{
				GuildSlayBossHpMsg_98_4 hpMsg = (GuildSlayBossHpMsg_98_4)param;
				float value = hpMsg.hp / (float)hpMsg.hpFull;
				this.sliderHp.value = value;
				this.sliderHp1.value = value;
				string hpText = this.sliderHp.value.ToString("0%");
				this.labHp.text = hpText;
				this.labHp1.text = hpText;
			}
			else if (code == 5)
			{
				// Code 5 carries the battle state, and an empty skill map returns the screen to
				// the ready panel.
				this.battleInfo = (GuildSlayBattleInfoMsg_98_6)param;
				if (this.battleInfo.map.Count > 0)
				{
					this.btn_start.label.text = LanguageManager.GetWord("GuildSlayFightView_300");
				}
				else
				{
					this.btn_start.label.text = LanguageManager.GetWord("GuildSlayFightView_400");
					this.ChangeReady();
				}
				this.labAllDamage.text = this.battleInfo.damage.ToString();
				this.isStren = this.battleInfo.isStren;
				// Star must be 1 to 5: star 1 shows "S", star 5 shows "D".
				this.lv.spriteName = this.lvst[(int)this.battleInfo.star - 1];
				this.attCount.text = (this.battleInfo.maxAttackTimes - this.battleInfo.attackTimes).ToString();
				// The strengthen button is shown only while the battle is not yet strengthened.
				this.btn_stren.SetActive(!this.battleInfo.isStren);
				SysPriceVo dataById = BaseDataMgr.instance.GetDataById<SysPriceVo>(4798u);
				// The strengthen count is clamped to the last price entry and written back into
				// the stored message, so later reads see the clamped index.
				if (this.battleInfo.strenTimes >= dataById.diam.Length)
				{
					this.battleInfo.strenTimes = (byte)(dataById.diam.Length - 1);
				}
				this.strenMoney = dataById.diam[this.battleInfo.strenTimes];
				this.labStrenMoney.text = this.strenMoney.ToString();
				this.skillLogic.SetData(this.battleInfo.map);
			}
			else if (code == 6)
			{
				this.ChangeStart();
			}
			else if (code == 2)
			{
				// Code 2 refreshes remaining rounds against a fixed 10.
				this.labCount.text = Singleton<GuildSlayMode>.Instance.AvailRoundTimes + "/10";
			}
			else if (code == 8)
			{
				// Code 8 is an attack result: it restarts the floating damage number, puts the
				// model into action state 10, and plays the effect at position type minus 1, so
				// type must be 1 to 3.
				GuildSlayAttackMsg_98_7 attackMsg = (GuildSlayAttackMsg_98_7)param;
				NGUITools.SetActive(this.labHurt, true);
				this.twHurt.Replay(true);
				this.labHurt.text = "-" + attackMsg.hurt;
				if (this.MonModel != null && this.MonModel.Controller != null && this.MonModel.Controller.ACTControler != null)
				{
					this.MonModel.Controller.ACTControler.SetState(10);
				}
				GameObject gameObject = this.effects[attackMsg.type - 1];
				if (gameObject)
				{
					// Turning the effect off before on restarts its particles even if the previous
					// hit is still playing.
					gameObject.SetActive(false);
					gameObject.SetActive(true);
				}
			}
		}

		public override void Update()
		{
			// The cast truncates toward zero: 65.7 seconds left shows 65, and anything above -1
			// still shows 0. Once the value goes negative the label keeps its last text.
			int secondsLeft = (int)(Singleton<GuildSlayMode>.Instance.CountdownTime - Time.realtimeSinceStartup);
			if (secondsLeft >= 0)
			{
				this.labTime.text = TimeUtil.GetCountdown(secondsLeft);
			}
		}

		private void ChangeStart()
		{
			this.ready.SetActive(false);
			this.start.SetActive(true);
			// modelBg is repointed so a model that finishes loading after the switch also lands on
			// this panel. MonModel is created in Init, so it is present here.
			this.modelBg = FindChild("start/mode");
			this.MonsterName.text = this.name;
			this.MonModel.GoBase.transform.parent = this.modelBg.transform;
			this.MonModel.GoBase.transform.localPosition = Vector3.zero;
			this.skillLogic.DoHelp();
		}

		private void ChangeReady()
		{
			this.ready.SetActive(true);
			this.start.SetActive(false);
			this.modelBg = FindChild("ready/mode");
			this.MonModel.GoBase.transform.parent = this.modelBg.transform;
			this.MonModel.GoBase.transform.localPosition = Vector3.zero;
		}
	}
}
