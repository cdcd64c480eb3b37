/*
 * Holds the player's client-side settings and moves them between memory, local storage and the
 * sound and map systems. The settings cover volumes, hiding other players and chat, render
 * quality, auto-eat, auto-buy, auto-destroy, auto-pick and voice-chat switches. Volumes are not
 * kept here: they pass through SoundMgr as 0–100 integers, and the hide-player flag is pushed to
 * the map as soon as it is set. ReadSystemSettingFromLocal and SaveSystemSettingToLocal form a
 * round trip through LocalVarManager, storing flags as 1/0 and fractions as whole percents;
 * GetSystemSettingFromLocal reloads a few of them straight from PlayerPrefs. SysAutoPickCheck
 * turns the pick flags into a per-item decision, and the request methods send settings and
 * instance queries to the server.
 */
namespace Com.Game.Module.SystemSetting
{
    using com.game.consts;
    using com.game.module.test;
    using com.game.Public.LocalVar;
    using com.game.sound;
    using com.game.vo;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Com.Game.Module.TeamCopy;

    public class SystemSettingMode : BaseMode<SystemSettingMode>
    {
        private bool _criteShake;
        private bool _hidePlayer;
        private bool _hideMainViewChat;
        public static uint GAME_QUALITY_FILTER = 0;
        public static uint GAME_QUALITY_GOOD = 1;
        public static uint GAME_QUALITY_BAD = 2;
        private uint _gameQuality;
        /// <summary>
        /// Held as a fraction between 0 and 1, while storage keeps it as a whole percent; the load
        /// and save methods do the conversion.
        /// </summary>
        private float _autoEatHpPer;
        private float _autoEatMpPer;
        public const uint Auto_BUY_NUMBER = 100;
        public const float Auto_REVIVE_TIME = 5f;
        public const float Auto_REVIVE_MONEY = 50f;
        public uint m_OnhookTime;
        public Proto.RoleOffHookRewardMsg_3_57 m_OnhookReward;
        private bool _showButton;
        /// <summary>
        /// Starts null, so MyMap_instance must be assigned before it is read, or its getter throws
        /// when it sorts.
        /// </summary>
        private List<uint> _MyMap_instance;
        public const int UpdateHookReward = 10;
        public const int UpdateHookTime = 11;
        public const int UPDATE_LINE = 12;
        /// <summary>
        /// DataUpdate is raised with this code from ShowButton; the other update codes are not
        /// raised anywhere in this class.
        /// </summary>
        public const int ShowButtonUpdate = 1;
        /// <summary>
        /// The load and save methods repeat these key strings as literals instead of using the
        /// constants, so a key must be changed in both places or stored values stop matching.
        /// </summary>
        private const string sectionSceneVolumn = "SceneVolumn";
        private const string sectionEffectVolumn = "EffectVolumn";
        private const string sectionHidePlayer = "HidePlayer";
        public const string sectionHideMainViewChat = "HideMainViewChat";
        private const string sectionWorldVoice = "WorldVoice";
        private const string sectionGuildVoice = "GuildVoice";
        private const string sectionTeamVoice = "TeamVoice";
        private const string sectionPrivateVoice = "PrivateVoice";
        private const string sectionGameQuality = "sectionGameQuality";
        private const string autoEatHpPercent = "autoEatHpPercent";
        private const string autoEatMpPercent = "autoEatMpPercent";
        private const string autoBuyHpPercent = "autoBuyHpPercent";
        private const string autoBuyMpPercent = "autoBuyMpPercent";
        private const string autoDestroyWhitePercent = "autoDestroyWhitePercent";
        private const string autoDestroyGreenPercent = "autoDestroyGreenPercent";
        private const string autoDestroyBluePercent = "autoDestroyBluePercent";
        private const string autoDestroyPurplePercent = "autoDestroyPurplePercent";
        private const string autoRevivePercent = "autoRevivePercent";
        private const string autoPickWhitePercent = "autoPickWhitePercent";
        private const string autoPickBluePercent = "autoPickBluePercent";
        private const string autoPickGoldPercent = "autoPickGoldPercent";
        private const string autoPickEatPercent = "autoPickEatPercent";
        private const string autoPickPercent = "autoPickPercent";
        private const string autoPickOtherPercent = "autoPickOtherPercent";
        private const string autoChange = "autoChange";
        /// <summary>
        /// Crit shake, hidden main-view chat and the button start on, but
        /// ReadSystemSettingFromLocal later overwrites HideMainViewChat with its stored value,
        /// which defaults to off.
        /// </summary>
        public SystemSettingMode()
        {
            this._criteShake = true;
            this._hideMainViewChat = true;
            this._showButton = true;
        }

