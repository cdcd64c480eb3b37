/*
 * Shows a reward tip in three forms: liveness rewards from SysLivenessVo, purchase-target items
 * from PBuyTarget, or daily gift rewards from PDailyGiftItem. Each OpenView overload stores its
 * source and nulls the other two, then opens the view. HandleAfterOpenView sets a header line from
 * whichever source is set and hides the slots used last time. It then fills one item slot per
 * reward, reusing children named by index under get/items or cloning slot "0", and repositions the
 * grid. The games list carries the slots in use from one opening to the next.
 */
using com.game.module.test;
using System.Collections.Generic;
using PCustomDataType;
using UnityEngine;
using XLua;
using com.game;
using com.game.manager;
using com.game.utils;
using Com.Game;

using com.game.consts;
using com.game.data;
[Hotfix(HotfixFlag.Stateless)]
public class HuoYueTipsView : BaseView<HuoYueTipsView>
{
    public Button btn_close;
    public UIGrid grid;
    private UILabel desc;
    private SysLivenessVo vo;
    private PBuyTarget buyVo;
    private PDailyGiftItem GiftVo;
    /// <summary>
    /// Slots activated during the last opening; the next opening hides them and clears this list
    /// before filling slots again.
    /// </summary>
    List<GameObject> games=new List<GameObject>();

    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    public override string url
    {
        get
        {
            return "UI/Tips/HuoYueTips/HuoYueTipsView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopUILabyer;
        }
    }

    public override bool IsAdaptive
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Fixed values rather than measured from a widget, unlike views that read their background
    /// size.
    /// </summary>
    public override float GetPanelWidth()
    {
        return -450;
    }

    public override float GetPanelHeight()
    {
        return -48;
    }

    /// <summary>
    /// The three overloads give HandleAfterOpenView one source to render; passing null to any of
    /// them leaves all three null, and only the header step runs.
    /// </summary>
    public void OpenView(PDailyGiftItem vo) {
        GiftVo = vo;
        this.vo = null;
        buyVo = null;
        OpenView();
    }

    public void OpenView(SysLivenessVo vo)
    {
        GiftVo = null;
        buyVo = null;
        this.vo = vo;
        OpenView();
    }

    public void OpenView(PBuyTarget vo)
    {
        GiftVo = null;
        this.vo = null;
        buyVo = vo;
        OpenView();
    }

    protected override void Init()
    {
        FindInChild<UIWidgetContainer>("mask").onClick = (GameObject e) =>
        {
            CloseView();
        };
        btn_close = this.FindInChild<Button>("btn_close");
        grid = this.FindInChild<UIGrid>("get/items");
        btn_close.onClick = OnCloseClick;
        desc = FindInChild<UILabel>("get");
    }

