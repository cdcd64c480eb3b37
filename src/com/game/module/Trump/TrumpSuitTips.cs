/*
 * Wraps a tooltip GameObject that describes one trump suit. The constructor finds three labels
 * under it. show fills them with the suit's name, its intro and the description of its effect
 * skill, looked up by id in the data manager, and then activates the object. hide deactivates it
 * again.
 */
using com.game.data;
using com.game.manager;

namespace Com.Game.Module.Trump
{
    class TrumpSuitTips
    {
        public UnityEngine.GameObject gameObect;
        UILabel txt1;
        UILabel txt2;
        UILabel txt3;

        public TrumpSuitTips(UnityEngine.GameObject go)
        {
            gameObect = go;
            init();
        }

        public void init()
        {
            txt1 = NGUITools.FindInChild<UILabel>(gameObect, "txt1");
            txt2 = NGUITools.FindInChild<UILabel>(gameObect, "txt2");
            txt3 = NGUITools.FindInChild<UILabel>(gameObect, "txt3");
        }

        public void show(SysTrumpSuit suit)
        {
            txt1.text = suit.name;
            txt2.text = suit.intro;
            txt3.text = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)suit.effect_skill).desc;
            SetAcitve(true);
        }

        public void hide()
        {
            SetAcitve(false);
        }

        public void SetAcitve(bool value)
        {
            gameObect.SetActive(value);
        }

        public void destroy()
        {
            // Only drops the reference; the GameObject itself is left in the scene.
            gameObect = null;
        }
    }
}
