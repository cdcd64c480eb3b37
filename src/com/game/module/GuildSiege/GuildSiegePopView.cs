/*
 * A popup that offers to walk the player to the nearest NPC on the current map. OpenView first
 * runs SearchNPC, which picks the closest NPC by ground distance. The view opens only if an NPC is
 * found and defultCKValue is false. Each close copies the checkbox into the static defultCKValue,
 * so once the box is ticked, later OpenView calls show nothing until the value is cleared. The go
 * button starts auto-pathing to the chosen NPC and then closes the view.
 */
using com.game.autoroad;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.GuildSiege
{
    public class GuildSiegePopView : BaseView<GuildSiegePopView>
    {
        private Button btnEquip;

        private UILabel txtEquipName;

        private UIToggle checkBox;

        /// <summary>
        /// Static, so the checkbox choice outlives each view instance.
        /// </summary>
        public static bool defultCKValue=false;

        /// <summary>
        /// Zero means no NPC was found. SearchNPC resets it to zero before each search.
        /// </summary>
        private ulong m_NPCID;

        private string m_NPCName = string.Empty;

        public override string url
        {
            get
            {
                return "UI/GuildSiege/GuildSiegePopView.assetbundle";
            }
        }

        public override bool IsCloseCantrol
        {
            get
            {
                return false;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        protected override void Init()
        {
            base.FindInChild<Button>("anchor/btn_close").onClick = delegate (GameObject o) 
            {
                CloseView();
            };
            checkBox = NGUITools.FindInChild<UIToggle>(base.gameObject, "anchor/notTips/ckb_danxuan_gou");
            txtEquipName = base.FindInChild<UILabel>("anchor/name");
            btnEquip = base.FindInChild<Button>("anchor/btn_equip");
            btnEquip.onClick = OnClickGo;
        }

        private void OnClickGo(GameObject o)
        {
            // Moves only when an NPC was chosen, casting the id to uint for MoveToNpc. The view
            // closes either way.
            if (m_NPCID != 0)
            {
                AutoRoad.intance.MoveToNpc((uint)m_NPCID, false);
            }
            CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Fills the localized template with the NPC name placed between two extra format
            // arguments.
            txtEquipName.text = string.Format(LanguageManager.GetWord("GuildSiegePopView_100"), "[0ea4cf]", m_NPCName, "[5e4641]");
        }

        protected override void HandleBeforeCloseView()
        {
            // Saves the toggle on every close, including a close from the close button.
            defultCKValue = checkBox.value ;
        }

        public override void OpenView()
        {
            if (!defultCKValue && SearchNPC())
            {
                base.OpenView();
            }
        }

        private bool SearchNPC()
        {
            m_NPCID = 0;
            float min = float.MaxValue;
            m_NPCName = string.Empty;
            // Distance uses the player's x and z against the NPC data's X and Y and ignores
            // height. For example, a player at x 3, z 4 and an NPC at X 0, Y 0 are 5 apart.
            Vector3 pos = AppMap.Instance.me.GoBase.transform.position;
            Vector3 meP = new Vector3(pos.x, 0, pos.z);
            foreach (var ni in AppMap.Instance.NpcDisplayList)
            {
                Vector3 npcP = new Vector3(ni.GetVo().X, 0, ni.GetVo().Y);
                Vector3 ii = meP - npcP;
                float dis = ii.magnitude;
                // The strict comparison keeps the first NPC when distances tie. An empty list
                // leaves m_NPCID at zero, so the method returns false.
                if (dis < min)
                {
                    min = dis;
                    m_NPCID = ni.GetVo().Id;
                    m_NPCName = ni.GetVo().Name;
                }
            }

            if (m_NPCID == 0)
            {
                return false;
            }
            return true;
        }
    }
}
