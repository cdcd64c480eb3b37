/*
 * Shows one adventure opponent in a popup and lets the player challenge the opponent or sweep
 * stages. Init must run first: it caches the child widgets, wires the buttons, builds a single
 * trump slot and assigns the "CommonIcon" atlas. Setting PAdventureInfo fills the name, guild,
 * head and trump icon, and puts CurIndex in the title, so CurIndex should be set before it.
 * HandleAfterOpenView loads price record 4772 into priceVo, and both sweep handlers use it to work
 * out how many of item 100238 are needed; when the bag is short, the sweep waits for an auto-buy
 * callback.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using Com.Game.Module.Arena;
using Com.Game.Module.Trump;
using com.game.module.RoleReborn;
using com.game.consts;
using com.game.Public.Message;
using com.game.Public.UICommon;
using com.game.data;
using com.game.manager;
using com.game.module.test;

namespace Com.Game.Module.Adventure
{
    public class AdventureInfoView : BaseView<AdventureInfoView>
    {
        public Button _btn_ks;
        public Button _btn_sdall;
        public Button _btn_sdnow;

        /// <summary>
        /// Sweep group, shown or hidden together with the challenge button according to the
        /// opponent's status.
        /// </summary>
        private GameObject _goSweep;

        private UISprite _head;
        private UISprite _icon1;
        private UISprite _icon2;

        private UILabel _guildName;
        private UILabel _name;
        private UILabel _num1;
        private UILabel _num2;

        private PCustomDataType.PAdventureInfo _PAdventureInfo;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public PCustomDataType.PAdventureInfo PAdventureInfo
        {
            get
            {
                return _PAdventureInfo;
            }
            set
            {
                _PAdventureInfo = value;
                // An empty name is replaced by a generated challenger name based on sex, and the
                // result is written back into the stored info object.
                if (string.IsNullOrEmpty(_PAdventureInfo.name))
                {
                    _PAdventureInfo.name = ArenaMode.GetChallengerName(_PAdventureInfo.sex, 0, string.Empty);
                }
                // The title is the reborn/level prefix plus the name, followed by green progress
                // text; for example, CurIndex 3 gives "  (3/15)".
                _name.text = ColorConst.Color1Text(Singleton<RoleRebornMode>.Instance.GetRebornAndLv(_PAdventureInfo.level) + _PAdventureInfo.name) + ColorConst.GreenText("  (" + CurIndex + "/15)");
                _guildName.text = LanguageManager.GetWord("AdventureInfoView_100") + (string.IsNullOrEmpty(_PAdventureInfo.guildName) ? LanguageManager.GetWord("AdventureInfoView_200") : _PAdventureInfo.guildName);
                // Status 2 shows the challenge button and the sweep group, and status 3 hides
                // both; any other status leaves their visibility as it was.
                if (_PAdventureInfo.status == 2)
                {
                    _btn_ks.gameObject.SetActive(true);
                    _goSweep.SetActive(true);
                }
                else if (_PAdventureInfo.status == 3)
                {
                    _btn_ks.gameObject.SetActive(false);
                    _goSweep.SetActive(false);
                }
                _head.spriteName = _PAdventureInfo.job + "1";
                // All slots are hidden first, so slots filled for a previous opponent do not stay
                // visible when the new one has fewer trumps.
                foreach (GameObject trumpSlot in DefTrumpObjs)
                {
                    trumpSlot.SetActive(false);
                }
                List<PCustomDataType.PTrumpSetSnapshot> trumps = _PAdventureInfo.trumps;
                if (trumps != null && trumps.Count > 0)
                {
                    // Only as many trumps as there are slots are shown, and extra ones are
                    // ignored; Init creates one slot, so only trumps[0] is displayed.
                    for (int i = 0; i < DefTrumpObjs.Count; i++)
                    {
                        if (trumps.Count > i)
                        {
                            DefTrumpObjs[i].SetActive(true);
                            PCustomDataType.PTrumpSnapshot petSnapshot = trumps[i].petSnapshot;
                            GameObject go = DefTrumpObjs[i];
                            UISprite icon = NGUITools.FindInChild<UISprite>(go, "icon");
                            UILabel lv = NGUITools.FindInChild<UILabel>(go, "lv");
                            UISprite effect_background = NGUITools.FindInChild<UISprite>(go, "effect_background");
                            effect_background.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                            lv.text = "LV." + petSnapshot.level;
                            // The trump's icon id picks both the atlas and the sprite name, while
                            // its title picks the frame and border colour.
                            SysTrumpVo itemVo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(petSnapshot.trumpId);
                            icon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId((uint)itemVo.icon);
                            effect_background.spriteName = UIUtils.getItemFrameNameByColor(itemVo.title) + "1";
                            icon.spriteName = itemVo.icon.ToString();
                            NGUITools.FindInChild<UISprite>(go, "pzk").spriteName = TrumpLogic.GetTrumpColorBorder(itemVo.title);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 当前是多少关
        /// </summary>
        int curIndex;
        public int CurIndex
        {
            get
            {
                return curIndex;
            }
            set
            {
                curIndex = value;
            }
        }

        public void Init()
        {
            _goSweep = FindChild("sweep");
            _name = this.FindInChild<UILabel>("name");
            _guildName = this.FindInChild<UILabel>("gonghui");
            _head = this.FindInChild<UISprite>("head");
            _icon1 = this.FindInChild<UISprite>("sweep/num1/icon");
            _icon2 = this.FindInChild<UISprite>("sweep/num2/icon");
            _num1 = this.FindInChild<UILabel>("sweep/num1");
            _num2 = this.FindInChild<UILabel>("sweep/num2");
            _btn_ks = this.FindInChild<Button>("btn_ks");
            _btn_ks.onClick = OpenFire;

            _btn_sdall = this.FindInChild<Button>("sweep/btn_sdall");
            _btn_sdall.onClick = OpenSDAll;

            _btn_sdnow = this.FindInChild<Button>("sweep/btn_sdnow");
            _btn_sdnow.onClick = OpenSDNow;

            this.FindInChild<Button>("btn_close").onClick = delegate (GameObject obj)
            {
                CloseView();
            };
            // The property setter iterates this list, so assigning PAdventureInfo before Init hits
            // a null list and null labels.
            DefTrumpObjs = new List<GameObject>();
            DefTrumpObjs.Add(FindChild("group1/1"));
            // Called directly with an atlas fetched here, so the head and both sweep icons share
            // the same atlas.
            LoadPropIconAtlasCallBack(Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon"));
        }
        List<GameObject> DefTrumpObjs;

        protected override void HandleAfterOpenView()
        {
            // Both sweep buttons are enabled or disabled together from the same CanMopUp flag.
            _btn_sdall.isEnabled = Singleton<AdventureMode>.Instance.CanMopUp;
            _btn_sdnow.isEnabled = Singleton<AdventureMode>.Instance.CanMopUp;
            priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4772);
            // The all-stages cost is the unit price times (16 - CurIndex); for example, a price of
            // 5 with CurIndex 13 gives 5 × 3 = 15, and the single-stage label shows 5.
            _num1.text = (priceVo.diam[0] * (16 - CurIndex)).ToString();
            _num2.text = priceVo.diam[0].ToString();
        }

        public override void Destroy()
        {

            base.Destroy();
            _name = null;
            _guildName = null;
            _head = null;

            _btn_ks = null;
        }

        /// <summary>
        /// Null until HandleAfterOpenView runs; OpenSDAll and OpenSDNow read it without a check.
        /// </summary>
        SysPriceVo priceVo;


        private void LoadPropIconAtlasCallBack(UIAtlas atlas)
        {
            _head.atlas = atlas;
            _icon1.atlas = atlas;
            // Sprite "100238" matches the item id that Sweep counts in the bag; _icon2 gets the
            // atlas but no sprite name here.
            _icon1.spriteName = "100238";
            _icon2.atlas = atlas;
        }

        private void OpenFire(GameObject obj)
        {
            // Nothing is sent if no opponent info has been assigned.
            if (_PAdventureInfo == null)
                return;
            // The request is sent and the view closed before the state is read; the message
            // appears only while AdventureView is open, with different text for states 2 and 1 and
            // none for any other state.
            Singleton<AdventureMode>.Instance.ApplyAdventureDo((int)_PAdventureInfo.adventureId);
            CloseView();
            if (Singleton<AdventureView>.Instance.IsOpened)
            {
                if (Singleton<AdventureMode>.Instance.AdventureState == 2)
                {
                    MessageManager.Show(LanguageManager.GetWord("AdventureInfoView_300"));
                }
                else if (Singleton<AdventureMode>.Instance.AdventureState == 1)
                {
                    MessageManager.Show(LanguageManager.GetWord("AdventureInfoView_400"));
                }
            }
        }

        private void OpenSDAll(GameObject obj)
        {
            // Sweep type 1 uses the same total as the _num1 label.
            Sweep(1, (uint)(priceVo.diam[0] * (16 - CurIndex)));
        }

        private void OpenSDNow(GameObject obj)
        {
            // Sweep type 0 costs one unit price.
            Sweep(0, priceVo.diam[0]);
        }

        private void Sweep(byte type, uint needNum)
        {
            // On a shortfall the missing amount is offered for purchase, and the callback runs the
            // sweep afterwards; for example, needing 15 with 4 in the bag asks to buy 11. The
            // return stops the sweep from also running immediately.
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238, -1) < needNum)
            {
                Singleton<com.game.module.Mall.MallMode>.Instance.ShowAutoBuyViewSangDang(100238, "sangdang" + 100238, true, delegate ()
                {
                    Singleton<AdventureMode>.Instance.Sweep(type);
                }, null, (uint)(needNum - Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238, -1)));
                return;
            }

            // There are enough items, so the sweep request is sent at once.
            Singleton<AdventureMode>.Instance.Sweep(type);
        }
    }
}
