/*
 * Drives one reward row in the investment plan UI. Init takes the row object, hides it and looks
 * up its labels, button, claimed marker and reward container once, so it must run before
 * SePlanInfo or SeDailyGoalInfo. SePlanInfo fills the row from a PlanVo: progress text, the button
 * state taken from hasGet, and the reward icon with a colour-based effect that is loaded
 * asynchronously. Clicking the button sends the claim through InvestPlanControl and opens a
 * waiting overlay, which the controller's reply handler closes.
 */
using UnityEngine;
using com.game.data;
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.module.effect;
using com.game.module.InvestPlan;
using Com.Game.Module.Waiting;
using Com.Game.Module.Manager;
using Object = UnityEngine.Object;

namespace com.game.module.InvestPlan
{
public class InvestPlanItem
{
    /// <summary>
    /// Root of the row; it stays hidden from Init until SePlanInfo first fills it.
    /// </summary>
    public GameObject guildGameObejct;
    /// <summary>
    /// Plan shown in the row, kept so GetOnClick knows which planId to claim.
    /// </summary>
    public PlanVo planInfo;

    UILabel labCondition;
    UILabel labInfo;
    Button btnGet;//领取奖励按钮
    UISprite hasGet;//已领取奖励标记
    ItemContainer rewardContainer;

    public void Init(GameObject obj)
    {
        // The row is hidden until it has data, so an unfilled row is never shown.
        guildGameObejct = obj;
        guildGameObejct.SetActive(false);
        initView();
    }

    /** 初始化界面 */
    void initView()
    {
        btnGet = NGUITools.FindInChild<Button>(guildGameObejct, "btn_quxiao");
        labCondition = NGUITools.FindInChild<UILabel>(guildGameObejct, "condition");
        labInfo = NGUITools.FindInChild<UILabel>(guildGameObejct, "info");
        hasGet = NGUITools.FindInChild<UISprite>(guildGameObejct, "hasget");

        GameObject rewardObject = NGUITools.FindChild(guildGameObejct, "reward");
        // Adds an ItemContainer only if the reward child has none, so calling Init again on the
        // same object does not add a second one.
        rewardContainer = NGUITools.AddMissingComponent<ItemContainer>(rewardObject);
        rewardContainer.initContainer();
        // Starts the container as an empty base-goods icon until SePlanInfo sets the real reward.
        Singleton<ItemManager>.Instance.InitItem(rewardContainer, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods, true);
    }

   
    /** 设置计划任务信息 */
    public  void SePlanInfo(PlanVo planInfo)
    {
        this.planInfo = planInfo;

        string add = string.Empty;

        //任务未完成，并且购买基金
        if (Singleton<InvestPlanView>.Instance.hasBuy && planInfo.plan < planInfo.need[1])
        {
            string progress = "(" + planInfo.plan + "/" + planInfo.need[1] + ")";
            string colorKey = planInfo.plan >= planInfo.need[1] ? "[1aba00]" : "[FED600]";
            add = colorKey + progress + "[-]";
        }
        labCondition.text = planInfo.des_b + add;
        labInfo.text = planInfo.des_a;
        guildGameObejct.SetActive(true);
        // hasGet 0 shows a disabled button, 1 an enabled "claim" button, and any other value hides
        // the button and shows the claimed marker.
        switch (planInfo.hasGet)
        {
            case 0:     //不可领取
                NGUITools.SetActive(hasGet, false);
                btnGet.SetActive(true);
                btnGet.isEnabled = false;
                break;
            case 1:     //可领取
                NGUITools.SetActive(hasGet, false);
                btnGet.label.text = LanguageManager.GetWord("InvestPlanItem_400");
                btnGet.SetActive(true);
                btnGet.isEnabled = true;
                break;
            default:    //已领取
                btnGet.SetActive(false);
                NGUITools.SetActive(hasGet, true);
                btnGet.isEnabled = false;
                break;
        }

        //item信息
        rewardContainer.SetActive(true);
        rewardContainer.setTipsActive(true);
        rewardContainer.setGoods(planInfo.rewardId, 0, true);
        rewardContainer.updateGoodsSprite(true);
        // For counts of one million or more, the label set here is overwritten just below with
        // formatCurrency text.
        rewardContainer.setItemCount(planInfo.num, true, false, null);
        createItemEffect(rewardContainer);
        if ( planInfo.num >= 1000000 )
        {
            rewardContainer.labelNumber.text = StringUtils.formatCurrency(planInfo.num);
        }
        //按钮信息
        btnGet.onClick = GetOnClick;
    }

