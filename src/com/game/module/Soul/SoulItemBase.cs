/*
 * Holds the shared display logic for a soul slot in the UI: it finds the slot's child widgets,
 * shows a soul's level text and upgrade mark, loads its visual effect and routes clicks. Init or
 * ClearItem must run first so that btn, txtLv, spr_UP, bg and effectParent are set before SetSoul
 * uses them. SetSoul stores the data and looks up its SysSoul row. It reloads the effect only when
 * the wanted effect differs from the loaded one, and it wires or removes the click handler.
 * loadEffect loads the effect prefab asynchronously and checks the slot's state again when the
 * load completes. typeNum picks what a click opens.
 */
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.module.test;
using com.game.data;
using com.game.module.effect;
using UnityEngine;
using com.net;
using Assets.Scripts.com.game.module.Tips;


using Com.Game.Module.Tips;

namespace Com.Game.Module.Soul
{
    class SoulItemBase : MonoBehaviour
    {
        public Button btn;
        public byte num = 0;
        UISprite bg;
        public UILabel txtLv;
        public GameObject _go;
        public GameObject effectParent;
        public GameObject effectGo;
        public PCustomDataType.PSoul data;
        public SysSoul sysSoul;

        public UISprite spr_UP;
        public byte typeNum = 0;
        /// <summary>
        /// Finds the widgets on this component's own GameObject, not on _go, and blanks the level
        /// text.
        /// </summary>
        public void ClearItem()
        {
            spr_UP = NGUITools.FindInChild<UISprite>(this.gameObject, "up"); //确保清空的时候赋值
            bg = NGUITools.FindInChild<UISprite>(this.gameObject, "background");
            btn = NGUITools.FindInChild<Button>(this.gameObject, "icon");
            txtLv = NGUITools.FindInChild<UILabel>(this.gameObject, "icon/lv");
            txtLv.text = string.Empty;
            effectParent = NGUITools.FindChild(this.gameObject, "icon/effectParent");
        }

        public void Init(GameObject go, PCustomDataType.PSoul _data = null)
        {
            _go = go;
            spr_UP = NGUITools.FindInChild<UISprite>(go, "up");
            if (spr_UP != null)
            {
                NGUITools.SetActive(spr_UP, false);
            }

            bg = NGUITools.FindInChild<UISprite>(go, "background");
            btn = NGUITools.FindInChild<Button>(go, "icon");

            // Without an "icon" button the method returns early, so txtLv, effectParent and the
            // data are left unset.
            if (btn == null)
            {
                return;
            }
            btn.SetActive(true);
            txtLv = NGUITools.FindInChild<UILabel>(go, "icon/lv");
            // A very high depth keeps the level label drawn above the icon and its effect.
            txtLv.GetComponent<UIWidget>().depth = 100000;
            txtLv.text = string.Empty;
            effectParent = NGUITools.FindChild(go, "icon/effectParent");
            if (_data != null)
            {
                SetSoul(_data);
            }
        }

        /// <summary>
        /// Base slots report 99; SoulItem overrides this with its real repository.
        /// </summary>
        public virtual byte GetRepos()
        {
            return 99;
        }

        private void onClick(GameObject go)
        {
            // Values 150, 151 and 154 open the tips view, 152 and 153 pass the click to
            // SoulEatView, 155 clears SoulEatView's selection, and any other value does nothing.
            if (typeNum == 150)
            {
                SoulTipsView.Instance.openView(this.gameObject, data, PopupRule.B_ManualRule, this.GetRepos(), 150);
            }
            else if (typeNum == 151)
            {
                SoulTipsView.Instance.openView(this.gameObject, data, PopupRule.B_ManualRule, this.GetRepos(), 151);
            }
            else if (typeNum == 152)//升级吞噬界面
            {
                SoulEatView.Instance.ClickOnMove(this.gameObject, btn.gameObject, typeNum, data);
            }
            else if (typeNum == 153)
            {
                SoulEatView.Instance.ClickOnMove(this.gameObject, btn.gameObject, typeNum, data);
            }
            else if (typeNum == 154) //战魂界面
            {
                SoulTipsView.Instance.openView(this.gameObject, data, PopupRule.B_ManualRule, this.GetRepos(), 154);
            }
            else if (typeNum == 155)
            {
                SoulEatView.Instance.ClearMineObj();
            }
        }

