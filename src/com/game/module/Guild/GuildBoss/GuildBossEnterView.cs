/*
 * Shows a guild boss entry panel with the boss model, its HP, up to four sample rewards and a
 * damage ranking list. ShowItem stores the chosen GuildBossItem and opens the view.
 * HandleAfterOpenView then requests the ranking, draws the rank list and boss info from
 * GuildBossMode's data keyed by bossSeq, and hides GuildBossView's model until this panel closes.
 * While the view is registered, a dataUpdated event of type UPDATE_BOSS_RANK redraws the list.
 * ShowItem has to run before the view opens, because nearly every method reads item.GuildBossVo.
 */
using com.game.Public.Message;
using com.game.utils;
using com.game.consts;
using com.game.manager;
using com.game.data;
using Com.Game.Module.Manager;
using com.game.module.test;

using UnityEngine;
using System.Collections.Generic;
using com.game.Public.UICommon;
using com.elrinia.bases.display.character;
using com.game.module.map;
using Assets.Scripts.com.game.module.Tips;
using Com.Game.Module.Tips;
using com.elrinia.bases.controller;
using com.elrinia.bases.display;
using com.game.vo;
using Com.Game.Module.Trump;

namespace Com.Game.Module.Guild.GuildBoss
{

    public class GuildBossEnterView : BaseView<GuildBossEnterView>
    {
        public override string url { get { return "UI/Guild/GuildBossEnter.assetbundle"; } }
        public override com.game.module.test.ViewLayer layerType { get { return com.game.module.test.ViewLayer.HighLayer; } }
        public override bool isDestroy { get { return true; } }
        public override bool IsShowMoney { get { return true; } }


        private UILabel labTitle;
        private Button btnClose;
        private GameObject modelBg;
        private UIWidgetContainer btnShowTips;
        private UISlider sldHp;
        private UILabel labHp;
        private UISprite spriteWuhang;
        private UILabel labName;

        /// <summary>
        /// The four reward slots "item1" to "item4". UpdateBossInfo fills them from show_reward,
        /// and any slot past the end of that list gets the empty icon.
        /// </summary>
        private List<ItemContainer> items;
        private Button btnFight;

        private UIGrid gridRank;
        private GameObject rankItem;
        /// <summary>
        /// Pool of rank rows. Index 0 is the template row from the prefab. The pool grows when the
        /// data needs more rows and never shrinks, and rows past the data count are hidden instead
        /// of destroyed.
        /// </summary>
        private List<GameObject> rankObjs;

        private GameObject noneObj;
        /// <summary>
        /// The boss model. It is created once, on the first UpdateBossInfo where it is null, and
        /// disposed in Destroy.
        /// </summary>
        private BaseDisplay display;

        /// <summary>
        /// Set by ShowItem. It supplies the boss id, the map, the reward list and the config id
        /// used for rank rewards and model scaling.
        /// </summary>
        private GuildBossItem item;
        protected override void Init()
        {
            labTitle = FindInChild<UILabel>("BG/title_bg/title");
            btnClose = FindInChild<Button>("btn_return");
            modelBg = FindChild("part_1/juesebg");
            btnShowTips = FindInChild<UIWidgetContainer>("part_1/juesebg");
            // onPress is called with true on press and false on release, so the monster tip stays
            // visible only while the model area is held.
            btnShowTips.onPress = OnShowTips;

            labHp = NGUITools.FindInChild<UILabel>(gameObject, "part_1/sld_gundongtiao/value");
            sldHp = NGUITools.FindInChild<UISlider>(gameObject, "part_1/sld_gundongtiao");

            labName = FindInChild<UILabel>("part_1/colour/name");
            spriteWuhang = FindInChild<UISprite>("part_1/colour/wuhang");


            noneObj = FindChild("part_3/none");
            // Stays hidden until UpdateBossRank finds an empty rank list.
            noneObj.SetActive(false);

            items = new List<ItemContainer>();
            for (int i = 1; i <= 4; i++)
            {
                GameObject slotObj = FindChild("part_1/item" + i);
                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(slotObj);
                item.initContainer();
                items.Add(item);
                item.gameObject.transform.localScale = new Vector3(.4f, .4f, .4f);
            }

            btnFight = FindInChild<Button>("part_3/btn_fight");
            btnFight.onClick = FightOnClick;


            btnClose.onClick = CloseOnClick;


            gridRank = NGUITools.FindInChild<UIGrid>(gameObject, "part_3/ScrolView/grid");
            rankItem = NGUITools.FindChild(gameObject, "part_3/ScrolView/grid/item");


            UISprite rongyi = FindInChild<UISprite>("part_3/ScrolView/grid/item/rongyi");
            rongyi.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            // Set on the template before any clones exist, so every row Instantiate copies from it
            // carries the same icon.
            rongyi.spriteName = ((uint)900013).ToString();


            // The template is hidden and becomes the first pooled row, so it is reused as row 0
            // rather than left visible with placeholder content.
            rankItem.SetActive(false);
            rankObjs = new List<GameObject>();
            rankObjs.Add(rankItem);

            UIScrollView itemScrollView = FindInChild<UIScrollView>("part_3/ScrolView");
            // Every grid Reposition, including the one at the end of UpdateBossRank, resets the
            // scroll view's position after the row set changes.
            gridRank.onReposition += itemScrollView.ResetPosition;
        }

