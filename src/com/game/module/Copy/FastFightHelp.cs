/*
 * Decides how to start a quick run of a dungeon copy, then asks for it, or asks to reset its entry
 * count. FastFightJudge saves the copy id, count, button and auto flag in fields. It may gate on
 * VIP grade, or first open a purchase view for item 100238 when the bag holds too few. The
 * purchase callback and buyVigourFastFight read those saved fields, so the latest judge call
 * decides what they submit. ResetCopyCount likewise saves copyId before its confirm dialog calls
 * back.
 */
namespace Com.Game.Module.Copy
{
    using com.game.manager;
    using com.game.module.test;
    using com.game.module.Mall;
    using com.game.Public.Confirm;
    using com.game.vo;
    using Com.Game.Module.Guild;
    using Com.Game.Module.Role;
    using UnityEngine;

    public class FastFightHelp : Singleton<FastFightHelp>
    {
        private int fightCountTemp;
        private Button curFastFightBtn;
        private uint copyId;
        public bool auto;

        /// <summary>
        /// Returns early when one fight is asked and the VIP grade is too low. Example: fightCount
        /// 5, bag holds 2, fubennum 1 opens the purchase view for 3; with fubennum 0 the run is
        /// sent without buying.
        /// </summary>
        public void FastFightJudge(uint copyId, int fightCount, Button btn = null, bool auto = false, uint fubennum = 0)
        {
            this.auto = auto;
            this.copyId = copyId;
            int withhold_vigour = BaseDataMgr.instance.GetMapVo(copyId).withhold_vigour;
            this.fightCountTemp = fightCount;
            this.curFastFightBtn = btn;
            if (fightCount == 1)
            {
                int vIPLowestGrade = BaseDataMgr.instance.GetVIPLowestGrade(0x11);
                if (MeVo.instance.vip < vIPLowestGrade)
                {
                    Singleton<Assets.Scripts.com.game.module.VIP.VIPControl>.Instance.OpenVipConfirm(vIPLowestGrade);
                    return;
                }
            }
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238u, -1) < this.fightCountTemp)
            {
                uint num3 = fubennum;
                if (num3 > 0)
                {
                    this.openDiamSD(this.fightCountTemp - Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238u, -1));
                }
                else
                {
                    this.fastFight();
                }
            }
            else
            {
                this.fastFight();
            }
        }

        /// <summary>
        /// Replays the saved request with fubennum 0, so the purchase branch is skipped and only
        /// the VIP gate can stop the run.
        /// </summary>
        public void buyVigourFastFight()
        {
            this.FastFightJudge(this.copyId, this.fightCountTemp, this.curFastFightBtn, false, 0);
        }

        private void fastFight()
        {
            // For subtype 1 the pray count before the run is saved on the view, presumably for
            // later comparison; other subtypes store 0.
            if (BaseDataMgr.instance.GetMapVo(this.copyId).subtype == 1)
            {
                Singleton<FastFightView>.Instance.oldPrayCount = (short) Singleton<GuildMode>.Instance.AnimalPrayCount;
            }
            else
            {
                Singleton<FastFightView>.Instance.oldPrayCount = 0;
            }
            Singleton<CopyPointMode>.Instance.fightNum = this.fightCountTemp;
            // The count is narrowed to byte here, so only 0–255 passes unchanged.
            Singleton<CopyPointMode>.Instance.ApplyFastFight(this.copyId, (byte) this.fightCountTemp, this.auto);
        }

        private void openDiamSD(int count)
        {
            string name = BaseDataMgr.instance.getGoodsVo(100238u).name;
            uint unitPrice = BaseDataMgr.instance.GetSysPriceVos(0x44c).diam[0];
            int totalPrice = ((int) unitPrice) * count;
            // Runs fastFight through diamSDCallBack using the fields saved by FastFightJudge.
            Singleton<MallMode>.Instance.ShowAutoBuyViewSangDang(100238u, "sangdang" + 100238u, true, new ClickCallback(this.diamSDCallBack), null, (uint) count);
        }

        private void diamSDCallBack()
        {
            this.fastFight();
        }

        public void ResetCopyCount(PCustomDataType.PDungeonMapInfo copyPointData)
        {
            if (copyPointData != null)
            {
                this.copyId = copyPointData.mapid;
                int resetCount = copyPointData.resetCount;
                // The diam array is indexed by resetCount, so the price rises with each reset and
                // resetCount must stay within the array.
                uint resetPrice = BaseDataMgr.instance.GetSysPriceVos(0x44d).diam[resetCount];
                string[] param = new string[] { MeVo.instance.DiamNeedForVigour.ToString(), "120" };
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("FastFightView_800") + resetPrice + LanguageManager.GetWord("FastFightView_900"), "RESET_COPY_COUNT", new ClickCallback(this.resetCopyCountCallback), LanguageManager.GetWord("ConfirmView.BuyVigourButton"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
        }

        private void resetCopyCountCallback()
        {
            Singleton<CopyPointMode>.Instance.ResetCopyCount(this.copyId);
        }
    }
}
