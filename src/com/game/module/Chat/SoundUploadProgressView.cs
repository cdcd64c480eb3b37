/*
 * Uploads a byte payload to a URL while showing a progress slider. OpenView stores the URL, data
 * and callback before opening, and HandleAfterOpenView starts the upload coroutine. Update copies
 * the current request's upload progress into the slider. When the upload finishes, the coroutine
 * closes the view and hands the final request to the callback.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using com.game.module.test;

namespace Com.Game.Module.Chat
{
    class SoundUploadProgressView : BaseView<SoundUploadProgressView>
    {
        public delegate void SendOk(WWW request);

        private UISlider slider;

        private WWW request;
        private string wwwurl;

        public override string url
        {
            get
            {
                return "UI/Chat/SoundUploadProgressView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        protected override void Init()
        {
            slider = FindInChild<UISlider>("slider");
        }

        protected override void HandleAfterOpenView()
        {
            slider.value = 0f;
            CoroutineManager.StartCoroutine(IEnumeratorPostSound(), true);
        }

        byte[] data;
        byte sendCount = 0;

        private IEnumerator IEnumeratorPostSound()
        {
            sendCount = 0;
            // Up to three attempts: a new request is sent until one returns with no error or
            // sendCount reaches 3, and the callback then receives the last request, which may
            // still carry an error.
            do
            {
                yield return request = new WWW(wwwurl, data);

                sendCount++;
            }
            while (sendCount < 3 && !string.IsNullOrEmpty(request.error));

            if (IsOpened)
            {
                CloseView();
            }

            if (callBack != null)
            {
                callBack(request);
            }
        }

        public override void Update()
        {
            if (request != null)
                slider.value = request.uploadProgress;
        }

        private SendOk callBack;

        public void OpenView(string url, byte[] data, SendOk callBack)
        {
            wwwurl = url;
            this.data = data;
            this.callBack = callBack;
            base.OpenView();
        }
    }
}