        private void OnShowTips(GameObject go, bool state)
        {
            if (state)
            {
                Singleton<MonsterTipsView>.Instance.openViewByMonsterVo((uint)item.GuildBossVo.boss, PopupRule.A_AutoRule, 0f, 0f, com.game.module.test.ViewLayer.TopUILabyer);
            }
            else
            {
                Singleton<MonsterTipsView>.Instance.CloseView();
            }
        }


        /// <summary>
        /// Entry point for opening the panel. The item has to be stored before OpenView, because
        /// the open handlers read it.
        /// </summary>
        public void ShowItem(GuildBossItem item)
        {
            this.item = item;
            OpenView();
        }

        private void FightOnClick(GameObject go)
        {
            // The scene change to the boss map runs only inside the callback passed to the pet
            // selection view.
            Singleton<TrumpListView>.Instance.OpenToSelectPet(TRUMP_GROUP_TYPE.Temp, () =>
            {
                Singleton<MapMode>.Instance.changeScene((uint)item.GuildBossVo.map, false, 5f, 1.8f, 0u, null);
            });
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            // The request is sent first. UpdateBossRank then draws whatever GuildBossMode holds at
            // this point, and a later UPDATE_BOSS_RANK notification redraws it.
            Singleton<GuildBossControl>.Instance.RequestGuildBossRank(Singleton<GuildBossMode>.Instance.bossSeq);
            UpdateBossRank();
            UpdateBossInfo();
            // Hides the boss list's own model while this panel shows its model.
            // HandleBeforeCloseView turns it back on.
            Singleton<GuildBossView>.Instance.ShowModel(false);
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<GuildBossView>.Instance.ShowModel(true);
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler so the handler is attached only once per
            // registration.
            Singleton<GuildBossMode>.Instance.dataUpdated += UpdateBossRankHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildBossMode>.Instance.dataUpdated -= UpdateBossRankHandle;
        }

        private void UpdateBossRankHandle(object sender, int type)
        {
            // GuildBossMode raises dataUpdated for several kinds of change, and only the rank
            // update is handled here.
            if (Singleton<GuildBossMode>.Instance.UPDATE_BOSS_RANK == type)
            {
                UpdateBossRank();
            }
        }

        public override void Destroy()
        {
            base.Destroy();
            // The model is not part of the view's prefab, so it is disposed here separately.
            if (display != null)
            {
                display.Dispose();
                display = null;
            }
        }