        public virtual void SetSoul(PCustomDataType.PSoul _data)
        {
            data = _data;
            if (data != null)
            {
                sysSoul = BaseDataMgr.instance.GetDataById<SysSoul>(data.soulId);

                // loadEffect names the instance after its effect id, so a name mismatch means the
                // soul's effect changed and must be reloaded.
                if (effectGo == null || effectGo.name != sysSoul.effect + "")
                {
                    loadEffect(effectParent, sysSoul.effect + "");
                }
                else
                {
                    effectGo.SetActive(true);
                }

                // Souls of type 100 get no level text, so any earlier text stays.
                if (sysSoul.type != 100)
                {
                    // Levels above 10 show the excess plus a suffix word, e.g. level 13 shows "3"
                    // followed by it; level 10 still shows "Lv.10".
                    if (data.lvl > 10)
                    {
                        txtLv.text = (data.lvl - 10) + LanguageManager.GetWord("SoulItemBase_100");
                    }
                    else
                    {
                        txtLv.text = "Lv." + data.lvl;
                    }
                }
                btn.onClick = onClick;
                if (spr_UP != null)
                {
                    NGUITools.SetActive(spr_UP, SoulMode.Instance.IsSoulCombine(data));
                }
            }
            else
            {
                txtLv.text = string.Empty;
                if (effectGo != null)
                {
                    effectGo.SetActive(false);
                }
                // Removing the handler makes empty slots ignore clicks.
                btn.onClick = null;

                if (spr_UP != null)
                {
                    NGUITools.SetActive(spr_UP, false);
                }
            }
        }

        public void SetLvlTxt(string txt)
        {
            this.txtLv.text = txt;
        }

        private void loadEffect(GameObject parent, string effectId)
        {
            // Clears the old effect right away so it is not shown while the new one loads.
            destoryEffectGo();

            string url = UrlUtils.GetUIEffectUrl(effectId);
            AssetManager.Instance.LoadAsset<GameObject>(url, delegate(GameObject prefab)
            {
                if (parent == null)
                {
                    return;
                }
                if (prefab != null)
                {
                    // Clears again in case another load finished while this one was pending.
                    destoryEffectGo();

                    // The slot may have been emptied while loading; then no effect is created.
                    if (data == null)
                    {
                        return;
                    }
                    GameObject go = GameObject.Instantiate(prefab);

                    CommonEffectControler.DoGameObject(go, url);

                    NGUITools.SetLayer(go, parent.layer);
                    // The instance stays inactive while it is reparented, then is shown after its
                    // layer, name, position, scale and rotation are set.
                    go.SetActive(false);
                    go.name = effectId;
                    Vector3 scale = go.transform.localScale;
                    go.transform.parent = parent.transform;
                    go.transform.localPosition = new Vector3(0f, 0, 360f);
                    // Restores the prefab's own scale after reparenting.
                    go.transform.localScale = scale;
                    go.transform.localEulerAngles = Vector3.zero;
                    go.SetActive(true);
                    effectGo = go;


                    /*设置粒子特效*/
                    float scrW = Screen.width / (Screen.height * 1.0f);
                    // Scales by aspect ratio relative to 4:3, times 0.7: a 4:3 screen gives 0.7,
                    // and 1920x1080 gives about 1.78 / 1.33 * 0.7 ≈ 0.93.
                    float particleScale = scrW / (4 / 3f) * 0.7f;
                    // Searches the whole item, inactive objects included, so every particle system
                    // under it is scaled.
                    ParticleSystem[] particle = GetComponentsInChildren<ParticleSystem>(true);
                    foreach (ParticleSystem p in particle)
                    {
                        p.Stop();

                        p.startSize *= particleScale;
                        p.startSpeed *= particleScale;

                        p.Play();

                    }

                    // Reuses or adds a UIRQControl on the effect and gives it the slot's
                    // background sprite.
                    UIRQControl uiRQ = NGUITools.AddMissingComponent<UIRQControl>(this.effectGo);
                    uiRQ.bg = this.bg;
                }
            });
        }

        /// <summary>
        /// Destroys every child of effectParent, not only effectGo, then drops the reference.
        /// </summary>
        private void destoryEffectGo()
        {
            if (effectParent != null)
            {
                for (int i = 0; i < effectParent.transform.childCount; i++)
                {
                    GameObject.Destroy(effectParent.transform.GetChild(i).gameObject);
                }
            }
            effectGo = null;
        }

        /// <summary>
        /// Releases the effect, data, click handler and table row so the slot holds no soul.
        /// </summary>
        public void OnDestory()
        {
            destoryEffectGo();
            data = null;
            if (btn != null)
            {
                btn.onClick = null;
            }
            sysSoul = null;
        }
    }
}
