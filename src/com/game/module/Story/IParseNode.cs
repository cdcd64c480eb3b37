namespace Com.Game.Module.Story
{
    /// <summary>
    /// A story element read from its node of the story script.
    /// </summary>
    public interface IParseNode
    {
        void ParseNode(XMLNode node);
    }
}
