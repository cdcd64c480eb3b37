using com.game.module.effect;
using com.game.ui;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Battle, skills, buffs and effects (issue 12): the timed parts the battle screens rest on,
    /// run through the frame loop — a health bar sliding to its new value, and effects that go
    /// when their time is up unless they loop.
    /// </summary>
    [Collection("Game")]
    public class BattleTests
    {
        [Fact]
        public void AHealthBarSlidesToItsNewValueOverTheTweenTime()
        {
            GameObject go = new GameObject("hp_bar");
            UISlider bar = go.AddComponent<UISlider>();
            bar.value = 1f;

            TweenSlider.Begin(go, 0.5f, 0.25f);
            EngineLoop.RunFrame(0.02f);
            EngineLoop.RunFrame(0.2f);
            float midway = bar.value;
            for (int i = 0; i < 10; i++)
            {
                EngineLoop.RunFrame(0.1f);
            }

            Assert.InRange(midway, 0.26f, 0.99f);
            Assert.Equal(0.25f, bar.value, 3);
            Object.Destroy(go);
            EngineLoop.RunFrame(0.02f);
        }

        [Fact]
        public void AnEffectHidesWhenItsTimeIsUpUnlessItLoops()
        {
            GameObject once = new GameObject("once");
            once.AddComponent<EffectTime>().time = 1f;
            GameObject looping = new GameObject("looping");
            EffectTime loop = looping.AddComponent<EffectTime>();
            loop.time = 1f;
            loop.loop = true;

            EngineLoop.RunFrame(0.5f);
            Assert.True(once.activeSelf);
            for (int i = 0; i < 6; i++)
            {
                EngineLoop.RunFrame(0.2f);
            }

            Assert.False(once.activeSelf);
            Assert.True(looping.activeSelf);
            Object.Destroy(once);
            Object.Destroy(looping);
            EngineLoop.RunFrame(0.02f);
        }
    }
}
