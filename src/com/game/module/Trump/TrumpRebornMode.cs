/*
 * Splits a flat level into a rebirth count and a level within that rebirth, using 150 levels per
 * rebirth, and formats the pair as text. Rebirth replies are re-raised to listeners under the
 * UPDATE_TRUMP_INFO code.
 */
namespace Com.Game.Module.Trump
{
    public class TrumpRebornMode : com.game.module.test.BaseMode<TrumpRebornMode>
    {
        public const int REBORN_LV = 150;  //每转150级

        public readonly byte UPDATE_TRUMP_INFO = 150;

        public string GetRebornAndLv(int lv)
        {
            byte reborn = GetReborn(lv);
            return GetRebornAndLv(reborn, GetLv(lv));
        }

        public byte GetReborn(int lv)
        {
            // Subtracting 1 keeps exact multiples in the lower rebirth: 150 gives 0, 151 gives 1,
            // 301 gives 2.
            return (byte)((lv - 1) / TrumpRebornMode.REBORN_LV);
        }

        /// <summary>
        /// 转生+等级 相加
        /// </summary>
        public string GetRebornAndLv(byte reborn, int lv)
        {
            // With rebirth 0 only the bare level is shown.
            return (reborn > 0) ? reborn + LanguageManager.GetWord("TrumpRebornMode_100") + lv : lv.ToString();
        }

        public int GetLv(int lv)
        {
            byte reborn = GetReborn(lv);
            // Level 301 gives 301 - 2*150 = 1, and 300 gives 150, so levels within a rebirth run 1
            // to 150.
            return lv - (reborn * TrumpRebornMode.REBORN_LV);
        }

        public byte GetTrumpRebornLv(ushort lvl)
        {
           // No 1 is subtracted first, so 150 yields 1 here while GetReborn(150) yields 0.
           return (byte)(lvl/TrumpRebornMode.REBORN_LV);
        }

        public void UpdateTrumpInfo(Proto.TrumpRebirthMsg_38_40 msg)
        {
            DataUpdateWithParam(UPDATE_TRUMP_INFO, msg);
        }
    }
}
