/*
 * Pops a skill's name up on the main screen with scale and fade tweens, ignoring repeats of the
 * same name until a one-second timer calls Reset to forget it.
 */
using com.game.data;
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.main
{
    public class MainSkillName : BaseView<MainSkillName>
    {
        UILabel skillName;
        string name;
      
        protected override void Init()
        {
            gameObject.SetActive(false);
            skillName = this.FindInChild<UILabel>("name");
        }

        public void ShowSkillName(SysSkillBaseVo skillVo)//主界面技能名
        {
            if (name == skillVo.name)//相同技能名处理 
                return;
            // The name is stored before the position check, so a position-0 skill is not shown
            // and, with no Reset scheduled, keeps blocking that name until a different one
            // arrives.
            name = skillVo.name;//更新技能名
            if (skillVo.position == 0)//如果不是显示的位置退出 
                return;
            gameObject.SetActive(true);
            skillName.text = name;
            vp_Timer.In(1f, new vp_Timer.Callback(Reset));
            TweenUtils.AddTweenScaleComponent(gameObject, 3, 1, 0.3f, true);
            TweenUtils.AddTweenAlphaComponent(gameObject, 2f, 0, 1.5f, true);
        }

        void Reset()
        {
            name = null;
        }
    }
}
