/*
 * Keeps the list of material-return entries from the server, reorders it for display and decides
 * how the main top-left view labels its return button. UpdateBackInfo stores the list and sorts it
 * in place with adjacent swaps driven by each entry's state and the order value from
 * GetWingSendVo. It then calls showBtnName. The other members answer per-entry queries or forward
 * a type and id to listeners through UPDATE_4.
 */
using System.Collections.Generic;
using System;
using com.game.utils;
using com.game.data;
using com.game.Public.Message;
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.game.module.test;
using com.game.module.main;


namespace Com.Game.Module.GoodsSend
{
    class GoodsSendMode : BaseMode<GoodsSendMode>
    {
     public const int UPDATE_1 = 1;
        public const int UPDATE_2 = 2;
        public const int UPDATE_4 = 21;


        List<PCustomDataType.PMaterialBack> BackInfoList = new List<PCustomDataType.PMaterialBack>();
        /// <summary>
        /// showBtnName clears this once every entry has state 3, and this class never sets it back
        /// to true.
        /// </summary>
        public bool isShowBackMaterialsView = true;

        public List<PCustomDataType.PMaterialBack> SendInfo
        {
            get
            {
                return BackInfoList;
            }
        }

        public void UpdateBackInfo(List<PCustomDataType.PMaterialBack> _backInfoList)
        {
            // The list is kept by reference and sorted in place, so the caller's list is reordered
            // as well.
            BackInfoList = _backInfoList;
            // Bubble-sort shape: each outer pass walks neighbouring pairs j and j+1 and writes the
            // possibly swapped pair back.
            for (int i = 0; i < BackInfoList.Count - 1; i++)
            {
                for (int j = 0; j < BackInfoList.Count - i - 1;j++ )
                {
                    var current = BackInfoList[j];
                    var next = BackInfoList[j + 1];
                    var data1 = BaseDataMgr.instance.GetWingSendVo(current.type, current.id);
                    var data2 = BaseDataMgr.instance.GetWingSendVo(next.type, next.id);
                    // Trace: with states [1, 2], next.state is 2, so the pair swaps to [2, 1].
                    // With [2, 1], the pair is skipped.
                    if (current.state == 2)//待领取大于其他
                        continue;
                    if (current.state == 3)//已验证大于未验证
                    {
                        swap(ref current, ref next);
                    }
                    else if (next.state == 2)//待领取大于其他
                    {
                        swap(ref current, ref next);
                    }
                    else if (next.state == 1 && data1.order > data2.order)//条件符合情况下序号小的排前
                    {
                        swap(ref current, ref next);
                    }
                    // current and next are local variables, and swap exchanged only those locals,
                    // so both slots must be written back for the reorder to reach the list.
                    BackInfoList[j] = current;
                    BackInfoList[j + 1] = next;
                }
            }

            showBtnName();
        }
        void swap<T>(ref T t1, ref T t2)
        {
            T temp = t1; t1 = t2; t2 = temp;
        }
        public void UpdateBackInfoByType(byte type,byte id)
        {
            // Listeners receive a two-byte array with the type first and the id second.
            DataUpdateWithParam(UPDATE_4, new byte[2]{type,id});
        }

        public bool IsShowBackTips()
        {
            foreach (PCustomDataType.PMaterialBack back in BackInfoList)
            {
                if (back.state == 2)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Returns the state of the first entry with this type and id, or 1 when no such entry is
        /// listed.
        /// </summary>
        public byte GetStatusByTypeId(byte type, byte id)
        {
            foreach (PCustomDataType.PMaterialBack back in BackInfoList)
            {
                if (back.type == type && back.id == id)
                {
                    return back.state;
                }
            }

            return 1;
        }
        public void showBtnName()
        {
            var sendinfo = Singleton<GoodsSendMode>.Instance.SendInfo;
            // An empty list also passes this test, because zero matches equals a count of zero, so
            // isShowBackMaterialsView becomes false.
            if (sendinfo.FindAll(o => o.state == 3).Count == sendinfo.Count)
            {
                Singleton<GoodsSendMode>.Instance.isShowBackMaterialsView = false;
            }
            // When the level for 290 is not reached or the view is disabled, the label is set to
            // (false, true) and the condition scan is skipped.
            if (OpenLevelLimitManager.GetOpenLevel(290) > MeVo.instance.Level || !isShowBackMaterialsView)
            {
                //第一次打开登录界面，拉取信息前，返还未开启显示为需要的材料,未开启显示须知
                Singleton<MainTopLeftView>.Instance.setBackMaterialsName(false, true);
                return;
            }
            //翅膀，器灵等挂接没有需要的材料
            foreach (PCustomDataType.PMaterialBack var in BackInfoList)
            {
                if (var.state == 3)
                {
                    SysWingSendVo data = BaseDataMgr.instance.GetWingSendVo(var.type, var.id);
                    // condition is split on commas and read in pairs. The loop checks items 1, 3,
                    // 5 and so on, so in "a,7,b,3" it is ids[1] that matches "7".
                    String[] ids = StringUtils.GetValueListFromString(data.condition, ',');

                    for (int i = 1; i < ids.Length; i += 2)
                    {
                        // The first match sets (true, false) and returns. If no state-3 entry
                        // matches, the final call sets (true, true).
                        if (ids[i] == "7")
                        {
                            Singleton<MainTopLeftView>.Instance.setBackMaterialsName(true, false);
                            return;
                        }
                    }
                }
            }
            Singleton<MainTopLeftView>.Instance.setBackMaterialsName(true, true);
        }
    }
}
