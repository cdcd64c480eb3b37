/*
 * Links the ring-progress feature to the network and to its mode and view. NetListener registers
 * two reply handlers on AppNet.main, while GetTaskRing and TaskRingMessage send requests built by
 * Module_29 through AppNet.gameNet. The 29_71 handler reports an error code or shows a reward and
 * refreshes RingProgressView. The 29_72 handler stores the ring id and state in RingProgressMode
 * and derives its icon and red-point flags. Every method first checks its static DelegateBridge;
 * when one is assigned, the XLua hotfix runs and the C# body is skipped.
 */
namespace com.game.module.marry
{
    using com.game.data;
    using com.game.manager;
    using com.game.Public.Message;
    using com.game.module.GetTrumpEffectView;
    using com.game.module.test;
    using com.game.vo;
    using com.net;
    using com.net.interfaces;
    using Proto;
    using XLua;

    public class RingProgressControl : BaseControl<RingProgressControl>
    {
        /// <summary>
        /// Each bridge stays null unless a hotfix is injected for the matching method, so the C#
        /// bodies below run by default.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_NetListener;
        private static DelegateBridge __Hotfix0_Fun_29_71;
        private static DelegateBridge __Hotfix0_Fun_29_72;
        private static DelegateBridge __Hotfix0_GetTaskRing;
        private static DelegateBridge __Hotfix0_TaskRingMessage;

        /// <summary>
        /// With no hotfix, construction does nothing beyond what BaseControl provides.
        /// </summary>
        public RingProgressControl()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
        }

        /// <summary>
        /// Binds each command id to its handler, so replies with these ids are decoded by Fun_29_71
        /// and Fun_29_72.
        /// </summary>
        protected override void NetListener()
        {
            DelegateBridge bridge = __Hotfix0_NetListener;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                AppNet.main.addCMD(0x1d47, new NetMsgCallback(this.Fun_29_71));
                AppNet.main.addCMD(0x1d48, new NetMsgCallback(this.Fun_29_72));
            }
        }

        /// <summary>
        /// Decodes a GiftGetTaskRingMsg_29_71; a nonzero code is shown through ErrorCodeManager and
        /// nothing else happens.
        /// </summary>
        private void Fun_29_71(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_29_71;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                GiftGetTaskRingMsg_29_71 msg = new GiftGetTaskRingMsg_29_71();
                msg.read(data.GetMemoryStream());
                if (msg.code != 0)
                {
                    ErrorCodeManager.ShowError(msg.code);
                }
                else
                {
                    // The reward popup appears only when the mode's ClickID is 1; any other
                    // ClickID goes straight to the view refresh.
                    if (Singleton<RingProgressMode>.Instance.ClickID == 1)
                    {
                        SysLove_guide dataById = BaseDataMgr.instance.GetDataById<SysLove_guide>(1);
                        // Rewards are indexed by job minus one, so job 1 reads reward[0]; the
                        // first entry of that row is shown with a count of 1.
                        Singleton<CommonGetTreasureView>.Instance.OpenSpecialGoods(dataById.reward[MeVo.instance.job - 1][0], 1);
                    }
                    // The gameObject is tested for null before activeSelf because the view may not
                    // be loaded; SetViewInfo runs only while it is visible.
                    if (Singleton<RingProgressView>.Instance.gameObject != null)
                    {
                        if (Singleton<RingProgressView>.Instance.gameObject.activeSelf)
                        {
                            Singleton<RingProgressView>.Instance.SetViewInfo();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decodes a GiftTaskRingInfoMsg_29_72; UpdateInfo copies id and state and raises the
        /// mode's update before the flags below are set.
        /// </summary>
        private void Fun_29_72(INetData data)
        {
            DelegateBridge bridge = __Hotfix0_Fun_29_72;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, data);
            }
            else
            {
                GiftTaskRingInfoMsg_29_72 msg = new GiftTaskRingInfoMsg_29_72();
                msg.read(data.GetMemoryStream());
                Singleton<RingProgressMode>.Instance.UpdateInfo(msg);
                // An id of 0 hides the icon and leaves isShowRedPoint unchanged.
                if (msg.id == 0)
                {
                    Singleton<RingProgressMode>.Instance.isShowIcon = false;
                }
                else
                {
                    // For any nonzero id the icon is shown, and state 1 turns the red point on;
                    // for example id 3 with state 2 shows the icon without a red point.
                    if (msg.state == 1)
                    {
                        Singleton<RingProgressMode>.Instance.isShowRedPoint = true;
                    }
                    else
                    {
                        Singleton<RingProgressMode>.Instance.isShowRedPoint = false;
                    }
                    Singleton<RingProgressMode>.Instance.isShowIcon = true;
                }
            }
        }

        /// <summary>
        /// Only sends the request; mode and view change later, inside the reply handlers.
        /// </summary>
        public void GetTaskRing(byte type)
        {
            DelegateBridge bridge = __Hotfix0_GetTaskRing;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp128(this, type);
            }
            else
            {
                AppNet.gameNet.send(Module_29.write_29_71(type));
            }
        }

        /// <summary>
        /// Sends the parameterless 29_72 request.
        /// </summary>
        public void TaskRingMessage()
        {
            DelegateBridge bridge = __Hotfix0_TaskRingMessage;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                AppNet.gameNet.send(Module_29.write_29_72());
            }
        }
    }
}
