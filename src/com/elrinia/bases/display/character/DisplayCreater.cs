/*
 * Builds scene display objects for the game's entity kinds from their data objects. Each Create
 * method stamps an entity type on the vo and fills in the model (ClothUrl) and material (Mapping)
 * asset bundle paths from config tables. It then hands the vo to a new display through SetVo and,
 * in most cases, registers that display with AppMap.Instance. The URL helpers at the top map equip
 * or wardrobe ids to weapon, wing and relic bundle paths. A second group rewrites a PlayerVo's
 * look for transformations: SetMeVoChange applies an NPC look, SetPetChangeVo a pet look,
 * SetMeVoNoChange restores the Org* values, and CheckChangeCard chooses among them from buffs and
 * scene type. These only edit vo fields, and CheckChangeCard's return value tells the caller
 * whether to redraw.
 */
using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.elrinia.bases.display;
using com.game;
using UnityEngine;
using com.elrinia.bases.display.vo;
using com.game.module.hud;
using com.elrinia.bases.display.effect;
using com.game.utils;
using com.game.consts;
using com.game.module.map;
using Assets.Scripts.com.game.utils.Tile;
using Com.Game.Module.Role;
using Com.Game.Module.Build;
using com.game.module.test;
using Com.Game.Module.Buff;
using XLua;

namespace com.elrinia.bases.display.character
{
    /// <summary>
    /// Stateless factory apart from the static DropID counter, so every member is static and can be
    /// called from anywhere, including Lua through the delegate types below.
    /// </summary>
    class DisplayCreater
    {

