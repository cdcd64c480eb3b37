/*
 * A battle HUD button for one fixed consumable item that shows the bag count, uses the item on a
 * tap and opens EatView on a long press. Press and click are told apart by time: OnEatPress stamps
 * the press time, Update turns a hold longer than DownTime into a long press, and OnUseMp drops
 * the click that follows a long press. Update also draws the item's eating cooldown from SkillMode
 * every frame. Model updates drive the bag count and the showing and hiding of a guide hint, which
 * stays off for good once SkillMode sends its close code.
 */
namespace com.game.module.battle.view{
    using Com.Game.Module.Role;
    using com.game.data;
    using com.game.manager;
    using com.game.module.ContendBoss;
    using com.game.module.effect;
    using com.game.module.main;
    using com.game.module.map;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.vo;
    using PCustomDataType;
	using UnityEngine;

    public class BattleMpBottle : SimpleView
    {
        /// <summary>
        /// Seconds of holding, measured with Time.time, before a press counts as long.
        /// </summary>
        private const float DownTime = 0.5f;
        private UnityEngine.GameObject CD_Go;
        private int cdTime;
        private UILabel lab_cd;
        private UISprite cd_shade;
        private UISprite icon;
        private Button mpItem;
        private UILabel itemNum;
        public UnityEngine.GameObject MpGuide;
        private SysItemVo mpItemVo;
        /// <summary>
        /// Set once the guide is closed through SkillMode's close code; after that
        /// SetMedcineGuideOpen has no effect.
        /// </summary>
        private bool isCloseGuide;
        private int GetTime;
        /// <summary>
        /// float.MaxValue means no press is being timed, because Time.time minus it is never above
        /// DownTime.
        /// </summary>
        private float f_ButtDownTime;
        private bool b_longDown;
        private uint i_mapID;
        /// <summary>
        /// Whether the current map allows use, read from the map's is_blood field. It is refreshed
        /// only in OnEatPress, so UseSunMedicine and Update see the value from the last press.
        /// </summary>
        private bool is_Blood;

        protected override void Init()
        {
            this.CD_Go = base.FindChild("CD");
            this.CD_Go.SetActive(false);
            this.cd_shade = NGUITools.FindInChild<UISprite>(this.CD_Go, "CD_shade");
            this.MpGuide = base.FindChild("Guide");
            this.MpGuide.SetActive(false);
            this.lab_cd = base.FindInChild<UILabel>("CD/lab_cd");
            // Item data for the fixed goods id used throughout this class; its icon sets the
            // sprite below.
            this.mpItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(0x18728u);
            this.itemNum = base.FindInChild<UILabel>("item/num");
            this.mpItem = base.FindInChild<Button>(null);
            this.icon = base.FindInChild<UISprite>("item/icon");
            this.icon.spriteName = this.mpItemVo.icon.ToString();
            this.mpItem.onClick = new UIWidgetContainer.VoidDelegate(this.OnUseMp);
            this.mpItem.onPress = new UIWidgetContainer.BoolDelegate(this.OnEatPress);
            this.UpdateNum();
            this.f_ButtDownTime = float.MaxValue;
        }

        public override void Show()
        {
            base.Show();
        }

        private void SetMedcineGuideOpen()
        {
            if (!this.isCloseGuide)
            {
                this.MpGuide.SetActive(true);
            }
        }

        private void AutoClickUse()
        {
            this.CheckMedcinrGuideClose();
        }

        private void CheckMedcinrGuideClose()
        {
            if (this.MpGuide.activeSelf)
            {
                this.MpGuide.SetActive(false);
            }
        }

        protected override void OnRegiest()
        {
            Singleton<GoodsMode>.Instance.dataUpdated += new DataUpateHandler(this.OnDataUpdate);
            Singleton<RoleMode>.Instance.dataUpdated += new DataUpateHandler(this.OnDataUpdate);
            Singleton<ContendBossMode>.Instance.dataUpdated += new DataUpateHandler(this.OnDataUpdate);
            Singleton<MapMode>.Instance.dataUpdated += new DataUpateHandler(this.OnDataUpdate);
            Singleton<SkillMode>.Instance.dataUpdated += new DataUpateHandler(this.OnDataUpdate);
        }

        protected override void OnRemove()
        {
            // Removing with new delegate instances still unsubscribes, because C# delegate removal
            // matches by target and method.
            Singleton<GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(this.OnDataUpdate);
            Singleton<RoleMode>.Instance.dataUpdated -= new DataUpateHandler(this.OnDataUpdate);
            Singleton<ContendBossMode>.Instance.dataUpdated -= new DataUpateHandler(this.OnDataUpdate);
            Singleton<MapMode>.Instance.dataUpdated -= new DataUpateHandler(this.OnDataUpdate);
            Singleton<SkillMode>.Instance.dataUpdated -= new DataUpateHandler(this.OnDataUpdate);
        }

