/*
 * Two sub-types, gold and diamond, with implicit values zero and one.
 */
namespace com.game.module.Fortunecat
{
    public enum SubType
    {
        Gold,//金币
        Diamon,//钻石
    }
}
