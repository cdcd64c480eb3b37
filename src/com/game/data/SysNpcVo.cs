/*
 * Config row for one NPC, fetched by BaseDataMgr.GetNpcVoById for a table id, or found by
 * GetSysNpcVoFromPanelId through its function text; both return null when no row fits.
 */
namespace com.game.data
{
    public class SysNpcVo
    {
        public uint unikey;
        public string name;
        public int npcId;
        public uint mapid;
        public int halfImgAtlas;
        public string halfImgSprite;
        public int model;
        public int print;
        public bool is_job;
        public byte model_url;
        public int wing;
        public int mount;
        public int equip;
        public int[] change;
        public int towards;
        public bool function_show;
        /// <summary>
        /// GetSysNpcVoFromPanelId compares this with ordinal string equality, so case and spacing
        /// must match the panel id exactly; when several rows share a value, the first one
        /// GetDataListByType enumerates wins.
        /// </summary>
        public string function;
        public int enter_num;
        public int title;
        public uint model_ratio;
        public string fixspeak;
        public uint speak;
        public string function_name;
    }
}
