/*
 * A popup of tips for one contract item, reached through OpenView with the static contract record,
 * an optional anchor object and a sign flag. HandleAfterOpenView reads the record and flag stored
 * there and lays out the name, the attribute and the description. It also picks the buttons: none
 * when already signed, an upgrade button when the bag holds the item, and otherwise a composite
 * button and a diamond-buying button. Those buttons send ContractControl requests: ReqContractDo
 * with the true flag for the plain sign, ReqContractDo with false after a diamond check, and
 * ReqComposite after a gold check. The composite list and gold cost are computed when the view
 * opens and used later by OnComposite.
 */
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Tips;
using com.game.data;
using com.game.vo;
using com.game.Public.Message;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using Com.Game.Module.Manager;
using System.Linq;
using com.game.manager;
using Com.Game.Module.Role;
using com.game.utils;
using com.game.module.test;
using PCustomDataType;

namespace com.game.module.Contract
{
    public class ContractTipsView : BaseView<ContractTipsView>
    {
        public override string url
        {
            get { return "UI/Tips/ContractTipsView.assetbundle"; }
        }

        public override com.game.module.test.ViewLayer layerType
        {
            get { return com.game.module.test.ViewLayer.TopUILabyer; }
        }

        public override bool IsAdaptive
        {
            get { return false; }
        }

