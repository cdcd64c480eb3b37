/*
 * Maps the player job enum and property ids to display text from LanguageManager.GetWord, and maps
 * each job to a sex code. Job names are looked up on every call. Property names sit in a static
 * dictionary that is filled once, when the class is first initialized, so they keep the text
 * GetWord returned at that moment. getPropertyNameById can first collapse paired min and max
 * attack ids to one shared word before it falls back to that dictionary.
 */
using System.Collections.Generic;

namespace Assets.Scripts.com.game.consts
{
    public class PlayerConst
    {
        /// <summary>
        /// Members take implicit values 0 to 4. JOB_NONE and JOB_MAX are bounds rather than jobs,
        /// and getJobNameById relies on JOB_MAX being the last member, so a new job must be added
        /// before it.
        /// </summary>
        public enum PlayerJobConst
        {
                        JOB_NONE,
                        JOB_JIANZUN,    //剑尊
                        JOB_YAOHU,      //妖狐
                        JOB_MOYING,     //魔影
                        JOB_MAX
        }
        /// <summary>
        /// Keys are PropertyConst ids and values are localized names. Each key may appear only
        /// once, because a duplicate in a collection initializer makes Dictionary.Add throw during
        /// type initialization. An id missing here makes getPropertyNameById throw
        /// KeyNotFoundException.
        /// </summary>
        private static Dictionary<PropertyConst, string> properties = new Dictionary<PropertyConst, string>
        {
            {PropertyConst.hp, LanguageManager.GetWord("PlayerConst_400")},
            {PropertyConst.mp, LanguageManager.GetWord("PlayerConst_500")},
            {PropertyConst.att_p_min, LanguageManager.GetWord("PlayerConst_4000")},
            {PropertyConst.att_p_max, LanguageManager.GetWord("PlayerConst_4100")},
            {PropertyConst.att_m_min, LanguageManager.GetWord("PlayerConst_4200")},
            {PropertyConst.att_m_max, LanguageManager.GetWord("PlayerConst_4300")},
            {PropertyConst.luck, LanguageManager.GetWord("PlayerConst_4400")},
            {PropertyConst.def_p, LanguageManager.GetWord("PlayerConst_4500")},
            {PropertyConst.def_m, LanguageManager.GetWord("PlayerConst_4600")},
            {PropertyConst.def_re, LanguageManager.GetWord("PlayerConst_1300")},
            {PropertyConst.hit, LanguageManager.GetWord("PlayerConst_800")},
            {PropertyConst.dodge, LanguageManager.GetWord("PlayerConst_900")},
            {PropertyConst.crit, LanguageManager.GetWord("PlayerConst_1000")},
            {PropertyConst.flex, LanguageManager.GetWord("PlayerConst_1100")},
            {PropertyConst.hurt_re_p, LanguageManager.GetWord("PlayerConst_4700")},
            {PropertyConst.hurt_re_m, LanguageManager.GetWord("PlayerConst_4800")},
            {PropertyConst.hurt_re, LanguageManager.GetWord("PlayerConst_1200")},
            {PropertyConst.hurt_p, LanguageManager.GetWord("PlayerConst_4900")},
            {PropertyConst.hurt_m, LanguageManager.GetWord("PlayerConst_5000")},
            {PropertyConst.hurt, LanguageManager.GetWord("PlayerConst_1400")},
            {PropertyConst.hurt_final, LanguageManager.GetWord("PlayerConst_5100")},
            {PropertyConst.att_min, LanguageManager.GetWord("PlayerConst_5200")},
            {PropertyConst.att_max, LanguageManager.GetWord("PlayerConst_5300")},
            {PropertyConst.speed, LanguageManager.GetWord("PlayerConst_2500")},
            {PropertyConst.hurt_ratio, LanguageManager.GetWord("PlayerConst_2600")},
            {PropertyConst.hp_cur, LanguageManager.GetWord("PlayerConst_2700")},
            {PropertyConst.mp_cur, LanguageManager.GetWord("PlayerConst_2800")},
            {PropertyConst.dizzy, LanguageManager.GetWord("PlayerConst_2900")},
            {PropertyConst.silence, LanguageManager.GetWord("PlayerConst_3000")},
            {PropertyConst.sleep_bf, LanguageManager.GetWord("PlayerConst_3100")},
            {PropertyConst.petrifact, LanguageManager.GetWord("PlayerConst_3200")},
            {PropertyConst.hurt_reflect, LanguageManager.GetWord("PlayerConst_3300")},
            {PropertyConst.hidden, LanguageManager.GetWord("PlayerConst_3400")},
            {PropertyConst.god, LanguageManager.GetWord("PlayerConst_3500")},
            {PropertyConst.bondage, LanguageManager.GetWord("PlayerConst_3600")},
            {PropertyConst.pasv_shield, LanguageManager.GetWord("PlayerConst_3700")},
            {PropertyConst.auto_shield, LanguageManager.GetWord("PlayerConst_3800")},
            {PropertyConst.charm, LanguageManager.GetWord("PlayerConst_3900")},
            {PropertyConst.ratio_fire_wall, LanguageManager.GetWord("PlayerConst_5400")},
            {PropertyConst.ratio_thunder, LanguageManager.GetWord("PlayerConst_5500")},
            {PropertyConst.ratio_ice_frost, LanguageManager.GetWord("PlayerConst_5600")},
            {PropertyConst.hurt_fire_wall, LanguageManager.GetWord("PlayerConst_5700")},
            {PropertyConst.hurt_thunder, LanguageManager.GetWord("PlayerConst_5800")},
            {PropertyConst.hurt_ice_frost, LanguageManager.GetWord("PlayerConst_5900")},
            {PropertyConst.cd_reduce_1, LanguageManager.GetWord("PlayerConst_6000")},
            {PropertyConst.cd_reduce_2, LanguageManager.GetWord("PlayerConst_6100")},
            {PropertyConst.cd_reduce_3, LanguageManager.GetWord("PlayerConst_6200")},
            {PropertyConst.cd_reduce_4, LanguageManager.GetWord("PlayerConst_6300")},
            {PropertyConst.def_ignore, LanguageManager.GetWord("PlayerConst_6400")},
            {PropertyConst.mp_feedback, LanguageManager.GetWord("PlayerConst_6500")},
            {PropertyConst.mp_burning, LanguageManager.GetWord("PlayerConst_6600")},
            {PropertyConst.hurt_add, LanguageManager.GetWord("Role.Attr53")},
            {PropertyConst.hurt_add_p, LanguageManager.GetWord("Role.Attr54")},
            {PropertyConst.hurt_add_m, LanguageManager.GetWord("Role.Attr55")},
            {PropertyConst.ratio_element, LanguageManager.GetWord("PlayerConst_6900")},
            {PropertyConst.hurt_element, LanguageManager.GetWord("PlayerConst_7000")},
            {PropertyConst.def_fire_wall, LanguageManager.GetWord("Role.Attr49")},
            {PropertyConst.def_thunder, LanguageManager.GetWord("Role.Attr50")},
            {PropertyConst.def_ice_frost, LanguageManager.GetWord("Role.Attr51")},
            {PropertyConst.def_element, LanguageManager.GetWord("PlayerConst_7100")},
            {PropertyConst.att, LanguageManager.GetWord("Equip.Attr23")},
            {PropertyConst.def, LanguageManager.GetWord("Equip.Attr24")},
            {PropertyConst.crit_hurt, LanguageManager.GetWord("Equip.Attr46")},
        };

