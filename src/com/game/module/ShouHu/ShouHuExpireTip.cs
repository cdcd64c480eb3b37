/*
 * Shows a prompt for an expired equipment item with a button that buys its renewal from the mall.
 * OpenView(goodsId, expire) stores both values before the base open, and HandleAfterOpenView then
 * uses them. It loads a UI effect, hides the previous full-screen UI, and fills the item icon. It
 * reads the equipment's source as an id, which is used both for the mall lookup behind the price
 * and buy button and for the item duration shown by UpdateTime. Closing restores the previous UI
 * and closes MoneyView.
 */
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Mall;
using com.game.module.effect;
using com.game.module.main;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.ShouHu
{
    public class ShouHuExpireTip : BaseView<ShouHuExpireTip>
    {
        uint goodsId;
        uint expire;
        UILabel time;
        UILabel tip;
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override string url
        {
            get { return "UI/ShouHu/ShouHuExpireTip.assetbundle"; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        protected override void Init()
        {
            base.Init();
            Button btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = delegate (GameObject g) { CloseView(); };

            time = FindInChild<UILabel>("time");
            tip = FindInChild<UILabel>("tip");
        }

        /// <summary>
        /// Call this overload rather than the plain OpenView, so goodsId and expire are set before
        /// HandleAfterOpenView reads them.
        /// </summary>
        public void OpenView(uint goodsId, uint expire)
        {
            this.expire = expire;
            this.goodsId = goodsId;
            base.OpenView();
        }


        void LoadEffect()
        {
            EffectMgr.Instance.CreateUIEffect("30085", Vector3.zero, null, false, (GameObject go) =>
            {
                // If the view is no longer open when the callback runs, the created effect object
                // is destroyed instead of attached.
                if (!IsOpened)
                {
                    if (go != null)
                    {
                        UnityEngine.Object.Destroy(go);
                    }

                    return;
                }

                if (go != null)
                {
                    // The effect is parented under "girl" with zero offset and unit scale, then
                    // moved to the TopUI layer.
                    go.transform.parent = gameObject.FindChild("girl").transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;

                    NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
                    NGUITools.RemoveComponent<EffectControler>(go);
                    go.SetActive(true);
                }
            }, false, false, true, true, true, false);
        }

        protected override void HandleAfterOpenView()
        {
            LoadEffect();
            ViewManager.HidePrevFullUI(this, false);

            base.HandleAfterOpenView();
            GameObject item = FindChild("item");
            ItemContainer ic = item.AddMissingComponent<ItemContainer>().initContainer();
            ic.setGoods(goodsId);
            ic.updateGoodsSprite();
            ic.GoodsInfo.expire = expire;


            UILabel price = FindInChild<UILabel>("btn/lab_price");
            SysEquipVo vo = BaseDataMgr.instance.getEquipVo(goodsId);
            // The equipment's source string is parsed as an id. Here it keys the category-2 mall
            // goods whose price is shown and whose id the button buys once.
            uint mId = uint.Parse(vo.source);
            PCustomDataType.PLimitGoods goodsVo = Singleton<MallMode>.Instance.GetPLimitgoods(2, mId);
            price.text = goodsVo.price.ToString();


            Button btn = FindInChild<Button>("btn");
            btn.onClick = delegate (GameObject g)
            {
                Singleton<MallMode>.Instance.ApplyBuyGoods(2, goodsVo.id, 1);
                CloseView();
            };

            UpdateTime();
            // The tip label is changed only when the equipment has a skill id above zero;
            // otherwise it keeps its prefab text.
            UpdateSkillEffect(ic.GoodsInfo);
        }


        void UpdateSkillEffect(PGoods p)
        {
            uint skillId = VoUtils.GetEquiptSkillID(p);
            if (skillId > 0)
            {
                SysSkillBaseVo skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
                tip.text = string.Format(string.Format("[1aba00]{0}[-]" + ColorConst.Color1Text(LanguageManager.GetWord("ShouHuExpireTip_100")), skillVo.desc));
            }
        }


        void UpdateTime()
        {
            SysEquipVo vo = BaseDataMgr.instance.getEquipVo(goodsId);
            uint mId = uint.Parse(vo.source);
            SysItemVo vo2 = BaseDataMgr.instance.GetDataById<SysItemVo>(mId);
            // The item's value is read as hours and converted to seconds, e.g. "24" gives 86400.
            int i = int.Parse(vo2.value) * 60 * 60;
            time.text = string.Format(LanguageManager.GetWord("ShouHuExpireTip_200"), TimeUtil.GetTimeMmss2(i));
        }

        /// <summary>
        /// MoneyView is closed here because IsShowMoney makes it open alongside this view.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            ViewManager.ShowPrevFullUI();

            if (Singleton<MoneyView>.Instance.IsOpened)
                Singleton<MoneyView>.Instance.CloseView();
        }

    }

}