        public bool AutoRevive { get; set; }

        public bool CritShake
        {
            get
            {
                return this._criteShake;
            }
            set
            {
                this._criteShake = value;
            }
        }

        public bool HidePlayerInMap
        {
            get
            {
                // In any of these map kinds the hide flag is ignored and other players stay
                // visible, even when _hidePlayer is true.
                if (com.game.MapParser.Instance.IsPVPMap || com.game.MapParser.Instance.isBraveDuel || com.game.MapParser.Instance.IsGuildPreBattleMap || com.game.MapParser.Instance.IsLuanDou || com.game.MapParser.Instance.IsZiFuFight || com.game.MapParser.Instance.IsCrystal || com.game.MapParser.Instance.IsMarryMap || com.game.MapParser.Instance.IsKingWar || com.game.MapParser.Instance.IsPartyMap || com.game.MapParser.Instance.isContendBoss || Singleton<TeamCopyMode>.Instance.IsTeamCopyMap() || com.game.MapParser.Instance.IsBounty)
                {
                    return false;
                }
                return this._hidePlayer;
            }
        }

        public bool HidePlayer
        {
            get
            {
                return this._hidePlayer;
            }
            set
            {
                this._hidePlayer = value;
                // The check runs after the field is stored, so HidePlayerInMap sees the new value.
                // The map-kind rule still wins: setting true inside a PVP map calls
                // ShowOtherPlayer, not HideOtherPlayer.
                if (this.HidePlayerInMap)
                {
                    com.game.AppMap.Instance.HideOtherPlayer();
                }
                else
                {
                    com.game.AppMap.Instance.ShowOtherPlayer(true);
                }
            }
        }

        public bool Mute
        {
            get
            {
                return SoundMgr.Instance.Mute;
            }
            set
            {
                SoundMgr.Instance.Mute = value;
            }
        }

        public uint SceneVolumn
        {
            get
            {
                // The cast truncates toward zero, so a sound volume of 0.505 reads as 50, not 51.
                return (uint) (SoundMgr.Instance.SceneVolumn * 100f);
            }
            set
            {
                // Maps the 0–100 setting to SoundMgr's fraction, for example 50 becomes 0.5; no
                // clamping is done here.
                SoundMgr.Instance.SceneVolumn = (value / 100f);
            }
        }

        public uint GameQuality
        {
            get
            {
                return this._gameQuality;
            }
            set
            {
                this._gameQuality = value;
            }
        }

        public float AutoEatHpPer
        {
            get
            {
                return this._autoEatHpPer;
            }
            set
            {
                this._autoEatHpPer = value;
            }
        }

        public float AutoEatMpPer
        {
            get
            {
                return this._autoEatMpPer;
            }
            set
            {
                this._autoEatMpPer = value;
            }
        }

        public bool AutoBuyHp { get; set; }

        public bool AutoBuyMp { get; set; }

        public bool sysAutoDestroyWhite { get; set; }

        public bool sysAutoDestroyGreen { get; set; }

        public bool sysAutoDestroyBlue { get; set; }

        public bool sysAutoDestroyPurple { get; set; }

        public bool sysAutoRevive { get; set; }

        public bool sysAutoPickWhite { get; set; }

        public bool sysAutoPickBlue { get; set; }

        public bool sysAutoPickGold { get; set; }

        public bool sysAutoPickEat { get; set; }

        public bool sysAutoPick { get; set; }

        public bool sysAutoPickOther { get; set; }

        public bool WorldVoice { get; set; }

        public bool GuildVoice { get; set; }

        public bool TeamVoice { get; set; }

        public bool PrivateVoice { get; set; }

        public bool sysAutoChange { get; set; }

