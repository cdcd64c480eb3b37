/*
 * Shows a popup announcing a newly unlocked skill or a buff, then closes it with a short exit
 * sequence. Callers choose the mode through OpenTheView(level) or OpenTheViewBuff, which set
 * isBuff before the base view opens. Once the view is open, a UI effect is created, and its
 * callback fills the matching panel and starts an auto-close timer. The same close routine runs
 * from either that timer or a click on the mask, and isInMove makes sure it only runs once per
 * opening. A skill close notifies SkillMode and closes after a delay, while a buff close first
 * flies a copy of the icon toward the global buff icon.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Game.Module.Manager;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 主角技能开启界面
    /// </summary>
    public class SkillOpenView : BaseView<SkillOpenView>
    {
        private GameObject ShowInfo;
        private GameObject ShowBuff;
        private UILabel SkillName;
        private UISprite SkillIcon;
        private UISprite BuffIcon;
        private UIWidgetContainer mask;
        private GameObject EffectModel;
        private GameObject EffectObj;
        private com.game.data.SysSkillBaseVo SkillInfo;
        private List<GameObject> ShowSkillsList = new List<GameObject>();
        /// <summary>
        /// Index into MeVo.instance.skills, taken from GetSkillIndex; 0 means the level unlocks
        /// nothing.
        /// </summary>
        private int index;
        private float CloseTime = 0f;
        /// <summary>
        /// Set once closing starts, so the mask click and the auto-close timer cannot both run the
        /// close sequence.
        /// </summary>
        private bool isInMove = false;
        private Vector3 ToPos;
        /// <summary>
        /// Picks the buff branch over the skill branch in every later step, so it must be set
        /// before OpenView is called.
        /// </summary>
        private bool isBuff = false;
        private GameObject cloneParent;

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.TopUILabyer;
            }
        }

        public override string url
        {
            get
            {
                return "UI/Role/SkillOpenView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Starts with both the skill and buff panels hidden; EffectCreateCallBack shows the right
        /// one once the effect is ready.
        /// </summary>
        protected override void Init()
        {
            ShowSkillsList.Clear();
            ShowInfo = FindChild("show");
            ShowBuff = FindChild("showBuff");
            EffectModel = FindChild("EffectObj");
            SkillName = FindInChild<UILabel>("show/SkillName");
            SkillIcon = FindInChild<UISprite>("SkillIcon");
            BuffIcon = FindInChild<UISprite>("buffIcon");
            cloneParent = FindChild("cloneParent");
            mask = FindInChild<UIWidgetContainer>("mask");
            ShowBuff.SetActive(false);
            NGUITools.SetActive(BuffIcon, false);
            ShowInfo.SetActive(false);
            NGUITools.SetActive(SkillIcon, false);
            mask.onClick = (GameObject e) =>
            {
                onCloseView();
            };
        }

        /// <summary>
        /// Example: level 9 maps to index 2, so skills[2] is looked up as the skill to show. Level
        /// 6 maps to 0, and the method returns without opening anything. The flags are reset first,
        /// so a reused instance can close again.
        /// </summary>
        public void OpenTheView(uint lvl)
        {
            isInMove = false;
            isBuff = false;
            CloseTime = com.game.module.SystemData.ServerTime.Instance.Timestamp + Singleton<SkillMode>.Instance.ShowSkillSecond;
            index = GetSkillIndex(lvl);
            var List = com.game.vo.MeVo.instance.skills;
            if (index == 0)
            {
                return;
            }

            SkillInfo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysSkillBaseVo>(List[index]);
            OpenView();
         }

        /// <summary>
        /// Opens the buff variant with a fixed 2.5 second display, the same delay used by the
        /// auto-close timer in EffectCreateCallBack.
        /// </summary>
        public void OpenTheViewBuff()
        {
            isInMove = false;
            isBuff = true;
            CloseTime = com.game.module.SystemData.ServerTime.Instance.Timestamp + 2.5f;
            OpenView();
        }

        /// <summary>
        /// The effect id depends on isBuff; both cases continue in EffectCreateCallBack, which
        /// fills in the content.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (!isBuff)
            {
                com.game.module.effect.EffectMgr.Instance.CreateUIEffect("50013",Vector3.zero,null,false, EffectCreateCallBack);
            }
            else
            {
                com.game.module.effect.EffectMgr.Instance.CreateUIEffect("50016", Vector3.zero, null, false, EffectCreateCallBack);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<SkillMode>.Instance.DataUpdate(SkillMode.CHECK_SHOWICON);
        }

        void SetAttributeTipsViewLayer()
        {
            GameObject effObj = GameObject.Find("driver/uiroot(Clone)/viewtree/AttributeTipsView(Clone)");
            if (effObj)
            {
                NGUITools.SetLayer(effObj, LayerMask.NameToLayer("TopUI"));
            }
            else
                {
                    return;
                }
        }

        /// <summary>
        /// Reached from a mask click or from the timer set in EffectCreateCallBack; whichever comes
        /// first does the work and the other returns early.
        /// </summary>
        private void onCloseView()
        {
            if (isInMove)
            {
                return;
            }

            isInMove = true;

            if (EffectObj != null)
            {
                GameObject.Destroy(EffectObj);
                EffectObj = null;
            }
            // Hides everything right away, so nothing further can be clicked during the delayed
            // close or the icon animation.
            if (IsOpened)
            {
                mask.SetActive(false);
                ShowInfo.SetActive(false);
                NGUITools.SetActive(SkillIcon, false);
                ShowBuff.SetActive(false);
                NGUITools.SetActive(BuffIcon,false);
                if (!isBuff)
                {
                    // The skill path closes after 1.2 seconds, and before closing it moves
                    // AttributeTipsView onto the TopUI layer.
                    Singleton<SkillMode>.Instance.DataUpdateWithParam(20, index);
                    vp_Timer.In(1.2f, () =>
                    {
                        SetAttributeTipsViewLayer();
                        CloseView();
                    });
                }
                else
                {
                    moveItemToBag(BuffIcon);
                }
            }
        }

        /// <summary>
        /// The effect is stored first so onCloseView can destroy it. If EffectModel is null, the
        /// view's children are gone, so the new effect is discarded and not attached.
        /// </summary>
        private void EffectCreateCallBack(GameObject go)
        {
            EffectObj = go;

            if (EffectModel == null)
            {
                go.SetActive(false);
                GameObject.Destroy(go);
                return;
            }

            NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
            go.transform.parent = EffectModel.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = new Vector3(120, 120, 120);
            go.SetActive(true);
            // Moves the mask to the Viewport layer so it stays clickable alongside the TopUI
            // effect.
            NGUITools.SetLayer(mask.gameObject, LayerMask.NameToLayer("Viewport"));
            if (!isBuff)
            {
                ShowBuff.SetActive(false);
                NGUITools.SetActive(BuffIcon, false);
                ShowInfo.SetActive(true);
                NGUITools.SetActive(SkillIcon, true);
                SetSkillInfo(SkillInfo);
                // Auto-close after the configured display time; a mask click before then makes
                // this call do nothing.
                vp_Timer.In(Singleton<SkillMode>.Instance.ShowSkillSecond, onCloseView);
            }
            else
            {
                ShowBuff.SetActive(true);
                NGUITools.SetActive(BuffIcon, true);
                ShowInfo.SetActive(false);
                NGUITools.SetActive(SkillIcon, false);
                SetBuffInfo();
                vp_Timer.In(2.5f, onCloseView);
            }
        }

        private void SetSkillInfo(com.game.data.SysSkillBaseVo info)
        {
            SkillIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
            // The sprite name is the icon number as invariant-culture text, so it does not change
            // with the device locale.
            SkillIcon.spriteName = info.icon.ToString(System.Globalization.CultureInfo.InvariantCulture);
            SkillName.text = info.name;
        }

        private void SetBuffInfo()
        {
            BuffIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            BuffIcon.spriteName = "130014";
        }

        /// <summary>
        /// Only levels 5, 9, 14 and 25 map to indices 1 to 4; every other level gives 0.
        /// </summary>
        private int GetSkillIndex(uint lvl)
        {
            int i = 0;
            switch (lvl)
            {
                case 5:
                    i = 1;
                    break;
                case 9:
                    i = 2;
                    break;
                case 14:
                    i = 3;
                    break;
                case 25:
                    i = 4;
                    break;
            }
            return i;
        }

        /// <summary>
        /// Animates a copy, not the real icon. The copy is put under cloneParent and placed at the
        /// icon's world position.
        /// </summary>
        private void moveItemToBag(UISprite icon)
        {
            UISprite tempIcon = GameObject.Instantiate(icon, icon.transform.localPosition, icon.transform.localRotation);
            NGUITools.SetActive(tempIcon, true);
            tempIcon.transform.parent = cloneParent.transform;
            tempIcon.transform.localScale = Vector3.one;
            tempIcon.transform.position = icon.transform.position;
			TweenPosition tp = tempIcon.gameObject.AddComponent<TweenPosition>();
		    tp.duration = 1;
			tp.from = tempIcon.transform.localPosition;
            // The target is the global buff icon's world position, converted into cloneParent's
            // local space because TweenPosition works in local coordinates.
            Vector3 localPos = cloneParent.transform.InverseTransformPoint(Singleton<com.game.module.main.GlobalBuffView>.Instance.buffIcon.transform.position);
            tp.to = localPos;
			TweenScale ts = tempIcon.gameObject.AddComponent<TweenScale>();
			ts.duration = 1;
			ts.from = Vector3.one;
			ts.to = new Vector3(0.4f, 0.4f, 0f);
			tp.PlayForward();
			// When the one-second flight ends, the buff is opened and the copy is destroyed. The
			// view is closed through a zero-delay timer, so the close happens outside this tween
			// callback.
			EventDelegate.Add(tp.onFinished, delegate()
			{
                Singleton<Com.Game.Module.Buff.BuffMode>.Instance.OpenXueYueBuff();
				vp_Timer.In(0, () => 
				{CloseView();});
				GameObject.Destroy(tempIcon);
			});
        }
    }
}
