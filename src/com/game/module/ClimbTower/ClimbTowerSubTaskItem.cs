/*
 * Shows one climb-tower sub-task reward slot and lets the player claim it. Init binds the child
 * widgets and reads the slot number from the object's name, so it must run before SetInfo or a
 * click. SetInfo fills the slot from a SysTask: it picks the reward entry (per job when needed)
 * and shows the item. It then sets one of three states: claimed, locked or claimable. The claimed
 * check uses ClimbTowerMode.SubTaskID, and the lock check uses the current layer. The glow prefab
 * loads asynchronously once, and a click repeats the layer check before committing the task.
 */
using System;
using UnityEngine;
using com.game.manager;
using com.game.module.test;
using com.game.module.Task;
using com.game.utils;
using com.game.vo;
using Com.Game.Utils;
using com.game.module.effect;
using com.game.consts;
using com.game.data;

namespace Com.Game.Module.ClimbTower
{
    public class ClimbTowerSubTaskItem : MonoBehaviour
    {
        /// <summary>
        /// 描述
        /// </summary>
        private UILabel desc;
        /// <summary>
        /// 物品
        /// </summary>
        private ItemContainer goods;

        private UIWidgetContainer btn_Get;
        private Button btn;
        private GameObject effect;

        /// <summary>
        /// Holds the loaded glow prefab; while it is null, SetInfo calls createItemEffect again, so
        /// a failed load is retried on the next SetInfo.
        /// </summary>
        private GameObject RuelEffect = null;
        /// <summary>
        /// 是否已经领取
        /// </summary>
        private bool HasGet = false;
        /// <summary>
        /// Parsed from the object's name in Init; SetInfo renames the object to the task id, so a
        /// later Init would read the task id instead of the original name.
        /// </summary>
        public int Num = 0;

        private SysTask TaskVo;

        private BoxCollider collider;
        private BoxCollider collider2;

        public ClimbTowerSubTaskItem()
        {

        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            goods = gameObject.AddMissingComponent<ItemContainer>().initContainer();
            
            desc = gameObject.FindInChild<UILabel>("tag/desc");
            btn_Get = gameObject.FindInChild<UIWidgetContainer>(null);
            btn = gameObject.FindInChild<Button>(null);

            effect = gameObject.FindChild("EffectObj");
            collider = gameObject.FindInChild<BoxCollider>();
            collider2 = btn_Get.gameObject.FindInChild<BoxCollider>();

            effect.SetActive(false);
            btn_Get.onClick = OnGetClick;
            // int.Parse throws FormatException if the object's name is not a plain integer.
            Num = int.Parse(this.gameObject.name);
            HasGet = false;
        }

        /// <summary>
        /// 设置信息
        /// </summary>
        public void SetInfo(SysTask info)
        {
            if (RuelEffect == null)
            {
                createItemEffect(effect);
            }
            TaskVo = info;

            // Claimed when the task id is below the mode's SubTaskID, or when SubTaskID is 0,
            // which marks every slot as claimed; e.g. SubTaskID 5 makes task 3 claimed and leaves
            // task 5 unclaimed.
            bool hasGet = info.taskId < Singleton<ClimbTowerMode>.Instance.SubTaskID ||
                Singleton<ClimbTowerMode>.Instance.SubTaskID == 0;

            //物品
            this.gameObject.name = info.taskId.ToString();
            String item_reward = info.item_reward;
            // With ir_pro_limit the reward string holds one entry per job, and the 1-based job
            // picks it, so job 1 takes items[0].
            if (info.ir_pro_limit)
            {
                String[] items = StringUtils.GetValueListFromString3(info.item_reward);
                item_reward = items[MeVo.instance.job - 1];
            }
            int[][] reqs = StringUtils.GetArrayStringToInt2(item_reward);
            // Only the first reward pair is shown: element 0 is the item id and element 1 the
            // count.
            int[] reqItem = reqs[0];
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)reqItem[0]);

            goods.setGoods((uint)reqItem[0], 0, true);
            goods.updateGoodsSprite(true);
            goods.setItemCount((uint)reqItem[1], true);

