namespace Assets.Scripts.com.game.module.Flower
{
    /// <summary>
    /// The three kinds of flower, numbered as the send slots of FlowerView and the type the
    /// flower messages carry.
    /// </summary>
    public enum FlowerType : byte
    {
        Flower1 = 1,
        Flower2 = 2,
        Flower3 = 3,
    }
}
