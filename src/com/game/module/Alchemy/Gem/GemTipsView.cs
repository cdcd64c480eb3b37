/*
 * A tips panel for one gem. ShowTips stores the equipment, the gem ids, the bind flag and the
 * in-use flag, then opens the view. HandleAfterOpenView reads those fields to fill in the icon,
 * name, attribute line and combine-cost text. The two buttons send different requests depending on
 * isUesd, and both close the view. showEffect loads an effect prefab asynchronously and parents it
 * under the combine button, replacing any earlier instance.
 */
using Assets.Scripts.com.game.module.Alchemy.Polish;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.Alchemy.Gem
{

    public class GemTipsView : BaseView<GemTipsView>
    {
        /// <summary>
        /// This single effect instance lives across openings. showEffect destroys and replaces it,
        /// and HandleAfterOpenView hides it for gems with cost 0.
        /// </summary>
        private GameObject effectGo;
        private ItemContainer icTips;
        private UILabel txtTipsRuneName;
        private UILabel txtTipsRuneDesc;
        private UILabel txtTipsRuneAttr;
        public Button btnOprate;
        private Button btnCompostion;
        private UISprite tipsbg;
        /// <summary>
        /// Only ShowTips sets these fields, before OpenView. HandleAfterOpenView and both button
        /// handlers read them, so ShowTips is the way to open this view.
        /// </summary>
        private PCustomDataType.PGoods _pGoods;
        /// <summary>
        /// When true, the operate label becomes RuneView_900 and one fewer gem in the bag is enough
        /// for green text. It also makes both buttons send the RuneControl requests instead of
        /// request14_21 or combineGoods.
        /// </summary>
        private bool isUesd;
        private bool isbind;
        /// <summary>
        /// gemGoodsID drives every data lookup and is sent with request14_22 and request14_23.
        /// gemID is sent only with request14_21.
        /// </summary>
        private uint gemGoodsID;
        private uint gemID;

        public GemTipsView()
        {
        }

        protected override void Init()
        {
            this.tipsbg = base.FindInChild<UISprite>("diban");
            this.icTips = NGUITools.AddMissingComponent<ItemContainer>(base.FindChild("item")).initContainer();
            this.icTips.setTipsActive(false);
            this.txtTipsRuneName = base.FindInChild<UILabel>("name");
            this.txtTipsRuneDesc = base.FindInChild<UILabel>("desc");
            this.txtTipsRuneAttr = base.FindInChild<UILabel>("attr");
            this.btnOprate = base.FindInChild<Button>("btn_2");
            this.btnCompostion = base.FindInChild<Button>("btn_1");
            base.FindInChild<Button>("btn_close").onClick = e => this.CloseView();
            this.btnOprate.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnOprateClick);
            this.btnCompostion.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnCompostionClick);
        }

        protected override void HandleAfterOpenView()
        {
            SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(this.gemGoodsID);
            this.icTips.setGoods(this.gemGoodsID, 0, true);
            if (this.isUesd)
            {
                this.btnOprate.label.text = LanguageManager.GetWord("RuneView_900");
            }
            else
            {
                this.btnOprate.label.text = LanguageManager.GetWord("RuneView_800");
            }
            this.icTips.setItemCount(0u, false, false, null);
            this.icTips.updateGoodsSprite(true);
            this.txtTipsRuneName.text = ColorUtils.GetEquipColor(dataById.color, dataById.name);
            int[] arrayStringToInt = StringUtils.GetArrayStringToInt(dataById.attr);
            // The attr string is parsed into ints. The first is passed to VoUtils.GetRoleAttr for
            // the label, the second is shown as the bonus, and the line is wrapped in an NGUI
            // colour tag that "[-]" closes. For example, attr parsing to [5, 120] shows the
            // GetRoleAttr(5) text followed by "：+120".
            this.txtTipsRuneAttr.text = "[8b7560]" + String.Format("{0}：+{1}", VoUtils.GetRoleAttr(arrayStringToInt[0]), arrayStringToInt[1]) + "[-]";
            // With cost 0 the panel shows the RuneView_1000 text and hides the combine button. It
            // also hides any effect left from an earlier opening, and no new effect load starts.
            if (dataById.cost == 0)
            {
                this.txtTipsRuneDesc.text = LanguageManager.GetWord("RuneView_1000");
                this.btnCompostion.SetActive(false);
                if (this.effectGo)
                {
                    this.effectGo.SetActive(false);
                }
            }
            else
            {
                this.btnCompostion.SetActive(true);
                // The map links this gem's id to a target item id. The target's formula (its
                // second entry) gives the required gem count, and its other field gives the gold
                // cost.
                Dictionary<uint, uint> compositeRelations = BaseDataMgr.instance.getCompositeRelations();
                if (compositeRelations.ContainsKey((uint)dataById.id))
                {
                    SysItemVo data = BaseDataMgr.instance.GetDataById<SysItemVo>(compositeRelations[(uint)dataById.id]);
                    int goodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)dataById.id, -1);
                    int needCount = StringUtils.GetArrayStringToInt(data.formula)[1];
                    // When isUesd is set, one fewer in the bag is enough for green text. With
                    // needCount 3 and 2 in the bag, the text is green when isUesd is true and red
                    // when it is false.
                    string gemText = ColorUtils.GetColorText((goodsCountInBag >= (isUesd ? (needCount -1) : needCount)) ? "[1aba00]" : "[ee0001]", dataById.name + " X" + needCount);
                    uint gold = MeVo.instance.gold;
                    int goldCost = int.Parse(data.other);
                    string goldText = ColorUtils.GetColorText((gold >= goldCost) ? "[1aba00]" : "[ee0001]", LanguageManager.GetWord("RuneView_1100") + goldCost);
                    this.txtTipsRuneDesc.text = string.Format(LanguageManager.GetWord("RuneView_1200"), gemText, goldText);
                    // The effect is shown only when the bag holds at least needCount and gold
                    // covers goldCost. For example, gold 500 against a cost of 600 calls
                    // showEffect(false).
                    if (needCount <= goodsCountInBag && goldCost <= gold)
                    {
                        this.showEffect(true);
                    }
                    else
                    {
                        this.showEffect(false);
                    }
                }
                else
                {
                    // A gem with a nonzero cost but no relation entry gets empty text and no
                    // effect, and the combine button stays visible.
                    this.txtTipsRuneDesc.text = string.Empty;
                    this.showEffect(false);
                }
            }
        }

        /// <summary>
        /// If the gem is not in use, GoodsControl combines one of the target item with the stored
        /// bind flag. If it is in use, request14_23 is sent with the equipment id, this gem's goods
        /// id and the target id, and only when a relation exists; otherwise the view stays open.
        /// </summary>
        private void onBtnCompostionClick(GameObject go)
        {
            Dictionary<uint, uint> compositeRelations = BaseDataMgr.instance.getCompositeRelations();
            SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(this.gemGoodsID);
            if (!this.isUesd)
            {
                uint gameGoodsID = compositeRelations[(uint)dataById.id];
                Singleton<GoodsControl>.Instance.combineGoods(gameGoodsID, 1, this.isbind);
                this.CloseView();
            }
            else
            {
                if (compositeRelations.ContainsKey((uint)dataById.id))
                {
                    uint targetId = compositeRelations[(uint)dataById.id];
                    Singleton<RuneControl>.Instance.request14_23(this._pGoods.id, this.gemGoodsID, targetId);
                    this.CloseView();
                }
            }
        }

        private void onBtnOprateClick(GameObject go)
        {
            // If the gem is not in use, request14_21 is sent with the equipment id and gemID. If
            // it is in use, request14_22 is sent with the equipment id and gemGoodsID. The view
            // closes either way.
            if(!isUesd)
            {
                Singleton<RuneControl>.Instance.request14_21(this._pGoods.id,this.gemID);
            }
            else
            {
                Singleton<RuneControl>.Instance.request14_22(this._pGoods.id, this.gemGoodsID);
            }
            this.CloseView();
        }

        public override float GetPanelHeight()
        {
            // The panel size comes from the diban background sprite.
            return this.tipsbg.height;
        }

        public override float GetPanelWidth()
        {
            return this.tipsbg.width;
        }

        public void ShowTips(PCustomDataType.PGoods currEquip, uint gemGoodsID, bool isbind, bool isUesd = false, float clickX = 0, float clickY = 0, uint gemID = 0)
        {
            this._pGoods = currEquip;
            this.gemGoodsID = gemGoodsID;
            this.gemID = gemID;
            this.isUesd = isUesd;
            this.isbind = isbind;
            // Every field is stored before OpenView, so the opening reads this gem's data rather
            // than the previous one's.
            this.OpenView();
        }

        private void showEffect(bool isShow)
        {
            // The load completes in a callback that captures isShow for each call. Each callback
            // destroys the previous effectGo, so whichever load finishes last decides what is
            // shown.
            string url = UrlUtils.GetUIEffectUrl("30053");
            LoadAssetFinish<GameObject> finished = delegate (GameObject prefab) {
                GameObject bagSlotGrid = this.btnCompostion.gameObject;
                // Unity's overloaded == also treats a destroyed button object as null, so a
                // callback arriving after teardown does nothing.
                if (!(bagSlotGrid == null))
                {
                    if (prefab != null)
                    {
                        // Destroying the old instance first keeps at most one effect under the
                        // button across repeated openings.
                        if (this.effectGo != null)
                        {
                            UnityEngine.Object.Destroy(this.effectGo);
                            this.effectGo = null;
                        }
                        this.effectGo = UnityEngine.Object.Instantiate<GameObject>(prefab);
                        CommonEffectControler.DoGameObject(this.effectGo, url);
                        // The effect's layer follows the button's layer. Under an NGUI-layer
                        // button it goes on Viewport, and otherwise on TopUI.
                        switch (LayerMask.LayerToName(bagSlotGrid.layer))
                        {
                            case "NGUI":
                                NGUITools.SetLayer(this.effectGo, LayerMask.NameToLayer("Viewport"));
                                break;
                            default:
                                NGUITools.SetLayer(this.effectGo, LayerMask.NameToLayer("TopUI"));
                                break;
                        }
                        // The effect stays inactive while it is renamed, reparented and placed,
                        // and is then shown according to isShow.
                        this.effectGo.SetActive(false);
                        this.effectGo.name = "30053";
                        // Setting a Unity parent keeps world scale and so changes local scale. The
                        // prefab's local scale is saved here and restored after reparenting.
                        Vector3 localScale = this.effectGo.transform.localScale;
                        this.effectGo.transform.parent = bagSlotGrid.transform;
                        this.effectGo.transform.localPosition = Vector3.zero;
                        this.effectGo.transform.localScale = localScale;
                        this.effectGo.transform.localEulerAngles = Vector3.zero;
                        this.effectGo.SetActive(isShow);
                    }
                }
            };
            AssetManager.Instance.LoadAsset<GameObject>(url, finished, null, true, true, false, false, true);
        }

        public override string url
        {
            get
            {
                return "UI/Tips/GemTips/GemTipsView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }
    }
}
