/*
 * Fills a panel that describes one selectable job. Three parallel arrays hold the title text, the
 * description text and the sprite name for each job, and one index picks the same entry from all
 * three. Init looks up the two labels and the sprite child, so it must run before SetJob.
 */
using com.game;
using com.game.module;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using UnityEngine;

namespace com.game.module.login
{
    public class RoleCreateJobInfo : SimpleView
    {

        private UILabel title;
        private UILabel lab_desc;
        private UISprite attr;
        private string[] titleImgs = new string[] {LanguageManager.GetWord("RoleCreateJobInfo_400"),LanguageManager.GetWord("RoleCreateJobInfo_500"),LanguageManager.GetWord("RoleCreateJobInfo_600")};
        private string[] attrImgs = new string[] { "miaoshu_zhanshi", "miaoshu_fashi", "miaoshu_cike" };

        private string[] descArr = new string[]
        {
            LanguageManager.GetWord("RoleCreateJobInfo_100"),
            LanguageManager.GetWord("RoleCreateJobInfo_200"),
            LanguageManager.GetWord("RoleCreateJobInfo_300")
        };
       
        protected override void Init()
        {
            title = this.FindInChild<UILabel>("title");
            lab_desc = this.FindInChild<UILabel>("desc");
            attr = this.FindInChild<UISprite>("img_attr");          
        }

        public void SetJob(int job)
        {
            // Jobs are numbered from 1. Job 2 gives index 1, so it uses the second entry of each
            // array. Any job outside 1 to 3 throws IndexOutOfRangeException.
            int index = job - 1;
            title.text = titleImgs[index];
            lab_desc.text = descArr[index];
            attr.spriteName = attrImgs[index];
        }
    }
}