    protected override void HandleAfterOpenView()
    {
        if (buyVo!=null)
        {
            // The header checks buyVo first, then vo, then GiftVo, and appends a different
            // localized word in each case.
            FindInChild<UILabel>("huoyue").text = LanguageManager.GetWord("HuoYueTipsView_100") + buyVo.id + LanguageManager.GetWord("HuoYueTipsView_200");
        }
        else if (vo!=null)
        {
            FindInChild<UILabel>("huoyue").text = vo.unikey + LanguageManager.GetWord("HuoYueTipsView_300");
        }
        else if (GiftVo!=null)
        {
            FindInChild<UILabel>("huoyue").text = GiftVo.val + LanguageManager.GetWord("HuoYueTipsView_400");
        }
        
        foreach (var item in games)
        {
            item.SetActive(false);
        }
        games.Clear();
        
        // Slot "0" is the template for new slots, so it gets an ItemContainer even when nothing
        // will be shown.
        GameObject item0 = NGUITools.FindChild(gameObject, "get/items/0");
        NGUITools.AddMissingComponent<ItemContainer>(item0);
        
        // With no source set, no slot is shown: the previous slots are already hidden and the grid
        // is not repositioned.
        if (buyVo==null&&vo==null&&GiftVo==null)
        {
            return;
        }
        
        if (vo!=null)
        {
            // Each row is read as id at [0], count at [1] and bind at [2].
            uint[][] rewards = vo.reward;            
            for (int i = 0;i<rewards.Length;i++)
            {
                GameObject item;
                GameObject game;
                ItemContainer container;
                uint[] reward = rewards[i];
                
                // Slots are reused by index name. For example, if three rewards are shown and
                // children "0" and "1" exist, index 2 clones item0 under the same parent.
                if (NGUITools.FindChild(gameObject, "get/items/" + i))
                {
                    game = item = NGUITools.FindChild(gameObject, "get/items/" + i);
                    container = item.GetComponent<ItemContainer>();
                }
                else
                {
                    game = item = NGUITools.AddChild(item0.transform.parent.gameObject, item0);
                    container = NGUITools.AddMissingComponent<ItemContainer>(item);
                }
                // desc is only set inside the loops, so an empty reward list leaves it unchanged.
                desc.text = LanguageManager.GetWord("HuoYueTipsView_500");
                // The clone is renamed to its index so that later openings find it by name and do
                // not clone it again.
                item.name = i.ToString();
                
                // The container is re-initialized on every reuse, so values left from another
                // source are replaced.
                container.initContainer();
                GameObject bg = container.gameObject.transform.Find("background").gameObject;
                bg.GetComponent<UISprite>().spriteName = "frame_item";
                container.setGoods(reward[0]);
                NGUITools.FindInChild<UILabel>(game, "num").text = reward[1].ToString();
                // The bind value is truncated to a byte, so only its low eight bits reach SetBind.
                container.SetBind((byte)reward[2]);
                container.updateGoodsSprite();
                game.SetActive(true);
                games.Add(game);
            }
        }
        
        if (buyVo != null)
        {
            // Same slot reuse as the liveness branch; each PBuyTarget item gives its id, count and
            // bind directly.
            for (int i = 0; i < buyVo.items.Count; i++)
            {
                GameObject item;
                GameObject game;
                ItemContainer container;
                if (NGUITools.FindChild(gameObject, "get/items/" + i))
                {
                    game = item = NGUITools.FindChild(gameObject, "get/items/" + i);
                    container = item.GetComponent<ItemContainer>();
                }
                else
                {
                    game = item = NGUITools.AddChild(item0.transform.parent.gameObject, item0);
                    container = NGUITools.AddMissingComponent<ItemContainer>(item);
                }
                desc.text = LanguageManager.GetWord("HuoYueTipsView_600");
                item.name = i.ToString();
                
                container.initContainer();
                GameObject bg = container.gameObject.transform.Find("background").gameObject;
                bg.GetComponent<UISprite>().spriteName = "frame_item";
                container.setGoods(buyVo.items[i].id);
                NGUITools.FindInChild<UILabel>(game, "num").text = buyVo.items[i].count.ToString();
                container.SetBind(buyVo.items[i].bind);
                container.updateGoodsSprite();
                game.SetActive(true);
                games.Add(game);
            }
        }

        if (GiftVo != null)
        {
            // Same slot reuse for daily gift rewards, read from GiftVo.reward.
            for (int i = 0; i < GiftVo.reward.Count; i++)
            {
                GameObject item;
                GameObject game;
                ItemContainer container;
                if (NGUITools.FindChild(gameObject, "get/items/" + i))
                {
                    game = item = NGUITools.FindChild(gameObject, "get/items/" + i);
                    container = item.GetComponent<ItemContainer>();
                }
                else
                {
                    game = item = NGUITools.AddChild(item0.transform.parent.gameObject, item0);
                    container = NGUITools.AddMissingComponent<ItemContainer>(item);
                }
                desc.text = LanguageManager.GetWord("HuoYueTipsView_700");
                item.name = i.ToString();

                container.initContainer();
                GameObject bg = container.gameObject.transform.Find("background").gameObject;
                bg.GetComponent<UISprite>().spriteName = "frame_item";
                container.setGoods(GiftVo.reward[i].id);
                NGUITools.FindInChild<UILabel>(game, "num").text = GiftVo.reward[i].count.ToString();
                container.SetBind(GiftVo.reward[i].bind);
                container.updateGoodsSprite();
                game.SetActive(true);
                games.Add(game);
            }
        }
        // Lays out the active slots; slots hidden from a larger earlier opening are left out of
        // the layout.
        grid.Reposition();
    }

    private void OnCloseClick(GameObject obj)
    {
        base.CloseView();
    }
}
