/*
 * Turns a Button into a slot that shows one trump. The slot has layered frame, icon, colour border
 * and highlight sprites, plus optional level, quality, HP, death and drag-hint widgets that are
 * found by name. initContainer builds or reuses those children once, hides the content and wires a
 * SimpleRepeatButton: a long press opens trump tips and a release closes them. setTrumpId or
 * setTrumpVO then fill the slot through ItemManager and store the tips payload. Both rely on
 * initContainer having run first, because they use repeatBtn and the sprites it sets up.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.vo;
using com.game.manager;
using com.game.consts;
using com.game.module.test;
using Com.Game.Module.Manager;
using Com.Game.Module.Tips;
using Com.Game.Module.Trump;
using com.game.data;
using System;
using com.game.Public.UICommon;
using FORCEINLINE = System.Runtime.CompilerServices.MethodImplAttribute;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class TrumpContainer : Button
{
    /// <summary>
    /// Guards initContainer so the children and the repeat button callbacks are set up only on the
    /// first call.
    /// </summary>
    protected bool _isInit = false;
    [HideInInspector]
    public UISprite spriteBackground;
    [HideInInspector]
    public UISprite spriteIcon;
    [HideInInspector]
    protected UISprite spriteColorBorder;
    [HideInInspector]
    public UISprite spriteHightlight;
    [HideInInspector]
    public UISprite spriteSelect;
    [HideInInspector]
    public UISprite spriteEffectGround;
    public UISlider sld_hp;
    bool _tipsActive = true; //是否需要打开tips
    public UISprite quality;
    public GameObject lv;

    public GameObject stars;

    public UILabel dead;

    SimpleRepeatButton repeatBtn;
    public TrumpVo trumpVo;
    public UILabel lab_dragDesc;
    bool _select = false;
    /// <summary>
    /// tipsHoldTime is passed straight to the repeat button's holdTime, which controls how long a
    /// press lasts before tips open. It defaults to 0.5.
    /// </summary>
    public TrumpContainer initContainer(float tipsHoldTime = 0.5f)
    {
        if (!_isInit)
        {
            GameObject n = NGUITools.FindChild(this.gameObject, ItemContainer.IC_BACKGROUND);
            if (n == null)
            {
                n = new GameObject(ItemContainer.IC_BACKGROUND);
                n.transform.parent = this.gameObject.transform;
                n.transform.localPosition = Vector3.zero;
                n.transform.localScale = Vector3.one;
            }

            // An existing UISprite is reused with its own settings. The defaults below apply only
            // to a newly added sprite, and the same holds for every layer in this method.
            spriteBackground = n.GetComponent<UISprite>();
            if (spriteBackground == null)
            {
                spriteBackground = n.AddComponent<UISprite>();
                spriteBackground.depth = 2000;
                spriteBackground.type = UISprite.Type.Sliced;
                spriteBackground.SetDimensions(90, 90);
                spriteBackground.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                spriteBackground.spriteName = "frame_item";
            }

            GameObject ground = NGUITools.FindChild(this.gameObject, ItemContainer.IC_EFFECT_BACKGROUND);
            if (ground == null)
            {
                ground = new GameObject(ItemContainer.IC_EFFECT_BACKGROUND);
                ground.transform.parent = this.gameObject.transform;
                ground.transform.localPosition = Vector3.zero;
                ground.transform.localScale = Vector3.one;
            }

            spriteEffectGround = ground.GetComponent<UISprite>();
            if (spriteEffectGround == null)
            {
                spriteEffectGround = ground.AddComponent<UISprite>();
                // Depths rise from the background at 2000 through the effect ground at 2001, the
                // icon at 2002 and the colour border at 2005 to the highlight at 2007, so later
                // layers draw on top.
                spriteEffectGround.depth = 2001;
                spriteEffectGround.type = UISprite.Type.Sliced;
                spriteEffectGround.SetDimensions(90, 90);
                spriteEffectGround.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                spriteEffectGround.spriteName = "frame_item";
            }

            GameObject m = NGUITools.FindChild(this.gameObject, ItemContainer.IC_ICON);
            if (m == null)
            {
                m = new GameObject(ItemContainer.IC_ICON);
                m.transform.parent = this.gameObject.transform;
                m.transform.localPosition = Vector3.zero;
                m.transform.localScale = Vector3.one;
            }
            spriteIcon = m.GetComponent<UISprite>();
            if (spriteIcon == null)
            {
                spriteIcon = m.AddComponent<UISprite>();
                spriteIcon.depth = 2002;
                // At 80x80 the icon sits inside the 90x90 frame layers.
                spriteIcon.SetDimensions(80, 80);
            }


            GameObject cbNode = NGUITools.FindChild(this.gameObject, ItemContainer.IC_COLOR_BORDER);
            if (cbNode == null)
            {
                cbNode = new GameObject(ItemContainer.IC_COLOR_BORDER);
                cbNode.transform.parent = this.gameObject.transform;
                cbNode.transform.localPosition = Vector3.zero;
                cbNode.transform.localScale = Vector3.one;
            }
            spriteColorBorder = cbNode.GetComponent<UISprite>();
            if (spriteColorBorder == null)
            {
                spriteColorBorder = cbNode.AddComponent<UISprite>();
                spriteColorBorder.depth = 2005;
                spriteColorBorder.type = UISprite.Type.Sliced;
                spriteColorBorder.SetDimensions(90, 90);
            }

            GameObject hlNode = NGUITools.FindChild(this.gameObject, ItemContainer.IC_HIGHTLIGHT);
            if (hlNode == null)
            {
                hlNode = new GameObject(ItemContainer.IC_HIGHTLIGHT);
                hlNode.transform.parent = this.gameObject.transform;
                hlNode.transform.localPosition = Vector3.zero;
                hlNode.transform.localScale = Vector3.one;
            }
            spriteHightlight = hlNode.GetComponent<UISprite>();
            if (spriteHightlight == null)
            {
                spriteHightlight = hlNode.AddComponent<UISprite>();
                spriteHightlight.depth = 2007;
                spriteHightlight.type = UISprite.Type.Sliced;
                // At 105x105 the highlight reaches past the 90x90 frames and outlines the slot.
                spriteHightlight.SetDimensions(105, 105);
                spriteHightlight.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                spriteHightlight.spriteName = "frame_item_Selected";
            }

            // Hands the highlight sprite to the base Button's highLight member and starts it
            // hidden.
            highLight = spriteHightlight;
            NGUITools.SetActive(spriteHightlight, false);

            sld_hp = this.FindInChild<UISlider>("sld_hp");
            if (sld_hp != null)
            {
                // The HP bar starts hidden, and in this class only setHpRate shows it again.
                sld_hp.SetActive(false);
            }

            spriteSelect = this.FindInChild<UISprite>("select");

            quality = this.FindInChild<UISprite>("five");
            if (quality != null)
            {
                // Depth 2050 lifts the quality badge above every frame layer.
                quality.depth = 2050;
            }

            stars = this.FindChild("stars");

            lv = this.FindChild("lv");

            dead = this.FindInChild<UILabel>("dead");

            n.SetActive(true);

            lab_dragDesc = this.FindInChild<UILabel>("dragDesc");

            // The slot starts empty: the icon and border are hidden, the extras are off and the
            // drag hint is shown.
            setOtherActive(false);

            BoxCollider boxCollider = this.gameObject.GetComponent<BoxCollider>();
            // A collider already on the object is kept as it is. Otherwise a 100x100 collider
            // centred on the slot is added.
            if (boxCollider == null)
            {
                boxCollider = NGUITools.AddMissingComponent<BoxCollider>(this.gameObject);
                boxCollider.center = Vector3.zero;
                boxCollider.size = new Vector3(100, 100);
            }

            //长按点击
            repeatBtn = NGUITools.AddMissingComponent<SimpleRepeatButton>(this.gameObject);
            
            // Releasing closes the trump tips view. Holding past holdTime calls
            // OnTrumpRepeatePress with the data last given to SetData.
            repeatBtn.onRelease = OnTrumpRelease;
            repeatBtn.onRepeatPress = OnTrumpRepeatePress;
            repeatBtn.holdTime = tipsHoldTime;

            _isInit = true;
        }
        return this;
    }
    public void setTrumpId(uint trumpID)
    {
        // Id 0 marks an empty slot. The content is hidden and the tips data is cleared, so a long
        // press opens nothing.
        if (trumpID != 0)
        {
            setOtherActive(true);
            // showOther is not passed on this path, so the level and quality widgets stay hidden.
            Singleton<ItemManager>.Instance.InitItem(this.gameObject, trumpID, ItemType.Trump, null, true);

            repeatBtn.SetData(trumpID);
        }
        else
        {
            setOtherActive(false);
            repeatBtn.SetData(null);
        }
    }

    public void setTrumpVO(TrumpVo trumpVo, bool showOther = false)
    {
        this.trumpVo = trumpVo;
        // A null trumpVo empties the slot, and showOther only matters when a trump is present.
        setOtherActive(trumpVo == null ? false : true, showOther);
        if (trumpVo != null)
        {
            Singleton<ItemManager>.Instance.InitItem(this.gameObject, trumpVo.trumpId, ItemType.Trump, null, true);
            SysTrumpVo sysTrumpVo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpVo.trumpId);
            // The border sprite and the effect ground both follow the trump's title, through
            // TrumpLogic and UIUtils; the effect ground name gets a trailing "1".
            spriteColorBorder.spriteName = TrumpLogic.GetTrumpColorBorder(trumpVo.SysTrump.title);
            // Resizing the border to the background keeps them aligned even when a prefab supplies
            // a background of another size.
            spriteColorBorder.SetDimensions(spriteBackground.width, spriteBackground.height);
            spriteEffectGround.spriteName = UIUtils.getItemFrameNameByColor(trumpVo.SysTrump.title) + "1";
            if (showOther)
            {
                // Assumes that lv has a child label named lv and that quality exists whenever
                // showOther is true.
                NGUITools.FindInChild<UILabel>(lv, "lv").text = trumpVo.pTrump.level+"";
                quality.spriteName = UIUtils.GetAttTypeImageName(trumpVo.SysTrump.type);
            }
        }

        // Stores the whole TrumpVo, or null, as the tips payload that a long press hands to
        // openTrumpTips.
        repeatBtn.SetData(trumpVo);
    }
    public void setTipsData(System.Object data)
    {
        // Replaces the tips payload with any object openTrumpTips should receive, for example
        // after setTrumpVO has stored the TrumpVo.
        repeatBtn.SetData(data);
    }
    private void OnTrumpRelease(GameObject go, System.Object data)
    {
        Singleton<Assets.Scripts.com.game.module.Tips.TrumpTipsView>.Instance.CloseView();
    }
	
    private void OnTrumpRepeatePress(GameObject go, System.Object data)
    {
        // No tips open when they were switched off through setTipsActive or when the slot holds no
        // data. The pressed object's Button is used as the anchor.
        if (_tipsActive && data != null)
        {
            
            Singleton<TipsManager>.Instance.openTrumpTips(data, go.GetComponent<Button>(), PopupRule.A_AutoRule);
        }
    }

    /// <summary>
    /// Shows the first star sprites among star0 to star6 under go, at depth 2060. For example, star
    /// 3 shows star0 to star2, and 7 or more shows all seven.
    /// </summary>
    private void setStars(GameObject go, uint star)
    {
        List<UISprite> starslist = new List<UISprite>();
        for (int i = 0; i < 7; i++)
        {
            starslist.Add(NGUITools.FindInChild<UISprite>(go, "star" + i));
        }
        for (int x = 0; x < starslist.Count; x++)
        {
            starslist[x].depth = 2060;
            NGUITools.SetActive(starslist[x], x < star);
        }
    }

    private void setOtherActive(bool icon, bool other = false)
    {
        NGUITools.SetActive(spriteIcon, icon);
        NGUITools.SetActive(spriteColorBorder, icon);
        // Extras can only show alongside the icon, so setOtherActive(false, true) still hides
        // them.
        other = other && icon;

        if (quality != null)
        {
            NGUITools.SetActive(quality, other);
        }
        if (stars != null)
        {
            // The stars container is always hidden here, whatever the arguments.
            stars.SetActive(false);
        }
        if (lv != null)
        {
            lv.SetActive(other);
        }
        // The HP bar and the death label are only ever hidden here and never shown; setHpRate is
        // what shows them.
        if (sld_hp != null && !other)
        {
            sld_hp.SetActive(other);
        }
        if (dead != null && !other)
        {
            NGUITools.SetActive(dead, other);
        }

        if (lab_dragDesc != null)
        {
            // The drag hint is the inverse of the icon, so it is visible only on an empty slot.
            NGUITools.SetActive(lab_dragDesc, !icon);
        }

    }
    /// <summary>
    /// 设置打开tips开关,true为可打开
    /// </summary>
    public void setTipsActive(bool value = true)
    {
        _tipsActive = value;
    }
    public void setEnabled(bool enabled)
    {
        // Before initContainer has run there is no icon, so this call does nothing.
        if (spriteIcon == null)
        {
            return;
        }
        spriteIcon.IsGray = !enabled;
    }

    /// <summary>
    /// Selecting shows the select sprite and grays the icon and the level text. Deselecting
    /// restores the white level text and the normal icon.
    /// </summary>
    public bool selected
    {
        get
        {
            return _select;
        }
        set
        {
            _select = value;
            if (spriteSelect != null)
                NGUITools.SetActive(spriteSelect, _select);

            if (lv != null)
            {
                NGUITools.FindInChild<UILabel>(lv, "lv").color = _select?ColorConst.GRAY_COLOR: ColorConst.WHITE_COLOR;
            }
            SetSpriteGray(_select);
        }
    }

    /// <summary>
    /// 设置HP血量体
    /// </summary>
    /// <param name="val"></param>
    public void setHpRate(float val)
    {
        if (sld_hp != null)
        {
            sld_hp.SetActive(true);
            if (dead != null)
            {
                // The death label appears only when the rate is exactly 0.
                NGUITools.SetActive(dead, val == 0);
            }
            BoxCollider b = sld_hp.GetComponent<BoxCollider>();
            if (b != null)
            {
                // Removing the slider's collider keeps the HP bar from taking presses over the
                // slot.
                UnityEngine.Object.Destroy(b);
            }

            sld_hp.value = val;
        }
    }

    /// <summary>
    /// 改变状态
    /// </summary>
    /// <param name="val"></param>
    public void SetSpriteGray(bool val)
    {
        if (spriteIcon != null)
        {
            // Only the icon is grayed; the frames and the border keep their colours.
            NGUITools.SetSpriteGray(spriteIcon, val);
        }
    }
}
