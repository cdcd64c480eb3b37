/*
 * Queues the names passed to AddName and shows them one at a time in a popup. AddName drops a name
 * while goods info is still on its first update or after the player has turned tips off; otherwise
 * it queues the name and opens the view, and HandleAfterOpenView shows the first queued name. Each
 * close press saves the toggle state on RedPacketMode, then shows the next name or closes the
 * view. Once that flag is set, later names are refused until other code clears it.
 */
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Role;
using UnityEngine;

namespace Assets.Scripts.com.game.module.RedPacket
{
    public class RedTipsView : BaseView<RedTipsView>
    {
        public RedTipsView()
        {
            
        }

        public override string url
        {
            get { return "UI/RedPacket/RedTipsView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool IsCloseCantrol
        {
            get { return false; }
        }

        /// <summary>
        /// Names waiting to be shown, oldest first. The list is created on the first accepted
        /// AddName, and UpdateInfo removes each name as it is displayed.
        /// </summary>
        private List<string> m_NameList;

        private UILabel txtName;
        private UIToggle toggle;
        private float m_Time;

        protected override void Init()
        {
            FindInChild<Button>("anchor/btn_close").onClick = (E) => { CloseTips(); };
            txtName = FindInChild<UILabel>("anchor/name");
            toggle = FindInChild<UIToggle>("anchor/toggle");
        }

        public void AddName(string name)
        {
            // A name arriving while either condition holds is discarded, not queued for later.
            if (Singleton<GoodsControl>.Instance.isFirstUpdateGoodsInfo || Singleton<RedPacketMode>.Instance.IsRedPacketTipsClose) return;
            if (m_NameList == null)
            {
                m_NameList = new List<string>();
            }
            m_NameList.Add(name);
            OpenView();
        }

        public void CloseTips()
        {
            m_Time = Time.time;
            // The toggle's checked state becomes the shared "tips closed" flag, which both stops
            // this queue here and makes AddName reject later names.
            Singleton<RedPacketMode>.Instance.IsRedPacketTipsClose = toggle.value;
            if (!Singleton<RedPacketMode>.Instance.IsRedPacketTipsClose && m_NameList != null && m_NameList.Count > 0)
            {
                UpdateInfo();
            }
            else
            {
                CloseView();
            }
        }

        public void UpdateInfo()
        {
            if (m_NameList != null && m_NameList.Count > 0)
            {
                // Takes the oldest name and wraps it as a colour tag, the name, then a localized
                // suffix. With the queue ["A", "B"], "A" is shown and ["B"] remains for the next
                // close press.
                txtName.text = "[2251ff]" + m_NameList[0] + LanguageManager.GetWord("RedTipsView_100");
                m_NameList.RemoveAt(0);
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            UpdateInfo();
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
        }

        void UpdateGoodsInfo(object sender, int code)
        {
            
        }

        void DataUpdateWithParam(object sender, int code, object param)
        {
            
        }

        public override void Update()
        {
            // CloseTips runs here only when the stored m_Time is more than five seconds ahead of
            // the current Time.time.
            if (m_Time > Time.time + 5)
            {
                CloseTips();
            }
            base.Update();
        }
    }
}
