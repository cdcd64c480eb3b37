/*
 * Shows three pray options and a scrolling list of pray messages, both backed by MarryMode and
 * MarryControl. Init wires each option's button, icon, name and cost, then asks MarryControl for
 * the pray info. When MarryMode raises data code 3, the list is rebuilt from MarryPrayList and the
 * option buttons are enabled or disabled from IsPray. Each option button sends its pray ID through
 * MarryControl.Pray.
 */
using System;
using UnityEngine;
using com.game.module.test;

namespace com.game.module.marry
{
    public class MarryPrayChatView : BaseView<MarryPrayChatView>
    {
        public override string url
        {
            get { return "UI/Marry/MarryPrayChat.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override bool IsNeedGC
        {
            get { return true; }
        }

        protected override void GC()
        {
            base.GC();
            // After the base cleanup, this clears the main texture on the material of the title
            // sprite's atlas, so the material stops referencing it once the view is collected.
            var atlas = FindInChild<UISprite>("bg/title/di1").atlas;
            atlas.spriteMaterial.SetTexture("_MainTex", null);
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate (GameObject obj) { CloseView(); };

            // The pray options are children named pray0 to pray2; initPrayItem and SetBtnEnabled
            // both rely on those names.
            for (byte i = 0; i < 3; i++)
            {
                initPrayItem(i);
            }

            Singleton<MarryControl>.Instance.GetPrayInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated += this.DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated -= this.DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only code 3 rebuilds the list; every other update code is ignored here.
            if (code == 3)
            {
                UIGrid gridPrayList = FindInChild<UIGrid>("chatList/grid");
                GameObject obj_tem = null;
                // The loop runs up to the larger of the list count and the child count, so extra
                // rows from a longer earlier list are reached and hidden.
                for (int i = 0; i < Singleton<MarryMode>.Instance.MarryPrayList.Count || i < gridPrayList.transform.childCount; i++)
                {
                    // Rows are found by name, and each row is renamed to its index, so row i is
                    // always the child named i.
                    GameObject chatItem = FindChild("chatList/grid/" + i);

                    if (i < Singleton<MarryMode>.Instance.MarryPrayList.Count)
                    {
                        PCustomDataType.PMarryPray data = Singleton<MarryMode>.Instance.MarryPrayList[i];

                        if (chatItem == null)
                        {
                            // A missing row is cloned from the last existing row found, so the
                            // rows share one layout.
                            chatItem = NGUITools.AddChild(gridPrayList.gameObject, obj_tem);
                        }
                        else
                        {
                            obj_tem = chatItem;
                        }
                        chatItem.SetActive(true);
                        chatItem.name = i.ToString();
                        // Alternates two background sprites, starting with liebiaodi2 on even
                        // rows.
                        NGUITools.FindInChild<UISprite>(chatItem, "bg").spriteName = (i % 2 == 0) ? "liebiaodi2" : "liebiaodi3";
                        NGUITools.FindInChild<UILabel>(chatItem, "time").text = consts.ColorConst.GreenText(utils.TimeUtil.GetTimeHhmm(data.time));
                        NGUITools.FindInChild<UILabel>(chatItem, "name").text = consts.ColorConst.Color1Text(data.name);
                        NGUITools.FindInChild<UILabel>(chatItem, "desc").text = consts.ColorConst.Color4Text(LanguageManager.GetWord("MarryPrayChatView_100")) + Singleton<MarryMode>.Instance.GetMarryPrayString(data.type);
                    }
                    else
                    {
                        if (chatItem != null) chatItem.SetActive(false);
                    }
                }
                gridPrayList.Reposition();
                SetBtnEnabled();
            }
        }

        private void SetBtnEnabled()
        {
            for (byte i = 0; i < 3; i++)
            {
                GameObject itemObj = FindChild("pray" + i);
                // While IsPray is true all three buttons are disabled; otherwise they are enabled.
                NGUITools.FindInChild<Button>(itemObj, "btn_ok").isEnabled = !Singleton<MarryMode>.Instance.IsPray;
            }
        }

        private void initPrayItem(byte index)
        {
            GameObject prayGo = FindChild("pray" + index);
            // Option index 0 to 2 maps to pray ID 1 to 3, goods ID 400012 + index and price ID
            // 4503 + index; for example, index 2 gives pray ID 3, goods 400014 and price 4505.
            byte prayId = (byte)(index + 1);
            NGUITools.FindInChild<Button>(prayGo, "btn_ok").onClick = delegate (GameObject o) { Singleton<MarryControl>.Instance.Pray(prayId); };
            ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(prayGo, "item"));
            uint itemID = (uint)400012 + index;
            itemContainer.setGoods(itemID, 0, true);
            itemContainer.updateGoodsSprite(true);
            UILabel lbItName = NGUITools.FindInChild<UILabel>(prayGo, "itName");
            string iName = null;
            Color itColor;
            consts.GoodsConst.GetNameColor(itemID, out iName, out itColor);
            lbItName.text = iName;
            lbItName.color = itColor;
            UILabel lbl_cost = NGUITools.FindInChild<UILabel>(prayGo, "cost/num");
            com.game.data.SysPriceVo sysPriceVo = manager.BaseDataMgr.instance.GetDataById<com.game.data.SysPriceVo>((uint)(4503 + index));
            uint[] gold = sysPriceVo.gold;
            // Shows the first gold price when one exists and otherwise falls back to the first
            // diamond price.
            if (gold.Length > 0)
            {
                lbl_cost.text = gold[0].ToString();
            }
            else
            {
                gold = sysPriceVo.diam;
                lbl_cost.text = gold[0].ToString();
            }
        }
    }
}
