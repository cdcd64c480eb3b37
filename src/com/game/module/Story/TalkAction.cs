using com.game.module.test;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// "talk": a line said by the player ("-1"), its pet ("-2") or a figure of the story,
    /// shown in the story's talk window until it is clicked on.
    /// </summary>
    public class TalkAction : BaseAction
    {
        protected string npcId;
        protected string words;

        public override bool CanInterrupt
        {
            get { return finished; }
        }

        public override bool MannualSwitch
        {
            get { return true; }
        }

        public override bool CanMannualSwitch
        {
            get { return !finished; }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            npcId = node.GetValue("@npcId");
            words = StoryConst.ConvertTalkString(node.GetValue("@words"), string.Empty);
        }

        public override void Run()
        {
            base.Run();
            if (words != null)
            {
                Singleton<StoryView>.Instance.ShowTalk(npcId, words);
            }
        }

        public override void skip()
        {
            base.skip();
            Finish();
        }

        public override void AfterPlayed()
        {
            if (words != null)
            {
                Singleton<StoryView>.Instance.HideTalk();
            }
        }
    }
}
