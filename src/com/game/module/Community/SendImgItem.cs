/*
 * Manages one picture slot in the post editor. Pressing add clears the slot and asks
 * CommunityDynamicsView to pick an image, passing SelectImgCallBack and the fileName field. The
 * callback stores the chosen path and reads that file synchronously into a texture shown in the
 * slot. The close button shows only while a picture is loaded, and pressing it empties the slot.
 */
using UnityEngine;
using System.IO;
using com.game.module.test;

namespace com.game.module.Community
{
    class SendImgItem
    {
        GameObject gameObject;
        UIWidgetContainer wcAdd;
        UIWidgetContainer wcClose;
        UITexture uiTexture;

        public string textureUrl;
        public string fileName;

        public SendImgItem(GameObject obj, int index)
        {
            gameObject = obj;
            wcAdd = obj.FindInChild<UIWidgetContainer>("add");
            wcClose = obj.FindInChild<UIWidgetContainer>("close");
            wcClose.onClick = OnClose;
            wcClose.SetActive(false);
            uiTexture = obj.FindInChild<UITexture>("img");
            wcAdd.onClick = (o) => { OnAdd(index); };
        }

        void OnAdd(int index)
        {
            OnClose(null);
            // fileName goes by ref, so the view can write this slot's field directly.
            Singleton<CommunityDynamicsView>.Instance.OnAddImg(SelectImgCallBack, ref fileName);
        }

        public void OnClose(GameObject go)
        {
            uiTexture.mainTexture = null;
            textureUrl = null;
            wcClose.SetActive(false);
        }

        void SelectImgCallBack(string url)
        {
            textureUrl = url;
            LoadTexture(url);
        }
        void LoadTexture(string url)
        {
            // The whole file is read into memory before decoding.
            FileStream bFileStream = new FileStream(url, FileMode.Open, FileAccess.Read);
            bFileStream.Seek(0, SeekOrigin.Begin);
            byte[] stream = new byte[bFileStream.Length];
            bFileStream.Read(stream, 0, (int)bFileStream.Length);
            bFileStream.Close();
            bFileStream.Dispose();
            bFileStream = null;
            
            // LoadImage replaces the texture's size and contents with those of the decoded image,
            // so 74 by 74 is only a starting size.
            int size = 74;
            int width = 74;
            Texture2D tex = new Texture2D(width, size);    //宽，高

            tex.LoadImage(stream);
            uiTexture.mainTexture = tex;

            wcClose.SetActive(true);
        }
    }
}
