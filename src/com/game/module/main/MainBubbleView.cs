/*
 * Shows a scrollable pop-up of shortcut bubbles, each of which leads to another game view. Init
 * binds each button under ScrollView/Grid to a click handler and hides it. SetActiveBubble then
 * shows each bubble according to a flag on that feature's mode singleton and relays the grid. A
 * click opens the target view, sometimes after first setting a tab or flag on it, and then closes
 * this pop-up. After the pop-up opens and before it closes, CheckItemActive sends
 * RoleMode.CLOSE_STRONG_BUTTON if no bubble is showing.
 */
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.BossBook;
using Assets.Scripts.com.game.module.Role.Fame;
using Com.Game.Module.Charger;
using Com.Game.Module.Closet;
using Com.Game.Module.Guild;
using Com.Game.Module.OffHook;
using Com.Game.Module.ResourceRecovery;
using Com.Game.Module.Role;
using Com.Game.Module.Soul;
using Com.Game.Module.Spirit;
using Com.Game.Module.Trump;
using com.game.vo;
using game.module.Alchemy.Reborn;
using com.game.module.Constellation;
using com.game.module.FightAwake;
using com.game.module.Guide;
using com.game.module.Relic;
using com.game.module.Role.Tips;
using com.game.module.SkillViewNew;
using com.game.module.test;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.Alchemy.Medicine;
using com.game.module.Achievement;
using Com.Game.Module.ActivitySystem;
using Com.Game.Module.Maid;
using Assets.Scripts.com.game.module.Alchemy.Temper;
using com.game.Public.Confirm;

namespace com.game.module.main
{
    /// <summary>
    /// A bubble has three parts that must stay in step: its button field, its binding in Init, and
    /// its visibility flag in SetActiveBubble. If the bubble should count toward closing the role
    /// button, it also needs an entry in CheckItemActive.
    /// </summary>
    public class MainBubbleView : BaseView<MainBubbleView>
    {

        private int TipShowLevel = 20;
        /// <summary>
        /// This field keeps the scene object's own name rather than the btn_ prefix. Its visibility
        /// comes from TrumpEquipMode.IsShowHHHD, and its click sets TrumpEquipMode.isGotoTrumpView
        /// before opening TrumpView.
        /// </summary>
        Button Go_TrumpEquip;
        private Button btn_ChangeEquip;//装备提示
        private Button btn_You;
        private Button btn_intensify;
        private Button btn_Refine;
        private Button btn_Polish;
        private Button btn_Gem;
        private Button btn_Soul;
        private Button btn_Relic;
        private Button btn_Maid;
        private Button btn_Charger;
        private Button btn_Mount;
        private Button btn_FightAwake;
        private Button btn_FightAwakeActive;
        private Button btn_Spirit;
        private Button btn_Constellation;
        /// <summary>
        /// Shares OnGo_ConstellationClick with btn_Constellation, so both bubbles open the same
        /// panel.
        /// </summary>
        private Button btn_ConstellationChange;
        private Button btn_Wing;
        private Button btn_Closet;//幻化
        private Button btn_NormalSkill;
        private Button btn_ReftSkill;
        private Button btn_Achievement;
        private Button btn_Fame;
        private Button btn_Reborn;
        private Button btn_TrumpOutSet;//法宝配置
        /// <summary>
        /// btn_TrumpOutSet, btn_TrumpLv and btn_TrumpActive all use OnGo_TrumpClick. They differ
        /// only in the flag that decides whether each one shows.
        /// </summary>
        private Button btn_TrumpLv;//法宝培养提示
        private Button btn_TrumpActive;//法宝激活提示
        private Button btn_BossBook;//Boss问鼎
        private Button btn_Gami;
        private Button btn_GuildSkill;
        private Button btn_Resource;
        private Button btn_Hook;
        private Button btn_ClosetActive;//幻化激活
        /// <summary>
        /// Its visibility comes from ClosetMode.IsFumoHHHD(fabao: false). Its click opens the
        /// closet fumo page with the fashion toggle.
        /// </summary>
        private Button btn_ClosetFumo;//坐骑、战翼附魔
        /// <summary>
        /// Its visibility comes from ClosetMode.IsFumoHHHD(fabao: true). Its click opens the closet
        /// fumo page with the wing toggle.
        /// </summary>
        private Button btn_FabaoFumo;//法宝附魔


        private Button btn_Medicine;
        private Button btn_Temper;



