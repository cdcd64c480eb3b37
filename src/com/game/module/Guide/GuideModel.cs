/*
 * Holds the guide module's shared flags and the script steps that a guide runs. GuideModel records
 * whether the guide shows, announces each change through DataUpdate, and can switch player and pet
 * AI on or off. GuideScriptAction is the base for steps read from XML. Create builds the subclass
 * for a type and wires in the entry and the callback that advances the script; ParseNode reads the
 * node's attributes; Run performs the step and ends with RunEnd. GuideIsforceAction sets
 * GuideScriptManager.Isforce. GuideScriptAction_Button waits for a UI object by path and makes it
 * the current guide button, so that clicking it ends the step.
 */
namespace com.game.module.Guide
{
	public class GuideModel : com.game.module.test.BaseMode<GuideModel>
	{
		public const int ShowGuideStatuUpdate = 1;
		private bool _isShowGuide;
		public bool FlyingGuideButton;
		public bool _bGuideShowing;
		public uint RealWeaponId;
		public uint RealFashionId;
		public uint RealWingId;
		public GuideModel()
		{
		}
		/// <summary>
		/// True only on map 20011 while the role's level is 3 or less. Level 3 gives true and level
		/// 4 gives false.
		/// </summary>
		public bool IsFirstGuideMap(uint mapId)
		{
			return mapId == 20011u && !(com.game.vo.MeVo.instance.Level > 3);
		}
		public bool IsGuideShowing
		{
			get
			{
				return _bGuideShowing;
			}
			set
			{
				_bGuideShowing = value;
			}
		}
		public bool IsShowGuide
		{
			get
			{
				return _isShowGuide;
			}
			// Every set, even to the same value, raises update code ShowGuideStatuUpdate (1), so
			// listeners re-read the flag.
			set
			{
				_isShowGuide = value;
				DataUpdate(ShowGuideStatuUpdate);
			}
		}
		/// <summary>
		/// Players without a Controller skip the AI switch but still have their pet AI set.
		/// </summary>
		public void SetObjectActive(bool value)
		{
			foreach (com.elrinia.bases.display.character.PlayerDisplay player in (System.Collections.Generic.IEnumerable<com.elrinia.bases.display.character.PlayerDisplay>)com.game.AppMap.Instance.playerList)
			{
				if (player.Controller != null)
				{
					player.Controller.AiController.enabled = value;
				}
				player.SetPetAIEnabled(value);
			}
		}
		public static int BubbleViewGuide = 211;
	}
	internal abstract class GuideScriptAction
	{
		private vp_Timer.Callback runEnd;
		protected GuideScriptEntry entry;
		protected GuideScriptAction()
		{
		}
		public abstract void ParseNode(XMLNode node);
		public abstract void AutoRun();
		public abstract void Run();
		/// <summary>
		/// runEnd and entry are assigned only after the constructor has run, so subclass
		/// constructors cannot use them; ParseNode, Run and later calls can.
		/// </summary>
		public static GuideScriptAction Create(GuideScriptActionType type, vp_Timer.Callback runEnd, GuideScriptEntry entry)
		{
			GuideScriptAction action = null;
			switch (type)
			{
				case GuideScriptActionType.BTN:
					action = new GuideScriptAction_Button();
					break;
				case GuideScriptActionType.FUNCTION:
					action = new GuideScriptAction_Function();
					break;
				case GuideScriptActionType.WAIT:
					action = new GuideScriptAction_Wait();
					break;
				case GuideScriptActionType.SAY:
					action = new GuideScriptAction_Say();
					break;
				case GuideScriptActionType.ISFORCE:
					action = new GuideIsforceAction();
					break;
			}
			action.runEnd = runEnd;
			action.entry = entry;
			return action;
		}
		/// <summary>
		/// A step finishes only through this method; with a null callback it does nothing.
		/// </summary>
		protected void RunEnd()
		{
			if (runEnd != null)
			{
				runEnd();
			}
		}
	}
	internal class GuideIsforceAction : GuideScriptAction
	{
		private string tvalue;
		public GuideIsforceAction()
		{
		}
		public override void ParseNode(XMLNode node)
		{
			tvalue = node.GetValue("@value");
		}
		public override void Run()
		{
			// Only the exact string "1" turns forcing on; any other value, including a missing
			// attribute, turns it off. The step ends at once.
			GuideScriptManager.Instance.Isforce = tvalue == "1";
			RunEnd();
		}
		public override void AutoRun()
		{
		}
	}
	internal class GuideScriptAction_Button : GuideScriptAction
	{
		private string path;
		private float delay;
		private string tip;
		private UnityEngine.GameObject gameObject;
		public GuideScriptAction_Button()
		{
		}
		public override void ParseNode(XMLNode node)
		{
			path = node.GetValue("@path");
			tip = node.GetValue("@tip");
			string delayText = node.GetValue("@delay");
			if (!string.IsNullOrEmpty(delayText))
			{
				// The attribute is in milliseconds, so "1500" gives 1.5 seconds. Without it, delay
				// stays 0 and no wait happens.
				delay = int.Parse(delayText) * 0.001f;
			}
		}
		public override void Run()
		{
			com.game.module.test.CoroutineManager.StartCoroutine(OpenGuide(), true);
		}
		/// <summary>
		/// Fakes a press, a release and a click on the found object through UICamera. gameObject is
		/// set only once OpenGuide has found it.
		/// </summary>
		public override void AutoRun()
		{
			UICamera.Notify(gameObject, "OnPress", true);
			UICamera.Notify(gameObject, "OnPress", false);
			UICamera.Notify(gameObject, "OnClick", null);
		}
		private System.Collections.IEnumerator OpenGuide()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
			int tries = 0;
			gameObject = null;
			// Polls every 0.3 s. tries reaches 20 on the twentieth miss, after 19 waits (about 5.7
			// s); the step then gives up with IsRunning false and RunEnd is not called. While
			// waiting, the mask shows only for a forced guide.
			do
			{
				gameObject = NGUITools.FindChild(ViewTree.go, path);
				if (gameObject == null || !gameObject.activeInHierarchy)
				{
					tries++;
					if (tries >= 20)
					{
						com.game.module.test.Singleton<Com.Game.Module.Waiting.GuideMaskView>.Instance.CloseView();
						entry.IsRunning = false;
						yield break;
					}
					if (GuideScriptManager.Instance.Isforce)
					{
						com.game.module.test.Singleton<Com.Game.Module.Waiting.GuideMaskView>.Instance.OpenView();
					}
					else
					{
						com.game.module.test.Singleton<Com.Game.Module.Waiting.GuideMaskView>.Instance.CloseView();
					}
					yield return new UnityEngine.WaitForSeconds(0.3f);
				}
			}
			while (gameObject == null || !gameObject.activeInHierarchy);