        /// <summary>
        /// Routes by sender. Goods updates with UPDATE_GOODS refresh the count, and role updates
        /// are ignored. One ContendBossMode code opens the guide and one MapMode code closes it.
        /// SkillMode's close code closes it for good if it is showing.
        /// </summary>
        private void OnDataUpdate(object sender, int code)
        {
            if (sender == Singleton<GoodsMode>.Instance)
            {
                if (code != Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    return;
                }
                this.UpdateNum();
            }
            else
            {
                if (sender == Singleton<RoleMode>.Instance)
                {
                    return;
                }
                if (sender == Singleton<ContendBossMode>.Instance)
                {
                    if (code != 20)
                    {
                        return;
                    }
                    this.SetMedcineGuideOpen();
                }
                else if (sender == Singleton<MapMode>.Instance)
                {
                    if (code != 0x9c40)
                    {
                        return;
                    }
                    this.CheckMedcinrGuideClose();
                }
                else if ((sender == Singleton<SkillMode>.Instance) && (code == SkillMode.CLOSE_MP_GUIDE_EFFECT))
                {
                    // isCloseGuide is set only when the guide is visible at that moment.
                    if (this.MpGuide.activeSelf)
                    {
                        this.isCloseGuide = true;
                        this.MpGuide.SetActive(false);
                    }
                    
                }
            }
        }

        private void OnEatPress(GameObject g, bool b)
        {
            // Map data is looked up only when the player's map id differs from the cached one.
            if (this.i_mapID != MeVo.instance.mapId)
            {
                this.is_Blood = BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId).is_blood == 1;
                this.i_mapID = MeVo.instance.mapId;
            }
            // Only the press-down is handled here; the release click goes to OnUseMp, which clears
            // the timer.
            if (b)
            {
                this.b_longDown = false;
                this.f_ButtDownTime = Time.time;
            }
        }

        private void OnUseMp(GameObject go)
        {
            // A long press has already opened EatView, so the click from that release is dropped.
            if (this.b_longDown)
            {
                return;
            }
            this.f_ButtDownTime = float.MaxValue;
            this.UseSunMedicine();
        }

        /// <summary>
        /// Closes the guide, then stops at the first failing check: map disallows use (message),
        /// item on cooldown (silent), HP already full (message), none in the bag (message naming
        /// the item). Otherwise it uses the first matching goods, mirrors the use through
        /// CopyUseGoods and starts the item's cooldown in SkillMode.
        /// </summary>
        public void UseSunMedicine()
        {
            CheckMedcinrGuideClose();

            if (!this.is_Blood)
            {
                MessageManager.Show(LanguageManager.GetWord("BattleMpBottle_300"), MessageManager.ShowType.NORMAL, 0, null, null);
            }
            else if (Singleton<SkillMode>.Instance.IsUseEatCDByGoodsID(0x18728u))
            {
                
            }
            else if (MeVo.instance.CurHp >= MeVo.instance.Hp)
            {
                MessageManager.Show(LanguageManager.GetWord("BattleMpBottle_400"), MessageManager.ShowType.NORMAL, 0, null, null);
            }
            else
            {
                int medicineCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(0x18728u, -1);
                if (medicineCount > 0)
                {
                    PGoods goods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(0x18728u);
                    Singleton<GoodsControl>.Instance.UseGoods(goods.id, string.Empty);
                    Singleton<GoodsControl>.Instance.CopyUseGoods(goods.id, 0x18728u);
                    Singleton<SkillMode>.Instance.SetUseEatCDByGoodsID(0x18728u);
                }
                else
                {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("BattleMpBottle_500"),
                            BaseDataMgr.instance.getGoodsVo(0x18728u).name), MessageManager.ShowType.NORMAL, 0, null,
                        null);
                }
            }
        }

        private void UpdateNum()
        {
            int mpNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(0x18728u, -1);
            this.itemNum.text = mpNum.ToString();
        }

        /// <summary>
        /// Runs every frame. A hold past DownTime fires only once, because the timer is reset to
        /// float.MaxValue: pressed at 10.0, the long press fires on the first frame after 10.5.
        /// </summary>
        public void Update()
        {
            if ((Time.time - this.f_ButtDownTime) > DownTime)
            {
                this.f_ButtDownTime = float.MaxValue;
                this.b_longDown = true;
                if (this.is_Blood)
                {
                    Singleton<EatView>.Instance.OpenView();
                }
            }
            if (Singleton<SkillMode>.Instance.IsUseEatCDByGoodsID(0x18728u))
            {
                this.CD_Go.SetActive(true);
                // The fill is SkillMode's cooldown rate and the label is its remaining value
                // truncated to an integer.
                this.cd_shade.fillAmount = Singleton<SkillMode>.Instance.GetUseEatCDRateByGoodsID(0x18728u);
                this.lab_cd.text = ((int) Singleton<SkillMode>.Instance.GetUseEatCDByGoodsID(0x18728u)).ToString();
            }
            else
            {
                this.CD_Go.SetActive(false);
                this.lab_cd.text = string.Empty;
            }
        }
    }
}
