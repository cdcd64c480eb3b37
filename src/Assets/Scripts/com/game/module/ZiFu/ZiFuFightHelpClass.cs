/*
 * Runs the client side of a ZiFu pet battle. StartFight swaps the player's pet list for the chosen
 * attack pets with boosted HP, hides the player's own character, places the pets at a spawn point
 * and adds the enemy player, whose pets createEnemyVo builds with the same bonus. Update has to be
 * called from outside, since this class is not a MonoBehaviour. Each call keeps the camera on one
 * followed pet and, while checking is on, sends 1 once every enemy pet is at zero HP or 0 once
 * every own pet is. The single shared instance keeps the saved HP values and helper objects until
 * onExitFightMap destroys the objects and writes the HP back.
 */
using com.game;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using Com.Game.Module.Trump;
using com.game.vo;
using com.elrinia.bases.display.character;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.ZiFu
{
    internal class ZiFuFightHelpClass
    {
        /// <summary>
        /// Created lazily by Instance; all the state below belongs to this one object.
        /// </summary>
        private static ZiFuFightHelpClass _instance;
        public const int ziFuRolePos = 2000000;
        /// <summary>
        /// While true, each Update call tests the fight result; it is cleared as soon as a result
        /// is sent, so each fight sends only one.
        /// </summary>
        private bool check;
        public uint cameraFollowPetId;
        /// <summary>
        /// Empty object that StartFight binds the camera's MeTransform to, so moving this object
        /// moves the camera.
        /// </summary>
        private GameObject cameraTarget;
        private GameObject enemyBornPosGo;
        private GameObject meBornPosGo;
        /// <summary>
        /// Original values per pet object, captured before the fight bonus: Key is max Hp and Value
        /// is CurHp.
        /// </summary>
        private readonly Dictionary<TrumpVo, KeyValuePair<ulong, ulong>> savedPetHp = new Dictionary<TrumpVo, KeyValuePair<ulong, ulong>>();
        private Vector2[] bronPos = new Vector2[]
        {
             new Vector2(5.5f, 6.5f),
             new Vector2(8f, 9.3f)
        };

        public static ZiFuFightHelpClass Instance
        {
            get
            {
                // Built on first access; every later access returns the same object.
                if (_instance == null)
                {
                    _instance = new ZiFuFightHelpClass();
                }

                return _instance;
            }
        }

        public void Update()
        {
            if (check)
            {
                checkFightResult();
            }

            moveCameraFollowPet();
        }

        private void moveCameraFollowPet()
        {
            // Needs at least one pet, and a spawned controller on the first one; otherwise the
            // camera is left alone.
            if ((AppMap.Instance.me.PetList.Count > 0) && (AppMap.Instance.me.PetList[0].Controller != null))
            {
                foreach (PetDisplay t in AppMap.Instance.me.PetList)
                {
                    // Only the matching pet's position is copied, and the method returns once it
                    // is found, so the fallback below runs only when no pet has the followed id.
                    if (t.GetMeVoByType<TrumpVo>().Id == cameraFollowPetId)
                    {
                        if (cameraTarget != null)
                        {
                            cameraTarget.transform.position = t.Controller.transform.position;
                        }

                        return;
                    }
                }

                // Fallback moves the camera to the first entry of the player's pet list, using
                // that entry's Y as the world Z coordinate.
                Singleton<MapControl>.Instance.MyCamera.Move(new
                    Vector3(MeVo.instance.lingBaoList[0].X, 0f, MeVo.instance.lingBaoList[0].Y), true, false, false);
            }
        }

        public void SetCameraFollowPet(uint petId)
        {
            cameraFollowPetId = petId;
            moveCameraFollowPet();
        }

        public void setStartCheck(bool boo)
        {
            check = boo;
        }

        /// <summary>
        /// Enemies are tested first, so if both sides are wiped out by the same call, the result
        /// sent is 1 rather than 0.
        /// </summary>
        private void checkFightResult()
        {
            if (!MapParser.Instance.IsZiFuFight)
            {
                return;
            }

            if (!enemyLive())
            {
                Singleton<ZiFuControl>.Instance.sendAttackResult(1);
                setStartCheck(false);
            }
            else if (!selfLive())
            {
                Singleton<ZiFuControl>.Instance.sendAttackResult(0);
                setStartCheck(false);
            }
        }

        /// <summary>
        /// True as soon as one enemy pet has CurHp above zero; an empty list counts as all dead, so
        /// it reports 1 on the first check.
        /// </summary>
        private bool enemyLive()
        {
            using (var enumerator = Singleton<ZiFuMode>.Instance.enemyPlayerVo.lingBaoList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (enumerator.Current.CurHp > 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Same test on the player's own pet list; an empty list also counts as all dead.
        /// </summary>
        private bool selfLive()
        {
            using (var enumerator = MeVo.instance.lingBaoList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (enumerator.Current.CurHp > 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Expects ZiFuMode.AttackList to hold at least one id, because lingBaoList[0] is read
        /// after the list is rebuilt.
        /// </summary>
        public void StartFight()
        {
            var zifuLogItemList = new List<uint>();
            zifuLogItemList = Singleton<ZiFuMode>.Instance.AttackList;
            var list = new List<TrumpVo>();
            for (var i = 0; i < zifuLogItemList.Count; i++)
            {
                list.Add(Singleton<TrumpMode>.Instance.GetTrumpById(zifuLogItemList[i]));
            }

            // Emptied first so that only the chosen attack pets take part.
            MeVo.instance.ClearLingBaoList();
            foreach (TrumpVo trumpVO in list)
            {
                // Both sides get the same HP bonus, which keeps the fight even while lengthening
                // it. For example, a pet with 12000 HP enters with 62000 at full health. This
                // changes the shared TrumpVo objects until onExitFightMap restores their HP.
                if (!savedPetHp.ContainsKey(trumpVO))
                {
                    // Stored only once per pet object, so a second StartFight before
                    // onExitFightMap still computes Hp from the saved value and does not add the
                    // bonus twice.
                    savedPetHp[trumpVO] = new KeyValuePair<ulong, ulong>(trumpVO.Hp, trumpVO.CurHp);
                }

                trumpVO.Hp = savedPetHp[trumpVO].Key + 50000UL;
                trumpVO.CurHp = trumpVO.Hp;
                MeVo.instance.AddLingBaoVO(trumpVO);
            }

            var bornPosIndex = UnityEngine.Random.Range(0, bronPos.Length);
            if (meBornPosGo == null)
            {
                meBornPosGo = new GameObject("meBornPosGo");
            }

            // Fixed spawn point for the player's pets; the helper object is kept between fights
            // and only moved.
            meBornPosGo.transform.position = new Vector3(5.5f, 0f, 6.5f);
            if (cameraTarget == null)
            {
                cameraTarget = new GameObject("cameraTarget");
            }

            // The camera target starts on the spawn point, then SetCameraFollowPet moves it onto
            // the first pet.
            cameraTarget.transform.position = meBornPosGo.transform.position;
            SetCameraFollowPet(TrumpVo.long2int(MeVo.instance.lingBaoList[0].Id));
            Singleton<MapControl>.Instance.MyCamera.MeTransform = cameraTarget.transform;
            AppMap.Instance.me.ResetAllPet(meBornPosGo.transform);
            MeVo.instance.SetUnbeatFlag();
            AppMap.Instance.me.NoBeFind = true;
            // The player's character is made unbeatable and unfindable, its controller object is
            // deactivated and its half AI is switched off.
            AppMap.Instance.me.Controller.gameObject.SetActive(false);
            AppMap.Instance.me.setVisible(true, true);
            AppMap.Instance.me.Controller.AiController.SetHalfAi(false);
            // If this vo came from createEnemyVo, its model load callback runs playerCreateOver.
            PlayerMgr.instance.addPlayer(Singleton<ZiFuMode>.Instance.enemyPlayerVo);
            Singleton<ZiFuMode>.Instance.DataUpdate(Singleton<ZiFuMode>.Instance.UPDATE_FIGHT_INFO);
            // Result checking starts only after both sides are set up.
            setStartCheck(true);
        }

        /// <summary>
        /// Model load callback for the enemy. It hides the enemy character and places its pets at
        /// their fixed spawn point, creating the helper object on first use.
        /// </summary>
        public void playerCreateOver(PlayerDisplay display)
        {
            display.NoBeFind = true;
            display.setVisible(false, true);
            if (enemyBornPosGo == null)
            {
                enemyBornPosGo = new GameObject("enemyBornPosGo");
            }

            enemyBornPosGo.transform.position = new Vector3(8f, 0f, 9.3f);
            display.ResetAllPet(enemyBornPosGo.transform);
        }

        /// <summary>
        /// Checking stops before the result window opens, so no further result is sent while it
        /// shows.
        /// </summary>
        public void fightResult(bool win = false)
        {
            setStartCheck(false);
            Singleton<ZiFuCopyTipsView>.Instance.openResultView(win);
        }

        /// <summary>
        /// A destroyed Unity object compares equal to null, so the next StartFight creates new
        /// helper objects.
        /// </summary>
        public void onExitFightMap()
        {
            Singleton<MainView>.Instance.skillView.SetActive(true);
            check = false;
            UnityEngine.Object.Destroy(cameraTarget);
            UnityEngine.Object.Destroy(meBornPosGo);
            UnityEngine.Object.Destroy(enemyBornPosGo);
            // Writes each pet's max and current HP back to the values captured before its first
            // boost.
            foreach (var pair in savedPetHp)
            {
                pair.Key.Hp = pair.Value.Key;
                pair.Key.CurHp = pair.Value.Value;
            }

            savedPetHp.Clear();
            MeVo.instance.lingBaoList.Clear();
        }

        /// <summary>
        /// The enemy character itself gets 1 HP and the unbeatable flag. Each pet from the message
        /// goes into both battleTrumpDic and the pet list.
        /// </summary>
        public PlayerVo createEnemyVo(ZifuAttackMsg_123_10 msg)
        {
            List<PTrumpSetInfo> infoList = msg.enemyList;
            PlayerVo playerVo = new PlayerVo();
            playerVo.mapId = MeVo.instance.mapId;
            playerVo.Id = 0UL;
            playerVo.Name = msg.name;
            playerVo.Level = msg.lvl;
            playerVo.CurHp = 1UL;
            playerVo.Hp = 1UL;
            playerVo.job = msg.job;
            // Both message coordinates are scaled by the same constant factor.
            playerVo.X = msg.enemyX * 0.62225395f;
            playerVo.Y = msg.enemyY * 0.62225395f;
            playerVo.sex = 1;
            playerVo.titleList = new List<uint>();
            playerVo.WeaponId = MeVo.instance.WeaponId;
            playerVo.fashionId = 0U;
            playerVo.WingId = 0U;
            playerVo.WingStar = 0;
            // The camp is the player's camp plus 2, so it differs from the player's value.
            playerVo.fightCamp = (byte)(MeVo.instance.fightCamp + 2);
            playerVo.fightPoint = 1000UL;
            playerVo.vip = 0;
            playerVo.FashionStar = 0;
            playerVo.WeaponStar = 0;
            playerVo.ModelLoadCallBack = display => playerCreateOver((PlayerDisplay)display);
            for (int index = 0; index < infoList.Count; ++index)
            {
                TrumpVo trumpVo = TrumpLogic.CreateTrumpVOByPTrumpSetInfo(infoList[index]);
                // Same bonus as StartFight gives, but these objects are new, so no original values
                // are saved for them.
                trumpVo.Hp += 50000UL;
                trumpVo.CurHp = trumpVo.Hp;
                playerVo.battleTrumpDic.Add(infoList[index].id, trumpVo);
                playerVo.AddLingBaoVO(trumpVo);
            }

            playerVo.SetUnbeatFlag();
            return playerVo;
        }
    }
}
