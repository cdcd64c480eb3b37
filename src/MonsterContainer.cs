/*
 * Builds a clickable monster head icon out of child sprites and shows a given monster in it. Init
 * creates or reuses a background, an icon and an effect frame under the object. It stacks them by
 * depth, adds a collider and loads the monster head atlas, and it returns the container so calls
 * can be chained. setMonster must come after Init, because it writes into the icon sprite that
 * Init assigns.
 */
using UnityEngine;
using com.game.vo;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using Com.Game.Module.Manager;
using Com.Game.Module.Tips;
using FORCEINLINE = System.Runtime.CompilerServices.MethodImplAttribute;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class MonsterContainer : Button
{
    public SysMonsterVo monsterVo;
    private UISprite _iconSprite;
    public UISprite SpriteIcon {
        get { return _iconSprite;}
        private set {_iconSprite = value;}
    }

    private bool isInit = false;
    private UISprite effectBackground;
    private UISprite bgSprite;

    public MonsterContainer Init()
    {
        // The isInit flag turns repeated calls into no-ops, so the children, the 45 degree
        // rotations and the BoxCollider are added only once.
        if(!isInit)
        {
            GameObject bg = this.FindChild("background");
            GameObject effectBg = this.FindChild("effect_background");

            if(bg == null)
            {
                bg = new GameObject("background");
                bg.transform.parent = this.gameObject.transform;
                bg.transform.localPosition = Vector3.zero;
                bg.transform.localScale = Vector3.one;
            }
            // The defaults apply only when the node has no UISprite yet. A prefab's own sprite
            // keeps its settings, and bgSprite then stays null.
            if(bg.GetComponent<UISprite>() == null)
            {
                bgSprite = NGUITools.AddMissingComponent<UISprite>(bg);
                bgSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                bgSprite.spriteName = "frame_item";
                bgSprite.depth = 88;
                bgSprite.SetDimensions(62, 62);
                // Rotating the 62x62 frame by 45 degrees turns it into a diamond that sits behind
                // the square icon.
                bg.transform.Rotate(new Vector3(0, 0, 45));
            }
            GameObject go = this.FindChild("icon");
            if(go == null)
            {
                go = new GameObject("icon");
                go.transform.parent = this.gameObject.transform;
               
            }
            // Position and scale are reset even for an existing icon node, which the background
            // and effect nodes do not get.
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;

            SpriteIcon = NGUITools.AddMissingComponent<UISprite>(go);
            // Depth 90 keeps the icon above the background at 88 and the effect frame at 89.
            this.SpriteIcon.depth = 90;
            this.SpriteIcon.SetDimensions(60, 60);

            if (effectBg == null)
            {
                effectBg = new GameObject("effect_background");
                effectBg.transform.parent = this.gameObject.transform;
                effectBg.transform.localPosition = Vector3.zero;
                effectBg.transform.localScale = Vector3.one;
            }
            if (effectBg != null && effectBg.GetComponent<UISprite>() == null)
            {
                effectBackground = NGUITools.AddMissingComponent<UISprite>(effectBg);
                effectBackground.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                effectBackground.spriteName = "frame_item_O1";
                effectBackground.depth = 89;
                effectBackground.SetDimensions(58, 58);
                effectBg.transform.Rotate(new Vector3(0, 0, 45));
            }

            BoxCollider bc = this.gameObject.AddComponent<BoxCollider>();
            // The collider is sized from the icon after SetDimensions, so it covers 60x60 local
            // units.
            bc.size = this.SpriteIcon.localSize;

            this.SpriteIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
            isInit = true;
        }
        return this;
    }
    /// <summary>
    /// 设置怪物
    /// </summary>
    /// <param name="monsterId">怪物id</param>
    /// <param name="layerType">显示层级</param>
    public void setMonster(uint monsterId,ViewLayer layerType = ViewLayer.TopUILabyer,bool bigDiemension = false)
    {
        // The sprite name is the monster's configured icon value, looked up in the
        // MonsterHeadAtlas that Init assigned.
        this.SpriteIcon.spriteName = BaseDataMgr.instance.getSysMonsterVo(monsterId).icon.ToString();
        // Passes this container to TipsManager as the tips target, together with the requested
        // view layer and the automatic popup rule.
        Singleton<TipsManager>.Instance.openTipsByMonsterId(monsterId, this,PopupRule.A_AutoRule, layerType);
        SysMonsterVo vo = BaseDataMgr.instance.getSysMonsterVo(monsterId);
    }
}
