/*
 * Shows one progress-reward slot: SetInfo fills it from an add_reward row, and status sets its
 * grey state, glow effect and click action. Awake finds the child widgets, so it must run before
 * SetInfo. Setting status to its current value does nothing; any other value reruns
 * SetRewardEffect. Only the Get status shows the effect and makes a click claim the reward through
 * LoveMissionControl.ReqGetReward; any other status makes a click show the goods tips.
 */
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.utils;
using UnityEngine;

namespace com.game.module.Baby
{
    public class LoveMissionRewardItem : MonoBehaviour
    {
        /// <summary>
        /// The finished-task threshold, which is also sent as the progress id when the reward is
        /// claimed.
        /// </summary>
        public uint needFinishNum = 0;
        /// <summary>
        /// It starts as hadGet, so assigning hadGet first does not refresh the visuals.
        /// </summary>
        private StatusReward _status = StatusReward.hadGet;
        private ItemContainer goodsItem;
        private UILabel lab_desc;

        private void Awake()
        {
            goodsItem = NGUITools.FindChild(this.gameObject, "item").AddMissingComponent<ItemContainer>().initContainer();
            lab_desc = NGUITools.FindInChild<UILabel>(gameObject, "lab_num");
        }

        public void SetInfo(uint[] parms)
        {
            // parms is read as [threshold, goods id, goods count].
            needFinishNum = parms[0];
            uint goodsID = parms[1];
            uint goodsNum = parms[2];
            goodsItem.setGoods(goodsID, 0, true);
            goodsItem.setItemCount(goodsNum);
            goodsItem.updateGoodsSprite(true);
            goodsItem.FindChild("hightlight").GetComponent<UISprite>().spriteName = "frame_item_Selected";
            lab_desc.text = LanguageManager.GetWord("LoveMissionRewardItem_200") + needFinishNum + LanguageManager.GetWord("LoveMissionRewardItem_100");
        }

        public StatusReward status
        {
            get
            {
                return _status;
            }
            set
            {
                // The equality guard makes the visuals refresh only on a real change.
                if (_status == value)
                    return;
                _status = value;
                SetRewardEffect(goodsItem);
            }
        }

        private void SetRewardEffect(ItemContainer ic)
        {
            if (ic == null)
                return;
            // The effect and the claim click are both driven by the Get status.
            bool showEffect = (_status == StatusReward.Get);
            if (ic.spriteIcon != null)
            {
                // Only canNotGet greys the icon; hadGet stays in colour.
                ic.spriteIcon.IsGray = (StatusReward.canNotGet == _status);
                if (ic.spriteEffectBackground != null)
                {
                    ic.spriteEffectBackground.IsGray = ic.spriteIcon.IsGray;
                }
            }
            // An effect child named r_effect is reused, so only its active flag changes.
            GameObject eff = NGUITools.FindChild(ic.gameObject, "r_effect");
            if (eff != null)
            {
                eff.SetActive(showEffect);
            }
            else if (showEffect)
            {
                var ui_effectURL = UrlUtils.GetUIEffectUrl("30054");
                AssetManager.Instance.LoadAsset<GameObject>(ui_effectURL, (prefab) =>
                {
                    // The check is repeated after the asynchronous load, since an earlier load may
                    // already have attached the effect, and this avoids a duplicate.
                    eff = NGUITools.FindChild(ic.gameObject, "r_effect");
                    if (eff != null)
                    {
                        eff.SetActive(showEffect);
                    }
                    else if (prefab != null)
                    {
                        eff = Instantiate(prefab);
                        CommonEffectControler.DoGameObject(eff, ui_effectURL);
                        // Setting transform.parent keeps world scale, so the prefab's local scale
                        // is saved and restored after reparenting, and the object stays inactive
                        // meanwhile.
                        eff.SetActive(false);
                        Vector3 save_scale = eff.transform.localScale;
                        eff.transform.parent = ic.transform;
                        eff.transform.localPosition = Vector3.zero;
                        eff.transform.localScale = save_scale;
                        eff.transform.localEulerAngles = Vector3.zero;
                        eff.SetActive(true);
                        // The name lets later calls find and reuse this effect.
                        eff.name = "r_effect";
                    }
                });
            }

            if (showEffect)
            {
                ic.onClick = OnClickReward;
            }
            else
            {
                ic.onClick = (p_go) =>
                {
                    ic.ShowGoodsTipsNowManual();
                };
            }
        }

        private void OnClickReward(GameObject obj)
        {
            // The threshold is sent as the progress id, which Fun_77_21 matches against the first
            // column of add_reward.
            Singleton<LoveMissionControl>.Instance.ReqGetReward((byte)needFinishNum);
        }
    }
}
