/*
 * Builds a chat view's top panel, which holds a voice hint, a quick-reply list and an emotion
 * picker, each hidden again by a click on its mask. InitTopPanel finds these children, fills the
 * reply list from numbered language entries, and fills the shared ChatMode emotion-frame counts if
 * they are still empty. On its first run it also wires the emotion sprites and then closes the
 * view. Derived views implement OnQuickReply and EmotionOnClick to receive the chosen reply text
 * or the clicked emotion object.
 */
using Aliyun.OSS;
using UnityEngine;
using com.game.Public.Message;
using com.game.module.test;
using System;
using Com.Game.Module.Manager;


namespace Com.Game.Module.Chat
{
    public abstract class ChatTopPanelView<T> : BaseView<T> where T : new()
    {
        protected GameObject soundBeginView;
        protected UILabel soundBeginLabel;

        protected GameObject quickReplyView;

        protected GameObject emotionPkgView;

        /// <summary>
        /// Set by initEmotions; it stops later InitTopPanel calls from closing the view and
        /// InitEmotions from opening it.
        /// </summary>
        private bool _isInitEmotions;

        private string langkeys = "ChatView.QuickReply";

        #region"初始化"
        protected void InitTopPanel()
        {
            this.FindChild("TopPanel").SetActive(true);
            soundBeginView = FindInChild<Transform>("TopPanel/sound").gameObject;
            soundBeginLabel = FindInChild<UILabel>("TopPanel/sound/label");
            emotionPkgView = FindInChild<Transform>("TopPanel/bq").gameObject;
            NGUITools.FindInChild<UIWidgetContainer>(emotionPkgView, "mask").onClick = (GameObject go) =>
            {
                emotionPkgView.SetActive(false);
            };
            quickReplyView = FindInChild<Transform>("TopPanel/reply").gameObject;
            NGUITools.FindInChild<UIWidgetContainer>(quickReplyView, "mask").onClick = (GameObject go) =>
            {
                quickReplyView.SetActive(false);
            };
            initQuickReplyLang(this.langkeys);
            // The dictionary lives in the ChatMode singleton, so views sharing it fill it once.
            // Each sprite name's first five characters form a key counting its frames; sprites
            // "emo01_1" and "emo01_2" give emo01 → 2. Names need at least five characters for
            // Substring(0, 5).
            if (Singleton<ChatMode>.Instance.emotionFrameDic.Count == 0)
            {
                var frames = Singleton<AtlasManager>.Instance.GetAtlas("ChatAtlas").GetListOfSprites();
                foreach (var frame in frames)
                {
                    var key = frame.Substring(0, 5);
                    if (Singleton<ChatMode>.Instance.emotionFrameDic.ContainsKey(key))
                    {
                        Singleton<ChatMode>.Instance.emotionFrameDic[key]++;
                    }
                    else
                    {
                        Singleton<ChatMode>.Instance.emotionFrameDic.Add(key, 1);
                    }
                }
            }

            // On the first init the emotions are wired and the view is closed, so opening the view
            // through InitEmotions leaves it hidden.
            if (!_isInitEmotions)
            {
                initEmotions();
                CloseView();
            }
        }
        #endregion

        public void OpenViewByLangKeys(string langkey= "ChatView.QuickReply")
        {
            // The stored prefix is what InitTopPanel passes to initQuickReplyLang.
            this.langkeys = langkey;
            OpenView();
        }
        #region 快捷回复
        protected void initQuickReplyLang(string langkeys = "ChatView.QuickReply")
        {
            quickReplyView.SetActive(true);
            var grid = NGUITools.FindInChild<UITable>(quickReplyView, "window/txts");
            var item = grid.transform.GetChild(0).gameObject;
            String prefix = langkeys;
            int index = 1;
            // Reads entries prefix1, prefix2, … until the first missing key, reusing existing grid
            // children in order and cloning the first child for any extra entry.
            while (LanguageManager.ContainsKey(prefix + index))
            {
                GameObject go;
                if (index <= grid.transform.childCount)
                {
                    go = grid.transform.GetChild(index - 1).gameObject;
                }
                else
                {
                    go = NGUITools.AddChild(grid.gameObject, item);
                }
                go.name = index.ToString();
                go.gameObject.SetActive(true);
                go.GetComponent<UILabel>().text = LanguageManager.GetWord(prefix + index);
                go.GetComponent<UIWidgetContainer>().onClick = OnQuickReplyLangClick;
                index++;
            }
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                // Children past the entries found are hidden; with 3 entries and 5 children,
                // children 3 and 4 are hidden.
                if (i >= index - 1)
                {
                    grid.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            // index now equals the number of entries shown.
            index--;
            float height = item.GetComponent<UILabel>().height;
            // With 3 entries, label height 30 and padding y 5, the background is 60 + 90 + 5·2·2 =
            // 170.
            NGUITools.FindInChild<UISprite>(quickReplyView, "window/diban").height = (int)(60 + height * index + grid.padding.y * 2 * (index - 1));
            quickReplyView.SetActive(false);
        }

        private void OnQuickReplyLangClick(GameObject go)
        {
            // The label text itself is the reply handed to the derived view.
            var reply = go.GetComponent<UILabel>().text;
            OnQuickReply(reply);
            quickReplyView.SetActive(false);
        }



        protected abstract void OnQuickReply(string reply);



        #endregion

        #region "表情"
        protected abstract void EmotionOnClick(GameObject obj);
        public void InitEmotions()
        {
            if (!_isInitEmotions)
            {
                OpenView();
            }
        }

        protected void initEmotions()
        {
            if (_isInitEmotions)
            {
                return;
            }
            var emotions = this.FindInChild<Transform>("TopPanel/bq/bq_packge");
            foreach (Transform item in emotions)
            {
                UISprite emotion = item.GetComponent<UISprite>();
                emotion.atlas = Singleton<AtlasManager>.Instance.GetAtlas("ChatAtlas");
                // 36 units on the side chosen by ResetSpriteSize.
                ResetSpriteSize(emotion, 36);
                item.GetComponent<Button>().onClick = EmotionOnClick;
                // Records each emotion child's name as available in the shared ChatMode table.
                Singleton<ChatMode>.Instance.emoDic[item.name] = true;
            }
            _isInitEmotions = true;
        }

        /// <summary>
        /// Locks the ratio to 1 and sets one side: wider sprites get their height set, the others
        /// their width. Sprites whose name is not found in the atlas keep their size.
        /// </summary>
        protected void ResetSpriteSize(UISprite sprite, int size)
        {
            UISpriteData data = sprite.atlas.GetSprite(sprite.spriteName);
            if (data != null)
            {
                if (data.width > data.height)
                {
                    sprite.aspectRatio = 1;
                    sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
                    sprite.height = size;
                }
                else
                {
                    sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
                    sprite.aspectRatio = 1;
                    sprite.width = size;
                }

            }
        }
        #endregion

    }
}
