/*
 * Story step that shows or hides the story view's mask. ParseNode reads the visible flag. Run
 * calls BaseAction.Run first and then toggles the mask through the StoryView singleton.
 */
using com.game;
using com.game.module.test;
using System;
using UnityEngine;
using XLua;

namespace Com.Game.Module.Story
{
	public class MaskAction : BaseAction
	{
		public MaskAction() : base()
		{
			XLuaCustomExport.OnCSObjectCreate(this);
			DelegateBridge __Hotfix_thiz = _c__Hotfix0_ctor;
			if (null != __Hotfix_thiz)
			{
				__Hotfix_thiz.__Gen_Delegate_Imp13(this);
			}
		}
		
		#region 接口
		
		public override void ParseNode(XMLNode node)
		{
			DelegateBridge __Hotfix_thiz = __Hotfix0_ParseNode;
			if (null != __Hotfix_thiz)
			{
				__Hotfix_thiz.__Gen_Delegate_Imp21(this, node);
				return;
			}
			
			base.ParseNode(node);
			// Convert.ToBoolean accepts True or False in any letter case. A null string gives
			// false, which hides the mask. Other text, such as 1, throws FormatException.
			visible = Convert.ToBoolean(node.GetValue("@visible"));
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

			if(visible)
				Singleton<StoryView>.Instance.ShowMask();
			else
				Singleton<StoryView>.Instance.HideMask();
		}
		
		
		#endregion
		
		
		#region 成员（保护）
		
		/// <summary>
		/// On Run, true shows the mask and false hides it.
		/// </summary>
		protected bool visible;
		#endregion
		
		
		#region 成员（私有）
		
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_ParseNode;
		private static DelegateBridge __Hotfix0_Run;
		#endregion
	}
	
}
