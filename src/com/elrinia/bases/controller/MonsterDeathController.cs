using com.game;
using com.game.insight;
using com.game.Manager;
using com.game.module.fight;
using com.game.module.fight.vo;
using com.game.module.test;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.display.character.state;
using com.elrinia.bases.display.controler;
using com.elrinia.bases.support;
using UnityEngine;
using com.game.module.qualifying;
using com.game.module.map;
using com.oblerix.resdown;
using Game.Event;
using com.game.module.drop;
using com.elrinia.bases.display;
using com.game.Vo;
using com.game.consts;
using com.game.module.effect;
using com.elrinia.bases.loader;
using com.game.data;
using com.game.module.appbridge;

namespace com.elrinia.bases.controller
{
    /// <summary>
    /// The shown code adds no behaviour beyond DeathController.
    /// </summary>
    public class MonsterDeathController : DeathController
    {
		private bool speechPlaying;
        public MonsterDeathController()
        {
        }


    }
}
