/*
 * Splits a raw role level into a rebirth count and a level within that rebirth, at 100 levels per
 * rebirth, and builds localized level strings from the two parts. It also works out two hint
 * flags. ShowTips depends on gold, the climb tower layer and reaching level 100 of the current
 * rebirth. ShowCollegeReborn depends on CollegeLv, the rebirth table row for it, gold and the
 * stars on a copy. RebornMax reads the rebirth table size the first time it is used.
 * ShowCollegeReborn is computed on its first read and changes after that only when
 * UpdateShowCollegeReborn runs again.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;

namespace com.game.module.RoleReborn
{
    class RoleRebornMode:BaseMode<RoleRebornMode>
    {
        /// <summary>
        /// -1 means the value has not been read yet; the first RebornMax read stores the result
        /// here.
        /// </summary>
        private sbyte rebornMax = -1;
        public byte RebornMax
        {
            get
            {
                if (rebornMax == -1)
                {
                    // This is the table row count minus one, so a table with 6 rows gives 5.
                    rebornMax = (sbyte)(BaseDataMgr.instance.GetDataListByType<SysRoleRebirthVo>().Count - 1);
                }
                return (byte)rebornMax;
            }
        }
        public const byte REBORN_LV = 100;
        public const byte UPDATE_REBORN = 1;

        /// <summary>
        /// Subtracting 1 first keeps 100 in rebirth 0 and 200 in rebirth 1: levels 1–100 give 0,
        /// 101–200 give 1, and 250 gives 249/100 = 2.
        /// </summary>
        public byte GetReborn(int lv)
        {
            return (byte)((lv-1) / REBORN_LV);
        }

        public string GetRebornAndLv(byte reborn,int lv)
        {
            // With rebirth 0 only the level is shown; otherwise the text is the count, a localized
            // word and the level.
            return reborn > 0 ? reborn + LanguageManager.GetWord("RoleRebornMode_100") + lv : lv.ToString();

        }

        public string GetRebornAndLv()
        {
            return GetRebornAndLv(MeVo.instance.Level);
        }

        public string GetRebornAndLv(int lv)
        {
            // For 250 this gives rebirth 2 and level 50.
            var reborn = GetReborn(lv);
           return GetRebornAndLv(reborn, GetLv(lv));
        }

        public string GetRebornAndLv(uint lv)
        {
            return GetRebornAndLv((int)lv);
        }

        public int GetLv(int lv)
        {
           var reborn= GetReborn(lv);
           // This gives the level within the current rebirth: 200 gives 200-100*1 = 100, and 201
           // gives 201-100*2 = 1.
           return lv - REBORN_LV*reborn;
        }

        public bool IsReborn(int lv)
        {
            // For positive levels this is true exactly when GetReborn returns at least 1.
            return lv > REBORN_LV;
        }
        public string GetShowLv(int lv)
        {
            if (IsReborn(lv))
            {
                return GetRebornAndLv(lv) + LanguageManager.GetWord("RoleRebornMode_200");
            }
            else
            {
                return lv.ToString()+ LanguageManager.GetWord("RoleRebornMode_300");
            }
          
        }

        /// <summary>
        /// True only at level 100 within the current rebirth (raw 100, 200, …), and only when the
        /// player has the gold and climb tower layer that the row for the current rebirth count
        /// requires.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                var reborn = Singleton<RoleRebornMode>.Instance.GetReborn(MeVo.instance.Level);
                var sysReb = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>(reborn);
                if (sysReb.gold > MeVo.instance.gold)
                {
                    return false;
                }
                var curLayer = Singleton<ClimbTowerMode>.Instance.GetCurLayer();
                if (curLayer < sysReb.lilian)
                {
                    return false;
                }
                return this.GetLv(MeVo.instance.Level) == 100;
            }
        }

        /// <summary>
        /// Sets the flag to false if the rebirth count is not above CollegeLv, if there is no row
        /// for CollegeLv, if gold is short, or if the row's lilian copy has no stars; otherwise it
        /// sets it to true. It looks up the CollegeLv row, not the row for the rebirth count that
        /// ShowTips uses.
        /// </summary>
        public void UpdateShowCollegeReborn()
        {
            isFirstUpdateShowCollegeReborn = false;

             var reborn = Singleton<RoleRebornMode>.Instance.GetReborn(MeVo.instance.Level);
           if(reborn <= Singleton<RoleMode>.Instance.CollegeLv)
            {
                ShowCollegeReborn = false;
                return;
            }
            var sysReb  = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>(Singleton<RoleMode>.Instance.CollegeLv);
            if (sysReb == null)
            {
                ShowCollegeReborn = false;
                return;
            }
            if (sysReb.gold > MeVo.instance.gold)
            {
                ShowCollegeReborn = false;
                return;
            }
            if (Singleton<CopyPointMode>.Instance.GetStarNum(sysReb.lilian)<= 0)
            {
                ShowCollegeReborn = false;
                return;
            }
            ShowCollegeReborn = true;
        }
        private bool isFirstUpdateShowCollegeReborn = true;
        private bool _showCollegeReborn = false;
        /// <summary>
        /// The first read runs UpdateShowCollegeReborn. The setter is private, so only that method
        /// changes the value.
        /// </summary>
        public bool ShowCollegeReborn
        {
            get
            {
                if (isFirstUpdateShowCollegeReborn)
                {
                    UpdateShowCollegeReborn();
                }
                return _showCollegeReborn;
            }
            private set
            {
                _showCollegeReborn = value;
            }
        }
    }
}