        /// <summary>
        /// Returns the localized job name, or an empty string for JOB_NONE, JOB_MAX and any value
        /// outside the declared jobs.
        /// </summary>
        public static string getJobNameById(PlayerJobConst job)
        {
                        // Catches values cast from integers above the enum, e.g.
                        // (PlayerJobConst)7. A negative cast passes this check but matches no
                        // case, so it reaches the final empty return.
                        if (job >= PlayerJobConst.JOB_MAX || job == PlayerJobConst.JOB_NONE)
                return string.Empty;
                        switch (job)
            {
                case PlayerJobConst.JOB_JIANZUN:
                    return LanguageManager.GetWord("PlayerConst_100");
                case PlayerJobConst.JOB_YAOHU:
                    return LanguageManager.GetWord("PlayerConst_200");
                case PlayerJobConst.JOB_MOYING:
                     return LanguageManager.GetWord("PlayerConst_300");
            }
            return string.Empty;
        }
        //根据职业ID获取对应的性别 1 男 2女
        public static int getSexByJob(PlayerJobConst job)
        {
            // JIANZUN and MOYING share code 1 by falling through. Anything else, including
            // JOB_NONE and out-of-range values, also gets 1 from the return after the switch.
            switch (job)
            {
                case PlayerJobConst.JOB_JIANZUN:
                case PlayerJobConst.JOB_MOYING:
                    return 1;
                case PlayerJobConst.JOB_YAOHU:
                    return 2;
            }
            return 1;
        }

        /// <summary>
        /// Returns the localized name for a property id. isMergeAtkName lets a min and max pair
        /// share one label, e.g. att_p_max gives PlayerConst_6700 with the flag and
        /// PlayerConst_4100 without it.
        /// </summary>
        public static string getPropertyNameById(PropertyConst propertyId, bool isMergeAtkName = false)
        {
            // Only the six attack min/max ids are remapped. Every other id, whether the flag is
            // set or not, goes on to the dictionary lookup.
            if (isMergeAtkName)
            {
                switch(propertyId)
                {
                    case PropertyConst.att_p_min:
                    case PropertyConst.att_p_max:
                         return LanguageManager.GetWord("PlayerConst_6700");
                    case PropertyConst.att_m_min:
                    case PropertyConst.att_m_max:
                        return LanguageManager.GetWord("PlayerConst_6800");
                    case PropertyConst.att_min:
                    case PropertyConst.att_max:
                        return LanguageManager.GetWord("PlayerConst_7200");
                }
            }
            // The dictionary indexer throws KeyNotFoundException for an id with no entry, instead
            // of returning an empty string as getJobNameById does for unknown jobs.
            return properties[propertyId];
        }
    }
}