        /// <summary>
        /// Only chat types 1, 3, 4 and 7 are checked, each against its own voice flag; any other
        /// type, or a matching type whose flag is off, returns false.
        /// </summary>
        public bool IsAutoVoice(byte chatType)
        {
            if ((chatType == 1) && this.WorldVoice)
            {
                return true;
            }
            if ((chatType == 3) && this.GuildVoice)
            {
                return true;
            }
            if ((chatType == 4) && this.TeamVoice)
            {
                return true;
            }
            if ((chatType == 7) && this.PrivateVoice)
            {
                return true;
            }
            return false;
        }

        public uint EffectVolumn
        {
            get
            {
                return (uint) (SoundMgr.Instance.EffectVolumn * 100f);
            }
            set
            {
                SoundMgr.Instance.EffectVolumn = (value / 100f);
            }
        }

        public bool HideMainViewChat
        {
            get
            {
                return this._hideMainViewChat;
            }
            set
            {
                this._hideMainViewChat = value;
            }
        }

        public bool ShowButton
        {
            get
            {
                return this._showButton;
            }
            set
            {
                this._showButton = value;
                // Code 1 is the ShowButtonUpdate value, so listeners of that code learn the button
                // visibility changed.
                base.DataUpdate(1);
            }
        }

        /// <summary>
        /// Decides whether a dropped item is auto-picked. A specific rule that is switched off
        /// (allowed = false) always rejects the item. Otherwise the result also depends on
        /// sysAutoPickOther: with it off, nothing is picked except by a rule that returns true
        /// early.
        /// </summary>
        public bool SysAutoPickCheck(int color, int id, int type)
        {
            bool allowed = true;
            // Equipment is split by color alone: 2 or below follows sysAutoPickWhite, 3 or above
            // follows sysAutoPickBlue. For example, color 4 with sysAutoPickBlue on returns true
            // at once.
            if (GoodsConst.IsEquip((uint) id))
            {
                if (color <= 2)
                {
                    if (this.sysAutoPickWhite)
                    {
                        return true;
                    }
                    allowed = false;
                }
                else if (color >= 3)
                {
                    if (this.sysAutoPickBlue)
                    {
                        return true;
                    }
                    allowed = false;
                }
            }
            else
            {
                // These two item ids are picked up whatever the flags say.
                if ((id == 0xdbba3L) || (id == 0xdbba0L))
                {
                    return true;
                }
                // The type-20 rule and the auto-eat rule are not exclusive. For example, with type
                // 20, sysAutoPick off, an auto-eat id and sysAutoPickEat on, allowed becomes
                // false, then the auto-eat rule still returns true.
                if (type == 20)
                {
                    if (this.sysAutoPick)
                    {
                        return true;
                    }
                    allowed = false;
                }
                if (GoodsConst.IsAutoEatGoodsId((uint) id))
                {
                    if (this.sysAutoPickEat)
                    {
                        return true;
                    }
                    allowed = false;
                }
            }
            // An item that matched no rule keeps allowed true, so sysAutoPickOther alone decides for
            // it.
            if (this.sysAutoPickOther)
            {
                return allowed;
            }
            return false;
        }

        public uint My_instance { get; set; }

        public List<uint> MyMap_instance
        {
            get
            {
                // Sorting happens in place on every read, so the stored list itself is reordered
                // and callers always see ascending order.
                this._MyMap_instance.Sort();
                return this._MyMap_instance;
            }
            set
            {
                this._MyMap_instance = value;
            }
        }

        public int getListNum(uint myInstance)
        {
            // Returns a 1-based position in the sorted list. For list [3, 7, 9] and myInstance 7
            // the result is 2; a value not in the list also gives 1, the same as the first entry.
            int position = 1;
            for (int i = 0; i < this.MyMap_instance.Count; i++)
            {
                if (this.MyMap_instance[i] == myInstance)
                {
                    position = i + 1;
                    break;
                }
            }
            return position;
        }

        public void GetAllSystemSetting()
        {
            // Only sends the request; nothing in this method applies a reply.
            com.game.AppNet.gameNet.send(Proto.Module_11.write_11_1());
        }

