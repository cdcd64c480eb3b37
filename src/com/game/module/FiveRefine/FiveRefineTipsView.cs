/*
 * Battle overlay for the stone-refine copy. When told the fight is over, it shows an animated
 * result message and leaves the copy two seconds later. Over sets the message and a quit time, and
 * Update polls that time each frame and acts once. TryOpen decides from the current map whether
 * this node is shown in the battle view.
 */
using Com.Game.Module.Copy;
using com.game;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.FiveRefine
{
    public class FiveRefineTipsView: BaseView<FiveRefineTipsView>,BattleViewNode
    {
        UILabel labOver;
        /// <summary>
        /// Game time at which to leave the copy; 0 means no exit is pending.
        /// </summary>
        float quitTime;

        public FiveRefineTipsView()
        {
            
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            labOver = FindInChild<UILabel>("over");
        }

        protected override void HandleAfterOpenView()
        {
            NGUITools.SetActive(labOver, false);
            // Reset on every open so that a time left from an earlier fight cannot trigger an
            // exit.
            quitTime = 0;
        }

        public override void RegisterUpdateHandler()
        {
        }

        public override void CancelUpdateHandler()
        {
        }

        void UpdateBossHandler(object sender, int code)
        {
        }


        public override void Update()
        {
            if (quitTime > 0 && Time.time > quitTime)
            {
                // Cleared first so the exit runs only once. A living player quits the copy, and a
                // dead one returns to the city through the revive path.
                quitTime = 0;
                if (MeVo.instance.CurHp > 0)
                    Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0);
                else
                    Singleton<Com.Game.Module.Copy.CopyFailView>.Instance.ReviveReturnCity();
            }
        }

        public void Over(byte type)
        {
            switch (type)
            {
                case 1:
                    labOver.text = LanguageManager.GetWord("FiveRefineTipsView_300");
                    break;
                case 2:
                    labOver.text = LanguageManager.GetWord("FiveRefineTipsView_400");
                    break;
                case 3:
                    labOver.text = LanguageManager.GetWord("FiveRefineTipsView_500");
                    break;
                // Types other than 1 to 3 show no message and schedule no exit.
                default:
                    return;
            }
            NGUITools.SetActive(labOver, true);
            // Starts at three times its size and shrinks to normal over 0.2 seconds.
            labOver.transform.localScale = new Vector3(3, 3, 3);
            TweenScale.Begin(labOver.gameObject, 0.2f, Vector3.one);

            quitTime = Time.time + 2;
        }

        public bool TryOpen(com.game.module.battle.BattleView battle)
        {

            // Shown only on stone-refine maps, where it also opens the top view and places the
            // drop item icon. On any other map it closes and returns false.
            if (Singleton<FiveRefineMode>.Instance.IsStrenStoneMap(MapParser.Instance.MapId))
            {
                battle.OpenTopView();
                OpenView();
                battle.SetDropItemPos(new Vector3(-55f, -184.6f, 0f));
                battle.SetDropItemIocn("100001");
                return true;
            }
            else
            {
                CloseView();
                return false;
            }
        }

    }
}
