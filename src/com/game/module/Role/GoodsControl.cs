/*
 * Connects the client's bag and goods screens to the game server: public request methods write
 * module 5 (and one module 14) packets and send them, and the private Fun_ handlers registered in
 * NetListener decode each reply and push the result into GoodsMode, other module models and the
 * open views. Several flows span a request and its reply through shared fields, so the order
 * matters. UseGoodsMany stores a callback that the 5_4 reply consumes. ReqSort resets Changenum so
 * the next bag push is captured again. RequestCalcFight clears canUpdateCal and the 5_30 reply
 * sets it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.WaBao;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Activity;
using com.game.module.ContendBoss;
using com.game.module.FightAwake;
using com.game.module.Mall;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.module.TurnPlate;
using com.game.module.Warehouse;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.net.interfaces;
using Com.Game.Module.Bag;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Equip;
using Com.Game.Module.Guild;
using Com.Game.Module.LuckDraw;
using Com.Game.Module.Trump;
using Com.Game.Module.Waiting;
using com.game.module.GetTrumpEffectView;
using PCustomDataType;
using Proto;
using UnityEngine;
using MeVo = com.game.vo.MeVo;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// Singleton controller reached through Singleton&lt;GoodsControl&gt;.Instance; it keeps only
    /// light request/reply state, and the goods data itself lives in GoodsMode and the other
    /// models.
    /// </summary>
    public class GoodsControl : BaseControl<GoodsControl>
    {
        /// <summary>
        /// Maps a goods instance id to its goods template id, filled by CopyUseGoods and consumed
        /// one entry at a time by UseEatGoods.
        /// </summary>
        Dictionary<uint, uint> m_UseGoodsList = new Dictionary<uint, uint>();
        /// <summary>
        /// Optional callback passed to UseGoodsMany; the 5_4 handler clears it after every reply,
        /// so it applies only to the next batch-use response.
        /// </summary>
        EventDelegate.Callback UseGoodsManySuccessCallBack;

        /// <summary>
        /// Snapshot of the bag list taken from a 5_1 push while Changenum is 1.
        /// </summary>
        public List<PGoods> HasGoodsInfo = new List<PGoods>();
        /// <summary>
        /// 1 means the next bag 5_1 push should replace HasGoodsInfo; it becomes 2 once a non-empty
        /// list with a non-null first entry has been stored, and ReqSort sets it back to 1.
        /// </summary>
        public int Changenum = 1;
        //是否是刚登录的信息(优化动画播放速度)

        public bool isFirstUpdateGoodsInfo = true;
        //上一次排序的时间(防止排序过热)
        private float lastSortTime = -5f;
        //是否可以重新计算战力
        public bool canUpdateCal = true;
        public GoodsControl()
        {
            
        }


        /// <summary>
        /// Binds each server command id to its handler; a reply whose id is not registered here is
        /// not handled by this class.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(1281u, Fun_5_1);
            AppNet.main.addCMD(1282u, Fun_5_2);
            AppNet.main.addCMD(1283u, Fun_5_3);
            AppNet.main.addCMD(1284u, Fun_5_4);
            AppNet.main.addCMD(1285u, Fun_5_5);
            AppNet.main.addCMD(1288u, Fun_5_8);
            AppNet.main.addCMD(1292u, Fun_5_12);
            AppNet.main.addCMD(1309u, Fun_5_29);
            AppNet.main.addCMD(1301u, Fun_5_21);
            AppNet.main.addCMD(1296u, Fun_5_16);
            AppNet.main.addCMD(1297u, Fun_5_17);
            AppNet.main.addCMD(1305u, Fun_5_25);
            AppNet.main.addCMD(1306u, Fun_5_26);
            AppNet.main.addCMD(1308u, Fun_5_28);
			AppNet.main.addCMD(1310u, Fun_5_30);
			AppNet.main.addCMD(1311u, Fun_5_31);
			AppNet.main.addCMD(1312u, Fun_5_32);
            AppNet.main.addCMD(3632u, Fun_14_48);
        }

        /// <summary>
        /// Reply to SelectGiftOpen: the waiting overlay always closes, and the gift selection view
        /// closes only on success.
        /// </summary>
        private void Fun_5_25(INetData receiveData)
        {
            GoodsOpenAsOneWishGiftMsg_5_25 msg = new GoodsOpenAsOneWishGiftMsg_5_25();
            msg.read(receiveData.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<SelectGiftView>.Instance.CloseView();
        }
        /// <summary>
        /// Reward popup push. Type 3 shows only a text message and returns early. Every other type
        /// fills CommonNewItemsAlertView, with type 1 also setting a title and turning the effect
        /// off.
        /// </summary>
        private void Fun_5_21(INetData receiveData)
        {
            GoodsRewardPopUpMsg_5_21 msg = new GoodsRewardPopUpMsg_5_21();
            msg.read(receiveData.GetMemoryStream());
            if (msg.type==3)
            {
                // Builds a comma-separated "name×amount" list, for example two entries become
                // "A×5,B×1" after the prefix word.
                string names=string.Empty;
                foreach (PGoodsSimple good in msg.reward)
                {
                    SysItemVo vo=  BaseDataMgr.instance.GetDataById<SysItemVo>(good.id);
                    if (names != string.Empty) names += ",";

                    // Rewards with no SysItemVo config contribute no name or amount.
                    if (vo != null)
                    {
                        uint amount = good.count;
                        if (good.id == 900000u)
                        {
                            // For this id the displayed amount is passed through
                            // RoleMode.GetWorldExpAdd instead of using the raw count.
                            amount = Singleton<RoleMode>.Instance.GetWorldExpAdd(amount);
                        }
                        names += vo.name + "×" + amount;
                    }
                }

                MessageManager.Show(LanguageManager.GetWord("GoodsControl_1000") + names);
                return;
            }
            if (msg.type == 1)
            {
                // The title is filled with the guild task score currently held by GuildMode.
                Singleton<CommonNewItemsAlertView>.Instance.setTitle(string.Format(LanguageManager.GetWord("GoodsControl_900"), Singleton<GuildMode>.Instance.MTaskScore));
                Singleton<CommonNewItemsAlertView>.Instance.ShowEffect(false);
            }
            
            // Each reward is queued with its id, count and bind flag; addComplete below finishes
            // the batch.
            for (int i = 0; i < msg.reward.Count; i++)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(msg.reward[i].id, msg.reward[i].count, msg.reward[i].bind);  
            }

            if (msg.type == 2)
            {
                Singleton<CommonNewItemsAlertView>.Instance.CallBack = () =>
                {
                    if (Singleton<MallMode>.Instance.nextipGiftVo != null)
                    {
                    }
                };
            }
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
        }


        /// <summary>
        /// Asks the server for the contents of one repository; the answer arrives as a 5_1 push
        /// handled by Fun_5_1.
        /// </summary>
        public void RequestGoodsInfo(byte repos)
        {
            var ms = Module_5.write_5_1(repos);
            AppNet.gameNet.send(ms);
        }

		/// <summary>
		/// num is narrowed to ushort, so values above 65535 wrap before being written; the reply is
		/// handled by Fun_5_8.
		/// </summary>
		public void combineGoods(uint goodsId, uint num, bool isBind)
		{
			var memoryStream = Module_5.write_5_8(goodsId, (ushort)num, isBind);
			AppNet.gameNet.send(memoryStream);
		}

        /// <summary>
        /// Sends the chosen entries of a selectable gift, identified by id; Fun_5_25 handles the
        /// reply.
        /// </summary>
        public void SelectGiftOpen(List<uint> list,uint id)
        {
            MemoryStream stream = Module_5.write_5_25(id, list);
            AppNet.gameNet.send(stream);
        }


        /// <summary>
        /// Applies a locally predicted effect for a goods instance that CopyUseGoods recorded. If
        /// the map needs server sync, every pending entry is dropped instead.
        /// </summary>
        public void UseEatGoods(uint id)
        {
            if (MapParser.Instance.NeedSyn)
            {
                m_UseGoodsList.Clear();
            }
            else if (m_UseGoodsList.ContainsKey(id))
            {
                // Only this template id restores health here. Index 2 of its numeric value string
                // is a ratio in ten-thousandths of max Hp: with Hp 20000 and needData[2] 1500 the
                // gain is 3000, and the result is capped at Hp.
                if (m_UseGoodsList[id] == 100136)
                {
                    int[] needData = StringUtils.GetStringToInt(BaseDataMgr.instance.getGoodsVo(m_UseGoodsList[id]).value);
                    if (MeVo.instance.CurHp >= 0)
                    {
                        float recoverValue = MeVo.instance.Hp * (needData[2] / 10000f);
                        MeVo.instance.CurHp = MeVo.instance.CurHp + (uint)recoverValue > MeVo.instance.Hp ? MeVo.instance.Hp : (MeVo.instance.CurHp + (uint)recoverValue);
                    }
                }
                // Each recorded entry is applied at most once because it is removed after the
                // check.
                m_UseGoodsList.Remove(id);
            }
        }

        /// <summary>
        /// Records id to goodid only when the map does not need server sync; a later UseEatGoods
        /// call consumes the record.
        /// </summary>
        public void CopyUseGoods(uint id, uint goodid)
        {
            Debug.Log(BaseDataMgr.instance.getGoodsVo(goodid).value);
            if (!MapParser.Instance.NeedSyn)
            {
                m_UseGoodsList[id] = goodid;
            }
        }

        private void CheckLuckyCount(int count)
        {
        }

        /// <summary>
        ///  5_3使用物品
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
		public void UseGoods(uint id, string name = "")
        {
			// Snapshots attribute 7 into LuckyCount before the request so the reply handling can
			// compare against it.
			Singleton<GoodsMode>.Instance.LuckyCount = MeVo.instance.GetAttrValueById(7);
			PGoods returnGoods = Singleton<GoodsMode>.Instance.GetPGoodsById(id);
			// Using this template marks the reply to run UpdateBuyAndUseItem, with a use count of
			// 1.
			if (returnGoods != null && returnGoods.goodsId == 100017u)
			{
				Singleton<GoodsMode>.Instance.isShowLuckyMessage = true;
				Singleton<GoodsMode>.Instance.UseLuckyMedcineCount = 1;
			}
            // The reply is handled by Fun_5_3.
            MemoryStream ms = Module_5.write_5_3(id, name);
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// 批量使用物品
        /// </summary>
        /// <param name="id"></param>
        /// <param name="count"></param>
        public void UseGoodsMany(uint id, ushort count, EventDelegate.Callback callBack = null)
        {
			// Same preparation as UseGoods, but the lucky use count is the requested batch count.
			Singleton<GoodsMode>.Instance.LuckyCount = MeVo.instance.GetAttrValueById(7);
			PGoods returnGoods = Singleton<GoodsMode>.Instance.GetPGoodsById(id);
			if (returnGoods != null && returnGoods.goodsId == 100017u)
			{
				Singleton<GoodsMode>.Instance.isShowLuckyMessage = true;
				Singleton<GoodsMode>.Instance.UseLuckyMedcineCount = count;
			}

            // Overwrites any callback from an earlier call that has not been answered yet.
            UseGoodsManySuccessCallBack = callBack;

            MemoryStream ms = Module_5.write_5_4(id, count);
            AppNet.gameNet.send(ms);
        }


        /// <summary>
        /// 5_26请求物品包中可选择礼包内物品列表
        /// </summary>
        /// <param name="goodsId"></param>
        public void RequestGiftContent(uint goodsId)
        {
            // The item list arrives in Fun_5_26, which opens the selection view; the player's
            // choice is then sent with SelectGiftOpen.
            MemoryStream ms = Module_5.write_5_26(goodsId);
            AppNet.gameNet.send(ms);
        }


        private void Fun_5_26(INetData receiveData)
        {
            GoodsShowWishGiftGoodsMsg_5_26 msg = new GoodsShowWishGiftGoodsMsg_5_26();
            msg.read(receiveData.GetMemoryStream());
            // On success the view receives the server's list and num.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<SelectGiftView>.Instance.OpenView(msg.list,msg.num);
        }

        /// <summary>
        /// Bag content push. The red-point update is dispatched before the message is even read.
        /// The data is then routed to GoodsMode, TrumpEquipMode or ImpressMode by repository.
        /// </summary>
        private void Fun_5_1(INetData data)
        {
            Singleton<GoodsMode>.Instance.DataUpdate(Singleton<GoodsMode>.Instance.UPDATE_RED_POINT);

            GoodsInfoMsg_5_1 msg = new GoodsInfoMsg_5_1();
            msg.read(data.GetMemoryStream());
            // Only the main bag with Changenum 1 refreshes the HasGoodsInfo snapshot.
            if (msg.repos == (int)BagType.BAG&&Changenum==1)
            {
                HasGoodsInfo = msg.goodsInfo;
                if (HasGoodsInfo.Count > 0 && HasGoodsInfo[0]!=null) Changenum = 2;
            }
            // Repository 4 is handled exactly like the main bag.
            if (msg.repos == (int)BagType.BAG || msg.repos == 4)
            {
                List<PGoods> _goodsList = msg.goodsInfo;
                Singleton<GoodsMode>.Instance.UpdateGoodsInfo(_goodsList);
                if (Singleton<GoodsDetailView>.Instance.IsOpened)
                {
                    // If the open detail view shows one of the updated items, it is rebound to the
                    // fresh PGoods. A count of 0 closes the view, and any other count redraws it
                    // with the use count reset to 1.
                    for (int i = 0; i < _goodsList.Count; i++)
                    {
                        if (Singleton<GoodsDetailView>.Instance.cureentGoods == null) break;

                        if (_goodsList[i].id == Singleton<GoodsDetailView>.Instance.cureentGoods.id)
                        {
                            if (Singleton<GoodsView>.Instance.IsOpened)
                            {
                                Singleton<GoodsView>.Instance.currentGoods = _goodsList[i];
                            }
                            Singleton<GoodsDetailView>.Instance.cureentGoods = _goodsList[i];
                            if (_goodsList[i].count == 0)
                            {
                                Singleton<GoodsDetailView>.Instance.CloseView();
                            }
                            else
                            {
                                Singleton<GoodsDetailView>.Instance.CurrentUseCount = 1;
                                Singleton<GoodsDetailView>.Instance.showGoodsDetail(Singleton<GoodsDetailView>.Instance.cureentGoods);
                            }
                        }
                    }
                }
                // The get-item view is not opened while ContendBossMode reports an active contend
                // boss.
                if (!Singleton<ContendBossMode>.Instance.isContendBoss())
                {
                    Singleton<GetItemView>.Instance.OpenView();
                }
            }
            else if (msg.repos == (int)BagType.TRUMP_EQUIPUP)
            {
                Singleton<TrumpEquipMode>.Instance.UpdateGoodsInfo(msg.goodsInfo);
            }
            else if (msg.repos == (int)BagType.IMPRESS_BAG)
            {
                Singleton<ImpressMode>.Instance.UpdateBagListInfo(msg.goodsInfo);
            }
            else if (msg.repos == (int)BagType.IMPRESS_EQUIP)
            {
                Singleton<ImpressMode>.Instance.UpdateEquipListInfo(msg.goodsInfo);
            }
            // Runs after every 5_1 push, whatever the repository.
            Singleton<Equip1Control>.Instance.AutoEquipDestory();
        }

        /// <summary>
        /// Single-use reply. On success the message depends on whether GoodsView has a current
        /// item, then GoodsMode receives the remaining count. SetYouRedTips runs on success and
        /// failure.
        /// </summary>
        private void Fun_5_3(INetData data)
        {
            GoodsUseMsg_5_3 msg = new GoodsUseMsg_5_3();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code == 0)
            {
                if (Singleton<GoodsView>.Instance.currentGoods != null)
                {
                    // Items in the digger id list get no success message or reward popup from this
                    // path.
                    bool IsWaBao = DiggerModle.list_DiggerId.Contains(Singleton<GoodsView>.Instance.currentGoods.goodsId);
                    if (!IsWaBao)
                    {
                        MessageManager.Show(LanguageManager.GetWord("Goods.UseSuccess"));
                        showNewItemGet(msg.rewardGoods);
                    }
                }
                else
                {
                    PGoods returnGoods = Singleton<GoodsMode>.Instance.GetPGoodsById(msg.id);
                    // These three templates get no per-item message, and a missing PGoods also
                    // skips it.
                    if (returnGoods != null && returnGoods.goodsId != 100017u && returnGoods.goodsId != 100314u&& returnGoods.goodsId != 100313u)
                        MessageManager.Show(string.Format(LanguageManager.GetWord("GoodsControl_1100"), BaseDataMgr.instance.getGoodsVo(returnGoods.goodsId).name), MessageManager.ShowType.FAST);
                    // Applies any locally recorded effect for this instance, see UseEatGoods.
                    Singleton<GoodsControl>.Instance.UseEatGoods(msg.id);
                    showNewItemGet(msg.rewardGoods);
                }
                Singleton<GoodsMode>.Instance.UseSuccess(msg.id, msg.restCount);
				// Consumes the flag set in UseGoods so UpdateBuyAndUseItem runs once per flagged
				// use.
				if (Singleton<GoodsMode>.Instance.isShowLuckyMessage)
				{
					Singleton<GoodsMode>.Instance.isShowLuckyMessage = false;
					Singleton<GoodsMode>.Instance.UpdateBuyAndUseItem();
				}
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            Singleton<GoodsMode>.Instance.SetYouRedTips();
        }

        /// <summary>
        /// Batch-use reply. The branches are checked in order. Rewards present means they are shown
        /// and UseSuccess is called. Otherwise a non-zero ZhufuYouID means UseSuccess is called.
        /// Otherwise a non-zero code shows the error. Otherwise a stored callback runs instead of
        /// UseSuccess. Otherwise UseSuccess is called.
        /// </summary>
        private void Fun_5_4(INetData data)
        {
            GoodsBatchUseMsg_5_4 msg = new GoodsBatchUseMsg_5_4();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.rewardGoods.Count > 0)
            {
                if (Singleton<GoodsView>.Instance.currentGoods != null)
                {
                    // While GoodsView has a current item, the message and popup appear only if
                    // this reply is for that same instance, but UseSuccess still runs.
                    if (msg.id == Singleton<GoodsView>.Instance.currentGoods.id)
                    {
                        MessageManager.Show(LanguageManager.GetWord("Goods.UseSuccess"));
                        showNewItemGet(msg.rewardGoods);
                    }
                }
                else
                {
                    showNewItemGet(msg.rewardGoods);
                }
                Singleton<GoodsMode>.Instance.UseSuccess(msg.id, msg.restCount);
            }
            else if (Singleton<GoodsMode>.Instance.ZhufuYouID != 0)
                Singleton<GoodsMode>.Instance.UseSuccess(msg.id, msg.restCount);
            else if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else if (UseGoodsManySuccessCallBack != null)
            {
                UseGoodsManySuccessCallBack();
            }
			else
			{
				Singleton<GoodsMode>.Instance.UseSuccess(msg.id, msg.restCount);
			}
            // Cleared here whichever branch ran.
            UseGoodsManySuccessCallBack = null;
            if (Singleton<GoodsMode>.Instance.isShowLuckyMessage)
            {
                Singleton<GoodsMode>.Instance.isShowLuckyMessage = false;
                Singleton<GoodsMode>.Instance.UpdateBuyAndUseItem();
            }
            Singleton<GoodsMode>.Instance.SetYouRedTips();
        }

        /// <summary>
        /// Shows received goods in the common new-items popup. An empty list does nothing. Ids with
        /// neither an item nor an equip config are skipped, yet addComplete still runs.
        /// </summary>
        void showNewItemGet(List<PGoodsSimple> rewardGoods)
        {
            if (rewardGoods.Count <= 0) return;
            for (int i = 0; i < rewardGoods.Count; i++)
            {
				if(BaseDataMgr.instance.GetDataById<SysItemVo>(rewardGoods[i].id) != null || BaseDataMgr.instance.GetDataById<SysEquipVo>(rewardGoods[i].id) != null)
				{
                	Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(rewardGoods[i].id, rewardGoods[i].count, rewardGoods[i].bind);   
				}
            }
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
        }

        /// <summary>
        /// Sale reply. Each medicine flag set before selling triggers a recount of that medicine
        /// and is then reset, and more than one can be set at once.
        /// </summary>
        private void Fun_5_5(INetData data)
        {
            GoodsSaleMsg_5_5 msg = new GoodsSaleMsg_5_5();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code == 0)
            {
                Singleton<GoodsSellView>.Instance.updateSellCount();
                MessageManager.Show(LanguageManager.GetWord("GoodsControl_200"));
                if (Singleton<GoodsMode>.Instance.isSellRedMedcine)
                {
                    Singleton<GoodsMode>.Instance.SetRedMedCount();
                    Singleton<GoodsMode>.Instance.isSellRedMedcine = false;
                }
                if (Singleton<GoodsMode>.Instance.isSellTrumpMedcine)
                {
                    Singleton<GoodsMode>.Instance.SetTrumpMedCount();
                    Singleton<GoodsMode>.Instance.isSellTrumpMedcine = false;
                }
                if (Singleton<GoodsMode>.Instance.isSellBlueMedcine)
                {
                    Singleton<GoodsMode>.Instance.SetBlueMedCount();
                    Singleton<GoodsMode>.Instance.isSellBlueMedcine = false;
                }
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Combine reply. Success notifies GoodsMode listeners and RuneMode, and the waiting
        /// overlay closes on both outcomes.
        /// </summary>
        private void Fun_5_8(INetData data)
        {
            GoodsCombineMsg_5_8 msg = new GoodsCombineMsg_5_8();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GoodsControl_400"));
                Singleton<GoodsMode>.Instance.DataUpdate(Singleton<GoodsMode>.Instance.UPDATA_COMBINE);
                Singleton<RuneMode>.Instance.runeUpSuccse();
            }
            Singleton<WaitingView>.Instance.CloseView();
        }

        /// <summary>
        /// Deletion push; msg.id is a collection of instance ids. Warehouse and impress
        /// repositories go to their own models, and everything else goes to GoodsMode.DeleteGoods
        /// with the repository.
        /// </summary>
        private void Fun_5_2(INetData data)
        {
            GoodsDeleteMsg_5_2 msg = new GoodsDeleteMsg_5_2();
            msg.read(data.GetMemoryStream());
            if (msg.repos == (int)BagType.WAREHOUSE)
            {
                Singleton<WarehouseMode>.Instance.DeleteGoods(msg.id);
            }
            else if (msg.repos == (int)BagType.IMPRESS_EQUIP)
            {
                Singleton<ImpressMode>.Instance.DeletEquipList(msg.id);
            }
            else if (msg.repos == (int)BagType.IMPRESS_BAG)
            {
                Singleton<ImpressMode>.Instance.DeletBagList(msg.id);
            }
            else
            {
                Singleton<GoodsMode>.Instance.DeleteGoods(msg.id, msg.repos);
                // The detail view closes if the item it shows is among the deleted ids.
                if (Singleton<GoodsDetailView>.Instance.IsOpened && msg.id.IndexOf(Singleton<GoodsDetailView>.Instance.cureentGoods.id) != -1)
                {
                    Singleton<GoodsDetailView>.Instance.CloseView();
                }
            }
        }

        /// <summary>
        /// 5_12快速购买
        /// </summary>
        /// <param name="goodsId"></param>
        /// <param name="num"></param>
        public void RequestQuicklyBuy(uint goodsId, ushort num = 1)
        {
            MemoryStream ms = Module_5.write_5_12(goodsId, num);
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// Quick-buy reply; GoodsMode receives the whole message on success.
        /// </summary>
        private void Fun_5_12(INetData data)
        {
            GoodsBuyQuicklyMsg_5_12 msg = new GoodsBuyQuicklyMsg_5_12();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<GoodsMode>.Instance.UpdateQuickBuyInfo(msg);
        }


        /// <summary>
        /// 解锁没有开放的格子
        /// </summary>
        /// <param name="pos"></param>
        public void ReqUnLockBag(int pos)
        {
            // Slots up to 55 return without any request.
            if (pos <= 55)
            {
                return;
            }
            // Remaining bag cooldown in seconds relative to server time; a value of zero or less
            // means no cooldown cost.
            int skipTime = (int)Singleton<GoodsMode>.Instance.bagCd - ServerTime.Instance.Timestamp;
            int costRmb = 0;
            int needTime = 0;
            int unlockBagNum = pos - Singleton<GoodsMode>.Instance.capacity;
            uint offTime = 0;
            int increaseMinute = 2;
            if (skipTime > 0)
            {
                // One unit per started 600 seconds, capped at 30: skipTime 1300 gives 1300/600 = 2
                // plus 1 for the remainder, so 3.
                costRmb = skipTime % 600 != 0 ? skipTime / 600 + 1 : skipTime / 600;
                if (costRmb >= 30)
                {
                    costRmb = 30;
                }
            }
            // Adds a per-slot cost for each SysBag row from capacity plus increaseMinute up to
            // pos. vo.time is an integer, so time 25 gives 25/10 = 2 and then ceil(3.0) = 3,
            // capped at 30. With capacity 56 and pos 60, rows 58 to 60 are read and unlockBagNum
            // is 4.
            for (int i = Singleton<GoodsMode>.Instance.capacity + increaseMinute; i <= pos; i++)
            {
                SysBag vo = BaseDataMgr.instance.GetDataById<SysBag>((uint)i);
                offTime += vo.time;
                needTime=(int)Math.Ceiling(vo.time/10 * 1.0 + 1.0);
                if (needTime >= 30)
                {
                    needTime = 30;
                }
                costRmb += needTime;
            }
            // Each loop pass adds at least 1, so a direct unlock request is sent only with no
            // cooldown and pos below capacity plus 2. Any cost opens the confirm tips view
            // instead, and the request is not sent from here.
            if (costRmb > 0)
            {

                string word = LanguageManager.GetWord("GoodsControl_500") + ColorConst.GreenText(costRmb.ToString()) + LanguageManager.GetWord("GoodsControl_600") + ColorConst.GreenText(unlockBagNum.ToString()) + LanguageManager.GetWord("GoodsControl_700");
                if (skipTime > 0)
                {
                    Singleton<BagTipsView>.Instance.OpenView(word, (byte)unlockBagNum);
                }
                else
                {
                    // Without a cooldown the tips view also gets the summed slot time multiplied
                    // by 60 and formatted.
                    Singleton<BagTipsView>.Instance.OpenView(word, (byte)unlockBagNum, TimeUtil.GetTimeDdHhmmss2((int)offTime * 60));
                }
                return;
            }
            Singleton<GoodsMode>.Instance.isbagitem = false;
            MemoryStream ms = Module_5.write_5_16(1, (byte)unlockBagNum);
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// Slot-open reply. For the bag it stores the new capacity and cooldown and notifies
        /// listeners, for the warehouse it updates the count, and other repositories are ignored.
        /// </summary>
        private void Fun_5_16(INetData data)
        {
            GoodsOpenPosMsg_5_16 msg = new GoodsOpenPosMsg_5_16();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            if (msg.repos == (int)BagType.BAG)
            {
                Singleton<GoodsMode>.Instance.capacity = msg.count;
                Singleton<GoodsMode>.Instance.bagCd = msg.bagCd;
                Singleton<GoodsMode>.Instance.DataUpdate(Singleton<GoodsMode>.Instance.UPDATE_BAG_COUNT);
            }
            else if (msg.repos == (int)BagType.WAREHOUSE)
            {
                Singleton<WarehouseMode>.Instance.UpdateWarehoseCount(msg.count);
            }
        }

        /// <summary>
        /// 服务器整理背包物品后, 客户端通过GoodsDeleteMsg_5_2和通知GoodsInfoMsg_5_1更新物品信息
        /// </summary>
        /// <param name="repos"></param>
        public void ReqSort(int repos = 0)
        {
            // The first sort after the bag view opens flags the equip tips and power event even
            // when the throttle below rejects the request.
            if (!Singleton<GoodsMode>.Instance.isSortAfterOpenView)
            {
                Singleton<GoodsMode>.Instance.isShowEquipTipsAfterSort = true;
                Singleton<GoodsMode>.Instance.UpdateFinalPowerEvent();
                Singleton<GoodsMode>.Instance.isSortAfterOpenView = true;
            }
			// Rejects calls less than five seconds after the last accepted sort.
			if (Time.time - lastSortTime < 5) return;
			lastSortTime = Time.time;
            Singleton<GoodsMode>.Instance.isShowSort = true;
            Singleton<GoodsMode>.Instance.UpdatePowerInBagEquip();
            // Blocks the get-item view until the 5_17 reply arrives.
            GetItemView.CanNotOpen=true;
            // Makes the next bag 5_1 push, which the sort triggers, refresh HasGoodsInfo.
            Changenum = 1;
            MemoryStream ms = Module_5.write_5_17((byte)repos);
            AppNet.gameNet.send(ms);
            Singleton<GoodsView>.Instance.CloseXinTip();
        }

        /// <summary>
        /// Sorts a repository without the throttle, the view flags or the Changenum reset used by
        /// ReqSort.
        /// </summary>
        public void ReqSortTrumpEquip(int repos = (int)BagType.TRUMP_EQUIPUP)
        {
            MemoryStream ms = Module_5.write_5_17((byte)repos);
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// Renew reply. It updates the expiry in the model for the repository and notifies
        /// listeners with the id. If the goods were found, it shows a message with the equip name
        /// and the value of the item whose id is stored in the equip's source field.
        /// </summary>
        private void Fun_5_29(INetData data)
        {
            GoodsRenewShouhuMsg_5_29 msg = new GoodsRenewShouhuMsg_5_29();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            PGoods _goods = UpdateExpire(msg.repos, msg.id, msg.expire);
            Singleton<GoodsMode>.Instance.DataUpdateWithParam(Singleton<GoodsMode>.Instance.UPDATE_SHOUHU_EXPIRE_GOODS, msg.id);
            if (_goods != null)
            {
                SysEquipVo vo = BaseDataMgr.instance.getEquipVo(_goods.goodsId);
                // uint.Parse requires source to be a plain numeric item id.
                uint buyId = uint.Parse(vo.source);
                SysItemVo svo = BaseDataMgr.instance.GetDataById<SysItemVo>(buyId);
                MessageManager.Show(string.Format(LanguageManager.GetWord("GoodsControl_3400"), vo.name, svo.value));
            }
        }

        /// <summary>
        /// Dispatches the expiry change by repository and returns the updated PGoods, or null for
        /// any other repository.
        /// </summary>
        PGoods UpdateExpire(byte repos, uint id, uint expire)
        {
            PGoods _goods = null;
            switch (repos)
            {
                case (byte)BagType.EQUIP:
                    _goods = Singleton<RoleMode>.Instance.UpdateGoodsExpire(id, expire);
                    break;
                case (byte)BagType.BAG:
                    _goods = Singleton<GoodsMode>.Instance.UpdateGoodsExpire(id, expire);
                    break;
                case (byte)BagType.WAREHOUSE:
                    _goods = Singleton<WarehouseMode>.Instance.UpdateGoodsExpire(id, expire);
                    break;
            }
            return _goods;
        }


        /// <summary>
        /// Treasure popup push, choosing the display by type. Type 1 is suppressed while the luck
        /// draw or roulette view is open, and 6 and any unlisted type show nothing.
        /// </summary>
        private void Fun_5_28(INetData data)
        {
            GoodsTreasurePopUpMsg_5_28 msg = new GoodsTreasurePopUpMsg_5_28();
            msg.read(data.GetMemoryStream());
            if (msg.type == 1)
            {
                if (!Singleton<LuckDrawView>.Instance.IsOpened && !Singleton<GiftLuckyRouletteView>.Instance.IsOpened)
                {
                    Singleton<CommonGetTreasureView>.Instance.OpenGetTrump(msg.id, null, false, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            else if (msg.type == 2)
            {
                Singleton<CommonGetTreasureView>.Instance.ShowMount(msg.id, 0);
            }
            else if (msg.type == 3)
            {
                Singleton<CommonGetTreasureView>.Instance.ShowWing(msg.id);
            }
            else if (msg.type == 4)
            {
                Singleton<CommonGetTreasureView>.Instance.ShowGuardSprite(msg.id);
            }
            else if (msg.type == 5)
            {
                Singleton<CommonGetTreasureView>.Instance.ShowFashion(msg.id);
            }
            else if (msg.type == 7)
            {
                Singleton<CommonGetTreasureView>.Instance.ShowRelic(msg.id, 1);
            }
            else if (msg.type == 8)//新增守护系统
            {
                Singleton<CommonGetTreasureView>.Instance.ShowShouHu(msg.id);
            }
            else if (msg.type == 9)//新增神匣
            {
                Singleton<CommonGetTreasureView>.Instance.ShowGami(msg.id);
            }
            else if (msg.type == 10)//新增女仆技能
            {
                Singleton<CommonGetTreasureView>.Instance.ShowMaid(msg.id);
            }
        }


        /// <summary>
        /// Sort reply. The get-item view is unblocked before the code is checked, so a failed sort
        /// also releases it.
        /// </summary>
        private void Fun_5_17(INetData data)
        {
            GetItemView.CanNotOpen = false;
            GoodsTidyMsg_5_17 msg = new GoodsTidyMsg_5_17();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<GoodsView>.Instance.CloseXinTip();
        }


        /// <summary>
        /// Fight-power reply. The dictionary is replaced, not merged, and a key repeated in the
        /// list keeps its last value.
        /// </summary>
        private void Fun_5_30(INetData data)
        {
            GoodsCalcFightMsg_5_30 msg = new GoodsCalcFightMsg_5_30();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<GoodsMode>.Instance.finalPowerDic = new Dictionary<uint, uint>();
            for (int i = 0; i<msg.list.Count;i++)
            {
                if (Singleton<GoodsMode>.Instance.finalPowerDic.ContainsKey(msg.list[i].key))
                {
                    Singleton<GoodsMode>.Instance.finalPowerDic[msg.list[i].key] = msg.list[i].val;
                }
                else
                {
                    Singleton<GoodsMode>.Instance.finalPowerDic.Add(msg.list[i].key, msg.list[i].val);
                }
                
            }
            Singleton<GoodsMode>.Instance.UpdateFinalPowerEvent();
            // An error reply returns before this, leaving canUpdateCal false until a later
            // successful reply.
            canUpdateCal = true;
        }

        public void RequestCalcFight(byte repos, List<uint> list)
        {
            MemoryStream ms = Module_5.write_5_30(repos, list);
            AppNet.gameNet.send(ms);
			canUpdateCal = false;
        }
        /// <summary>
        /// Smelt power reply; the list replaces GoodsMode.powerlist before its update runs.
        /// </summary>
        private void Fun_5_31(INetData data)
        {
            GoodsCalcSmeltFightMsg_5_31 msg = new GoodsCalcSmeltFightMsg_5_31();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
			Singleton<GoodsMode>.Instance.powerlist = msg.list;
			Singleton<GoodsMode>.Instance.UpdatePowerPolishOridentify ();
        }

		/// <summary>
		/// Bind reply; only an error code produces any effect here.
		/// </summary>
		private void Fun_5_32(INetData data)
		{
			GoodsBindMsg_5_32 msg = new GoodsBindMsg_5_32();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
		}
		public void GoodsBind(byte repos, uint id, ushort count)
		{
			MemoryStream ms = Module_5.write_5_32(repos, id, count);
			AppNet.gameNet.send(ms);
		}
        public void RequestCalcFight31(byte repos, byte smeltYpe, uint id)
        {
            MemoryStream ms = Module_5.write_5_31(repos, smeltYpe, id);
            AppNet.gameNet.send(ms);
        }
        /// <summary>
        /// Buy-and-use reply. Both outcomes call UpdateBuyAndUseItem, and an error also sets
        /// canUseZhufu to false first.
        /// </summary>
        private void Fun_14_48(INetData receiveData)
        {
            SmeltBuyAndUseMsg_14_48 msg = new SmeltBuyAndUseMsg_14_48();
            msg.read(receiveData.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                Singleton<GoodsMode>.Instance.canUseZhufu = false;
                Singleton<GoodsMode>.Instance.UpdateBuyAndUseItem();
                return;
            }

            Singleton<GoodsMode>.Instance.UpdateBuyAndUseItem();
        }


        /// <summary>
        /// Snapshots attribute 7 and sets the lucky use count to 1 before the request, as UseGoods
        /// does for the flagged template.
        /// </summary>
        public void BuyAndUseItem(uint goodsId, uint num = 1)
        {
            Singleton<GoodsMode>.Instance.LuckyCount = MeVo.instance.GetAttrValueById(7);
            Singleton<GoodsMode>.Instance.UseLuckyMedcineCount = 1;
            MemoryStream ms = Module_14.write_14_48(goodsId, num);
            AppNet.gameNet.send(ms);
        }
    }
}
