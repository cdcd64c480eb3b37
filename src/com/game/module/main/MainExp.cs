/*
 * Keeps the experience bar and its "EXP:current/full" label in step with the player's data by
 * polling from Update at most once per second, instead of listening for changes.
 */
using com.game.module.test;
using Com.Game.Utils;
using UnityEngine;
using com.game.vo;

namespace com.game.module.main
{
    public class MainExp : BaseView<MainExp>
    {
        private UISlider slExp;
        private UILabel labExp;
        private float nextShowTipsTime = 0;

        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }

        protected override void Init()
        {
            slExp = gameObject.GetComponent<UISlider>();
            labExp = this.FindInChild<UILabel>("Label");
        }

        public override void Update()
        {
            // nextShowTipsTime starts at 0, so the first Update refreshes at once, and each
            // refresh pushes the next one a second later.
            if (Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1;
                float exp = (float)MeVo.instance.exp / MeVo.instance.expFull;
                if (slExp.value != exp)
                {
                    slExp.value = (float)MeVo.instance.exp / MeVo.instance.expFull;
                }
                labExp.text = "EXP:" + MeVo.instance.exp + "/" + MeVo.instance.expFull;
            }
        }
    }
}
