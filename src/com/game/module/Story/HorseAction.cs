/*
 * Story step that reads a state attribute from its XML node and otherwise behaves like BaseAction,
 * since its Run only calls BaseAction.Run.
 */
using com.game;
using com.game.module.test;
using UnityEngine;
using XLua;

namespace Com.Game.Module.Story
{
	public class HorseAction : BaseAction
	{
		public HorseAction() : base()
		{
			XLuaCustomExport.OnCSObjectCreate(this);
			DelegateBridge __Hotfix_thiz = _c__Hotfix0_ctor;
			if (null != __Hotfix_thiz)
			{
				__Hotfix_thiz.__Gen_Delegate_Imp13(this);
			}
		}
		
		#region 接口
		
		/// <summary>
		/// Base parsing runs first, so the shared attributes are read before state.
		/// </summary>
		public override void ParseNode(XMLNode node)
		{
			DelegateBridge __Hotfix_thiz = __Hotfix0_ParseNode;
			if (null != __Hotfix_thiz)
			{
				__Hotfix_thiz.__Gen_Delegate_Imp21(this, node);
				return;
			}
			
			base.ParseNode(node);
			state = node.GetValue("@state");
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
		}
		
		
		#endregion
		
		
		#region 成员（私有）
		
		private string state;
		#endregion
		
		
		#region 成员（私有）
		
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_ParseNode;
		private static DelegateBridge __Hotfix0_Run;
		#endregion
	}
}
