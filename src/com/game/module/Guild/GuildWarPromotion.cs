namespace Com.Game.Module.Guild
{
    using com.game;
    using com.game.module.test;
    using Com.Game.Module.Role;
    using UnityEngine;

    /// <summary>
    /// The guild war promotion map's battle panel: on the player's death (Revive) it counts ten
    /// seconds down on "revive" and then asks to be revived in place, as the guild boss panel does.
    /// </summary>
    public class GuildWarPromotion : BaseView<GuildWarPromotion>
    {
        private UILabel labRevive;
        private float reviveTime;
        private int time;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            labRevive = FindInChild<UILabel>("revive");
        }

        protected override void HandleAfterOpenView()
        {
            NGUITools.SetActive(labRevive, false);
            reviveTime = 0;
            time = 0;
        }

        public override void Update()
        {
            if (time > 0 && Time.time > reviveTime)
            {
                reviveTime = Time.time + 1;
                time--;
                NGUITools.SetActive(labRevive, true);
                labRevive.text = time + LanguageManager.GetWord("GuildBossTipsView_400");
                if (time == 0)
                {
                    NGUITools.SetActive(labRevive, false);
                    Singleton<RoleMode>.Instance.ReLife(4);
                }
            }
        }

        public void Revive()
        {
            time = 11;
        }
    }
}