        public void ReadSystemSettingFromLocal()
        {
            // Fallbacks apply on first run: scene volume 50, effect volume 70, both hides off, eat
            // thresholds 50 percent.
            int sceneVolume = LocalVarManager.GetInt("SceneVolumn", 50, false);
            int effectVolume = LocalVarManager.GetInt("EffectVolumn", 70, false);
            int hidePlayerValue = LocalVarManager.GetInt("HidePlayer", 0, false);
            int hideChatValue = LocalVarManager.GetInt("HideMainViewChat", 0, false);
            // Quality is the only key here read with the third argument true; the save method
            // writes it the same way, so both sides must keep that argument in step.
            uint quality = (uint) LocalVarManager.GetInt("sectionGameQuality", 0, true);
            int autoEatHpPer = LocalVarManager.GetInt("autoEatHpPercent", 50, false);
            int autoEatMpPer = LocalVarManager.GetInt("autoEatMpPercent", 50, false);
            this.WorldVoice = LocalVarManager.GetBool("WorldVoice", true);
            this.GuildVoice = LocalVarManager.GetBool("GuildVoice", true);
            this.TeamVoice = LocalVarManager.GetBool("TeamVoice", true);
            this.PrivateVoice = LocalVarManager.GetBool("PrivateVoice", true);
            // Volumes are applied through the properties, so they reach SoundMgr at once, and
            // HidePlayer's setter also shows or hides other players on the map.
            this.SceneVolumn = (uint) sceneVolume;
            this.EffectVolumn = (uint) effectVolume;
            this.HidePlayer = (hidePlayerValue == 0) ? false : true;
            this.HideMainViewChat = (hideChatValue == 0) ? false : true;
            // Only FILTER and GOOD survive a load; any other stored number, GAME_QUALITY_BAD
            // included, falls back to FILTER.
            if ((quality != GAME_QUALITY_FILTER) && (quality != GAME_QUALITY_GOOD))
            {
                quality = GAME_QUALITY_FILTER;
            }
            this.GameQuality = quality;
            // Converts the stored percent to a fraction, for example 50 becomes 0.5, undoing the
            // multiply by 100 in the save method.
            this.AutoEatHpPer = (autoEatHpPer * 1f) / 100f;
            this.AutoEatMpPer = (autoEatMpPer * 1f) / 100f;
            // Only a stored 1 counts as on; any other number, including 2 or a negative value,
            // reads as off. Destroy, buy and revive default to off.
            this.sysAutoDestroyWhite = (LocalVarManager.GetInt("autoDestroyWhitePercent", 0, false) == 1) ? true : false;
            this.sysAutoDestroyGreen = (LocalVarManager.GetInt("autoDestroyGreenPercent", 0, false) == 1) ? true : false;
            this.sysAutoDestroyBlue = (LocalVarManager.GetInt("autoDestroyBluePercent", 0, false) == 1) ? true : false;
            this.sysAutoDestroyPurple = (LocalVarManager.GetInt("autoDestroyPurplePercent", 0, false) == 1) ? true : false;
            this.AutoBuyHp = (LocalVarManager.GetInt("autoBuyHpPercent", 0, false) == 1) ? true : false;
            this.AutoBuyMp = (LocalVarManager.GetInt("autoBuyMpPercent", 0, false) == 1) ? true : false;
            this.sysAutoRevive = (LocalVarManager.GetInt("autoRevivePercent", 0, false) == 1) ? true : false;
            // Unlike the destroy and buy flags, pick flags and auto-change default to on when
            // nothing is stored.
            this.sysAutoPickWhite = (LocalVarManager.GetInt("autoPickWhitePercent", 1, false) == 1) ? true : false;
            this.sysAutoPickBlue = (LocalVarManager.GetInt("autoPickBluePercent", 1, false) == 1) ? true : false;
            this.sysAutoPickGold = (LocalVarManager.GetInt("autoPickGoldPercent", 1, false) == 1) ? true : false;
            this.sysAutoPickEat = (LocalVarManager.GetInt("autoPickEatPercent", 1, false) == 1) ? true : false;
            this.sysAutoPick = (LocalVarManager.GetInt("autoPickPercent", 1, false) == 1) ? true : false;
            this.sysAutoPickOther = (LocalVarManager.GetInt("autoPickOtherPercent", 1, false) == 1) ? true : false;
            this.sysAutoChange = (LocalVarManager.GetInt("autoChange", 1, false) == 1) ? true : false;
        }

