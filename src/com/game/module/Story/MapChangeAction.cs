/*
 * Story step that moves to another map. It reads the map id from target_id, shows the loading view
 * unless the map is a mirror copy, requests the scene change, then force-stops the story; it
 * counts as finished at once.
 */
using System;
using UnityEngine;

using com.game.manager;
using com.game.module.copy;
using com.game.module.loading;
using com.game.module.map;
using com.game.module.test;

namespace Com.Game.Module.Story
{
    public class MapChangeAction : BaseAction
    {
        private uint mapId;

        public override bool CanInterrupt
        {
            get
            {
                return true;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            this.mapId =  System.Convert.ToUInt32(node.GetValue("@target_id"));
        }

        public override void Run()
        {
            base.Run();
            // Mirror copies skip the loading view, but the scene change is requested either way.
            if (!MapControl.IsMirrorCopy(mapId))
            {
                Singleton<StartLoadingView>.Instance.OpenView();
            }
            Singleton<MapMode>.Instance.changeScene(mapId);

            Singleton<StoryMode>.Instance.DataUpdate(Singleton<StoryMode>.Instance.FORCE_STOP_STORY);
        }
    }
}
