/*
 * Moves the camera off a role that has just died, onto a living teammate. RoleDead is the entry
 * point: it acts only when the dead role is the one the camera follows and a living teammate
 * exists. If another role died, it retargets at once; if the local player died, it starts a
 * countdown. Update advances that countdown once per second, shows the remaining seconds in a
 * label and retargets when it reaches zero. ChangeCameraTarget keeps the local player while alive,
 * otherwise takes the first living teammate, and falls back to the player when none is found. The
 * fields time and changeTime are the state RoleDead and Update share.
 */
namespace com.game.module.battle
{
    using com.game.module.map;
    using com.game.module.test;
    using com.game.vo;
    using com.elrinia.bases.display.character;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua.LuaDLL;
    using XLua;

    internal class ChangeCamaraTORView : BaseView<ChangeCamaraTORView>
    {
        /// <summary>
        /// Countdown steps still to run; 0 means no countdown is pending.
        /// </summary>
        private int time;
        /// <summary>
        /// Time.time after which Update runs its next countdown step.
        /// </summary>
        private float changeTime;
        private UILabel labChange;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_GetTeammateTransform;
        private static DelegateBridge __Hotfix0_get_isDestroy;
        private static DelegateBridge __Hotfix0_get_layerType;
        private static DelegateBridge __Hotfix0_get_url;
        private static DelegateBridge __Hotfix0_ChangeCameraTarget;
        private static DelegateBridge __Hotfix0_Init;
        private static DelegateBridge __Hotfix0_RoleDead;
        private static DelegateBridge __Hotfix0_Update;

        public ChangeCamaraTORView()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
        }

        private void ChangeCameraTarget()
        {
            DelegateBridge bridge = __Hotfix0_ChangeCameraTarget;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                Transform meTransform = AppMap.Instance.me.GoBase.transform;
                // A local player at 0 HP hands the camera to a teammate.
                if (MeVo.instance.CurHp == 0)
                {
                    meTransform = this.GetTeammateTransform();
                }
                // With no living teammate the camera stays on the local player.
                if (meTransform == null)
                {
                    meTransform = AppMap.Instance.me.GoBase.transform;
                }
                Singleton<MapControl>.Instance.MyCamera.MeTransform = meTransform;
            }
        }

        private Transform GetTeammateTransform()
        {
            DelegateBridge bridge = __Hotfix0_GetTeammateTransform;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp285(this);
            }
            // Returns the first player in playerList order that is not the local player and has HP
            // above 0, or null when there is none.
            foreach (PlayerDisplay display in (IEnumerable<PlayerDisplay>) AppMap.Instance.playerList)
            {
                PlayerVo playerVo = display.GetMeVoByType<PlayerVo>();
                if ((playerVo.Id != MeVo.instance.Id) && (playerVo.CurHp > 0))
                {
                    return display.GoBase.transform;
                }
            }
            return null;
        }

        public void RoleDead(ulong roleId, Transform transform)
        {
            DelegateBridge bridge = __Hotfix0_RoleDead;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp715(this, roleId, transform);
            }
            else if (Singleton<MapControl>.Instance.MyCamera.MeTransform == transform)
            {
                // Without a living teammate there is nowhere to move the camera, so nothing
                // changes.
                if (this.GetTeammateTransform() != null)
                {
                    if (roleId == MeVo.instance.Id)
                    {
                        // Setting changeTime to 0 makes the next Update step at once; the label
                        // then shows 3, 2 and 1 about a second apart, and the camera moves about
                        // three seconds after the death.
                        this.time = 4;
                        this.changeTime = 0f;
                    }
                    else
                    {
                        this.ChangeCameraTarget();
                    }
                }
            }
        }

        protected override void Init()
        {
            DelegateBridge bridge = __Hotfix0_Init;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                this.labChange = base.FindInChild<UILabel>("change");
                NGUITools.SetActive(this.labChange, false);
            }
        }

        public override void Update()
        {
            DelegateBridge bridge = __Hotfix0_Update;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else if (Time.time > this.changeTime)
            {
                // The next step is scheduled one second ahead, so the countdown advances once per
                // second however often Update runs.
                this.changeTime = Time.time + 1f;
                if (this.time > 0)
                {
                    this.time--;
                    NGUITools.SetActive(this.labChange, true);
                    // The label shows the remaining seconds followed by the localized suffix.
                    this.labChange.text = this.time + LanguageManager.GetWord("TeamCopyTipsView_100");
                    if (this.time == 0)
                    {
                        NGUITools.SetActive(this.labChange, false);
                        this.ChangeCameraTarget();
                    }
                }
            }
        }

        public override bool isDestroy
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_isDestroy;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp38(this);
                }
                // Reports true to the BaseView base class unless a hotfix overrides it.
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_layerType;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp37(this);
                }
                return ViewLayer.MiddleLayer;
            }
        }

        public override string url
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_url;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp35(this);
                }
                return "UI/Battle/ChangeCamaraTORView.assetbundle";
            }
        }
    }
}
