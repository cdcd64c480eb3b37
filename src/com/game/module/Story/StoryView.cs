using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// The screen of a story over the map: the talk window (speaker and line, a click goes on),
    /// the aside and subtitle windows, the emotion icons of the two speakers, the black mask and
    /// the skip button. While it is open it plays the story each frame.
    /// </summary>
    public class StoryView : BaseView<StoryView>
    {
        public GameObject AsideWindow;
        public UILabel AsideText;
        public GameObject SubtitleWindow;
        public UILabel SubtitleText;
        public UISprite LeftEmotionSprite;
        public UISprite RightEmotionSprite;

        private GameObject talkWindow;
        private UILabel talkName;
        private UILabel talkText;
        private GameObject mask;

        public override string url
        {
            get { return "UI/Story/StoryView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        protected override void Init()
        {
            AsideWindow = FindChild("aside");
            AsideText = FindInChild<UILabel>("aside/text");
            SubtitleWindow = FindChild("subtitle");
            SubtitleText = FindInChild<UILabel>("subtitle/text");
            LeftEmotionSprite = FindInChild<UISprite>("talk/leftEmotion");
            RightEmotionSprite = FindInChild<UISprite>("talk/rightEmotion");
            talkWindow = FindChild("talk");
            talkName = FindInChild<UILabel>("talk/name");
            talkText = FindInChild<UILabel>("talk/text");
            mask = FindChild("mask");
            FindInChild<Button>("talk").onClick = go => Singleton<StoryMode>.Instance.Switch();
            FindInChild<Button>("btn_skip").onClick = go => Singleton<StoryMode>.Instance.Stop();
        }

        protected override void HandleAfterOpenView()
        {
            AsideWindow.SetActive(false);
            SubtitleWindow.SetActive(false);
            LeftEmotionSprite.gameObject.SetActive(false);
            RightEmotionSprite.gameObject.SetActive(false);
            talkWindow.SetActive(false);
            mask.SetActive(false);
        }

        public override void Update()
        {
            Singleton<StoryMode>.Instance.Update();
        }

        /// <summary>
        /// Shows a line: "-1" is the player, "-2" the player's pet, else an NPC of the table.
        /// </summary>
        public void ShowTalk(string npcId, string words)
        {
            string name = string.Empty;
            uint id;
            if (npcId == "-1")
            {
                name = MeVo.instance.Name;
            }
            else if (uint.TryParse(npcId, out id))
            {
                SysNpcVo npc = BaseDataMgr.instance.GetNpcVoById(id);
                name = npc != null ? npc.name : string.Empty;
            }
            talkName.text = name;
            talkText.text = words;
            talkWindow.SetActive(true);
        }

        public void HideTalk()
        {
            talkWindow.SetActive(false);
        }

        public void ShowMask()
        {
            mask.SetActive(true);
        }

        public void HideMask()
        {
            mask.SetActive(false);
        }
    }
}