        private void UpdateBossRank()
        {
            // Draws only when a ranking exists, the ranking's page equals the current bossSeq (so
            // a ranking for another boss is not shown), and info for that boss is cached. If any
            // check fails, the previous rows stay as they are.
            if (Singleton<GuildBossMode>.Instance.bossRank != null &&
                Singleton<GuildBossMode>.Instance.bossRank.page == Singleton<GuildBossMode>.Instance.bossSeq &&
                Singleton<GuildBossMode>.Instance.bossInfos.ContainsKey(Singleton<GuildBossMode>.Instance.bossSeq))
            {
                List<PCustomDataType.PGuildBossRank> rankList = Singleton<GuildBossMode>.Instance.bossRank.rankList;
                int hadNum = rankObjs.Count;
                int dataNum = rankList.Count;

                noneObj.SetActive( dataNum == 0);

                // Adds only the missing rows. For example, a pool of 1 row and 3 entries creates 2
                // clones, while 5 pooled rows and 3 entries create none.
                for (int i = 0; i < dataNum - hadNum; i++)
                {
                    GameObject srollViewObj = GameObject.Instantiate(rankItem);
                    srollViewObj.gameObject.name = rankItem.gameObject.name;
                    srollViewObj.transform.parent = rankItem.transform.parent;
                    srollViewObj.transform.localPosition = Vector3.zero;
                    srollViewObj.transform.localRotation = Quaternion.identity;
                    srollViewObj.transform.localScale = new Vector3(1, 1, 1);
                    NGUITools.SetLayer(srollViewObj, LayerMask.NameToLayer("NGUI"));
                    rankObjs.Add(srollViewObj);
                }

                // Denominator for the damage bars. It is the highest damage in the list, but never
                // below 10. With damages 400 and 200 the bars read 1.0 and 0.5. If every damage is
                // 10 or less, 5 damage reads 0.5, and the division never sees zero.
                ulong reduce = 10;
                for (int i = 0; i < rankList.Count; i++)
                {
                    if (reduce < rankList[i].damage)
                    {
                        reduce = rankList[i].damage;
                    }
                }

                Proto.GuildBossInfoMsg_31_27 bossInfo = Singleton<GuildBossMode>.Instance.bossInfos[Singleton<GuildBossMode>.Instance.bossSeq];

                for (int i = 0; i < rankObjs.Count; i++)
                {
                    if (i < dataNum)
                    {
                        rankObjs[i].SetActive(true);
                        rankObjs[i].name = rankList[i].rank.ToString();

                        UILabel labRank = NGUITools.FindInChild<UILabel>(rankObjs[i], "rank");
                        UISprite spritRank = NGUITools.FindInChild<UISprite>(rankObjs[i], "rank");
                        // Ranks above 3 show a number label, and ranks 1 to 3 show a sprite
                        // instead. Both components sit on the same "rank" child.
                        if (rankList[i].rank > 3)
                        {
                            labRank.text = rankList[i].rank.ToString();
                            labRank.enabled = true;
                            spritRank.enabled = false;
                        }
                        else
                        {
                            spritRank.spriteName = UIUtils.GetRankSpriteName((byte)rankList[i].rank);
                            labRank.enabled = false;
                            spritRank.enabled = true;
                        }

                        UISprite spritVip = NGUITools.FindInChild<UISprite>(rankObjs[i], "vip");
                        spritVip.spriteName = "Vip_ch_" + rankList[i].vip;
                        spritVip.MakePixelPerfect();

                        UILabel labName = NGUITools.FindInChild<UILabel>(rankObjs[i], "name");
                        labName.text = rankList[i].name;

                        UILabel labHp = NGUITools.FindInChild<UILabel>(rankObjs[i], "sld_gundongtiao/value");
                        UISlider sldHp = NGUITools.FindInChild<UISlider>(rankObjs[i], "sld_gundongtiao");

                        sldHp.value = rankList[i].damage * 1f / reduce;
                        labHp.text = rankList[i].damage.ToString();

                        // The reward depends on the boss config id and the player's rank.
                        int reward = Singleton<GuildBossMode>.Instance.GetRankReward(item.GuildBossVo.id,rankList[i].rank);

                        UILabel labReward = NGUITools.FindInChild<UILabel>(rankObjs[i], "reward");
                        labReward.text = reward.ToString();


                        UISprite sprite = NGUITools.FindInChild<UISprite>(rankObjs[i], "bg");

                        // The local player's row gets its own background and color. Other rows
                        // alternate between two backgrounds by list index.
                        if (rankList[i].roleId == MeVo.instance.Id)
                        {
                            sprite.spriteName = "liebiaodi3";
                            labReward.color = ColorConst.Color1_color;
                            labHp.color = ColorConst.Color1_color;
                            labRank.color = ColorConst.Color1_color;
                            labName.color = ColorConst.Color1_color;
                        }
                        else
                        {
                            sprite.spriteName = i % 2 == 0 ? "liebiaodi1" : "liebiaodi2";

                            labReward.color = ColorConst.Color2_color;
                            labHp.color = ColorConst.Color2_color;
                            labRank.color = ColorConst.Color2_color;
                            labName.color = ColorConst.Color2_color;
                        }
                    }
                    else
                    {
                        // Surplus pooled rows from a longer earlier list are hidden.
                        rankObjs[i].SetActive(false);
                    }
                }

                gridRank.Reposition();
            }
        }

