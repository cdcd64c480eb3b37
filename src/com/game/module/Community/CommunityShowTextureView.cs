/*
 * Shows one picture from a local file on the top layer. OpenView(path) stores the path, and the
 * file is read once the view is open. A click on the mask closes it.
 */
using System.IO;
using UnityEngine;
using com.game.module.test;

namespace com.game.module.Community
{
    /// <summary>A post's picture shown large; a click anywhere closes it.</summary>
    class CommunityShowTextureView : BaseView<CommunityShowTextureView>
    {
        private string path;
        private UITexture texture;

        public override string url
        {
            get { return "UI/Community/CommunityShowTextureView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public void OpenView(string path)
        {
            this.path = path;
            OpenView();
        }

        protected override void Init()
        {
            texture = FindInChild<UITexture>("texture");
            FindInChild<Button>("mask").onClick = go => CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            // A missing file returns early, leaving whatever texture the UITexture already had.
            if (!File.Exists(path))
                return;
            // The 2x2 size is only a starting size; LoadImage replaces it with the decoded image's
            // own dimensions.
            Texture2D tex = new Texture2D(2, 2);
            tex.LoadImage(File.ReadAllBytes(path));
            texture.mainTexture = tex;
        }
    }
}
