/*
 * Wraps one grid cell's GameObject. Init finds the lock and currency sprites and the name and
 * price labels by child name, then attaches an ItemContainer with its tips turned off. IsLock
 * shows or hides the lock, currency and price widgets together. Setting Available to false swaps
 * the name for a localized word and clears the price and currency.
 */
using com.game.module.test;
using System;
using UnityEngine;

internal class ExtraGrid
{
    public GameObject Go;
    public UISprite SpLock;
    public UISprite SpCurrency;
    public UILabel LabelPrice;
    public UILabel LabelName;
    public ItemContainer Item;

    private bool isLock;
    private bool available;

    public bool IsLock
    {
        get { return this.isLock; }
        set
        {
            this.isLock = value;
            NGUITools.SetActive(SpLock, this.isLock);
            NGUITools.SetActive(SpCurrency, this.isLock);
            NGUITools.SetActive(LabelPrice, this.isLock);
        }
    }

    public bool Available
    {
        get { return this.available; }
        set
        {
            this.available = value;
            // Setting Available to true changes no widgets; only false rewrites the name, price
            // and currency.
            if (!this.available)
            {
                LabelName.text = LanguageManager.GetWord("ConstellationView_1000");
                LabelPrice.text = String.Empty;
                NGUITools.SetActive(SpCurrency, false);
            }
        }
    }

    internal void Init(GameObject go)
    {
        this.Go = go;
        SpLock = NGUITools.FindInChild<UISprite>(go, "lock");
        SpCurrency = NGUITools.FindInChild<UISprite>(go, "currency");
        LabelName = NGUITools.FindInChild<UILabel>(go, "name");
        LabelPrice = NGUITools.FindInChild<UILabel>(go, "price");
        // AddMissingComponent reuses an ItemContainer already on the object, so a repeated Init
        // does not add a second one.
        Item = NGUITools.AddMissingComponent<ItemContainer>(this.Go).initContainer();
        Item.setTipsActive(false);
    }
}
