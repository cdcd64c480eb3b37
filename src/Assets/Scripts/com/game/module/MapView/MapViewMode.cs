/*
 * Maps a fixed set of numeric ids to sprite names through a switch. Any unlisted id returns
 * string.Empty, so callers get an empty name rather than an error and must handle that case.
 */
using Com.Game.Utils;
using Com.Game;
using com.game.module.test;
using Com.Game.Module;
using UnityEngine;
namespace Assets.Scripts.com.game.module.MapView
{
	class MapViewMode : BaseMode<MapViewMode>
	{
        public string IconUrl(int id)
		{
			switch (id)
			{
			case 100017:
				return "icon_mingxiang_1";
			case 100018:
				return "btn_paihangbang_1";
			case 100019:
				return "icon_qh_1";
			case 100020:
				return "icon_bb_1";
			case 100023:
				return "btn_hongbao_1";
			case 100024:
				return "icon_cz_1";
			case 100025:
				return "icon_mrbw_1";
			case 100104:
				return "icon_fb_1";
			case 102013:
				return "btn_jiehun_1";
			case 200003:
				return "icon_dljl_1";
			default:
				return string.Empty;
			}
		}
	}
}
