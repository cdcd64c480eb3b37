/*
 * Names the data update codes; only 0, the info update, is defined.
 */
namespace com.game.data
{
    public enum DataUpdateType
    {
        DUT_UPDATE_INFO = 0
    }
}
