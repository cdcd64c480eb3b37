using com.game;
using com.game.manager;
using com.game.module.battle;
using com.game.module.effect;
using com.game.module.fight.arpg;
using com.game.module.map;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.controller;
using com.elrinia.bases.display.controler;
using com.elrinia.bases.display.vo;
using Com.Game.Module.Role;
using Com.Game.Utils;
using UnityEngine;

namespace com.elrinia.bases.display.character
{
    public class MeDisplay : PlayerDisplay
    {

        private GameObject _footEffect;
        /// <summary>
        /// Static, so every MeDisplay shares one run effect; each completed load replaces the
        /// reference, and InitNameObj toggles it.
        /// </summary>
        private static GameObject effectRun;
        private GhostTrail trail;
        public MeDisplay()
        {
            IsFast = true;
        }

        protected override string SortingLayer
        {
            get
            {
                return "Player";
            }
        }

        public override void SetVo(DisplayVo vo, bool reset = true)
        {
            base.SetVo(vo, reset);
            
        }

        public void AddGhost()
        {
        }

        /// <summary>
        /// Switches off full AI and both half-AI flags, then sets action state 0. The cast throws
        /// if the AI controller is not the MeAiController that AddScript installs.
        /// </summary>
        public void StopAI()
        {
            if (Controller != null)
            {
                Controller.AiController.SetAi(false);
                ((MeAiController)Controller.AiController).SetHalfAi2(false, false);
                Controller.ACTControler.SetState(0);
            }
        }

        /// <summary>
        /// Removes the component only while its GameObject still exists, then clears the field so
        /// later calls do nothing.
        /// </summary>
        public void RemoveGhost()
        {
            if (trail != null)
            {
                trail.StopGhost();
                if (trail.gameObject)
                {
                    NGUITools.RemoveComponent<GhostTrail>(trail.gameObject);
                }
                trail = null;
            }
        }

        /// <summary>
        /// Reuses a MeControler already on go; isNew decides whether the controller graph is built
        /// or only relinked.
        /// </summary>
        protected override void AddScript(GameObject go)
        {
            Controller = go.GetComponent<MeControler>();
            bool isNew = Controller==null;
            if (isNew)
            {
                Controller = go.AddComponent<MeControler>();
                Controller.Me = this;
                ResetSkillController();
            }

            // Runs on every call and disables the cloth's collider; it throws if the cloth has no
            // BoxCollider.
            BoxCollider = GoCloth.GetComponent<BoxCollider>();
            BoxCollider.enabled = false;

            // Reuses or adds the ActionEventController on the cloth each time, then points it at
            // the current skill controller.
            Controller.ActionEventController = GoCloth.GetComponent<ActionEventController>()??GoCloth.AddComponent<ActionEventController>(); ;
            Controller.ActionEventController.SkillController = Controller.SkillController;
            
            // Only on first build: move, attack, be-attacked, death and AI controllers are added,
            // each given a back-reference to Controller.
            if (isNew)
            {
                PlayerMoveController pm = go.AddComponent<PlayerMoveController>();
                Controller.MoveController = pm;
                PlayerAttackController pa = go.AddComponent<PlayerAttackController>();
                pa.MeController = Controller as ActionControler;
                Controller.AttackController = pa;
                PlayerBeAttackedController atk = go.AddComponent<PlayerBeAttackedController>();
                atk.meController = Controller as ActionControler;
                Controller.BeAttackedController = atk;
                PlayerDeathController dt = go.AddComponent<PlayerDeathController>();
                dt.MeController = Controller as ActionControler;
                Controller.DeathController = dt;
                MeAiController mAi = go.AddComponent<MeAiController>();
                mAi.MeController = Controller as MeControler;
                Controller.AiController = mAi;
                mAi.SetHalfAi(Singleton<BattleMode>.Instance.IsHalfAutoSystem);
                GetMeVoByType<PlayerVo>().Controller = Controller as ActionControler;
                // Inside the isNew branch, so MyDataUpdate is subscribed once per controller, not
                // on every rebuild.
                GetMeVoByType<PlayerVo>().DataUpdatedHandler += MyDataUpdate;
            }
        }

        private float bodyCameraPoint;
        /// <summary>
        /// Cached; recomputed only when isCameraPointChanged is set. Example: cloth local y 1.0
        /// with an active mount of type 1 gives 1.2; otherwise 1.6.
        /// </summary>
        public float GetCameraPoint()
        {
            if (isCameraPointChanged)
            {
                isCameraPointChanged = false;
                if (GoCloth != null)
                {
                    bodyCameraPoint = GoCloth.transform.localPosition.y;
                }
                if (GoMount && GoMount.activeSelf && GetMeVoByType<PlayerVo>().mountType==1)
                {
                    bodyCameraPoint += 0.2f;
                }
                else
                {
                    bodyCameraPoint += 0.6f;
                }

            }
            return bodyCameraPoint;
        }