        public override ShowTweenType isShowTween
        {
            get { return ShowTweenType.ALPHA; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        UIGrid menuBtns;


        Button btn_vipSign;
        UILabel lab_name;
        UILabel lab_desc;
        UILabel lab_desc2;
        Button btn_sign;
        ItemContainer item;
        UIWidgetContainer mask;
        UILabel lab_attr;
        UISprite spr_diban;
        Button btn_close;
        UILabel lab_sign;
        UILabel lab_cost;
        private CoroutineTask coroutineTask;
        /// <summary>
        /// Materials to combine and their gold cost, both filled by CalcCompMatNeed in
        /// HandleAfterOpenView and sent or checked in OnComposite.
        /// </summary>
        private List<POneKeyGemUpgrade> compositeList;
        private int moneyCost=0;
        SysContractVo contractVO;
        /// <summary>
        /// True when opened from an already filled slot; the menu buttons are then hidden and only
        /// the item description shows.
        /// </summary>
        bool isSign;

        protected override void Init()
        {
            // A click on the mask closes the popup, as does the close button.
            this.FindInChild<UIWidgetContainer>("mask").onClick = (go) =>
            {
                CloseView();
            };
            btn_close= this.FindInChild<Button>("btn_close");

            btn_close.onClick = (go) =>
            {
                CloseView();
            };

            menuBtns = this.FindInChild<UIGrid>("btnMenu");

            lab_name = this.FindInChild<UILabel>("lab_name");
            lab_desc = this.FindInChild<UILabel>("lab_desc");
            lab_desc2 = this.FindInChild<UILabel>("lab_desc2");
            lab_desc2.SetActive(false);

            item = FindChild("item").AddMissingComponent<ItemContainer>().initContainer();
            item.setTipsActive(false);

            lab_attr = this.FindInChild<UILabel>("lab_attr");
            spr_diban = this.FindInChild<UISprite>("spr_diban");

            btn_sign = this.FindInChild<Button>("btnMenu/btn_sign");
            btn_vipSign = this.FindInChild<Button>("btnMenu/btn_vipSign");
            // Default handlers; HandleAfterOpenView may reassign btn_sign to OnComposite, so each
            // opening sets the handler it needs again.
            btn_sign.onClick = OnSignClick;
            btn_vipSign.onClick = OnVipSignClick;

            lab_cost= btn_vipSign.FindInChild<UILabel>("lab_cost");
            lab_sign = this.FindInChild<UILabel>("lab_sign");
        }

        protected override void HandleAfterOpenView()
        {
            item.setGoods(contractVO.goods[0]);
            item.updateGoodsSprite();
            SysItemVo goodsVO= BaseDataMgr.instance.GetDataById<SysItemVo>(contractVO.goods[0]);
            lab_name.text = goodsVO.name;
            lab_name.color = GoodsConst.ConvertColor(goodsVO.color);

            string attName = PlayerConst.getPropertyNameById((PropertyConst)contractVO.att[0], true);
            lab_attr.text = attName + "+" + contractVO.att[1];

            lab_attr.color = lab_name.color;

            // Holding at least one of the item in the bag means the slot can be filled right away
            // instead of first composing or buying it.
            bool isLvlUp = GoodsMode.Instance.getGoodsCountInBag((uint)goodsVO.id) > 0;

            lab_sign.SetActive(isSign);

            // Buttons are re-enabled on every opening because an earlier opening of the kept view
            // may have disabled them.
            btn_sign.isEnabled = true;
            btn_vipSign.isEnabled = true;

            // Signed: description 2 only; not signed but held: description 2 plus the upgrade
            // button; otherwise the material tips in lab_desc with both buttons.
            menuBtns.SetActive(!isSign);
            lab_desc.SetActive(!isSign && !isLvlUp);
            lab_desc2.SetActive(isSign || isLvlUp);
            lab_desc2.text = goodsVO.desc;

            if (!isSign)
            {
                // Both buttons are hidden first so that each branch below turns on only the ones
                // it uses.
                btn_sign.SetActive(false);
                btn_vipSign.SetActive(false);

                // 可直接升级
                if (isLvlUp)
                {
                    btn_sign.label.text = LanguageManager.GetWord("ContractTipsView_100");
                    btn_sign.onClick = OnSignClick;
                    btn_sign.SetActive(true);
                }
                else
                {
                    btn_sign.SetActive(true);
                    btn_vipSign.SetActive(true);
                    lab_cost.text = contractVO.diam.ToString(); // 购买需要多少信物
                    btn_sign.label.text = LanguageManager.GetWord("ContractTipsView_200");
                    btn_sign.onClick = OnComposite;

                    int curLackLvl = 0; // 缺少几阶
                    // The cost is reset so a value from a previous opening cannot carry over;
                    // CalcCompMatNeed writes the missing level count and the gold cost through the
                    // ref arguments.
                    moneyCost = 0;
                    compositeList = ContractMode.Instance.CalcCompMatNeed((uint) goodsVO.id, ref curLackLvl, ref moneyCost);

                    // 拥有物品数据
                    List<PGoods> hasGoodsNum = GoodsMode.Instance.GetPGoodsByTypeNew(GoodsMode.GoodsType.Contract, (byte) contractVO.type);
                    // 沉淀需要的材料
                    int[] needMatArr = StringUtils.GetArrayStringToInt(goodsVO.formula);
                    StringBuilder tips = new StringBuilder();
                    // With no formula the tip names the item itself with a count of 1; otherwise
                    // the first formula entry is read as a material item id and the second as its
                    // count.
                    if ((needMatArr == null || needMatArr.Length == 0))
                    {
                        tips.AppendFormat(LanguageManager.GetWord("ContractTipsView_300"), goodsVO.name, 1);
                    }
                    else
                    {
                        tips.AppendFormat(LanguageManager.GetWord("ContractTipsView_400"), BaseDataMgr.instance.GetDataById<SysItemVo>((uint)needMatArr[0]).name, needMatArr[1]);
                    }

                    // Missing material is described by the item of the level-1 contract of the
                    // same type and the number of missing levels, and composing is disabled.
                    if (curLackLvl > 0) // 表示材料不足
                    {
                        SysContractVo curVO = BaseDataMgr.instance.GetContractVO((int)contractVO.type, 1);
                        string matName = BaseDataMgr.instance.GetDataById<SysItemVo>(curVO.goods[0]).name;
                        tips.AppendFormat(LanguageManager.GetWord("ContractTipsView_500"), matName, curLackLvl);
                        btn_sign.isEnabled = false;
                    }
                    else
                    {
                        string color = string.Empty;
                        // The NGUI colour tag turns the cost line red when the player's gold is
                        // below the cost.
                        if (MeVo.instance.gold < moneyCost)
                            color = "[ff0000]";
                        tips.Append("\n" + color + LanguageManager.GetWord("ContractTipsView_600") + moneyCost);
                    }

                    lab_desc.text = tips.ToString();

                    // Below VIP 6 the diamond button stays visible but disabled, and its label
                    // names the required level.
                    if (MeVo.instance.vip < 6) // vip功能未开启
                    {
                        btn_vipSign.label.text = string.Format(LanguageManager.GetWord("ContractTipsView_700"), 6);
                        btn_vipSign.isEnabled = false;
                    }
                    else
                    {
                        btn_vipSign.label.text = LanguageManager.GetWord("ContractTipsView_800");
                        btn_vipSign.onClick = OnVipSignClick;
                    }
                }
            }

            // Reposition lays out the grid again after buttons were shown or hidden.
            menuBtns.Reposition();
        }

        /// <summary>
        /// Clicks outside this view close it; clicks inside register the handler again one frame
        /// later through AddGlobalClick.
        /// </summary>
        void OnGlobalClickHandler(GameObject e)
        {
            if (!IsOpened || e == null)
            { return; }
            if (!CommonMode.IsChild(this.gameObject, e))
            {
                CloseView();
            }
            else
            {
                coroutineTask = CoroutineManager.StartCoroutine(AddGlobalClick());
            }
        }

        IEnumerator AddGlobalClick()
        {
            yield return 1;
            UICamera.SetUIGlobalClickHandler(OnGlobalClickHandler, false);
        }

        void OnSignClick(GameObject go)
        {
            Singleton<ContractControl>.Instance.ReqContractDo(true,contractVO.type,contractVO.lvl);
            this.CloseView();
        }

        /// <summary>
        /// With an empty material list only a message is shown; with enough gold the composite
        /// request is sent and the popup closes, otherwise it stays open.
        /// </summary>
        void OnComposite(GameObject go)
        {
            if (compositeList != null && compositeList.Count > 0)
            {
                if (GoodsConst.isGoldEnough(moneyCost))
                {// 扣除金币
                    Singleton<ContractControl>.Instance.ReqComposite(compositeList);
                    this.CloseView();
                }

            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("ContractTipsView_900"));
            }

        }

        /// <summary>
        /// The diamond price is checked first; the request passes false, unlike the true flag sent
        /// by OnSignClick.
        /// </summary>
        void OnVipSignClick(GameObject go)
        {
            if (GoodsConst.isDiamEnough((int)contractVO.diam))
            {
                Singleton<ContractControl>.Instance.ReqContractDo(false, contractVO.type, contractVO.lvl);
                this.CloseView();
            }
        }

        /// <summary>
        /// The record and flag must be stored before the base OpenView runs, because
        /// HandleAfterOpenView reads them; the anchor object's world position sets the popup
        /// position.
        /// </summary>
        public void OpenView(SysContractVo contractVO, GameObject container = null, bool isSign = false)
        {
            this.contractVO = contractVO;
            this.isSign = isSign;
            if (container != null) SetClickWorldPos(container.transform.position.x, container.transform.position.y);
            popupRule = PopupRule.A_AutoRule;
            this.OpenView();
        }

        public override float GetPanelWidth()
        {
            return spr_diban.width;
        }

        /// <summary>
        /// The height counts the close button's background on top of the base sprite's height.
        /// </summary>
        public override float GetPanelHeight()
        {
            return spr_diban.height + btn_close.background.height;
        }
        
    }

}
