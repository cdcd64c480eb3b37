/*
 * Builds, reuses and runs the on-screen body of a monster from its MonsterVo and monster table
 * record, and covers NPCs shown as monsters. CreateMonster either takes a cached display from
 * MonsterMgr and resets its controllers, or fills in model and texture asset paths before SetVo.
 * AddScript then starts YieldAddScript, which attaches the controller components over several
 * frames and rechecks GoBase after each wait. Once the coroutine has run to its end, HP changes
 * reach MyDataUpdate, which drives the health bar, the name and level labels and the shared
 * top-left head panel. SpeakWord, called from outside, shows speech bubbles from the record's
 * speak strings.
 */
using System.Collections;
using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.module.fight.arpg;
using com.game.module.map;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.controller;
using com.elrinia.bases.display;
using com.elrinia.bases.display.controler;
using com.elrinia.bases.display.vo;
using com.game;
using com.game.module.effect;
using com.game.module.main;
using com.elrinia.bases.debug;
using com.elrinia.bases.display.character;
using com.elrinia.bases.localServer;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.elrinia.bases.display.character
{
    /// <summary>
    /// Monster form of ActionDisplay; Vo is expected to be a MonsterVo throughout, since most
    /// members cast it and read MonsterVO without checks.
    /// </summary>
    public class MonsterDisplay : ActionDisplay
    {
        /// <summary>
        /// 脚底特效
        /// </summary>
        protected GameObject FootEffect;
        /// <summary>
        /// Monster ids whose idle lines skip the random delay and whose bubble is never hidden by
        /// RemoveWord; IsAlwaysSpeak matches MonsterVO.id against it.
        /// </summary>
        private static List<int> alwaysSpeakMonster =new List<int>(){977002,977003,977004,977005,977006,977007,977008,977009,977010,977011,977012 };
        /// <summary>
        /// Recomputed on every SetVo, so a cached display that is handed a different monster picks
        /// up the right value.
        /// </summary>
        private bool isAlwaysSpeak;
        private bool _hasSpeakIdleWord = false;

        /// <summary>
        /// Set on the first SpeakFightWords call, so every later call returns at once.
        /// </summary>
        private bool _hasSpeakAttackWord;

        /// <summary>
        /// Set on the first SpeakDeathWords call, so the death line is tried only once.
        /// </summary>
        private bool _hasSpeakDeathWord;
        private bool _isTransparent;
        /// <summary>
        /// Time.time at which the next idle line may be spoken, with 0 meaning none scheduled yet;
        /// SpeakWord adds frame time to it outside idle states, so 3 seconds of attacking moves a
        /// due time of 40 to 43.
        /// </summary>
        private float speakIdleTime;
        /// <summary>
        /// Separator for the idle and fight speak strings, which hold several lines joined by '|'.
        /// </summary>
        private char[] spl = { '|' };

        protected override string SortingLayer
        {
            get
            {
                return "Player";
            }
        }

        /// <summary>
        /// The as-cast yields null for a Vo that is not a MonsterVo, so reading MonsterVO then
        /// throws a NullReferenceException.
        /// </summary>
        public SysMonsterVo MonsterVo { get { return (Vo as MonsterVo).MonsterVO; } }
        public MonsterVo Monster { get { return Vo as MonsterVo ; } }


        /// <summary>
        /// 透明的monster.
        /// 主要是给对话用的
        /// </summary>
        public bool isTransparent
        {
            get { return _isTransparent; }
            set
            {
                // Returns early when the value is unchanged, so the layer walk is not repeated.
                if (_isTransparent == value) return;
                _isTransparent = value;
                // Mirrors the flag into NoBeFind, which MyDataUpdate also reads to keep the health
                // bar hidden.
                NoBeFind = value;
                if (GoBase != null)
                {
                    // Moves the model to the "Transparent" layer, or back to layer 0 (Default)
                    // when the flag is cleared.
                    NGUITools.SetLayer(GoBase,_isTransparent?LayerMask.NameToLayer("Transparent"):0);
                }
            }
        }

        /// <summary>
        /// A transparent monster stays hidden whatever the base visibility rules decide.
        /// </summary>
        public override void CheckHide()
        {
            if (isTransparent)
                setVisible(false);
            else
                base.CheckHide();
        }

        public override void SetVo(DisplayVo vo, bool reset = true)
        {
            // The base call runs first; the scale below is then read from the new record and
            // applied to GoBase.
            base.SetVo(vo, reset);
            
            var monsterVo = (vo as MonsterVo).MonsterVO;
            isAlwaysSpeak = IsAlwaysSpeak(monsterVo);
            // model_radio is a percentage: 150 gives a uniform scale of 1.5 and 100 leaves the
            // model unchanged.
            var scale = monsterVo.model_radio * 0.01f;
            GoBase.transform.localScale = new Vector3(scale, scale, scale);
        }

        /// <summary>
        /// 移除脚底特效
        /// </summary>
        public void RemoveFootEffect()
        {
            // A Unity object tests false once destroyed, so calling this twice, or after the
            // effect is gone, does nothing.
            if (FootEffect)
            {
                Object.Destroy(FootEffect);
            }
        }

        /// <summary>
        /// 挂接脚底特效
        /// </summary>
        public void AddFootEffect(GameObject footEffect,float scale)
        {
            // Any earlier effect is removed first; a null argument therefore just clears the
            // current effect.
            RemoveFootEffect();

            if (footEffect == null)
            {
                return;
            }

            // Without GoBase the new effect is neither stored nor attached.
            if (GoBase)
            {
                FootEffect = footEffect;
                FootEffect.SetActive(true);
                FootEffect.name = "FootEffect";
                FootEffect.transform.transform.localScale =Vector3.one* scale;
                // The effect is moved to the model position before parenting, so it sits at the
                // monster's feet, then tilted 15 degrees about X.
                FootEffect.transform.position = GoBase.transform.position;
                FootEffect.transform.parent = GoBase.transform;
                FootEffect.transform.localEulerAngles = new Vector3(15f, 0f, 0f);
                // Elite movement type monsters get a flat, unit-scale effect, which overrides the
                // scale argument.
                if (GetMeVoByType<MonsterVo>().MonsterVO.ai == (int) MovementType.MovementElite)
                {
                    FootEffect.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                    FootEffect.transform.transform.localScale = new Vector3(1, 1, 1);
                }
            }
        }

        /// <summary>
        /// 创建monster
        /// </summary>
        public static MonsterDisplay CreateMonster(MonsterVo vo)
        {
            // Looks up a pooled display for this monster record; null means a new one must be
            // built.
            MonsterDisplay display = MonsterMgr.Instance.TryGetMonCache(vo.MonsterVO); //获取monster
            if (display == null) //重新new一个
            {
                display = new MonsterDisplay();
                // Robot vos skip this block and keep whatever model fields they already carry.
                if (!vo.isRobot)
                {
                    vo.ModelID = vo.MonsterVO.res.ToString();
                    //外形
                    var dataPath = "Model/Monster/" + vo.MonsterVO.res + "/Model/BIP.assetbundle";
                    vo.ClothUrl = dataPath;
                    //贴图
                    vo.Mapping = "Model/Monster/" + vo.MonsterVO.res + "/FBX/Materials/" + vo.MonsterVO.print + ".assetbundle";
                    //武器
                    if (vo.MonsterVO.weapon != 0)
                    {
                        // A weapon of 0 leaves WeaponId as it was.
                        vo.WeaponId = (uint)vo.MonsterVO.weapon;
                    }
                }
                display.SetVo(vo);
            }
            else
            {
                // The pooled object stays inactive while it is reset, and is shown again only
                // after its controllers are reset and the handler is carried over.
                display.GoBase.SetActive(false);
                display.RemoveFootEffect();
                // The old vo is read before SetVo replaces it, because its DataUpdatedHandler is
                // copied onto the new vo further down.
                var lastVo = display.GetMeVoByType<BaseRoleVo>();
                // reset is false, so the existing model and controllers are kept and reset by hand
                // below.
                display.SetVo(vo,false);
                display.IsUsing = true; //可以回收
                if (display.Controller != null)
                {
                    // The new vo points at the controller already on the pooled object.
                    vo.Controller = (ActionControler)display.Controller;
                    if (display.Controller.ACTControler != null) //停止移动给idle动画
                    {
                        ((ActionControler)display.Controller).StopWalk();
                        // Movement is stopped and the "idel" animation is set at once, so a reused
                        // monster does not carry on its last walk or action.
                        display.Controller.ACTControler.SetImmediately("idel");
                    }
                    if (display.Controller.AiController != null) 
                    {
                        display.Controller.AiController.Reset();
                    }

                    if (display.Controller.MoveController != null)
                    {
                        display.Controller.MoveController.Reset();
                    }
                }
                // Carries over the subscription YieldAddScript made, including MyDataUpdate;
                // without it, HP changes would no longer reach this display.
                vo.DataUpdatedHandler = lastVo.DataUpdatedHandler;
                display.GoBase.SetActive(true);
                if (display.GoCloth != null)
                {
                    display.GoCloth.name=vo.Key;
                }

                // On reuse the load callback is still honoured, but one frame later through the
                // coroutine below.
                if (vo.ModelLoadCallBack!=null)
                {
                    CoroutineManager.StartCoroutine(callback(vo, display));
                }
            }
            return display;
        }

        /// <summary>
        /// Waits one frame, then checks the callback again, since it may have been cleared in the
        /// meantime.
        /// </summary>
        private static IEnumerator callback(MonsterVo vo,MonsterDisplay display)
        {
            yield return 0;
            if (vo.ModelLoadCallBack!=null)
                vo.ModelLoadCallBack(display);
        }
        /// <summary>
        /// NPC通过调表变为Monster加载
        /// </summary>
        public static MonsterDisplay CreateNpcToMonster(MonsterVo vo)
        {
            // NPC-based monsters always get a new display; the monster cache is not consulted.
            MonsterDisplay display = new MonsterDisplay();
            
            // monsterId is used here as an NPC table id.
            var npcVo = BaseDataMgr.instance.GetNpcVoById(vo.monsterId);
            vo.ModelID = npcVo.model.ToString();
            if (npcVo.is_job)
            {
                // Job NPCs take fashion, wing and weapon ids shifted by the player's job:
                // change[0] of 5001 with job 3 gives 5003, while values of 0 or less are used as
                // they are.
                var fwId = npcVo.change[0]>0 ? npcVo.change[0]+(MeVo.instance.job-1) : npcVo.change[0];
                vo.fashionId = (uint)fwId;
                var wingId = npcVo.change[1] > 0 ? npcVo.change[1] + (MeVo.instance.job - 1) : npcVo.change[1];
                vo.WingId = (uint)wingId;
                var weaponId = npcVo.change[2] > 0 ? npcVo.change[2] + (MeVo.instance.job - 1) : npcVo.change[2];
                vo.WeaponId = (uint)weaponId;
                // Mount id and grade are taken as they are, without the job offset.
                vo.MountId = (uint)npcVo.change[3];
                vo.MountGrade = (byte)npcVo.change[4];
            }
            else
            {
                // NPCs without job gear get model and texture URLs built from their model id,
                // print and model_url.
                vo.ClothUrl = UrlUtils.npcModeUrl(vo.ModelID,npcVo.model_url);
                vo.Mapping = UrlUtils.npcMappingUrl(vo.ModelID, npcVo.print, npcVo.model_url);
            }
             
            display.SetVo(vo);
            // SetVo has just applied the monster record's scale; this replaces it with the NPC's
            // own model_ratio percentage.
            var scale = npcVo.model_ratio * 0.01f;
            display.GoBase.transform.localScale = new Vector3(scale, scale, scale);
            return display;
        }

        /// <summary>
        /// Attaches the controller components over several frames, in the order the later ones
        /// need: skill controller, then action events, movement, attack, hit, death and AI. After
        /// each wait, a missing GoBase means the display was removed, and setup stops.
        /// </summary>
        public IEnumerator YieldAddScript(GameObject go)
        {
            // In fast mode the first waits are skipped and setup ends once speeds are set, so no
            // other controllers are added and MyDataUpdate is never subscribed.
            if (Vo.isFast == false)
            {
                yield return 0;
            }
            if (GoBase == null) yield break;
            // An object that already has an ActionControler is left alone, so setup never runs
            // twice on one object.
            if (go.GetComponent<ActionControler>() != null) yield break;
            Controller = go.AddComponent<ActionControler>();
            Controller.Me = this;
            // Awake finds the model's action player only on a shown root: one under a hidden window
            // is given it here, before fast mode sets its speeds.
            Controller.ACTControler = GoCloth.GetComponent<ActionMgr>();

            if (Vo.isFast == false)
            {
                yield return 0;
            }
            if (GoBase == null) yield break;
            // speed holds the record's base speeds, indexed by MonsterBaseSpeed.
            var modelAni = ((GetVo() as MonsterVo).MonsterVO).speed;
            var controller = Controller as ActionControler;
            controller.ChangeSpeed(modelAni[(int)MonsterBaseSpeed.MonsterBaseSpeed_Move]);
            if (modelAni[(int)MonsterBaseSpeed.MonsterBaseSpeed_Attack] > 0)
            {
                // The avatar speed is move over attack: move 300 with attack 150 gives 2.0; an
                // attack value of 0 or less skips this step and avoids dividing by zero.
                controller.SetMoveAvartarSpeed(modelAni[(int)MonsterBaseSpeed.MonsterBaseSpeed_Move] / (float)modelAni[(int)MonsterBaseSpeed.MonsterBaseSpeed_Attack]);
            }
            if (Vo.isFast) yield break;
            yield return 0;
            if (GoBase == null) yield break;

            // Created before the action event controller, because that controller is linked to it
            // just below.
            SkillController skillController = Controller.SkillController = go.AddComponent<SkillController>(); 
            skillController.MeController = Controller as ActionControler; 
            skillController.Init();
            yield return 0;
            if (GoBase == null)  yield break; 
            if (GoCloth == null) yield break;
        
            // Reuses an ActionEventController already on the model, or adds one.
            Controller.ActionEventController = GoCloth.GetComponent<ActionEventController>()?? GoCloth.AddComponent<ActionEventController>();
            Controller.ActionEventController.SkillController = Controller.SkillController; 
            yield return 0;
            if (GoBase == null)  yield break; 
        
            var moveController = go.AddComponent<MoveControllerBase>();
            moveController.MeController = Controller as ActionControler;
            Controller.MoveController = moveController;
            yield return 0;
            if (GoBase == null) yield break; 
            
            var attackController = go.AddComponent<MonsterAttackController>();
            attackController.MeController = Controller as ActionControler;
            Controller.AttackController = attackController;
            yield return 0;
            if (GoBase == null)  yield break; 
             
            MonsterBeAttackedController beAttackedController = go.AddComponent<MonsterBeAttackedController>();
            beAttackedController.meController = Controller as ActionControler;
            Controller.BeAttackedController = beAttackedController;
            yield return 0;
            if (GoBase == null)  yield break; 
             
            // The death controller is added but not stored on Controller; it reaches its owner
            // through MeController.
            MonsterDeathController deathController = go.AddComponent<MonsterDeathController>();
            deathController.MeController = Controller as ActionControler;
            yield return 0;
            if (GoBase == null)   yield break;

            var aiController = go.AddComponent<MonsterAiController>();
            aiController.MeController = Controller as ActionControler;
            Controller.AiController = aiController;
            yield return 0;
            //设置碰撞
            if (GoBase == null) yield break;
            if (GoCloth == null) yield break;
            
            // The model's BoxCollider is turned on for hit checks and kept for HpUpdateHandler,
            // which uses it to place the health bar.
            BoxCollider = GoCloth.GetComponent<BoxCollider>();
            BoxCollider.enabled = true;
            SetStandClothGoPosition();
            yield return 0; 

            if (GoBase == null)  yield break;
            var mVo = Vo as MonsterVo;
            mVo.Controller = Controller as ActionControler;
            // Subscribes last, so HP updates arrive only once every controller exists;
            // CreateMonster copies this subscription when the display is reused.
            mVo.DataUpdatedHandler += MyDataUpdate; 
        }
    
        protected override void AddScript(GameObject go)
        {
            // Returns at once; the components appear over the following frames.
            CoroutineManager.StartCoroutine(YieldAddScript(go));
        }

        /// <summary>
        /// Reacts only to DATA_HP_UPDATE; bars and labels are shown only when the role is not
        /// hidden and NoBeFind is false.
        /// </summary>
        private void MyDataUpdate(int code)
        {
            if (code == BaseRoleVo.DATA_HP_UPDATE)
            {
                bool isShow = !(GetMeVoByType<BaseRoleVo>().isHide() || NoBeFind);
                // When the role is hidden, it gives up the top-left name slot if it holds it, and
                // destroys its name labels.
                if (GetMeVoByType<BaseRoleVo>().isHide())
                {
                    if (Singleton<MainTopLeftView>.Instance.mvo != null && mvo != null)
                    {
                        if (Singleton<MainTopLeftView>.Instance.mvo.Id == mvo.Id)
                        {
                            Singleton<MainTopLeftView>.Instance.isShowNameLv = false;
                        }
                    }
                    if (MonsterNameAndLvGo != null)
                    {

                        Object.Destroy(MonsterNameAndLvGo.gameObject);
                        MonsterNameAndLvGo = null;
                    }
                    if (MonsterSpecialNameGo != null)
                    {
                        Object.Destroy(MonsterSpecialNameGo.gameObject);
                        MonsterSpecialNameGo = null;
                    }
                }

                if (_healthSlider != null)
                {
                    // This local shadows the mvo field; with CurHp 250 and Hp 1000 the slider
                    // value is 0.25.
                    var mvo = Vo as MonsterVo;
                    _healthSlider.value = mvo.CurHp / (float)mvo.Hp;
                    //单服夜战和金币战场 野外怪物不显示血条
                    if (MeVo.instance.mapId == 40001 && MapMode.Instance.IsShowHead == 0)
                    {
                    }
                    else
                    {
                        //攻城战设置
                        if (MapParser.Instance.IsGuildSiege == false && DamageCheck.Instance.ShowOtherHead)
                        {
                            // Only one monster at a time shows its name and level: the first
                            // non-elite monster to report while isShowNameLv is false takes the
                            // slot and records itself as mvo.
                            if (MonsterNameAndLvGo != null && !Singleton<MainTopLeftView>.Instance.isShowNameLv && mvo.MonsterVO.ai!=(int) MovementType.MovementElite)
                            {
                                if (MonsterNameAndLvGo != null)
                                {
                                    MonsterNameAndLvGo.transform.parent.gameObject.SetActive(isShow);
                                    MonsterNameAndLvGo.SetActive(isShow);
                                }
                                Singleton<MainTopLeftView>.Instance.isShowNameLv = true;
                                Singleton<MainTopLeftView>.Instance.mvo = mvo;
                            }
                           
                            // Monsters at elite quality or above push their info to the top-left
                            // head panel on every HP change.
                            if (mvo.MonsterVO.quality >= (int) MonsterQuality.EliteMonster) //精英怪 野怪boss同步了下状态
                            {
                                Singleton<MainTopLeftView>.Instance.GetMonsterInfo(mvo);
                                Singleton<MainTopLeftView>.Instance.ShowOtherHead();
                            }
                        
                        }
                    }
  
                    // At 0 HP the panel, defence slider and bar are hidden, the global
                    // ShowOtherHead flag is cleared and the labels are destroyed; returning here
                    // skips the 5-second hide timer.
                    if (mvo.CurHp == 0) //移除血条
                    {
                        Singleton<MainTopLeftView>.Instance.HideOtherHead();
                    
                        Singleton<MainTopLeftView>.Instance.DEF_Slider.SetActive(false);
                        _healthSlider.transform.parent.gameObject.SetActive(false);
                        DamageCheck.Instance.ShowOtherHead = false;
                        if (Singleton<MainTopLeftView>.Instance.mvo != null)
                        {
                            if (Singleton<MainTopLeftView>.Instance.mvo.Id == mvo.Id)
                            {
                                Singleton<MainTopLeftView>.Instance.isShowNameLv = false;
                            }
                            if (MonsterNameAndLvGo != null)
                            {
                                Object.Destroy(MonsterNameAndLvGo.gameObject);
                                MonsterNameAndLvGo = null;
                            }
                        }
                        if (MonsterSpecialNameGo != null)
                        {
                            Object.Destroy(MonsterSpecialNameGo.gameObject);
                            MonsterSpecialNameGo = null;
                        }
                        return;
                    }
                    _healthSlider.transform.parent.gameObject.SetActive(isShow);

                    _healthSlider.gameObject.SetActive(isShow);

                    if (MonsterSpecialNameGo != null)
                    {
                        MonsterSpecialNameGo.gameObject.SetActive(isShow);
                    }

                    // Places the bar at once, rather than waiting for the follow target's next
                    // LateUpdate.
                    if (_healthFollowTarget != null && _healthFollowTarget.gameCamera != null)
                    {
                        _healthFollowTarget.LateUpdate();
                    }

                    // Each HP change schedules HpViewHide five seconds later, passing the handler
                    // field.
                    vp_Timer.In(5f, HpViewHide,handler);
                    // The GoGTH object is hidden while the health bar is in use.
                    if (Controller != null && Controller.GoGTH!=null && Controller.GoGTH.activeSelf)
                    {
                        Controller.GoGTH.SetActive(false);
                    }
                 
                }
            }
        }
    
        /// <summary>
        /// Destroys every health and name UI object and nulls the fields; if this monster holds the
        /// top-left name slot, it frees it, matching by Vo.Id.
        /// </summary>
        public void HpViewDispose()
        {
            if (_healthFollowTarget != null)
            {
                Object.Destroy(_healthFollowTarget.gameObject);
                _healthFollowTarget = null;
            }
            if (_healthSlider != null)
            {
                Object.Destroy(_healthSlider.gameObject);
                _healthSlider = null;
            }
            if (MonsterNameAndLvGo != null)
            {
                Object.Destroy(MonsterNameAndLvGo.gameObject);
                if (Singleton<MainTopLeftView>.Instance.mvo != null && Singleton<MainTopLeftView>.Instance.mvo.Id == Vo.Id)
                {
                    Singleton<MainTopLeftView>.Instance.isShowNameLv = false;
                }
                MonsterNameAndLvGo = null;
            }
            if (MonsterSpecialNameGo != null)
            {

                Object.Destroy(MonsterSpecialNameGo.gameObject);
                MonsterSpecialNameGo = null;
            }
        }
        /// <summary>
        /// 血量
        /// </summary>
        public override void InitHealthView(GameObject healthView)
        {
            // The slider is the "health" child; the mvo field is set here, and MyDataUpdate
            // compares it with the top-left panel's monster.
            _healthSlider = NGUITools.FindInChild<UISlider>(healthView, "health");
            var monsterVo = Vo as MonsterVo;
            //初始化设定血量为当前值
            mvo = monsterVo;
            if (monsterVo != null)
                _healthSlider.value = (monsterVo.CurHp / (float)monsterVo.Hp);

            _healthFollowTarget = healthView.GetComponent<UIFollowTarget>();
            if (_healthFollowTarget != null)
                _healthFollowTarget.handler = HpUpdateHandler;

            // The bar starts hidden; MyDataUpdate shows it on the first HP change.
            healthView.SetActive(false);
        }
        /// <summary>
        /// 特殊名字
        /// </summary>
        public void InitMonsterName(GameObject healthView, bool isMonsterSpecial = false)
        {
            var monsterName = NGUITools.FindInChild<UILabel>(healthView, "label");
            if (monsterName != null)
            {
                var monsterVo = Vo as MonsterVo;
                monsterName.text = monsterVo.Name;
            }
            // Only a special name view is stored, so MyDataUpdate can toggle and destroy it.
            if (isMonsterSpecial)
            {
                MonsterSpecialNameGo = healthView;
            }
     
        }

        /// <summary>
        /// 怪物名字和等级
        /// </summary>
        public void InitMonsterNameAndLv(GameObject healthView)
        {
            MonsterNameAndLvGo = NGUITools.FindChild(healthView, "obj");
            // The "obj" child is offset to (15, -95, 0) and hidden along with its parent until
            // MyDataUpdate shows it.
            MonsterNameAndLvGo.transform.localPosition = new Vector3(15,-95,0);
            var monsterName = NGUITools.FindInChild<UILabel>(healthView, "obj/label");
            if (monsterName != null)
            {
                var monsterVo = Vo as MonsterVo;
                monsterName.text = monsterVo.Name;
            }
            var monsterLv = NGUITools.FindInChild<UILabel>(healthView, "obj/lv");
            if (monsterLv != null)
            {
                var monsterVo = Vo as MonsterVo;
                // Shows the real level, for example "Lv.35".
                monsterLv.text = "Lv." + monsterVo.RealLevel;
            }
            MonsterNameAndLvGo.transform.parent.gameObject.SetActive(false);
            MonsterNameAndLvGo.SetActive(false);
        }

        /// <summary>
        /// Places the bar above the collider top: center.y 1, size.y 2 and scale.y 1.5 give a
        /// height of 3. That point goes through the game camera to viewport space, then through the
        /// UI camera back to world space.
        /// </summary>
        private void HpUpdateHandler(UIFollowTarget target)
        {
            if (GoCloth == null) return;
            var cp = GoCloth.transform.localPosition;
            //坐骑，不刷新
            if (cp.y == 0)
            {
                return;
            }
            var p = 0f;
            p = (this.BoxCollider.center.y + this.BoxCollider.size.y / 2) * this.GoCloth.transform.localScale.y;

            Vector3 referencePart = GoCloth.gameObject.transform.position;

            referencePart.y = referencePart.y + p;
            referencePart = target.gameCamera.WorldToViewportPoint(referencePart);
            target.transform.position = target.uiCamera.ViewportToWorldPoint(referencePart);
            var uiPos = target.transform.localPosition;
            // Local y is copied into z, so the bar's depth follows its height on screen.
            uiPos.z = uiPos.y;
            target.transform.localPosition = uiPos;
        }

        /// <summary>
        /// 怪物说话
        /// </summary>
        public void SpeakWord()
        {
            // No bubble object yet, or a story in progress, means nothing is said.
            if (_speakGameObject == null || MapMode.InStory) //还未实例化出来
            {
                return;
            }

            //Idle状态下
            var state = Controller.ACTControler.State;
            // Outside these states the idle timer is pushed back, so idle lines are not due the
            // moment a fight ends.
            if (state == 0 || state == 1)
            {
                SpeakIdleWords();   //说话
            }
            else
            {
                speakIdleTime += Time.deltaTime;
            }

            //死亡状态下
            if (state == 11)
            {
                SpeakDeathWords(); //说话
            }
        }

        /// <summary>
        /// An idle_speak of "0" turns idle speech off. Other monsters speak at most once per random
        /// 10 to 60 second interval, and only 14 percent of those times show the bubble.
        /// Always-speak monsters go through here on every call.
        /// </summary>
        private void SpeakIdleWords()
        {
            if (MonsterVo.idle_speak == "0")
            {
                return;
            }

            if (Time.time > this.speakIdleTime|| isAlwaysSpeak)
            {
                // The first due time found is 0, so the first pass only schedules the next line
                // and says nothing.
                var isFirst = speakIdleTime == 0;

                if (!isAlwaysSpeak)
                {
                    this.speakIdleTime = Time.time + Random.Range(10f, 60f);
                }
                else
                {
                    isFirst = false;
                }

                //第一次进入的都不会说话
                if (isFirst || IsBorning)
                {
                    return;
                }

                //单次说话
                var words = MonsterVo.idle_speak.Split(spl, System.StringSplitOptions.RemoveEmptyEntries);
                // An empty or all-separator speak string leaves no entries, so nothing is said.
                if (words.Length == 0)
                {
                    return;
                }
                var word = words[0];
                if (words.Length > 1)
                {
                    word = words[Random.Range(0, words.Length)];
                }
                if (word == "0")
                {
                    //不说话
                    return;
                }

                if (isAlwaysSpeak)
                {
                    _speakGameObject.SetActive(true);
                }
                else
                {
                    // prob runs from 0 to 99, so values 86 to 99 show the bubble; the text and
                    // removal timer are set either way.
                    var prob = Random.Range(0, 100);
                    _speakGameObject.SetActive(prob > 85);
                }
              
                SpeakLabel.text = word;
                // RemoveWord runs two seconds later.
                vp_Timer.In(2f, RemoveWord);
            }
        }

        private bool IsAlwaysSpeak(SysMonsterVo vo)
        {
            if (vo != null)
            {
                return alwaysSpeakMonster.Contains(vo.id);
            }

            return false;
        }

        private void RemoveWord()
        {
            // Always-speak bubbles are left visible; only the flag is cleared.
            if (_speakGameObject != null && !isAlwaysSpeak)
            {
                _speakGameObject.SetActive(false);
            }

            _hasSpeakIdleWord = false;
        }


        /// <summary>
        /// 怪物进入战斗状态
        /// </summary>
        public void SpeakFightWords()
        {
            if (_hasSpeakAttackWord)
            {
                return;
            }
            // The flag is set before the string is checked, so an empty or "0" fight line still
            // counts as spoken.
            _hasSpeakAttackWord = true;
            //单次说话
            var words = MonsterVo.fight_speak.Split(spl, System.StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return;
            }
            var word = words[0];
            if (words.Length > 1)
            {
                word = words[Random.Range(0, words.Length)];
            }
            if (word == "0")
            {
                //不说话
                return;
            }
            _speakGameObject.SetActive(true);
            SpeakLabel.text = word;
            vp_Timer.In(2f, RemoveWord);
        }

        /// <summary>
        /// 怪物死亡前说话
        /// </summary>
        private void SpeakDeathWords()
        {
            if (_hasSpeakDeathWord)
            {
                return;
            }
            _hasSpeakDeathWord = true;
            // The death line is used whole; it is not split on '|' like the other speak strings.
            var word = MonsterVo.death_speak;
            if (word == "0")
            {
                //不说话
                return;
            }

            _speakGameObject.SetActive(true);
            SpeakLabel.text = word;
            vp_Timer.In(2f, RemoveWord);
        }
        
        /// <summary>
        /// Turns AI on after delayTime seconds through a vp_Timer.
        /// </summary>
        public void ReadyToUseAi(float delayTime)
        {
            vp_Timer.In(delayTime, UseAi);
        }

        private void UseAi()
        {
            // Does nothing if Controller has been cleared when the timer fires.
            if (Controller!=null)
            Controller.AiController.SetAi(true);
        }

        /// <summary>
        /// Marks this display as a monster for skill syncing.
        /// </summary>
        public override SkillSynType GetSkillSynType()
        {
            return SkillSynType.Monster;
        }
    }
}
