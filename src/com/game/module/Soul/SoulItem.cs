/*
 * Represents one draggable soul slot in a repository (role, locked or others) and resolves drops
 * onto another slot into server requests. Init sets up the shared slot visuals from SoulItemBase,
 * records the repository, and SetSoul then refreshes drag, lock and upgrade-mark state from that
 * repository. On a drop, onDragEndFunc compares source and target slots and picks a move, a
 * combine or an eat request, asking for confirmation before the last two.
 */
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.module.test;
using com.game.data;
using com.game.module.effect;

using UnityEngine;
using com.net;
using Assets.Scripts.com.game.module.Tips;

using Com.Game.Module.Tips;

namespace Com.Game.Module.Soul
{
    class SoulItem : SoulItemBase
    {
        SoulDragDropSurface surface;
        SoulDragDropItem drag;

        public System.Action<SoulItem> OnClickHandler;

        public SoulRepos repos;
        public int pos;

        /// <summary>
        /// The base Init already calls SetSoul when data is given, but before repos is assigned, so
        /// the override ran with the old repository; the second call here re-applies lock and drag
        /// state with the new one.
        /// </summary>
        public void Init(GameObject go, PCustomDataType.PSoul _data, SoulRepos _repos)
        {
            Init(go, _data);
            repos = _repos;
            
            if (surface == null && drag == null)
            {
                SetSoul(_data);
            }
        }

        public override void SetSoul(PCustomDataType.PSoul _data)
        {
            base.SetSoul(_data);

            if (drag != null)
            {
                // Items in the locked repository cannot be dragged.
                drag.enabled = repos != SoulRepos.locked;

            }

            if (data != null)
            {
                // An empty slot gets position 0.
                pos = data.pos;
            }
            else
            {
                pos = 0;
            }

            if (repos == SoulRepos.role)
            {
                BoxCollider collider = NGUITools.FindInChild<BoxCollider>(_go, "icon");
                collider.enabled = true;

            }

            // Puts the icon back at the slot's origin, since a drag may have moved it.
            BoxCollider icon = NGUITools.FindInChild<BoxCollider>(_go, "icon");
            icon.gameObject.transform.localPosition = Vector3.zero;

            GameObject lockGo = NGUITools.FindChild(_go, "suo");
            if (lockGo != null)
            {
                lockGo.SetActive(repos == SoulRepos.locked);
            }
            if (_data != null)
            {
                NGUITools.SetActive(spr_UP, SoulMode.Instance.IsSoulCombine(_data));
            }
            else
            {
                NGUITools.SetActive(spr_UP, false);
            }
        }

        public void SetPos(int v)
        {
            // The byte cast wraps values above 255, e.g. 300 is stored as 44.
            pos = (byte)v;
        }

        /// <summary>
        /// Role slots report the currently selected equip position from SoulView; other
        /// repositories report their enum value as a byte.
        /// </summary>
        public override byte GetRepos()
        {
            if (repos == SoulRepos.role)
            {
                return SoulView.Instance.m_curEquipPos.pos;
            }
            return (byte)repos;
        }

        /// <summary>
        /// A drop is ignored when the target has no SoulItem, is locked, or the dragged slot is
        /// empty.
        /// </summary>
        void onDragEndFunc(GameObject container)
        {
            SoulItem si = container.GetComponent<SoulItem>();
            if (si == null || si.repos == SoulRepos.locked)
            {
                return;
            }
            if (data == null)
            {
                return;
            }
            byte curRepos = GetRepos();
            uint id = data.id;
            byte toRepos = si.GetRepos();
            // The target slot's position is sent as the destination index.
            byte toConfigId = (byte)si.pos;
            if (si.data == null)
            {
                // A move into an empty slot is sent unless both slots are role slots.
                if (repos != SoulRepos.role || si.repos != SoulRepos.role)
                {
                    SoulControl.Instance.request3(curRepos, id, toRepos, toConfigId, 0);
                }
            }
            else
            {
                // Two occupied role slots cannot be swapped by dragging; a message is shown
                // instead.
                if (repos == SoulRepos.role && si.repos == SoulRepos.role)
                {
                    MessageManager.Show(LanguageManager.GetWord("SoulItem_500"), MessageManager.ShowType.NORMAL);
                    return;
                }
                // At level 10 or above the only allowed merge is a combine, which needs the same
                // level and the same soulId on both sides.
                if (data.lvl >= 10)
                {
                    if (data.lvl == si.data.lvl && data.soulId == si.data.soulId)
                    {
                        //提示合魂
                        string sayWords = string.Format(LanguageManager.GetWord("SoulItem_700"), ColorUtils.GetEquipColor((int)si.sysSoul.color, SoulMode.GetSoulName(si.data, si.sysSoul) + "Lv" + "." + si.data.lvl), ColorUtils.GetEquipColor((int)sysSoul.color, SoulMode.GetSoulName(data, sysSoul) + "Lv" + "." + data.lvl));
                        ConfirmView2.defultCkbValue = false;
                        ConfirmMgr.Instance.ShowOkCancelAlert2(sayWords, "SoulCombine", delegate()
                        {
                            // Arguments are target repository and id first, then the dragged
                            // soul's repository and id.
                            SoulControl.Instance.request14(toRepos, si.data.id, curRepos, id);
                        });
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("SoulItem_800"), MessageManager.ShowType.NORMAL);
                    }
                }
                else
                {
                    //提示吞噬
                    PCustomDataType.PSoul srcSoulData  = si.data.DeepCopy();
                    // The gained experience for the confirm text is computed against a deep copy
                    // of the target's data, not si.data itself.
                    uint addExp = SoulMode.Instance.calcExpAdd(srcSoulData, data);
                    string sayWords = string.Format(LanguageManager.GetWord("SoulItem_600"), ColorUtils.GetEquipColor((int)si.sysSoul.color, SoulMode.GetSoulName(si.data, si.sysSoul) + "Lv" + "." + si.data.lvl), ColorUtils.GetEquipColor((int)sysSoul.color, SoulMode.GetSoulName(data, sysSoul) + "Lv" + "." + data.lvl),addExp);

                    ConfirmView2.defultCkbValue = false;
                    ConfirmMgr.Instance.ShowOkCancelAlert2(sayWords, "SoulEat", delegate()
                    {
                        SoulControl.Instance.request4(toRepos, si.data.id, curRepos, id);
                    });
                }
            }
        }
    }
}
