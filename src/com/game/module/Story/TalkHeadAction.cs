/*
 * Shows a speech bubble with text, and optionally an animated emoji, above a story character's
 * head. ParseNode reads the speaker id, the text and the delay, and splits a leading emoji code
 * off the text. Run finds the speaker's display, attaches a HUD item to its pivot child, and fills
 * in the label and the emoji sprite. The step can only be interrupted once finished is set. It
 * finishes after delay seconds when delay is positive. skip destroys the bubble through
 * AfterPlayed.
 */
using com.game;
using com.game.module.hud;
using com.game.module.map;
using com.game.module.test;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display;
using System;
using UnityEngine;
using Com.Game.Module.Chat;
using XLua;

namespace Com.Game.Module.Story
{
	public class TalkHeadAction : BaseAction
	{
		public TalkHeadAction() : base()
		{
			XLuaCustomExport.OnCSObjectCreate(this);
			DelegateBridge __Hotfix_thiz = _c__Hotfix0_ctor;
			if (null != __Hotfix_thiz)
			{
				__Hotfix_thiz.__Gen_Delegate_Imp13(this);
			}
		}
		

		
		
		#region 接口
		
		public override bool CanInterrupt
		{
			get
			{
				DelegateBridge __Hotfix_thiz = __Hotfix0_get_CanInterrupt;
				if (null != __Hotfix_thiz)
				{
					return __Hotfix_thiz.__Gen_Delegate_Imp38(this);
				}
				
				// Interruption is refused until finished is set, which happens through the delay
				// timer or through Clear calling Finish.
				return finished;
				
			}
		}
		
		public override void ParseNode(XMLNode node)
		{
			DelegateBridge __Hotfix_thiz = __Hotfix0_ParseNode;
			if (null != __Hotfix_thiz)
			{
				__Hotfix_thiz.__Gen_Delegate_Imp21(this, node);
				return;
			}

			base.ParseNode(node);
			npcId = node.GetValue("@id");
			words = node.GetValue("@text");
			delay = Convert.ToSingle(node.GetValue("@delay"));
			// A leading slash followed by a three-character key found in ChatMode.emoDic becomes
			// an emoji. For /abcHello, emoji is bqabc and words is Hello. If the key is not in
			// emoDic, the text is left unchanged.
			if (words.StartsWith("/"))
			{
				var emo = words.Substring(1, 3);
				var emoInfo = Singleton<ChatMode>.Instance.emoDic.ContainsKey(emo);
				if (emoInfo)
				{
					emoji = "bq" + emo;
					words = words.Substring(1 + 3);
				}
			}
			words = StoryConst.ConvertTalkString(words, string.Empty);
						
		}

		public override void Run()
		{
			DelegateBridge __Hotfix_thiz = __Hotfix0_Run;
			if (null != __Hotfix_thiz)
			{
				__Hotfix_thiz.__Gen_Delegate_Imp13(this);
				return;
			}

			base.Run();
			GameObject go = null;
		    ActionDisplay display = null;

		    // -1 selects the player's own character and -2 the story pet. Any other id is first
		    // tried as a special role, where a non-zero id selects a player. Otherwise it is tried
		    // as a create step's monster.
		    if ("-1" == npcId) {
		        display = AppMap.Instance.me;
		    }
		    else if ("-2" == npcId) {
		        if (AppMap.Instance.me.StroyPetDisplay == null) return;
		        display = AppMap.Instance.me.StroyPetDisplay;
		    } else {
		        ulong id = Singleton<StoryMode>.Instance.GetSpecialRole(npcId);
		        if (id > 0) {
		            PlayerDisplay player = AppMap.Instance.GetPlayer(id.ToString());
		            if (player != null)
		                display = player;
		        } else {
		            var action = Singleton<StoryMode>.Instance.GetCreateAction(npcId);
		            if (action != null) {
		                BaseDisplay monster = AppMap.Instance.GetMonster(action.MonsterId);
		                // A create step that is not a monster and is not found among the monsters
		                // is looked up as an NPC, so its MonsterId must parse as a uint.
		                if (!action.IsMonster && monster == null)
		                    monster = AppMap.Instance.GetNpcDisplay(uint.Parse(action.MonsterId));
		                display = monster as ActionDisplay;
						
		            }
		        }
		    }

		    if (display == null) return;

		    // The bubble hangs off a child named pivot. MonsterMgr creates one if the display
		    // lacks it, and Run stops if neither step produces one.
		    go = NGUITools.FindChild(display.Controller.gameObject, "pivot");
			if(go==null)
				go = Singleton<MonsterMgr>.Instance.CreatePivot(display);
		    if ( go == null) return;

			// The HUD item is built from the msg template. The label is left-pivoted, and its
			// processed text is handed to ChatView.ShowEmotion together with the label.
			headMsg = HudView.Instance.AddItem("msg", go.transform, HudView.Type.Monster, 18);
			var label = NGUITools.FindInChild<UILabel>(headMsg, "msg");
			if(label != null)
			{
				headMsg.SetActive(true);
				label.pivot = UIWidget.Pivot.Left;
				label.text = words;
				Singleton<ChatView>.Instance.ShowEmotion(label, label.processedText);
			}
			if(emoji!=null)
			{
				var sprite = NGUITools.FindInChild<UISprite>(headMsg, "emoji");
				sprite.enabled = true;
				// The sprite starts on the frame name with the suffix " (1)", such as bqabc (1).
				// The animation cycles through the sprites that share the bqabc prefix.
				sprite.spriteName = emoji + " (1)";
				sprite.MakePixelPerfect();
				var anim = NGUITools.FindInChild<UISpriteAnimation>(headMsg, "emoji");
				anim.namePrefix = emoji;
				anim.gameObject.SetActive(true);
			}
			// When delay is zero or less, no timer is started, and only a call to Clear reaches
			// Finish.
			if (delay > 0)
				vp_Timer.In(delay, Finish);
		}

		public override void Clear()
		{
			DelegateBridge __Hotfix_thiz = __Hotfix0_Clear;
			if (null != __Hotfix_thiz)
			{
				__Hotfix_thiz.__Gen_Delegate_Imp13(this);
				return;
			}
			
			Finish();
		}

		
		public override void skip()
		{
			DelegateBridge __Hotfix_thiz = __Hotfix0_skip;
			if (null != __Hotfix_thiz)
			{
				__Hotfix_thiz.__Gen_Delegate_Imp13(this);
				return;
			}
			
			base.skip();
			// The bubble is destroyed right after the base skip handling.
			AfterPlayed();
		}
		
		public override void AfterPlayed()
		{
			DelegateBridge __Hotfix_thiz = __Hotfix0_AfterPlayed;
			if (null != __Hotfix_thiz)
			{
				__Hotfix_thiz.__Gen_Delegate_Imp13(this);
				return;
			}
			
			// headMsg stays null if Run returned before the HUD item was created.
			if(headMsg!=null)
				UnityEngine.Object.Destroy(headMsg);
		}
		
		#endregion

		#region 成员（保护）

		protected string npcId;
		protected string words;
		private string emoji;
		private GameObject headMsg;
		protected float delay;

		#endregion

		#region 成员（私有）

		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_get_CanInterrupt;
		private static DelegateBridge __Hotfix0_ParseNode;
		private static DelegateBridge __Hotfix0_Run;
		private static DelegateBridge __Hotfix0_Clear;
		private static DelegateBridge __Hotfix0_skip;
		private static DelegateBridge __Hotfix0_AfterPlayed;
		#endregion
	}
}
