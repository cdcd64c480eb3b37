/*
 * Fills one boss card row in the boss handbook UI from the SysBossCard config and the player's
 * handbook data. The row shows current and next level, attribute text and a fragment count, plus
 * either an upgrade button or a button that leads to where fragments are obtained. UpdateView
 * calls Init first, so it can run on a fresh object. It also stores the card in vo and sets
 * isMeet, which the two click handlers read later. Upgrade goes to BossBookMode.request87_2. The
 * other button closes BossBookView and either walks the player somewhere or opens a UI by guide
 * id.
 */
using System.Collections.Generic;
using UnityEngine;
using com.elrinia.bases.display.controler;
using com.game.data;
using com.game.module.test;
using PCustomDataType;
using com.game.manager;
using com.game.vo;
using Proto;
using com.game.Public.Message;
using com.game.utils;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using com.game.autoroad;
using com.net.interfaces;


namespace Assets.Scripts.com.game.module.BossBook
{
    public class BossBookDetailItem : MonoBehaviour
    {
        private UILabel name;
        private UILabel curLv;
        private UILabel nextLv;
        private UILabel curAttr;
        private UILabel nextAttr;
        private UILabel itemCount;
        private UILabel maxLvTip;

        private GameObject itemCountGo;
        private GameObject curAttrGo;
        private GameObject nextAttrGo;
        private GameObject curLvLabelGo;
        private GameObject nextLvLabelGo;

        private UISprite icon;
        private Button btn;
        private Button btn_up;

        private SysBossCard vo;
        private UISprite hhhd;

        private bool isInited;
        private bool isMeet;
        private UISprite effect_background;


        private static MoveEndCallback caw;

        public BossBookDetailItem() 
        {
        }

        public void Init()
        {
            // Keeps repeated UpdateView calls from searching the children again and rebinding the
            // click handlers.
            if (isInited)
                return;
            isInited = true;
            name = NGUITools.FindInChild<UILabel>(this.gameObject, "name");
            curLv = NGUITools.FindInChild<UILabel>(this.gameObject, "curLvLabel/value");
            nextLv = NGUITools.FindInChild<UILabel>(this.gameObject, "nextLvLabel/value");
            curAttr = NGUITools.FindInChild<UILabel>(this.gameObject, "curLvAttr/value");
            nextAttr = NGUITools.FindInChild<UILabel>(this.gameObject, "nextLvAttr/value");

            curLvLabelGo = NGUITools.FindChild(this.gameObject, "curLvLabel");
            nextLvLabelGo = NGUITools.FindChild(this.gameObject, "nextLvLabel");
            curAttrGo = NGUITools.FindChild(this.gameObject, "curLvAttr");
            nextAttrGo = NGUITools.FindChild(this.gameObject, "nextLvAttr");

            maxLvTip = NGUITools.FindInChild<UILabel>(this.gameObject, "maxLv");
            itemCount = NGUITools.FindInChild<UILabel>(this.gameObject, "count/value");
            itemCountGo = NGUITools.FindChild(this.gameObject, "count");
            hhhd = NGUITools.FindInChild<UISprite>(this.gameObject, "hhhd");
            icon = NGUITools.FindInChild<UISprite>(this.gameObject, "head/icon");
            // The atlas is set once here, so each later icon.spriteName taken from vo.icon is
            // looked up in this atlas.
            icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
            btn = NGUITools.FindInChild<Button>(this.gameObject, "btn_get");
            btn_up = NGUITools.FindInChild<Button>(this.gameObject, "btn_up");
            effect_background = NGUITools.FindInChild<UISprite>(this.gameObject, "head/effect_background");
            btn_up.onClick = OnBtnUpClick;
            btn.onClick = OnBtnClick;
        }

        /// <summary>
        /// 前往获取
        /// </summary>
        private void OnBtnClick(GameObject go)
        {
            Singleton<BossBookView>.Instance.CloseView();
            if (vo.type == 1)//类型byte ,1表示需要走路  2表示界面
            {
                // The first guild entry is read as three path values, so it needs at least three
                // elements when type is 1. On arrival the controller's half AI is switched on.
                AutoRoad.intance.moveTo(new RunPathVo(vo.guild[0][0], vo.guild[0][1], vo.guild[0][2]), delegate(BaseControler o)
                {
                    o.AiController.SetHalfAi(true);
                }, false);             
            }
            else
            {
                // Any type other than 1 takes the first value of the first guild entry, cast to
                // int, as the UI guide id.
                UIGuideConst.openByUIGuideID2((int)vo.guild[0][0]);
            }
        }

