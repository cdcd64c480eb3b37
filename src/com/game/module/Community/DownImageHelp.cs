using System.Collections;
using com.game.module.test;
using Com.Game.Module.Role;
using System;
using UnityEngine;

namespace com.game.module.Community
{
    public class DownImageHelp
    {
        static DownImageHelp instance;
        public static DownImageHelp Instance
        {
            get
            {
                if (instance == null )
                {
                    instance = new DownImageHelp();
                }
                return instance;
            }
        }
        public void ReqDowloadAvatar(string fileName, UITexture texture)
        {
            var path = Singleton<RoleMode>.Instance.GetAvatarImageFilePath(fileName);
            this.LoadFilePath(path, texture, () =>
            {
                AliyunHelper.Instance.AsyncGetObject(path, (parm) =>
                {
                    OnDownloadAvatarResult(path, texture);
                }, texture.width, texture.height);
            });
        }

        public void OnDownloadAvatarResult(string path, UITexture texture)
        {
            this.LoadFilePath(path, texture);
        }
        public void LoadFilePath(string url, UITexture texture, Action errorCallBack = null)
        {
            CoroutineManager.StartCoroutine(LoadTexture("file://" + url, texture, errorCallBack), true);
        }

        IEnumerator LoadTexture(string url, UITexture texture, Action errorCallBack = null)
        {
            url = url + "_" + texture.width + "_" + texture.height;
            var www = new WWW(url);
            yield return www;
            Texture2D tex = (www.error == null) ? www.texture : null;
            if (tex == null)
            {
                // A failed load calls the fallback when one is given. The retry after a download
                // passes none, so a second failure is only logged.
                if (errorCallBack != null)
                {
                    errorCallBack();
                }
                else
                {
                    Debug.LogError(www.error);
                }
            }
            else
            {
                tex.filterMode = FilterMode.Bilinear;
                texture.mainTexture = tex;
            }
            www.Dispose();
        }
    }
}
