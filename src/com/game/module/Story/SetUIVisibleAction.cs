/*
 * Story step that shows or hides the UI groups listed in the comma-separated uitype attribute: 1
 * is the previous full-screen UI and 2 the HUD. It finishes within Run.
 */
using System;

using com.game.manager;
using com.game.module.test;

namespace Com.Game.Module.Story
{
    public class SetUIVisibleAction : BaseAction
    {
        private bool visible;
        private string[] uiTypes;

        public override void ParseNode(XMLNode node)
        {
            visible = System.Convert.ToBoolean(node.GetValue("@visible"));
            string t = node.GetValue("@uitype");
            this.uiTypes = t.Split(new char[] { ',' });
        }

        public override void Run()
        {
            foreach (var s in uiTypes)
            {
                // Codes other than 1 and 2 are ignored, and spaces are not trimmed, so "1, 2" only
                // matches 1.
                if (s == "1")
                {
                    if (visible)
                        ViewManager.ShowPrevFullUI();
                    else
                        ViewManager.HidePrevFullUI(Singleton<StoryView>.Instance, false);
                }
                else if (s == "2")
                {
                    if (visible)
                        ViewManager.ShowHudView();
                    else
                        ViewManager.HideHudView();
                }
            }

            Finish();
        }

        public override void Clear()
		{
			base.Clear();
            // Clear re-applies the configured visibility by running again.
            Run();
		}
    }
}
