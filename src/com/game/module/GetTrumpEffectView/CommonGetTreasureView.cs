/*
 * Shows a full-screen, top-layer popup for a newly obtained reward. The reward can be a trump
 * model, an item icon with its count, the player's role model wearing a mount, wing, fashion,
 * relic weapon or charger, or a guard, maid, shouhu or gami model. Each public Open/Show method
 * stores ids and an OpenType, then calls base.OpenView. HandleAfterOpenView then branches on
 * openType to fill the name label, start an asynchronous model or effect load, pick the backdrop
 * sprite and fill the optional property panel. Every load callback re-checks IsOpened and disposes
 * results that arrive after closing. A 15-tick countdown on the button label and a 15-second timer
 * both end in ColseCommonGetTreasureView, which either shows the next queued gift or closes.
 * HandleBeforeCloseView then clears models and effects and defers the caller's callback; fields a
 * later Open method does not overwrite carry over from the previous open.
 */
namespace com.game.module.GetTrumpEffectView
{
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.effect;
    using com.game.module.Guide;
    using com.game.module.Mall;
    using com.game.module.marry;
    using com.game.module.Relic;
    using com.game.module.test;
    using com.game.sound;
    using com.game.utils;
    using com.game.vo;
    using com.elrinia.bases.display;
    using com.elrinia.bases.display.character;
    using Com.Game.Module.CommonNewItemsAlert;
    using Com.Game.Module.Role;
    using Com.Game.Module.Trump;
    using Holoville.HOTween;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class CommonGetTreasureView : BaseView<CommonGetTreasureView>
    {
        /// <summary>
        /// Chooses the branch taken in HandleAfterOpenView and the placement rules in the load
        /// callbacks; every public Open/Show method assigns it before calling base.OpenView.
        /// </summary>
        private OpenType openType;
        private bool isLuckDraw;
        private const float iconEffectDuration = 0.25f;
        /// <summary>
        /// Kept only while open; just its trumpId is read here, and HandleBeforeCloseView sets it
        /// back to null.
        /// </summary>
        private PCustomDataType.PTrump ptrump;
        private uint trumpId;
        private uint shouHuId;
        private uint gamiLv;
        /// <summary>
        /// Holds the id passed to ShowGami and is used as the lookup key into SysShiShenVo.
        /// </summary>
        private uint relicId;
        private uint relicModelId;
        /// <summary>
        /// Item id and count shown by the SpecialFromChoujiang branch; when a gift list is queued
        /// they are replaced with the list's head each time a gift is shown.
        /// </summary>
        private uint specialItemId;
        private uint itemNum;
        /// <summary>
        /// Equip id shown as an icon by the SpecialGoods branch; set only by OpenSpecialGoods.
        /// </summary>
        private uint RingGoodID;
        private uint chargerId;
        private UILabel txtName;
        private UILabel txtDesc;
        private UILabel txtSkill;
        /// <summary>
        /// ItemContainer built in Init on "info/show/trump"; item branches show it and model
        /// branches hide it so the icon and the model never overlap.
        /// </summary>
        private ItemContainer trumpItem;
        /// <summary>
        /// Parent of modelContainer. HandleAfterOpenView resets its position on every open, then
        /// some branches move it again.
        /// </summary>
        private GameObject petGo;
        /// <summary>
        /// Every loaded model or effect is re-parented under this container, so all of them share
        /// its position and the TopUI layer set on them.
        /// </summary>
        private GameObject modelContainer;
        /// <summary>
        /// Looping effect controller from TrumpEffectCreatedCallback; cleared and nulled in
        /// HandleBeforeCloseView.
        /// </summary>
        private EffectControler _effectTrumpControler;
        /// <summary>
        /// Background effect controller created in Init; cleared and nulled on close, or at once if
        /// it finishes loading while the view is closed.
        /// </summary>
        private EffectControler _effectBgControler;
        private TrumpVo currentTrump;
        private PetDisplay petDisplay;
        /// <summary>
        /// Role model shared by the Mount, Wing, Fashion, Relic and Charger branches. loadRoleModel
        /// and loadSimpleRoleModel reuse it while its GoBase is alive. LoadChargerModel always
        /// rebuilds it.
        /// </summary>
        private RoleDisplay RoleModel;
        private uint mountId;
        private uint wingId;
        private uint spriteId;
        private uint fashionId;
        private uint maidId;
        /// <summary>
        /// Star count passed to ShowMount; MountMode.GetGradeFromStar turns it into the grade used
        /// when the mount is applied to the role.
        /// </summary>
        private byte mountStar;
        private GuardDisplay guardDisplay;
        private MaidDisplay maidDisplay;
        private ShouHuDisplay shouHuDisplay;
        private Button buttonclose;
        private UILabel autoLabel;
        /// <summary>
        /// Picks the backdrop sprite. Its starting value is Item, the enum default, and the only
        /// assignment here is outlook. Branches that do not assign it (trump, item, special goods,
        /// charger, shouhu) therefore keep the value left by an earlier open.
        /// </summary>
        private TreasureType curTreasureType;
        private UISprite win_diban;
        private GameObject propertyGO;
        private UILabel nextPower;
        private UILabel currentPower;
        private UILabel attr1;
        private UILabel attr2;
        private string attr1Str;
        private string attr2Str;
        private string nextPowerStr;
        private string currentPowerStr;
        /// <summary>
        /// When true, the property panel is shown and filled from the four stored strings, and the
        /// "info/show" panel is shifted to x = -160 to make room.
        /// </summary>
        private bool isShowProperty;
        /// <summary>
        /// Relic level passed to showRelicInfo; it defaults to 1 and is overwritten by each
        /// ShowRelic call.
        /// </summary>
        private int relicLvl = 1;
        /// <summary>
        /// Gami display ids whose effect is placed by EffectCreateCallBack2; any other display id
        /// is placed by EffectCreateCallBack.
        /// </summary>
        private static List<uint> D_GamiIDList = new List<uint> { 0x11172, 0x11174, 0x11176, 0x11178, 0xaae6c };
        /// <summary>
        /// Caller's action for this open. HandleBeforeCloseView runs it 0.5 s after closing and
        /// clears the field.
        /// </summary>
        private Action callBack;
        /// <summary>
        /// One-shot guide action run at the start of the next HandleBeforeCloseView.
        /// </summary>
        private Action guideCallBack;
        /// <summary>
        /// When true, closing goes through CloseTheView, which also opens ItemMoveView for
        /// MarryGoodsId. Only the single-item OpenGetSpecialFromChoujiang sets it true, for three
        /// specific ids; most other Open methods reset it to false.
        /// </summary>
        private bool isSpecialGoods;
        private uint MarryGoodsId;
        /// <summary>
        /// Queue of gifts still to show. The caller's list reference is stored and its head is
        /// removed in place as each gift is shown. Nothing here clears the field, so an emptied
        /// list stays non-null across later opens.
        /// </summary>
        private List<PCustomDataType.PGift> specialreward;
        /// <summary>
        /// One handle reused for every countdown, so cancelling it stops any countdown still
        /// ticking from an earlier open.
        /// </summary>
        private vp_Timer.Handle autoStepHandler = new vp_Timer.Handle();
        /// <summary>
        /// When true, showSpecialItem fills and shows the description label.
        /// </summary>
        private bool showDesc;

        /// <summary>
        /// Replaces any guide action stored earlier; passing nothing clears it.
        /// </summary>
        public void AddGuideCallBack(Action callBack = null)
        {
            this.guideCallBack = callBack;
        }

        /// <summary>
        /// Auto-close path, reached from the countdown or from the 15 s timer. A non-empty queue
        /// pops its next gift and calls base.OpenView again instead of closing. With three gifts,
        /// the open method shows gift 1 and leaves two queued; the next two calls show gifts 2 and
        /// 3, and the third call closes. Unlike the button handler, a null queue always closes
        /// plainly here, without checking isSpecialGoods.
        /// </summary>
        private void ColseCommonGetTreasureView()
        {
            if (this.specialreward != null)
            {
                if (this.specialreward.Count > 0)
                {
                    this.specialItemId = this.specialreward[0].id;
                    this.itemNum = this.specialreward[0].num;
                    this.specialreward.RemoveAt(0);
                    base.OpenView();
                }
                else if (!this.isSpecialGoods)
                {
                    // The queue is exhausted; plain close unless the last single item was one of
                    // the special ids.
                    base.CloseView();
                }
                else
                {
                    this.CloseTheView();
                }
            }
            else
            {
                base.CloseView();
            }
        }

        /// <summary>
        /// Closes first, then hands MarryGoodsId to ItemMoveView, so the follow-up view opens only
        /// after this popup's close handling has run.
        /// </summary>
        private void CloseTheView()
        {
            base.CloseView();
            Singleton<ItemMoveView>.Instance.OpenTheVIew(this.MarryGoodsId);
        }

        /// <summary>
        /// Disposes only the trump pet display. The guard, maid, shouhu and role models are not
        /// released by this method.
        /// </summary>
        private void destroyModel()
        {
            if (this.petDisplay != null)
            {
                this.petDisplay.Dispose();
                this.petDisplay = null;
            }
        }

        /// <summary>
        /// Releases the pet display before the base view tears itself down.
        /// </summary>
        public override void Destroy()
        {
            this.destroyModel();
            base.Destroy();
        }

        /// <summary>
        /// Shows a countdown on the button label and runs callback when it ends. The label reads 15
        /// at once. Each tick writes i and then decrements it, so the ticks write 14, 13 … 0. On
        /// the tick that writes 0, i drops to -1 and callback runs, 15 ticks after the start. Any
        /// countdown from an earlier open is cancelled first through the shared handle.
        /// </summary>
        private void doAutoStep(int step, AutoStepDelegate callback)
        {
            this.autoStepHandler.Cancel();
            this.autoLabel.gameObject.SetActive(true);
            // i is captured by the closure, so each tick sees the value decremented by the tick
            // before.
            int i = 14;
            this.okAutoHandler(this.autoLabel, i + 1);
            vp_Timer.In(1f, delegate {
                this.okAutoHandler(this.autoLabel, i);
                i--;
                if (i < 0)
                {
                    callback();
                }
            }, 15, this.autoStepHandler);
        }

        /// <summary>
        /// Places a gami effect under modelContainer at (-10, -80, 50) with scale 200 on the TopUI
        /// layer. If the view closed before the effect loaded, the object is destroyed instead.
        /// </summary>
        private void EffectCreateCallBack(GameObject go)
        {
            if (base.IsOpened)
            {
                go.transform.parent = this.modelContainer.transform;
                go.transform.localPosition = new Vector3(-10f, -80f, 50f);
                go.transform.localScale = new Vector3(200f, 200f, 200f);
                go.SetActive(true);
                NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
            }
            else if (go != null)
            {
                UnityEngine.Object.Destroy(go);
            }
        }

        /// <summary>
        /// Places gami effects whose display id is in D_GamiIDList. They sit centred at z = 50,
        /// tilted 320° about the left axis and scaled to (200, 140, 200), so they are flatter on y
        /// than the other placement.
        /// </summary>
        private void EffectCreateCallBack2(GameObject go)
        {
            if (base.IsOpened)
            {
                NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
                go.transform.parent = this.modelContainer.transform;
                go.transform.localPosition = new Vector3(0f, 0f, 50f);
                go.transform.localRotation = Quaternion.AngleAxis(320f, Vector3.left);
                go.transform.localScale = new Vector3(200f, 140f, 200f);
                go.SetActive(true);
            }
            else if (go != null)
            {
                UnityEngine.Object.Destroy(go);
            }
        }

        /// <summary>
        /// Depth-first, pre-order search below parent for a transform whose name contains "weapon";
        /// parent itself is not tested. Each child's name is checked before its subtree. With
        /// A→B("weapon_r") and a later sibling C("weapon_l"), B is returned, because A's subtree is
        /// searched before C. Returns null when nothing matches.
        /// </summary>
        private UnityEngine.Transform FindWeapon(UnityEngine.Transform parent)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                UnityEngine.Transform child = parent.transform.GetChild(i);
                if (child.name.IndexOf("weapon") != -1)
                {
                    return child;
                }
                Transform weapon = this.FindWeapon(child);
                if (weapon != null)
                {
                    return weapon;
                }
            }
            return null;
        }

        /// <summary>
        /// The id is looked up in the equip table or the wardrobe table, depending on which range
        /// GoodsConst says it belongs to. Returns string.Empty when it is in neither range or no
        /// row exists.
        /// </summary>
        public static string GetWingName(uint wingId)
        {
            if (GoodsConst.IsEquip(wingId))
            {
                SysEquipVo dataById = BaseDataMgr.instance.GetDataById<SysEquipVo>(wingId);
                if (dataById != null)
                {
                    return dataById.name;
                }
            }
            else if (GoodsConst.IsWardrobe(wingId))
            {
                SysWardrobeVo wardrobeVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wingId);
                if (wardrobeVo != null)
                {
                    return wardrobeVo.name;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Runs each time the view opens. It stops the player's walk, plays the open sound and
        /// fills the view for the current openType. It then starts both close timers and sets the
        /// backdrop and property panel.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (MeVo.instance.Controller != null)
            {
                MeVo.instance.Controller.StopWalk(true);
            }
            SoundMgr.Instance.PlayUIAudio("3017", 0f, false);
            // Reset on every open because the Wing, Maid and Fashion branches move petGo, and the
            // instance is reused between opens.
            this.petGo.gameObject.transform.localPosition = new Vector3(-20f, 125f, -1000f);
            if (this.openType == OpenType.TrumpAndPet)
            {
                // Trump branch: the name and description come from SysTrumpVo, and the pet model
                // loads asynchronously.
                this.showTrumpInfo();
            }
            else if (this.openType == OpenType.Relic)
            {
                // Relic branch: the role model is loaded holding the relic weapon, and
                // LoadRoleCallBack hides everything else.
                this.showRelicInfo(this.relicLvl);
                this.curTreasureType = TreasureType.outlook;
            }
            else if (this.openType == OpenType.SpecialFromChoujiang)
            {
                this.showSpecialItem();
            }
            else if (this.openType == OpenType.SpecialGoods)
            {
                this.showSpecialGoods();
            }
            else if (this.openType == OpenType.Charger)
            {
                this.showChargerInfo();
            }
            else if ((this.openType == OpenType.Mount) || (this.openType == OpenType.Wing))
            {
                // Mount and Wing use the player's bare role model; LoadSimpleRoleCallBack then
                // applies the mount or wing once the role has loaded.
                this.petGo.SetActive(true);
                this.trumpItem.gameObject.SetActive(false);
                this.loadSimpleRoleModel();
                if (this.openType == OpenType.Wing)
                {
                    this.txtName.text = GetWingName(this.wingId);
                    this.petGo.gameObject.transform.localPosition = new Vector3(-20f, 55f, -1000f);
                    this.petGo.gameObject.transform.localPosition = new Vector3(-20f, 40f, -1000f);
                    this.txtName.transform.localPosition = new Vector3(-24.4f, 20f, 0f);
                }
                else
                {
                    this.petGo.gameObject.transform.localPosition = new Vector3(-20f, 125f, -1000f);
                    // The mount's name is read right away from SysMount; the mount model itself is
                    // applied only in the load callback.
                    SysMount dataById = BaseDataMgr.instance.GetDataById<SysMount>(this.mountId);
                    this.txtName.text = dataById.name;
                }
                this.curTreasureType = TreasureType.outlook;
            }
            else if (this.openType == OpenType.Sprite)
            {
                this.petGo.SetActive(true);
                this.trumpItem.gameObject.SetActive(false);
                // The name comes straight from the spirit table, while the guard model arrives
                // later in LoadGuardSpriteComplete.
                this.LoadGuardSpriteModel();
                SysSpiritSystemVo spiritVo = BaseDataMgr.instance.GetDataById<SysSpiritSystemVo>(this.spriteId);
                this.txtName.text = spiritVo.name;
                this.curTreasureType = TreasureType.outlook;
            }
            else if (this.openType == OpenType.Maid)
            {
                this.petGo.SetActive(true);
                this.trumpItem.gameObject.SetActive(false);
                this.LoadMaidMode();
                SysMaidSystemVo maidVo = BaseDataMgr.instance.GetDataById<SysMaidSystemVo>(this.maidId);
                this.txtName.text = maidVo.name;
                this.petGo.gameObject.transform.localPosition = new Vector3(-20f, 40f, -1000f);
                this.txtName.transform.localPosition = new Vector3(-24.4f, 20f, 0f);
                this.curTreasureType = TreasureType.outlook;
            }
            else if (this.openType == OpenType.ShouHu)
            {
                this.petGo.SetActive(true);
                this.trumpItem.gameObject.SetActive(false);
                // The name label is filled inside LoadShouHuModel and moved in LoadShouHuCallBack,
                // not here.
                this.LoadShouHuModel();
            }
            else if (this.openType == OpenType.Fashion)
            {
                this.petGo.SetActive(true);
                this.trumpItem.gameObject.SetActive(false);
                // The fashion role is created with the wardrobe row's job rather than the
                // player's, so the outfit is shown on the body it belongs to.
                this.loadRoleModel();
                SysWardrobeVo wardrobeVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(this.fashionId);
                this.petGo.gameObject.transform.localPosition = new Vector3(-20f, 40f, -1000f);
                this.txtName.transform.localPosition = new Vector3(-24.4f, 20f, 0f);
                this.txtName.text = wardrobeVo.name;
                this.curTreasureType = TreasureType.outlook;
            }
            else if (this.openType == OpenType.Gami)
            {
                // The whole view is moved to the "NGUI" layer for gami, while the effect itself is
                // put on TopUI by its creation callback.
                NGUITools.SetLayer(base.gameObject, LayerMask.NameToLayer("NGUI"));
                this.petGo.SetActive(true);
                this.trumpItem.gameObject.SetActive(false);
                SysShiShenVo shiShenVo = BaseDataMgr.instance.GetDataById<SysShiShenVo>(this.gamiLv);
                this.txtName.text = shiShenVo.name;
                // The display id is turned into a string for CreateUIEffect and parsed back to
                // uint only to test membership in D_GamiIDList.
                string displayId = shiShenVo.display.ToString();
                if (D_GamiIDList.Contains(uint.Parse(displayId)))
                {
                    EffectMgr.Instance.CreateUIEffect(displayId, Vector3.zero, null, false, new com.game.module.effect.Effect.EffectCreateCallback(this.EffectCreateCallBack2), false, false, false, false, true, true);
                }
                else
                {
                    EffectMgr.Instance.CreateUIEffect(displayId, Vector3.zero, null, false, new com.game.module.effect.Effect.EffectCreateCallback(this.EffectCreateCallBack), false, false, false, false, true, true);
                }
                this.curTreasureType = TreasureType.outlook;
            }
            // Shown here for every branch; the trump branch also activates the view again once its
            // model arrives.
            base.gameObject.SetActive(true);
            // When the countdown ends, any open guide view is closed and the pending 15 s timer is
            // cancelled by name, so the close logic is not run a second time.
            this.doAutoStep(1, delegate {
                if (Singleton<GuideView>.Instance.IsOpened)
                {
                    Singleton<GuideView>.Instance.CloseView();
                }
                vp_Timer.CancelAll("ColseCommonGetTreasureView");
                this.ColseCommonGetTreasureView();
            });
            // Any close timer left by an earlier open is removed before a fresh 15 s one is
            // scheduled, so only one timed close is pending at a time.
            vp_Timer.CancelAll("ColseCommonGetTreasureView");
            vp_Timer.In(15f, new vp_Timer.Callback(this.ColseCommonGetTreasureView), null);
            // Item uses the "ld_l" backdrop and outlook uses "ld_j"; MakePixelPerfect then resizes
            // the sprite to its new image.
            switch (this.curTreasureType)
            {
                case TreasureType.Item:
                    this.win_diban.spriteName = "ld_l";
                    break;

                case TreasureType.outlook:
                    this.win_diban.spriteName = "ld_j";
                    break;
            }
            this.win_diban.MakePixelPerfect();
            // The panel's visibility follows isShowProperty. Its labels are only refreshed when it
            // is shown, so hidden panels may still hold text from an earlier open.
            this.propertyGO.SetActive(this.isShowProperty);
            if (this.isShowProperty)
            {
                base.FindChild("info/show").transform.localPosition = new Vector3(-160f, 0f, 0f);
                this.attr1.text = this.attr1Str;
                this.attr2.text = this.attr2Str;
                this.currentPower.text = this.currentPowerStr;
                this.nextPower.text = this.nextPowerStr;
            }
        }

        /// <summary>
        /// Runs the guide callback once, clears models and effects, and delays the caller's
        /// callBack by 0.5s so it fires after the close. callBack is cleared here, so a later open
        /// that passes no callback runs none.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            if (this.guideCallBack != null)
            {
                this.guideCallBack();
                this.guideCallBack = null;
            }
            this.isLuckDraw = false;
            vp_Timer.CancelAll("ColseCommonGetTreasureView");
            this.ptrump = null;
            this.destroyModel();
            this.currentTrump = null;
            if (this._effectBgControler != null)
            {
                this._effectBgControler.Clear(true);
                this._effectBgControler = null;
            }
            if (this._effectTrumpControler != null)
            {
                this._effectTrumpControler.Clear(true);
                this._effectTrumpControler = null;
            }
            if (Singleton<CommonNewItemsAlertView>.Instance.ShowAfterTrumpEffect)
            {
                Singleton<CommonNewItemsAlertView>.Instance.OpenView();
            }
            if (this.callBack != null)
            {
                Action pendingCallBack = this.callBack;
                this.callBack = null;
                vp_Timer.In(0.5f, delegate {
                    pendingCallBack();
                }, null);
            }
        }

        /// <summary>
        /// Runs once when the view is built. It caches child widgets by path, builds the item
        /// container, starts the background effect load and wires the close button.
        /// </summary>
        protected override void Init()
        {
            this.propertyGO = base.FindChild("info/property");
            this.nextPower = this.propertyGO.FindInChild<UILabel>("nextPower");
            this.currentPower = this.propertyGO.FindInChild<UILabel>("currentPower");
            this.attr1 = this.propertyGO.FindInChild<UILabel>("attr1");
            this.attr2 = this.propertyGO.FindInChild<UILabel>("attr2");
            this.win_diban = base.FindInChild<UISprite>("info/win/win_diban");
            this.autoLabel = base.FindInChild<UILabel>("btn/label2");
            this.petGo = base.FindChild("info/show/pet");
            this.modelContainer = base.FindChild("info/show/pet/modelContainer");
            this.txtName = base.FindInChild<UILabel>("info/show/name");
            this.txtDesc = base.FindInChild<UILabel>("info/desc");
            this.txtSkill = base.FindInChild<UILabel>("info/skill");
            // Adds an ItemContainer component to the "info/show/trump" child and initialises it;
            // the initialised container is what is stored.
            this.trumpItem = base.FindChild("info/show/trump").AddComponent<ItemContainer>().initContainer();
            // Kept hidden until an open shows it in HandleAfterOpenView, or again in
            // onTrumpModelLoadBack.
            base.gameObject.SetActive(false);
            // The background effect loads asynchronously. If the view is not open when it arrives,
            // the effect is cleared at once rather than left running.
            EffectMgr.Instance.CreateUIEffect("30038", base.gameObject.transform.position, null, true, effect => {
                this._effectBgControler = effect.GetComponent<EffectControler>();
                if (!base.IsOpened)
                {
                    this._effectBgControler.Clear(true);
                    this._effectBgControler = null;
                }
            }, false, false, false, false, true, false);
            this.buttonclose = base.gameObject.FindInChild<Button>("btn");
            // Manual close follows the same queue rule as ColseCommonGetTreasureView: it shows the
            // next queued gift if there is one. Otherwise it closes, taking the special-goods path
            // when isSpecialGoods is set, even when no queue was ever given.
            this.buttonclose.onClick = delegate (GameObject obj) {
                if ((this.specialreward != null) && (this.specialreward.Count > 0))
                {
                    this.specialItemId = this.specialreward[0].id;
                    this.itemNum = this.specialreward[0].num;
                    this.specialreward.RemoveAt(0);
                    base.OpenView();
                }
                else if (!this.isSpecialGoods)
                {
                    base.CloseView();
                }
                else
                {
                    this.CloseTheView();
                }
            };
        }

        /// <summary>
        /// The charger role is kept hidden until SetChargerModel has parented, posed and layered
        /// it; SetChargerModel shows it again as its last step.
        /// </summary>
        private void LoadChargerCallBack(GameObject go)
        {
            if (go != null)
            {
                go.SetActive(false);
                this.SetChargerModel(go);
            }
        }

        /// <summary>
        /// Places the guard under modelContainer at the origin with scale 200 on TopUI and turns it
        /// to direction 3. A result that arrives after the view closed is disposed instead.
        /// </summary>
        private void LoadGuardSpriteComplete(BaseDisplay go)
        {
            if (base.IsOpened)
            {
                this.guardDisplay = (GuardDisplay) go;
                this.guardDisplay.GoBase.transform.parent = this.modelContainer.transform;
                this.guardDisplay.GoBase.transform.localPosition = new Vector3(0f, 0f, 0f);
                this.guardDisplay.GoBase.transform.localScale = new Vector3(200f, 200f, 200f);
                NGUITools.SetLayer(this.guardDisplay.GoBase, LayerMask.NameToLayer("TopUI"));
                this.guardDisplay.ChangeDire(3);
            }
            else if (go != null)
            {
                go.Dispose();
            }
        }

        /// <summary>
        /// Any earlier guard display is disposed before a new one is requested. The field is set
        /// from CreateGuard at once and again by the load callback.
        /// </summary>
        private void LoadGuardSpriteModel()
        {
            if (this.guardDisplay != null)
            {
                this.guardDisplay.Dispose();
            }
            GuardVo vo = new GuardVo {
                guardID = (int) this.spriteId,
                ModelLoadCallBack = new Action<BaseDisplay>(this.LoadGuardSpriteComplete)
            };
            this.guardDisplay = DisplayCreater.CreateGuard(vo, false);
        }

        /// <summary>
        /// Same placement as the guard: it is centred, scaled to 200, put on TopUI and turned to
        /// direction 3. A late result is disposed.
        /// </summary>
        private void LoadMaidComplete(BaseDisplay go)
        {
            if (base.IsOpened)
            {
                this.maidDisplay = (MaidDisplay) go;
                this.maidDisplay.GoBase.transform.parent = this.modelContainer.transform;
                this.maidDisplay.GoBase.transform.localPosition = new Vector3(0f, 0f, 0f);
                this.maidDisplay.GoBase.transform.localScale = new Vector3(200f, 200f, 200f);
                NGUITools.SetLayer(this.maidDisplay.GoBase, LayerMask.NameToLayer("TopUI"));
                this.maidDisplay.ChangeDire(3);
            }
            else if (go != null)
            {
                go.Dispose();
            }
        }

        /// <summary>
        /// Disposes the previous maid display and requests a new one, with LoadMaidComplete as the
        /// load callback.
        /// </summary>
        private void LoadMaidMode()
        {
            if (this.maidDisplay != null)
            {
                this.maidDisplay.Dispose();
            }
            MaidVo vo = new MaidVo {
                maidId = (int) this.maidId,
                ModelLoadCallBack = new Action<BaseDisplay>(this.LoadMaidComplete)
            };
            this.maidDisplay = DisplayCreater.CreatMaidMode(vo, false);
        }

        /// <summary>
        /// Poses the role model once it has loaded; the go argument is only used to destroy a late
        /// load. For non-relic types, a fixed pose is set: turned 180° about y and scaled to 180.
        /// For relics, the weapon is isolated and a pose that depends on the player's job is
        /// applied.
        /// </summary>
        public void LoadRoleCallBack(GameObject go)
        {
            if (base.IsOpened)
            {
                if ((this.RoleModel != null) && this.RoleModel.GoBase)
                {
                    this.RoleModel.GoBase.transform.parent = this.modelContainer.transform;
                    NGUITools.SetActive(this.RoleModel.GoBase, true);
                    if (this.openType != OpenType.Relic)
                    {
                        this.RoleModel.GoBase.transform.localPosition = new Vector3(10f, 0f, 0f);
                        this.RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis((float) 180f, Vector3.up);
                        this.RoleModel.GoBase.transform.localScale = new Vector3(180f, 180f, 180f);
                    }
                    else
                    {
                        // The weapon is searched from GoCloth downwards, so any match is a
                        // descendant and the upward walk below ends at GoCloth.
                        Transform item = this.FindWeapon(this.RoleModel.GoCloth.transform);
                        Transform parent = null;
                        if (item != null)
                        {
                            // Walks from the weapon up to GoCloth, hiding every sibling at each
                            // level. For GoCloth→Body→Hand→weapon, the loop hides Hand's other
                            // children, then Body's, then GoCloth's. Only the chain leading to the
                            // weapon stays visible.
                            while (true)
                            {
                                parent = item.parent;
                                if (parent == null)
                                {
                                    break;
                                }
                                Transform sibling = null;
                                for (int i = 0; i < parent.childCount; i++)
                                {
                                    sibling = parent.GetChild(i);
                                    if (sibling != item)
                                    {
                                        sibling.gameObject.SetActive(false);
                                    }
                                }
                                if (parent == this.RoleModel.GoCloth.transform)
                                {
                                    break;
                                }
                                item = parent;
                            }
                        }
                        // Jobs 1, 2 and 3 each get their own scale, position and Euler rotation;
                        // any other job keeps the transform the role loaded with.
                        if (MeVo.instance.job == 1)
                        {
                            this.setModel(Vector3.one * 200f, new Vector3(95f, 35f, 0f), new Vector3(0f, 160f, 350f), this.RoleModel.GoBase);
                        }
                        else if (MeVo.instance.job == 2)
                        {
                            this.setModel(Vector3.one * 250f, new Vector3(80f, -190f, 0f), new Vector3(0f, 210f, 0f), this.RoleModel.GoBase);
                        }
                        else if (MeVo.instance.job == 3)
                        {
                            this.setModel(Vector3.one * 250f, new Vector3(-125f, -60f, 0f), new Vector3(52f, 55f, 0f), this.RoleModel.GoBase);
                        }
                    }
                    NGUITools.SetLayer(this.RoleModel.GoBase, LayerMask.NameToLayer("TopUI"));
                }
            }
            else if (go != null)
            {
                UnityEngine.Object.Destroy(go);
            }
        }

        /// <summary>
        /// Poses the bare role at the container origin, turned 225° about y, with its cloth
        /// collider turned off. It then applies the mount or wing chosen by openType. A late load
        /// is destroyed.
        /// </summary>
        public void LoadSimpleRoleCallBack(GameObject go)
        {
            if (base.IsOpened)
            {
                if ((this.RoleModel != null) && (this.RoleModel.GoBase != null))
                {
                    this.RoleModel.GoBase.transform.parent = this.modelContainer.transform;
                    NGUITools.SetActive(this.RoleModel.GoBase, true);
                    this.RoleModel.GoBase.transform.localPosition = Vector3.zero;
                    this.RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis((float) 225f, Vector3.up);
                    this.RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                    if (this.openType == OpenType.Mount)
                    {
                        this.RoleModel.GoBase.transform.localScale = new Vector3(100f, 100f, 100f);
                        // The star count is converted to a grade for ChangeMount. Every child of
                        // GoCloth is then hidden, so only the mount stays visible.
                        this.RoleModel.ChangeMount(this.mountId, MountMode.GetGradeFromStar(this.mountId, this.mountStar), 0, 0, false, false);
                        for (int i = 0; i < this.RoleModel.GoCloth.transform.childCount; i++)
                        {
                            this.RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                        }
                    }
                    else if (this.openType == OpenType.Wing)
                    {
                        // The wing is attached to the role, and the role is scaled to 180 instead
                        // of the mount's 100.
                        this.RoleModel.ChangeWing(this.wingId, 0, false);
                        this.RoleModel.GoBase.transform.localScale = new Vector3(180f, 180f, 180f);
                    }
                    NGUITools.SetLayer(this.RoleModel.GoBase, LayerMask.NameToLayer("TopUI"));
                }
            }
            else if (go != null)
            {
                UnityEngine.Object.Destroy(go);
            }
        }

        /// <summary>
        /// Places the shouhu slightly below the origin (y = -20) at scale 200, and moves the name
        /// label up to y = 55 to clear the model. A late load is disposed.
        /// </summary>
        private void LoadShouHuCallBack(BaseDisplay go)
        {
            if (base.IsOpened)
            {
                this.shouHuDisplay = (ShouHuDisplay) go;
                this.shouHuDisplay.GoBase.transform.parent = this.modelContainer.transform;
                this.shouHuDisplay.GoBase.transform.localPosition = new Vector3(0f, -20f, 0f);
                this.shouHuDisplay.GoBase.transform.localScale = new Vector3(200f, 200f, 200f);
                this.txtName.transform.localPosition = new Vector3(-24.4f, 55f, 0f);
                NGUITools.SetLayer(this.shouHuDisplay.GoBase, LayerMask.NameToLayer("TopUI"));
                this.shouHuDisplay.ChangeDire(3);
            }
            else if (go != null)
            {
                go.Dispose();
            }
        }

        /// <summary>
        /// Disposes any previous shouhu display and requests a new one. The name is set right away
        /// from vo.equipVo, coloured by the equip's colour, not in the load callback.
        /// </summary>
        private void LoadShouHuModel()
        {
            if (this.shouHuDisplay != null)
            {
                this.shouHuDisplay.Dispose();
            }
            ShouHuVo vo = new ShouHuVo {
                shouHuID = (int) this.shouHuId,
                ModelLoadCallBack = new Action<BaseDisplay>(this.LoadShouHuCallBack)
            };
            this.shouHuDisplay = DisplayCreater.CreateShouHu(vo, false);
            this.txtName.text = ColorUtils.GetEquipColor(vo.equipVo.color, vo.equipVo.name);
        }

        /// <summary>
        /// Picks the format by whether the label is autoLabel, then writes the remaining count into
        /// it. Every call in this class passes autoLabel, so the "CopyAwardView_810" format is the
        /// one used.
        /// </summary>
        private void okAutoHandler(UILabel label, int iterator)
        {
            string format = (label != this.autoLabel) ? LanguageManager.GetWord("CopyAwardView_820") : LanguageManager.GetWord("CopyAwardView_810");
            label.text = string.Format(format, iterator);
        }

        /// <summary>
        /// A reconnect closes the popup the same way a manual close does when no queue remains.
        /// </summary>
        public override void OnReConnect()
        {
            if (!this.isSpecialGoods)
            {
                base.CloseView();
            }
            else
            {
                this.CloseTheView();
            }
        }

        /// <summary>
        /// Opens for a single item. Only the three listed ids turn on the special-goods close path.
        /// specialreward is left as it is, so a list emptied by an earlier open sends closing
        /// through the isSpecialGoods check.
        /// </summary>
        public void OpenGetSpecialFromChoujiang(uint id, uint num = 1, Action _callBack = null, bool isShowDesc = false, bool isLuckDraw = false)
        {
            this.isSpecialGoods = false;
            this.isLuckDraw = isLuckDraw;
            this.openType = OpenType.SpecialFromChoujiang;
            this.specialItemId = id;
            this.itemNum = num;
            this.callBack = _callBack;
            this.showDesc = isShowDesc;
            if (((id == 0x1876c) || (id == 0x18770)) || (id == 0x18774))
            {
                this.MarryGoodsId = id;
                this.isSpecialGoods = true;
            }
            base.OpenView();
        }

        /// <summary>
        /// Stores the caller's list and shows its first gift at once, removing it from the list.
        /// With a null or empty list, specialItemId and itemNum keep whatever an earlier open left.
        /// </summary>
        public void OpenGetSpecialFromChoujiang(List<PCustomDataType.PGift> specialreward, Action _callBack = null, bool isShowDesc = false, bool isLuckDraw = false)
        {
            this.isSpecialGoods = false;
            this.isLuckDraw = isLuckDraw;
            this.openType = OpenType.SpecialFromChoujiang;
            this.specialreward = specialreward;
            if ((specialreward != null) && (specialreward.Count > 0))
            {
                this.specialItemId = specialreward[0].id;
                this.itemNum = specialreward[0].num;
                specialreward.RemoveAt(0);
            }
            this.callBack = _callBack;
            this.showDesc = isShowDesc;
            base.OpenView();
        }

        /// <summary>
        /// Opens the trump view by id and sets the property panel's strings and visibility from the
        /// arguments.
        /// </summary>
        public void OpenGetTrump(uint trumpId, Action _callBack = null, bool isShowProperty = false, string attr1 = "", string attr2 = "", string curPower = "", string nextpower = "")
        {
            this.attr1Str = attr1;
            this.attr2Str = attr2;
            this.currentPowerStr = curPower;
            this.nextPowerStr = nextpower;
            this.isShowProperty = isShowProperty;
            this.isSpecialGoods = false;
            this.openType = OpenType.TrumpAndPet;
            this.trumpId = trumpId;
            this.callBack = _callBack;
            base.OpenView();
        }

        /// <summary>
        /// The trump id is taken from ptrump. isShowProperty and the property strings are not
        /// touched, so the panel follows whatever the previous open set.
        /// </summary>
        public void OpenGetTrump(PCustomDataType.PTrump ptrump, Action _callBack = null, bool isLuckDraw = false)
        {
            this.isSpecialGoods = false;
            this.isLuckDraw = isLuckDraw;
            this.openType = OpenType.TrumpAndPet;
            this.ptrump = ptrump;
            this.trumpId = ptrump.trumpId;
            this.callBack = _callBack;
            base.OpenView();
        }

        /// <summary>
        /// Opens the wing view with the wingId left by the last ShowWing or ShowFashion call,
        /// because this method does not set one.
        /// </summary>
        public void OpenGetWing(Action _callBack = null)
        {
            this.isSpecialGoods = false;
            this.callBack = _callBack;
            this.openType = OpenType.Wing;
            base.OpenView();
        }

        /// <summary>
        /// Shows an equip icon by id; the name comes from SysEquipVo.
        /// </summary>
        public void OpenSpecialGoods(uint id, uint num = 1)
        {
            this.isSpecialGoods = false;
            this.RingGoodID = id;
            this.openType = OpenType.SpecialGoods;
            base.OpenView();
        }

        /// <summary>
        /// Parents the charger role under the container, facing 180° about y and tilted 30° about
        /// x. A GoBase still at unit scale keeps that scale; any other scale is replaced by 169.
        /// The cloth collider is then disabled and the loaded object is shown.
        /// </summary>
        private void SetChargerModel(GameObject go)
        {
            if ((this.RoleModel != null) && (this.RoleModel.GoBase != null))
            {
                this.RoleModel.GoBase.transform.parent = this.modelContainer.transform;
                if (this.RoleModel.GoBase.transform.localScale != Vector3.one)
                {
                    this.RoleModel.GoBase.transform.localScale = new Vector3(169f, 169f, 169f);
                }
                this.RoleModel.GoBase.transform.localEulerAngles = new Vector3(30f, 180f, 0f);
                NGUITools.SetActive(this.RoleModel.GoBase, true);
                this.RoleModel.GoBase.transform.localPosition = Vector3.zero;
                NGUITools.SetLayer(this.RoleModel.GoBase, LayerMask.NameToLayer("TopUI"));
                this.RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                go.SetActive(true);
            }
        }

        /// <summary>
        /// go defaults to the role's GoBase. The rotation vector is applied as Euler angles in
        /// degrees, and the transform is set in local space of modelContainer.
        /// </summary>
        private void setModel(Vector3 scale, Vector3 pos, Vector3 rotation, GameObject go = null)
        {
            go = (go == null) ? this.RoleModel.GoBase : go;
            go.transform.parent = this.modelContainer.transform;
            go.transform.localPosition = pos;
            go.transform.localRotation = Quaternion.Euler(rotation.x, rotation.y, rotation.z);
            go.transform.localScale = scale;
        }

        /// <summary>
        /// Stores the charger id and property strings; the model is built in showChargerInfo
        /// through LoadChargerModel.
        /// </summary>
        public void ShowCharger(uint chargerid, bool isShowProperty = false, string attr1 = "", string attr2 = "", string curPower = "", string nextpower = "")
        {
            this.attr1Str = attr1;
            this.attr2Str = attr2;
            this.currentPowerStr = curPower;
            this.nextPowerStr = nextpower;
            this.isShowProperty = isShowProperty;
            this.isSpecialGoods = false;
            this.chargerId = chargerid;
            this.openType = OpenType.Charger;
            base.OpenView();
        }

        /// <summary>
        /// A wardrobe row of type 3 is sent to ShowWing with the property panel off, so it is shown
        /// as a wing on the bare role. Any other type is shown as a full fashion role.
        /// </summary>
        public void ShowFashion(uint fashionId)
        {
            this.isSpecialGoods = false;
            uint type = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(fashionId).type;
            if (type == 3)
            {
                this.ShowWing(fashionId, false, string.Empty, string.Empty, string.Empty, string.Empty);
            }
            else
            {
                this.fashionId = fashionId;
                this.openType = OpenType.Fashion;
                base.OpenView();
            }
        }

        /// <summary>
        /// Only openType and the id are set; isSpecialGoods, isShowProperty and the property
        /// strings keep their earlier values.
        /// </summary>
        public void ShowGami(uint id)
        {
            this.openType = OpenType.Gami;
            this.gamiLv = id;
            base.OpenView();
        }

        public void ShowGuardSprite(uint id, bool isShowProperty = false, string attr1 = "", string attr2 = "", string curPower = "", string nextpower = "")
        {
            this.attr1Str = attr1;
            this.attr2Str = attr2;
            this.currentPowerStr = curPower;
            this.nextPowerStr = nextpower;
            this.isShowProperty = isShowProperty;
            this.isSpecialGoods = false;
            this.spriteId = id;
            this.openType = OpenType.Sprite;
            base.OpenView();
        }

        public void ShowMaid(uint id, bool isShowProperty = false, string attr1 = "", string attr2 = "", string curPower = "", string nextpower = "")
        {
            this.attr1Str = attr1;
            this.attr2Str = attr2;
            this.currentPowerStr = curPower;
            this.nextPowerStr = nextpower;
            this.isShowProperty = isShowProperty;
            this.isSpecialGoods = false;
            this.maidId = id;
            this.openType = OpenType.Maid;
            base.OpenView();
        }

        public void ShowMount(uint mountId, byte star, bool isShowProperty = false, string attr1 = "", string attr2 = "", string curPower = "", string nextpower = "")
        {
            this.attr1Str = attr1;
            this.attr2Str = attr2;
            this.currentPowerStr = curPower;
            this.nextPowerStr = nextpower;
            this.isShowProperty = isShowProperty;
            this.isSpecialGoods = false;
            this.mountId = mountId;
            this.openType = OpenType.Mount;
            this.mountStar = star;
            base.OpenView();
        }

        /// <summary>
        /// The level selects which relic model id showRelicInfo asks RelicMode for; isSpecialGoods
        /// is not reset here.
        /// </summary>
        public void ShowRelic(uint id, int lvl = 1, bool isShowProperty = false, string attr1 = "", string attr2 = "", string curPower = "", string nextpower = "")
        {
            this.attr1Str = attr1;
            this.attr2Str = attr2;
            this.currentPowerStr = curPower;
            this.nextPowerStr = nextpower;
            this.isShowProperty = isShowProperty;
            this.relicId = id;
            this.relicLvl = lvl;
            this.openType = OpenType.Relic;
            base.OpenView();
        }

        /// <summary>
        /// Like ShowGami, only openType and the id are set.
        /// </summary>
        public void ShowShouHu(uint id)
        {
            this.openType = OpenType.ShouHu;
            this.shouHuId = id;
            base.OpenView();
        }

        public void ShowWing(uint wingId, bool isShowProperty = false, string attr1 = "", string attr2 = "", string curPower = "", string nextpower = "")
        {
            this.attr1Str = attr1;
            this.attr2Str = attr2;
            this.currentPowerStr = curPower;
            this.nextPowerStr = nextpower;
            this.isShowProperty = isShowProperty;
            this.isSpecialGoods = false;
            this.wingId = wingId;
            this.openType = OpenType.Wing;
            base.OpenView();
        }

        /// <summary>
        /// The name label uses a fixed language key rather than a per-charger name.
        /// </summary>
        private void showChargerInfo()
        {
            this.petGo.SetActive(true);
            this.trumpItem.gameObject.SetActive(false);
            SysZhanqiStar dataById = BaseDataMgr.instance.GetDataById<SysZhanqiStar>(this.relicId);
            this.txtName.text = LanguageManager.GetWord("CommonGetTreasureView_100");
            this.LoadChargerModel();
        }

        private void showPet()
        {
            this.loadTrumpModel(this.trumpId);
        }

        /// <summary>
        /// Disposes the previous pet, builds a level-1 TrumpVo with fast loading and creates the
        /// pet display. Placement happens in onTrumpModelLoadBack.
        /// </summary>
        private void loadTrumpModel(uint trumpId)
        {
            this.destroyModel();
            this.trumpItem.SetActive(false);
            this.currentTrump = TrumpLogic.CreateTrumpVo(trumpId, 1, 0, 0);
            this.currentTrump.ModelLoadCallBack = new Action<BaseDisplay>(this.onTrumpModelLoadBack);
            this.currentTrump.isFast = true;
            this.petDisplay = PetDisplay.CreatePet(this.currentTrump);
        }

        /// <summary>
        /// Positions the trump model using the y offset from TrumpView.ModelDisplayYOffset and the
        /// uniform scale model_radio2. It sets the y rotation from show_angle, moves the model to
        /// TopUI and shows the view. A model that loads after closing is disposed.
        /// </summary>
        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            if (base.IsOpened)
            {
                go.GoBase.transform.parent = this.modelContainer.transform;
                int yOffset = TrumpView.ModelDisplayYOffset(this.trumpId);
                go.GoBase.transform.localPosition = new Vector3(0f, yOffset, 0f);
                float scale = this.currentTrump.SysTrump.model_radio2;
                go.GoBase.transform.localScale = new Vector3(scale, scale, scale);
                Quaternion rotation = go.GoBase.transform.localRotation;
                go.GoBase.transform.localRotation = Quaternion.Euler(rotation.x, this.currentTrump.SysTrump.show_angle, rotation.z);
                NGUITools.SetLayer(go.GoBase, LayerMask.NameToLayer("TopUI"));
                base.gameObject.SetActive(true);
            }
            else if (go != null)
            {
                go.Dispose();
            }
        }

        private void SetIconSpriteName(ItemContainer item, uint trumpId)
        {
            item.setTipsActive(false);
            item.setGoods(trumpId, 0, true);
            item.updateGoodsSprite(true);
        }

        /// <summary>
        /// Asks RelicMode for a model id from the player's job, the relic's type and the level.
        /// loadRoleModel then passes that id where the weapon id normally goes.
        /// </summary>
        private void showRelicInfo(int lvl = 1)
        {
            this.petGo.SetActive(true);
            this.trumpItem.gameObject.SetActive(false);
            SysRelicVo dataById = BaseDataMgr.instance.GetDataById<SysRelicVo>(this.relicId);
            this.relicModelId = Singleton<RelicMode>.Instance.GetModelIDByRelidIdAndlvl(MeVo.instance.job, (int) dataById.type, lvl);
            this.txtName.text = dataById.name;
            this.loadRoleModel();
        }

        /// <summary>
        /// Shows only the equip's name and icon; no count or description is set.
        /// </summary>
        private void showSpecialGoods()
        {
            SysEquipVo dataById = BaseDataMgr.instance.GetDataById<SysEquipVo>(this.RingGoodID);
            this.txtName.text = dataById.name;
            this.trumpItem.gameObject.SetActive(true);
            this.trumpItem.setGoods(this.RingGoodID, 0, true);
            this.trumpItem.updateGoodsSprite(true);
        }

        /// <summary>
        /// Equip ids read from the equip table and everything else from the item table, with the
        /// description shown only when showDesc is set. The icon then shows the item with itemNum
        /// as its count.
        /// </summary>
        private void showSpecialItem()
        {
            if (GoodsConst.IsEquip(this.specialItemId))
            {
                SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(this.specialItemId);
                this.txtName.text = equipVo.name;
                if (this.showDesc)
                {
                    this.txtDesc.text = equipVo.desc;
                    NGUITools.SetActive(this.txtDesc, true);
                }
            }
            else
            {
                SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(this.specialItemId);
                this.txtName.text = dataById.name;
                if (this.showDesc)
                {
                    this.txtDesc.text = dataById.desc;
                    NGUITools.SetActive(this.txtDesc, true);
                }
            }
            this.trumpItem.gameObject.SetActive(true);
            this.trumpItem.setGoods(this.specialItemId, 0, true);
            this.trumpItem.setItemCount(this.itemNum, true, false, null);
            this.trumpItem.updateGoodsSprite(true);
        }

        /// <summary>
        /// The name and description come from SysTrumpVo. The icon is hidden and the pet model is
        /// loaded in its place.
        /// </summary>
        private void showTrumpInfo()
        {
            SysTrumpVo dataById = BaseDataMgr.instance.GetDataById<SysTrumpVo>(this.trumpId);
            this.txtName.text = dataById.name;
            this.txtDesc.text = dataById.desc;
            this.petGo.SetActive(true);
            this.trumpItem.gameObject.SetActive(false);
            this.showPet();
        }

        private void ShowTrumpEffect()
        {
            if (!(this.trumpItem == null))
            {
                Vector3 trumpPosition = this.trumpItem.gameObject.transform.position;
                EffectMgr.Instance.CreateUIEffect("30034", trumpPosition, null, true, new com.game.module.effect.Effect.EffectCreateCallback(this.TrumpEffectCreatedCallback), false, false, false, false, true, false);
            }
        }

        /// <summary>
        /// A new role is created only when none exists or its GoBase is gone. When a live one is
        /// reused, nothing is created and LoadSimpleRoleCallBack is not invoked from here.
        /// </summary>
        private void loadSimpleRoleModel()
        {
            if ((this.RoleModel == null) || (this.RoleModel.GoBase == null))
            {
                this.RoleModel = new RoleDisplay();
                this.RoleModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, new ModelControl(this.LoadSimpleRoleCallBack), 1, false, false);
            }
        }

        /// <summary>
        /// Builds the role once, then reuses it while its GoBase is alive. Fashion uses the
        /// wardrobe's job and fashion id. Relic puts relicModelId in the weapon slot and sets the
        /// last flag. Other types use the player's weapon and fashion; both non-fashion variants
        /// take the wing from FirstPayView.wingId.
        /// </summary>
        private void loadRoleModel()
        {
            if ((this.RoleModel == null) || (this.RoleModel.GoBase == null))
            {
                this.RoleModel = new RoleDisplay();
                if (this.openType == OpenType.Fashion)
                {
                    uint job = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(this.fashionId).job;
                    this.RoleModel.CreateRole((int) job, 0, 0, this.fashionId, 0, 0, 0, new ModelControl(this.LoadRoleCallBack), 1, false, false);
                }
                else if (this.openType == OpenType.Relic)
                {
                    this.RoleModel.CreateRole(MeVo.instance.job, this.relicModelId, 0, MeVo.instance.fashionId, 0, FirstPayView.wingId, 0, new ModelControl(this.LoadRoleCallBack), 1, false, true);
                }
                else
                {
                    this.RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, 0, MeVo.instance.fashionId, 0, FirstPayView.wingId, 0, new ModelControl(this.LoadRoleCallBack), 1, false, false);
                }
            }
        }

        /// <summary>
        /// A RoleModel left by an earlier type is destroyed first, so the charger is always loaded.
        /// </summary>
        private void LoadChargerModel()
        {
            if (this.RoleModel != null)
            {
                if (this.RoleModel.GoBase != null)
                {
                    UnityEngine.Object.Destroy(this.RoleModel.GoBase);
                }
                this.RoleModel = null;
            }
            if (this.RoleModel == null)
            {
                this.RoleModel = new RoleDisplay();
                this.RoleModel.CraeteRoleWothCharger(MeVo.instance.job, 0, 0, 0, 0, 0, 0, this.chargerId, new ModelControl(this.LoadChargerCallBack), 1, false, false, true);
            }
        }

        /// <summary>
        /// Moves the effect to y = 0 and z = -70, keeping its x. It loops the effect while the view
        /// is open, and clears it if the view has already closed.
        /// </summary>
        private void TrumpEffectCreatedCallback(GameObject effectObj)
        {
            this._effectTrumpControler = effectObj.GetComponent<EffectControler>();
            Vector3 localPosition = effectObj.transform.localPosition;
            localPosition.z = -70f;
            localPosition.y = 0f;
            effectObj.transform.localPosition = localPosition;
            if (this._effectTrumpControler != null)
            {
                if (!base.IsOpened)
                {
                    this._effectTrumpControler.Clear(true);
                    this._effectTrumpControler = null;
                }
                else
                {
                    this._effectTrumpControler.SetLoop(true);
                    this._effectTrumpControler.Show();
                }
            }
        }

        public override bool IsCloseCantrol
        {
            get
            {
                return false;
            }
        }

        public override bool IsFullUI
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override global::ShowTweenType isShowTween
        {
            get
            {
                return global::ShowTweenType.SCALE;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override string url
        {
            get
            {
                return "UI/CommonGetTreasure/CommonGetTreasureView.assetbundle";
            }
        }

        /// <summary>
        /// Each value selects one branch of HandleAfterOpenView; TrumpAndPet is the zero value.
        /// </summary>
        public enum OpenType
        {
            TrumpAndPet,
            SpecialFromChoujiang,
            Mount,
            Sprite,
            Wing,
            Fashion,
            ShouHu,
            Gami,
            Relic,
            Maid,
            SpecialGoods,
            Charger
        }

        private delegate void AutoStepDelegate();

        /// <summary>
        /// Selects the backdrop sprite: Item gives "ld_l" and outlook gives "ld_j".
        /// </summary>
        public enum TreasureType
        {
            Item,
            outlook
        }
    }
}
