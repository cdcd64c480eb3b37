/*
 * Runs a window for writing a community post, with a text input, a row of image slots and an
 * emoticon panel. Init wires the buttons and builds one SendImgItem per child of send/items. It
 * also wires the default emoticon panel once through initEmotions. OpenEmotions records which
 * input receives emoticons and shows a panel, and a click on an emoticon appends its code to that
 * input. Sending runs a coroutine that uploads each filled slot in turn through AliyunHelper,
 * waiting on each callback. It then passes the text and the collected file names to
 * CommunityControl.AddZoneComment and closes the window.
 */
using System.Collections;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Chat;
using Com.Game.Module.Manager;
using UnityEngine;

namespace com.game.module.Community
{
    public class CommunityWrittingView : BaseView<CommunityWrittingView>
    {
        private Button btn_back;

        private Button btn_send;

        private Button btn_biaoqing;

        private Button btn_close;

        private UIInput inputSendDesc;

        private GameObject emotionPkgView;

        /// <summary>
        /// One entry per child of send/items, in child order, so an item's index matches its
        /// position.
        /// </summary>
        private SendImgItem[] sendImgItem;

        private UILabel SendImgLabel;

        private GameObject defEmotionPkg;

        /// <summary>
        /// The input that EmotionOnClick appends to, set on each OpenEmotions call.
        /// </summary>
        private UIInput msgInput;

        public override string url
        {
            get
            {
                return "UI/Community/CommunityWrittingView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        protected override void Init()
        {
            this.btn_back = this.FindInChild<Button>("top_send/btn_back");
            this.btn_back.onClick = delegate(GameObject o)
            {
                this.CloseView();
            };
            this.btn_send = this.FindInChild<Button>("top_send/btn_send");
            this.btn_send.onClick = new UIWidgetContainer.VoidDelegate(this.OnSendDynamics);
            this.btn_biaoqing = this.FindInChild<Button>("top_send/btn_biaoqing");
            this.btn_biaoqing.onClick = delegate(GameObject o)
            {
                this.OpenEmotions(this.inputSendDesc, null);
            };
            this.btn_close = this.FindInChild<Button>("btn_close");
            this.btn_close.onClick = delegate(GameObject o)
            {
                this.CloseView();
            };
            this.inputSendDesc = this.FindInChild<UIInput>("send/desc");
            GameObject gameObject = base.FindChild("send/items");
            this.sendImgItem = new SendImgItem[gameObject.transform.childCount];
            int j = 0;
            while (j < gameObject.transform.childCount)
            {
                Transform child = gameObject.transform.GetChild(j);
                SendImgItem sendImgItem = new SendImgItem(child.gameObject, j);
                this.sendImgItem[j] = sendImgItem;
                j++;
            }
            this.SendImgLabel = this.FindInChild<UILabel>("send/label");
            gameObject.SetActive(false);
            NGUITools.SetActive(this.SendImgLabel, false);
            // Both fields point at the bq object; defEmotionPkg keeps it so OpenEmotions can fall
            // back to it when no panel is passed.
            this.emotionPkgView = (this.defEmotionPkg = this.FindInChild<Transform>("bq").gameObject);
            this.emotionPkgView.SetActive(false);
            this.initEmotions(this.emotionPkgView);
        }

        public void OpenEmotions(UIInput input, GameObject emotionPkg = null)
        {
            this.msgInput = input;
            if (emotionPkg == null)
            {
                this.emotionPkgView = this.defEmotionPkg;
            }
            else
            {
                this.emotionPkgView = emotionPkg;
            }
            this.emotionPkgView.SetActive(true);
        }

        public void initEmotions(GameObject emotionPkgView)
        {
            // The closure captures the parameter, so clicking the mask hides the panel passed
            // here, not whatever emotionPkgView holds later.
            NGUITools.FindInChild<UIWidgetContainer>(emotionPkgView, "mask").onClick = delegate(GameObject go)
            {
                emotionPkgView.SetActive(false);
            };
            Transform emotionPkg = NGUITools.FindInChild<Transform>(emotionPkgView, "bq_packge");
            // Each emoticon gets the ChatAtlas sprite set, a 36-pixel square size and the shared
            // click handler, and its name is marked true in ChatMode.emoDic; that same name
            // becomes the inserted code.
            foreach (Transform emotion in emotionPkg)
            {
                UISprite component = emotion.GetComponent<UISprite>();
                component.atlas = Singleton<AtlasManager>.Instance.GetAtlas("ChatAtlas");
                this.ResetSpriteSize(component, 36);
                emotion.GetComponent<Button>().onClick = new UIWidgetContainer.VoidDelegate(this.EmotionOnClick);
                Singleton<ChatMode>.Instance.emoDic[emotion.name] = true;
            }
        }

        private void EmotionOnClick(GameObject go)
        {
            this.emotionPkgView.SetActive(false);
            string emotionCode = "/" + go.name;
            // A limit of 0 means no limit; otherwise the code is added only if it fits. With limit
            // 10 and value "hello", "/ab" gives 8 and is added, but with "hello wo" it gives 11
            // and is dropped.
            if (this.msgInput.characterLimit == 0 || (this.msgInput.value + emotionCode).Length <= this.msgInput.characterLimit)
            {
                this.msgInput.value += emotionCode;
            }
        }

        /// <summary>
        /// The aspect ratio is forced to 1 so the sprite is square at size by size. Wide sprites
        /// are fixed by height and the rest by width. If the atlas has no data for the sprite, it
        /// is left unchanged.
        /// </summary>
        protected void ResetSpriteSize(UISprite sprite, int size)
        {
            UISpriteData spriteData = sprite.atlas.GetSprite(sprite.spriteName);
            if (spriteData != null)
            {
                if (spriteData.width > spriteData.height)
                {
                    sprite.aspectRatio = 1f;
                    sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
                    sprite.height = size;
                }
                else
                {
                    sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
                    sprite.aspectRatio = 1f;
                    sprite.width = size;
                }
            }
        }

        private void OnSendDynamics(GameObject go)
        {
            CoroutineManager.StartCoroutine(this.OnSendDynamics(), true);
        }

        private IEnumerator OnSendDynamics()
        {
            List<string> fileNames = new List<string>();
            for (int i = 0; i < this.sendImgItem.Length; i++)
            {
                // Slots without a texture URL are skipped, so an empty row sends an empty name
                // list.
                if (string.IsNullOrEmpty(this.sendImgItem[i].textureUrl))
                {
                    continue;
                }
                string etag = null;
                // Uploads run one at a time: the loop yields each frame until the callback sets
                // etag.
                AliyunHelper.Instance.AsyncPutObject(this.sendImgItem[i].textureUrl, delegate(string st)
                {
                    etag = st;
                });
                while (etag == null)
                {
                    yield return 0;
                }
                // The file name is recorded only after its upload reports back, and then the
                // slot's OnClose is called.
                fileNames.Add(this.sendImgItem[i].fileName);
                this.sendImgItem[i].OnClose(null);
            }
            Singleton<CommunityControl>.Instance.AddZoneComment(this.inputSendDesc.value, fileNames);
            this.CloseView();
        }
    }
}
