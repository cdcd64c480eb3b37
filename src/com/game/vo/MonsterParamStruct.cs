using PathologicalGames;
using UnityEngine;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display;
using com.game.module.test;
using com.game.module.map;
using MuGame;
using com.elrinia.bases.display.controler;
using com.game.module.fight.arpg;
using Com.Game.Module.BaseCreatRole;
using Com.Game.Module.BaseCreatRole.Creat;
using com.elrinia.bases.debug;
using Sdk;
using Com.Game.Protocol;
using com.game.Public.Message;
using com.game.Public.Message.Filter;
using com.game.utils;
using com.game.Public.LocalNotification;
using com.framework;
using com.game.module.fight;
using com.game.module.effect;
using Com.Game.Module.Dialog;
using Glaz2d;
using com.game.module.core;
using XLua;

namespace com.game.vo
{
	[Hotfix]
	public class MonsterParamStruct
	{
        public uint MonsterId;
	}
}