        /// <summary>
        /// The first call loads effect 20022, and the callback stores the instance; later calls
        /// only reactivate it.
        /// </summary>
        public void ShowFootEffect()
        {
            if (_footEffect == null)
            {
                string effectUrl = UrlUtils.GetMainEffectUrl("20022");
                AssetManager.Instance.LoadAsset<GameObject>(effectUrl, LoadFootEffectBack, null);
            }
            else
            {
                _footEffect.SetActive(true);
            }
        }

        public void HiddenFootEffect()
        {
            if (_footEffect != null)
            {
                _footEffect.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the shared run effect only when there is no mount object.
        /// </summary>
        public override GameObject InitNameObj()
        {
            if (effectRun != null)
            {
                effectRun.SetActive(GoMount == null);
            }
            return base.InitNameObj();
        }

        void LoadFootEffectBack(GameObject footObject)
        {
            _footEffect = GameObject.Instantiate<GameObject>(footObject);
            ModelEffectManager.ReloadShader(_footEffect);
            if (_footEffect != null)
            {
                _footEffect.transform.parent = GoBase.transform;
                _footEffect.transform.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// The direction is compared before base.ChangeDire runs, so the old direction is used. A
        /// status change is sent only on a real change and only when the map requires sync.
        /// </summary>
        public override void ChangeDire(int dire)
        {
            bool direChanged = dire != CurDire;
            base.ChangeDire(dire);
            if (direChanged)
            {
                if (MapParser.Instance.NeedSyn)
                {
                    Singleton<RoleMode>.Instance.SendStatuChange();
                }
            }
        }

        public BaseRoleVo GetVo()
        {
            return Vo as BaseRoleVo;
        }

        /// <summary>
        /// After the base death handling, leaves any active collection using the id held by the
        /// collect view.
        /// </summary>
        public override void Death()
        {
            base.Death();
            if (Singleton<CollectMode>.Instance.IsCollecting())
            {
                Singleton<CollectMode>.Instance.CollectOut (Singleton<CollectView>.Instance.collectId);
            }
        }


        internal void SetEffectRun( )
        {
            // The lambda passes this instance into the static callback so the effect can be
            // parented under its GoBase.
            AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetMainEffectUrl("20058"), o => { effectLoadComplete(o, this); }, null);  
        }

        private static void effectLoadComplete(GameObject go, MeDisplay me ) {

            if (go !=null) {

                effectRun = GameObject.Instantiate(go);
                com.game.module.effect.CommonEffectControler.DoGameObject(effectRun, UrlUtils.GetMainEffectUrl("20058"));
                effectRun.transform.parent = me.GoBase.transform;
                effectRun.transform.localPosition = Vector3.zero;
                
                // Visibility checks AppMap.Instance.me, not the passed display: the effect is
                // active only if that player exists and has no mount.
                effectRun.SetActive(AppMap.Instance.me != null && AppMap.Instance.me.GoMount == null);
            }
        }

        /// <summary>
        /// Does nothing without GoBase. It reuses or adds the SkillController there and calls Init
        /// on every call. The ActionEventController is linked only if it already exists; on first
        /// build AddScript links it afterwards.
        /// </summary>
        public void ResetSkillController()
        {
            if (GoBase == null)
                return;
            SkillController skillController = GoBase.GetComponent<SkillController>();
            if (skillController == null)
            {
                skillController = GoBase.AddComponent<SkillController>();
            }
            
            Controller.SkillController = skillController;
            // An "as" cast, so MeController is null if Controller is not a PlayerControler.
            Controller.SkillController.MeController = Controller as PlayerControler;
            Controller.SkillController.Init();
            if (Controller.ActionEventController != null)
            {
                Controller.ActionEventController.SkillController = Controller.SkillController;
            }
        }
        public void ResetReplaceSkin()
        {
            int childCount;
            Transform child;
            GameObject gameObject ;
            if (Controller != null)
            {
                gameObject = Controller.gameObject;
                childCount = gameObject.transform.childCount;
                // Scans only direct children. The first child tagged "Replace" reapplies fashion,
                // weapon, wing and mount from the role vo, and the break keeps this to one pass.
                for (int i = 0; i < childCount; i++)
                {
                    child = gameObject.transform.GetChild(i);
                    if (child.tag == "Replace")
                    {
                        BaseRoleVo vo = GetVo();
                        if (vo != null)
                        {
                            ChangeFashion(vo.fashionId, vo.FashionStar);
                            ChangeWeapon(vo.WeaponId, vo.WeaponStar);
                            ChangeWing(vo.WingId, vo.WingStar);
                            ChangeMount(vo.MountId, vo.MountGrade, 0, 0);
                        }                      
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Clears only when Controller is a MeControler; otherwise nothing happens.
        /// </summary>
        internal void ClearController()
        {
            MeControler meControl;
            if (Controller != null)
            {
                meControl = Controller as MeControler;
                if (meControl != null)
                {
                    meControl.Clear();
                }
            }
        }
    }
}
