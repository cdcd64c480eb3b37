/*
 * Extends UISprite so one call points a sprite at an item icon's atlas and names the sprite by its
 * icon id.
 */
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Manager;

/// <summary>
/// UISprite 扩展方法
/// </summary>
public static class ItemSpriteExt
{
    public static void SetItemIcon(this UISprite sp, long iconId)
    {
        sp.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId((uint)iconId);
        sp.spriteName = iconId.ToString();
        // Icon ids with no atlas fall back to a fixed common icon.
        if (sp.atlas == null)
        {
            sp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            sp.spriteName = "10000";
        }
    }
}
