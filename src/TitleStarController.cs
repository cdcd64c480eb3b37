/*
 * Draws num / 10 star sprites in a horizontal row centred on a given position under this object,
 * with the icon chosen from num % 10. Star objects are cloned from an empty template, kept in a
 * pool and reused on later calls; pooled stars beyond the current count are hidden instead of
 * destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.com.game.module.Tips;
using com.game.module.test;
using Com.Game.Module.Manager;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class TitleStarController : MonoBehaviour
{
    /// <summary>
    /// Empty object used as the clone source for new stars; it has no parent.
    /// </summary>
    private GameObject template;
    /// <summary>
    /// Pool of star objects; it only grows, and surplus entries are deactivated.
    /// </summary>
    private List<GameObject> list;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowStars(int num, Vector2 pos,float scale = 1,int interval=28)
    {
        // ten is the star count and yu picks the icon; num = 24 gives two stars with yu = 4.
        int k = 0, ten = num / 10, yu = num % 10;

        if (ten > 0)
        {
            // A remainder of 0 to 3 gives "star07", 4 gives "star05", and 5 to 9 give "star09".
            string icon = yu <= 3 ? "star07" : (yu == 4 ? "star05" : "star09");
            // Stars draw one depth above this object's UISprite, which must be present.
            int depth = gameObject.GetComponent<UISprite>().depth + 1;
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            if (template == null)
            {
                template = new GameObject();
            }
            else
            {
                // Strips any UISprite from the template so new clones start without one.
                NGUITools.RemoveComponent<UISprite>(template);
            }
            if(list == null)
            {
                list = new List<GameObject>();
            }
            GameObject go = null;
            // Integer offset that centres the row: ten = 3 and interval = 28 give -28, placing
            // stars at -28, 0 and 28 from pos.x; ten = 2 and interval = 27 give -27 / 2 = -13.
            float xl = (1 - ten) * interval / 2;
            for (; k < ten; k++)
            {
                if (list.Count <= k)
                {
                    go = NGUITools.AddChild(gameObject, template);
                    list.Add(go);
                }
                else {
                    go = list[k];
                }
                // Pooled stars keep their UISprite; only new clones get one added here.
                UISprite sprite = go.AddMissingComponent<UISprite>();
                sprite.depth = depth;
                go.SetActive(true);
                sprite.enabled = true;
                sprite.atlas = atlas;
                sprite.name = "star" + k;
                sprite.spriteName = icon;
                sprite.MakePixelPerfect();
                go.transform.localScale = Vector3.one*scale;
                go.transform.localPosition = new Vector3(k * interval + xl + pos.x, pos.y, 0);
            }
        }
        // When ten is 0, k stays 0 and every pooled star is hidden.
        if (list != null)
        {
            for (int j = k; j < list.Count; j++)
            {
                list[j].SetActive(false);
            }
        }
    }

}
