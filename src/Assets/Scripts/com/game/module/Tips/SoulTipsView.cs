/*
 * Shows a tooltip popup for one soul item. openView stores the soul record, its SysSoul config,
 * the source repository byte, a caller-supplied type code and the SoulItem on the clicked object,
 * then opens the view. HandleAfterOpenView fills in the name, fight point, current and next-level
 * attributes and experience, and SetButton then decides which action buttons are visible. The
 * button handlers reuse the stored fields to open SoulEatView, send SoulControl requests or queue
 * the soul for eating, and each completed action closes the tip. openView must run first, because
 * every later step reads pSoul and sysSoul.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using Com.Game.Module.Soul;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.utils;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Tips;
using com.game.vo;
using com.game.module.test;
using com.game.manager;


namespace Assets.Scripts.com.game.module.Tips
{
    /// <summary>
    /// 类名：SoulTipsView
    /// 描述：神魂提示界面
    /// </summary>
    class SoulTipsView : BaseView<SoulTipsView>
    {
        #region 内部成员
        private GameObject soulItemGo;
        private UILabel txtName;
        private UILabel txtFightPoint;
        private UILabel txtAttr1;
        private UILabel txtAttr2;
        private UILabel txtExp;
        private Button btnClose;
        private Button btn_combine;
        private UISprite tipsbg;
        // 按钮传参
        private Button btn_Eat;
        private Button btn_Inset;
        private Button btn_Outset;
        private PCustomDataType.PSoul pSoul;   //神魂数据
        /// <summary>
        /// Caller-supplied code from openView; SetButton branches on 150, 151 and 154 to pick the
        /// base set of visible buttons.
        /// </summary>
        private byte type;
        private SysSoul sysSoul;
        /// <summary>
        /// Only the combine request sends this value, as its source repository.
        /// </summary>
        private byte b_repos;//   仓库位置
        private UIGrid btn;//放按钮的容器
        private GameObject right;//右边按钮
        /// <summary>
        /// SoulItem on the clicked object; the inset and outset handlers return early when it is
        /// null, locked or has no data, and the eat handler hands it to SoulMode.obj.
        /// </summary>
        private SoulItem MainObj;
        /// <summary>
        /// Selects the inset target: 1 sends an equip-slot request and 2 adds the soul to
        /// SoulEatView; within this class it is only assigned in SetButton's type 151 branch, to 1.
        /// </summary>
        private byte IntType;

        #endregion

        #region Class lifecycle
        public override string url
        {
            get { return "UI/Tips/SoulTips/SoulTipsView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool IsAdaptive
        {
            get { return true; }
        }
        public override ShowTweenType isShowTween
        {
            get
            { return ShowTweenType.NONE; }
        }
        public override bool isDestroy
        {
            get
            { return true; }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Binds child widgets by path, and both the mask and the close button close the view.
        /// </summary>
        protected override void Init()
        {
            this.FindInChild<UIWidgetContainer>("mask").onClick = e => { this.CloseView(); };

            soulItemGo = NGUITools.FindChild(this.gameObject, "window/hole");
            txtName = this.FindInChild<UILabel>("window/title");
            txtFightPoint = this.FindInChild<UILabel>("window/fight");
            txtAttr1 = this.FindInChild<UILabel>("window/cur/desc");
            txtAttr2 = this.FindInChild<UILabel>("window/next/desc");
            txtExp = this.FindInChild<UILabel>("window/exp");
            btnClose = this.FindInChild<Button>("window/btn_close");
            tipsbg = this.FindInChild<UISprite>("window/bg/diban");

            btnClose.onClick = (go) => { CloseView(); };

            btn_combine = this.FindInChild<Button>("right/btn/btn_combine");
            btn_combine.SetActive(false);
            btn_combine.onClick = OnClickCombine;

            right = this.FindChild("right");
            btn = this.FindInChild<UIGrid>("right/btn");
            btn_Eat = this.FindInChild<Button>("right/btn/btn_Eat");
            btn_Eat.onClick = OnEatClick;
            btn_Inset = this.FindInChild<Button>("right/btn/btn_Inset");
            btn_Inset.onClick = OnInSetClick;
            btn_Outset = this.FindInChild<Button>("right/btn/btn_Outset");
            btn_Outset.onClick = OnOutSetClick;
            //猎魂界面打开时不显示镶嵌和脱离
            if (Singleton<SoulHuntView>.Instance.IsOpened)
            {
                btn_Inset.SetActive(false);
                btn_Outset.SetActive(false);
            }
        }

        protected override void HandleAfterOpenView()
        {
            // The close button shows only under the manual popup rule; under other rules the mask
            // click closes the view.
            btnClose.SetActive(popupRule == PopupRule.B_ManualRule);
            string name = SoulMode.GetSoulName(pSoul, sysSoul);
            txtName.text = ColorUtils.GetEquipColor((int)sysSoul.color, name);
            // Experience needed at this color and level, used as the second value in the exp text.
            SysSoulExp vo = BaseDataMgr.instance.GetSoulExpVo(sysSoul.color, pSoul.lvl);
            var icon = soulItemGo.AddMissingComponent<SoulItemBase>();
            // Souls whose config type is 100 have no attribute panels or fight point, so only the
            // name, icon and exp text remain.
            FindChild("window/cur").gameObject.SetActive(sysSoul.type != 100);
            FindChild("window/next").gameObject.SetActive(sysSoul.type != 100);
            txtFightPoint.SetActive(sysSoul.type != 100);

            if (sysSoul.type == 100)
            {
                // Above level 10 the exp text reads 0 and 0 instead of the table value, and the
                // text is visible only below level 10, so at exactly level 10 it is set but
                // hidden.
                if (pSoul.lvl > 10)
                {
                    txtExp.text = string.Format(LanguageManager.GetWord("SoulTipsView_300"), 0, 0);
                }
                else
                {
                    txtExp.text = string.Format(LanguageManager.GetWord("SoulTipsView_300"), pSoul.exp, vo.exp);
                }
                icon.Init(soulItemGo, pSoul);
                txtExp.SetActive(pSoul.lvl < 10);
                SetButton();
            }
            else
            {
                Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
                Singleton<SoulMode>.Instance.GetSoulAttrDic(sysSoul, pSoul.lvl, ref dic);
                // Fight point is computed from the current-level attributes for the player's job
                // attack type and level.
                txtFightPoint.text = LanguageManager.GetWord("SoulTipsView_100") + GoodsConst.CalcFightPoint(dic, VoUtils.getAttType(MeVo.instance.job), MeVo.instance.Level);
                txtAttr1.text = GetAttrStr(dic);
                // Clearing the dictionary makes the next-level lookup start empty instead of
                // merging with the current values.
                dic.Clear();
                // grow[0][0] length bounds the levels: with length 5 and lvl 3, 4 < 5 so the level
                // 4 attributes show; at lvl 4, 5 is not below 5, so the max-level text shows
                // instead.
                if (sysSoul.grow[0][0].Length > pSoul.lvl + 1)
                {
                    Singleton<SoulMode>.Instance.GetSoulAttrDic(sysSoul, pSoul.lvl + 1, ref dic);
                    txtAttr2.text = GetAttrStr(dic);
                }
                else
                {
                    txtAttr2.text = LanguageManager.GetWord("SoulTipsView_200");
                }

                if (pSoul.lvl > 10)
                {
                    txtExp.text = string.Format(LanguageManager.GetWord("SoulTipsView_300"), 0, 0);
                }
                else
                {
                    txtExp.text = string.Format(LanguageManager.GetWord("SoulTipsView_300"), pSoul.exp, vo.exp);
                }
                icon.Init(soulItemGo, pSoul);
                // Combine is offered from level 10 upward, and eat is hidden whenever combine is
                // visible.
                btn_combine.SetActive(pSoul.lvl >= 10);
                txtExp.SetActive(pSoul.lvl < 10);
                SetButton();
                // This is checked after SetButton, which hides combine for type 154.
                if (btn_combine.gameObject.activeSelf)
                {
                    btn_Eat.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Visibility is applied in layers. The type code first picks a base set, then config type
        /// 100 hides every action, then level 10 or more hides eat. Any other type code keeps the
        /// states left by Init and HandleAfterOpenView. If no button is left, the right column is
        /// hidden and the close button moves from x 260 to x 116.
        /// </summary>
        private void SetButton()
        {
            right.SetActive(true);
            btnClose.transform.localPosition = new Vector3(260, 150, 0);
            if (type == 150)
            {
                btnClose.transform.localPosition = new Vector3(260, 150, 0);
                btn_Inset.SetActive(false);
                btn_Outset.SetActive(true);
                btn_Eat.SetActive(true);
            }
            else if (type == 151)
            {
                btnClose.transform.localPosition = new Vector3(260, 150, 0);
                btn_Inset.SetActive(true);
                IntType = 1;
                btn_Inset.label.text = LanguageManager.GetWord("SoulTipsView_400");
                btn_Outset.SetActive(false);
                btn_Eat.SetActive(true);
            }
            else if (type == 154)
            {
                btnClose.transform.localPosition = new Vector3(260, 150, 0);
                btn_Eat.SetActive(true);
                btn_Inset.SetActive(false);
                btn_Outset.SetActive(false);
                btn_combine.SetActive(false);
            }
            if (sysSoul.type == 100)
            {
                btn_Eat.SetActive(false);
                btn_combine.SetActive(false);
                btn_Inset.SetActive(false);
                btn_Outset.SetActive(false);
            }
            if (pSoul.lvl >= 10)
            {
                btn_Eat.SetActive(false);
            }
            if (!btn_Eat.gameObject.activeSelf && !btn_Inset.gameObject.activeSelf && !btn_Outset.gameObject.activeSelf && !btn_combine.gameObject.activeSelf)
            {
                this.right.SetActive(false);
                btnClose.transform.localPosition = new Vector3(116, 150, 0);
            }
        }
        //点击吞噬
        private void OnEatClick(GameObject go)
        {
            // Both branches give MainObj to SoulMode, open SoulEatView with this soul, call
            // AutoStopSoulHuntView(false) on a visible SoulHuntView, and close the tip.
            if (type != 150)
            {
                Singleton<SoulMode>.Instance.obj = MainObj;
                Singleton<SoulEatView>.Instance.OpenTheView(pSoul);
                if (Singleton<SoulHuntView>.Instance.IsOpened && Singleton<SoulHuntView>.Instance.gameObject.activeSelf)
                {
                    Singleton<SoulHuntView>.Instance.AutoStopSoulHuntView(false);
                }
                CloseView();
            }
            else
            {
                Singleton<SoulMode>.Instance.obj = MainObj;
                Singleton<SoulEatView>.Instance.OpenTheView(pSoul);
                if (Singleton<SoulHuntView>.Instance.IsOpened && Singleton<SoulHuntView>.Instance.gameObject.activeSelf)
                {
                    Singleton<SoulHuntView>.Instance.AutoStopSoulHuntView(false);
                }
                CloseView();
            }
        }
        //点击镶嵌
        private void OnInSetClick(GameObject go)
        {
            if (IntType == 1)//镶嵌的是装备栏
            {
                if (MainObj == null || MainObj.repos == SoulRepos.locked || MainObj.data == null)
                {
                    return;
                }
                // The soul goes to the first equip slot with a non-zero pos and null data, through
                // request3 with mode 1, and then the tip closes. An entry with pos 0 shows the
                // SoulTipsView_600 message and the loop continues, so a later empty slot can still
                // receive the soul. If no slot is free, the tip stays open.
                foreach (var soulObj in Singleton<SoulMode>.Instance.m_EquipSoulList)//装备栏镶嵌的时候
                {
                    if (soulObj.m_SoulItem.pos != 0)
                    {
                        if (soulObj.m_SoulItem.data == null)
                        {
                            Singleton<SoulControl>.Instance.request3(MainObj.GetRepos(), pSoul.id, soulObj.m_SoulItem.GetRepos(), (byte)soulObj.m_SoulItem.pos, 1);
                            CloseView();
                            return;
                        }
                        continue;
                    }
                    else
                    {
                        string contect = LanguageManager.GetWord("SoulTipsView_600");
                        MessageManager.Show(contect, MessageManager.ShowType.NORMAL, 0, null, null);
                    }
                }
            }
            else if (IntType == 2)//镶嵌的是吞灵台
            {

                // Below 18 queued souls the soul is added; at 18 or more the click does nothing
                // and the tip stays open.
                if (Singleton<SoulEatView>.Instance.EatSoulList.Count < 18)//吞噬位置没满可以点镶嵌按钮的时候
                {
                    Singleton<SoulEatView>.Instance.OneAddSoul(pSoul);
                    CloseView();
                }
                else
                {
                    return;
                }
            }
        }
        //点击脱离
        private void OnOutSetClick(GameObject go)
        {
            if (MainObj == null || MainObj.repos == SoulRepos.locked || MainObj.data == null)
            {
                return;
            }

            // Only the first bag entry is used: its repository and pos become the request3 target
            // with mode 2, the bag grid is repositioned, and the tip closes. An empty bag list
            // leaves the tip open.
            foreach (var soulObj in Singleton<SoulMode>.Instance.m_BagSoulList)//背包栏脱离的时候
            {
                Singleton<SoulControl>.Instance.request3(MainObj.GetRepos(), pSoul.id, soulObj.m_SoulItem.GetRepos(), (byte)soulObj.m_SoulItem.pos, 2);
                Singleton<SoulView>.Instance.m_bagGrid.Reposition();
                CloseView();
                return;
            }
        }
        //转换属性
        private string GetAttrStr(Dictionary<PropertyConst, int> dic)
        {
            // Joins one formatted line per attribute with newlines and no trailing break; an empty
            // dictionary gives an empty string.
            string attrText = string.Empty;
            foreach (var cur in dic)
            {
                if (!string.IsNullOrEmpty(attrText)) attrText += "\n";
                attrText += VoUtils.RoleAttrFormat(cur.Key, (uint)cur.Value, false, true);
            }
            return attrText;
        }
        #endregion
        #region public methods
        /// <summary>
        /// Loads SysSoul by soulId. If Mine has no SoulItem, MainObj is null, and the inset and
        /// outset guards then return without acting.
        /// </summary>
        public void openView(GameObject Mine, PCustomDataType.PSoul data, PopupRule rule, byte repos,byte SysType, float clickX = 0, float clickY = 0)
        {
            pSoul = data;
            sysSoul = BaseDataMgr.instance.GetDataById<SysSoul>(pSoul.soulId);
            b_repos = repos;
            type = SysType;                      
            MainObj = Mine.GetComponent<SoulItem>();
            popupRule = rule;
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }
        public override float GetPanelWidth()
        {
            // The background sprite's size serves as the panel size for positioning.
            return tipsbg.width;
        }
        public override float GetPanelHeight()
        {
            return tipsbg.height;
        }
        public void OnClickCombine(GameObject o)
        {
            // FindSoulCombine supplies the partner soul; without one a message shows and no
            // request is sent. Both names in the prompt use this soul's SysSoul for color and name
            // lookup.
            PCustomDataType.PSoul data2 = Singleton<SoulMode>.Instance.FindSoulCombine(pSoul);
            if (data2 == null)
            {
                MessageManager.Show(LanguageManager.GetWord("SoulTipsView_700"), MessageManager.ShowType.NORMAL, 0, null, null);
                return;
            }
            string contect = string.Format(LanguageManager.GetWord("SoulTipsView_800"), ColorUtils.GetEquipColor((int)sysSoul.color, SoulMode.GetSoulName(pSoul, sysSoul) + "Lv." + pSoul.lvl), ColorUtils.GetEquipColor((int)sysSoul.color, SoulMode.GetSoulName(data2, sysSoul) + "Lv." + data2.lvl));

            // The confirm checkbox is reset to unchecked before the SoulCombine alert shows.
            ConfirmView2.defultCkbValue = false;
            ConfirmMgr.Instance.ShowOkCancelAlert2(contect, "SoulCombine", delegate
            {
                // On confirm, request14 sends the stored repository, this soul's id, 0 and the
                // partner's id.
                Singleton<SoulControl>.Instance.request14(b_repos, pSoul.id, 0, data2.id);
                Singleton<SoulTipsView>.Instance.CloseView();
            });
        }
        #endregion
    }
}
