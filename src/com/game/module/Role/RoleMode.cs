using System.Collections.Generic;
using System.IO;
using com.elrinia.bases.display.character;
using com.game;
using com.game.module.login;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// The player's own role: the equipment worn and the state of each body slot, titles, rebirth
    /// (college) level, world level, worship statues, and the last looked-at other player.
    /// Listeners get the mode as sender and one of the codes below.
    /// </summary>
    public class RoleMode : BaseMode<RoleMode>
    {
        public const int CHECK_RED_TIPS = 30;
        public const int FIRST_CHECK_RED_TIPS = 31;
        public const int CLOSE_STRONG_BUTTON = 32;
        public const int WEAPON_LUCKY_UPDATE = 33;

        public readonly int UPDATE_ROLE_ATTR = 1;
        public readonly int UPDATE_FORTUNE = 2;
        public readonly int UPDATE_EQUIP = 3;
        public readonly int PLAYER_UPGRADE_INFO = 4;
        public readonly int UPDATE_ROLE_RELIFE = 5;
        public readonly int UPDATE_OTHER_INFO = 6;
        public readonly int UPDATE_OTHER_EQUIP = 7;
        public readonly int UPDATE_OTHER_INFO_LOVE = 8;
        public readonly int UPDATE_TITLE_LIST = 9;
        public readonly int UPDATE_TITLE = 10;
        public readonly int UPDATE_AVATAR_IMAGE = 11;
        public readonly int UPDATE_AVATAR_DELETE = 12;
        public readonly int Update_AVATAR_UPLOAD = 13;
        public readonly int UPDATE_PK_MODE = 14;
        public readonly int UPDATE_COLLEGE_LV = 19;
        public readonly int UPDATE_WORSHIP = 700;

        /// <summary>
        /// Whether the player may steer the own role (off while a cut scene or a forced move runs).
        /// </summary>
        public static bool AllowControlSelf = true;

        public List<PGoods> equipList = new List<PGoods>();
        public List<PEquipPos> equipPos = new List<PEquipPos>();

        public List<PRoleAttr> otherAttr = new List<PRoleAttr>();
        public List<PGoods> otherList = new List<PGoods>();
        public List<PEquipPos> otherEquipPos = new List<PEquipPos>();
        public List<PRoleAttr> otherAttrLove = new List<PRoleAttr>();
        /// <summary>
        /// True: the next other-role reply opens the other player's screen; false: it is the
        /// partner's look, asked for by the love reward box.
        /// </summary>
        public bool isOpenOtherInfo = true;

        public RoleWorshipInfoMsg_3_62 m_WorshipInfo;
        public List<uint> titleList = new List<uint>();
        public List<PKeyValue> titleTimeInfo = new List<PKeyValue>();
        public ushort CollegeLv;
        public uint WorldLv;
        public uint WorldLvExpAddPercent;

        public void UpdateEquipList(List<PGoods> goodsList)
        {
            foreach (PGoods goods in goodsList)
            {
                equipList.RemoveAll(g => g.id == goods.id);
                if (goods.count > 0)
                {
                    equipList.Add(goods);
                }
            }
            DataUpdate(UPDATE_EQUIP);
        }

        public void DeleteEquip(List<uint> ids)
        {
            equipList.RemoveAll(g => ids.Contains(g.id));
            DataUpdate(UPDATE_EQUIP);
        }

        public void UpdateEquipPos(List<PEquipPos> list)
        {
            foreach (PEquipPos pos in list)
            {
                // Views keep the slot they show (PolishView's curSelectEquipPos), so a known slot
                // takes the new values in place.
                PEquipPos old = GetEquipPos(pos.pos);
                if (old == null)
                {
                    equipPos.Add(pos);
                    continue;
                }
                old.stren = pos.stren;
                old.strenRate = pos.strenRate;
                old.grade = pos.grade;
                old.refine = pos.refine;
                old.refineGrade = pos.refineGrade;
                old.luck = pos.luck;
                old.luckExp = pos.luckExp;
                old.gemList = pos.gemList;
                old.polishAttrs = pos.polishAttrs;
                old.marks = pos.marks;
            }
            DataUpdate(UPDATE_EQUIP);
        }

        /// <summary>
        /// The weapon slot's luck changed; listeners get the new luck as a ushort.
        /// </summary>
        public void UpdateWeaponLuck(byte luck, uint luckExp)
        {
            PEquipPos pos = GetEquipPos(1);
            if (pos != null)
            {
                pos.luck = luck;
                pos.luckExp = luckExp;
            }
            DataUpdateWithParam(WEAPON_LUCKY_UPDATE, (ushort)luck);
        }

        public PEquipPos GetEquipPos(byte pos)
        {
            return equipPos.Find(p => p.pos == pos);
        }

        public PGoods getEquipByPos(uint pos, byte set)
        {
            return equipList.Find(g => g.pos == pos);
        }

        public PGoods getEquipById(uint id)
        {
            return equipList.Find(g => g.id == id);
        }

        public List<PGoods> GetCurEquipSetList(int set = 1)
        {
            return new List<PGoods>(equipList);
        }

        /// <summary>
        /// The worn pieces that are ordinary equipment (those with equip data).
        /// </summary>
        public List<PGoods> getCommonEquipList()
        {
            return equipList.FindAll(g => g.equip != null && g.equip.Count > 0);
        }

        public bool IsNotOnEuiped(uint goodsId)
        {
            return !equipList.Exists(g => g.goodsId == goodsId);
        }

        public PGoods UpdateGoodsExpire(uint id, uint expire)
        {
            PGoods goods = getEquipById(id);
            if (goods != null)
            {
                goods.expire = expire;
            }
            return goods;
        }

        public void UpdateOtherInfo(RoleInfoOtherMsg_3_3 msg)
        {
            if (isOpenOtherInfo)
            {
                otherAttr = msg.role;
                otherList = msg.goodsList;
                otherEquipPos = msg.equipList;
                DataUpdate(UPDATE_OTHER_INFO);
                DataUpdate(UPDATE_OTHER_EQUIP);
            }
            else
            {
                otherAttrLove = msg.role;
                isOpenOtherInfo = true;
                DataUpdate(UPDATE_OTHER_INFO_LOVE);
            }
        }

        public void RequestOtherRoleInfo(ulong roleId)
        {
            AppNet.gameNet.send(Module_3.write_3_3(roleId));
        }

        public void UpdateCollegeLv(ushort collegeLvl)
        {
            CollegeLv = collegeLvl;
            DataUpdate(UPDATE_COLLEGE_LV);
        }

        public void UpdateWorshipInfo(RoleWorshipInfoMsg_3_62 msg)
        {
            m_WorshipInfo = msg;
            // In the main city the monuments stand as statues (each on its type's spot); a tap on one
            // opens Worship on its side.
            if (MapControl.isCityMap)
            {
                foreach (MonumentDisplay statue in AppMap.Instance.MonumentList.ToArray())
                {
                    AppMap.Instance.remove(statue);
                }
                Singleton<MapMode>.Instance.m_Worship = new Dictionary<ulong, int>();
                foreach (PMonument monument in msg.monumentList)
                {
                    Singleton<MapMode>.Instance.m_Worship[monument.id] = monument.type;
                    DisplayCreater.CreateMonumentDisplay(monument);
                }
            }
            DataUpdate(UPDATE_WORSHIP);
        }

        /// <summary>
        /// Asks to be revived; type: 1 in place, 4 when the countdown ran out.
        /// </summary>
        public void ReLife(byte type = 1)
        {
            AppNet.gameNet.send(Module_3.write_3_20(type));
        }

        /// <summary>
        /// Exp after the world-level bonus: a role below the world level (past level 30) gets
        /// WorldLvExpAddPercent (in hundredths of a percent) more.
        /// </summary>
        public uint GetWorldExpAdd(uint exp)
        {
            if (MeVo.instance.Level > 30 && MeVo.instance.Level < WorldLv)
            {
                return (uint)(exp * (10000uL + WorldLvExpAddPercent) / 10000uL);
            }
            return exp;
        }

        public string GetPlayerHeadSpriteName(int job)
        {
            return "head_" + job;
        }

        /// <summary>
        /// The custom icon to show, or empty when the role uses the portrait of its class ("", "1", "2").
        /// </summary>
        public string HeadIconCheck(string customIcon)
        {
            if (string.IsNullOrEmpty(customIcon) || customIcon == "1" || customIcon == "2")
            {
                return string.Empty;
            }
            return customIcon;
        }

        public string GetAvatarImageFilePath(string fileName)
        {
            return Application.persistentDataPath + "/avatar/" + fileName;
        }

        public string GetServerName(int serverId)
        {
            ServerInfo info = Singleton<SelectServerMode>.Instance.GetServerInfoByServerId(serverId);
            return info != null ? info.Name : serverId.ToString();
        }

        public string GetServerIndex(uint serverId)
        {
            ServerInfo info = Singleton<SelectServerMode>.Instance.GetServerInfoByServerId((int)serverId);
            return info != null ? info.ShowId.ToString() : serverId.ToString();
        }

        public void UpdateTitleList(List<uint> list, List<PKeyValue> timeInfo)
        {
            titleList = list;
            titleTimeInfo = timeInfo;
            DataUpdate(UPDATE_TITLE_LIST);
        }

        public void RequestTitleList()
        {
            AppNet.gameNet.send(Module_42.write_42_1());
        }

        public void PutOnTitle(uint titleId)
        {
            AppNet.gameNet.send(Module_42.write_42_2(titleId));
        }

        public void PutOffTitle(uint titleId)
        {
            AppNet.gameNet.send(Module_42.write_42_3(titleId));
        }

        public void RequestConsumeDiam()
        {
            AppNet.gameNet.send(Module_3.write_3_50());
        }

        public void SetPKMode(byte mode)
        {
            MeVo.instance.pkMode = mode;
            AppNet.gameNet.send(Module_3.write_3_14(mode));
        }

        public void SyncMpChange()
        {
            AppNet.gameNet.send(Module_3.write_3_15(MeVo.instance.CurMp));
        }

        public void SendStatuChange()
        {
            AppNet.gameNet.send(Module_3.write_3_16());
        }

        /// <summary>
        /// Whether the account still has to be bound (channel brate_zo_tw); no binding SDK is
        /// present, so never.
        /// </summary>
        public bool TwCheckNeedBind()
        {
            return false;
        }

        public void TwBindUser(string tips)
        {
        }
    }
}