        /// <summary>
        /// Parent of every bubble. SetActiveBubble repositions it after changing visibility, so the
        /// layout follows whichever bubbles are active.
        /// </summary>
        private UIGrid Grid;
        private Button btn_close;

        private List<Button> btnList = new List<Button>();



        /// <summary>
        /// Init uses each FindInChild result straight away, without a null check. Every child path
        /// it asks for must therefore exist in the prefab loaded from this bundle.
        /// </summary>
        public override string url
        {
            get
            {
                return "UI/MainBubbleView/MainBubbleView.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// Runs the same three steps for every bubble: find the button, assign its click handler,
        /// hide it. The final SetActiveBubble call decides which bubbles actually show. This makes
        /// false the default for any bubble that SetActiveBubble does not set.
        /// </summary>
        protected override void Init()
        {
            // Clicking the mask behind the panel closes the pop-up in the same way as the close
            // button.
            FindInChild<UIWidgetContainer>("mask").onClick = ((e) =>
            {
                CloseView();
            });

            Grid = FindInChild<UIGrid>("ScrollView/Grid");

            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = ((e) =>
            {
                CloseView();
            });

            // This bubble is bound here, but SetActiveBubble always sets it to hidden, so as the
            // code stands it never appears.
            btn_ChangeEquip = FindInChild<Button>("ScrollView/Grid/Go_ChangeEquip");
            btn_ChangeEquip.onClick = OnGo_ChangeEquipClick;
            btn_ChangeEquip.SetActive(false);

            Go_TrumpEquip = FindInChild<Button>("ScrollView/Grid/Go_TrumpEquip");
            Go_TrumpEquip.onClick = OnGo_TrumpEquipClick;
            Go_TrumpEquip.SetActive(false);

            btn_You = FindInChild<Button>("ScrollView/Grid/Go_You");
            btn_You.onClick = OnGo_YouClick;
            btn_You.SetActive(false);


            btn_GuildSkill = FindInChild<Button>("ScrollView/Grid/Go_GuildSkill");
            btn_GuildSkill.onClick = OnGo_GuildSkillClick;
            btn_GuildSkill.SetActive(false);

            btn_Resource = FindInChild<Button>("ScrollView/Grid/Go_Resource");
            btn_Resource.onClick = OnGo_ResourceClick;
            btn_Resource.SetActive(false);

            btn_Hook = FindInChild<Button>("ScrollView/Grid/Go_Hook");
            btn_Hook.onClick = OnGo_HookClick;
            btn_Hook.SetActive(false);

            btn_ClosetActive = FindInChild<Button>("ScrollView/Grid/Go_ClosetActive");
            btn_ClosetActive.onClick = OnGo_ClosetActiveClick;
            btn_ClosetActive.SetActive(false);

            btn_Charger = FindInChild<Button>("ScrollView/Grid/Go_Charger");
            btn_Charger.onClick = OnGo_Charger;
            btn_Charger.SetActive(false);

            btn_FabaoFumo = FindInChild<Button>("ScrollView/Grid/Go_FabaoFumo");
            btn_FabaoFumo.onClick = OnGo_FabaoFumoClick;
            btn_FabaoFumo.SetActive(false);

            btn_ClosetFumo = FindInChild<Button>("ScrollView/Grid/Go_CloseFumo");
            btn_ClosetFumo.onClick = OnGo_ClosetFumoClick;
            btn_ClosetFumo.SetActive(false);


            btn_Medicine = FindInChild<Button>("ScrollView/Grid/Go_Medicine");
            btn_Medicine.onClick = OnGo_Medicine;
            btn_Medicine.SetActive(false);

            btn_Temper = FindInChild<Button>("ScrollView/Grid/Go_Temper");
            btn_Temper.onClick = OnGo_Temper;
            btn_Temper.SetActive(false);


            // Reuses OnGo_FightAwakeClick. The two FightAwake bubbles differ only in their
            // visibility flags.
            btn_FightAwakeActive = FindInChild<Button>("ScrollView/Grid/Go_FightAwakeActive");
            btn_FightAwakeActive.onClick = OnGo_FightAwakeClick;
            btn_FightAwakeActive.SetActive(false);

            btn_intensify = FindInChild<Button>("ScrollView/Grid/Go_intensify");
            btn_intensify.onClick = OnGo_intensifyClick;
            btn_intensify.SetActive(false);

            btn_Refine = FindInChild<Button>("ScrollView/Grid/Go_Refine");
            btn_Refine.onClick = OnGo_RefineClick;
            btn_Refine.SetActive(false);

            btn_Relic = FindInChild<Button>("ScrollView/Grid/Go_Relic");
            btn_Relic.onClick = OnGo_RelicClick;
            btn_Relic.SetActive(false);

            btn_Polish = FindInChild<Button>("ScrollView/Grid/Go_Polish");
            btn_Polish.onClick = OnGo_PolishClick;
            btn_Polish.SetActive(false);

            btn_Gem = FindInChild<Button>("ScrollView/Grid/Go_Gem");
            btn_Gem.onClick = OnGo_GemClick;
            btn_Gem.SetActive(false);


            btn_Soul = FindInChild<Button>("ScrollView/Grid/Go_Soul");
            btn_Soul.onClick = OnGo_SoulClick;
            btn_Soul.SetActive(false);

            btn_Mount = FindInChild<Button>("ScrollView/Grid/Go_Mount");
            btn_Mount.onClick = OnGo_MountClick;
            btn_Mount.SetActive(false);


            btn_FightAwake = FindInChild<Button>("ScrollView/Grid/Go_FightAwake");
            btn_FightAwake.onClick = OnGo_FightAwakeClick;
            btn_FightAwake.SetActive(false);

            btn_Spirit = FindInChild<Button>("ScrollView/Grid/Go_Spirit");
            btn_Spirit.onClick = OnSpiritClick;
            btn_Spirit.SetActive(false);

            btn_Constellation = FindInChild<Button>("ScrollView/Grid/Go_Constellation");
            btn_Constellation.onClick = OnGo_ConstellationClick;
            btn_Constellation.SetActive(false);

            btn_ConstellationChange = FindInChild<Button>("ScrollView/Grid/Go_ConstellationChange");
            btn_ConstellationChange.onClick = OnGo_ConstellationClick;
            btn_ConstellationChange.SetActive(false);

            btn_Wing = FindInChild<Button>("ScrollView/Grid/Go_Wing");
            btn_Wing.onClick = OnGo_WingClick;
            btn_Wing.SetActive(false);

            btn_Closet = FindInChild<Button>("ScrollView/Grid/Go_Closet");
            btn_Closet.onClick = OnGo_ClosetClick;
            btn_Closet.SetActive(false);

            btn_NormalSkill = FindInChild<Button>("ScrollView/Grid/Go_NormalSkill");
            btn_NormalSkill.onClick = OnGo_NormalSkillClick;
            btn_NormalSkill.SetActive(false);

            btn_ReftSkill = FindInChild<Button>("ScrollView/Grid/Go_ReftSkill");
            btn_ReftSkill.onClick = OnGo_ReftSkillClick;
            btn_ReftSkill.SetActive(false);


            btn_Achievement = FindInChild<Button>("ScrollView/Grid/Go_Achievement");
            btn_Achievement.onClick = OnGo_AchievementClick;
            btn_Achievement.SetActive(false);

            btn_Fame = FindInChild<Button>("ScrollView/Grid/Go_Fame");
            btn_Fame.onClick = OnGo_FameClick;
            btn_Fame.SetActive(false);

            btn_Reborn = FindInChild<Button>("ScrollView/Grid/Go_Reborn");
            btn_Reborn.onClick = OnGo_Reborn;
            btn_Reborn.SetActive(false);

            //法宝栏按钮
            btn_TrumpOutSet = FindInChild<Button>("ScrollView/Grid/Go_TrumpOutSet");
            // Here the button is hidden before its handler is assigned, the reverse of the other
            // bubbles. The order makes no difference, because SetActiveBubble runs after every
            // binding.
            btn_TrumpOutSet.SetActive(false);
            btn_TrumpOutSet.onClick = OnGo_TrumpClick;

            btn_TrumpLv = FindInChild<Button>("ScrollView/Grid/Go_TrumpLv");
            btn_TrumpLv.SetActive(false);
            btn_TrumpLv.onClick = OnGo_TrumpClick;

            btn_TrumpActive = FindInChild<Button>("ScrollView/Grid/Go_TrumpActive");
            btn_TrumpActive.onClick = OnGo_TrumpClick;
            btn_TrumpActive.SetActive(false);


            btn_BossBook = FindInChild<Button>("ScrollView/Grid/Go_BossBook");
            btn_BossBook.onClick = OnGo_BossBookClick;
            btn_BossBook.SetActive(false);


            btn_Gami = FindInChild<Button>("ScrollView/Grid/Go_Gami");
            btn_Gami.onClick = OnGo_GamiClick;
            btn_Gami.SetActive(false);


            btn_Maid = FindInChild<Button>("ScrollView/Grid/Go_Maid");
            btn_Maid.onClick = OnGo_MaidClick;
            btn_Maid.SetActive(false);

            // Runs only after every button field is assigned, because it dereferences all of them.
            SetActiveBubble();
        }

        /// <summary>
        /// Opens ConstellationMainView on its NAV_Medicine tab, not AlchemyView as the Temper
        /// bubble does. It then closes the pop-up in the same way as every other handler.
        /// </summary>
        void OnGo_Medicine(GameObject go)
        {

            Singleton<ConstellationMainView>.Instance.OpenViewByType(ConstellationMainView.ToggleType.NAV_Medicine);
            // The open state is read from the singleton, so CloseView is only called while the
            // pop-up is open. The target view is always opened first, and this step comes last in
            // each handler.
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// Clears GoodsMode.ShowBubbleEffect when the pop-up opens. It then runs CheckItemActive,
        /// which sends the close message at once if Init found nothing to show.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<GoodsMode>.Instance.ShowBubbleEffect = false;
            CheckItemActive();
        }

        /// <summary>
        /// Checks again before closing. A bubble hidden since opening, or the state after the last
        /// one was used, can still lead to the close message.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            CheckItemActive();
        }

        /// <summary>
        /// Reads each feature's flag only at the moment it runs; in this file only Init calls it. A
        /// flag that changes while the pop-up is open does not alter the bubbles until this method
        /// runs again.
        /// </summary>
        private void SetActiveBubble()
        {
            // Always false, so the change-equip bubble never counts toward CheckItemActive's
            // all-hidden result.
            btn_ChangeEquip.SetActive(false);
            btn_intensify.SetActive(Singleton<AlchemyMode>.Instance.isShowStren);
            btn_Refine.SetActive(Singleton<AlchemyMode>.Instance.isShowRefine);
            // The polish bubble needs isShowPolish true and HasOpen false. For example,
            // isShowPolish = true with HasOpen = true gives hidden. OnGo_PolishClick sets HasOpen,
            // which is what produces that case.
            btn_Polish.SetActive(Singleton<PolishMode>.Instance.isShowPolish && !Singleton<PolishMode>.Instance.HasOpen);
            btn_Gem.SetActive(Singleton<Assets.Scripts.com.game.module.Alchemy.Polish.RuneMode>.Instance.isShowGem);
            btn_Soul.SetActive(Singleton<SoulMode>.Instance.isShowSoul);
            btn_Mount.SetActive(Singleton<MountMode>.Instance.isShowMount);
            btn_FightAwake.SetActive(Singleton<com.game.module.FightAwake.FightAwakeMode>.Instance.isShowFighrAwake);
            btn_Spirit.SetActive(Singleton<SpiritMode>.Instance.isShowSpirit);
            btn_Constellation.SetActive(Singleton<ConstellationMode>.Instance.isShowConstellation);
            btn_Wing.SetActive(Singleton<WingMode>.Instance.isShowWing);
            btn_Resource.SetActive(Singleton<ResourceRecoveryMode>.Instance.isShowResource);
            // Same rule as polish: OffHookMode.isShowHook must be true and OffHookMode.HasOpen
            // false. The hook click handler in this file does not set HasOpen itself.
            btn_Hook.SetActive(Singleton<OffHookMode>.Instance.isShowHook && !Singleton<OffHookMode>.Instance.HasOpen);
            btn_Charger.SetActive(Singleton<ChargerMode>.Instance.isShowCharger);
            btn_BossBook.SetActive(Singleton<BossBookMode>.Instance.isShowBossBook);
            btn_TrumpLv.SetActive(Singleton<TrumpMode>.Instance.isShowTrump);
            btn_TrumpActive.SetActive(Singleton<TrumpMode>.Instance.isShowTrumpCanActive);
            btn_Reborn.SetActive(Singleton<RebornMode>.Instance.isShowReborn);
            btn_Fame.SetActive(Singleton<FameModel>.Instance.isShowFame);
            btn_Achievement.SetActive(Singleton<AchievementMode>.Instance.isShowAchievement);
            btn_NormalSkill.SetActive(Singleton<SkillMode>.Instance.isShowSkill);
            btn_ReftSkill.SetActive(Singleton<SkillMode>.Instance.isShowSkillReft);
            btn_ClosetActive.SetActive(Singleton<ClosetMode>.Instance.isShowClosetActive);
            // The same ClosetMode check drives two bubbles. fabao: true controls btn_FabaoFumo and
            // fabao: false controls btn_ClosetFumo, so either can show without the other.
            btn_FabaoFumo.SetActive(Singleton<ClosetMode>.Instance.IsFumoHHHD(fabao:true));
            btn_ClosetFumo.SetActive(Singleton<ClosetMode>.Instance.IsFumoHHHD(fabao: false));
            btn_Closet.SetActive(Singleton<ClosetMode>.Instance.isShowCloset);
            btn_Relic.SetActive(Singleton<RelicMode>.Instance.isShowRelic);
            btn_FightAwakeActive.SetActive(Singleton<FightAwakeMode>.Instance.isShowFightAwakeActive);
            btn_You.SetActive(Singleton<GoodsMode>.Instance.isShowYou);
            Go_TrumpEquip.SetActive(Singleton<TrumpEquipMode>.Instance.IsShowHHHD);
            // Both conditions must hold. For example, if isShowGuildSkillRedTips is true but
            // MeVo.instance.guildId is 0, the bubble stays hidden.
            btn_GuildSkill.SetActive(Singleton<GuildMode>.Instance.isShowGuildSkillRedTips && MeVo.instance.guildId != 0);
            // Either GamiMode flag is enough. For example, isShowGami false with
            // ShowHaveRewardRedPoint true still shows the bubble, and OnGo_GamiClick then picks
            // which activity page to open.
            btn_Gami.SetActive(Singleton<GamiMode>.Instance.isShowGami || Singleton<GamiMode>.Instance.ShowHaveRewardRedPoint);
            btn_Maid.SetActive(Singleton<MaidMode>.Instance.isShowMaid);
            btn_Medicine.SetActive(Singleton<MedicineMode>.Instance.ShowTips);
            btn_Temper.SetActive(Singleton<TemperMode>.Instance.ShowTips);
            // Called once, after all visibility changes, so the grid is laid out a single time
            // against the final set of active bubbles.
            Grid.Reposition();

        }

        /// <summary>
        /// Uses activeSelf, so the result depends on each button's own flag and not on whether the
        /// pop-up hierarchy is active. That keeps it meaningful both right after opening and just
        /// before closing. Its list holds the same buttons SetActiveBubble sets, while
        /// btn_TrumpOutSet and btn_ConstellationChange are not read.
        /// </summary>
        void CheckItemActive()
        {
            if (!btn_ChangeEquip.gameObject.activeSelf &&
               !btn_intensify.gameObject.activeSelf &&
               !btn_Refine.gameObject.activeSelf &&
               !btn_Polish.gameObject.activeSelf &&
               !btn_Gem.gameObject.activeSelf &&
               !btn_Soul.gameObject.activeSelf &&
               !btn_Mount.gameObject.activeSelf &&
               !btn_FightAwake.gameObject.activeSelf &&
               !btn_Spirit.gameObject.activeSelf &&
               !btn_Constellation.gameObject.activeSelf &&
               !btn_Wing.gameObject.activeSelf &&
               !btn_Resource.gameObject.activeSelf &&
               !btn_Hook.gameObject.activeSelf &&
               !btn_BossBook.gameObject.activeSelf &&
               !btn_TrumpLv.gameObject.activeSelf &&
               !btn_TrumpActive.gameObject.activeSelf &&
               !btn_Reborn.gameObject.activeSelf &&
               !btn_Fame.gameObject.activeSelf &&
               !btn_Achievement.gameObject.activeSelf &&
               !btn_NormalSkill.gameObject.activeSelf &&
               !btn_ReftSkill.gameObject.activeSelf &&
               !btn_ClosetActive.gameObject.activeSelf &&
               !btn_FabaoFumo.gameObject.activeSelf &&
               !btn_ClosetFumo.gameObject.activeSelf &&
               !btn_Closet.gameObject.activeSelf &&
               !btn_Relic.gameObject.activeSelf &&
               !btn_FightAwakeActive.gameObject.activeSelf &&
               !btn_You.gameObject.activeSelf &&
               !btn_GuildSkill.gameObject.activeSelf &&
               !btn_Gami.gameObject.activeSelf &&
               !btn_Maid.gameObject.activeSelf &&
               !btn_Temper.gameObject.activeSelf &&
               !btn_Medicine.gameObject.activeSelf &&
               !Go_TrumpEquip.gameObject.activeSelf &&
               !btn_Charger.gameObject.activeSelf)
            {
                // Sent only when every listed bubble is hidden. For example, if only btn_Fame is
                // active, nothing is sent; once it is hidden and all the others already are,
                // RoleMode receives CLOSE_STRONG_BUTTON.
                Singleton<RoleMode>.Instance.DataUpdate(RoleMode.CLOSE_STRONG_BUTTON);
            }
        }

        /// <summary>
        /// Opens GoodsView and closes the pop-up. Its button is always hidden by SetActiveBubble.
        /// </summary>
        private void OnGo_ChangeEquipClick(GameObject go)
        {
            Singleton<GoodsView>.Instance.OpenView();
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_TrumpEquipClick(GameObject go)
        {
            // Set before OpenView, so the flag is already in place when TrumpView opens. Plain
            // trump bubbles go through OnGo_TrumpClick, which opens the same view with the same
            // arguments but leaves this flag untouched.
            Singleton<TrumpEquipMode>.Instance.isGotoTrumpView = true;
            Singleton<TrumpView>.Instance.OpenView(false, 0);
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_YouClick(GameObject go)
        {
            // Goes through RoleView.OpenLucky rather than a plain OpenView. This bubble shows from
            // GoodsMode.isShowYou.
            Singleton<RoleView>.Instance.OpenLucky();
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_GuildSkillClick(GameObject go)
        {
            Singleton<GuildSkillView>.Instance.OpenView();
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_ResourceClick(GameObject go)
        {
            // Opens ExperienceView with the RESOURCERECOVERY type, the view paired with the
            // ResourceRecoveryMode flag that shows this bubble.
            Singleton<ExperienceView>.Instance.OpenView(ExperienceViewType.RESOURCERECOVERY);
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_HookClick(GameObject go)
        {
            Singleton<OffHookView>.Instance.OpenView();
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_Charger(GameObject go)
        {
            // The Charger bubble opens OutLookView through OpenHole with argument 0.
            Singleton<OutLookView>.Instance.OpenHole(0);
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_ClosetActiveClick(GameObject go)
        {
            // Opens the closet on the huanhua page, the same page OnGo_ClosetClick opens. The two
            // bubbles differ only in their visibility flags.
            Singleton<ClosetView>.Instance.OpenView(ClosetSubViewType.huanhua);
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_ClosetFumoClick(GameObject go)
        {
            // closetTogType is assigned before OpenView, so the closet already has its fashion
            // toggle when the fumo page opens.
            Singleton<ClosetView>.Instance.closetTogType = ClosetDataType.fashion;
            Singleton<ClosetView>.Instance.OpenView(ClosetSubViewType.fumo);
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_Temper(GameObject go)
        {
            // The navigation ID is set before OpenView so AlchemyView opens on the Temper tab. The
            // refine, intensify, gem and polish handlers follow the same order with their own
            // tabs.
            Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_Temper;
            Singleton<AlchemyView>.Instance.OpenView();
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }



        private void OnGo_FabaoFumoClick(GameObject go)
        {
            // Sets the wing toggle before opening the fumo page. This bubble is the one shown by
            // IsFumoHHHD(fabao: true).
            Singleton<ClosetView>.Instance.closetTogType = ClosetDataType.wing;
            Singleton<ClosetView>.Instance.OpenView(ClosetSubViewType.fumo);
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_RelicClick(GameObject go)
        {
            // Relic, spirit, wing, maid and Gami bubbles all open OutLookView, each through its
            // own entry method.
            Singleton<OutLookView>.Instance.OpenRelic();
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_RefineClick(GameObject go)
        {
            Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_REFINE;
            Singleton<AlchemyView>.Instance.OpenView();
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_intensifyClick(GameObject go)
        {
            // Gate by player level. For example, at level 30 the click starts guide script 210 and
            // closes the pop-up without opening AlchemyView. At level 31 it falls through and
            // opens AlchemyView on NAV_ALCHEMY.
            if (MeVo.instance.Level <= 30)
            {
                GuideScriptManager.Instance.BeginScript(210, 0);
                if (Singleton<MainBubbleView>.Instance.IsOpened)
                {
                    Singleton<MainBubbleView>.Instance.CloseView();
                }
                // Returns early so the guide script path never also opens AlchemyView.
                return;
            }
            Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_ALCHEMY;
            Singleton<AlchemyView>.Instance.OpenView();
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_GemClick(GameObject go)
        {
            Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_Gem;
            Singleton<AlchemyView>.Instance.OpenView();
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_PolishClick(GameObject go)
        {
            Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_POLISH;
            Singleton<AlchemyView>.Instance.OpenView();
            // Set after OpenView. The next SetActiveBubble run then hides the polish bubble even
            // if PolishMode.isShowPolish is still true.
            Singleton<PolishMode>.Instance.HasOpen = true;
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_SoulClick(GameObject go)
        {
            // Opens ConstellationMainView on its NAV_SOUL tab. The Medicine bubble opens the same
            // view on a different tab.
            Singleton<ConstellationMainView>.Instance.OpenViewByType(ConstellationMainView.ToggleType.NAV_SOUL);
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_NormalSkillClick(GameObject go)
        {
            // Opens SkillNewView with SkillViewType.Normal.
            Singleton<SkillNewView>.Instance.OpenView(SkillViewType.Normal);
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }



        private void OnGo_ReftSkillClick(GameObject go)
        {
            // Opens SkillNewView with the same SkillViewType.Normal argument as
            // OnGo_NormalSkillClick, although this bubble's visibility comes from
            // SkillMode.isShowSkillReft.
            Singleton<SkillNewView>.Instance.OpenView(SkillViewType.Normal);
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_FameClick(GameObject go)
        {
            Singleton<FameView>.Instance.OpenView();
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_AchievementClick(GameObject go)
        {
            // AchievementView is opened through OpenTheView rather than OpenView.
            Singleton<AchievementView>.Instance.OpenTheView();
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_Reborn(GameObject go)
        {
            // Opens GotoTips_RebornView and closes the pop-up. This bubble shows from
            // RebornMode.isShowReborn.
            Singleton<GotoTips_RebornView>.Instance.OpenView();
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }
        private void OnSpiritClick(GameObject go)
        {
            Singleton<OutLookView>.Instance.OpenSpirit();
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_WingClick(GameObject go)
        {
            Singleton<OutLookView>.Instance.OpenWing();
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_ClosetClick(GameObject go)
        {
            Singleton<ClosetView>.Instance.OpenView(ClosetSubViewType.huanhua);
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_ConstellationClick(GameObject go)
        {
            // Opens its panel through UIGuideConst by guide ID 142 rather than through a view
            // singleton. Both constellation bubbles end up here.
            UIGuideConst.openByUIGuideID2(142, null);
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_TrumpClick(GameObject go)
        {
            // Shared by the three trump bubbles. Unlike OnGo_TrumpEquipClick, it opens TrumpView
            // without setting TrumpEquipMode.isGotoTrumpView.
            Singleton<TrumpView>.Instance.OpenView(false, 0);
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }
        private void OnGo_FightAwakeClick(GameObject go)
        {
            // Shared by btn_FightAwake and btn_FightAwakeActive.
            Singleton<FightAwakeView>.Instance.OpenView();
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }
        private void OnGo_MountClick(GameObject go)
        {
            // Opens the mount panel through UIGuideConst by the ID it reads from
            // MountView.panelID, instead of calling a MountView open method.
            UIGuideConst.openByUIGuideID2(Singleton<MountView>.Instance.panelID, null);
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }
        private void OnGo_BossBookClick(GameObject go)
        {
            Singleton<BossBookView>.Instance.OpenView();
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_GamiClick(GameObject go)
        {
            // The page depends on the reward state. When GamiMode.HaveCultureReward is true,
            // OpenActivity gets 102. Otherwise the call takes no argument and OutLookView picks
            // the page.
            if (Singleton<GamiMode>.Instance.HaveCultureReward)
            {
                Singleton<OutLookView>.Instance.OpenActivity(102);
            }
            else
            {
                Singleton<OutLookView>.Instance.OpenActivity();
            }
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }

        private void OnGo_MaidClick(GameObject go)
        {
            // Opens the maid page through OutLookView.OpenMaid, then closes the pop-up like every
            // other handler.
            Singleton<OutLookView>.Instance.OpenMaid();
            if (Singleton<MainBubbleView>.Instance.IsOpened)
            {
                Singleton<MainBubbleView>.Instance.CloseView();
            }
        }
    }
}