        public void SaveSystemSettingToLocal()
        {
            LocalVarManager.SetInt("SceneVolumn", (int) this.SceneVolumn, false);
            LocalVarManager.SetInt("EffectVolumn", (int) this.EffectVolumn, false);
            LocalVarManager.SetInt("HidePlayer", this.HidePlayer ? 1 : 0, false);
            LocalVarManager.SetInt("HideMainViewChat", this.HideMainViewChat ? 1 : 0, false);
            LocalVarManager.SetBool("WorldVoice", this.WorldVoice);
            LocalVarManager.SetBool("GuildVoice", this.GuildVoice);
            LocalVarManager.SetBool("TeamVoice", this.TeamVoice);
            LocalVarManager.SetBool("PrivateVoice", this.PrivateVoice);
            LocalVarManager.SetInt("sectionGameQuality", (int) this.GameQuality, true);
            // The fraction goes back to a truncated percent, so 0.5 is written as 50 and a value
            // like 0.555 as 55.
            LocalVarManager.SetInt("autoEatHpPercent", (int) (this._autoEatHpPer * 100f), false);
            LocalVarManager.SetInt("autoEatMpPercent", (int) (this._autoEatMpPer * 100f), false);
            LocalVarManager.SetInt("autoBuyHpPercent", this.AutoBuyHp ? 1 : 0, false);
            LocalVarManager.SetInt("autoBuyMpPercent", this.AutoBuyMp ? 1 : 0, false);
            LocalVarManager.SetInt("autoRevivePercent", this.sysAutoRevive ? 1 : 0, false);
            LocalVarManager.SetInt("autoDestroyWhitePercent", this.sysAutoDestroyWhite ? 1 : 0, false);
            LocalVarManager.SetInt("autoDestroyGreenPercent", this.sysAutoDestroyGreen ? 1 : 0, false);
            LocalVarManager.SetInt("autoDestroyBluePercent", this.sysAutoDestroyBlue ? 1 : 0, false);
            LocalVarManager.SetInt("autoDestroyPurplePercent", this.sysAutoDestroyPurple ? 1 : 0, false);
            LocalVarManager.SetInt("autoChange", this.sysAutoChange ? 1 : 0, false);
            LocalVarManager.SetInt("autoPickWhitePercent", this.sysAutoPickWhite ? 1 : 0, false);
            LocalVarManager.SetInt("autoPickBluePercent", this.sysAutoPickBlue ? 1 : 0, false);
            LocalVarManager.SetInt("autoPickGoldPercent", this.sysAutoPickGold ? 1 : 0, false);
            LocalVarManager.SetInt("autoPickEatPercent", this.sysAutoPickEat ? 1 : 0, false);
            LocalVarManager.SetInt("autoPickPercent", this.sysAutoPick ? 1 : 0, false);
            LocalVarManager.SetInt("autoPickOtherPercent", this.sysAutoPickOther ? 1 : 0, false);
        }

        public void GetSystemSettingFromLocal()
        {
            // Minus one marks a missing key, so an absent volume leaves the current SoundMgr value
            // unchanged instead of setting it to zero.
            int stored = PlayerPrefs.GetInt("SceneVolumn", -1);
            if (stored != -1)
            {
                this.SceneVolumn = (uint) stored;
            }
            stored = PlayerPrefs.GetInt("EffectVolumn", -1);
            if (stored != -1)
            {
                this.EffectVolumn = (uint) stored;
            }
            stored = PlayerPrefs.GetInt("HidePlayer", 0);
            bool hide = stored == 1;
            // Assigning only on change keeps the HidePlayer setter from calling the map show or
            // hide methods again when nothing differs.
            if (hide != this.HidePlayer)
            {
                this.HidePlayer = hide;
            }
            // Here an absent key means hidden chat (default 1), while ReadSystemSettingFromLocal
            // treats an absent key as shown (default 0).
            stored = PlayerPrefs.GetInt("HideMainViewChat", 1);
            bool hideChat = stored == 1;
            if (hideChat != this.HideMainViewChat)
            {
                this.HideMainViewChat = hideChat;
            }
        }

        public void RequestMy_instance()
        {
            com.game.AppNet.gameNet.send(Proto.Module_4.write_4_32());
        }

        public void RequestMyMap_instance(uint instance)
        {
            // Sends the player's current map id together with the given instance.
            com.game.AppNet.gameNet.send(Proto.Module_4.write_4_33(MeVo.instance.mapId, instance));
        }
    }
}
