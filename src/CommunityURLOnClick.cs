/*
 * On click, takes the URL under the last UI camera hit on this object's label and passes it to the
 * reply view's SetReply.
 */
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
internal class CommunityURLOnClick : MonoBehaviour
{
    void OnClick( )
    {
        UILabel txt_target = GetComponent<UILabel>();
        if (txt_target != null)
        {
            string url = txt_target.GetUrlAtPosition(UICamera.lastHit.point);
            com.game.module.test.Singleton<com.game.module.Community.CommunityReplyView>.Instance.SetReply(url);
        }
    }
}
