/*
 * Builds one reward row of the activities list from a PPayData entry. It sets the condition and
 * value labels by activity type, drives the claim button and the hasget marker from data.state,
 * and fills up to four reward slots with color effects. ActivitiesView creates one instance per
 * row each time it rebuilds the list, and passes the activity id that the claim button later
 * sends, together with data.index, to InvestPlanControl. After a claim is confirmed, the view
 * calls RewardOk on the freshly built row to switch it to its claimed look and queue the rewards
 * in the new-items popup. Effect prefabs load asynchronously, so the load callback looks up the
 * slot's effect child again before attaching a new one.
 */
using UnityEngine;
using System;
using com.game;
using com.game.module.test;
using com.elrinia.bases.display;
using com.game.manager;
using com.elrinia.bases.debug;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display.controler;
using PCustomDataType;

namespace com.game.module.InvestPlan
{
    public class ActivitiesItem
    {
        /// <summary>
        /// Root of the row; every child lookup, including the reward slots item0 to item3, is made
        /// under it.
        /// </summary>
        private GameObject item;
        private GameObject hasget;
        private UILabel email;
        /// <summary>
        /// Entry this row was built from; RewardOk reads its reward list again when the claim
        /// succeeds.
        /// </summary>
        private PPayData data;
        private Button btnGet;
        private UILabel labCondition;
        private UILabel labValue;
        /// <summary>
        /// Kept so RewardOk can tell the two repeatable types, which keep their button, from all
        /// the others.
        /// </summary>
        private ActivitiesView.ActivitiesType activitiesType;

