using System;
using System.IO;
using UnityEngine;
using com.game.module.test;
using com.game.module.takePhoto;
using Com.Game.Module.Role;

namespace com.game.module.Community
{
    /// <summary>
    /// Choosing a photo (from the album or the camera) for the player's head icon or a post. The
    /// chosen photo is the file of that name in the avatar folder; it is put in the object storage
    /// and the caller gets its key.
    /// </summary>
    class AvatarSelectView : BaseView<AvatarSelectView>
    {
        private PhotoCallBackDelegate callBack;
        private string fileName;

        public override string url
        {
            get { return "UI/Community/AvatarSelectView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        /// <summary>The head icon: the photo is stored under the player's id.</summary>
        public override void OpenView()
        {
            OpenView(null, "head_" + com.game.vo.MeVo.instance.Id);
        }

        public void OpenView(PhotoCallBackDelegate callBack, string fileName)
        {
            this.callBack = callBack;
            this.fileName = fileName;
            base.OpenView();
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_album").onClick = OnPick;
            FindInChild<Button>("btn_camera").onClick = OnPick;
            FindInChild<Button>("btn_close").onClick = go => CloseView();
        }

        private void OnPick(GameObject go)
        {
            string path = Singleton<RoleMode>.Instance.GetAvatarImageFilePath(fileName);
            CloseView();
            if (!File.Exists(path))
                return;
            PhotoCallBackDelegate cb = callBack;
            AliyunHelper.Instance.AsyncPutObject(path, eTag =>
            {
                if (cb != null)
                    cb(eTag);
            });
        }
    }
}
