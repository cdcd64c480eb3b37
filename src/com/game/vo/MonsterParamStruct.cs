/*
 * Wraps a single monster id as a parameter object; it is a class, so instances are passed by
 * reference despite the Struct name.
 */
using UnityEngine;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display;
using com.game.module.test;
using com.game.module.map;
using com.elrinia.bases.display.controler;
using com.game.module.fight.arpg;
using com.elrinia.bases.debug;
using com.game.Public.Message;
using com.game.utils;
using com.game.module.fight;
using com.game.module.effect;
using XLua;

namespace com.game.vo
{
	[Hotfix]
	public class MonsterParamStruct
	{
        public uint MonsterId;
	}
}
