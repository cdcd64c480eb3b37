/*
 * Builds and fills one row of the guard teammate picker from a prefab instance. Init wires the
 * child widgets and four pet slots once, and after that SetItemInfo can be called again and again
 * to show a teammate, or to hide the row when given null. The row's buttons report back to
 * GuardSelectView: one chooses the shown teammate, one opens that player's info view, and one
 * moves the single highlight to this row. How a row looks depends on which teammate the view has
 * already chosen for its slot, which the row reads through CheckFighting.
 */
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using UnityEngine;

namespace Com.Game.Module.GuardShengZong
{
    public class GuardSelectItem
    {
        /// <summary>
        /// Public so GuardSelectView can look up this row's "neikuang3/hl" highlight sprite.
        /// </summary>
        public GameObject itemObejct;

        /// <summary>
        /// Holds the last value passed to SetItemInfo, and is null while the row is hidden, which
        /// HeadOnClick checks for.
        /// </summary>
        private PCustomDataType.PDefendTeammate itemInfo;
        private UILabel labLevel; //等级
        private UILabel labName; //名称
        private UILabel labFight; //战力
        private Button btnFight; //出战按键
        private UISprite headIcon; //头像
        private Button headButton;
        private UISprite yesSprite; //准备好了
        private UISprite graySprite; //灰色背景
        private UISprite vipSprite; //VIP图片
        private UILabel summonedLabel;
        private UILabel summoningLabel;
        /// <summary>
        /// initView fills this with exactly four containers, frame/item1 to frame/item4 in that
        /// order, and SetItemInfo maps trumpList entries to them by index.
        /// </summary>
        private System.Collections.Generic.List<TrumpContainer> trumpObjs; //战宠Obj
        private UISprite chuzhanBg;
        private GameObject vipGo;
        private UILabel vipLv;
        private Button dibanBtn;

