/*
 * Draws the three-versus-three duel HUD: a head frame with an hp bar for up to three players per
 * side, plus a remaining-time label. On open, player stubs built from the mode's match result fill
 * the slots. Update runs at most once a second: it swaps any slot whose Hp reads 0 for the live
 * player data from the map, then redraws every frame and the timer. A map event with code 41000
 * sets Hp to 0 for the listed ids, so the next Update fetches them again. TryOpen opens the view
 * only on cross team duel maps.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.module.test;
using com.game.module.map;
using com.game.module.battle;
using com.game.vo;
using UnityEngine;



namespace com.game.module.CrossTeamDuel
{
    class CrossTeamDuelFightView:BaseView<CrossTeamDuelFightView>,BattleViewNode
    {
        /// <summary>
        /// A head frame for one slot. The fields hold component references, so a copy passed to
        /// SetHeadData still changes the same widgets.
        /// </summary>
        private struct PalyerHead
        {
            public UISlider sl_hp;
            public UILabel hp;
            public UILabel name;
            public UISprite head;
            public GameObject Go;
        }

        /// <summary>
        /// Slot i of left and right pairs with slot i of leftHead and rightHead. A null entry means
        /// that slot has no player.
        /// </summary>
        private PlayerVo[] left;
        private PlayerVo[] right;
        private PalyerHead[] leftHead;
        private PalyerHead[] rightHead;
        private UILabel remainTimeLabel;
        /// <summary>
        /// The realtime at which Update may run again. It starts at 0, so the first Update runs at
        /// once.
        /// </summary>
        private float next;

        public CrossTeamDuelFightView()
        {
            left = new PlayerVo[3];
            right = new PlayerVo[3];
            leftHead = new PalyerHead[3];
            rightHead = new PalyerHead[3];
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            remainTimeLabel = FindInChild<UILabel>("time/dik/time");
        }

        private PalyerHead initPalyerHead(GameObject obj,PlayerVo vo)
        {
            var head = new PalyerHead();
            head.Go = obj;
            head.sl_hp = NGUITools.FindInChild<UISlider>(obj,"sld_hp");
            head.hp = NGUITools.FindInChild<UILabel>(obj,"sld_hp/hp");
            // The placeholder text stays until the slot gets hp data, and the head starts gray.
            head.hp.text = "???";
            head.head = NGUITools.FindInChild<UISprite>(obj,"icon_touxiang");
            head.head.IsGray = true;
            head.name = NGUITools.FindInChild<UILabel>(obj,"name");
            // Slots without a player are hidden.
            obj.SetActive(!(vo == null));
            if (vo != null)
            {
                head.head.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
                head.head.spriteName = Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetPlayerHeadSpriteName(vo.job);
                head.name.text = vo.Name;
            }
            return head;
        }

        private void SetHeadData(PalyerHead head,PlayerVo vo)
        {
            head.head.IsGray = true;
            head.name.color = ColorConst.GRAY_COLOR;
            if (vo == null) return;
            Singleton<com.game.module.RoleReborn.RoleRebornControl>.Instance.setLvView(vo.Level, head.Go, "[FFFFFF]");
            // Update treats Hp 0 as data to fetch again. Here it leaves the bar untouched and the
            // head gray, which also avoids dividing by zero.
            if (vo.Hp == 0) return;
            // This is the fraction of max hp; for example, CurHp 300 of Hp 1200 gives 0.25.
            head.sl_hp.value = vo.CurHp / (float)vo.Hp;
            head.hp.text = vo.CurHp.ToString();
            // A dead player shows a red name over a gray head. A living player gets a white name
            // and a colored head.
            if (vo.CurHp <= 0)
            {
                head.name.color = ColorConst.RED_COLOR;
            }
            else
            {
                head.name.color = ColorConst.WHITE_COLOR;
                head.head.IsGray = false;
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Rebuilds all three slots per side on each open. Slots beyond a side's player count
            // stay null, so their frames (a0 to a2, b0 to b2) are hidden.
            for(var i = 0;i < 3;i++)
            {
                left[i] = null;
                right[i] = null;
                if(i<Singleton<CrossTeamDuelMode>.Instance.matchResult.left.Count)
                {
                    left[i] = PMdMatchPlayerToPlayerVo(Singleton<CrossTeamDuelMode>.Instance.matchResult.left[i]);
                }
                if (i < Singleton<CrossTeamDuelMode>.Instance.matchResult.right.Count)
                {
                    right[i] = PMdMatchPlayerToPlayerVo(Singleton<CrossTeamDuelMode>.Instance.matchResult.right[i]);
                }
                leftHead[i] = initPalyerHead(FindChild("a" + i), left[i]);
                rightHead[i] = initPalyerHead(FindChild("b" + i), right[i]);
            }
        }

        private PlayerVo PMdMatchPlayerToPlayerVo(PCustomDataType.PMdMatchPlayer mp)
        {
            // Only the id, job and name come from the match result; Hp is not set here.
            return new PlayerVo(){Id = mp.roleId,job = mp.job,Name = mp.name};
        }

        public bool TryOpen(BattleView battle)
        {
            if(MapParser.Instance.IsCrossTeamDuel)
            {
                // Control is locked when the HUD opens. The start-fight message later gives it
                // back.
                PkStartCountdownControl.SetGameControl(false);
                battle.OpenTopView();
                OpenView();

                // Stays hidden until Update checks MapMode.expire.
                remainTimeLabel.gameObject.SetActive(false);

                Singleton<ChangeCamaraTORView>.Instance.OpenView();
                return true;
            }
            return false;
        }

        public override void Update()
        {
            // Runs the rest of the body at most once per second of real time.
            if (UnityEngine.Time.realtimeSinceStartup - next < 0f) return;
            next = UnityEngine.Time.realtimeSinceStartup + 1;
            for(var i = 0;i < 3;i++)
            {
                // A slot with Hp 0 is swapped for the vo of the matching map player, looked up by
                // id as a string. If that player is not on the map yet, the stub stays and is
                // tried again a second later.
                if(left[i] != null && left[i].Hp == 0)
                {
                    var player = AppMap.Instance.GetPlayer(left[i].Id.ToString());
                    if(player != null)
                    {
                        left[i] = player.GetMeVoByType<PlayerVo>();
                    }
                }
                SetHeadData(leftHead[i],left[i]);
            }

            for(var i = 0;i<3;i++)
            {
                if(right[i] != null && right[i].Hp == 0)
                {
                    var player = AppMap.Instance.GetPlayer(right[i].Id.ToString());
                    if(player != null)
                    {
                        right[i] = player.GetMeVoByType<PlayerVo>();
                    }
                }
                SetHeadData(rightHead[i],right[i]);
            }
            // When expire equals 999999 the label is hidden; any other value shows the countdown.
            if (MapMode.expire == 999999)
            {
                remainTimeLabel.gameObject.SetActive(false);
            }
            else
            {
                remainTimeLabel.gameObject.SetActive(true);
                SetLeftTimeValue();
            }
        }

        private void SetLeftTimeValue()
        {
            // Counts the seconds left by the server timestamp, clamps them at 0 and shows them as
            // mm:ss. For example, 125 gives "02:05", and 6000 gives "100:00" because minutes are
            // not capped.
            int itime = MapMode.EndTimestamp - SystemData.ServerTime.Instance.Timestamp;
            if (itime < 0) itime = 0;
            var sMinute = itime / 60;
            var mStr = sMinute < 10?("0"+sMinute):(sMinute+"");
            var miao = itime % 60;
            var mStrr = miao < 10?("0"+miao):(miao + "");
            remainTimeLabel.text = mStr+":"+mStrr;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdatedWithParam += dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
        }

        private void dataUpdatedWithParam(object sender,int code,object param)
        {
            if(code == 41000)
            {
                // For code 41000 the param is cast to a list of player ids; an empty list does
                // nothing.
                var ids = (List<ulong>) param;
                if (ids.Count == 0) return;
                for (var i = 0; i < 3; i++)
                {
                    if (left[i] != null && ids.FindIndex(id => id == left[i].Id) >= 0)
                    {
                        // Resetting Hp to 0 makes the next Update fetch this player from the map
                        // again.
                        left[i].Hp = 0;
                    }
                    if (right[i] != null && ids.FindIndex(id => id == right[i].Id) >= 0)
                    {
                        right[i].Hp = 0;
                    }
                }

            }
        }
        
    }
}
