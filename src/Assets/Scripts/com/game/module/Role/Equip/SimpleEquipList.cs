/*
 * Displays a strip of ten equipment slots attached to a parent panel, fills them from the player's
 * current equipment set, and reports which slot is selected to subscribers. Init builds one
 * EquipItem per slot child and stores them in a list whose index equals the slot position.
 * OpenView must be called with the parent panel and offset before HandleAfterOpenView reparents
 * the view and runs the first refresh. updateEquip rebuilds slot visuals, per-grade effects and a
 * display-ordered list of filled slots whenever RoleMode or TemperMode report a relevant change,
 * then picks a selection and refreshes the upgrade tips. Selection goes through onEquipClick,
 * where an optional checkSelectFunc can veto it, and ends in selectEquip, which highlights the
 * slot and raises EquipSelectHandler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Refine;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;
using Assets.Scripts.com.game.module.Alchemy.Temper;
using com.game.Public.UICommon;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.vo;
using UnityEngine;
using Object = UnityEngine.Object;
using com.game.module.Constellation;
using Assets.Scripts.com.game.module.Power;

namespace Assets.Scripts.com.game.module.Role.Equip
{
    public class SimpleEquipList : BaseView<SimpleEquipList>
    {
        //升强化的数值特效
        string strenEffectId = string.Empty;
        GameObject effect;
        private GameObject effect_background;
        /// <summary>
        /// Number of slot children looked up in Init; equipList ends up with one more entry because
        /// index 0 is a null placeholder, and updateEquip sizes its open-slot array to match.
        /// </summary>
        private const int ITEM_NUM_MAX = 10;

        override public string url
        {
            get
            {
                return "UI/Role/SimpleEquipList.assetbundle";
            }
        }

        override public ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public delegate void EquipNotification(PCustomDataType.PEquipPos equipPos, PCustomDataType.PGoods pGoods);

        public delegate bool CheckSelectDelegate(int pos, PCustomDataType.PGoods pGoods);

        /// <summary>
        /// Backing delegate for EquipSelectHandler; selectEquip invokes it directly after checking
        /// it for null.
        /// </summary>
        private EquipNotification fif;
        public event EquipNotification EquipSelectHandler
        {
            add { fif += value; }
            remove { fif -= value; }
        }

        /// <summary>
        /// Indexed by slot position: entry 0 is null and entries 1 to 10 are the slot items built
        /// in Init, so equipList[pos] needs no offset.
        /// </summary>
        private List<EquipItem> equipList = new List<EquipItem>();

        private int curSelectPos;
        /// <summary>
        /// Only the filled slots from the last updateEquip, sorted into display order by
        /// SortItemList; the Auto*Click searches walk this list, not equipList.
        /// </summary>
        public List<EquipItem> EquipItemList = new List<EquipItem>();
        public bool isHaveCanUp = true;
        /// <summary>
        /// Once updateEquip has auto-selected a slot with an upgrade tip, this is set false and
        /// nothing in this class sets it back.
        /// </summary>
        private bool isFirstCanUp = true;

        public uint curSelectId;

        /// <summary>
        /// Optional veto run on every click; returning false leaves the current selection and
        /// listeners untouched.
        /// </summary>
        public CheckSelectDelegate checkSelectFunc;

        override protected void Init()
        {
            var upTips = FindChild("uptipsTemplate");
            effect_background = FindChild("effect_background");
            effect_background.SetActive(false);
            upTips.SetActive(false);

            // Both lists are cleared first so that running Init again does not append a second set
            // of slots.
            equipList.Clear();
            EquipItemList.Clear();
            equipList.Add(null);
            for (int i = 0; i < ITEM_NUM_MAX; i++)
            {
                var item = new EquipItem();
                // Slot children are named "1" to "10"; onEquipClick parses this name back into the
                // index into equipList.
                var go = FindChild((i + 1).ToString());
                item.sprite = NGUITools.FindInChild<UISprite>(go, "icon");
                item.sprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                item.select = NGUITools.FindInChild<UISprite>(go, "select");
                item.pzk = NGUITools.FindInChild<UISprite>(go, "pzk");
                item.bindTips = NGUITools.FindChild(go, "bind");
                item.bindTips.SetActive(false);
                // Each slot gets its own copy of the hidden tip template, shrunk and turned 180
                // degrees, and hidden until UpdateUpTip decides to show it.
                item.upTips = NGUITools.AddChild(go, upTips);
                item.upTips.transform.localScale = new Vector3(0.3f, 0.5f);
                item.upTips.transform.localEulerAngles = new Vector3(0, 0, 180);
                item.upTips.SetActive(false);
                item.refineGo = NGUITools.FindChild(go, "refine");
                item.refine = NGUITools.FindInChild<UILabel>(item.refineGo);
                item.stren = NGUITools.FindInChild<UILabel>(go, "stren");
                item.go = go;
                equipList.Add(item);
                go.GetComponent<UIWidgetContainer>().onClick = onEquipClick;
            }
            ViewManager.UnRegister(this);
        }

        public void AutoEquipClick(PCustomDataType.PEquipPos equipPos)
        {
            isHaveCanUp = true;
            var pGoods = Singleton<RoleMode>.Instance.getEquipByPos(equipPos.pos, MeVo.instance.EquipSet);

            if (!Singleton<AlchemyMode>.Instance.GetPartsUpTipShow(pGoods, equipPos))
            {
                // Finds where the given position sits in the display-ordered list so the search
                // below can resume just after it.
                var index = EquipItemList.IndexOf(EquipItemList.Where(i => i.equipPos == equipPos).ToList()[0]);

                //在之后的装备中寻找可升级部位
                for (var i = index + 1; i < EquipItemList.Count; i++)
                {
                    if (Singleton<AlchemyMode>.Instance.GetPartsUpTipShow(EquipItemList[i].data, EquipItemList[i].equipPos))
                    {
                        onEquipClick(EquipItemList[i].go);
                        return;
                    }
                }

                //从头寻找可升级部位
                for (int i = 0; i < EquipItemList.Count; i++)
                {
                    var isShow = Singleton<AlchemyMode>.Instance.GetPartsUpTipShow(EquipItemList[i].data, EquipItemList[i].equipPos);
                    if (isShow)
                    {
                        onEquipClick(EquipItemList[i].go);
                        return;
                    }
                }

                // Reached only when no filled slot shows an upgrade tip.
                isHaveCanUp = false;
            }
        }

        public void AutoBuyEquipClick(PCustomDataType.PEquipPos equipPos)
        {
            isHaveCanUp = true;
            var pGoods = Singleton<RoleMode>.Instance.getEquipByPos(equipPos.pos, MeVo.instance.EquipSet);

            // The gate uses the same alchemy tip as AutoEquipClick, but the search below picks
            // slots by strengthening state instead.
            if (!Singleton<AlchemyMode>.Instance.GetPartsUpTipShow(pGoods, equipPos))
            {
                var index = EquipItemList.IndexOf(EquipItemList.Where(i => i.equipPos == equipPos).ToList()[0]);

                //在之后的装备中寻找可强化部位
                for (var i = index + 1; i < EquipItemList.Count; i++)
                {
                    // A slot qualifies when its strengthen level is not at the maximum and
                    // StrengthenMode does not report it through IsUp.
                    if (!Singleton<StrengthenMode>.Instance.isCurStrenMax(EquipItemList[i].equipPos.stren) &&
                        !Singleton<StrengthenMode>.Instance.IsUp(EquipItemList[i].equipPos))
                    {
                        onEquipClick(EquipItemList[i].go);
                        return;
                    }
                }

                //从头寻找可强化部位
                for (var i = 0; i < EquipItemList.Count; i++)
                {
                    if (!Singleton<StrengthenMode>.Instance.isCurStrenMax(EquipItemList[i].equipPos.stren) &&
                        !Singleton<StrengthenMode>.Instance.IsUp(EquipItemList[i].equipPos))
                    {
                        onEquipClick(EquipItemList[i].go);
                        return;
                    }
                }
                isHaveCanUp = false;
            }
        }

        private void onEquipClick(GameObject go)
        {
            // Works for both real clicks and the programmatic calls from the Auto*Click methods
            // and updateEquip, since all pass the slot's GameObject.
            var pos = Convert.ToInt32(go.name);
            if (checkSelectFunc != null)
            {
                if (!checkSelectFunc(pos, equipList[pos].data))
                {
                    return;
                }
            }

            // Empty slots are ignored, so clicking one keeps the previous selection.
            if (equipList[pos].data != null)
            {
                curSelectPos = pos;
                selectEquip();
            }
        }

        private void selectEquip()
        {
            // Starts at 1 to skip the placeholder; every slot but the selected one has its
            // highlight turned off.
            for (var i = 1; i < equipList.Count; i++)
            {
                if (curSelectPos == i)
                {
                    NGUITools.SetActive(equipList[i].select, true);
                }
                else
                {
                    NGUITools.SetActive(equipList[i].select, false);
                }
            }
            // Index 0 is the null placeholder, so this return covers the "no selection" case and
            // listeners are not notified. A slot without data is skipped the same way.
            if (equipList[curSelectPos] == null || equipList[curSelectPos].data == null)
                return;

            var pGoods = equipList[curSelectPos].data;
            var equipPos = equipList[curSelectPos].equipPos;

            // Data is checked above; updateEquip clears data on closed or level-locked slots
            // without moving curSelectPos away from them.
            curSelectId = pGoods.id;

            // Listeners receive both the slot's position data and the goods in it.
            if (fif != null)
                fif(equipPos, pGoods);
        }

        private UIPanel pPanel;
        private Vector3 pos;
        private UISprite spriteEffectBackground;
        public int preSelectPos;
        private SimpleEquipParentType parentType;

        /// <summary>
        /// Stores what HandleAfterOpenView needs before the base class opens the view; type decides
        /// which module's tip rule UpdateUpTip uses.
        /// </summary>
        public void OpenView(UIPanel panel, Vector3 pos, SimpleEquipParentType type = SimpleEquipParentType.Alchemy)
        {
            parentType = type;
            pPanel = panel;
            this.pos = pos;
            base.OpenView();
        }

        public UIPanel GetParentPanel()
        {
            return pPanel;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated += updateInfoHandler;
            Singleton<TemperMode>.Instance.dataUpdated += updateInfoHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= updateInfoHandler;
            Singleton<TemperMode>.Instance.dataUpdated -= updateInfoHandler;
        }

        protected override void HandleAfterOpenView()
        {
            // Reparents under the caller's panel and draws one depth above it, so the strip
            // renders over the panel it is embedded in.
            transform.parent = pPanel.transform;
            transform.localPosition = pos;
            this.gameObject.GetComponent<UIPanel>().depth = pPanel.depth + 1;
            updateEquip();
        }

        private void updateInfoHandler(object sender, int code)
        {
            // TemperMode changes refresh only for code 10000; RoleMode changes refresh only for
            // its UPDATE_EQUIP code.
            if (sender == Singleton<TemperMode>.Instance)
            {
                if (code == 10000)
                {
                    updateEquip();
                }
            }
            else if (code == Singleton<RoleMode>.Instance.UPDATE_EQUIP)
            {
                updateEquip();
            }
        }

        private void updateEquip()
        {
            // Rebuilt from scratch on each refresh; slot items themselves are reused, only their
            // data and visuals change.
            EquipItemList.Clear();
            var itemList = Singleton<RoleMode>.Instance.GetCurEquipSetList(0);
            // Index is the slot position; true means the current set has an item there. Index 0
            // stays false.
            var isEquipPosOpen = new bool[11];
            foreach (var item in itemList)
            {
                var tempVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(item.goodsId);
                // Items without equipment config, or whose position is past the last slot, are
                // left out and their slot is treated as closed.
                if (tempVo == null || tempVo.pos >= isEquipPosOpen.Length) continue;
                isEquipPosOpen[tempVo.pos] = true;
                var equip = equipList[tempVo.pos];

                // The background clone is created once per slot and only toggled on later
                // refreshes.
                if (equip.effect_background == null)
                {
                    equip.effect_background = NGUITools.AddChild(equip.go, effect_background).GetComponent<UISprite>();
                    equip.effect_background.SetDimensions(56, 56);
                    NGUITools.SetActive(equip.effect_background, true);
                    equip.effect_background.transform.localPosition = Vector3.zero;
                    equip.effect_background.depth = 50;
                    equip.effect_background.name = "effect_background";
                }
                NGUITools.SetActive(equip.effect_background, true);
                equip.sprite.spriteName = tempVo.icon.ToString();
                equip.bindTips.SetActive(item.bind == 1);
                equip.pzk.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                equip.pzk.spriteName = UIUtils.getItemFrameNameByColor(tempVo.color);
                equip.pzk.SetDimensions(64, 64);
                equip.data = item;
                equip.equipPos = Singleton<RoleMode>.Instance.GetEquipPos(item.pos);
                var color = tempVo.color;
                EquipItemList.Add(equip);
                // The effect background uses the quality frame name with "1" appended, from the
                // "common" atlas.
                InitSpriteHelp(equip.go, ItemContainer.IC_EFFECT_BACKGROUND, "common", UIUtils.getItemFrameNameByColor(color) + 1);
                setEquipEffect(tempVo, equip);
            }

            // GetPos gives the display rank, so an item at position 5 (rank 3) sorts ahead of one
            // at position 4 (rank 9).
            EquipItemList.Sort(SortItemList);

            // A selection on a slot that has no item falls back to 0, meaning no selection yet.
            if (!isEquipPosOpen[curSelectPos])
            {
                curSelectPos = 0;
            }
            // A pending preSelectPos is used once and then reset; it is applied after the open
            // check, so it can point at an empty slot, in which case selectEquip raises no event.
            if (preSelectPos > 0)
            {
                curSelectPos = preSelectPos;
                preSelectPos = 0;
            }

            for (var i = 0; i < EquipItemList.Count; i++)
            {
                bool isShow = Singleton<AlchemyMode>.Instance.GetPartsUpTipShow(EquipItemList[i].data, EquipItemList[i].equipPos);

                // Clicks only the first slot in display order that shows a tip; the flag stops
                // every later match.
                if (isShow && isFirstCanUp)
                {
                    onEquipClick(EquipItemList[i].go);
                    isFirstCanUp = false;
                }
            }

            for (var i = 1; i < equipList.Count; i++)
            {
                var equip = equipList[i];
                if (isEquipPosOpen[i])
                {
                    if (parentType == SimpleEquipParentType.Power)
                    {
                        // In the Power view each slot is gated by a guide limit entry: slot 1
                        // reads id 76, slot 10 reads id 85. A player below that level sees the
                        // slot cleared.
                        var limitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)(76 + i - 1));
                        if (limitVo != null && MeVo.instance.Level < limitVo.lvl)
                        {
                            equip.sprite.spriteName = "pos0";
                            equip.data = null;
                            equip.equipPos = null;
                            continue;
                        }
                    }
                    // If nothing is selected yet, the first open slot by position becomes the
                    // selection.
                    if (curSelectPos == 0)
                    {
                        curSelectPos = i;
                    }
                }
                else
                {
                    // Slots without an item lose their data, icon, frame, bind mark, background
                    // and grade effect.
                    equip.data = null;
                    equip.equipPos = null;
                    equip.sprite.spriteName = string.Empty;
                    equip.pzk.spriteName = string.Empty;
                    equip.bindTips.SetActive(false);
                    if (equip.effect_background != null)
                        NGUITools.SetActive(equip.effect_background, false);
                    clearSlotEffect(equip);
                }
            }
            // Tips are refreshed before selectEquip raises the event, so listeners see the updated
            // slot state.
            UpdateUpTip();
            selectEquip();
        }

        private void setEffect(string effectId, EquipItem go)
        {
            // An empty id means the grade has no effect, so the else branch only clears.
            if (!string.IsNullOrEmpty(effectId))
            {
                //先清除之前的效果
                clearStrenEffect();
                clearSlotEffect(go);

                strenEffectId = effectId;
                var url = UrlUtils.GetUIEffectUrl(effectId);
                // The prefab loads asynchronously; the slot may have been cleared or refilled by
                // the time the callback runs, hence the checks inside.
                AssetManager.Instance.LoadAsset<GameObject>(url, (GameObject prefab) =>
                {
                    if (prefab != null)
                    {
                        if (go == null || go.go == null)
                        {
                            clearStrenEffect();
                            return;
                        }

                        // Only one "effect" child per slot. An effect attached while this load
                        // was pending is kept.
                        if (NGUITools.FindChild(go.go, "effect"))
                        {
                            return;
                        }

                        var newEffect = NGUITools.AddChild(go.go, effect_background);
                        newEffect = Object.Instantiate(prefab);
                        CommonEffectControler.DoGameObject(newEffect, url);
                        // The effect layer follows this view's layer: "Viewport" when the view is
                        // on the NGUI layer, "TopUI" otherwise.
                        switch (LayerMask.LayerToName(gameObject.layer))
                        {
                            case "NGUI":
                                NGUITools.SetLayer(newEffect, LayerMask.NameToLayer("Viewport"));
                                break;
                            default:
                                NGUITools.SetLayer(newEffect, LayerMask.NameToLayer("TopUI"));
                                break;
                        }
                        // Kept inactive while it is named, parented and placed, then shown.
                        newEffect.SetActive(false);

                        // The name "effect" is what clearSlotEffect and the duplicate check above
                        // look for.
                        newEffect.name = "effect";
                        newEffect.transform.parent = go.go.transform;
                        newEffect.transform.localPosition = Vector3.zero;
                        newEffect.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                        newEffect.transform.localEulerAngles = Vector3.zero;
                        newEffect.SetActive(true);

                        //修改特效图的深度到最上
                        var spr = newEffect.GetComponentInChildren<UISprite>();
                        if (spr != null)
                        {
                            // Takes one more than the highest depth among the effect's sprites and
                            // gives it to the first sprite found; with depths 3 and 7 it gets 8.
                            var depth = 0;
                            var sprs = newEffect.GetComponentsInChildren<UISprite>();
                            foreach (var sp in sprs)
                            {
                                if (depth <= sp.depth)
                                    depth = sp.depth + 1;
                            }
                            spr.depth = depth;
                        }

                    }
                });
            }
            else
            {
                clearStrenEffect();
                clearSlotEffect(go);
            }
        }

        public void setEquipEffect(SysEquipVo equipPos, EquipItem go)
        {
            if (equipPos != null)
            {
                var tempEquipVo = equipPos;
                var grade = tempEquipVo.grade;
                //是否在某一阶
                var effectId = string.Empty;
                // Grade picks an effect in steps of two, e.g. grade 9 meets the ">= 8" test and
                // gets "30047". Grades below 4 keep the empty id, which clears the slot's effect.
                if (grade >= 14)
                {
                    effectId = "30050";
                }
                else if (grade >= 12)
                {
                    effectId = "30049";
                }
                else if (grade >= 10)
                {
                    effectId = "30048";
                }
                else if (grade >= 8)
                {
                    effectId = "30047";
                }
                else if (grade >= 6)
                {
                    effectId = "30046";
                }
                else if (grade >= 4)
                {
                    effectId = "30045";
                }
                setEffect(effectId, go);
            }
            else
            {
                // A null config clears both the shared effect and this slot's effect.
                clearStrenEffect();
                clearSlotEffect(go);
            }
        }

        private void clearSlotEffect(EquipItem item)
        {
            if (item == null || item.go == null)
                return;
            var old = NGUITools.FindChild(item.go, "effect");
            if (old != null)
            {
                // Object.Destroy takes effect only at the end of the frame, so the name is cleared
                // first so that a FindChild for "effect" in the same frame does not find the dying
                // object.
                old.name = string.Empty;
                Object.Destroy(old);
            }
        }
        private void clearStrenEffect()
        {
            // Only acts when the shared effect field is set; it also resets the recorded effect
            // id.
            if (effect != null)
            {
                Object.Destroy(effect);
                effect = null;
                strenEffectId = string.Empty;
            }
        }

        private void InitSpriteHelp(GameObject item, string path, string atlas, string spriteName)
        {
            var sprite = NGUITools.FindInChild<UISprite>(item, path);
            // An empty sprite name also clears the atlas, leaving the sprite blank.
            if (string.IsNullOrEmpty(spriteName))
                atlas = null;
            if (sprite != null)
            {
                // A background that already has a sprite is kept as it is.
                if (ItemContainer.IC_BACKGROUND == path && !string.IsNullOrEmpty(sprite.spriteName))
                    return;

                var needUpdateSize = true;
                // Icons keep their size, and so does an effect background that already shows a
                // sprite; anything else is resized to its pixel size.
                if (ItemContainer.IC_ICON == path || (ItemContainer.IC_EFFECT_BACKGROUND == path && !string.IsNullOrEmpty(sprite.spriteName)))
                    needUpdateSize = false;

                sprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas(atlas);
                sprite.spriteName = spriteName;
                if (needUpdateSize)
                    sprite.MakePixelPerfect();
            }
        }

        public UIWidgetContainer GetEquipByPos(int pos)
        {
            // Position 0 is the placeholder and returns null instead of a widget.
            if (equipList[pos] == null)
                return null;
            return equipList[pos].go.GetComponent<UIWidgetContainer>();
        }

        public override void Update()
        {

        }

        /// <summary>
        /// 计算装备列表的信息
        /// </summary>
        public void UpdateUpTip()
        {
            for (var i = 0; i < equipList.Count; i++)
            {
                var equip = equipList[i];
                if (equip == null)
                    continue;
                var show = false;
                if (equip.data == null)
                {
                    show = false;
                }
                else
                {
                    // Each parent type asks its own module whether a slot can be upgraded; a
                    // parentType with no case here leaves every tip hidden.
                    switch (parentType)
                    {
                        case SimpleEquipParentType.Alchemy:
                            show = Singleton<AlchemyMode>.Instance.GetPartsUpTipShow(equip.data, equip.equipPos);
                            break;
                        case SimpleEquipParentType.Power:
                            show = Singleton<PowerMode>.Instance.GetPartsUpTipShow(equip.data);
                            break;
                        case SimpleEquipParentType.ConstellMainView:
                            show = Singleton<ConstellationMode>.Instance.GetPartsUpTipShow(equip.data, equip.equipPos);
                            break;
                    }
                }

                equip.upTips.SetActive(show);

                // The refine count shows as "×N" only while RefineView is open and the slot has a
                // refine level above 0.
                if (Singleton<RefineView>.Instance.IsOpened && equip.equipPos != null && equip.equipPos.refine > 0)
                {
                    equip.refineGo.SetActive(true);
                    equip.refine.text = "×" + equip.equipPos.refine;
                }
                else
                {
                    equip.refineGo.SetActive(false);
                }

                // The strengthen level shows as "+N" only while StrengthenView is open and the
                // level is above 0.
                if (Singleton<StrengthenView>.Instance.IsOpened && equip.equipPos != null && equip.equipPos.stren > 0)
                {
                    NGUITools.SetActive(equip.stren, true);
                    equip.stren.text = "+" + equip.equipPos.stren;
                }
                else
                {
                    NGUITools.SetActive(equip.stren, false);
                }
            }
        }

        public override void Clear()
        {
            // Drops the caller's veto so it does not apply after this view is cleared.
            checkSelectFunc = null;
            base.Clear();
        }

        private int SortItemList(EquipItem vo, EquipItem vo2)
        {
            // Subtracts the two display ranks, so a lower rank comes first; ranks 1 to 11 cannot
            // overflow.
            return GetPos(vo) - GetPos(vo2);
        }

        private int GetPos(EquipItem vo)
        {
            // Maps slot positions to display order 1..10 (e.g. 1→1, 2→2, 5→3, 9→4); any other
            // position gets 11 and sorts last.
            if (vo.equipPos.pos == 1) return 1; //武器
            if (vo.equipPos.pos == 5) return 3; //法宝
            if (vo.equipPos.pos == 10) return 5; //玉佩
            if (vo.equipPos.pos == 6) return 7; //披风
            if (vo.equipPos.pos == 4) return 9; //坐骑
            if (vo.equipPos.pos == 2) return 2; //防具
            if (vo.equipPos.pos == 9) return 4; //头盔
            if (vo.equipPos.pos == 3) return 6; //靴子
            if (vo.equipPos.pos == 7) return 8; //腰带
            if (vo.equipPos.pos == 8) return 10; //护符
            return 11;
        }

    }

    /// <summary>
    /// Holds one slot's widgets and its current item; data and equipPos are null when the slot is
    /// empty or locked.
    /// </summary>
    public class EquipItem
    {
        public UISprite sprite;
        public UISprite select;
        public UISprite pzk;
        public UISprite background;
        public UISprite effect_background;
        public GameObject go;
        public PCustomDataType.PGoods data;
        public GameObject upTips;
        public GameObject bindTips;
        public GameObject refineGo;
        public PCustomDataType.PEquipPos equipPos;
        public UILabel refine;
        public UILabel stren;
    }
}
