/*
 * Drives one stage entry in a list of trial stages. Init caches child widgets by path and wires
 * the toggle and mask callbacks, so it must run before SetInfo, which reads those widgets. SetInfo
 * takes a PTrialInfo record, compares the player's level with the map's required level, decides
 * from the preceding stage or stages whether this one is unlocked, fills the wave label and
 * slider, and spawns a monster model. The model loads asynchronously: LoadMonsterCallback parents,
 * rotates and scales it and tints it by completion. Update hides the model when the entry drifts
 * away from the horizontal centre of the UI camera's view.
 */
using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using com.elrinia.bases.display.character;
using PCustomDataType;
using UnityEngine;
using Com.Game.Module.FiveRefine;
using com.game.module.map;
using com.elrinia.bases.controller;
using com.game.manager;
using Com.Game.Module.Copy;
using com.game.module.test;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class FiveRefineItem : UnityEngine.MonoBehaviour
{
	public com.elrinia.bases.display.BaseDisplay display;  //模型
	private UnityEngine.Camera uiCamera;   //uiCamera
   
	public delegate void VoidDelegate (GuildBossItem cti);

	/// <summary>
	/// Backing field for RefineVo, set in SetInfo; the handlers below read its fields directly, so
	/// they expect SetInfo to have stored a non-null record first.
	/// </summary>
	PTrialInfo deq = null;

	public PCustomDataType.PTrialInfo RefineVo {
		get {
			return deq;
		}
		set {
			deq = value;
		}
	}
	public int RefineIndex;
	private Button Mine;
	private UIWidgetContainer Mask;
	private GameObject modelBg;
	private UISlider sldWave;
	private UILabel labWave;
	private UILabel lab_name;
	private UILabel lab_Open;
	private UILabel lab_lvl;
	private UILabel lab_desc;
	private bool isFinish;
	private bool isOpen;
	private UILabel lab_LevelLabel;
	private UIToggle tog;
	bool det;
	public bool IsFightMap {
		get {
			return det;
		}
		set {
			det = value;
		}
	}

	/// <summary>
	/// Static, so one value is shared by every FiveRefineItem instance.
	/// </summary>
	static int deu;
	public static int OnCenterIndex {
		get {
			return deu;
		}
		set {
			deu = value;
		}
	}
	bool dev;
	public bool IsOpen {
		get {
			return dev;
		}
		set {
			dev = value;
		}
	}
	public void Init (int index)
	{
		// RefineIndex is later used in LoadMonsterCallback to pick this entry's scale for monster
		// 930100.
		RefineIndex = index;

		tog = NGUITools.FindInChild<UIToggle> (gameObject);
		tog.onStateChange = OnStateChange;
		uiCamera = Singleton<MapControl>.Instance.MyCamera.UiCamera;

		modelBg = NGUITools.FindChild (gameObject, "juesebg");
		labWave = NGUITools.FindInChild<UILabel> (gameObject, "sldWave/wave");
		sldWave = NGUITools.FindInChild<UISlider> (gameObject, "sldWave");
		lab_lvl = NGUITools.FindInChild<UILabel> (gameObject, "MonsterLevel");

		Mask = NGUITools.FindInChild<UIWidgetContainer> (gameObject, "Mask");
		// The child named "lab_name" is stored as lab_Open and receives the map name in SetInfo.
		lab_Open = NGUITools.FindInChild<UILabel> (gameObject, "lab_name");


		Mask.onClick = OnMaskClick;
		lab_desc = NGUITools.FindInChild<UILabel> (gameObject, "lab_desc");
		NGUITools.SetActive (lab_desc, false);
		IsOpen = false;
	}

	private void OnStateChange (bool state)
	{
		// Only a toggle becoming selected triggers the reward refresh for this map id; deselection
		// does nothing.
		if (state) {
			Singleton<FiveRefineMode>.Instance.DataUpdateWithParam (Singleton<FiveRefineMode>.Instance.UPDATE_REWARD_BY_MAP, RefineVo.mapid);
		}
	}

	private void OnMaskClick (GameObject go)
	{
		// The mask only receives clicks while SetInfo leaves its collider enabled; it shows a
		// locked message, or a completed message when wave exceeds waveSum, and otherwise does
		// nothing.
		if (!isOpen || !isLvlEnough) {
			MessageManager.Show (LanguageManager.GetWord ("FiveRefineItem_900"));
			return;
		}
		if (RefineVo.wave > RefineVo.waveSum) {
			MessageManager.Show (LanguageManager.GetWord ("FiveRefineItem_1000"));
			return;
		}
	}

	private void EnterOnClick (GameObject obj)
	{

		// A wave of 0 is sent as 1 so the first entry starts at wave one.
		Singleton<FiveRefineMode>.Instance.UpdateWaveInfo ((ushort)(RefineVo.wave == 0 ? 1 : RefineVo.wave), RefineVo.waveSum);
		Singleton<MapMode>.Instance.changeScene (RefineVo.mapid);
	}

	/// <summary>
	/// Example: 250 gives li 2 and le 50, so "2"+word1100+"50"+word1200; 300 gives le 0, so (3-1) =
	/// "2"+word1300; 80 or 100 gives the number + word1400; 0 gives an empty string.
	/// </summary>
	public string Changelvl (int lvl)
	{
		int li = 0;
		int le = 0;
		if (lvl != 0) {
			if (lvl > 100) {
				li = lvl / 100;
				le = lvl % 100;

				if (le != 0) {
					return li.ToString () + LanguageManager.GetWord ("FiveRefineItem_1100") + le.ToString () + LanguageManager.GetWord ("FiveRefineItem_1200");
				} else {
					int sum = li - 1;
					return sum.ToString () + LanguageManager.GetWord ("FiveRefineItem_1300");
				}

			} else if (lvl <= 100) {
				return lvl.ToString () + LanguageManager.GetWord ("FiveRefineItem_1400");
			}
		}
		return string.Empty;
	}

	public void SetInfo (int index, PTrialInfo vo, PTrialInfo preInfo = null, List<PTrialInfo> preInfoList = null)
	{
		RefineVo = vo;
		if (RefineVo == null)
			return;
		SysMapVo mapVo = BaseDataMgr.instance.GetDataById<SysMapVo> (RefineVo.mapid);
		// isLvlEnough also decides below whether the mask and the red level label stay visible.
		if (MeVo.instance.Level >= mapVo.lvl) {
			isLvlEnough = true;
			lab_lvl.color = ColorConst.Color8_color;
		} else {
			isLvlEnough = false;
			lab_lvl.color = Color.red;
		}
		lab_lvl.text = Changelvl (mapVo.lvl);
		// Float ratio of current wave to total, e.g. 3 of 5 gives 0.6; a wave above waveSum gives
		// a value over 1.
		sldWave.value = RefineVo.wave * 1.0f / RefineVo.waveSum;
		lab_Open.text = mapVo.name;
		// With a list of predecessors, this stage opens only when exactly two of them have grade
		// above 0.
		if (preInfoList != null) {
			int sum = 0;
			foreach (PTrialInfo listVo in preInfoList) {
				if (listVo.grade > 0) {
					sum++;
				}
			}
			if (sum == 2) {
				if (isLvlEnough) {
					// When open and the level suffices, the mask and its collider are switched off
					// so the entry is usable; otherwise they stay on and the level label shows.
					Mask.SetActive (false);
					NGUITools.FindInChild<BoxCollider> (Mask.gameObject).enabled = false;
					NGUITools.SetActive (lab_lvl, false);
				} else {
					Mask.SetActive (true);
					NGUITools.FindInChild<BoxCollider> (Mask.gameObject).enabled = true;
					NGUITools.SetActive (lab_lvl, true);
				}
				isGary = false;
				isOpen = true;
				NGUITools.SetActive (lab_desc, false);
			} else {
				string mes = string.Empty;
				// Non-last entries overwrite mes and the last one appends word1500 plus its name,
				// so [A,B] yields "A"+word+"B" and [A,B,C] yields "B"+word+"C".
				for (int i = 0; i < preInfoList.Count; i++) {
					SysMapVo info = BaseDataMgr.instance.GetDataById<SysMapVo> (preInfoList [i].mapid);
					if (i == preInfoList.Count - 1) {
						mes += LanguageManager.GetWord ("FiveRefineItem_1500") + info.name;
					} else {
						mes = info.name;
					}
				}
				NGUITools.SetActive (lab_desc, true);
				Mask.SetActive (true);
				NGUITools.FindInChild<BoxCollider> (Mask.gameObject).enabled = true;
				NGUITools.SetActive (lab_lvl, false);
				isGary = true;
				isOpen = false;
				// [ff0000]...[-] is NGUI colour markup that renders the text in red.
				lab_desc.text = "[ff0000]" + LanguageManager.GetWord ("FiveRefineItem_400") + mes + "[-]";
			}
		} else {
			// Single-predecessor case: open when there is no predecessor or the predecessor has
			// grade above 0.
			if ((preInfo == null || preInfo.grade > 0)) {         //按顺序先开

				isGary = false;
				if (isLvlEnough) {
					Mask.SetActive (false);
					NGUITools.FindInChild<BoxCollider> (Mask.gameObject).enabled = false;
					NGUITools.SetActive (lab_lvl, false);
				} else {
					Mask.SetActive (true);
					NGUITools.FindInChild<BoxCollider> (Mask.gameObject).enabled = true;
					NGUITools.SetActive (lab_lvl, true);
				}
				isOpen = true;
				NGUITools.SetActive (lab_desc, false);

			} else {

				SysMapVo info = BaseDataMgr.instance.GetDataById<SysMapVo> (preInfo.mapid);
				NGUITools.SetActive (lab_desc, true);
				isGary = true;

				Mask.SetActive (true);
				NGUITools.FindInChild<BoxCollider> (Mask.gameObject).enabled = true;
				NGUITools.SetActive (lab_lvl, false);
				isOpen = false;
				lab_desc.text = "[ff0000]" + LanguageManager.GetWord ("FiveRefineItem_400") + info.name + "[-]";
			}
		}

		// 是否已经打完
		if (RefineVo.wave > RefineVo.waveSum) {
			// A wave above waveSum is treated as finished, which also grays the model in
			// InitMonster and LoadMonsterCallback.
			isFinish = true;
			labWave.text = LanguageManager.GetWord ("FiveRefineItem_100");
		} else {
			isFinish = false;
			labWave.text = LanguageManager.GetWord("FiveRefineItem_200") + RefineVo.wave + "/" + RefineVo.waveSum;
		}

		// The monster id is looked up with the index argument, not RefineIndex.
		InitMonster (Singleton<FiveRefineMode>.Instance.RefineMonsterIds [index]);
	}

	/// <summary>
	/// Y-axis rotation in degrees for known monster ids; any other id gets 0.
	/// </summary>
	private float GetRationPos (uint id)
	{
		float rationPos = 0;

		if (id == 930000) {
			rationPos = 170;
		} else if (id == 930200) {
			rationPos = 165	;
		} else if (id == 930300) {
			rationPos = 165;
		} else if (id == 930400) {
			rationPos = 160;
		}

		return rationPos;
	}

	/// <summary>
	/// Uniform scale for known monster ids; any other id gets a zero vector.
	/// </summary>
	private Vector3 GetScaleSize (uint id)
	{
		Vector3 scaleSize = new Vector3 ();

		if (id == 930000) {
			scaleSize = new Vector3 (130, 130, 130);
		} else if (id == 930200) {
			scaleSize = new Vector3 (100, 100, 100);
		} else if (id == 930300) {
			scaleSize = new Vector3 (135, 135, 135);
		} else if (id == 930400) {
			scaleSize = new Vector3 (90, 90, 90);
		}

		return scaleSize;

	}

	/// <summary>
	/// The model is created only on the first call; later calls just re-tint the existing model by
	/// completion.
	/// </summary>
	public void InitMonster (uint monsterId)
	{
		Color color = Color.white;
		if (display == null) {
			MonsterVo monsterVo = new MonsterVo ();
			monsterVo.Type = 400;
			monsterVo.monsterId = monsterId;
			monsterVo.Name = "monster";
			monsterVo.CurHp = 100000;
            // isGary is captured into color now, so the lock tint reflects the state at creation
            // time.
            if (isGary) {
				color = Color.gray;
				color.a = 0.8f;
			}
			monsterVo.ModelLoadCallBack = (dp) =>
			{
				LoadMonsterCallback(dp, monsterVo.MonsterVO.model_radio, monsterId, color);
			};
			display = MonsterDisplay.CreateMonster(monsterVo);
			// Temporary parent until LoadMonsterCallback moves the model under "modelContainer".
			display.GoBase.transform.parent = modelBg.transform;
		} else {
			if (RefineVo.waveSum < RefineVo.wave) {
				ModelEffectManager.ShowSpriteColorEffect (display.GoCloth, Color.gray);
			} else {
				ModelEffectManager.ShowSpriteColorEffect (display.GoCloth, Color.white);
			}
		}
	}

	public void Destroy ()
	{
		if (display != null) {
			display.Dispose ();
			display = null;
		}
	}

	private void LoadMonsterCallback (com.elrinia.bases.display.BaseDisplay display, int model_radio, uint id, Color color)
	{
		// 当打开界面过快关闭该界面情况
		if (Singleton<OtherCopyView>.Instance.IsOpened == false)
		{
			display.Dispose();
			this.display = null;
			return;
		}
		ModelEffectManager.ShowSpriteColorEffect (display.GoCloth, color);
		display.GoBase.transform.parent = NGUITools.FindChild (gameObject, "modelContainer").transform;
		NGUITools.SetLayer (display.GoBase, LayerMask.NameToLayer ("Mode"));
		// Monster 930100 is scaled from data instead: e.g. scale 1.5 with model_radio 100 gives
		// 1.5*100*0.01 = 1.5.
		if (!id.Equals (930100)) {
			display.GoBase.transform.localRotation = Quaternion.AngleAxis (GetRationPos (id), Vector3.up);       
			display.GoBase.transform.localScale = GetScaleSize (id);
		} else {
			float scare = Singleton<FiveRefineMode>.Instance.RefineMonsterScales [RefineIndex];
			display.GoBase.transform.localScale = new Vector3 (scare, scare, scare) * model_radio * 0.01f;
			display.ChangeDire (3);
		}

		display.GoBase.transform.localPosition = Vector3.zero;
		// The collider is turned off and the AI controller removed so the display model neither
		// takes clicks nor acts.
		display.GoCloth.GetComponent<BoxCollider> ().enabled = false;
		MonsterAiController controller = display.Controller.gameObject.GetComponent<MonsterAiController> ();
		if (null != controller) {
			GameObject.Destroy (controller);
		}
		// This completion tint replaces the lock tint applied above.
		if (RefineVo.waveSum < RefineVo.wave) {
			ModelEffectManager.ShowSpriteColorEffect (display.GoCloth, Color.gray);
		} else {
			ModelEffectManager.ShowSpriteColorEffect (display.GoCloth, Color.white);
		}
	}

	void Update ()
	{
		if (uiCamera == null) {
			return;
		}
		Vector3 posVp = uiCamera.WorldToViewportPoint (transform.position);
		// Viewport x runs 0 to 1; the model shows only for x between 0.18 and 0.82.
		float ScaleX = posVp.x - 0.5f;
		if (display != null && display.GoBase != null) {
			display.GoBase.SetActive (ScaleX >= -0.32f && ScaleX <= 0.32f);
		}

	}
	/// <summary>
	/// Both flags are set in SetInfo; isGary is read by InitMonster.
	/// </summary>
	private bool isLvlEnough;
	bool isGary;

	private void SweepOnClick(GameObject go)
	{
		// Shows a confirmation with the energy cost; choosing OK calls sweepBefor.
		ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("FiveRefineItem_600") + RefineVo.energy + LanguageManager.GetWord("FiveRefineItem_700"), string.Empty, sweepBefor, LanguageManager.GetWord("ConfirmView.Ok"),null, LanguageManager.GetWord("ConfirmView.Cancel"));
	}

		private void sweepBefor(){
			// The energy check happens after confirmation; if enough, one fast fight is requested
			// for this map.
			if (Singleton<FiveRefineMode>.Instance.CurEnergy < RefineVo.energy) {
				MessageManager.Show (LanguageManager.GetWord ("FiveRefineItem_800"));
				return;
			} else {
				sweepFB ();
			}
		}

		private void sweepFB(){
			Singleton<CopyPointMode>.Instance.ApplyFastFight (RefineVo.mapid, 1);
		}
}
