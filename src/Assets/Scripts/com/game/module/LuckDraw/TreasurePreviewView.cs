/*
 * Previews the goods that the lucky draw can award for the diamond or the gold pool. The rows are
 * filtered to the player's job. All preview records are loaded once when the view is constructed.
 * Switching a money toggle on rebuilds the grid from the matching records, reusing, cloning or
 * hiding rows. The scroll view then resets to its start.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.consts;
using com.game.vo;
using com.game.module.test;
using Com.Game.Module.LuckDraw;
using com.game.utils;
using UnityEngine;

namespace Assets.Scripts.com.game.module.LuckDraw
{
internal class TreasurePreviewView : BaseView<TreasurePreviewView>
{
    /// <summary>
    /// The byte values are compared directly with SysTreasurePreview.type in getDatas: diamond is 1
    /// and gold is 2.
    /// </summary>
    private enum moneyType : byte
    {
        diamond = 1,
        gold,
    }

    private moneyType curMoneyType = moneyType.diamond;

    private UIGrid grid;
    private UIScrollView scrollView;
    private GameObject item;
    private UILabel lab_diamond_high;
    private UILabel lab_diamond_back;
    private UILabel lab_gold_high;
    private UILabel lab_gold_back;

    /// <summary>
    /// Holds every preview record, filled once in the constructor; getDatas filters it on each
    /// toggle change.
    /// </summary>
    private readonly List<SysTreasurePreview> datas;

    public TreasurePreviewView()
    {
        datas = BaseDataMgr.instance.GetDataListByType<SysTreasurePreview>();
    }

    public override string url
    {
        get { return "UI/LuckDraw/TreasurePreviewView.assetbundle";}
    }

    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopUILabyer;
        }
    }

    public override bool IsShowMoney
    {
        get { return true; }
    }

    protected override void Init()
    {
        grid = FindInChild<UIGrid>("items");
        scrollView = FindInChild<UIScrollView>("items");
        item = FindChild("items/0");

        // Setting up the template's ItemContainer here lets rows cloned from the template in
        // updateItems carry the same component.
        NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(item, "icon")).initContainer();

        FindInChild<Button>("btnClose").onClick = (go) =>
        {
            CloseView();
            Singleton<LuckDrawView>.Instance.gameObject.SetActive(true);
        };

        // onStateChange runs both when a toggle is switched on and when it is switched off, so the
        // grid is rebuilt only for the toggle that became active.
        FindInChild<UIToggle>("toggleMoney/diamond").onStateChange = (bool state) =>
                                                                    {
                                                                        if (state)
                                                                        {
                                                                            updateItems(moneyType.diamond);
                                                                        }
                                                                    };

        FindInChild<UIToggle>("toggleMoney/gold").onStateChange = (bool state) =>
                                                                    {
                                                                        if (state)
                                                                        {
                                                                            updateItems(moneyType.gold);
                                                                        }
                                                                    };

        lab_diamond_high = FindInChild<UILabel>("toggleMoney/diamond/hightlight/label");
        lab_diamond_back = FindInChild<UILabel>("toggleMoney/diamond/background/label");
        lab_gold_high = FindInChild<UILabel>("toggleMoney/gold/hightlight/label");
        lab_gold_back = FindInChild<UILabel>("toggleMoney/gold/background/label");

        // Each toggle has one label for its highlighted state and one for its background state,
        // and both get the same text.
        lab_diamond_high.text = lab_diamond_back.text = LanguageManager.GetWord("TreasurePreviewView_100");
        lab_gold_high.text    = lab_gold_back.text    = LanguageManager.GetWord("TreasurePreviewView_200");
    }

    /// <summary>
    /// Rows are matched to grid children by index name. Children beyond the filtered list are
    /// hidden, and missing ones are cloned from the template, with row 0 being the template itself.
    /// Example: 4 gold records against 6 existing rows fill rows 0–3 and hide rows 4 and 5.
    /// </summary>
    private void updateItems(moneyType mType)
    {
        curMoneyType            = mType;
        List<SysTreasurePreview> dataList    = getDatas(mType);
        int dataLength          = dataList.Count;
        int childLength         = grid.transform.childCount;
        int realLength          = dataLength > childLength ? dataLength : childLength;
        GameObject copyItem     = item;
        GameObject gridGo       = grid.gameObject;
        for (int i = 0; i < realLength; i++)
        {
            if ((i + 1) > childLength)
            {
                if (i != 0)
                {
                    copyItem = NGUITools.AddChild(gridGo, item);
                }
                // Only newly cloned rows are renamed; existing rows are already found by their
                // index name.
                copyItem.name = i.ToString();
                setInfo(copyItem, dataList[i]);
            }
            else if ((i + 1) > dataLength)
            {
                NGUITools.FindChild(gridGo, i.ToString()).SetActive(false);
            }
            else
            {
                setInfo(NGUITools.FindChild(gridGo, i.ToString()), dataList[i]);
            }
        }
        
        grid.Reposition();
        // Resets the scroll view to its start, so that a shorter list after switching the toggle
        // is not left scrolled past its end.
        scrollView.ResetPosition();
    }

    /// <summary>
    /// The record id is used as the goods id, and the count is always shown as 1.
    /// </summary>
    private void setInfo(GameObject go, SysTreasurePreview vo)
    {
        go.SetActive(true);
        ItemContainer item = NGUITools.FindInChild<ItemContainer>(go, "icon");
        uint itemId = vo.id;
        item.setGoods(itemId);
        item.setItemCount(1);
        item.updateGoodsSprite(true);

        string goodsName;
        string colorCode;
        GoodsConst.GetNameColor(itemId, out goodsName, out colorCode);
        NGUITools.FindInChild<UILabel>(go, "name").text = ColorUtils.GetColorText(colorCode, goodsName);
    }

    private List<SysTreasurePreview> getDatas(moneyType mType)
    {
        List<SysTreasurePreview> list = new List<SysTreasurePreview>();
        byte type = (byte)mType;
        for (int i = 0; i < datas.Count; i++)
        {
            SysTreasurePreview d = datas[i];
            // Keeps only records whose type matches the selected money type and whose subtype
            // matches the player's job.
            if (d.type == type && d.subtype == MeVo.instance.job)
            {
                list.Add(d);
            }
        }
        return list;
    }
}
}
