/*
 * Plays a level-up banner as a view on the top UI layer, loaded from its asset bundle. Init finds
 * the LevelUp child. Each time the view opens, three NGUI tweens are added to that child: a 0.3 s
 * fade-in and a scale from 5 down to 1 run together, then a 0.3 s fade-out starts after a 2.5 s
 * delay, and its end closes the view.
 */
using UnityEngine;


namespace com.game.Public.LevelUpEffect
{
    public class LevelUpEffect : com.game.module.test.BaseView<LevelUpEffect>
    {
        private GameObject img;
        private TweenAlpha tween1;
        private TweenScale tween2;
        private TweenAlpha tween3;

        public override bool IsCloseCantrol
        {
            get 
            {
                return false; 
            }
        }

        public override string url
        {
            get { return "UI/LevelUp/LevelUp.assetbundle"; }
        }

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.TopUILabyer;
            }
        }

        protected override void Init()
        {
            img = FindChild("LevelUp");
        }

        protected override void HandleAfterOpenView()
        {
            tween1 = img.AddComponent<TweenAlpha>();
            tween1.duration = 0.3f;
            tween1.style = UITweener.Style.Once;
            tween1.method = UITweener.Method.EaseOut;
            tween1.from = 0;
            tween1.to = 1;

            tween2 = img.AddComponent<TweenScale>();
            tween2.duration = 0.3f;
            tween2.style = UITweener.Style.Once;
            tween2.method = UITweener.Method.EaseOut;
            tween2.from = new Vector3(5, 5);
            tween2.to = new Vector3(1, 1);

            tween3 = img.AddComponent<TweenAlpha>();
            tween3.duration = 0.3f;
            tween3.delay = 2.5f;
            tween3.style = UITweener.Style.Once;
            tween3.method = UITweener.Method.EaseOut;
            tween3.from = 1;
            tween3.to = 0;
            // Closing on the fade-out's end ties the view's lifetime to the animation, about 2.8 s
            // after opening.
            tween3.OnEnd.Add(new EventDelegate(() =>
            {
                CloseView();
            }));
        }
    }
}