        private void UpdateBossInfo()
        {

            // Without cached info for the current bossSeq, nothing is updated, including the model
            // and the rewards.
            if (!Singleton<GuildBossMode>.Instance.bossInfos.ContainsKey(Singleton<GuildBossMode>.Instance.bossSeq))
            {
                return;
            }

            Proto.GuildBossInfoMsg_31_27 bossInfo = Singleton<GuildBossMode>.Instance.bossInfos[Singleton<GuildBossMode>.Instance.bossSeq];
            // The bar and the percent come from the same ratio. For example, bossHp 2500 of 10000
            // gives a bar of 0.25 and the label "25%", truncated by the int cast.
            sldHp.value = bossInfo.bossHp * 1f / bossInfo.bossHpFull;
            labHp.text = (int)(bossInfo.bossHp * 100f / bossInfo.bossHpFull) + "%";

            // A fresh MonsterVo is built on every call. The name, attribute type and model ratio
            // are read from its MonsterVO for the current boss id, but it is used to create a
            // model only when none exists yet.
            MonsterVo monsterVo = new MonsterVo();
            monsterVo.Type = 400;
            monsterVo.monsterId = System.Convert.ToUInt32(item.GuildBossVo.boss);
            
            if (display == null )
            {
                monsterVo.Name = "monster";
                monsterVo.CurHp = 100000;
                // The model's load callback receives model_radio as the scale factor, in the
                // parameter named monsterId.
                monsterVo.ModelLoadCallBack = (BaseDisplay dp) =>
                   {
                       LoadMonsterCallback(dp, monsterVo.MonsterVO.model_radio);
                   };
                display = MonsterDisplay.CreateMonster(monsterVo);
                // Parented right away. LoadMonsterCallback sets the parent again, along with the
                // layer and position, once loading finishes.
                display.GoBase.transform.parent = modelBg.transform;
            }

            labTitle.text = labName.text = monsterVo.MonsterVO.name;
            spriteWuhang.spriteName = UIUtils.GetAttTypeImageName(monsterVo.MonsterVO.type);

            // show_reward is parsed into item ids, which fill the slots in order.
            int[] rewardIDs = StringUtils.GetArrayStringToInt(item.GuildBossVo.show_reward);

            for (int i = 0; i < items.Count; i++)
            {
                if (i < rewardIDs.Length)
                {
                    Singleton<ItemManager>.Instance.InitItem(items[i], (uint)rewardIDs[i], ItemType.BaseGoods, true);
                    items[i].setGoods((uint)rewardIDs[i], 0, true);
                }
                else
                {
                    Singleton<ItemManager>.Instance.InitItem(items[i], Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods, true);
                }
            }

            SysMapVo map = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)item.GuildBossVo.map);
        }


        /// <summary>
        /// Called when the model finishes loading. If the view closed in the meantime, the model is
        /// disposed and not placed.
        /// </summary>
        private void LoadMonsterCallback(BaseDisplay display, int monsterId)
        {
            if (!IsOpened)
            {
                display.Dispose();
                return;
            }
            display.GoBase.transform.parent = modelBg.transform;
            // Moves the model onto the Viewport layer so it renders with the panel's model area
            // instead of the NGUI layer.
            NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Viewport"));
            display.GoBase.transform.localPosition = new Vector3(0, 0, -150);

            // The scale is 60 × ratio × 0.01, with an extra 1.33 for config id 1. For example,
            // ratio 100 gives 60, or 79.8 for id 1.
            if (item.GuildBossVo.id == 1)
            {
                display.GoBase.transform.localScale = new Vector3(60, 60, 60) * monsterId * .01f * 1.33f;
            }
            else
            {
                display.GoBase.transform.localScale = new Vector3(60, 60, 60) * monsterId * .01f;
            }

            display.ChangeDire(3);
            // The AI controller component is removed so the model on this panel does not run
            // monster behaviour.
            MonsterAiController controller = display.Controller.gameObject.GetComponent<MonsterAiController>();
            if (null != controller)
            {
                GameObject.Destroy(controller);
            }
        }
    }
}
