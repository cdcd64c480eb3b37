/*
 * Tracks map traps and gates monster waves behind barrier opening points. Traps added before start
 * are queued and only get displays when start runs, while stop tears down every trap display and
 * the barrier objects. DoBarriersLogic decides for the current wave whether monsters spawn now or
 * must wait. While waiting, execute has to be called repeatedly to poll the player's distance to
 * the opening point.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.effect;
using com.game.Public.Message;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display.controler;
using com.elrinia.bases.debug;
using com.net;
using com.net.debug;
using com.net.interfaces;
using com.elrinia.bases.display;
using Com.Game.Module.Copy;
using Assets.Scripts.com.game.utils.Tile;
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using com.game;

namespace com.game.module.map
{
    public class MapElemsMgr : BaseMode<global::com.game.module.map.MapElemsMgr>
    {
        /// <summary>
        /// Every known trap by Id, whether or not its display exists yet; AddTrap ignores a vo
        /// whose Id is already present.
        /// </summary>
        private Dictionary<ulong, TrapVo> _trapList = new Dictionary<ulong, TrapVo>();
        /// <summary>
        /// Traps added while IsStart is false, waiting for start to create their displays.
        /// </summary>
        private List<TrapVo> waitList = new List<TrapVo>();

        private bool IsStart = false;

        private bool isWaitingMonsterBorn = false;

        public void AddTrap(TrapVo vo)
        {
            if (_trapList.ContainsKey(vo.Id)) return;
            _trapList[vo.Id] = vo;
            if (IsStart)
            {
                DisplayCreater.CreateTrap(vo);
            }
            else
            {
                waitList.Add(vo);
            }
        }

        public void RemoveTrap(ulong id)
        {
            if (_trapList.ContainsKey(id))
            {
                AppMap.Instance.remove(AppMap.Instance.GetTrapDisplay(id), true);
                _trapList.Remove(id);
            }
            // Also drops the trap from the pending queue so start will not create it; removing
            // only the first match is enough because AddTrap keeps Ids unique.
            for (int i = 0; i < waitList.Count; i++)
            {
                if (waitList[i].Id == id)
                {
                    waitList.RemoveAt(i);
                    break;
                }
            }
        }

        public TrapVo GetTrapVO(ulong id)
        {
            if (_trapList.ContainsKey(id))
            {
                return _trapList[id];
            }
            return null;
        }

        public void PlayEffect(uint id)
        {
            ActionControler meController = AppMap.Instance.me.Controller as ActionControler;
            SysTrapVo tVo = BaseDataMgr.instance.GetDataById<SysTrapVo>(id);
            // Traps 40012 and 40013 also show a text message before the effect plays.
            if (id == 40012)
            {
                MessageManager.Show(LanguageManager.GetWord("MapElemsMgr_100"), MessageManager.ShowType.NORMAL, 0, null, null);
            }
            else if (id == 40013)
            {
                MessageManager.Show(LanguageManager.GetWord("MapElemsMgr_200"), MessageManager.ShowType.NORMAL, 0, null, null);
            }
            // The data field is parsed as a JSON array; element 1 names the skill effect and
            // element 2 the audio clip.
            string jsonText = tVo.data;
            JsonData jd = JsonMapper.ToObject(jsonText);
            string effect = jd[1].ToString();
            string audio = jd[2].ToString();

            Effect mEffect = new Effect
            {
                URL = UrlUtils.GetSkillEffectUrl(effect),
                BasePosition = meController.Me.GoBase.transform.position,
                EulerAngles = Vector3.zero,
                Offset = Vector3.zero,
                SkillController = meController.SkillController,
                NeedCache = true,
                CreatedCallback = (gameObject) =>
                {
                    if (meController == null || gameObject == null)
                    {
                        return;
                    }
                    //大小设置
                    gameObject.transform.localScale = meController.Me.GoBase.transform.localScale;

                    //速度与大小相关参数设置
                    ParticleSystem[] particle = gameObject.GetComponentsInChildren<ParticleSystem>(true);
                    EffectControler tempControler = gameObject.GetComponent<EffectControler>();
                    foreach (var temp in particle)
                    {
                        if (tempControler.Particles.ContainsKey(temp))
                        {
                            // The stored value is "size_speed", and both parts are scaled by the
                            // effect's x scale: "0.5_2" with scale 1.5 gives startSize 0.75 and
                            // startSpeed 3.
                            string[] value = tempControler.Particles[temp].Split('_');
                            temp.startSize = float.Parse(value[0]) * gameObject.transform.localScale.x;
                            temp.startSpeed = float.Parse(value[1]) * gameObject.transform.localScale.x;
                        }
                    }

                }
            };
            mEffect.Target = meController.Me.GoCloth;
            mEffect.NeedRotationForMain = true;

            EffectMgr.Instance.CreateSkillEffect(mEffect, false, false, true);

            //播放背景音效
            SoundMgr.Instance.PlaySkillAudio(audio, 0, 1f, false);
        }

        public void start()
        {
            IsStart = true;
            // Creates the queued traps in the order they were added, then empties the queue so
            // none is created twice.
            foreach (TrapVo vo in waitList)
            {
                DisplayCreater.CreateTrap(vo);
            }
            waitList.Clear();
        }

        public void execute()
        {
            if (isWaitingMonsterBorn)
            {
                // Once the player is in range, the tile data is applied with true and spawning
                // starts. Clearing the flag stops further polling for this wave.
                if (CheckCanStartMonsterBorn())
                {
                    MapParser.Instance.DoTileDataByBarrier(MeVo.instance.monWave, true, false);

                    CopyMode.Instance.StartCopyMonsterBorn();

                    //新手引导数据上传 1.10110 准备刷怪！
                    if (MeVo.instance.monWave == 1)
                        StatisLog.SendNewbieStep(10110);
                    isWaitingMonsterBorn = false;
                }
            }
        }

        #region 处理怪物刷新

        public void Reset()
        {
            isWaitingMonsterBorn = false;
        }

        public void DoBarriersLogic()
        {
            isWaitingMonsterBorn = false;
            // Wave 0 skips the barrier step and starts spawning at once without touching tile
            // data.
            if (MeVo.instance.monWave == 0)
            {
                CopyMode.Instance.StartCopyMonsterBorn();
            }
            else if (CheckCanStartMonsterBorn())
            {
                MapParser.Instance.DoTileDataByBarrier(MeVo.instance.monWave, true, false);
                CopyMode.Instance.StartCopyMonsterBorn();
            }
            else
            {
                // Applies the tile data with false and sets the flag, so execute keeps checking
                // until the player arrives.
                MapParser.Instance.DoTileDataByBarrier(MeVo.instance.monWave, false, false);
                isWaitingMonsterBorn = true;
            }
        }

        private bool CheckCanStartMonsterBorn()
        {
            MapElementVo mapElementVo = MapParser.Instance.GetBarrierVo(MeVo.instance.monWave);
            // Missing barrier data, player or controller all count as out of range, so a waiting
            // wave stays waiting.
            if (mapElementVo == null || AppMap.Instance.me == null || AppMap.Instance.me.Controller == null) return false;
            Vector3 boy = AppMap.Instance.me.Controller.transform.position;
            // The player's full position is used, so height counts; player (3, 0, 4) against point
            // (0, 0, 0) is 5 away and passes when openPtDistance is 5.
            if (Vector3.Distance(boy, new Vector3(mapElementVo.openPtX, 0, mapElementVo.openPtZ)) <=
                mapElementVo.openPtDistance)
            {
                return true;
            }
            return false;
        }

        #endregion

        public void stop()
        {
            IsStart = false;
            foreach (TrapVo vo in _trapList.Values)
            {
                AppMap.Instance.remove(AppMap.Instance.GetTrapDisplay(vo.Id), true);
            }
            _trapList.Clear();
            waitList.Clear();
            //清空障碍点
            foreach (GameObject item in MapParser.Instance.barrierGameObjects.Values)
            {
                GameObject.Destroy(item);
            }
            MapParser.Instance.barrierGameObjects.Clear();
        }
    }
}
