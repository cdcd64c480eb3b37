/*
 * Sends the role rebirth request, handles its reply, and shows a level as either a plain level or
 * a rebirth count plus a level. Reborn writes the 3_54 stream and sends it. Fun_3_54, registered
 * in NetListener, handles the answer: on success it plays a UI effect and has RoleRebornMode raise
 * UPDATE_REBORN, and otherwise it shows the error code. setLvView uses RoleRebornMode's level
 * split to pick which child object is visible and what text goes on it.
 */
using com.game.module.effect;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;
using System.IO;
using com.game.consts;
using com.game.Public.Message;
using com.game.utils;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace com.game.module.RoleReborn
{
    class RoleRebornControl : BaseControl<RoleRebornControl>
    {
        protected override void NetListener()
        {
            base.NetListener();
            // Replies with RoleRebirthMsg reach Fun_3_54 only after this registration has run.
            AppNet.main.addCMD(ProtoCMD.RoleRebirthMsg, Fun_3_54);
        }

        void Fun_3_54(INetData receiveData)
        {
            RoleRebirthMsg_3_54 msg = new RoleRebirthMsg_3_54();
            msg.read(receiveData.GetMemoryStream());
            // Code 0 means success; every other code goes to ErrorCodeManager.
            if (msg.code == 0)
            {

                // The callback runs on the created effect object and moves it to z 60 on the TopUI
                // layer, so it draws above the normal UI.
                EffectMgr.Instance.CreateUIEffect(UrlUtils.GetMainEffectUrl("20068"), Vector3.zero, null, true,obj =>
                {
                    obj.transform.localPosition = new Vector3(0, 0, 60);
                    NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
                });
                // Listeners of RoleRebornMode get code UPDATE_REBORN (1).
                Singleton<RoleRebornMode>.Instance.DataUpdate(RoleRebornMode.UPDATE_REBORN);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);

            }
        }

        static Effect.EffectCreateCallback fmg;
        /// <summary>
        /// Levels above 100 show the reborn object and hide noReborn, and lower levels do the
        /// reverse. The "lv" label under the visible object ends up showing the level within the
        /// current rebirth in the given color, so level 250 shows 50.
        /// </summary>
        public void setLvView(int lv, GameObject reborn, GameObject noReborn, string color = "[5e4641]")
        {
            var isReborn = Singleton<RoleRebornMode>.Instance.IsReborn(lv);
            noReborn.SetActive(!isReborn);
            reborn.SetActive(isReborn);

            UILabel lvLabel = null;
            if (isReborn)
            {
                lvLabel = reborn.FindInChild<UILabel>("lv");
                if (lvLabel != null)
                {
                    lvLabel.text = lv.ToString();
                }
                var rebornSprite = reborn.FindInChild<UISprite>("reborn");
                if (rebornSprite != null)
                {
                    // For level 250 this gives GetReborn 2 and sprite "2zhuan".
                    rebornSprite.spriteName = Singleton<RoleRebornMode>.Instance.GetReborn(lv) +"zhuan";
                }

            }
            else
            {
                lvLabel = noReborn.FindInChild<UILabel>("lv");
            }
            if (lvLabel!=null)
            {
                lvLabel.text = ColorUtils.GetColorText(color, Singleton<RoleRebornMode>.Instance.GetLv(lv).ToString());
            }
      
        }

        public void Reborn()
        {
            // This only sends the request; the result arrives later through Fun_3_54.
            MemoryStream ms = Module_3.write_3_54();
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// Finds the children named "reborn" and "noReborn" under parent and passes them to the
        /// overload above.
        /// </summary>
        public void setLvView(int lv, GameObject parent, string color = "[5e4641]")
        {
            var reborn = parent.FindChild("reborn");
            var noReborn = parent.FindChild("noReborn");
            setLvView(lv, reborn, noReborn, color);
        }
    }
}