    /// <summary>
    /// Puts a glow effect on the reward icon for item colours 5, 6 and 7, each with its own effect
    /// id. Any existing child named "effect" is destroyed first, so other colours end up with no
    /// effect.
    /// </summary>
    void createItemEffect(ItemContainer item)
    {
        if (item != null)
        {
            string effectId = string.Empty;
            if ( (item.ItemVo == null ? item.EquipVo.color: item.ItemVo.color) == 5)
            {
                effectId = "30048";
            }
            else if ((item.ItemVo == null ? item.EquipVo.color : item.ItemVo.color) == 6)
            {
                effectId = "30049";
            }
            else if ((item.ItemVo == null ? item.EquipVo.color : item.ItemVo.color) == 7)
            {
                effectId = "30050";
            }

            GameObject effect = null;
            if (item != null)
            {
                effect = NGUITools.FindChild(item.gameObject, "effect");
            }
            else
            {
                return;
            }
               
            if (effect != null)
            {
                UnityEngine.Object.Destroy(effect);
            }
            if (!string.IsNullOrEmpty(effectId))
            {

                string url = UrlUtils.GetUIEffectUrl(effectId);
                // The prefab loads asynchronously, so the callback looks up and removes "effect"
                // again in case one was attached while loading.
                AssetManager.Instance.LoadAsset<GameObject>(url, (GameObject prefab) =>
                {
                    if (prefab != null)
                    {
                        if (item != null)
                        {
                            effect = NGUITools.FindChild(item.gameObject, "effect");
                        }
                        else
                        {
                            return;
                        }
                        if (effect != null)
                        {
                            UnityEngine.Object.Destroy(effect);
                            effect = null;
                        }
                        GameObject newEffect = Object.Instantiate(prefab);
                        CommonEffectControler.DoGameObject(newEffect, url);
                        // Effects on icons in the NGUI layer go to the Viewport layer, and all
                        // others go to TopUI.
                        switch (LayerMask.LayerToName(item.gameObject.layer))
                        {
                            case "NGUI":
                                NGUITools.SetLayer(newEffect, LayerMask.NameToLayer("Viewport"));
                                break;
                            default:
                                NGUITools.SetLayer(newEffect, LayerMask.NameToLayer("TopUI"));
                                break;
                        }
                        newEffect.SetActive(false);
                        // The fixed name is what later calls search for when removing an old
                        // effect.
                        newEffect.name = "effect";

                        Vector3 scale = newEffect.transform.localScale;
                        // The object stays inactive while it is reparented, reset and scaled to
                        // 0.8, and is activated only once it is in place.
                        newEffect.transform.parent = item.transform;
                        newEffect.transform.localPosition = Vector3.zero;
                        newEffect.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                        newEffect.transform.localEulerAngles = Vector3.zero;
                        newEffect.SetActive(true);
                    }
                }, null, true,true,false,false,true);
            }
        }
    }

    /** 点击领取奖励 */
    void GetOnClick(GameObject go)
    {
        // Sends the claim, and Fun_29_13 replies; the overlay opened next, given the button, is
        // closed by that reply.
        Singleton<InvestPlanControl>.Instance.GetInvestPlanReward(planInfo.planId);
        Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btnGet });
        // Marks the view as waiting for a claim result.
        Singleton<InvestPlanView>.Instance.getingReward = true;
    }

    //设置每日目标信息
    public void SeDailyGoalInfo(uint id)
    {
        SysDailyGoalVo vo = BaseDataMgr.instance.GetDailyGoalVo(id);
        rewardContainer.SetActive(true);
        rewardContainer.setTipsActive(true);
        // item_reward is parsed into ints; v[0] becomes the goods id and v[1] the second setGoods
        // argument.
        int[] v = StringUtils.GetStringToInt(vo.item_reward);
        rewardContainer.setGoods((uint)v[0], (uint)v[1], true);
        rewardContainer.updateGoodsSprite(true);
        // The count comes from planInfo, not from the daily goal config.
        rewardContainer.setItemCount(planInfo.num, true, false, null);
        labCondition.text = string.Empty;
        labInfo.text = string.Empty;
        // The button is enabled, but its click handler stays whatever SePlanInfo last assigned.
        btnGet.SetActive(true);
        btnGet.isEnabled = true;
    }
}
}
