/*
 * Shows the local player's kill-streak count with a shrinking time bar, and a percentage taken
 * from the level of buff 100091. Update runs both parts each frame. UpdateSeqKill reads
 * SkillMode.SeqKill and hides or fills the view. UpdateBuffList tracks the buff level in
 * curBuffLvl, plays an effect on the player when the level rises, and shows the percentage labels
 * while the level is above zero. Init loads a UI effect asynchronously. The code 9 event from
 * SkillMode replays that effect and clears the count label, and the handler is only attached
 * between RegisterUpdateHandler and CancelUpdateHandler.
 */
using System.Collections.Generic;
using Com.Game.Module.Buff;
using com.game.data;
using com.game.Public.LocalVar;
using com.game.vo;
using com.game.module.effect;
using UnityEngine;
using com.game.manager;
using com.game.module.test;
using System;
using com.game.Public.Message;
using com.net;
using Com.Game.Module.Role;
using com.game.utils;


namespace com.game.module.main
{ 
    class SeqKillView : BaseView<SeqKillView>
    {
        private UILabel labKill;
        private UILabel des;
        private UILabel desLabel;
        private UISprite sliderTime;
        private GameObject seqEffect;
        private GameObject disPlay;
        private GameObject personEffect;
        private EffectControler _effectBgControler;
        /// <summary>
        /// -1 means the buff has not been checked yet, and 0 means the buff is absent; the first
        /// reading is stored without playing the rise effect.
        /// </summary>
        public int curBuffLvl = -1;
        private List<BuffData> buffVolist;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// The view is destroyed or kept together with MainView.
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                return Singleton<MainView>.Instance.isDestroy;
            }
        }

        protected override void Init()
        {
            this.labKill = FindInChild<UILabel>("seq");
            this.sliderTime = FindInChild<UISprite>("time");
            this.des = FindInChild<UILabel>("des");
            this.desLabel = FindInChild<UILabel>("desLaberl");
            NGUITools.SetActive(this.des, false);


            // The load is asynchronous, so seqEffect stays null until the callback runs, and the
            // code 9 handler skips it until then.
            if (!seqEffect)
            {
                AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("40701"), obj =>
                {
                    seqEffect = UnityEngine.Object.Instantiate(obj);
                    // The effect is parented under the time sprite at zero offset and unit scale,
                    // and takes the sprite's layer so it renders with the bar.
                    seqEffect.transform.parent = sliderTime.transform;
                    seqEffect.transform.localPosition = Vector3.zero;
                    seqEffect.transform.localScale = Vector3.one;
                    seqEffect.SetActive(false);
                    NGUITools.SetLayer(seqEffect, sliderTime.gameObject.layer);
                });
            }

        }

        protected override void HandleAfterOpenView()
        {
            // The view starts hidden; UpdateSeqKill shows it only while a streak is active.
            gameObject.SetActive(false);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<SkillMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SkillMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 9)
            {
                if (seqEffect)
                {
                    // Deactivating and then reactivating in the same call re-enables the effect so
                    // it plays again from its start.
                    seqEffect.SetActive(false);
                    seqEffect.SetActive(true);
                }
                // The count is cleared here and rewritten by the next UpdateSeqKill if the streak
                // is still live.
                labKill.text = null;
            }
        }

        private void UpdateBuffList()
        {
            BuffData buffdta = MeVo.instance.Buffer.Find(b => b.id == 100091u);
            if (buffdta != null)
            {
                // Only a level above the stored one enters this branch.
                if (this.curBuffLvl < buffdta.pBuff.lvl)
                {
                    // On the first reading the level is only recorded, and the return skips the
                    // label update below for this frame.
                    if (this.curBuffLvl == -1)
                    {
                        this.curBuffLvl = buffdta.pBuff.lvl;
                        return;
                    }

                    Debug.Log("连斩" + this.curBuffLvl + "---" + buffdta.pBuff.lvl);
                    NGUITools.SetActive(this.des, true);
                    this.curBuffLvl = buffdta.pBuff.lvl;
                    SysBuffVo tb = BaseDataMgr.instance.GetSysBuffVo(100091u, (uint)curBuffLvl);
                    // The third table value is divided by 100, so a value of 1500 shows as "15%".
                    des.text = tb.valueArray[2]/100 + "%";
                    disPlay = MeVo.instance.Controller.gameObject;
                    // The effect follows the player's controller object; both callbacks do
                    // nothing.
                    EffectMgr.Instance.CreateMainFollowEffect("69952", disPlay, Vector3.zero, true,
                        () =>
                        {
                        },
                        (gameobj) =>
                        {
                        },
                        playDefaultSound: true);
                }
            }
            else
            {
                // Resetting to 0 makes the buff's next appearance count as a rise from 0, so the
                // effect plays then.
                this.curBuffLvl = 0;
            }

            // Runs every frame, so the labels follow the current level even when no rise happened.
            if (this.curBuffLvl > 0)
            {
                NGUITools.SetActive(this.des, true);
                NGUITools.SetActive(desLabel, true);

                SysBuffVo tb = BaseDataMgr.instance.GetSysBuffVo(100091u, (uint)curBuffLvl);
                des.text = tb.valueArray[2]/100 + "%";
            }
            else
            {
                NGUITools.SetActive(this.des, false);
                NGUITools.SetActive(desLabel, false);
            }
        }

        private void CloseDesSepKillView()
        {
            NGUITools.SetActive(this.des, false);
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Cancels any pending timer registered under the CloseDesSepKillView name.
            vp_Timer.CancelAll("CloseDesSepKillView");
        }
        private void UpdateSeqKill(SeqKillData seqKill)
        {

            // Real time is used, so time scale does not affect the streak window.
            if (seqKill == null || seqKill.count <= 0 || seqKill.endTime < Time.realtimeSinceStartup)
            {
                gameObject.SetActive(false);
                return;
            }

            gameObject.SetActive(true);

            labKill.text = seqKill.count.ToString();
            // This is the share of the cooldown left: with cd 5 and 2 s remaining, the fill is
            // 0.4.
            sliderTime.fillAmount = (seqKill.endTime - Time.realtimeSinceStartup)/seqKill.cd;
        }

        public override void Update()
        {
            // The streak display is updated before the buff labels.
            UpdateSeqKill(Singleton<SkillMode>.Instance.SeqKill);
            UpdateBuffList();
        }
    }
}
