/*
 * Specializes DeathController for monsters, adding only a private speechPlaying flag and an empty
 * constructor on top of the inherited behaviour.
 */
using com.game;
using com.game.module.fight;
using com.game.module.test;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.display.controler;
using UnityEngine;
using com.game.module.map;
using com.elrinia.bases.display;
using com.game.consts;
using com.game.module.effect;
using com.game.data;

namespace com.elrinia.bases.controller
{
    public class MonsterDeathController : DeathController
    {
		private bool speechPlaying;
        public MonsterDeathController()
        {
        }


    }
}
