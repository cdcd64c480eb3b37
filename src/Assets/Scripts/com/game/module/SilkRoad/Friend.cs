/*
 * Binds one friend entry in a list to a relation record. init looks up the child "name" label and
 * "icon" sprite, and setInfo, which needs init first, shows the entry, keeps the record, and fills
 * in the name and the job-based head icon.
 */
using com.game.module.test;
using Com.Game.Module.Role;
using UnityEngine;
using Com.Game.Module.Manager;

namespace Assets.Scripts.com.game.module.SilkRoad
{
    class Friend : MonoBehaviour
    {

        UISprite spIcon;
        UILabel labelName;

        public void init()
        {
            labelName = NGUITools.FindInChild<UILabel>(gameObject, "name");
            spIcon = NGUITools.FindInChild<UISprite>(gameObject, "icon");
        }

        /// <summary>
        /// The help view's toggle handler reads this record back to get the chosen roleId.
        /// </summary>
        public PCustomDataType.PRelationInfo info;
        public void setInfo(PCustomDataType.PRelationInfo vo)
        {
            gameObject.SetActive(true);
            info = vo;
            labelName.text = info.name;
            spIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");

            spIcon.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(info.job);//各自的头像 内容不一样
        }
    }
}
