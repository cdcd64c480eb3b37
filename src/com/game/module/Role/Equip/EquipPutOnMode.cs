/*
 * Tracks equipment the player should be prompted to wear, and drives the put-on prompt and the
 * equipping itself. Candidates arrive in two ways. CheckBetterEquip(PGoods) compares one item's
 * fight power against queued items and the worn piece. The batch path has the parameterless
 * CheckBetterEquip gather bag items priced above the worn piece into tipsEquipNewList, then
 * CheckBetterEquipNew filters them into tipsEquipList by stored final power. EquipPutOnView
 * displays the last entry of tipsEquipList, EquipPutOn equips that same entry, and DelayAutoEqup
 * schedules EquipPutOn after five seconds.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using PGoods = PCustomDataType.PGoods;
using com.game.consts;
using com.game.manager;
using com.game.module.Role;
using com.game;
using com.game.module.Role.Equip;
using com.game.data;
using com.net.debug;
using Com.Game.Module.Role;
using Com.Game.Module.Equip;

namespace com.game.module.Role.Equip{


public class EquipPutOnMode : BaseMode<EquipPutOnMode>{
    /// <summary>
    /// Queue of suggested items; the view and EquipPutOn both use the last entry, so the newest
    /// addition is shown and equipped first.
    /// </summary>
    public List<PGoods> tipsEquipList=new List<PGoods>();
    /// <summary>
    /// Staging list filled by the parameterless CheckBetterEquip and emptied by
    /// CheckBetterEquipNew.
    /// </summary>
    public List<PGoods> tipsEquipNewList=new List<PGoods>();
    public EquipPutOnMode(){}
    public void CheckBetterEquip(PGoods pgoods)
    {
        SysEquipVo goods=BaseDataMgr.instance.GetDataById<SysEquipVo>(pgoods.goodsId);
        // Items for another job or above the player's level are never suggested.
        if(goods.job!=MeVo.instance.job||goods.lvl>MeVo.instance.Level)
            return;
         //不满足鉴定条件，直接返回
         if(IdentifyPGoods.CanIdentify(pgoods)&&!IdentifyPGoods.IsIdentify(pgoods))
             return;

        // Compares against queued suggestions first. Result 1 replaces the queued item at i. A
        // result of 0 or -1 means an equal or stronger item is already queued, so nothing is
        // added. Other codes, such as -2 for another slot, move on to the next entry.
        for(int i=0;i<tipsEquipList.Count;i++)
        {
            var result=ABetterThanBPower(pgoods, tipsEquipList[i]);
            if(result>0){
                tipsEquipList.RemoveAt(i);
                AddBetterEquip(pgoods);
                return;
            }
            else if(result==0||result==-1){
                return;
            }
        }

        // Reached only when no queued item gave a decisive result; the item is then compared with
        // the piece worn in that slot, and a null worn piece gives -3, so nothing is added.
        PGoods equip=Singleton<RoleMode>.Instance.getEquipByPos((byte)goods.pos,MeVo.instance.EquipSet);
        if(ABetterThanBPower(pgoods,equip)>0)
            AddBetterEquip(pgoods);
    }

    public void CheckBetterEquipNew()
    {
        // Rebuilds the suggestion queue from scratch, so earlier single-item suggestions are
        // dropped.
        tipsEquipList.Clear();
        for(int i=0;i<tipsEquipNewList.Count;i++)
        {
            SysEquipVo goods=BaseDataMgr.instance.GetDataById<SysEquipVo>(tipsEquipNewList[i].goodsId);
             if(goods.job!=MeVo.instance.job||goods.lvl>MeVo.instance.Level)
                   continue;
             //不满足鉴定条件，直接返回
             if(IdentifyPGoods.CanIdentify(tipsEquipNewList[i])&&!IdentifyPGoods.IsIdentify(tipsEquipNewList[i]))
                continue;

             // Kept only when the item's precomputed final power exceeds the player's current
             // fight point; items with no entry in finalPowerDic are skipped.
             if(Singleton<GoodsMode>.Instance.finalPowerDic.ContainsKey(tipsEquipNewList[i].id)&&
                 Singleton<GoodsMode>.Instance.finalPowerDic[tipsEquipNewList[i].id]>MeVo.instance.FightPoint)
              {
                AddBetterEquip(tipsEquipNewList[i]);
               }
        }
        tipsEquipNewList.Clear();
    }

    /// <summary>
    /// 检测装备是否存在分级，并且没有鉴定，如果检查通过则弹出鉴定窗口
    /// </summary>
    public bool CheckEquipIdentify(PGoods pgoods){
        // Opens the identify window only for an identifiable, unidentified item while that window
        // is closed and its don't-remind flag is off; returns true only when it opened the window.
        if(MeVo.instance.Level<1)
            return false;
        if(!IdentifyPGoods.CanIdentify(pgoods) )
            return false;
        if(IdentifyPGoods.IsIdentify(pgoods))
            return false;
        if(Singleton<EquipIdentifyView>.Instance.IsOpened )
            return false;
        if(EquipIdentifyView.defultCkbValue)
            return false;

        Singleton<EquipIdentifyView>.Instance.OpenView(pgoods);
        return true;
    }
    
    
    void AddBetterEquip(PGoods pgoods){
        tipsEquipList.Add(pgoods);
        // With the don't-remind box checked, the item is still queued but the prompt is closed
        // instead of shown.
        if(EquipPutOnView.defultCkbValue){
            Singleton<EquipPutOnView>.Instance.CloseView();
            return;
        }
        Singleton<EquipPutOnView>.Instance.OpenView();
    }
    //延时五秒自动装备
    public void DelayAutoEqup(){
        // Cancelling first means repeated calls restart the five-second delay instead of stacking
        // timers.
        RemoveAutoEquip();
        vp_Timer.In(5f,EquipPutOn);
    }
    public void RemoveAutoEquip(){
        vp_Timer.CancelAll("EquipPutOn"); 
    }
    //装备穿戴
    public void EquipPutOn()
    {
        StatisLog.SendNewbieStep(10180);
        if(tipsEquipList.Count>0)
        {
            // Equips the last queued item, the one the view displays, from the bag repository into
            // the current equip set. It is removed from the queue right after the request is sent.
            var idx=tipsEquipList.Count-1;
            PGoods pGoods = tipsEquipList[idx];                    
            SysEquipVo goods=BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);
            Singleton<Equip1Control>.Instance.requestTakeOnEquip(pGoods.id, Singleton<GoodsMode>.Instance.GOODS_REPOS,MeVo.instance.EquipSet);
            tipsEquipList.Remove(pGoods);

            // Unless don't-remind is set, the view is reopened so it shows the next queued entry.
            if(EquipPutOnView.defultCkbValue){
                Singleton<EquipPutOnView>.Instance.CloseView();
                return;
            }
            Singleton<EquipPutOnView>.Instance.OpenView();
        }
        else{
            Singleton<EquipPutOnView>.Instance.CloseView();
        }
        
        
    }
    public void CheckBetterEquip(){
		// The batch scan only runs for players at level 30 or below.
		if (MeVo.instance.Level > 30) {
			return;
		}
        var pGoodList=Singleton<GoodsMode>.Instance.GetEquipListInBag();
        // Declared outside the loop, so it keeps the last worn item found when a later slot has
        // nothing worn.
        SysEquipVo tmpgoods=null;
        // Walks backwards so RemoveAt does not shift entries not yet visited. An item survives
        // only if its goods_price is above the worn piece's; worn 100 and bag 150 is kept, while
        // 100 against 100 is removed. Items without static data are removed.
        for(var i=pGoodList.Count-1;i>=0;i--)
        {
            var data=BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoodList[i].goodsId);
            if(data!=null)
            {
                PCustomDataType.PGoods bagPGood;
                bagPGood=Singleton<RoleMode>.Instance.getEquipByPos((byte)data.pos,MeVo.instance.EquipSet);

                if(bagPGood!=null )
                {
                    tmpgoods=BaseDataMgr.instance.GetDataById<SysEquipVo>(bagPGood.goodsId);
                }
                if(tmpgoods!=null && data.goods_price>tmpgoods.goods_price)
                {
                    continue;
                }
            }
            pGoodList.RemoveAt(i);
        }
        // Survivors are appended, not replaced, and are filtered later by CheckBetterEquipNew.
        tipsEquipNewList.AddRange(pGoodList);
    }

    /// <summary>
    /// Price-based comparison: returns the sign of a's price minus b's (1, 0 or -1), -2 when the
    /// slots differ, and -3 when either item is null. For example, prices 80 and 120 give -40,
    /// divided by 40, which is -1.
    /// </summary>
    int ABetterThanB (PGoods a,PGoods b) {
        if(a==null||b==null)
            return -3;
        SysEquipVo ad=BaseDataMgr.instance.GetDataById<SysEquipVo>(a.goodsId);
        SysEquipVo bd=BaseDataMgr.instance.GetDataById<SysEquipVo>(b.goodsId);
        if(ad.pos!=bd.pos){
            return -2;
        }
        if(ad!=null&&bd!=null)
        {
            int solution= ad.goods_price - bd.goods_price;
            return solution==0 ? 0 : solution/System.Math.Abs(solution);
        }
        return -4;
    }
    /// <summary>
    /// Same result codes as ABetterThanB, but compares the fight power computed for each item's
    /// slot, cast to int before subtracting; 1520.7 against 1520.2 gives 0.
    /// </summary>
    int ABetterThanBPower (PGoods aPGoods,PGoods bPGoods) {
        if(aPGoods==null||bPGoods==null)
            return -3;
        var aPos=Singleton<RoleMode>.Instance.GetEquipPos(aPGoods.equip[0].pos);
        var bPos=Singleton<RoleMode>.Instance.GetEquipPos(bPGoods.equip[0].pos);
        var power1=GoodsConst.CalcEquipFightPoint(aPGoods,aPos);
        var power2=GoodsConst.CalcEquipFightPoint(bPGoods,bPos);
        if(aPos!=bPos){
            return -2;
        }
        if(aPos!=null && bPos!=null)
        {
            int solution= (int)power1 - (int)power2;
            return solution==0 ? 0 : solution/System.Math.Abs(solution);
        }
        return -4;
    }
}
}
