/*
 * Reads an effect step from a story XML node and, when run, places the effect relative to a scene
 * object. The object is the player's character, the story pet, or a monster made by an earlier
 * create step. ParseNode stores the target id and the offsets. Run resolves the target once,
 * writes the start and target coordinates, clears targetId and then calls EffectAction.Run. If the
 * pet or the create step is missing, the step finishes without calling the base Run.
 */
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display;
using System;
using UnityEngine;
using XLua;

namespace Com.Game.Module.Story
{
	public class EffectOnAction : EffectAction
	{
		public EffectOnAction() : base()
		{
			XLuaCustomExport.OnCSObjectCreate(this);
			// If a Lua constructor hook is registered, it runs after the C# base constructor.
			DelegateBridge __Hotfix_thiz = _c__Hotfix0_ctor;
			if (null != __Hotfix_thiz)
			{
				__Hotfix_thiz.__Gen_Delegate_Imp13(this);
			}
		}
		

		#region 接口
		
		public override void ParseNode(XMLNode node)
		{
			// When a Lua replacement is registered it handles the node, and none of the C# parsing
			// below runs.
			DelegateBridge __Hotfix_thiz = __Hotfix0_ParseNode;
			if (null != __Hotfix_thiz)
			{
				__Hotfix_thiz.__Gen_Delegate_Imp21(this, node);
				return;
			}
			
			BaseParseNode(node);
			effectId = node.GetValue("@key");
			targetId = node.GetValue("@targetId");
			// The time attribute is divided by 30, so 60 becomes 2. Convert.ToSingle turns a null
			// string into 0.
			time = Convert.ToSingle(node.GetValue("@time")) / 30;
			delay = Convert.ToSingle(node.GetValue("@delay"));
			offsetx = Convert.ToSingle(node.GetValue("@offsetx"));
			offsety = Convert.ToSingle(node.GetValue("@offsety"));
			offsetz = Convert.ToSingle(node.GetValue("@offsetz"));
		}

		public override void Run()
		{
			
			DelegateBridge __Hotfix_thiz = __Hotfix0_Run;
			if (null != __Hotfix_thiz)
			{
				__Hotfix_thiz.__Gen_Delegate_Imp13(this);
				return;
			}

		    // targetId is set to null after the first resolution, so a later Run keeps the
		    // coordinates already written.
		    if (targetId != null) {
		        Transform trans = null;
		        if ("-1" == targetId) {
		            trans = AppMap.Instance.me.Controller.transform;
		        } else if ("-2" == targetId) {
		            if (AppMap.Instance.me.StroyPetDisplay == null) {
		                Finish();
		                return;
		            }
		            trans = AppMap.Instance.me.StroyPetDisplay.Controller.transform;
		        } else {
		            var createAction = Singleton<StoryMode>.Instance.GetCreateAction(targetId);
		            if (createAction == null) {
		                Finish();
		                return;
		            }
		            trans = AppMap.Instance.GetMonster(createAction.MonsterId).Controller.transform;
		        }
		        if (trans != null) {
		            float pos;
		            // The offsets are added to the target's X and Z, so a target at x=5 with
		            // offsetx=1.5 gives 6.5 for both the start and the target value.
		            startX = targetX = (pos = trans.position.x + offsetx);
					startY = targetY = pos = offsety;
					startZ = targetZ = (pos = trans.position.z + offsetz);
		        }
		        targetId = null;
		    }
			base.Run();
			
		}
		
		
		#endregion
		private string targetId;
		private float offsetx; 
		private float offsety; 
		private float offsetz;
		
		#region 成员（私有）
		
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_ParseNode;
		private static DelegateBridge __Hotfix0_Run;
		#endregion
	}
}