			// Game control is switched off for the optional delay and switched back on after it.
			PkStartCountdownControl.SetGameControl(false);
			if (delay > 0f)
			{
				yield return new UnityEngine.WaitForSeconds(delay);
			}
			PkStartCountdownControl.SetGameControl(true);
			// Unity's bool test catches an object that was destroyed during the delay.
			if (!gameObject)
			{
				entry.IsRunning = false;
				yield break;
			}
			// Button is tried first, then UIToggle, then any UIWidgetContainer, and each
			// registration makes a click call RunEnd. If none is found, the step aborts with
			// IsRunning false.
			Button button = gameObject.GetComponent<Button>();
			if (button != null)
			{
				GuideScriptManager.Instance.SetCurrentGuideButton(button, new UIWidgetContainer.GuideDelegate(RunEnd), null);
			}
			else
			{
				UIToggle toggle = gameObject.GetComponent<UIToggle>();
				if (toggle != null)
				{
					GuideScriptManager.Instance.SetCurrentGuideToggle(toggle, new System.Action(RunEnd));
				}
				else
				{
					UIWidgetContainer container = gameObject.GetComponent<UIWidgetContainer>();
					if (container != null)
					{
						GuideScriptManager.Instance.SetCurrentGuideButton(container, new UIWidgetContainer.GuideDelegate(RunEnd), null);
					}
					else
					{
						entry.IsRunning = false;
						yield break;
					}
				}
			}
			// The pointer's callback clears IsRunning. The mask closes last, after the pointer is
			// up.
			com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(GuideScriptManager.Instance.CurrentGuideButton.transform, tip, new EventDelegate.Callback(() =>
			{
				entry.IsRunning = false;
			}));
			com.game.module.test.Singleton<Com.Game.Module.Waiting.GuideMaskView>.Instance.CloseView();
		}
	}
}