        /// <summary>
        /// 初始化战宠预制对象
        /// </summary>
        public void Init(GameObject obj)
        {
            itemObejct = obj;
            // Must run before SetItemInfo, since initView resolves every widget field.
            initView();
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        void initView()
        {
            labLevel = itemObejct.FindInChild<UILabel>("juese/lv");
            labName = itemObejct.FindInChild<UILabel>("juese/name");
            labFight = itemObejct.FindInChild<UILabel>("juese/zhanli");
            btnFight = itemObejct.FindInChild<Button>("btn_fight");
            headIcon = itemObejct.FindInChild<UISprite>("juese/touxiang");
            headButton = itemObejct.FindInChild<Button>("juese/touxiang");
            vipSprite = itemObejct.FindInChild<UISprite>("juese/vip");
            // The atlas is fixed here so that the head sprite names set in SetItemInfo are looked
            // up in the CommonIcon atlas.
            headIcon.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
            yesSprite = itemObejct.FindInChild<UISprite>("yes2");
            graySprite = itemObejct.FindInChild<UISprite>("gray");
            summonedLabel = itemObejct.FindInChild<UILabel>("summoned");
            summoningLabel = itemObejct.FindInChild<UILabel>("summoning");
            chuzhanBg = itemObejct.FindInChild<UISprite>("chuzhanBg");
            // These two lookups start from the parent of chuzhanBg, not from itemObejct, so the
            // badge path is relative to that parent.
            vipLv = NGUITools.FindChild(chuzhanBg.parent.gameObject, "juese/btn_vip/Label").GetComponent<UILabel>();
            vipGo = NGUITools.FindChild(chuzhanBg.parent.gameObject, "juese/btn_vip");
            dibanBtn = itemObejct.FindInChild<Button>("neikuang3");
            dibanBtn.onClick = dibanBtnOnClick;
            // The badge starts hidden, and SetItemInfo shows it only for a teammate whose vip is
            // above zero.
            vipGo.SetActive(false);

            trumpObjs = new System.Collections.Generic.List<TrumpContainer>();
            for (int i = 1; i <= 4; i++)
            {
                // Slot names are one-based: i runs from 1 to 4, giving item1 to item4.
                GameObject trumpObj = NGUITools.FindChild(itemObejct, "frame/item" + i);
                // AddMissingComponent reuses a TrumpContainer that is already on the slot, so
                // calling Init again on the same object does not stack components.
                TrumpContainer pTrum_Container = NGUITools.AddMissingComponent<TrumpContainer>(trumpObj)
                    .initContainer();
                pTrum_Container.FindInChild<UISprite>("icon").depth = 33;
                pTrum_Container.FindInChild<UISprite>("icon").SetDimensions(80, 80);
                pTrum_Container.FindInChild<UISprite>("effect_background").SetDimensions(62, 62);
                pTrum_Container.FindInChild<UISprite>("effect_background").depth = 30;
                // The effect background is set to 62x62 under the 80x80 icon at a lower depth (30
                // against 33) and turned 45 degrees about Z.
                pTrum_Container.FindInChild<UISprite>("effect_background").transform.localEulerAngles =
                    new Vector3(0, 0, 45);
                // Each slot stays empty until SetItemInfo gives it pet data.
                pTrum_Container.setTrumpVO(null);
                trumpObjs.Add(pTrum_Container);
            }

            btnFight.onClick = FightOnClick;
            headButton.onClick = HeadOnClick;
        }


        /// <summary>
        /// 设置VIP等级详情及背景
        /// </summary>
        private void UpdateVipSpriteByVIPLevel()
        {
            //VIP背景
            NGUITools.FindChild(vipGo.gameObject, "background").GetComponent<UISprite>().spriteName =
                "VIP_background" + (itemInfo.vip / 5 + 1);
            //VIP高光图片
            NGUITools.FindChild(vipGo.gameObject, "hightlight").GetComponent<UISprite>().spriteName =
                "VIP_hightlight" + (itemInfo.vip / 5 + 1);
        }

        /// <summary>
        /// 设置信息
        /// </summary>
        /// <param name="info">信息</param>
        public void SetItemInfo(PCustomDataType.PDefendTeammate info)
        {
            itemInfo = info;
            // A null info hides the whole row and leaves its widgets as they were; GuardSelectView
            // relies on this for surplus rows and when it closes.
            if (itemInfo == null)
            {
                itemObejct.SetActive(false);
                return;
            }
            itemObejct.SetActive(true);

            // Three states exclude each other. If this teammate is the one already chosen for the
            // view's current slot, the ready mark shows; otherwise flag 1 shows the summoned label
            // on the gray background; any other flag shows the fight button. The summoning label
            // is hidden in all three.
            if (GuardSelectView.Instance.CheckFighting(info.roleId))
            {
                NGUITools.SetActive(summonedLabel,false);
                NGUITools.SetActive(summoningLabel, false);
                NGUITools.SetActive(yesSprite, true);
                btnFight.gameObject.SetActive(false);
                chuzhanBg.gameObject.SetActive(true);
                NGUITools.SetActive(graySprite, false);
            }
            else if (info.flag == 1)
            {
                NGUITools.SetActive(summonedLabel,true);
                NGUITools.SetActive(summoningLabel, false);
                NGUITools.SetActive(yesSprite, false);
                btnFight.gameObject.SetActive(false);
                chuzhanBg.gameObject.SetActive(true);
                NGUITools.SetActive(graySprite, true);
            }
            else
            {
                NGUITools.SetActive(summonedLabel,false);
                NGUITools.SetActive(summoningLabel, false);
                NGUITools.SetActive(yesSprite, false);
                btnFight.gameObject.SetActive(true);
                chuzhanBg.gameObject.SetActive(false);
                NGUITools.SetActive(graySprite, false);
            }

            if (itemInfo.vip > 0)
            {
                vipGo.SetActive(true);
                // Integer division picks one sprite pair per five VIP levels: vip 4 gives 4/5+1 =
                // 1 (VIP_background1), vip 7 gives 2 and vip 10 gives 3.
                UpdateVipSpriteByVIPLevel();
                vipLv.text = itemInfo.vip.ToString();
                // The name moves right (x 46 instead of -15) to make room for the badge.
                labName.transform.localPosition = new Vector3(46, 20, 0);
            }
            else
            {
                vipGo.SetActive(false);
                labName.transform.localPosition = new Vector3(-15, 20, 0);
            }
            // In TW_CHECK mode the badge stays hidden even for a VIP teammate, which overrides the
            // branch above, while the name keeps its shifted position.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                vipGo.SetActive(false);
            }
            labLevel.text = Singleton<com.game.module.RoleReborn.RoleRebornMode>.Instance.GetRebornAndLv(itemInfo.level);
            labName.text = itemInfo.name;
            labFight.text = itemInfo.fightPoint + "";
            headIcon.spriteName = Singleton<Role.RoleMode>.Instance.GetPlayerHeadSpriteName(itemInfo.job);
       
            // All four slots are cleared first, so pets from the teammate shown before do not
            // linger when this one has fewer.
            for (int i = 0; i < trumpObjs.Count; i++)
            {
                trumpObjs[i].setTrumpVO(null, true);
                trumpObjs[i].setTipsData(null);
            }


            System.Collections.Generic.List<PCustomDataType.PTrumpSetSnapshot> list = info.trumpList;
            // Only the first four trumpList entries are shown. With two entries, slots 0 and 1 are
            // filled and slots 2 and 3 stay empty.
            for (int i = 0; i < trumpObjs.Count; i++)
            {
                if (list.Count > i)
                {
                    PCustomDataType.PTrumpSetSnapshot tmpInfo = list[i];
                    int index = i;
                    TrumpContainer container = trumpObjs[index];
                    PCustomDataType.PTrumpSnapshot snapshot = tmpInfo.petSnapshot;
                    container.setTrumpVO(Trump.TrumpLogic.CreateTrumpVo(snapshot), true);
                    // The tips get the whole set snapshot, while the slot's picture uses a VO
                    // built only from its petSnapshot.
                    container.setTipsData(tmpInfo);
                }
            }
            // After filling, the first slot always has its lv, stars and five children hidden,
            // whatever pet it holds.
            NGUITools.FindChild(trumpObjs[0].gameObject, "lv").SetActive(false);
            NGUITools.FindChild(trumpObjs[0].gameObject, "stars").SetActive(false);
            NGUITools.FindChild(trumpObjs[0].gameObject, "five").SetActive(false);
        }
        /// <summary>
        /// 地板按钮
        /// </summary>
        /// <param name="go">Go.</param>
        void dibanBtnOnClick(GameObject go)
        {
            // Every row's highlight is turned off and then this row's own "hl" is turned on, so at
            // most one row is highlighted. ItemList holds the highlights the view rebuilds on each
            // refresh.
            for (int i = 0; i < Singleton<GuardSelectView>.Instance.ItemList.Count; i++)
            {
                NGUITools.SetActive(Singleton<GuardSelectView>.Instance.ItemList[i], false);
            }
            dibanBtn.FindChild("hl").gameObject.SetActive(true);
        }

        /// <summary>
        /// 出战
        /// </summary>
        /// <param name="go">Go.</param>
        void FightOnClick(GameObject go)
        {
            // SelectRole closes the view and broadcasts the chosen teammate together with the slot
            // index, so this row needs no update afterwards.
            GuardSelectView.Instance.SelectRole(itemInfo);
        }

        /// <summary>
        ///打开其他玩家信息
        /// </summary>
        /// <param name="go">Go.</param>
        void HeadOnClick(GameObject go)
        {
            // The check matters because a row can be hidden with null info while its button still
            // exists.
            if (itemInfo != null)
            {
                OtherInfoView.Instance.OpenView(itemInfo.roleId);
            }
        }
    }
}
