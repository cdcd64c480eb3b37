/*
 * Shows one daily-goal entry, by default id 17, with its name, description, a single reward icon
 * and a claim button. UpdateView reads the SysDailyGoalVo and the player's PDailyGoal state and
 * fills the panel. It also rewires the button: state 0 opens a guide target, state 1 requests the
 * reward and other states show the collected sprite. DailyGoalMode updates with codes 1 or 2
 * redraw the panel, and code 2 also raises a new-item alert for the reward.
 */
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.DailyGoal;
using com.game.module.test;
using com.game.utils;
using System;
using UnityEngine;

namespace com.game.module.InvestPlan
{
    class MouthCardView : BaseView<MouthCardView>
    {
        /// <summary>
        /// Holds the daily-goal id that is shown. It starts at 17, and OpenView(uint) replaces it
        /// before the view opens.
        /// </summary>
        uint defaultPlanId = 17;
        UILabel lblName;
        UILabel lblDes;
        Button btnGet;
        UISprite hasGet;
        ItemContainer rewardContainer;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        protected override void Init()
        {
            lblName = this.FindInChild<UILabel>("head/name");
            lblDes = this.FindInChild<UILabel>("head/info");
            btnGet = this.FindInChild<Button>("item/btn_quxiao");
            hasGet = this.FindInChild<UISprite>("item/hasget");
            // The reward slot is set up once, with an empty icon, and UpdateView fills it each
            // time.
            rewardContainer = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item/reward"));
            rewardContainer.initContainer();
            Singleton<Com.Game.Module.Manager.ItemManager>.Instance.InitItem(rewardContainer, Singleton<Com.Game.Module.Manager.ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods, true);
        }

        protected override void HandleAfterOpenView()
        {
            UpdateView();
        }

        public void OpenView(uint id)
        {
            defaultPlanId = id;
            base.OpenView();
        }