        /// <summary>
        /// CSharpCallLua lets XLua adapt a Lua function to this delegate type, so Lua code can
        /// receive the loaded object; the optional RoleDisplay is only filled when the model was
        /// built through RoleDisplay.CreateRole.
        /// </summary>
        [CSharpCallLua]
        public delegate void FightAssetFinish(GameObject obj, RoleDisplay rolemodel = null);
        [CSharpCallLua]
        public delegate void MaidAssetFinish(GameObject obj, RoleDisplay rolemodel = null);
        [CSharpCallLua]
        public delegate void SpiritAssetFinish(GameObject obj, RoleDisplay rolemodel = null);
        /// <summary>
        /// Source of ids for drop displays; CreateDrop post-increments it, so the first drop gets
        /// 1000, the next 1001, and ids are never reused while the process runs.
        /// </summary>
        private static ulong DropID = 1000;
        /// <summary>
        /// 获取翅膀资源Url
        /// </summary>
        /// <param name="wingId"></param>
        /// <returns></returns>
        public static string getWingModelUrl(uint wingId)
        {
            // Wing ids come from either the equip table or the wardrobe table, and GoodsConst
            // decides which one to read; both give the same folder layout built from resource_id,
            // e.g. resource_id 3001 gives "Model/wing/3001/Model/3001.assetbundle".
            if (GoodsConst.IsEquip(wingId))
            {
                SysEquipVo wVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(wingId);
                if (wVo != null)
                {
                    return "Model/wing/" + wVo.resource_id + "/Model/" + wVo.resource_id + ".assetbundle";
                }
            }
            else if (GoodsConst.IsWardrobe(wingId))
            {
                SysWardrobeVo sWardrobeVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wingId);
                if (sWardrobeVo != null)
                {

                    return "Model/wing/" + sWardrobeVo.resource_id + "/Model/" + sWardrobeVo.resource_id + ".assetbundle";
                }
            }
            // Reached for an id in neither table or with no row, so callers must treat an empty
            // string as no wing.
            return string.Empty;
        }
        /// <summary>
        /// 获取翅膀Mapping
        /// </summary>
        /// <param name="wingId"></param>
        /// <returns></returns>
        public static string getWingMappingUrl(uint wingId)
        {
            if (GoodsConst.IsEquip(wingId))
            {
                SysEquipVo wVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(wingId);
                if (wVo != null)
                {
                    // The material bundle sits under the resource folder but is named by print,
                    // not resource_id, so one wing model can carry several textures.
                    return "Model/wing/" + wVo.resource_id + "/FBX/Materials/" + wVo.print + ".assetbundle";
                }
            }
            else if (GoodsConst.IsWardrobe(wingId))
            {
                SysWardrobeVo sWardrobeVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wingId);
                if (sWardrobeVo != null)
                {
                    return "Model/wing/" + sWardrobeVo.resource_id + "/FBX/Materials/" + sWardrobeVo.print + ".assetbundle";
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// 祭器模型地址
        /// </summary>
        /// <param name="modelId"></param>
        /// <returns></returns>
        public static string GetRelicUrl(uint modelId)
        {
            // Relic models share the Model/Weapon folder with ordinary weapons and use the model
            // id directly, with no table lookup.
            return "Model/Weapon/" + modelId + ".assetbundle";
        }

        /// <summary>
        /// 祭器特效
        /// </summary>
        /// <param name="modelId"></param>
        /// <returns></returns>
        public static string GetRelicEffectUrl(uint modelId)
        {
            return "Effect/Weapon/" + modelId + ".assetbundle";
        }

        /// <summary>
        /// 获取武器Url
        /// </summary>
        /// <param name="weaponId"></param>
        /// <returns></returns>
        public static string getWeaponUrl(uint weaponId, byte job)
        {
            // Same equip/wardrobe split as the wing helpers, but the bundle name is just
            // resource_id with no subfolder.
            if (GoodsConst.IsEquip(weaponId))
            {
                SysEquipVo weaponVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(weaponId);
                if (weaponVo != null)
                {
                    return "Model/Weapon/" + weaponVo.resource_id + ".assetbundle";
                }
            }
            else if (GoodsConst.IsWardrobe(weaponId))
            {
                SysWardrobeVo weaponVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(weaponId);
                if (weaponVo != null)
                {
                    return "Model/Weapon/" + weaponVo.resource_id + ".assetbundle";
                }
            }
            // Fallback when the id is in neither table or has no row: job is a byte printed in
            // decimal before "0001", so job 2 gives "Model/Weapon/20001.assetbundle", a default
            // weapon per job.
            return "Model/Weapon/" + job + "0001.assetbundle";
        }
        /// <summary>
        /// 武器特效地址 
        /// </summary>
        /// <param name="weaponId"></param>
        /// <returns></returns>
        public static string getWeaponEffectUrl(uint weaponId)
        {
            if (GoodsConst.IsEquip(weaponId))
            {
                SysEquipVo weaponVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(weaponId);
                // On equip rows skin_effect is text and needs at least two characters to count; on
                // wardrobe rows it is numeric and must be above zero.
                if (weaponVo != null && weaponVo.skin_effect.Length > 1)
                {
                    return "Effect/Weapon/" + weaponVo.skin_effect + ".assetbundle";
                }
            }
            else if (GoodsConst.IsWardrobe(weaponId))
            {
                SysWardrobeVo weaponVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(weaponId);
                if (weaponVo != null && weaponVo.skin_effect > 0)
                {
                    return "Effect/Weapon/" + weaponVo.skin_effect + ".assetbundle";
                }
            }
            // Returns null, not an empty string as the wing helpers do, when there is no effect to
            // show.
            return null;
        }
        /// <summary>
        /// 时装神兵强化特效
        /// </summary>
        /// <returns>The fashion stren effect identifier.</returns>
        /// <param name="weaponId">Weapon identifier.</param>
        /// <param name="star">Star.</param>
        public static string getFashionStrenEffectId(uint weaponId, byte star)
        {
            return string.Empty;
        }
        /// <summary>
        /// 获取翅膀天赋特效
        /// </summary>
        /// <returns>The wing awaken effect identifier.</returns>
        /// <param name="wingId">Wing identifier.</param>
        /// <param name="star">Star.</param>
        public static bool getWingAwakenEffectId(uint wingId, byte star = 1)
        {
            return false;
        }
        /// <summary>
        /// 创建人物主角
        /// </summary>
        /// <param name="vo">Vo.</param>
        public static void CreateMe(MeVo vo)
        {
            // A null vo is ignored, so no main character display is made.
            if (vo == null)
            {
                return;
            }
            vo.Type = EntityType.EntityType_Me;
            MeDisplay display = new MeDisplay();
            // AppMap.Instance.me is set before SetVo, so code reached during SetVo can already
            // find the main character through it.
            AppMap.Instance.me = display;
            display.SetVo(vo);
            AppMap.Instance.AddDisplay(display);
            // DontDestroyOnLoad keeps the main character's root object alive across Unity scene
            // loads; it runs after SetVo, which is when GoBase is read.
            UnityEngine.Object.DontDestroyOnLoad(display.GoBase);
            display.SetEffectRun();
        }
        /// <summary>
        /// 设置主角主角变身
        /// </summary>
        /// <param name="vo">Vo.</param>
        public static void InitMeVoChange(MeVo vo)
        {
            // ModelID is reset to the role's base model each time, and the later branches build on
            // that value.
            vo.ModelID = vo.SysRoleBaseInfo.Model;
            // A body change with trigger type 0 is kept and reapplied as an NPC look with the
            // stored ChangeId; any other change is dropped, and the buffs decide again.
            if (vo.ChangedBody && vo.ChangedTriggerType == 0)
            {
                SetMeVoChange(vo, vo.ChangeId);
            }
            else
            {
                if (vo.ChangedBody)
                {
                    // ChangedBody is cleared first so CheckChangeCard treats the character as
                    // untransformed and, in scenes without transforms, restores the normal look.
                    vo.ChangedBody = false;
                }
                if (vo.BuffList != null)
                {
                    CheckChangeCard(vo, vo.BuffList);
                    // The BuffList is used once and then dropped, so later calls read the live
                    // vo.Buffer through the other overload.
                    vo.BuffList = null;
                }
                else
                {
                    CheckChangeCard(vo);
                }
            }
        }
        /// <summary>
        /// 设置人物变身vo
        /// </summary>
        /// <param name="vo"></param>
        /// <param name="changeId"></param>
        public static void SetMeVoChange(PlayerVo vo, uint changeId, Action<BaseDisplay> callback = null)
        {
            // Only vo fields are set here; nothing is redrawn, so the caller must rebuild or
            // reload the display to show the change.
            vo.ChangedBody = true;
            vo.ChangeId = changeId;
            vo.ChangeAttackRadio = 1;
            SysNpcVo npc = BaseDataMgr.instance.GetNpcVoById(vo.ChangeId);
            if (npc != null && npc.is_job)
            {
                // For job NPCs the table ids are per job: a positive base id is offset by
                // MeVo.instance.job - 1, so base 5000 with job 3 gives 5002; a result of 0 falls
                // back to the Org value.
                uint _fasion = (uint)(npc.change[0] > 0 ? npc.change[0] + MeVo.instance.job - 1 : npc.change[0]);
                vo.fashionId = (_fasion > 0 ? _fasion : vo.OrgFashionId);
                uint _wig = (uint)(npc.change[1] > 0 ? npc.change[1] + MeVo.instance.job - 1 : npc.change[1]);
                vo.WingId = (_wig > 0 ? _wig : vo.OrgWingId);
                uint _weapon = (uint)(npc.change[2] > 0 ? npc.change[2] + MeVo.instance.job - 1 : npc.change[2]);
                // The weapon only changes when the NPC gives one; otherwise the current WeaponId
                // stays, unlike fashion and wing, which fall back to Org values.
                if (_weapon != 0)
                {
                    vo.WeaponId = _weapon;
                }
                vo.MountId = (uint)npc.change[3];
                vo.MountGrade = (byte)npc.change[4];
            }
            else if (npc != null)
            {
                // Non-job NPCs swap the whole body for the NPC model, so mount and wing are
                // cleared to keep them off the transformed model.
                vo.ClothUrl = UrlUtils.npcModeUrl(vo.ModelID, npc.model_url);
                vo.Mapping = UrlUtils.npcMappingUrl(vo.ModelID, npc.print, npc.model_url);
                vo.MountId = 0;
                vo.WingId = 0;
            }
            // ChangedTargetType is 0 for NPCs whose model_url is 2 and 2 for all others, including
            // when no NPC row is found; SetPetChangeVo uses 1.
            if (npc != null && npc.model_url == 2)
            {
                vo.ChangedTargetType = 0;
            }
            else
            {
                vo.ChangedTargetType = 2;
            }
            // An existing ModelLoadCallBack is only replaced when a new callback is given.
            if (callback != null)
            {
                vo.ModelLoadCallBack = callback;
            }
        }
        /// <summary>
        /// Undoes any transformation by going back to the base role model and the Org* fashion,
        /// wing, weapon and mount values saved on the vo.
        /// </summary>
        public static void SetMeVoNoChange(PlayerVo vo, Action<BaseDisplay> callback = null)
        {
            vo.ChangedBody = false;
            vo.ChangeAttackRadio = 1;
            vo.ModelID = vo.SysRoleBaseInfo.Model;
            vo.ClothUrl = "Model/Role/" + vo.SysRoleBaseInfo.Model + "/Model/" + vo.SysRoleBaseInfo.Model + ".assetbundle";
            // Only the local player has equip data in RoleMode, so FashionStar is read from equip
            // slot 11's stren for it alone and set to 0 when that slot is empty; other players
            // keep their FashionStar.
            if (vo == MeVo.instance)
            {
                PCustomDataType.PEquipPos fashionPos = Singleton<RoleMode>.Instance.GetEquipPos(11);
                vo.FashionStar = 0;
                if (fashionPos != null)
                {
                    vo.FashionStar = (byte)fashionPos.stren;
                }
            }
            vo.fashionId = vo.OrgFashionId;
            vo.WingId = vo.OrgWingId;
            vo.WeaponId = vo.OrgWeaponId;
            vo.MountId = vo.OrgMountId;
            vo.MountGrade = vo.OrgMountGrade;
            if (callback != null)
            {
                vo.ModelLoadCallBack = callback;
            }
        }
        /// <summary>
        /// Makes the vo look like the pet from the trump table; petData is dereferenced at once, so
        /// trumpId must exist in that table.
        /// </summary>
        public static void SetPetChangeVo(PlayerVo vo, uint trumpId)
        {
            SysTrumpVo petData = BaseDataMgr.instance.GetSysTrump(trumpId);
            vo.ChangedTargetType = 1;
            vo.ChangeId = trumpId;
            // Pet bundles use the Monster layout: a fixed BIP model file in the model folder and a
            // material named by trump_res.
            vo.ClothUrl = "Model/Monster/" + petData.model + "/Model/BIP.assetbundle";
            vo.Mapping = "Model/Monster/" + petData.model + "/FBX/Materials/" + petData.trump_res + ".assetbundle";
        }

        /// <summary>
        /// 提供给HotfixMgr调用
        /// </summary>
        /// <param name="vo"></param>
        /// <param name="callback"></param>
        /// <returns>返回False则需要重新计算人物形象</returns>
        public static bool CheckChangeCard(PlayerVo vo, Action<BaseDisplay> callback = null)
        {
            // Copies the ids out of vo.Buffer so the list overload can search them the same way as
            // a buff list given by the server.
            List<uint> buffList = new List<uint>();
            foreach (var item in vo.Buffer)
            {
                buffList.Add(item.id);
            }
            return CheckChangeCard(vo, buffList, callback);
        }
        /// <summary>
        /// 按buff状态改变人物形象
        /// </summary>
        /// <param name="vo">Vo.</param>
        /// <param name="buffList">玩家的所有state.</param>
        /// <returns>返回False则需要重新计算人物形象</returns>
        public static bool CheckChangeCard(PlayerVo vo, List<uint> buffList, Action<BaseDisplay> callback = null)
        {
            // Transform buffs only apply in NormalScene and FameArena maps; elsewhere, or with no
            // map loaded, an untransformed character is reset to its normal look and the method
            // reports no redraw.
            if (MapParser.Instance.MapVo == null || (MapParser.Instance.MapVo.type != (int)SceneType.NormalScene && MapParser.Instance.MapVo.type != (int)SceneType.FameArena))
            {
                if (!vo.ChangedBody)
                {
                    SetMeVoNoChange(vo, callback);
                }
                return false;
            }
            // Only buffs whose level-1 config has type 31 change the body; if none match, Find
            // returns 0, and 0 is passed on as the buff id.
            uint changeBuffId = buffList.Find((o) =>
            {
                SysBuffVo sysBuff = BaseDataMgr.instance.GetSysBuffVo(o, 1);
                if (sysBuff == null)
                    return false;
                return sysBuff.type == 31;
            });
            return CheckChangeCard(vo, changeBuffId, callback);
        }
        public static bool CheckChangeCard(PlayerVo vo, uint buffId, Action<BaseDisplay> callback)
        {
            // Never changed below, so the comparison in the second branch reduces to
            // orgChangeBody.
            bool needRecalc = true;
            SysBuffVo sysBuff = BaseDataMgr.instance.GetSysBuffVo(buffId, 1);
            bool orgChangeBody = vo.ChangedBody;
            bool needReDisplay = false;
            if (sysBuff != null)
            {
                uint orgChangeId = vo.ChangeId;
                // The buff's first value is the trump id to turn into; needReDisplay is true when
                // the character was not transformed before or becomes a different pet, e.g. pet 5
                // to pet 5 gives false, and pet 5 to pet 7 gives true.
                SetPetChangeVo(vo, (uint)sysBuff.valueArray[0]);
                vo.ChangedBody = true;
                vo.ChangedTriggerType = ChangeTriggerType.State; //状态触发
                needReDisplay = !orgChangeBody || orgChangeId != vo.ChangeId;
            }
            else if (sysBuff == null && vo.ChangedTriggerType == ChangeTriggerType.State)
            {
                SetMeVoNoChange(vo, callback);
                vo.ChangedBody = false;
                needReDisplay = orgChangeBody == needRecalc;
            }
            else if (sysBuff == null && !vo.ChangedBody)
            {
                SetMeVoNoChange(vo, callback);
            }
            return needReDisplay;
        }
        /// <summary>
        /// 创建角色
        /// </summary>
        /// <returns>The player.</returns>
        /// <param name="vo">Vo.</param>
        public static PlayerDisplay CreatePlayer(PlayerVo vo)
        {
            if (vo == null)
            {
                return null;
            }
            // The type is set before SetVo so the display sees a player vo.
            vo.Type = EntityType.EntityType_Player;
            PlayerDisplay display = new PlayerDisplay();
            vo.ModelID = vo.SysRoleBaseInfo.Model;
            // A transformed player keeps the ClothUrl set by the change methods; only an
            // untransformed one gets the base role model path.
            if (!vo.ChangedBody)
            {
                vo.ClothUrl = "Model/Role/" + vo.SysRoleBaseInfo.Model + "/Model/" + vo.SysRoleBaseInfo.Model + ".assetbundle";
                vo.fashionId = vo.fashionId;
            }
            // The spawn point is adjusted before SetVo so the display starts at the corrected X/Y.
            checkAndChangePlayerPos(display, vo);
            display.SetVo(vo);
            AppMap.Instance.AddDisplay(display);
            if (vo.IsFollowLove)
            {//送情缘
                // Players flagged IsFollowLove get a FollowLovePlayer component on their root
                // object, linked back to this display.
                FollowLovePlayer flp = display.GoBase.AddMissingComponent<FollowLovePlayer>();
                flp.player = display;
            }
            display.CheckWeaponVisible();
            return display;
        }
        /// <summary>
        /// 创建盟雕
        /// </summary>
        /// <param name="monument"></param>
        /// <returns></returns>
        public static MonumentDisplay CreateMonumentDisplay(PCustomDataType.PMonument monument)
        {
            // Monuments reuse the player model, built from the monument data, and get fixed map
            // positions by type.
            PlayerVo vo = MonumentDisplay.GetPlayerVoByMonumentVO(monument);
            int x = 0, y = 0;
            // Types 1 and 2 have fixed coordinates and a single title each; any other type lands
            // at x = y = 0, i.e. (0 + 0.5) * 0.62225395 = 0.311126975 on both axes.
            if (monument.type == 1)
            {
                vo.X = 47.8f;
                vo.Y = 72.7f;
                vo.titleList = new List<uint>() { 20301 };
            }
            else if (monument.type == 2)
            {
                vo.X = 54.4f;
                vo.Y = 72.9f;
                vo.titleList = new List<uint>() { 60012 };
            }
            else
            {
                vo.X = (x + 0.5f) * 0.62225395f;
                vo.Y = (y + 0.5f) * 0.62225395f;
            }
            // Hp and CurHp are both set to 100 so the static statue shows as full health.
            vo.Hp = vo.CurHp = 100;
            vo.Type = (int)Com.Game.Module.Scene.DisplayType.Monument_Type;
            MonumentDisplay display = new MonumentDisplay();
            vo.ModelID = vo.SysRoleBaseInfo.Model;
            vo.ClothUrl = "Model/Role/" + vo.SysRoleBaseInfo.Model + "/Model/" + vo.SysRoleBaseInfo.Model + ".assetbundle";
            vo.fashionId = vo.fashionId;
            display.SetVo(vo);
            AppMap.Instance.AddDisplay(display);
            return display;
        }
        /// <summary>
        /// 创建神殿守护者
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static GuildTemperanceDisplay CreateGuildTemperanceDisplay(uint level)
        {
            // The old guardian is disposed and the reference is cleared before a new guardian is
            // made.
            if(AppMap.Instance.GuildTemperance != null)
            {
                AppMap.Instance.GuildTemperance.Dispose();
                AppMap.Instance.GuildTemperance = null;
            }
            // Only one guardian is kept in AppMap.Instance.GuildTemperance; the new one is built
            // from the level and placed at a fixed spot.
            PlayerVo vo = GuildTemperanceDisplay.GetPlayerVo(level);
            vo.X = 12.507305f;
            vo.Y = 18.574282f;
            vo.Hp = vo.CurHp = 100;
            vo.Type = (int)Com.Game.Module.Scene.DisplayType.GuildTemperance_Type;
            GuildTemperanceDisplay display = new GuildTemperanceDisplay();
            display.SetVo(vo);
            AppMap.Instance.AddDisplay(display);
            return display;
        }
        /// <summary>
        /// 随从
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        public static FollowDisplay CreateFollow(PlayerVo vo)
        {
            if (vo == null)
            {
                return null;
            }
            vo.Type = EntityType.EntityType_Follow;
            FollowDisplay display = new FollowDisplay();
            // Follower bundles always use the role's base model; the material defaults to the
            // model id plus "01", e.g. "1001" gives ".../FBX/Materials/100101.assetbundle", unless
            // the caller already set Mapping.
            vo.ModelID = vo.SysRoleBaseInfo.Model;
            vo.ClothUrl = "Model/Role/" + vo.SysRoleBaseInfo.Model + "/Model/" + vo.SysRoleBaseInfo.Model + ".assetbundle";
            if (vo.Mapping == null)
            {
                vo.Mapping = "Model/Role/" + vo.SysRoleBaseInfo.Model + "/FBX/Materials/" + vo.SysRoleBaseInfo.Model + "01.assetbundle";
            }
            display.SetVo(vo);
            AppMap.Instance.AddDisplay(display);
            return display;
        }
        /// <summary>
        /// 灵宠
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        public static PetDisplay CreatePet(DisplayVo vo)
        {
            // The vo must be a TrumpVo at runtime; the casts below throw InvalidCastException for
            // any other DisplayVo.
            PetDisplay display = new PetDisplay();
            vo.Type = EntityType.EntityType_Pet;
            // Pets are given JobConstants.Tian as their job regardless of the owner.
            vo.job = (int)JobConstants.Tian;
            vo.ModelID = ((TrumpVo)vo).SysTrump.model.ToString();
            vo.ClothUrl = "Model/Monster/" + vo.ModelID + "/Model/BIP.assetbundle";
            vo.Mapping = "Model/Monster/" + vo.ModelID + "/FBX/Materials/" + ((TrumpVo)vo).SysTrump.trump_res + ".assetbundle";
            display.SetVo(vo);
            AppMap.Instance.AddDisplay(display);
            return display;
        }
        /// <summary>
        /// 神兽
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        public static ShouHuDisplay CreateShouHu(ShouHuVo vo, bool AddScene = true)
        {
            // Model and material come from the vo's equipVo resource_id and print, in the Monster
            // bundle layout.
            ShouHuDisplay display = new ShouHuDisplay();
            vo.Type = EntityType.EntityType_ShouHu;
            vo.ModelID = vo.equipVo.resource_id.ToString();
            vo.ClothUrl = "Model/Monster/" + vo.ModelID.ToString() + "/Model/BIP.assetbundle";
            vo.Mapping = "Model/Monster/" + vo.ModelID + "/FBX/Materials/" + vo.equipVo.print + ".assetbundle";
            display.SetVo(vo);
            // With AddScene false the display is not registered with the map, so the caller owns
            // it and must dispose it.
            if (AddScene)
            {
                AppMap.Instance.AddDisplay(display);
            }
            return display;
        }
        /// <summary>
        /// 基本类型 这个类型的显示对象主要会用来创建一些dummy显示（之前没有模型加载失败的时候会使用特效替代）
        /// </summary>
        public static BaseDisplay CreateBaseDisplay(int model, Action<BaseDisplay> call, bool fast)
        {
            // Never registered with AppMap, so the caller must place and dispose the display; the
            // callback on the vo is how the caller learns the model is ready.
            BaseDisplay display = new BaseDisplay();
            DisplayVo vo = new DisplayVo();
            vo.isFast = fast;
            vo.ModelID = model.ToString();
            vo.ModelLoadCallBack = call;
            vo.ClothUrl = "Model/Monster/" + model + "/Model/BIP.assetbundle";
            // Default material is the model id plus "00", e.g. model 3001 gives
            // "Model/Monster/3001/FBX/Materials/300100.assetbundle".
            vo.Mapping = "Model/Monster/" + model + "/FBX/Materials/" + model + "00.assetbundle";
            display.SetVo(vo);
            return display;
        }
        /// <summary>
        /// 守护
        /// </summary>
        /// <param name="vo">Vo.</param>
        /// <param name="AddScene">If set to <c>true</c> add scene.</param>
        public static GuardDisplay CreateGuard(GuardVo vo, bool AddScene = true)
        {
            GuardDisplay display = new GuardDisplay();
            vo.Type = EntityType.EntityType_Guard;
            vo.job = (int)JobConstants.Di;
            // Only the model bundle is set; no Mapping is assigned, so any material is left to
            // GuardDisplay.
            vo.ModelID = vo.SysSpiritvo.model.ToString();
            vo.ClothUrl = "Model/Monster/" + vo.ModelID.ToString() + "/Model/BIP.assetbundle";
            // A guard kept out of the scene is flagged isFast, the same flag CreateBaseDisplay
            // exposes as its fast argument.
            if (!AddScene)
            {
                vo.isFast = true;
            }
            display.SetVo(vo);
            if (AddScene)
            {
                AppMap.Instance.AddDisplay(display);
            }
            return display;
        }
        public static MaidDisplay CreateMaid(MaidVo vo, bool AddScene = true)
        {
            MaidDisplay display = new MaidDisplay();
            vo.Type = EntityType.EntityType_Maid;
            vo.job = (int)JobConstants.DaiLinBu;
            // The maid system row is looked up by maidId and used both for the route and for the
            // name label, so it must exist.
            SysMaidSystemVo vo2 = BaseDataMgr.instance.GetDataById<SysMaidSystemVo>((uint)vo.maidId);
            vo.ModelID = vo.SysMaidvo.model.ToString();
            // Route 1 uses the Monster bundle layout, and every other route uses the Role layout;
            // CreateMaidObj instead tests for route 2 to pick Role.
            if (vo2.route == 1)
            {
                vo.ClothUrl = "Model/Monster/" + vo.ModelID + "/Model/BIP.assetbundle";
                vo.Mapping = "Model/Monster/" + vo.ModelID + "/FBX/Materials/" + vo.SysMaidvo.res + ".assetbundle";
            }
            else
            {
                vo.ClothUrl = "Model/Role/" + vo.ModelID + "/Model/" + vo.ModelID + ".assetbundle";
                vo.Mapping = "Model/Role/" + vo.ModelID + "/FBX/Materials/" + vo.SysMaidvo.res + ".assetbundle";
            }
            display.SetVo(vo);
            if (AddScene)
            {
                AppMap.Instance.AddDisplay(display);
            }
            // Label text is the maid's name in one colour tag and, on a smaller line, the master's
            // name in brackets in another colour tag.
            string content =
                string.Format("[c400e1]{0}[-]", vo2.name) + "\n"
                + "[sub]" + string.Format("[00d124]{0}[-]", ("[" + vo.MasterVo.Name + "]")) + "[/sub]";
            // The HUD name label is added even when AddScene is false; it follows display.GoBase,
            // so GoBase must exist once SetVo returns, and the label object is kept in GoName.
            var go = HudView.Instance.AddItem(content, display.GoBase.transform, HudView.Type.Pet, 18);
            display.GoName = go;
            return display;
        }

        /// <summary>
        /// Same model setup as CreateMaid without the HUD name label, for showing a maid model
        /// alone.
        /// </summary>
        public static MaidDisplay CreatMaidMode(MaidVo vo, bool addScene = true)
        {
            MaidDisplay display = new MaidDisplay();
            vo.Type = EntityType.EntityType_Maid;
            vo.job = (int)JobConstants.DaiLinBu;
            vo.ModelID = vo.SysMaidvo.model.ToString();
            var data = BaseDataMgr.instance.GetDataById<SysMaidSystemVo>((uint)vo.maidId);
            if (data.route == 1)
            {
                vo.ClothUrl = "Model/Monster/" + vo.ModelID + "/Model/BIP.assetbundle";
                vo.Mapping = "Model/Monster/" + vo.ModelID + "/FBX/Materials/" + vo.SysMaidvo.res + ".assetbundle";
            }
            else
            {
                vo.ClothUrl = "Model/Role/" + vo.ModelID + "/Model/" + vo.ModelID + ".assetbundle";
                vo.Mapping = "Model/Role/" + vo.ModelID + "/FBX/Materials/" + vo.SysMaidvo.res + ".assetbundle";
            }

            display.SetVo(vo);
            if (addScene)
            {
                AppMap.Instance.AddDisplay(display);
            }
            return display;
        }
        /// <summary>
        /// 精灵
        /// </summary>
        /// <param name="vo">Vo.</param>
        /// <param name="AddScene">If set to <c>true</c> add scene.</param>
        public static ElfDisplay CreateElf(ElfVo vo, bool AddScene = true)
        {
            ElfDisplay display = new ElfDisplay();
            vo.Type = EntityType.EntityType_Elf;
            // After more than three robberies (RobbedTimes of 4 or more) the elf switches to its
            // second model and material, model1 and print1.
            if (vo.RobbedTimes <= 3)
            {
                vo.ModelID = vo.ConvoyVo.model.ToString();
                vo.ClothUrl = "Model/Monster/" + vo.ModelID.ToString() + "/Model/BIP.assetbundle";
                vo.Mapping = "Model/Monster/" + vo.ModelID + "/FBX/Materials/" + vo.ConvoyVo.print + ".assetbundle";
            }
            else
            {
                vo.ModelID = vo.ConvoyVo.model1.ToString();
                vo.ClothUrl = "Model/Monster/" + vo.ModelID.ToString() + "/Model/BIP.assetbundle";
                vo.Mapping = "Model/Monster/" + vo.ModelID + "/FBX/Materials/" + vo.ConvoyVo.print1 + ".assetbundle";
            }
            display.SetVo(vo);
            if (AddScene)
            {
                AppMap.Instance.AddDisplay(display);
            }
            return display;
        }
        /// <summary>
        /// 创建npc
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        public static NpcDisplay CreateNpc(DisplayVo vo)
        {
            if (vo == null)
            {
                return null;
            }
            vo.Type = EntityType.EntityType_Npc;
            NpcDisplay display = new NpcDisplay();
            // NPC rows are looked up by the vo's Id; an unknown id gives null, and no display is
            // made.
            SysNpcVo sysNpc = BaseDataMgr.instance.GetNpcVoById((uint)vo.Id);
            if (sysNpc == null)
            {
                return null;
            }

            vo.ModelID = sysNpc.model.ToString();
            // An NPC with a change list is drawn as a dressed role model, and the list's six
            // entries give fashion, wing, weapon, mount, mount grade and relic weapon, so a
            // non-empty list must hold at least six values.
            if (sysNpc.change.Length > 0)
            {
                uint fashionId = 0;
                uint wingId = 0;
                uint weaponId = 0;
                uint mountId = 0;
                uint mountGrade = 0;
                uint realmWeaponId = 0;
                if (sysNpc.is_job)
                {
                    // Same per-job offset as SetMeVoChange, applied to the fashion, wing, weapon
                    // and relic entries but not to the mount or mount grade.
                    fashionId = (uint)(sysNpc.change[0] > 0 ? sysNpc.change[0] + MeVo.instance.job - 1 : sysNpc.change[0]);
                    wingId = (uint)(sysNpc.change[1] > 0 ? sysNpc.change[1] + MeVo.instance.job - 1 : sysNpc.change[1]);
                    weaponId = (uint)(sysNpc.change[2] > 0 ? sysNpc.change[2] + MeVo.instance.job - 1 : sysNpc.change[2]);
                    mountId = (uint)sysNpc.change[3];
                    mountGrade = (byte)sysNpc.change[4];
                    realmWeaponId = (uint)(sysNpc.change[5] > 0 ? sysNpc.change[5] + MeVo.instance.job - 1 : sysNpc.change[5]);
                }
                else
                {
                    fashionId = (uint)sysNpc.change[0];
                    wingId = (uint)sysNpc.change[1];
                    weaponId = (uint)sysNpc.change[2];
                    mountId = (uint)sysNpc.change[3];
                    mountGrade = (uint)sysNpc.change[4];
                    realmWeaponId = (uint)sysNpc.change[5];
                }
                // The "r" suffix marks the dressed role variant of the model id, e.g. 2005 becomes
                // "2005r"; model 0 keeps "0".
                if (vo.ModelID != "0")
                {
                    vo.ModelID += "r";
                }
                // Only positive ids overwrite the vo, so zeros in the table leave whatever the vo
                // already carries.
                if (fashionId > 0)
                {
                    vo.fashionId = fashionId;
                }
                if (wingId > 0)
                {
                    vo.WingId = wingId;
                }
                if (weaponId > 0)
                {
                    vo.WeaponId = weaponId;
                }
                if (realmWeaponId > 0)
                {
                    vo.RelicModelId = realmWeaponId;
                }
                if (mountId > 0)
                {
                    vo.MountId = mountId;
                }
                if (mountGrade > 0)
                {
                    vo.MountGrade = (byte)mountGrade;
                }
            }
            else
            {
                // NPCs with no change list load their own model and material through UrlUtils,
                // chosen by model_url.
                vo.ClothUrl = UrlUtils.npcModeUrl(vo.ModelID, sysNpc.model_url);
                vo.Mapping = UrlUtils.npcMappingUrl(vo.ModelID, sysNpc.print, sysNpc.model_url);
            }
            // model_url 2 marks an NPC that uses role mode, the same value that SetMeVoChange
            // turns into ChangedTargetType 0.
            vo.NpcUseRoleMode = sysNpc.model_url == 2 ? true : false;
            vo.Name = sysNpc.name;
            display.SetVo(vo);
            AppMap.Instance.AddDisplay(display);
            return display;
        }
        /// <summary>
        /// 创建npc
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        public static ServerNpcDisplay CreateServerNpc(NpcVo vo)
        {
            if (vo == null)
            {
                return null;
            }
            ServerNpcDisplay display = new ServerNpcDisplay();
            // Unlike CreateNpc, the row is found by NpcId, the vo's Type is not set here, and the
            // equipment branch is chosen by is_job alone.
            SysNpcVo sysNpc = BaseDataMgr.instance.GetNpcVoById(vo.NpcId);
            if (sysNpc == null)
            {
                return null;
            }
            vo.ModelID = sysNpc.model.ToString();
            // Job NPCs read change entries 0 to 4 and assign them even when zero, where CreateNpc
            // skips zeros.
            if (sysNpc.is_job)
            {
                uint fashionId = (uint)(sysNpc.change[0] > 0 ? sysNpc.change[0] + MeVo.instance.job - 1 : sysNpc.change[0]);
                vo.fashionId = fashionId;
                uint wingId = (uint)(sysNpc.change[1] > 0 ? sysNpc.change[1] + MeVo.instance.job - 1 : sysNpc.change[1]);
                vo.WingId = wingId;
                uint weaponId = (uint)(sysNpc.change[2] > 0 ? sysNpc.change[2] + MeVo.instance.job - 1 : sysNpc.change[2]);
                vo.WeaponId = weaponId;
                vo.MountId = (uint)sysNpc.change[3];
                vo.MountGrade = (byte)sysNpc.change[4];
            }
            else
            {
                vo.ClothUrl = UrlUtils.npcModeUrl(vo.ModelID, sysNpc.model_url);
                vo.Mapping = UrlUtils.npcMappingUrl(vo.ModelID, sysNpc.print, sysNpc.model_url);
            }
            vo.NpcUseRoleMode = sysNpc.model_url == 2 ? true : false;
            vo.Name = sysNpc.name;
            display.SetVo(vo);
            AppMap.Instance.AddDisplay(display);
            return display;
        }
        /// <summary>
        /// 陷阱
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        public static TrapDisplay CreateTrap(TrapVo vo)
        {
            if (vo == null)
            {
                return null;
            }
            vo.Type = EntityType.EntityType_Trap;
            TrapDisplay display = new TrapDisplay();
            // Every trap starts with the empty teleport model, so trap types without a visible
            // model still get a loadable bundle.
            vo.ClothUrl = "Model/Teleport/Empty.assetbundle";
            // Types 3 and 6 to 13 are the traps drawn with a monster model named by res.
            if (vo.SysTrapVo.type == 3 || vo.SysTrapVo.type == 6 || vo.SysTrapVo.type == 7 || vo.SysTrapVo.type == 8
                 || vo.SysTrapVo.type == 9 || vo.SysTrapVo.type == 10 || vo.SysTrapVo.type == 11 || vo.SysTrapVo.type == 12 || vo.SysTrapVo.type == 13)
            {
                vo.ClothUrl = "Model/Monster/" + vo.SysTrapVo.res + "/Model/BIP.assetbundle";
                // A print of zero or less falls back to the res plus "00" material, matching
                // CreateBaseDisplay's default naming.
                if (vo.SysTrapVo.print <= 0)
                {
                    vo.Mapping = "Model/Monster/" + vo.SysTrapVo.res + "/FBX/Materials/" + vo.SysTrapVo.res + "00.assetbundle";
                }
                else
                {
                    vo.Mapping = "Model/Monster/" + vo.SysTrapVo.res + "/FBX/Materials/" + vo.SysTrapVo.print + ".assetbundle";
                }
            }
            display.SetVo(vo);
            AppMap.Instance.AddDisplay(display);
            return display;
        }
        /// <summary>
        /// 创建地图点
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        public static MapPointDisplay CreateMapPoint(DisplayVo vo)
        {
            if (vo == null)
            {
                return null;
            }
            // Map points get no model or material paths, so MapPointDisplay draws them from the vo
            // alone.
            vo.Type = EntityType.EntityType_MapPoint;
            MapPointDisplay display = new MapPointDisplay();
            display.SetVo(vo);
            AppMap.Instance.AddDisplay(display);
            return display;
        }
        /// <summary>
        /// 创建怪物
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        public static MonsterDisplay CreateMonster(DisplayVo vo)
        {
            if (vo == null)
            {
                return null;
            }
            // Type is set before the cast, so a vo that is not a MonsterVo is still changed even
            // though null is returned and no display is made.
            vo.Type = EntityType.EntityType_Monster;
            MonsterVo monsterVo = vo as MonsterVo;
            if (monsterVo != null)
            {
                // Building the monster model is left to MonsterDisplay.CreateMonster; this method
                // only registers the result with the map.
                MonsterDisplay display = MonsterDisplay.CreateMonster(monsterVo);
                AppMap.Instance.AddDisplay(display);
                return display;
            }
            return null;
        }
        /// <summary>
        /// npc转怪
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        public static MonsterDisplay CreateNpcToMonster(DisplayVo vo)
        {
            if (vo == null)
            {
                return null;
            }
            vo.Type = EntityType.EntityType_Monster;
            MonsterVo monsterVo = vo as MonsterVo;
            if (monsterVo != null)
            {
                // Same checks as CreateMonster, but MonsterDisplay.CreateNpcToMonster builds the
                // display, for an NPC that becomes a monster.
                MonsterDisplay display = MonsterDisplay.CreateNpcToMonster(monsterVo);
                AppMap.Instance.AddDisplay(display);
                return display;
            }
            return null;
        }
        /// <summary>
        /// 创建银币掉落
        /// </summary>
        /// <returns>The money drop.</returns>
        /// <param name="x">The x coordinate.</param>
        /// <param name="z">The z coordinate.</param>
        /// <param name="num">Number.</param>
        /// <param name="autoPick">If set to <c>true</c> auto pick.</param>
        public static BaseDisplay CreateMoneyDrop(int num, float x, float z, bool autoPick = false)
        {
            // Money drops default to no auto-pick, unlike CreateDrop's default; the name joins
            // type, the fixed goods id 900002 and the amount, and the ground z becomes the vo's Y.
            return CreateDrop(new DisplayVo()
            {
                Type = EntityType.EntityType_Drop_Money,
                Name = EntityType.EntityType_Drop_Money + "-" + 900002 + "-" + num,
                X = x,
                Y = z,
                ModelLoadCallBack = (display) =>
                {
                    // Runs once the model has loaded: the coin is doubled in size, then MapControl
                    // is given a start point offset by (-0.3, +0.3) from the drop point and the
                    // drop point itself as the end.
                    if (display.GoBase != null)
                    {
                        display.GoBase.transform.localScale = new Vector3(2, 2, 2);
                    }
                    MapControl.Instance.CreateDropCallBack(display, new Vector3(x - 0.3f, 0, z + 0.3f), new Vector3(x, 0, z));
                }
            }, autoPick);
        }
        /// <summary>
        /// 创建掉落
        /// </summary>
        /// <returns>The drop.</returns>
        /// <param name="vo">Vo.</param>
        /// <param name="autoPick">If set to <c>true</c> auto pick.</param>
        public static BaseDisplay CreateDrop(DisplayVo vo, bool autoPick = true)
        {
            if (vo == null)
            {
                return null;
            }
            DropDisplay display = new DropDisplay();
            // The flag is stored inverted: autoPick true means cannotAutoPick false.
            display.cannotAutoPick = !autoPick;
            if (vo != null)
            {
                // Each drop takes the next number from the static counter, so drop ids are unique
                // among drops made in this process.
                vo.Id = DropID++;
                // The bundle is picked by drop type: equip, the SHENGWU drop type and money each
                // have their own goods model, and every other type shares one default.
                if (vo.Type == EntityType.EntityType_Drop_Equip)
                {
                    vo.ClothUrl = "Model/Goods/100004/Model/BIP.assetbundle";
                }
                else if (vo.Type == EntityType.EntityType_DROP_SHENGWU)
                {
                    vo.ClothUrl = "Model/Goods/100006/Model/BIP.assetbundle";
                }
                else if (vo.Type == EntityType.EntityType_Drop_Money)
                {
                    vo.ClothUrl = "Model/Goods/900002/Model/BIP.assetbundle";
                }
                else
                {
                    vo.ClothUrl = "Model/Goods/600005/Model/BIP.assetbundle";
                }
            }
            // ModelID is the same for every drop kind; only ClothUrl tells them apart.
            vo.ModelID = "100001";
            display.SetVo(vo);
            AppMap.Instance.AddDisplay(display);
            return display;
        }

        private static void checkAndChangePlayerPos(PlayerDisplay display, PlayerVo vo)
        {
            // 1.6070609 and 0.62225395 are reciprocals, so X and Y are turned into the integer
            // coordinates that getArround takes below and later turned back, e.g. X 10.0 gives
            // 16.07, truncated to 16.
            int t_x = (int)(vo.X * 1.6070609f);
            int t_y = (int)(vo.Y * 1.6070609f);
            bool positionRepeat = false;
            IList<PlayerDisplay> playerList = AppMap.Instance.playerList;
            foreach (var other in playerList)
            {
                if (other != display)
                {
                    if (other.Controller != null)
                    {
                        Vector3 opos = other.Controller.transform.position;
                        // Another player only counts as a clash when its X and Z equal the new
                        // player's X and Y exactly; players at nearby but different positions are
                        // skipped before the integer check.
                        if (opos.x != vo.X || opos.z != vo.Y)
                        {
                            continue;
                        }
                        int other_x = (int)(opos.x * 1.6070609f);
                        int other_y = (int)(opos.z * 1.6070609f);
                        if (other_x == t_x && other_y == t_y)
                        {
                            positionRepeat = true;
                            break;
                        }
                    }
                }
            }
            if (positionRepeat)
            {
                // On a clash the new player moves to a cell near the shared one; if getArround
                // returns null, the same cell is kept and only the random offset below separates
                // the two.
                Node n = com.game.autoroad.AutoRoad.intance.GetAstar().getArround(t_x, t_y);
                if (n != null)
                {
                    t_x = n.x;
                    t_y = n.y;
                }
                //这里重置的时候需要不变值才行，包括消除之前可能出现的异常值
                vo.X = (t_x + UnityEngine.Random.Range(0f, 0.99f)) * 0.62225395f;
                vo.Y = (t_y + UnityEngine.Random.Range(0f, 0.99f)) * 0.62225395f;
            }
        }
        /// <summary>
        /// 真实获取女仆
        /// </summary>
        /// <param name="vo"></param>
        /// <param name="callBack"></param>
        public static void CreateMaidObj(SysMaidSystemVo vo, MaidAssetFinish callBack)
        {
            // Route 2 builds a Role layout bundle path and any other route a Monster one; the
            // callback receives only the GameObject, so its RoleDisplay argument stays null.
            if (vo.route == 2)
            {
                var md = "Model/Role/" + vo.model + "/Model/" + vo.model + ".assetbundle";
                var map = "Model/Role/" + vo.model + "/FBX/Materials/" + vo.res + ".assetbundle";
                BatchLoader.LoadUnit(md, map, (o)=> { callBack(o); }, false, true);
            }
            else
            {
                var md = "Model/Monster/" + vo.model + "/Model/BIP.assetbundle";
                var map = "Model/Monster/" + vo.model + "/FBX/Materials/" + vo.res + ".assetbundle";
                BatchLoader.LoadUnit(md, map, (o) => { callBack(o); }, false, true);
            }
        }
        /// <summary>
        /// 获取战灵
        /// </summary>
        /// <param name="vo"></param>
        /// <param name="callback"></param>
        public static void CreateFightSpiritObj(SysFightAwakeVo vo, FightAssetFinish callback)
        {
            // Route 1 loads a Monster bundle directly; every other route builds the spirit as a
            // role model through RoleDisplay.
            if (vo.route == 1)
            {
                var md = "Model/Monster/" + vo.model + "/Model/BIP.assetbundle";
                var map = "Model/Monster/" + vo.model + "/FBX/Materials/" + vo.res + ".assetbundle";
                BatchLoader.LoadUnit(md, map, (o) => { callback(o); }, false, true);
            }
            else
            {
                // The RoleDisplay is captured by the closures below and passed back with the
                // GameObject, so the caller can keep controlling the role model after it loads.
                var RoleModel = new Com.Game.Module.Role.RoleDisplay();
                // Only ids 10001, 10002 and 10003 are handled, each with its own first two
                // CreateRole arguments (1 and 1001, 2 and 1002, 3 and 1003); for any other id with
                // this route nothing is created and the callback is never called.
                if (vo.id == 10001)
                {
                    RoleModel.CreateRole(1, 1001, 0, 0, 0, 0, 0
                   , new Com.Game.Module.Role.ModelControl((GameObject item) =>
                   {
                       callback(item, RoleModel);
                   }), 1, false, false);
                }
                else if (vo.id == 10002)
                {
                    RoleModel.CreateRole(2, 1002, 0, 0, 0, 0, 0
                  , new Com.Game.Module.Role.ModelControl((GameObject item) =>
                  {
                      callback(item, RoleModel);
                  }), 1, false, false);
                }
                else if (vo.id == 10003)
                {
                    RoleModel.CreateRole(3, 1003, 0, 0, 0, 0, 0
                  , new Com.Game.Module.Role.ModelControl((GameObject item) =>
                  {
                      callback(item, RoleModel);
                  }), 1, false, false);
                }
            }
        }
    }
}