        /// <summary>
        /// 发送升级
        /// </summary>
        private void OnBtnUpClick(GameObject go)
        {
            // isMeet comes from the last UpdateView; when it is false the click sends nothing.
            if(isMeet)
            {
                Singleton<BossBookMode>.Instance.request87_2(vo.id);
            }
        }
  
        public void UpdateView(uint bossId, List<PBossHandbook> info)
        {
            Init();
            // The local vo hides the field and is copied into it, so the click handlers act on the
            // card shown most recently.
            SysBossCard vo = BaseDataMgr.instance.GetDataById<SysBossCard>(bossId);
            this.vo = vo;
            int maxLv = Singleton<BossBookMode>.Instance.GetMaxLevel(vo);
            name.text = ColorUtils.GetEquipColor((int)vo.color, vo.name);
            uint myLv = Singleton<BossBookMode>.Instance.GetBookLvlById(bossId);
            string spriteName = string.Empty;
            // Color 5 gets its own frame; every other color, including 2, uses frame_item_B1.
            if(vo.color == 2)
                spriteName = "frame_item_B1";
            else if(vo.color == 5)
                spriteName = "frame_item_O1";
            else
                spriteName = "frame_item_B1";
            effect_background.spriteName = spriteName;
            curLv.text = myLv.ToString();
            // At or above the max level from GetMaxLevel, the row hides next-level text, the count
            // and both buttons, and shows the max-level tip.
            bool isModLv = myLv >= maxLv;
            NGUITools.SetActive(maxLvTip, isModLv);
            curAttr.text = Singleton<BossBookMode>.Instance.GetAttrProStr(vo.att, myLv, "  ", "[5e4641]{0}[-]", "[FFFFFF]{0}[-]");
            itemCountGo.SetActive(!isModLv);
            NGUITools.SetActive(hhhd, Singleton<BossBookMode>.Instance.IsFullToUp(bossId));
            

            nextAttrGo.SetActive(!isModLv);
            nextLvLabelGo.SetActive(!isModLv);
            // Both current-level widgets move from y 106.8 to y 91 when the next-level rows are
            // hidden.
            curAttrGo.transform.localPosition = new Vector3(188, isModLv ? 91 : 106.8f, 0);
            curLvLabelGo.transform.localPosition = new Vector3(110, isModLv ? 91 : 106.8f, 0);
            if (!isModLv)
            {
                nextLv.text = (myLv + 1).ToString();
                nextAttr.text = Singleton<BossBookMode>.Instance.GetAttrProStr(vo.att, myLv + 1, "  ", "[5e4641]{0}[-]", "[FFFFFF]{0}[-]");

                int ownNum = 0;
                // Every entry is scanned; with duplicate ids the last one wins, and a boss with no
                // entry counts as 0 owned.
                foreach (var book in info)
                {
                    if (book.id == bossId)
                    {
                        ownNum = (int)book.num;
                    }
                }

                // The requirement is indexed by current level, so going from level 0 to 1 reads
                // number[0]; number must have an entry at index myLv.
                uint needNum = vo.number[myLv];
                SysBossCard bossVo = BaseDataMgr.instance.GetDataById<SysBossCard>(bossId);
                uint needGoodsId = bossVo.fragment;
                // Shown owned = handbook num + fragments in bag; e.g. 3 recorded plus 2 in bag
                // with need 10 shows "5/10".
                itemCount.text = string.Format("{0}/{1}", ownNum +
                    Singleton<GoodsMode>.Instance.getGoodsCountInBag(needGoodsId), needNum);

                // The button choice depends only on having at least one fragment in the bag, not
                // on reaching needNum, so "1/10" still shows the upgrade button.
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(needGoodsId) > 0)
                {
                    isMeet = true;
                    btn.SetActive(false);
                    btn_up.SetActive(true);
                }
                else
                {
                    isMeet = false;
                    btn.SetActive(true);
                    btn_up.SetActive(false);
                }
            }
            else
            {
                btn.SetActive(false);
                btn_up.SetActive(false);
            }
            icon.spriteName = vo.icon.ToString();
        }
    }
}
