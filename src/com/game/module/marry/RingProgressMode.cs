/*
 * Holds the ring-progress client state. UpdateInfo copies the server's id and state and then
 * raises DataUpdate with UPDATE_RING_INFO. The icon and red-point flags are written by
 * RingProgressControl and read by RingProgressMainView. isShowGetBtn is worked out on each read by
 * comparing NeedGoods with bag counts from GoodsMode.
 */
namespace com.game.module.marry
{
    using com.game.data;
    using Com.Game.Module.Role;
    using com.game.module.test;
    using com.game.vo;
    using PCustomDataType;
    using Proto;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    public class RingProgressMode : BaseMode<RingProgressMode>
    {
        /// <summary>
        /// Update codes passed to DataUpdate; only UPDATE_RING_INFO is raised here.
        /// </summary>
        public readonly int UPDATE_RING_INFO = 1;
        public readonly int UPDATE_REWARD = 2;
        public readonly int UPDATE_NEEDS = 3;
        /// <summary>
        /// Each entry's key is looked up as a goods id in the bag and its val is the count
        /// required, as GetBtn reads them.
        /// </summary>
        public List<PKeyValue> NeedGoods = new List<PKeyValue>();
        public List<PKeyValue> reward = new List<PKeyValue>();
        public bool isShowRedPoint;
        public bool isShowIcon;
        public byte state;
        public byte nowID;
        /// <summary>
        /// RingProgressControl shows the SysLove_guide reward after a successful 29_71 reply only
        /// when this is 1; nothing here sets it.
        /// </summary>
        public byte ClickID;
        public bool isOpenFriendToggle;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_isShowGetBtn;
        private static DelegateBridge __Hotfix0_GetBtn;
        private static DelegateBridge __Hotfix0_UpdateInfo;

        public RingProgressMode()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
        }

        /// <summary>
        /// True only when every needed item has at least the count asked for in the bag.
        /// An empty list returns true.
        /// </summary>
        private bool GetBtn()
        {
            DelegateBridge bridge = __Hotfix0_GetBtn;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp38(this);
            }
            using (List<PKeyValue>.Enumerator enumerator = this.NeedGoods.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    // Stops at the first shortfall; for example, a need of 3 for a key with 2 in
                    // the bag returns false without checking later entries.
                    if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(enumerator.Current.key, -1) < enumerator.Current.val)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Stores the id and state and notifies listeners; the icon and red-point flags are left to
        /// the caller.
        /// </summary>
        public void UpdateInfo(GiftTaskRingInfoMsg_29_72 info)
        {
            DelegateBridge bridge = __Hotfix0_UpdateInfo;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, info);
            }
            else
            {
                this.nowID = info.id;
                this.state = info.state;
                base.DataUpdate(this.UPDATE_RING_INFO);
            }
        }

        /// <summary>
        /// No cached value: each read walks NeedGoods and queries the bag again.
        /// </summary>
        public bool isShowGetBtn
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_isShowGetBtn;
                return ((bridge == null) ? this.GetBtn() : bridge.__Gen_Delegate_Imp38(this));
            }
        }
    }
}
