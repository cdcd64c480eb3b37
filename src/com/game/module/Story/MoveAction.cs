/*
 * A story "move" action: it reads the figure's id, whether it blocks, and the target tile,
 * converted to world units at the tile's centre. When run, it walks that figure there through its
 * controller and finishes when the walk ends.
 */
using System;
using com.elrinia.bases.display.controler;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// "move": a figure of the story walks to a tile; a blocking move holds the story until it
    /// is there.
    /// </summary>
    public class MoveAction : BaseAction
    {
        private string createId;
        private float targetX;
        private float targetY;

        public override bool CanInterrupt
        {
            // A non-blocking move lets StoryMode.Update start the next action at once.
            get { return !block || finished; }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            createId = node.GetValue("@id");
            block = Convert.ToBoolean(node.GetValue("@block") ?? "false");
            // For example, tile 2 becomes (2 + 0.5) * 0.62225395 ≈ 1.556.
            targetX = (Convert.ToSingle(node.GetValue("@targetX")) + 0.5f) * 0.62225395f;
            targetY = (Convert.ToSingle(node.GetValue("@targetY")) + 0.5f) * 0.62225395f;
        }

        public override void Run()
        {
            base.Run();
            ActionControler controler = StoryMode.GetControler(createId);
            // With no figure found, the action finishes at once, so the story does not wait on it.
            if (controler == null)
            {
                Finish();
                return;
            }
            controler.MoveTo(targetX, targetY, o => Finish());
        }
    }
}
