/*
 * Presents a player character on the map and manages everything attached to it. After the model
 * loads, addOthersAfterLoadModel adds the refine and mount-star effects and the HUD. The display
 * owns companion displays (pets in PetList, a guard, a maid, a ShouHu display and a convoy
 * display), and their Reset methods dispose the current companion before building a new one from
 * the PlayerVo. AddScript attaches the controller components and subscribes MyDataUpdate to the
 * PlayerVo, so HP changes and certain update codes refresh the health bar or rebuild companions;
 * Dispose removes that subscription and tears everything down before base.Dispose. Effect and
 * model loads are asynchronous, so each load callback checks the current state before attaching
 * its result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;

namespace com.elrinia.bases.display.character
{
    /// <summary>
    /// Player-specific display built on ActionDisplay. Name-plate widgets are looked up under
    /// Controller.GoName the first time they are needed and then cached in private fields.
    /// </summary>
    public class PlayerDisplay : ActionDisplay
    {
        /// <summary>
        /// Live clone of the refine effect, parented under GoBase. The load callback destroys it
        /// and replaces it whenever a newer refine effect finishes loading.
        /// </summary>
        private GameObject effectRefine;
        /// <summary>
        /// Name of the refine effect most recently requested. SetEffectRefine uses it to skip
        /// repeated requests, and the load callback uses it to discard assets that a later request
        /// has replaced.
        /// </summary>
        private string effectRefineName;
        /// <summary>
        /// Mount-star effect clone. It is instantiated at most once while it exists; after that,
        /// later star changes only toggle it with SetActive.
        /// </summary>
        private GameObject effectMountStar;

        public byte Refine, MountStar;

        /// <summary>
        /// Convoy companion. CreateConvoyMode replaces it, and DisposeConvoyMode and Dispose clear
        /// it.
        /// </summary>
        public ConvoyDisplay m_ConvoyElf;

        /// <summary>
        /// Pets currently shown for this player. ResetPet and ResetPetInZiFu append to it;
        /// DisposePet and DisposePets remove from it. The field is initialised here, so it starts
        /// empty rather than null.
        /// </summary>
        public List<PetDisplay> PetList = new List<PetDisplay>();

        /// <summary>
        /// Last star value given to SetEffectMountStar. The asynchronous load callback reads it, so
        /// the effect's active state follows the newest value rather than the value at the time of
        /// the request.
        /// </summary>
        private byte star;

        /// <summary>
        /// Cleared to null in Dispose; no other shown code assigns it.
        /// </summary>
        public PetDisplay ChangeBodyPet;
        public GuardDisplay guardDisplay;
        public MaidDisplay maidDisplay;
        public ShouHuDisplay shouHuDisplay;
        /// <summary>
        /// Effect created for the PlayerVo GamiID. ShowGamiVoEffect destroys it before it requests
        /// a replacement.
        /// </summary>
        private GameObject effectObj;
        /// <summary>
        /// Controller of the meditation effect. MeditationEffect sets it; SetMeditationEffect,
        /// MeditationEffect and Dispose clear it with Clear(true).
        /// </summary>
        private com.game.module.effect.EffectControler goMeditation;

        public PlayerDisplay()
        {
        }

        /// <summary>
        /// Null whenever Vo is not a PlayerVo, because the property uses an as-cast.
        /// </summary>
        public com.game.vo.PlayerVo playerVo
        {
            get
            {
                return Vo as com.game.vo.PlayerVo;
            }
        }

        /// <summary>
        /// Player displays render in the "Player" sorting layer instead of the base class layer.
        /// </summary>
        protected override string SortingLayer
        {
            get
            {
                return "Player";
            }
        }

        /// <summary>
        /// 获取小屁孩指定小精灵宠物的显示对象
        /// </summary>
        public PetDisplay StroyPetDisplay
        {
            // Treats the first PetList entry as the pet to return. An empty list gives null
            // instead of throwing.
            get {
               
                if (PetList.Count > 0)
                {
                    return PetList[0];
                }
                return null; 
            }
        }

        /// <summary>
        /// Runs the base steps first. If Vo is not a PlayerVo, it returns without adding effects or
        /// the HUD.
        /// </summary>
        protected override void addOthersAfterLoadModel()
        {
            base.addOthersAfterLoadModel();
            var vomeById = this.GetMeVoByType<com.game.vo.PlayerVo>();
            if(vomeById == null)
                return;
            // Mount star and refine effects are applied before the HUD is initialised. Both
            // effects load asynchronously, so they may attach after InitPlayerHud has run.
            SetEffectMountStar(vomeById.MountStar);
            SetEffectRefine(vomeById.Refine);
            com.game.module.map.PlayerMgr.InitPlayerHud(this);
        }

        /// <summary>
        /// Safe to call repeatedly: it disposes only a live convoy and always leaves the field
        /// null.
        /// </summary>
        public void DisposeConvoyMode()
        {
            if (m_ConvoyElf != null)
                m_ConvoyElf.Dispose();
            m_ConvoyElf = null;
        }

        /// <summary>
        /// The existing convoy is always disposed first, so a call that fails any check below
        /// leaves the player with no convoy at all.
        /// </summary>
        public void CreateConvoyMode(com.game.vo.ConvoyTaskVo vo, Transform target = null)
        {
            DisposeConvoyMode();
            // Does nothing while the scene is changing, or when the task data or its convey
            // settings are missing.
            if (vo == null || vo.SysTaskConveyVo == null || com.game.module.test.Singleton<com.game.module.map.MapMode>.Instance.IsChangingScene)
            {
                return;
            }
            // Only the first entry of the task's map list is compared with the local player's
            // current map.
            if(vo.SysTaskConveyVo.map[0] != com.game.vo.MeVo.instance.mapId)
            {
                return;
            }
            // Without an explicit target, the convoy spawns relative to this player's own GoBase.
            if (target == null)
                target = GoBase.transform;

            // Spawns one unit back on x and one forward on z; vo.Y holds the world z coordinate. A
            // target at (10, 0, 20) gives X = 9 and Y = 21.
            vo.X = target.position.x - 1;
            vo.Y = target.position.z + 1;
            m_ConvoyElf = ConvoyDisplay.CreateConvoy(vo);
        }

        /// <summary>
        /// 宠物是否在玩家身边
        /// </summary>
        /// <param name="pet"></param>
        /// <returns></returns>
        public bool ContainsPet(ActionDisplay pet)
        {
            // Null or non-pet displays give false. Otherwise the answer is whether IndexOf finds
            // the pet in PetList.
            if (pet == null)
                return false;

            if (!(pet is PetDisplay))
                return false;

            return (PetList.IndexOf(pet as PetDisplay) != -1);
        }

        /// <summary>
        /// Maps the refine level to an effect name through getEffectRefineName and starts an
        /// asynchronous load of that effect.
        /// </summary>
        public void SetEffectRefine(ushort refine)
        {
            string name = getEffectRefineName(refine);
            // Returns without any change when the name matches the last request or is empty.
            // getEffectRefineName returns an empty name for refine below 4.
            if (effectRefineName == name || string.IsNullOrEmpty(name))
                return;
            effectRefineName = name;
            // The callback receives the loaded prefab; effectRefineLoadComplete decides whether it
            // is still wanted.
            com.game.manager.AssetManager.Instance.LoadAsset<GameObject>(com.game.utils.UrlUtils.GetMainEffectUrl(name), (GameObject o) =>
            {
                effectRefineLoadComplete(o, this);
            }, null, true, true, false, false, true);
        }

        /// <summary>
        /// Attaches a freshly loaded refine effect. Nothing happens when the asset, the display or
        /// its GoBase is missing.
        /// </summary>
        private void effectRefineLoadComplete(GameObject go, PlayerDisplay playerDisplay)
        {
            if (
                go != null && 
                playerDisplay != null && 
                playerDisplay.GoBase != null)
            {
                // A load that finishes after a newer SetEffectRefine call has a name different
                // from effectRefineName and is dropped, so only the latest request is shown.
                if (go.name != effectRefineName)
                    return;
                // The previous clone is destroyed immediately so that two refine effects never
                // stay parented at the same time.
                if (effectRefine != null)
                {
                    GameObject.DestroyImmediate(effectRefine);
                }
                effectRefine = GameObject.Instantiate(go);

                // Shaders are reloaded on the new clone before it is placed in the hierarchy.
                com.game.manager.ModelEffectManager.ReloadShader(effectRefine);

                // Parented to GoBase with a zero local offset, so the effect moves with the
                // character root.
                effectRefine.transform.parent = playerDisplay.GoBase.transform;
                effectRefine.transform.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// Checks thresholds from highest to lowest and stops at the first match. Refine 8 fails
        /// the checks for 12 and 11, meets the check for 7, and returns "20064". Refine 3 meets
        /// none and returns an empty string.
        /// </summary>
        private string getEffectRefineName(ushort refine)
        {
            string effectRefineName = string.Empty;
            if (refine >= 12)
                effectRefineName = "20066";
            else if (refine >= 11)
                effectRefineName = "20065";
            else if (refine >= 7)
                effectRefineName = "20064";
            else if (refine >= 4)
                effectRefineName = "20063";
            return effectRefineName;
        }

        /// <summary>
        /// Defaults to true, so the mount-star effect is allowed until the flag is turned off.
        /// </summary>
        private bool showEffectMountStar = true;
        public bool ShowEffectMountStar
        {
            get { return showEffectMountStar; }
            // The setter recomputes visibility from GetVo().MountStar, not from the star field.
            // The effect shows only when that value is at least 12 and the flag is on.
            set 
            { 
                showEffectMountStar = value;
                if ( effectMountStar != null)
                    effectMountStar.SetActive(
                        GetVo().MountStar >= 12 && showEffectMountStar
                    );
            }
        }
        /// <summary>
        /// Records star for the pending load callback. When the effect already exists, the method
        /// only toggles it.
        /// </summary>
        public void SetEffectMountStar(byte star)
        {
            this.star = star;
            if (effectMountStar != null)
            {
                effectMountStar.SetActive(star >= 12 && ShowEffectMountStar);
                return;
            }
            // A new load starts only when the effect is missing, star is at least 12 and the flag
            // is on. Star 12 starts a load; star 11 creates nothing.
            if (star >= 12 && ShowEffectMountStar)
            {
                com.game.manager.AssetManager.Instance.LoadAsset<GameObject>(com.game.utils.UrlUtils.GetMainEffectUrl("20067"), (GameObject o) =>
                {
                    effectMountStarLoadComplete(o, this);
                }, null, true, true, false, false, true);
            }
        }

        /// <summary>
        /// Requiring effectMountStar to still be null means that, if two loads overlap, only the
        /// first to finish is instantiated.
        /// </summary>
        private void effectMountStarLoadComplete(GameObject go, PlayerDisplay playerDisplay)
        {
            if (
                go != null && 
                effectMountStar == null &&
                playerDisplay != null && 
                playerDisplay.GoBase != null)
            {
                effectMountStar = GameObject.Instantiate(go);

                // The clone is registered with CommonEffectControler under the same URL it was
                // loaded from.
                com.game.module.effect.CommonEffectControler.DoGameObject(effectMountStar, com.game.utils.UrlUtils.GetMainEffectUrl("20067"));
                effectMountStar.transform.parent = playerDisplay.GoBase.transform;
                effectMountStar.transform.localPosition = Vector3.zero;
                // Active state uses the current star field and flag, which may have changed while
                // the asset was loading.
                effectMountStar.SetActive(star >= 12 && ShowEffectMountStar);
            }
        }

        /// <summary>
        /// 设置AI 开关
        /// </summary>
        /// <param name="value"></param>
        public void SetPetAIEnabled(bool value)
        {
            // Skips null pets and pets with no controller, then turns each remaining pet's AI
            // controller on or off.
            foreach (PetDisplay item in PetList)
            {
                if (item != null && item.Controller != null)
                {
                    item.Controller.AiController.enabled = value;
                }
            }
        }
        /// <summary>
        /// 获取指定ID宠物的显示对象
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PetDisplay GetPetDisplay(uint id)
        {
            // Returns the first pet whose VO Id, cast to uint, equals id; returns null if none
            // match.
            foreach (PetDisplay item in PetList)
            {
                if ((uint)item.GetVo().Id == id)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns true for an empty list, or when every pet's TrumpVo has CurHp of 0 or less. Pets
        /// with CurHp 0 and 5 give false.
        /// </summary>
        public bool CheckPetsDeath()
        {
            if (PetList.Count == 0)
                return true;
            bool retVal = true;
            foreach (PetDisplay item in PetList)
            {
                if (item.GetMeVoByType<com.game.vo.TrumpVo>().CurHp > 0)
                {
                    retVal = false;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Rebuilds every pet from the PlayerVo lingBaoList. Without a Controller, or on maps whose
        /// with_trump flag is false, it returns before disposing anything, so the current pets
        /// remain.
        /// </summary>
        public void ResetAllPet(Transform target = null)
        {
            if (Controller == null) return;
            var mapId = com.game.vo.MeVo.instance.mapId;
            var vomeById = com.game.manager.BaseDataMgr.instance.GetMapVo(mapId);
            if (!vomeById.with_trump)
                return;

            // All pets are disposed before the list is walked, so PetList is rebuilt from scratch
            // in lingBaoList order.
            DisposePets();
            List<com.game.vo.TrumpVo> voList = this.GetMeVoByType<com.game.vo.PlayerVo>().lingBaoList;
            for (int i = 0; i < voList.Count; i++)
            {
                com.game.vo.TrumpVo vo = voList[i];

                // 清空宠物技能CD
                vo.Buffer = null;
                // Only pets owned by the local player have their HP restored. A dead pet is
                // revived to full and the server is told through SendHpChange. On maps with
                // is_full equal to 1, HP is also refilled locally without a message.
                if (vo.MasterVo == com.game.vo.MeVo.instance)
                {
                    if(vo.CurHp <= 0)
                    {
                        vo.CurHp = vo.Hp;
                        com.game.module.test.Singleton<Com.Game.Module.Trump.TrumpControl>.Instance.SendHpChange(vo.Id, (uint)(vo.Hp));
                    }
                    if (com.game.module.test.Singleton<com.game.module.map.MapControl>.Instance.CurMapVo.is_full == 1)
                    {
                        vo.CurHp = vo.Hp;
                    }
                }
                // A pet with Id 0 is created only on map 43000. Pets with a nonzero Id are created
                // on every map that reaches this loop.
                if (vo.Id == 0 && com.game.MapParser.Instance.MapId == 43000)
                {
                    ResetPet(vo, target);
                }
                else if (vo.Id != 0)
                {
                    // In a ZiFu fight, pets take fixed positions chosen by their index i in
                    // lingBaoList. The local player's pets use MyTrumpPos and other players' pets
                    // use EnemyTrumpPos.
                    if (com.game.MapParser.Instance.IsZiFuFight)
                    {
                        if (vo.MasterVo == com.game.vo.MeVo.instance)
                        {
                            ResetPetInZiFu(vo, MyTrumpPos[i]);
                        }
                        else
                        {
                            ResetPetInZiFu(vo, EnemyTrumpPos[i]);
                        }
                    }
                    else
                    {
                        ResetPet(vo, target);
                    }
                }
            }
            // An empty list creates no pets, so no PetLoadCallBack runs. The summon notification
            // is sent here instead.
            if (voList.Count == 0)
            {
                NotifyPetSummon();
            }
        }

        /// <summary>
        /// Four fixed ZiFu-fight spawn points for the local player's pets, indexed by the pet's
        /// position in lingBaoList.
        /// </summary>
        static List<Vector3> MyTrumpPos = new List<Vector3>() 
        {
            new Vector3(6.58f, 0, 7.2f),new Vector3(6.73f, 0, 5.56f),new Vector3(5.23f, 0, 7.26f),new Vector3(4.97f, 0, 5.88f)
        };
        /// <summary>
        /// Four fixed ZiFu-fight spawn points for pets belonging to other players, indexed the same
        /// way.
        /// </summary>
        static List<Vector3> EnemyTrumpPos = new List<Vector3>() 
        {
            new Vector3(8.33f,0,8.6f),new Vector3(9.96f,0,8.6f),new Vector3(8.33f, 0, 10.5f),new Vector3(9.96f, 0, 10.5f),
        };

        /// <summary>
        /// Removes any shown pet with the same id, then creates the pet at BornPos. A zero BornPos,
        /// or leaving ZiFu-fight mode, results in no pet being created.
        /// </summary>
        public void ResetPetInZiFu(com.game.vo.TrumpVo vo, Vector3 BornPos)
        {
            DisposePet(vo.pTrump.id);
            if (vo != null)
            {
                if (BornPos == Vector3.zero)
                {
                    return;
                }
                if (com.game.MapParser.Instance.IsZiFuFight)
                {

                    // vo.Y takes the z coordinate because positions are stored on the ground
                    // plane.
                    vo.X = BornPos.x;
                    vo.Y = BornPos.z;
                    // The load callback and master must be set before CreatePet, because
                    // PetLoadCallBack reads MasterVo and applies this display's rotation.
                    vo.ModelLoadCallBack = PetLoadCallBack;
                    vo.MasterDisplay = this;
                    PetList.Add(DisplayCreater.CreatePet(vo));
                }
            }
            else
            {
                NotifyPetSummon();
            }
        }

        /// <summary>
        /// Replaces any shown pet with the same id by a new one placed near target, or near this
        /// player when target is null.
        /// </summary>
        public void ResetPet(com.game.vo.TrumpVo vo, Transform target = null)
        {
            DisposePet(vo.pTrump.id);
            if (vo != null)
            {
                if (target == null)
                    target = GoBase.transform;
                // In a ZiFu fight each axis gets its own random factor scaled by 0.62225395, so
                // the spawn point varies around the target.
                if (com.game.MapParser.Instance.IsZiFuFight)
                {
                    vo.X = target.position.x + (UnityEngine.Random.Range(1f, -1f) * 0.62225395f);
                    vo.Y = target.position.z + (UnityEngine.Random.Range(1f, -1f) * 0.62225395f);
                }
                else
                {
                    // Outside ZiFu fights the pet uses the same fixed offset as the convoy: one
                    // unit back on x and one forward on z.
                    vo.X = target.position.x - 1;
                    vo.Y = target.position.z + 1;
                }
                vo.ModelLoadCallBack = PetLoadCallBack;
                vo.MasterDisplay = this;
                // The new PetDisplay is appended at once; its model finishes loading later in
                // PetLoadCallBack.
                PetList.Add(DisplayCreater.CreatePet(vo));
            }
            else
            {
                NotifyPetSummon();
            }
        }

        /// <summary>
        /// 清除所有小精灵宠物显示对象
        /// </summary>
        public void DisposePets()
        {
            // Disposes pets from the last index down to the first, then clears the list in one
            // step.
            if (PetList != null && PetList.Count > 0)
            {
                int index = PetList.Count;
                while (--index > -1)
                {
                    PetList[index].Dispose();
                }
                PetList.Clear();
            }
        }

        /// <summary>
        /// 清除指定ID的小精灵
        /// </summary>
        /// <param name="id"></param>
        public void DisposePet(uint id)
        {
            // Scans from the end and stops after the first pet whose VO Id matches, so at most one
            // pet is removed per call.
            if (PetList != null && PetList.Count > 0)
            {
                int index = PetList.Count;
                while (--index > -1)
                {
                    PetDisplay pet = PetList[index];
                    if ((uint)pet.GetVo().Id == id)
                    {
                        pet.Dispose();
                        PetList.RemoveAt(index);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Raises DataMyPetSummon only when this display belongs to the local player; for other
        /// players it does nothing.
        /// </summary>
        public void NotifyPetSummon()
        {
            if (Vo == com.game.vo.MeVo.instance)
            {
                com.game.vo.MeVo.instance.DataUpdate(com.game.vo.MeVo.DataMyPetSummon);

            }
        }

        /// <summary>
        /// Runs when a pet model has loaded and sets up its scale, orientation, name label, health,
        /// speech and death HUD.
        /// </summary>
        private void PetLoadCallBack(BaseDisplay temp)
        {
            com.game.vo.TrumpVo svo = temp.GetVo() as com.game.vo.TrumpVo;
            // model_radio is a percentage: a value of 80 scales the pet to 0.8 on every axis.
            float pScale = svo.SysTrump.model_radio / 100f;
            temp.GoBase.transform.localScale = new Vector3(pScale, pScale, pScale);
            // The pet copies its master's world rotation so that both face the same way when the
            // pet appears.
            temp.GoBase.transform.rotation = GoBase.transform.rotation;
            PetDisplay petDisplay = temp as PetDisplay;
            BoxCollider boxCollider = petDisplay.BoxCollider;
            GameObject nameObject = NGUITools.AddChild(temp.Controller.gameObject);
            nameObject.name = "name";
            Transform nameObjectT = nameObject.transform;
            nameObjectT.localPosition = new Vector3(0, 0, 0);
            string petName = string.Empty;
            // The first label line is built by TrumpLogic.GetPetName from the pet's evolution, its
            // trump level joined by a space to its name, and its title, followed by a newline.
            petName = Com.Game.Module.Trump.TrumpLogic.GetPetName(svo.pTrump.evolution, com.game.module.test.Singleton<Com.Game.Module.Trump.TrumpMode>.Instance.GetTrumplevel(svo.pTrump) + " " + svo.Name, svo.SysTrump.title) + "\n";
            // The owner line is wrapped in sub tags. It is recoloured with GreenHighText when the
            // master is the local player and wrapped in a white colour tag otherwise.
            string ownerName = "[sub][" + svo.MasterVo.Name + "][/sub]";
            if (svo.MasterVo.Id == com.game.vo.MeVo.instance.Id)
            {
                ownerName = com.game.consts.ColorConst.GreenHighText(ownerName);
            }
            else
            {
                ownerName = string.Format("[FFFFFF]{0}[-]", ownerName);
            }

            GameObject nameViewGo = com.game.module.hud.HudView.Instance.AddItem(petName + ownerName, nameObjectT, com.game.module.hud.HudView.Type.Pet, 18, new Vector3());
            GameObject nameHeadHeadInfo = com.game.module.hud.HudView.Instance.AddHeadInfo(nameObjectT);


            temp.Controller.GoName = nameViewGo;

            // When the hide-players setting is on, pets belonging to other non-machine players are
            // hidden along with their cloth, foot shadow, name and health bar.
            if (com.game.AppMap.Instance.me != this && com.game.module.test.Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.HidePlayerInMap && !this.GetMeVoByType<com.game.vo.PlayerVo>().isMachine)
            {
                temp.GoBase.SetActive(false);
                if (temp != null && temp.GoCloth != null)
                {
                    temp.GoCloth.SetActive(false);
                    temp.ShowFootShadow(false);
                }
                if (temp != null && temp.Controller != null)
                {
                    temp.Controller.SetGoNameVisible(false);
                    if (temp.Controller.GoHealth != null)
                    {
                        temp.Controller.GoHealth.SetActive(false);
                    }
                }

            }

            //Pivot
            GameObject pivot = NGUITools.AddChild(petDisplay.Controller.gameObject);

            // offsetY is the top of the pet's box collider scaled by the cloth's y scale. A center
            // y of 1, size y of 2 and scale 0.5 give (1 + 1) × 0.5 = 1, so the pivot sits at 1.3.
            float offsetY = (boxCollider.center.y + boxCollider.size.y / 2) * petDisplay.GoCloth.transform.localScale.y;
            pivot.transform.localPosition = new Vector3(0, offsetY + 0.3f, 0);
            pivot.name = "pivot";

            var ctrl = petDisplay.Controller as com.elrinia.bases.display.controler.ActionControler;
            // Speech and health HUD items are attached only when the pet's controller is an
            // ActionControler.
            if (ctrl != null)
            {
                GameObject bossMsg = com.game.module.hud.HudView.Instance.AddItem("msg", pivot.transform, com.game.module.hud.HudView.Type.Pet, 18);
                ctrl.GoBossMsg = bossMsg;
                petDisplay.InitSpeakView(bossMsg);


                GameObject healthView = com.game.module.hud.HudView.Instance.AddItem("health", pivot.transform, com.game.module.hud.HudView.Type.Pet, 18);
                petDisplay.InitHealthView(healthView);
                ctrl.GoHealth = healthView;
            }

            // The death head follows a child placed at the collider top. It starts hidden, and the
            // death handling below is expected to show it.
            GameObject follow = NGUITools.AddChild(temp.Controller.gameObject);
            follow.name = "PetDeathFollow";
            follow.transform.localPosition = new Vector3(0, offsetY, 0);
            GameObject followView = com.game.module.hud.HudView.Instance.AddPetDeathHead(follow.transform);
            TweenPosition tween = followView.transform.GetChild(0).GetComponent<TweenPosition>();

            ctrl.GoDeath = followView;
            followView.SetActive(false);
            // A pet that is already dead when its model loads goes straight into the map's death
            // handling.
            if (svo.CurHp <= 0)
            {
                com.game.module.test.Singleton<com.game.module.map.MapControl>.Instance.DoPetDeath(petDisplay);
            }

            // The relive effect plays only on the local player's MeDisplay, and only for pets that
            // are alive.
            if (this is MeDisplay && svo.CurHp > 0)
            {
                petDisplay.ShowReliveEffect();
            }

            // Sends a notification for every loaded pet, so a player with several pets triggers it
            // once per pet.
            NotifyPetSummon();
        }

        public void ReloadTrumpGoName()
        {
            if (com.game.MapParser.Instance.MapVo.type == 1)
            {
            }
        }

        /// <summary>
        /// Rebuilds the guard. The old guard is always disposed first. Marry maps, ZiFu fights,
        /// maps whose spirit flag is 0, or a missing PlayerVo guardVO or GoBase leave the player
        /// without a guard.
        /// </summary>
        public void ResetGuardDisplay()
        {
            DisposeGuard();
            if (com.game.MapParser.Instance.IsMarryMap || com.game.MapParser.Instance.IsZiFuFight)
            {
                return;
            }
            if (com.game.MapParser.Instance.MapVo.spirit == 0)
            {
                return;
            }

            com.game.vo.GuardVo vo = this.GetMeVoByType<com.game.vo.PlayerVo>().guardVO;
            if (vo != null)
            {
                if(!GoBase) { return; }
                // Spawns with the shared offset of one unit back on x and one forward on z from
                // the player.
                Vector3 UsePos = GoBase.transform.position;
                vo.X = UsePos.x - 1;
                vo.Y = UsePos.z + 1;
                vo.MasterDisplay = this;
                // After loading, the guard is shown at half scale, its visibility follows
                // GuardSpriteMode.isShowGuard, and its cloth is hidden for other non-machine
                // players while the hide-players setting is on.
                vo.ModelLoadCallBack = (BaseDisplay e) => 
                {
                    if (!e.GoBase) { return; }
                    e.GoBase.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    e.GoBase.SetActive(com.game.module.test.Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.isShowGuard);
                    if (com.game.AppMap.Instance.me != this && com.game.module.test.Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.HidePlayerInMap && !this.GetMeVoByType<com.game.vo.PlayerVo>().isMachine)
                    {
                        if (e.GoCloth != null)
                        {
                            e.GoCloth.SetActive(false);
                        }
                    }
                };
                // Keeps the new guard so DisposeGuard and MyDataUpdate can reach it later.
                guardDisplay = DisplayCreater.CreateGuard(vo, true);
            }
        }

        public void DisposeGuard()
        {
            if (guardDisplay != null)
            {
                guardDisplay.Dispose();
                guardDisplay = null;
            }
        }

        /// <summary>
        /// Rebuilds the maid under the same rules as the guard, but gated by the map's maid flag
        /// instead of its spirit flag.
        /// </summary>
        public void ResetMaidDisplay()
        {
            DisposeMaid();
            if (com.game.MapParser.Instance.IsMarryMap || com.game.MapParser.Instance.IsZiFuFight)
            {
                return;
            }
            if (com.game.MapParser.Instance.MapVo.maid == 0)
            {
                return;
            }
            com.game.vo.MaidVo vo = this.GetMeVoByType<com.game.vo.PlayerVo>().maidVo;
            if (vo != null)
            {
                if(!GoBase) { return; }
                Vector3 UsePos = GoBase.transform.position;
                vo.X = UsePos.x - 1;
                vo.Y = UsePos.z + 1;
                vo.MasterDisplay = this;
                // The maid keeps scale 1. It shares the guard's isShowGuard visibility switch, and
                // under the hide-players setting its name plate is hidden as well as its cloth.
                vo.ModelLoadCallBack = (BaseDisplay e) =>
                {
                    if (!e.GoBase) { return; }
                    e.GoBase.transform.localScale = new Vector3(1f, 1f, 1f);
                    e.GoBase.SetActive(com.game.module.test.Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.isShowGuard);
                    if (com.game.AppMap.Instance.me != this && com.game.module.test.Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.HidePlayerInMap && !this.GetMeVoByType<com.game.vo.PlayerVo>().isMachine)
                    {
                        if (e.GoCloth != null)
                        {
                            e.GoCloth.SetActive(false);
                        }
                        MaidDisplay ma = e as MaidDisplay;
                        if (ma != null)
                        {
                            ma.GoName.SetActive(false);
                        }
                    }
                };
                maidDisplay = DisplayCreater.CreateMaid(vo, true);
            }
        }
        public void DisposeMaid()
        {
            if (maidDisplay != null)
            {
                maidDisplay.Dispose();
                maidDisplay = null;
            }
        }

        /// <summary>
        /// Rebuilds the ShouHu display. Unlike the guard and maid, it is gated only by the map's
        /// shouhu flag, not by marry or ZiFu maps.
        /// </summary>
        public void ResetShouHuDisplay()
        {
            DisposeShouHuDisplay();
            if (com.game.MapParser.Instance.MapVo.shouhu == 0)
            {
                return;
            }
            
            com.game.vo.ShouHuVo vo = this.GetMeVoByType<com.game.vo.PlayerVo>().shouHuVO;
            if (vo != null)
            {
                if(!GoBase) { return; }
                Vector3 UsePos = GoBase.transform.position;
                vo.X = UsePos.x - 1;
                vo.Y = UsePos.z + 1;
                vo.MasterDisplay = this;
                // Half scale after loading. No isShowGuard toggle is applied; only the cloth is
                // hidden for other players under the hide-players setting.
                vo.ModelLoadCallBack = (BaseDisplay e) => 
                {
                    if (!e.GoBase) { return; }
                    e.GoBase.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

                    if (com.game.AppMap.Instance.me != this && com.game.module.test.Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.HidePlayerInMap && !this.GetMeVoByType<com.game.vo.PlayerVo>().isMachine)
                    {
                        if (e.GoCloth != null)
                        {
                            e.GoCloth.SetActive(false);
                        }
                    }
                };
                shouHuDisplay = DisplayCreater.CreateShouHu(vo, true);
            }
        }
        public void DisposeShouHuDisplay()
        {
            if (shouHuDisplay != null)
            {
                shouHuDisplay.Dispose();
                shouHuDisplay = null;
            }
        }

        /// <summary>
        /// Shows enemyVo's player info in the top-left panel only while MapMode.IsShowHead is
        /// nonzero. It also hides the other head immediately, turns off the DEF slider and clears
        /// DamageCheck.ShowOtherHead.
        /// </summary>
        public void OpenHpValue(PlayerDisplay enemyVo)
        {
            var vo = enemyVo.Vo as com.game.vo.PlayerVo;

            if (
                com.game.module.test.Singleton<com.game.module.map.MapMode>.Instance.IsShowHead != 0
                )
            {
                com.game.module.test.Singleton<com.game.module.main.MainTopLeftView>.Instance.GetPlayerInfo(vo);
                com.game.module.test.Singleton<com.game.module.main.MainTopLeftView>.Instance.HideOtherHead(0f);
                com.game.module.test.Singleton<com.game.module.main.MainTopLeftView>.Instance.DEF_Slider.SetActive(false);
                com.game.module.fight.arpg.DamageCheck.Instance.ShowOtherHead = false;
            }
        }

        /// <summary>
        /// Handler subscribed to the PlayerVo DataUpdatedHandler in AddScript. It dispatches on the
        /// update code.
        /// </summary>
        protected void MyDataUpdate(int code)
        {
            if (code == com.game.vo.BaseRoleVo.DATA_HP_UPDATE)
            {
                // Roles whose health bar is suppressed by CheckHealthHide ignore HP updates
                // entirely.
                if (CheckHealthHide())
                    return;
                // hide is true when the role is not hidden, not NoBeFind and not hidden as a
                // player. Because it is passed to SetActive, true shows the bar.
                bool hide = !(this.GetMeVoByType<com.game.vo.BaseRoleVo>().isHide() || NoBeFind || IsHidePlayer(null));
                if (_healthSlider != null)
                {
                    var vo = this.Vo as com.game.vo.PlayerVo;
                    // Fill ratio of current HP to maximum HP: CurHp 30 with Hp 120 gives 0.25.
                    _healthSlider.value = vo.CurHp / (float)vo.Hp;
                    // At zero HP the whole bar frame and the top-left enemy head are hidden, and
                    // the method returns before the normal visibility update.
                    if (vo.CurHp == 0)
                    {
                        com.game.module.fight.arpg.DamageCheck.Instance.ShowOtherHead = false;
                        com.game.module.test.Singleton<com.game.module.main.MainTopLeftView>.Instance.HideOtherHead(0.3f);
                        com.game.module.test.Singleton<com.game.module.main.MainTopLeftView>.Instance.DEF_Slider.SetActive(false);
                        _healthSlider.transform.parent.gameObject.SetActive(false);
                        return;
                    }
                    _healthSlider.transform.parent.gameObject.SetActive(hide);
                    _healthSlider.gameObject.SetActive(hide);
                   
                }
            }
            else if (code == 50005)
            {
                // Update code 50005 rebuilds the ShouHu display from the current VO.
                ResetShouHuDisplay();
            }
            else if (code == 50001)
            {
                // Update code 50001 rebuilds the guard display.
                ResetGuardDisplay();
            }
            else if (code == 50006)
            {
                // Update code 50006 rebuilds the maid display.
                ResetMaidDisplay();
            }
            else if (code == 50002)
            {
                // Update code 50002 only changes the existing guard's visibility to match
                // isShowGuard; it does not rebuild the guard.
                if (guardDisplay != null && guardDisplay.GoBase != null)
                {
                    guardDisplay.GoBase.SetActive(com.game.module.test.Singleton<com.game.module.GuardSprite.GuardSpriteMode>.Instance.isShowGuard);
                }
            }
        }

        /// <summary>
        /// Shows the health bar frame only on maps whose type is not 1 and that need sync, and only
        /// when a slider exists.
        /// </summary>
        public void HpViewShow()
        {
            if (_healthSlider != null && com.game.MapParser.Instance.MapVo.type != 1 && com.game.MapParser.Instance.NeedSyn)
            {
                if (_healthSlider != null)
                {
                    _healthSlider.transform.parent.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Adds the player controller and its sub-controllers to the model object. An existing
        /// PlayerControler makes the call return at once, which prevents duplicate components and a
        /// second MyDataUpdate subscription.
        /// </summary>
        protected override void AddScript(GameObject go)
        {

            if (go.GetComponent<com.elrinia.bases.display.controler.PlayerControler>() != null)
            {
                return;
            }
            Controller = go.AddComponent<com.elrinia.bases.display.controler.PlayerControler>();
            Controller.Me = this;

            // The skill controller must get MeController before Init runs.
            Controller.SkillController = go.AddComponent<com.elrinia.bases.controller.SkillController>();
            Controller.SkillController.MeController = Controller as com.elrinia.bases.display.controler.PlayerControler;
            Controller.SkillController.Init();

            var playerMoveController = go.AddComponent<com.elrinia.bases.controller.PlayerMoveController>();
            Controller.MoveController = playerMoveController;
            var playerAttackController = go.AddComponent<com.elrinia.bases.controller.PlayerAttackController>();
            playerAttackController.MeController = Controller as com.elrinia.bases.display.controler.ActionControler;
            Controller.AttackController = playerAttackController;
            // An ActionEventController already on GoCloth is reused rather than duplicated; either
            // way it shares the same skill controller.
            Controller.ActionEventController = this.GoCloth.GetComponent<ActionEventController>() ??
                this.GoCloth.AddComponent<ActionEventController>();
            Controller.ActionEventController.SkillController = Controller.SkillController;
            Controller.ACTControler = null;
            var playerBeAttackedController = go.AddComponent<com.elrinia.bases.controller.PlayerBeAttackedController>();
            playerBeAttackedController.meController = Controller as com.elrinia.bases.display.controler.ActionControler;
            Controller.BeAttackedController = playerBeAttackedController;
            var playerDeathController = go.AddComponent<com.elrinia.bases.controller.PlayerDeathController>();
            playerDeathController.MeController = Controller as com.elrinia.bases.display.controler.ActionControler;
            Controller.DeathController = playerDeathController;
            // The AI controller is the JianShiAiController component; SetPetAIEnabled toggles the
            // same AiController slot on pets.
            var meAiController = go.AddComponent<com.elrinia.bases.controller.JianShiAiController>();
            meAiController.MeController = Controller as com.elrinia.bases.display.controler.ActionControler;
            Controller.AiController = meAiController;

            // The BoxCollider cached here is later used by InitNameObj to place the name and pivot
            // children.
            BoxCollider = GoCloth.GetComponent<BoxCollider>();
            SetStandClothGoPosition();

            this.GetMeVoByType<com.game.vo.PlayerVo>().Controller = Controller as com.elrinia.bases.display.controler.ActionControler;

            var vo = Vo as com.game.vo.PlayerVo;
            // Dispose removes this subscription; without that, the VO would keep calling into a
            // disposed display.
            vo.DataUpdatedHandler += MyDataUpdate;
        }

        /// <summary>
        /// After the base setup, the bar is shown unless the role is hidden, NoBeFind or suppressed
        /// by CheckHealthHide. It uses style 0 when the local player's fight mode treats this
        /// player as an enemy and style 1 otherwise.
        /// </summary>
        public override void InitHealthView(GameObject healthView)
        {
            base.InitHealthView(healthView);
            bool hide = !(this.GetMeVoByType<com.game.vo.BaseRoleVo>().isHide() || NoBeFind);
            if (CheckHealthHide())
                hide = false;
            healthView.gameObject.SetActive(hide);
            _healthSlider.gameObject.SetActive(hide);
            if (com.game.module.test.Singleton<Com.Game.Module.Role.SkillMode>.Instance.CheckEmenyByFightMode(com.game.vo.MeVo.instance, Vo as com.game.vo.PlayerVo))
            {
                SetGoHealthStyle(0);
            }
            else
            {
                SetGoHealthStyle(1);
            }
            
        }

        /// <summary>
        /// 重置玩家Display
        /// </summary>
        public void InitHealthView(){
            // Parameterless overload: re-applies the health view setup to the controller's
            // existing health object, if there is one.
            if (Controller != null && Controller.GoHealth != null)
            {
                InitHealthView(Controller.GoHealth);
            }
        }

        /// <summary>
        /// For the local player the bar is suppressed except in cross-team duels; other players are
        /// suppressed only on maps of type 8.
        /// </summary>
        private bool CheckHealthHide()
        {
            if (com.game.AppMap.Instance.me == this)
            {
                if (com.game.MapParser.Instance.IsCrossTeamDuel)
                {
                    return false;
                }
                return true;
            }
            return com.game.MapParser.Instance.MapVo.type == 8;
        }

        /// <summary>
        /// Null when Vo is not a BaseRoleVo.
        /// </summary>
        public com.game.vo.BaseRoleVo GetVo()
        {
            return Vo as com.game.vo.BaseRoleVo;
        }

        /// <summary>
        /// Clears the killer, resets the action state to 0, starts temporary invincibility, shows
        /// the shadow again and refreshes the HP bar through MyDataUpdate.
        /// </summary>
        public void Relive()
        {
            if (Controller.killer != null)
            {
                Controller.killer = null;
            }
            Controller.ACTControler.SetState(0);
            ShowInvincibleEffect();
            ShowFootShadow(true);
            MyDataUpdate(com.game.vo.BaseRoleVo.DATA_HP_UPDATE);
        }

        /// <summary>
        /// Does nothing before the controller exists; otherwise the controller's DoDeath handles
        /// death.
        /// </summary>
        public virtual void Death()
        {
            if (Controller == null)
            {
                return;
            }
            Controller.DoDeath();
        }

        /// <summary>
        /// IsUnbeatable stays true until effect "1000" calls its finish callback, which resets the
        /// flag.
        /// </summary>
        public void ShowInvincibleEffect()
        {
            GetVo().IsUnbeatable = true;
            com.game.module.effect.EffectMgr.Instance.CreateMainFollowEffect("1000", GoCloth, Vector3.zero, false, delegate
            {
                GetVo().IsUnbeatable = false;
            });
        }

        /// <summary>
        /// Destroys any earlier Gami effect first. A GamiID of 0 leaves the player with no Gami
        /// effect.
        /// </summary>
        public void ShowGamiVoEffect()
        {
            if (effectObj != null)
            {
                UnityEngine.Object.Destroy(effectObj);
                effectObj = null;
            }
            uint effectId = this.GetMeVoByType<com.game.vo.PlayerVo>().GamiID;
            if (effectId == 0)
            {
                return;
            }
            // The effect is attached to GoCloth 0.4 units lower, and GamiEffectCreatCallBack
            // receives the created object.
            com.game.module.effect.EffectMgr.Instance.CreateMainFollowEffect(effectId.ToString(), GoCloth, new Vector3(0, -0.4f, 0), false, null, GamiEffectCreatCallBack, true);
        }

        /// <summary>
        /// Stores the created effect so the next call can destroy it, and reparents it under
        /// GoBase.
        /// </summary>
        private void GamiEffectCreatCallBack(GameObject go)
        {
            effectObj = go;
            go.transform.parent = GoBase.transform;
        }

        /// <summary>
        /// Returns the collect model to the asset cache and resets curCollectId so a later
        /// SetCollect with the same id loads again. The VO handler is removed before the companions
        /// are disposed, and base.Dispose runs last.
        /// </summary>
        public override void Dispose()
        {
            if (colloectMode != null)
            {
                com.game.manager.AssetManager.Instance.AddGCache(colloectUrl, colloectMode);
                colloectMode = null;
            }
            curCollectId = 0;
            if (goMeditation != null)
            {
                goMeditation.Clear(true);
                goMeditation = null;
            }
            ChangeBodyPet = null;
            if (Vo != null && Vo is com.game.vo.PlayerVo)
            {
                (Vo as com.game.vo.PlayerVo).DataUpdatedHandler -= MyDataUpdate;
            }
            DisposePets();
            DisposeGuard();
            DisposeShouHuDisplay();
            DisposeMaid();

            if (GoTitle)
            {
                UnityEngine.Object.Destroy(GoTitle);
            }
            GoTitle = null;
            DisposeConvoyMode();
            base.Dispose();
        }

        /// <summary>
        /// Title root whose numbered children are filled by SetTitleId; Dispose destroys it.
        /// </summary>
        public GameObject GoTitle { get; set; }

        /// <summary>
        /// Writes the name into the "obj/label" UILabel under the name plate, then repositions the
        /// medal.
        /// </summary>
        public void ResetName(string newName)
        {
            NGUITools.FindInChild<UILabel>(Controller.GoName, "obj/label").text = newName;
            ChangeMedalPosition();
        }

        //显示和隐藏LabelTitle
        public bool SetTitleVisible(bool val)
        {
            // Without a title object the result is always false. A request to show is overridden
            // in order: off unless the map type is 4, back on for the couple on marry maps, then
            // off while meditating or while GoBase is inactive. On a type 4 map a meditating
            // player therefore gets false.
            if (GoTitle != null)
            {
                if (val)
                {
                    if (com.game.MapParser.Instance.MapVo.type != 4)//是否场景支持显示称号
                    {
                        val = false;
                    }
                    if (com.game.MapParser.Instance.IsMarryMap)
                    {
                        if (Vo.Id == com.game.module.test.Singleton<com.game.module.marry.MarryMode>.Instance.MarryIdA || Vo.Id == com.game.module.test.Singleton<com.game.module.marry.MarryMode>.Instance.MarryIdB)
                        {
                            val = true;
                        }
                    }
                    if ((Vo as com.game.vo.BaseRoleVo).IsMeditation())
                    {
                        val = false;
                    }
                    if (!GoBase.activeInHierarchy)//活动层级
                    {
                        val = false;
                    }
                }
                // The returned value is exactly the state that was applied.
                GoTitle.SetActive(val);
            }
            else
            {
                val = false;
            }
            return val;
        }

        /// <summary>
        /// Keeps the meditation effect while the role is meditating with visible cloth, and is
        /// either the local player or not in random-run mode. In every other case it shows the
        /// title and clears the effect.
        /// </summary>
        public void SetMeditationEffect()
        {
            com.game.vo.BaseRoleVo vo = Vo as com.game.vo.BaseRoleVo;
            if (vo.IsMeditation() && GoCloth != null && GoCloth.activeInHierarchy
                    && (Vo == com.game.vo.MeVo.instance || com.game.module.test.Singleton<com.game.module.login.LoginControl>.Instance.NeedRandomRun == false)
                    )
            {
                return;
            }
            if (goMeditation != null)
            {
                SetTitleVisible(true);
                goMeditation.Clear(true);
                goMeditation = null;
            }
        }

        /// <summary>
        /// Replaces any stored meditation controller with the one on obj. If the role has stopped
        /// meditating or has no controller, the new effect is cleared at once and the title hidden;
        /// otherwise the title is shown.
        /// </summary>
        private void MeditationEffect(GameObject obj)
        {
            if (goMeditation != null)
            {
                goMeditation.Clear(true);
                goMeditation = null;
            }
            goMeditation = obj.GetComponent<com.game.module.effect.EffectControler>();
            if (!(Vo as com.game.vo.BaseRoleVo).IsMeditation() || Controller == null)
            {
                SetTitleVisible(false);
                goMeditation.Clear(true);
                goMeditation = null;
            }
            else
            {
                SetTitleVisible(true);
            }
        }

        /// <summary>
        /// Fills up to four title slots, stacked upward. All widgets are disabled first, so only
        /// slots with a resolved title are re-enabled by SetTitle.
        /// </summary>
        public void SetTitleId(List<uint> titleList)
        {
            if (GoTitle == null)
            {
                return;
            }
            UIWidget[] tList = GoTitle.GetComponentsInChildren<UIWidget>(true);
            foreach (UIWidget value in tList)
            {
                value.enabled = false;
            }
            Vector3 pos = Vector3.zero;
            Vector3 posP = Vector3.zero;
            // The first title sits at y 5. Each shown title moves the next slot up by its sprite
            // height plus 1, so a 30-pixel title puts the next one at y 36.
            pos.y = 5;
            for (int i = 0; i < 4; ++i)
            {
                if (titleList != null && titleList.Count > i)
                {
                    // When a title cannot be resolved the slot is skipped. It is not deactivated,
                    // but its widgets stay disabled from the loop above.
                    var tmpTxt = SetTitleInfo(GoTitle, titleList[i], i, false, playerVo.GetCurHateID());
                    if (tmpTxt == null)
                        continue;
                    TitleStarController tcontroller = null;
                    var titleVo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysTitleVo>(titleList[i]);
                    // Titles with a star count above 10 get stars drawn 35 units up. For other
                    // titles, stars left from an earlier title are reset to 0.
                    if (titleVo != null && titleVo.star > 10)
                    {
                        tcontroller = tmpTxt.gameObject.AddMissingComponent<TitleStarController>();
                        Vector2 starPos = Vector2.zero;
                        starPos.y = 35;
                        tcontroller.ShowStars(titleVo.star, starPos,1,28);
                    }
                    else
                    {
                        tcontroller = tmpTxt.gameObject.GetComponent<TitleStarController>();
                        if (tcontroller != null)
                        {
                            tcontroller.ShowStars(0, Vector2.zero,1,28);
                        }
                    }

                    UISpriteData rSprieData = tmpTxt.atlas.GetSprite(tmpTxt.spriteName);
                    tmpTxt.transform.parent.localPosition = pos;
                    pos = tmpTxt.transform.parent.localPosition;
                    pos.y += rSprieData.height + 1;
                    // The sprite is offset downward by its bottom padding so that padding does not
                    // leave a gap between stacked titles.
                    posP.y = -rSprieData.paddingBottom;
                    tmpTxt.transform.localPosition = posP;
                }
                else
                {
                    // A slot beyond the list length is turned off through the child named by its
                    // index.
                    NGUITools.FindChild(GoTitle, i.ToString()).SetActive(false);
                }
            }
        }

        /// <summary>
        /// Hides the "obj/xunZhang" sprite under the name plate; the medalID argument does not
        /// affect the result.
        /// </summary>
        public void SetMedal(uint medalID)
        {
            UISprite go = NGUITools.FindInChild<UISprite>(Controller.GoName, "obj/xunZhang");

            NGUITools.SetActive(go, false);
        }

        /// <summary>
        /// Trap id of the current collect model. SetCollect ignores repeated calls with the same
        /// id.
        /// </summary>
        uint curCollectId = 0;
        string colloectUrl;
        private GameObject colloectMode;

        /// <summary>
        /// Returns the previous collect model to the cache before loading the model and material
        /// named by the trap table entry.
        /// </summary>
        public void SetCollect(uint collect)
        {
            if (curCollectId == collect)
            {
                return;
            }
            curCollectId = collect;
            if (colloectMode != null)
            {
                com.game.manager.AssetManager.Instance.AddGCache(colloectUrl, colloectMode);
                colloectMode = null;
            }
            // An id with no trap entry still updates curCollectId, so the previous model is
            // removed and nothing new appears.
            var sysTrapVo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysTrapVo>(collect);
            if (sysTrapVo != null)
            {
                colloectUrl = "Model/Monster/" + sysTrapVo.res + "/Model/BIP.assetbundle";
                var hairColorUrl = "Model/Monster/" + sysTrapVo.res + "/FBX/Materials/" + sysTrapVo.print + ".assetbundle";
                com.game.manager.BatchLoader.LoadUnit(colloectUrl, hairColorUrl, LoadColloectCallBack, false, true);
            }
        }

        /// <summary>
        /// If the display stopped being used while the model loaded, the model goes straight back
        /// to the cache instead of being attached.
        /// </summary>
        private void LoadColloectCallBack(GameObject obj)
        {
            if (!IsUsing)
            {
                com.game.manager.AssetManager.Instance.AddGCache(colloectUrl, obj);
                return;
            }
            // Places the model above the "name" child at half scale, raised 0.15 units with zero
            // rotation.
            colloectMode = obj;
            var nameObject = NGUITools.FindChild(GoBase, "name");
            colloectMode.transform.parent = nameObject.transform;
            colloectMode.transform.localPosition = new Vector3(0, 0.15f, 0);
            colloectMode.transform.localEulerAngles = Vector3.zero;
            colloectMode.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }

        /// <summary>
        /// In the TW_CHECK function mode the VIP sprite is always hidden, whatever the level.
        /// </summary>
        public void SetVip(byte vip)
        {
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                if (!GoVip)
                {
                    GoVip = NGUITools.FindInChild<UISprite>(Controller.GoName, "obj/vip");
                }
                NGUITools.SetActive(GoVip, false);
                return;
            }

            if (!GoVip && Controller.GoName)
            {
                GoVip = NGUITools.FindInChild<UISprite>(Controller.GoName, "obj/vip");
            }
            if (GoVip)
            {
                NGUITools.SetActive(GoVip, vip > 0);
                GoVip.gameObject.SetActive(vip > 0 ? true : false);
                // The background index comes from integer division: VIP 7 gives 7 / 5 + 1 = 2, and
                // VIP 0 to 4 give 1.
                GoVip.spriteName = "VIP_background" + ((vip / 5) + 1);
                NGUITools.FindChild(GoVip.gameObject, "vip_Level").GetComponent<UILabel>().text = vip.ToString();
                // VIP visibility changes the medal offset, so the medal is repositioned after
                // every update.
                ChangeMedalPosition();
            }
        }

        /// <summary>
        /// Name-plate widgets cached after their first lookup under Controller.GoName.
        /// </summary>
        private UILabel GoScore;
        private UILabel GoAtips;
        private UILabel GoLoveName;
        private UILabel GoGuildName;
        private UISprite GoVip;
        private UISprite GoMedal;
        private GameObject GoRevenge;

        /// <summary>
        /// An id of 0 means this player's own id. The "obj/relative" marker shows when FriendMode
        /// lists that id for revenge.
        /// </summary>
        public void SetRevenge(ulong id = 0)
        {
            if (id == 0)
            {
                id = this.GetVo().Id;
            }
            if (GoRevenge == null && Controller != null)
            {
                GoRevenge = NGUITools.FindChild(Controller.GoName, "obj/relative");
            }
            if (GoRevenge != null)
            {
                GoRevenge.SetActive(com.game.module.test.Singleton<Com.Game.Module.Friend.FriendMode>.Instance.isRevenge(id));
            }
        }

        /// <summary>
        /// Without a medal it does nothing. With a visible VIP sprite the medal anchors 45 units
        /// left; otherwise it anchors 6 units left.
        /// </summary>
        public void ChangeMedalPosition()
        {
            if (!GoMedal)
            {
                return;
            }
            if (GoVip && GoVip.gameObject.activeSelf)
            {
                GoVip.GetComponent<UIAnchor>().enabled = true;
                GoMedal.GetComponent<UIAnchor>().unitOffset = new Vector2(-45, 0);
                GoMedal.GetComponent<UIAnchor>().enabled = true;
            }
            else
            {
                GoMedal.GetComponent<UIAnchor>().unitOffset = new Vector2(-6, 0);
                GoMedal.GetComponent<UIAnchor>().enabled = true;
            }
        }

        /// <summary>
        /// The label argument is not read. The local player's text is blue, and other players are
        /// red when the fight mode makes them enemies and blue otherwise.
        /// </summary>
        private Color ResetHeadTextColor(UILabel lab)
        {
            var target = this.GetMeVoByType<com.game.vo.PlayerVo>();
            //自己的角色改成蓝色
            if (target == com.game.vo.MeVo.instance)
            {
                return com.game.consts.ColorConst.BLUE_COLOR2;
            }
            else
            {
                bool isEmeny = com.game.module.test.Singleton<Com.Game.Module.Role.SkillMode>.Instance.CheckEmenyByFightMode(target, com.game.vo.MeVo.instance);
                if (isEmeny)
                {
                    return com.game.consts.ColorConst.red;
                }
                return com.game.consts.ColorConst.BLUE_COLOR2;
            }
        }

        /// <summary>
        /// The guild label shows only for a positive guild position. It reads "name [position]",
        /// plus an extra word when the guild is the current siege guild. The labels are then
        /// restacked.
        /// </summary>
        public void SetGuildName(uint guildId, string guildName, byte guildPosition)
        {
            if (Controller == null)
            {
                return;
            }
            if (!GoGuildName && Controller.GoName)
            {
                GoGuildName = NGUITools.FindInChild<UILabel>(Controller.GoName, "obj/guildName");
            }
            if (GoGuildName)
            {
                NGUITools.SetActive(GoGuildName, guildPosition > 0);
                if (guildPosition > 0)
                {
                    // The siege suffix is added only when guildId is nonzero and equals
                    // GuildSiegeMode.SiegeGuildId.
                    GoGuildName.text = guildName + " [" + com.game.module.test.Singleton<Com.Game.Module.Guild.GuildMode>.Instance.GetPositionStr((Com.Game.Module.Guild.GuildPosition)guildPosition) + "]" + (guildId > 0 && guildId == com.game.module.test.Singleton<com.game.module.GuildSiege.GuildSiegeMode>.Instance.SiegeGuildId ? LanguageManager.GetWord("PlayerDisplay_400") : string.Empty);
                }
                GoGuildName.color = ResetHeadTextColor(GoGuildName);
                ChangeObjNamePosition();
            }
        }

        /// <summary>
        /// A non-empty partner name is formatted together with the love-state call name; an empty
        /// name is left empty.
        /// </summary>
        public void SetLoveName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                com.game.vo.PlayerVo pvo = this.GetMeVoByType<com.game.vo.PlayerVo>();
                name = string.Format(LanguageManager.GetWord("PlayerDisplay_200"), name, com.game.module.test.Singleton<Assets.Scripts.com.game.module.Love.LoveMode>.Instance.GetLoveCallName(pvo.loveState));
            }

            if (!GoLoveName && Controller.GoName)
            {
                GoLoveName = NGUITools.FindInChild<UILabel>(Controller.GoName, "obj/loveName");
            }
            if (GoLoveName)
            {
                // On brawl, king-war finals and guild battle maps, the love label is hidden and
                // the layout is not recalculated.
                if (com.game.MapParser.Instance.IsLuanDou || com.game.MapParser.Instance.IsKingWarFinals || com.game.MapParser.Instance.IsGuildPreBattleMap || com.game.MapParser.Instance.IsGuildPromotionMap)
                {
                    NGUITools.SetActive(GoLoveName, false);
                    return;
                }
                NGUITools.SetActive(GoLoveName, true);
                // An empty name keeps the label active with no text; ChangeObjNamePosition then
                // leaves it out of the stack.
                GoLoveName.text = name;
                GoLoveName.color = ResetHeadTextColor(GoLoveName);
                ChangeObjNamePosition();
            }
        }

        /// <summary>
        /// On the first call it only looks up the "obj/atips" label and hides it.
        /// </summary>
        public void SetAtips(byte achieveLvl)
        {
            if (!GoAtips && Controller.GoName)
            {
                GoAtips = NGUITools.FindInChild<UILabel>(Controller.GoName, "obj/atips");
                NGUITools.SetActive(GoAtips, false);
            }
        }

        /// <summary>
        /// Toggles the "obj/hook" marker; it returns quietly when there is no controller or name
        /// plate.
        /// </summary>
        public void SetHook(bool v)
        {
            if (!Controller || !Controller.GoName)
            {
                return;
            }
            NGUITools.FindChild(Controller.GoName, "obj/hook").SetActive(v);
        }

        /// <summary>
        /// On the first call it finds the "score" label, sets the font size to 16 and makes the
        /// label follow the "name" child. The follower's handler disables it.
        /// </summary>
        public void SetScore(uint score)
        {
            if (!GoScore && Controller.GoName)
            {
                GoScore = NGUITools.FindInChild<UILabel>(Controller.GoName, "score");
                GoScore.fontSize = 16;
                GameObject nameO = NGUITools.FindChild(GoBase, "name");
                var f = NGUITools.AddMissingComponent<UIFollowTarget>(GoScore.gameObject);
                f.handler = (UIFollowTarget o) =>
                {
                    o.enabled = false;
                };
                f.target = nameO.transform;
            }
            if (GoScore)
            {
                // The score shows only on guild promotion maps; each update there turns the
                // follower on again.
                if (com.game.MapParser.Instance.IsGuildPromotionMap)
                {
                    NGUITools.SetActive(GoScore, true);
                    GoScore.text = LanguageManager.GetWord("PlayerDisplay_300") + score;
                    var w = GoScore.gameObject.GetComponent<UIFollowTarget>();
                    if (w)
                    {
                        w.enabled = true;
                    }
                }
                else
                {
                    NGUITools.SetActive(GoScore, false);
                }
            }
        }

        /// <summary>
        /// Stacks the visible, non-empty achievement, guild and love labels downward in steps of
        /// 20. With atips hidden, guild sits at -20 and love at -40.
        /// </summary>
        private void ChangeObjNamePosition()
        {
            var objs = new UILabel[] { GoAtips, GoGuildName, GoLoveName };

            float offsetY = -20f;
            foreach (var item in objs)
            {
                if (item && item.gameObject && item.gameObject.activeSelf && string.IsNullOrEmpty(item.text) == false)
                {
                    item.transform.localPosition = new Vector3(0, offsetY, 0);
                    offsetY = offsetY - 20f;
                }
            }
        }

        /// <summary>
        /// Looks up a title sprite. Id 99999 goes straight to SetTitle with monstid. A table entry
        /// with a nonzero res_id uses that res_id. An entry with res_id 0 hides go and returns
        /// null.
        /// </summary>
        public static UISprite SetTitleInfo(GameObject go, uint titleId, int index = 0, bool isMarry = false, uint monstid = 0)
        {
            if (titleId == 99999)
            {
                return SetTitle(go, titleId, index, monstid);
            }
            com.game.data.SysTitleVo titleSVO = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysTitleVo>(titleId);
            if (titleSVO != null && titleSVO.res_id != 0)
            {
                return SetTitle(go, (uint)titleSVO.res_id, index);
            }
            else if (titleSVO == null)
            {
                // Ids with no table entry are offset into other tables. 200015 reads fame entry
                // 15. Ids from 100000 to 199999 read love reward entries only when the local
                // player's level is at least 75.
                if (titleId >= 200000)
                {
                    com.game.data.SysfameVo sysFameVO = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysfameVo>(titleId - 200000);
                    if (sysFameVO != null)
                        return SetTitle(go, sysFameVO.res_id, index);
                }
                else if (titleId >= 100000 && titleId < 200000 && com.game.vo.MeVo.instance.Level >= 75)
                {
                    com.game.data.SysLoveRewardVo sysLoveRewardVO = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysLoveRewardVo>(titleId - 100000);
                    if (sysLoveRewardVO != null)
                        return SetTitle(go, sysLoveRewardVO.title, index, 0);
                }
            }
            else
            {
                go.SetActive(false);
                return null;
            }
            return null;
        }

        /// <summary>
        /// Activates go and the slot named by index, shows the "image" sprite under the res name at
        /// pixel-perfect size, and hides the slot's "monst" sprite.
        /// </summary>
        private static UISprite SetTitle(GameObject go, uint res, int index = 0, uint monstid = 0)
        {
            go.SetActive(true);
            NGUITools.FindChild(go, index.ToString()).SetActive(true);
            UISprite sprite = NGUITools.FindInChild<UISprite>(go, index + "/image");
            sprite.enabled = true;
            sprite.spriteName = res.ToString();
            sprite.MakePixelPerfect();
            UISprite monst = NGUITools.FindInChild<UISprite>(go, index + "/monst");
            if (monst != null)
            {
                monst.enabled = false;
                monst.gameObject.SetActive(false);
            }
            return sprite;
        }

        /// <summary>
        /// Resolves the title through the love reward table only; a missing entry hides go and
        /// returns null.
        /// </summary>
        public static UISprite SetMarryTitleInfo(GameObject go, uint titleId, int index = 0)
        {
            com.game.data.SysLoveRewardVo titleInfoVO = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysLoveRewardVo>(titleId);
            if (titleInfoVO != null)
            {
                return SetTitle(go, titleInfoVO.title, index);
            }
            else
            {
                go.SetActive(false);
            }
            return null;
        }

        /// <summary>
        /// 吸血，次方法有侵入性，请不要复用。使用后请关闭生效判定。
        /// </summary>
        /// <param name="cutHp">攻击目标所扣的血量</param>
        public ulong BloodSucking(ulong cutHp)
        {
            // Applies only when the weapon special id is 34 and arguments exist. arg[0] is the
            // chance out of 10000, arg[1] the heal rate per 10000 of damage, and arg[2] the cap.
            if (Vo.WeaponSpcID == 34 && Vo.WeaponSpcArg != null)
            {
                int[] arg = Vo.WeaponSpcArg;
                if (UnityEngine.Random.Range(0, 10000) < arg[0])
                {
                    // With arg {2500, 500, 100} and 4000 damage, the heal is 4000 × 0.0001 × 500 =
                    // 200, which arg[2] caps at 100. The roll succeeds one time in four.
                    ulong addValues = (ulong)(cutHp * 0.0001f * arg[1]);
                    if (addValues > 0)
                    {
                        if (addValues > (ulong)arg[2])
                            addValues = (ulong)arg[2];
                        var playerSelf = this.GetMeVoByType<com.game.vo.PlayerVo>();
                        // Roles with isNouseHp gain nothing and the method returns 0.
                        if (playerSelf.isNouseHp()) { return 0; }
                        // Healing is clamped to maximum HP, but the returned and displayed amount
                        // is the amount before clamping.
                        playerSelf.CurHp += addValues;
                        if (playerSelf.CurHp > playerSelf.Hp)
                        {
                            playerSelf.CurHp = playerSelf.Hp;
                        }

                        com.game.Public.Hud.HeadInfoItemManager.Instance.ShowHeadInfoByTarget(this, com.game.Public.Hud.HeadInfoItemType.HP, "+" + addValues);
                        return addValues;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Marks this display as a player for skill synchronisation.
        /// </summary>
        public override Com.Game.Module.Role.SkillSynType GetSkillSynType()
        {
            return Com.Game.Module.Role.SkillSynType.Player;
        }

        /// <summary>
        /// Stores the change-body flags, stops walking, copies the current position into the VO and
        /// forces a model rebuild through SetVo. HP is scaled afterwards: a ratio of 3 multiplies
        /// CurHp by 3 on change, and reverting divides by the previous ratio, so 300 becomes 100.
        /// </summary>
        public void ChangeBody(com.game.vo.PlayerVo vo, bool changeBody, int triggerType = -1, uint attackRadio = 1)
        {
            vo.ChangedBody = changeBody;
            vo.ChangedTriggerType = triggerType;
            // The old ratio is read before it is overwritten, because reverting needs it.
            uint lastAttackRadio = vo.ChangeAttackRadio;
            vo.ChangeAttackRadio = attackRadio;
            (Controller as com.elrinia.bases.display.controler.ActionControler).StopWalk(true);
            vo.X = Controller.transform.position.x;
            vo.Y = Controller.transform.position.z;
            // Clearing this flag before SetVo makes the model load again instead of reusing the
            // current one.
            isCreatedModeSucced = false;
            SetVo(vo, true);
            if (changeBody && attackRadio > 1)
            {
                vo.CurHp *= attackRadio;
            }
            else if (!changeBody && lastAttackRadio > 1)
            {
                vo.CurHp /= lastAttackRadio;
            }
        }

        /// <summary>
        /// Rebuilds the model from the current VO. With setPos, the VO first takes the controller's
        /// position so the new model appears where the old one stood.
        /// </summary>
        public void ReLoad(bool setPos = true)
        {
            if (Controller != null)
            {
                (Controller as com.elrinia.bases.display.controler.ActionControler).StopWalk(true);
            }
            if (setPos && Controller != null)
            {
                Vo.X = Controller.transform.position.x;
                Vo.Y = Controller.transform.position.z;
            }
            isCreatedModeSucced = false;
            SetVo(Vo, true);
        }

        /// <summary>
        /// Places or creates the "name" and "pivot" children above the model. Without cloth or a
        /// collider it returns null.
        /// </summary>
        public virtual GameObject InitNameObj()
        {
            if (!GoCloth)
            {
                return null;
            }
            BoxCollider coll = BoxCollider;
            if (coll == null)
            {
                return null;
            }
            // The height is collider size plus 0.1, scaled by the cloth's y scale, plus the
            // cloth's local y and any ACTControler offset. Size 1.9, scale 1 and local y 0 put the
            // name at 2.0 and the pivot at 2.3.
            float offsetY = (coll.size.y + 0.1f) * GoCloth.transform.localScale.y + GoCloth.transform.localPosition.y;
            if (Controller != null && Controller.ACTControler != null)
            {
                offsetY += Controller.ACTControler.offsetY;
            }
            GameObject nameObject = NGUITools.FindChild(GoBase, "name");
            if (nameObject == null)
            {
                nameObject = NGUITools.AddChild(GoBase);
                nameObject.name = "name";
            }
            nameObject.transform.localPosition = new Vector3(0, offsetY, 0);
            GameObject pivot = NGUITools.FindChild(GoBase, "pivot");
            if (pivot == null)
            {
                pivot = NGUITools.AddChild(GoBase);
                pivot.name = "pivot";
            }
            pivot.transform.localPosition = new Vector3(0, offsetY + 0.3f, 0);
            return nameObject;
        }

        /// <summary>
        /// 获取实际朝向
        /// </summary>
        /// <returns></returns>
        public int GetRealDir()
        {
            // Maps the local Y rotation to a direction code from the table. The first bucket
            // covers 0 to 22.5 degrees and each later bucket is 45 degrees wide. An angle of 100
            // lands in the third bucket (67.5 to 112.5) and gives 7; 350 lands in the last bucket
            // and gives 5, the same code as the first. Without GoBase it returns 0.
            int dir = 0;
            if (GoBase == null)
            {
                return dir;
            }
            float a = GoBase.transform.localEulerAngles.y;
            int[] bucketDirs = new int[]
    			{
    				5,
    				2,
    				7,
    				3,
    				8,
    				4,
    				6,
    				1,
    				5
    			};
            float lowerBound = 0f;
            float bucketWidth = 22.5f;
            for (int i = 0; i < bucketDirs.Length; i++)
            {
                if (i != 0)
                {
                    bucketWidth = 45f;
                }
                if (a >= lowerBound)
                {
                    // The bound is advanced inside the comparison, so lowerBound moves forward on every
                    // pass where a >= lowerBound, whether or not this bucket matches. Moving the
                    // increment out of the condition would shift every bucket.
                    if (a < (lowerBound += bucketWidth))
                    {
                        dir = bucketDirs[i];
                    }
                }
            }
            return dir;
        }

        /// <summary>
        /// True when the loaded model's spirit state differs from whether the VO now has a
        /// FightSpirit, which means the model needs rebuilding.
        /// </summary>
        public bool NeedChangeSpirit
        {
            get
            {
                var vo = Vo as com.game.vo.PlayerVo;
                if (vo != null)
                {
                    return isSpirit != (vo.FightSpirit == null ? false : true);
                }
                return false;
            }
        }

        /// <summary>
        /// Loads the normal model URLs by default. With a FightSpirit and no change-body, it
        /// switches to awake-table paths and batch loading.
        /// </summary>
        protected override void CreateMode(string url)
        {
            isSpirit = false;
            _modelUrl = url;
            _modelMUrl = Vo.Mapping;
            var vo = Vo as com.game.vo.PlayerVo;
            bool batch = false;
            if (vo != null && vo.FightSpirit != null && !vo.ChangedBody)
            {
                isSpirit = true;
                vo.isFast = true;
                var sysFieldBossVo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysFightAwakeVo>(vo.FightSpirit.fsId);
                // Route 1 takes the model and materials from the Monster folders; any other route
                // uses the Role folders named after the model.
                if (sysFieldBossVo.route == 1)
                {
                    _modelUrl = "Model/Monster/" + sysFieldBossVo.model + "/Model/BIP.assetbundle";
                    _modelMUrl = "Model/Monster/" + sysFieldBossVo.model + "/FBX/Materials/" + sysFieldBossVo.res + ".assetbundle";
                }
                else
                {
                    _modelUrl = "Model/Role/" + sysFieldBossVo.model + "/Model/" + sysFieldBossVo.model + ".assetbundle";
                    _modelMUrl = "Model/Role/" + sysFieldBossVo.model + "/FBX/Materials/" + sysFieldBossVo.res + ".assetbundle";
                }
                batch = true;
            }
            com.game.manager.BatchLoader.LoadUnit(_modelUrl, _modelMUrl, (GameObject o) =>
            {
                LoadModelCallBack(o, _modelUrl);
            }, batch, false);
        }

        /// <summary>
        /// Uses the given weapon URLs unless the player is in a non-route-1 spirit form. In that
        /// form the awake id picks a weapon-change entry (10001 to 1001, 10002 to 1002, otherwise
        /// 1003), stores its id in WeaponId and builds from the VO weapon URLs.
        /// </summary>
        public override void CreateWeapon(string url, string effectUrl)
        {
            isSpiritWeapon = false;
            var vo = Vo as com.game.vo.PlayerVo;
            if (vo != null && vo.FightSpirit != null && !vo.ChangedBody)
            {
                var sysFieldBossVo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysFightAwakeVo>(vo.FightSpirit.fsId);
                if (sysFieldBossVo.route == 1)
                {
                    // Route 1 spirit forms fall through to the normal weapon URLs below.
                    isSpiritWeapon = false;
                }
                else
                {
                    com.game.data.SysWeaponChangeVo svo;
                    if (sysFieldBossVo.id == 10001)
                    {
                        svo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysWeaponChangeVo>(1001);
                    }
                    else if (sysFieldBossVo.id == 10002)
                    {
                        svo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysWeaponChangeVo>(1002);
                    }
                    else
                    {
                        svo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysWeaponChangeVo>(1003);
                    }
                    if (svo != null)
                    {
                        isSpiritWeapon = true;
                        vo.WeaponId = svo.id;
                    }
                    base.CreateWeapon(vo.weaponUrl, vo.weaponEffectUrl);
                    return;
                }
            }
            base.CreateWeapon(url, effectUrl);
        }

    }
}
