/*
 * Converts a monument record into a PlayerVo so the player-style display can render it, then
 * adjusts the spawned model. GetPlayerVoByMonumentVO copies the record's fields one by one and
 * fills the model and cloth path from the role base info for the record's job. AddScript lets the
 * base class set up first, then turns the model to direction 7, scales it, turns off its collider
 * and adds the HUD.
 */
namespace com.elrinia.bases.display.character
{
    using com.game;
    using com.game.data;
    using com.game.manager;
    using com.game.module.effect;
    using com.game.module.map;
    using com.game.module.test;
    using com.game.utils;
    using com.game.vo;
    using com.elrinia.bases.display;
    using com.elrinia.bases.display.controler;
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class MonumentDisplay : PlayerDisplay
    {
        protected override string SortingLayer
        {
            get
            {
                return "Monument";
            }
        }

        /// <summary>
        /// Assumes GetSysRoleBaseInfo returns an entry for the monument's job, because Model is
        /// read from it without a null check. Type is fixed at 800 for every monument.
        /// </summary>
        public static PlayerVo GetPlayerVoByMonumentVO(PCustomDataType.PMonument monument)
        {
            PlayerVo vo = new PlayerVo();
            vo.Type = 800;
            vo.job = monument.job;
            SysRoleBaseInfoVo sysRoleBaseInfo = BaseDataMgr.instance.GetSysRoleBaseInfo(vo.job);
            vo.ModelID = sysRoleBaseInfo.Model;
            // For a Model of "10001" this gives "Model/Role/10001/Model/10001.assetbundle".
            vo.ClothUrl = "Model/Role/" + sysRoleBaseInfo.Model + "/Model/" + sysRoleBaseInfo.Model + ".assetbundle";
            vo.WeaponId = monument.weapon;
            vo.WeaponStar = monument.weaponStar;
            vo.fashionId = monument.fashion;
            vo.FashionStar = monument.fashionStar;
            vo.WingId = monument.wing;
            // The wing star comes from wingAwakeLevel, not from a separate star field.
            vo.WingStar = monument.wingAwakeLevel;
            vo.titleList = monument.titleList;
            vo.sex = monument.sex;
            vo.Id = monument.id;
            vo.Name = monument.name;
            vo.Level = monument.level;
            vo.vip = monument.vip;
            vo.fightPoint = monument.fightPoint;
            // A new GuardVo is made each time, and only its guardID is set.
            vo.guardVO = new GuardVo();
            vo.guardVO.guardID = monument.guard;
            vo.loveState = (LoveState) monument.loveState;
            vo.loveId = monument.loveId;
            vo.loveName = monument.loveName;
            vo.guildName = monument.guildName;
            vo.guildPosition = monument.guildPosition;
            vo.stageLevel = monument.stageLevel;
            vo.medalID = monument.medal;
            vo.Refine = monument.suitRefine;
            return vo;
        }

        /// <summary>
        /// base.AddScript runs first, so whatever it wires is in place before the direction, scale
        /// and collider are changed.
        /// </summary>
        protected override void AddScript(GameObject go)
        {
            base.AddScript(go);
            base.ChangeDire(7);
            // Overwrites any earlier local scale with 1.4 on every axis.
            go.transform.localScale = Vector3.one * 1.4f;
            // A disabled collider takes no part in physics or raycasts, so clicks pass through the
            // monument.
            base.BoxCollider.enabled = false;
            // The HUD is set up last, after the scale and direction change.
            PlayerMgr.InitPlayerHud(this);
        }
    }
}