            // Claimed slots are greyed with tips on and no glow; unclaimed slots are white and
            // then split on the layer requirement below.
            if (hasGet)
            {
                HasGet = true;

                goods.spriteIcon.color = ColorConst.GRAY_COLOR;
                goods.spriteEffectBackground.color = ColorConst.GRAY_COLOR;

                desc.text = LanguageManager.GetWord("ClimbTowerView_100");
                goods.isCanOpenTips = true;
                effect.SetActive(false);

            }
            else
            {
                HasGet = false;
                
                goods.spriteIcon.color = ColorConst.WHITE_COLOR;
                goods.spriteEffectBackground.color = ColorConst.WHITE_COLOR;
                //描述
                int[][] reqConditions = StringUtils.GetArrayStringToInt2(info.req);
                // The first number of the first req pair is the floor needed; the label reads word
                // 200, then that floor, then word 300.
                int[] reqCondition = reqConditions[0];

                desc.text = LanguageManager.GetWord("ClimbTowerView_200")
                    + reqCondition[0] + LanguageManager.GetWord("ClimbTowerView_300"); ;

                int cuspur = Singleton<ClimbTowerMode>.Instance.GetCurLayer();
                // E.g. at layer 7 with a requirement of 10 the slot stays locked without glow; at
                // layer 10 or higher the glow turns on and item tips are turned off.
                if (cuspur < reqCondition[0])
                {
                    goods.isCanOpenTips = true;
                    effect.SetActive(false);
                }
                else
                {
                    goods.isCanOpenTips = false;
                    effect.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Removes any existing "Effect" child, then loads the glow prefab asynchronously and
        /// attaches an instance under the given object.
        /// </summary>
        private void createItemEffect(GameObject item)
        {
            //-- 物品图标光效
            string effectName = "30050";

            GameObject effect = item.gameObject.FindChild("Effect");
            if (effect != null)
            {
                GameObject.Destroy(effect);
            }

            //-- 创建光效
            if (!string.IsNullOrEmpty(effectName))
            {
                string url = UrlUtils.GetUIEffectUrl(effectName);

                AssetManager.Instance.LoadAsset<GameObject>
                    (url, (prefab) =>
                    {
                       
                        if (prefab != null)
                        {
                            //当对象不存在时，不处理。
                            if (!item.gameObject)
                            {
                                return;
                            }

                            RuelEffect = prefab;

                            // Searched again because another "Effect" child may have been added
                            // while the load was pending.
                            effect = item.gameObject.FindChild("Effect");
                            if (effect != null)
                            {
                                GameObject.Destroy(effect);
                                effect = null;
                            }

                            GameObject tempEffect = GameObject.Instantiate(prefab);
                            CommonEffectControler.DoGameObject(tempEffect, url);
                            NGUITools.SetLayer(tempEffect, LayerMask.NameToLayer("UIEffect"));
                            // Kept inactive while it is reparented and scaled, then shown at the
                            // end.
                            tempEffect.SetActive(false);
                            tempEffect.name = "effect";

                            Vector3 lossV3 = tempEffect.transform.localScale;

                            tempEffect.transform.parent = item.transform;
                            tempEffect.transform.localPosition = Vector3.zero;
                            tempEffect.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                            tempEffect.transform.localEulerAngles = Vector3.zero;

                            tempEffect.SetActive(true);
                        }
                    });

            }
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        private void OnGetClick(GameObject go)
        {
            // Clicks before the first SetInfo have no task to commit.
            if (this.TaskVo == null)
            {
                return;
            }
            //是否达成领取条件
            int[][] reqConditions = StringUtils.GetArrayStringToInt2(this.TaskVo.req);
            int[] reqCondition = reqConditions[0];
            int cuspur = Singleton<ClimbTowerMode>.Instance.GetCurLayer();
            // Same floor rule as SetInfo; with the current layer below the required floor, the
            // click does nothing.
            if (cuspur < reqCondition[0])
            {
                return;
            }

            Singleton<TaskModel>.Instance.CommitTask((uint)this.TaskVo.taskId, 0);

        }
    }
}
