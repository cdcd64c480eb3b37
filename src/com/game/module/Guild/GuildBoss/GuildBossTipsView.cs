/*
 * Overlays tips on guild boss and summon boss battle screens: a revive countdown that ends in a
 * revive request, and an end-of-fight banner after which the player leaves the copy. Revive and
 * Over only set counters, and Update polls them against Time.time each frame. On summon boss maps
 * it also opens and closes BossRandomBattleView together with itself, and that panel uses this
 * view's BossRandom child as its object.
 */
using UnityEngine;
using com.game;
using com.game.module.SummonBoss;
using Com.Game.Module.SummonBoss;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;
using com.game.module.battle;
using com.game.module.test;

namespace Com.Game.Module.Guild.GuildBoss
{
	public class GuildBossTipsView :BaseView<GuildBossTipsView>,BattleViewNode
	{
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        UILabel labRevive;
        UILabel labOver;

        protected override void Init()
        {
            labRevive = FindInChild<UILabel>("revive");
            labOver = FindInChild<UILabel>("over");

            // The child starts hidden, and the panel is opened only when the map is a summon boss
            // map.
            Singleton<BossRandomBattleView>.Instance.gameObject = FindChild("BossRandom");
            Singleton<BossRandomBattleView>.Instance.gameObject.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            NGUITools.SetActive(labRevive, false);
            NGUITools.SetActive(labOver, false);

            // The timers are reset so that a countdown or exit left over from an earlier opening
            // does not fire.
            reviveTime = 0;
            time = 0;
            quitTime = 0;

            if (Singleton<BossRandomMode>.Instance.IsSummonBossMap())
            {
                Singleton<BossRandomBattleView>.Instance.OpenView();
            }
        }
        protected override void HandleBeforeCloseView()
        {
            if (Singleton<BossRandomMode>.Instance.IsSummonBossMap())
            {
                Singleton<BossRandomBattleView>.Instance.CloseView();
            }
        }

        float reviveTime;
        float quitTime;
        int time;
        public override void Update()
        {
            // reviveTime is 0 after opening, so the first tick runs at once and later ticks come
            // once per second.
            if (time > 0
                && Time.time > reviveTime)
            {
                reviveTime = Time.time + 1;
                ShowReviveTime();
            }

            if (quitTime > 0 
                && Time.time > quitTime)
            {
                // Cleared first so the exit runs once. A living player quits the copy; otherwise
                // the defeated player is sent back to the city.
                quitTime = 0;

                if (com.game.vo.MeVo.instance.CurHp > 0)
                {
                    Singleton<CopyMode>.Instance.ApplyQuitCopy();
                }
                else
                {
                    Singleton<CopyFailView>.Instance.ReviveReturnCity();
                }
            }
        }

        void ShowReviveTime()
        {
            // After Revive sets 11, the label shows 10, 9 and so on down to 0. At 0 the label
            // hides and ReLife(4) is requested, and time stays at 0 so Update stops ticking.
            // Calling Revive mid-count restarts the count from 10.
            time--;
            NGUITools.SetActive(labRevive, true);
            labRevive.text = time + LanguageManager.GetWord("GuildBossTipsView_400");
            if(time == 0)
            {
                NGUITools.SetActive(labRevive, false);
                // 请求原地复活
                Singleton<RoleMode>.Instance.ReLife(4);
            }
        }

        public void Revive()
        {
            time = 11;
        }

        public void Over(byte type)
        {
            if(labOver == null)
            {
                return;
            }

            // Types other than 1 and 2 return before the banner shows, so no exit is scheduled for
            // them.
            switch (type)
            {
                case 1:
                    labOver.text = LanguageManager.GetWord("GuildBossTipsView_500");
                    break;
                case 2:
                    labOver.text = LanguageManager.GetWord("GuildBossTipsView_600");
                    break;
                default:
                    return;
            }

            NGUITools.SetActive(labOver, true);
            // The banner starts at three times its size and shrinks to normal in 0.2 seconds. The
            // exit follows three seconds later.
            labOver.transform.localScale = new Vector3(3, 3, 3);
            TweenScale.Begin(labOver.gameObject, 0.2f, Vector3.one);

            quitTime = Time.time + 3;
        }

        /// <summary>
        /// On guild boss or summon boss maps, this opens the battle's top view and this view and
        /// returns true. On any other map it closes this view and returns false.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if(Singleton<GuildBossMode>.Instance.IsGuildBossMap(MapParser.Instance.MapId) ||
            Singleton<BossRandomMode>.Instance.IsSummonBossMap())
            {
                battle.OpenTopView();
                Singleton<GuildBossTipsView>.Instance.OpenView();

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