        public ActivitiesItem(GameObject obj, PPayData data, ActivitiesView.ActivitiesType activitiesType, uint id)
        {
            this.data = data;
            this.activitiesType = activitiesType;
            item = obj;
            // Copied into a local so the click handler below sends the activity id passed in here,
            // together with data.index.
            uint itemDataId = id;

            hasget = item.FindChild("hasget");
            // state drives the row: 2 shows the hasget marker, 1 enables the button, and 0 leaves
            // the button visible but disabled.
            hasget.SetActive(data.state == 2);
            email = item.FindInChild<UILabel>("email");
            email.SetActive(false);
            btnGet = item.FindInChild<Button>("btn_get");
            // The button is hidden exactly when hasget is shown, so at state 2 only the marker
            // appears; the two repeatable types change this further down.
            btnGet.SetActive(!hasget.activeSelf);
            btnGet.isEnabled = (data.state == 1);
            if (data.state != 1)
            {
                // Disabled buttons get a white background; this covers state 0 and also the hidden
                // button at state 2.
                btnGet.background.color = com.game.consts.ColorConst.WHITE_COLOR;
            }
            // A click only sends the request; the row changes later, when ActivitiesView receives
            // the reward update and calls RewardOk.
            btnGet.onClick = delegate (GameObject go)
            {
                InvestPlanControl.Instance.GetActivitiesReward(itemDataId, data.index);
            };
            labCondition = item.FindInChild<UILabel>("condition");
            labValue = item.FindInChild<UILabel>("value");
            switch (activitiesType)
            {
                case ActivitiesView.ActivitiesType.DanBiChongZhi:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_100");
                    labValue.text = data.value + LanguageManager.GetWord("ActivitiesItem_200");
                    email.text = LanguageManager.GetWord("ActivitiesItem_1500");
                    // For these single-payment types the email label is shown only while state is
                    // 0.
                    email.SetActive(data.state == 0);
                    break;
                case ActivitiesView.ActivitiesType.MeiRiDanBiChongZhi:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_100");
                    labValue.text = data.value + LanguageManager.GetWord("ActivitiesItem_200");
                    email.text = LanguageManager.GetWord("ActivitiesItem_300");
                    email.SetActive(data.state == 0);
                    break;
                case ActivitiesView.ActivitiesType.LeiJiChongZhi:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_400");
                    labValue.text = data.value + LanguageManager.GetWord("ActivitiesItem_500");
                    break;
                case ActivitiesView.ActivitiesType.LeiJiXiaoFei:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_600");
                    labValue.text = data.value + LanguageManager.GetWord("ActivitiesItem_700");
                    break;
                case ActivitiesView.ActivitiesType.MeiRiLeiJiXiaoFei:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_800");
                    labValue.text = data.value + LanguageManager.GetWord("ActivitiesItem_900");
                    break;
                case ActivitiesView.ActivitiesType.MeiRiLeiJiChongZhi:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_1000");
                    labValue.text = data.value + LanguageManager.GetWord("ActivitiesItem_1100");
                    break;
                case ActivitiesView.ActivitiesType.LianXuChongZhi:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_1200");
                    labValue.text = data.value + LanguageManager.GetWord("ActivitiesItem_1300");
                    email.SetActive(data.state == 0);
                    // Shown only at state 0; the text places data.times between the looked-up
                    // words.
                    email.text = LanguageManager.GetWord("ActivitiesItem_1600") + LanguageManager.GetWord("ActivitiesView_1500")+ data.times+LanguageManager.GetWord("ActivitiesItem_900") + LanguageManager.GetWord("ActivitiesItem_2400");
                    break;
                case ActivitiesView.ActivitiesType.DanBiChongZhiChongFu:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_1600");
                    labValue.text = com.game.utils.StringUtils.ShowMoney((int)data.value);
                    // A limitTimes of 0 fills the first placeholder with a single word; otherwise
                    // it becomes the number plus a suffix. For example, limitTimes 3 and times 1
                    // give {0} = "3" plus the suffix and {1} = 1.
                    email.text = string.Format(LanguageManager.GetWord("ActivitiesItem_1700"), data.limitTimes == 0 ? LanguageManager.GetWord("ActivitiesItem_1800") : data.limitTimes + LanguageManager.GetWord("ActivitiesItem_1900"), data.times);
                    email.SetActive(true);
                    // The repeatable types never show hasget, so the button stays visible at every
                    // state and is enabled only at state 1.
                    hasget.SetActive(false);
                    btnGet.SetActive(!hasget.activeSelf);
                    break;
                case ActivitiesView.ActivitiesType.MeiRiDanBiChongZhiChongFu:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_2000");
                    labValue.text = com.game.utils.StringUtils.ShowMoney((int)data.value);
                    email.text = string.Format(LanguageManager.GetWord("ActivitiesItem_2100"), data.limitTimes == 0 ? LanguageManager.GetWord("ActivitiesItem_2200") : data.limitTimes + LanguageManager.GetWord("ActivitiesItem_2300"), data.times);
                    email.SetActive(true);
                    hasget.SetActive(false);
                    btnGet.SetActive(!hasget.activeSelf);
                    break;
            }

            //奖励
            for (int i = 0; i < 4; i++)
            {
                // AddMissingComponent reuses the ItemContainer already on the slot when a row is
                // rebuilt on the same object.
                var slot = item.FindChild("item" + i).AddMissingComponent<ItemContainer>().initContainer();
                if (i < data.reward.Count)
                {
                    slot.setGoods(data.reward[i].id, 0, true);
                    slot.SetBind(data.reward[i].bind);
                    slot.updateGoodsSprite(true);
                    slot.setItemCount(data.reward[i].count);
                    createItemEffect(slot);

                    // Counts of 1,000,000 or more replace the text set by setItemCount with the
                    // formatCurrency form.
                    if (data.reward[i].count >= 1000000)
                    {
                        slot.labelNumber.text = com.game.utils.StringUtils.formatCurrency(data.reward[i].count);
                    }
                }
                slot.SetActive(i < data.reward.Count);
            }
           
        }