        private void onBuyClicked(GameObject go)
        {
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<DailyGoalMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<DailyGoalMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void DataUpdated(object sender, int code)
        {
            // The sender is not checked, so any subscribed source raising code 1 or 2 redraws the
            // panel. Code 2 also shows the reward popup when item_reward is longer than two
            // characters.
            if (code == 1 || code == 2)
            {
                UpdateView();
                if (code == 2)
                {
                    SysDailyGoalVo vo = BaseDataMgr.instance.GetDataById<SysDailyGoalVo>(defaultPlanId);
                    if(vo != null && vo.item_reward.Length > 2)
                    {
                        uint id = 0, num = 0;
                        DailyGoalObj.getReward(defaultPlanId, out id, out num);
                        Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(id, num);
                        Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete();
                    }
                }
            }
        }

        void createItemEffect(ItemContainer item)
        {
            if (item != null)
            {
                string effectName = string.Empty;
                // The colour comes from ItemVo, or from EquipVo when no item is set. Colours 5, 6
                // and 7 each select their own effect, and any other colour leaves effectName
                // empty, so the old effect is removed and no new one is loaded.
                switch (item.ItemVo == null ? item.EquipVo.color : item.ItemVo.color)
                {
                    case 5:
                        effectName = "30048";
                        break;
                    case 6:
                        effectName = "30049";
                        break;
                    case 7:
                        effectName = "30050";
                        break;
                }
                GameObject goEffect = NGUITools.FindChild(item.gameObject, "effect");
                if (goEffect != null)
                {
                    GameObject.Destroy(goEffect);
                }
                if (!string.IsNullOrEmpty(effectName))
                {
                    string url = UrlUtils.GetUIEffectUrl(effectName);
                    AssetManager.Instance.LoadAsset<GameObject>(url, (prefab) =>
                    {
                        if (prefab != null)
                        {
                            // The asset loads asynchronously, so an "effect" child may have been
                            // added since the first removal. It is removed again so only one
                            // effect stays on the slot.
                            goEffect = NGUITools.FindChild(item.gameObject, "effect");
                            if (goEffect != null)
                            {
                                GameObject.Destroy(goEffect);
                                goEffect = null;
                            }
                            GameObject objEffect = GameObject.Instantiate(prefab);
                            module.effect.CommonEffectControler.DoGameObject(objEffect, url);
                            // An item on the NGUI layer gets its effect on Viewport, and any other
                            // layer puts it on TopUI.
                            switch (LayerMask.LayerToName(item.gameObject.layer))
                            {
                                case "NGUI":
                                    NGUITools.SetLayer(objEffect, LayerMask.NameToLayer("Viewport"));
                                    break;
                                default:
                                    NGUITools.SetLayer(objEffect, LayerMask.NameToLayer("TopUI"));
                                    break;
                            }
                            //设置特效参数
                            objEffect.SetActive(false);
                            objEffect.name = "effect";
                            objEffect.transform.parent = item.transform;
                            objEffect.transform.localPosition = Vector3.zero;
                            objEffect.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                            objEffect.transform.localEulerAngles = Vector3.zero;
                            //修改特效激活时机
                            objEffect.SetActive(true);
                        }
                    }, null, true, true, false);
                }


            }
        }

        void UpdateView()
        {
            SysDailyGoalVo vo = BaseDataMgr.instance.GetDataById<SysDailyGoalVo>(defaultPlanId);
            if (vo == null)
                return;

            lblName.text = vo.name;

            // In TW_CHECK mode the description is limited to one line and is hidden whenever it
            // contains "VIP". In all other modes it is always shown.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                lblDes.maxLineCount = 1;
                lblDes.text = vo.desc;
                if(vo.desc.IndexOf("VIP")!= -1)
                {
                    NGUITools.SetActive(lblDes, false);
                }
                else
                {
                    NGUITools.SetActive(lblDes, true);
                }
            }
            else
            {
                NGUITools.SetActive(lblDes, true);
                lblDes.text = vo.desc;
            }
            
            rewardContainer.SetActive(true);
            rewardContainer.setTipsActive(true);
            // item_reward is parsed into integers, where element 0 is the goods id and element 1
            // the count.
            int[] rewards = StringUtils.GetStringToInt(vo.item_reward);
            rewardContainer.setGoods((uint)rewards[0],0);
            rewardContainer.updateGoodsSprite(true);
            rewardContainer.setItemCount((uint)rewards[1]);
            createItemEffect(rewardContainer);
            PCustomDataType.PDailyGoal goal = Singleton<DailyGoalMode>.Instance.GetPDailyGoal((byte)defaultPlanId);
            // The button is reset to its default label and made visible and enabled, and the
            // collected sprite is hidden, before the goal state adjusts them.
            btnGet.label.text = LanguageManager.GetWord("MouthCardView_100");
            btnGet.SetActive(true);
            NGUITools.SetButtonEnabled(btnGet, true);
            NGUITools.SetActive(hasGet, false);

            if (goal != null)
            {
                if (goal.state == 0)
                {
                    
                    // Ids 17 and 18 get their own labels. In state 0 the click always opens the
                    // guide entry given by vo.direction, for every id.
                    if (defaultPlanId == 17)
                    {
                        btnGet.label.text = LanguageManager.GetWord("MouthCardView_200");
                        btnGet.onClick = null;
                    }
                    else if (defaultPlanId == 18)
                    {
                        btnGet.label.text = LanguageManager.GetWord("MouthCardView_300");
                    }
                    
                    btnGet.onClick = delegate (GameObject go)
                    {
                        Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(vo.direction);                      
                    };
                    lblName.text = vo.name;
                }
                else if (goal.state == 1)
                {
                    // Shows the waiting view on the button and then asks DailyGoalMode for this
                    // goal's reward.
                    btnGet.onClick = delegate(GameObject obj) { Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(btnGet); Singleton<DailyGoalMode>.Instance.GetReward((byte)vo.id); };
                }
                else
                {
                    NGUITools.SetActive(hasGet, true);
                    btnGet.SetActive(false);
                    btnGet.onClick = null;
                }
                // For goal 17, any state other than 0 appends mouthCardLeftDay from MallMode to
                // the name using the MouthCardView_400 format.
                if (goal.state != 0 && defaultPlanId == 17)
                {
                    lblName.text = vo.name + string.Format(LanguageManager.GetWord("MouthCardView_400"), Singleton<Mall.MallMode>.Instance.mouthCardLeftDay);
                }
            }
        }
    }
}
