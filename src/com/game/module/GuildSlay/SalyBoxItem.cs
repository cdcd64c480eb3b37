/*
 * Reward box on the guild slay progress bar. It shows a claimed or unclaimed chest and adds a
 * pulsing glow once its threshold is reached. Init caches the sprite and button on the same object
 * and must run before SetInfo, which takes the reward row and the value compared against the box's
 * threshold. The reward id also serves as that threshold, on a 0 to 10000 scale, and is stored in
 * the button's name so OnBtnClick can parse it back to claim or preview.
 */
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.utils;
using Assets.Scripts.com.game.module.Tips;
using com.game.module.test;

namespace com.game.module.GuildSlay
{
    class SalyBoxItem : MonoBehaviour
    {
        private UISprite icon;
        private Button btn;
        GameObject effect;
        private bool CanGet;
        private bool isOpen;
        private SysSlayReward RewardInfo;

        float Hpvalue;

        ushort itemId;

        public void Init()
        {
            icon = GetComponent<UISprite>();
            btn = GetComponent<Button>();
            effect = NGUITools.FindChild(gameObject,"effect");

            btn.onClick = OnBtnClick;
        }

        public void SetInfo(SysSlayReward vo,float value)
        {
            RewardInfo = vo;

            Hpvalue = value;

            // The id is written into the GameObject name so OnBtnClick can recover it from the
            // clicked object alone.
            btn.transform.name = vo.id+"";

            // A box counts as claimed when its id is in GuildPersonalSlayMode.getIds.
            if (Singleton<GuildPersonalSlayMode>.Instance.getIds.Contains(vo.id))
            {
                isOpen = true;
            }
            else
            {
                isOpen = false;
            }

            // The box glows only when it is unclaimed and 10000 minus value times 10000 reaches
            // its id. With value 0.6 that gives 4000, so box 3000 glows and box 5000 does not.
            bool showEffect = !isOpen && (10000 - Hpvalue * 10000) >= uint.Parse(btn.transform.name);

            if (isOpen)
            {
                // Id 5000 uses the box6 sprites and every other id uses the box3 sprites, with a
                // suffixed name for the claimed state.
                if (vo.id == 5000)
                {
                    icon.spriteName = "fb_box6_1";
                }
                else
                {
                    icon.spriteName = "fb_box3_2";
                }
            }
            else
            {
                if (vo.id == 5000)
                {
                    icon.spriteName = "fb_box6";
                }
                else
                {
                    icon.spriteName = "fb_box3";
                }
            }

            icon.MakePixelPerfect();

            GameObject eff = NGUITools.FindChild(btn.transform.gameObject, "r_effect");
            if (eff != null)
            {
                eff.SetActive(showEffect);
            }

            TweenScale tsc = icon.gameObject.GetComponent<TweenScale>();
            TweenPlay tpl = icon.gameObject.GetComponent<TweenPlay>();

            if (showEffect == true)
            {
                if (tsc != null && tpl != null)
                {
                    SetTweenInfo(tsc, tpl);
                }
                else
                {
                    // AddComponent returns the new component, so both tweens are created on first
                    // use and reused on later calls.
                    tsc = icon.gameObject.AddComponent<TweenScale>().GetComponent<TweenScale>();
                    tpl = icon.gameObject.AddComponent<TweenPlay>().GetComponent<TweenPlay>();
                    SetTweenInfo(tsc, tpl);
                }

                string url = UrlUtils.GetUIEffectUrl("30018");

                // The effect loads asynchronously. The callback skips inactive boxes and looks for
                // r_effect again, since an earlier load may already have attached one, and creates
                // a new copy only when none exists.
                AssetManager.Instance.LoadAsset<GameObject>(url, (prefab) =>
                {
                    if (!gameObject.activeSelf)
                    {
                        return;
                    }
                    eff = NGUITools.FindChild(btn.transform.gameObject, "r_effect");
                    if (eff != null)
                    {
                        eff.SetActive(showEffect);
                    }                   
                    else if (prefab != null)
                    {
                        eff = GameObject.Instantiate(prefab);
                        com.game.module.effect.CommonEffectControler.DoGameObject(eff, url);

                        eff.SetActive(false);

                        Vector3 scale = eff.transform.localScale;

                        eff.transform.parent = btn.transform.transform;
                        eff.transform.localPosition = Vector3.zero;
                        eff.transform.localScale = new Vector3(0.7f, 0.7f, 1);
                        eff.transform.localEulerAngles = Vector3.zero;

                        eff.SetActive(true);

                        // Naming the instance r_effect lets later SetInfo calls find and toggle it
                        // instead of loading another.
                        eff.name = "r_effect";
                    }
                });
            }
            else
            {
                // Without the glow, an existing tween is paused and the scale tween is disabled.
                if (tpl != null)
                {
                    tpl.Pause();
                    tsc.enabled = false;
                }
            }
        }

        private void OnBtnClick(GameObject go)
        {
            SysSlayReward rewarVo = BaseDataMgr.instance.GetDataById<SysSlayReward>(uint.Parse(go.name));

            // Uses the same threshold test as SetInfo. A box that has reached it sends a claim
            // request for its id; any other box shows a tip for the reward's first goods entry.
            if ((10000 - Hpvalue * 10000) >= uint.Parse(go.name))
            {
                Singleton<GuildPersonalSlayControl>.Instance.GetReward(ushort.Parse(go.name));
            }
            else
            {                
                Singleton<GoodsTipsView>.Instance.openViewByGoodsId(rewarVo.goods[0],Com.Game.Module.Tips.PopupRule.B_ManualRule);
            }
        }

        private void SetTweenInfo(TweenScale tsc, TweenPlay tpl)
        {
            // Pulses the icon between 0.9 and 1.1 scale, half a second each way, in ping-pong.
            tsc.from = new Vector3(0.9f, 0.9f, 0.9f);
            tsc.to = new Vector3(1.1f, 1.1f, 1.1f);
            tsc.duration = 0.5f;
            tsc.style = UITweener.Style.PingPong;
            tpl.style = UITweener.Style.PingPong;
            tpl.PlayForward();

            tsc.enabled = true;
            tsc.PlayForward();
        }
    }
}
