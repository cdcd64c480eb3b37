using System.Collections.Generic;
using com.game;
using com.game.module.hud;
using com.game.vo;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;

namespace com.game.module.map
{
    /// <summary>
    /// The other players on the current map and their followers, by role id.
    /// </summary>
    public class PlayerMgr
    {
        public static readonly PlayerMgr instance = new PlayerMgr();

        private readonly Dictionary<ulong, PlayerVo> players = new Dictionary<ulong, PlayerVo>();

        /// <summary>
        /// The name and the worn titles over a role figure (a player, a follower, a guild statue).
        /// </summary>
        public static void InitPlayerHud(PlayerDisplay display)
        {
            if (display == null || display.GoBase == null || display.Controller == null)
            {
                return;
            }
            if (display.Controller.GoName == null)
            {
                display.Controller.GoName = HudView.Instance.AddItem(display.GetVo().Name, display.GoBase.transform, HudView.Type.Npc, 18);
                display.GoTitle = HudView.Instance.AddTitleUI(display.Controller.GoName);
            }
            else
            {
                display.Controller.GoName.GetComponent<UILabel>().text = display.GetVo().Name;
            }
            display.SetTitleId(display.playerVo.titleList);
        }

        public void addPlayer(PlayerVo vo)
        {
            if (vo == null)
            {
                return;
            }
            removePlayer(vo.Id, true, false);
            players[vo.Id] = vo;
            DisplayCreater.CreatePlayer(vo);
        }

        /// <summary>
        /// Takes a player off the map; with dispose its figure is destroyed, with removeVo it
        /// is forgotten as well.
        /// </summary>
        public void removePlayer(ulong id, bool dispose = true, bool removeVo = true)
        {
            PlayerDisplay display = AppMap.Instance.GetPlayer(id.ToString());
            if (display != null && display != AppMap.Instance.me)
            {
                AppMap.Instance.remove(display, dispose);
            }
            if (removeVo)
            {
                players.Remove(id);
            }
        }

        public PlayerVo getPlayer(ulong id)
        {
            PlayerVo vo;
            return players.TryGetValue(id, out vo) ? vo : null;
        }

        /// <summary>
        /// Any one player of the map (the opponent on a duel map), null when none.
        /// </summary>
        public PlayerVo getOnePlayer()
        {
            foreach (PlayerVo vo in players.Values)
            {
                return vo;
            }
            return null;
        }

        /// <summary>
        /// Takes the follower of a master off the map.
        /// </summary>
        public void removeFollow(ulong id, ulong masterId)
        {
            FollowDisplay display = AppMap.Instance.GetFollow(id.ToString());
            if (display != null)
            {
                AppMap.Instance.remove(display);
            }
        }

        /// <summary>
        /// Takes every follower of a master off the map (its master fell or left).
        /// </summary>
        public void removeFollowsByMaster(ulong masterId)
        {
            List<FollowDisplay> follows = new List<FollowDisplay>(AppMap.Instance.followList);
            foreach (FollowDisplay display in follows)
            {
                PlayerVo vo = display.GetMeVoByType<PlayerVo>();
                if (vo != null && vo.followMasterId == masterId)
                {
                    removeFollow(vo.Id, masterId);
                }
            }
        }
    }
}
