/*
 * Lets the player ask an online friend to help fill one silk-road box. Open stores the run record
 * and opens the view. After opening, setItems lists boxes still short of their count and not yet
 * helped in up to three slots, and setFreinds lists online friends by reusing, adding or hiding
 * grid children. Toggling a box stores its pos and toggling a friend stores its role id, and the
 * help button sends both through SilkRoadControl.ForHelp and closes the view.
 */
using Proto;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Friend;
using com.game.vo;
using UnityEngine;
using com.game.Public.Message;
using com.game.utils;
using com.game.consts;




namespace Assets.Scripts.com.game.module.SilkRoad
{
    class SilkRoadHelpView : BaseView<SilkRoadHelpView>
    {
        #region  各种 必备回调

        public override string url { get { return "UI/SilkRoad/SilkRoadHelpView.assetbundle"; } }

        public override bool IsShowMoney { get { return true; } }

        public override bool isDestroy { get { return true; } }

        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        #endregion

        PCustomDataType.PSilkRoads vo;
        UIGrid gridFriends;
        GameObject goFriendsTemplate;
        GameObject items;


        /// <summary>
        /// posSelect -1 and friendSelect 0 mean nothing is chosen; onHelp refuses to send while
        /// either one holds, and Clear resets both.
        /// </summary>
        public SilkRoadHelpView()
        {
            posSelect = -1;
        }

        public override void Clear()
        {
            base.Clear();
            vo = null;
            friendSelect = 0;
            posSelect = -1;
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btnHelp").onClick = onHelp;
            gridFriends = this.FindInChild<UIGrid>("friends");
            // The template is the grid's own child "friends/0", so the first friend reuses it and
            // later friends are cloned from it.
            goFriendsTemplate = FindChild("friends/0");

            items = FindChild("items");
            this.FindInChild<Button>("btnClose").onClick = (o) => { CloseView(); };
        }

        private void onHelp(GameObject go)
        {
            if (friendSelect == 0 || posSelect == -1)
            {
                MessageManager.Show(LanguageManager.GetWord("SilkRoadHelpView_100"));
                return;
            }
            Singleton<SilkRoadControl>.Instance.ForHelp(friendSelect, (byte)posSelect);
            CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            setItems();
            setFreinds();
        }





        private void setFreinds()
        {
            List<PCustomDataType.PRelationInfo> listRaw = Singleton<FriendMode>.Instance.friendsList;

            List<PCustomDataType.PRelationInfo> listFreinds = new List<PCustomDataType.PRelationInfo>();
            // Only friends whose isOnline is nonzero are listed.
            foreach (var v in listRaw)
            {
                if (v.isOnline != 0)
                {
                    listFreinds.Add(v);
                }
            }
            int count = listFreinds.Count;
            int countOld = gridFriends.transform.childCount;
            // Loops over the larger of the friend count and the child count. For example, 2
            // friends and 4 children hide children 2 and 3, while 5 friends and 4 children fill
            // the 4 and add a fifth. A reused child that was hidden shows again because
            // Friend.setInfo activates it.
            int countMax = count > countOld ? count : countOld;
            for (int i = 0; i < countMax; i++)
            {

                if (i + 1 > count)
                {
                    gridFriends.transform.GetChild(i).gameObject.SetActive(false);
                }
                else if (i + 1 > countOld)
                {
                    GameObject go = NGUITools.AddChild(gridFriends.gameObject, goFriendsTemplate);
                    setFriendInfo(go, listFreinds[i]);
                }
                else
                {
                    setFriendInfo(gridFriends.transform.GetChild(i).gameObject, listFreinds[i]);
                }
            }
        }

        private void setFriendInfo(GameObject go, PCustomDataType.PRelationInfo info)
        {
            Friend item = NGUITools.AddMissingComponent<Friend>(go);
            item.init();
            item.setInfo(info);
            // Assigned on each bind, so it replaces any earlier handler instead of adding a second
            // one.
            go.GetComponent<UIToggle>().onStateChange = onFriend;
        }

        private void onFriend(bool state)
        {
            if (state)
            {
                // The chosen roleId is read back from the Friend component bound to the toggled
                // object.
                friendSelect = UIToggle.current.gameObject.GetComponent<Friend>().info.roleId;
            }
        }

        private void setItems()
        {
            int count = 0;
            // Qualifying boxes are packed into slots in order, so the slot index follows the
            // running count, not the box index; the loop below hides slots from count up to index
            // 2.
            for (int i = 0; i < vo.boxes.Count; i++)
            {
                PCustomDataType.PSilkRoadsBox box = vo.boxes[i];
                if (box.nowNum < box.num && box.isHelp == 0)
                {
                    setItemInfo(items.transform.GetChild(count).gameObject, box);
                    count++;
                }
            }
            for (int i = count; i < 3; i++)
            {
                items.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 物品信息对应的ui go
        /// </summary>
        private void setItemInfo(GameObject go, PCustomDataType.PSilkRoadsBox box)
        {
            go.SetActive(true);
            // The pos is stored as the object name so onItem can parse it back into posSelect; it
            // must fit in an sbyte.
            go.name = box.pos + string.Empty;
            go.GetComponent<UIToggle>().onStateChange = onItem;
            ItemContainer icon = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(go, "icon"));
            icon.initContainer();
            icon.setGoods(box.goodsId);
            icon.setItemCount(box.num);
            icon.updateGoodsSprite();

            string name;
            string color;
            GoodsConst.GetNameColor(box.goodsId, out name, out color);

            NGUITools.FindInChild<UILabel>(go, "name").text = ColorUtils.GetColorText(color, name);

            // The reward line uses only the reward's name, without its colour, followed by its
            // count.
            GoodsConst.GetNameColor(box.reward.id, out name, out color);
            NGUITools.FindInChild<UILabel>(go, "reward").text = name + "×" + box.reward.count;
        }

        private void onItem(bool state)
        {
            if (state)
            {
                // Only a toggle turning on changes the choice; turning off leaves the last pos
                // selected.
                posSelect = sbyte.Parse(UIToggle.current.gameObject.name);
            }
        }

        ulong friendSelect;
        sbyte posSelect;
        internal void Open(PCustomDataType.PSilkRoads vo)
        {
            this.vo = vo;
            base.OpenView();
        }

        /// <summary>
        /// Left empty so the view opens only through Open, which stores vo before
        /// HandleAfterOpenView reads it.
        /// </summary>
        public override void OpenView()
        {
        }
    }
}
