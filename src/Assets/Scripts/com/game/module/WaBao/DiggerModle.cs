/*
 * Holds the client state of treasure digging and drives the dig flow between server replies and
 * the UI. GetDiggerInfo stores the dig positions and turns those for the shovel goods 100021 and
 * 100022 into walk targets; AutoWabao closes the views and auto-walks to one of them, and arrival
 * sets the tips flag. GetListDiggerResult keeps the first server entry as the prize, appends
 * display-only items from the SysDigger table, shuffles them and opens DiggerView. getRewardAfter
 * shows the prize, and its alert callback nextWaBao can use another shovel and flag the next info
 * reply to walk again. goodsId, set by AutoWabao, is shared by the request, display-item and
 * follow-up steps.
 */
using System;
using System.Collections.Generic;
using PCustomDataType;
using com.net;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using com.game.module.effect;
using com.game.module.map;
using com.game.autoroad;
using com.elrinia.bases.display.controler;
using com.game.utils;
using Com.Game.Module.Role;
using com.game.module.main;
using com.game.vo;
using com.game;
using UnityEngine;
using System.IO;
using Proto;
using com.game.Public.Message;
using CommonNewItemsAlert = Com.Game.Module.CommonNewItemsAlert;

namespace Assets.Scripts.com.game.module.WaBao
{
    /// <summary>
    ///挖宝数据层
    /// </summary>
    class DiggerModle : BaseMode<DiggerModle>
    {
        /// <summary>
        /// 更新出个宝物的跳转
        /// </summary>
        public const int UPDATE_DIGGEREWARD = 1;
        private bool _showIsWAbao = false;
        /// <summary>
        /// Backed by _showIsWAbao, which ShowDiggerIcon sets on arrival at the dig point and
        /// GetListDiggerResult clears once a dig result comes in.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                return _showIsWAbao;
            }
            set
            {
                _showIsWAbao = value;
            }
        }
        #region 属性


        /// <summary>
        /// 挖出npc的id
        /// </summary>
        public static System.Collections.Generic.List<uint> list_DiggerId = new System.Collections.Generic.List<uint> { 100019,100020 };

        public static System.Collections.Generic.List<int> list_NpcId = new System.Collections.Generic.List<int> { 100135, 100136, 100137 };

        /// <summary>
        /// 铲子宝物数据
        /// </summary>
        public List<PDiggerPos> listDiggerPos;
        /// <summary>
        /// 挖宝宝箱数据
        /// </summary>
        public List<PDiggerTreasure> listDiggerResult;
        /// <summary>
        /// 展示挖宝的坐标（出生点）
        /// </summary>
        public RunPathVo CurRunPathVo_low;
        /// <summary>
        /// Walk target for goods 100022, built in GetDiggerInfo and set to null after a dig result
        /// for that goods; CurRunPathVo_low plays the same role for 100021.
        /// </summary>
        public RunPathVo CurRunPathVo_High;
        /// <summary>
        /// Index of the last insertion made by listSort; it is overwritten on each shuffle.
        /// </summary>
        public int pos;
        /// <summary>
        /// Type, id and count of the first entry of the last dig result; getRewardAfter may replace
        /// the id based on the type.
        /// </summary>
        private byte rewardType;
        private uint rewardGoodsId;
        private uint rewardNum;
        /// <summary>
        /// Shovel goods id chosen by AutoWabao; Request67_2, addShowItemToList and nextWaBao all
        /// read it, so AutoWabao must have run first.
        /// </summary>
        public uint goodsId;
        /// <summary>
        /// Set by nextWaBao so that the next GetDiggerInfo call starts AutoWabao by itself; the
        /// flag is cleared when it is consumed.
        /// </summary>
        public bool isFirstRequest_low = false;
        public bool isFirstRequest_high = false;
        /// <summary>
        /// Fixed goods ids that getRewardAfter shows in place of the server id for reward types 2
        /// to 6.
        /// </summary>
        public const uint BOSSMIN_ID = 610280;
        public const uint BOSSMAX_ID = 610281;
        public const uint GOLDTREE_ID = 900016;
        public const uint BOX_ID = 900018;
        public const uint MysticalFB_ID = 900017;

        /// <summary>
        /// Set only through UpdateBoxTimes.
        /// </summary>
        public ushort boxTimes;
        public byte doubleLimitTimes;
        #endregion


        /// <summary>
        /// Text built in AutoWabao and shown one second later by Messageshow.
        /// </summary>
        private string messageTxt = string.Empty;

        /// <summary>
        /// 挖宝数据
        /// </summary>
        /// <param name="message"></param>
        public void GetDiggerInfo(DiggerInfoMsg_67_1 message)
        {
            // The server list replaces the old one; entries for other goods are stored but get no
            // walk target.
            listDiggerPos = message.list;
            if (listDiggerPos.Count > 0)
            {

                foreach (PDiggerPos item in listDiggerPos)
                {
                    if (item.goods == 100021)
                    {
                        // The server x and y become the x and z of a ground point that MapControl
                        // adjusts; the returned z is then used as the target's y.
                        Vector3 diggerPos = Singleton<global::com.game.module.map.MapControl>.Instance.getWabaoNewPoint(item.mapId, new Vector3(item.x, 0, item.y));
                        CurRunPathVo_low = new RunPathVo(item.mapId, diggerPos.x, diggerPos.z);
                    }
                    else if (item.goods == 100022)
                    {

                        Vector3 diggerPos = Singleton<global::com.game.module.map.MapControl>.Instance.getWabaoNewPoint(item.mapId, new Vector3(item.x, 0, item.y));
                        CurRunPathVo_High = new RunPathVo(item.mapId, diggerPos.x, diggerPos.z);
                    }
                }
            }

            // Only one flag is consumed per reply, and the low one wins: if both are set, 100021
            // is walked now and the high flag waits for a later reply.
            if (isFirstRequest_low == true && listDiggerPos.Count > 0)
            {
                isFirstRequest_low = false;
                AutoWabao(100021);
            }
            else if (isFirstRequest_high == true && listDiggerPos.Count > 0)
            {
                isFirstRequest_high = false;
                AutoWabao(100022);
            }
        }
        /// <summary>
        /// 自动寻路
        /// </summary>
        /// <param name="goodsId"></param>
        public void AutoWabao(uint goodsId)
        {
            if (listDiggerPos != null)
            {
                foreach (PDiggerPos item in listDiggerPos)
                {
                    if (item.goods == goodsId)
                    {
                        this.goodsId = goodsId;
                        // Picks the stored target for this goods and walks a clone of it.
                        RunPathVo vo = goodsId == 100021 ? CurRunPathVo_low : CurRunPathVo_High;
                        vo = vo.Clone();
                        ViewManager.CloseAllView(false);
                        SysMapVo m = BaseDataMgr.instance.GetDataById<SysMapVo>(vo.MapId);
                        string desc = string.Format(LanguageManager.GetWord("DiggerModle_100"), "[1aba00]" + m.name + "[-]");
                        messageTxt = desc;
                        // The message appears one second later, after the views have closed and
                        // the walk has begun.
                        vp_Timer.In(1f, Messageshow);
                        // ShowDiggerIcon is passed to the walk as its callback.
                        AutoRoad.intance.moveTo(vo, ShowDiggerIcon);
                        Singleton<MainBottomView>.Instance.ShowAutoRole(vo.MapId,(ushort) vo.x,(ushort) vo.y, false, true);
                        // If the player now stands on a transfer point whose table type is 3 and
                        // the route has at least one entry, the scene is changed at once to the
                        // first route entry.
                        Assets.Scripts.com.game.utils.Tile.MapTransferVo mtv = AppMap.Instance.CheckTransformPos(AppMap.Instance.me.Controller.transform.position);
                        if (mtv != null)
                        {
                            SysTransPosVo mt = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)mtv.id);
                            if (mt != null && mt.type == 3)
                            {
                                if (AutoRoad.intance.rolePaths.Count > 0)
                                {
                                    Singleton<MapMode>.Instance.changeScene(AutoRoad.intance.rolePaths[0]);
                                }
                            }
                        }
                    }
                }
            }
        }

        public void Messageshow()
        {
            MessageManager.Show(messageTxt);
        }

        /// <summary>
        /// Returns false when no positions have been received yet, and true as soon as any entry
        /// has this goods id.
        /// </summary>
        public bool listDiggerPosCountsId(uint goodsId)
        {
            if (listDiggerPos == null)
            {
                return false;
            }
            foreach (var item in listDiggerPos)
            {
                if (item.goods == goodsId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 挖宝结果列表
        /// </summary>
        /// <param name="message"></param>
        public void GetListDiggerResult(DiggerDoMsg_67_2 message)
        {
            // listDiggerResult refers to the same list object as message.list, so the display
            // items that addShowItemToList appends end up in message.list and are shuffled
            // together with the prize below.
            listDiggerResult = message.list;
            // The first entry is kept as the prize that getRewardAfter later shows; the shuffle
            // does not touch these fields.
            rewardType = message.list[0].type;
            rewardGoodsId = message.list[0].id;
            rewardNum = message.list[0].num;
            addShowItemToList();
            listDiggerResult = listSort(message.list);
            // Opened once the prizes are in: a view that loads at once fills its wheel from them.
            Singleton<DiggerView>.Instance.OpenView();
            // Any goods other than 100021 clears the high target; in either case the tips flag
            // drops until the next arrival.
            if (message.goods == 100021)
            {
                CurRunPathVo_low = null;
                _showIsWAbao = false;
            }
            else
            {
                CurRunPathVo_High = null;
                _showIsWAbao = false;
            }
            DataUpdate(UPDATE_DIGGEREWARD);
        }



        /// <summary>
        /// 挖到奖励后显示出来npc
        /// </summary>
        /// <param name="controler"></param>
        public void ShowDiggerIcon(BaseControler controler)
        {
            MessageManager.Show(LanguageManager.GetWord("DiggerModle_200"));
            _showIsWAbao = true;
        }

        /// <summary>
        /// list乱序输出
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public List<PDiggerTreasure> listSort(List<PDiggerTreasure> list)
        {
            // Inserts each element, from last to first, at a random index between 0 and the
            // current count. For three items, the third is placed first, the second goes before or
            // after it, and the first lands in any of three slots. The input list is left
            // unchanged.
            System.Random r = new System.Random();
            List<PDiggerTreasure> listSort = new List<PDiggerTreasure>();
            for (int i = list.Count - 1; i >= 0; i--)
            {
                pos = r.Next(listSort.Count + 1);
                listSort.Insert(pos, list[i]);
            }
            return listSort;
        }

        private void addShowItemToList()
        {
            // The item's other field gives the SysDigger type to look up.
            SysItemVo goodItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            uint searchType = uint.Parse(StringUtils.GetValueString(goodItemVo.other));
            List<SysDigger> listDigger = BaseDataMgr.instance.GetDataListByType<SysDigger>();


            SysDigger useSysDigger = null;
            SysDigger lastSysDigger = null;

            // Every row is visited: the last row in table order whose type matches and whose lvl
            // is at least the player's level is used. lastSysDigger ends up as the final row of
            // the whole table.
            for (int i = 0; i < listDigger.Count; i++)
            {
                lastSysDigger = listDigger[i];
                //找 等级区间  不超过等级上限
                if (listDigger[i].type == searchType && MeVo.instance.Level <= listDigger[i].lvl)
                {
                    useSysDigger = listDigger[i];
                }

            }
            //计算出来的等级超出了限制
            if (useSysDigger == null)
            {
                // When no row matched, the final table row is used, whatever its type.
                useSysDigger = lastSysDigger;
            }

            // show holds triples of type, id and count; e.g. a show array of 6 numbers adds two
            // display items.
            for (int i = 0; i < useSysDigger.show.Length; i = i + 3)
            {
                PDiggerTreasure item = new PDiggerTreasure();
                item.type = (byte)useSysDigger.show[i];
                item.id = useSysDigger.show[i + 1];
                item.num = useSysDigger.show[i + 2];
                listDiggerResult.Add(item);
            }
        }

        public void getRewardAfter()
        {

            // Types 2 to 6 swap the id for one of the fixed goods ids; type 1 and any other value
            // keep the id from the server.
            switch (rewardType)
            {

                case 2:
                    rewardGoodsId = BOSSMIN_ID;
                    break;
                case 3:
                    rewardGoodsId = BOSSMAX_ID;
                    break;

                case 4:
                    rewardGoodsId = GOLDTREE_ID;
                    break;
                case 5:
                    rewardGoodsId = BOX_ID;
                    break;
                case 6:
                    rewardGoodsId = MysticalFB_ID;
                    break;
                default:
                    break;
            }
            Singleton<CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(rewardGoodsId, rewardNum);
            Singleton<CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(3);
            // Hands nextWaBao to the alert as its callback, which is how a follow-up dig is
            // chained after the prize is shown.
            Singleton<CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.CallBack = nextWaBao;
        }

        private void nextWaBao()
        {
            // Only a type 1 prize chains another dig, and only if a shovel with the same goodsId
            // is still in the bag. Using it and setting the matching flag makes the next
            // GetDiggerInfo call start AutoWabao.
            if (rewardType == 1 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId, -1) > 0)
            {
                PGoods pGoods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(goodsId);
                Singleton<GoodsControl>.Instance.UseGoods(pGoods.id, "");
                // Any goodsId other than 100021 sets the high flag.
                if (goodsId == 100021)
                {
                    isFirstRequest_low = true;
                }
                else
                {
                    isFirstRequest_high = true;
                }

            }
        }

        internal void UpdateBoxTimes(ushort times, byte doubleLimitTimes)
        {
            boxTimes = times;
            this.doubleLimitTimes = doubleLimitTimes;
        }

        public void Request67_1()
        {
            MemoryStream stream = Module_67.write_67_1();
            AppNet.gameNet.send(stream);
        }

        public void Request67_2()
        {
            // Sends the goodsId left by the last AutoWabao call.
            MemoryStream stream = Module_67.write_67_2(goodsId);
            AppNet.gameNet.send(stream);
        }

        public void Request67_3(uint tree_id)
        {
            MemoryStream stream = Module_67.write_67_3(tree_id);
            AppNet.gameNet.send(stream);
        }

        public void Request67_4()
        {
            MemoryStream stream = Module_67.write_67_4();
            AppNet.gameNet.send(stream);
        }

        public void Request67_6(uint boxId)
        {
            MemoryStream stream = Module_67.write_67_6(boxId);
            AppNet.gameNet.send(stream);
        }
    }
}