        //创建颜色框
        void createItemEffect(ItemContainer item)
        {
            // Attaches a glow chosen by the slot's item color: 5, 6 and 7 each map to one UI
            // effect, and any other color only clears the old effect. The color comes from ItemVo
            // when it is set, otherwise from EquipVo.
            if (item != null)
            {
              
                string ss = string.Empty;
                switch (item.ItemVo == null ? item.EquipVo.color : item.ItemVo.color)
                {
                    case 5:
                        ss = "30048";
                        break;
                    case 6:
                        ss = "30049";
                        break;
                    case 7:
                        ss = "30050";
                        break;
                    default:
                        break;
                }

                GameObject effect = null;
                if(null != item)
                {
                    effect = item.gameObject.FindChild("effect");
                }else
                {
                    return;
                }
              
                if (effect != null)
                {
                    // The old effect is removed before loading, so a rebuilt row whose color has
                    // no effect keeps no leftover glow.
                    GameObject.Destroy(effect.gameObject);
                }

                if (!string.IsNullOrEmpty(ss))
                {
                    string strEffectUrl = com.game.utils.UrlUtils.GetUIEffectUrl(ss);
                    // The load is asynchronous; the callback can run after the constructor has
                    // already returned.
                    AssetManager.Instance.LoadAsset<GameObject>(strEffectUrl, delegate(GameObject obj)
                    {
                        if (obj != null)
                        {
                            if (null != item)
                            {
                                // Looked up again inside the callback: if two loads for the same
                                // slot both finish, the second removes the first clone, so only
                                // one effect remains.
                                effect = item.gameObject.FindChild("effect");
                            }
                            else
                            {
                                return;
                            }

                            if (effect != null)
                            {
                                GameObject.Destroy(effect);
                                effect = null;
                            }

                            GameObject clone = GameObject.Instantiate(obj);
                            com.game.module.effect.CommonEffectControler.DoGameObject(clone, strEffectUrl);
                            // Slots on the NGUI layer put the effect on Viewport; any other layer
                            // uses TopUI.
                            switch (LayerMask.LayerToName(item.gameObject.layer))
                            {
                                case "NGUI":
                                    clone.SetLayer(LayerMask.NameToLayer("Viewport"));
                                    break;
                                default:
                                    clone.SetLayer(LayerMask.NameToLayer("TopUI"));
                                    break;
                            }
                            // Kept inactive while it is named, reparented and reset, then shown
                            // once it sits at the slot center at 0.8 scale.
                            clone.SetActive(false);
                            // The name "effect" is what the lookups above search for when removing
                            // it later.
                            clone.name = "effect";
                            Vector3 scale = clone.transform.localScale;
                            clone.transform.parent = item.transform;
                            clone.transform.localPosition = Vector3.zero;
                            clone.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                            clone.transform.localEulerAngles = Vector3.zero;
                            clone.SetActive(true);

                        }
                    }, null, true, true);
                }
            }
        }

        /// <summary>
        /// Switches the row to its claimed look after ActivitiesView has rebuilt the list for a
        /// confirmed claim. It must run after that rebuild, or the constructor would undo these
        /// changes.
        /// </summary>
        public void RewardOk()
        {

            if (activitiesType == ActivitiesView.ActivitiesType.DanBiChongZhiChongFu || activitiesType == ActivitiesView.ActivitiesType.MeiRiDanBiChongZhiChongFu)
            {
                // Repeatable types keep the button visible but disabled and show no popup.
                btnGet.SetActive(true);
                btnGet.isEnabled = false;
            }
            else
            {
                hasget.SetActive(true);
                btnGet.isEnabled = false;
                btnGet.SetActive(false);
                // Each reward is queued in the new-items popup, and addComplete(0) is called once
                // after the whole list.
                for (int i = 0; i < data.reward.Count; i++)
                {
                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(data.reward[i].id, data.reward[i].count, data.reward[i].bind);
                }

                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(0);
              
            }
        }
    }
}
