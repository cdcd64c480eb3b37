/*
 * Holds the state of the current NPC dialog: the selected NPC, a pending NPC whose dialog should
 * open once the player is near it, and voice playback flags. SetCurNpc records the NPC and the id
 * and type that IsHitNpc later uses to find its display. OpenWaitNpc combines both to open the
 * dialog view at most once per pending request.
 */
namespace com.game.module.NpcDialog {
    using System.Collections.Generic;
    using com.game;
    using com.game.data;
    using com.game.module.Task;
    using com.game.module.test;
    using com.game.sound;
    using com.elrinia.bases.display;
    using UnityEngine;

    public class NpcDialogModel : BaseMode<NpcDialogModel> {
        private uint _CurrentNpcId;
        private uint _WaitDialogNpc;
        public SysNpcVo CurrentNpcVo;
        private uint id;
        public SysNpcVo OldNpcVo;
        public TaskVo CurrentTaskVo;
        private int type;
        public bool isSound = true;
        public bool isStopSound = false;
        public bool isSoundVolum = true;
        public float _CurrentSoundLength;
        public List<string> SoundListNPC = new List<string>();
        public List<uint> NpcSoundList = new List<uint>();

        public NpcDialogModel() {
        }

        /// <summary>
        /// Re-enables NPC sound and drops the current NPC from NpcSoundList; List.Remove takes only
        /// the first match and does nothing if the id is absent.
        /// </summary>
        public void iSoundController() {
            this.isSound = true;
            this.NpcSoundList.Remove(this.CurrentNpcId);
            vp_Timer.CancelAll("iSoundController");
        }

        public void isStop() {
            if (this.isStopSound) {
                SoundMgr.Instance.Stop(this.CurrentNpcVo.speak.ToString(), false);
            }
        }

        public uint CurrentNpcId {
            get {
                return this._CurrentNpcId;
            }
            private set {
                this._CurrentNpcId = value;
            }
        }

        public uint WaitDialogNpc {
            get {
                return this._WaitDialogNpc;
            }
            set {
                this._WaitDialogNpc = value;
            }
        }

        /// <summary>
        /// Call this before IsHitNpc or OpenWaitNpc, since the stored id and type choose how the
        /// NPC display is looked up.
        /// </summary>
        public void SetCurNpc(uint npcId, uint id, int type) {
            this.CurrentNpcId = npcId;
            this.id = id;
            this.type = type;
        }

        public bool OpenWaitNpc() {
            bool opened = false;
            if (this.WaitDialogNpc != 0) {
                if ((this.WaitDialogNpc == this.CurrentNpcId) && this.IsHitNpc(this.WaitDialogNpc)) {
                    Singleton<NpcDialogView>.Instance.OpenView();
                    opened = true;
                }
                // The pending NPC is cleared even when the view is not opened. For example, with
                // WaitDialogNpc 5 and CurrentNpcId 7, nothing opens, it resets to 0 and false is
                // returned.
                this.WaitDialogNpc = 0;
            }
            return opened;
        }

        public bool IsHitNpc(uint npcId) {
            BaseDisplay npcDisplay = null;
            if (this.type == 0xc9) {
                npcDisplay = AppMap.Instance.GetServerNpc(this.id.ToString());
            }
            else {
                npcDisplay = AppMap.Instance.GetNpcDisplay(npcId);
            }
            if (npcDisplay == null) {
                return false;
            }
            // A mounted player is measured from the mount object, otherwise from the clothing
            // object.
            GameObject playerGo = (AppMap.Instance.me.GoMount == null) ? AppMap.Instance.me.GoCloth : AppMap.Instance.me.GoMount;
            GameObject goCloth = npcDisplay.GoCloth;
            if ((playerGo == null) || (goCloth == null)) {
                return false;
            }
            Vector3 vector = playerGo.transform.position - goCloth.transform.position;
            float sqrMagnitude = vector.sqrMagnitude;
            // Comparing squared distance avoids a square root; 1.5488 squared means a reach of
            // about 1.24 units.
            return (sqrMagnitude <= 1.5488f);
        }
    }
}
